/*
 * Holds a single reset count behind a virtual getter and setter, with no other behavior.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
	public class PrinterInitializeEvent
	{
		private int m_iResetCount;
		
		public virtual int GetResetCount()
		{
			return m_iResetCount;
		}
		
		public virtual void  SetResetCount(int iResetCount)
		{
			this.m_iResetCount = iResetCount;
		}
	}
}
