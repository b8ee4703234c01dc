using System;

namespace jp.co.mivolix.pos.comm.v3_0001 {
	/// <summary>
	/// ポート初期設定パラメータを保持するクラス群用ベースクラス
	/// </summary>
	public abstract class PortInitStruct {

        /// <summary>
        /// デバイスIDの取得
        /// </summary>
        /// <returns>デバイスID</returns>
        public virtual string GetDeviceID() {
            return m_strDeviceID;
        }

        /// <summary>
        /// デバイスIDの設定
        /// </summary>
        /// <param name="strDeviceID">デバイスID</param>
        public virtual void SetDeviceID(string strDeviceID) {
            m_strDeviceID = strDeviceID;
        }

		/// <summary>
		/// ポート名の取得
		/// </summary>
		/// <returns>ポート名</returns>
		public virtual string GetPortName() {
			return m_strPortName;
		}

		/// <summary>
		/// ポート名の設定
		/// </summary>
		/// <param name="strPortName">ポート名</param>
		public virtual void SetPortName(string strPortName) {
			// ToString throws NullReferenceException for null, so a null port name is rejected
			// here instead of being stored.
			m_strPortName = strPortName.ToString();
		}

		/// <summary>
		/// ポート種別の取得
		/// </summary>
		/// <returns>ポート種別</returns>
		public virtual int GetPortType() {
			return m_iPortType;
		}

		/// <summary>
		/// ポート種別の設定
		/// </summary>
		/// <param name="iPortType">ポート種別</param>
		public virtual void SetPortType(int iPortType) {
			m_iPortType = iPortType;
		}

		/// <summary>
		/// I/OインスタンスのClass名設定
		/// </summary>
		/// <returns>I/OインスタンスのClass名</returns>
		public virtual string GetIoClassName() {
			return m_strIoClassName;
		}

		/// <summary>
		/// I/OインスタンスのClass名設定
		/// </summary>
		/// <param name="strIoClassName">I/OインスタンスのClass名</param>
		public virtual void SetIoClassName(string strIoClassName) {
			// A null class name throws here, in the same way as SetPortName.
			m_strIoClassName = strIoClassName.ToString();
		}

		/// <summary>
		/// アセンブリ名の設定
		/// </summary>
		/// <returns>アセンブリ名</returns>
		public virtual string GetAssemblyName() {
			return m_strAssemblyName;
		}

		/// <summary>
		/// アセンブリ名の設定
		/// </summary>
		/// <param name="strAssemblyName">アセンブリ名</param>
		public virtual void SetAssemblyName(string strAssemblyName) {
			// A null assembly name throws here, in the same way as SetPortName.
			m_strAssemblyName = strAssemblyName.ToString();
		}

		/// <summary>
		/// 出力バッファ容量の取得
		/// </summary>
		/// <returns>出力バッファ容量</returns>
		public virtual int GetOutputBufferSize() {
			return m_iOutputBufferSize;
		}

		/// <summary>
		/// 出力バッファ容量の設定
		/// </summary>
		/// <param name="iOutputBufferSize">出力バッファ容量</param>
		public virtual void SetOutputBufferSize(int iOutputBufferSize) {
			m_iOutputBufferSize = iOutputBufferSize;
		}

		/// <summary>
		/// 入力バッファ容量の取得
		/// </summary>
		/// <returns>入力バッファ容量</returns>
		public virtual int GetInputBufferSize() {
			return m_iInputBufferSize;
		}

		/// <summary>
		/// 入力バッファ容量の設定
		/// </summary>
		/// <param name="iInputBufferSize">入力バッファ容量</param>
		public virtual void SetInputBufferSize(int iInputBufferSize) {
			m_iInputBufferSize = iInputBufferSize;
		}

		/// <summary>
		/// 送信タイムアウト時間の取得
		/// </summary>
		/// <returns>送信タイムアウト時間</returns>
		public virtual int GetTransmitTimeout() {
			return m_iTransmitTimeout;
		}

