/*
 * Supplies the shared property layer of a POS printer service object. Nearly every public override
 * first checks device state through CheckOpen, CheckOpenClaim or CheckOpenClaimEnable, then reads
 * or writes the value held in m_objProperties or asks a per-station helper. Those helpers get 0
 * for receipt, 2 for journal and, for most slip members, the selector from GetSlipSelection. The
 * DeviceEnabled setter drives control flow: under a lock on the instance it checks the port's
 * power status, then either runs first-time initialization keyed by an incremented reset counter
 * or calls EnableDevice, and it calls DisableDevice on disable. Abstract methods leave command
 * creation and property initialization to derived services.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BaseServiceObjects;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.nv;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using Service.jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    public abstract partial class CommonPrinterService: PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        // ファームウェア書き換え用DLL名
        protected const string FNA_MODULE_NAME = "CSjp_co_mivolix_upos_firm_FirmNativeAccess_1_11_9.dll";

        /// <summary>
        /// ファームウェア書き換え用DLLの関数を呼び出す。
        /// </summary>
        [DllImport(FNA_MODULE_NAME, EntryPoint = "T")]
        protected static extern int FirmNativeAccess(byte[] abyData, int iParam1, int iParam2);

        #region variable

        #region device environment settings

        /// <summary>
        /// UPOSエントリオブジェクト.
        /// </summary>
        protected UPOSEntry m_objEntry = null;

        /// <summary>
        /// プリンタ共通プロパティセットオブジェクト.
        /// </summary>
        protected PrinterCommonProperties m_objProperties = null;

        /// <summary>
        /// XMLパーサークラスオブジェクト
        /// </summary>
        protected XMLParser m_objXMLParser = null;

        /// <summary>
        /// XMLデバイス情報クラスオブジェクト
        /// </summary>
        protected BaseXMLDeviceInfo m_objXMLDeviceInfo = null;

        /// <summary>
        /// ポート接続設定クラスオブジェクト.
        /// </summary>
        protected PortInitStruct m_objPortInitStruct = null;

        /// <summary>
        /// ポート制御クラスオブジェクト.
        /// </summary>
        protected BasePortControl m_objPort = null;

        /// <summary>
        /// 機種設定情報クラスオブジェクト.
        /// </summary>
        protected BasePrinterSetting m_objDeviceSetting = null;

        /// <summary>
        /// プリンタ設定情報クラスオブジェクト.
        /// </summary>
        protected BasePrinterSetting m_objPrinterSetting = null;

        /// <summary>
        /// プリンタState変化クラスオブジェクト.
        /// </summary>
        protected BasePrinterState m_objConfirmState = null;

        /// <summary>
        /// プリンタ能力キーワード・定数クラスオブジェクト.
        /// </summary>
        protected DeviceCapabilityStruct m_objCapStruct = null;

        /// <summary>
        /// プリンタレスポンス解析クラスオブジェクト.
        /// </summary>
        protected BasePrinterResponseAnalyzer m_objResponseAnalyzer = null;

        #endregion device environment settings

        #region Control Instance

        /// <summary>
        /// プリンタコマンド送信キークラスオブジェクト.
        /// </summary>
        protected BaseOutputToPrinter m_objOutputToPrinter = null;

        /// <summary>
        /// プリンタ送信データキューオブジェクト.
        /// </summary>
        protected AsyncDataQueue m_objDataQueue = null;

        /// <summary>
        /// プリンタ非同期印刷スレッドクラスオブジェクト.
        /// </summary>
        protected AsyncThread m_objAsyncThread = null;

        /// <summary>
        /// プリンタ初期化クラスオブジェクト.
        /// </summary>
        protected BasePrinterInitialization m_objPrinterInit = null;

        /// <summary>
        /// UPOS例外クラスオブジェクト
        /// </summary>
        protected BaseUPOSExceptionCreator m_objUPOSExceptionCreator = null;

        /// <summary>
        /// NVロゴ制御クラスオブジェクト.
        /// </summary>
        protected NVImageControl m_objNVControl = null;
        
        /// <summary>
        /// Image共通制御クラスオブジェクト
        /// </summary>
        protected ImageControlFactory m_objImageControlFactory = null;
        #endregion Control Instance

        /// <summary>
        /// 統計クラスオブジェクト
        /// </summary>
        protected StatisticsPrintStruct m_objPrintStruct = null;

        /// <summary>
        /// 空き容量クラスオブジェクト
        /// </summary>
        protected int m_iDownloadFreeSize = 0;

        /// <summary>
        /// プリンタ応答データ格納オブジェクト.
        /// </summary>
        protected byte[] m_abyResponseData = null;

        /// <summary>
        /// CODE128コントロールコード変換モード.
        /// </summary>
        protected int m_iCode128Type = 0;

        /// <summary>バイナリ変換.</summary>
        protected int m_iBinaryConversion = PrinterConst.PTR_BC_NONE;

        /// <summary>独自拡張機能.</summary>
        protected int m_iSupportFunction = XMLParseDefine.XML_SUPPORT_FUNCTION_NONE;

        /// <summary>Slipの排出中止要求.</summary>
        protected volatile bool m_bCancelSlip = false;

        /// <summary>エラー解除時の復帰指定.</summary>
        protected volatile bool m_bClearError = false;

        /// <summary>再開処理実行時の最初に送るコマンド.</summary>
        protected byte[] m_abyInitializeCommand = null;

        /// <summary>プリンタリセットカウンタ値.</summary>
        protected int m_iResetCounter = 0;

        protected int m_iClaimErrorCount = 0;

        /// <summary>DirectIO発行時刻.</summary>
        protected long m_lDirectIOOutputTime = 0;

        protected bool m_bCreateResponseCommand = false;

        protected bool m_bAppendLF = false;

        /// <summary>
        /// Non-generic Hashtable, so keys and values come back as object and readers must cast
        /// them; it stays null until some code assigns it, so lookups need a null check first.
        /// </summary>
        protected Hashtable m_objInternalCharList = null;

        /// <summary>ファームウェア仕様の場合 true / ファームウェア仕様以外の場合 false</summary>
        protected bool m_bCapFirmwareSupport = false;

        /// <summary>
        /// Starts false and is kept apart from m_bXmlSupportBuzzer further down; nothing in these
        /// properties copies one into the other.
        /// </summary>
        protected bool m_bSupportBuzzer = false;

        #region Xml Setting

        /// <summary>
        /// XML情報:プリンタ接続インターフェス
        /// </summary>
        protected int m_iXmlPortType = 0;

        /// <summary>
        /// XML情報:コマンドセット(高機能／簡易)
        /// </summary>
        protected bool m_bXmlSupportStats = false;

        /// <summary>
        /// XML情報:JposCompatible(Jpos1.14 Feature)
        /// </summary>
        protected int m_iXmlJposCompatible = XMLParseDefine.XML_XML_COMPATIBLE_JPOS113;

        /// <summary>
        /// XML情報:無効になっているスイッチの取得
        /// </summary>
        protected int m_iXmlMemorySwitch = XMLParseDefine.XML_MEMORY_SWITCH_FORCE_READ;

        /// <summary>
        /// XML情報:Code128モード時の変換制御
        /// </summary>
        protected int m_iXmlOutputErrorOption = XMLParseDefine.XML_OUTPUT_ERROR_OPTION_NONE;

        /// <summary>
        /// XML情報:２バイト文字制御
        /// </summary>
        protected int m_iXmlTwoByteCharacter = XMLParseDefine.XML_TWO_BYTE_CHARACTER_EXTENDED;

        /// <summary>
        /// XML情報:２色印字対応
        /// </summary>
        protected bool m_bXmlTwoColor = false;

        /// <summary>
        /// XML情報:カスタムカラー色
        /// </summary>
        protected int m_rgbXmlCustom1Color = XMLParseDefine.XML_CUSTOM1_COLOR_NONE;

        /// <summary>
        /// XML情報:中間濃度制御
        /// </summary>
        protected int m_iXmlHalftone = XMLParseDefine.XML_TONE_NONE;

        /// <summary>
        /// XML情報:NVRAM有/無
        /// </summary>
        protected bool m_bXmlUsedNVRAM = false;

        /// <summary>
        /// XML情報:Slipの排出方向を逆転
        /// </summary>
        protected bool m_bXmlSlpReverseEject = false;

        /// <summary>
        /// XML情報:文字コード使用か
        /// </summary>
        protected bool m_bXmlUsedInterCharacterSet = false;

        /// <summary>
        /// XML情報:Slipの監視時間
        /// </summary>
        protected int m_iXmlSlipClampTime = 0;

        /// <summary>
        /// XML情報:ファームウェアの書き換えに対応しているか
        /// </summary>
        protected bool m_bXmlSupportFirmware = false;

        /// <summary>
        /// XML情報:ファームウェアの書き換え正常完了時のProgressValue最大値
        /// </summary>
        protected int m_iXmlFirmProgressRange = XMLParseDefine.XML_FIRM_PROGRESS_RANGE_FW;

        /// <summary>
        /// XML情報:ファームウェア書き換え失敗時のログ取得要否
        /// </summary>
        protected bool m_bXmlFirmRecordLog = false;

        /// <summary>
        /// XML情報:ファームウェアの書き換え時のProgressValueの値がRangeに達していない時もDataUpdate()を発火させるか
        /// </summary>
        protected bool m_bXmlFirmNotifyAllProgressEvents = false;

        /// <summary>
        /// XML情報:ファームウェア書き換え失敗時に取得するログファイル名
        /// </summary>
        protected string m_strXmlFirmLogFileName = "";

        /// <summary>
        /// XML情報:ファームウェア書き換え失敗時に取得するログの容量制限値
        /// </summary>
        protected int m_iXmlFirmLogFileSize = 0;

        protected bool m_bXmlSupportBuzzer = false;

        /// <summary>
        /// XML情報:バッテリ動作時の出力停止モード
        /// </summary>
        protected int m_iXmlBatteryMode = XMLParseDefine.XML_BATTERY_MODE_NONE;

        #region class information of private instance

        /// <summary>
        /// XML情報:レスポンス解析クラス名称
        /// </summary>
        protected string m_strXmlResAnalyzeClass = null;

        /// <summary>
        /// XML情報:出力制御クラス名称
        /// </summary>
        protected string m_strXmlOutputClass = null;

        /// <summary>
        /// XML情報:非同期スレッドクラス名称
        /// </summary>
        protected string m_strXmlAsyncThreadClass = null;

        /// <summary>
        /// XML情報:例外制御クラス名称
        /// </summary>
        protected string m_strXmlExceptionClass = null;

        /// <summary>
        /// XML情報:初期化クラス名称
        /// </summary>
        protected string m_strXmlInitClass = null;

        /// <summary>
        /// XML情報:コマンドセットワード定義クラス名称
        /// </summary>
        protected string m_strXmlCmdSetClass = null;

        /// <summary>
        /// XML情報:ノーマルモード制御クラス名称
        /// </summary>
        protected string m_strXmlNormalClass = null;

        /// <summary>
        /// XML情報:トランザクションモード制御クラス名称
        /// </summary>
        protected string m_strXmlTransClass = null;

        /// <summary>
        /// XML情報:回転印刷モード制御クラス名称
        /// </summary>
        protected string m_strXmlRotateClass = null;

        /// <summary>
        /// XML情報:ページモード制御クラス名称
        /// </summary>
        protected string m_strXmlPageModeClass = null;

        /// <summary>
        /// XML情報:統計情報管理クラス名称
        /// </summary>
        protected string m_strXmlStatisticsClass = null;

        /// <summary>
        /// XML情報:ファームウェアの書き換え処理クラス名称
        /// </summary>
        protected string m_strXmlFirmwareClass = null;
        #endregion class information of private instance

        #region assembly name
        /// <summary>
        /// XML情報:レスポンス解析クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlResAnalyzeClassAssem = null;

        /// <summary>
        /// XML情報:出力制御クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlOutputClassAssem = null;

        /// <summary>
        /// XML情報:非同期スレッドクラスアセンブリ名称
        /// </summary>
        protected string m_strXmlAsyncThreadClassAssem = null;

        /// <summary>
        /// XML情報:例外制御クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlExceptionClassAssem = null;

        /// <summary>
        /// XML情報:初期化クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlInitClassAssem = null;

        /// <summary>
        /// XML情報:コマンドセットワード定義クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlCmdSetClassAssem = null;

        /// <summary>
        /// XML情報:ノーマルモード制御クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlNormalClassAssem = null;

        /// <summary>
        /// XML情報:トランザクションモード制御クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlTransClassAssem = null;

        /// <summary>
        /// XML情報:回転印刷モード制御クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlRotateClassAssem = null;

        /// <summary>
        /// XML情報:ページモード制御クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlPageModeClassAssem = null;

        /// <summary>
        /// XML情報:統計情報管理クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlStatisticsClassAssem = null;

        /// <summary>
        /// XML情報:ファームウェアの書き換え処理クラスアセンブリ名称
        /// </summary>
        protected string m_strXmlFirmwareClassAssem = null;

        #endregion assembly name
        #endregion Xml Setting

        /// <summary>
        /// サービス用関数群
        /// </summary>
        protected CommonServiceHelper m_objServiceHelper = null;

        /// <summary>
        /// Backing delegate for ServiceErrorEvent. It is null while no handler is attached, and
        /// removing the last handler with delegate subtraction makes it null again, so any code
        /// raising the event must test it for null first.
        /// </summary>
        private DeviceErrorEventHandler m_objServiceErrorEventHandler = null;
        /// <summary>
        /// デバイスエラーイベント定義する.
        /// </summary>
        protected event DeviceErrorEventHandler ServiceErrorEvent
        {
            // Synchronized on an instance accessor locks this object, the same monitor the
            // DeviceEnabled setter takes with lock(this), so attaching a handler waits while an
            // enable or disable is in progress.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add{ m_objServiceErrorEventHandler = m_objServiceErrorEventHandler + value; }
            // The + and - here are read-modify-write steps on one field; the lock keeps two
            // concurrent subscribers from overwriting each other's result.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove{ m_objServiceErrorEventHandler = m_objServiceErrorEventHandler - value; }
        }
        
        /// <summary>
        /// バッテリ動作時出力停止・プリンタ初期化用クラス
        /// </summary>
        protected BasePrinterInitialization m_objPrinterPreInit = null;

        /// <summary>初期化処理状態.</summary>
        protected bool m_bInitialized = false;

        /// <summary>
        /// Set to true by the DeviceEnabled setter on the enable path taken when the version string
        /// is "false", right after the output instance is created; nothing in these properties sets
        /// it back to false.
        /// </summary>
        protected bool m_bDuringDeviceEnabled = false;

        /// <summary>
        /// Cleared by the DeviceEnabled setter on each real change of the enabled state when
        /// GetUposVersion returns "true"; setting the value the device already has returns earlier
        /// and leaves this flag alone.
        /// </summary>
        protected bool m_bStatusUpdateDone = false;

        /// <summary>
        /// Cleared each time DeviceEnabled actually changes to true, before any initialization or
        /// EnableDevice call runs.
        /// </summary>
        protected bool m_bInitNotifyStatusUpdate = false;

        /// <summary>Open/Claim/CoverOpenプロパティ使用時にエラーが出た回数.</summary>
        protected int m_iCheckError = 0;

        protected long m_lStartTimeForCheck = 0;

        /// <summary>拡張フォント情報コードページ(本体からの返信用)</summary>
        protected string m_strXMLExFontCodePage = null;

        /// <summary>拡張フォント情報位置計算行整号(本体からの返信用)</summary>
        protected string m_strXMLExFontBaseLine = null;

        /// <summary>拡張フォント情報フォント種類(本体からの返信用)</summary>
        protected string m_strXMLExFontCount = null;

        /// <summary>拡張フォント情報フォント高さ(本体からの返信用)</summary>
        protected string m_strXMLExFontHeight = null;

        /// <summary>拡張フォント情報フォント幅(本体からの返信用)</summary>
        protected string m_strXMLExFontWidht = null;

        /// <summary>拡張フォント情報行整号(本体からの返信用)</summary>
        protected string m_strXMLExFontLineFeed = null;

        /// <summary>拡張フォント情報フォント登録有無(本体からの返信用)</summary>
        protected string m_strXMLExFontRegistered = null;

        /// <summary>拡張フォント情報印字領域(本体からの返信用)</summary>
        protected string m_strXMLExFontStation = null;

        /// <summary>拡張フォント情報ヘルパークラス</summary>
        protected ExtentionFontHelper m_objExFontHelper = null;

        protected int m_iGradationType = 0;

        /// <summary>
        /// volatile, like m_bCancelSlip and m_bClearError, so a write made on one thread is seen by
        /// code reading the flag on another thread without taking a lock.
        /// </summary>
        protected volatile bool m_bMelodyStop = false;

        /// <summary>
        /// Jagged array: the outer array is null until assigned, and each inner int[] must be
        /// created separately and can have its own length.
        /// </summary>
        protected int[][] m_iMelodyParameter = null;

        protected bool m_bIsFunction_USBSerialCompatible = false;

        /// <summary>
        /// Read by the DeviceEnabled setter: when true, a power status of 4 from the port is
        /// treated as 3, so the power-off check there does not stop enabling.
        /// </summary>
        protected bool m_bUSBSerialCompatible = false;

        protected bool m_bIsSlipRotateFontType = false;

        protected int m_iSlipRotateFontType = 0;

        protected bool m_bEndorseFont = false;

        protected int m_iBarCodeSymbology = 0;

        protected int m_iSelectRecFontAB = 0;

        protected bool m_bOfflineCommandExecuteSetting = false;

        protected bool m_bOfflineCommandExecute = false;

        protected bool m_bSelectSlipPaperFunc = false;

        protected int m_iDevelopmentStartTmp = 0;

        protected bool m_bXMLDefalutICSMatchingUnicodeModule = false;

        protected int m_iXMLCode128CompactPrintMode = 0;

        protected bool m_bXMLGS1128GSReplace = false;

        protected bool m_bXMLHighQualityImagePrint = false;

        protected int[] m_aiXMLRelationKeycodeBitmapNumber = null;

        protected UnicodeCharacterControl m_objUnicodeCharacterControl = null;

        protected int m_iXMLAztecCombactMode = 0;
        #endregion variable

        #region enum and const

        /// <summary>２色印字 : NONE</summary>
        protected const int RED_COLOR_MODE_NONE = -1;

        /// <summary>２色印字 : BLACK</summary>
        protected const int RED_COLOR_MODE_BLACK = 0;

        /// <summary>２色印字 : RED</summary>
        protected const int RED_COLOR_MODE_RED = 1;

        /// <summary>２色印字 : GRAY</summary>
        protected const int RED_COLOR_MODE_GRAY = 2;

        #endregion enum and const

        #region Base Printer Service

        #region protected method

        #region initialize

        /// <summary>
        /// メンバ変数の初期化を行う。
        /// </summary>
        // The printer services of core v1_12_0001 (010) that build on this class set none here.
        protected virtual void InitializePrintingProperties()
        {
        }

        /// <summary>
        /// プリンタ毎のコマンドセットに応じて、コマンドインスタンスを
        /// 生成する。
        /// </summary>
        protected abstract void CreateCommandInstance();

        /// <summary>
        /// 画像印刷用のコマンド構造体を作成する。
        /// </summary>
        protected abstract void CreateImageCommandStruct();


        /// <summary>
        /// プリンタ毎のバーコードリストを設定する。
        /// </summary>
        protected abstract void SetBarCodeList();

        /// <summary>
        /// 共通プロパティの初期化を行う。
        /// </summary>
        protected abstract void InitializeCommonProperties();

        /// <summary>
        /// ジャーナルステーションのプロパティの初期化を行う。
        /// </summary>
        protected abstract void InitializeJournalProperties();

        /// <summary>
        /// レシートステーションのプロパティの初期化を行う。
        /// </summary>
        protected abstract void InitializeReceiptProperties();

        /// <summary>
        /// Slip ステーションのプロパティの初期化を行う。
        /// </summary>
        protected abstract void InitializeSlipProperties();

        /// <summary>
        /// コマンドを使用した初期化を行う。
        /// </summary>
        protected abstract void InitializeUsingCommand();

        /// <summary>
        /// プロパティの更新を行う。
        /// </summary>
        protected abstract void UpdateProperties();

        /// <summary>
        /// コマンドを使用した更新を行う。
        /// </summary>
        protected abstract void UpdateUsingCommand();
        #endregion initialize

        #endregion protected method

        #region property
        #region Service-specific functions 

        #region The following is a specific feature in each model of printer that information might not have been acquired in the UPOS printer.

        /// <summary>
        /// 電力状態の通知を設定する。
        /// </summary>
        public override PowerNotification PowerNotify
        {
            // Returns the base class value directly; unlike the other getters here it makes no
            // open check.
            get { return base.PowerNotify; }
            set
            {
                // The base value is written first, so if the base setter throws, m_objProperties
                // is never updated and the two copies stay equal.
                base.PowerNotify = value;
                // Stored as the enum's int value so code working from m_objProperties sees the
                // same setting as the base class.
                m_objProperties.SetPowerNotify((int)value);        
            }
        }

        #endregion

        #region Confirmation of device capability proprerty 

        /// <summary>
        /// 電力状態を返します。
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                CheckOpen();

                // Only open state is needed; the power state is kept as an int in m_objProperties
                // and cast back to PowerState, and the base class value is not consulted.
                return (PowerState)m_objProperties.GetPowerState();
            }
        }

        /// <summary>Value that becomes effective only OutputID by the normal printing.</summary>
        public override int OutputId
        {
            get
            {
                // Opened state is confirmed.
                CheckOpen();

                // The identifier is read from m_objProperties rather than from the base class.
                return m_objProperties.GetOutputID();
            }
        }

        /// <summary>
        /// デバイスが使用可能かを参照、設定する。
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                CheckOpen();

                // Reading needs only an open device; the result is the base flag that the setter
                // below assigns.
                return base.DeviceEnabled;
            }
            set
            {
                // Locks this instance, so concurrent enable and disable requests run one after
                // another, and ServiceErrorEvent add and remove, which lock the same object, wait
                // as well.
                lock (this)
                {
                    string strVersion = null;
                    int iPowerStatus = 0;
                    int iResetCounter = 0;

                    // Already opened and claimed state is confirmed.
                    CheckOpenClaim();
                    
                    // The returned string selects the path: "false" adds a power check and full
                    // initialization, "true" goes straight to EnableDevice, and any other text
                    // only sets the base flag and calls Set_service on enable, while disable still
                    // calls DisableDevice.
                    strVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
                    // Power is checked before the unchanged-value test further down, so even
                    // setting true on an already enabled device queries the port.
                    if (strVersion == "false")
                    {
                        try
                        {
                            if (value == true)
                            {
                                // Asks the port for its power status as an int; 4 is the value
                                // this code treats as power off while the device is still
                                // disabled.
                                iPowerStatus = m_objPort.GetPowerStatus();
                                // When m_bUSBSerialCompatible is true, a status of 4 is rewritten
                                // to 3 so the check below passes. Example: status 4 with the flag
                                // set becomes 3, no exception is thrown and enabling continues.
                                if (m_bUSBSerialCompatible == true && iPowerStatus == 4)
                                {
                                    iPowerStatus = 3;
                                }

                                // Refused only while the device is disabled; with status 4 and
                                // DeviceEnabled already true, nothing is thrown and the
                                // unchanged-value return below is reached.
                                if (iPowerStatus == 4 && base.DeviceEnabled == false)
                                {
                                    // This throw is caught by the PrinterStateException clause of
                                    // this same try and converted into a PosControlException
                                    // there.
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                        }
                        catch (CommControlException exception)
                        {
                            // A CommControlException from the power query counts as power off only
                            // if the device is disabled and the message matches exactly; any other
                            // CommControlException is dropped here and enabling proceeds.
                            try
                            {
                                // == on strings is an ordinal, case-sensitive comparison, so only
                                // this exact message text is treated as the power being off.
                                if (base.DeviceEnabled == false && exception.Message == "Enpc response was incorrect.")
                                {
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                            catch (PrinterStateException exception1)
                            {
                                // The inner try is needed because an exception thrown inside a
                                // catch block is not caught by a sibling catch of the same try, so
                                // the conversion has to happen here.
                                throw m_objUPOSExceptionCreator.CreatePosControlException(exception1, false);
                            }
                        }
                        catch (PrinterStateException exception2)
                        {
                            // Converts the power-off error into the PosControlException that
                            // reaches the caller; both conversions pass false as the second
                            // argument.
                            throw m_objUPOSExceptionCreator.CreatePosControlException(exception2, false);
                        }
                    }

                    // Setting the current value again stops here: no flag, listener or
                    // initialization changes, though the power query above has already run on the
                    // "false" path.
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }

                    // The base flag is set before any initialization, so the getter already
                    // reports the new value while the steps below run.
                    base.DeviceEnabled = value;
                    if (strVersion == "true")
                    {
                        // Only the "true" path resets the status-update flag, and it does so for
                        // both enabling and disabling.
                        m_bStatusUpdateDone = false;
                    }

                    if(value == true)
                    {
                        // 初期化OFF
                        m_bInitNotifyStatusUpdate = false;

                        // Passes this service to the initializer if one has been created.
                        if(m_objPrinterInit != null)
                            m_objPrinterInit.Set_service(this);

                        // Full enable path: register a response listener, create the output
                        // object, raise the enabled flag, then either initialize for the first
                        // time or resume.
                        if(strVersion == "false")
                        {
							// プリンタレスポンスリスナ登録
                            m_objResponseAnalyzer.AddPrinterResponseListener(
                                new NotifyPrinterResponse(this.NotifyPrinterResponse), true );

							// 出力制御クラスインスタンスを生成する。
                            CreateOutputInstance();
                        
                            // デバイス有効フラグON
                            m_bDuringDeviceEnabled = true;
                        
                            // 初期化中か?
                            if(!m_bInitialized)
                            {
                                // The counter used for this initialization is one above the
                                // initializer's current value. For example, 5 from GetResetCounter
                                // gives 6, which goes to the response analyzer, into
                                // m_iResetCounter, to InitializeDevice and to the progress check.
                                iResetCounter = m_objPrinterInit.GetResetCounter();
                                iResetCounter = iResetCounter+1;

                                // 応答解析にプリンタリセットカウンタ値をセットする。
                                m_objResponseAnalyzer.SetPowerCounter(iResetCounter);
                                m_iResetCounter = iResetCounter;

                                // プリンターの初期化を行う
                                m_objPrinterInit.InitializeDevice(iResetCounter);

                                // プリンタ初期化開始通知
                                if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != 2)
                                {
                                    // When CheckInitializeProgress returns 2 for this counter,
                                    // both the start notification and StartInitialize on the state
                                    // tracker are skipped; any other return value triggers both,
                                    // with the notification first.
                                    m_objServiceHelper.NotifyInitialization(true, iResetCounter);

                                    m_objConfirmState.StartInitialize(iResetCounter);
                                }
                            
                                // m_bInitialized is read again after InitializeDevice; if it has
                                // become true in the meantime, CheckInitialized and
                                // DeviceStatusUpdate are not run.
                                if(!m_bInitialized)
                                {
                                    // Any exception from CheckInitialized is discarded, so
                                    // DeviceStatusUpdate still runs and the setter returns
                                    // normally.
                                    try
                                    {
                                        CheckInitialized();
                                    }
                                    catch(Exception) 
									{
                                    }
                                    DeviceStatusUpdate();
                                }
                            }
                            else
                            {
                                // 処理再開時の初期化メソッド実行
                                EnableDevice();
                            }
                            
                        }
                        else if(strVersion == "true")
                        {
                            // The "true" path skips listener registration, output creation and
                            // reset-counter initialization and goes straight to EnableDevice.
                            EnableDevice();
                        }
                    }
                    else
                    {
                        // Disabling calls DisableDevice whatever the version string, with no power
                        // check.
                        DisableDevice();
                    }
                }
            }
        }

        /// <summary>
        /// サポートする character set の能力を返す。
        /// </summary>
        public override CharacterSetCapability CapCharacterSet 
        {
            get
            {
                CheckOpen();

                // Cast from the int kept in m_objProperties; only open state is needed, so this
                // works before claim.
                return (CharacterSetCapability) m_objProperties.GetCapCharacterSet();
            }
        }

        /// <summary>
        /// ジャーナルにおける同時印刷(Concurrent)機能のサポート状態を返します。
        /// </summary>
        public override bool CapConcurrentJrnRec
        {
            get
            {
                CheckOpen();

                // The concurrency capabilities are plain reads from m_objProperties after the open
                // check, with no station or slip-selection lookup.
                return m_objProperties.GetCapConcurrentJrnRec();
            }
        }

        /// <summary>
        /// ジャーナルステーションとSlipステーションにおける
        /// 同時印刷(Concurrent)機能のサポート状態を返します。
        /// </summary>
        public override bool CapConcurrentJrnSlp
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapConcurrentJrnSlp();
            }
        }

        /// <summary>
        /// レシートステーションとSlipステーションにおける
        /// 同時印刷(Concurrent)機能のサポート状態を返します。
        /// </summary>
        public override bool CapConcurrentRecSlp
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapConcurrentRecSlp();        
            }
        }

        /// <summary>
        /// カバーの開閉が判断できるかどうかを返す。
        /// </summary>
        public override bool CapCoverSensor
        {
            get
            {
                CheckOpen();

                // Reports whether a cover sensor exists; the current cover state comes from
                // CoverOpen further down, which needs the device enabled.
                return m_objProperties.GetCapCoverSensor();
            }
        }

        /// <summary>
        /// CharacterSet プロパティで指定された文字セットを
        /// MapCharacterSet が True の場合にマップ可能かどうかを返す。
        /// </summary>
        public override bool CapMapCharacterSet 
        {
            get
            {
                CheckOpen();
                
                // The MapCharacterSet setter reads this value to decide whether true may be set.
                return m_objProperties.GetCapMapCharacterSet();
            }
        }

        /// <summary>
        /// このサービスがトランザクション印刷をサポートするかどうかを返す。
        /// </summary>
        public override bool CapTransaction
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapTransaction();        
            }
        }

        /// <summary>
        /// レシートステーションにおけるオンデマンド・ラインフィード
        /// (RecMarkFeed)プロパティのサポート状態を返す。
        /// </summary>
        public override PrinterMarkFeeds CapRecMarkFeed
        {
            get
            {
                CheckOpen();

                // Cast from the stored int into PrinterMarkFeeds, whose members are bit flags.
                return (PrinterMarkFeeds)m_objProperties.GetCapRecMarkFeed();
            }
        }

        /// <summary>
        /// レシートステーションにおいてカットドライブが装備されているか
        /// どうかを返す。
        /// </summary>
        public override bool CapRecPaperCut
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapRecPapercut();
            }
        }

        /// <summary>
        /// レシートステーションにおいてスタンプ機能があるかどうかを返す。
        /// </summary>
        public override bool CapRecStamp
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapRecStamp();
            }
        }

        /// <summary>
        /// Slipステーションで両面印字が可能かどうかを返す。
        /// </summary>
        public override bool CapSlpBothSidesPrint
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapSlpBothSidesPrint();        
            }
        }

        /// <summary>
        /// Slipステーションで Full Slip印刷(スリップペーパをフルに使用する)
        /// が可能かどうかを返す。
        /// </summary>
        public override bool CapSlpFullSlip
        {
            get
            {
                CheckOpen();
                // Starts from the stored capability, which the slip selection can then override.
                bool retFullSlip = m_objProperties.GetCapSlpFullslip();
                // A slip selection of 3 forces false regardless of the stored capability. Example:
                // stored true with selection 3 returns false, while stored true with selection 1
                // returns true. SlpMaxLines depends on this result.
                if (3 == m_objProperties.GetSlipSelection())
                {
                    retFullSlip = false;
                }

                return retFullSlip;        
            }
        }

        /// <summary>
        /// このサービスが 統計報告(Statistics Reporting)をサポートするかどうかを返す。
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapStatisticsReporting();
            }
        }

        /// <summary>
        /// このサービスが 統計情報の更新をサポートするかどうかを返す。
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetCapUpdateStatistics();
            }
        }

        #endregion Confirmation of device capability proprerty 

        #region the property at time of the output

        /// <summary>
        /// 非同期モードかどうかを参照、設定する。
        /// </summary>
        public override bool AsyncMode
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetAsyncMode();
            }
            set
            {
                CheckOpen();

		        // AsyncMode can be read and changed with only an open check, even while the device
		        // is enabled.
		        m_objProperties.SetAsyncMode(value);
		    }
		}

        /// <summary>
        /// カートリッジ状態の通知を行うかどうかを参照、設定する。
        /// </summary>
        public override PrinterCartridgeNotify CartridgeNotify
        {
            get
            {
                CheckOpen();

                return (PrinterCartridgeNotify)m_objProperties.GetCartridgeNotify();
            }
            set
            {
                CheckOpen();

                // The notify mode can only change while the device is disabled; otherwise the call
                // fails with extended code 1005.
                if (base.DeviceEnabled == true)
                {
                    throw new PosControlException("Enable state.", ErrorCode.Illegal, 1005);
                }

                // The enum is switched on as an int: 1 needs a cartridge sensor, 0 is stored as it
                // is, and any other number is rejected with extended code 1004.
                switch ((int)value)
                {
                    case 1:
                        // Value 1 is allowed if at least one of the three stations reports a
                        // cartridge sensor other than None; it is refused with 1003 only when all
                        // three report None.
                        if (this.CapJrnCartridgeSensor == PrinterCartridgeSensors.None && this.CapRecCartridgeSensor == PrinterCartridgeSensors.None && this.CapSlpCartridgeSensor == PrinterCartridgeSensors.None)
                        {
                            throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                        }

                        m_objProperties.SetCartridgeNotify((int)value);
                        break;

                    case 0:
                        m_objProperties.SetCartridgeNotify((int)value);
                        break;

                    default:
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }
            }
        }

        /// <summary>
        /// プリンタ文字コードサポートを管理するコードを格納する。
        /// </summary>
        public override int CharacterSet 
        {
            get
            {	    
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Reading CharacterSet requires an enabled device, unlike CharacterSetList, which
                // needs only an open one.
                return m_objProperties.GetCharacterSet();
            }
            set
            {
                CheckOpenClaimEnable();

                // Is Unicode two question?
                bool blnUnicodeTwoFlag = false;
                // The old value is captured before it is replaced, because the step after storing
                // depends on whether the set being left was 255 or 254.
                if(255 == m_objProperties.GetCharacterSet() ||
                    254 == m_objProperties.GetCharacterSet())
                {
                    blnUnicodeTwoFlag = true;
                }
                // A designated value is confirmed by CharacterSetList.
                int[] iCharacterSetList = CharacterSetList;
                bool blnRegistFlag = false;
                // Linear search of the list returned by CharacterSetList, whose getter repeats the
                // open check; an empty list means every value is rejected.
                for(int i=0;i<iCharacterSetList.Length;i++)
                {
                    if(iCharacterSetList[i] == value)
                    {
                        blnRegistFlag = true;
                        break;
                    }
                }

                if(blnRegistFlag == false)
                {
                    // A value missing from the list fails with extended code 1004 and leaves both
                    // the stored set and the printer setting untouched.
                    throw new PosControlException("Parameter is illegal.",ErrorCode.Illegal,1004);
                }
                // Stored before the printer setting changes, so even if a call below throws, the
                // property already holds the new value.
                m_objProperties.SetCharacterSet(value);

                switch(value)
                {
                    // 255 and 254 set the printer's Unicode table to the value itself and the
                    // kanji mode to -1. Example: setting 255 calls
                    // SetCharacterTableForUnicode(255) and then SetKanjiModeForUnicode(-1).
                    case 255:
                    case 254:
                        m_objPrinterSetting.SetCharacterTableForUnicode(value);
                        m_objPrinterSetting.SetKanjiModeForUnicode(-1);
                        break;
                    default:
                        // Leaving 255 or 254 for any other listed set writes 65535 to the Unicode
                        // table; a change between two sets that are neither 255 nor 254 changes
                        // nothing in the printer setting.
                        if(blnUnicodeTwoFlag == true)
                        {
                            m_objPrinterSetting.SetCharacterTableForUnicode(65535);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// サポートする文字コードの数値のリストを取得する。
        /// </summary>
        public override int[] CharacterSetList 
        {
            get
            {
                CheckOpen();

                // No new array is made here, unlike FontTypefaceList, so callers get exactly what
                // m_objProperties returns.
                return m_objProperties.GetCharacterSetList();
            }
        }

        /// <summary>
        /// カバーが開いているかどうかを返す。
        /// </summary>
        public override bool CoverOpen 
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                return m_objProperties.GetCoverOpen();
            }
        }

        /// <summary>
        /// エラー状態のレベルを返す。
        /// </summary>
        public override PrinterErrorLevel ErrorLevel
        {
            get
            {
                CheckOpen();

                // Error level, error station and error string need only an open device, so they
                // stay readable after disabling.
                return (PrinterErrorLevel)m_objProperties.GetErrorLevel();
            }
        }

        /// <summary>
        /// ステーションにおけるエラー状態を返す。
        /// </summary>
        public override PrinterStation ErrorStation
        {
            get
            {
                CheckOpen();

                return (PrinterStation)m_objProperties.GetErrorStation();
            }
        }

        /// <summary>
        /// ErrorString にはエラーに関する説明が含まれている。
        /// </summary>
        public override String ErrorString
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetErrorString();
            }
        }

        /// <summary>
        /// サービスが "Busy to other" から "Idle"、または "Idle" から "Busy to other" に
        /// 変更しようとするときに、サービスが通知を受けるかどうかを参照、設定する。
        /// </summary>
        public override bool FlagWhenIdle
        {
            get
            {
                CheckOpen();

                return m_objProperties.GetFlagWhenIdle();
            }
            set
            {
                CheckOpen();

                // Compares through the getter, which repeats the open check; setting the current
                // value returns without storing anything or calling FireFlagWhenIdleEvent.
                if (this.FlagWhenIdle == value)
                {
                    return;
                }

                // The new value is stored before FireFlagWhenIdleEvent runs, so code reached from
                // that call sees the updated flag.
                m_objProperties.SetFlagWhenIdle(value);
                FireFlagWhenIdleEvent(value);
            }
        }

        /// <summary>
        /// サポートしているフォントのタイプフェイスの名称をString型の配列として返す。
        /// </summary>
        public override string[] FontTypefaceList
        {
            get
            {
                CheckOpen();

                // Create the return value.
                string[] strTypefaceList = new string[m_objProperties.GetFontTypefaceList().Length];
                // The caller gets a fresh array, so changing its elements doesn't alter the one
                // GetFontTypefaceList returns. That getter is called three times here, and the
                // three calls must agree on length for the copy to fit.
                Array.Copy(m_objProperties.GetFontTypefaceList(),strTypefaceList,m_objProperties.GetFontTypefaceList().Length);

                return strTypefaceList;
            }
        }

        /// <summary>
        /// CharacterSetで指定された文字セット相当にマッピングするかどうかを参照、設定する。
        /// </summary>
        public override bool MapCharacterSet
        {
            get
            {
                // Already opened and claimed state is confirmed.
                CheckOpen();

                return m_objProperties.GetMapCharacterSet();
            }
            set
            {
                // Already opened and claimed state is confirmed.
                CheckOpen();

                // CapFunction is confirmed.
                if(CapMapCharacterSet != true)
                {
                    // True
                    if(value == true)
                    {
                        // Only an attempt to set true without CapMapCharacterSet is refused, with
                        // extended code 1003; false is stored whatever the capability.
                        throw new PosControlException("There is no function.",ErrorCode.Illegal,1003);
                    }
                }
                // Stored only after the open and capability checks have passed.
                m_objProperties.SetMapCharacterSet(value);
            }
        }

        /// <summary>
        /// 距離、サイズの単位(マッピングモード)を設定、参照する。
        /// </summary>
        public override MapMode MapMode
        {
            get
            {
                CheckOpen();

                return (MapMode)m_objProperties.GetMapMode();
            }
            set
            {
                CheckOpen();

                // Accepted values are the four PrinterConst mapping modes; the default label comes
                // first, but C# matches case labels regardless of order, so any other number
                // throws 1004.
                switch ((int)value)
                {
                    default:
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);

                    case PrinterConst.PTR_MM_DOTS:
                    case PrinterConst.PTR_MM_TWIPS:
                    case PrinterConst.PTR_MM_ENGLISH:
                    case PrinterConst.PTR_MM_METRIC:
                        m_objProperties.SetMapMode((int)value);
                        break;
                }
            }
        }

        /// <summary>
        /// レシートステーションで印字位置から紙切位置までのライン数を返す。
        /// </summary>
        public override int RecLinesToPaperCut
        {
            get
            {
                // Already opened and claimed state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(0);

                // The receipt station is confirmed with 0 before the line count is read.
                return m_objProperties.GetRecLinesToPaperCut();
            }
        }

        /// <summary>
        /// プリンタがバーコード、ビットマップを回転して印刷するための設定(RecBarCodeRotationList
        /// と関連する)を参照、設定する。
        /// </summary>
        public override Rotation RotateSpecial
        {
            get
            {
                CheckOpen();

                return (Rotation)m_objProperties.GetRotateSpecial();
            }
            set
            {
                CheckOpen();

                // The valid rotations are those of the receipt bar code list, whose getter runs
                // its own open check and ConfirmStation(0), so those checks also apply to this
                // setter.
                Rotation[] rotationValueList = this.RecBarCodeRotationList;

                // The flag starts true and is cleared on a match, so true after the loop means the
                // value was not found.
                bool blnRegistFlag = true;
                for (int i = 0; i < rotationValueList.Length; i++)
                {
                    if (value == rotationValueList[i])
                    {
                        blnRegistFlag = false;
                        break;
                    }
                }

                if (blnRegistFlag)
                {
                    // An unlisted rotation fails with 1003 rather than 1004, and the stored value
                    // is left unchanged.
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }

                m_objProperties.SetRotateSpecial((int)value);
            }
        }

        /// <summary>
        /// Slip ステーションの near-end から end までのライン数を返す。
        /// </summary>
        public override int SlpLinesNearEndToEnd
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Acquisition of device settings.
                int iSelection = m_objProperties.GetSlipSelection();
                // The slip station is confirmed with the fixed selector 1 rather than a value from
                // GetSlipSelection.
                ConfirmStation(1);

                return m_objProperties.GetSlpLinesNearEndToEnd();
            }
        }

        /// <summary>
        /// Slipステーションで印字可能な最大ライン数を返す。Full Slip 印刷が可能な場合は 0 を返す。
        /// </summary>
        public override int SlpMaxLines
        {
            get
            {
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(1);

                // A service supports Full Slip?
                if (CapSlpFullSlip == true)
                {
                    return 0;
                }

                // Reached when CapSlpFullSlip is false, including every case where
                // GetSlipSelection returns 3; with full-slip support the getter has already
                // returned 0.
                return m_objProperties.GetSlpMaxLines();
            }
        }

        /// <summary>
        /// Slip の現在の印字面を参照する。
        /// </summary>
        public override PrinterSide SlpPrintSide
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(1);

                // Cast from the stored int to PrinterSide after the slip station check.
                return (PrinterSide)m_objProperties.GetSlpPrintSide();
            }
        }

        #endregion the property at time of the output

        #region Device correspondence proprerty of printer

        /// <summary>
        /// ジャーナルの２色プリント機能が使用できるかどうかを返す。
        /// </summary>
        public override bool CapJrn2Color
        {
            get
            {
                CheckOpen();

                // Journal capabilities pass station 2 and receipt capabilities pass station 0 to
                // every GetCap helper call here.
                return GetCap2Color(2);
            }
        }

        /// <summary>
        /// レシートステーションの２色プリント機能が使用できるかどうかを返す。
        /// </summary>
        public override bool CapRec2Color
        {
            get
            {
                CheckOpen();

                return GetCap2Color(0);
            }
        }

        /// <summary>
        /// Slip ステーションの２色プリント機能が使用できるかどうかを返す。
        /// </summary>
        public override bool CapSlp2Color
        {
            get
            {
                CheckOpen();

                // Slip capabilities pass the current slip selection instead of a fixed station
                // number, so their answer follows whatever GetSlipSelection returns at the moment
                // of the call.
                int iSelection = m_objProperties.GetSlipSelection();

                return GetCap2Color(iSelection);
            }
        }

        /// <summary>
        /// レシートステーションで BarCode コマンドがサポートされているかどうかを返す。
        /// </summary>
        public override bool CapRecBarCode
        {
            get
            {
                CheckOpen();

                return GetCapBarCode(0);
            }
        }

        /// <summary>
        /// Slip ステーションで BarCode コマンドがサポートされているかどうかを返す。
        /// </summary>
        public override bool CapSlpBarCode
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapBarCode(iSelection);
            }
        }

        /// <summary>
        /// レシートステーションでビットマップ印刷がサポートされているかどうかを返す。
        /// </summary>
        public override bool CapRecBitmap
        {
            get
            {
                CheckOpen();

                return GetCapBitmap(0);
            }
        }

        /// <summary>
        /// Slip ステーションでビットマップ印刷がサポートされているかどうかを返す。
        /// </summary>
        public override bool CapSlpBitmap
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapBitmap(iSelection);
            }
        }

        /// <summary>
        /// ジャーナルステーションで印刷している文字を強調(BOLD)できるかどうかを返す。
        /// </summary>
        public override bool CapJrnBold
        {
            get
            {
                CheckOpen();

                return GetCapBold(2);
            }
        }

        /// <summary>
        /// レシートステーションで印刷している文字を強調(BOLD)できるかどうかを返す。
        /// </summary>
        public override bool CapRecBold
        {
            get
            {
                CheckOpen();

                return GetCapBold(0);        
            }
        }

        /// <summary>
        /// Slip ステーションで印刷している文字を強調(BOLD)できるかどうかを返す。
        /// </summary>
        public override bool CapSlpBold
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapBold(iSelection);        
            }
        }

        /// <summary>
        /// ジャーナルステーションにおけるカートリッジセンサの能力を返す。
        /// </summary>
        public override PrinterCartridgeSensors CapJrnCartridgeSensor
        {
            get
            {
                CheckOpen();

                // GetCapCartridgeSensor returns an int that is cast to the sensor enum; the
                // CartridgeNotify setter compares these results with None.
                return (PrinterCartridgeSensors)GetCapCartridgeSensor(2);        
            }
        }

        /// <summary>
        /// レシートステーションにおけるカートリッジセンサの能力を返す。
        /// </summary>
        public override PrinterCartridgeSensors CapRecCartridgeSensor
        {
            get
            {
                CheckOpen();

                return (PrinterCartridgeSensors)GetCapCartridgeSensor(0);        
            }
        }

        /// <summary>
        /// Slip ステーションにおけるカートリッジセンサの能力を返す。
        /// </summary>
        public override PrinterCartridgeSensors CapSlpCartridgeSensor
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return (PrinterCartridgeSensors)GetCapCartridgeSensor(iSelection);        
            }
        }

        /// <summary>
        /// ジャーナルステーションで使用可能な Cartridge カラー
        /// （色またはグレースケール）の列挙を戻す。
        /// </summary>
        public override PrinterColors CapJrnColor
        {
            get
            {
                CheckOpen();

                return (PrinterColors)GetCapColor(2);
            }
        }

        /// <summary>
        /// レシートステーションで使える Cartridge カラー（色またはグレースケール）の
        /// 列挙を返す。
        /// </summary>
        public override PrinterColors CapRecColor
        {
            get
            {
                CheckOpen();

                return (PrinterColors)GetCapColor(0);
            }
        }

        /// <summary>
        /// Slip ステーションで使える Cartridge カラー（色またはグレースケール）の
        /// 列挙を返す。
        /// </summary>
        public override PrinterColors CapSlpColor
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return (PrinterColors)GetCapColor(iSelection);
            }
        }

        /// <summary>
        /// ジャーナルステーションで高さ倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapJrnDHigh
        {
            get
            {
                CheckOpen();

                return GetCapDHigh(2);
            }
        }

        /// <summary>
        /// レシートステーションで高さ倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapRecDHigh
        {
            get
            {
                CheckOpen();

                return GetCapDHigh(0);
            }
        }

        /// <summary>
        /// Slip ステーションで高さ倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapSlpDHigh
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapDHigh(iSelection);        
            }
        }

        /// <summary>
        /// ジャーナルステーションで幅倍角が印字できるかどうかを返す。
        /// </summary>
        public override bool CapJrnDWide
        {
            get
            {
                CheckOpen();

                return GetCapDWide(2);
            }
        }

        /// <summary>
        /// レシートステーションで幅倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapRecDWide
        {
            get
            {
                CheckOpen();

                return GetCapDWide(0);
            }
        }

        /// <summary>
        /// Slip ステーションで幅倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapSlpDWide
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapDWide(iSelection);        
            }
        }

        /// <summary>
        /// ジャーナルステーションで高さ幅とも倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapJrnDWideDHigh
        {
            get
            {
                CheckOpen();

                return GetCapDWideDHigh(2);        
            }
        }

        /// <summary>
        /// レシートステーションで高さ幅とも倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapRecDWideDHigh
        {
            get
            {
                CheckOpen();

                return GetCapDWideDHigh(0);
            }
        }

        /// <summary>
        /// Slip ステーションで高さ幅とも倍角印字ができるかどうかを返す。
        /// </summary>
        public override bool CapSlpDWideDHigh
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapDWideDHigh(iSelection);        
            }
        }

        /// <summary>
        /// ジャーナルステーションで empty センサがサポートされているかどうかを返す。
        /// </summary>
        public override bool CapJrnEmptySensor
        {
            get
            {
                CheckOpen();

                return GetCapEmptySensor(2);        
            }
        }

        /// <summary>
        /// レシートステーションで empty センサがサポートされているかどうかを返す。
        /// </summary>
        public override bool CapRecEmptySensor
        {
            get
            {
                CheckOpen();

                return GetCapEmptySensor(0);        
            }
        }

        /// <summary>
        /// Slip ステーションで empty センサがサポートされているかどうかを返す。
        /// </summary>
        public override bool CapSlpEmptySensor
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapEmptySensor(iSelection);        
            }
        }

        /// <summary>
        /// ジャーナルステーションで印刷している文字を標記(イタリック)
        /// できるかどうかを返す。
        /// </summary>
        public override bool CapJrnItalic
        {
            get
            {
                CheckOpen();

                return GetCapItalic(2);        
            }
        }

        /// <summary>
        /// レシートステーションで印刷している文字を標記(イタリック)
        /// できるかどうかを返す。
        /// </summary>
        public override bool CapRecItalic
        {
            get
            {
                CheckOpen();

                return GetCapItalic(0);        
            }
        }

        /// <summary>
        /// Slip ステーションで印刷している文字を標記(イタリック)
        /// できるかどうかを返す。
        /// </summary>
        public override bool CapSlpItalic
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapItalic(iSelection);        
            }
        }

        /// <summary>
        /// レシートステーションで左90度回転印刷が可能かどうかを返す。
        /// </summary>
        public override bool CapRecLeft90
        {
            get
            {
                CheckOpen();

                return GetCapLeft90(0);
            }
        }

        /// <summary>
        /// Slip ステーションで左90度回転印刷が可能かどうかを返す。
        /// </summary>
        public override bool CapSlpLeft90
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapLeft90(iSelection);
            }
        }

        /// <summary>
        /// ジャーナルステーションで near-end センサがサポートされて
        /// いるかどうかを返す。
        /// </summary>
        public override bool CapJrnNearEndSensor
        {
            get
            {
                CheckOpen();

                return GetCapNearEndSensor(2);
            }
        }

        /// <summary>
        /// レシートステーションで near-end センサがサポートされているかどうか
        /// を返す。
        /// </summary>
        public override bool CapRecNearEndSensor
        {
            get
            {
                CheckOpen();

                return GetCapNearEndSensor(0);
            }
        }

        /// <summary>
        /// Slip ステーションで near-end センサがサポートされているかどうか
        /// を返す。
        /// </summary>
        public override bool CapSlpNearEndSensor
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapNearEndSensor(iSelection);
            }
        }

        /// <summary>
        /// ジャーナルステーションが存在するかどうかを返す。
        /// </summary>
        public override bool CapJrnPresent
        {
            get
            {
                CheckOpen();

                return GetCapPresent(2);
            }
        }

        /// <summary>
        /// レシートステーションが存在するかどうかを返す。
        /// </summary>
        public override bool CapRecPresent
        {
            get
            {
                CheckOpen();

                return GetCapPresent(0);
            }
        }

        /// <summary>
        /// Slip ステーションが存在するかどうかを返す。
        /// </summary>
        public override bool CapSlpPresent
        {
            get
            {
                CheckOpen();

                // Slip presence passes the fixed station 1, unlike the slip capability getters
                // above that use GetSlipSelection.
                return GetCapPresent(1);
            }
        }

        /// <summary>
        /// レシートステーションで右90度回転印刷が可能かどうかを返す。
        /// </summary>
        public override bool CapRecRight90
        {
            get
            {
                CheckOpen();

                return GetCapRight90(0);
            }
        }

        /// <summary>
        /// Slip ステーションで右90度回転印刷が可能かどうかを返す。
        /// </summary>
        public override bool CapSlpRight90
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapRight90(iSelection);
            }
        }

        /// <summary>
        /// レシートステーションで１８０度倒し印刷が可能かどうかを返す。
        /// </summary>
        public override bool CapRecRotate180
        {
            get
            {
                CheckOpen();

                return GetCapRotate180(0);
            }
        }

        /// <summary>
        /// Slip ステーションで１８０度倒し印刷が可能かどうかを返す。
        /// </summary>
        public override bool CapSlpRotate180
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapRotate180(iSelection);
            }
        }

        /// <summary>
        /// ジャーナルステーションで下線が印刷できるかどうかを返す。
        /// </summary>
        public override bool CapJrnUnderline
        {
            get
            {
                CheckOpen();

                return GetCapUnderline(2);
            }
        }

        /// <summary>
        /// レシートステーションで下線が印刷できるかどうかを返す。
        /// </summary>
        public override bool CapRecUnderline
        {
            get
            {
                CheckOpen();

                return GetCapUnderline(0);
            }
        }

        /// <summary>
        /// Slip ステーションで下線が印刷できるかどうかを返す。
        /// </summary>
        public override bool CapSlpUnderline
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                return GetCapUnderline(iSelection);
            }
        }

        /// <summary>Rotation values that is possible by BarCode printing of the receipt station.</summary>
        public override Rotation[] RecBarCodeRotationList
        {
            get
            {
                CheckOpen();
                ConfirmStation(0);

                // GetBarCodeRotationList gives an int array for station 0, which
                // ConvertArrayToRotationList turns into Rotation values; the RotateSpecial setter
                // validates its input against this list.
                return ConvertArrayToRotationList(GetBarCodeRotationList(0));
            }
        }
        /// <summary>Rotation values that is possible by BarCode printing of the slip station.</summary>
        public override Rotation[] SlpBarCodeRotationList
        {
            get
            {
                CheckOpen();

                // The selection is read before ConfirmStation(1), and only the selection, not the
                // 1, is passed to the list helper.
                int iSelection = m_objProperties.GetSlipSelection();

                ConfirmStation(1);

                return ConvertArrayToRotationList(GetBarCodeRotationList(iSelection));
            }
        }

        /// <summary>Rotation values that is possible by Bitmap printing of the receipt station.</summary>
        public override Rotation[] RecBitmapRotationList
        {
            get
            {
                CheckOpen();
                ConfirmStation(0);

                return ConvertArrayToRotationList(GetBitmapRotationList(0));
            }
        }
        /// <summary>Rotation values that is possible by Bitmap printing of the slip station.</summary>
        public override Rotation[] SlpBitmapRotationList
        {
            get
            {
                CheckOpen();

                int iSelection = m_objProperties.GetSlipSelection();

                ConfirmStation(1);

                // Same pattern as SlpBarCodeRotationList, using the bitmap rotation list for the
                // selected slip.
                return ConvertArrayToRotationList(GetBitmapRotationList(iSelection));
            }
        }

        /// <summary>
        /// ジャーナルステーションのカートリッジの状態を返す。
        /// </summary>
        public override PrinterCartridgeStates JrnCartridgeState
        {
            get
            {
                CheckOpenClaimEnable();

                // Cartridge state needs an enabled device but, unlike JrnCurrentCartridge, makes
                // no ConfirmStation call.
                return (PrinterCartridgeStates)GetCartridgeState(2);
            }
        }

        /// <summary>
        /// レシートステーションのカートリッジの状態を返す。
        /// </summary>
        public override PrinterCartridgeStates RecCartridgeState
        {
            get
            {
                CheckOpenClaimEnable();

                return (PrinterCartridgeStates)GetCartridgeState(0);
            }
        }

        /// <summary>
        /// Slip ステーションのカートリッジの状態を返す。
        /// </summary>
        public override PrinterCartridgeStates SlpCartridgeState
        {
            get
            {
                CheckOpenClaimEnable();

                // Passes the fixed station 1 rather than the slip selection used by
                // SlpCurrentCartridge.
                return (PrinterCartridgeStates)GetCartridgeState(1);
            }
        }

        /// <summary>
        /// ジャーナルステーションにおける Color カートリッジの選択を参照、設定する。
        /// </summary>
        public override PrinterColors JrnCurrentCartridge
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(2);
                // Reads the current cartridge for station 2 as an int only after the journal
                // station check.
                return (PrinterColors)GetCurrentCartridge(2);
            }
            set
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(2);

                // The PrinterColors value goes to SetCurrentCartridge as an int; no check on the
                // colour value is made here.
                SetCurrentCartridge(2,(int)value);
            }
        }

        /// <summary>
        /// レシートステーションにおける Color カートリッジの選択を参照、設定する。
        /// </summary>
        public override PrinterColors RecCurrentCartridge
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(0);
                return (PrinterColors)GetCurrentCartridge(0);
            }
            set
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(0);

                // Receipt cartridge selection uses station 0 for both the station check and the
                // write.
                SetCurrentCartridge(0,(int)value);
            }
        }

        /// <summary>
        /// Slip ステーションにおける Color カートリッジの選択を参照、設定する。
        /// </summary>
        public override PrinterColors SlpCurrentCartridge
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Acquisition of device settings.
                int iSelection = m_objProperties.GetSlipSelection();

                // Confirmation of station function.
                ConfirmStation(1);
                // The slip station is confirmed with 1, while the cartridge lookup uses the
                // selection from GetSlipSelection.
                return (PrinterColors)GetCurrentCartridge(iSelection);
            }
            set
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Acquisition of device settings.
                int iSelection = m_objProperties.GetSlipSelection();

                // Confirmation of station function.
                ConfirmStation(1);

                // Writes through the same selection as the getter, so get and set address the same
                // slip station number.
                SetCurrentCartridge(iSelection,(int)value);
            }
        }

        /// <summary>
        /// ジャーナルステーションの Empty センサの値を返す。
        /// </summary>
        public override bool JrnEmpty
        {
            get
            {
                // Already opened and claimed and enabled state is confirmed.
                CheckOpenClaimEnable();

                // Confirmation of station function.
                ConfirmStation(2);
                // The journal empty state is read only after the enable check and the station 2
                // check.
                return GetEmpty(2);
            }
        }

        #endregion Device correspondence proprerty of printer
        #endregion Service-specific functions 

        #endregion property
        #endregion Base Printer Service
    }

}
