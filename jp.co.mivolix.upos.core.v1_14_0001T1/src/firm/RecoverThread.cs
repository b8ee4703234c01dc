/*
 * Runs the end-of-firmware step on the notifier supplied through SetNotifyFirmProcess, then sets
 * its suspend flags.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm 
{
    public class RecoverThread : CommonFirmThread 
    {
        protected internal BaseNotifyFirmProcess m_objNotifyFirmProcess = null;

        public void SetNotifyFirmProcess(BaseNotifyFirmProcess value) 
        {
            m_objNotifyFirmProcess = value;
        }

        protected override void ThreadProcess() 
        {
            base.ThreadProcess();
            // With no notifier there is nothing to run, so both flags are set at once.
            if (m_objNotifyFirmProcess == null) 
            {
                m_bSuspend = true;
                m_bFirmThreadSuspend = true;
                return;
            }

            // The flags are set only after ProcessEndOfFirm returns; if it throws, the exception
            // is swallowed and the flags keep their previous values.
            try 
            {
                m_objNotifyFirmProcess.ProcessEndOfFirm();
                m_bFirmThreadSuspend = true;
                m_bSuspend = true;
            } 
            catch (System.Exception) 
            {
            }
         }
    }
}