		/// <summary>
		/// 送信タイムアウト時間の設定
		/// </summary>
		/// <param name="iTransmitTimeout">送信タイムアウト時間</param>
		public virtual void SetTransmitTimeout(int iTransmitTimeout) {
			m_iTransmitTimeout = iTransmitTimeout;
		}

		/// <summary>
		/// 受信タイムアウト時間の取得
		/// </summary>
		/// <returns>受信タイムアウト時間</returns>
		public virtual int GetReceiveTimeout() {
			return m_iReceiveTimeout;
		}

		/// <summary>
		/// 受信タイムアウト時間の設定
		/// </summary>
		/// <param name="iReceiveTimeout">受信タイムアウト時間</param>
		public virtual void SetReceiveTimeout(int iReceiveTimeout) {
			m_iReceiveTimeout = iReceiveTimeout;
		}

		/// <summary>
		/// 送信リトライ時間の取得
		/// </summary>
		/// <returns>送信リトライ時間</returns>
		public virtual int GetTransmitRetryTime() {
			return m_iTransmitRetryTime;
		}

		/// <summary>
		/// 送信リトライ時間の設定
		/// </summary>
		/// <param name="iTransmitRetryTime">送信リトライ時間</param>
		public virtual void SetTransmitRetryTime(int iTransmitRetryTime) {
			m_iTransmitRetryTime = iTransmitRetryTime;
		}

		/// <summary>
		/// 受信リトライ時間の取得
		/// </summary>
		/// <returns>受信リトライ時間</returns>
		public virtual int GetReceiveRetryTime() {
			return m_iReceiveRetryTime;
		}

		/// <summary>
		/// 受信リトライ時間の設定
		/// </summary>
		/// <param name="iReceiveRetryTime">受信リトライ時間</param>
		public virtual void SetReceiveRetryTime(int iReceiveRetryTime) {
			m_iReceiveRetryTime = iReceiveRetryTime;
		}

		/// <summary>
		/// 読込みスレッド間隔時間の取得
		/// </summary>
		/// <returns>読込みスレッド間隔時間</returns>
		public virtual int GetReadThreadInterval() {
			return m_iReadThreadInterval;
		}

		/// <summary>
		/// 読込みスレッド間隔時間の設定
		/// </summary>
		/// <param name="iReadThreadInterval">読込みスレッド間隔時間</param>
		public virtual void SetReadThreadInterval(int iReadThreadInterval) {
			// A negative value makes CommonPortIO set m_bSleepRead in InitializeCommonSettings.
			m_iReadThreadInterval = iReadThreadInterval;
		}

		/// <summary>
		/// 書込みスレッド間隔時間の取得
		/// </summary>
		/// <returns>書込みスレッド間隔時間</returns>
		public virtual int GetWriteThreadInterval() {
			return m_iWriteThreadInterval;
		}

		/// <summary>
		/// 書込みスレッド間隔時間の設定
		/// </summary>
		/// <param name="iWriteThreadInterval">書込みスレッド間隔時間</param>
		public virtual void SetWriteThreadInterval(int iWriteThreadInterval) {
			m_iWriteThreadInterval = iWriteThreadInterval;
		}

		/// <summary>
		/// ステータススレッド間隔時間の取得
		/// </summary>
		/// <returns>ステータススレッド間隔時間</returns>
		public virtual int GetStatusThreadInterval() {
			return m_iStatusThreadInterval;
		}

		/// <summary>
		/// ステータススレッド間隔時間の設定
		/// </summary>
		/// <param name="iStatusThreadInterval">ステータススレッド間隔時間</param>
		public virtual void SetStatusThreadInterval(int iStatusThreadInterval) {
			m_iStatusThreadInterval = iStatusThreadInterval;
		}

        /// <summary>
        /// OutputDataで書き込みの為の待機時間の取得
        /// </summary>
        /// <returns>Timeout値</returns>
        public int GetOutputTimeout() {
            return m_iOutputTimeout;
        }

        /// <summary>
        /// OutputDataで書き込みの為の待機時間の設定
        /// </summary>
        /// <param name="iTimeout">Timeout値</param>
        public void SetOutputTimeout(int iTimeout) {
            m_iOutputTimeout = iTimeout;
        }

