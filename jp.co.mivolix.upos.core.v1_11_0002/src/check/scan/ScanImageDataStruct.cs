/*
 * Holds one scanned image record as plain fields behind get/set pairs with no checks: event type,
 * side, pixel data, width, height, format, color, X and Y resolution, and attached comment bytes.
 * Byte arrays are stored and returned by reference, so a caller that changes a returned array
 * changes the record.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	/// <summary>
	/// イメージデータ取り込みクラス
	/// </summary>
	/// <version> 1.0 </version>
	public class ScanImageDataStruct : CommonStruct
	{
		/// <summary>
		/// イベント種別
		/// </summary>
		private int m_iType;
		
		/// <summary>
		/// 取込枚の表裏情報
		/// </summary>
		private int m_iSide;
		
		/// <summary>
		/// 取込データ
		/// </summary>
		private byte[] m_abyData;
		
		/// <summary>
		/// 取込データのイメージングデータ幅
		/// </summary>
		private int m_iWidth;
		
		/// <summary>
		/// 取込データのイメージング高さ
		/// </summary>
		private int m_iHeight;
		
		/// <summary>
		/// 取込データのフォーマット情報
		/// </summary>
		private int m_iFormat;
		
		/// <summary>
		/// 取込データの色情報
		/// </summary>
		private int m_iColor;
		
		/// <summary>
		/// 水平方向のdpi
		/// </summary>
		private int m_iXResolution;
		
		/// <summary>
		/// 垂直方向のdpi
		/// </summary>
		private int m_iYResolution;
		
		/// <summary>
		/// 取込データの付随情報
		/// </summary>
		private byte[] m_abyComment;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ScanImageDataStruct()
		{
		}
		
		// --<Get、Set>--
		
		public virtual int GetType()
		{
			// Declared without new, this member hides Object.GetType, so a call made through an
			// object-typed reference still returns the runtime Type and not this int.
			return m_iType;
		}
		
		public virtual void SetType(int iType)
		{
			this.m_iType = iType;
		}
		
		public virtual int GetSide()
		{
			return m_iSide;
		}
		
		public virtual void SetSide(int iSide)
		{
			this.m_iSide = iSide;
		}
		
		public virtual byte[] GetData()
		{
			return m_abyData;
		}
		
		/// <summary>
		/// The array is kept without copying, and null is accepted.
		/// </summary>
		public virtual void SetData(byte[] abyData)
		{
			this.m_abyData = abyData;
		}
		
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		
		public virtual void SetWidth(int iWidth)
		{
			this.m_iWidth = iWidth;
		}
		
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		public virtual void SetHeight(int iHeight)
		{
			this.m_iHeight = iHeight;
		}
		
		/// <summary>
		/// The format value is stored and returned unchanged; nothing here limits it to known
		/// formats.
		/// </summary>
		public virtual int GetFormat()
		{
			return m_iFormat;
		}
		
		public virtual void SetFormat(int iFormat)
		{
			this.m_iFormat = iFormat;
		}
		
		public virtual int GetColor()
		{
			return m_iColor;
		}
		
		public virtual void SetColor(int iColor)
		{
			this.m_iColor = iColor;
		}
		
		public virtual int GetXResolution()
		{
			return m_iXResolution;
		}
		
		public virtual void SetXResolution(int iXResolution)
		{
			this.m_iXResolution = iXResolution;
		}
		
		public virtual int GetYResolution()
		{
			return m_iYResolution;
		}
		
		public virtual void SetYResolution(int iYResolution)
		{
			this.m_iYResolution = iYResolution;
		}
		
		public virtual byte[] GetComment()
		{
			return m_abyComment;
		}
		
		/// <summary>
		/// The array given becomes the record's comment data, again without copying.
		/// </summary>
		public virtual void SetComment(byte[] abyCommand)
		{
			this.m_abyComment = abyCommand;
		}
	}
}
