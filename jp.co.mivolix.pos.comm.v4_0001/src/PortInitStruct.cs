using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// ポートクラス初期化クラス.
	/// </summary>
	/// <remarks>
	/// ポートの初期化時に渡します。<br />
	/// インスタンス生成時には、ポート初期設定値が入っています。<br />
	/// また、PortInitStructクラスは、ポートドライバ(Serial, Parallel...)により<br />
	/// 内容が異なります。<br />
    /// ex) 呼出しポートと Initパラメータ構造の組み合わせ:
    /// PortSerialIO：PortSerialInitStruct <br />
    /// PortParallelIO：PortParallelInitStruct <br />
    /// PortFILEIO：PortFILEInitStruct <br />
    /// <br />
	/// そのため、以下のように記述してください。<br />
	/// <code>
	/// PortSerialInitStruct pinit = new PortSerialInitStruct();
	/// </code>
	/// </remarks>
	public abstract class PortInitStruct
	{
		public const int COMM_TIMEOUT_DEVICE_MSEC = -1;
		/// <summary>
		/// Defaults are the values in effect when a setter is never called; all times are in
		/// milliseconds.
		/// </summary>
		protected String m_strPortName = "";
		protected int m_iPortType = 0;
		protected String m_strIoClassName = "";
		protected String m_strAssemblyName = "";
		protected int m_iOutputBufferSize = 4096;
		protected int m_iInputBufferSize = 4096;
		protected int m_iTransmitTimeout = 10000;
		protected int m_iReceiveTimeout = 1000;
		protected int m_iTransmitRetryTime = 100;
		protected int m_iReceiveRetryTime = 100;
		protected int m_iReadThreadInterval = 100;
		protected int m_iWriteThreadInterval = 100;
		protected int m_iStatusThreadInterval = 100;
		protected int m_iOutputTimeout = 100;
		protected int m_iInputTimeout = 100;
		protected int m_iQueuingOfflineTimeout = 1000; 
		/// <summary>
		/// Despite its constant-like name this is a per-instance, settable field, compared in
		/// Equals like the others.
		/// </summary>
		protected int OFFLINE_COUNT = 2;
		/// <summary>
		/// Used by PortHandlerIO.CheckPowerStatus as the wait between power-status polls within its
		/// roughly 100 ms window.
		/// </summary>
		protected int m_iOfflineRetryIntervalTime = 25;

		protected PortLogStruct m_plsLogObject = null;
		protected String m_strDeviceID = "";

		public PortInitStruct() {}

		/// <summary>
		/// デバイスIDを取得.
		/// </summary>
		/// <remarks>
		/// デバイスIDを取得します。
		/// デバイスIDを使用することで、複数のデバイスに対し、
		/// 同時使用が可能となります。
		/// </remarks>
		/// <returns>デバイスID</returns>
		public virtual String GetDeviceID()
		{
			return (m_strDeviceID);
		}

		/// <summary>
		/// デバイスIDの設定.
		/// </summary>
		/// <remarks>
		/// デバイスIDを設定します。
		/// ポートを使用するデバイスがどれかを判断するために使用し、
		/// 複数のデバイスに対し、同時使用が可能となります。
		/// </remarks>
		/// <param name="strDeviceID">デバイスID</param>
		public virtual void SetDeviceID(String strDeviceID)
		{
			m_strDeviceID = strDeviceID;
		}

		/// <summary>
		/// ポート名を取得.
		/// </summary>
		/// <remarks>
		/// ポート名(COM1、LPT1、FILEなど)を取得します。
		/// </remarks>
		/// <returns>ポート名</returns>
		public virtual String GetPortName()
		{
			return (m_strPortName);
		}


		/// <summary>
		/// ポート名の設定.
		/// </summary>
		/// <remarks>
		/// ポート名(COM1、LPT1、FILEなど)を設定します。
		/// </remarks>
		/// <param name="strPortName">ポート名</param>
		public virtual void SetPortName(String strPortName)
		{
			// ToString on a string returns it unchanged, but it throws on null, so null names are
			// rejected with NullReferenceException; the same holds for the other string setters.
			m_strPortName = strPortName.ToString();
		}

		/// <summary>
		/// ポート種別を取得.
		/// </summary>
		/// <remarks>
		/// ポート種別(Normalポート、無線ポート)を取得します。
		/// </remarks>
		/// <returns>ポート種別</returns>
		public virtual int GetPortType()
		{

			return (m_iPortType);
		}


		/// <summary>
		/// ポート種別の設定.
		/// </summary>
		/// <remarks>
		/// ポート種別(Normalポート、無線ポート)を設定します。
		/// </remarks>
		/// <param name="iPortType">ポート種別(Normalポート、無線ポート)</param>
		public virtual void SetPortType(int iPortType)
		{
			m_iPortType = iPortType;
		}
    
    
		/// <summary>
		/// 入出力クラス名の取得.
		/// </summary>
		/// <remarks>
		/// 入出力クラス名(PortSerialIO、PortParallelIO、PortFILEIOなど、可変部分)を取得します。<br />
		/// デフォルトでは空文字列になっています。<br />
		/// 
		/// <code>
		/// PortSerialInitStruct pinit = new PortSerialInitStruct();
		/// pinit.GetIoClassName();
		/// </code>
		/// </remarks>
		/// <returns>入出力クラス名</returns>
		public virtual String GetIoClassName()
		{
			return (m_strIoClassName);
		}


		/// <summary>
		/// 入出力クラス名の設定.
		/// </summary>
		/// <remarks>
		/// 入出力クラス名(PortSerialIO、PortParallelIO、PortFILEIOなど、可変部分)を設定します。<br />
		/// 
		/// <code>
		/// PortSerialInitStruct pinit = new PortSerialInitStruct();
		/// pinit.SetIoClassName("PortSerialIO");
		/// </code>
		/// </remarks>
		/// <param name="strIoClassName">入出力クラス名</param>
		public virtual void SetIoClassName(String strIoClassName)
		{
			m_strIoClassName = strIoClassName.ToString();
		}

		/// <summary>
		/// アセンブリ名を取得.
		/// </summary>
		/// <remarks>
		/// アセンブリ名(MivolixIO、Serialio、USBIOなど)を取得します。<br />
		/// デフォルトでは空文字列になっています。<br />
		/// 
		/// <code>
		/// PortSerialInitStruct pinit = new PortSerialInitStruct();
		/// pinit.GetAssemblyName();
		/// </code>
		/// </remarks>
		/// <returns>アセンブリ名</returns>
		public virtual String GetAssemblyName()
		{
			return (m_strAssemblyName);
		}
    
    
		/// <summary>
		/// アセンブリ名の設定.
		/// </summary>
		/// <remarks>
		/// アセンブリ名(MivolixIO、Serialio、USBIOなど)を指定します。<br />
		/// 
		/// <code>
		/// PortSerialInitStruct pinit = new PortSerialInitStruct();
		/// pinit.SetAssemblyName("MivolixIO");
		/// </code>
		/// </remarks>
		/// <param name="strAssemblyName">アセンブリ名</param>
		public virtual void SetAssemblyName(String strAssemblyName)
		{
			m_strAssemblyName = strAssemblyName.ToString();
		}

		/// <summary>
		/// ポートの送信バッファのバイト数を取得.
		/// </summary>
		/// <remarks>
        /// ポートの送信バッファのバイト数を取得します。<br />
		/// </remarks>
		/// <returns>送信バッファのバイト数</returns>
		public virtual int GetOutputBufferSize()
		{
			return (m_iOutputBufferSize);
		}


		/// <summary>
		/// ポートの送信バッファのバイト数を設定.
		/// </summary>
		/// <remarks>
        /// ポートの送信バッファのバイト数を設定します。<br />
		/// </remarks>
		/// <param name="iOutputBufferSize">送信バッファのバイト数</param>
		public virtual void SetOutputBufferSize(int iOutputBufferSize)
		{
			m_iOutputBufferSize = iOutputBufferSize;
		}


		/// <summary>
		/// ポートの受信バッファのバイト数を取得します.
		/// </summary>
		/// <remarks>
        /// ポートドライバの受信バッファのバイト数を取得します。<br />
        /// </remarks>
		/// <returns>受信バッファのバイト数</returns>
		public virtual int GetInputBufferSize()
		{
			return (m_iInputBufferSize);
		}


		/// <summary>
		/// ポートの受信バッファのバイト数を設定.
		/// </summary>
        /// <remarks>
        /// ポートドライバの受信バッファのバイト数を設定します。
        /// </remarks>
        /// <param name="iInputBufferSize">受信バッファのバイト数</param>
		public virtual void SetInputBufferSize(int iInputBufferSize)
		{
			m_iInputBufferSize = iInputBufferSize;
		}

		/// <summary>
		/// 送信時にRetry処理を行う場合のタイムアウト時間.
		/// </summary>
		/// <remarks>
        /// 初期値は10,000(ms)です。
        /// </remarks>
		/// <returns>Retry処理を行う場合のタイムアウト時間(ms)</returns>
		public virtual int GetTransmitTimeout()
		{
			return (m_iTransmitTimeout);
		}


		/// <summary>
		/// 送信時にRetry処理を行う場合のタイムアウト時間の設定.
		/// </summary>
		/// <remarks>
        /// 初期値は10,000(ms)です。
        /// </remarks>
		/// <param name="iTransmitTimeout">Retry処理を行う場合のタイムアウト時間(ms)</param>
		public virtual void SetTransmitTimeout(int iTransmitTimeout)
		{
			m_iTransmitTimeout = iTransmitTimeout;
		}

		/// <summary>
		/// 受信時にRetry処理を行う場合のタイムアウト時間.
		/// </summary>
		/// <remarks>
        /// 初期値は1,000(ms)です。
        /// </remarks>
		/// <returns>Retry処理を行う場合のタイムアウト時間(ms)</returns>
		public virtual int GetReceiveTimeout()
		{
			return (m_iReceiveTimeout);
		}


		/// <summary>
		/// 受信時にRetry処理を行う場合のタイムアウト時間の設定.
		/// </summary>
		/// <remarks>
        /// 初期値は1,000(ms)です。
        /// </remarks>
		/// <param name="iReceiveTimeout">Retry処理を行う場合のタイムアウト時間(ms)</param>
		public virtual void SetReceiveTimeout(int iReceiveTimeout)
		{
			m_iReceiveTimeout = iReceiveTimeout;
		}

		/// <summary>
		/// 送信時にRetry処理を行う場合のリトライ時間を取得.
		/// </summary>
		/// <remarks>
        /// 送信時のリトライ処理での待ち時間を取得します。<br />
		/// </remarks>
		/// <returns>リトライ時間を取得</returns>
		public virtual int GetTransmitRetryTime()
		{
			return (m_iTransmitRetryTime);
		}

		/// <summary>
		/// 送信時にRetry処理を行う場合のリトライ時間を設定.
		/// </summary>
		/// <remarks>
        /// 送信時のリトライ処理での待ち時間を設定します。<br />
		/// </remarks>
		/// <param name="iTransmitRetryTime">リトライ時間</param>
		public virtual void SetTransmitRetryTime(int iTransmitRetryTime)
		{
			m_iTransmitRetryTime = iTransmitRetryTime;
		}


		/// <summary>
		/// 受信時にRetry処理を行う場合のリトライ時間を取得.
		/// </summary>
		/// <remarks>
        /// 受信時のリトライ処理での待ち時間を取得します。<br />
		/// </remarks>
		/// <returns>リトライ時間を取得</returns>
		public virtual int GetReceiveRetryTime()
		{
			return (m_iReceiveRetryTime);
		}

		/// <summary>
		/// 受信時にRetry処理を行う場合のリトライ時間を設定.
		/// </summary>
		/// <remarks>
        /// 受信時のリトライ処理での待ち時間を設定します。<br />
		/// </remarks>
		/// <param name="iReceiveRetryTime">リトライ時間</param>
		public virtual void SetReceiveRetryTime(int iReceiveRetryTime)
		{
			m_iReceiveRetryTime = iReceiveRetryTime;
		}

		/// <summary>
		/// ReadスレッドのSLEEP時間を取得.
		/// </summary>
		/// <remarks>
		/// ReadスレッドのSLEEP時間を取得します。
		/// </remarks>
		/// <returns>ReadスレッドのSLEEP時間</returns>
		public virtual int GetReadThreadInterval()
		{
			return (m_iReadThreadInterval);
		}


		/// <summary>
		/// ReadスレッドのSLEEP時間の設定.
		/// </summary>
		/// <remarks>
		/// ReadスレッドのSLEEP時間を設定します。
		/// </remarks>
		/// <param name="iReadThreadInterval">ReadスレッドのSLEEP時間</param>
        public virtual void SetReadThreadInterval(int iReadThreadInterval)
		{
			m_iReadThreadInterval = iReadThreadInterval;
		}
    
    
		/// <summary>
		/// WriteスレッドのSLEEP時間を取得.
		/// </summary>
		/// <remarks>
		/// WriteスレッドのSLEEP時間を取得します。
		/// </remarks>
		/// <returns>Write スレッドのSLEEP時間</returns>
		public virtual int GetWriteThreadInterval()
		{
			return (m_iWriteThreadInterval);
		}


		/// <summary>
		/// WriteスレッドのSLEEP時間の設定.
		/// </summary>
		/// <remarks>
		/// Writeスレッドの SLEEP時間を設定します。
		/// </remarks>
		/// <param name="iWriteThreadInterval">Writeスレッドの SLEEP時間</param>
		public virtual void SetWriteThreadInterval(int iWriteThreadInterval)
		{
			m_iWriteThreadInterval = iWriteThreadInterval;
		}


		/// <summary>
		/// StatusスレッドのSLEEP時間を取得.
		/// </summary>
		/// <remarks>
		/// StatusスレッドのSLEEP時間を取得します。
		/// </remarks>
		/// <returns>Status スレッドのSLEEP時間</returns>
		public virtual int GetStatusThreadInterval()
		{
			return (m_iStatusThreadInterval);
		}


		/// <summary>
		/// StatusスレッドのSLEEP時間の設定.
		/// </summary>
		/// <remarks>
		/// Statusスレッドの SLEEP時間を設定します。
		/// </remarks>
		/// <param name="iStatusThreadInterval">Statusスレッドの SLEEP時間</param>
		public virtual void SetStatusThreadInterval(int iStatusThreadInterval)
		{
			m_iStatusThreadInterval = iStatusThreadInterval;
		}


		/// <summary>
		/// データ送信用のタイムアウトの取得.
		/// </summary>
		/// <remarks>
		/// データを送信する際に適用するタイムアウト(ms)を取得します。
		/// </remarks>
		/// <returns>データ送信のタイムアウト値</returns>
		public int GetOutputTimeout()
		{
			return (m_iOutputTimeout);
		}

        /// <summary>
        /// データ送信用のタイムアウト時間を設定.
        /// </summary>
        /// <remarks>
        /// データを送信する際に適用するタイムアウト(ms)を設定します。
        /// </remarks>
		/// <param name="iTimeout">データ送信のタイムアウト値</param>
		public void SetOutputTimeout(int iTimeout)
		{
			m_iOutputTimeout = iTimeout;
		}
    
    
		/// <summary>
		/// データ受信用のタイムアウトの取得.
		/// </summary>
		/// <remarks>
		/// データを受信する際に適用するタイムアウト(ms)を取得します。
		/// </remarks>
		/// <returns>データ受信のタイムアウト値</returns>
		public int GetInputTimeout()
		{
			return (m_iInputTimeout);
		}

        /// <summary>
        /// データ受信用のタイムアウトを設定.
        /// </summary>
        /// <remarks>
        /// データを受信する際に適用するタイムアウト(ms)を設定します。
        /// </remarks>
		/// <param name="iTimeout">データ受信のタイムアウト値</param>
		public void SetInputTimeout(int iTimeout)
		{
			m_iInputTimeout = iTimeout;
		}
    
    
		/// <summary>
		/// ログ出力クラスの取得.
		/// </summary>
		/// <remarks>
		/// ログ出力クラスの取得します。
		/// </remarks>
		/// <returns>ログ出力クラス</returns>
		public virtual PortLogStruct GetLogStruct()
		{
			return (m_plsLogObject);
		}


		/// <summary>
		/// ログ出力クラスの設定.
		/// </summary>
		/// <remarks>
		/// ログ出力クラスの設定します。
		/// </remarks>
		/// <param name="pls">ログ出力クラス</param>
		public virtual void SetLogStruct(PortLogStruct pls)
		{
			m_plsLogObject = pls;
		}

		/// <summary>
		/// ポートが非接続で待つ時間を設定.
		/// </summary>
		/// <remarks>
		/// ポートが非接続のときの出力処理を行っているスレッドの待ち時間を設定します。
		/// </remarks>
		/// <param name="iQueuingOfflineTimeout">待ち時間</param>
		public void SetQueuingOfflineTimeout(int iQueuingOfflineTimeout)
		{
			m_iQueuingOfflineTimeout = iQueuingOfflineTimeout;
		}
    
		/// <summary>
		/// ポートが非接続で待つ時間を取得.
		/// </summary>
		/// <remarks>
		/// ポートが非接続のときの出力処理を行っているスレッドの待ち時間を取得します。
		/// </remarks>
		/// <returns>待ち時間</returns>
		public int GetQueuingOfflineTimeout()
		{
			return (m_iQueuingOfflineTimeout);
		}

		/// <summary>
		/// 通信断検知再試行回数の取得
		/// 通信断を検知するまで行う通信確認の回数を獲得します。
		/// 指定回数を確認しても通信が取れない場合は通信断であると判定します。
		/// </summary>
		/// <returns>通信断検知再試行回数</returns>
		protected int GetOfflineCount()
		{
			return (OFFLINE_COUNT);
		}

		/// <summary>
		/// 通信断検知再試行回数の設定
		/// 通信断を検知するまで行う通信確認の回数を設定します。
		/// 指定回数を確認しても通信が取れない場合は通信断であると判定します。
		/// </summary>
		/// <param name="iOfflineCount">通信断検知再試行回数</param>
		protected void SetOfflineCount(int iOfflineCount)
		{
			OFFLINE_COUNT = iOfflineCount;
		}

		/// <summary>
		/// 通信再確認時間の取得
		/// 通信が中断したと予測されたとき、どのくらいの間隔で通信の確認をするか取得します。
		/// </summary>
		/// <returns>通信再確認時間</returns>
		protected int GetOfflineRetryIntervalTime()
		{
			return (m_iOfflineRetryIntervalTime);
		}

		/// <summary>
		/// 通信再確認間隔の設定
		/// 通信が中断したと予測されたとき、どのくらいの間隔で通信の確認をするか設定します。
		/// </summary>
		/// <param name="iOfflineRetryIntervalTime">通信再確認時間</param>
		protected void SetOfflineRetryIntervalTime(int iOfflineRetryIntervalTime)
		{
			m_iOfflineRetryIntervalTime = iOfflineRetryIntervalTime;
		}

		/// <summary>
		/// m_strDeviceID and m_iPortType are not compared, so structs that differ only in those are
		/// equal. GetHashCode is not overridden, so hash-based collections do not agree with this
		/// equality.
		/// </summary>
		public override bool Equals(object objEquals)
		{
			bool bret = false;
            if (objEquals is PortInitStruct)
            {
                PortInitStruct pinit = (PortInitStruct)objEquals;
				// Throws if this instance's string fields are null, but they can only become null
				// through a subclass, since the public setters reject null.
				if(	m_strPortName.Equals(pinit.m_strPortName) &&
					m_strIoClassName.Equals(pinit.m_strIoClassName) &&
					m_strAssemblyName.Equals(pinit.m_strAssemblyName) &&
					m_iOutputBufferSize == pinit.m_iOutputBufferSize && 
					m_iInputBufferSize == pinit.m_iInputBufferSize && 
					m_iTransmitTimeout == pinit.m_iTransmitTimeout &&
					m_iReceiveTimeout == pinit.m_iReceiveTimeout &&
					m_iTransmitRetryTime == pinit.m_iTransmitRetryTime &&
					m_iReceiveRetryTime == pinit.m_iReceiveRetryTime &&
					m_iReadThreadInterval == pinit.m_iReadThreadInterval &&
					m_iWriteThreadInterval == pinit.m_iWriteThreadInterval &&
					m_iStatusThreadInterval == pinit.m_iStatusThreadInterval &&
					m_iStatusThreadInterval == pinit.m_iStatusThreadInterval &&
					m_iOutputTimeout == pinit.m_iOutputTimeout &&
					m_iQueuingOfflineTimeout == pinit.m_iQueuingOfflineTimeout &&
					OFFLINE_COUNT == pinit.OFFLINE_COUNT &&
					m_iOfflineRetryIntervalTime == pinit.m_iOfflineRetryIntervalTime &&
					m_iInputTimeout == pinit.m_iInputTimeout)
				{
					// Two null log objects are equal; one null and one set are not.
					if(	m_plsLogObject == null && pinit.m_plsLogObject == null)
					{
						bret = true;
					}
					else if(	m_plsLogObject != null && 
						pinit.m_plsLogObject != null && 
						this.m_plsLogObject.Equals(pinit.m_plsLogObject))
					{
						bret = true;
					}
				}
			}
			return bret;
		}
	}
}