        /// <summary>
        /// Readで読み取りの為の待機時間の取得
        /// </summary>
        /// <returns>Timeout値</returns>
        public int GetInputTimeout() {
            return m_iInputTimeout;
        }

        /// <summary>
        /// Readで読み取りの為の待機時間の設定
        /// </summary>
        /// <param name="iTimeout">Timeout値</param>
        public void SetInputTimeout(int iTimeout) {
            m_iInputTimeout = iTimeout;
        }

        /// <summary>
        /// ポートログオブジェクトパラメータの取得
        /// </summary>
        /// <returns>ポートログオブジェクトパラメータ</returns>
        public virtual PortLogStruct GetLogStruct() {
            return m_plsLogObject;
        }

        /// <summary>
        /// ポートログオブジェクトパラメータの設定
        /// </summary>
        /// <param name="pls">ポートログオブジェクトパラメータ</param>
        public virtual void SetLogStruct(PortLogStruct pls) {
            m_plsLogObject = pls;
        }

        /// <summary>
        /// Output属性のQueueが空でないときに、オフラインになったと見なすまでの 待ち時間の設定
        /// </summary>
		public void SetQueuingOfflineTimeout(int iQueuingOfflineTimeout) {
            m_iQueuingOfflineTimeout = iQueuingOfflineTimeout;
		}

        /// <summary>
        /// Output属性のQueueが空でないときに、オフラインになったと見なすまでの 待ち時間の取得
        /// </summary>
        public int GetQueuingOfflineTimeout() {
            return this.m_iQueuingOfflineTimeout;
        }

        /// <summary>
        /// リトライ回数の取得
        /// </summary>
        protected int GetOfflineCount() {
            return this.m_iOfflineRetryCount;
        }

        /// <summary>
        /// リトライ回数の設定
        /// </summary>
        protected void SetOfflineCount(int iOfflineCount) {
            this.m_iOfflineRetryCount = iOfflineCount;
        }

        /// <summary>
        /// リトライ間隔（ミリ秒）の取得
        /// </summary>
        protected int GetOfflineRetryIntervalTime() {
            return this.m_iOfflineRetryIntervalTime;
        }

        /// <summary>
        /// リトライ間隔（ミリ秒）の設定
        /// </summary>
        protected void SetOfflineRetryIntervalTime(int iOfflineRetryIntervalTime) {
            this.m_iOfflineRetryIntervalTime = iOfflineRetryIntervalTime;
        }

		/// <summary>
		/// 初期設定情報が同値であるか比較を行う。
		/// </summary>
		/// <param name="objEquals">比較対象となるクラス参照</param>
		/// <returns>true : 同値、 false : 同値でない</returns>
		public override bool Equals(object objEquals) {
			bool result = false;
            if (objEquals is PortInitStruct) {
                PortInitStruct objCompare = (PortInitStruct)objEquals;
                // The device ID and port type are not part of the comparison, so two settings that
                // differ only in these fields count as equal. The string fields are dereferenced
                // directly; their default value is "", and the setters reject null.
                if ((this.m_strPortName.Equals(objCompare.m_strPortName)) &&
                    (this.m_strIoClassName.Equals(objCompare.m_strIoClassName)) &&
                    (this.m_strAssemblyName.Equals(objCompare.m_strAssemblyName)) &&
                    (this.m_iOutputBufferSize == objCompare.m_iOutputBufferSize) &&
                    (this.m_iInputBufferSize == objCompare.m_iInputBufferSize) &&
                    (this.m_iTransmitTimeout == objCompare.m_iTransmitTimeout) &&
                    (this.m_iReceiveTimeout == objCompare.m_iReceiveTimeout) &&
                    (this.m_iTransmitRetryTime == objCompare.m_iTransmitRetryTime) &&
                    (this.m_iReceiveRetryTime == objCompare.m_iReceiveRetryTime) &&
                    (this.m_iReadThreadInterval == objCompare.m_iReadThreadInterval ) &&
                    (this.m_iWriteThreadInterval == objCompare.m_iWriteThreadInterval) &&
                    (this.m_iStatusThreadInterval == objCompare.m_iStatusThreadInterval) &&
                    (this.m_iStatusThreadInterval == objCompare.m_iStatusThreadInterval) &&
                    (this.m_iOutputTimeout == objCompare.m_iOutputTimeout) &&
                    (this.m_iQueuingOfflineTimeout == objCompare.m_iQueuingOfflineTimeout) &&
                    (this.m_iOfflineRetryCount == objCompare.m_iOfflineRetryCount) &&
                    (this.m_iOfflineRetryIntervalTime == objCompare.m_iOfflineRetryIntervalTime) &&
                    (this.m_iInputTimeout == objCompare.m_iInputTimeout)) {
                    //PortLogStructの比較
                    if ((this.m_plsLogObject == null) && (objCompare.m_plsLogObject == null)) {
                        // Two settings with no log object are equal; if only one side has a log
                        // object, they are not.
                        result = true;
                    } else {
                        if ((this.m_plsLogObject != null) && (objCompare.m_plsLogObject != null) && (this.m_plsLogObject.Equals(objCompare.m_plsLogObject))) {
                            result = true;
                        }
                    }
                }
            }
			return result;
		}

