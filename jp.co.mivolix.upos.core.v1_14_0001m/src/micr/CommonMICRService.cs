/*
 * Implements an abstract check-reader (MICR) service object on top of the base class: Open reads
 * the configuration entry and the device XML, Claim opens the port and builds the state,
 * initialization and response-analyzer objects, and DeviceEnabled starts device initialization and
 * registers the listeners. Reads follow BeginInsertion, EndInsertion, BeginRemoval and EndRemoval,
 * with subclasses supplying the six abstract paper-handling steps. Printer responses reach
 * NotifyPrinterResponse, which stores a MICR buffer while the wait flag is set. EndInsertion polls
 * for that buffer, parses and decodes it, and queues a data or error event whose MICRDataStruct is
 * kept in m_vMICRDataQueue under the event id. PreFireEvent or FireErrorEvent later copies that
 * struct into the properties the application reads. Many steps branch on the string returned by
 * CommonProperties.GetUposVersion(), giving a "false" flow with asynchronous initialization and a
 * "true" flow that initializes during Claim.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Threading;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001m.micr.decode;
using BasePrinterInitialization = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.BasePrinterInitialization;
using BasePrinterResponseAnalyzer = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BasePrinterResponseAnalyzer;
using BaseUPOSExceptionCreator = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.BaseUPOSExceptionCreator;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;
using CommonServiceHelper = jp.co.mivolix.upos.core.v1_14_0001T1.CommonServiceHelper;
using StateEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.StateEvent;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;
using PrinterStateCapStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateCapStruct;
using BaseCheckHealth = jp.co.mivolix.upos.core.v1_14_0001T1.BaseCheckHealth;
using BaseConfirmState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.BaseConfirmState;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CheckHealthCallbackInteractive = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallbackInteractive;
using PrinterInitializeEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.PrinterInitializeEvent;
using PrinterResponseEvent = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.PrinterResponseEvent;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
using NotifyInitComplete = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.NotifyInitComplete;
using NotifyPrinterResponse = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.NotifyPrinterResponse;

namespace jp.co.mivolix.upos.core.v1_14_0001m.micr
{
	/// <summary>
	/// Base type for MICR services. It also serves as the health-check callback target and as the
	/// source of the confirm-state object for shared helpers. Concrete subclasses must implement
	/// the insertion, eject and MICR-process steps declared abstract below.
	/// </summary>
	public abstract class CommonMICRService : MicrShimBasic, CheckHealthCallback, CheckHealthCallbackInteractive, jp.co.mivolix.uposcommon.util.BaseConfigProperties, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		/// <summary>
		/// エントリ情報を保持する領域
		/// </summary>
		protected UPOSEntry m_objEntry = null;

		/// <summary>
		/// プロパティ値を保持する領域
		/// </summary>
		protected CommonProperties m_objProperties = null;
	
		/// <summary>
		/// ポート接続の情報を取得する領域
		/// </summary>
		protected PortInitStruct m_objPortStruct = null;

		/// <summary>
		/// プリンタポートを制御する領域
		/// </summary>
		protected BasePortControl m_objPort = null;

		/// <summary>
		/// プリンタレスポンス解析クラスを保持する領域
		/// </summary>
		protected BasePrinterResponseAnalyzer m_objPrinterResponse = null;

		/// <summary>
		/// プリンタ初期化クラスを保持する領域
		/// </summary>
		protected BasePrinterInitialization m_objPrinterInit = null;
		
		/// <summary>
		/// 通常の初期化時間を保持する領域
		/// </summary>
		protected int m_iPrinterInitializeTimeout = 1000;
		
		/// <summary>
		/// 再試行の待ち時間を保持する領域
		/// </summary>
		protected int m_iPrinterInitializeInterval = 25;
		
		/// <summary>
		/// チェックディジット確認を行うかどうかを保持する領域
		/// </summary>
		protected int m_iDigitCheck = 1;

		/// <summary>
		/// UPOS例外情報作成クラスを保持する領域
		/// </summary>
		protected BaseUPOSExceptionCreator m_objExceptionCreator = null;

		/// <summary>
		/// 初期化のリセットカウンタ
		/// </summary>
		protected int m_iPrinterInitializeCount = 0;

		/// <summary>
		/// プリンタのメモリスイッチ
		/// </summary>
		protected int m_iPrinterMemorySwitch = 0;

		/// <summary>
		/// プリンタのステート管理クラスを保持する領域
		/// </summary>
		protected BaseMICRState m_objMICRState = null;

		/// <summary>
		/// プリンタレスポンス解析のモジュール名を保持する領域
		/// </summary>
		protected string m_strAnalyzerClassName = null;

		/// <summary>
		/// プリンタレスポンス解析のアセンブリ名を保持する領域
		/// </summary>
		protected string m_strAnalyzerAssemblyName = null;

		/// <summary>
		/// プリンタ初期化クラスの実体生成のPrinterInitializeクラス名を保持する領域
		/// </summary>
		protected string m_strInitClassName = null;

		/// <summary>
		/// プリンタ初期化クラスの実体生成のPrinterInitializeのアセンブリ名を保持する領域
		/// </summary>
		protected string m_strInitAssemblyName = null;

		/// <summary>
		/// UPOS例外情報作成クラスのモジュール名を保持する領域
		/// </summary>
		protected string m_strExceptionClassName = null;

		/// <summary>
		/// UPOS例外情報作成のアセンブリ名を保持する領域
		/// </summary>
		protected string m_strExceptionAssemblyName = null;

		/// <summary>
		/// デバイス名を保持する領域
		/// </summary>
		protected string m_strDeviceName = null;

		/// <summary>
		/// 統計情報のモジュール名を保持する領域
		/// </summary>
		protected string m_strStatisticsClassName = null;

		/// <summary>
		/// 統計情報のアセンブリ名を保持する領域
		/// </summary>
		protected string m_strStatisticsAssemblyName = null;

		/// <summary>
		/// 統計情報をサポートしているかどうかを保持する領域
		/// </summary>
		protected bool m_bSupportStatistics = false;

		/// <summary>
		/// 挿し込み時間を保持する領域
		/// </summary>
		protected int m_iClampTime = 0;

		/// <summary>
		/// Open時のエラーカウントを保持する領域
		/// </summary>
		protected int m_iClaimErrorCount = 0;

		/// <summary>
		/// MICR解読モジュールのモジュール名を保持する領域
		/// </summary>
		protected string m_strDecodeClassName = null;

		/// <summary>
		/// MICR解読モジュールのアセンブリ名を保持する領域
		/// </summary>
		protected string m_strDecodeAssemblyName = null;

		/// <summary>
		/// MICR解読モジュールのクラスを保持する領域
		/// </summary>
		protected BaseMICRDataDecoder m_objDecode = null;

		/// <summary>
		/// チェック種別を保持する領域
		/// </summary>
		protected int m_iCheckType = 0;

		/// <summary>
		/// MICRデータの受信を待つ状態であるかどうかを保持する領域
		/// </summary>
		protected volatile bool m_bWaitMICRData = false;
		
		/// <summary>
		/// MICRデータの処理が完了したかどうかを保持する領域
		/// </summary>
		protected volatile bool m_bMICRDataReceived = false;

		/// <summary>
		/// データ発生イベントのイベントIDとMICRで読み取ったデータの組を保持する領域
		/// </summary>
		protected Hashtable m_vMICRDataQueue = null;

		/// <summary>
		/// ポートオープンされているかどうか
		/// </summary>
		protected bool m_bPortOpen = false;

		/// <summary>
		///電源断かどうか
		/// </summary>
		protected bool m_bPowerOFF = false;

		/// <summary>
		/// データ出力のロック情報
		/// </summary>
		protected object m_objWriteLock = null;

		/// <summary>
		/// データ出力の待ち合わせのロック情報
		/// </summary>
		protected object m_objWriteWait = null;

		/// <summary>
		/// データ出力結果
		/// </summary>
		protected int m_iOutputResult = 0;

		/// <summary>
		/// データ出力が完了したかどうか
		/// </summary>
		protected volatile bool m_bOutputResult = false;

		/// <summary>
		/// 選択したポートを排他しているかどうか
		/// </summary>
		protected bool m_bPortExclusive = false;

		/// <summary>
		/// クリーニングコマンド
		/// </summary>
		protected byte[] m_abyCleaningCommand = null;

		/// <summary>
		/// 挿し込み時間設定コマンド
		/// </summary>
		protected byte[] m_abyClampTimeCommand = null;

		/// <summary>
		/// プリンタに選択の設定を行うバイト列
		/// </summary>
		protected byte[] m_abySelectPrinter = new byte[]{0x1B,0x3D,0x01};

		/// <summary>
		/// MICR読み取り完了を待つ時間を保持する領域
		/// </summary>
		protected int m_iMICRResponseTimeout = 40000;

		/// <summary>
		/// Generic ASB を受信した際のMICRデータを保持したバッファ
		/// </summary>
		protected byte[] m_abyResponseMICRData = null;

		/// <summary>
		/// 通信ポートがRS232Cのときのフロー設定の情報を保持する領域
		/// </summary>
		protected int m_iFlow = 1;

		/// <summary>
		/// Created in the constructor over the same base CommonProperties as m_objProperties. Entry
		/// creation, health checks, statistics, firmware calls and initialization notices all go
		/// through it.
		/// </summary>
		protected CommonServiceHelper m_objServiceHelper = null;

		/// <summary>
		/// プリンタ初期化クラスを保持する領域
		/// </summary>
		protected BasePrinterInitialization m_objPrinterPreInit = null;
		/// <summary>
		/// Set when enabling in the "false" flow starts device initialization. NotifyInitComplete
		/// then finishes the enable through DoDeviceEnabled(true) and clears it again.
		/// </summary>
		protected bool m_bDuringDeviceEnabled = false;
		/// <summary>
		/// Set by NotifyInitComplete in the "false" flow. EndDeviceControl clears it, and so does a
		/// restart reported through NotifyPrinterResponse. The DeviceEnabled setter and
		/// CheckInitialized consult it.
		/// </summary>
		protected bool m_bInitialized = false;
		/// <summary>
		/// True once the state listener has been registered and the current status pushed.
		/// DoDeviceEnabled skips registration while it is set. Disabling, and enabling in the
		/// "true" flow, reset it.
		/// </summary>
		protected bool m_bStatusUpdateDone = false;

		//USB Serial 
		protected bool m_bUSBSerialCompatible = false;

		/// <summary>
		/// Both decoders are built in CreateMICRDecoder, and SetSelectCheckFont points m_objDecode
		/// at one of them. The CMC7 decoder is created only when ParseCMC7 is 1, so otherwise
		/// selecting CMC7 makes m_objDecode null and SetMICRData skips decoding.
		/// </summary>
		protected BaseMICRDataDecoder m_objDecode_E13B = null;
		protected BaseMICRDataDecoder m_objDecode_CMC7 = null;

		/// <summary>
		/// m_bParseCMC7 is true only when the entry value ParseCMC7 equals 1. This class only reads
		/// m_bIsFunction_USBSerialCompatible, so it must already be true before
		/// InitializeServiceSetting runs for USB-serial compatibility to be turned on.
		/// </summary>
		protected bool m_bParseCMC7 = false;
		protected bool m_bIsFunction_USBSerialCompatible = false;

		/// <summary>
		/// オフライン動作時の動作可否判定フラグ
		/// </summary>
		protected internal bool m_bOfflineCommandExecuteSetting = false;

		/// <summary>
		/// オフライン動作時の動作可否判定
		/// </summary>
		protected internal bool m_bOfflineCommandExecute = false;

		/// <summary>
		/// CMC7のMICR解読モジュールのモジュール名を保持する領域
		/// </summary>
		protected string m_strDecodeClassName_CMC7 = "";

		/// <summary>
		/// Timeout arguments accept this value or any non-negative number. Other negative values
		/// are rejected with EXT_ILLEGAL.
		/// </summary>
		private const int TIMEOUT_FOREVER = -1;

		/// <summary>
		/// MICR_TYPE_* are the values accepted for the "MICRType" entry and stored in m_iCheckType.
		/// CHECK_FONT_* are the different selector values taken by SetSelectCheckFont, for example
		/// font 2 selects type 1.
		/// </summary>
		private const int MICR_TYPE_E13B = 0;
		private const int MICR_TYPE_CMC7 = 1;
		private const int CHECK_FONT_E13B = 1;
		private const int CHECK_FONT_CMC7 = 2;

		/// <summary>
		/// Values returned by the state object's GetMICRSelect. DoBeginInsertion waits for INSERTED
		/// and DoBeginRemoval waits for IDLE. Other raw values of the same state appear as literals
		/// in the feasibility checks.
		/// </summary>
		private const int MICR_SELECT_UNKNOWN = -1;
		private const int MICR_SELECT_IDLE = 1100;
		private const int MICR_SELECT_WAIT_INSERTION = 1120;
		private const int MICR_SELECT_INSERTED = 1121;

		/// <summary>
		/// Each feasibility check passes one of these modes to SetFormControlMode before calling
		/// ConfirmCondition, so the state object judges the condition for that step.
		/// </summary>
		private const int FORM_MODE_INSERTION = 1;
		private const int FORM_MODE_END_INSERTION = 2;
		private const int FORM_MODE_EJECT = 3;
		private const int FORM_MODE_END_EJECT = 4;

		/// <summary>
		/// STATE_EXC_BASE marks a PrinterStateException that this class maps to a
		/// PosControlException itself. Any other error code goes through the exception creator.
		/// </summary>
		private const int CONFIRM_COVER_OPEN_AND_ERROR = 6;
		private const int STATE_EXC_BASE = 1;
		private const int STATE_EXC_POWER_OFF = 2002;

		/// <summary>
		/// ErrorCodeExtended values placed on thrown PosControlExceptions. GetErrorString maps
		/// EXT_POWER_OFF and EXT_PRINTER_OFFLINE to text.
		/// </summary>
		private const int EXT_NOT_SUPPORTED = 1003;
		private const int EXT_ILLEGAL = 1004;
		private const int EXT_ILLEGAL_STATE = 1005;
		private const int EXT_TIMEOUT = 1007;
		private const int EXT_COVER_OPEN = 1024;
		private const int EXT_POWER_OFF = 5008;
		private const int EXT_PRINTER_OFFLINE = 5009;

		/// <summary>
		/// Extended MICR result codes. AnalyzeMICRError maps read-state values to them, and
		/// GetErrorString turns them into dialog text during health checks.
		/// </summary>
		private const int EMICR_NOCHECK = 201;
		private const int EMICR_CHECK = 202;
		private const int EMICR_NODATA = 203;
		private const int EMICR_BADDATA = 204;
		private const int EMICR_BADSIZE = 205;
		private const int EMICR_JAM = 206;
		private const int EMICR_CHECKDIGIT = 207;
		private const int EMICR_COVEROPEN = 208;

		/// <summary>
		/// Port type, power state, power capability, send result and flow values exchanged with the
		/// port control and port structure.
		/// </summary>
		private const int PORT_TYPE_SERIAL = 0;
		private const int PORT_TYPE_USB = 2;
		private const int PORT_POWER_ONLINE = 3;
		private const int PORT_POWER_OFF = 4;
		private const int PORT_CAP_POWER_STANDARD = 1;
		private const int PORT_CAP_POWER_ADVANCED = 2;
		private const int PORT_SEND_ERROR = 2;
		private const int PORT_SEND_POWER_DOWN = 3;
		private const int FLOW_NONE = 0;

		/// <summary>
		/// Response types delivered to NotifyPrinterResponse, the completion value of
		/// CheckInitializeProgress, and the state-event type that UpdateState handles.
		/// </summary>
		private const int RESPONSE_CHECK_ASB = 8;
		private const int RESPONSE_GENERIC_ASB = 512;
		private const int RESPONSE_STATUS_CONTROL = 8192;
		private const int INIT_COMPLETE_ALL = 2;
		private const int STATE_EVENT_POWER = 1;

		/// <summary>
		/// CheckMICRResponse requires MICR_DATA as byte 0 and either header value as byte 1.
		/// AnalyzeMICRDataResponse starts the text after the last MICR_INFO_DELIMITER byte.
		/// </summary>
		private const byte MICR_DATA = 55;
		private const byte MICR_HEAD1 = 42;
		private const byte MICR_HEAD2 = 63;
		private const byte MICR_INFO_DELIMITER = 31;

		/// <summary>
		/// Statistics identifiers counted through m_objServiceHelper.CountData: claim failures,
		/// reads with or without '?' characters, and failures without data.
		/// </summary>
		private const int STATISTICS_CLAIM_ERROR = 1012;
		private const int STATISTICS_MICR_READ = 3001;
		private const int STATISTICS_MICR_FAILURE = 3002;
		private const int STATISTICS_MICR_UNREAD = 3003;

		/// <summary>
		/// DI_CLEANING is the only DirectIO command accepted. The others are a health-check support
		/// level, a flag bit, a listener bit and a device-setting identifier used during
		/// initialization.
		/// </summary>
		private const int DI_CLEANING = 0;
		private const int CHECK_HEALTH_SUPPORT_LEVEL = 4;
		private const int OTHER_FUNCTION_MEMORY_SWITCH = 64;
		private const int STATE_LISTEN_POWER = 1;
		private const int DEVICE_SETTING_MEMORY_SWITCH = 7;

		/// <summary>
		/// ReadDeviceConfig later replaces this version with the one read from the device XML.
		/// MICRProperties and the helper are both built over the same base CommonProperties, so
		/// they see the same common values.
		/// </summary>
		public CommonMICRService()
		{
			base.CommonProperties.ServiceObjectVersion = new Version(1, 14, 1, 0);
			m_objProperties = new MICRProperties(base.CommonProperties);
			m_objServiceHelper = new CommonServiceHelper(base.CommonProperties);
		}

		/// <summary>
		/// 原稿受け付け待ち状態に切り替える
		/// </summary>
		protected abstract void ChangeWaitInsertionMode();

		/// <summary>
		/// 原稿受け付け待ち状態を解除する
		/// </summary>
		protected abstract void CancelWaitInsertionMode();

		/// <summary>
		/// 排出状態に切り替える
		/// </summary>
		protected abstract void ChangeEjectMode();

		/// <summary>
		/// MICR読み取り処理を開始する
		/// </summary>
		protected abstract void StartMICRProcess();

		/// <summary>
		/// MICR読み取り処理を終了する
		/// </summary>
		protected abstract void EndMICRProcess();

		/// <summary>
		/// MICR読み取り処理を中止する
		/// </summary>
		protected abstract void CancelMICRProcess();

		#region MICRプロパティ定義


		/// <summary>
		/// サービスタイプごとのプロパティの取得を抽象化する
		/// </summary>
		/// <returns></returns>
		public override bool CapValidationDevice
		{
			// CapValidationDevice is set to false in InitializeProperties. Like the getters below,
			// it first requires the service to be open.
			get
			{
				CheckOpen();		//(0001)

				return ((MICRProperties)m_objProperties).GetCapValidationDevice(); //(0002)
			}
		}

		/// <summary>
		/// 口座番号を取得する
		/// </summary>
		public override string AccountNumber
		{
			get 
			{
			    // The MICR data getters read values that PreFireEvent or FireErrorEvent copied
			    // from the queued MICRDataStruct. ClearInputProperties resets them to empty or
			    // Unknown. The cast holds because the constructor creates MICRProperties.
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetAccountNumber();	//(0002)
			}
		}

		/// <summary>
		/// 金額を取得する
		/// </summary>
		public override string Amount
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetAmount();	//(0002)
			}
		}

		/// <summary>
		/// 銀行コードを取得する
		/// </summary>
		public override string BankNumber
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetBankNumber();	//(0002)
			}
		}

		/// <summary>
		/// チェック種別を取得する
		/// </summary>
		public override Microsoft.PointOfService.CheckType CheckType
		{
			get 
			{
			    CheckOpen();		//(0001)

			    // The stored integer is cast straight to the POS enum, so the decoder's check type
			    // values must match the CheckType numbering.
			    return (Microsoft.PointOfService.CheckType)((MICRProperties)m_objProperties).GetCheckType();		//(0002)
			}
		}

		/// <summary>
		/// 個人小切手の仕向地コードの国を取得する
		/// </summary>
		public override Microsoft.PointOfService.CheckCountryCode CountryCode
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return (Microsoft.PointOfService.CheckCountryCode)((MICRProperties)m_objProperties).GetCountryCode();	//(0002)
			}
		}

		/// <summary>
		/// 給付金番号（EPC番号）を取得する
		/// </summary>
		public override string Epc
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetEPC();	//(0002)
			}
		}

		/// <summary>
		/// 電源監視を行うかどうかを設定・取得する
		/// </summary>
		public override Microsoft.PointOfService.PowerNotification PowerNotify
		{
			get 
			{
				// This getter does no open check. The setter mirrors the value into
				// m_objProperties, where DeviceStatusUpdate and DoDeviceEnabled read it to decide
				// whether to listen for power events.
				return base.PowerNotify;
			}

			set 
			{
				base.PowerNotify = value;

				m_objProperties.SetPowerNotify((int)value);
			}
		}

		/// <summary>
		/// 生データを取得する
		/// </summary>
		public override string RawData
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetRawData();	//(0002)
			}
		}

		/// <summary>
		/// 個人小切手のシリアル番号を取得する
		/// </summary>
		public override string SerialNumber
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetSerialNumber();	//(0002)
			}
		}

		/// <summary>
		/// 支店コードを取得する
		/// </summary>
		public override string TransitNumber
		{
			get 
			{
			    CheckOpen();		//(0001)

			    return ((MICRProperties)m_objProperties).GetTransitNumber();	//(0002)
			}
		}

		public override bool CapStatisticsReporting
		{
			get
			{
				CheckOpen();
				// Both statistics capabilities come from the SupportStatistics entry through
				// InitializeProperties.
				return m_objProperties.GetCapStatisticsReporting();
			}
		}

		public override bool CapUpdateStatistics
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCapUpdateStatistics();
			}
		}

		public override string CheckHealthText
		{		
			get
			{
				CheckOpen();
				return m_objProperties.GetCheckHealthText();
			}
		}

		/// <summary>
		/// The getter needs only an open service. The setter needs the device to be claimed.
		/// </summary>
		public override bool DeviceEnabled
		{
			get 
			{
				CheckOpen();	//(0001)

				return base.DeviceEnabled;
																//(0002)
			}
			set 
			{
                // The flag is read on each set and splits the setter into two flows. The "false"
                // flow checks power, registers the response listener and may start asynchronous
                // initialization. The "true" flow only calls DoDeviceEnabled.
                string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
				// Locking on this serializes enabling with Open, Claim, Release and the other
				// public methods that lock the same object.
				lock ( this )
				{
					// The initialization object gets a reference to this service before any
					// checks, so its callbacks reach the current instance.
					if( m_objPrinterInit != null )
					{
						m_objPrinterInit.Set_service(this);
					}
					CheckOpenClaim();           // (00024)
																//(0003)
					if( Versionflag == "false" )
					{
						try
						{
							if (value)
							{
								int iStatus = m_objPort.GetPowerStatus();
								// On USB-serial-compatible ports a reported power-off is treated
								// as online, so enabling is not refused for that reading alone.
								if (true == m_bUSBSerialCompatible && iStatus == PORT_POWER_OFF)
								{
									iStatus = PORT_POWER_ONLINE;
								}

								// Enabling is refused for power-off only while the device is still
								// disabled. Setting true on an already enabled device passes this
								// check.
								if( iStatus == PORT_POWER_OFF &&  false == base.DeviceEnabled )
								{
									throw new PrinterStateException(STATE_EXC_POWER_OFF , "The power supply of the device is off.");
								}
							}
						}
						catch (CommControlException e)
						{
							// Among communication errors, only this specific message while
							// disabled becomes a power-off error. Other CommControlExceptions are
							// not rethrown, and enabling continues.
							try
							{
								if(!base.DeviceEnabled )
								{
									if( e.Message == "Enpc response was incorrect." )
									{
											throw new PrinterStateException(STATE_EXC_POWER_OFF , "The power supply of the device is off.");
									}
								}
							}
							catch(PrinterStateException e2)
							{
								throw m_objExceptionCreator.CreatePosControlException( e2, false);
							}
						}
						catch(PrinterStateException e)
						{
							// State errors are converted by the creator loaded in Open.
							throw m_objExceptionCreator.CreatePosControlException( e, false);
						}
					}
					// Setting the current value again returns here, before any listener or
					// initialization work.
					if( base.DeviceEnabled == value )
					{
						return;
					}
					
						base.DeviceEnabled = value;

					if( Versionflag == "true" )
					{
						// In the "true" flow, clearing the flag makes DoDeviceEnabled register the
						// state listener again on each enable.
						m_bStatusUpdateDone = false;
					}

					if( Versionflag == "false" )
					{
						if(value)
						{
							try 
							{
								// Registers NotifyPrinterResponse, which delivers restart notices
								// and MICR buffers. A rejected registration is reported with error
								// code -1.
								m_objPrinterResponse.AddPrinterResponseListener(
									new NotifyPrinterResponse(NotifyPrinterResponse)
									, false);
							}
							catch(IllegalParameterException e)
							{
								throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
							}
							// Marks an enable in progress, so NotifyInitComplete finishes it with
							// DoDeviceEnabled(true) once initialization ends.
							m_bDuringDeviceEnabled = true;
							if( !m_bInitialized )
							{
								// プリンタの状態を取得する。
								int iReset = m_objPrinterInit.GetResetCounter();
								// A new reset counter marks this initialization pass. For example,
								// a current counter of 3 starts pass 4.
								iReset++;
								m_objPrinterInit.InitializeDevice(iReset);
								// When initialization is not complete yet, the helper and the
								// state object are told that pass iReset has started, and
								// completion arrives later through NotifyInitComplete.
								if(m_objPrinterInit.CheckInitializeProgress(iReset) != INIT_COMPLETE_ALL)
								{
									m_objServiceHelper.NotifyInitialization( true, iReset );
									m_objMICRState.StartInitialize(iReset);
								}
								// The flag is checked again because NotifyInitComplete sets it.
								// When it has been set, NotifyInitComplete has already called
								// DoDeviceEnabled(true).
								if ( !m_bInitialized )
								{
									DeviceStatusUpdate();
								}
							}
							else
							{
								// An already initialized device goes straight to registering
								// listeners and, in the "false" flow, rebuilding commands.
								DoDeviceEnabled(value);
							}
						}
						else
						{

							// Disabling takes the same path in both flows.
							DoDeviceEnabled(value);
						}
					}

					if( Versionflag == "true" )
					{
						DoDeviceEnabled(value);
					}
				}
			}
		}

		public override bool AutoDisable
		{
			get 
			{
				CheckOpen();	//(0001)

				return m_objProperties.GetAutoDisable();
																//(0002)
			}

			set 
			{
				CheckOpen();	//(0001)

				m_objProperties.SetAutoDisable(value);
																//(0002)
			}
		}

		public override Microsoft.PointOfService.PowerState PowerState
		{
			get 
			{
				CheckOpen();	//(0001)

				return ( Microsoft.PointOfService.PowerState )m_objProperties.GetPowerState(); 
			}
		}

		/// <summary>
		/// Registers UpdateState with the state object, forces base enablement, and pushes the
		/// current status, all before initialization has finished. Afterwards m_bStatusUpdateDone
		/// stops DoDeviceEnabled from registering a second time.
		/// </summary>
		protected virtual void DeviceStatusUpdate()
		{
			try
			{
				int iPowerNotify = 0;
				// The listener mask copies the memory-switch bit from the init object's
				// other-function flags and adds the power bit when PowerNotify is enabled. For
				// example, flags 0x41 and PowerNotify Enabled give 64 | 1 = 65.
				if ((m_objPrinterInit.GetOtherFunction() & OTHER_FUNCTION_MEMORY_SWITCH) != 0)
				{
					iPowerNotify = OTHER_FUNCTION_MEMORY_SWITCH;
				}

				// (00028)
				if ((int)Microsoft.PointOfService.PowerNotification.Enabled == m_objProperties.GetPowerNotify())
				{
					iPowerNotify |= STATE_LISTEN_POWER;
				}
				m_objMICRState.AddStateListener(new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.
					UpdateState(UpdateState), iPowerNotify, false);
			}
			catch(IllegalParameterException e)
			{
			 // AddStateListenerを初期化前に呼んでいるため、ここに来ることはありません。
			}

			try
			{
				// If enabling fails, the listener is removed again so that no registration is left
				// behind.
				base.DeviceEnabled = true;
			}
			catch(Exception e)
			{
				m_objMICRState.RemoveStateListener(new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.
					UpdateState(UpdateState) );

				throw e;
			}
			// Pushing the current status through the new listener lets UpdateState record the
			// present power state right away.
			m_objMICRState.NotifyStatusUpdate(new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.
					UpdateState(UpdateState) );

			m_bStatusUpdateDone = true;
		}

		protected virtual void DoDeviceEnabled(bool bDeviceEnabled)
		{
            // This is the common enable and disable step. Enabling registers the state listener
            // the same way DeviceStatusUpdate does, unless that has already happened.
            string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

			if( bDeviceEnabled )
			{
				if( !m_bStatusUpdateDone )
				{ 
					try
					{
						int iPowerNotify = 0;

						if( ( m_objPrinterInit.GetOtherFunction() & OTHER_FUNCTION_MEMORY_SWITCH) != 0 )
						{
							iPowerNotify = OTHER_FUNCTION_MEMORY_SWITCH;
						}
						if( (int)Microsoft.PointOfService.PowerNotification.Enabled == m_objProperties.GetPowerNotify())
						{
							iPowerNotify |= STATE_LISTEN_POWER;
						}

						m_objMICRState.AddStateListener(new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.UpdateState(UpdateState),iPowerNotify, false);
					}
					catch(IllegalParameterException exc)
					{
						// AddStateListenerを初期化前に呼んでいるため、ここに来ることはありません。
					}

					try
					{
						base.DeviceEnabled = true;
					}
					catch(Exception e)
					{
						m_objMICRState.RemoveStateListener(new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.UpdateState(UpdateState));
						throw e;
					}
					
					m_objMICRState.NotifyStatusUpdate( new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.UpdateState(UpdateState));
				}

				// NotifyInitComplete calls this method before it sets m_bInitialized, so in the
				// "false" flow settings, commands and statistics are rebuilt after each completed
				// device initialization.
				if( Versionflag == "false" )
				{
					if( !m_bInitialized )
					{
						// 動作設定を設定する。
						ExtendDeviceSetting();
                    
						// 共通のコマンドなどの格納する領域を作成する。
						InitializeCommand();

						// 統計情報クラスをインスタンス化する。
						InitializeStatistics();
					}
				}
			}
			else
			{
				// Disabling clears m_bStatusUpdateDone so the next enable registers the listener
				// again. Removal uses a new delegate that compares equal to the registered one by
				// target and method.
				m_bStatusUpdateDone = false;
				base.DeviceEnabled = false;

				try
				{
					m_objMICRState.RemoveStateListener(new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.
						UpdateState( UpdateState ) );
				}
				catch(IllegalParameterException e)
				{
				    //ここに来るのはサービスとしてありえないケース
				}

				if( Versionflag == "false" )
				{
					try 
					{
						// In the "false" flow the response listener is added on enable, so it is
						// removed here. In the "true" flow DeletePrinterInstance removes it.
						m_objPrinterResponse.RemovePrinterResponseListener(
							new NotifyPrinterResponse(NotifyPrinterResponse));

					}
					catch(IllegalParameterException e)
					{
						// ここに来るのはサービスとしてありえないケース
					}
				}

				// プロパティ系の主要フィールドを初期設定に戻す

				// (00028)
				m_objProperties.SetPowerState((int)Microsoft.PointOfService.PowerState.Unknown);
			}
		}

		#endregion


		#region Open メソッド・Close メソッド


		/// <summary>
		/// サービスオブジェクトを使用可能な状態にし、デバイスと通信するためのインターフエイスを確立する。
		/// </summary>
		public override void Open()
		{
			// Open builds the configuration state in a fixed order. The entry comes first. Service
			// settings come before CreatePortControl because they decide the USB-serial port type.
			// Device XML comes before the exception creator and decoder, because those need the
			// names read from it. Each failure undoes what was built and closes the base.
			lock ( this )    //(00022)
			{
				base.Open();
				
				//　***************************  (00026)
				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
				// A missing configuration entry makes the service unusable, so the base is closed
				// before NoService is reported.
				if(m_objEntry == null)
				{
					base.Close();
					throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
				}
				
				// プロパティ定義領域作成と、主要フィールドへの設定
				m_objProperties.Reset();

				//ヘルスチェック機能のサポート度合を設定する。
				m_objServiceHelper.SetSupportCheckHealth(CHECK_HEALTH_SUPPORT_LEVEL);
				//ヘルスチェックで使用するダイアログの設定を行う。
				//ProgressStr は、ダイアログ下部に表示される文字列
				//OperationStr は ActionCheckHealthInteractive の引数に渡される文字列
				m_objServiceHelper.ConfigCheckHealthDialog("MICR Service", "Insert Check", true, "Read MICR");

				// A PosControlException from any of these three steps closes the base and is
				// rethrown. Nothing else has been created yet.
				try
				{
					// init処理　デバイス固有処理
					InitializeServiceSetting();

					// 共通処理
					// プリンタのコントロールに関する領域作成と、主要フィールドへの設定
					InitializePrinterSetting();

					// ポートコントロールのインスタンス化と、主要フィールドへの設定
					// 各サービスクラスで作成する。
					CreatePortControl();
				}
				catch(PosControlException e)
				{
					base.Close();
					throw e;
				}
				// USB ports report the fixed path "USB". Other ports report their configured port
				// name.
				if(m_objPortStruct.GetPortType() == PORT_TYPE_USB)
				{
					base.DevicePath ="USB"; 
				}
				else
				{
					base.DevicePath = m_objPortStruct.GetPortName();
				}

				// *************************** (00026)
				BaseXMLDeviceInfo objDeviceInfo = null;

				try
				{
					// デバイス情報取得
					// 共通処理
					objDeviceInfo = LoadDeviceInfo( base.CommonProperties.DeviceName );
				
					// デバイスごとのXMLファイルの読み込みと、主要フィールドへの設定
					ReadDeviceConfig( objDeviceInfo );

                    // UPOS例外生成クラスをインスタンス化
					CreateUPOSExceptionCreator();

					// m_objDecode receives the decoder chosen by MICRType. The other decoder stays
					// in its own field for SetSelectCheckFont.
					m_objDecode = CreateMICRDecoder(objDeviceInfo);
				
					// 拡張 Open()
					ExtendOpen(objDeviceInfo);
				}
				catch(PosControlException e)
				{
					// The failure path undoes, in reverse order, the decoder, the exception
					// creator and the port control built above.
					m_objDecode = null;
					DeleteUPOSExceptionCreator();
					DeletePortControl();

					base.Close();
					throw e;
				}
			
				// Propertyを初期化する。
				InitializeProperties();
				// *************************** end
				//ポートエラーハンドリング用のハッシュ
				m_vMICRDataQueue = new  Hashtable();
				
				//出力ロック用
				m_objWriteLock = new System.Object();

				//出力待ち用
				m_objWriteWait = new System.Object();
   
				// The handler is attached to the base event directly. The public ErrorEvent
				// override forwards application handlers to ServiceErrorEvent, which
				// FireErrorEvent then invokes.
				base.ErrorEvent +=new Microsoft.PointOfService.DeviceErrorEventHandler(FireErrorEvent);	//(00027)
			}
		}

		/// <summary>
		/// Open状態の確認をおこなった後に接続を解除する。
		/// </summary>
		public override void Close()
		{
			lock ( this )    //(00022)
			{
				CheckOpen();	//(0001)

				// Close releases the claim first when it is still held, which also disables the
				// device and closes the port.
				if( base.Claimed == true )
				{
					Release();	//(0002)
				}

			 // 固有の終了処理
				ExtendClose();

				// UPOS例外生成クラスの削除
				DeleteUPOSExceptionCreator();

				// プリンタのコントロールに関する領域の削除
				DeletePortControl();
				
				// Pending event data is discarded, and the locks are dropped, so output and queue
				// methods need a new Open.
				m_vMICRDataQueue.Clear();
				m_vMICRDataQueue = null;
				m_objWriteLock = null;
				m_objWriteWait = null;
				
				base.Close();

				// The same delegate added in Open is detached after the base is closed.
				base.ErrorEvent -=new Microsoft.PointOfService.DeviceErrorEventHandler(FireErrorEvent);	//(00027)
			}
		}
		#endregion

		#region Claim メソッド・Release メソッド

		/// <summary>
		/// 排他的使用権利の獲得をおこなう。
		/// </summary>
		/// <param name="timeout">タイムアウト時間</param>
		public override void Claim(int timeout)
		{
			lock ( this )
			{
				CheckOpen();	//(0001)

				// For example, -1 is accepted, while -5 is rejected with EXT_ILLEGAL.
				if( timeout != TIMEOUT_FOREVER && (timeout < 0) )
				{
					throw new PosControlException("Parameter is illegal.",ErrorCode.Illegal , EXT_ILLEGAL);			//(0002)
				}
				// Claiming again while already claimed returns without reopening the port.
				if( base.Claimed == true )
				{
					return;                                             //(0005)
				}
				base.Claim(timeout);	//(0003)

				try
				{
					// *************************** (00032)
					OpenPort();

					// デバイスのコントロール
					StartDeviceControl();
					// *************************** end
				}
				catch(PosControlException e)
				{
					ClosePort();
					// The base release is called directly, because Release would also try to
					// disable and to tear down printer objects that may not exist.
					base.Release();	//(0004)
					throw e;
				}
			}
		}

		/// <summary>
		/// 排他的使用権利を開放する。
		/// </summary>
		public override void Release()
		{
			lock ( this )
			{
				CheckOpen();		//(0001)
				// Release fails with Illegal when the service is not claimed. It disables through
				// the property so the full disable path runs.
				if( !base.Claimed )
				{
					throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal);	//(0002)
				}
				if( base.DeviceEnabled == true )
				{
					DeviceEnabled = false;		//(0003)
				}

				// Printer objects and statistics are removed before the port closes. ClearInput
				// then reaches ClearInputImpl and empties the pending event data.
				EndDeviceControl();

				ClosePort();

				// プロパティ系の主要フィールドを初期設定に戻す

				ClearInput();

				base.Release();			//(0008)
			}
		}
		#endregion

		#region ClearInput メソッド

		/// <summary>
		/// デバイスの保持する情報をクリアする。
		/// </summary>
		protected override void ClearInputImpl()
		{
			DoClearInput();
		}

		protected virtual void DoClearInput()
		{
			// The same SyncRoot guards QueueDataEvent, PreFireEvent and FireErrorEvent, so
			// clearing cannot interleave with adding or taking an entry.
			lock( m_vMICRDataQueue.SyncRoot)					//(0001)
			{
				m_vMICRDataQueue.Clear();						//(0003)
			}
		}
		#endregion

		#region ClearInputProperties メソッド

		public override void ClearInputProperties()
		{
			// Requires open and claimed, but not enabled. Strings become empty and enums become
			// Unknown.
			CheckOpenClaim();

			((MICRProperties)m_objProperties).SetAccountNumber("");
			((MICRProperties)m_objProperties).SetAmount("");
			((MICRProperties)m_objProperties).SetBankNumber("");
			((MICRProperties)m_objProperties).SetCheckType((int)Microsoft.PointOfService.CheckType.Unknown);
			((MICRProperties)m_objProperties).SetCountryCode((int)Microsoft.PointOfService.CheckCountryCode.Unknown);
			((MICRProperties)m_objProperties).SetEPC("");
			((MICRProperties)m_objProperties).SetRawData("");
			((MICRProperties)m_objProperties).SetSerialNumber("");
			((MICRProperties)m_objProperties).SetTransitNumber("");
		}

		public override string CheckHealth(HealthCheckLevel level)
		{
			lock(this)
			{
				// Health checks require the device to be enabled. The helper calls back into this
				// object for the interactive and internal steps.
				CheckOpenClaimEnable();

				try
				{
					m_objServiceHelper.CheckHealth((int)level, this, null, null, this);
					m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
				}
				finally
				{
					// インターラクティブチェックの場合は動作中なので、文字列を取得して良い(06058)
					if( level == HealthCheckLevel.Interactive )
					{
						// For interactive checks the text is copied even when the check throws, so
						// CheckHealthText shows the dialog result.
						m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
					}
				}

				return m_objProperties.GetCheckHealthText();
			}
		}

		#endregion

		#region Statistics メソッド

		/// <summary>
		/// The statistics and firmware methods all require open, claimed and enabled, then delegate
		/// to the helper under the service lock.
		/// </summary>
		protected override void ResetStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}

		protected override void RetrieveStatistics(ref string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				statistics = m_objServiceHelper.RetrieveStatistics(statistics);
			}
		}

		protected override void UpdateStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}


		#endregion

		#region FirmWare メソッド

		public override void UpdateFirmware(string strFirmwareFilePath)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
			}
		}

		protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				result =  (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
			}
		}

		#endregion

		#region DirectIO メソッド

		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			lock(this)
			{
				CheckOpenClaimEnable();	//(0005) 

				// obj must be non-null even for commands that do not use it, and data is ignored.
				if( obj == null )	//(0006)
				{					//(0007)
					throw new PosControlException("The 3rd parameter is illegal.",ErrorCode.Illegal , EXT_ILLEGAL);
				}

				// Only DI_CLEANING is implemented. Any other command fails with EXT_NOT_SUPPORTED.
				switch(command)
				{
				case DI_CLEANING:
					DirectIO_Cleaning();
					break;
				default:
					throw new PosControlException("Function is not supported.",ErrorCode.Illegal , EXT_NOT_SUPPORTED);
				}
			}
		}

		protected virtual void DirectIO_Cleaning()
		{
			// Cleaning first checks the offline condition, then needs a form to be inserted before
			// the cleaning command is sent.
			int iState = m_objMICRState.GetMICRSelect();
			// プリンタエラー状態確認
			CheckPrinterCondition();

			try
			{
		        // With a timeout of 0, WaitMICRStateChange checks the state once, waits about 50
		        // ms and gives up, so the state must already be INSERTED at that first check.
		        DoBeginInsertion(0);
			}
			catch(PosControlException e)
			{
				// If the wait mode was entered, it is cancelled before the error is reported.
				// Errors while cancelling are ignored.
				if( m_objMICRState.GetMICRSelect() == MICR_SELECT_WAIT_INSERTION ){
					try{
						CancelWaitInsertionMode();
					}
					catch(PosControlException ectoExc){
					}
				}
				// A timeout, an illegal state or an open cover are all reported as a single
				// Illegal / EXT_ILLEGAL_STATE cleaning error.
				if( e.ErrorCode == ErrorCode.Timeout || e.ErrorCodeExtended == EXT_ILLEGAL_STATE || e.ErrorCodeExtended == EXT_COVER_OPEN ){
					throw new PosControlException("Cleaning cannot be executed under the current condition.",ErrorCode.Illegal , EXT_ILLEGAL_STATE);
				}
				throw e;
			}

			// The command goes out with flow control and without taking port exclusivity.
			OutputData(m_abyCleaningCommand);
		}
		#endregion

		#region BeginInsertion メソッド

		//原稿受け付け開始処理
		public override void BeginInsertion(int timeout)
		{
			// BeginInsertion checks run in order: enabled, initialized (in the "false" flow only),
			// timeout range and idle ControlState. Only then does DoBeginInsertion start waiting.
			lock ( this )
			{
                string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
				CheckOpenClaimEnable();

				if( Versionflag == "false" )
				{
					// 初期化を行っているか確認する。
					CheckInitialized();
				}

				if( timeout < 0 && timeout != TIMEOUT_FOREVER )
				{
					throw new PosControlException("Parameter is illegal.",ErrorCode.Illegal , EXT_ILLEGAL);
				}
				
				CheckStateIdle();					//(0001)
					
				DoBeginInsertion(timeout);

			}
		}

		//原稿受け付け開始処理下位
		protected virtual void DoBeginInsertion(int iTimeout)
		{
			// Also used by cleaning and interactive health checks, which skip the public checks.
			int iSlipState = 0;											//(0001)

			iSlipState = m_objMICRState.GetMICRSelect();				//(0002)

			CheckBeginInsertionFeasible(iSlipState);					//(0003)

			// Only from IDLE is the device switched into waiting mode. From any other state that
			// passed the feasibility check, the method only waits.
			if( iSlipState == MICR_SELECT_IDLE )						//(0004)
			{
				ChangeWaitInsertionMode();
			}
			
			// Waits until the state object reports INSERTED, or throws Timeout when the time runs
			// out.
			int iState = MICR_SELECT_INSERTED;		// 挿入状態の確認
			WaitMICRStateChange(iState, iTimeout);
		}

		//原稿受け付け開始処理前処理
		protected virtual void CheckBeginInsertionFeasible(int iSlipState)
		{
			// Locking the state object keeps the form mode change and the condition check together
			// with respect to other code that locks the same object.
			lock(m_objMICRState)
			{
				try
				{
					m_objMICRState.SetFormControlMode( FORM_MODE_INSERTION );

					m_objMICRState.ConfirmCondition( CONFIRM_COVER_OPEN_AND_ERROR );
				}
				catch(PrinterStateException e)
				{
					// Codes other than STATE_EXC_BASE go through the exception creator. Among base
					// errors an open cover becomes Failure / EXT_COVER_OPEN, and the rest become
					// Illegal / EXT_ILLEGAL_STATE.
					if( e.GetErrorCode() != STATE_EXC_BASE )
					{						//(0032)
						throw CreateUPOSException(e);
					}
					// カバーオープン
					if( e.GetErrorCodeExtended() == EXT_COVER_OPEN )
					{
						throw new PosControlException(e.Message,ErrorCode.Failure, EXT_COVER_OPEN, e);
					}
					throw new PosControlException(e.Message,ErrorCode.Illegal , EXT_ILLEGAL_STATE, e);
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.Message,(ErrorCode)(-1), e);
				}
			}
		}

		#endregion

		#region BeginRemoval メソッド

		//原稿取り出し処理

		/// <summary>
		/// エジェクト動作を開始する。
		/// </summary>
		/// <param name="timeout">タイムアウト時間</param>
		public override void BeginRemoval(int timeout)
		{
			// BeginRemoval checks the same things as BeginInsertion except the idle state.
			string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			lock ( this )
			{
				CheckOpenClaimEnable();		//(0001)

				if( Versionflag == "false" )
				{
					// 初期化を行っているか確認する。
					CheckInitialized();
				}

				if( timeout < 0 && timeout != TIMEOUT_FOREVER )
				{
					throw new PosControlException("Parameter is illegal.",ErrorCode.Illegal , EXT_ILLEGAL);
				}
				DoBeginRemoval(timeout);
			}
		}

		//原稿取り出し処理下位
		protected virtual void DoBeginRemoval(int iTimeout)
		{
			// Only from select state 1124 is eject mode requested. Every state then waits for
			// IDLE.
			int iSlipState = 0;											//(0001)

			iSlipState = m_objMICRState.GetMICRSelect();				//(0002)

			CheckBeginRemovalFeasible(iSlipState);						//(0003)

			if( iSlipState == 1124 )					//(0004)
			{
				try
				{
					ChangeEjectMode();
				}
				catch(PosControlException e)
				{
					throw e;
				}
			}
			
			// When the wait ends, IsRemovalSuccess is queried on the state object.
			int iState = MICR_SELECT_IDLE;		// アイドルになるのを待つ
			WaitMICRStateChange(iState, iTimeout);

			m_objMICRState.IsRemovalSuccess();
		}

		//原稿取り出し処理下位前処理
		protected virtual void CheckBeginRemovalFeasible(int iSlipState)
		{
			// If the form has already been ejected, meaning IDLE and IsRemovalSuccess true, a
			// failed condition check is not an error, so removal can be repeated.
			lock(m_objMICRState)
			{
				try
				{
					m_objMICRState.SetFormControlMode( FORM_MODE_EJECT );
					m_objMICRState.ConfirmCondition( CONFIRM_COVER_OPEN_AND_ERROR );
				}
				catch(PrinterStateException e)
				{
					// すでに排出済みなら、エラーとしない
					if( ( iSlipState == MICR_SELECT_IDLE && m_objMICRState.IsRemovalSuccess() ) )
					{
						return;
					}

					// Unlike insertion, an open cover is not singled out here. Every base state
					// error becomes Illegal / EXT_ILLEGAL_STATE.
					if( e.GetErrorCode() != STATE_EXC_BASE ){
						throw CreateUPOSException(e);
					}

					//カバーオープン又はエラーが発生
					throw new PosControlException(e.Message,ErrorCode.Illegal, EXT_ILLEGAL_STATE, e);
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.Message, (ErrorCode)(-1), e);
				}
			}
		}
		#endregion

		#region EndInsertion メソッド

		//原稿受け付け終了処理
		public override void EndInsertion()
		{
			// EndInsertion requires an idle ControlState, and in the "false" flow a completed
			// initialization, before it reads the inserted check.
			string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			
			lock ( this )
			{
				CheckOpenClaimEnable();
				if( Versionflag == "false" )
				{
					// 初期化を行っているか確認する。
					CheckInitialized();
				}
				CheckStateIdle();
				             
				DoEndInsertion();
			}
		}

		//原稿受け付け終了処理下位
		protected virtual void DoEndInsertion()
		{
			// The select state is captured once, and the feasibility check, the cleanup and the
			// UNKNOWN test below all use that same value.
			int iSlipState = m_objMICRState.GetMICRSelect();					//(0002)

			try
			{
				CheckEndInsertionFeasible(iSlipState);						//(0003)
			}
			catch(PosControlException e)
			{
				// A rejected end-insertion while waiting for a form cancels the waiting mode, so
				// the device does not stay waiting.
				if( iSlipState == MICR_SELECT_WAIT_INSERTION )	//(0004)
				{
					try
					{
						CancelWaitInsertionMode();
					}
					catch(PosControlException ee)
					{
					}
				}
				throw e;
			}
			// Even when the condition check passes, an UNKNOWN select state means no check is
			// known to be present.
			if( iSlipState == MICR_SELECT_UNKNOWN )
			{
				throw new PosControlException("Check paper is not inserted.", ErrorCode.Extended , EMICR_NOCHECK);
			}

		 // 処理を非同期で発行する
			try
			{
				// The subclass starts the asynchronous read. The response is then picked up by
				// NotifyPrinterResponse while the wait flag is set.
				StartMICRProcess();
			}
			catch( PosControlException e ){
				throw e;
			}

			try
			{
				// The wait uses the ResponseTime entry, 40000 ms by default, and ends early when a
				// response arrives or a printer error is queued.
				WaitMICRData( m_iMICRResponseTimeout );

				int iCode = AnalyzeMICRDataResponse( m_abyResponseMICRData );
				// A jam or a missing check cancels the MICR process. Any other result, including 0
				// for decoded data, ends it normally.
				if( iCode == EMICR_JAM || iCode == EMICR_NOCHECK )
				{
					CancelMICRProcess();
				}
				else
				{
					EndMICRProcess();
				}
			}
			catch( PosControlException e )
			{
				// On any failure the wait flag is cleared first, so a late response is not stored,
				// and then the process is cancelled.
				SetMICRDataWaitMode(false);
				CancelMICRProcess();
				throw e;
			}
		}

		//原稿受け付け終了処理下位前処理
		protected virtual void CheckEndInsertionFeasible(int iSlipState)
		{
			// Non-base codes go through the exception creator. An open cover becomes Failure /
			// EXT_COVER_OPEN. States where no form has reached the read position become Extended /
			// EMICR_NOCHECK, and the rest become Illegal / EXT_ILLEGAL_STATE.
			lock(m_objMICRState)
			{
				try
				{
					m_objMICRState.SetFormControlMode(FORM_MODE_END_INSERTION);
					m_objMICRState.ConfirmCondition( CONFIRM_COVER_OPEN_AND_ERROR );
				}
				catch(PrinterStateException e)
				{
					// カバーオープン又はエラー発生

					if( e.GetErrorCode() != STATE_EXC_BASE ){
						throw CreateUPOSException(e);
					}
					// カバーオープン
					if( e.GetErrorCodeExtended() == EXT_COVER_OPEN )
					{
						throw new PosControlException(e.Message,ErrorCode.Failure, EXT_COVER_OPEN, e);
					}

					// フォームをウエイト位置に通していない
					if( iSlipState == MICR_SELECT_UNKNOWN || iSlipState == MICR_SELECT_IDLE
						|| iSlipState == 1110 || iSlipState == MICR_SELECT_WAIT_INSERTION )
					{
						// These four select states, including the literal 1110, mean no form has
						// reached the read position.
						throw new PosControlException(e.Message,ErrorCode.Extended, EMICR_NOCHECK, e);
					}
					throw new PosControlException(e.Message,ErrorCode.Illegal, EXT_ILLEGAL_STATE, e);
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.Message,(ErrorCode)(-1), e);
				}
			}
		}
		#endregion

		#region EndRemoval メソッド

		//原稿取り出し終了処理
		public override void EndRemoval()
		{
			string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			lock ( this )
			{
				CheckOpenClaimEnable();

				if( Versionflag == "false" )
				{
					// 初期化を行っているか確認する。
					CheckInitialized();
				}

				// 終了処理実施の確認は、ConfirmCondition メソッド内で行う
				DoEndRemoval();
			}
		}

		//原稿取り出し終了処理下位
		protected virtual void DoEndRemoval()
		{
			// EndRemoval only runs the feasibility check. It succeeds when ConfirmCondition
			// accepts FORM_MODE_END_EJECT.
			int iSlipState = 0;											//(0001)

			iSlipState = m_objMICRState.GetMICRSelect();				//(0002)

			CheckEndRemovalFeasible(iSlipState);						//(0003)
		}

		//原稿取り出し終了処理下位前処理
		protected virtual void CheckEndRemovalFeasible(int iSlipState)
		{
			lock(m_objMICRState)
			{
				try
				{
					m_objMICRState.SetFormControlMode( FORM_MODE_END_EJECT );
					m_objMICRState.ConfirmCondition( CONFIRM_COVER_OPEN_AND_ERROR );
				}
				catch(PrinterStateException e)
				{
					if( e.GetErrorCode() != STATE_EXC_BASE )
					{						//(0032)
						throw CreateUPOSException(e);
					}
					// In these select states a form is still present, so the error becomes
					// Extended / EMICR_CHECK. Other states become Illegal / EXT_ILLEGAL_STATE.
					if( iSlipState == 1114
						|| iSlipState == 1115 
						|| iSlipState == 1125
						|| iSlipState == 1126 )
					{
						throw new PosControlException(e.Message,ErrorCode.Extended ,EMICR_CHECK,e);
					}
					throw new PosControlException(e.Message,ErrorCode.Illegal, EXT_ILLEGAL_STATE, e);
				}
				catch(IllegalParameterException e)
				{
					throw new PosControlException(e.Message,(ErrorCode)(-1), e);
				}
			}
		}
		#endregion


		#region 固有のメソッド

		protected override void PreFireEvent( Microsoft.PointOfService.DataEventArgs posEvent )
		{
			// This call builds a synchronized wrapper and throws it away; the lookup and removal
			// below run on the plain table while holding its lock.
			Hashtable.Synchronized(m_vMICRDataQueue);
			// Each queued struct is taken out exactly once, by the first event carrying its id. A
			// missing id yields null from the Hashtable indexer, and that null is passed on to
			// SetMICRData.
			MICRDataStruct objStruct = null;
			lock( m_vMICRDataQueue.SyncRoot )
			{
				objStruct = ( MICRDataStruct )m_vMICRDataQueue[posEvent.EventId];
				m_vMICRDataQueue.Remove(posEvent.EventId);
			}

			// プロパティを更新する処理
			((MICRProperties)m_objProperties).SetMICRData(objStruct);
			// The properties are updated before the base delivers the event, so the application
			// handler reads the new MICR values.
			base.PreFireEvent(posEvent);
		}

		//POSエラーイベントの通知
		protected event Microsoft.PointOfService.DeviceErrorEventHandler ServiceErrorEvent;

		/// <summary>
		/// Application handlers are collected in ServiceErrorEvent instead of the base event. The
		/// base raises FireErrorEvent, which sets up the properties, calls these handlers and then
		/// adjusts the response.
		/// </summary>
		public override event Microsoft.PointOfService.DeviceErrorEventHandler ErrorEvent
		{
			add{ ServiceErrorEvent += value; }
			remove{ ServiceErrorEvent -= value; }
		}

		//// 汎用メソッド

		/// <summary>
		/// 初期化が完了しているかを確認する。
		/// </summary>
		protected void CheckInitialized()
		{
			// Only the "false" flow calls this. When initialization has not finished and an ASB
			// value was recorded, the state object may raise the specific error, and otherwise a
			// generic Failure is thrown. When both ASB values are 0, the caller continues.
			if(m_bInitialized == false)
			{
				int iActASB = m_objPrinterInit.GetLastASB();		//(0001)
				int iActInkASB = m_objPrinterInit.GetLastInkASB();	//(0002)
				if( iActASB != 0 || iActInkASB != 0 )
				{
					try
					{
						m_objMICRState.CheckDetailsOfASB(iActASB, iActInkASB);
					}
					catch(PrinterStateException e)
					{
						throw CreateUPOSException(e);
					}

					throw new PosControlException( "It is not initialized.",ErrorCode.Failure );
				}
			}
		}


		protected virtual void FireErrorEvent(object owner, DeviceErrorEventArgs e)
		{
			// For input errors, the properties receive the struct queued with the event, or an
			// empty struct for events queued by QueueErrorEvent. The entry is removed for every
			// locus.
			lock( m_vMICRDataQueue.SyncRoot )
			{
				int iKey = e.EventId;
				if( e.ErrorLocus == ErrorLocus.Input )					//(0029)
				{														//(0030)
					MICRDataStruct objStruct = null;					//(0031)
					if( m_vMICRDataQueue.Contains( iKey ) )				//(0032)
					{													//(0033)
						objStruct = ( MICRDataStruct )m_vMICRDataQueue[iKey];	//(0034)
					}													//(0035)
					else												//(0036)
					{													//(0037)
						objStruct = new MICRDataStruct();					//(0038)
					}                                                   //(0039)
					((MICRProperties)m_objProperties).SetMICRData(objStruct);			//(0040)
				}
				if( m_vMICRDataQueue.Contains( iKey ) )					//(0041)
				{
					m_vMICRDataQueue.Remove( iKey );
				}
			}
			// Application handlers run outside the queue lock, so they can call methods that take
			// it.
			if( ServiceErrorEvent != null)
			{
				ServiceErrorEvent(owner, e);
			}

			// After input errors, or when a handler chose Clear, input is cleared and the response
			// is forced to Clear. For example, an input error answered with Retry still ends as
			// Clear.
			if( e.ErrorLocus == ErrorLocus.Input || e.ErrorResponse == ErrorResponse.Clear){
				ClearInput();
				e.ErrorResponse = ErrorResponse.Clear;
			}
		}

		/// <summary>
		/// プリンター共通のレスポンスを受信したときに呼び出される。
		/// </summary>
		/// <param name="printerResponseEvent">プリンターレスポンスイベント情報</param>
 		public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
		{
			string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			// Check-ASB responses with value 1 report a device reset. Other check-ASB values are
			// ignored.
			if( printerResponseEvent.GetResponseType() == RESPONSE_CHECK_ASB )
			{
				// 初期化完了
				if( printerResponseEvent.GetResponseInt() == 1 )
				{
					m_iPrinterInitializeCount = printerResponseEvent.GetResetCounter();
					// A reset counter of 0, or a missing init object, skips reinitialization.
					if( m_iPrinterInitializeCount != 0 && m_objPrinterInit != null )
					{
						if( Versionflag == "false" )
						{
							m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount);

						}
						else if(Versionflag == "true" )
						{
							m_objPrinterInit.InitializeDevice(m_iPrinterInitializeCount);
						}
        			
						// If initialization is not yet complete, the "false" flow marks the device
						// uninitialized. The helper and state object are told a new pass has
						// started, and NotifyInitComplete ends it.
						if(m_objPrinterInit.CheckInitializeProgress(m_iPrinterInitializeCount) != INIT_COMPLETE_ALL)
						{
							if( Versionflag == "false" )
							{
								m_bInitialized = false;
							}
							m_objServiceHelper.NotifyInitialization( true, m_iPrinterInitializeCount );

							m_objMICRState.StartInitialize(m_iPrinterInitializeCount);
        					return;
						}
					}
				}
				else
				{
					// その他（イベントを発生させないもの）
					int iResponseInt = printerResponseEvent.GetResponseInt();
					return;
				}
			}
			else
			{
				// Status-control and generic-ASB responses carry MICR buffers. They are kept only
				// while a read is being waited for and only when the header check passes.
				if( printerResponseEvent.GetResponseType() == RESPONSE_STATUS_CONTROL || printerResponseEvent.GetResponseType() == RESPONSE_GENERIC_ASB)	// (010013)
				{
					if( m_bWaitMICRData == true )
					{
						byte[] abyResponse = printerResponseEvent.GetResponseByteArray();

						if(CheckMICRResponse(abyResponse))
						{
							UpdateMICRData(abyResponse);
						}
					}
				}
			}
		}

		/// <summary>
		/// プリンターステータス制御のレスポンスを受信したときに読み出される。
		/// </summary>
		/// <param name="objEvent">プリンタステータスの状態が格納されているオブジェクト</param>
		public virtual void UpdateState(StateEvent objEvent)
		{
			// 電源状態の通知以外は、何もしない。
			if( objEvent.GetEventType() != STATE_EVENT_POWER )
			{
				return;
			}

			// Only power events are handled, under a lock on m_objProperties so the power state is
			// read and written together.
			lock( m_objProperties )
			{
				int iPowerState = (int)Microsoft.PointOfService.PowerState.Unknown;

				switch( objEvent.GetState() )
				{
				case (int)Microsoft.PointOfService.PowerState.Online:
					iPowerState = (int)Microsoft.PointOfService.PowerState.Online;
					m_bPowerOFF = false;
					break;
				case (int)Microsoft.PointOfService.PowerState.Offline:
					iPowerState = (int)Microsoft.PointOfService.PowerState.Offline;
					m_bPowerOFF = false;
					break;
				case (int)Microsoft.PointOfService.PowerState.Off:	// (00034)
					iPowerState = (int)Microsoft.PointOfService.PowerState.Off;
					m_bPowerOFF = true;
					break;
				// OffOffline does not change m_bPowerOFF. State values not listed leave
				// iPowerState at Unknown, and no event is raised for them.
				case (int)Microsoft.PointOfService.PowerState.OffOffline:
					iPowerState = (int)Microsoft.PointOfService.PowerState.OffOffline;
					break;
				}
				// 動作時でしかイベントを発生しない。
				if( base.PowerNotify != Microsoft.PointOfService.PowerNotification.Enabled || base.DeviceEnabled == false
					|| iPowerState == (int)Microsoft.PointOfService.PowerState.Unknown )
				{
					return;
				}
				
				// ステータスの変化がない場合は、イベントを発生しない。
				if( iPowerState == m_objProperties.GetPowerState() )
				{
					// An event is queued only when the power state differs from the stored one.
					// Disabling resets the stored state to Unknown, so the first report after
					// enabling is raised.
					return;
				}
				
				StatusUpdateEventArgs e = 
					new StatusUpdateEventArgs(objEvent.GetState());
				// The stored state is updated before queuing, so a repeated report of the same
				// state is dropped.
				m_objProperties.SetPowerState(iPowerState);

				base.QueueEvent(e);
			}
		}

		/// <summary>
		/// 初期化が完了したときに呼び出される
		/// </summary>
		/// <param name="e">初期化通知イベント</param>
		public virtual void NotifyInitComplete(PrinterInitializeEvent e)
		{
            string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			
			// In the "false" flow this finishes a pending enable, or otherwise pushes the current
			// status again, and then marks the device initialized.
			if( Versionflag == "false" )
			{
				// 登録しているStateListener を有効にする
				if( m_bDuringDeviceEnabled )
				{
					DoDeviceEnabled(true);
					m_bDuringDeviceEnabled = false;
				}
				else
				{
					m_objMICRState.NotifyStatusUpdate( new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.
					UpdateState(UpdateState) );
				}

				m_bInitialized = true;
			}

			// With statistics enabled, completion is reported and the data saved. If the device
			// reports a serial number different from the helper's, both being non-empty, the
			// statistics instance is rebuilt for the new device.
			if( m_bSupportStatistics ){
				m_objServiceHelper.NotifyInitialization( false, e.GetResetCount() );
				// 統計情報を保存する。
				m_objServiceHelper.SaveStatisticsData(false);

				//----------------------------------------------
				//	デバイスのシリアル番号に変更があれば初期化しなおす
				//----------------------------------------------
				if(		m_objPrinterInit.GetSerialNo()!=null
					&&	m_objPrinterInit.GetSerialNo().Length > 0
					&&	m_objServiceHelper.GetDeviceSerialNumber()!=null
					&&	m_objServiceHelper.GetDeviceSerialNumber().Length > 0
					&&	!m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo())
				){
					m_objServiceHelper.DeleteStatisticsInstance();
					InitializeStatistics();
				}
				//----------------------------------------------
			}

			//=====================================================

			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateCapStruct objState = m_objPrinterInit.GetPrinterStateCapStruct();
			// The offline-execution capability reported after initialization replaces the entry
			// value read at Open.
			m_bOfflineCommandExecute = objState.GetOfflineCommandExecuteFunction();								//オフライン動作時の動作可否判定の保存
			m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);								//オフライン動作時の動作可否判定の保存

			//----------------------------------------------

			m_objMICRState.EndInitialize( e.GetResetCount() );
		}

		/// <summary>
		/// プリンタポートの非同期処理が完了したときに呼び出される
		/// </summary>
		/// <param name="commSendEvent">ポート処理イベント情報</param>
 		public virtual void CommSendOccurred(CommSendEvent commSendEvent)
		{
			// Called by the port when an asynchronous send finishes. The result and the flag are
			// set under m_objWriteWait, and Pulse wakes WaitOutput, which waits on the same
			// object.
			lock( m_objWriteWait )
			{
				// 通信ポート送信終了ステータスを取得する (0026)
				m_iOutputResult = commSendEvent.GetType();

				m_bOutputResult = true;
				System.Threading.Monitor.Pulse(m_objWriteWait);
			}
		}

		public virtual void CheckExtendInteractive()
		{
			// Before an interactive health check starts, the ControlState must be idle.
			CheckStateIdle();
		}

		public virtual void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
			// The user is asked to insert a check in 1-second attempts. OK retries, Cancel leaves
			// the loop, and errors other than Timeout are rethrown.
			bool bInserted = false;
			while (!bInserted)
			{
                try
                {
                    DoBeginInsertion(1000);
                    bInserted = true;
                }
                catch (PosControlException e)
                {
					if (e.ErrorCode == ErrorCode.Timeout)
					{
						if (MessageBox.Show("Please insert a check.", "BeginInsertion",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
						{
							continue;
						}
						else
						{
							break;
						}
					}
					else
					{
						throw e;
					}
				}
			}

			try
			{
				// In health mode QueueDataEvent and QueueErrorEvent send results to the dialog, so
				// this read shows up there rather than as an event.
				DoEndInsertion();
			}
			finally
			{
				try
				{
					// An eject is always attempted after the read, with timeout 0, and its errors
					// are ignored so that they do not hide the read result.
					DoBeginRemoval(0);
					DoEndRemoval();
				}
				catch (PosControlException pe)
				{
				}
			}

			// An error stored in the dialog during the read is rethrown as the health-check
			// failure.
			PosControlException pce = (PosControlException)dlg.GetException();
			if (pce != null)
			{
				throw pce;
			}
		}

		/// <summary>
		/// The internal and external health levels do no device work here.
		/// </summary>
		public virtual void DoCheckHealthInternal()
		{
		}

		public virtual void DoCheckHealthExternal()
		{

		}
		

		// 属性決定処理
		#region Open 内部で使用しているメソッド

		/// <summary>
		/// サービスオブジェクトが動作するのに必要な設定をXMLファイルから読み込む
		/// </summary>
		protected virtual void InitializeServiceSetting()
		{
			// SupportStatistics, MICRType (0 or 1), VerifyCheckDigit (0 or 1), ResponseTime (0 or
			// more) and PortType are required. A missing or out-of-range value fails Open with
			// NoService. The remaining values are optional.
			try
			{
				m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			try
			{
				m_iCheckType = m_objEntry.GetIntValue("MICRType");
			}
			catch(Exception e) 
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
			if(	(m_iCheckType != MICR_TYPE_E13B ) && (m_iCheckType != MICR_TYPE_CMC7 ) )
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			try
			{
				m_iDigitCheck = m_objEntry.GetIntValue("VerifyCheckDigit");
			}
			catch(Exception e)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
			if(	m_iDigitCheck != 1 && m_iDigitCheck != 0)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			try
			{
				m_iMICRResponseTimeout = m_objEntry.GetIntValue("ResponseTime");
			}
			catch(Exception e) 
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
			if(	m_iMICRResponseTimeout < 0 )
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			//型を取得する。(01108)
			int iType = -1;
			try
			{
				iType = m_objEntry.GetIntValue("PortType");
			}
			catch(Exception e) 
            {
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
            }

			//USB Serial 
			try
			{
				// USB-serial compatibility needs the entry to be true, a USB port type and the
				// subclass flag. A missing entry leaves the previous value, which is false
				// initially.
				if( m_objEntry.GetBooleanValue("Upos.USB_Serial") == true && (PORT_TYPE_USB==iType) && (m_bIsFunction_USBSerialCompatible))
				{
					m_bUSBSerialCompatible = true;
				}
				else
				{
					m_bUSBSerialCompatible = false;
				}
			}
			catch(Exception e) 
			{
				// EntryにUpos.USB_Serialが記述されていなくても例外エラーにしない
			}

			// オフライン動作時の動作可否判定フラグ
			try
			{
				m_bOfflineCommandExecuteSetting = m_objEntry.GetBooleanValue("OfflineExecutionDevice");
			}
			catch(Exception e) 
			{
			}
			// オフライン動作時の動作可否判定
			try
			{
				m_bOfflineCommandExecute = m_objEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
			}
			catch(Exception e) 
			{
			}

			//CMC7対応フラグ
			try{
				// Only the value 1 enables CMC7 parsing. A missing entry leaves the flag
				// unchanged.
				int iParse = m_objEntry.GetIntValue("ParseCMC7");
				if( iParse == 1 ){
					m_bParseCMC7 = true;
				}
				else{
					m_bParseCMC7 = false;
				}
			}
			catch(Exception e) 
			{
			}
		}

		/// <summary>
		/// プリンタのコントロールに関する領域を作成と、主要フィールドに設定する
		/// </summary>
		protected virtual void InitializePrinterSetting()
		{
			// The init timeout, thread time and memory switch are required. The clamp time falls
			// back from MICRSlpClampTime to DefaultSlpClampTime, and then to 0.
			try
			{
				m_iPrinterInitializeTimeout = m_objEntry.GetIntValue("InitializeResponseTimeout");
			}
			catch(Exception e) 
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
			try
			{
				m_iPrinterInitializeInterval = m_objEntry.GetIntValue("InitializeThreadTime");
			}
			catch(Exception e) 
			{
				throw  new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
			try
			{
				m_iPrinterMemorySwitch = m_objEntry.GetIntValue("MemorySwitch");
			}
			catch(Exception e) 
			{
				throw  new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			try
			{
				m_iClampTime = m_objEntry.GetIntValue("MICRSlpClampTime");
			}
			catch(Exception e) 
			{
				try{
					m_iClampTime = m_objEntry.GetIntValue("DefaultSlpClampTime");
				}
				catch(Exception e2) 
				{
					m_iClampTime = 0;
				}
			}
			// The clamp time is kept within 0 to 6400. For example 7000 becomes 6400, and -5
			// becomes 0, before InitializeCommand divides it by 100.
			if( m_iClampTime < 0 )
			{
				m_iClampTime = 0;
			}
			if( 6400 < m_iClampTime )
			{
				m_iClampTime = 6400;
			}
		}

		/// <summary>
		/// デバイス情報を取得する
		/// </summary>
		protected virtual BaseXMLDeviceInfo LoadDeviceInfo( string strDeviceName )
		{
			// The entry names the device configuration file. The parsed file then supplies the
			// section for this device name. A missing, empty or unparsable file fails Open with
			// NoService.
			string strCfgFile = "";									//(0001)

			BaseXMLDeviceInfo objDeviceInfo = null;					//(0002)
			try														//(0003)
			{																			//(0004)
				strCfgFile = m_objEntry.GetStringValue("ConfigurationFile");	//(0005)
			}
			catch(Exception e) //XMLに記述がなければエラー			//(0007)
			{	
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			if(strCfgFile.Length == 0)		//XMLに記述がなければエラー	//(0009)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			try															//(0011)
			{
				// The file is parsed through a static call first. The new parser instance then
				// returns the device information from it.
				XMLParser.ExecuteParser(strCfgFile);					//(0013)
				objDeviceInfo = new XMLParser().GetDeviceInfo(strDeviceName);//(0015)
			}																		
			catch(Exception e)													//(0017)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
			
			return objDeviceInfo;
		}

		/// <summary>
		/// デバイスごとの設定ファイルを読み込む
		/// </summary>
		protected virtual void ReadDeviceConfig( BaseXMLDeviceInfo objDeviceInfo )
		{
			// Reads the class and assembly names of the statistics, analyzer, initializer,
			// exception creator and decoders, which later code loads by name.
			try																	//(0003)
			{
				m_strDeviceName= objDeviceInfo.GetDeviceName();					// (00031)
				m_strStatisticsClassName = objDeviceInfo.GetValue("Common", "Statistics");
				m_strStatisticsAssemblyName = objDeviceInfo.GetValue("Common", "StatisticsAssem");
				m_strAnalyzerClassName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");

				m_strAnalyzerAssemblyName = objDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");

				m_strInitClassName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");

				m_strInitAssemblyName = objDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");

				m_strExceptionClassName = objDeviceInfo.GetValue("PrinterCommon", "UposException");

				m_strExceptionAssemblyName = objDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");

				m_strDecodeClassName = objDeviceInfo.GetValue("MICRDecode", "MICRDecode");

				m_strDecodeAssemblyName = objDeviceInfo.GetValue("MICRDecode", "MICRDecodeAssem");

				m_strDecodeClassName_CMC7 = objDeviceInfo.GetValue("MICRDecode", "MICRDecode_CMC7");

				//ServiceObjectVersionフィールドに値を入れる	//(00025)
				string strSOVersion = objDeviceInfo.GetValue("MICRVersion", "ServiceObjectVersion");
				
				// The version string is split into one major digit, three minor digits and the
				// rest as build. For example "1014001" gives 1.14.1. A too-short string throws,
				// and the general catch reports error code -1.
				base.CommonProperties.ServiceObjectVersion = new Version( int.Parse(strSOVersion.Substring(0,1)),
					int.Parse(strSOVersion.Substring(1,3)),
					int.Parse(strSOVersion.Substring(4)));					

				string strDeviceDesc = m_objEntry.GetStringValue("DeviceDesc");
				string strVendorYearInfo = objDeviceInfo.GetValue("MICRVersion","UpdatedYear");

				//Create service description.
				base.CommonProperties.ServiceObjectDescription = 
							m_objServiceHelper.CreateDeviceDescription(strDeviceDesc, strVendorYearInfo);
			}
			catch(XMLParserException e)									//(0020)
			{															//(0021)
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);	//(0022)
			}	
			catch (Exception e)
			{
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);
			}

		}

		/// <summary>
		/// MICRの解読モジュールをインスタンス化する
		/// </summary>
		protected virtual BaseMICRDataDecoder CreateMICRDecoder( BaseXMLDeviceInfo objDeviceInfo )
		{
			BaseMICRDataDecoder objDecode = null;					//(0001)

			try
			{
				// The decoder is loaded by assembly and class name, and digit checking is then set
				// from VerifyCheckDigit. A load failure gives NoService.
				objDecode = (BaseMICRDataDecoder)Activator.CreateInstance(m_strDecodeAssemblyName, m_strDecodeClassName).Unwrap();	//(0002)
			}
			catch( Exception e )						//(0003)
			{											//(0004)
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}

			try
			{
				objDecode.SetDigitEnable(m_iDigitCheck);			//(0005)
			}
			catch(MICRDecoderException e)				//(0007)
			{											//(0008)
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}
		 // CMC7の解読モジュールのインスタンス化
			if( m_bParseCMC7 == true )
			{
				// The CMC7 decoder comes from the same assembly with its own class name, and only
				// when ParseCMC7 is enabled.
				try
				{
					ObjectHandle objHandle = Activator.CreateInstance(m_strDecodeAssemblyName, m_strDecodeClassName_CMC7);					//(0025)
					m_objDecode_CMC7 = (BaseMICRDataDecoder)objHandle.Unwrap();		//(0026)
				}
				catch( Exception e )
				{
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
				}
			}
			m_objDecode_E13B = objDecode;
			objDecode = null;

		// 初期値の CheckTypeを取得
			switch( m_iCheckType )										//(9006)
			{															//(9007)
			// The decoder returned depends on MICRType. Type 1 gets the CMC7 decoder, which is
			// null unless ParseCMC7 was set, and any other type gets the first decoder.
			case MICR_TYPE_CMC7:
			{															//(9012)
				objDecode = m_objDecode_CMC7;							//(9013)
				break;													//(9014)
			}															//(9015)
			default:
			{															//(9008)
				objDecode = m_objDecode_E13B;							//(9009)
				break;													//(9010)
			}															//(9011)
			}															//(9016)

			return objDecode;					//(0015)
		}

		/// <summary>
		/// プロパティ定義領域作成と、主要フィールドへの設定
		/// </summary>
		protected virtual void InitializeProperties()
		{
			// The port's power capability sets CapPowerReporting. Values other than standard or
			// advanced give None.
			int iCapCode = m_objPort.GetCapPowerStatus();					//(0001)
			// A USB-serial-compatible port reports at most standard power capability, matching
			// DeviceEnabled, which treats power-off as online on such ports.
			if( m_bUSBSerialCompatible == true )
			{
				if( iCapCode == PORT_CAP_POWER_ADVANCED )
				{
					iCapCode = PORT_CAP_POWER_STANDARD;
				}
			}
			// (00028)
			switch(iCapCode)												//(0002)
			{																//(0003)
			case PORT_CAP_POWER_STANDARD:		//(0004)
				m_objProperties.SetCapPowerReporting((int)Microsoft.PointOfService.PowerReporting.Standard);	//(0005)
				break;														//(0006)
			case PORT_CAP_POWER_ADVANCED:		//(0007)
				m_objProperties.SetCapPowerReporting((int)Microsoft.PointOfService.PowerReporting.Advanced);	//(0008)
				break;
			default:		//定義なし
				m_objProperties.SetCapPowerReporting((int)Microsoft.PointOfService.PowerReporting.None);	//(0009)
				break;														//(0010)
			}																//(0011)

			((MICRProperties)m_objProperties).SetCapValidationDevice(false);

			// Both statistics capabilities follow the SupportStatistics entry, and the helper is
			// given the same pair.
			m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
			m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);
			m_objServiceHelper.SetCapability(m_bSupportStatistics, m_bSupportStatistics);
		}


		/// <summary>
		/// 固有の Open() 処理
		/// サブクラスで、必要に応じてオーバーライドして使用する。
		/// </summary>
		/// <param name="objDeviceInfo">デバイス情報オブジェクト</param>
		protected virtual void ExtendOpen(BaseXMLDeviceInfo objDeviceInfo)
		{
			// 何もしない
		}
		#endregion
		//サブクラス内で、Overrideして使用する(00022)
		/// <summary>
		/// 固有の Close() 処理
		/// サブクラスで、必要に応じてオーバーライドして使用する。
		/// </summary>
		protected virtual void ExtendClose()
		{
			// 何もしない
		}


		#region Claim 内部で使用するメソッド

		/// <summary>
		/// デバイスのコントロールを開始する
		/// </summary>
		protected virtual void StartDeviceControl()
		{
            // Called from Claim after the port opens. It creates the printer objects, initializes
            // them, and applies settings and commands. On failure the printer objects are deleted
            // and the error is rethrown, so Claim can close the port.
            string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			BasePrinterInitialization objPrinterInitBack = null;			//(00035)

			try //(6014)
			{
				CreatePrinterInstance();
			}
			catch(PosControlException e)	//(00028)
			{
				throw e;
			}

			try
			{
				InitializePrinter();

				// In the "false" flow the pre-initialization object stands in as m_objPrinterInit
				// while settings and commands are built, so that work goes through it. The
				// original object is restored afterwards, and also on failure.
				if( Versionflag == "false" )
				{
					// プリンタの初期化クラスを準備中に切り替える。
					m_objPrinterPreInit = new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.preInit.
						PrinterPreInitialization(this);

					// 初期化クラスを切り替えて、動作を指定する。
					objPrinterInitBack = m_objPrinterInit;
					m_objPrinterInit = m_objPrinterPreInit;
				}

				// 動作設定を設定する。
				ExtendDeviceSetting();

				// 共通のコマンドなどの格納する領域を作成する。
				InitializeCommand();

				if( Versionflag == "false" )
				{
					// 初期化クラスを元に戻す。
					m_objPrinterInit = objPrinterInitBack;
				}
			}
			catch(PosControlException e)	//(00028)
			{
				if( Versionflag == "false" )
				{
					// 初期化クラスを元に戻す。
					m_objPrinterInit = objPrinterInitBack;
				}
		
				DeletePrinterInstance();
				throw e;
			}

			// In the "true" flow statistics are set up at claim time. In the "false" flow
			// DoDeviceEnabled does this after initialization completes.
			if( Versionflag == "true" )
			{
				// 統計情報クラスをインスタンス化し、取得する。
				InitializeStatistics();
			}
		}

		/// <summary>
		/// デバイスのコントロールを終了する
		/// </summary>
		protected virtual void EndDeviceControl()
		{
            // Statistics are saved before the printer objects are removed. In the "false" flow the
            // initialized flag is cleared so the next claim and enable initialize again.
            string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

			DeleteStatistics();

			DeletePrinterInstance();

			if( Versionflag == "false" )
			{
				m_bInitialized = false;
			}
		}

		/// <summary>
		/// オーバーライド用メソッド
		/// サブクラスで、必要に応じてオーバーライドして使用する。
		/// </summary>
		protected virtual void ExtendDeviceSetting()
		{
			// 何もしない
		}

		//プリンターに送るコマンドを作成する
		protected virtual void InitializeCommand()
		{
			// Both commands are rebuilt on each call, so the clamp byte follows the current
			// m_iClampTime.
			m_abyCleaningCommand = new byte[]{0x1C,0x63};

			// The last byte is the clamp time divided by 100 and truncated. For example 6400 gives
			// 64, and 250 gives 2.
			m_abyClampTimeCommand = new byte[]{0x1B, 0x66, 0x00, (byte)(m_iClampTime/100)};
		}

		/// <summary>
		/// プリンタポートに関するインスタンスを作成する
		/// </summary>
		protected virtual void CreatePortControl()
		{
			try
			{
				// The port structure comes from the entry. A failure to read it fails Open with
				// NoService.
				m_objPortStruct = CommHelper.GetIoStruct(m_objEntry);		//(0002)
			}
			catch(Exception e)												//(0003)
			{
				throw new PosControlException("The information is not described in XML.",ErrorCode.NoService);
			}

			// USB-serial-compatible devices are opened as a serial port type, so the factory
			// builds a serial-style control.
			if( m_bUSBSerialCompatible==true )
			{
				m_objPortStruct.SetPortType(PORT_TYPE_SERIAL);
			}

			BasePortControl objPort = PortControlFactory.CreateInstance(m_objPortStruct);	//(0004)

			// Without a port control, the structure is dropped as well, so DeletePortControl has
			// nothing to remove.
			if(objPort==null)					//(0005)
			{									//(0006)
				m_objPortStruct = null;			//(0007)
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);

			}
			// The flow type read here becomes the default flow setting for every OutputData call.
			m_iFlow = CommHelper.GetFlowType(m_objPortStruct);				//(0008)	
			m_objPort = objPort;											//(0009)
		}

		/// <summary>
		/// プリンタポートに関するインスタンスを削除する
		/// </summary>
		protected virtual void DeletePortControl()
		{
			// Returns early when no port was created, so both Close and Open's failure path can
			// call it.
			if(m_objPortStruct == null)										//(0010)
			{																//(0011)
				return;														//(0012)
			}
			PortControlFactory.DeleteInstance( m_objPortStruct );			//(0013)
			m_objPort = null;												//(0014)
			m_objPortStruct = null;											//(0015)
		}

		/// <summary>
		/// UPOS例外生成クラスをインスタンス化する
		/// </summary>
		protected virtual void CreateUPOSExceptionCreator()
		{
			// The exception creator is loaded by name from the device XML. Every
			// CreateUPOSException call depends on it, which is why Open creates it before anything
			// that may convert errors.
			try																//(0003)
			{
				ObjectHandle objHandle =  
					Activator.CreateInstance(													//(0004)
					m_strExceptionAssemblyName
					, m_strExceptionClassName);									//(0005)
				m_objExceptionCreator = (BaseUPOSExceptionCreator)objHandle.Unwrap();	//(0006)
			}
			catch(Exception e)
			{															//(0007)
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}
		}

		/// <summary>
		/// UPOS例外生成クラスを削除する
		/// </summary>
		protected virtual void DeleteUPOSExceptionCreator()
		{
			m_objExceptionCreator = null;									//(0008)
		}
		
	
		/// <summary>
		/// プリンタのインスタンスを、ポートに関連付けて生成する
		/// </summary>
		protected virtual void CreatePrinterInstance()
		{
			// The three printer objects are created by factories keyed by the port. If any of them
			// is missing, the ones already created are deleted and Illegal is thrown.
			m_objMICRState = (BaseMICRState)PrinterStateFactory.CreateInstance(
				m_objEntry,	m_strDeviceName);	//(0008)
			
			m_objPrinterInit =
				PrinterInitializeFactory.CreateInstance( m_objPort, m_strInitClassName, m_strInitAssemblyName );		//(0009)
        
			m_objPrinterResponse =
				ResponseAnalyzerFactory.CreateInstance(m_objPort,m_strAnalyzerClassName, m_strAnalyzerAssemblyName);//(0010)
        
			if( m_objMICRState == null || m_objPrinterInit == null || m_objPrinterResponse == null )//(0011)
			{																														//(0012)
				DeletePrinterInstance();																							//(0013)
				throw new PosControlException("Could not create an instance.",ErrorCode.Illegal);									//(0014)
			}

			// The state object learns about USB-serial mode so it can adjust its power handling.
			m_objMICRState.SetUsbSerialMode(this.m_bUSBSerialCompatible);
		}

		/// <summary>
		/// プリンタのインスタンスを、ポートの関連付けを抜いて削除する
		/// </summary>
		protected virtual void DeletePrinterInstance()
		{
            // In the "true" flow the response listener is added during InitializePrinter, so it is
            // removed here. Each factory instance is then released by port or by state object.
            string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			if( m_objPrinterResponse != null )
			{
				if( Versionflag == "true" )
				{
					m_objPrinterResponse.RemovePrinterResponseListener(
						new NotifyPrinterResponse(NotifyPrinterResponse));
				}

				ResponseAnalyzerFactory.DeleteInstance(m_objPort);					//(0020)
				m_objPrinterResponse = null;											//(0021)
			}
			if( m_objPrinterInit != null )
			{																				//(0022)
				m_objPrinterInit.RemovePrinterInitializeListener(
					new NotifyInitComplete(NotifyInitComplete));

				PrinterInitializeFactory.DeleteInstance( m_objPort );					//(0023)
				m_objPrinterInit = null;																//(0024)
			}
			if( m_objMICRState != null )
			{																				//(0025)
				PrinterStateFactory.DeleteInstance(m_objMICRState);	//(0027)
				m_objMICRState = null;											//(0028)
			}
		}

		/// <summary>
		/// プリンタを初期化する
		/// </summary>
		protected virtual void InitializePrinter()
		{

			// Connects the analyzer to the state object and passes timeouts and settings to the
			// initializer. In the "true" flow it also initializes the device synchronously. On
			// failure it counts a claim error and raises the most specific error available.
			m_iPrinterInitializeCount = 0;									//(0001)
            string Versionflag = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			// (1020)									//(0002)
			try
			{
				// The capability structure is given to the state object before initialization and
				// again afterwards, once initialization has filled it.
				m_objMICRState.SetPrinterCapStruct(m_objPrinterInit.GetPrinterStateCapStruct());//(10082)
			}
			catch(IllegalParameterException e)
			{
			 // ここには来ない
			}
			
			m_objPrinterResponse.SetStateAnalyze(m_objMICRState);			//(0003)
			m_objPrinterInit.SetInitializeTimeout(m_iPrinterInitializeTimeout);	//(0004)
			m_objPrinterInit.SetInitializeThreadTime(m_iPrinterInitializeInterval);	//(0005)
			m_objPrinterInit.CheckDetailInformation(m_bSupportStatistics);	//(0006)
			// The MemorySwitch entry is passed to the initializer under the device-setting
			// identifier.
			m_objPrinterInit.SetDeviceSetting(DEVICE_SETTING_MEMORY_SWITCH, m_iPrinterMemorySwitch);//(0007)
			// If asynchronous status output is still running, initialization is refused with
			// Offline.
			try
			{

				// プリンタステータス制御の非同期処理中は初期化を行わない
				if( m_objMICRState.GetAsyncOutputStatus() == true )	//(0009)
				{														//(0010)
					//非同期初期化中はエラー
					throw new PosControlException("The device is busy.",ErrorCode.Offline , 0);
				}

				// The "true" flow initializes at claim time and registers the response listener
				// here. Both flows register for the init-complete notice.
				if( Versionflag == "true" )
				{
					// プリンタの状態を取得する。
					m_objPrinterInit.InitializeDevice();						//(0011)
					m_bOfflineCommandExecute = m_objPrinterInit.GetPrinterStateCapStruct().GetOfflineCommandExecuteFunction();	//オフライン動作時の動作可否判定の保存
					m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);														//オフライン動作時の動作可否判定の保存
					//----------------------------------------------
					// (00015)									//(0014)
					m_objPrinterResponse.AddPrinterResponseListener(		//(0015)
						new NotifyPrinterResponse(NotifyPrinterResponse), false);			//(0016)
				}
				// 初期化終了通知を登録
				m_objPrinterInit.AddPrinterInitializeListener(			//(0016)
					new NotifyInitComplete(NotifyInitComplete));				//(0017)

			}
			catch( PosControlException e )															//(0019)
			{
				// The counter is added to statistics and reset in InitializeStatistics once a
				// claim succeeds.
				m_iClaimErrorCount++;
				int iResponseASB;															//(0020)
				int iResponseInkASB;														//(0021)

				try
				{
					// Codes -2 and 2004 from the state check are tolerated. Any other state error
					// replaces the original exception.
					m_objMICRState.ConfirmCondition(-1);	//(0022)
				}
				catch(IllegalParameterException e2)	//(00029)
				{
					throw new PosControlException(e2.Message, (ErrorCode)(-1),e2);		//(00030)
				}
				catch(PrinterStateException e2)	//(00029)
				{								//(0023)
					if( e2.GetErrorCode() != -2 )
					{							//(0023)
						if( e2.GetErrorCode() != 2004 )//(0231)
						{							//(0024)
							throw CreateUPOSException(e2);		//(0025)
						}						//(0026)
					}							//(0026)
				}								//(0026)
				
				iResponseASB = m_objPrinterInit.GetLastASB();		//(0028)
				iResponseInkASB = m_objPrinterInit.GetLastInkASB();		//(0028)
				// int.MinValue means no ASB has been recorded. Otherwise the state object may
				// raise a specific error from it before the original exception is rethrown.
				if( iResponseASB != int.MinValue )	//(0022)
				{												//(0031)
					try
					{										//(0032)
						m_objMICRState.CheckDetailsOfASB(iResponseASB, iResponseInkASB);	//(0033)
					}										//(0034)
					catch(PrinterStateException e2)	//(00029)
					{										//(0035)
						throw CreateUPOSException(e2);						//(0036)
					}										//(0037)
				}											//(0038)

				throw e;	// (00028)
			}

			PrinterStateCapStruct objStruct = m_objPrinterInit.GetPrinterStateCapStruct();	//(10081)
			try
			{
				m_objMICRState.SetPrinterCapStruct(objStruct);	//(10082)
			}
			catch(IllegalParameterException e)
			{
			 //ここには来ない
			}

		}

		/// <summary>
		/// 統計情報クラスを作成し、必要に応じて初期化情報を取得する
		/// </summary>
		protected virtual void InitializeStatistics()
		{
			// Does nothing unless at least one statistics capability is on. The accumulated
			// claim-error count is recorded once, and then reset. For example, two failed claims
			// followed by a successful one record 2.
			if( m_objProperties.GetCapStatisticsReporting() == false && m_objProperties.GetCapUpdateStatistics() == false){
				return;
			}

			m_objServiceHelper.CreateDataStruct(
				m_strStatisticsClassName,
				m_strStatisticsAssemblyName,
				m_objPrinterInit.GetSerialNo(),
				m_objPrinterInit.GetFirmVersion(),
				m_objPortStruct.GetPortType(),
				base.CommonProperties.DeviceName);

			m_objServiceHelper.CreateStatisticsInstance(m_objPort);

			m_objServiceHelper.CountData(STATISTICS_CLAIM_ERROR,
											m_iClaimErrorCount);
			m_iClaimErrorCount = 0;
		}

		/// <summary>
		/// 統計情報を保存して、統計情報クラスを削除する
		/// </summary>
		protected virtual void DeleteStatistics()
		{
			// The data is saved before the statistics instance is deleted.
			if( m_objProperties.GetCapStatisticsReporting() == false && m_objProperties.GetCapUpdateStatistics() == false){
				return;
			}

			m_objServiceHelper.SaveStatisticsData(true);
			m_objServiceHelper.DeleteStatisticsInstance();
		}

		/// <summary>
		/// ポートをオープンする
		/// </summary>
		protected virtual void OpenPort()
		{
			// A port that is already open is left as it is. A failed open is counted as a claim
			// error and converted by the exception creator.
			if(m_bPortOpen == true)						//(0001)
			{											//(0002)
				return;									//(0003)
			}											//(0004)
			
			try											//(0005)
			{
				if(m_objPort is PortControl_USBSerialCompatible){
					((PortControl_USBSerialCompatible)m_objPort).SetUSBSerialMode(	//(00039)
																		m_bUSBSerialCompatible );
				}
				m_objPort.OpenPort();					//(0007)
			}
			catch(CommControlException e)				//(0008)
			{											//(0009)
				m_iClaimErrorCount++;			// (10081)
				throw CreateUPOSException(e);			//(0010)
			}

			// The power-off flag is reset on each successful open. Subscribing to SendEvent lets
			// CommSendOccurred wake the OutputData waits.
			m_bPowerOFF = false; //(00036)

			m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			m_bPortOpen = true;							//(0011)
		}

		/// <summary>
		/// ポートをクローズする
		/// </summary>
		protected virtual void ClosePort()
		{
			if(m_bPortOpen == false)					//(0001)
			{											//(0002)
				return;									//(0003)
			}											//(0004)
			
			try											//(0005)
			{
				// Exclusivity is given up before closing. Errors from releasing exclusivity or
				// from closing are ignored, so the port is always marked closed.
				ExclusivePort(false);								//(0006)
			}
			catch(PosControlException e)
			{
				// ここには来ない
			}

			m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);		//(00027)
			
			try											//(0009)
			{
				m_objPort.ClosePort();						//(0010)
			}
			catch(CommControlException e)				//(0011)
			{											//(0012)
				// 閉じられないポートの場合は、そのまま戻す。
			}
			
			m_bPortOpen = false;						//(0014)
		}

		/// <summary>
		/// ポートを排他／開放する
		/// </summary>
		/// <param name="bExclusive">排他処理をやるかどうか</param>
		protected virtual void ExclusivePort(bool bExclusive)
		{
			try
			{
				m_objPort.ExclusivePort(bExclusive,this);					//(0001)
			}
			catch(CommControlException e)
			{
			
				throw CreateUPOSException(e);				//(0003)
			}
			// The flag changes only after the port accepted the request. OutputData relies on it
			// to decide whether to prepend the select bytes.
			m_bPortExclusive = bExclusive;					//(0003)
		}
		#endregion

		#region BeginInsertion 内部で使用しているメソッド
		/// <summary>
		/// ステータスがアイドルか確認する
		/// </summary>
		protected virtual void CheckStateIdle()
		{
			if( m_objProperties.GetState() != (int)Microsoft.PointOfService.ControlState.Idle )		//(0001)
			{
				throw new PosControlException("State property is not idle.", ErrorCode.Illegal , EXT_ILLEGAL_STATE);
			}
		}

		/// <summary>
		/// プリンタの状態を確認する
		/// </summary>
		protected virtual void CheckPrinterCondition()
		{
			// -1 selects the offline check. Any other value is passed as the condition to confirm.
			CheckPrinterCondition(-1);										//(0001)
		}

		/// <summary>
		/// プリンタの状態を確認する
		/// </summary>
		/// <param name="iStation">どこの条件を確認するか</param>
		protected virtual void CheckPrinterCondition(int iStation)
		{				
			try
			{
				if( iStation != -1 )										//(0001)
				{															//(0002)
					m_objMICRState.ConfirmCondition(iStation);//(0018)
				}															//(0005)
				else
				{															//(0005)
					m_objMICRState.ConfirmOffline();						//(0006)
				}															//(0005)
			}
			catch(IllegalParameterException e2)
			{
			 // パラメータはチェック済みなので、ここには来ない
			}
			catch(PrinterStateException e)							//(0009)
			{															//(0010)
				throw CreateUPOSException(e);							//(0011)
			}															//(0012)
		}
		#endregion

		#region BeginRemoval メソッド内部で使用しているメソッド
		
		protected virtual void OutputData(byte[] abyData)
		{
			// The shorter overloads use flow control and no exclusivity by default.
			OutputData(abyData, true, false);
		}

		protected virtual void OutputData(byte[] abyData, bool bFlow)
		{
			OutputData(abyData, bFlow, false);
		}

		/// <summary>
		/// 印刷出力を実施する
		/// </summary>
		/// <param name="abyData">出力するデータ</param>
		protected virtual void OutputData(byte[] abyData, bool bFlow, bool bNeedExclusive)
		{
			// The lock serializes sends so m_iOutputResult and m_bOutputResult belong to one write
			// at a time.
			lock( m_objWriteLock )//同時出力ガード
			{
				byte[] abySendData = abyData;
				bool bExclusive = false;

				// Without port exclusivity, m_abySelectPrinter is prepended. For example, the
				// 2-byte cleaning command goes out as 5 bytes.
				if( !m_bPortExclusive )
				{
					abySendData = new byte[m_abySelectPrinter.Length + abyData.Length];
					System.Array.Copy(m_abySelectPrinter, 0, abySendData, 0, m_abySelectPrinter.Length);
					System.Array.Copy(abyData, 0, abySendData, m_abySelectPrinter.Length, abyData.Length);
				}

				// Exclusivity is taken only when the caller asks for it and the port is not
				// already held. bExclusive records that this call took it.
				if( !m_bPortExclusive & bNeedExclusive )
				{
					ExclusivePort(bNeedExclusive);						//(0010)
					bExclusive = true;
				}

				// bFlow false sends without flow control. Otherwise the configured flow from the
				// port structure is used.
				int iSioCnt = m_iFlow;
				if (false == bFlow)
				{
					iSioCnt = FLOW_NONE;
				}

				//ポートに書き込む
				m_iOutputResult = PORT_SEND_ERROR;
				// The result is preset to the error value before writing, so a send that never
				// completes within the wait returns that error.
				m_bOutputResult = false;

				try
				{
					try
					{
						m_objPort.WritePort(abySendData,					//(0022)
							abySendData.Length, 0, 
							iSioCnt, this);		//(0024)
					}
					catch(CommControlException e)
					{
						throw CreateUPOSException(e);			//(0026)
					}
					        
					// (00036)
					if (WaitOutput(10000) == PORT_SEND_POWER_DOWN)
					{
						// Only the power-down result raises an exception here. Other results are
						// not checked.
						throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware , EXT_POWER_OFF);
					}

				}
				catch(PosControlException e)
				{
					// A failed send releases exclusivity that this call took, and the original
					// error is rethrown.
					if(bExclusive)
					{
						try
						{
							ExclusivePort(false);
						}
						catch(PosControlException e2)
						{
							// ここには来ない
						}
					}
					throw e;
				}
				finally
				{
					// A caller that did not ask for exclusivity never keeps it after the send. A
					// caller that asked keeps it after success.
					if( m_bPortExclusive && !bNeedExclusive )
					{
						ExclusivePort(bNeedExclusive);						//(0010)
					}
				}
			}
		}
		#endregion

		#region WaitOutput メソッド

		/// <summary>
		/// 印刷待ち処理
		/// </summary>
		/// <param name="iTimeout">タイムアウト設定時間</param>
		/// <returns>印刷結果</returns>
		protected virtual int WaitOutput(int iTimeout)
		{
			int iResult = 0; 

			// The deadline is in milliseconds, since ticks divided by 10000 gives milliseconds.
			// Each wait uses the remaining time, so wakeups without a result only shorten the next
			// wait.
			long endTime = ( (System.DateTime.Now).Ticks / (10000) ) + iTimeout;

			long waitTime;

			lock(m_objWriteWait)
			{
				while (!m_bOutputResult)
				{
					waitTime = endTime - ( (System.DateTime.Now).Ticks / (10000) );

					if(waitTime <= 0)
					{
						break;
					}

					try
					{
						System.Threading.Monitor.Wait(m_objWriteWait, System.TimeSpan.FromMilliseconds(waitTime));
					}
					catch(System.Threading.ThreadInterruptedException e)
					{

					}
				}
			

				// After a timeout the value is whatever was last stored. For OutputData this is
				// the error value preset before writing.
				iResult = m_iOutputResult;	//(0001)
			}
			return iResult;
		}
		#endregion

		/// <summary>
		/// CommControlException を　PosControlException　に変換する
		/// </summary>
		/// <param name="objCCE">CommControlException オブジェクト</param>
		/// <returns>
		/// PosControlException オブジェクト
		/// 変換不能の場合は null 
		/// </returns>
		protected virtual PosControlException CreateUPOSException(CommControlException objCCE)
		{
			return m_objExceptionCreator.CreatePosControlException( objCCE );	//(0002)
		}

		/// <summary>
		/// PrinterStateException を　PosControlException　に変換する
		/// </summary>
		/// <param name="objPSE">PrinterStateException オブジェクト</param>
		/// <returns>
		/// PosControlException オブジェクト
		/// 変換不能の場合は null 
		/// </returns>
		protected virtual PosControlException CreateUPOSException(PrinterStateException objPSE)
		{
			// The numeric argument and the flag are passed to the exception creator unchanged.
			return m_objExceptionCreator.CreatePosControlException( objPSE, 6, false );
																//(0002)
		}

		#region 原稿処理で使用しているメソッド

		/// <summary>
		/// MICRデータの読み取り結果などから、MICRデータクラスを作成する
		/// </summary>
		/// <param name="strData">読み取ったデータ</param>
		/// <param name="iReadState">ReadStateの解析値</param>
		protected virtual void SetMICRData( string strData, int iReadState ){
			// Builds the struct for one read, counts it, decodes it, and merges decoder and
			// read-state errors. The result then goes to QueueDataEvent.
			int iResultCode = 0;
			int iResultCodeExtended = 0;
			MICRDataStruct objMicrData = new MICRDataStruct();	//(0002)

			// A '?' anywhere in the text counts the read as unread. Otherwise it counts as read.
			if(strData.IndexOf("?") <0 ){
				m_objServiceHelper.CountData(STATISTICS_MICR_READ, 1);
			}else{
				m_objServiceHelper.CountData(STATISTICS_MICR_UNREAD, 1);
			}

			// For CMC7 the punctuation is replaced by letters in the raw data. For example
			// "12/34#" becomes "12i34t". The decoder gets the unconverted text.
			if( m_iCheckType == MICR_TYPE_CMC7 ){
				string strCMC7 = strData;
				strCMC7 = strCMC7.Replace("/","i");
				strCMC7 = strCMC7.Replace("#","t");
				strCMC7 = strCMC7.Replace("=","a");
				strCMC7 = strCMC7.Replace(">","u");
				strCMC7 = strCMC7.Replace("^","r");
				objMicrData.SetRawData(strCMC7);
			}else{
				objMicrData.SetRawData(strData);
			}

			// With no decoder selected, only the raw data is stored and the fields stay at the
			// struct's defaults.
			if( m_objDecode != null )		//(0005)
			{								//(0006)
				try
				{
					m_objDecode.DecodeData(strData);	//(0007)

					objMicrData.SetAccountNumber(m_objDecode.GetAccountNumber());	//(0008)
					objMicrData.SetAmount(m_objDecode.GetAmount());					//(0009)
					objMicrData.SetBankNumber(m_objDecode.GetBankNumber());			//(0010)
					objMicrData.SetEPC(m_objDecode.GetEPC());						//(0011)
					objMicrData.SetSerialNumber(m_objDecode.GetSerialNumber());		//(0012)
					objMicrData.SetTransitNumber(m_objDecode.GetTransitNumber());	//(0013)
					objMicrData.SetCheckType(m_objDecode.GetCheckType());			//(0014)
					objMicrData.SetCountryCode(m_objDecode.GetCountryCode());		//(0015)
				}
				catch( MICRDecoderException e )	//(10080)
				{								//(0016)
					// Decoder error 1 is a check-digit error. Every other decoder error is
					// reported as EMICR_NODATA.
					iResultCode = (int)ErrorCode.Extended;	//(0018)
					iResultCodeExtended = EMICR_NODATA;				//(9005)
					if( e.GetErrorCode() == 1 ){
						iResultCodeExtended = EMICR_CHECKDIGIT;
					}
				}								//(0019)
				finally{
					// Once a decoder is present, its own raw data always replaces the raw data set
					// above, even after a decode error.
					objMicrData.SetRawData(m_objDecode.GetRawData());			//(0006)
				}
			}

			// A read state that maps to an error replaces the decoder result. For example, read
			// state 4 turns a check-digit error into EMICR_BADSIZE.
			if( iReadState != 0 )	//(9004)
			{											//(9007)
				int iErrorCode = 0;						//(9008)
				int[] aiErrorExtended = new int[1];		//(9009)
				iErrorCode = AnalyzeMICRError(iReadState, aiErrorExtended);	//(9010)
				if( iErrorCode != 0 )					//(9011)
				{										//(9012)
					iResultCode = iErrorCode;			//(9013)
					iResultCodeExtended = aiErrorExtended[0];	//(9014)
				}
			}
			QueueDataEvent(objMicrData, iResultCode, iResultCodeExtended);					//(0015)
		}

		/// <summary>
		/// データをイベントキューに入れる
		/// </summary>
		/// <param name="objData">MICRデータに関するクラス</param>
		/// <param name="iErrorCode">エラーコード（０のときはエラーがない）</param>
		/// <param name="iErrorExtended">追加エラー情報（０のときは追加エラーがない）</param>
 		protected virtual void QueueDataEvent(MICRDataStruct objData, int iErrorCode, int iErrorExtended)
		 {
			// In health-check mode, results go to the dialog and no event is queued.
			if( m_objServiceHelper.IsHealthMode() ){
				// 読み取ったデータか、エラー情報をヘルスチェックダイアログに通知する
				BaseCheckHealth objHealthDialog = m_objServiceHelper.GetHealthDialog();
				if( iErrorCode != 0 )
				{
					objHealthDialog.SetError( new PosControlException( GetErrorString(iErrorCode, iErrorExtended), (ErrorCode)iErrorCode, iErrorExtended) );
				}else{
					objHealthDialog.SetTextField( objData.GetRawData() );
				}
				return;
			}

			lock( m_vMICRDataQueue.SyncRoot  )		//(0001)
			{										//(0002)
			    
				// The struct is stored under the new event's id, so PreFireEvent (for data) or
				// FireErrorEvent (for errors) can copy it into the properties on delivery.
				m_objMICRState.SetClear(false);		//(0003)

					// A nonzero error code queues an input error with response Clear. Otherwise a
					// DataEvent with status 0 is queued.
					if( iErrorCode != 0 )			//(0011)
					{								//(0012)
						Microsoft.PointOfService.DeviceErrorEventArgs objEvent = new Microsoft.PointOfService.DeviceErrorEventArgs(
							(ErrorCode)iErrorCode
							, iErrorExtended
							, Microsoft.PointOfService.ErrorLocus.Input
							, Microsoft.PointOfService.ErrorResponse.Clear);

						m_vMICRDataQueue.Add( objEvent.EventId, objData );
						QueueEvent( objEvent );											//(0018)
					}								//(0019)
					else
					{								//(0011)
						Microsoft.PointOfService.DataEventArgs objEvent = new Microsoft.PointOfService.DataEventArgs(0);
						m_vMICRDataQueue.Add( objEvent.EventId, objData );
						QueueEvent( objEvent );											//(0018)
					}								//(0019)
			}
			// AutoDisableの処理
			if( m_objProperties.GetAutoDisable() == true )
			{
				// With AutoDisable set, the device is disabled after each queued result, outside
				// the queue lock.
				DeviceEnabled = false;
			}
		}

		/// <summary>
		/// エラー情報を通知する（ResponseのMICRデータは無し）
		/// </summary>
		/// <param name="iErrorCode">エラーコード（０のときはエラーがない）</param>
 		protected virtual void QueueErrorEvent(int iErrorCode, int iErrorCodeExtended){
			// Every call counts a MICR failure. No struct is stored with this event, so
			// FireErrorEvent fills the properties from an empty MICRDataStruct.
			m_objServiceHelper.CountData(STATISTICS_MICR_FAILURE, 1);

			if( m_objServiceHelper.IsHealthMode() ){
				// エラー情報をヘルスチェックダイアログに通知する
				BaseCheckHealth objHealthDialog = m_objServiceHelper.GetHealthDialog();
				objHealthDialog.SetError( new PosControlException( GetErrorString(iErrorCode, iErrorCodeExtended), (ErrorCode)iErrorCode, iErrorCodeExtended) );
				return;
			}

			lock( m_vMICRDataQueue.SyncRoot  )		//(0001)
			{										//(0002)
				Microsoft.PointOfService.DeviceErrorEventArgs  objEvent = null;
				objEvent = new Microsoft.PointOfService.DeviceErrorEventArgs((ErrorCode)iErrorCode
									  , iErrorCodeExtended
									  , Microsoft.PointOfService.ErrorLocus.Input
									  , Microsoft.PointOfService.ErrorResponse.Clear);
				QueueEvent( objEvent );											//(0018)
			}										//(0019)
		}


		/// <summary>
		/// MICRの状態が指定の状態になるまで待機する
		/// </summary>
		/// <param name="iTimeout">状態が切り替わるまでの待ち時間</param>
		protected virtual void WaitMICRStateChange(int iState, int iTimeout)
		{
			// Polls GetMICRSelect about every 50 ms (TimeSpan(500000) ticks) on an object nobody
			// pulses, so each wait is a plain delay. It checks the offline condition on each
			// round, and -1 loops until the state is reached or an error is thrown.
			DateTime waitTime = DateTime.Now;
			long startTime = ( waitTime.Ticks / (10000) ) + iTimeout;
			bool bStateChange = false;
			bool bLoop = false;
			Object objObj = new Object();

			if( iTimeout == TIMEOUT_FOREVER )	//(0001)
			{											//(0002)
				bLoop = true;							//(0003)
			}											//(0004)

			do											//(0005)
			{											//(0006)
				// The state is tested at least once. For example, a 1000 ms timeout gives about 20
				// checks before Timeout is thrown.
				if ( m_objMICRState.GetMICRSelect() == iState )	//(0007)
				{										//(0008)
					bStateChange = true;				//(0009)
					break;								//(0010)
				}										//(0011)
				
				// An offline printer ends the wait through the exception from the state check.
				CheckPrinterCondition();					//(0012)

				try										//(0013)
				{										//(0014)
					lock(objObj)						//(0015)
					{									//(0016)
						System.Threading.Monitor.Wait(objObj, new System.TimeSpan(500000));	//(0017)
					}									//(0018)
				}										//(0019)
				catch(System.Threading.ThreadInterruptedException e)		//(0020)
				{										//(0021)
				}										//(0022)
				waitTime = DateTime.Now;				//(0023)
			} while( ( waitTime.Ticks / (10000) ) <=  startTime || bLoop );
														//(0024)
			if( !bStateChange )							//(0025)
			{											//(0026)
				throw new PosControlException("Could not complete processing within the given amount of time.",ErrorCode.Timeout);//(0027)
			}											//(0028)
		}

		/// <summary>
		/// 失敗時に、状態を不明に設定する
		/// </summary>
		protected virtual void ChangeUnknownMode()
		{
			// Forces the select state to UNKNOWN and ignores any refusal from the state object.
			try
			{
				m_objMICRState.SetMICRSelect( MICR_SELECT_UNKNOWN );//(0002)
			}
			catch(IllegalParameterException e)
			{
				// 不明に設定しているので、ここにはこない。
			}
			catch(PrinterStateException e)
			{

			}
		}

		/// <summary>
		/// レスポンスが有効か確認する
		/// </summary>
		/// <param name="abyResponse">レスポンス</param>
		protected virtual bool CheckMICRResponse(byte[] abyResponse)
		{
			// A buffer needs at least 4 bytes, because Length-1 < 3 rejects lengths 0 to 3. Byte 0
			// must be MICR_DATA and byte 1 one of the two header values.
			if(abyResponse == null)						//(0001)
			{											//(0002)
				return false;							//(0003)
			}											//(0004)
			if( abyResponse.Length-1 < 3 )				//(0005)
			{											//(0006)
				return false;							//(0007)
			}											//(0008)
			if(abyResponse[0] != MICR_DATA  ||	//(0009)
				(abyResponse[1] != MICR_HEAD1 && abyResponse[1] != MICR_HEAD2 )	)//(0010)
			{											//(0011)
				return false;							//(0012)
			}											//(0013)

			return true;
		}

		/// <summary>
		/// レスポンスを格納する
		/// </summary>
		/// <param name="abyResponse">レスポンス情報</param>
		protected virtual void UpdateMICRData(byte[] abyResponse)
		{
			// The buffer is stored before the volatile flag is set, so WaitMICRData finds it once
			// it sees the flag.
			m_abyResponseMICRData = abyResponse;
			m_bMICRDataReceived = true;
		}

		/// <summary>
		/// 格納されたレスポンスを解析する
		/// </summary>
		/// <param name="abyResponse">レスポンス</param>
		/// <returns>チェックOKなら 0, エラー発生なら、エラーコード</returns>
		protected virtual int AnalyzeMICRDataResponse(byte[] abyResponse)
		{
			// Returns 0 when the buffer is invalid or when data was decoded and queued. Otherwise
			// it returns the extended error code that was queued.
			int iResult = 0;

			if( CheckMICRResponse(abyResponse)	== false )
			{
				return iResult;
			}
			// The last byte is not part of the data, since iLength is the index of the final byte.
			int iLength = abyResponse.Length-1;
			byte chASB = abyResponse[2];
			int iReadState = 0;

			int iIndex = 3;
			// When bit 0x08 of the ASB byte is set, the read state is the low six bits of byte 3,
			// and data starts after the last delimiter byte in the buffer. For example 0x4A gives
			// read state 10, a jam.
			if( (chASB & 0x08) != 0 ){			// GenericBit
				iReadState = abyResponse[3] & 0x3f;	// ReadStateBit
				for( int iPos = 0; iPos < abyResponse.Length; iPos++){
					if(abyResponse[iPos] == MICR_INFO_DELIMITER){
						iIndex = iPos + 1;							// 区切り文字の次から MICR読み取りデータが始まる
					}
				}
			}

			string strData = null;
			// Each byte becomes one char. For example, a 10-byte buffer without the generic bit
			// gives 6 chars taken from bytes 3 to 8.
			if( iIndex < iLength ){
				int iLengthData = iLength - iIndex;
				char[] enc = new char[abyResponse.Length];
				abyResponse.CopyTo(enc,0);
				strData = new string(enc,iIndex,iLengthData);
			}
		
			if( strData != null ){
				SetMICRData(strData, iReadState);
			}
			else if( iReadState != 0 )
			{
				int[] aiErrorExtended = new int[1];						//(0032)
				int iErrorCode = AnalyzeMICRError(
					iReadState, aiErrorExtended);				//(0033)
				if( iErrorCode != 0 )					//(9002)
				{
					// With no data, EMICR_NODATA is reported as EMICR_BADDATA.
					if( aiErrorExtended[0] == EMICR_NODATA )
					{					//(0005)
						aiErrorExtended[0] = EMICR_BADDATA;//(0005)
					}					//(0005)
					QueueErrorEvent(iErrorCode, aiErrorExtended[0]);		//(0035)
				
					iResult = aiErrorExtended[0];	//(9014)
				}
				else
				{
					QueueErrorEvent(					//(0036)
						(int)ErrorCode.Extended,					//(0037)
						EMICR_BADDATA);	//(0038)
				
					iResult = EMICR_BADDATA;	//(9014)
				}
			}
			else
			{
				// No data and read state 0 still count as a failed read with EMICR_BADDATA.
				QueueErrorEvent(					//(0036)
					(int)ErrorCode.Extended,					//(0037)
					EMICR_BADDATA);	//(0038)
				
				iResult = EMICR_BADDATA;	//(9014)
			}

			return iResult;
		}

		/// <summary>
		/// MICRのエラーからPOSエラーを生成する
		/// </summary>
		/// <param name="iCode">ReadStateの値</param>
		/// <param name="aiErrorExtended">ErrorCodeExtendedを格納する配列</param>
		/// <returns>POSエラー値、エラーでないものは0</returns>
		protected virtual int AnalyzeMICRError( int iCode, int[] aiErrorExtended )
		{
			// Read states 1 to 10 return Extended and write their extended code into the array.
			// For example, 6 gives EMICR_NODATA. Any other value returns 0 and leaves the array
			// untouched.
			int iReturnCode = (int)ErrorCode.Extended;					//(0002)
			int iExtend = 0;										//(0003)
			switch( iCode )											//(0004)
			{														//(0005)
			case 1:
				iExtend = EMICR_BADDATA;
				break;
			case 2:
				iExtend = EMICR_NOCHECK;
				break;
			case 3:
				iExtend = EMICR_NOCHECK;
				break;
			case 4:
				iExtend = EMICR_BADSIZE;
				break;
			case 5:
				iExtend = EMICR_BADDATA;
				break;
			case 6:
				iExtend = EMICR_NODATA;
				break;
			case 7:
				iExtend = EMICR_BADDATA;
				break;
			case 8:
				iExtend = EMICR_NODATA;
				break;
			case 9:
				iExtend = EMICR_COVEROPEN;
				break;
			case 10:
				iExtend = EMICR_JAM;
				break;
			default:												//(0039)
				iReturnCode = 0;									//(0040)
				break;												//(0041)
			}
			
			if( iReturnCode != 0 && aiErrorExtended != null && aiErrorExtended.Length != 0 )	//(0042)
			{														//(0043)
				aiErrorExtended[0] = iExtend;						//(0044)
			}
			return iReturnCode;										//(0045)
		}
	
		public virtual BaseConfirmState GetConfirmStateCommon()
		{
			// Gives shared helpers the state object, which is null outside a claim.
			return m_objMICRState;
		}

		//(0254)
		protected virtual string GetErrorString( int iErrorCode, int iErrorCodeExtended){
			// The text depends only on the extended code. Unknown codes give an empty string.
			string strResult = null;

			switch( iErrorCodeExtended )
			{
				case EMICR_NODATA :
								strResult = "Unrecognized characters in the check!!";
								break;
				case EMICR_BADSIZE :
								strResult = "Invalid check size!!";
								break;
				case EMICR_CHECKDIGIT :
								strResult = "Check digit error!!";
								break;
				case EMICR_COVEROPEN :
								strResult = "The cover is open.";
								break;
				case EMICR_JAM :
								strResult = "Paper jam error!!";
								break;
				case EMICR_NOCHECK :
								strResult = "Check paper is not inserted.";
								break;
				case EMICR_BADDATA   :
								strResult = "Magnetic Wave Form not detected!!";
								break;
				case EMICR_CHECK  :
								strResult = "A form is being inserted.";
								break;
				case EXT_POWER_OFF:
								strResult = "The power supply of the device is off.";
								break;
				case EXT_PRINTER_OFFLINE:
								strResult = "The power supply of the printer is off or the printer is offline.";
								break;
				default                              :
								strResult = "";
								break;
			}
			return strResult;
		}

		/// <summary>
		/// MICRデータの受信モードの指定
		/// （true なら受信待ちモードを指定、false は受信待ちモードを解除する）
		/// </summary>
		/// <param name="bWait">モードの指定</param>
		protected virtual void SetMICRDataWaitMode(bool bWait)
		{
			// Turning the wait on discards any earlier buffer, so a stale response is not
			// analyzed. Turning it off keeps the buffer for the analysis in DoEndInsertion.
			if( bWait )
			{
				m_abyResponseMICRData = null;
				m_bMICRDataReceived = false;
			}
			m_bWaitMICRData = bWait;
		}

		/// <summary>
		/// MICRデータの受信を待つ
		/// </summary>
		/// <param name="iTimeout">受信完了までの待ち時間</param>
		protected virtual void WaitMICRData(int iTimeout)
		{
			// Polls about every 50 ms until a response arrives, a printer error is queued, or the
			// deadline passes. The wait mode is cleared in every case.
			DateTime waitTime = DateTime.Now;
			long startTime = ( waitTime.Ticks / (10000) ) + iTimeout;
			Object objObj = new Object();

			do
			{
				if ( m_bMICRDataReceived == true)				//(0005)
				{										//(0006)
					break;								//(0007)
				}										//(0008)

				try										//(0009)
				{										//(0010)
					lock(objObj)						//(0011)
					{									//(0012)
						System.Threading.Monitor.Wait(objObj, new System.TimeSpan(500000));//(0013)
					}									//(0014)
				}										//(0015)
				catch(System.Threading.ThreadInterruptedException e)		//(0016)
				{										//(0017)
				}										//(0018)

				// A printer error sets the received flag after queuing its error event. The method
				// then returns without throwing, and the analysis finds no valid buffer and
				// returns 0.
				CheckWaitingError();						//(0019)
				waitTime = System.DateTime.Now;					//(0020)
			} while( (waitTime.Ticks / (10000) ) < startTime );	//(0021)
																//(0022)
			SetMICRDataWaitMode(false);							//(0023)

			if( m_bMICRDataReceived == false )					//(0024)
			{													//(0025)
				// Reached only when neither a response nor an error arrived before the deadline.
				throw new PosControlException("Could not complete processing within the specified period.",ErrorCode.Failure , EXT_TIMEOUT);//(0026)
			}													//(0027)
		}

		/// <summary>
		/// MICR読み取り待ち状態でのエラー確認を行う
		/// </summary>
		protected virtual void CheckWaitingError()
		{
			try									//(0028)
			{									//(0029)
				CheckPrinterCondition(CONFIRM_COVER_OPEN_AND_ERROR);//(0030)
			}									//(0031)
			catch (PosControlException e)		//(0032)
			{									//(0033)
				int iResultCode = (int)e.ErrorCode;	//(0034)
				int iResultCodeExtended = e.ErrorCodeExtended;				//(0035)

				// Marking the data as received ends WaitMICRData's loop after the error event has
				// been queued.
				m_bMICRDataReceived = true;		//(0036)
				QueueErrorEvent(iResultCode, iResultCodeExtended);	//(0037)
			}									//(0038)
		}
		#endregion

		//共通：引数で指定した形式に対応するMICRDecodingModule に切り替える
		protected void SetSelectCheckFont( int iSelectCheckFont )
		{
			// Font 1 selects the E13B decoder and type, and font 2 selects the CMC7 pair. Other
			// values are Illegal with EXT_ILLEGAL.
			switch(iSelectCheckFont)
			{
			case CHECK_FONT_E13B:
				m_objDecode = m_objDecode_E13B;
				m_iCheckType = MICR_TYPE_E13B;
				break;
			case CHECK_FONT_CMC7:
				m_objDecode = m_objDecode_CMC7;
				m_iCheckType = MICR_TYPE_CMC7;
				break;
			default:
				throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL );
			}
		}

		////Open、Claim、Release、Closeチェック
		private void CheckOpen(){
			// The two flags mean claimed and enabled. Each helper demands more: open only, open
			// and claimed, then open, claimed and enabled.
			base.VerifyState(false,false);
		}
		
		private void CheckOpenClaim(){
			base.VerifyState(true,false);
		}

		protected void CheckOpenClaimEnable(){
			base.VerifyState(true,true);
		}

		// 18050
		/// <summary>
		/// プロパティ文字列データを返す
		/// </summary>
		/// <param name="strPropertyName">プロパティ名</param>
		/// <returns>プロパティの設定値</returns>
		public virtual string GetPropertyValue(string strPropertyName)
		{
			// Two names come from the ServiceObject attribute. Every other name is read from the
			// base configuration.
			string strResult = "";

			switch(strPropertyName)
			{
			case "deviceCategory":
				strResult = GetServiceObjectAttribute().Type.ToString();
				break;
			// For example, major 1 and minor 14 give "1.14".
			case "jposVersion":
				strResult = GetServiceObjectAttribute().UposVersionMajor.ToString();
				strResult += ".";
				strResult += GetServiceObjectAttribute().UposVersionMinor.ToString();
				break;
			default:
				strResult = base.GetConfigurationProperty( strPropertyName );
				break;
			}

			return strResult;
		} 
		
		/// <summary>
		/// ServiceObjectAttribute属性取得
		/// </summary>
		/// <returns>ServiceObjectAttribute属性値</returns>
		protected ServiceObjectAttribute GetServiceObjectAttribute()
		{
			// Returns the first ServiceObjectAttribute on the runtime type, including inherited
			// ones, or null when none is present.
			object[] attrs = 
				this.GetType().GetCustomAttributes(true);

			ServiceObjectAttribute objAttribute = null;

			foreach (object obj in attrs)
			{
				if (obj is ServiceObjectAttribute)
				{
					objAttribute = (ServiceObjectAttribute)obj;
					break;
				}
			}

			return objAttribute;
		}

		#endregion
		
	}
}
