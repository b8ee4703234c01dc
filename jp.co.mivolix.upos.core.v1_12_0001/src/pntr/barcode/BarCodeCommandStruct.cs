/*
 * Holds one finished barcode command together with its layout values: size, margins, the lines
 * above and below, and alignment. Every member is a plain get or set with no validation. Callers
 * fill it after building the command and read it back when placing the output.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	public class BarCodeCommandStruct
	{
		protected int m_iHeight;
		protected int m_iWidth;
		protected int m_iMaxHeight;
		protected int m_iMaxWidth;
		protected int m_iLeftMargin;
		protected int m_iRightMargin;
		protected int m_iTopMargin;
		protected int m_iBottomMargin;
		/// <summary>
		/// The lines above and below default to 0 until they are set.
		/// </summary>
		protected int m_iAboveLine = 0;
		protected int m_iBelowLine = 0;
		
		/// <summary>
		/// Alignment starts at -1 until SetAlignment is called.
		/// </summary>
		protected int m_iAlignment = -1;
		
		/// <summary>
		/// The command bytes stay null until SetCommand is called; GetCommand returns that same
		/// array rather than a copy, so changes made through either reference show in both.
		/// </summary>
		protected byte[] m_abyCommand = null;
		
		public BarCodeCommandStruct()
		{
		}
		
		public virtual byte[] GetCommand()
		{
			return this.m_abyCommand;
		}
		
		public virtual void SetCommand(byte[] abyCommand)
		{
			this.m_abyCommand = abyCommand;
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
		
		public virtual int GetAboveLine()
		{
			return m_iAboveLine;
		}
		public virtual void SetAboveLine(int iAboveLine)
		{
			this.m_iAboveLine = iAboveLine;
		}
		
		public virtual int GetBelowLine()
		{
			return m_iBelowLine;
		}
		
		public virtual void SetBelowLine(int iBelowLine)
		{
			this.m_iBelowLine = iBelowLine;
		}
		
		public virtual int GetAlignment()
		{
			return m_iAlignment;
		}
		
		public virtual void SetAlignment(int iAlignment)
		{
			this.m_iAlignment = iAlignment;
		}
		
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		public virtual void SetTopMargin(int iTopMargin)
		{
			this.m_iTopMargin = iTopMargin;
		}
		
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		
		public virtual void SetBottomMargin(int iBottomMargin)
		{
			this.m_iBottomMargin = iBottomMargin;
		}
		
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		public virtual void SetLeftMargin(int iLeftMargin)
		{
			this.m_iLeftMargin = iLeftMargin;
		}
		
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		public virtual void SetRightMargin(int iRightMargin)
		{
			this.m_iRightMargin = iRightMargin;
		}
	}
}