        /// <summary>
        /// デバイスID
        /// </summary>
        protected string m_strDeviceID = "";
		/// <summary>
		/// ポート名
		/// </summary>
		protected string m_strPortName = "";

		/// <summary>
		/// ポート種別
		/// </summary>
		protected int m_iPortType = 0;

		/// <summary>
		/// I/OインスタンスのClass名
		/// </summary>
		protected string m_strIoClassName = "";

		/// <summary>
		/// アセンブリ名
		/// </summary>
		protected string m_strAssemblyName = "";

		/// <summary>
		/// 出力バッファ容量
		/// </summary>
		protected int m_iOutputBufferSize = 0x1000;/*DEFAULT*/

		/// <summary>
		/// 入力バッファ容量
		/// </summary>
		protected int m_iInputBufferSize = 0x1000;/*DEFAULT*/

		/// <summary>
		/// 送信タイムアウト時間
		/// </summary>
		protected int m_iTransmitTimeout = 10000;/*DEFAULT*/

		/// <summary>
		/// 受信タイムアウト時間
		/// </summary>
		protected int m_iReceiveTimeout = 1000;/*DEFAULT*/

		/// <summary>
		/// 送信リトライ時間
		/// </summary>
		protected int m_iTransmitRetryTime = 100;/*DEFAULT*/

		/// <summary>
		/// 受信リトライ時間
		/// </summary>
		protected int m_iReceiveRetryTime = 100;/*DEFAULT*/

		/// <summary>
		/// 読込みスレッド間隔時間
		/// </summary>
		protected int m_iReadThreadInterval = 100;/*DEFAULT*/

		/// <summary>
		/// 書込みスレッド間隔時間
		/// </summary>
		protected int m_iWriteThreadInterval = 100;/*DEFAULT*/

		/// <summary>
		/// ステータススレッド間隔時間
		/// </summary>
		protected int m_iStatusThreadInterval = 100;/*DEFAULT*/

        /// <summary>
        /// Output時のTimeout時間
        /// </summary>
        protected int m_iOutputTimeout = 100;/*DEFAULT*/

        /// <summary>
        /// Input時のTimeout時間
        /// </summary>
        protected int m_iInputTimeout = 100;/*DEFAULT*/

        /// <summary>
        /// Queueが空でない場合にオフラインと判定するまでの時間
        /// </summary>
        protected int m_iQueuingOfflineTimeout = 1000;/*DEFAULT*/

        /// <summary>
        /// Output Queueが空で無いときのQueue状態確認リトライ数
        /// </summary>
        protected int m_iOfflineRetryCount = 2;/*DEFAULT*/

        /// <summary>
        /// Output Queueが空で無いときのQueue状態確認リトライ間隔
        /// </summary>
        protected int m_iOfflineRetryIntervalTime = 25;/*DEFAULT*/

		/// <summary>
		/// ログオブジェクトパラメータ
		/// </summary>
		protected PortLogStruct m_plsLogObject = null;
	}
}
