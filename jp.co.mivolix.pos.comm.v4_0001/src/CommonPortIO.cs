/*
 * Abstract base for port classes. It holds the initialized and open flags, port name, buffer
 * sizes, timeouts and offline retry settings, and declares the operations each port type must
 * supply. Objects are used in the order Init, PortOpen, reads, writes and status calls, then
 * PortClose or Term. CheckInitialize and CheckOpenPort enforce that order by throwing
 * CommControlException. InitializeCommonSettings copies and validates the shared part of a
 * PortInitStruct, and errors raised here go through ThrowCommException with a message from
 * GetErrorCodeString.
 */
using static jp.co.mivolix.pos.comm.v4_0001.CommControlConst;
using System;

namespace jp.co.mivolix.pos.comm.v4_0001 {
    /// <summary>
    /// 通信共通クラスです。
    /// ポート設定を行いI/O処理を行う基本的な機能を実装しています。
    /// </summary>
    public abstract class CommonPortIO : BasePortIO {

        /// <summary>
        /// 初期化が成功したかどうかを判定します。
        /// </summary>
        protected bool m_bInitialize = false;

        /// <summary>
        /// Openが成功したかどうか判定します。
        /// </summary>
        volatile protected bool m_bOpen = false;

        /// <summary>
        /// ポート名を格納している変数です。
        /// </summary>
        protected string m_strPortName = "";

        /// <summary>
        /// 送信側のバッファサイズです。
        /// </summary>
        protected int m_iOutputBufferSize = 0x1000;

        /// <summary>
        /// 受信側のバッファサイズです。
        /// </summary>
        protected int m_iInputBufferSize = 0x1000;

        /// <summary>
        /// 送信側のタイムアウト時間です。
        /// </summary>
        protected int m_iOutputTimeout = 100;

        /// <summary>
        /// 受信側のタイムアウト時間です。
        /// </summary>
        protected int m_iInputTimeout = 100;

        /// <summary>
        /// プリンタのオフライン認識回数(RS, PARALLEL, USB)
        /// </summary>
        protected int m_iOfflineRetryCount = 2;

        /// <summary>
        /// プリンタのオフライン認識間隔
        /// </summary>
        protected int m_iOfflineRetryIntervalTime = 25;

        /// <summary>
        /// 読み込みスレッドのスリープ時にSleepによる待ち時間を利用するかどうか
        /// （設定値が負の場合 true、それ以外 false）
        /// </summary>
        protected bool m_bSleepRead = false;

        /// <summary>
        /// デバイスID
        /// </summary>
        protected string m_strDeviceID = "";

        /// <summary>
        /// デバイスIDそのもの
        /// </summary>
        protected int[] m_aiDeviceIDs = null;

        /// <summary>
        /// 通信準備を行います。
        /// 引数にて指定したポート番号の指定方式にて通信ポートの初期設定を行います。
        /// </summary>
        /// <param name="pii">ポート情報</param>
        public abstract void Init(PortInitStruct pii);

        /// <summary>
        /// ポートをオープンし、ポート通信を開始します。
        /// </summary>
        public abstract void PortOpen();

        /// <summary>
        /// ポートをクローズし、ポート通信を切断します。
        /// </summary>
        public abstract void PortClose();

        /// <summary>
        /// ポートを再接続処理として、ポート通信を切断し、再接続を行います。
        /// </summary>
        public abstract void PortReconnect();

        /// <summary>
        /// ポートをリセットします。
        /// </summary>
        public abstract void PortReset();


        /// <summary>
        /// ポートに１バイトから指定したバイト数のデータを送信します。
        /// </summary>
        /// <param name="abyData">送信バッファ</param>
        /// <param name="iOffset">送信バッファのオフセット</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <returns>送信したバイト数</returns>
        public abstract int PortWrite(byte[] abyData, int iOffset, int iOutputLength);
        /// <summary>
        /// ポートに１バイトから指定したバイト数のデータを送信します。
        /// </summary>
        /// <param name="abyData">送信バッファ</param>
        /// <param name="iOffset">送信バッファのオフセット</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <param name="iTimeout">送信タイムアウト時間</param>
        /// <returns>送信したバイト数</returns>
        public abstract int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout);

