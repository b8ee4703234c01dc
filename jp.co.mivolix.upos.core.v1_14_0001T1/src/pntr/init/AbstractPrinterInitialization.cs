/*
 * Initializes a POS printer over a port. SetPortControl takes the port and starts a background
 * initialization thread. InitializeDevice, or the recovery path, then runs Initialize. That run
 * attaches data and power handlers, may wake and reset the device, and reads its serial number. It
 * then either queries functions, memory switches and status, or restores them from a properties
 * file named by that serial, and finally sends settings. Each request that expects a reply holds
 * m_lockResponse: SetWaitResponceMode names the expected reply type, OutputData writes, and
 * WaitResponse blocks until AnalyzeResponseData stores a matching reply in m_abyResponseData.
 * Results are kept in m_objDeviceInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;
using System.Threading;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using GetPHInfomation = jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation;
using jp.co.mivolix.pos.comm.v4_0001;
using Microsoft.PointOfService.BaseServiceObjects;
using Service.jp.co.mivolix.upos;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
    /// <summary>
    /// 初期化クラス抽象クラス
    /// </summary>
    public abstract class AbstractPrinterInitialization : BasePrinterInitialization, BaseInitializationCallback
    {
        #region メンバ変数

        /// <summary>
        /// 通信オブジェクト
        /// </summary>
        protected BasePortControl m_objPortControl = null;

        /// <summary>
        /// 初期化プログレス
        /// </summary>
        protected volatile int m_iInitProgress = 0;

        /// <summary>
        /// リセットカウンター
        /// </summary>
        protected volatile int m_iResetCounter = 0;

        /// <summary>
        /// パワーカウンター
        /// </summary>
        protected volatile int m_iPowerCounter = 0;

        /// <summary>
        /// PCS判定
        /// </summary>
        protected bool m_bCheckMIVOLIXDevice = false;

        /// <summary>
        /// 論理名
        /// </summary>
        protected string m_strLogicalName;

        /// <summary>
        /// プリンタセッティング
        /// </summary>
        protected byte[] m_abyPrinterSetting = null;

        /// <summary>
        /// 初期化スレッド
        /// </summary>
        protected InitializationThread m_InitThread = null;

        /// <summary>
        /// 通信タイプ
        /// </summary>
        protected int m_iPortType;

        /// <summary>
        /// 初期化コマンド
        /// </summary>
        protected byte[][] m_abySettingCommand;

        /// <summary>
        /// Responseデータ
        /// </summary>
        protected byte[] m_abyResponseData = null;

        /// <summary>
        /// DataFlag
        /// </summary>
        protected bool m_bDataFlag = false;

        /// <summary>
        /// ReAnalyze
        /// </summary>
        protected bool m_bReAnalyze = false;

        /// <summary>
        /// Dataカウンタ
        /// </summary>
        protected int m_iDataCount = 0;

        /// <summary>
        /// オンライン待ちフラグ
        /// </summary>
        protected volatile bool m_bWaitingOnline = false;

        /// <summary>
        /// open true is 完了
        /// </summary>
        protected bool m_bOpen = false;

        /// <summary>
        /// プリンタ状態取得構造体
        /// </summary>
        protected PrinterStateCapStruct m_PrinterStateCapStruct;

        /// <summary>
        /// 転送時間少数点つき割る数　1byte送るのに必要な秒数
        /// </summary>
        protected float m_fBaseTime = 0;

        /// <summary>
        /// 発行済みヌルデータ
        /// </summary>
        protected int m_iNullDataSize = 0;

        /// <summary>
        /// 時間合計数
        /// </summary>
        protected long m_lOfflineTime = 0;

        /// <summary>
        /// パワーステータス（ドライバインス用）
        /// </summary>
        protected volatile int m_iPowerState = 0;

        /// <summary>
        /// default flag
        /// </summary>
        protected int m_iDefaultMemSwitch = 0;

        /// <summary>
        /// 初期化停止フラグ
        /// </summary>
        protected bool m_bInitSuspend;

        /// <summary>
        /// 表示インスタンスからUSB通信を使用しているか
        /// </summary>
        protected bool m_bForDisplayInstance;

        /// <summary>
        /// デバイスリセットしたか
        /// </summary>
        protected bool m_bIsDeviceReset;

        /// <summary>
        /// EJサービスクラス利用中かどうか
        /// </summary>
        protected bool m_bUseEJ;

        /// <summary>
        /// 状態通知定義情報取得
        /// </summary>
        protected BaseConfirmState m_objConfirmState;

        /// <summary>
        /// Settingファイルがあるか
        /// </summary>
        protected bool m_bIsExistSettingFile = false;

        /// <summary>
        /// 一度目のヌルデータ送信かどうか（Claimではtrueのままなので通信排他でfalseにする）
        /// </summary>
        protected bool m_bFirstNullDataSend = false;

        /// <summary>
        /// generic初期化タイプ
        /// </summary>
        protected int m_iGenericInitializationType = 0;

        /// <summary>
        /// UTF8
        /// </summary>
        protected bool m_bSupportUTF8 = false;

        /// <summary>
        /// UPOSEntry
        /// </summary>
        protected UPOSEntry m_objEntry;

        /// <summary>
        /// generic初期化BATTERY
        /// </summary>
        protected bool m_bGenericInitialization_FUNC_BATTERY = false;

        /// <summary>
        /// generic初期化DLEDC4_1
        /// </summary>
        protected bool m_bGenericInitialization_FUNC_DLE_DC4_1 = false;

        /// <summary>
        /// generic初期化 ラベル機能
        /// </summary>
        protected bool m_bGenericInitialization_FUNC_LABEL_REMOVAL = false;
        
        /// <summary>
        /// generic初期化 ブラックマーク
        /// </summary>
        protected bool m_bGenericInitialization_FUNC_BLACKMARK = false;

        /// <summary>
        /// generic初期化　印刷DPI
        /// </summary>
        protected int m_iGenericInitializationPrintDpi = 0;

        /// <summary>
        /// generic初期化　スキャナサポート
        /// </summary>
        protected bool m_bGenericInitialization_ScannerSupport = false;

        /// <summary>
        /// generic初期化　メモリスイッチ
        /// </summary>
        protected bool m_bGenericInitialization_MemSwitch = false;

        /// <summary>
        /// generic初期化　ペーパーサイズセットタイプ　0:普通 1:58mm指定
        /// </summary>
        protected int m_iGenericInitialization_PaperWidthType = 0;

        /// <summary>
        /// generic初期化 AutoCutError
        /// </summary>
        protected bool m_bGenericInitialization_AutoCutterError = false;

        /// <summary>
        /// generic初期化　WaitOnline
        /// </summary>
        protected bool m_bGenericInitialization_WaitOnline = false;

        /// <summary>
        /// generic初期化　FeedButton
        /// </summary>
        protected bool m_bGenericInitialization_FeedButton = false;

        /// <summary>
        /// generic初期化　Mechanical Error
        /// </summary>
        protected bool m_bGenericInitialization_MechanicalError = false;

        /// <summary>
        /// generic初期化　Unrecoverable Error
        /// </summary>
        protected bool m_bGenericInitialization_UnrecoverableError = false;

        /// <summary>
        /// generic初期化　Auto Recover
        /// </summary>
        protected bool m_bGenericInitialization_AutoRecover = false;

        /// <summary>
        /// generic初期化　ReceiptNearEnd
        /// </summary>
        protected bool m_bGenericInitialization_ReceiptNearEnd = true;

        /// <summary>
        /// generic初期化　ReceiptEnd
        /// </summary>
        protected bool m_bGenericInitialization_ReceiptEnd = false;

        /// <summary>
        /// generic初期化　オフラインレスポンス
        /// </summary>
        protected bool m_bGenericInitialization_OfflineCommandExecute = false;

        /// <summary>
        /// generic初期化　オフラインレスポンス(CustomizeValueで)
        /// </summary>
        protected bool m_bGenericInitialization_OfflineCommandExecuteCustomaizeValue = false;

        /// <summary>
        /// generic初期化　用紙残量センサ情報
        /// </summary>
        protected bool m_bGenericInitialization_PaperTakenSensorStatus = false;

        /// <summary>
        /// generic初期化　自動電源OFF
        /// </summary>
        protected bool m_bGenericInitialization_AutoPowerOff = false;

        /// <summary>
        /// generic初期化　GS(-N4を投げるか
        /// </summary>
        protected int m_iGenericInitialization_SupportGS28C = 0;

        /// <summary>
        /// generic初期化　ニアエンドを投げるか
        /// </summary>
        protected bool m_bGenericInitialization_SupportNearEnd = false;

        /// <summary>
        /// generic初期化　RED
        /// </summary>
        protected bool m_bGenericInitialization_SupportRED = false;


        /// <summary>
        /// hashテーブルエントリー保存用
        /// </summary>
        protected Hashtable m_hmEntry = null;

        #region 設定情報
        /// <summary>
        /// 初期化コールバックのタイムアウト時間
        /// </summary>
        protected long m_lTimeout = 1000;

        /// <summary>
        /// 初期化スレッドの待機時間
        /// </summary>
        protected long m_lThreadSleepTime = 1000;

        /// <summary>
        /// 最初の初期化を行ったか
        /// </summary>
        protected bool m_bFirstInitialize = true;
        #endregion

        #region プリンタ情報
        /// <summary>
        /// 印刷用カラー
        /// </summary>
        protected int m_iColorSetting = -1;

        /// <summary>
        /// 言語
        /// </summary>
        protected int m_iLanguageType = -1;

        /// <summary>
        /// ペーパーサイズ
        /// </summary>
        protected int m_iReceiptPaperSize = -1;

        /// <summary>
        /// 自動電源OFF
        /// </summary>
        protected int m_iAutoPowerOff = -1;

        /// <summary>
        /// 画像鮮鋭度
        /// </summary>
        protected int m_iSharpnessWith = -1;

        /// <summary>
        /// 画像通信方式
        /// </summary>
        protected int m_iImageCommType = -1;

        /// <summary>
        /// NVロゴ設定レベル
        /// </summary>
        protected int m_iNVLevel = 2;

        /// <summary>
        /// デバイスの自動電源OFF
        /// </summary>
        protected int m_iDeviceAutoPowerOff = int.MinValue;

        /// <summary>
        /// デバイスの用紙サイズ
        /// </summary>
        protected int m_iDeviceRecPaperSize = int.MinValue;

        /// <summary>
        /// メモリスイッチ
        /// </summary>
        protected byte[][] m_abyMemorySwitch = new byte[][]{new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}
                                                         ,new byte[]{50,50,50,50,50,50,50,50}};

        /// <summary>
        /// ディスプレイMaxImageサイズ
        /// </summary>
        protected int m_iDisplayMaxImageSize = -1;
        #endregion

        #region 共通初期化用情報
        /// <summary>
        /// GSIタイプ動的変更　文字列
        /// </summary>
        protected string m_strGenericInitialization_GSI_Type = "";

        /// <summary>
        /// GSIタイプ動的変更　文字列
        /// </summary>
        protected string m_strGenericInitialization_GSI_Type_Else = "";
        #endregion

        #region プリンタ通信情報

        /// <summary>
        /// ASBデータ
        /// </summary>
        protected int m_iASB = int.MinValue;

        /// <summary>
        /// 拡張ステータス（プリンタ)
        /// </summary>
        protected int m_iExtASB = int.MinValue;

        /// <summary>
        /// 拡張ステータス（インク）
        /// </summary>
        protected int m_iInkASB = int.MinValue;

        /// <summary>
        /// 出力バッファ
        /// </summary>
        protected int m_iOutputBufferSize = 10;

        /// <summary>
        /// デバイス情報
        /// </summary>
        public DeviceInfo m_objDeviceInfo = new DeviceInfo();
        // The initializations of core v1_14_0001 models name the device information by the fields of that core's
        // base; here they read and write m_objDeviceInfo.
        protected int m_iOtherFunction { get { return m_objDeviceInfo.GetOtherFunction(); } set { m_objDeviceInfo.SetOtherFunction(value); } }
        protected int m_iDeviceLanguageType { get { return m_objDeviceInfo.GetLanguageType(); } set { m_objDeviceInfo.SetLanguageType(value); } }
        /// <summary>
        /// Has no setter. The device ID changes through SetDeviceID, through function 0x01 in
        /// AnalyzePrinterFunction, or through the properties-file restore in SetDeviceInfomation.
        /// </summary>
        protected int m_iDeviceID { get { return m_objDeviceInfo.GetDeviceID(); } }
        /// <summary>
        /// Gives the same array GetMemorySwitch returns. CheckMemorySwitch fills its rows from
        /// device replies, and UpdateUserSetting merges requested changes into it after a
        /// user-setting write.
        /// </summary>
        protected byte[][] m_abyCurrentMemorySwitch { get { return m_objDeviceInfo.GetMemorySwitch(); } }
        /// <summary>
        /// Maps the offline-command flag onto other-function bit 0x08000000: true adds the bit and
        /// false removes it. CheckTypeInfo (type-info bit 0x20000) and customize-value function
        /// 0x0C also change this same bit, so all three writers share one flag.
        /// </summary>
        protected bool m_bOfflineCommandExecuteFunction { get { return (m_objDeviceInfo.GetOtherFunction() & 0x08000000) != 0; } set { if (value) m_objDeviceInfo.AddOtherFunction(0x08000000); else m_objDeviceInfo.RemoveOtherFunction(0x08000000); } }
        // Also named so by the initializations of core v1_14_0001m and its models.
        protected int m_iSlipFunction { get { return m_objDeviceInfo.GetSlipFunction(); } set { m_objDeviceInfo.SetSlipFunction(value); } }
        protected int m_iDeviceColorSetting { get { return m_objDeviceInfo.GetColorSetting(); } set { m_objDeviceInfo.SetColorSetting(value); } }
        protected int m_iDeviceSharpnessWith { get { return m_objDeviceInfo.GetSharpness(); } set { m_objDeviceInfo.SetSharpness(value); } }
        protected int m_iDeviceImageCommType { get { return m_objDeviceInfo.GetImageCommType(); } set { m_objDeviceInfo.SetImageCommType(value); } }
        protected int m_iCustomID { get { return m_objDeviceInfo.GetCustomID(); } set { m_objDeviceInfo.SetCustomID(value); } }
        /// <summary>
        /// Type info is rebuilt from the function 0x21 reply in AnalyzePrinterFunction.
        /// CheckTypeInfo then derives slip, language and other-function bits from it, so the value
        /// must be set before those derived bits are read.
        /// </summary>
        protected long m_lTypeInfo { get { return m_objDeviceInfo.GetTypeInfo(); } set { m_objDeviceInfo.SetTypeInfo(value); } }

        // Names the TM-H6000VI start-ups (015) give the device's bits, commands and queries, with the values
        // the TM-H6000II/III start-ups of core v1_14_0001m and this core's m30II start-up use at the same places.
        public const int SUPPORT_ENDORSE = 0x40, SUPPORT_GRAPHIC_GRAY = 0x02, SUPPORT_EXT_GRAPHIC_GRAY = 0x04,
            SUPPORT_IMAGE_COMM_NV_IMAGE_BLOCK_TRANSMISSION = 0x08, SUPPORT_MULTIPLE_LANGUAGE = 0x1000,
            SUPPORT_RECEIPT_OFFLINE = 0x2000, SUPPORT_SLIP_OFFLINE = 0x4000, SUPPORT_FONT_C = 0x80000,
            SUPPORT_FONT_D = 0x100000, SUPPORT_RASTER_GRAY = 0x200000, SUPPORT_TWOBYTE_CHARACTER = 0x400000,
            SUPPORT_NV_IMAGE = int.MinValue;
        /// <summary>
        /// These are slip-function bits. CheckTypeID and CheckTypeInfo add 0x02, 0x04, 0x08, 0x10
        /// and 0x20 from the device's type bits. GetRealtimeStatus reads 0x01 and 0x02 to set
        /// status bits 0x02 and 0x08.
        /// </summary>
        public const int SLIP_BIDIRECTIONAL = 0x01, SLIP_COLOR_DETAILED = 0x02, SLIP_MULTI_COMPATIBLE = 0x08,
            SLIP_IMAGE_COMMUNICATION_UNDEFINED_COLOR = 0x10, SLIP_COLOR_SUPPORTED = 0x20;
        /// <summary>
        /// These are values of PortInitStruct.GetPortType. SetPortControl lengthens the reset
        /// sequence for type 1, NotifyPowerResponse acts only for types 0 and 1, and
        /// WaitDeviceReset treats type 2 differently from all others.
        /// </summary>
        public const int PORT_TYPE_USB = 1, PORT_TYPE_ETHERNET = 3, PORT_TYPE_BLUETOOTH = 5;
        public const int PAPER_UNKNOWN = int.MinValue, PAPER_58MM = 5800, PAPER_80MM = 8000;
        public const int NV_IMAGE_COMM_UNDEF = -1, NV_IMAGE_COMM_0 = 0, NV_IMAGE_COMM_1 = 1;
        public const int BUFSIZE_GET_PRINTERID_RESPONSE = 4, BUFSIZE_GET_IMAGE_COMM_TYPE = 8, BUFSIZE_GET_STATE_IMAGE_COMMAND = 12;
        public const int DEF_SW_1 = 1, PTR_CL_BLACK = 1, PTR_CL_MONOCHROME = 2, LANGUAGE_TYPE_CODE89 = 1;
        /// <summary>
        /// These are type-info bits as CheckTypeInfo tests them. A clear 0x01 bit sets the language
        /// type to 1, and a set 0x02 bit adds other-function bit 0x1000.
        /// </summary>
        public const int TYPE_INFO_ENGLISH = 0x01, TYPE_INFO_MULTIPLELANGUAGE = 0x02;
        public const long TIMEOUT = 30000L;
        // Real-time status requests (DLE EOT n [m]), the function types and options their replies come back under.
        protected static readonly byte[] CMD_NONE = new byte[] { }, CMD_ST_PAPER_SENSOR = new byte[] { 0x00, 0x01 },
            CMD_ST_DRAWER_1 = new byte[] { 0x01 }, CMD_ST_DRAWER_2 = new byte[] { 0x02 }, CMD_ST_PRINTER = new byte[] { 0x03 },
            CMD_ST_OFF_LINE = new byte[] { 0x04 }, CMD_ST_ERROR_SLIP = new byte[] { 0x08, 0x01 };
        /// <summary>
        /// These are function numbers and options for the real-time requests. GetRealtimeStatus
        /// passes the sent function byte and option to ConvRealtimeStatusToASB, which switches on
        /// values 1 to 7 and, for 7, on options 1 and 2.
        /// </summary>
        public const int FST_SLIP = 0, FST_PRINTER = 4, FST_ERROR = 6, FST_ERROR_SLIP = 8, OPT_ST_PAPER_SENSOR = 1, OPT_ST_SLIP_SHEET = 2;
        // Status bits (ASB and extended ASB).
        public const int ASB_SELECTSLIP = 0x01, ASB_PRINTABLESLIP = 0x02, ASB_SelectVali = 0x04, ASB_PrintableVali = 0x08,
            ASB_Vali = 0x20, ASB_Card = 0x20, ASB_EJECTION = 0x40, ASB_RECNEAREMPTY = 0x100, ASB_WAITINSERTION = 0x200,
            ASB_RECEMPTY = 0x400, ASB_WAITREMOVAL = 0x800, ASB_SLPNEAREMPTY = 0x2000, ASB_TOF = 0x2000, ASB_BOF = 0x4000,
            ASB_WAITONLINE = 0x10000, ASB_FEED_BUTTON = 0x20000, ASB_MECHANICAL = 0x40000, ASB_AUTOCUTTER = 0x80000,
            ASB_UNRECOVERABLE = 0x200000, ASB_AUTORECOVERED = 0x400000, ASB_OFFLINE = 0x8000000, ASB_COVER = 0x20000000,
            ASB_PAPERFEED = 0x40000000;
        public const int ASB_MECHANICAL_SIGNAL = 0x08, ASB_AUTOCUTTER_ERROR = 0x04, ASB_MECHANICAL_ERROR = 0x20,
            ASB_EXT_UPDATE_TOP_EDGE = 0x40, ASB_RECOVERY_ERROR = 0x100, ASB_AUTO_RECOVERY_ERROR = 0x400;
        public const int ExtASB_SelectMICR = 0x1000000, ExtASB_SelectCard = 0x2000000, ExtASB_RecOffline = 0x4000000,
            ExtASB_SlpOffline = 0x8000000, ExtASB_OfflineExecute = 0x10000000, ExtASB_SelectReverse = 0x20000000;
        // Port-handler device information: key and request.
        public const string INFO_FIRM_VERSION = "TM.PrinterID.65", INFO_MANUFACTURER_NAME = "TM.PrinterID.66",
            INFO_MODEL_NAME = "TM.PrinterID.67", INFO_SERIAL_NO = "TM.PrinterID.68", INFO_PROTOCOL = "TM.PrinterID.69",
            INFO_PRINTER_TYPE_ID = "TM.PrinterID.2", INFO_PRINTER_TYPEINFO = "TM.PrinterID.33", INFO_CUSTOM_3 = "TM.CustomValue.3";
        /// <summary>
        /// Several of these request codes share one value, so the paired INFO_ key string is the
        /// only thing that tells those items apart.
        /// </summary>
        public const int INFOHANDLE_PARAM_FIRM_VERSION = 0x4007000B, INFOHANDLE_PARAM_MANUFACTURER_NAME = 0x4007000B,
            INFOHANDLE_PARAM_MODEL_NAME = 0x4007000B, INFOHANDLE_PARAM_SERIAL_NO = 0x4007000B, INFOHANDLE_PARAM_PROTOCOL = 0x4007000B,
            INFOHANDLE_PARAM_PRINTER_TYPE_ID = 0x4007000A, INFOHANDLE_PARAM_PRINTER_TYPEINFO = 0x4007000A,
            INFOHANDLE_PARAM_CUSTERM_3 = 0x4007000A;
        /// <summary>
        /// Function 0x02 sets the type ID. Through CheckTypeID it can also set the language type
        /// and add other-function and slip bits.
        /// </summary>
        protected int m_iTypeID { get { return m_objDeviceInfo.GetTypeID(); } set { m_objDeviceInfo.SetTypeID(value); } }
        /// <summary>
        /// Function 0x03 sets the firmware ID and then calls the AnalyzeFirmwareVersionByID hook,
        /// which is empty in this class.
        /// </summary>
        protected int m_iFirmID { get { return m_objDeviceInfo.GetFirmID(); } set { m_objDeviceInfo.SetFirmID(value); } }
        /// <summary>
        /// Function 0x42 would fill this from its reply. CheckPrinterFuncResType gives 0x42 no
        /// reply type, however, so the base query never requests it and only the properties file or
        /// a setter can set it.
        /// </summary>
        protected string m_strManufacturerName { get { return m_objDeviceInfo.GetManufacturerName(); } set { m_objDeviceInfo.SetManufacturerName(value); } }
        /// <summary>
        /// Function 0x43 fills this from its reply, with the header byte and the end byte removed.
        /// </summary>
        protected string m_strDeviceName { get { return m_objDeviceInfo.GetDeviceName(); } set { m_objDeviceInfo.SetDeviceName(value); } }
        /// <summary>
        /// ResetAndGetSerialNo fills this through function 0x44. A null or empty serial turns off
        /// both saving and reading the per-serial properties file.
        /// </summary>
        protected string m_strSerialNo { get { return m_objDeviceInfo.GetSerialNo(); } set { m_objDeviceInfo.SetSerialNo(value); } }
        /// <summary>
        /// Function 0x41 fills this. InitializeDevice clears it to null before each run while
        /// detail checks are on.
        /// </summary>
        protected string m_strFirmVersion { get { return m_objDeviceInfo.GetFirmVersion(); } set { m_objDeviceInfo.SetFirmVersion(value); } }

        /// <summary>
        /// 排他用オブジェクト
        /// </summary>
        protected object m_lockResetCounter = new Object();

        /// <summary>
        /// デバイス情報取得できたか
        /// </summary>
        protected bool m_bSuccessDeviceInformatino = true;

        #endregion

        #region コマンド情報用
        /// <summary>
        /// ピリアルASBモードIN時に送るコマンド
        /// </summary>
        protected byte[] m_abyPeripheralASBModeInCommand = new byte[0];

        /// <summary>
        /// ピリアルASBモードOUT時に送るコマンド
        /// </summary>
        protected byte[] m_abyPeripheralASBModeOutCommand = new byte[0];

        /// <summary>
        /// ピリアルASBバッファクリアコマンド
        /// </summary>
        protected byte[] m_abyPeripheralASBBufferClearCommand = new byte[0];

        /// <summary>
        /// ピリアルASBイネーブルコマンド
        /// </summary>
        protected byte[] m_abyPeripheralASBEnableCommand = new byte[0];

        /// <summary>
        /// デバイス選択用コマンド
        /// </summary>
        protected byte[] m_abySelectDeviceCommand = new byte[] { 0x1b, 0x3d, 0x01 };

        /// <summary>
        /// 本体初期化コマンド
        /// DLE ENQ
        /// ESC @
        /// </summary>
        protected byte[] m_abyInitCommand = new byte[]{0x10,0x05,0x01,0x1b,0x40};

        /// <summary>
        /// ASBポーリング用コマンド
        /// </summary>
        protected byte[] m_abyASBCommand = new byte[] { 0x1d, 0x61, 0xff };

        /// <summary>
        /// 拡張ASBポーリング用コマンド
        /// </summary>
        protected byte[] m_abyExtASBCommand = new byte[0];

        /// <summary>
        /// 外部接続デバイスASBポーリング用コマンド
        /// </summary>
        protected byte[] m_abyInkASBCommand = new byte[0];

        /// <summary>
        /// デバイス情報取得用コマンド
        /// </summary>
        protected byte[] m_abyGSICommand = new byte[]{0x1d,0x49,0x00};

        /// <summary>
        /// デバイス情報取得用コマンド(CustmizeValue)
        /// </summary>
        protected byte[] m_abyCustmizeValueCommand = new byte[0];

        /// <summary>
        /// デバイス情報取得対象のFunctionNo
        /// </summary>
        protected byte[] m_abyGSISupportFunction = { 0x01, 0x02, 0x03 };

        /// <summary>
        /// デバイス情報取得対象のFunctionNo(CustmizeValue)
        /// </summary>
        protected byte[] m_abyCustmizeValueSupportFunction = new byte[0];

        /// <summary>
        /// デバイスステータス取得コマンド
        /// </summary>
        protected byte[] m_abyDLEEOTCommand = new byte[] { 0x10, 0x04, 0x00 };

        /// <summary>
        /// デバイスステータス取得コマンド
        /// </summary>
        protected byte[] m_abyDLEEOT2BytesCommand = new byte[] { 0x10, 0x04, 0x00, 0x00 };

        /// <summary>
        /// デバイスステータス取得対象のFunctionNo
        /// </summary>
        protected byte[][] m_abyDLEEOTSupportFunction = new byte[0][];

        /// <summary>
        /// メモリ読み出しコマンド
        /// </summary>
        protected byte[] m_abyGetMemSWCommand = new byte[0];

        /// <summary>
        /// メモリ読み出し対象のFunctionNo
        /// </summary>
        protected byte[] m_abyMemSWSupportNo = new byte[0];

        /// <summary>
        /// オフラインレスポンス設定（ネットワーク対応）
        /// iniファイルで設定されていない場合は送らない
        /// </summary>
        protected byte[] m_abyOfflineResponseSetting = new byte[0];

        /// <summary>
        /// 画像設定情報取得コマンド
        /// </summary>
        protected byte[] m_abyGetKeyCodeCommand = new byte[0];

        /// <summary>
        /// 情報取得コマンド
        /// </summary>
        protected byte[] m_abyDLEDC4Command = new byte[] { 0x10, 0x14, 0x12, 0x12, 0x00 };        
        #endregion

        #region Responseデータ処理用
        /// <summary>
        /// 要求種別
        /// </summary>
        protected int m_iRequestDataType = -1;

        /// <summary>
        /// 応答種別
        /// </summary>
        protected int m_iResponseDataType = int.MinValue;

        /// <summary>
        /// 応答定義情報
        /// </summary>
        protected Hashtable m_mapResponseInfo = new Hashtable(0);

        /// <summary>
        /// 応答情報
        /// </summary>
        protected ArrayList m_vResponseData = new ArrayList(0);

        /// <summary>
        /// Responseをwaitしているかのフラグ
        /// </summary>
        protected Object m_lockResponse =  new Object();

        /// <summary>
        /// Responseヘッダ情報
        /// </summary>
        protected byte[] m_abyResponseHeader = new byte[] { 0x3b, 0x37, 0x3d, 0x5f, 0x5b, 0x7b, 0x3f };

        /// <summary>
        /// レスポンス固有ID
        /// </summary>
        protected int[] m_aiResponseConstant = new int[] { 4, 7, 6, 8, 9, 10, 15 };

        /// <summary>
        /// 受信データ一時格納領域
        /// </summary>
        protected byte[] m_abyTempData = new byte[0];
        #endregion

        #region 通信排他
        /// <summary>
        /// CommEventが非同期
        /// </summary>
        protected bool m_bAsync = true;
        #endregion

        #region 初期化情報設定
        /// <summary>
        /// デバイス情報確認を行うか
        /// </summary>
        protected bool m_bCheckDetailInfo = true;

        /// <summary>
        /// 初期化通知を行うオブジェクト
        /// </summary>
        protected ArrayList m_objInitListener = new ArrayList(0);
        #endregion

        #endregion

        public AbstractPrinterInitialization()
        {
            for (int i = 0; i < m_abyDLEEOTSupportFunction.Length; i++)
            {
                m_abyDLEEOTSupportFunction[i] = new byte[0];
            }
        }

        #region 抽象メソッド
        /// <summary>
        /// 通信タイプごとのインスタンス作成
        /// </summary>
        protected abstract void InitializeObject(int iPortType);

        /// <summary>
        /// メモリスイッチ設定
        /// </summary>
        protected abstract void SetMemorySwitchSetting(int iSetting);

        /// <summary>
        /// オフラインコマンド実行設定の初期化
        /// </summary>
        // Virtual: the initializations of core v1_14_0001 models (written for a base without this step) have no offline command execute function.
        protected virtual void InitializeOfflineCommandExecuteSetting() { }
        #endregion

        #region プロパティ
        /// <summary>
        /// プリンタ状態取得構造体プロパティ
        /// </summary>
        public virtual PrinterStateCapStruct GetPrinterStateCapStruct()
        {
            // Null until SetPortControl runs InitializeASBInformation, and null again after Close.
            return m_PrinterStateCapStruct;
        }

        /// <summary>
        /// 発行済みヌルデータプロパティ
        /// </summary>
        public virtual int GetNullDataSize()
        {
            // This is the pending count of null bytes. The next OutputData call with the select
            // prefix puts that many zero bytes in front of its data and resets the count to 0.
            return m_iNullDataSize;
        }

        /// <summary>
        /// 発行済みヌルデータプロパティ
        /// </summary>
        public virtual void SetNullDataSize(int iDataSize, bool bClaim)
        {
            // Outside a claim on port type 0 the count drops to zero, so no leading null bytes
            // will be sent. During a claim, or on any other port type, the given count is kept as
            // is.
            m_iNullDataSize = iDataSize;
            if (!bClaim && m_iPortType == 0)
            {
                m_iNullDataSize = 0;
            }
        }

        public string GetDeviceName()
        {
            return m_objDeviceInfo.GetDeviceName();
        }

        public void SetDeviceName(string strDeviceName)
        {
            m_objDeviceInfo.SetDeviceName(strDeviceName);
        }

        public long GetTypeInfo()
        {
            return m_objDeviceInfo.GetTypeInfo();
        }

        public void SetTypeInfo(long lTypeInfo)
        {
            m_objDeviceInfo.SetTypeInfo(lTypeInfo);
        }

        /// <summary>
        /// This device ID is the function 0x01 value. Function 0x24 stores a separate decimal value
        /// through SetDeviceID36.
        /// </summary>
        public int GetDeviceID()
        {
            return m_objDeviceInfo.GetDeviceID();
        }

        public void SetDeviceID(int iDeviceID)
        {
            m_objDeviceInfo.SetDeviceID(iDeviceID);
        }

        public int GetCustomID()
        {
            return m_objDeviceInfo.GetCustomID();
        }

        public void SetCustomID(int iCustomID)
        {
            m_objDeviceInfo.SetCustomID(iCustomID);
        }

        public int GetTypeID()
        {
            return m_objDeviceInfo.GetTypeID();
        }

        public void SetTypeID(int iTypeID)
        {
            m_objDeviceInfo.SetTypeID(iTypeID);
        }

        public string GetManufacturerName()
        {
            return m_objDeviceInfo.GetManufacturerName();
        }

        public void SetManufacturerName(string strManufacturerName)
        {
            m_objDeviceInfo.SetManufacturerName(strManufacturerName);
        }

        public string GetBootVersion()
        {
            return m_objDeviceInfo.GetBootVersion();
        }

        public void SetBootVersion(string strBootVersion)
        {
            m_objDeviceInfo.SetBootVersion(strBootVersion);
        }
        #endregion

        /// <summary>
        /// 通信先情報設定
        /// </summary>
        /// <param name="port">ポート制御</param> 
        public virtual void SetPortControl(BasePortControl port)
        {
            // Holds this object's lock through the whole setup. InitializeDevice and Initialize
            // take the same lock, so they wait until the port, the capability struct and the
            // thread are all in place.
            lock (this)
            {
                // Only the first non-null port is taken. A later call, or a null port, changes
                // nothing, and m_bOpen is left as it was.
                if (port != null && m_objPortControl == null)
                {
                    m_objPortControl = port;
                    // When the port has no init struct, InitializeObject is not called. The port
                    // type and the per-byte time then stay 0, so every transfer-time estimate adds
                    // only its fixed part.
                    PortInitStruct initStruct = m_objPortControl.GetPortInitStruct();
                    if (initStruct != null)
                    {
                        //ポートタイプ取得
                        m_iPortType = initStruct.GetPortType();
                        //インスタンス作成
                        InitializeObject(m_iPortType);
                        //データ転送レート設定
                        m_fBaseTime = GetBaseTime(initStruct);

                        // For port type 1 (PORT_TYPE_USB in this class's constants) the reset
                        // sequence grows from 5 to 13 bytes, with two more 4-byte commands after
                        // the reset. ResetAndGetSerialNo and ResetPrinter send whichever sequence
                        // is set here.
                        if (m_iPortType == 1)
                        {
                            m_abyInitCommand = new byte[]{0x10, 0x05, 0x01, 0x1b, 0x40,
                                                      0x1b, 0x63, 0x34, 0xfc,
                                                      0x1b, 0x63, 0x33, 0x00};
                        }
                    }
                    // The capability struct is built only now because it asks the port just taken
                    // for its power-reporting capability.
                    InitializeASBInformation();
                    //スレッドを作成
                    if (m_InitThread == null)
                    {
                        // temp is a private monitor used only to sleep in 50 ms steps. Nothing
                        // pulses it, so each wait runs its full interval.
                        Object temp = new Object();
                        m_InitThread = new InitializationThread();
                        m_InitThread.SetSleepTime(m_lThreadSleepTime);
                        // The loop below blocks until the thread reports IsSuspend.
                        // InitializeDevice only runs a device initialization when the thread is
                        // suspended, so once this call returns it finds the thread idle. If the
                        // thread never suspends, this call never returns and keeps the lock.
                        m_InitThread.Start(this);

                        lock (temp)
                        {
                            //スレッドが一時停止するまで待つ
                            while (!m_InitThread.IsSuspend())
                            {
                                try
                                {
                                    System.Threading.Monitor.Wait(temp, TimeSpan.FromMilliseconds(50));
                                }
                                catch (System.Exception e)
                                {
                                }
                            }
                        }
                    }
                    // Set only after the thread is idle. Close clears it, and WaitDeviceReset
                    // keeps looping only while it is true.
                    m_bOpen = true;
                }
            }
        }

        #region 情報処理
        /// <summary>
        /// 初期化コールバックのタイムアウト時間を設定
        /// </summary>
        /// <param name="lTimeout">時間</param> 
        public virtual void SetInitializeTimeout(long lTimeout)
        {
            // Each reply wait uses this timeout in milliseconds. GetPrinterStatus, the NV image
            // check and the null-data wake-up add their own transfer-time extensions to it.
            m_lTimeout = lTimeout;
        }

        /// <summary>
        /// 初期化スレッドの待機時間を設定
        /// </summary>
        /// <param name="lTime">時間</param> 
        public virtual void SetInitializeThreadTime(long lTime)
        {
            // Takes effect only for a thread created after this call, because SetPortControl
            // passes the value once when it creates the thread.
            m_lThreadSleepTime = lTime;
        }

        /// <summary>
        /// 個別設定情報取得
        /// スリップ機能
        /// </summary>
        public virtual int GetSlipFunction()
        {
            return m_objDeviceInfo.GetSlipFunction();
        }

        /// <summary>
        /// 個別設定情報取得
        /// スリップ機能
        /// </summary>
        /// <param name="iSlipFunction">スリップ機能</param>
        public virtual void SetSlipFunction(int iSlipFunction)
        {
            m_objDeviceInfo.SetSlipFunction(iSlipFunction);
        }

        /// <summary>
        /// 個別設定情報取得
        /// カラー
        /// </summary>
        /// <param name="iColorSetting">カラー情報</param>
        public virtual void SetColorSetting(int iColorSetting)
        {
            m_objDeviceInfo.SetColorSetting(iColorSetting);
        }

        public virtual int GetColorSetting()
        {
            return m_objDeviceInfo.GetColorSetting();
        }

        public virtual int GetLanguageType()
        {
            return m_objDeviceInfo.GetLanguageType();
        }

        /// <summary>
        /// 個別設定情報取得
        /// 言語
        /// </summary>
        /// <param name="iLanguageType">言語</param>
        public virtual void SetLanguageType(int iLanguageType)
        {
            m_objDeviceInfo.SetLanguageType(iLanguageType);
        }

        public virtual int GetReceiptPaperSize()
        {
            return m_objDeviceInfo.GetReceiptPaperSize();
        }

        /// <summary>
        /// 個別設定情報取得
        /// 用紙サイズ切替
        /// </summary>
        /// <param name="iReceiptPaperSize">用紙サイズ切替</param>
        public virtual void SetReceiptPaperSize(int iReceiptPaperSize)
        {
            m_objDeviceInfo.SetReceiptPaperSize(iReceiptPaperSize);
        }

        /// <summary>
        /// 個別設定情報取得
        /// 自動電源OFF
        /// </summary> 
        public virtual void SetAutoPowerOff(int iPowerOff)
        {
            m_objDeviceInfo.SetAutoPowerOff(iPowerOff);
        }

        protected virtual int GetAutoPowerOff()
        {
            return m_objDeviceInfo.GetAutoPowerOff();
        }

        protected virtual int GetSharpness()
        {
            return m_objDeviceInfo.GetSharpness();
        }

        protected virtual void SetSharpness(int iSharpnessWith)
        {
            m_objDeviceInfo.SetSharpness(iSharpnessWith);
        }

        protected virtual int GetImageCommType()
        {
            return m_objDeviceInfo.GetImageCommType();
        }

        protected virtual void SetImageCommType(int iImageCommType)
        {
            m_objDeviceInfo.SetImageCommType(iImageCommType);
        }

        protected virtual byte[][] GetMemorySwitch()
        {
            return m_objDeviceInfo.GetMemorySwitch();
        }

        public virtual void SetMemorySwitch(byte[][] abyCurrentMemorySwitch)
        {
            m_objDeviceInfo.SetMemorySwitch(abyCurrentMemorySwitch);
        }

        protected virtual int GetOutputBufferSize()
        {
            return m_iOutputBufferSize;
        }

        protected virtual void SetOutputBufferSize(int iOutputBufferSize)
        {
            m_iOutputBufferSize = iOutputBufferSize;
        }

        protected virtual int GetDisplayMaxImageSize()
        {
            return m_iDisplayMaxImageSize;
        }

        /// <summary>
        /// Setter for DisplayMaxImageSize
        /// </summary>
        protected virtual void SetDisplayMaxImageSize(int iDisplayMaxImageSize)
        {
            //上限は設定しない
            if (iDisplayMaxImageSize > 0)
            {
                // Zero and negative sizes are ignored, so the value stays at its -1 start value
                // until a positive size is given. InitializeCommon passes this value as the
                // null-data size, and while it is -1 SendNullDataAndBufferClearCommand sends
                // nothing.
                m_iDisplayMaxImageSize = iDisplayMaxImageSize;
            }
        }



        #endregion

        #region デバイス情報処理
        public virtual int GetLastASB()
        {
            // Reads back the status word the parsers pass to SetASB. InitializeDevice passes
            // int.MinValue to SetASB before each run, so that value stands until a status reply or
            // the real-time path stores a new one.
            return m_objDeviceInfo.GetASB();
        }

        public virtual int GetLastExtASB()
        {
            return m_objDeviceInfo.GetExtASB();

        }

        public virtual int GetLastInkASB()
        {
            return m_objDeviceInfo.GetInkASB();
        }

        public virtual int GetFirmID()
        {
            return m_objDeviceInfo.GetFirmID();
        }

        public virtual void SetFirmID(int iFirmID)
        {
            m_objDeviceInfo.SetFirmID(iFirmID);
        }

        public virtual string GetFirmVersion()
        {
            return m_objDeviceInfo.GetFirmVersion();
        }

        public virtual void SetFirmVersion(string strFirmVersion)
        {
            m_objDeviceInfo.SetFirmVersion(strFirmVersion);
        }

        /// <summary>
        /// シリアル番号プロパティ
        /// </summary>
        public virtual string GetSerialNo()
        {
            return m_objDeviceInfo.GetSerialNo();
        }

        /// <summary>
        /// シリアル番号プロパティ
        /// </summary>
        public virtual void SetSerialNo(string strSerialNo)
        {
            m_objDeviceInfo.SetSerialNo(strSerialNo);

        }

        public virtual int GetOtherFunction()
        {
            return m_objDeviceInfo.GetOtherFunction();
        }

        public virtual void SetOtherFunction(int iOtherFunction)
        {
            m_objDeviceInfo.SetOtherFunction(iOtherFunction);
        }
        #endregion

        /// <summary>
        /// プリンタセッティング設定
        /// </summary>
        public virtual void SetPrinterSetting(byte[] abyCommand)
        {
            // A null argument clears any pending settings and nothing will be sent for them.
            if (abyCommand == null)
            {
                m_abyPrinterSetting = null;
                return;
            }

            // A copy is kept, so later changes to the caller's array do not reach the device.
            // InitializePOSPrinter sends the stored bytes and then drops them.
            m_abyPrinterSetting = new byte[abyCommand.Length];
            Array.Copy(abyCommand, 0, m_abyPrinterSetting, 0, abyCommand.Length);
        }

        /// <summary>
        /// EJサービスクラスの状態通知定義情報取得
        /// </summary>
        public virtual void Set_service(BaseGetConfirmState service)
        {
            if (service != null)
            {
                // An EJ service marks the next completed run for a one-time hand-over of the
                // capability struct in Initialize(int). Any other service gets it only when the
                // UPOS version property reads "false".
                if (service is jp.co.mivolix.upos.core.v1_14_0001T1.ej.CommonEJService)
                {
                    m_bUseEJ = true;
                }
                // Only the object from GetConfirmStateCommon is kept. Initialize(int) drops it
                // after its first completed run, so Set_service must be called again before each
                // later hand-over.
                m_objConfirmState = service.GetConfirmStateCommon();
            }
        }

        public virtual void SetAsyncMode(bool bAsync)
        {
            // false routes writes through OutputDataSync and reply waits through WaitResponseSync
            // on the calling thread. Initialize passes this mode to the port for one run and
            // restores async mode on the port afterward.
            m_bAsync = bAsync;
        }

        #region 受信データ処理

        protected virtual byte[] GetTempData()
        {
            return m_abyTempData;
        }

        protected virtual int GetTempDataSize()
        {
            return m_abyTempData.Length;
        }

        #endregion

        /// <summary>
        /// Close処理
        /// </summary>
        public virtual void Close()
        {
            // The suspend flag is raised first. While it is set, CheckPortHandlerInitialized
            // returns quietly instead of reporting missing hardware.
            m_bInitSuspend = true;

            lock (m_lockResponse)
            {
                // Clearing open under m_lockResponse and pulsing wakes one thread waiting on that
                // lock. A thread in WaitDeviceReset leaves its loop once it sees the flag is
                // false.
                m_bOpen = false;
                Monitor.Pulse(m_lockResponse);
            }
            // Listeners are removed before the thread stops, so a run that completes after this
            // notifies nobody.
            m_objInitListener.RemoveRange(0,m_objInitListener.Count);
            //生成したスレッドを終了させ通信排他を解除する
            if (m_InitThread != null)
            {
                m_InitThread.StopThread();
                m_InitThread = null;
            }

            m_PrinterStateCapStruct = null;

            try
            {
                // Removal uses new delegates for the same methods and target, which .NET matches
                // by method and target. Any error here is ignored, including the one raised when
                // no port was ever set.
                m_objPortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
                m_objPortControl.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
            }
            catch (Exception e)
            {
            }
            // With the port reference null again, a later SetPortControl passes its null check and
            // can take a new port and start a new thread.
            m_objPortControl = null;
            m_objConfirmState = null;
        }

        #region CommonInitializatin
        /// <summary>
        /// デバイス初期化
        /// </summary>
        public virtual void InitializeDevice()
        {
            lock (this)
            {
                // Runs a whole initialization on the calling thread, with no reset-counter check,
                // no listener notification and no hand-over to the confirm-state object. The three
                // status words are set to int.MinValue first.
                m_objDeviceInfo.SetASB(int.MinValue);
                m_objDeviceInfo.SetExtASB(int.MinValue);
                m_objDeviceInfo.SetInkASB(int.MinValue);
                Initialize();
            }
        }

        /// <summary>
        /// デバイス初期化
        /// </summary>
        public virtual void InitializeDevice(int iResetCounter, bool bPowerReset)
        {
            lock (m_lockResetCounter)
            {
                if (bPowerReset)
                {
                    // A power counter not above the last one seen means this power event was
                    // already counted, so nothing runs.
                    if (m_iPowerCounter >= iResetCounter)
                    {
                        return;
                    }
                    //リセットされるたびにカウンター情報が変わるためここで計算する
                    int iPowerCounter = iResetCounter;
                    // The gap since the last power counter is added to the reset counter. Example:
                    // reset counter 5, power counter 2, a call with 4 and true. Since 4 > 2, the
                    // counter passed on is 5 + (4 - 2) = 7, and the power counter becomes 4. A
                    // repeated call with 4 then returns above.
                    iResetCounter = m_iResetCounter + (iResetCounter - m_iPowerCounter);
                    m_iPowerCounter = iPowerCounter;
                }
            }
            // Called outside m_lockResetCounter because the overload below takes that lock again
            // and may run a full initialization.
            InitializeDevice(iResetCounter);
        }

        /// <summary>
        /// 取得
        /// デバイス初期化
        /// </summary>
        public virtual int GetResetCounter()
        {
            return m_iResetCounter;
        }

        /// <summary>
        /// デバイス初期化
        /// </summary>
        public virtual void InitializeDevice(int iResetCounter)
        {
            // Counters only move forward. A counter equal to or below the stored one returns at
            // once, so repeated or stale requests do nothing.
            lock (m_lockResetCounter)
            {
                //カウンターの整合性をとる
                if (m_iResetCounter >= iResetCounter)
                {
                    return;
                }
                if (iResetCounter == 0)
                {
                    //ドライバ再起動検知
                    m_bFirstInitialize = true;
                }

                // The counter is stored before the thread check below. A request that finds the
                // thread busy is therefore used up, and only a higher counter can start another
                // run.
                m_iResetCounter = iResetCounter;
            }

            // If the thread is not suspended, nothing more happens here, and the running work is
            // left to finish.
            lock (this)
            {
                //スレッドが停止状態ならスレッドで初期化処理を実行する
                if (m_InitThread.IsSuspend())
                {
                    // Progress and the three status words are reset before the run so that callers
                    // polling CheckInitializeProgress or GetLastASB see a fresh start.
                    m_iInitProgress = 0;
                    m_objDeviceInfo.SetASB(int.MinValue);
                    m_objDeviceInfo.SetExtASB(int.MinValue);
                    m_objDeviceInfo.SetInkASB(int.MinValue);
                    if (m_bCheckDetailInfo)
                    {
                        // Clearing the serial means CheckInfomationFile can only find a file if
                        // ResetAndGetSerialNo reads the serial again during this run. If that read
                        // fails, no stored information is used.
                        m_objDeviceInfo.SetFirmVersion(null);
                        m_objDeviceInfo.SetSerialNo(null);
                    }

                    try
                    {
                        // Runs on the caller's thread. Any exception hands the same counter to the
                        // init thread through ResumeThread, so the attempt is repeated there.
                        Initialize(m_iResetCounter);
                    }
                    catch (Exception e)
                    {
                        if (m_InitThread != null)
                        {
                            m_InitThread.ResumeThread(m_iResetCounter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// デバイス初期化(回復から呼ばれる)
        /// </summary>
        public virtual void InitializeDeviceFromRecovery(int iResetCounter)
        {
            // Same counter gate as InitializeDevice(int).
            lock (m_lockResetCounter)
            {
                //カウンターの整合性をとる
                if (m_iResetCounter >= iResetCounter)
                {
                    return;
                }
                if (iResetCounter == 0)
                {
                    //ドライバ再起動検知
                    m_bFirstInitialize = true;
                }

                m_iResetCounter = iResetCounter;
            }

            lock (this)
            {
                //スレッドが停止状態ならスレッドで初期化処理を実行する
                if (m_InitThread.IsSuspend())
                {
                    m_iInitProgress = 0;
                    m_objDeviceInfo.SetASB(int.MinValue);
                    m_objDeviceInfo.SetExtASB(int.MinValue);
                    m_objDeviceInfo.SetInkASB(int.MinValue);
                    if (m_bCheckDetailInfo)
                    {
                        m_objDeviceInfo.SetFirmVersion(null);
                        m_objDeviceInfo.SetSerialNo(null);
                    }

                    // Unlike InitializeDevice(int), the work is always passed to the init thread
                    // with ResumeThread instead of being run here.
                    m_InitThread.ResumeThread(m_iResetCounter);

                }
            }
        }

        /// <summary>
        /// デバイス情報確認フラグ設定
        /// </summary> 
        public virtual void CheckDetailInformation(bool bFlag)
        {
            // When false, InitializeDevice keeps the stored firmware version and serial number
            // across runs. A known serial then keeps selecting the same properties file.
            m_bCheckDetailInfo = bFlag;
        }

        public virtual void SetDeviceSetting(int iID, object objSetting)
        {
            // Handles IDs 1, 2, 3, 6, 7, 8, 9, 13 and 14; any other ID is ignored. Every handled
            // ID casts the setting to int, so a value that is not a boxed int throws
            // InvalidCastException.
            switch (iID)
            {
                case 1:
                    SetColorSetting((int)objSetting);
                    break;
                case 2:
                    SetLanguageType((int)objSetting);
                    break;
                case 3:
                    SetReceiptPaperSize((int)objSetting);
                    break;
                case 6:
                    SetAutoPowerOff((int)objSetting);
                    break;
                case 7:
                    // ID 7 goes to the abstract SetMemorySwitchSetting, while GetDeviceSetting(7)
                    // returns the device's 8 x 8 memory-switch array, so the two directions carry
                    // different kinds of value.
                    SetMemorySwitchSetting((int)objSetting);
                    break;
                case 8:
                    SetSharpness((int)objSetting);
                    break;
                case 9:
                    SetImageCommType((int)objSetting);
                    break;
                case 13:
                    SetOutputBufferSize((int)objSetting);
                    break;
                case 14:
                    SetDisplayMaxImageSize((int)objSetting);
                    break;
            }
        }

        public virtual object GetDeviceSetting(int iID)
        {
            object objRet = null;
            // Unknown IDs give null. Values for IDs 1 to 9 come from the device information, while
            // IDs 13 and 14 come from this object's own fields.
            switch (iID)
            {
                case 1:
                    objRet = GetColorSetting();
                    break;
                case 2:
                    objRet = GetLanguageType();
                    break;
                case 3:
                    objRet = GetReceiptPaperSize();
                    break;
                case 6:
                    objRet = GetAutoPowerOff();
                    break;
                case 7:
                    objRet = GetMemorySwitch();
                    break;
                case 8:
                    objRet = GetSharpness();
                    break;
                case 9:
                    objRet = GetImageCommType();
                    break;
                case 13:
                    objRet = GetOutputBufferSize();
                    break;
                case 14:
                    objRet = GetDisplayMaxImageSize();
                    break;
            }
            return objRet;
        }

        /// <summary>
        /// メモリスイッチ設定
        /// </summary>
        /// <param name="iMemoryNo">メモリNo. 1～8</param>
        /// <param name="abySetting">8バイトの設定値</param>
        public virtual void SetMemorySwitch(int iMemoryNo, byte[] abySetting)
        {
            // Numbers outside 1 to 8 and rows that are null or not 8 bytes long are ignored
            // without notice.
            if (iMemoryNo < 1 || iMemoryNo > 8)
            {
                return;
            }

            if (abySetting == null || abySetting.Length != 8)
            {
                return;

            }
            for (int i = 0; i < 8; i++)
            {
                // Any byte other than 0x30 or 0x31 is stored as 0x32, the value
                // CreateMemorySwitchCommand treats as "leave unchanged". Example:
                // {0x31,0x30,0x41,...} is stored as 0x31,0x30,0x32,...
                m_abyMemorySwitch[iMemoryNo - 1][i] = abySetting[i];
                //規定の文字以外が入っていたら50にする
                if (m_abyMemorySwitch[iMemoryNo - 1][i] != 0x30 && m_abyMemorySwitch[iMemoryNo - 1][i] != 0x31)
                {
                    m_abyMemorySwitch[iMemoryNo - 1][i] = 0x32;
                }
            }
        }

        /// <summary>
        /// メモリスイッチ設定
        /// </summary>
        /// <param name="iMemoryNo">メモリNo. 1～8</param>
        /// <param name="iSwitchNo">スイッチNo. 1～8</param>
        /// <param name="bOn">ONにするか否か</param>
        public virtual void SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn)
        {
            if (iMemoryNo < 1 || iMemoryNo > 8)
            {
                return;
            }

            if (iSwitchNo < 1 || iSwitchNo > 8)
            {
                return;
            }

            // Switch 1 is the last byte of a row and switch 8 the first. Example: memory 2, switch
            // 1, on sets m_abyMemorySwitch[1][7] to 0x31.
            m_abyMemorySwitch[iMemoryNo - 1][8 - iSwitchNo] = bOn ? ((byte)0x31) : ((byte)0x30);

        }

        /// <summary>
        /// 初期化状態取得
        /// </summary>
        /// <param name="iResetCounter">リセットカウンター</param>
        /// <returns>現在までに実行した初期化処理</returns>
        public virtual int CheckInitializeProgress(int iResetCounter)
        {
            // The value is 0 at the start of a run, 1 after the common steps and 2 after full
            // success. After a failure the sign bit is set, so any negative value means the run
            // stopped.
            return m_iInitProgress;
        }

        public virtual void SetNVImageSetting(string strLogicalName, int iLevel)
        {
            // Both values are read only by CheckNVImageSetting. A null or empty logical name turns
            // the NV image check off entirely.
            m_strLogicalName = strLogicalName;
            m_iNVLevel = iLevel;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public virtual void Initialize(int iResetCounter)
        {
            lock (this)
            {

                // Asks the port to discard held data before the run. A CommControlException from
                // that request is ignored and the run goes on.
                int iCommdataRemove = 3;
                try
                {
                    m_objPortControl.RemoveData(iCommdataRemove, -1, this);
                }
                catch (CommControlException e)
                {
                }

                // An exception from Initialize leaves this method at once. Listeners are then not
                // notified and the confirm-state hand-over is skipped, so both happen only after a
                // completed run.
                Initialize();
                lock (m_objInitListener)
                {
                    if (m_objInitListener.Count > 0)
                    {
                        //後からIndexOutOfRangeExceptionが起きないように最初にリストの数を登録
                        int iMax = m_objInitListener.Count;

                        //初期化完了を通知を送信
                        PrinterInitializeEvent e = new PrinterInitializeEvent();
                        // One event carrying the current reset counter is shared by all listeners,
                        // and the listeners are called in the order they were added.
                        e.SetResetCount(m_iResetCounter);

                        for (int i = 0; i < iMax; i++)
                        {
                            ((NotifyInitComplete)m_objInitListener[i]).Invoke(e);
                        }
                    }
                }

                // The UPOS version property decides the hand-over of the capability struct. An EJ
                // service always gets it once; otherwise it is handed over only when the property
                // is "false". In every case the reference is dropped, so later runs skip this
                // block until Set_service is called again.
                string uposVersion = CommonProperties.GetUposVersion();
                if (m_objConfirmState != null)
                {
                    // The EJ mark is cleared together with the reference, so a later Set_service
                    // with a different service starts without it.
                    if (m_bUseEJ)
                    {
                        try
                        {
                            m_objConfirmState.SetPrinterCapStruct(m_PrinterStateCapStruct);
                        }
                        catch (IllegalParameterException e)
                        {
                        }

                        m_bUseEJ = false;
                        m_objConfirmState = null;
                        return;
                    }
                    // Errors of type IllegalParameterException from the hand-over are ignored; the
                    // reference is dropped either way.
                    if (uposVersion.Equals("false"))
                    {
                        try
                        {
                            m_objConfirmState.SetPrinterCapStruct(m_PrinterStateCapStruct);
                        }
                        catch (IllegalParameterException e)
                        {
                        }

                        m_objConfirmState = null;
                        return;
                    }
                    m_objConfirmState = null;
                }
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected virtual void Initialize()
        {
            // Holds this object's lock for the whole run, so SetPortControl, InitializeDevice and
            // another Initialize wait until it ends.
            lock (this)
            {
                //送信データチェック位置を初期化
                m_iInitProgress = 0;
                try
                {
                    // Handlers are attached only for the run and removed in finally. Between runs,
                    // data and power events from the port do not reach this object, so reply
                    // parsing happens only during a run.
                    m_objPortControl.DataEvent += new CommDataOccurred(CommDataOccurred);
                    m_objPortControl.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
                    m_objPortControl.SetAsyncMode(m_bAsync);
                }
                catch (CommControlException e)
                {
                }

                try
                {
                    // Both reply stores start empty, so a batch wait in CheckPrinterFunction
                    // cannot count answers left over from an earlier run.
                    m_vResponseData.Clear();
                    m_mapResponseInfo.Clear();

                    // Common steps come first: wake-up, reset and serial, peripheral mode, then
                    // device information by query or from the file. InitializePOSPrinter relies on
                    // m_bIsExistSettingFile, which is set here.
                    InitializeCommon();

                    //プリンタ依存機能をremove
                    m_objDeviceInfo.RemoveSlipFunction(int.MinValue);
                    m_objDeviceInfo.RemoveLanguageType(int.MinValue);
                    m_objDeviceInfo.RemoveOtherFunction(int.MinValue);

                    // Progress 1 marks that device information is in place. InitializePOSPrinter
                    // then handles NV images, settings and the final status.
                    m_iInitProgress = 1;
                    InitializePOSPrinter();
                    m_objDeviceInfo.RemoveASB(int.MinValue);
                    m_objDeviceInfo.RemoveExtASB(int.MinValue);
                    m_objDeviceInfo.RemoveInkASB(int.MinValue);
                    // Progress 2 is set only if InitializePOSPrinter returns. On failure the catch
                    // below sets the sign bit: failing in the common steps gives 0x80000000, and
                    // failing in InitializePOSPrinter gives 0x80000001.
                    m_iInitProgress = 2;

                    // m_bFirstInitialize is cleared only after full success, so a failed run sends
                    // the reset sequence again next time. m_bFirstNullDataSend is cleared here
                    // too, so the next run can repeat the null-data wake-up. After a failed run, a
                    // wake-up that already succeeded is skipped.
                    m_bFirstInitialize = false;
                    m_bFirstNullDataSend = false;
                }
                catch (PosControlException e)
                {
                    //中断したフラグをマーク
                    m_iInitProgress |= int.MinValue;
                    //電源切断がある場合取得しているASB情報を削除
                    if (e.ErrorCode != ErrorCode.NoHardware)
                    {
                        // Only a NoHardware error keeps the status words. Any other
                        // PosControlException passes int.MinValue to the three Remove calls before
                        // it is rethrown.
                        m_objDeviceInfo.RemoveASB(int.MinValue);
                        m_objDeviceInfo.RemoveExtASB(int.MinValue);
                        m_objDeviceInfo.RemoveInkASB(int.MinValue);
                    }
                    throw e;
                }
                finally
                {
                    //最後に登録しているヌルデータ分を解除する
                    m_iNullDataSize = 0;

                    // Runs on success and on failure. Pending null bytes are dropped, both reply
                    // stores emptied, the port put back into async mode and the handlers removed,
                    // so every run starts from the same state.
                    m_vResponseData.Clear();
                    m_mapResponseInfo.Clear();

                    try
                    {
                        m_objPortControl.SetAsyncMode(true);

                        m_objPortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
                        m_objPortControl.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
                    }
                    catch (CommControlException e)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 全プリンタ共通初期化処理
        /// </summary>
        protected virtual void InitializeCommon()
        {
            //電源OFF状態からOSに認識させるためOpenしただけではNGになるため、ここでデバイスを起こす必要がある
            SendNullDataAndBufferClearCommand(m_iDisplayMaxImageSize);

            //Openだけだと起きない製品へ対応をする処理
            try
            {
                // Resets the device on the first run, reads status and asks for the serial number.
                // CheckInfomationFile below looks up that serial. The catch rethrows, so any
                // PosControlException ends the common steps here.
                ResetAndGetSerialNo();
            }
            catch (PosControlException e)
            {
                //デバイスにつながっていないエラーが取れたら、上位へ通知
                throw e;
            }

            try
            {
                // The peripheral status-mode exchange runs only when a derived class has supplied
                // all four of its commands. Its errors end the run here as well.
                SendPeripheralASBModeIn();
            }
            catch (PosControlException e)
            {
                //デバイスにつながっていないエラーが取れたら、上位へ通知
                throw e;
            }

            #region 情報取得
            // A properties file for the current serial switches this run to restoring stored
            // information instead of querying the device. A missing serial or any file-system
            // error counts as no file.
            m_bIsExistSettingFile=CheckInfomationFile();
            if (m_bIsExistSettingFile == false)
            {
                //新規取得
                GetDeviceInformation();
                //デバイスのPOSPrinter機能情報取得失敗した場合
                if (!m_bSuccessDeviceInformatino)
                {
                    //realtimeコマンドで取り直す
                    try
                    {
                        // This real-time query runs only when the function query set the failure
                        // flag. It always ends by throwing, and every exception is ignored here,
                        // so only what ConvRealtimeDeviceInformation stored before that remains.
                        GetRealtimeDeviceInformation();
                    }
                    catch (System.Exception e)
                    {
                    }
                }

                // The device check may throw before any function query. The function query fills
                // type, language and other-function bits before the settings steps run.
                // GetPrinterStatus(true) comes last, so the full status, including the extended
                // and ink words, is taken after the settings have been checked and updated.
                CheckMIVOLIXDeviceForPCS();
                CheckPrinterFunction();
                CheckPrinterSetting();
                UpdatePrinterSetting();
                DecidePrinterSetting();

                GetPrinterStatus(true);
            }
            else
            {
                //情報設定のみ
                SetDeviceInfomation();
            }
            #endregion
        }

        /// <summary>
        /// デバイス情報取得
        /// </summary>
        protected virtual void GetDeviceInformation()
        {
        }

        /// <summary>
        /// プリンタリセット
        /// </summary>
        protected virtual void ResetPrinter()
        {
            // Sends the reset sequence only on a first run, meaning after start-up or after the
            // last listener was removed, and never for a display instance. Send errors are
            // ignored.
            if (!m_bFirstInitialize)
            {
                return;
            }
            //表示インスタンス時は送らない
            if (m_bForDisplayInstance)
            {
                return;
            }

            try
            {
                OutputData(m_abyInitCommand, false);
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// 本体情報取得
        /// </summary>
        /// <param name="bFullCheck">プリンタ拡張情報取得有無</param>
        protected virtual void GetPrinterStatus(bool bFullCheck)
        {
            GetPrinterStatus(bFullCheck, 0);
        }

        /// <summary>
        /// 本体情報取得
        /// </summary>
        /// <param name="bFullCheck">プリンタ拡張情報取得有無</param>
        /// <param name="lTimeout">延長タイムアウト時間</param>
        protected virtual void GetPrinterStatus(bool bFullCheck, long lTimeout)
        {
            bool bError = false;

            // Each non-empty status command is sent with its own reply type: 1 for the status
            // word, 2 for the extended word and 3 for the ink word. Only the first request gets
            // the extra timeout, and an empty command array skips that request.
            if (m_abyASBCommand != null && m_abyASBCommand.Length != 0)
            {
                //排他を取ることによってレスポンスを待っているか待っていないかを判定する
                lock (m_lockResponse)
                {
                    // Holding m_lockResponse across the send and the wait keeps other requests
                    // from changing the expected reply type in between. Monitor.Wait inside
                    // WaitResponse releases the lock so the data handler can store the reply and
                    // pulse.
                    try
                    {
                        SetWaitResponceMode(1);
                        OutputData(m_abyASBCommand, true);
                        WaitResponse(1, m_lTimeout + lTimeout);
                    }
                    catch (PosControlException e)
                    {
                        ResetWaitResponceMode();
                        bError = true;
                    }

                    // A send error or a timeout falls back to GetRealtimeStatus. That method
                    // rebuilds the status words from single-byte real-time replies and then throws
                    // an Offline PosControlException, so a failed status request always ends this
                    // method with an exception.
                    if (bError || m_abyResponseData == null)
                    {
                        GetRealtimeStatus();
                    }
                }
            }

            // The extended and ink words are read only when bFullCheck is true, as
            // InitializeCommon passes it. ResetAndGetSerialNo and InitializePOSPrinter pass false.
            if (bFullCheck)
            {
                if (m_abyExtASBCommand != null && m_abyExtASBCommand.Length != 0)
                {
                    lock (m_lockResponse)
                    {
                        try
                        {
                            SetWaitResponceMode(2);
                            OutputData(m_abyExtASBCommand, true);
                            WaitResponse(2, m_lTimeout);
                        }
                        catch (PosControlException e)
                        {
                            ResetWaitResponceMode();
                            bError = true;
                        }

                        if (bError || m_abyResponseData == null)
                        {
                            GetRealtimeStatus();
                        }
                    }
                }

                if (m_abyInkASBCommand != null && m_abyInkASBCommand.Length != 0)
                {
                    lock (m_lockResponse)
                    {
                        try
                        {
                            SetWaitResponceMode(3);
                            OutputData(m_abyInkASBCommand, true);
                            WaitResponse(3, m_lTimeout);
                        }
                        catch (PosControlException e)
                        {
                            ResetWaitResponceMode();
                            bError = true;
                        }

                        if (bError || m_abyResponseData == null)
                        {
                            GetRealtimeStatus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 本体情報取得(リアルタイムコマンド)
        /// </summary>
        protected virtual void GetRealtimeStatus()
        {
            if (m_abyDLEEOTCommand != null && m_abyDLEEOTCommand.Length != 0)
            {
                // All three words restart at 0, and each reply sets back only the bits it covers,
                // so bits no reply covers read as clear.
                m_iASB = 0;
                m_iExtASB = 0;
                m_iInkASB = 0;

                // 8192 is the request type AnalyzeResponseData checks when it sees a single
                // real-time status byte, so only such a byte can answer these requests.
                int iResponseType = 8192;
                int iOptionCommand = 0;

                //コマンドの任意の部分だけ送り、レスポンスが返ってくる箇所を見る
                lock (m_lockResponse)
                {
                    byte[] abyComapreCommand = null;
                    for (int i = 0; i < m_abyDLEEOTSupportFunction.Length; i++)
                    {
                        // A one-byte row uses the 3-byte command with the function number in byte
                        // 2. A two-byte row uses the 4-byte command with its option in byte 3.
                        // Rows of any other length are skipped. Example: row {0x07,0x02} sends
                        // 0x10,0x04,0x07,0x02 and passes option 2 on.
                        if (m_abyDLEEOTSupportFunction[i].Length == 1)
                        {
                            abyComapreCommand = m_abyDLEEOTCommand;
                            iOptionCommand = 0;
                        }
                        else if (m_abyDLEEOTSupportFunction[i].Length == 2)
                        {
                            abyComapreCommand = m_abyDLEEOT2BytesCommand;
                            // The shared command arrays are edited in place, so they keep the last
                            // function and option sent.
                            abyComapreCommand[3] = m_abyDLEEOTSupportFunction[i][1];
                            iOptionCommand = m_abyDLEEOTSupportFunction[i][1];
                        }
                        else
                        {
                            continue;
                        }
                        abyComapreCommand[2] = m_abyDLEEOTSupportFunction[i][0];
                        try
                        {
                            SetWaitResponceMode(iResponseType);
                            // Sent with no select prefix, no pending null bytes and no flow
                            // control, since both flags are false.
                            OutputData(abyComapreCommand, false, -1, false);
                            WaitResponse(iResponseType, m_lTimeout);

                            if (m_abyResponseData == null)
                            {
                                // A timeout here is reported as missing hardware (code 5008). The
                                // final throw of this method reports offline instead.
                                throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware, 5008);
                            }


                            // Only the first reply byte is decoded. The function number and option
                            // choose which status bits it updates.
                            ConvRealtimeStatusToASB(m_abyDLEEOTSupportFunction[i][0], iOptionCommand, m_abyResponseData[0]);
                        }
                        catch (PosControlException e)
                        {
                            // Any failure stops the loop and propagates. Bits already merged stay
                            // in m_iASB but are never passed to SetASB, because the storing lines
                            // below are not reached.
                            ResetWaitResponceMode();
                            //エラーをあげる
                            throw e;
                        }
                    }
                }

                //スリップ状態の取り直し
                if ((m_objDeviceInfo.GetSlipFunction() & 0x01) != 0)
                {
                    // Slip capabilities are folded into the status word whatever the replies said:
                    // slip function 0x01 sets status bit 0x02, and 0x02 sets 0x08.
                    m_iASB |= 0x02;
                }
                if ((m_objDeviceInfo.GetSlipFunction() & 0x02) != 0)
                {
                    m_iASB |= 0x08;
                }
            }

            // Only the status and ink words go to the device information; the extended word is not
            // passed on here.
            m_objDeviceInfo.SetASB(m_iASB);
            m_objDeviceInfo.SetInkASB(m_iInkASB);
            // Reached on every path that did not already throw, so this method always ends with an
            // exception. Callers see the regular request as failed, while the real-time values
            // have already been passed to SetASB and SetInkASB.
            throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);

        }

        /// <summary>
        /// デバイス情報取得(リアルタイムコマンド)
        /// </summary>
        protected virtual void GetRealtimeDeviceInformation()
        {
            // Uses request type 7, so only a header-framed reply parsed by AnalyzeDefineHeader can
            // answer. The command is sent without select prefix or flow control.
            if (m_abyDLEDC4Command != null && m_abyDLEDC4Command.Length != 0)
            {
                //コマンドの任意の部分だけ送り、レスポンスが返ってくる箇所を見る
                lock (m_lockResponse)
                {
                    byte[] abyComapreCommand = null;
                    abyComapreCommand = m_abyDLEDC4Command;
                    try
                    {
                        SetWaitResponceMode(7);
                        OutputData(abyComapreCommand, false, -1, false);
                        WaitResponse(7, m_lTimeout);

                        if (m_abyResponseData == null)
                        {
                            throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware, 5008);
                        }

                        // The reply is applied before the final throw below, so what it sets
                        // survives even though the method fails.
                        ConvRealtimeDeviceInformation(m_abyResponseData);
                    }
                    catch (PosControlException e)
                    {
                        ResetWaitResponceMode();
                        //エラーをあげる
                        throw e;
                    }
                }
            }

            // Reached after a successful parse as well, so this method always ends with an
            // exception. InitializeCommon ignores all exceptions from it.
            throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
        }

        /// <summary>
        /// リアルタイムコマンドでのステータス取得結果を標準統一ステータスへ統一して格納
        /// </summary>
        protected virtual void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
        {
            // Each case sets or clears only its own bits and leaves the rest of the word
            // unchanged; unlisted function types change nothing. Example: function 3 with reply
            // 0x24 sets 0x00040000 and 0x00200000 and clears 0x00080000 and 0x00400000.
            switch (iFunctionType)
            {
                // Function 1: reply bits 0x04, 0x08 and 0x40 go to 0x04000000, 0x08000000
                // (ASB_OFFLINE) and 0x00020000 (ASB_FEED_BUTTON).
                case 1:
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x04000000;
                    }
                    else
                    {
                        m_iASB &= ~0x04000000;
                    }

                    if ((bData & 0x08) != 0)
                    {
                        m_iASB |= 0x08000000;
                    }
                    else
                    {
                        m_iASB &= ~0x08000000;
                    }

                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x00020000;
                    }
                    else
                    {
                        m_iASB &= ~0x00020000;
                    }
                    break;

                // Function 2: reply bits 0x04 and 0x08 go to 0x20000000 (ASB_COVER) and 0x40000000
                // (ASB_PAPERFEED).
                case 2:
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x20000000;
                    }
                    else
                    {
                        m_iASB &= ~0x20000000;
                    }

                    if ((bData & 0x08) != 0)
                    {
                        m_iASB |= 0x40000000;
                    }
                    else
                    {
                        m_iASB &= ~0x40000000;
                    }

                    break;

                // Function 3: reply bits 0x04, 0x08, 0x20 and 0x40 go to ASB_MECHANICAL,
                // ASB_AUTOCUTTER, ASB_UNRECOVERABLE and ASB_AUTORECOVERED.
                case 3:
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x00040000;
                    }
                    else
                    {
                        m_iASB &= ~0x00040000;
                    }

                    if ((bData & 0x08) != 0)
                    {
                        m_iASB |= 0x00080000;
                    }
                    else
                    {
                        m_iASB &= ~0x00080000;
                    }

                    if ((bData & 0x20) != 0)
                    {
                        m_iASB |= 0x00200000;
                    }
                    else
                    {
                        m_iASB &= ~0x00200000;
                    }

                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x00400000;
                    }
                    else
                    {
                        m_iASB &= ~0x00400000;
                    }

                    break;

                // Function 4: reply bits 0x04, 0x08, 0x20 and 0x40 go to ASB_RECNEAREMPTY,
                // ASB_WAITINSERTION, ASB_RECEMPTY and ASB_WAITREMOVAL.
                case 4:
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x0100;
                    }
                    else
                    {
                        m_iASB &= ~0x0100;
                    }

                    if ((bData & 0x08) != 0)
                    {
                        m_iASB |= 0x0200;
                    }
                    else
                    {
                        m_iASB &= ~0x0200;
                    }

                    if ((bData & 0x20) != 0)
                    {
                        m_iASB |= 0x0400;
                    }
                    else
                    {
                        m_iASB &= ~0x0400;
                    }

                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x0800;
                    }
                    else
                    {
                        m_iASB &= ~0x0800;
                    }

                    break;

                // Function 5: reply bits 0x04, 0x20 and 0x40 go to 0x0001, 0x2000 and 0x4000
                // (ASB_SELECTSLIP, ASB_SLPNEAREMPTY, ASB_BOF).
                case 5:
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x0001;
                    }
                    else
                    {
                        m_iASB &= ~0x0001;
                    }

                    if ((bData & 0x20) != 0)
                    {
                        m_iASB |= 0x2000;
                    }
                    else
                    {
                        m_iASB &= ~0x2000;
                    }

                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x4000;
                    }
                    else
                    {
                        m_iASB &= ~0x4000;
                    }

                    break;

                // Function 6: reply bits 0x04 and 0x40 go to 0x0004 and 0x0040 (ASB_SelectVali and
                // ASB_EJECTION).
                case 6:
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x0004;
                    }
                    else
                    {
                        m_iASB &= ~0x0004;
                    }

                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x0040;
                    }
                    else
                    {
                        m_iASB &= ~0x0040;
                    }

                    break;

                case 7:
                    // Function 7 writes the ink word instead, and only for options 1 and 2. Option
                    // 1 maps reply bits 0x04, 0x08, 0x20 and 0x40 to ink bits 0x0100, 0x0200,
                    // 0x0400 and 0x2000.
                    if (iOptionCommand == 0x01)
                    {
                        if ((bData & 0x04) != 0)
                        {
                            m_iInkASB |= 0x0100;
                        }
                        else
                        {
                            m_iInkASB &= ~0x0100;
                        }

                        if ((bData & 0x08) != 0)
                        {
                            m_iInkASB |= 0x0200;
                        }
                        else
                        {
                            m_iInkASB &= ~0x0200;
                        }

                        if ((bData & 0x20) != 0)
                        {
                            m_iInkASB |= 0x0400;
                        }
                        else
                        {
                            m_iInkASB &= ~0x0400;
                        }

                        if ((bData & 0x40) != 0)
                        {
                            m_iInkASB |= 0x2000;
                        }
                        else
                        {
                            m_iInkASB &= ~0x2000;
                        }
                    }
                    else if (iOptionCommand == 0x02)
                    {
                        // Option 2 maps reply bits 0x04, 0x08 and 0x20 to ink bits 0x0001, 0x0002
                        // and 0x0800. Any other option leaves the ink word unchanged.
                        if ((bData & 0x04) != 0)
                        {
                            m_iInkASB |= 0x0001;
                        }
                        else
                        {
                            m_iInkASB &= ~0x0001;
                        }

                        if ((bData & 0x08) != 0)
                        {
                            m_iInkASB |= 0x0002;
                        }
                        else
                        {
                            m_iInkASB &= ~0x0002;
                        }

                        if ((bData & 0x20) != 0)
                        {
                            m_iInkASB |= 0x0800;
                        }
                        else
                        {
                            m_iInkASB &= ~0x0800;
                        }
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// デバイス情報をリアルタイムコマンドで取得した情報を統一情報へ統一して格納
        /// </summary>
        /// <param name="abyData"></param>
        protected virtual void ConvRealtimeDeviceInformation(byte[] abyData)
        {
            ByteArray byteArray = null;
            byte[] abyOutPutData = null;
            int iCount = 0;

            // Needs at least two bytes, and the first two must be 0x37 and 0x55; anything else is
            // ignored without a change.
            if ((abyData != null) && (abyData.Length > 1))
            {
                //ヘッダ取得
                if (abyData[0] != 0x37 || abyData[1] != 0x55)
                {
                    return;
                }
                // Fields start after the two header bytes. The loop stops at the end of the data
                // or at a 0x00 that begins a field.
                iCount = 2;
                while (abyData.Length > iCount && abyData[iCount] != 0x00)
                {
                    byteArray = new ByteArray();
                    for (; iCount < abyData.Length; iCount++)
                    {
                        // A field ends at 0x1d or 0x00, and the separator itself is skipped.
                        // Example: 37 55 30 30 35 38 1D 00 gives one field 30 30 35 38, then stops
                        // at the 00.
                        if ((abyData[iCount] == 0x1d) || (abyData[iCount] == 0x00))
                        {
                            iCount++;
                            break;
                        }
                        byteArray.Append(abyData[iCount]);
                    }
                    abyOutPutData = byteArray.GetBytes();
                    byteArray = null;
                    // A field starting with 0x30 0x30 carries the paper width in the rest of its
                    // bytes. In the example above, "58" is passed to SetRealtimePaperWidth, which
                    // is an empty hook here.
                    if ((abyOutPutData.Length >= 2) && (abyOutPutData[0] == 0x30 && abyOutPutData[1] == 0x30))
                    {
                        string strPaperWidth = ByteArrayToString(abyOutPutData, 2);
                        SetRealtimePaperWidth(strPaperWidth);
                    }
                }
            }
        }

        /// <summary>
        /// リアルタイムコマンドでのデバイス情報取得結果を標準統一情報へ統一して格納
        /// </summary>
        protected virtual void SetRealtimePaperWidth(string strPaperWidth)
        {
        }

        /// <summary>
        /// バイトデータから文字列データへの変換
        /// </summary>
        /// <param name="abyData"></param>
        /// <param name="iStartIndex"></param>
        /// <returns></returns>
        protected virtual string ByteArrayToString(byte[] abyData, int iStartIndex)
        {
            return ByteArrayToString(abyData, iStartIndex, -1);
        }

        /// <summary>
        /// バイトデータから文字列データへの変換
        /// </summary>
        /// <param name="abyData"></param>
        /// <param name="iStartIndex"></param>
        /// <param name="iLength"></param>
        /// <returns></returns>
        protected virtual string ByteArrayToString(byte[] abyData, int iStartIndex, int iLength)
        {
            string strString = "";
            // -1 means "to the end of the array". Example: {0x30,0x30,0x35,0x38} from index 2
            // gives length 2 and the string "58".
            if (iLength == -1)
            {
                iLength = abyData.Length - iStartIndex;
            }

            // A negative start, a non-positive length, a range past the end, or an array under 2
            // bytes gives "".
            if ((abyData != null) && (abyData.Length > 1) 
                &&  (iStartIndex >= 0) && (iLength > 0)
                && (iStartIndex + iLength <= abyData.Length))
            {
                for (int i = 0; i < iLength; i++)
                {
                    // Each byte becomes the char with the same code, so values above 0x7F map to
                    // the U+0080 to U+00FF range.
                    strString = strString + ((char)abyData[iStartIndex + i]).ToString();
                }
            }
            return strString;
        }

        /// <summary>
        /// 対応デバイスかどうかをチェック
        /// </summary>
        protected virtual void CheckMIVOLIXDevice()
        {
            byte[] abyCommand = new byte[] { 0x1d, 0x49, 0x04 };

            // The query is skipped once any custom ID other than int.MinValue is known, so it runs
            // at most until the first value is stored.
            if (m_objDeviceInfo.GetCustomID() != System.Int32.MinValue)
            {
                return;
            }

            lock (m_lockResponse)
            {
                try
                {
                    // Request type 5 accepts one bare byte caught by AnalyzeGSI. The command goes
                    // out with the select prefix and flow control.
                    SetWaitResponceMode(5);
                    OutputData(abyCommand, true);
                    WaitResponse(5, m_lTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    //エラーをあげる
                    throw e;
                }

                // A timeout is reported as Failure, which the caller can tell apart from the
                // illegal-device error below.
                if (m_abyResponseData == null)
                {
                    throw new PosControlException("No response from the device.", ErrorCode.Failure, 0);
                }

                //ポートはあっているが別の機種?
                if (m_abyResponseData[0] != 0x00)
                {
                    //エラーを通知する
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                        ErrorCode.Illegal, 1001);
                }

                // Reached only for a 0x00 reply, so the stored custom ID is 0. Any other byte
                // threw above as an illegal port or device (code 1001) and left the custom ID
                // unset.
                m_objDeviceInfo.SetCustomID(m_abyResponseData[0] & 0xff);
            }
        }

        /// <summary>
        /// 対応デバイスかどうかをチェック
        /// </summary>
        protected virtual void CheckMIVOLIXDeviceForPCS()
        {
            // Does nothing unless the device-check flag is true; nothing in this class sets it.
            if (!m_bCheckMIVOLIXDevice)
            {
                return;
            }
            int iRet = 0;

            // Asks the port handler for a value. Only a 4-byte answer is read; any other length
            // leaves the result at 0, which ends the check with no action.
            PortHandlerIOStruct ioData = GetPHInfomation.GetDeviceInformation("", 1074003970, m_objPortControl);
            int recvByte = ioData.GetRecvByte();
            byte[] abyRecvData = ioData.GetRecvData();

            //ドライバループバックのため、データがない場合の判定を行う必要がある
            if (recvByte == 4)
            {
                // A 4-byte answer is copied out before decoding.
                byte[] abyData = new byte[recvByte];
                Array.Copy(abyRecvData, 0, abyData, 0, recvByte);

                // The bytes are reversed on big-endian hosts, so the value is always read as
                // little-endian.
                if (!BitConverter.IsLittleEndian)
                {
                    Array.Reverse(abyData);
                }
                iRet = BitConverter.ToInt32(abyData, 0);
            }
            byte[] abyOutput = null;
            // Result 0 or any value above 3 means nothing to do. Result 1 rejects the port as
            // illegal (code 1001). Results 2 and 3 run the custom-ID query and write the outcome
            // back to the port handler.
            switch (iRet)
            {
                case 0:
                    break;
                // For result 1 the port handler is not written to; the exception goes straight to
                // the caller.
                case 1:
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                      ErrorCode.Illegal, 1001);
                case 2:
                case 3:
                    // Success leaves four zero bytes to write back.
                    try
                    {
                        CheckMIVOLIXDevice();
                        abyOutput = new byte[4];
                    }
                    catch (PosControlException e)
                    {
                        if ((m_objDeviceInfo.GetCustomID() == 0) ||
                            ((m_abyResponseData != null) && (m_abyResponseData.Length < 20)))
                        {
                            // On failure the value written back is 1 when the custom ID is 0 or
                            // the reply is shorter than 20 bytes, and 3 otherwise. The exception
                            // still reaches the caller after finally runs.
                            abyOutput = new byte[] { 1, 0, 0, 0 };
                            throw e;
                        }
                        else
                        {
                            abyOutput = new byte[] { 3, 0, 0, 0 };
                            throw e;
                        }
                    }
                    finally
                    {
                        // Runs after both success and failure, so the port handler always gets the
                        // outcome of a result 2 or 3 check.
                        GetPHInfomation.SetDeviceInformation("", abyOutput, 1610874882, m_objPortControl);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// プリンタ機能取得(専用コマンド)
        /// </summary>
        protected virtual void CheckPrinterFunctionDivided()
        {
            DateTime checktime = System.DateTime.Now;
            long checkpoint = checktime.Ticks / 10000;

            // Sends one function request at a time and waits for each reply, unlike
            // CheckPrinterFunction, which batches them. Each reply is applied before the next
            // request goes out.
            if (m_abyGSICommand != null && m_abyGSICommand.Length != 0)
            {
                int iResponseType = 5;
                int iRequestFunctionNo = 0x00;
                //通信中に中身を書き換えられないよう排他
                lock (m_lockResponse)
                {
                    for (int i = 0; i < m_abyGSISupportFunction.Length; i++)
                    {
                        // Byte 2 of the shared command is overwritten for each function, so the
                        // array keeps the last number sent. Numbers whose reply type is -1 are
                        // skipped.
                        m_abyGSICommand[2] = m_abyGSISupportFunction[i];
                        iRequestFunctionNo = m_abyGSISupportFunction[i];
                        iResponseType = CheckPrinterFuncResType(iRequestFunctionNo);

                        //制御対象外のコードには対応しない
                        if (iResponseType != -1)
                        {
                            try
                            {
                                SetWaitResponceMode(iResponseType);
                                OutputData(m_abyGSICommand, true);
                                WaitResponse(iResponseType, m_lTimeout);
                            }
                            catch (PosControlException e)
                            {
                                ResetWaitResponceMode();
                                throw e;
                            }
                            // A timeout stops the whole query with Failure. Functions answered
                            // before it have already been applied to the device information.
                            if (m_abyResponseData == null)
                            {
                                //エラーにする
                                throw new PosControlException("PrinterFunction Send", ErrorCode.Failure, 0);
                            }
                            AnalyzePrinterFunction(iRequestFunctionNo, m_abyResponseData);
                        }
                    }
                }
            }

            if (m_abyCustmizeValueCommand != null && m_abyCustmizeValueCommand.Length != 0)
            {
                int iResponseType = 5;
                int iRequestFunctionNo = 0x00;
                //通信中に中身を書き換えられないよう排他
                lock (m_lockResponse)
                {
                    for (int i = 0; i < m_abyCustmizeValueSupportFunction.Length; i++)
                    {
                        // The customize-value command carries the function number at index 6, so
                        // when it is not empty it must be at least 7 bytes long.
                        m_abyCustmizeValueCommand[6] = m_abyCustmizeValueSupportFunction[i];
                        iRequestFunctionNo = m_abyCustmizeValueSupportFunction[i];
                        iResponseType = CheckPrinterFuncResTypeForCustmizeValue(iRequestFunctionNo);

                        //制御対象外のコードには対応しない
                        if (iResponseType != -1)
                        {
                            try
                            {
                                SetWaitResponceMode(iResponseType);
                                OutputData(m_abyCustmizeValueCommand, true);
                                WaitResponse(iResponseType, m_lTimeout);
                            }
                            catch (PosControlException e)
                            {
                                ResetWaitResponceMode();
                                throw e;
                            }
                            // Here a timeout is reported as Timeout, not as Failure as in the
                            // first group.
                            if (m_abyResponseData == null)
                            {
                                //エラーにする
                                throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
                            }
                            AnalyzePrinterFunctionForCustmizeValue(iRequestFunctionNo, m_abyResponseData);

                        }
                    }
                }
            }

            //監査帳票ステータス操作要求機能を設定する
            if ((m_objDeviceInfo.GetOtherFunction() & 0x00200000) == 0x00200000
                && (m_objDeviceInfo.GetOtherFunction() & 0x2000) == 0x2000
                && (m_objDeviceInfo.GetOtherFunction() & 0x4000) == 0x4000)
            {
                // Buffer clearing is reported only when other-function bits 0x00200000, 0x2000 and
                // 0x4000 are all set. It is never cleared here, so a true value set earlier on the
                // same struct stays true.
                m_PrinterStateCapStruct.SetBufferClearingFunction(true);
            }
        }

        /// <summary>
        /// プリンタ機能取得
        /// </summary>
        protected virtual void CheckPrinterFunction()
        {
            DateTime checktime = System.DateTime.Now;
            long checkpoint = checktime.Ticks / 10000;

            // All requests in a group go out in one write, and the replies are collected in
            // m_vResponseData in arrival order. m_mapResponseInfo maps each function number to its
            // reply type and sets how many replies to wait for.
            if (m_abyGSICommand != null && m_abyGSICommand.Length != 0)
            {
                int iResponseType = 5;
                int iRequestFunctionNo = 0x00;
                //通信中に中身を書き換えられないよう排他
                lock (m_lockResponse)
                {
                    //全コマンド送信しレスポンスをためるバッファ
                    MemoryStream cmdBuffer = new MemoryStream();

                    // Emptying the map first makes the expected count equal to this group's
                    // requests only.
                    m_mapResponseInfo.Clear();
                    //コマンド群の組み立て
                    for (int i = 0; i < m_abyGSISupportFunction.Length; i++)
                    {
                        m_abyGSICommand[2] = m_abyGSISupportFunction[i];
                        iRequestFunctionNo = m_abyGSISupportFunction[i];
                        iResponseType = CheckPrinterFuncResType(iRequestFunctionNo);

                        // 制御対象外のコードには対応しない
                        if (iResponseType != -1)
                        {
                            try
                            {
                                // MemoryStream.Write copies the bytes at this moment, so changing
                                // byte 2 on the next pass does not alter commands already
                                // buffered. A number listed twice makes Hashtable.Add throw
                                // ArgumentException, which the IOException catch does not handle,
                                // so the support list must not contain duplicates.
                                cmdBuffer.Write(m_abyGSICommand, 0, m_abyGSICommand.Length);

                                // ※ここで登録する情報は、送信するプリンタ機能コマンドBYTE(0x1d,0x49,xx)のXX値
                                m_mapResponseInfo.Add(m_abyGSISupportFunction[i], iResponseType);
                            }
                            catch (IOException e)
                            {
                            }

                        }
                    }
                    m_vResponseData.Clear();
                    // Sent with the select prefix and flow control, then awaited as a batch.
                    // WaitResponse returns once the reply count reaches the map count or the
                    // timeout passes.
                    OutputData(cmdBuffer.ToArray(), true);
                    WaitResponse(m_mapResponseInfo, m_lTimeout);
                    // Any missing reply fails the whole group with Failure. The filled map and
                    // replies stay behind until the finally in Initialize clears them.
                    if (m_vResponseData.Count != m_mapResponseInfo.Count)
                    {
                        throw new PosControlException("PrinterFunction Send", ErrorCode.Failure, 0);
                    }

                    //HashMapにはランダムな値が入っているため正しい順番で取得する
                    byte[] abyCommandCode = new byte[m_mapResponseInfo.Keys.Count];
                    m_mapResponseInfo.Keys.CopyTo(abyCommandCode, 0);

                    // Keys are boxed bytes, so they copy into a byte array. Sorting gives the
                    // function numbers in ascending order, because Hashtable enumeration order is
                    // not defined.
                    Array.Sort(abyCommandCode);

                    //蓄えていたレスポンスを解析
                    for (int i = 0; i < m_vResponseData.Count; i++)
                    {
                        // The i-th smallest number is paired with the i-th reply. Example: with
                        // the default list {0x01,0x02,0x03}, sent in that order, the first reply
                        // is read as 0x01, the second as 0x02 and the third as 0x03.
                        AnalyzePrinterFunction(abyCommandCode[i], (byte[])m_vResponseData[i]);
                    }

                    // Clearing the map matters: while it is non-empty, AnalyzeResponseData appends
                    // replies that match no single request to m_vResponseData instead of dropping
                    // them.
                    m_mapResponseInfo.Clear();
                    m_vResponseData.Clear();
                }
            }

            // Same batch pattern for the customize-value requests, each expected as a type 7 reply
            // in this class.
            if (m_abyCustmizeValueCommand != null && m_abyCustmizeValueCommand.Length != 0)
            {
                int iResponseType = 5;
                int iRequestFunctionNo = 0x00;
                //通信中に中身を書き換えられないよう排他
                lock (m_lockResponse)
                {
                    //全コマンド送信しレスポンスをためるバッファ
                    MemoryStream cmdBuffer = new MemoryStream();

                    m_mapResponseInfo.Clear();
                    //コマンド群の組み立て
                    for (int i = 0; i < m_abyCustmizeValueSupportFunction.Length; i++)
                    {
                        m_abyCustmizeValueCommand[6] = m_abyCustmizeValueSupportFunction[i];
                        iRequestFunctionNo = m_abyCustmizeValueSupportFunction[i];
                        iResponseType = CheckPrinterFuncResTypeForCustmizeValue(iRequestFunctionNo);

                        // 制御対象外のコードには対応しない
                        if (iResponseType != -1)
                        {
                            try
                            {
                                cmdBuffer.Write(m_abyCustmizeValueCommand, 0, m_abyCustmizeValueCommand.Length);

                                m_mapResponseInfo.Add(m_abyCustmizeValueSupportFunction[i], iResponseType);
                            }
                            catch (IOException e)
                            {
                            }

                        }
                    }
                    m_vResponseData.Clear();
                    // A group with no usable numbers still writes an empty buffer, and the wait
                    // returns at once because the map is empty.
                    OutputData(cmdBuffer.ToArray(), true);
                    WaitResponse(m_mapResponseInfo, m_lTimeout);
                    if (m_vResponseData.Count != m_mapResponseInfo.Count)
                    {
                        throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
                    }

                    //HashMapにはランダムな値が入っているため正しい順番で取得する
                    byte[] abyCommandCode = new byte[m_mapResponseInfo.Keys.Count];
                    m_mapResponseInfo.Keys.CopyTo(abyCommandCode, 0);

                    Array.Sort(abyCommandCode);

                    //蓄えていたレスポンスを解析
                    for (int i = 0; i < m_vResponseData.Count; i++)
                    {
                        AnalyzePrinterFunctionForCustmizeValue(abyCommandCode[i], (byte[])m_vResponseData[i]);
                    }

                    m_mapResponseInfo.Clear();
                    m_vResponseData.Clear();
                }
            }

            //監査帳票ステータス操作要求機能を設定する
            if ((m_objDeviceInfo.GetOtherFunction() & 0x00200000) == 0x00200000
                && (m_objDeviceInfo.GetOtherFunction() & 0x2000) == 0x2000
                && (m_objDeviceInfo.GetOtherFunction() & 0x4000) == 0x4000)
            {
                // Same rule as in CheckPrinterFunctionDivided, applied after both groups have been
                // analyzed.
                m_PrinterStateCapStruct.SetBufferClearingFunction(true);
            }
        }

        /// <summary>
        /// レスポンスタイプを取得
        /// </summary>
        /// <param name="iFunctionType"></param>
        protected virtual int CheckPrinterFuncResType(int iFunctionType)
        {
            // Maps a function number to the reply type the parser will report. 0x01 to 0x04 are
            // answered with one bare byte (5), 0x21 and 0x24 with a header mapped to 6, and 0x41
            // and 0x43 to 0x45 with a header mapped to 8. All other numbers, including 0x20, 0x22,
            // 0x23 and 0x42, give -1 and are never requested.
            int iResponseType = -1;

            switch (iFunctionType)
            {
                //デバイスタイプ
                //デバイス言語
                //オプション機能情報
                //デバイス型式情報
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x04:
                    iResponseType = 5;
                    break;
                //デバイスタイプ
                //デバイスタイプ拡張情報
                case 0x21:
                case 0x24:
                    iResponseType = 6;
                    break;
                //ファーム型式
                //シリアル番号
                case 0x41:
                case 0x43:
                case 0x44:
                case 0x45:
                    iResponseType = 8;
                    break;
                case 0x20:
                case 0x22:
                case 0x23:
                case 0x42:
                    break;

                default:
                    break;
            }

            return iResponseType;
        }

        /// <summary>
        /// レスポンスタイプを取得(customize value)
        /// </summary>
        /// <param name="iFunctionType"></param>
        protected virtual int CheckPrinterFuncResTypeForCustmizeValue(int iFunctionType)
        {
            // Every customize-value function is expected as a type 7 reply, so none is ever
            // skipped.
            int iResponseType = 7;
            return iResponseType;
        }

        /// <summary>
        /// プリンタ機能解析
        /// 取得した情報からデバイス情報をセットする
        /// </summary>
        protected virtual void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
        {
            try
            {
                // Type 5 replies are the single byte itself. Header replies still hold their
                // header at index 0 and the 0x00 end byte at the last index, which is why the
                // loops and strings below skip both.
                switch (iFunctionType)
                {
                    case 0x01:
                        // Functions 0x01 and 0x04 store their byte as 0 to 255.
                        m_objDeviceInfo.SetDeviceID(abyData[0] & 0xff);
                        break;
                    case 0x02:
                        m_objDeviceInfo.SetTypeID(abyData[0] & 0xff);
                        CheckTypeID(m_objDeviceInfo.GetTypeID());
                        // The raw type byte is also handed to the port handler under the key this
                        // class names INFO_PRINTER_TYPE_ID.
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.2",
                            (int)abyData[0], 1611071502, m_objPortControl);
                        break;
                    case 0x03:
                        m_objDeviceInfo.SetFirmID(abyData[0] & 0xff);
                        AnalyzeFirmwareVersionByID();
                        break;
                    case 0x04:
                        m_objDeviceInfo.SetCustomID(abyData[0] & 0xff);
                        break;
                    case 0x21:
                        // Type info is rebuilt from byte 2 up to the byte before the end, least
                        // significant byte first. Example: reply {0x3d,0x21,0x02,0x01,0x00} gives
                        // 0x0102.
                        m_objDeviceInfo.SetTypeInfo(0);
                        for (int i = 2; i < (abyData.Length - 1); i++)
                        {
                            long temp = ((abyData[i] & 0xff) << (8 * (i - 2)));
                            m_objDeviceInfo.SetTypeInfo(m_objDeviceInfo.GetTypeInfo() | temp);
                        }
                        CheckTypeInfo(m_objDeviceInfo.GetTypeInfo());

                        // CheckTypeInfo may change other-function bit 0x08000000, so the derived
                        // offline setting is refreshed right after it.
                        InitializeOfflineCommandExecuteSetting();

                        // Published twice under the INFO_PRINTER_TYPEINFO key, once as the full
                        // long and once cut to int.
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.33",
                            m_objDeviceInfo.GetTypeInfo(), 1611071501, m_objPortControl);
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.33",
                            (int)m_objDeviceInfo.GetTypeInfo(), 1611071501, m_objPortControl);

                        break;
                    case 0x24:
                        int iDeviceID = 0;
                        // Read as ASCII decimal digits between the header bytes and the end byte.
                        // Example: {0x3d,0x24,0x31,0x32,0x00} gives 12.
                        for (int i = 2; i < (abyData.Length - 1); i++)
                        {
                            iDeviceID = iDeviceID * 10 + ((abyData[i] & 0xff) - 0x30);
                        }
                        // Stored apart from the 0x01 device ID, so the two values do not overwrite
                        // each other.
                        m_objDeviceInfo.SetDeviceID36(iDeviceID);
                        break;
                    case 0x41:
                        // String replies drop the first byte and the end byte, and each byte
                        // becomes the char of the same code. Example: {0x5f,0x41,0x42,0x00} gives
                        // "AB".
                        char[] abyCharArrayFirm = new char[abyData.Length];
                        abyData.CopyTo(abyCharArrayFirm,0);
                        m_objDeviceInfo.SetFirmVersion(new string(abyCharArrayFirm,1, abyData.Length - 2));
                        // The firmware string is stored before the hook runs, so an override can
                        // read it.
                        AnalyzeFirmwareVersionByString();
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.65",
                            m_objDeviceInfo.GetFirmVersion(), 1611071503, m_objPortControl);
                        break;
                    case 0x42:
                        char[] abyCharArrayManufacturerName = new char[abyData.Length];
                        abyData.CopyTo(abyCharArrayManufacturerName,0);
                        m_objDeviceInfo.SetManufacturerName(new string(abyCharArrayManufacturerName,1, abyData.Length - 2));
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.66",
                            m_objDeviceInfo.GetManufacturerName(), 1611071503, m_objPortControl);
                        break;
                    case 0x43:
                        char[] abyCharArrayDeviceName = new char[abyData.Length];
                        abyData.CopyTo(abyCharArrayDeviceName, 0);
                        m_objDeviceInfo.SetDeviceName(new string(abyCharArrayDeviceName, 1, abyData.Length - 2));
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.67",
                            m_objDeviceInfo.GetDeviceName(), 1611071503, m_objPortControl);
                        break;
                    case 0x44:
                        char[] abyCharArraySerialNo = new char[abyData.Length];
                        abyData.CopyTo(abyCharArraySerialNo,0);
                        m_objDeviceInfo.SetSerialNo(new string(abyCharArraySerialNo,1, abyData.Length - 2));
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.68",
                            m_objDeviceInfo.GetSerialNo(), 1611071503, m_objPortControl);
                        break;
                    case 0x45:
                        char[] abyCharArrayLanguage = new char[abyData.Length];
                        abyData.CopyTo(abyCharArrayLanguage,0);
                        // AnalyzeLanguage gets the bytes as chars of the same code, while the port
                        // handler gets them decoded as UTF-8. Bytes above 0x7F can therefore
                        // differ between the two.
                        AnalyzeLanguage(new string(abyCharArrayLanguage,1, abyData.Length-2));
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.69",
                            new string(System.Text.Encoding.UTF8.GetChars(abyData), 1, abyData.Length - 2), 1611071503, m_objPortControl);
                        break;
                    case 0x20:
                    case 0x22:
                    case 0x23:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a reply too short for the index used, becomes a Failure
                // PosControlException with the original as its inner exception.
                throw new PosControlException("No response from the device.",
                    ErrorCode.Failure, 0, e);
            }
        }

        /// <summary>
        /// プリンタ機能解析(CustmizeValue)
        /// 取得した情報からデバイス情報をセットする
        /// </summary>
        protected virtual void AnalyzePrinterFunctionForCustmizeValue(int iFunctionType, byte[] abyData)
        {
            // Only function 0x0C is handled. If byte 5 is 0x31 it adds other-function bit
            // 0x08000000; if 0x30 it removes it; any other value leaves it unchanged. The raw byte
            // is published either way and the offline setting refreshed. Other function numbers do
            // nothing, and a reply under 6 bytes ends in Failure.
            try
            {
                //用紙有無の使い方
                if (iFunctionType == 0x0C)
                {
                    //ニアエンドセンサ情報
                    if (abyData[5] == 0x31)
                    {
                        m_objDeviceInfo.AddOtherFunction(0x08000000);
                    }
                    else if (abyData[5] == 0x30)
                    {
                        m_objDeviceInfo.RemoveOtherFunction(0x08000000);
                    }
                    GetPHInfomation.SetDeviceInformation("TM.CustomValue.12",
                        (int)abyData[5], 1611071502, m_objPortControl);
                    InitializeOfflineCommandExecuteSetting();
                }
            }
            catch (Exception e)
            {
                throw new PosControlException("No response from the device.",
                    ErrorCode.Failure, 0, e);
            }
        }

        /// <summary>
        /// 機種ID値による情報取得
        /// </summary>
        /// <param name="iTypeID">機種タイプID</param>
        protected virtual void CheckTypeID(int iTypeID)
        {
            // Only adds bits, plus setting the language type to 1 when bit 0x01 is clear. Example:
            // type ID 0x4A sets language 1, adds other-function 0x1000, and adds slip bits 0x08
            // and 0x04.
            if ((iTypeID & 0x01) == 0)
            {
                m_objDeviceInfo.SetLanguageType(1);
            }

            if ((iTypeID & 0x02) != 0)
            {
                m_objDeviceInfo.AddOtherFunction(0x1000);
            }

            if ((iTypeID & 0x08) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x08);
            }

            if ((iTypeID & 0x40) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x04);
            }
        }

        /// <summary>
        /// ハードウェアオプション情報
        /// </summary>
        /// <param name="lTypeInfo"></param>
        protected virtual void CheckTypeInfo(long lTypeInfo)
        {
            // Extends the CheckTypeID rules to the longer type-info word. Type bits 0x10, 0x20,
            // 0x400 and 0x2000 add slip bits 0x10, 0x04, 0x20 and 0x02. Bits 0x100 and 0x200 add
            // other-function bits 0x01 and 0x02.
            if ((lTypeInfo & 0x01) == 0)
            {
                m_objDeviceInfo.SetLanguageType(1);
            }

            if ((lTypeInfo & 0x02) != 0)
            {
                m_objDeviceInfo.AddOtherFunction(0x1000);
            }

            if ((lTypeInfo & 0x08) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x08);
            }

            if ((lTypeInfo & 0x10) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x10);
            }

            if ((lTypeInfo & 0x20) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x04);
            }

            if ((lTypeInfo & 0x100) != 0)
            {
                m_objDeviceInfo.AddOtherFunction(0x01);
            }

            if ((lTypeInfo & 0x200) != 0)
            {
                m_objDeviceInfo.AddOtherFunction(0x02);
            }

            if ((lTypeInfo & 0x400) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x20);
            }

            if ((lTypeInfo & 0x2000) != 0)
            {
                m_objDeviceInfo.AddSlipFunction(0x02);
            }

            if ((lTypeInfo & 0x20000) != 0)
            {
                // Type-info bit 0x20000 turns on the offline-command bit read by
                // m_bOfflineCommandExecuteFunction. Nothing here turns it off.
                m_objDeviceInfo.AddOtherFunction(0x08000000);
            }
        }



        /// <summary>
        /// 言語取得
        /// </summary>
        /// <param name="strLanguage">言語解析値</param>
        protected virtual void AnalyzeLanguage(string strLanguage)
        {
            // Names are checked in a fixed order, ignoring case, and the first match wins.
            // Example: "Japanese, GB18030" gives 2, not 16.
            string strLanguageUpper = strLanguage.ToUpper();

            if (strLanguageUpper.IndexOf("JAPANESE") != -1)
            {
                m_objDeviceInfo.SetLanguageType(2);
            }
            else if (strLanguageUpper.IndexOf("GB2312") != -1)
            {
                m_objDeviceInfo.SetLanguageType(8);
            }
            else if (strLanguageUpper.IndexOf("GB18030") != -1)
            {
                m_objDeviceInfo.SetLanguageType(16);
            }
            else if (strLanguageUpper.IndexOf("BIG-5") != -1)
            {
                m_objDeviceInfo.SetLanguageType(4);
            }
            else if (strLanguageUpper.IndexOf("MULTI FONT") != -1)
            {
                m_objDeviceInfo.SetLanguageType(64);
            }
            else if ((strLanguageUpper.IndexOf("THAI 1 PASS") != -1) ||
                (strLanguageUpper.IndexOf("THAI 3 PASS") != -1) ||
                (strLanguageUpper.IndexOf("VIETNAMESE") != -1))
            {
                m_objDeviceInfo.SetLanguageType(32);
            }
            else
            {
                // Any string matching none of the names gives 1.
                m_objDeviceInfo.SetLanguageType(1);
            }
        }

        /// <summary>
        /// ファームバージョン取得（バイト形式）
        /// </summary>
        protected virtual void AnalyzeFirmwareVersionByID()
        {
        }

        /// <summary>
        /// ファームバージョン取得（文字列形式）
        /// </summary>
        protected virtual void AnalyzeFirmwareVersionByString()
        {
        }

        /// <summary>
        /// プリンタ情報設定
        /// </summary>
        protected virtual void CheckPrinterSetting()
        {
            //メモリスイッチ取得
            CheckMemorySwitch();

            //派生ユーザ設定取得
            CheckUserSetting();

            //派生ファクトリ設定取得
            CheckFactorySetting();
        }

        /// <summary>
        /// メモリスイッチ取得
        /// </summary>
        protected virtual void CheckMemorySwitch()
        {
            // Reads only rows whose device copy still starts with 0x32, so rows already known are
            // not asked for again. m_abyMemSWSupportNo holds 1-based numbers 1 to 8; any other
            // value indexes outside the 8 rows.
            if (m_abyGetMemSWCommand != null && m_abyGetMemSWCommand.Length != 0)
            {
                int iResponseType = 7;
                byte[][] abyCurrentAllMemorySwitch = m_objDeviceInfo.GetMemorySwitch();

                lock (m_lockResponse)
                {
                    int iSupportNo = 0;
                    //初期化で設定変更されていないデータがあったらメモリスイッチ読み出しコマンドを
                    //送る
                    for (int i = 0; i < this.m_abyMemSWSupportNo.Length; i++)
                    {
                        // The supported number is 1-based, and the row index is one less.
                        iSupportNo = this.m_abyMemSWSupportNo[i] - 1;
                        if (abyCurrentAllMemorySwitch[iSupportNo][0] == 0x32)//2
                        {

                            // The row number goes into byte 6 of the shared read command, which
                            // must therefore be at least 7 bytes long.
                            m_abyGetMemSWCommand[6] = m_abyMemSWSupportNo[i];
                            try
                            {
                                SetWaitResponceMode(iResponseType);
                                OutputData(m_abyGetMemSWCommand, true);
                                WaitResponse(iResponseType, m_lTimeout);
                            }
                            catch (PosControlException e)
                            {
                                ResetWaitResponceMode();
                                throw e;
                            }
                            // A reply must be exactly 11 bytes: two leading bytes, eight switch
                            // bytes and the end byte. Any other length stops the run with Failure.
                            if ((m_abyResponseData == null) ||
                                (m_abyResponseData.Length != 11))
                            {
                                throw new PosControlException("MemorySwitch Res",
                                    ErrorCode.Failure, 0);
                            }

                            for (int j = 0; j < 8; j++)
                            {
                                // Bytes 2 to 9 of the reply become the row, in the same order the
                                // device sent them.
                                abyCurrentAllMemorySwitch[iSupportNo][j] = m_abyResponseData[j + 2];
                            }

                            //メモリスイッチ1の値と8の値を保存しておく
                            if (iSupportNo == 0)
                            {
                                // Rows 1 and 8 are also published to the port handler as text.
                                GetPHInfomation.SetDeviceInformation("TM.MemorySwitch.1", new string(System.Text.Encoding.UTF8.GetChars(abyCurrentAllMemorySwitch[iSupportNo]))
                                    , 1611071503, m_objPortControl);
                            }
                            else if (iSupportNo == 7)
                            {
                                GetPHInfomation.SetDeviceInformation("TM.MemorySwitch.8",
                                    new string(System.Text.Encoding.UTF8.GetChars(abyCurrentAllMemorySwitch[iSupportNo])),
                                    1611071503, m_objPortControl);
                            }
                        }
                    }
                    // Written back even when no row was read.
                    m_objDeviceInfo.SetMemorySwitch(abyCurrentAllMemorySwitch);
                }
            }
        }

        /// <summary>
        /// ユーザ設定取得
        /// </summary>
        protected virtual void CheckUserSetting()
        {
        }

        /// <summary>
        /// ファクトリ設定取得
        /// </summary>
        protected virtual void CheckFactorySetting()
        {
        }

        /// <summary>
        /// プリンタ設定更新
        /// </summary>
        protected virtual void UpdatePrinterSetting()
        {
            //ユーザ設定更新
            UpdateUserSetting();

            //ファクトリ設定更新
            UpdateFactorySetting();
        }

        /// <summary>
        /// ユーザ設定更新
        /// </summary>
        protected virtual void UpdateUserSetting()
        {
            // Holds m_lockResponse through mode entry, the write and the reset wait, so no other
            // request can run in between.
            lock (m_lockResponse)
            {
                //メモリスイッチ設定コマンド取得
                byte[] abyMemSWCommand = CreateMemorySwitchCommand();
                //その他設定更新コマンド取得 印刷密度、チェッカー設定
                byte[] abyOtherUserSetting = CreateOtherUserSettingCommand();

                //メモリスイッチ設定、その他設定どちらもない場合
                if (abyMemSWCommand.Length == 0 && abyOtherUserSetting.Length == 0)
                {
                    // Nothing is sent when both the memory-switch and the other-settings commands
                    // are empty.
                    return;
                }

                //ユーザ設定モード開始コマンド
                byte[] abyCommand = new byte[] { 0x1d, 0x28, 0x45, 0x03, 0x00, 0x01, 0x49, 0x4e };
                //ユーザ設定モード終了コマンド
                byte[] abyASBCommand = new byte[] { 0x1d, 0x28, 0x45, 0x04, 0x00, 0x02, 0x4f, 0x55, 0x54 };
                //返答確認
                try
                {
                    // Entering the user-setting mode must be confirmed by a type 7 reply before
                    // any change is sent.
                    SetWaitResponceMode(7);
                    OutputData(abyCommand, true);
                    WaitResponse(7, m_lTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    throw e;
                }
                // Only a 3-byte confirmation is accepted. Otherwise the run stops with Failure and
                // no setting is written.
                if (m_abyResponseData == null ||
                    (m_abyResponseData.Length != 3))
                {
                    throw new PosControlException("UpdateUserSetting Res",
                        ErrorCode.Failure, 0);
                }


                //送信用バッファ
                MemoryStream memoryStreamBuffer = new MemoryStream();
                // Memory switches, other settings and the mode-end command go out in one write,
                // with the mode-end bytes last.
                try
                {
                    memoryStreamBuffer.Write(abyMemSWCommand, 0, abyMemSWCommand.Length);
                    memoryStreamBuffer.Write(abyOtherUserSetting, 0, abyOtherUserSetting.Length);
                    memoryStreamBuffer.Write(abyASBCommand, 0, abyASBCommand.Length);
                }
                catch (IOException e)
                {
                }

                // The offline time restarts at 0, and the online-wait flag is raised before the
                // write. CommPowerOccurred and NotifyPowerResponse clear the flag when an online
                // state is seen.
                m_lOfflineTime = 0;
                m_bWaitingOnline = true;

                // No reply is awaited for the write itself. The next step waits on power state
                // instead.
                OutputData(memoryStreamBuffer.ToArray(), true);

                //デバイスリセット待ち
                WaitDeviceReset();

                //メモリスイッチはデバイスの値を反映させる
                if (abyMemSWCommand.Length != 0)
                {
                    // The stored rows are updated without a new read. For each row already known,
                    // every requested byte that is not 0x32 replaces the stored one. Example:
                    // stored row all 0x30 and requested row seven 0x32 then 0x31 give a stored row
                    // of seven 0x30 then 0x31.
                    int iSupportNo = 0;
                    byte[][] iNewMemory = m_objDeviceInfo.GetMemorySwitch();
                    for (int i = 0; i < this.m_abyMemSWSupportNo.Length; i++)
                    {
                        iSupportNo = this.m_abyMemSWSupportNo[i] - 1;
                        if (iNewMemory[iSupportNo][0] != 0x32)//2
                        {
                            //上位で変更している設定を反映する
                            for (int j = 0; j < 8; j++)
                            {
                                // Rows whose stored copy still starts with 0x32 were never read,
                                // and they are left as they are.
                                if ((m_abyMemorySwitch[iSupportNo][j] != 0x32) &&
                                    (m_abyMemorySwitch[iSupportNo][j] != iNewMemory[iSupportNo][j]))
                                {
                                    iNewMemory[iSupportNo][j] = m_abyMemorySwitch[iSupportNo][j];
                                }
                            }
                        }
                    }
                    m_objDeviceInfo.SetMemorySwitch(iNewMemory);
                }

                // When m_iDefaultMemSwitch is 1, the run ends with Failure after the settings were
                // sent and the reset wait finished.
                if (m_iDefaultMemSwitch == 1)
                {
                    throw new PosControlException("The setting is not supported.",
                        ErrorCode.Failure, 0);
                }
            }
        }

        /// <summary>
        /// メモリスイッチ設定コマンド作成
        /// </summary>
        /// <returns></returns>
        protected virtual byte[] CreateMemorySwitchCommand()
        {
            // At most 8 rows can be listed, one per supported number.
            int[] iModifyItem = new int[8];
            MemoryStream memoryStreamBuffer = new MemoryStream();
            byte[] abyCommand = new byte[0];

            ArraysSupport.FillArray(iModifyItem, 0);

            int iModifyCount = 0;
            int iSupportNo = 0;
            byte[][] abyCurrentAllMemorySwitch = m_objDeviceInfo.GetMemorySwitch();

            for (int i = 0; i < m_abyMemSWSupportNo.Length; i++)
            {
                iSupportNo = this.m_abyMemSWSupportNo[i] - 1;
                // A row is listed when its device copy is known (first byte not 0x32) and some
                // requested byte is neither 0x32 nor equal to the device byte.
                if (abyCurrentAllMemorySwitch[iSupportNo][0] != 0x32)//2
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if ((m_abyMemorySwitch[iSupportNo][j] != 0x32) &&
                            (m_abyMemorySwitch[iSupportNo][j] != abyCurrentAllMemorySwitch[iSupportNo][j]))
                        {
                            iModifyItem[iModifyCount++] = m_abyMemSWSupportNo[i];
                            break;
                        }
                    }
                }
            }


            if (iModifyCount != 0)
            {
                // The length byte counts each row as its number plus 8 switch bytes, plus one. Two
                // rows give 2 x 9 + 1 = 19, and 8 rows give 73, which still fits in the single
                // length byte.
                int iModifyCmdTotalSize = (iModifyCount * (8 + 1) + 1);
                abyCommand = new byte[] { 0x1d, 0x28, 0x45, (byte)iModifyCmdTotalSize, 0x00, 0x03 };
                try
                {
                    memoryStreamBuffer.Write(abyCommand, 0, abyCommand.Length);
                    for (int i = 0; i < iModifyCount; i++)
                    {
                        memoryStreamBuffer.WriteByte((byte)iModifyItem[i]);
                        // The whole requested row is sent, including any 0x32 bytes.
                        memoryStreamBuffer.Write(m_abyMemorySwitch[iModifyItem[i] - 1], 0, m_abyMemorySwitch[iModifyItem[i] - 1].Length);
                    }
                }
                catch (IOException e)
                {
                }
            }
            // An empty array means no row differs, which UpdateUserSetting treats as no
            // memory-switch change.
            return memoryStreamBuffer.ToArray();
        }

        /// <summary>
        /// その他設定コマンド作成
        /// 印刷密度、チェッカー設定など
        /// メモリスイッチ以外すべて
        /// </summary>
        /// <returns></returns>
        protected virtual byte[] CreateOtherUserSettingCommand()
        {
            // This class has no other user settings. Bytes returned by an override are sent inside
            // the same user-setting mode as the memory switches.
            return new byte[0];
        }

        /// <summary>
        /// ファクトリ設定更新
        /// </summary>
        protected virtual void UpdateFactorySetting()
        {
        }

        /// <summary>
        /// プリンタ送信データ設定
        /// </summary>
        protected virtual void DecidePrinterSetting()
        {
        }

        /// <summary>
        /// プリンタ初期化
        /// </summary>
        protected virtual void InitializePOSPrinter()
        {
            // Without a properties file, settings are sent and status is awaited, and the file is
            // saved. With one, settings and status requests go out together and no reply is
            // awaited.
            if (!m_bIsExistSettingFile)
            {
                //NVロゴ描画情報書き込みチェック
                CheckNVImageSetting();
                //初回起動時はそのまま
                SetPrinterSetting();

                //情報取得処理
                long lTimeout = 0;
                if (m_abyPrinterSetting != null)
                {
                    // The status wait is extended by the time it takes to send the settings, plus
                    // 10 s. Example: 500 bytes at 0.2 ms per byte give 100 + 10000 = 10100 ms on
                    // top of m_lTimeout.
                    lTimeout = (int)(m_abyPrinterSetting.Length * m_fBaseTime) + 10000;
                }
                GetPrinterStatus(false, lTimeout);
                // The file is written only on this query path; the restore path never rewrites it.
                // If the status request above fails, GetPrinterStatus throws first and no file is
                // written.
                SaveDeviceInfomationFile();
            }
            else
            {
                //情報ファイルがある場合
                CheckNVImageSetting();
                // The NV image check still runs on this path. Only the settings and the status
                // requests are combined into one write.
                SetPrinterSettingAndGetStatus();
            }

            // The settings are dropped only when this method completes. If a step above throws,
            // they stay and the next run sends them again.
            m_abyPrinterSetting = null;
        }

        /// <summary>
        /// NVロゴ設定処理
        /// </summary>
        protected virtual void CheckNVImageSetting()
        {
            //画像設定取得コマンドとプロパティ情報がなければ処理なし
            if (m_strLogicalName == null || m_strLogicalName.Length == 0 || m_abyGetKeyCodeCommand == null || m_abyGetKeyCodeCommand.Length == 0)
            {
                return;
            }

            // The continue code is sent after each key-code reply, without select prefix or null
            // bytes.
            byte[] abyContinueCode = new byte[] { 0x06 };
            int iInfoRetryCount = 0;
            // lcommWaitTime is 0 in the first round. In the second round it covers sending the NV
            // image command: that command's length times the per-byte time, plus 10 s.
            long lcommWaitTime = 0;
            MemoryStream keycodeBuffer;

            //2回とったら終了
            do
            {
                //リクエストデータ作成
                keycodeBuffer = new MemoryStream();

                lock (m_lockResponse)
                {
                    bool bEndFlag = false;
                    try
                    {
                        // The reply type is set before the send, so a reply arriving before
                        // WaitResponse starts is still kept.
                        SetWaitResponceMode(7);
                        OutputData(m_abyGetKeyCodeCommand, true);
                    }
                    catch (PosControlException e)
                    {
                        ResetWaitResponceMode();
                        throw e;
                    }

                    //キーコードレスポンス取得/キーコード取得後継続応答
                    do
                    {
                        // A timeout leaves the reply null, which fails the check below.
                        WaitResponse(7, m_lTimeout + lcommWaitTime);
                        if ((m_abyResponseData == null) ||
                            (m_abyResponseData.Length < 4) ||
                            (((m_abyResponseData.Length - 4) % 2) != 0))
                        {
                            throw new PosControlException("checkNVImageSetting Res"
                                , ErrorCode.Failure, 0);
                        }
                        // Each reply must be at least 4 bytes long with an even payload of Length
                        // - 4 bytes starting at index 3. Example: an 8-byte reply adds bytes 3 to
                        // 6.
                        keycodeBuffer.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);

                        // Byte 2 equal to 0x40 marks the last key-code reply.
                        if (m_abyResponseData[2] == 0x40)
                        {
                            bEndFlag = true;
                        }

                        try
                        {
                            //継続応答
                            SetWaitResponceMode(7);
                            // A failed continue send is ignored and the loop waits again. A
                            // missing further reply then ends in the Failure thrown above.
                            OutputData(abyContinueCode, false, -1, true);
                        }
                        catch (PosControlException e)
                        {
                            ResetWaitResponceMode();
                        }
                    } while (!bEndFlag);
                }


                // The collected key codes, the logical name and the NV level decide what, if
                // anything, to write. An empty result ends the check.
                byte[] abyNVImageSettintg = (new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv.CheckNVImage()).GetNVImageSetting(m_strLogicalName
                    , keycodeBuffer.ToArray(), m_iNVLevel);
                if (abyNVImageSettintg == null || abyNVImageSettintg.Length == 0)
                {
                    return;
                }

                // Written with a 10 s timeout, the select prefix and flow control.
                OutputData(abyNVImageSettintg, true,10000,true);
                lcommWaitTime = (int)(abyNVImageSettintg.Length * m_fBaseTime) + 10000;
                // Runs at most two rounds, so the key codes are read again once after the first
                // write.
                iInfoRetryCount++;
            }
            while (iInfoRetryCount < 2);
        }

        /// <summary>
        /// オフライン設定
        /// ネットワーク対応時のコール関数
        /// </summary>
        protected virtual void SetOfflineResponse()
        {
            // Nothing is sent unless an offline-response setting was configured.
            if (m_abyOfflineResponseSetting == null || m_abyOfflineResponseSetting.Length == 0)
            {
                return;
            }

            OutputData(m_abyOfflineResponseSetting, true);
        }

        /// <summary>
        /// プリンタ設定
        /// </summary>
        protected virtual void SetPrinterSetting()
        {
            MemoryStream memoryStreamBuffer = new MemoryStream();

            try
            {
                // Builds one write in this order: the offline-response setting, each non-empty row
                // of m_abySettingCommand, then the caller's printer settings.
                if (m_abyOfflineResponseSetting != null && m_abyOfflineResponseSetting.Length != 0)
                {
                    memoryStreamBuffer.Write(m_abyOfflineResponseSetting, 0, m_abyOfflineResponseSetting.Length);
                }

                if (m_abySettingCommand != null && m_abySettingCommand.Length != 0)
                {
                    int iSettingResponseJ = m_abySettingCommand.Length;
                    for (int j = 0; j < iSettingResponseJ; j++)
                    {
                        if ((m_abySettingCommand[j] != null) && (m_abySettingCommand[j].Length != 0))
                        {
                            memoryStreamBuffer.Write(m_abySettingCommand[j], 0, m_abySettingCommand[j].Length);
                        }
                    }
                }

                if (m_abyPrinterSetting != null && m_abyPrinterSetting.Length != 0)
                {
                    memoryStreamBuffer.Write(m_abyPrinterSetting, 0, m_abyPrinterSetting.Length);
                }
            }
            catch (IOException e)
            {
            }

            if (memoryStreamBuffer.Length > 0)
            {
                // Nothing is written when all parts are empty. No reply is awaited, and errors
                // from OutputData reach the caller.
                OutputData(memoryStreamBuffer.ToArray(), true);
            }
        }
        #endregion

        #region 入出力処理
        /// <summary>
        /// データ送信
        /// </summary>
        /// <param name="abyData"></param>
        protected virtual void OutputData(byte[] abyData, bool bFlow)
        {
            // This overload always adds the select prefix and any pending null bytes. Its bool is
            // the flow-control flag, not the prefix flag.
            OutputData(abyData, true, -1, bFlow);
        }

        /// <summary>
        /// データ送信
        /// </summary>
        /// <param name="abyData"></param>
        /// <param name="bAddSelect"></param>
        /// <param name="lTimeout"></param>
        protected virtual void OutputData(byte[] abyData, bool bAddSelect, long lTimeout, bool bFlow)
        {
            // Without the prefix, the buffer is a plain copy of the data.
            byte[] abyBuffer = new byte[abyData.Length];
            int iSkipSize = 0;

            //ヌルデータ処理
            if (bAddSelect)
            {
                if (GetNullDataSize() > 0)
                {
                    iSkipSize += GetNullDataSize();
                    m_iNullDataSize = 0;
                }
                // With the prefix, the layout is: pending null bytes, the select command, then the
                // data. Example: 3 pending null bytes, the 3-byte select command and 5 data bytes
                // give 11 bytes, 00 00 00 1B 3D 01 followed by the data. The pending count is
                // zeroed above, so those null bytes go out only once.
                abyBuffer = new byte[abyData.Length + iSkipSize + m_abySelectDeviceCommand.Length];
                for (int i = 0; i < abyBuffer.Length; i++)
                {
                    abyBuffer[i] = 0x00;
                }

                // The select command starts right after the null bytes, and the data follows it.
                Array.Copy(m_abySelectDeviceCommand, 0, abyBuffer, iSkipSize, m_abySelectDeviceCommand.Length);
                iSkipSize += m_abySelectDeviceCommand.Length;
            }

            Array.Copy(abyData, 0, abyBuffer, iSkipSize, abyData.Length);

            // In sync mode the chunked writer handles the write, and it takes the timeout as an
            // overall deadline.
            if (!m_bAsync)
            {
                OutputDataSync(abyBuffer, lTimeout, bFlow);
                return;
            }

            int iFlow = 1;
            if (!bFlow)
            {
                iFlow = 0;
            }

            try
            {
                // -1 passes "no timeout" to the port; any other value is cut to int.
                if (lTimeout == -1)
                {
                    m_objPortControl.WritePort(abyBuffer, abyBuffer.Length, GetOutputBufferSize(), 0, iFlow, -1, this);
                }
                else
                {
                    m_objPortControl.WritePort(abyBuffer, abyBuffer.Length, GetOutputBufferSize(), 0, iFlow, (int)lTimeout, this);
                }
            }
            catch (CommControlException e)
            {
                // Any port error becomes an Offline PosControlException, and the port's own error
                // detail is dropped.
                throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
            }
        }

        /// <summary>
        /// データ送信(同期処理)
        /// </summary>
        /// <param name="abyData"></param>
        /// <param name="lTimeout"></param>
        protected virtual void OutputDataSync(byte[] abyData, long lTimeout, bool bFlow)
        {
            // Flow control is passed as 1 or 0, the same way as in the async path.
            int iFlow = 1;
            if (!bFlow)
            {
                iFlow = 0;
            }

            // Times are in milliseconds from DateTime ticks. The deadline is compared only after a
            // write that sends nothing, so writes that make progress keep going past it. With
            // lTimeout -1 the deadline is the start time, so the first zero-length write after the
            // clock moves on ends the loop.
            long lCheckTime = System.DateTime.Now.Ticks / 10000;
            long lTimeoutTime = lCheckTime + lTimeout;
            if (lTimeout == -1)
            {
                lTimeoutTime = lCheckTime;
            }

            int iResultSize = 0;
            int iSendSizeTotal = 0;
            do
            {
                try
                {
                    // Each call writes from the first unsent byte and returns how many bytes went
                    // out.
                    iResultSize = m_objPortControl.WritePortSync(abyData, iSendSizeTotal, abyData.Length - iSendSizeTotal, iFlow, this);
                    iSendSizeTotal += iResultSize;
                    if (iSendSizeTotal == abyData.Length)
                    {
                        break;
                    }
                }
                catch (CommControlException e)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                //ハングしている可能性があるため
                if (iResultSize == 0)
                {
                    // Only a write that sent nothing refreshes the time used in the loop
                    // condition.
                    lCheckTime = System.DateTime.Now.Ticks / 10000;
                }
            }
            while (lTimeoutTime >= lCheckTime);

            // Leaving the loop with bytes still unsent is reported as Offline.
            if (iSendSizeTotal != abyData.Length)
            {
                throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
            }
        }

        /// <summary>
        /// 応答処理
        /// </summary>
        /// <param name="mapRequestType">送信したレスポンスが求められるコマンドとレスポンスタイプ情報</param>
        /// <param name="lTimeout">タイムアウト時間</param>
        protected virtual void WaitResponse(System.Collections.Hashtable mapRequestType, long lTimeout)
        {
            // An empty map returns at once without waiting.
            int iSendCommanPosition = mapRequestType.Count;

            if (iSendCommanPosition == 0)
            {
                return;
            }
            lock (m_lockResponse)
            {
                // The remaining time is recomputed after each wake, so early pulses do not stretch
                // the total wait beyond lTimeout. Example: a 1000 ms timeout woken after 300 ms
                // with 2 of 3 replies waits at most 700 ms more. A timeout raises nothing; callers
                // compare the counts.
                long next = System.DateTime.Now.Ticks / 10000 + lTimeout;
                long waitTime = lTimeout;

                //タイムアウトしたかレスポンスコードが要求した個数分蓄えるまで待つ
                while (m_vResponseData.Count != iSendCommanPosition)
                {
                    try
                    {
                        System.Threading.Monitor.Wait(m_lockResponse, TimeSpan.FromMilliseconds(waitTime));
                    }
                    catch (ThreadInterruptedException e)
                    {
                    }
                    waitTime = next - System.DateTime.Now.Ticks / 10000;

                    if (waitTime <= 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 応答処理
        /// </summary>
        /// <param name="iRequestType">送信したレスポンスタイプ</param>
        /// <param name="lTimeout">タイムアウト時間</param>
        protected virtual void WaitResponse(int iRequestType, long lTimeout)
        {
            //同期モード
            if (!m_bAsync)
            {
                // In sync mode replies are read on this thread, because no data events arrive to
                // fill the reply.
                WaitResponseSync(iRequestType, lTimeout);
                return;
            }

            lock (m_lockResponse)
            {
                // Waits until the first reply is stored or time runs out. A timeout just leaves
                // m_abyResponseData null for the caller to check.
                long next = System.DateTime.Now.Ticks / 10000 + lTimeout;
                long waitTime = lTimeout;

                //タイムアウトしたか想定しているレスポンスのレスポンスデータがとれるまで待つ
                while (m_abyResponseData == null)
                {
                    try
                    {
                        System.Threading.Monitor.Wait(m_lockResponse, TimeSpan.FromMilliseconds(waitTime));
                    }
                    catch (ThreadInterruptedException e)
                    {
                    }
                    waitTime = next - System.DateTime.Now.Ticks / 10000;

                    if (waitTime <= 0)
                    {
                        break;
                    }
                }
                // Clearing the request type ends the wait window, so a reply arriving later is no
                // longer stored as the answer.
                m_iRequestDataType = -1;
            }
        }

        /// <summary>
        /// レスポンス待ち同期モード
        /// </summary>
        /// <param name="iRequestType"></param>
        /// <param name="lTimeout"></param>
        protected virtual void WaitResponseSync(int iRequestType, long lTimeout)
        {
            long lWaitTimeOut = System.DateTime.Now.Ticks / 10000 + lTimeout;

            // Reads up to 86 bytes per call, each with the full timeout, and passes each chunk
            // through AnalyzeResponseData on this thread.
            byte[] abyWork = new byte[86];
            int iResultSize = 0;

            while (m_abyResponseData == null)
            {
                try
                {
                    iResultSize = m_objPortControl.ReadPortSync(abyWork, 86, (int)lTimeout, this);
                    if (iResultSize > 0)
                    {
                        byte[] abyReadData = new byte[iResultSize];
                        Array.Copy(abyWork, 0, abyReadData, 0, iResultSize);
                        AnalyzeResponseData(abyReadData);
                    }
                }
                catch (CommControlException e)
                {
                    break;
                }

                // Stops on a stored reply, on a port error, or once the overall deadline has
                // passed.
                if ((lWaitTimeOut - (System.DateTime.Now.Ticks / 10000)) <= 0)
                {
                    break;
                }
            }
            m_iRequestDataType = -1;
        }

        /// <summary>
        /// デバイスがリセットが完了するまで待つ
        /// </summary>
        protected virtual void WaitDeviceReset()
        {
            //デバイスリセットした
            m_bIsDeviceReset = true;

            long lStartTime = 0;
            long lReRecvWaitresponseTime = 0;
            long lTimeout = 1000;

            //通信タイプごとのタイムアウト
            int iPortType = m_iPortType;
            switch (iPortType)
            {
                case 0:
                case 1:
                case 3:
                case 5:
                case 6:
                    lTimeout = 1000;
                    break;
            }
            //電源管理ドライバとの競合を避けるためにデフォルトのタイムアウトを大きめに設定する
            lTimeout = 82000;

            bool bOnline = false;
            int iPowerState = 3;
            int iOfflineStatus = 3;
            // lStartTime is the 82 s deadline. It is used only for port type 2 when UPOS commands
            // are off.
            lStartTime = System.DateTime.Now.Ticks / 10000 + lTimeout;
            string strUposVersion = CommonProperties.GetUposVersion();
            bool bOnlineCheckFlag = false;
            bool bUposCommands = false;
            // A "true" UPOS version property makes every port type use the long wait, and it
            // requires an offline state to be seen before online counts.
            if (strUposVersion.Equals("true"))
            {
                bUposCommands = true;
            }

            lock (m_lockResponse)
            {
                // The loop ends without error when Close clears m_bOpen, so a closed object stops
                // waiting without reaching online.
                m_bWaitingOnline = true;
                while (m_bOpen)
                {
                    // Port types other than 2, and any port with UPOS commands, first sleep the
                    // whole 82 s in 50 ms waits that pulses cannot shorten, and only then check
                    // power. Port type 2 without UPOS commands checks power every 50 ms until the
                    // deadline.
                    if ((m_iPortType != 2) || (bUposCommands))
                    {
                        lReRecvWaitresponseTime = System.DateTime.Now.Ticks / 10000 + lTimeout;
                        while (lReRecvWaitresponseTime >= ((DateTime.Now.Ticks) / 10000))
                        {
                            try
                            {
                                System.Threading.Monitor.Wait(m_lockResponse, 50);
                            }
                            catch (ThreadInterruptedException e)
                            {
                                //なにもしないためにキャッチ
                            }
                        }
                    }
                    else if (m_iPortType == 2)
                    {
                        // Past the deadline, port type 2 returns with no error and no online
                        // state.
                        if (lStartTime < ((DateTime.Now.Ticks) / 10000))
                        {
                            //最大待ち時間を超えた
                            return;
                        }
                    }
                    try
                    {
                        // A power-status error counts as offline (3).
                        iPowerState = m_objPortControl.GetPowerStatus();
                    }
                    catch (Exception e)
                    {
                        iPowerState = 3;
                    }

                    //デバイスのパワー状態を変換
                    iPowerState = ConvertPowerStatus(iPowerState);
                    //状態管理スレッドからの電源状態を確認
                    iOfflineStatus = m_objPortControl.GetPowerStatusFromStatusProcessThread();
                    // Online means that both the port and its status thread report 0.
                    if ((iPowerState == 0)
                        && (iOfflineStatus == 0))
                    {
                        // With UPOS commands, an online reading before any offline one is ignored
                        // and the loop goes back to its long wait.
                        if (bUposCommands && !bOnlineCheckFlag)
                        {
                            continue;
                        }
                        //オンラインに戻った
                        bOnline = true;
                        return;
                    }

                    // Records that an offline state has been seen, so the next online reading ends
                    // the wait.
                    bOnlineCheckFlag = true;
                    //一度オフラインになったのでオンラインになるまで待つ
                    try
                    {
                        System.Threading.Monitor.Wait(m_lockResponse, 50);
                    }
                    catch (ThreadInterruptedException e)
                    {
                        //なにもしないためにキャッチ
                    }

                    if (bOnline) 
                    {
                        return;
                    }
                }
            }
        }

        #endregion

        #region 監視
        /// <summary>
        /// 電源状態のイベントを登録
        /// </summary>
        /// <param name="e">電源状態</param>
        public virtual void CommPowerOccurred(CommPowerEvent e)
        {
            lock (m_lockResponse)
            {
                // The converted state is stored for every event.
                int iPowerState = ConvertPowerStatus(e.GetPower());
                m_iPowerState = iPowerState;
                // Only the online state (0) clears the waiting flag and wakes one thread waiting
                // on m_lockResponse.
                if (iPowerState == 0)
                {
                    m_bWaitingOnline = false;
                    //イベント発生にきづきスレッド実行
                    Monitor.Pulse(m_lockResponse);
                }
            }
        }

        /// <summary>
        /// パワー情報共通化
        /// </summary>
        /// <param name="iStatus"></param>
        /// <returns></returns>
        protected virtual int ConvertPowerStatus(int iStatus)
        {
            // 0 and 2 map to 0, 1 and 3 map to 3, and 4 stays 4. Any other value also gives 0, the
            // online value.
            int iConvPower = 0;

            switch (iStatus)
            {
                case 4:
                    iConvPower = 4;
                    break;
                case 0:
                case 2:
                    iConvPower = 0;
                    break;
                case 1:
                case 3:
                    iConvPower = 3;
                    break;
            }
            return iConvPower;
        }

        /// <summary>
        /// データ受信時のイベントを登録
        /// </summary>
        /// <param name="e">データ</param>
        public virtual void CommDataOccurred(CommDataEvent e)
        {
            // Runs on the thread that raises the port event. Completed replies reach the waiting
            // thread through m_lockResponse inside the parser.
            byte[] abyData = e.GetData();
            AnalyzeResponseData(abyData);
        }

        /// <summary>
        /// 受信データ解析
        /// </summary>
        /// <param name="abyData"></param>
        protected virtual void AnalyzeResponseData(byte[] abyData)
        {
            // m_iResponseDataType is the parser state and survives between calls, so a reply split
            // across events is continued. int.MinValue means between messages; 1, 2 and 3 mean
            // inside a status, extended or ink reply; any other value means inside a header-framed
            // reply of that type.
            for (int i = 0; i < abyData.Length; i++)
            {
                // m_bReAnalyze is cleared for each byte. Only the status state below acts on it.
                m_bReAnalyze = false;
                switch (m_iResponseDataType)
                {
                    case int.MinValue:
                        // A new message always starts counting from its first byte.
                        m_iDataCount = 0;
                        // Start bytes are tried in a fixed order, and the first match wins: status
                        // (byte & 0x93 is 0x10), extended (0x39), ink (0x35), a known header, a
                        // real-time byte (byte & 0x93 is 0x12), then a bare function byte (byte &
                        // 0x90 is 0). Example: 0x14 starts a status reply, 0x12 is a real-time
                        // byte and 0x05 is a bare function byte. A byte matching none of these is
                        // dropped.
                        if (AnalyzeASB(abyData[i]))
                        {
                            m_iResponseDataType = 1;
                        }
                        else if (AnalyzeExtASB(abyData[i]))
                        {
                            m_iResponseDataType = 2;
                        }
                        else if (AnalyzeInkASB(abyData[i]))
                        {
                            m_iResponseDataType = 3;
                        }
                        else if (AnalyzeDefineHeader(abyData[i]))
                        {
                            m_iResponseDataType = GetDataType(abyData[i]);
                        }
                        else if (AnalyzeDLEEOT(abyData[i]))
                        {
                            // A real-time byte is stored only while a type 8192 request waits;
                            // otherwise it is dropped.
                            if (m_iRequestDataType == 8192)
                            {
                                lock (m_lockResponse)
                                {
                                    m_abyResponseData = new byte[1];
                                    m_abyResponseData[0] = abyData[i];
                                    Monitor.Pulse(m_lockResponse);
                                }
                            }
                            m_iResponseDataType = int.MinValue;
                        }
                        else if (AnalyzeGSI(abyData[i]))
                        {
                            // A bare function byte answers a type 5 request. During a batch it is
                            // added to the batch replies instead; otherwise it is dropped.
                            if (m_iRequestDataType == 5)
                            {
                                lock (m_lockResponse)
                                {
                                    m_abyResponseData = new byte[1];
                                    m_abyResponseData[0] = abyData[i];
                                    Monitor.Pulse(m_lockResponse);
                                }
                            }
                            else if (m_mapResponseInfo.Count != 0)
                            {
                                // The waiting thread is woken only once the batch count is
                                // reached, so it does not wake for every reply.
                                lock (m_lockResponse)
                                {
                                    m_vResponseData.Add(new byte[] { abyData[i] });
                                    if (m_mapResponseInfo.Count == (m_vResponseData.Count))
                                    {
                                        Monitor.Pulse(m_lockResponse);
                                    }
                                }
                            }

                            m_iResponseDataType = int.MinValue;
                        }

                        break;

                    // A completed status reply returns false with m_bReAnalyze clear, so its last
                    // byte is not looked at again.
                    case 1:
                        if (AnalyzeASB(abyData[i]))
                        {
                            break;
                        }
                        m_iResponseDataType = int.MinValue;
                        // The byte that broke the pattern is looked at again as a possible new
                        // start.
                        if (m_bReAnalyze)
                        {
                            i--;
                        }
                        break;

                    // Extended and ink replies do not look at the breaking byte again; it is
                    // dropped.
                    case 2:
                        if (AnalyzeExtASB(abyData[i]))
                        {
                            break;
                        }
                        m_iResponseDataType = int.MinValue;
                        break;

                    case 3:
                        if (AnalyzeInkASB(abyData[i]))
                        {
                            break;
                        }
                        m_iResponseDataType = int.MinValue;
                        break;

                    // Header-framed replies continue until AnalyzeDefineHeader reports the end
                    // byte.
                    default:
                        if (!AnalyzeDefineHeader(abyData[i]))
                        {
                            m_iResponseDataType = int.MinValue;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// ASB解析
        /// </summary>
        /// <param name="byData"></param>
        /// <returns></returns>
        protected virtual bool AnalyzeASB(byte byData)
        {
            bool bRet = false;
            switch (m_iDataCount)
            {
                case 0:
                    // The first byte must give 0x10 under mask 0x93, and the next three must have
                    // bits 0x90 clear.
                    bRet = ((byData & 0x93) == 0x10);
                    if (bRet)
                    {
                        m_iASB = 0x00;
                        ClearTempData();
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // A byte that fails the pattern resets the count and asks the caller to look
                    // at it again.
                    bRet = ((byData & 0x90) == 0x00);
                    break;
            }

            if (bRet)
            {
                // Bytes are shifted in, most significant first. Example: 0x14 00 00 0F gives
                // 0x1400000F.
                m_iASB = m_iASB << 8;
                m_iASB |= byData;

                m_iDataCount++;
                AddTempData(byData);
            }
            else
            {
                m_bReAnalyze = true;
                m_iDataCount = 0;
            }

            if (m_iDataCount == 0x04)
            {
                // The four raw bytes are stored as the reply only while a type 1 request waits.
                if (m_iRequestDataType == m_iResponseDataType)
                {
                    lock (m_lockResponse)
                    {
                        byte[] tempData = GetTempData();
                        m_abyResponseData = new byte[tempData.Length];
                        Array.Copy(tempData, 0, m_abyResponseData, 0, tempData.Length);

                        m_iRequestDataType = -1;
                        Monitor.Pulse(m_lockResponse);
                    }
                }
                // The word is passed to SetASB whether or not a request waits, so status the
                // device sends on its own also reaches the device information.
                m_objDeviceInfo.SetASB(m_iASB);
                m_iDataCount = 0;
                ClearTempData();
                // Returns false at completion, which sends the caller back to the idle state.
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// 拡張ASB解析
        /// </summary>
        /// <param name="byData"></param>
        /// <returns></returns>
        protected virtual bool AnalyzeExtASB(byte byData)
        {
            switch (m_iDataCount)
            {
                case 0:
                    // Frame: 0x39, a byte with bit 0x40 set that is kept as the word, then 0x40,
                    // then 0x00. Example: 39 41 40 00 stores 0x41.
                    if (byData == 0x39)
                    {
                        m_iExtASB = 0x00;
                        m_iDataCount++;
                        ClearTempData();
                        AddTempData(byData);
                        return true;
                    }
                    break;
                case 1:
                    // The kept word is this single byte; the later bytes are only checked against
                    // their fixed values.
                    if ((byData & 0x40) == 0x40)
                    {
                        m_iExtASB = byData;
                        m_iDataCount++;
                        AddTempData(byData);
                        return true;
                    }
                    break;
                case 2:
                    if (byData == 0x40)
                    {
                        m_iDataCount++;
                        AddTempData(byData);
                        return true;
                    }
                    break;
                case 3:
                    if (byData == 0x00)
                    {
                        AddTempData(byData);
                        // The 4 raw bytes are stored as the reply only while a type 2 request
                        // waits. The word is passed to SetExtASB either way.
                        if (m_iRequestDataType == m_iResponseDataType)
                        {
                            lock (m_lockResponse)
                            {
                                byte[] tempData = GetTempData();
                                m_abyResponseData = new byte[tempData.Length];
                                Array.Copy(tempData, 0, m_abyResponseData, 0, tempData.Length);

                                m_iRequestDataType = -1;
                                Monitor.Pulse(m_lockResponse);
                            }
                        }
                        m_objDeviceInfo.SetExtASB(m_iExtASB);
                        m_iDataCount = 0;
                        ClearTempData();
                        return false;
                    }
                    break;
            }
            // Any mismatch clears the collected bytes and the count.
            ClearTempData();
            m_bReAnalyze = true;
            m_iDataCount = 0;
            return false;
        }

        /// <summary>
        /// 外部装着デバイス(インク)ステータス解析
        /// </summary>
        /// <param name="byData"></param>
        /// <returns></returns>
        protected virtual bool AnalyzeInkASB(byte byData)
        {
            switch (m_iDataCount)
            {
                case 0:
                    // Frame: 0x35, then two bytes with bit 0x40 set that form the word high byte
                    // first, then 0x00. Example: 35 41 42 00 stores 0x4142.
                    if (byData == 0x35)
                    {
                        m_iInkASB = 0x00;
                        m_iDataCount++;
                        ClearTempData();
                        AddTempData(byData);
                        return true;
                    }
                    break;
                case 1:
                    if ((byData & 0x40) == 0x40)
                    {
                        m_iInkASB = byData;
                        m_iDataCount++;
                        AddTempData(byData);
                        return true;
                    }
                    break;
                case 2:
                    if ((byData & 0x40) == 0x40)
                    {
                        // The second data byte becomes the low byte of the word.
                        m_iInkASB = m_iInkASB << 8;
                        m_iInkASB |= byData;
                        m_iDataCount++;
                        AddTempData(byData);
                        return true;
                    }
                    break;
                case 3:
                    if (byData == 0x00)
                    {
                        AddTempData(byData);
                        if (m_iRequestDataType == m_iResponseDataType)
                        {
                            lock (m_lockResponse)
                            {
                                byte[] tempData = GetTempData();
                                m_abyResponseData = new byte[tempData.Length];
                                Array.Copy(tempData, 0, m_abyResponseData, 0, tempData.Length);

                                m_iRequestDataType = -1;
                                Monitor.Pulse(m_lockResponse);
                            }
                        }
                        // The word is passed to SetInkASB whether or not a type 3 request waits.
                        m_objDeviceInfo.SetInkASB(m_iInkASB);
                        m_iDataCount = 0;
                        ClearTempData();
                        return false;
                    }

                    break;
            }
            ClearTempData();
            m_bReAnalyze = true;
            m_iDataCount = 0;
            return false;
        }

        /// <summary>
        /// Collects a header-framed reply from a known header byte up to and including the 0x00 end
        /// byte.
        /// </summary>
        protected virtual bool AnalyzeDefineHeader(byte byData)
        {
            // m_bDataFlag marks an open reply. It stays set across calls until the end byte
            // arrives.
            if (!m_bDataFlag)
            {
                if (ConfirmHeaderType(byData))
                {
                    ClearTempData();
                    AddTempData(byData);
                    m_bDataFlag = true;
                    return true;
                }

                return false;
            }

            if (m_bDataFlag && (byData == 0x00))
            {
                AddTempData(byData);
                byte[] data = GetTempData();
                // The type comes from the header byte through the header table.
                int responseCode = DecodeData(data);
                if( (responseCode == 7) && (GetTempDataSize() >= 2))
                {
					// A type 7 reply whose second byte is 'E' is reclassified as 12. Example: 37
					// 22 00 stays type 7, while 37 45 ... 00 becomes 12.
					if( m_abyTempData[1] == 'E')
					{//ErrorResponse ErrorCode 1 or 2
                        responseCode = 12;
                    }
				}

                // Stored as the answer when its type matches the waiting request.
                if (m_iRequestDataType == responseCode)
                {
                    lock (m_lockResponse)
                    {
                        m_abyResponseData = new byte[data.Length];
                        Array.Copy(data, 0, m_abyResponseData, 0, data.Length);
                        Monitor.Pulse(m_lockResponse);
                    }
                }
                else if (m_mapResponseInfo.Count != 0 && responseCode != 12)
                {
                    // Otherwise it is added to an active batch, except for type 12, which never
                    // counts as a batch reply. With no batch it is dropped.
                    lock (m_lockResponse)
                    {
                        byte[] bWkData = new byte[data.Length];
                        Array.Copy(data, 0, bWkData, 0, data.Length);
                        m_vResponseData.Add(bWkData);
                        if (m_mapResponseInfo.Count == (m_vResponseData.Count))
                        {
                            Monitor.Pulse(m_lockResponse);
                        }
                    }
                }
                // Closing the reply clears the buffer, and the false return sends the caller back
                // to idle.
                m_bDataFlag = false;
                ClearTempData();
                return false;
            }

            if (m_bDataFlag)
            {

                if (m_iResponseDataType == 7 || m_iResponseDataType == 8)
                {
                    int iTempSize = GetTempDataSize();
                    if (byData < 0 && iTempSize == 1)
                    {
                        m_bDataFlag = false;
                        ClearTempData();
                        return false;
                    }

                    if (byData < 0 && iTempSize == 2 && DecodeData(GetTempData()) == 8)
                    {
                        m_bDataFlag = false;
                        ClearTempData();
                        return false;
                    }
                }
                // Any other byte inside an open reply is kept, including bytes that look like
                // header bytes.
                AddTempData(byData);
                return true;
            }

            return false;
        }

        /// <summary>
        /// オンラインになるまで送信を止めるのではなくオンラインを通知するようにして流れを逆にして対応する
        /// </summary>
        /// <param name="abyData"></param>
        protected virtual void NotifyPowerResponse(byte[] abyData)
        {
            // Acts only for port types 0 and 1. A 3-byte reply 0x3b 0x31 ... clears the
            // online-wait flag and wakes one waiter.
            if ((m_iPortType == 0) ||
                (m_iPortType == 1))
            {
                if ((abyData[0] == 0x3b) &&
                    (abyData[1] == 0x31) &&
                    (abyData.Length == 3))
                {
                    //データが来たら復帰を行う
                    lock (m_lockResponse)
                    {
                        m_bWaitingOnline = false;
                        Monitor.Pulse(m_lockResponse);
                    }
                }
            }
        }

        protected virtual bool AnalyzeDLEEOT(byte byData)
        {
            // Real-time status bytes: bits 0x02 and 0x10 set and bits 0x80 and 0x01 clear.
            // Example: 0x16 & 0x93 gives 0x12.
            if ((byData & 0x93) == 0x12)
            {
                return true;
            }
            return false;
        }

        protected virtual bool AnalyzeGSI(byte byData)
        {
            // Any byte with bits 0x80 and 0x10 clear. It is tried last, so a byte that also
            // matches an earlier start pattern never counts as a function reply.
            if ((byData & 0x90) == 0x00)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// レスポンスヘッダ解析
        /// </summary>
        /// <param name="abyData"></param>
        /// <returns></returns>
        protected virtual int DecodeData(byte[] abyData)
        {
            // Gives 8 for replies shorter than 2 bytes or with an unknown first byte.
            int iRet = 8;
            if (abyData.Length < 2)
            {
                return iRet;
            }
            // The type sits at the same position as the header: 0x3b→4, 0x37→7, 0x3d→6, 0x5f→8,
            // 0x5b→9, 0x7b→10, 0x3f→15. Both tables must keep the same length and order.
            for (int i = 0; i < this.m_abyResponseHeader.Length; i++)
            {
                if (abyData[0] == this.m_abyResponseHeader[i])
                {
                    iRet = m_aiResponseConstant[i];
                    break;
                }
            }
            return iRet;
        }

        /// <summary>
        /// ヘッダ種別確認
        /// </summary>
        protected virtual bool ConfirmHeaderType(byte byData)
        {
            // True only for the seven header bytes in m_abyResponseHeader.
            bool bRet = false;
            int iareaea = this.m_abyResponseHeader.Length;

            for (int i = 0; i < iareaea; i++)
            {
                if (m_abyResponseHeader[i] == byData)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// ヘッダタイプ解析
        /// </summary>
        /// <param name="byData"></param>
        /// <returns></returns>
        protected virtual int GetDataType(byte byData)
        {
            // Gives -1 for a byte outside the table. The result becomes the parser state, so the
            // table positions must line up with m_aiResponseConstant.
            int iRet = -1;
            int iHeaderSize = m_abyResponseHeader.Length;
            for (int i = 0; i < iHeaderSize; i++)
            {
                if (m_abyResponseHeader[i] == byData)
                {
                    iRet = m_aiResponseConstant[i];
                    break;
                }
            }
            return iRet;
        }

        /// <summary>
        /// 受信データ蓄え
        /// </summary>
        /// <param name="byData"></param>
        protected virtual void AddTempData(byte byData)
        {
            // Each call allocates a new array one byte longer and copies the old content into it.
            int iSize = m_abyTempData.Length;
            byte[] tempData = new byte[iSize + 1];
            Array.Copy(m_abyTempData, 0, tempData, 0, iSize);

            tempData[iSize] = byData;
            m_abyTempData = tempData;
        }

        /// <summary>
        /// 受信データ蓄え
        /// </summary>
        /// <param name="abyData"></param>
        protected virtual void AddTempData(byte[] abyData)
        {
            // Appends a whole array the same way, in a single reallocation.
            int iSize = m_abyTempData.Length;
            int iDataSize = abyData.Length;
            byte[] tempData = new byte[iSize + iDataSize];

            Array.Copy(m_abyTempData, 0, tempData, 0, iSize);
            Array.Copy(abyData, 0, tempData, iSize, iDataSize);

            m_abyTempData = tempData;
        }

        /// <summary>
        /// 蓄えたレスポンスデータをクリア
        /// </summary>
        protected virtual void ClearTempData()
        {
            // Always leaves an empty array, never null, so GetTempDataSize and GetTempData can
            // read it without a check.
            m_abyTempData = null;
            m_abyTempData = new byte[0];
        }

        #endregion

        #region プリンタ機能処理
        /// <summary>
        /// プリンタ機能プロパティを初期化
        /// </summary>
        protected virtual void InitializeASBInformation()
        {
            if (m_PrinterStateCapStruct != null)
            {
                m_PrinterStateCapStruct = null;
            }

            // Any earlier struct is replaced, so capabilities set on it before this call are lost.
            m_PrinterStateCapStruct = new PrinterStateCapStruct();

            try
            {
                // Power-reporting capability 1 or 2 is copied from the port, and any other value
                // gives 0. A port error leaves the struct as constructed.
                int iPowerinfo = m_objPortControl.GetCapPowerStatus();
                switch (iPowerinfo)
                {
                    case 1:
                        m_PrinterStateCapStruct.SetCapPowerReporting(1);
                        break;
                    case 2:
                        m_PrinterStateCapStruct.SetCapPowerReporting(2);
                        break;
                    default:
                        m_PrinterStateCapStruct.SetCapPowerReporting(0);
                        break;
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// イベント登録
        /// </summary>
        /// <param name="objListener"></param>
        public virtual void AddPrinterInitializeListener(NotifyInitComplete objListener)
        {
            // Adding a listener lifts the suspend flag that Close set.
            m_bInitSuspend = false;

            // Null and duplicate listeners are not added.
            if (objListener != null && !m_objInitListener.Contains(objListener))
            {
                m_objInitListener.Add(objListener);
            }

            //表示インスタンスかどうか
            if (objListener.Target is jp.co.mivolix.upos.core.v1_14_0001T1.disp.io.DisplayPortControl
                && m_objInitListener.Count == 1)
            {
                // The display-instance flag is set only when the sole listener belongs to a
                // DisplayPortControl. It makes ResetPrinter and ResetAndGetSerialNo skip sending.
                // Any other listener, or a second one, clears it.
                m_bForDisplayInstance = true;
                return;
            }
            m_bForDisplayInstance = false;
        }

        /// <summary>
        /// イベント解除
        /// </summary>
        /// <param name="objListener"></param>
        public virtual void RemovePrinterInitializeListener(NotifyInitComplete objListener)
        {
            if (objListener != null)
            {
                // Removing a listener that is not in the list changes nothing.
                m_objInitListener.Remove(objListener);
                //最後だったら リセットカウンターを0に戻す
                if (m_objInitListener.Count == 0)
                {
                    //リセット情報を戻す
                    m_bFirstInitialize = true;
                    // With no listeners left, the reset counter goes back to 0. The next
                    // InitializeDevice with counter 1 or more then runs, and its first run sends
                    // the reset sequence again.
                    m_iResetCounter = 0;
                }
            }
        }

        /// <summary>
        /// 通信レート取得
        /// </summary>
        /// <param name="initStruct"></param>
        /// <returns></returns>
        protected virtual float GetBaseTime(PortInitStruct initStruct)
        {
            float iBaseTime = 0;

            // Returns milliseconds per byte. Non-serial port types and port-handler structs use a
            // fixed 0.2.
            if (initStruct.GetPortType() != 0)
            {
                iBaseTime = 0.2f;
            }
            else if (initStruct is PortHandlerInitStruct)
            {
                iBaseTime = 0.2f;
            }
            else
            {
                // Serial ports use 10000 / baud, that is 10 bits per byte. Example: 9600 baud
                // gives about 1.04 ms per byte.
                int iBaudRate = ((SerialInitStruct)initStruct).GetBaudRate();
                iBaseTime = 10000 / (float)iBaudRate;
            }

            return iBaseTime;
        }
        #endregion

        /// <summary>
        /// 決済印字モード指定 / 決済印字モード解除 設定用
        /// </summary>
        public virtual void SetEndorseFontMode(bool bEnableFont)
        {
            //継承先クラスで独自にオーバーライドされている場合もあるため仮想メソッドとして宣言
        }

        /// <summary>
        /// ポートハンドラの初期化確認
        /// </summary>
        protected virtual void CheckPortHandlerInitialized()
        {
            bool bPortHandlerInit = false;
            //ハンドラの初期化が実施されていない場合は処理を進めない
            try
            {
                // Returns quietly when the handler reports itself initialized, or when the check
                // itself throws.
                bPortHandlerInit = m_objPortControl.CheckPortInitialize();
                if (bPortHandlerInit)
                {
                    return;
                }
            }
            catch (PosControlException e)
            {
                return;
            }

            // While suspended after Close, an uninitialized handler is not reported. Only an
            // active object raises NoHardware (code 5008).
            if (m_bInitSuspend)
            {
                return;
            }

            throw new PosControlException("The power supply of the device is off.", ErrorCode.NoHardware, 5008);
        }

        /// <summary>
        /// データ受信待ち状態を設定
        /// </summary>
        /// <param name="iRequestType"></param>
        protected virtual void SetWaitResponceMode(int iRequestType)
        {
            lock (m_lockResponse)
            {
                // Must come before the send. It clears any old reply and names the type the
                // parsers may store, so a reply arriving before WaitResponse starts is still kept.
                m_iRequestDataType = iRequestType;
                m_abyResponseData = null;
            }
        }

        /// <summary>
        /// データ受信待ち状態を解除
        /// </summary>
        protected virtual void ResetWaitResponceMode()
        {
            lock (m_lockResponse)
            {
                // Leaves m_abyResponseData as it is. Callers that reset after an error check it
                // only to choose a fallback.
                m_iRequestDataType = -1;
            }
        }

        protected virtual void SaveDeviceInfomationFile()
        {
            // A serial number is needed, because it names the file "<serial>.properties".
            string strSerialNo = m_objDeviceInfo.GetSerialNo();
            if (strSerialNo == null || strSerialNo.Length == 0)
            {
                return;
            }

            // The file goes into the service's DeviceInfo temporary folder, which
            // CheckInfomationFile and SetDeviceInfomation also use.
            string strFullPath = XMLParser.GetServiceTemporaryPath("DeviceInfo");
            string strFileName = strSerialNo + ".properties";

            #region 実装

            try
            {
                StreamWriter sr = null;
                sr = new StreamWriter(strFullPath + System.IO.Path.DirectorySeparatorChar + strFileName, false, Encoding.UTF8);

                // Every public method whose name starts with Get is invoked and written as
                // Name=value lines ending in CRLF. The file is overwritten each time, in UTF-8.
                System.Reflection.MethodInfo[] methodInfoList = m_objDeviceInfo.GetType().GetMethods();
                System.Text.StringBuilder strPropertyString = new System.Text.StringBuilder();
                for (int i = 0; i < methodInfoList.Length; i++)
                {
                    if (methodInfoList[i].Name.StartsWith("Get"))
                    {
                        string strPropertyName = methodInfoList[i].Name.Substring(3);
                        // Class, HashCode, Type and any name containing ASB are skipped, so status
                        // words are never stored and never restored.
                        if (strPropertyName.Equals("Class") || (strPropertyName.IndexOf("ASB") != -1)
                            || strPropertyName.Equals("HashCode") || strPropertyName.Equals("Type"))
                        {
                            continue;
                        }

                        object objValue = methodInfoList[i].Invoke(m_objDeviceInfo, null);
                        string strPropertyValue = "";
                        if (objValue == null)
                        {
                            strPropertyValue = "";
                        }
                        else if (strPropertyName.Equals("MemorySwitch"))
                        {
                            // The memory switch is written row by row as 64 decimal byte values,
                            // each followed by a comma, for example "48,49,...,50,".
                            System.Text.StringBuilder strMemory = new System.Text.StringBuilder();
                            for (int j = 0; j < 8; j++)
                            {
                                for (int k = 0; k < 8; k++)
                                {
                                    strMemory.Append((((byte[][])objValue)[j][k]).ToString());
                                    strMemory.Append(",");
                                }
                            }
                            strPropertyValue = strMemory.ToString();
                        }
                        else
                        {
                            strPropertyValue = objValue.ToString();
                        }

                        strPropertyString.Append(strPropertyName);
                        strPropertyString.Append("=");
                        strPropertyString.Append(strPropertyValue);
                        strPropertyString.Append("\r\n");
                    }
                }
                sr.Write(strPropertyString.ToString());
                sr.Close();
            }
            catch (System.Exception e)
            {
            }

            #endregion

        }

        protected virtual void SetDeviceInfomation()
        {
            // The serial read during this run chooses which file to load.
            string strSerialNo = m_objDeviceInfo.GetSerialNo();
            if (strSerialNo == null || strSerialNo.Length == 0)
            {
                return;
            }

            string strFullPath = XMLParser.GetServiceTemporaryPath("DeviceInfo");
            string strFileName = strSerialNo + ".properties";

            #region 実装
            try
            {
                // Any load, parse or invoke error stops the restore at that point, and values
                // already set stay.
                Properties properties = new Properties();
                properties.Load(strFullPath + System.IO.Path.DirectorySeparatorChar + strFileName);

                System.Type objGetMethodInfo = m_objDeviceInfo.GetType();
                System.Reflection.MethodInfo[] methodInfoList = objGetMethodInfo.GetMethods();
                for (int i = 0; i < methodInfoList.Length; i++)
                {
                    if (methodInfoList[i].Name.StartsWith("Get"))
                    {
                        string strGetPropertyName = methodInfoList[i].Name.Substring(3);
                        // Each stored name is applied through the Set method with the same name.
                        object objGetPropertyValue = properties.m_objProperties.Get(strGetPropertyName);

                        if (objGetPropertyValue == null || strGetPropertyName.Equals("Class")
                            || strGetPropertyName.IndexOf("ASB") != -1 || strGetPropertyName.Equals("HashCode")
                            || strGetPropertyName.Equals("Type"))
                        {
                            continue;
                        }

                        strGetPropertyName = "Set" + strGetPropertyName;
                        //Set/Getはreturn値が異なることがないはず
                        System.Type objSetPropertyType = methodInfoList[i].ReturnType;

                        //重複メソッドを取得している可能性がないとはいえないため
                        for (int j = 0; j < methodInfoList.Length; j++)
                        {
                            if (methodInfoList[j].Name.Equals(strGetPropertyName))
                            {
                                // The value is converted by the getter's return type: Int32 and
                                // Int64 are parsed, String is used as is, and anything else is
                                // read as the 8 x 8 memory switch.
                                object[] objSetPropertyValue = new object[] { (string)objGetPropertyValue };
                                if (objSetPropertyType == Type.GetType("System.Int32"))
                                {
                                    objSetPropertyValue[0] = int.Parse((string)objGetPropertyValue);
                                }
                                else if (objSetPropertyType == Type.GetType("System.Int64"))
                                {
                                    objSetPropertyValue[0] = long.Parse((string)objGetPropertyValue);
                                }
                                else if (objSetPropertyType == typeof(string))
                                {
                                    objSetPropertyValue[0] = (string)objGetPropertyValue;
                                }
                                else
                                {
                                    string[] wordList;
                                    byte[][] object_switch = new byte[][]
                                    {new byte[8], new byte[8], new byte[8], new byte[8], new byte[8], new byte[8],new byte[8],new byte[8]};

                                    // The trailing comma makes 65 items; the first 64 fill the
                                    // rows.
                                    wordList = ((string)objGetPropertyValue).Split(',');
                                    int k = 0;
                                    for (int x = 0; x < 8; x++)
                                    {
                                        for (int y = 0; y < 8; y++)
                                        {
                                            object_switch[x][y] = byte.Parse(wordList[k++]);
                                        }
                                    }
                                    objSetPropertyValue[0] = object_switch;
                                }

                                methodInfoList[j].Invoke(m_objDeviceInfo, objSetPropertyValue);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
            }

            // Runs even when loading failed, so the offline-command and buffer-clearing settings
            // follow whatever device information is now held.
            InitializeOfflineCommandExecuteSetting();

            //監査帳票ステータス操作要求機能を設定する
            if ((m_objDeviceInfo.GetOtherFunction() & 0x00200000) == 0x00200000
                && (m_objDeviceInfo.GetOtherFunction() & 0x2000) == 0x2000
                && (m_objDeviceInfo.GetOtherFunction() & 0x4000) == 0x4000)
            {
                // Same three-bit rule as after a function query.
                m_PrinterStateCapStruct.SetBufferClearingFunction(true);
            }

            #endregion
        }

        /// <summary>
        /// Sent only when other-function bit 0x00200000 is set, the size is not negative, no
        /// wake-up succeeded since the last completed run, and no real-time status reply can be
        /// had.
        /// </summary>
        protected virtual void SendNullDataAndBufferClearCommand(int iNullDataSize)
        {
            //対応機能ありのときにのみ送る
            if ((m_objDeviceInfo.GetOtherFunction() & 0x00200000) == 0)
            {
                return;
            }
            //所定のヌルデータ数がなければ送らない
            if (iNullDataSize < 0)
            {
                return;
            }
            //一度処理したらいらないので
            if (m_bFirstNullDataSend)
            {
                return;
            }

            //リアルタイムコマンドで状態確認ができる場合は送らない
            if (CheckResponseByRealTimeCommand())
            {
                return;
            }

            // Each attempt is 61440 zero bytes followed by the 10-byte clear command, 61450 bytes
            // in one write.
            int iNvSize = 61440;
            byte[] abyCommand = null;
            // The command goes out with the select prefix and without flow control, because the
            // two-argument OutputData is used.
            byte[] abyBufferClearCommand = new byte[] {0x10,0x14,0x08,0x01,0x03,0x14,
                                             		 0x01,0x06,0x02,0x08};
            byte[] abyNullData = new byte[iNvSize];

            for (int i = 0; i < abyNullData.Length; i++)
            {
                abyNullData[i] = 0x00;
            }

            try
            {
                MemoryStream memoryComandBuffer = new MemoryStream();
                memoryComandBuffer.Write(abyNullData, 0, abyNullData.Length);
                memoryComandBuffer.Write(abyBufferClearCommand, 0, abyBufferClearCommand.Length);
                abyCommand = memoryComandBuffer.ToArray();
                memoryComandBuffer.Close();
            }
            catch (Exception e)
            {
            }

            long lWaitTime = 0;
            if (abyCommand != null)
            {
                // The wait is extended by the transfer time. Example: 61450 x 0.2 ms gives 12290
                // ms beyond m_lTimeout.
                lWaitTime = (int)(abyCommand.Length * m_fBaseTime);
            }

            //ヌルデータ数が送信数より超えるまでヌルデータ送信
            for (int i = 0; (iNvSize * i) < iNullDataSize; i++)
            {
                // Attempts continue while 61440 x i is below the size. Example: a size of 100000
                // allows two attempts, at i = 0 and i = 1.
                bool bError = false;
                lock (m_lockResponse)
                {
                    try
                    {
                        SetWaitResponceMode(7);
                        OutputData(abyCommand, false);
                        WaitResponse(7, m_lTimeout + lWaitTime);
                    }
                    catch (PosControlException e)
                    {
                        bError = true;
                        ResetWaitResponceMode();
                    }

                    if ((!bError) && (m_abyResponseData != null) &&
                        (m_abyResponseData.Length == 3) &&
                        (m_abyResponseData[1] == 0x25))
                    {
                        // Success is a 3-byte type 7 reply whose byte 1 is 0x25. It marks the
                        // wake-up as done until Initialize clears the flag after a completed run.
                        m_bFirstNullDataSend = true;
                        return;
                    }
                }
            }

            //正常に送れていない場合
            throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
        }

        /// <summary>
        /// リアルタイムコマンドにて状態の応答がとれるか
        /// </summary>
        protected virtual bool CheckResponseByRealTimeCommand()
        {
            // Only the first row of length 1 or 2 is tried, and the method returns on it: true for
            // any reply byte, false for a timeout or a send error. With no usable row, or an empty
            // command, it returns false.
            if (m_abyDLEEOTCommand != null && m_abyDLEEOTCommand.Length != 0)
            {
                int iResponseType = 8192;

                lock (m_lockResponse)
                {
                    byte[] abyComapreCommand = null;
                    for (int i = 0; i < m_abyDLEEOTSupportFunction.Length; i++)
                    {
                        if (m_abyDLEEOTSupportFunction[i].Length == 1)
                        {
                            abyComapreCommand = m_abyDLEEOTCommand;
                        }
                        else if (m_abyDLEEOTSupportFunction[i].Length == 2)
                        {
                            abyComapreCommand = m_abyDLEEOT2BytesCommand;
                            abyComapreCommand[3] = m_abyDLEEOTSupportFunction[i][1];
                        }
                        else
                        {
                            continue;
                        }
                        abyComapreCommand[2] = m_abyDLEEOTSupportFunction[i][0];
                        try
                        {
                            SetWaitResponceMode(iResponseType);
                            // Sent without select prefix, null bytes or flow control, like
                            // GetRealtimeStatus.
                            OutputData(abyComapreCommand, false, -1, false);
                            WaitResponse(iResponseType, m_lTimeout);

                            if (m_abyResponseData == null)
                            {
                                // A timeout here returns false instead of throwing, so the
                                // null-data wake-up goes ahead.
                                return false;
                            }
                            return true;
                        }
                        catch (PosControlException e)
                        {
                            ResetWaitResponceMode();
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// シリアルナンバー取得
        /// </summary>
        protected virtual void ResetAndGetSerialNo()
        {
            //表示インスタンスからは送らない
            if (m_bForDisplayInstance)
            {
                return;
            }

            byte[] abyCommand = null;

            #region 初回はデバイスをリセットする
            // Sent on the first run only, and never for a display instance (checked above). Errors
            // from the reset are ignored.
            if (m_bFirstInitialize)
            {
                try
                {
                    OutputData(m_abyInitCommand, false);
                }
                catch (System.Exception e)
                {
                }
            }
            #endregion

            #region シリアルナンバーを取る前にステータスをとっておく
            // Status is read before the serial request. A failure there throws through
            // GetRealtimeStatus and ends the run before the serial is requested.
            GetPrinterStatus(false);
            #endregion

            try
            {
                MemoryStream memoryComandBuffer = new MemoryStream();
                // The serial is requested as function 0x44 and answered as type 8 (header 0x5f).
                abyCommand = new byte[] { 0x1d, 0x49, 0x44 };
                memoryComandBuffer.Write(abyCommand, 0, abyCommand.Length);

                abyCommand = memoryComandBuffer.ToArray();
                memoryComandBuffer.Close();
            }
            catch (System.Exception e)
            {
            }

            bool bError = false;
            // The select prefix and flow control are used, as for the other function requests.
            lock (m_lockResponse)
            {
                try
                {
                    SetWaitResponceMode(8);
                    OutputData(abyCommand, true);
                    WaitResponse(8, m_lTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    bError = true;
                }

                //想定外の長さの応答はエラーとする
                if ((!bError) && (m_abyResponseData != null)
                    && (this.m_abyResponseData.Length != 12))
                {
                    // A reply of any length other than 12 bytes counts as a failure. A 12-byte
                    // reply gives a 10-character serial once the header and end byte are dropped.
                    ResetWaitResponceMode();
                    bError = true;
                }
            }
            if (bError || m_abyResponseData == null)
            {
                // Without a usable reply the run goes through GetRealtimeStatus, which throws, so
                // the serial stays unset and the run fails.
                GetRealtimeStatus();
            }
            else
            {
                // The reply goes through the same 0x44 handling as a function query, so the serial
                // is also published to the port handler.
                AnalyzePrinterFunction(0x44, m_abyResponseData);
            }
        }

        /// <summary>
        /// ペリフェラルASBモードINの送信を行う
        /// </summary>
        protected virtual void SendPeripheralASBModeIn()
        {
            //Peripheral用の設定がない場合は送らない
            if( (m_abyPeripheralASBModeInCommand.Length == 0) || 
					(m_abyPeripheralASBBufferClearCommand.Length==0)||
					(m_abyPeripheralASBModeOutCommand.Length==0)||
					(m_abyPeripheralASBEnableCommand.Length==0))
			{
                return;
            }
            // Three exchanges, each with a 40 s timeout. Mode-in must answer with 4 bytes, 0x5C at
            // index 1 and 0x30 at index 2.
            long lWaitTimeout = 40000;

            lock (m_lockResponse)
            {
                try
                {
                    // Mode-in uses type 7; the later two steps expect type 15, the type mapped to
                    // header 0x3f.
                    SetWaitResponceMode(7);
                    OutputData(m_abyPeripheralASBModeInCommand, true);
                    WaitResponse(7, lWaitTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    throw e;
                }

                if (m_abyResponseData == null || m_abyResponseData.Length != 4)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[1] != 0x5C)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[2] != 0x30)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                try
                {
                    // Buffer clear must answer with 5 bytes, 0x22 at index 1 and 0x30 at index 3.
                    // Enable must answer with 5 bytes and 0x21 at index 1.
                    SetWaitResponceMode(15);
                    OutputData(m_abyPeripheralASBBufferClearCommand, true);
                    WaitResponse(15, lWaitTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    // Once mode-in has succeeded, every later failure and the normal end send
                    // mode-out. A failure of mode-in itself does not.
                    PeripheralModeOut();
                    throw e;
                }
                if (m_abyResponseData == null || m_abyResponseData.Length != 5)
                {
                    PeripheralModeOut();
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[1] != 0x22)
                {
                    PeripheralModeOut();
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[3] != 0x30)
                {
                    PeripheralModeOut();
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                try
                {
                    SetWaitResponceMode(15);
                    OutputData(m_abyPeripheralASBEnableCommand, true);
                    WaitResponse(15, lWaitTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    PeripheralModeOut();
                    throw e;
                }

                if (m_abyResponseData == null || m_abyResponseData.Length != 5)
                {
                    PeripheralModeOut();
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[1] != 0x21)
                {
                    PeripheralModeOut();
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                // Mode-out also runs after success, so the device leaves the peripheral mode
                // before the run goes on.
                PeripheralModeOut();
            }
        }

        /// <summary>
        /// ペリフェラルASBモードを終了
        /// </summary>
        protected virtual void PeripheralModeOut()
        {
            // Without a mode-out command there is nothing to send, and no error is raised.
            if( (m_abyPeripheralASBModeOutCommand.Length==0)){
                return;
            }

            long lWaitTimeout = 40000;
            lock (m_lockResponse)
            {
                try
                {
                    SetWaitResponceMode(7);
                    OutputData(m_abyPeripheralASBModeOutCommand, true);
                    WaitResponse(7, lWaitTimeout);
                }
                catch (PosControlException e)
                {
                    // A send error is swallowed. The reply was cleared before the send, so the
                    // check below reports it as Offline.
                    ResetWaitResponceMode();
                }
                if (m_abyResponseData == null || m_abyResponseData.Length != 4)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[1] != 0x5C)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }

                if (m_abyResponseData[2] != 0x30)
                {
                    throw new PosControlException("The device is offline.", ErrorCode.Offline, 0);
                }
            }
        }

        /// <summary>
        /// シリアルNoに対応する情報ファイルがあるか
        /// </summary>
        protected virtual bool CheckInfomationFile()
        {
            bool bRet = false;

            string strSerialNo = m_objDeviceInfo.GetSerialNo();
            if (strSerialNo == null || strSerialNo.Length == 0)
            {
                return false;
            }

            string strFullPath = XMLParser.GetServiceTemporaryPath("DeviceInfo");
            string strFileName = strSerialNo + ".properties";

            try
            {
                DirectoryInfo objDirectorInfo = new DirectoryInfo(strFullPath);
                // Creates the folder if it is missing, then looks for an exact, case-sensitive
                // name match. Any file-system error counts as no file.
                Directory.CreateDirectory(objDirectorInfo.FullName);

                foreach (FileInfo objFileInfo in objDirectorInfo.GetFiles())
                {
                    // Only the file name is compared; the file content is not checked here.
                    if (objFileInfo.Name.Equals(strFileName))
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
            }

            return bRet;
        }

        /// <summary>
        /// 情報ファイルがある場合に設定コマンドとステータス取得コマンドを送る
        /// </summary>
        protected virtual void SetPrinterSettingAndGetStatus()
        {
            // Builds one write: the caller's settings, the offline-response setting, each
            // non-empty setting row, then the status, extended and ink commands.
            byte[] abyCommand = new byte[0];
            byte[] abyInitCommand = m_abyPrinterSetting;
            byte[] abyNullData = new byte[0];

            try
            {
                MemoryStream memoryComandBuffer = new MemoryStream();
                memoryComandBuffer.Write(abyNullData, 0, abyNullData.Length);

                if (abyInitCommand != null)
                {
                    memoryComandBuffer.Write(abyInitCommand, 0, abyInitCommand.Length);
                }
                // The order differs from SetPrinterSetting, where the offline-response setting
                // comes before the caller's settings.
                if (m_abyOfflineResponseSetting != null)
                {
                    memoryComandBuffer.Write(m_abyOfflineResponseSetting, 0, m_abyOfflineResponseSetting.Length);
                }

                if (m_abySettingCommand != null && m_abySettingCommand.Length != 0)
                {
                    int iSettingResponseJ = m_abySettingCommand.Length;
                    for (int j = 0; j < iSettingResponseJ; j++)
                    {
                        if ((m_abySettingCommand[j] != null) && (m_abySettingCommand[j].Length != 0))
                        {
                            memoryComandBuffer.Write(m_abySettingCommand[j], 0, m_abySettingCommand[j].Length);
                        }
                    }
                }

                // Empty command arrays add nothing. Replies to these requests are not awaited
                // here.
                if (m_abyASBCommand != null)
                {
                    memoryComandBuffer.Write(m_abyASBCommand, 0, m_abyASBCommand.Length);
                }

                if (m_abyExtASBCommand != null)
                {
                    memoryComandBuffer.Write(m_abyExtASBCommand, 0, m_abyExtASBCommand.Length);
                }
                if (m_abyInkASBCommand != null)
                {
                    memoryComandBuffer.Write(m_abyInkASBCommand, 0, m_abyInkASBCommand.Length);
                }

                abyCommand = memoryComandBuffer.ToArray();
                memoryComandBuffer.Close();
            }
            catch (System.Exception e)
            {
            }

            try
            {
                // Any error, including an offline device, is ignored, and the run continues
                // without status.
                OutputData(abyCommand, true);
            }
            catch (System.Exception e)
            {
                //電源オフされている可能性があるが待ちうけもしない
            }
        }

        /// <summary>
        /// SimpleServiceObjectからPropertyを抽出しセットする
        /// </summary>
        /// <param name="objEntry">Property定義</param>
        public virtual void SetInitializeObjectByUposEntry(UPOSEntry objEntry)
        {
            // Keeps the entry and reads each setting in turn inside one try, so the first read
            // that throws leaves that setting and all later ones at their earlier values.
            // GenericInitializationSupportRED is read only by the Hashtable variant below.
            m_objEntry = objEntry;

            try
            {
                //UTFが使用できるか
                m_bSupportUTF8 = m_objEntry.GetBooleanValue("SupportUTF8");
                //Initializeの種類
                m_iGenericInitializationType = m_objEntry.GetIntValue("GenericInitializationType");
                //BATTERY
                m_bGenericInitialization_FUNC_BATTERY = m_objEntry.GetBooleanValue("GenericInitializationFuncBattery");
                //DLEDC41
                m_bGenericInitialization_FUNC_DLE_DC4_1 = m_objEntry.GetBooleanValue("GenericInitializationFuncDLEDC41");
                //LABELREMOVAL
                m_bGenericInitialization_FUNC_LABEL_REMOVAL = m_objEntry.GetBooleanValue("GenericInitializationFuncLABELREMOVAL");
                //BLACKMARK
                m_bGenericInitialization_FUNC_BLACKMARK = m_objEntry.GetBooleanValue("GenericInitializationFuncBLACKMARK");
                //PrintDPI
                m_iGenericInitializationPrintDpi = m_objEntry.GetIntValue("GenericInitializationPrintDPI");
                //GSIタイプ名
                m_strGenericInitialization_GSI_Type = m_objEntry.GetStringValue("GenericInitializationGSIType");
                //GSIタイプ名E
                m_strGenericInitialization_GSI_Type_Else = m_objEntry.GetStringValue("GenericInitializationGSITypeElse");
                //スキャナサポート
                m_bGenericInitialization_ScannerSupport = m_objEntry.GetBooleanValue("GenericInitializationScannerSupport");
                //メモリスイッチ
                m_bGenericInitialization_MemSwitch = m_objEntry.GetBooleanValue("GenericInitializationMemSwitch");
                //用紙幅
                m_iGenericInitialization_PaperWidthType = m_objEntry.GetIntValue("GenericInitializationPaperWidthType");
                //AutoCutError
                m_bGenericInitialization_AutoCutterError = m_objEntry.GetBooleanValue("GenericInitializationAutoCutterError");
                //WaitOnline
                m_bGenericInitialization_WaitOnline = m_objEntry.GetBooleanValue("GenericInitializationWaitOnline");
                //FeedButton
                m_bGenericInitialization_FeedButton = m_objEntry.GetBooleanValue("GenericInitializationFeedButton");
                //Mechanical Error
                m_bGenericInitialization_MechanicalError = m_objEntry.GetBooleanValue("GenericInitializationMechanicalError");
                //Unrecoverble Error
                m_bGenericInitialization_UnrecoverableError = m_objEntry.GetBooleanValue("GenericInitializationUnrecoverbleError");
                //Auto Recover
                m_bGenericInitialization_AutoRecover = m_objEntry.GetBooleanValue("GenericInitializationAutoRecover");
                //ReceiptNearEnd
                m_bGenericInitialization_ReceiptNearEnd = m_objEntry.GetBooleanValue("GenericInitializationReceiptNearEnd");
                //ReceiptEnd
                m_bGenericInitialization_ReceiptEnd = m_objEntry.GetBooleanValue("GenericInitializationReceiptEnd");
                //オフラインレスポンス
                m_bGenericInitialization_OfflineCommandExecute = m_objEntry.GetBooleanValue("GenericInitializationOfflineCommandExecute");
                //オフラインレスポンス(CustomizeValue)
                m_bGenericInitialization_OfflineCommandExecuteCustomaizeValue = m_objEntry.GetBooleanValue("GenericInitializationOfflineCommandExecuteCustomizeValue");
                //用紙残量状態
                m_bGenericInitialization_PaperTakenSensorStatus = m_objEntry.GetBooleanValue("GenericInitializationPaperTakenSensorStatus");
                //自動電源OFF
                m_bGenericInitialization_AutoPowerOff = m_objEntry.GetBooleanValue("GenericInitializationAutoPowerOff");
                //GS(-Nコマンド
                m_iGenericInitialization_SupportGS28C = m_objEntry.GetIntValue("GenericInitializationSupportGS28C");
                //Near End
                m_bGenericInitialization_SupportNearEnd = m_objEntry.GetBooleanValue("GenericInitializationSupportNearEnd");

            }
            catch (Exception e)
            {
                //取得できない場合は無視する
            }
        }

		#region Hashtableからの設定
        /// <summary>
        /// HashtableからPropertyを抽出しセットする
        /// </summary>
        /// <param name="objhmEntry">Property定義</param>
        public virtual void SetInitializeObjectByUposEntryForHydra(Hashtable objhmEntry)
        {
            // Only the first table is taken; later calls return without reading anything.
            if (m_hmEntry != null)
            {
                //2度はいらない
                return;
            }
            // The table stays stored, so GetPropertyValue keeps reading from it after this call.
            m_hmEntry = objhmEntry;

            // GetPropertyValue returns "" for a missing key, and Convert.ToBoolean and Int32.Parse
            // throw on "". The first missing or malformed key therefore stops the reading.
            // Example: without GenericInitializationFuncBattery, only SupportUTF8 and
            // GenericInitializationType are set.
            try
            {
                //UTFが使用できるか
                m_bSupportUTF8 = System.Convert.ToBoolean(GetPropertyValue("SupportUTF8"));
                //Initializeの種類
                m_iGenericInitializationType = System.Int32.Parse(GetPropertyValue("GenericInitializationType"));
                //BATTERY
                m_bGenericInitialization_FUNC_BATTERY = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationFuncBattery"));
                //DLEDC41
                m_bGenericInitialization_FUNC_DLE_DC4_1 = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationFuncDLEDC41"));
                //LABELREMOVAL
                m_bGenericInitialization_FUNC_LABEL_REMOVAL = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationFuncLABELREMOVAL"));
                //BLACKMARK
                m_bGenericInitialization_FUNC_BLACKMARK = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationFuncBLACKMARK"));
                //PrintDPI
                m_iGenericInitializationPrintDpi = System.Int32.Parse(GetPropertyValue("GenericInitializationPrintDPI"));
                //GSIタイプ名
                m_strGenericInitialization_GSI_Type = GetPropertyValue("GenericInitializationGSIType");
                //GSIタイプ名E
                m_strGenericInitialization_GSI_Type_Else = GetPropertyValue("GenericInitializationGSITypeElse");
                //スキャナサポート
                m_bGenericInitialization_ScannerSupport = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationScannerSupport"));
                //メモリスイッチ
                m_bGenericInitialization_MemSwitch = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationMemSwitch"));
                //用紙幅
                m_iGenericInitialization_PaperWidthType = System.Int32.Parse(GetPropertyValue("GenericInitializationPaperWidthType"));
                //AutoCutError
                m_bGenericInitialization_AutoCutterError = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationAutoCutterError"));
                //WaitOnline
                m_bGenericInitialization_WaitOnline = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationWaitOnline"));
                //FeedButton
                m_bGenericInitialization_FeedButton = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationFeedButton"));
                //Mechanical Error
                m_bGenericInitialization_MechanicalError = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationMechanicalError"));
                //Unrecoverble Error
                m_bGenericInitialization_UnrecoverableError = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationUnrecoverbleError"));
                //Auto Recover
                m_bGenericInitialization_AutoRecover = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationAutoRecover"));
                //ReceiptNearEnd
                m_bGenericInitialization_ReceiptNearEnd = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationReceiptNearEnd"));
                //ReceiptEnd
                m_bGenericInitialization_ReceiptEnd = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationReceiptEnd"));
                //オフラインレスポンス
                m_bGenericInitialization_OfflineCommandExecute = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationOfflineCommandExecute"));
                //オフラインレスポンス(CustomizeValue)
                m_bGenericInitialization_OfflineCommandExecuteCustomaizeValue = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationOfflineCommandExecuteCustomizeValue"));
                //用紙残量状態
                m_bGenericInitialization_PaperTakenSensorStatus = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationPaperTakenSensorStatus"));
                //自動電源OFF
                m_bGenericInitialization_AutoPowerOff = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationAutoPowerOff"));
                //GS(-Nコマンド
                m_iGenericInitialization_SupportGS28C = System.Int32.Parse(GetPropertyValue("GenericInitializationSupportGS28C"));
                //Near End
                m_bGenericInitialization_SupportNearEnd = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationSupportNearEnd"));
                //RED
                m_bGenericInitialization_SupportRED = System.Convert.ToBoolean(GetPropertyValue("GenericInitializationSupportRED"));
            }
            catch (Exception e)
            {
                //取得できない場合は無視する
            }
        }
		#endregion
		
		#region プロパティ値取得
        /// <summary>
        /// GetPropertyValue
        /// </summary>
        public virtual string GetPropertyValue(string strPropertyName)
        {
            // Returns the stored value as text, or "" when no table was given or the key is
            // missing.
            string strRetPropertyValue = "";

            if (m_hmEntry != null)
            {
                if (m_hmEntry.ContainsKey(strPropertyName))
                {
                  string strWkProperty = "";
                  strWkProperty = strWkProperty + strPropertyName;
                  if (m_hmEntry.ContainsKey(strWkProperty))
                  {
                    strRetPropertyValue = m_hmEntry[strWkProperty].ToString();
                  }
                }
            }
            return (strRetPropertyValue);
        }
        #endregion
    }
}
