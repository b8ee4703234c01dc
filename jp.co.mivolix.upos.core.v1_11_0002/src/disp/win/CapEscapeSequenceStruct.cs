/*
 * Holds five display settings, three style flags, two integer rates and a bitmap flag, as plain
 * get/set pairs. Setters store values exactly as given and nothing is derived between them. A new
 * instance starts with every flag false and both rates 0.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	public class CapEscapeSequenceStruct : CommonStruct
	{
		public CapEscapeSequenceStruct()
		{
		}

		public virtual bool GetESCBold()
		{
			return m_bESCBold;
		}
		
		public virtual void SetESCBold(bool bESCBold)
		{
			m_bESCBold = bESCBold;
		}
		
		public virtual bool GetESCReverse()
		{
			return m_bESCReverse;
		}
		
		public virtual void SetESCReverse(bool bESCReverse)
		{
			m_bESCReverse = bESCReverse;
		}
		
		public virtual bool GetESCBlink()
		{
			return m_bESCBlink;
		}
		
		public virtual void SetESCBlink(bool bESCBlink)
		{
			m_bESCBlink = bESCBlink;
		}
		/// <summary>
		/// Neither rate setter checks its range, so zero, negative or very large values are all
		/// stored unchanged.
		/// </summary>
		public virtual int GetESCHorizontalRate()
		{
			return m_iESCHorizontalRate;
		}
		
		public virtual void SetESCHorizontalRate(int iESCHorizontalRate)
		{
			m_iESCHorizontalRate = iESCHorizontalRate;
		}
		
		public virtual int GetESCVerticalRate()
		{
			return m_iESCVerticalRate;
		}
		
		public virtual void SetESCVerticalRate(int iESCVerticalRate)
		{
			m_iESCVerticalRate = iESCVerticalRate;
		}
		
		public virtual bool GetESCBitmap()
		{
			return m_bESCBitmap;
		}
		
		public virtual void SetESCBitmap(bool bESCBitmap)
		{
			m_bESCBitmap = bESCBitmap;
		}

		private bool m_bESCBold;
		private bool m_bESCReverse;
		private bool m_bESCBlink;
		private int m_iESCHorizontalRate;
		private int m_iESCVerticalRate;
		private bool m_bESCBitmap;
	}
}
