using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	//**********************************************************
	// File Function :  Struct class stored the window information. 
	// 
	//**********************************************************

	public class CapWindowStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		#region メンバー変数

		//---------------------------------------
		//メンバー変数
		//---------------------------------------

		/// <summary>
		/// Start row of viewport.
		/// </summary>
		private int m_iStartRow;	
	
		/// <summary>
		/// Start column of viewport.
		/// </summary>
		private int m_iStartColumn;

		/// <summary>
		/// Number of rows that can be displayed by viewport.
		/// </summary>
		private int m_iViewportRows;

		/// <summary>
		/// Number of columns that can be displayed by viewport.
		/// </summary>
		private int m_iViewportColumns;

		/// <summary>
		/// Number of rows on video RAM.
		/// </summary>
		private int m_iLogicalRows;

		/// <summary>
		/// Number of columns on video RAM.
		/// </summary>
		private int m_iLogicalColumns;

		/// <summary>
		/// Attribute for flashing character.
		/// </summary>
		private int m_iCapBlinkAttribute;

		/// <summary>
		/// Attribute for reverse character.
		/// </summary>
		private int m_iCapReverseAttribute;

        /// <summary>
        /// The number of created window. 
        /// </summary>
        private int m_iWindowNumber;

        /// <summary>
        /// Indicate if standard mode or not.
        /// </summary>
        private int m_iStandardMode;

		/// <summary>
		/// Whether the background of the window is transparent or not.
		/// </summary>
		private bool m_bTransparent;

		#endregion

		#region ●Getter・Setter

		#region Getter/Setter

		/// <summary>
		/// Get the x(first) value of start point.
		/// </summary>
		/// <returns>The x(first) value of start point.</returns>
		public virtual int GetStartRow() 
		{
			// The summary refers to this value as x, but the value is the start row.
			return m_iStartRow;
		}

		/// <summary>
		/// Set the x(first) value of start point.
		/// </summary>
		/// <param name="iStartRow">The x(first) value of start point.</param>
		public virtual void SetStartRow(int iStartRow) 
		{
			m_iStartRow = iStartRow;
		}

		/// <summary>
		/// Get the y(second) value of start point.
		/// </summary>
		/// <returns>The y(second) value of start point.</returns>
		public virtual int GetStartColumn() 
		{
			// The summary refers to this value as y, but the value is the start column.
			return m_iStartColumn;
		}

		/// <summary>
		/// Set the y(second) value of start point.
		/// </summary>
		/// <param name="iStartColumn">The y(second) value of start point.</param>
		public virtual void SetStartColumn(int iStartColumn) 
		{
			m_iStartColumn = iStartColumn;
		}

		/// <summary>
		/// Get Viewport Rows
		/// </summary>
		/// <returns>Viewport Rows.</returns>
		public virtual int GetViewportRows() 
		{
			return m_iViewportRows;
		}

		/// <summary>
		/// Set Viewport Rows.
		/// </summary>
		/// <param name="iViewportRows">Viewport Rows.</param>
		public virtual void SetViewportRows(int iViewportRows) 
		{
			m_iViewportRows = iViewportRows;
		}

		/// <summary>
		/// Get Viewport Columns
		/// </summary>
		/// <returns>Viewport Columns.</returns>
		public virtual int GetViewportColumns() 
		{
			return m_iViewportColumns;
		}

		/// <summary>
		/// Set Viewport Columns.
		/// </summary>
		/// <param name="iViewportColumns">Viewport Columns.</param>
		public virtual void SetViewportColumns(int iViewportColumns) 
		{
			m_iViewportColumns = iViewportColumns;
		}

		/// <summary>
		/// Get Logical Rows
		/// </summary>
		/// <returns>Logical Rows.</returns>
		public virtual int GetLogicalRows() 
		{
			return m_iLogicalRows;
		}

		/// <summary>
		/// Set Logical Rows.
		/// </summary>
		/// <param name="iLogicalRows">Logical Rows.</param>
		public virtual void SetLogicalRows(int iLogicalRows) 
		{
			m_iLogicalRows = iLogicalRows;
		}

		/// <summary>
		/// Get Logical Columns
		/// </summary>
		/// <returns>Logical Columns.</returns>
		public virtual int GetLogicalColumns() 
		{
			return m_iLogicalColumns;
		}

		/// <summary>
		/// Set Logical Columns.
		/// </summary>
		/// <param name="iLogicalColumns">Logical Columns.</param>
		public virtual void SetLogicalColumns(int iLogicalColumns) 
		{
			m_iLogicalColumns = iLogicalColumns;
		}

		/// <summary>
		/// Get Cap Blink Attribute.
		/// </summary>
		/// <returns>Cap Blink Attribute.</returns>
		public virtual int GetCapBlinkAttribute() 
		{
			return m_iCapBlinkAttribute;
		}

		/// <summary>
		/// Set Cap Blink Attribute.
		/// </summary>
		/// <param name="iCapBlinkAttribute">Cap Blink Attribute.</param>
		public virtual void SetCapBlinkAttribute(int iCapBlinkAttribute) 
		{
			m_iCapBlinkAttribute = iCapBlinkAttribute;
		}

		/// <summary>
		/// Get Cap Reverse Attribute.
		/// </summary>
		/// <returns>Cap Reverse Attribute.</returns>
		public virtual int GetCapReverseAttribute() 
		{
			return m_iCapReverseAttribute;
		}

		/// <summary>
		/// Set Cap Reverse Attribute.
		/// </summary>
		/// <param name="iCapReverseAttribute">Cap Reverse Attribute.</param>
		public virtual void SetCapReverseAttribute(int iCapReverseAttribute) 
		{
			m_iCapReverseAttribute = iCapReverseAttribute;
		}

        /// <summary>
        /// Get the window number. 
        /// </summary>
        /// <returns>The window number.</returns>
        public virtual int GetWindowNumber()
        {
            return m_iWindowNumber;
        }

        /// <summary>
        /// Set the window number.
        /// </summary>
        /// <param name="iWindowNumber">The window number.</param>
        public virtual void SetWindowNumber(int iWindowNumber)
        {
            m_iWindowNumber = iWindowNumber;
        }

		/// <summary>
		/// Get  whether the background of the window is transparent or not.
		/// </summary>
		/// <returns> whether the background of the window is transparent or not.</returns>
		public virtual bool GetTransparent() 
		{
			return m_bTransparent;
		}

		/// <summary>
		/// Set  whether the background of the window is transparent or not.
		/// </summary>
		/// <param name="bTransparent">Whether the background of the window is transparent or not.</param>
		public virtual void SetTransparent(bool bTransparent) 
		{
			m_bTransparent = bTransparent;
		}

        /// <summary>
        /// Set Standard Mode.
        /// </summary>
        /// <param name="iStandardMode">Standard Mode.</param>
        public void SetStandardMode(int iStandardMode) 
        {
            // Unlike the other accessors, this pair is not virtual, so a subclass cannot override
            // it.
            m_iStandardMode = iStandardMode;
        }
        /// <summary>
        /// Get Standard Mode.
        /// </summary>
        /// <returns>Standard Mode.</returns>
        public int GetStandardMode() 
        {
            return m_iStandardMode;
        }

		#endregion

		#endregion
	}
}
