/*
 * Runs a single firmware update on a worker thread. SetFileName and SetFirmPortInfoStruct must be
 * called before ThreadProcess runs. ThreadProcess then calls the native update, reports the result
 * and marks itself suspended, so later passes do nothing.
 */
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
    /// <summary>
    /// ファームウェア更新スレッドクラス
    /// </summary>
    public class UpdateFirmwareThread : CommonFirmThread
    {
        /// <summary>
        /// ファームウェア情報の構造体
        /// </summary>
        protected internal FirmPortInfoStruct m_objFirmPortInfoStruct;

        /// <summary>
        /// ファイル名
        /// </summary>
        protected internal string m_strFileName = "";

        /// <summary>
        /// ファイル名を設定します。
        /// </summary>
        /// <param name="value">ファイル名</param>
        public void SetFileName(string value)
        {
            m_strFileName = value;
        }

        /// <summary>
        /// ファームウェア情報の構造体を設定します。
        /// </summary>
        /// <param name="value">ファームウェア情報の構造体</param>
        public virtual void SetFirmPortInfoStruct(FirmPortInfoStruct value)
        {
            m_objFirmPortInfoStruct = value;
        }

        /// <summary>
        /// スレッド本体
        /// </summary>
        protected override void ThreadProcess()
        {
            if (m_bFirmThreadSuspend)
            {
                return;
            }

            ByteArray firmBinaryFileBytes = new ByteArray(m_strFileName);
            // A trailing zero byte terminates the file name for the native call.
            firmBinaryFileBytes.Append((byte)0);
            int ret = FirmNativeAccess.NativeFirmwareUpdate(firmBinaryFileBytes.GetBytes(), m_objFirmPortInfoStruct);
            if (ret == 0)
            {
                // Progress 1000 is sent only when the native call returns 0, and it goes before
                // the end notification.
                m_objNotifyFirmCondition.NotifyProgress(1000);
            }

            // The end notification is sent with the native return code whether or not the update
            // succeeded.
            m_objNotifyFirmCondition.NotifyProcessEnd(ret);

            m_bSuspend = true;
            // Setting both flags makes the opening check return early on any later run.
            m_bFirmThreadSuspend = true;
        }
    }
}
