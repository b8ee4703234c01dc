// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/firm/CommonFirmThread.cs).
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	public class CommonFirmThread:MivolixCommonThread
	{  
		protected internal BaseNotifyFirmCondition m_objNotifyFirmCondition;
        /// <summary>
        /// The thread starts suspended. ThreadProcess does nothing while this flag is true.
        /// </summary>
        protected internal bool m_bFirmThreadSuspend = true;

		public void SetNotifyFirmCondition(BaseNotifyFirmCondition value)
		{
			m_objNotifyFirmCondition = value;
		}

		public void SetFirmThreadSuspend(bool value)
		{
			m_bFirmThreadSuspend = value;
		}
	
		protected override void ThreadProcess()
		{
			// When suspended, each pass returns at once without doing any firmware work.
			if(m_bFirmThreadSuspend)
			{
				return;
			}
		}
    }
}
