/*
 * Carries one prepared sideways image print job: the printer command bytes, the image size in
 * dots, a command type and a line feed step in dots that starts at 8. Each value is read and
 * written through a virtual getter and setter pair. Arrays are kept by reference, so later changes
 * to a passed-in array show up here.
 */
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	public class SidewayPrintImageStruct : CommonStruct
	{
		private byte[] m_abyPrintingCommand;
		private int m_iDotWidth;
		private int m_iDotHeight;
		private int m_iCommandType;
		private int m_iLineFeedDots = 8;
		public virtual int GetCommandType()
		{
			return this.m_iCommandType;
		}
		public virtual void SetCommandType(int iCommandType)
		{
			this.m_iCommandType = iCommandType;
		}
		public virtual byte[] GetPrintingCommand()
		{
			// Never returns null. A missing array is replaced by an empty one and stored, so later
			// calls return that same empty array until SetPrintingCommand changes it.
			if (this.m_abyPrintingCommand == null)
			{
				this.m_abyPrintingCommand = new byte[0];
			}
			return this.m_abyPrintingCommand;
		}
		public virtual void SetPrintingCommand(byte[] abyPrintingCommand)
		{
			this.m_abyPrintingCommand = abyPrintingCommand;
		}
		public virtual int GetDotWidth()
		{
			return this.m_iDotWidth;
		}
		public virtual void SetDotWidth(int iDotWidth)
		{
			this.m_iDotWidth = iDotWidth;
		}
		public virtual int GetDotHeight()
		{
			return this.m_iDotHeight;
		}
		public virtual void SetDotHeight(int iDotHeight)
		{
			this.m_iDotHeight = iDotHeight;
		}
		public virtual int GetLineFeedDots()
		{
			return this.m_iLineFeedDots;
		}
		public virtual void SetLineFeedDots(int iLineFeedDots)
		{
			this.m_iLineFeedDots = iLineFeedDots;
		}
	}
}
