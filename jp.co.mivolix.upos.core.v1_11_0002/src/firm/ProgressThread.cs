/*
 * After the base thread step, reads the current progress from the native layer and passes it to
 * the inherited firmware-condition notifier.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
    /// <summary> プログレスの取得を行うスレッド
	/// </summary>
	
	public class ProgressThread:CommonFirmThread
	{
        override protected void  ThreadProcess()
        {
            base.ThreadProcess();

            //获取进度
            int iProgress = FirmNativeAccess.NativeGetProgress();
            m_objNotifyFirmCondition.NotifyProgress(iProgress);
        }
	}
}
