using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// Wraps the native port library behind the common port interface; the native handle is stored
	/// as Int64 and cast back to IntPtr per call.
	/// </summary>
	public class PortHandlerIO: CommonPortIO, BasePortUSBSerialCompatible, BasePortIOForPH, BasePortIO
	{
		#region Static Constructors

		static PortHandlerIO() 
		{
			// Runs once per process before any P/Invoke into the module, so the native library is
			// set up before the first call.
			opos.process.NativeInitializer.InitializeNativeModule(PH_MODULE_NAME);
		}

		#endregion

		#region JNI方法

		#region JNIモジュール名
		
		/// <summary>
		/// JNIモジュール名
		/// </summary>
		protected const string
			PH_MODULE_NAME	= "CSMivolixPHJNI_3_0001.dll";

		#endregion

		#region JNIエラー定義

		/// <summary>
		/// 電源未知
		/// </summary>
		protected const int
			JNI_PORT_POWER_UNKNOWN    = -1,

			/// <summary>
			/// オンライン或はDSR、CTSフラグ無視設定アリの場合
			/// </summary>
			JNI_PORT_POWER_ONLINE     =  0,

			/// <summary>
			/// オフライン(DSROFF)設定の場合
			/// </summary>
			JNI_PORT_POWER_DSR_OFFLINE = 1,

			/// <summary>
			/// オフライン(CTSOFF)設定の場合
			/// </summary>
			JNI_PORT_POWER_CTS_OFFLINE = 2,

			/// <summary>
			/// オフライン(DSR、CTSがON)の場合、またはDSR側のみ設定(DSROFF)、
			/// CTS側未設定(CTSIGN)でDSROFFの場合
			/// </summary>
			JNI_PORT_POWER_OFFLINE    =  3,

			/// <summary>
			/// 電源未投入又は、切れている場合
			/// </summary>
			JNI_PORT_POWER_POWEROFF   =  4;

		/// <summary>
		/// エラー定義
		/// </summary>
		protected const int
			PHJNI_SUCCESS                = 0,
			PHJNI_INVALID_HANDLE         =(PHJNI_SUCCESS - 1),
			PHJNI_INVALID_CONFIGURATION  =(PHJNI_SUCCESS - 2),
			PHJNI_INVALID_PARAMETER      =(PHJNI_SUCCESS - 3),
			PHJNI_NOT_SUPPORTED          =(PHJNI_SUCCESS - 4),
			PHJNI_UNEXPECTED_WIN32_ERROR =(PHJNI_SUCCESS - 5),
			PHJNI_ALLOCATION_ERROR       =(PHJNI_SUCCESS - 6),
			PHJNI_INSUFFICIENT_MEMORY    =(PHJNI_SUCCESS - 7),
			PHJNI_NO_DATA                =(PHJNI_SUCCESS - 8),
			PHJNI_LOCK_REQUIRED          =(PHJNI_SUCCESS - 9),
			PHJNI_NO_CONNECTION          =(PHJNI_SUCCESS - 10),
			PHJNI_TIMEOUT                =(PHJNI_SUCCESS - 11),
			PHJNI_PENDING                =(PHJNI_SUCCESS - 12),
			PHJNI_PERMISSION_ERROR       =(PHJNI_SUCCESS - 13),
			PHJNI_NOT_MIVOLIX              =(PHJNI_SUCCESS - 14),
			PHJNI_PORT_OPEN_FAILURE      =(PHJNI_SUCCESS - 15),
			PHJNI_PORT_IO_ERROR          =(PHJNI_SUCCESS - 16),
			PHJNI_PORT_POWER_OFF         =(PHJNI_SUCCESS - 17),
			PHJNI_PORT_BUSY              =(PHJNI_SUCCESS - 18),
			PHJNI_PORT_USED              =(PHJNI_SUCCESS - 19),
			PHJNI_ILLEGAL_ERROR          =(PHJNI_SUCCESS - 100);

		#endregion

		#region Native Method Wrapper
		
		/// <summary>
		/// Native Method Wrapper for CS_Open
		/// </summary>
		[DllImport(PH_MODULE_NAME, CharSet = CharSet.Unicode)]
		protected static extern int CS_Open(string ServiceURL, string PortName, int DeviceType, out IntPtr pHandle);
		//引数
		//ServiceURL	:利用するサービスのURLを指定（遠隔印刷の時に指定する）
		//PortName      :オープンする物理ポート（COM:,LPT:,USB:仮想【画面ポートID】,権限取得不可USB:機種指定【VID_0000&PID_0000】）
		//DeviceType	:デバイスの種類
		//pHandle       :生成したハンドル

	    /// <summary>
	    /// Native Method Wrapper for CS_Close
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_Close(IntPtr Handle);
		//引数
		//Handle		:CS_Open関数で開いた物理ポートのハンドルを指定

	    /// <summary>
	    /// Native Method Wrapper for CS_Write
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_Write(IntPtr Handle, [In] byte[] SendData, int DataBytes, int Timeout, [Out] int[] WrittenBytes);
		//引数
		//Handle		:Openで開いた物理ポートのハンドルを指定
		//SendData		:送信するデータ
		//DataBytes		:送信先へ送信する数
		//Timeout		:Writeのタイムアウト時間
		//WrittenBytes	:書き込まれたバイト数

		/// <summary>
	    /// Native Method Wrapper for CS_Read
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_Read(IntPtr Handle, [Out] byte[] ReceiveArea, int AreaBytes, [Out] int[] ReceiveBytes);
		//引数
		//Handle		:CS_Open関数で開いた物理ポートのハンドルを指定
		//ReceiveArea	:読み取ったデータの格納先
		//AreaBytes		:読み取るデータのサイズ
		//ReceiveBytes	:受信した正味のデータバイト数

		/// <summary>
	    /// Native Method Wrapper for CS_Clear
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_Clear(IntPtr Handle);
		//引数
		//Handle	:CS_Open関数で開いた物理ポートのハンドルを指定

	    /// <summary>
	    /// Native Method Wrapper for CS_IOCtl
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_IOCtl(IntPtr Handle, int ControlID, [In] byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, [Out] int[] ReceiveBytes);
		//引数
		//Handle		:Openで開いた物理ポートのハンドルを指定
		//ControlID		:制御番号
		//SendData		:送信するデータ
		//DataBytes		:送信先へ送信する数
		//ReceiveArea	:受信したデータを格納するエリア
		//AreaBytes		:格納エリアのサイズ
		//RecieveBytes	:受信した正味のデータバイト数

	    /// <summary>
	    /// Native Method Wrapper for CS_GetProperty
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_GetProperty(IntPtr Handle, int nPropertyID, [Out] long[] alValue);
		//引数
		//Handle		:Openで開いた物理ポートのハンドルを指定
		//nPropertyID	:プロパティID
		//alValue		:プロパティ値配列

	    /// <summary>
	    /// Native Method Wrapper for CS_SetProperty
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_SetProperty(IntPtr Handle, int nBehavior, int nPropertyID, long lValue);
		//引数
		//Handle		:Openで開いた物理ポートのハンドルを指定
		//nBehavior		:プロパティビヘイビア
		//nPropertyID	:プロパティID
		//lValue		:プロパティ値

	    /// <summary>
	    /// Native Method Wrapper for CS_GetCapability
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_GetCapability(IntPtr Handle, int nPropertyID, [Out] long[] alValue);
		//引数
		//Handle		:Openで開いた物理ポートのハンドルを指定
		//nPropertyID	:ケーパビリティID
		//alValue		:ケーパビリティ値配列

	    /// <summary>
	    /// Native Method Wrapper for CS_GetPortCapability
	    /// </summary>
	    [DllImport(PH_MODULE_NAME, CharSet = CharSet.Unicode)]
        protected static extern int CS_GetPortCapability(string ServiceURL, string PortName, int nPropertyID, int DeviceType, [Out] int[] alValue);
		//引数
		//ServiceURL    :サービスのURLを指定
		//PortName      :オープンする物理ポート（COM:,LPT:,USB:仮想【画面ポートID】,権限取得不可USB:機種指定【VID_0000&PID_0000】）
		//nPropertyID	:ケーパビリティID
		//DeviceType	:デバイスの種類（1:TMコマンドプリンタ 2:ドットインパクトプリンタ）
		//alValue		:ケーパビリティ値

	    /// <summary>
	    /// Native Method Wrapper for CS_ResetDevice
	    /// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_ResetDevice(IntPtr Handle, int nBehavior);
		//引数
		//Handle		:Openで開いた物理ポートのハンドルを指定
		//nBehavior		:プロパティビヘイビア

		/// <summary>
	    /// Native Method Wrapper for CS_CheckEPurasPowerStatus
		/// </summary>
	    [DllImport(PH_MODULE_NAME)]
        protected static extern int CS_CheckEPurasPowerStatus(IntPtr Handle);

		#endregion

		#endregion

		#region 変数

		//USBS対応モードか否か
		protected bool m_bUSBSerialCompatible = false;

		//ポートクローズ中か否か
		protected bool	m_bInitSuspend = false;

		//ポートの種類
		protected int m_iPortType = 0;

		//PortHandlerが初期化されているか
		protected bool m_bPHInitialized = false;

		#region JNI用定義

		//PortHandlerポート名（PortNameはすでに予約されているため）
		protected internal string m_PortHandlerPortName = null;

		//サービスの実行URL
		protected string m_strRemoteServiceURL = null;

		//デバイスの種類
		protected int m_nDeviceType = PHControlConstants.TYPE_GENERAL;	

		//ポート設定情報
		protected string m_strPortParam = null;

		//JNIで確保するハンドル
		protected internal Int64    m_JNIHandle  = 0;


		#endregion

		//制御フローのケパビリティ
		//プリンタはハードウェア制御専用
		protected internal int m_iFlowType = 1;

		//物理的な制御状況のケパビリティ値
		protected internal int	m_iCapPowerStatus = 0;
		
		#endregion

		/// <summary>
		/// PortHandlerIOクラスの新しいインスタンスを初期化します。
		/// </summary>
		public PortHandlerIO()
		{
		}

		#region ローカルメソッド

		/// <summary>
		/// CS_Open関数をラップする
		/// </summary>
		protected int Open(string ServiceURL, string PortName, int DeviceType, Int64[] pHandle)
		{
			int iRet;
			IntPtr pHandle2;
			iRet = CS_Open(ServiceURL, PortName, DeviceType, out pHandle2);
			// The handle is returned through a one-element array so callers written for an out
			// array keep working.
			pHandle[0] = (Int64)pHandle2;
			return iRet;
		}

		/// <summary>
		/// CS_Close関数をラップする
		/// </summary>
		protected int Close(Int64 Handle)
		{
			return CS_Close((IntPtr)Handle);
		}

		/// <summary>
		/// CS_Write関数をラップする
		/// </summary>
		protected int Write(Int64 Handle, byte[] SendData, int DataBytes, int Timeout, int[] WrittenBytes)
		{
			// The buffers are pinned around the native call so the GC cannot move them while
			// native code reads and writes them; they are unlocked in reverse order.
			UnmanagedMemory	unmanagedSendData		= new UnmanagedMemory();
			UnmanagedMemory unmanagedWrittenBytes	= new UnmanagedMemory();

			unmanagedSendData.PinnedLock(SendData);
			unmanagedWrittenBytes.PinnedLock(WrittenBytes);

			int result = CS_Write((IntPtr)Handle,SendData,DataBytes,Timeout,WrittenBytes);

			unmanagedWrittenBytes.PinnedUnLock();
			unmanagedSendData.PinnedUnLock();
			return result;
		}

		/// <summary>
		/// CS_Read関数をラップする
		/// </summary>
		protected int Read(Int64 Handle, byte[] ReceiveArea, int AreaBytes, int[] ReceiveBytes)
		{
			UnmanagedMemory	unmanagedReceiveArea	= new UnmanagedMemory();
			UnmanagedMemory	unmanagedReceiveBytes	= new UnmanagedMemory();

			unmanagedReceiveArea.PinnedLock(ReceiveArea);
			unmanagedReceiveBytes.PinnedLock(ReceiveBytes);

			int result = CS_Read((IntPtr)Handle,ReceiveArea,AreaBytes,ReceiveBytes);

			unmanagedReceiveBytes.PinnedUnLock();
			unmanagedReceiveArea.PinnedUnLock();
			return result;
		}

		/// <summary>
		/// CS_Clear関数をラップする
		/// </summary>
		protected int Clear(Int64 Handle)
		{
			return CS_Clear((IntPtr)Handle);
		}

		/// <summary>
		/// CS_IOCtl関数をラップする
		/// </summary>
		protected int IOCtl(Int64 Handle, int ControlID, byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, int[] ReceiveBytes)
		{
			UnmanagedMemory	unmanagedSendData		= new UnmanagedMemory();
			UnmanagedMemory	unmanagedReceiveArea	= new UnmanagedMemory();
			UnmanagedMemory	unmanagedReceiveBytes	= new UnmanagedMemory();

			unmanagedSendData.PinnedLock(SendData);
			unmanagedReceiveArea.PinnedLock(ReceiveArea);
			unmanagedReceiveBytes.PinnedLock(ReceiveBytes);

			int result = CS_IOCtl((IntPtr)Handle,ControlID,SendData,DataBytes,ReceiveArea,AreaBytes,ReceiveBytes);

			unmanagedReceiveBytes.PinnedUnLock();
			unmanagedReceiveArea.PinnedUnLock();
			unmanagedSendData.PinnedUnLock();
			return result;
		}

		/// <summary>
		/// CS_GetProperty関数をラップする
		/// </summary>
		protected int GetProperty(Int64 Handle, int nPropertyID, Int64[] alValue)
		{
			return CS_GetProperty((IntPtr)Handle, nPropertyID, alValue);
		}

		/// <summary>
		/// CS_SetProperty関数をラップする
		/// </summary>
		protected int SetProperty(Int64 Handle, int nBehavior, int nPropertyID, Int64 lValue)
		{
			return CS_SetProperty((IntPtr)Handle, nBehavior, nPropertyID, lValue);
		}

        /// <summary>
        /// CS_GetCapability関数をラップする
        /// </summary>
        protected int GetCapability(Int64 Handle, int nPropertyID, [Out] Int64[] alValue)
        {
            return CS_GetCapability((IntPtr)Handle, nPropertyID, alValue);
        }

		/// <summary>
		/// CS_GetPortCapability関数をラップする
		/// </summary>
		protected int GetPortCapability(string ServiceURL, string PortName, int nPropertyID, int DeviceType, [Out] int[] alValue)
		{
			return CS_GetPortCapability(ServiceURL, PortName, nPropertyID, DeviceType, alValue);
		}

		/// <summary>
		/// CS_ResetDevice関数をラップする
		/// </summary>
		protected int ResetDevice(Int64 Handle, int nBehavior)
		{
			return CS_ResetDevice((IntPtr)Handle, nBehavior);
		}
		/// <summary>
		/// CS_CheckEPurasPowerStatus関数をラップする
		/// </summary>
		protected int CheckEPurasPowerStatus(Int64 Handle)
		{
			return CS_CheckEPurasPowerStatus((IntPtr)Handle);
		}

		#endregion

		#region publicメソッド

		/// <summary>
		/// シリアルのUSB対応モードを初期化する
		/// </summary>
		public void SetUSBSerialMode(bool bSet)
		{
			m_bUSBSerialCompatible = bSet;
		}

		/// <summary>
		/// PortHandlerの初期化が完了しているかを返す
		/// </summary>
		/// <returns>常にtrue</returns>
		public virtual bool IsPHInitializeFinished()
		{
			return true;
		}

		/// <summary>
		/// PortHandlerが初期化されているかを返す
		/// </summary>
		/// <returns>常にtrue</returns>
		public virtual bool IsPHInitialized()
		{
			return true;
		}

		/// <summary>
		/// ポートを初期化する
		/// </summary>
		/// <param name="pis">ポート初期化情報</param>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>既に初期化されている場合に発行。</description>
		/// </item>
		/// <item>
		/// <description>受け渡しパラメータが不正であった場合（構造体の形式が違うなど）は BaseException に ILLEGAL_PARAM を設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void Init(PortInitStruct pis)
		{
			//既に初期化がされているかをチェック
			if(m_bInitialize)
			{
				//例外を発生（既に初期化されています）
				ThrowCommException(CommControlConst.PORT_ERROR_INITIALIZED);
			}

			//ポート初期化情報に指定されるべきフラグが入っていなければエラー
			if(!(pis is PortHandlerInitStruct))
			{
				//例外を発生（与えられたパラメータが不正です）
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}

			//汎用項目の初期化をする
			InitializeCommonSettings(pis);

			//PortHandlrから拡張された値を取得する
			PortHandlerInitStruct phpis = (PortHandlerInitStruct)pis;

			//ポートハンドラポート名を取得
			//ポート名が"pipe://～"で始まる場合はプレフィックス部分を削除して設定
			//ポート名が"pipe://～"で始まらず通常のポート名の場合はそのまま設定
			string strLogicalPortName = phpis.GetLogicalPortName();

			if (!strLogicalPortName.StartsWith("pipe://"))
			{
				//通常のポート名の場合はそのまま設定
				m_PortHandlerPortName = strLogicalPortName;

				//デバイスの種類は初期化情報から設定する
				m_nDeviceType = phpis.GetDeviceType();
			}
			else
			{
				//プレフィックス部分を削除したポート名を設定
				m_PortHandlerPortName = strLogicalPortName.Substring(10);

				//デバイスの種類はプレフィックスで設定する
				if (strLogicalPortName.StartsWith("pipe://TM"))
				{
					//TMコマンドプリンタ
					m_nDeviceType = PHControlConstants.TYPE_GENERAL;
				}
				else
				{
					//ドットインパクトプリンタ
					m_nDeviceType = PHControlConstants.TYPE_DOT_IMPACT;
				}
			}

			//アクセスポイントを取得
			m_strRemoteServiceURL = phpis.GetRemoteServiceURL();
			
			//PortHandlerポートタイプを取得
			m_iPortType = phpis.GetPortType();

			//初期化フラグを設定
			m_bInitialize = true;
		}

		/// <summary>
		/// ポートをオープンし通信ができるように準備します。
		/// </summary>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>フロー制御の設定ができなかった場合はNO_EXCLUSIVE</description>
		/// </item>
		/// <item>
		/// <description>既に接続されていた場合に発行。</description>
		/// </item>
		/// <item>
		/// <description>その他の場合で、接続がうまくできない場合は予期せぬエラー（UNEXPECTED）</description>
		/// </item>
		/// <item>
		/// <description>ポートの電源がOFFになっていた場合はOFF_OR_OFFLINE</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void PortOpen()
		{
			//ポートクローズ中フラグを初期化
			m_bInitSuspend = false;

			// JNIのエラーを一時的に保存する変数
			int	iJNIRet		= 0;
			Int64[] pHandle	= new Int64[1];

			//ポート初期化情報が取得できていてかつ初期化されている事
			//既にこのインスタンスでポートが開いていたら例外
			CheckInitialize();

			if(m_bOpen)
			{
				// Opening an already open instance is rejected before any native handle is
				// created.
				ThrowCommException(CommControlConst.PORT_ERROR_ALREADYOPEN);
			}

			try
			{
				iJNIRet = Open(m_strRemoteServiceURL,
					m_PortHandlerPortName,
					m_nDeviceType,
					pHandle);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			// The native invalid-parameter result is reported as a port IO error, which
			// ThrowJNIErrorException maps to OFF_OR_OFFLINE rather than ILLEGAL_PARAM.
			if (PHJNI_PORT_POWER_OFF == iJNIRet)
			{
				//電源がOFFだった場合
				ThrowCommException(BaseException.OFF_OR_OFFLINE);
			}
			else if (PHJNI_INVALID_PARAMETER == iJNIRet)
			{
				//パラメータが不正だった場合
				ThrowJNIErrorException(PHJNI_PORT_IO_ERROR);
			}


			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}
			
			//JNIで生成したポートハンドラハンドルを記録
			m_JNIHandle = pHandle[0];

			//OPOSポートオープン成功
			m_bOpen = true;

			//プリンタの電源ステータス情報ケパビリティ値を先に取得しておく
			try
			{
				m_iCapPowerStatus = GetCapPowerStatus();
			}
			catch
			{
				try
				{
					Close(m_JNIHandle);
				}
				catch(Exception)
				{
				}
				m_bOpen = false;
				throw;
			}

			//オープン後ステータス取得モードで取得
			int iStatus = CommControlConst.PORT_POWER_UNKNOWN;
			// Polls every 50 ms for up to 3000 ms until the status is known; if it is still
			// unknown at the deadline, the printer is treated as powered off.
			long lTimeOutTime = (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) + 3000;
			while (iStatus == CommControlConst.PORT_POWER_UNKNOWN)
			{		
				try
				{
					Thread.Sleep(50);
				}
				catch(Exception)
				{
					//何もしない
				}

				try
				{
					// プリンタの電源が入っているかを取得する
					iStatus = CheckPowerStatus();

				}
				catch(Exception)
				{
					//何もしない
				}

				//状態取得タイムアウト
				if(iStatus == CommControlConst.PORT_POWER_UNKNOWN)
				{
					if(lTimeOutTime < (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
					{
						iStatus = CommControlConst.PORT_POWER_POWEROFF;
						break;
					}
				}
			}
			// In USB serial compatible mode a power-off result is downgraded to offline (3), so
			// the open succeeds.
			if(m_bUSBSerialCompatible  && iStatus == CommControlConst.PORT_POWER_POWEROFF)
			{
				iStatus = 3;
			}
			// On power off the native handle is closed and the open flag is cleared before
			// throwing, so no half-open state remains.
			if (iStatus == CommControlConst.PORT_POWER_POWEROFF)
			{
				//クローズする
				try
				{
					iJNIRet = Close(m_JNIHandle);
				}
				catch(Exception)
				{
					//何もしない
				}
				//この時点でOPOSのポートをクローズ
				m_bOpen = false;

				//電源OFFのエラーにする
				ThrowCommException(BaseException.OFF_OR_OFFLINE);
			}

			// Starts in hardware flow; if the port refuses it, the handle is closed and the
			// failure is reported as no exclusive access.
			try
			{
				//初期のフロー制御はハードウェアからスタート
				SetFlowType(1);
			}
			catch
			{
				try
				{
					//クローズする
					iJNIRet = Close(m_JNIHandle);
				}
				catch(Exception)
				{
					//何もしない
				}
				//この時点でOPOSのポートをクローズ
				m_bOpen = false;

				//アクセス権限が無いエラーにする
				ThrowCommException(BaseException.NO_EXCLUSIVE);
			}

			//ポートオープン前にデータが溜まっている場合の
			//誤動作を防ぐために、ポートオープン直後にデータを読み、空にしておく

			//バッファ作成
			int iBufMaxLength = 4096;
			// Reads once into a 4096-byte buffer to discard stale input received before the open;
			// any more than that is left in the port.
			byte[] abyDataBuffer = new byte[iBufMaxLength];
			//データを読み取る
			PortRead(abyDataBuffer, abyDataBuffer.Length);
			//バッファのメモリを開放
			abyDataBuffer = null;
		}
		
		/// <summary>
		/// ポートを閉じます。
		/// </summary>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。BaseException には NO_OPEN_CLOSE を設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void PortClose()
		{
			//ポートクローズ中フラグを設定
			m_bInitSuspend = true;

			//JNIの関数戻り値
			int iJNIRet = 0;
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//JNIのポートクローズを実行
			try
			{
				iJNIRet = Close(m_JNIHandle);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}

			//OPOS指定でのクローズ成功
			m_bOpen = false;
		}

		/// <summary>
		/// ポートを再接続します。
		/// </summary>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。BaseException には NO_OPEN_CLOSE を設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void PortReconnect()
		{
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();
		}

		/// <summary>
		/// PortHandlerのリセットコマンドを発行します
		/// </summary>
		/// <para>リセットを発行する前にOpenが実行されている事が条件となります</para>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>リセットに失敗した場合。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void PortReset()
		{
			//JNIの関数戻り値
			int iJNIRet = 0;
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//JNIのリセットを実行
			try
			{
				// Behavior 3 is passed to the native reset as is.
				iJNIRet = ResetDevice(m_JNIHandle, 3);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}

			//リセット成功
		}

		/// <summary>
		/// 指定されたデータをポートハンドラへ送信します。
		/// </summary>
		/// <param name="abyData">送信データを格納したバイト配列。</param>
		/// <param name="iOffset">送信開始位置。</param>
		/// <param name="iOutputLength">送信する長さ。</param>
		/// <returns>送信された長さ。</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>abDataがnull、又は、iOffset &lt; abData.LengthでなければILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iOutputLength &lt;= (abData.Length - iOffset)でなければILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iOutputLength &lt; 0 の場合は、ILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iOffset &lt; 0 の場合は、ILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			//デフォルトのタイムアウトを使用して呼び出し
			return PortWrite(abyData, iOffset, iOutputLength, m_iOutputTimeout);
		}

		/// <summary>
		/// タイムアウトの指定ができるポートハンドラへのデータ送信メソッドです
		/// </summary>
		/// <param name="abyData">送信データを格納したバイト配列</param>
		/// <param name="iOffset">送信開始位置</param>
		/// <param name="iOutputLength">送信する長さ</param>
		/// <param name="iTimeout">タイムアウト時間</param>
		/// <returns>実際に送信された長さ</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>abDataがnull、又は、iOffset &lt; abData.LengthでなければILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iOutputLength &lt;= (abData.Length - iOffset)でなければILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iOutputLength &lt; 0 の場合は、ILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iOffset &lt; 0 の場合は、ILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行</description>
		/// </item>
		/// </list>
		/// </exception>
		/// <remarks>
		/// <para>iTimeoutに0を指定すると、即時タイムアウトが発生するので注意してください</para>
		/// </remarks>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			//JNIの関数戻り値
			int iJNIRet = 0;
			//変換データの実際の送信バイト数
			int[] iRealSendLength = new int[1];
			iRealSendLength[0] = 0;

			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//書き込み引数が不正ならば例外を投げる
			if(abyData == null)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}
			if(iOffset < 0)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}
			if(iOutputLength < 0)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}
			// An offset equal to the array length is rejected, so an empty array or a zero-length
			// write at the end fails; a zero length inside the array passes.
			if(abyData.Length <= iOffset)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}
			if((abyData.Length - iOffset) < iOutputLength)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}

			//送信データを配列に詰め直す（iOffset分ずれている為）
			byte[] byData = new byte[iOutputLength];
			for(int i=0 ; i < iOutputLength ; i++ )
			{
				byData[i] = abyData[iOffset + i ];
			}

			//変換データのJNIのポート送信を実行
			try
			{
				iJNIRet = Write(m_JNIHandle,byData,iOutputLength,iTimeout,iRealSendLength);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIがエラーで送信成功バイト数が0の場合のみ例外を発生
			//（一部でも送信できていれば送信成功バイト数を返す）
			if((PHJNI_SUCCESS != iJNIRet) && (0 == iRealSendLength[0]))
			{
				ThrowJNIErrorException(iJNIRet);
			}

			return iRealSendLength[0];
		}

		/// <summary>
		/// ポートハンドラから指定された長さデータを受信します。
		/// </summary>
		/// <param name="abyDataBuffer">受信したデータを格納するバッファ。</param>
		/// <param name="iLength"><paramref name="abyDataBuffer"/>に読み込まれる最大のバイト数。</param>
		/// <returns>受信した長さ。</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>abDataBufferがnull、又は、iLength &lt;= 0, iLength &gt; abDataBuffer.Lengthの場合、ILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>読み込みに失敗した場合は相応の例外</description>
		/// </item>
		/// <item>
		/// <description>オープンされていない場合に NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int PortRead(byte[] abyDataBuffer, int iLength)
		{
			//JNIの関数戻り値
			int iJNIRet = 0;

			//変換データの実際の受信バイト数
			int[] iRealRecvLength = new int[1];
			iRealRecvLength[0] = 0;

			//ポートがオープンされていなかったら例外を発生 
			CheckOpenPort();

			//読み込み引数をチェック
			if(abyDataBuffer == null)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}
			if(iLength <= 0)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}
			if(abyDataBuffer.Length < iLength)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}

			//JNIのポート読み込みを実行
			try
			{
				iJNIRet = Read(m_JNIHandle,abyDataBuffer,iLength,iRealRecvLength);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}

			//受信データが無い場合はスレッド間隔を空けるように遅延を挿入
			if( (0 == iRealRecvLength[0]) &&
				(m_bSleepRead == true) )
			{
				//スレッドを休止する
				try
				{
					Thread.Sleep(25);
				}
				catch
				{
				}
			}
			return iRealRecvLength[0];
		}

		/// <summary>
		/// ポートを占有中に、ポートハンドラから指定された長さのデータを読み込む
		/// </summary>
		/// <param name="abyDataBuffer">読み込んだ結果を格納するバッファ</param>
		/// <param name="iLength">バッファに読み込もうとする最大のバイト数</param>
		/// <param name="iTimeout">読み込みのタイムアウト（使用しない）</param>
		/// <returns>実際に読み込まれたバイト数</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>バッファがnull、又はバッファのサイズがiLength未満の場合はILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>iLength &lt;= 0の場合はILLEGAL_PARAM</description>
		/// </item>
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			// The timeout is not forwarded; the read uses the port's own behavior.
			return PortRead(abyDataBuffer, iLength);
		}

		/// <summary>
		/// ポートハンドラの未読み込み状態の入力データ、未送信状態の出力データ、
		/// 又は、両方のデータをクリアする
		/// </summary>
		/// <param name="iClear">値の組み合わせ</param>
		/// <see cref="BasePortIO.IO_INPUT_DATA"/> : 未だ読み込まれていない入力データをクリアする。<br/>
		/// <see cref="BasePortIO.IO_OUTPUT_DATA"/> : 未だ送信されていない出力データをクリアする。<br/>
		/// <see cref="BasePortIO.IO_INPUT_DATA"/> | <see cref="BasePortIO.IO_OUTPUT_DATA"/>: 未だ読み込まれていない入力データと、未だ送信されていない出力データの両方をクリアする。
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// <item>
		/// <description>コントロールに失敗した場合は例外が発生する</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void PortClear(int iClear)
		{
			//JNIの関数戻り値
			int iJNIRet = 0;
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//JNIのクリアを実行
			try
			{
				// iClear is not passed to the native clear, so input and output are handled as the
				// native call decides.
				iJNIRet = Clear(m_JNIHandle);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}
		}

		/// <summary>
		/// ポートハンドラ固有のIO処理を実行する
		/// </summary>
		/// <param name="cis">ポートハンドラ固有のIO処理を実行する際に、固有の情報を受け渡すための構造体<see cref="PortHandlerIOStruct"/></param>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// <item>
		/// <description>引数がnull又はポートハンドラ固有の型でない場合はILLEGAL_PARAM</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void PortIoControl(CommonIOStruct cis)
		{
			//JNIの関数戻り値
			int iJNIRet = 0;

			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//データ格納オブジェクトが指定されていなかったらエラー
			if(!(cis is PortHandlerIOStruct))
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}

			//IOコントロールコード
			int iControlID;
			//送信バッファ（IOコントロール時のバッファ）
			byte[] byteSendData;
			//１回の送信要求の送信バッファのバイト数
			int iSendByte;
			//受信バッファ
			byte[] byteRecvBuffer;
			//１回の受信要求の受信バッファのバイト数
			int iRecvByte;
			//受信したバイト数
			int[] iRecvRToatal = new int[1];

			//IOコントロールコードを取得
			iControlID = cis.GetCommandID();
			//送信バッファ
			byteSendData = ((PortHandlerIOStruct)cis).GetSendData();
			//送信バイト数
			iSendByte = ((PortHandlerIOStruct)cis).GetSendByte();

			//受信バッファ
			byteRecvBuffer = ((PortHandlerIOStruct)cis).GetRecvBuffer();
			// A null receive buffer is passed with size 0; the same buffer reference is stored
			// back as the received data.
			if(null == byteRecvBuffer)
			{
				iRecvByte = 0;
			}
			else
			{
				iRecvByte = byteRecvBuffer.Length;
			}

			//JNIのポート送受信制御を実行
			try
			{
				iJNIRet = IOCtl(m_JNIHandle,iControlID,byteSendData,iSendByte,byteRecvBuffer,iRecvByte,iRecvRToatal);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}

			//ポートハンドラの使用バッファを返却用バッファに格納
			((PortHandlerIOStruct)cis).SetRecvData(byteRecvBuffer);
			//ポートハンドラの受信バイト数を格納
			((PortHandlerIOStruct)cis).SetRecvByte(iRecvRToatal[0]);
		}

		/// <summary>
		/// ポートハンドラ経由でプリンタの物理状態を取得して返却する。
		/// </summary>
		/// <returns>
		///  <list type="bullet">
		/// <item>
		/// <description>0 : オンライン状態</description>
		/// </item>
		/// <item>
		/// <description>3 : オフライン</description>
		/// </item>
		/// <item>
		/// <description><see cref="CommControlConst.PORT_POWER_POWEROFF"/> :電源切れ</description>
		/// </item>
		/// <item>
		/// <description><see cref="CommControlConst.PORT_POWER_UNKNOWN"/> :状態不明</description>
		/// </item>
		/// </list>
		/// </returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int CheckPowerStatus()
		{
			//戻り値用
			int iStatus = CommControlConst.PORT_POWER_UNKNOWN;
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//プリンタの電源状態
			Int64[] alValue = new Int64[1];

			// PortHandlerから電源状態を取得する
			GetProperty(m_JNIHandle,
				4,
				alValue);

			iStatus = (int)alValue[0];

			//オンラインでなければ一定時間リトライする
			long lCheckTheadTime = ((DateTime.Now.Ticks - 621355968000000000) / TimeSpan.TicksPerMillisecond)
				+ 150;

			object objForWait = new Object();
			
			while(((long)iStatus != 0) &&
				(((DateTime.Now.Ticks - 621355968000000000) / TimeSpan.TicksPerMillisecond) < lCheckTheadTime))
			{
				//スレッドを休止する
				try
				{
					lock(objForWait)
					{
						System.Threading.Monitor.Wait(objForWait, 
							TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
					}
				}
				catch(System.Threading.ThreadInterruptedException)
				{
				}

				//タイムアウトするまで監視し続ける。
				GetProperty(m_JNIHandle,
					4,
					alValue);

				iStatus = (int)alValue[0];
			}
			

			//取得した情報を通信ポートの定数値に変換する

			switch (iStatus)
			{
				case 0:
					//オンライン
					iStatus = 0;
					break;
				case 1:
				case 3:
					//オフラインは同一の処理
					iStatus = 3;			
					break;
				case 2:
					//電源オフ
					iStatus = CommControlConst.PORT_POWER_POWEROFF;			
					break;
				default:
					iStatus = CommControlConst.PORT_POWER_UNKNOWN;			
					break;
			}

			return iStatus;
		}

		/// <summary>
		/// 指定されたフロー制御を考慮してプリンタの物理状態を取得して返却する。
		/// </summary>
		/// <param name="iFlow">考慮するフロー（0、1、2のいずれか）</param>
		/// <returns>プリンタの物理状態</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// <item>
		/// <description>フローの指定が不正な場合はILLEGAL_PARAM</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int CheckPowerStatus(int iFlow)
		{
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//フローの指定が不正ならば例外を投げる
			if(iFlow != 0 && iFlow != 1 && iFlow != 2)
			{
				ThrowCommException(BaseException.ILLEGAL_PARAM);
			}

			int iStatus = CheckPowerStatus();

			//指定されたフローで無視する状態はオンラインとみなす
			switch(iFlow)
			{
				case 1:
					if(iStatus == 2)
					{
						iStatus = 0;
					}
					break;
				case 2:
					if(iStatus == 1)
					{
						iStatus = 0;
					}
					break;
			}

			return iStatus;
		}

		/// <summary>
		/// ポートの状態を返します
		/// </summary>
		/// <returns>常に0</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int CheckPortStatus()
		{
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			return 0;
		}

		/// <summary>
		/// フロー制御のタイプを設定します。
		/// </summary>
		/// <param name="iFlow">指示するフローの指定</param>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// <item>
		/// <description>設定に失敗した場合は相応の例外</description>
		/// </item>
		/// </list>
		/// </exception>
		public override void SetFlowType(int iFlow)
		{
			//JNIの関数戻り値
			int iJNIRet = 0;

			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			//デバイスに設定する値を決める
			Int64 lFlowControl;
			// The port flow and the device property are inverted: flow 0 writes 1 and any other
			// flow writes 0. Every nonzero flow is stored as 1.
			if(iFlow == 0)
			{
				iFlow = 0;
				lFlowControl = 1;//デバイス側と合わせて1
			}
			else
			{
				iFlow = 1;
				lFlowControl = 0;//デバイス側と合わせて0
			}

			//制御フローに関する値の書き換えを実行
			try
			{
				iJNIRet = SetProperty(m_JNIHandle, 3, 1, lFlowControl);
			}
			catch(Exception)
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}
			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}

			//保持しているフロー識別情報を書き換え
			m_iFlowType = iFlow;
		}

		/// <summary>
		/// 現在指定されているフロー制御を返します。
		/// </summary>
		/// <returns>制御中のフロー制御の種類</returns>
		/// <exception cref="CommException">
		/// <list type="bullet">
		/// <item>
		/// <description>オープンされていない場合。NO_OPEN_CLOSEを設定して発行。</description>
		/// </item>
		/// </list>
		/// </exception>
		public override int GetFlowType()
		{
			//ポートがオープンされていなかったら例外を発生
			CheckOpenPort();

			return m_iFlowType;
		}

		/// <summary>
		/// 電源状態が取得できるかをポートケパビリティから取得する
		/// </summary>
		/// <returns>
		///  <list type="bullet">
		/// <item>
		/// <description>0 : 取得不可</description>
		/// </item>
		/// <item>
		/// <description>1 または 2 : 取得可能</description>
		/// </item>
		/// </list>
		/// </returns>
		public override int GetCapPowerStatus()
		{
			//JNIエラーを一時的に保存する変数
			int	iJNIRet = 0;

			//ケーパビリティ値
			int	iCapPowerStatus = 0;

			//初期化されているか
			CheckInitialize();

			//ポートハンドラから取得したケパビリティ値
			int[] alValue = new int[1];

			bool bResult = false;

			//オープンしていない状態からポートのケーパビリティを取得する
			try
			{
				// Queried by port name rather than handle, so it works before the port is opened;
				// PortOpen calls it right after opening.
				iJNIRet = GetPortCapability(m_strRemoteServiceURL, m_PortHandlerPortName, 21, m_nDeviceType, alValue);
				bResult = false;
			}
			catch (Exception)
			{
				bResult = true;
			}
			if (true == bResult)
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}

			//ケパビリティ値を電源状態通信用ケパビリティ値に変換する
			if(1 != (alValue[0] & 1))
			{
				//取得不可
				iCapPowerStatus = CommControlConst.PORT_CAP_POWER_NONE;
			}
			else if(8 == (alValue[0] & 8))
			{
				iCapPowerStatus = CommControlConst.PORT_CAP_POWER_STANDARD;
			}
			else if(6 == (alValue[0] & 6))
			{
				iCapPowerStatus = CommControlConst.PORT_CAP_POWER_ADVANCED;
			}
			else if(5 == (alValue[0] & 5))
			{
				iCapPowerStatus = CommControlConst.PORT_CAP_POWER_STANDARD;
			}
			else
			{
				//取得不可
				iCapPowerStatus = CommControlConst.PORT_CAP_POWER_NONE;
			}

			return iCapPowerStatus;
		}

		/// <summary>
		/// 現在指定されているポートのフロー制御を返却する
		/// </summary>
		/// <returns>常に2</returns>
		public override int GetFlowControl()
		{
			//初期化されていなかったら例外を発生
			CheckInitialize();
	
			// The value 2 is returned without querying the port; CheckFlowControl in the writer
			// treats anything other than 1 as allowing the no-flow override.
			return CommControlConst.PORT_FLOW_CONTROL_FREE;
		}

		#endregion

		#region Nativeメソッド定義
		/// <summary>
		/// 一時的にハンドルを取得する
		/// </summary>
		private void TemporaryOpen(Int64[] pHandle)
		{
			//JNIの関数戻り値
			int	iJNIRet = 0;

			try
			{
				iJNIRet = Open(m_strRemoteServiceURL,
					m_PortHandlerPortName,
					m_nDeviceType,
					pHandle);
			}
			catch(Exception)
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}
		}

		//　一時取得したハンドルを解放する
		private void TemporaryClose(Int64 Handle)
		{
			//JNIの関数戻り値
			int	iJNIRet = 0;
			//JNIのポートクローズを実行
			try
			{
				iJNIRet = Close(Handle);
			}
			catch
			{
				ThrowCommException(BaseException.UNEXPECTED);
			}

			//JNIの処理結果を例外が発生する物に変換する
			if(PHJNI_SUCCESS != iJNIRet)
			{
				ThrowJNIErrorException(iJNIRet);
			}
		}

		#endregion

		#region JNIのエラーコードを例外に変換

		/// <summary>
		/// PortHandlerのエラーを通信ポートのエラーに変換して例外を発行する
		/// </summary>
		private void ThrowJNIErrorException(int JNIErrorID)
		{
			//JNIのエラーIDを変数に入れる
			int iHndErrId = JNIErrorID;

			switch(iHndErrId)
			{
					//該当エラーIDにて処理を分岐
				case PHJNI_SUCCESS:	      
					//JNI成功は処理を帰す
					break;
				case PHJNI_PORT_IO_ERROR:
					//ポートIOエラー
					ThrowCommException(BaseException.OFF_OR_OFFLINE);
					break;
				case PHJNI_INVALID_HANDLE:
					//不正ハンドル
					ThrowCommException(BaseException.ILLEGAL_PARAM);
					break;
				case PHJNI_INVALID_CONFIGURATION:
					//無効なポート設定
					ThrowCommException(BaseException.OFF_OR_OFFLINE);
					break;
				case PHJNI_INVALID_PARAMETER:
					//不正なパラメータ
					ThrowCommException(BaseException.ILLEGAL_PARAM);
					break;
				case PHJNI_NOT_SUPPORTED:
					//サポートしていない
					ThrowCommException(CommControlConst.PORT_ERROR_NOTSUPPORT);
					break;
				case PHJNI_UNEXPECTED_WIN32_ERROR:
					//Win32　API関連のエラー
					ThrowCommException(BaseException.UNEXPECTED, "PortHandler Win32 error.");
					break;
				case PHJNI_ALLOCATION_ERROR:
					//Win32　APIの領域確保エラー
					ThrowCommException(BaseException.UNEXPECTED, "PortHandler allocation error.");
					break;
				case PHJNI_INSUFFICIENT_MEMORY:
					//Win32　APIのBufferが足りない
					ThrowCommException(BaseException.ILLEGAL_PARAM);
					break;
				case PHJNI_NO_DATA:
					//データがない
					ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL);
					break;
				case PHJNI_LOCK_REQUIRED:
					//ロックが必要
					ThrowCommException(CommControlConst.PORT_ERROR_NOT_OPEN);
					break;
				case PHJNI_NO_CONNECTION:
					//接続がない
					ThrowCommException(CommControlConst.PORT_ERROR_POWEROFF);
					break;
				case PHJNI_TIMEOUT:
						//タイムアウト
					ThrowCommException(CommControlConst.PORT_ERROR_ALREADYOPEN);
					break;
				case PHJNI_PENDING:
					//保留中
					ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL, "PortHandler PENDING");
					break;
				case PHJNI_PERMISSION_ERROR:
					//許可されない操作
					ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL, "PortHandler PERMISSION_ERROR");
					break;
				case PHJNI_NOT_MIVOLIX:
					//対象製品ではない
					ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL, "PortHandler NOT_MIVOLIX");
					break;
				case PHJNI_PORT_OPEN_FAILURE:
					//ポートに接続していない
					ThrowCommException(BaseException.OFF_OR_OFFLINE);
					break;
				// The power-off code that reaches this switch is reported as code 12. PortOpen
				// checks power off first, so an open reports OFF_OR_OFFLINE instead.
				case PHJNI_PORT_POWER_OFF:
					//ポートの電源断
					ThrowCommException(CommControlConst.PORT_ERROR_POWEROFF);
					break;
				case PHJNI_PORT_BUSY:
					//ポートが処理し切れない状態
					ThrowCommException(CommControlConst.PORT_ERROR_BUSY);
					break;
				case PHJNI_PORT_USED:
					//ポートを他が使っている
					ThrowCommException(BaseException.NO_EXCLUSIVE);
					break;
				case PHJNI_ILLEGAL_ERROR:
					//JNI固有の不正エラー
					ThrowCommException(BaseException.UNEXPECTED, "PortHandlerIO JNI illegal error.");
					break;
				default:
					//未知のエラー
					ThrowCommException(BaseException.UNEXPECTED, "PortHandler unexpected error.");
					break;
			}
		}

		#endregion
	}
}
