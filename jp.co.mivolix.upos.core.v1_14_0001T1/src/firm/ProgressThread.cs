/*
 * On each run, after the base-class step, reads the latest progress stored by the native callback
 * and forwards it unchanged to the condition notifier.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    public class ProgressThread : CommonFirmThread
    {
        override protected void ThreadProcess()
        {
            base.ThreadProcess();
            int iProgress = FirmNativeAccess.NativeGetProgress();
            m_objNotifyFirmCondition.NotifyProgress(iProgress);
        }
    }
}
