/*
 * Holds one page-mode image result: the printing command bytes, the size in dots, the command type
 * and the line-feed dot count. PrintBitmap.CheckPageModeImage fills it from the sideways-print
 * data, and it is otherwise a plain value holder.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	public class PageModeImageStruct : CommonStruct
	{
		public PageModeImageStruct()
		{
		}

		public virtual int GetCommandType()
		{
			return m_iCommandType;
		}

		public virtual void SetCommandType(int iCommandType)
		{
			this.m_iCommandType = iCommandType;
		}

		/// <summary>
		/// Replaces a null command with an empty array, so callers can read Length without a null
		/// check.
		/// </summary>
		public virtual byte[] GetPrintingCommand()
		{
			if (null == m_abyPrintingCommand)
			{
				m_abyPrintingCommand = new byte[0];
			}
			return m_abyPrintingCommand;
		}

		public virtual void SetPrintingCommand(byte[] abyPrintingCommand)
		{
			m_abyPrintingCommand = abyPrintingCommand;
		}

		public virtual int GetDotWidth()
		{
			return m_iDotWidth;
		}

		public virtual void SetDotWidth(int iDotWidth)
		{
			m_iDotWidth = iDotWidth;
		}

		public virtual int GetDotHeight()
		{
			return m_iDotHeight;
		}

		public virtual void SetDotHeight(int iDotHeight)
		{
			m_iDotHeight = iDotHeight;
		}

		public virtual int GetLineFeedDots()
		{
			return m_iLineFeedDots;
		}

		public virtual void SetLineFeedDots(int iLineFeedDots)
		{
			m_iLineFeedDots = iLineFeedDots;
		}

		private byte[] m_abyPrintingCommand;
		private int m_iDotWidth;
		private int m_iDotHeight;
		private int m_iCommandType;
		/// <summary>
		/// Starts at 8 and keeps that value until SetLineFeedDots is called.
		/// </summary>
		private int m_iLineFeedDots = 8;
	}
}
