/*
 * Carries one reset count through virtual accessors; until it is set, it reads zero.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class PrinterInitializeEvent
	{
		public virtual int GetResetCount()
		{
			return m_iResetCount;
		}
		public virtual void SetResetCount(int iResetCount)
		{
			m_iResetCount = iResetCount;
		}

		private int m_iResetCount;
	}
}
