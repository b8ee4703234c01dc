namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{
	public class PrinterInitializeEvent
	{
		//Initialization response event (used to deliver completion notices For the initialization process) 
		private int m_iResetCount = 0;

		public virtual int GetResetCount()
		{
			return this.m_iResetCount;
		}
		public virtual void  SetResetCount(int iResetCount)
		{
			this.m_iResetCount = iResetCount;
		}
	}
}
