/*
 * Holds the settings handed to firmware processing: a port setup object, a process-notification
 * object, an event listener, a log settings object, a progress-bar maximum and a flag for progress
 * event reporting. Each value sits behind a Get/Set pair that only stores or returns it, with no
 * checks, so readers get back exactly what was last set, including null. Until a setter runs, the
 * references are null, the range is 0 and the flag is false.
 */
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0001.firm
{
    /// <summary>
    ///  ファーム V1.12 初期化情報クラス
    /// </summary>
    public class FirmwareInitStruct : CommonStruct
    {
        /// <summary>
        /// Stays null until SetPortInitStruct is called, and GetPortInitStruct then returns that
        /// null as is.
        /// </summary>
        private PortInitStruct m_objPortInitStruct = null;
        /// <summary>
        /// Null until set; nothing here checks it, so a reader must allow for it being absent.
        /// </summary>
        private BaseNotifyFirmProcess m_objNotifyProcess = null;
        /// <summary>
        /// Held the same way as the notifier: null until SetFirmEventListener stores one.
        /// </summary>
        private BaseFirmEventListener m_objFirmEventListener = null;
        private FirmwareLogStruct m_objLogStruct = null;
        /// <summary>
        /// Has no initializer, so it reads 0 until SetFirmProgressRange is called.
        /// </summary>
        private int m_iFirmProgressRange;
        /// <summary>
        /// Only stored here; what it changes is decided by the code that reads it.
        /// </summary>
        private bool m_bNotifyAllProgressEvent = false;

        /// <summary>
        /// ポート初期化情報を取得
        /// </summary>
        /// <returns>ポート初期化情報</returns>
        public PortInitStruct GetPortInitStruct()
        {
            return this.m_objPortInitStruct;
        }

        /// <summary>
        /// ポート初期化情報を設定
        /// </summary>
        /// <param name="value">ポート初期化情報</param>
        public void SetPortInitStruct(PortInitStruct value)
        {
            // The passed reference is kept, so changes made later to that object show through the
            // getter.
            this.m_objPortInitStruct = value;
        }

        /// <summary>
        /// ファーム処理通知クラスを取得
        /// </summary>
        /// <returns>ファーム処理通知クラス</returns>
        public BaseNotifyFirmProcess GetNotifyProcess()
        {
            return this.m_objNotifyProcess;
        }

        /// <summary>
        /// ファーム処理通知クラスを設定
        /// </summary>
        /// <param name="value">ファーム処理通知クラス</param>
        public void SetNotifyProcess(BaseNotifyFirmProcess value)
        {
            this.m_objNotifyProcess = value;
        }

        /// <summary>
        /// ファーム処理イベントリスナークラスを取得
        /// </summary>
        /// <returns>ファーム処理イベントリスナークラス</returns>
        public BaseFirmEventListener GetFirmEventListener()
        {
            return this.m_objFirmEventListener;
        }

        /// <summary>
        /// ファーム処理イベントリスナークラスを設定
        /// </summary>
        /// <param name="value">ファーム処理イベントリスナークラス</param>
        public void SetFirmEventListener(BaseFirmEventListener value)
        {
            this.m_objFirmEventListener = value;
        }

        /// <summary>
        /// ログ出力情報クラスを取得
        /// </summary>
        /// <returns>ログ出力情報クラス</returns>
        public FirmwareLogStruct GetLogStruct()
        {
            return this.m_objLogStruct;
        }

        /// <summary>
        /// ログ出力情報クラスを設定
        /// </summary>
        /// <param name="value">ログ出力情報クラス</param>
        public void SetLogStruct(FirmwareLogStruct value)
        {
            this.m_objLogStruct = value;
        }

        /// <summary>
        /// ファーム更新時のプログレスバー最大値を取得
        /// </summary>
        /// <returns>ファーム更新時のプログレスバー最大値</returns>
        public int GetFirmProgressRange()
        {
            return this.m_iFirmProgressRange;
        }

        /// <summary>
        /// ファーム更新時のプログレスバー最大値を設定
        /// </summary>
        /// <param name="value">ファーム更新時のプログレスバー最大値</param>
        public void SetFirmProgressRange(int value)
        {
            // Any int is accepted, including 0 or a negative value, because nothing here checks
            // the range.
            this.m_iFirmProgressRange = value;
        }

        /// <summary>
        /// ファーム更新時のイベント通知設定を取得
        /// </summary>
        /// <returns>ファーム更新時のイベント通知設定</returns>
        public bool GetNotifyAllProgressEvent()
        {
            return this.m_bNotifyAllProgressEvent;
        }

        /// <summary>
        /// ファーム更新時のイベント通知設定を設定
        /// </summary>
        /// <param name="value">ファーム更新時のイベント通知設定</param>
        public void SetNotifyAllProgressEvent(bool value)
        {
            this.m_bNotifyAllProgressEvent = value;
        }
    }
}
