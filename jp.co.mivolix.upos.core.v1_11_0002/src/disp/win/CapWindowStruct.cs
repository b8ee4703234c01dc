using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// VFD拡張属性 ビットマップ操作項目管理構造体 ウィンドウスタイル
	/// </summary>
	public class CapWindowStruct : CommonStruct
	{
		/// <summary>VFD拡張属性StartRow</summary>
		private int		m_iStartRow;
		/// <summary>VFD拡張属性StartColumn</summary>
		private int		m_iStartColumn;
		/// <summary>VFD拡張属性ViewportRows</summary>
		private int		m_iViewportRows;
		/// <summary>VFD拡張属性ViewportColumns</summary>
		private int		m_iViewportColumns;
		/// <summary>VFD拡張属性LogicalRows</summary>
		private int		m_iLogicalRows;
		/// <summary>VFD拡張属性LogicalColumns</summary>
		private int		m_iLogicalColumns;
		/// <summary>VFD拡張属性CapBlinkAttribute</summary>
		private int		m_iCapBlinkAttribute;
		/// <summary>VFD拡張属性CapReverseAttribute</summary>
		private int		m_iCapReverseAttribute;
		/// <summary>VFD拡張属性WindowNumber</summary>
		private int		m_iWindowNumber;
		/// <summary>VFD拡張属性Transparent</summary>
		private bool	m_bTransparent;

		/// <summary>
		/// VFD拡張属性StartRow
		/// </summary>
		/// <returns>VFD拡張属性StartRow</returns>
		public virtual int GetStartRow()
		{
			return m_iStartRow;
		}
		/// <summary>
		/// VFD拡張属性StartRow
		/// </summary>
		/// <param name="iStartRow">VFD拡張属性StartRow</param>
		public virtual void SetStartRow(int iStartRow)
		{
			this.m_iStartRow = iStartRow;
		}
		/// <summary>
		/// VFD拡張属性StartColumn
		/// </summary>
		/// <returns>VFD拡張属性StartColumn</returns>
		public virtual int GetStartColumn()
		{
			return m_iStartColumn;
		}
		/// <summary>
		/// VFD拡張属性StartColumn
		/// </summary>
		/// <param name="iStartColumn">VFD拡張属性StartColumn</param>
		public virtual void SetStartColumn(int iStartColumn)
		{
			this.m_iStartColumn = iStartColumn;
		}
		/// <summary>
		/// VFD拡張属性ViewportRows
		/// </summary>
		/// <returns>VFD拡張属性ViewportRows</returns>
		public virtual int GetViewportRows()
		{
			return m_iViewportRows;
		}
		/// <summary>
		/// VFD拡張属性ViewportRows
		/// </summary>
		/// <param name="iViewportRows">VFD拡張属性ViewportRows</param>
		public virtual void SetViewportRows(int iViewportRows)
		{
			this.m_iViewportRows = iViewportRows;
		}
		/// <summary>
		/// VFD拡張属性ViewportColumns
		/// </summary>
		/// <returns>VFD拡張属性ViewportColumns</returns>
		public virtual int GetViewportColumns()
		{
			return m_iViewportColumns;
		}
		/// <summary>
		/// VFD拡張属性ViewportColumns
		/// </summary>
		/// <param name="iViewportColumns">VFD拡張属性ViewportColumns</param>
		public virtual void SetViewportColumns(int iViewportColumns)
		{
			this.m_iViewportColumns = iViewportColumns;
		}
		/// <summary>
		/// VFD拡張属性LogicalRows
		/// </summary>
		/// <returns>VFD拡張属性LogicalRows</returns>
		public virtual int GetLogicalRows()
		{
			return m_iLogicalRows;
		}
		/// <summary>
		/// VFD拡張属性LogicalRows
		/// </summary>
		/// <param name="iLogicalRows">VFD拡張属性LogicalRows</param>
		public virtual void SetLogicalRows(int iLogicalRows)
		{
			this.m_iLogicalRows = iLogicalRows;
		}
		/// <summary>
		/// VFD拡張属性LogicalColumns
		/// </summary>
		/// <returns>VFD拡張属性LogicalColumns</returns>
		public virtual int GetLogicalColumns()
		{
			return m_iLogicalColumns;
		}
		/// <summary>
		/// VFD拡張属性LogicalColumns
		/// </summary>
		/// <param name="iLogicalColumns">VFD拡張属性LogicalColumns</param>
		public virtual void SetLogicalColumns(int iLogicalColumns)
		{
			this.m_iLogicalColumns = iLogicalColumns;
		}
		/// <summary>
		/// VFD拡張属性CapBlinkAttribute
		/// </summary>
		/// <returns>VFD拡張属性CapBlinkAttribute</returns>
		public virtual int GetCapBlinkAttribute()
		{
			return m_iCapBlinkAttribute;
		}
		/// <summary>
		/// VFD拡張属性CapBlinkAttribute
		/// </summary>
		/// <param name="iCapBlinkAttribute">VFD拡張属性CapBlinkAttribute</param>
		public virtual void SetCapBlinkAttribute(int iCapBlinkAttribute)
		{
			this.m_iCapBlinkAttribute = iCapBlinkAttribute;
		}
		/// <summary>
		/// VFD拡張属性CapReverseAttribute
		/// </summary>
		/// <returns>VFD拡張属性CapReverseAttribute</returns>
		public virtual int GetCapReverseAttribute()
		{
			return m_iCapReverseAttribute;
		}
		/// <summary>
		/// VFD拡張属性CapReverseAttribute
		/// </summary>
		/// <param name="iCapReverseAttribute">VFD拡張属性CapReverseAttribute</param>
		public virtual void SetCapReverseAttribute(int iCapReverseAttribute)
		{
			this.m_iCapReverseAttribute = iCapReverseAttribute;
		}
		/// <summary>
		/// VFD拡張属性WindowNumber
		/// </summary>
		/// <returns>VFD拡張属性WindowNumber</returns>
		public virtual int GetWindowNumber()
		{
			return m_iWindowNumber;
		}
		/// <summary>
		/// VFD拡張属性WindowNumber
		/// </summary>
		/// <param name="iWindowNumber">VFD拡張属性WindowNumber</param>
		public virtual void SetWindowNumber(int iWindowNumber)
		{
			this.m_iWindowNumber = iWindowNumber;
		}
		/// <summary>
		/// VFD拡張属性Transparent
		/// </summary>
		/// <returns>VFD拡張属性Transparent</returns>
		public virtual bool GetTransparent()
		{
			return m_bTransparent;
		}
		/// <summary>
		/// VFD拡張属性Transparent
		/// </summary>
		/// <param name="bTransparent">VFD拡張属性Transparent</param>
		public virtual void SetTransparent(bool bTransparent)
		{
			this.m_bTransparent = bTransparent;
		}
	}
}
