// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/barcode/BarCodeCommandStruct.cs).
// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/barcode/BarCodeCommandStruct.cs: core v1_11_0002 names this type and holds no copy of it.
namespace jp.co.mivolix.upos.pntr.barcode
{
	/// <summary>
	/// BarCodeのCommand構造体
	/// </summary>
	public class BarCodeCommandStruct
	{
		#region メンバ
		protected int m_iAlignment = -1;
		protected int m_iHeight;
		protected int m_iWidth;
		/// <summary>
		/// Never set by the creator shown here.
		/// </summary>
		protected int m_iMaxHeight;
		protected int m_iMaxWidth;
		protected int m_iLeftMargin;
		protected int m_iRightMargin;
		protected int m_iTopMargin;
		protected int m_iBottomMargin;
		/// <summary>
		/// Feed before the barcode; page-mode rotation also uses it as the feed before printing.
		/// </summary>
		protected int m_iAboveLine;
		protected int m_iBelowLine;
		protected byte[] m_abyCommand;
		#endregion

		#region メソッド
		/// <summary>
		/// Commandの設定と取得
		/// </summary>
		/// <returns></returns>
		public virtual byte[] GetCommand()
		{
			return m_abyCommand;
		}

		public virtual void SetCommand(byte[] abyCommand)
		{
			m_abyCommand = abyCommand;
		}

		/// <summary>
		/// Widthの設定と取得
		/// </summary>
		/// <returns></returns>
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		public virtual void SetWidth(int iWidth)
		{
			m_iWidth = iWidth;
		}

		/// <summary>
		/// Heightの設定と取得
		/// </summary>
		/// <returns></returns>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		public virtual void SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}

		/// <summary>
		/// AboveLineの設定と取得
		/// </summary>
		/// <returns></returns>
		public virtual int GetAboveLine()
		{
			return m_iAboveLine;
		}

		public virtual void SetAboveLine(int iAboveLine)
		{
			m_iAboveLine = iAboveLine;
		}

		/// <summary>
		/// BelowLineの設定と取得
		/// </summary>
		/// <returns></returns>
		public virtual int GetBelowLine()
		{
			return m_iBelowLine;
		}

		public virtual void SetBelowLine(int iBelowLine)
		{
			m_iBelowLine = iBelowLine;
		}

		public virtual int GetAlignment()
		{
			return m_iAlignment;
		}

		public virtual void SetAlignment(int iAlignment)
		{
			m_iAlignment = iAlignment;
		}

		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}

		public virtual void SetTopMargin(int iTopMargin)
		{
			m_iTopMargin = iTopMargin;
		}

		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		public virtual void SetBottomMargin(int iBottomMargin)
		{
			m_iBottomMargin = iBottomMargin;
		}

		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		public virtual void SetLeftMargin(int iLeftMargin)
		{
			m_iLeftMargin = iLeftMargin;
		}

		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		public virtual void SetRightMargin(int iRightMargin)
		{
			m_iRightMargin = iRightMargin;
		}
		#endregion
	}
}