        /// <summary>
        /// ポートから１バイトから指定したデータを受信し、
        /// 引数で指定したデータ格納バッファに格納します。
        /// </summary>
        /// <param name="abyDataBuffer">受信データ格納用バッファ</param>
        /// <param name="iLength">受信データ長</param>
        /// <returns>受信したバイト数</returns>
        public abstract int PortRead(byte[] abyDataBuffer, int iLength);
        /// <summary>
        /// ポートから１バイトから指定したデータを受信し、
        /// 引数で指定したデータ格納バッファに格納します。
        /// </summary>
        /// <param name="abyDataBuffer">受信データ格納用バッファ</param>
        /// <param name="iLength">受信データ長</param>
        /// <param name="iTimeout">受信タイムアウト時間</param>
        /// <returns>受信したバイト数</returns>
        public abstract int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout);

        /// <summary>
        /// ポート送信待ち、受信待ちのデータを削除します。
        /// </summary>
        /// <param name="iClear">削除種類。</param>
        public abstract void PortClear(int iClear);

        /// <summary>
        /// デバイスコントロールの実行を行います。
        /// </summary>
        /// <param name="cis">各インターフェースに対応したIO要求のメソッドの引数</param>
        public abstract void PortIoControl(CommonIOStruct cis);

        /// <summary>
        /// プリンタがポートに接続されているか確認します。
        /// </summary>
        /// <returns>プリンタ状態</returns>
        public abstract int CheckPowerStatus();

        /// <summary>
        /// ポートの状態を確認します。
        /// </summary>
        /// <returns>ポート状態</returns>
        public abstract int CheckPortStatus();
        
        /// <summary>
        /// 要求されたフロー制御を設定します。
        /// </summary>
        /// <param name="iFlow">フロー制御設定</param>
        public abstract void SetFlowType(int iFlow);

        /// <summary>
        /// 設定されている制御フロー方法を返答します。
        /// </summary>
        /// <returns>制御フロー設定</returns>
        public abstract int GetFlowType();

        /// <summary>
        /// 状態認識能力
        /// </summary>
        /// <returns>能力を返します。</returns>
        public abstract int GetCapPowerStatus();

        /// <summary>
        /// フロー制御の固定値
        /// </summary>
        /// <returns>フロー制御の固定値</returns>
        public abstract int GetFlowControl();
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public CommonPortIO() {
        }

        /// <summary>
        /// ポートが初期化されているかチェックします。
        /// </summary>
        protected virtual void CheckInitialize() {
            // A failed state check is reported as an exception, not a return value;
            // ThrowCommException never returns normally in this class.
            if (!m_bInitialize) {
                ThrowCommException(PORT_ERROR_NOT_INITIALIZED);
            }
        }

        /// <summary>
        /// ポートがオープンしているかチェックします。
        /// </summary>
        protected virtual void CheckOpenPort() {
            // Initialization is checked first, so an object that was never initialized reports
            // PORT_ERROR_NOT_INITIALIZED rather than PORT_ERROR_NOT_OPEN.
            CheckInitialize();
            if (!m_bOpen) {
                ThrowCommException(PORT_ERROR_NOT_OPEN);
            }
        }

        /// <summary>
        /// 初期化している情報をもとに、設定を行います。
        /// </summary>
        /// <param name="pii">初期化情報()</param>
        protected virtual void InitializeCommonSettings(PortInitStruct pii) {
            // All values are copied into the fields before any check. If a check fails, the fields
            // already hold the new, rejected values.
            m_strPortName = pii.GetPortName();
            m_iOutputBufferSize = pii.GetOutputBufferSize();
            m_iInputBufferSize = pii.GetInputBufferSize();
            m_iOutputTimeout = pii.GetOutputTimeout();
            m_iInputTimeout = pii.GetInputTimeout();
            m_strDeviceID = pii.GetDeviceID();
            if ((m_strPortName == null) || (m_strPortName.Equals(""))) {
                ThrowCommException(PORT_ERROR_INIT_INFO);
            }

            // Buffer sizes must be at least 1 and timeouts at least 0, so a timeout of 0 is
            // allowed. A null or empty port name, or any of these values out of range, gives
            // PORT_ERROR_INIT_INFO.
            if ((m_iOutputBufferSize <= 0) || (m_iInputBufferSize <= 0) ||
                    (m_iOutputTimeout < 0) || (m_iInputTimeout < 0)) {
                ThrowCommException(PORT_ERROR_INIT_INFO);
            }
            // Only a negative read-thread interval turns on m_bSleepRead; 0 and positive values
            // leave it false.
            if (pii.GetReadThreadInterval() < 0) {
                m_bSleepRead = true;
            } else {
                m_bSleepRead = false;
            }

            // The device ID is a comma-separated list of integers. "1,2,3" gives {1, 2, 3}, and
            // null or empty gives an empty array. "1,,3" fails because the empty piece cannot be
            // parsed. Any parse failure becomes PORT_ERROR_INIT_INFO, with m_aiDeviceIDs left
            // partly filled.
            if ((m_strDeviceID == null) || (m_strDeviceID.Length == 0)) {
                m_aiDeviceIDs = new int[0];
            } else {
                // Int32.Parse accepts spaces around each number, so "1, 2" also parses.
                try {
                    String[] aBuf = m_strDeviceID.Split(',');
                    m_aiDeviceIDs = new int[aBuf.Length];
                    for (int i = 0; i < aBuf.Length; i++) {
                        m_aiDeviceIDs[i] = Int32.Parse(aBuf[i]);
                    }
                }catch {
                    ThrowCommException(PORT_ERROR_INIT_INFO);
                }
            }

        }

        /// <summary>
        /// 引数で指定した内容を持つ、CommControlException例外を
        /// 発生させます。
        /// </summary>
        /// <param name="iError">OPOS定義に基づいたリターンコード</param>
        protected virtual void ThrowCommException(int iError) {
            // The message comes from GetErrorCodeString, so overriding that method changes the
            // text of every exception raised through this overload.
            ThrowCommException(iError, GetErrorCodeString(iError));
        }

        /// <summary>
        /// 引数で指定した内容を持つ、CommControlException例外を
        /// 発生させます。
        /// </summary>
        /// <param name="iError">OPOS定義に基づいたリターンコード</param>
        /// <param name="strMessage">エラーメッセージ クライアントで利用できます。</param>
        protected virtual void ThrowCommException(int iError, String strMessage) {
            // Callers continue with the next statement if this returns; PortOpen, for example,
            // would carry on after its power-off check. An override therefore has to throw.
            throw new CommControlException(iError, strMessage);
        }

        /// <summary>
        /// 入力したエラー番号に対してのメッセージを返します。
        /// </summary>
        /// <param name="iError">エラー番号</param>
        /// <returns>エラーメッセージ</returns>
        protected virtual String GetErrorCodeString(int iError) {
            // Codes without a case here, such as PORT_ERROR_POWEROFF or PORT_ERROR_FAILURE, get
            // their decimal number as the message; 99, for example, becomes "99".
            String sError = Convert.ToString(iError);
            switch (iError) {

                case ICommControlConst.PORT_ERROR_INITIALIZED:
                    sError = "It had already been initialized.";
                    break;

                case ICommControlConst.PORT_ERROR_NOT_INITIALIZED:
                    sError = "It is not initialized.";
                    break;

                case ICommControlConst.PORT_ERROR_NOT_OPEN:
                    sError = "The port is not open.";
                    break;

                case ICommControlConst.PORT_ERROR_BADPORT:
                    sError = "The port name is illegal.";
                    break;

                case ICommControlConst.PORT_ERROR_ALREADYOPEN:
                    sError = "The port is already open.";
                    break;

                case ICommControlConst.PORT_ERROR_PORTUSED:
                    sError = "The port is being used by the other system.";
                    break;

                case ICommControlConst.PORT_ERROR_STREAM:
                    sError = "Failed in the acquisition of the input/output stream.";
                    break;

                case ICommControlConst.PORT_ERROR_INIT_INFO:
                    sError = "The contents of the initialization information class are illegal.";
                    break;

                case ICommControlConst.PORT_ERROR_PARAM:
                    sError = "The parameter is illegal.";
                    break;

                case ICommControlConst.PORT_ERROR_NOTSUPPORT:
                    sError = "The setting is not supported.";
                    break;
            }
            return sError;
        }

        /// <summary>
        /// 通信制御機能終了メソッドです。
        /// </summary>
        public virtual void Term() {
            // Closes an open port and swallows any error from the close. m_bInitialize is left as
            // it is, so the Init methods of CommonNetIO and CommonParallelIO will refuse this
            // object afterwards.
            if (m_bOpen) {
                try {
                    PortClose();
                } catch (Exception) {
                }
            }
        }


        /// <summary>
        /// プリンタ状態確認メソッドです。
        /// フロー制御値を指定して判定する場合にご利用ください。
        /// 内部の動作は、フロー制御しないでのプリンタ状態を取る場合と、内部動作は全く変わりません。
        /// </summary>
        /// <param name="iFlow">フロー制御値</param>
        /// <returns>プリンタ状態</returns>
        public virtual int CheckPowerStatus(int iFlow) {
            CheckOpenPort();
            // Only the named flow values are accepted, but after the check the value plays no
            // further part: the result is the same as CheckPowerStatus(). CommonNetIO overrides
            // this to pass the value on.
            if (((iFlow != ICommControlConst.PORT_FLOW_CONTROL_FIXED_ON)
                    & (iFlow != ICommControlConst.PORT_FLOW_CONTROL_FREE)
                    & (iFlow != ICommControlConst.PORT_FLOW_OFF)
                    & (iFlow != ICommControlConst.PORT_FLOW_ON))) {
                ThrowCommException(ICommControlConst.PORT_ERROR_PARAM);
            }
            return CheckPowerStatus();
        }
        
        /// <summary>
        /// ポートに1バイトから指定したバイト数のデータを送信します。
        /// </summary>
        /// <param name="abyData">送信データバッファ</param>
        /// <param name="iOffset">送信データ開始位置</param>
        /// <param name="iOutputLength">送信バイト数</param>
        /// <param name="iMaxOutputSize">最大送信サイズ（この値は参照しておりません）</param>
        /// <param name="iTimeout">送信タイムアウト時間（この値は参照しておりません）</param>
        /// <returns>送信したバイト数</returns>
        public virtual int PortWrite(byte[] abyData, int iOffset, int iOutputLength,
                                     int iMaxOutputSize, int iTimeout) {
			// iMaxOutputSize and iTimeout are not used. In CommonNetIO and CommonParallelIO, the
			// three-argument overload sends with the stored m_iOutputTimeout.
			return PortWrite(abyData, iOffset, iOutputLength);
        }

        /// <summary>
        /// 通信するために、ポートがオープンしているかどうか確認します。
        /// </summary>
        /// <returns>
        /// true    オープン中
        /// false   未オープン
        /// </returns>
        public virtual bool IsPortOpen() {
            // m_bOpen is volatile, so this reflects the latest open or close from any thread
            // without taking a lock.
            return m_bOpen;
        }

        /// <summary>
        /// ポートのポート名が取得できます。
        /// </summary>
        /// <returns>文字列のポート名</returns>
        public virtual String GetPortName() {
            // Holds the port name copied from the init struct once Init has run; before that it is
            // the initial value of m_strPortName.
            return m_strPortName;
        }
    }
}
