using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.ej.state;
using jp.co.mivolix.upos.ej.io;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.ej.cmd;
using System.Runtime.InteropServices;
using System.Reflection;
using jp.co.mivolix.upos.ej.io.parsers;
using jp.co.mivolix.upos.ej.io.files;
using jp.co.mivolix.upos.stat;

namespace jp.co.mivolix.upos.ej
{
    /// <summary>
    /// 電子ジャーナルサービスの共通基底クラス<br />
    /// Common base class of the electronic journal service.
    /// </summary>
    public abstract class CommonEJService : Microsoft.PointOfService.BasicServiceObjects.ElectronicJournalBasic, AccessToEJService, CheckHealthCallback, BaseConfigProperties
    {
        #region Variable

        /// <summary>
        /// 状態管理インスタンス<br />
        /// Instance of State management class
        /// </summary>
        protected EJState m_EJStateStruct = null;

        /// <summary>
        /// EJプロパティ<br />
        /// EJ Property
        /// </summary>
        protected EJProperties m_EJProperties = null;

        /// <summary>
        /// MarkerIOクラス<br />
        /// MarkerIO instance
        /// </summary>
        protected MarkerIO m_objMarkerIO = null;

        /// <summary>
        /// BinaryIOクラス<br />
        /// BinaryIO instance
        /// </summary>
        protected BinaryIO m_objBinaryIO = null;

        /// <summary>
        /// QueryIOクラス<br />
        /// QueryIO instance
        /// </summary>
        protected QueryIO m_objQueryIO = null;

        /// <summary>
        /// TransactionQueueクラス<br />
        /// TransactionQueue instance
        /// </summary>
        protected TransactionDataQueue m_TransactionQueue = null;

        /// <summary>
        /// プリンタ出力クラス<br />
        /// Printer output instance
        /// </summary>
        protected LogDataPrinter m_objOutputToPrinter = null;

        /// <summary>
        /// 非同期クラス<br />
        /// Asynchronous instance
        /// </summary>
        protected cmd.CommandQueue m_CommandQueue = null;

        /// <summary>
        /// Clusterを探索するクラス<br />
        /// Find out a Cluster.
        /// </summary>
        protected jp.co.mivolix.upos.ej.cmd.FreeSpaceMonitorThread m_FreeSpaceMonitorThread = null;

        /// <summary>
        /// 非同期処理<br />
        /// Asynchronous process
        /// </summary>
        protected AsyncThread m_AsyncThread = null;

        /// <summary>
        /// PrinterLock管理クラス<br />
        /// PrinterLock management class
        /// </summary>
        protected PrinterLock m_PrinterLock = null;

        /// <summary>
        /// サービス・オブジェクト共通処理クラス<br />
        /// Service object Common process class
        /// </summary>
        protected CommonServiceHelper m_objServiceHelper = null;

        /// <summary>
        /// サービス・オブジェクト共通処理クラス(ステータス管理用)<br />
        /// Service object Common process class
        /// </summary>
        protected CommonServiceHelper m_objPrinterServiceHelper = null;

        /// <summary>
        /// 使用するドライブ情報<br />
        /// Drive information to be used
        /// </summary>
        protected System.IO.DriveInfo m_objDrive = null;

        /// <summary>
        /// XMLParserインスタンス<br />
        ///  XMLParser Instance
        /// </summary>
        protected XMLParser m_objXMLParser = null;

        /// <summary>
        /// XMLDeviceInfoインスタンス<br />
        /// XMLDeviceInfo Instance
        /// </summary>
        protected BaseXMLDeviceInfo m_objXMLDeviceInfo = null;

        /// <summary>
        /// UPOSEntryインスタンス<br />
        /// UPOSEntry Instance
        /// </summary>
        protected UPOSEntry m_objEJEntry = null;

        /// <summary>
        /// 通信コマンドインスタンス<br />
        /// Communication command Instance
        /// </summary>
        protected BaseCommandCreator m_objCommandCreator = null;

        /// <summary>
        /// ポート・インスタンス生成用構造体<br />
        /// Port instance generation structure
        /// </summary>
        protected PortInitStruct m_objPortInitStruct = null;

        /// <summary>
        /// ポート制御インスタンス<br />
        /// Port control instance
        /// </summary>
        protected BasePortControl m_objPort = null;

        /// <summary>
        /// UPOS例外生成インスタンス<br />
        /// UPOS example generation instance
        /// </summary>
        protected BaseUPOSExceptionCreator m_objUPOSExceptionCreator = null;

        /// <summary>
        /// プリンタ応答監視<br />
        /// Printer response monitoring
        /// </summary>
        protected BasePrinterResponseAnalyzer m_objResponseAnalyzer = null;

        /// <summary>
        /// プリンタ状態管理<br />
        /// printer State Management
        /// </summary>
        protected BasePrinterState m_objConfirmState = null;

        /// <summary>
        /// 初期化管理<br />
        /// Initialization management
        /// </summary>
        protected BasePrinterInitialization m_objPrinterInit = null;

        /// <summary>
        /// ファイルが満杯に近いことを通知するサイズ(Byte単位)<br />
        /// File size reporting that file is almost full(Unit:Byte)
        /// </summary>
        protected long m_lXmlNearFullSize = 0L;

        /// <summary>
        /// ファイル最大サイズ<br />
        /// File maximum size
        /// </summary>
        protected long m_lMaxFileSize = 0L;

        /// <summary>
        /// クエリファイルの最大サイズ<br />
        /// Query file Maximum size
        /// </summary>
        protected long m_lXmlMaxQuerySize = 0L;

        /// <summary>
        /// マーカAPI最大サイズ<br />
        /// API Maximum size of marker
        /// </summary>
        protected long m_lXmlMaxMarkerSize = 0L;

        /// <summary>
        /// 出力完了を確認する方法<br />
        /// Method to confirm compleming of output
        /// </summary>
        protected int m_iXmlOutputCompleteType = 0;

        /// <summary>
        /// プリンタ出力バッファサイズ<br />
        /// Printer Output buffer size
        /// </summary>
        protected int m_iXmlOutputBufferSize = 0;

        /// <summary>
        /// 非同期でキュー上で蓄えられるジョブの最大数<br />
        /// Maximum number of jobs stored on queue in asynchronous manner
        /// </summary>
        protected int m_iXmlAsyncProcessingSize = 0;

        /// <summary>
        /// ファイル最大サイズ<br />
        /// File maximum size
        /// </summary>
        protected int m_iXmlMaxFileSize = 0;

        /// <summary>
        /// ポートタイプ　ServicePropertyのXMLで設定される<br />
        /// Port type, it is set in XML of ServiceProperty.
        /// </summary>
        protected int m_iXmlPortType = 0;

        /// <summary>
        /// 初期化コマンドのレスポンスタイムアウト<br />
        /// Response time-out of Initial command
        /// </summary>
        protected int m_iXmlInitializeResponseTimeout = 0;

        /// <summary>
        /// 初期化コマンド実行スレッドの実行時間<br />
        /// Execution time of execute Initial command's thread
        /// </summary>
        protected int m_iXmlInitThreadTime = 0;

        /// <summary>
        /// プリンタ送信タイムアウト<br />
        /// Printer Transmission timeout
        /// </summary>
        protected long m_lXmlTransmitTimeout = 0;

        /// <summary>
        /// 出力エラー挙動として有効になるオプションのステータスについて<br />
        /// OutputErrorOption about the status of the option to take effect as the output error behavior
        /// </summary>
        protected int m_iXmlOutputErrorOption = 0;

        /// <summary>
        /// Claim時にポートクローズでエラーが起きた回数<br />
        /// Error Count of port closing error at Claim
        /// </summary>
        protected int m_iClaimErrorCount = 0;

        /// <summary>
        /// プリンタの初期化が完了しているかを検査するフラグ<br />
        /// Inspection flag if printer's initialization is completed.
        /// </summary>
        protected bool m_bInitialized = false;

        /// <summary>
        /// DeviceEnabled=trueの間かどうかを判断するフラグ<br />
        /// Flag to judge if it is between DeviceEnabled=true.
        /// </summary>
        protected bool m_bDuringDeviceEnabled = false;

        /// <summary>
        ///ConfirmCondition方法に合ってはならず、ステーション<br />
        /// Station which should not be as per the ConfirmCondition method
        /// </summary>
        protected int[] m_aiConfirmStateStations = null;
        #region 状態管理W-D対応
        /// <summary>
        /// 統計情報の設定中を判断するフラグ<br />
        /// Flag to judge whether the statistics are being set.
        /// </summary>
        protected bool m_bSettingStatistics = false;
        #endregion

        /// <summary>
        /// 前回のパワー状態<br />
        /// Previous power state
        /// </summary>
        private int m_iPreviousPowerState;

        /// <summary>
        /// ディスクの空き領域情報を取得する<br />
        /// Acquire the free space information of the disk
        /// </summary>
        [DllImport("Kernel32.DLL", EntryPoint = "GetDiskFreeSpace")]
        protected static extern bool GetDiskFreeSpace(string lpRootPathName, ref int lpSectorPerCluster,
            ref int lpBytesPerSector, ref int lpNumberOfFreeClusters, ref int loTotalNumberOfClusters);

        /// <summary>
        /// ダミーデータ送信用の排他オブジェクト<br />
        /// Lock object for sending dummy data
        /// </summary>
        protected object m_objbDummyDataLockObject = new object();

        /// <summary>
        /// 送信するダミーデータのサイズ<br />
        /// Size of dummy data to send
        /// </summary>
        protected int m_iDummyDataSize = -1;

        /// <summary>
        /// 論理デバイス名<br />
        /// Logical device name
        /// </summary>
        protected string m_strLogicalName = "";

        /// <summary>
        /// EJファイルのディレクトリ<br />
        /// Directory of EJ files
        /// </summary>
        protected string m_strXmlDirectory = "";

        /// <summary>
        /// 物理デバイス名<br />
        /// Physical device name
        /// </summary>
        protected string m_strXmlDeviceName = "";

        /// <summary>
        /// レスポンス解析クラス名<br />
        /// Response analyzer class name
        /// </summary>
        protected string m_strXmlResAnalyzeClass = "";

        /// <summary>
        /// レスポンス解析クラスのアセンブリ名<br />
        /// Assembly name of the response analyzer class
        /// </summary>
        protected string m_strXmlResAnalyzeClassAssem = "";

        /// <summary>
        /// 初期化クラス名<br />
        /// Initialization class name
        /// </summary>
        protected string m_strXmlInitClass = "";

        /// <summary>
        /// 初期化クラスのアセンブリ名<br />
        /// Assembly name of the initialization class
        /// </summary>
        protected string m_strXmlInitClassAssem = "";

        /// <summary>
        /// EJIOクラス名<br />
        /// EJIO class name
        /// </summary>
        protected string m_strXmlEJIOClass = "";

        /// <summary>
        /// EJIOクラスのアセンブリ名<br />
        /// Assembly name of the EJIO class
        /// </summary>
        protected string m_strXmlEJIOClassAssem = "";

        /// <summary>
        /// 出力クラス名<br />
        /// Output class name
        /// </summary>
        protected string m_strXmlOutputClass = "";

        /// <summary>
        /// 出力クラスのアセンブリ名<br />
        /// Assembly name of the output class
        /// </summary>
        protected string m_strXmlOutputClassAssem = "";

        /// <summary>
        /// 例外生成クラス名<br />
        /// Exception creator class name
        /// </summary>
        protected string m_strXmlExceptionClass = "";

        /// <summary>
        /// 例外生成クラスのアセンブリ名<br />
        /// Assembly name of the exception creator class
        /// </summary>
        protected string m_strXmlExceptionClassAssem = "";

        /// <summary>
        /// 統計情報クラス名<br />
        /// Statistics class name
        /// </summary>
        protected string m_strXmlStatisticsClass = "";

        /// <summary>
        /// 統計情報クラスのアセンブリ名<br />
        /// Assembly name of the statistics class
        /// </summary>
        protected string m_strXmlStatisticsClassAssem = "";

        /// <summary>
        /// 設定ファイル名<br />
        /// Configuration file name
        /// </summary>
        protected string m_strXmlConfigFile = "";

        /// <summary>
        /// コマンドセッタークラス名<br />
        /// Command setter class name
        /// </summary>
        protected string m_strXmlCmdSetClass = "";

        /// <summary>
        /// コマンドセッタークラスのアセンブリ名<br />
        /// Assembly name of the command setter class
        /// </summary>
        protected string m_strXmlCmdSetClassAssem = "";

        /// <summary>
        /// ポート名<br />
        /// Port name
        /// </summary>
        protected string m_strPortname = "";

        /// <summary>
        /// クラスタサイズ<br />
        /// Cluster size
        /// </summary>
        protected int m_iClusterSize = 512;
        #endregion
        #region Constructors and Destructor

        /// <summary>
        /// コンストラクタ<br />
        /// Constructor
        /// </summary>
        public CommonEJService()
        {
            // Both helpers share the same CommonProperties, but they keep separate statistics: one
            // for this service and one for the printer.
            if (m_objServiceHelper == null)
            {
                m_objServiceHelper = new CommonServiceHelper(CommonProperties);
                m_objPrinterServiceHelper = new CommonServiceHelper(CommonProperties);
            }
        }

        #endregion

        #region OPOS common methods

        /// <summary>
        /// Errorイベント<br />
        /// Error Event
        /// </summary>
        protected event Microsoft.PointOfService.DeviceErrorEventHandler ServiceErrorEvent;
        /// <summary>
        /// Handlers are stored in this service's own event, so FireErrorEvent can invoke them
        /// before it handles the error.
        /// </summary>
        public override event DeviceErrorEventHandler ErrorEvent
        {
            add
            {
                ServiceErrorEvent += value;
            }
            remove
            {
                ServiceErrorEvent -= value;
            }
        }


        /// <summary>
        /// AsyncModeプロパティ値取得・設定<br/>
        /// AsyncMode property get, set method
        /// </summary>
        public override bool AsyncMode
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetAsyncMode();
            }
            set
            {
                CheckOpen();
                m_EJProperties.SetAsyncMode(value);
            }
        }

        /// <summary>
        /// AutoDisableプロパティ値取得・設定<br />
        /// AutoDisable property get, set method
        /// </summary>
        public override bool AutoDisable
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetAutoDisable();
            }
            set
            {
                CheckOpen();
                m_EJProperties.SetAutoDisable(value);
            }
        }

        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapAddMarker property get method
        /// </summary>
        public override bool CapAddMarker
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapAddMarker();
            }
        }
        /// <summary>
        /// 「実行中」同じファームウェア・バージョンを別のファームウェア・ファイルと比較する能力<br />
        /// CapCompareFirmwareVersion property get method
        /// </summary>
        public override bool CapCompareFirmwareVersion
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapCompareFirmwareVersion();
            }
        }
        /// <summary>
        /// 「実行中」メディアをイレースするかどうか<br />
        /// CapErasableMedium  prperty get method
        /// </summary>
        public override bool CapErasableMedium
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapErasableMedium();
            }
        }
        /// <summary>
        /// 「実行中」メディアを初期化するかどうか<br />
        /// CapInitializeMedium property get method
        /// </summary>
        public override bool CapInitializeMedium
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapInitializeMedium();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapMediumIsAvailable property get method
        /// </summary>
        public override bool CapMediumIsAvailable
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapMediumIsAvailable();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapPrintContent property get method
        /// </summary>
        public override bool CapPrintContent
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapPrintContent();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapPrintContentFile property get method
        /// </summary>
        public override bool CapPrintContentFile
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapPrintContentFile();
            }
        }
        /// <summary>
        /// ジョブをCapRetrieveCurrentMarkerし、特定のXML文書を読み取ったされているかの取得<br />
        /// CapRetrieveCurrentMarker property get method
        /// </summary>
        public override bool CapRetrieveCurrentMarker
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapRetrieveCurrentMarker();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapRetrieveMarker property get method
        /// </summary>
        public override bool CapRetrieveMarker
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapRetrieveMarker();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapRetrieveMarkerByDateTime property get method
        /// </summary>
        public override bool CapRetrieveMarkerByDateTime
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapRetrieveMarkerByDateTime();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapRetrieveMarkersDateTime property get method
        /// </summary>
        public override bool CapRetrieveMarkersDateTime
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapRetrieveMarkerDateTime();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapStation property get method
        /// </summary>
        public override ElectronicJournalStations CapStation
        {
            get
            {
                CheckOpen();
                return (ElectronicJournalStations)m_EJProperties.GetCapStation();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapStatisticsReporting property get method
        /// </summary>
        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapStatisticsReporting();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapStorageEnabled property get method
        /// </summary>
        public override bool CapStorageEnabled
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapStorageEnabled();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapSuspendPrintContent property get method
        /// </summary>
        public override bool CapSuspendPrintContent
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapSuspendPrintContent();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// CapSuspendQueryContent property get method
        /// </summary>
        public override bool CapSuspendQueryContent
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapSuspendQueryContent();
            }
        }
        /// <summary>
        /// 機能の有無が「実行中」フームウェアのアップデートが可能か<br />
        /// CapUpdateFirmware property get method
        /// </summary>
        public override bool CapUpdateFirmware
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapUpdateFirmware();
            }
        }
        /// <summary>
        /// 機能の状態が「実行中」か<br />
        /// CapUpdateStatistics property get method
        /// </summary>
        public override bool CapUpdateStatistics
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCapUpdateStatistics();
            }
        }

        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// property get method
        /// </summary>
        public override bool CapWatermark
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetWaterMark();
            }
        }

        /// <summary>
        /// CheckHealth()の結果保持<br />
        /// Holding of CheckHealth() results
        /// </summary>
        public override string CheckHealthText
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetCheckHealthText();
            }
        }

        /// <summary>
        /// プリンタが初期化できた否を確認<br />
        /// Confirm to the effect that printer can be initialized.
        /// </summary>
        protected void CheckInitialized()
        {
            if (!m_bInitialized)
            {
                int lASB = m_objPrinterInit.GetLastASB();
                int lInkAsb = m_objPrinterInit.GetLastInkASB();
                if (lASB != 0 || lInkAsb != 0)
                {
                    try
                    {
                        m_objConfirmState.CheckDetailsOfASB(lASB, lInkAsb);
                    }
                    catch (jp.co.mivolix.upos.pntr.state.PrinterStateException pe)
                    {
                        // With a nonzero status, the specific printer state error is thrown when
                        // one applies, and otherwise a generic Failure is thrown. With both status
                        // values at zero, the call returns even while initialization is
                        // unfinished.
                        throw CreateUPOSException(pe);
                    }
                    throw new PosControlException("It is not initialized.", ErrorCode.Failure);
                }               
            }
        }

        /// <summary>
        /// DeviceEnabledプロパティの情報を取得する。<br />
        /// This is to acquire the information in the DeviceEnabled property.
        /// </summary>
        public override bool DeviceEnabled
        {
            get
            {
                CheckOpen();
                return base.DeviceEnabled;
            }
            set
            {
                lock (this)
                {
                    CheckOpenClaim();

                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }
                    if (value)
                    {

                        // The base flag is set to true before the work that can fail. This is
                        // needed for the rollback in the catch below: with the base still false,
                        // "DeviceEnabled = false" would hit the equal-value early return and undo
                        // nothing.
                        base.DeviceEnabled = value;
                        // Clearing the previous power state makes the first power event after
                        // enabling always count as a change.
                        m_iPreviousPowerState = 0;
                        try
                        {
                            // A failure to create the directory is ignored here. The loads that
                            // follow then report their own errors.
                            if (!System.IO.Directory.Exists(m_strXmlDirectory))
                                System.IO.Directory.CreateDirectory(m_strXmlDirectory);
                        }
                        catch (Exception) { }

                        // Load failures are swallowed so that enabling still succeeds. AddMarker,
                        // PrintContent and StorageEnabled retry the load later when GetIsLoaded is
                        // false.
                        try
                        {
                            // The IO objects are built only once per claim. Release closes their
                            // files, but the objects themselves stay in place until Close.
                            if (m_objBinaryIO == null)
                            {
                                m_objBinaryIO = new BinaryIO(this);
                                m_objBinaryIO.LoadFile();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex is EJException)
                            {
                                int errorCode = ((EJException)ex).GetErrorCode();
                            }
                        }

                        try
                        {
                            if (m_objMarkerIO == null)
                            {
                                m_objMarkerIO = new MarkerIO(this);
                                m_objMarkerIO.LoadMarkerContents();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex is EJException)
                                ((EJException)ex).GetErrorCode();
                        }

                        try
                        {
                            // This flag tells NotifyInitComplete that the completion belongs to
                            // this enable. It then fires the idle event and registers the status
                            // listener.
                            m_bDuringDeviceEnabled = true;
                            if (!m_bInitialized)
                            {
                                // The reset counter is incremented before initialization, so
                                // responses tagged with the old counter can be told apart from
                                // responses to this initialization.
                                int iResetCounter = m_objPrinterInit.GetResetCounter();
                                iResetCounter++;
                                m_objResponseAnalyzer.SetPowerCounter(iResetCounter);
                                m_objPrinterInit.InitializeDevice(iResetCounter, false);

                                // A progress value other than 2 makes the service helper and the
                                // state manager start tracking this initialization. For the value
                                // 2, no tracking is started here.
                                if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != 2)
                                {
                                    m_objServiceHelper.NotifyInitialization(true, iResetCounter);
                                    m_objConfirmState.StartInitialize(iResetCounter);
                                }

                                m_objConfirmState.NotifyStatusUpdate(
                                    new UpdateState(UpdateState));
                            }
                            else
                            {
                                // The printer is already initialized, so a pending FlagWhenIdle
                                // request can be satisfied immediately.
                                FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
                                m_objConfirmState.NotifyStatusUpdate(
                                    new UpdateState(UpdateState));
                            }
                            StartFreeSpaceMonitor();
                            base.DeviceEnabled = true;

                            // The async thread is started only when it is not suspended. A
                            // suspended thread is brought back by OutputResume below.
                            if (!m_AsyncThread.IsSuspend())
                            {
                                m_AsyncThread.Start();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Rolls back through the disable branch, which stops the monitor,
                            // storage and output, and then rethrows. "throw ex" resets the stack
                            // trace of the original exception.
                            DeviceEnabled = false;
                            throw ex;
                        }
                        m_AsyncThread.OutputResume();

                    }
                    else
                    {
                        // The disable steps run in this order: the monitor stops first, then
                        // storage is turned off (which detaches the transaction queue), then the
                        // power state becomes Unknown, any printer error is cleared, and finally
                        // output is suspended.
                        StopFreeSpaceMonitor();
                        // The StorageEnabled getter and setter need the device to be enabled. The
                        // base flag is still true at this point, so the checks pass.
                        if (StorageEnabled)
                        {
                            StorageEnabled = false;
                        }

                        if (m_EJProperties != null)
                            m_EJProperties.SetPowerState((int)Microsoft.PointOfService.PowerState.Unknown);

                        ReleaseRecoverError();

                        m_AsyncThread.OutputSuspend();
                    }
                    base.DeviceEnabled = value;
                }
            }
        }

        /// <summary>
        /// Releaseメソッドの処理<br />
        /// Release method processing
        /// </summary>
        public override void Release()
        {
            lock (this)
            {
                CheckOpen();

                if (!Claimed)
                {
                    throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal, 0);
                }
                if (DeviceEnabled)
                {
                    DeviceEnabled = false;
                }
                // Clears the lock object from the properties so that nothing uses this claim's
                // PrinterLock after Release.
                m_EJProperties.SetPrinterLockObject(null);

                // The current job is paused before its files are closed underneath it.
                if (m_AsyncThread != null)
                    m_AsyncThread.PauseCurrentJob();

                try
                {
                    if (m_objBinaryIO != null)
                        m_objBinaryIO.CloseCurrentFile();

                    if (m_objQueryIO != null)
                        m_objQueryIO.CloseCurrentFile();

                    if (m_objMarkerIO != null)
                        m_objMarkerIO.CloseCurrentFile();
                }
                catch { }

                if (m_AsyncThread != null)
                {
                    m_AsyncThread.ClearAll();
                    m_AsyncThread.StopThread();
                }

                // Drops every lock count that this instance still holds. TestLock returns 1 while
                // this object holds the lock, so the loop ends when none are left.
                while (m_PrinterLock.TestLock(this) == 1)
                {
                    m_PrinterLock.DecrementLockCount(this);
                }
                // A new delegate for the same instance method compares equal to the one that was
                // added, so removing it this way works.
                if (m_objResponseAnalyzer != null)
                    m_objResponseAnalyzer.RemovePrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse));
                if (m_objConfirmState != null)
                    m_objConfirmState.RemoveStateListener(new UpdateState(UpdateState));
                if (m_objPrinterInit != null)
                    m_objPrinterInit.RemovePrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));
                // Both statistics helpers save their data before their instances are deleted, so
                // counts from this claim are kept.
                if (m_objPrinterServiceHelper != null)
                {
                    m_objPrinterServiceHelper.SaveStatisticsData(true);
                    m_objPrinterServiceHelper.DeleteStatisticsInstance();
                }
                if (m_objServiceHelper != null)
                {
                    m_objServiceHelper.SaveStatisticsData(true);
                    m_objServiceHelper.DeleteStatisticsInstance();
                }
                if (m_objOutputToPrinter != null)
                {
                    m_objOutputToPrinter.SetEJRelatedInstances(null, null);
                    m_objOutputToPrinter.SetConfirmState(null);
                    OutputToPrinterFactory.DeleteInstance(m_objPort);
                }
                if (m_objPrinterInit != null)
                {
                    PrinterInitializeFactory.DeleteInstance(m_objPort);
                }
                // Clearing this flag forces a full printer initialization on the next enable after
                // a new claim.
                m_bInitialized = false;
                if (m_objResponseAnalyzer != null)
                {
                    ResponseAnalyzerFactory.DeleteInstance(m_objPort);
                }
                if (m_objConfirmState != null)
                {
                    PrinterStateFactory.DeleteInstance(m_objConfirmState);
                }

                // The port is closed before the base Release, so the claim is given up only after
                // the port is free.
                ClosePort();

                base.Release();
            }
        }

        /// <summary>
        /// ポートをクローズする<br />
        /// To close the port
        /// </summary>
        protected virtual void ClosePort()
        {
            // Close errors are ignored so that the port reservation is always removed.
            try
            {
                m_objPort.ClosePort();
            }
            catch (CommControlException)
            {
            }
            try
            {
                m_objPort.DeletePortReserveObject(this);
            }
            catch (CommControlException)
            {
            }
        }

        /// <summary>
        /// FlagWhenIdleプロパティの値を取得する。また、値を変更する。<br />
        /// This is to acquire the information from the FlagWhenIdle property. 
        /// </summary>
        public override bool FlagWhenIdle
        {
            get
            {
                CheckOpen();

                return m_EJProperties.GetFlagWhenIdle();
            }
            set
            {
                CheckOpen();

                // 設定が変更されていなければ何もしない 
                // According to the changes if not for doing anything
                if (this.FlagWhenIdle == value)
                    return;

                m_EJProperties.SetFlagWhenIdle(value);

                FireFlagWhenIdleEvent(value);
            }
        }

        /// <summary>
        /// MediumFreeSpaceプロパティ値取得<br />
        /// MediumFreeSpace property get method
        /// </summary>
        public override decimal MediumFreeSpace
        {
            get
            {
                CheckOpen();
                decimal lMediumFreeSpace;
                // While the device is disabled, the medium values are 0 or "". A missing drive
                // also gives 0 or "" and not an exception.
                if (DeviceEnabled)
                {
                    try
                    {
                        lMediumFreeSpace = m_EJProperties.GetMediumFreeSpace();
                    }
                    catch (System.IO.DriveNotFoundException)
                    {
                        lMediumFreeSpace = 0;
                    }
                }
                else
                {
                    return 0;
                }
                return lMediumFreeSpace;
            }
        }

        /// <summary>
        /// MediumIDプロパティ値取得<br />
        /// MediumID property get method
        /// </summary>
        public override string MediumId
        {
            get
            {
                CheckOpen();
                string strMediumID;
                if (DeviceEnabled)
                {
                    try
                    {
                        strMediumID = m_EJProperties.GetMediumID();
                    }
                    catch (System.IO.DriveNotFoundException)
                    {
                        strMediumID = "";
                    }
                }
                else
                {
                    return "";
                }
                return strMediumID;
            }
        }

        /// <summary>
        /// 機能の有無が「実行中」が設定されているかの取得<br />
        /// MediumIsAvailable property get method
        /// </summary>
        public override bool MediumIsAvailable
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetMediumIsAvailable();
            }
        }

        /// <summary>
        /// MediumSizeプロパティ値取得<br />
        /// MediumSize property get method
        /// </summary>
        public override decimal MediumSize
        {
            get
            {
                CheckOpen();
                decimal lMediumSize;
                if (DeviceEnabled)
                {
                    try
                    {
                        lMediumSize = m_EJProperties.GetMediumSize();
                    }
                    catch (System.IO.DriveNotFoundException)
                    {
                        lMediumSize = 0;
                    }
                }
                else
                {
                    return 0;
                }
                return lMediumSize;
            }
        }

        /// <summary>
        /// OutputIDプロパティ取得<br />
        /// OutputID property get method
        /// </summary>
        public override int OutputId
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetOutputID();
            }
        }

        /// <summary>
        /// PowerNotifyプロパティ値取得・設定<br/>
        /// PowerNotify property get, set method
        /// </summary>
        public override PowerNotification PowerNotify
        {
            get
            {
                return base.PowerNotify;
            }
            set
            {
                base.PowerNotify = value;
                // The value is mirrored into EJProperties without an open check, so it can be set
                // before Open.
                m_EJProperties.SetPowerNotify((int)value);
            }
        }

        /// <summary>
        /// PowerStateプロパティ値取得<br />
        /// PowerState property get method
        /// </summary>
        public override PowerState PowerState
        {
            get
            {
                CheckOpen();
                return (PowerState)m_EJProperties.GetPowerState();
            }
        }

        /// <summary>
        /// 動作対象設定を識別が「実行中」が設定されているかの取得<br />
        /// Acquisition of setting whether identifying the operation target setting had been set to "under execution"
        /// </summary>
        public override ElectronicJournalStations Station
        {
            get
            {
                CheckOpen();
                return (ElectronicJournalStations)m_EJProperties.GetStation();
            }
            set
            {
                CheckOpen();

                m_EJProperties.SetStation((int)value);
            }
        }

        /// <summary>
        /// StorageEnabledプロパティを取得/設定する。<br />
        /// This is to obtain / change the value of the StorageEnabled property.
        /// </summary>
        public override bool StorageEnabled
        {
            get
            {
                CheckOpenClaimEnable();
                return m_EJProperties.GetStorageEnabled();
            }
            set
            {
                CheckOpenClaimEnable();
                // Turning storage off detaches the transaction queue, so printed data stops being
                // recorded.
                if (!value)  
                    m_objOutputToPrinter.SetEJRelatedInstances(this, null);
                else if (!m_EJProperties.GetStorageEnabled())
                {
                    try
                    {
                        if (!m_objBinaryIO.GetIsLoaded())
                        {
                            m_objBinaryIO.LoadFile();
                        }
                        if (!m_objMarkerIO.GetIsLoaded())
                        {
                            m_objMarkerIO.LoadMarkerContents();
                        }
                    }
                    catch (EJException ex)
                    {
                        // On a load failure the queue stays detached before the error is thrown,
                        // so storage is not left half on.
                        m_objOutputToPrinter.SetEJRelatedInstances(this, null);
                        AnalyzeAndThrowEJException(ex);
                        return;
                    }
                    m_objOutputToPrinter.SetEJRelatedInstances(this, m_TransactionQueue);
                }

                // The queue flag and the property are changed only after a successful attach.
                m_TransactionQueue.SetStorageEnable(value);
                m_EJProperties.SetStorageEnabled(value);
            }
        }

        /// <summary>
        /// Suspendedプロパティ値取得<br />
        /// Suspended property get method
        /// </summary>
        public override bool Suspended
        {
            get
            {
                CheckOpen();
                return m_EJProperties.GetSuspended();
            }
        }

        /// <summary>
        /// Watermarkプロパティ値取得・設定<br/>
        /// Watermark property get, set method
        /// </summary>
        public override bool Watermark
        {
            get
            {
                CheckOpen();
                // Both the getter and the setter refuse access when the capability is false.
                // InitializeCapProperties sets it to false.
                if (!CapWatermark)
                {
                    throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
                }
                return m_EJProperties.GetWaterMark();
            }
            set
            {
                CheckOpen();
                if (!CapWatermark)
                {
                    throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
                }
                m_EJProperties.SetWaterMark(value);
            }
        }


        /// <summary>
        /// AddMarkerメソッドの処理<br />
        /// AddMarker method processing
        /// </summary>
        public override void AddMarker(string strText)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                CheckState();
                try
                {
                    // Files are loaded lazily here because loading is allowed to fail during
                    // enable.
                    if (!m_objBinaryIO.GetIsLoaded())
                    {
                        m_objBinaryIO.LoadFile();
                    }
                    if (!m_objMarkerIO.GetIsLoaded())
                    {
                        m_objMarkerIO.LoadMarkerContents();
                    }
                }
                catch (Exception ex)
                {
                    AnalyzeAndThrowEJException(ex);
                    return;
                }
                try
                {
                    // The marker text is validated before anything is written. A rejected marker
                    // changes nothing.
                    m_objMarkerIO.CheckMarker(strText, false);
                    // The marker points at the last log and transaction at this moment, so later
                    // ranges begin or end exactly here.
                    long lastTransPos = m_objBinaryIO.GetAbsoluteLastTransaction();
                    int lastLogNum = m_objBinaryIO.GetAbsoluteLastLog();
                    m_objMarkerIO.AddMarkerContent(strText,
                        lastLogNum, lastTransPos);

                    // A marker opens a new transaction span in the journal state.
                    m_EJStateStruct.SetIsTransactionStart(true);

                }
                catch (Exception ex)
                {
                    AnalyzeAndThrowEJException(ex);
                    return;
                }
            }
        }


        /// <summary>
        /// CancelPrintContentメソッドの動作<br />
        /// Behavior of CancelPrintContent method
        /// </summary>
        public override void CancelPrintContent()
        {
            lock (this)
            {
                // Open中、Claim済、DeviceEnabled戯TであることをVerifyする
                // ベースクラスのVerifyStateの引数スタティックパラメータは両方共true
                CheckOpenClaimEnable();

                // Cancelling is only allowed while printing is suspended.
                if (!m_EJProperties.GetSuspended())
                {
                    throw new PosControlException("Print Content Process is not suspended",
                        ErrorCode.Illegal, 1005);
                }

                ClearOutput();
                // 状態の更新
                // Updating of status
                m_EJProperties.GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
                // 状態の更新
                // Updating of status
                UpdateState();

                // 処理の開始
                // UPOSドキュメントどおりSuspendedがtrueなら、ログファイル印字、クエリファイル印字、
                // メディア消去を破棄するが、実際にはできないため、Suspendedは中断のみに使う。
                // Start processing
                // According to the UPOS if document Suspended is true, for Log File Print, Query File Print,
                // Destroy Media Clearing, but in fact the Suspended can not do, use only the interruption.
                m_EJProperties.SetSuspended(false);
                m_AsyncThread.ContinueCurrentJob();

            }
        }

        /// <summary>
        /// CancelQueryContentメソッドの動作<br />
        /// Behavior of CancelQueryContent method
        /// </summary>
        public override void CancelQueryContent()
        {
            // 本デバイスでは使用しない
            // Not to be used by this device
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// CheckHealthメソッドの処理<br />
        /// CheckHealth method processing
        /// </summary>
        public override string CheckHealth(HealthCheckLevel level)
        {
            CheckOpenClaimEnable();

            // Only the three standard health check levels are accepted. A level whose value has
            // none of the low three bits set is rejected.
            if ((7 & (int)level) == 0)
            {
                throw new PosControlException("Function is not supported.",
                    ErrorCode.Illegal, 1003);
            }

            // Health checks are refused while output is running or while the device is in error.
            if (State == ControlState.Busy)
            {
                throw new PosControlException("The device is busy.",
                    ErrorCode.Busy);
            }

            if (State == ControlState.Error)
            {
                throw new PosControlException(
                    "Device is in Error State", ErrorCode.Illegal, 0);
            }

            // Interactive判別のため状態取得
            try
            {
                m_objServiceHelper.CheckHealth((int)level, this, this, this);
            }
            catch (PosControlException ex)
            {
                // "throw ex" resets the stack trace. The finally block still copies the result
                // text either way.
                throw ex;
            }
            finally
            {
                // 続行OPOSのプロパティに代入
                // It proceeds to substitute the OPOS properties
                m_EJProperties.SetCheckHealthText(
                    m_objServiceHelper.GetCheckHealthText());
            }

            return m_EJProperties.GetCheckHealthText();
        }


        /// <summary>
        /// ClearOutputメソッドの処理<br />
        /// ClearOutput method processing
        /// </summary>
        protected override void ClearOutputImpl()
        {
            // Pending transaction data is dropped only while the binary writer is the current job.
            if (m_AsyncThread.GetCurrentRunner() is BinaryFileWriteRunner)
            {
                m_TransactionQueue.Clear();
            }
            if (m_objQueryIO != null)
            {
                try
                {
                    m_objQueryIO.CloseCurrentFile();
                }
                catch { }
            }

            int iCleared = 0;
            // One lock count is given up for each cleared job, up to the number of locks this
            // instance still holds.
            iCleared = m_AsyncThread.ClearAllOutputs();

            for (int i = 0; i < iCleared; i++)
            {
                if (m_PrinterLock.TestLock(this) == 1)
                {
                    m_PrinterLock.DecrementLockCount(this);
                }
            }

            // Clearing the output also ends any suspension, so a later PrintContent does not start
            // out suspended.
            m_EJProperties.SetSuspended(false);

            // プリンタエラーを回復し、次の処理をIDLE状態にする
            // Recover the printer error, and then will put this processing on the IDLE situation
            if (base.DeviceEnabled)
            {
                RecoverError();
            }
            base.ClearOutputImpl();
            // The current job is continued after the queue has been cleared and the state reset.
            m_AsyncThread.ContinueCurrentJob();
        }

        /// <summary>
        /// ClearInputメソッドの処理<br />
        /// ClearInput method processing
        /// </summary>
        protected override void ClearInputImpl()
        {
            int iCleared = 0;
            // Same lock rule as ClearOutputImpl: one count is given up per cleared input job.
            iCleared = m_AsyncThread.ClearAllInputs();
            for (int i = 0; i < iCleared; i++)
            {
                if (m_PrinterLock.TestLock(this) == 1)
                {
                    m_PrinterLock.DecrementLockCount(this);
                }
            }
            base.ClearInputImpl();
        }

        /// <summary>
        /// CompareFirmwareVersionメソッドの動作<br />
        /// Behavior of CompareFirmwareVersion method
        /// </summary>
        public override CompareFirmwareResult CompareFirmwareVersion(String firmwareFilename)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// EraseMediumメソッドの動作<br />
        /// Behavior of EraseMedium method
        /// </summary>
        public override void EraseMedium()
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // In async mode the state check is skipped, and the request is given the next
                // OutputID.
                bool bAsync = m_EJProperties.GetAsyncMode();
                int iOuputId;
                if (!bAsync)
                {
                    CheckState();
                    // -1 marks a synchronous run that has no OutputID.
                    iOuputId = -1;
                }
                else
                {
                    iOuputId = m_EJProperties.GetOutputID();
                    // The stored OutputID is incremented before use. For example, a stored value
                    // of 4 gives this job the ID 5, which is also stored.
                    m_EJProperties.SetOutputID(++iOuputId);
                }

                EraseMediumImplementor eraseMedium = new EraseMediumImplementor();
                eraseMedium.SetInstance(m_objBinaryIO, m_objMarkerIO, this);

                EraseMediumRunner eraseRunner = new EraseMediumRunner();
                eraseRunner.InitializeInstance(eraseMedium);
                eraseRunner.SetRunnerSpecifics(bAsync, iOuputId);

                // TestLock returning 2 is taken as the printer being busy with another holder. The
                // check comes before the increment, so a refused request holds no lock.
                if (m_PrinterLock.TestLock(this) == 2)
                {
                    throw new PosControlException("PosPrinter is Printing", ErrorCode.Busy,
                        12002);
                }

                // The lock is taken here and given back in the finally block (sync), or by
                // FireOposEvent when output completes (async).
                m_PrinterLock.IncrementLockCount(this);

                // 処理の開始
                // Start processing
                if (bAsync)
                {
                    m_CommandQueue.Offer(eraseRunner);
                    UpdateState();

                }
                else
                {
                    try
                    {
                        eraseRunner.Run();
                        // The erase is counted in the statistics only after a successful
                        // synchronous run.
                        m_objServiceHelper.CountData(10003, 1);
                        // After an erase the journal restarts, so the next entry marks the start
                        // of a transaction.
                        m_EJStateStruct.SetIsTransactionStart(true);
                    }
                    catch (Exception ex)
                    {
                        AnalyzeAndThrowEJException(ex);
                        return;
                    }
                    finally
                    {
                        // The finally block gives the lock back only if this instance still holds
                        // it, which matters when a handler has already released it.
                        if (m_PrinterLock.TestLock(this) == 1)
                        {
                            m_PrinterLock.DecrementLockCount(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// InitializeMediumメソッドの動作<br />
        /// Behavior of InitializeMedium method
        /// </summary>
        public override void InitializeMedium(String mediumID)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// Openメソッドの動作<br />
        /// Behavior of Open method
        /// </summary>
        public override void Open()
        {
            lock (this)
            {

                base.Open();

                //Open前処理
                //Before Open
					
                m_strLogicalName = GetConfigurationProperty("LogicalName");

                // While this flag is set, GetPropertyValue reports "POSPrinter" as the device
                // category. This makes the printer-side statistics entry be created as a printer
                // and not as this service's own type.
                m_bSettingStatistics = true;
                //統計情報管理クラスの作成(XML)
                m_objPrinterServiceHelper.CreateUPOSEntry(this);
                m_bSettingStatistics = false;
                // A null entry means this logical device has no configuration, so the base open is
                // undone before the error is thrown.
                m_objEJEntry = m_objServiceHelper.CreateUPOSEntry(this);
                if (m_objEJEntry == null)
                {
                    base.Close();
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                try
                {
                    //XMLの内容を全てクラス変数に格納する
                    //Store all the contents of xml in class variable
                    InitializeEJConfig();

                    // InitializePrinterConfig must run before InitializeClassSetting, because the
                    // class names chosen there depend on OutputCompleteType, OutputErrorOption and
                    // the configuration file read here.
                    InitializePrinterConfig();

                    //XMLの内容を全てクラス変数に格納する
                    //Store all the contents of xml in class variable
                    InitializeClassSetting();

                    //プロパティ管理クラスを作成する
					//Create a property management class
					
                    m_EJProperties = new EJProperties(m_objDrive, this, CommonProperties);
                    // 状態管理インスタンス
                    // Instance of state management
                    m_EJStateStruct = m_EJProperties.GetStateStruct();

                    // The capabilities are set after EJProperties exists. Reset inside that call
                    // clears the earlier values.
                    InitializeCapProperties();
                }
                catch (PosControlException ex)
                {
                    //例外発生する前にOpenを終了する
                    //Terminate opening before exception is issued.
                    base.Close();
                    throw ex;
                }
                catch (Exception ex)
                {
                    base.Close();
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, ex);
                }

                //CheckHealthの機能設定を行う
                //Set the function of CheckHealth
                m_objServiceHelper.SetSupportCheckHealth(7);
                m_objServiceHelper.ConfigCheckHealthDialog(
                    "ElectronicJournal Service", "Click [Print] button", true, "Print");

                // DeviceService及びDeviceProperty-XMLからのXML読込み。
				// Elect XML from DeviceService and DeviceProperty-XML.
				
                try
                {
                    String strDeviceServieVersion = m_objXMLDeviceInfo.GetValue("ElectronicJournalVersion", "ServiceObjectVersion");
                    // The version string is split by position: the first character is the major
                    // number, the next three characters are the minor number, and the rest is the
                    // build. For example, "1014009" gives 1.14.9. A string shorter than five
                    // characters makes Substring throw, and Open then fails with NoService.
                    CommonProperties.ServiceObjectVersion =
                        new Version(int.Parse(strDeviceServieVersion.Substring(0, 1)),
                                    int.Parse(strDeviceServieVersion.Substring(1, 3)),
                                    int.Parse(strDeviceServieVersion.Substring(4)));

                    m_objPortInitStruct = CommHelper.GetIoStruct(m_objEJEntry);

                    String strDeviceDesc = m_objEJEntry.GetStringValue("DeviceDesc");
                    String strUpdatedYear = m_objXMLDeviceInfo.GetValue("ElectronicJournalVersion", "UpdatedYear");
                    CommonProperties.ServiceObjectDescription
                        = m_objServiceHelper.CreateDeviceDescription(strDeviceDesc, strUpdatedYear);
                }
                catch (Exception ex)
                {
                    //例外発生する前にOpenを終了する
					// Exit Opne before an exception is generated.
					
                    base.Close();
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, ex);
                }

                // Port-Serviceからの間接インスタンス化
				// Indirecr Instance from Port-Service.
				
                m_objPort = PortControlFactory.CreateInstance(m_objPortInitStruct);
                // Every failure path in Open calls base.Close before throwing, so a failed Open
                // leaves the device closed.
                if (m_objPort == null)
                {
                    //例外発生する前にOpenを終了する
					// Exit Open before an exception occurs.
					
                    base.Close();
                    throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
                }

                // Errors raised by the base class go to FireErrorEvent, which forwards them to the
                // application's handlers and then runs the error-response handling.
                base.ErrorEvent += new DeviceErrorEventHandler(FireErrorEvent);

                // For port type 2 the device path is the fixed text "USB" and not the port name.
                if (m_objPortInitStruct.GetPortType() == 2)
                {
                    DevicePath = "USB";
                }
                else
                {
                    DevicePath = m_objPortInitStruct.GetPortName();
                }

                // Portタイプの設定
				// Setting of Port type
				
                switch (m_objPortInitStruct.GetPortType())
                {
                    case 0:
                        m_strPortname = "Serial";
                        break;
                    case 2:
                        m_strPortname = "USB";
                        break;
                    case 5:
                        m_strPortname = "Wireless";
                        break;
                    case 3:
                        m_strPortname = "Ethernet";
                        break;
                    case 1:
                        m_strPortname = "Parallel";
                        break;
                }
            }
        }

        /// <summary>
        /// Closeメソッドの動作<br />
        /// Behavior of Close method
        /// </summary>
        public override void Close()
        {
            lock (this)
            {

                CheckOpen();

                // Release runs before the base Close, so the port and the claim are freed while
                // the helpers they use still exist.
                if (Claimed)
                {
                    Release();
                }
                // バイナリデバイス側Plugインメソッド
				// Binary device side pugging method
				
                base.Close();

                // A new delegate for the same method compares equal, so this detaches the handler
                // added in Open.
                base.ErrorEvent -= new DeviceErrorEventHandler(FireErrorEvent);

                //スレッドを終了させる
				// Exit thread.
				
                StopFreeSpaceMonitor();

                // 通信コマンドを解放する
				// Release communication command.
				
                m_objCommandCreator = null;

                // プロパティクラスのInstance削除
				// Delete Instance of property class
				
                if (m_EJProperties != null)
                {
                    // Reset runs before the reference is dropped, so the values do not stay on the
                    // shared object.
                    m_EJProperties.Reset();
                    m_EJProperties = null;
                }
                // Portクラスの解放
				// Release Port class
				
                if (m_objPort != null)
                {
                    PortControlFactory.DeleteInstance(m_objPortInitStruct);
                }
                m_objPort = null;
                m_objPortInitStruct = null;
                m_objXMLParser = null;
                m_objXMLDeviceInfo = null;
                m_objUPOSExceptionCreator = null;

                // 非同期の後処理
				// Post-processing of asynchronous
				
                m_AsyncThread = null;

                //ステートの後処理
				// Statet Post-processing
				
                m_objConfirmState = null;

                //レスポンスの後処理
				// Post-processing of response
				
                m_objResponseAnalyzer = null;

                //初期化の後処理
				// Post-processing of Initialization
				
                m_objPrinterInit = null;

                //出力の後処理
				// Post-processing of output
				
                m_objOutputToPrinter = null;
                //マーカの後処理
				// Marker Post-processing
				
                m_objMarkerIO = null;
                //クエリの後処理
				//Query Post-processing
				
                m_objQueryIO = null;
                //バイナリの後処理
				// Binary Post-processing
				
                m_objBinaryIO = null;
            }
        }

        /// <summary>
        /// Claimメソッドの動作<br />
        /// Behavior of Claim method
        /// </summary>
        public override void Claim(Int32 iTimeout)
        {
            lock (this)
            {
                CheckOpen();
                // Only -1 (wait forever) and values of zero or more are accepted. Any other
                // negative value is illegal.
                if (iTimeout != -1 && iTimeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                }
                
                // Claiming again while already claimed does nothing.
                if (Claimed)
                {
                    return;
                }
                base.Claim(iTimeout);

                try
                {
                    //Port-Serviceへのアクセス
					// Access to Port Service
					
                    OpenPort();

                    CreateInstances();

                    InitializePrinterInstances();
                    // The printer output starts without a transaction queue. The queue is attached
                    // only when StorageEnabled is set to true.
                    m_objOutputToPrinter.SetEJRelatedInstances(this, null);
                    m_EJProperties.SetPrinterLockObject(m_PrinterLock);
                }
                catch (PosControlException)
                {
                    //Portは閉じない
					// Port should not be closed.
					
                    base.Release();
                    throw;
                }
                catch (Exception ex)
                {
                    //Portは閉じない
					// Port should not be closed.
					
                    base.Release();
                    // AnalyzeAndThrowEJException always throws, so Claim never returns normally
                    // after a failure here.
                    AnalyzeAndThrowEJException(ex);
                }
            }
        }

        /// <summary>
        /// PrintContentメソッドの動作<br />
        /// Behavior of PrintContent method
        /// </summary>
        public override void PrintContent(String fromMarker, String toMarker)
        {
            // Null markers are treated as empty, which means the range is open at that end.
            if (fromMarker == null)
            {
                fromMarker = "";
            }
            if (toMarker == null)
            {
                toMarker = "";
            }
            lock (this)
            {
                // Open中、Claim済、DeviceEnabled戯TであることをVerifyする
                // ベースクラスのVerifyStateの引数スタティックパラメータは両方共true
                CheckOpenClaimEnable();

                // Printing is refused while printer initialization is unfinished and has reported
                // a status.
                CheckInitialized();

                // Async:asyncであることを示す変数を生成
				// Async:Create a variable to show that it is async.
				
                bool bAsync = m_EJProperties.GetAsyncMode();

                MarkerContentStruct from = null;
                MarkerContentStruct to = null;

                // Async:状態管理：Printer状態
				// Async: State management: Printer state
				
                if (!bAsync)
                {
                    CheckState();
                }

                try
                {
                    // ファイルのロードに失敗すればEJException発生で抜ける
					// If file is failed to load, it should be issued EJException.
					
                    if (!m_objBinaryIO.GetIsLoaded())
                    {
                        m_objBinaryIO.LoadFile();
                    }
                    if (!m_objMarkerIO.GetIsLoaded())
                    {
                        m_objMarkerIO.LoadMarkerContents();
                    }
                }
                catch (Exception ex)
                {
                    AnalyzeAndThrowEJException(ex);
                    return;
                }

                try
                {
                    // An empty marker is not looked up. The defaults below then apply.
                    if (fromMarker != "")
                    {
                        from = m_objMarkerIO.GetMarkerContentStruct(fromMarker);
                    }
                    if (toMarker != "")
                    {
                        to = m_objMarkerIO.GetMarkerContentStruct(toMarker);
                    }
                    // Checks that the from marker does not come after the to marker. Errors thrown
                    // here are rethrown as PosControlException.
                    m_objMarkerIO.CheckMarkerOrder(fromMarker, toMarker);
                }
                catch (Exception ex)
                {
                    AnalyzeAndThrowEJException(ex);
                }

                //初期値
				// Default value:
				
                int fromFileNumber = 1;
                // The defaults cover the whole journal: from log file 1 at position 0, to the last
                // log and transaction.
                int toFileNumber = 0;
                long fromPosition = 0;
                long toPosition = 0;

                if (from != null)
                {
                    fromFileNumber = from.GetLogNumber();
                    fromPosition = from.GetMarkerPosition();
                }
                else
                {
                    // FromMarkerからPositionを割り出して現在の状態より、小さいかどうか確認するのが正確だが
                    // とりあえずデバイスのふるまいにならう。
					// You need to calibrate Position from FromMarker and check it to see if it is smaller than the current condition,
					// but to adopt the behavior of the device for the time being.
					
                    try
                    {
                        // Only checks that log file 1 exists. The call throws when it does not.
                        m_objMarkerIO.FileExists(fromFileNumber);
                    }
                    catch (Exception ex)
                    {
                        if (!bAsync)
                            AnalyzeAndThrowEJException(ex);
                        else
                            AnalyzeAndThrowEJException(ex);
                    }
                }
                if (to != null)
                {
                    toFileNumber = to.GetLogNumber();
                    toPosition = to.GetMarkerPosition();
                }
                else
                {
                    try
                    {
                        // Without a to marker, the range ends at the current end of the journal.
                        toFileNumber = m_objBinaryIO.GetAbsoluteLastLog();
                        toPosition = m_objBinaryIO.GetAbsoluteLastTransaction();

                        m_objMarkerIO.FileExists(toFileNumber);
                    }
                    catch (Exception ex)
                    {
                        if (!bAsync)
                            AnalyzeAndThrowEJException(ex);
                        else
                            AnalyzeAndThrowEJException(ex);
                    }

                }
                try
                {
                    // Printer conditions are checked for every station in
                    // m_aiConfirmStateStations. In async mode a failure is not thrown here, and
                    // the request is still queued.
                    ConfirmCondition();
                }
                catch (PrinterStateException ex)
                {
                    if (!bAsync)
                    {
                        // Extended code 1024 is passed through as a Failure with the same extended
                        // code. Every other state error goes through the configured exception
                        // creator.
                        if (ex.GetErrorCodeExtended() == 1024)
                            throw new PosControlException(ex.Message, ErrorCode.Failure,
                                1024, ex);
                        throw CreateUPOSException(ex);
                    }
                }

                int OutputID;
                if (bAsync)
                {
                    // 出力IDの作成 EJ側の独自実装
					// Creation of output ID EJ side Unique implementation
					
                    OutputID = m_EJProperties.GetOutputID();
                    m_EJProperties.SetOutputID(++OutputID);
                }
                else
                {
                    OutputID = -1;
                }

                // 印字対象オブジェクトの初期化
				// Initialization of target of printed character object
				
                PrintLogImplementor printLog
                    = (PrintLogImplementor)CreateInstance(m_strXmlEJIOClass, m_strXmlEJIOClassAssem);
                // false selects printing from the binary journal. PrintContentFile passes true for
                // a query file.
                printLog.SetInstance(m_objBinaryIO, this, m_objOutputToPrinter, false);

                // 照会Runnerに自身のRunnerと印字対象された印刷対象BinaryIOオブジェクト、{Log,Transaction}
				// Self printed character target binaryIO object, {Log, Transaction} self Runner and inquiry printed character Runner
				
                PrintContentRunner printRunner = new PrintContentRunner();
                printRunner.InitializeInstance(printLog, m_objBinaryIO);

                printRunner.SetRunnerSpecifics(fromFileNumber, toFileNumber,
                    fromPosition, toPosition,
                    bAsync, OutputID);

                // ロック管理 
				// Lock management
				
                if (m_PrinterLock.TestLock(this) == 2)
                {
                    throw new PosControlException("PosPrinter is Printing", ErrorCode.Busy,
                        12002);
                }

                // Lock取得
				// Lock acquisition
				
                m_PrinterLock.IncrementLockCount(this);

                // 処理の開始
				// Start processing
				
                if (bAsync)
                {
                    //非同期に実行
					// Execute Async
					
                    m_CommandQueue.Offer(printRunner);
                    UpdateState();

                }
                else
                {
                    try
                    {
                        //同期に実行
						// Execute Sync
						
                        printRunner.Run();
                    }
                    catch (PosControlException)
                    {
                        // PosControlException passes through unchanged. Other exceptions are
                        // mapped to UPOS codes.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        AnalyzeAndThrowEJException(ex);
                        return;
                    }
                    finally
                    {
                        if (m_PrinterLock.TestLock(this) == 1)
                        {
                            m_PrinterLock.DecrementLockCount(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PrintContentFileメソッドの動作<br />
        /// Behavior of PrintContentFile method
        /// </summary>
        public override void PrintContentFile(String filename)
        {

            lock (this)
            {
                // Open中、Claim済、DeviceEnabled戯TであることをVerifyする
				// Confirm that it is during Open, after Claim and it is DeviceEnabled. 
                // ベースクラスのVerifyStateの引数スタティックパラメータは両方共true
				// The arguments of the base class VerifyState have static parameters true for both.
				
                CheckOpenClaimEnable();

                CheckInitialized();

                // Async:asyncであることを示す変数を生成
				// Async: Create a variable to show that it is async.
				
                bool bAsync = m_EJProperties.GetAsyncMode();

               // Async:状態管理：Printer状態
			   // Async: State management: Printer state
			   
                if (!bAsync)
                {
                    CheckState();
                }

                // true means the file must already exist. The returned absolute path is the one
                // that gets printed.
                string realFileName = FileNameCheck(filename, true);

                #region ステータスチェック
				// Status check
				
                try
                {
                    ConfirmCondition();
                }
                catch (PrinterStateException ex)
                {
                    if (!bAsync)
                    {
                        if (ex.GetErrorCodeExtended() == 1024)
                            throw new PosControlException(ex.Message, ErrorCode.Failure,
                                1024, ex);
                        throw CreateUPOSException(ex);
                    }
                }

                #endregion

                // 出力IDの作成 EJ側の独自実装
				// Creation of output ID EJ side original implementation
				
                int OutputID;
                if (bAsync)
                {
                    OutputID = m_EJProperties.GetOutputID();
                    m_EJProperties.SetOutputID(++OutputID);
                }
                else
                {
                    OutputID = -1;
                }

                // 印字対象オブジェクトの初期化
				// Initialization of target of printed character object
				
                m_objQueryIO = new QueryIO(this);

                PrintLogImplementor printLog
                    = (PrintLogImplementor)CreateInstance(m_strXmlEJIOClass, m_strXmlEJIOClassAssem);
                printLog.SetInstance(m_objQueryIO, this, m_objOutputToPrinter, true);

				
                // 照会Runnerに自身のRunnerと印骸ｬ対象された印刷対象BinaryIOオブジェクト、{Log,Transaction}
				// Printed character target BinaryIO object printed in itself Runner as well as inquiry Runner, {Log, Transaction} 
			    PrintContentFileRunner printRunner = new PrintContentFileRunner();
                printRunner.InitializeInstance(printLog, m_objQueryIO);

                printRunner.SetRunnerSpecifics(realFileName, bAsync, OutputID);

                // ロック管理 
				// Lock management
				

                if (m_PrinterLock.TestLock(this) == 2)
                {
                    throw new PosControlException("PosPrinter is Printing", ErrorCode.Busy,
                        12002);
                }

                m_PrinterLock.IncrementLockCount(this);

                // 処理の開始
				// Start processing
				
            
                if (bAsync)
                {
                    //非同期に実行
					// Execute Async
					
                    m_CommandQueue.Offer(printRunner);
                    UpdateState();
                }
                else
                {
                    try
                    {
                        //同期に実行
						// Execute Sync
						
                        printRunner.Run();
                    }
                    catch (PosControlException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        AnalyzeAndThrowEJException(ex);
                        return;
                    }
                    finally
                    {
                        // The query file is always closed after a synchronous run. Close errors
                        // are ignored so the lock is still given back.
                        if (m_objQueryIO != null)
                        {
                            try
                            {
                                m_objQueryIO.CloseCurrentFile();
                            }
                            catch { }
                        }

                        if (m_PrinterLock.TestLock(this) == 1)
                        {
                            m_PrinterLock.DecrementLockCount(this);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// DirectIOメソッドの動作<br />
        /// Behavior of DirectIO method
        /// </summary>
        public override DirectIOData DirectIO(Int32 command, Int32 data, Object obj)
        {
            // The obj argument is returned when it is a DirectIOData; a value of any other type is
            // wrapped with data in a new one.
            DirectIOImp(command, ref data, ref obj);
            return (obj is DirectIOData) ? (DirectIOData)obj : new DirectIOData(data, obj);
        }

        /// <summary>
        /// QueryContentメソッドの動作<br />
        /// Behavior of QueryContent method
        /// </summary>
        public override void QueryContent(String filename, String fromMarker, String toMarker)
        {
            if (fromMarker == null)
            {
                fromMarker = "";
            }
            if (toMarker == null)
            {
                toMarker = "";
            }
            lock (this)
            {
                // Open中、Claim済、DeviceEnabled戯TであることをVerifyする
				// Confirm that it is during Open, after Claim and it is DeviceEnabled. 
                // ベースクラスのVerifyStateの引数スタティックパラメータは両方共true
				// The arguments of the base class VerifyState have static parameters true for both.
				
                CheckOpenClaimEnable();

                // Async:asyncであることを示す変数を生成
				// Async: Create a variable to show that it is async.
				
                bool bAsync = m_EJProperties.GetAsyncMode();

                MarkerContentStruct from = null;
                MarkerContentStruct to = null;

                // Async:状態管理：Printer状態
				// Async: State management: Printer state
				
                if (!bAsync)
                {
                    CheckState();
                }

                try
                {
                    // ファイルのロードに失敗すればEJException発生で抜ける
					//If loading of file fails EJException occurs.
					
                    if (!m_objBinaryIO.GetIsLoaded())
                    {
                        m_objBinaryIO.LoadFile();
                    }
                    if (!m_objMarkerIO.GetIsLoaded())
                    {
                        m_objMarkerIO.LoadMarkerContents();
                    }
                }
                catch (Exception ex)
                {
                    AnalyzeAndThrowEJException(ex);
                    return;
                }

                try
                {
                    if (fromMarker != "")
                    {
                        from = m_objMarkerIO.GetMarkerContentStruct(fromMarker);
                    }
                    if (toMarker != "")
                    {
                        to = m_objMarkerIO.GetMarkerContentStruct(toMarker);
                    }
                    m_objMarkerIO.CheckMarkerOrder(fromMarker, toMarker);

                }
                catch (Exception ex)
                {
                    AnalyzeAndThrowEJException(ex);
                }

                #region パラメーターのチェック
                // false means the file must not exist yet. Missing parent directories are created.
                string realFileName = FileNameCheck(filename, false);
                #endregion

                //初期値
				// Default value:
				
                int fromFileNumber = 1;
                int toFileNumber = 0;
                long fromPosition = 0;
                long toPosition = 0;

                if (from != null)
                {
                    fromFileNumber = from.GetLogNumber();
                    fromPosition = from.GetMarkerPosition();
                }
                else
                {
                    // FromMarkerからPositionを割り出して現在の状態より、小さいかどうか確認するのが正確だが
                    // とりあえずデバイスのふるまいにならう。
					// You need to calibrate Position from FromMarker and check it to see if it is smaller than the current condition,
					// but to adopt the behavior of the device for the time being. 
                    try
                    {
                        m_objMarkerIO.FileExists(fromFileNumber);
                    }
                    catch (Exception ex)
                    {
                        if (!bAsync)
                            AnalyzeAndThrowEJException(ex);
                        else
                            AnalyzeAndThrowEJException(ex);
                    }
                }
                if (to != null)
                {
                    toFileNumber = to.GetLogNumber();
                    toPosition = to.GetMarkerPosition();
                }
                else
                {
                    try
                    {
                        toFileNumber = m_objBinaryIO.GetAbsoluteLastLog();
                        toPosition = m_objBinaryIO.GetAbsoluteLastTransaction();

                        m_objMarkerIO.FileExists(toFileNumber);
                    }
                    catch (Exception ex)
                    {
                        if (!bAsync)
                            AnalyzeAndThrowEJException(ex);
                        else
                            AnalyzeAndThrowEJException(ex);
                    }

                }

                // 出力IDの作成 EJ側の独自実装
				// Creation of output ID EJ side original implementation
				
                int OutputID;
                if (bAsync)
                {
                    OutputID = m_EJProperties.GetOutputID();
                    m_EJProperties.SetOutputID(++OutputID);
                }
                else
                {
                    OutputID = -1;
                }

                // 印字対象オブジェクトの初期化
				// Initialization object printing target
				
                m_objQueryIO = new QueryIO(this);

                // 照会Runnerに自身のRunnerと印字対象された印刷対象BinaryIOオブジェクト、MarkerIOオブジェクト
				// Printing target BinaryIO object printing target MarkerIO object is printed in inquiry Runner and self execution.
				
                QueryContentImplementor printLog = new QueryContentImplementor();
                printLog.SetInstance(m_objQueryIO, m_objBinaryIO, this);

                QueryContentRunner queryRunner = new QueryContentRunner();
                queryRunner.InitializeInstance(printLog, m_objQueryIO, m_objBinaryIO);

                queryRunner.SetRunnerSpecifics(realFileName, fromFileNumber, toFileNumber,
                    fromPosition, toPosition,
                    bAsync, OutputID);

                // ロック管理 
				// Lock management
				
                if (m_PrinterLock.TestLock(this) == 2)
                {
                    throw new PosControlException("PosPrinter is Printing", ErrorCode.Busy,
                        12002);
                }

                m_PrinterLock.IncrementLockCount(this);

                // 処理の開始
				// Start processing
				
                if (bAsync)
                {
                    //非同期に実行
					// Execute Async
					
                    m_CommandQueue.Offer(queryRunner);
                    UpdateState();
                }
                else
                {
                    try
                    {
                        //同期に実行
						// Execute Sync
						
                        queryRunner.Run();
                    }
                    catch (Exception ex)
                    {
                        // Undo runs before the error is mapped, so a failed query does not leave a
                        // partial file behind.
                        queryRunner.Undo();
                        AnalyzeAndThrowEJException(ex);
                    }
                    finally
                    {
                        if (m_objQueryIO != null)
                        {
                            try
                            {
                                m_objQueryIO.CloseCurrentFile();
                            }
                            catch { }
                        }

                        if (m_PrinterLock.TestLock(this) == 1)
                        {
                            m_PrinterLock.DecrementLockCount(this);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// ResetStatisticメソッドの動作<br />
        /// Behavior of ResetStatistic method
        /// </summary>
        public override void ResetStatistic(String statistic)
        {
            ResetStatisticsImp(statistic);
        }

        /// <summary>
        /// ResetStatisticsメソッドの動作<br />
        /// Behavior of ResetStatistics method
        /// </summary>
        public override void ResetStatistics()
        {
            ResetStatisticsImp("");
        }

        /// <summary>
        /// ResetStatisticsメソッドの動作<br />
        /// Behavior of ResetStatistics method
        /// </summary>
        public override void ResetStatistics(StatisticCategories statisticsCat)
        {
            string strStatistic = "";

            switch (statisticsCat)
            {
                case StatisticCategories.Manufacturer:
                    // "M_" and "U_" are prefixes passed to the helper to select manufacturer or
                    // UPOS statistics. An empty string selects all of them.
                    strStatistic = "M_";
                    break;
                case StatisticCategories.Upos:
                    strStatistic = "U_";
                    break;
                case StatisticCategories.All:
                default:
                    strStatistic = "";
                    break;
            }
            ResetStatisticsImp(strStatistic);
        }

        /// <summary>
        /// ResetStatisticsメソッドの動作<br />
        /// Behavior of ResetStatistics method
        /// </summary>
        public override void ResetStatistics(string[] statistics)
        {
            string resetStatistics = "";
            // Null and empty names are skipped, so {"a", null, "b"} becomes ",a,b" and then "a,b".
            for (int i = 0, max = statistics.Length; i < max; ++i)
            {
                if (statistics[i] != null && statistics[i] != "")
                {
                    resetStatistics += "," + statistics[i];
                }
            }
            // Substring(1) removes the leading comma added by the loop. If no name is non-empty,
            // the string is still empty and Substring(1) throws ArgumentOutOfRangeException. A
            // null array throws earlier, at Length.
            resetStatistics = resetStatistics.Substring(1);
            ResetStatisticsImp(resetStatistics);
        }

        /// <summary>
        /// ResetStatisticsIMPメソッドの動作<br />
        /// Behavior of ResetStatisticsIMP method
        /// </summary>
        protected virtual void ResetStatisticsImp(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                //統計を初期化
				// Statistics initialization
				
                m_objServiceHelper.ResetStatistics(statistics);
            }
        }

        /// <summary>
        /// ResumePrintContentメソッドの動作<br />
        /// Behavior of ResumePrintContent method
        /// </summary>
        public override void ResumePrintContent()
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                // Resuming while idle does nothing.
                if (m_EJStateStruct.GetIsIdle())
                {
                    return;
                }
                if (m_EJProperties.GetSuspended())
                {
                    // The same busy rule as starting output: resuming is refused while TestLock
                    // returns 2.
                    if (m_PrinterLock.TestLock(this) == 2)
                    {
                        throw new PosControlException("PosPrinter is Printing", ErrorCode.Busy,
                             12002);
                    }
                    // The suspended lock goes back to active before the job continues, so the lock
                    // count and the job agree again.
                    m_PrinterLock.UnsuspendLock(this);
                    m_AsyncThread.ContinueCurrentJob();
                    
                }
                // Suspended is cleared even when it was already false.
                m_EJProperties.SetSuspended(false);            
            }
        }
        /// <summary>
        /// ResumeQueryContentメソッドの動作<br />
        /// Behavior of ResumeQueryContent method
        /// </summary>
        public override void ResumeQueryContent()
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// RetrieveCurrentMarkerメソッドの動作<br />
        /// Behavior in RetrieveCurrentMarker method
        /// </summary>
        public override String RetrieveCurrentMarker(MarkerType markerType)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// RetrieveMarkerメソッドの動作<br />
        /// Behavior in RetrieveMarkererMethod
        /// </summary>
        public override String RetrieveMarker(MarkerType markerType,
                            int sessionNumber, int documentNumber)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// RetrieveMarkerByDateTimeメソッドの動作<br />
        /// Behavior in RetrieveMarkerByDateTime Method
        /// </summary>
        public override String RetrieveMarkerByDateTime(MarkerType markerType,
                            String dateTime, String markerNumber)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// RetrieveMarkersDateTimeメソッドの動作<br />
        /// Behavior of RetrieveMarkersDateTime method
        /// </summary>
        public override String RetrieveMarkersDateTime(String marker)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// RetrieveStatisticsメソッドの動作<br />
        /// Behavior in RetrieveStatistics Method
        /// </summary>
        public override String RetrieveStatistics(String[] statistic)
        {
            string strStatistic = "";
            for (int i = 0, max = statistic.Length; i < max; ++i)
            {
                if (statistic[i] != null && statistic[i] != "")
                {
                    strStatistic += "," + statistic[i];
                }
            }
            // Same rule as ResetStatistics: at least one non-empty name is needed, or Substring(1)
            // throws on the empty string.
            strStatistic = strStatistic.Substring(1);
            RetrieveStatisticsImp(ref strStatistic);
            return strStatistic;
        }
        /// <summary>
        /// RetrieveStatisticsメソッドの動作<br />
        /// Behavior in RetrieveStatistics Method
        /// </summary>
        public override String RetrieveStatistics()
        {

            String requestStatistics = "";

            RetrieveStatisticsImp(ref requestStatistics);

            return requestStatistics;
        }

        /// <summary>
        /// RetrieveStatisticsメソッドの動作<br />
        /// Behavior in RetrieveStatistics Method
        /// </summary>
        public override String RetrieveStatistics(StatisticCategories statisticCategory)
        {
            string strStatistic;
            switch (statisticCategory)
            {
                case StatisticCategories.Manufacturer:
                    strStatistic = "M_";
                    break;
                case StatisticCategories.Upos:
                    strStatistic = "U_";
                    break;
                case StatisticCategories.All:
                default:
                    strStatistic = "";
                    break;
            }
            
            RetrieveStatisticsImp(ref strStatistic);

            return strStatistic;

        }

        /// <summary>
        /// RetrieveStatisticsメソッドの動作<br />
        /// Behavior in RetrieveStatistics Method
        /// </summary>
        public override String RetrieveStatistic(String statistic)
        {
            // 指定した要素で値が変ったのであれば、中身を入れ替える
			// If value is changed on the specified element, replace the contents
			
            RetrieveStatisticsImp(ref statistic);

            return statistic;
        }

        /// <summary>
        /// RetrieveStatisticsIMPメソッドの動作<br />
        /// Behavior in RetrieveStatisticsIMP Method
        /// </summary>
        protected virtual void RetrieveStatisticsImp(ref String statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // Free space and medium size are refreshed into the statistics before reading, so
                // these two values are current. A missing drive throws from these getters, because
                // this path has no DriveNotFound handling.
                String strMediumFreeSpace = m_EJProperties.GetMediumFreeSpace().ToString();
                m_objServiceHelper.SetStringData(10006, strMediumFreeSpace);

                String strMediumSize = m_EJProperties.GetMediumSize().ToString();
                m_objServiceHelper.SetStringData(10005, strMediumSize);

                // 統計情報の取得
				// Acquisition of statistical information
				
                String ext_statistics = m_objServiceHelper.RetrieveStatistics(
                    statistics);

                // 続行変数に代入
				// It proceeds to assign to a variable
				
                statistics = ext_statistics;
            }
        }

        /// <summary>
        /// SuspendPrintContentメソッドの動作<br />
        /// Behavior in SuspendPrintContent method
        /// </summary>
        public override void SuspendPrintContent()
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // Suspending is refused in state 2, and in state 3 while TestLock returns 2.
                if (m_EJProperties.GetState() == 2
                        || (m_EJProperties.GetState() == 3
                                && m_PrinterLock.TestLock(this) == 2))
                {
                    throw new PosControlException("Print process is Idle.",
                            ErrorCode.Illegal, 1005);
                }
                // Suspending twice does nothing.
                if (m_EJProperties.GetSuspended())
                {
                    return;
                }

                Type[] types = new Type[2];
                types[0] = typeof(PrintContentFileRunner);
                types[1] = typeof(PrintContentRunner);

                //Printがあれば、一時停止する
				// If you have Print, you shall pause
				
                m_AsyncThread.SuspendSpecific(types);

                // In state 4 the printer error is cleared, so the suspension does not stay blocked
                // on it.
                if (m_EJProperties.GetState() == 4)
                {
                    RecoverError();
                }

                // The lock is moved to suspended only when this instance holds it.
                if (m_PrinterLock.TestLock(this) == 1)
                {
                    m_PrinterLock.SuspendLock(this);
                }
            }
        }

        /// <summary>
        /// SuspendQueryContentメソッドの動作<br />
        /// Behavior in SuspendQueryContent method
        /// </summary>
        public override void SuspendQueryContent()
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// UpdateFirmwareメソッドの動作<br />
        /// Behavior of UpdateFirmware method
        /// </summary>
        public override void UpdateFirmware(String firmwareFilename)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
            }
        }

        /// <summary>
        /// UpdateStatisticメソッドの動作<br />
        /// Behavior of UpdateStatistic method
        /// </summary>
        public override void UpdateStatistic(String name, Object value)
        {
            // A null value throws NullReferenceException from ToString before any state check
            // runs.
            String statistics = name + "=" + value.ToString();
            UpdateStatisticsImp(statistics);
        }
        /// <summary>
        /// UpdateStatisticsメソッドの動作<br />
        /// Behavior of UpdateStatistics method
        /// </summary>
        public override void UpdateStatistics(Statistic[] Statistics)
        {
            string statistics = "";
            for (int i = 0, max = Statistics.Length; i < max; ++i)
            {
                if (Statistics[i] != null)
                {
                    statistics += "," + Statistics[i].Name + "=" + Statistics[i].Value?.ToString();
                }
            }
            // At least one non-null entry is needed, or Substring(1) throws. A null Value adds
            // "name=" with nothing after the equals sign.
            statistics = statistics.Substring(1);
            UpdateStatisticsImp(statistics);
        }

        /// <summary>
        /// UpdateStatisticsメソッドの動作<br />
        /// Behavior of UpdateStatistics method
        /// </summary>
        public override void UpdateStatistics(StatisticCategories statisticCategory, Object value)
        {
            string strStatistic;
            switch (statisticCategory)
            {
                case StatisticCategories.Manufacturer:
                    strStatistic = "M_";
                    break;
                case StatisticCategories.Upos:
                    strStatistic = "U_";
                    break;
                case StatisticCategories.All:
                default:
                    strStatistic = "";
                    break;
            }

            // The statistics are retrieved into a copy, so the medium values are refreshed, and
            // the category prefix plus "=" and the value is then passed to UpdateStatisticsImp.
            string strRetrieved = strStatistic;
            RetrieveStatisticsImp(ref strRetrieved);

            // value.ToString throws when value is null.
            UpdateStatisticsImp(strStatistic + "=" + value.ToString());
        }

        /// <summary>
        /// UpdateStatisticsIMPメソッドの動作<br />
        /// Behavior of UpdateStatisticsIMP method
        /// </summary>
        protected virtual void UpdateStatisticsImp(string statistics)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                // 要求統計情報の更新
				// Update of the request statistics
				
                m_objServiceHelper.UpdateStatistics(statistics);
            }
        }

        /// <summary>
        /// UpdateStateメソッドの動作<br />
        /// Behavior of UpdateState method
        /// </summary>
        protected virtual void UpdateState()
        {
            // State is pushed to CommonProperties only in async mode. In sync mode the base keeps
            // its own state.
            if (m_EJProperties.GetAsyncMode())
            {
                int iState = m_EJProperties.GetState();
                CommonProperties.State = (ControlState)iState;
            }
        }




        #region プライベートメソッド

        /// <summary>
        /// デバイスのインスタンスオープンを行う<br />
        /// Open the instance of the device. 
        /// </summary>
        protected virtual void OpenPort()
        {
            //インスタンスオープン
			// Instance open
			
            try
            {
                m_objPort.OpenPort();
            }
            catch (CommControlException ex)
            {
                // Port-open failures during Claim are counted here. InitializeStatistics later
                // records the count and resets it.
                m_iClaimErrorCount++;
                throw m_objUPOSExceptionCreator.CreatePosControlException(ex);
            }
        }

        /// <summary>
        /// デバイスの初期化を行う<br />
        /// Carry out the device initialization. 
        /// </summary>
        protected virtual void CreateInstances()
        {
            CreateCommonInstances();
            CreateLockObject();
            CreateEJInstances();
        }

        /// <summary>
        /// プリンタ状態の確認
        /// Confirming the printer status. 
        /// </summary>
        public virtual void ConfirmCondition()
        {
            // Stations are checked in array order, and the first failure stops the loop.
            for (int i = 0, iMax = m_aiConfirmStateStations.Length; i < iMax; ++i)
            {
                m_objConfirmState.ConfirmCondition(m_aiConfirmStateStations[i]);
            }
        }

        /// <summary>
        /// プリンタ関連クラスのインスタンスを作る<br />
        /// Create the instances of the printer related class. 
        /// </summary>
        protected virtual void CreateCommonInstances()
        {
            /* ----- 各種インスタンスを生成 ----- */
			/* ----- Generate various instances ----- */
			
            #region 各種インスタンスを生成
			
            try
            {
                m_objConfirmState =
                    (BasePrinterState)PrinterStateFactory.CreateInstance(
                    m_objEJEntry, m_strXmlDeviceName);

                if (m_objConfirmState == null)
                {
                    throw new PosControlException(
                        "Could not create an instance.", ErrorCode.NoService, 0);
                }

                m_objResponseAnalyzer =
                    ResponseAnalyzerFactory.CreateInstance(m_objPort,
                                                           m_strXmlResAnalyzeClass,
                                                           m_strXmlResAnalyzeClassAssem);

                if (m_objResponseAnalyzer == null)
                {
                    throw new PosControlException(
                        "Could not create an instance.", ErrorCode.NoService, 0);
                }

                m_objPrinterInit =
                    PrinterInitializeFactory.CreateInstance(m_objPort, 
                                                            m_strXmlInitClass, 
                                                            m_strXmlInitClassAssem);
                if (m_objPrinterInit == null)
                {
                    throw new PosControlException(
                        "Could not create an instance.", ErrorCode.NoService, 0);
                }

                m_objOutputToPrinter =
                    (LogDataPrinter)OutputToPrinterFactory.CreateInstance(m_objPort, 
                                                                          m_strXmlOutputClass, 
                                                                          m_strXmlOutputClassAssem);
                if (m_objOutputToPrinter == null)
                {
                    throw new PosControlException(
                        "Could not create an instance.", ErrorCode.NoService, 0);
                }

            }
            catch (Exception ex)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService, ex);
            }
            #endregion

            /* ----- 通信コマンドインスタンスの生成 ----- */
			/* ----- Create communication command instance ----- */
			
            #region 通信コマンドインスタンスの生成
			
            try
            {
                BaseCommandSetter cmdSetter
                    = (BaseCommandSetter)CreateInstance(m_strXmlCmdSetClass, m_strXmlCmdSetClassAssem);

                string deviceName = m_strXmlDeviceName.ToString();
                // IndexOf returns -1 when there is no hyphen, so pos becomes 0 and the whole
                // device name is used. For example, "A-B" gives the class name
                // "jp.co.mivolix.upos.pntr.BService".
                int pos = deviceName.IndexOf('-') + 1;
                string className = "jp.co.mivolix.upos.pntr." + deviceName.Substring(pos) + "Service";
                string assemName = "Mivolix.opos.tm.service";

                object service = CreateInstance(className, assemName);

                // The created service must implement BaseAccessToServiceEJ; otherwise the cast
                // throws and is reported as Failure.
                m_objCommandCreator
                    = ((BaseAccessToServiceEJ)service).GetCommandCreator(0, cmdSetter);

            }
            catch (Exception ex)
            {
                throw new PosControlException(ex.Message, ErrorCode.Failure, ex);
            }
            #endregion
        }

        /// <summary>
        /// プリンタのロックオブジェクトのインスタンスを作る<br />
        /// Create the instance of the printer's lock object.
        /// </summary>
        protected virtual void CreateLockObject()
        {
            #region ロックオブジェクトの生成
			
            try
            {
                m_PrinterLock = PrinterLockFactory.CreateInstance(m_objPort);
            }
            catch (Exception ex)
            {
                throw new PosControlException(ex.Message, unchecked((ErrorCode)(-1)), ex);
            }
            #endregion
        }

        /// <summary>
        /// 実行中、EJデバイス関連クラスのインスタンスを作る<br />
        /// Create the instances of the class related to EJ device during execution.
        /// </summary>
        protected virtual void CreateEJInstances()
        {
            /* ----- 非同期用コマンドコントローラ生成 ----- */
			/* ----- Create active asynchronous command controller ----- */
			
            if (m_CommandQueue == null)
            {
                m_CommandQueue = new cmd.CommandQueue();
            }
            m_EJProperties.SetCommandQueue(m_CommandQueue);

            if (m_TransactionQueue == null)
            {
                m_TransactionQueue = new TransactionDataQueue(this);
            }


            // 非同期用コマンドコントローラ未生成の場合
			// When active asynchronous command controller is not created
			
            if (m_AsyncThread == null || !m_AsyncThread.IsAlive())
            {
                m_AsyncThread = new AsyncThread(m_CommandQueue, this);
            }
        }
        #endregion

        /// <summary>
        /// インスタンス生成を行う<br />
        /// Create the instance.
        /// </summary>
        protected virtual object CreateInstance(string strClassName, string strAssemName)
        {
            object obj = null;
            if (strAssemName == null || strAssemName.Equals(""))
            {
                // Without an assembly name, Type.GetType resolves only types in the calling
                // assembly or in mscorlib, unless the name is assembly-qualified. When it returns
                // null, the next line throws.
                Type type = Type.GetType(strClassName);
                // Only the first public constructor is looked at. It is then invoked with an empty
                // argument array, so creation only works when that first constructor takes no
                // parameters.
                ParameterInfo[] param = type.GetConstructors()[0].GetParameters();
                Type[] aCls = new Type[param.Length];
                for (int i = 0; i < param.Length; i++)
                {
                    aCls[i] = param[i].ParameterType;
                }
                obj = type.GetConstructor(aCls).Invoke(new object[0]);
            }
            else
            {
                // With an assembly name, the type is loaded from that assembly and unwrapped from
                // the returned handle.
                obj = Activator.CreateInstance(strAssemName, strClassName).Unwrap();
            }
            return obj;
        }

        /// <summary>
        /// プリンタの初期設定を行う<br />
        /// Carry out the initial setting of the printer.
        /// </summary>
        protected virtual void SetInitInformation()
        {
            m_objPrinterInit.SetInitializeTimeout(m_iXmlInitializeResponseTimeout);
            m_objPrinterInit.SetInitializeThreadTime(m_iXmlInitThreadTime);
            m_objPrinterInit.CheckDetailInformation(true);
            m_objPrinterInit.SetDeviceSetting(13, m_iXmlOutputBufferSize);
        }

        /// <summary>
        /// 拡張DirectIO<br />
        /// Extension DirectIO
        /// </summary>
        protected virtual void DirectIOImp(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                CheckOpenClaimEnable();
                CheckState();
                // A null object is rejected even though command 0 does not use it.
                if (obj == null)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                switch (command)
                {
                    // Command 0 sends the printer's clear-error command. All other commands are
                    // unsupported.
                    case 0:
                        // エラー回復
                        // Clear error
                        RecoverError();
                        break;
                    default:
                        throw new PosControlException("Function is not supported.",
                            ErrorCode.Illegal, 1003);
                }
            }
        }

		#region メディアの管理
		

        /// <summary>
        /// EJ印字をXMLから取得する<br />
        /// Acquisition of EJ print from  XML
        /// </summary>
        protected virtual void InitializeEJConfig()
        {
            // Sizes from the configuration are in KB and are converted to bytes further down. When
            // an entry is missing, the journal, query and marker limits default to 2048 KB and the
            // near-full size to 10 KB.
            int iXmlMaxSize = 2048;
            int iXmlNearFullSize = 10;
            int iXmlMaxQuerySize = iXmlMaxSize;
            int iXmlMaxMarkerSize = iXmlMaxSize;

            // The default directory is the root of the current working directory. It is used only
            // when "EJDirectory" cannot be read.
            m_strXmlDirectory = new System.IO.DirectoryInfo(
                System.IO.Directory.GetCurrentDirectory()).Root.ToString();
            m_objDrive = new System.IO.DriveInfo(m_strXmlDirectory);

            /* 各プロパティ値初期化 */
			/* Each property value initialization */
			
            // "MaximumEJSize"がない場合デフォルト値"2M"を設定
            // Set default value "2M" when there is no "MaximumEJSize"
			
            try
            {
                // A missing or unreadable entry is ignored, and the default assigned above is
                // kept.
                iXmlMaxSize = m_objEJEntry.GetIntValue("MaximumEJSize");
            }
            catch { }

            // "NotifyNearFullEJSize"がない場合デフォルト値"10"を設定
            // Set default value "10" when there is no "NotifyNearFullEJSize" 
			
            try
            {
                iXmlNearFullSize = m_objEJEntry.GetIntValue("NotifyNearFullEJSize");
            }
            catch { }

            // "MaxQueryFileSize"がない場合、デフォルト値"2048"を設定
            // Set default value"2048" when there is no "MaxQueryFileSize"
			
            try
            {
                iXmlMaxQuerySize = m_objEJEntry.GetIntValue("MaxQueryFileSize");
            }
            catch { }

            // "MaxMarkerFileSize"がない場合、デフォルト値"2048"を設定
            // Set default value "2048" when there is no "MaxMarkerFileSize"
			
            try
            {
                iXmlMaxMarkerSize = m_objEJEntry.GetIntValue("MaxMarkerFileSize");
            }
            catch { }

            // プロパティ値から変換した各プロパティ値のセット
			// Set of each property value converted from property value
			
            try
            {
                m_strXmlDirectory = m_objEJEntry.GetStringValue("EJDirectory");
                // colonLocation falls back to the full length, so Substring takes the whole string
                // instead of throwing on -1.
                int colonLocation = m_strXmlDirectory.IndexOf(':');
                if (colonLocation == -1)
                {
                    colonLocation = m_strXmlDirectory.Length;
                }
                // The drive root is taken from the text before the first colon, so "D:\EJ" gives
                // "D:\". When there is no colon, the whole string is used as the drive letter
                // part.
                m_objDrive = new System.IO.DriveInfo(m_strXmlDirectory.Substring(0, colonLocation) + ":\\");
            }
            catch
            {
            }

            int bytesPerSector = 0;
            int totalNumberOfClusters = 0;
            int numberOfFreeClusters = 0;
            int sectorsPerCluster = 0;
            // When "EJDirectory" is missing or its DriveInfo could not be built, m_objDrive is
            // still the drive of the default directory.
            if (GetDiskFreeSpace(m_objDrive.RootDirectory.ToString(),
                    ref sectorsPerCluster, ref bytesPerSector, ref numberOfFreeClusters, ref totalNumberOfClusters))
            {
                // The cluster size is sectors per cluster times bytes per sector, for example 8 *
                // 512 = 4096. If the call fails, the field keeps its initial 512, and every size
                // below is rounded to that value.
                m_iClusterSize = sectorsPerCluster * bytesPerSector;
            }

            m_lXmlNearFullSize = (long)(iXmlNearFullSize * Math.Pow(2, 10));
            // Rounds the near-full threshold up to a whole number of clusters, so the warning
            // comes no later than the configured size. For example, 10 KB is 10240 bytes; with a
            // 4096-byte cluster, (10240 + 4095) / 4096 = 3 clusters, which gives 12288 bytes.
            m_lXmlNearFullSize = (m_lXmlNearFullSize + m_iClusterSize - 1) / m_iClusterSize * m_iClusterSize;

            m_lMaxFileSize = (long)(iXmlMaxSize * Math.Pow(2, 10));
            // Rounds the maximum journal size down to a whole number of clusters, so the file
            // never goes past the configured limit. For example, 2048 KB is 2097152 bytes; with
            // 4096-byte clusters that is exactly 512 clusters, while with 3000-byte clusters it
            // becomes 699 * 3000 = 2097000.
            m_lMaxFileSize = m_lMaxFileSize / m_iClusterSize * m_iClusterSize;

            m_lXmlMaxQuerySize = (long)(iXmlMaxQuerySize * Math.Pow(2, 10));
            // The query file limit is rounded down to whole clusters in the same way as the
            // journal limit.
            m_lXmlMaxQuerySize = m_lXmlMaxQuerySize / m_iClusterSize * m_iClusterSize;

            m_lXmlMaxMarkerSize = (long)(iXmlMaxMarkerSize * Math.Pow(2, 10));
            // The marker file limit is rounded down to whole clusters in the same way as the
            // journal limit.
            m_lXmlMaxMarkerSize = m_lXmlMaxMarkerSize / m_iClusterSize * m_iClusterSize;
        }
		#endregion

        /// <summary>
        /// プリンタ初期化をXMLから取得する<br />
        /// Acquire the printer initialization from the XML. 
        /// </summary>
        protected virtual void InitializePrinterConfig()
        {
            /* 各プロパティ値初期化 */
			/* Each property value initialization */
			
            // 初期値設定
			// Default value setting
			// デバイス制御値
			// Device control values
			
            m_iXmlPortType = 0;
            m_iXmlOutputCompleteType = 2;
            m_iXmlAsyncProcessingSize = 2;
            m_lXmlTransmitTimeout = 30000;
            m_iXmlOutputErrorOption = 0;

            try
            {
                m_strXmlConfigFile = m_objEJEntry.GetStringValue("ConfigurationFile");
            }
            catch (Exception)
            {
                // The configuration file, the physical device, and the two initialize timings are
                // required. Missing values make Open fail with NoService. All other entries keep
                // their defaults.
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            try
            {
                m_strXmlDeviceName = m_objEJEntry.GetStringValue("PhysicalDevice");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.",
                    ErrorCode.NoService);
            }
            try
            {
                m_iXmlOutputErrorOption = m_objEJEntry.GetIntValue("OutputErrorOption");
            }
            catch (Exception) { }
            // ポートタイプ　省略時は0となる
			// Port type Becomes 0 when omitted
			
            try
            {
                m_iXmlPortType = m_objEJEntry.GetIntValue("PortType");
            }
            catch { }

            try
            {
                m_iXmlOutputCompleteType
                    = m_objEJEntry.GetIntValue("OutputCompleteType");
            }
            catch { }
            // Only OutputCompleteType 2 allows a queue of more than one job. Any other type forces
            // a size of 1.
            if (m_iXmlOutputCompleteType == 2)
            {
                // 非同期で保持するジョブの容量
				// Capacity of jobs that holds asynchronous
				
                try
                {
                    m_iXmlAsyncProcessingSize = m_objEJEntry.GetIntValue("AsyncProcessingSize");
                }
                catch (Exception)
                {
                    m_iXmlAsyncProcessingSize = 2;
                }
            }
            else
            {
                // 同期なので1
				// 1 because it is Sync
				
                m_iXmlAsyncProcessingSize = 1;
            }

            // プリンタ送信タイムアウト
			// Printer Transmission timeout
			
            try
            {
                m_lXmlTransmitTimeout = m_objEJEntry.GetLongValue("PrinterTransmitTimeout");
            }
            catch { }

            /* プリンタ出力バッファサイズ */
			/* Printer output buffer size */
		
            try
            {
                m_iXmlOutputBufferSize = m_objEJEntry.GetIntValue("OutputBufferSize");
            }
            catch { }

            try
            {
                m_iXmlInitializeResponseTimeout
                    = m_objEJEntry.GetIntValue("InitializeResponseTimeout");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            try
            {
                m_iXmlInitThreadTime = m_objEJEntry.GetIntValue("InitializeThreadTime");
            }
            catch (Exception)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
        }

        /// <summary>
        /// XMLから指定された名称のクラスの名前を文字列として取得する<br />
        /// Acquire the name of the class of the specified name as a character string from the XML. 
        /// </summary>
        protected virtual void InitializeClassSetting()
        {
            #region XMLのデバイスノードを取得
			
            try
            {
                // The parser and device info are reused when present. Close sets them to null, so
                // the next Open reloads them.
                if (m_objXMLParser == null)
                {
                    XMLParser.ExecuteParser(m_strXmlConfigFile);
                    m_objXMLParser = new XMLParser();
                    m_objXMLParser.LoadDeviceTree(m_strXmlDeviceName);
                }

                if (m_objXMLDeviceInfo == null)
                {
                    //デバイスをもとに、１番目（のデバイスの共通クラスノード情報を取得
					//During the 1st (common class node information acquisition of such devices
					
                    m_objXMLDeviceInfo
                        = m_objXMLParser.GetDeviceInfo(m_strXmlDeviceName);
                }
                #endregion

                /* 結果流し込み */
				/* Pour the results */
				

                // PrinterIo
                GetIOClassName();

                // PrinterInitialize
                GetInitClassName();

                // PrinterCommand
                GetCmdClassName();

                // ElectronicJournalIO
                GetEJIOClassName();

                // 統計情報用
				// For the statistical information
				
                GetStatisticsClassName();

            }
            catch (PosControlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, 0, ex);
            }
        }

        /// <summary>
        /// 統計情報管理クラスの\クラス名をXML定義情報から取得する。<br />
        /// The \class name of the statistical information control class is obtained from the XML definition information.
        /// </summary>
        protected virtual void GetStatisticsClassName()
        {
            try
            {
                m_strXmlStatisticsClass = m_objXMLDeviceInfo.GetValue(
                    "Common", "Statistics");
                m_strXmlStatisticsClassAssem = m_objXMLDeviceInfo.GetValue(
                    "Common", "StatisticsAssem");

                // 統計情報管理クラスをXMLから取得できない場合は終了する
				// When the statistical information control class cannot be acquired from XML, finish it.
				
                if (m_strXmlStatisticsClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
            }
            catch (PosControlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetStatisticsClassName",
                    unchecked((ErrorCode)(-1)), ex);
            }
        }

        /// <summary>
        /// 統計情報を初期化する<br />
        /// Initialize the statistical information. 
        /// </summary>
        protected void InitializeStatistics()
        {
            #region 統計情報の生成
			
            // 統計情報を使用しない場合は処理を実施しない
			// Do not carry out the processing if the statistical information is not used 
			
            if (!m_EJProperties.GetCapStatisticsReporting() && !m_EJProperties.GetCapUpdateStatistics())
            {
                // Nothing is created when neither reporting nor updating statistics is supported.
                return;
            }

            m_objServiceHelper.SetCapability(m_EJProperties.GetCapStatisticsReporting(),
                                             m_EJProperties.GetCapUpdateStatistics());
            // 統計情報オブジェクトの生成
			// Generation of statistical information object
			
            m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
                                                m_strXmlStatisticsClassAssem,
                                                m_objPrinterInit.GetSerialNo(),
                                                m_objPrinterInit.GetFirmVersion(),
                                                m_objPortInitStruct.GetPortType(),
                                                CommonProperties.DeviceName);

            // 統計情報Instance生成
			// Statistical data Instance generation
			
            m_objServiceHelper.CreateStatisticsInstance(m_objPort);
            // Port-open failures counted during this claim are recorded in both helpers and then
            // reset.
            m_objServiceHelper.CountData(1012, m_iClaimErrorCount);



            m_objPrinterServiceHelper.SetCapability(m_EJProperties.GetCapStatisticsReporting(),
                                                    m_EJProperties.GetCapUpdateStatistics());
            m_objPrinterServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
                                                       m_strXmlStatisticsClassAssem,
                                                       m_objPrinterInit.GetSerialNo(),
                                                       "UNKNOWN",
                                                       4,
                                                       CommonProperties.DeviceName);
            m_objPrinterServiceHelper.CreateStatisticsInstance(m_objPort);
            m_objPrinterServiceHelper.CountData(1012, m_iClaimErrorCount);

            m_iClaimErrorCount = 0;
            #endregion
        }

        /// <summary>
        /// 初期化クラスの名称をXMLから取得する<br />
        /// Acquires the name of the initialization class from the XML. 
        /// </summary>
        protected virtual void GetInitClassName()
        {
            try
            {
                m_strXmlInitClass = m_objXMLDeviceInfo.GetValue(
                    "PrinterInitialize", "PrinterInitialization");
                m_strXmlInitClassAssem = m_objXMLDeviceInfo.GetValue(
                    "PrinterInitialize", "PrinterInitializationAssem");

                // 初期化クラスをXMLから取得できない場合は終了する
				// If the initialization class could not be obtained from the XML, it is terminated.
				
                if (m_strXmlInitClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }
            }
            catch (PosControlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetInitClassName",
                    unchecked((ErrorCode)(-1)), ex);
            }
        }

        /// <summary>
        /// 出力クラスの名称をXMLから取得する<br />
        /// Acquires the name of the output class from the XML. 
        /// </summary>
        protected virtual void GetEJIOClassName()
        {
            try
            {
                // The EJ IO class is chosen by OutputCompleteType, in the same way as the output
                // class in GetIOClassName.
                if (m_iXmlOutputCompleteType == 2)
                {
                    m_strXmlEJIOClass = m_objXMLDeviceInfo.GetValue(
                        "ElectronicJournalIO", "EndPrintPrintThread");
                    m_strXmlEJIOClassAssem = m_objXMLDeviceInfo.GetValue(
                        "ElectronicJournalIO", "EndPrintPrintThreadAssem");
                }
                else
                {
                    m_strXmlEJIOClass = m_objXMLDeviceInfo.GetValue(
                        "ElectronicJournalIO", "TransmitPrintThread");
                    m_strXmlEJIOClassAssem = m_objXMLDeviceInfo.GetValue(
                        "ElectronicJournalIO", "TransmitPrintThreadAssem");
                }

                // EJIOクラスが見つからない場合は終了する
				// End if the EJ IO class is not found
				
                if (m_strXmlEJIOClass.Length == 0 || m_strXmlEJIOClassAssem.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }

            }
            catch (Exception ex)
            {
                throw new PosControlException("GetEJIOClassName",
                    unchecked((ErrorCode)(-1)), ex);
            }
        }

        /// <summary>
        /// 出力コマンドのクラスをXMLから取得する<br />
        /// Acquires the class of the output command from the XML. 
        /// </summary>
        protected virtual void GetCmdClassName()
        {
            try
            {
                m_strXmlCmdSetClass = m_objXMLDeviceInfo.GetValue(
                    "PrinterCommand", "RecCommandSetter");
                m_strXmlCmdSetClassAssem = m_objXMLDeviceInfo.GetValue(
                    "PrinterCommand", "RecCommandSetterAssem");

                // A partially configured command setter is treated as absent, so both names become
                // empty.
                if (m_strXmlCmdSetClass.Length == 0 || m_strXmlCmdSetClassAssem.Length == 0)
                {
                    m_strXmlCmdSetClass = "";
                    m_strXmlCmdSetClassAssem = "";
                }
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetCommandClassName Receipt",
                    unchecked((ErrorCode)(-1)), ex);
            }

        }

        /// <summary>
        /// プリンターI/O関連クラスの名称をXMLから取得する<br />
        /// Acquires the name of the printer I/O-related class from the XML. 
        /// </summary>
        protected virtual void GetIOClassName()
        {
            try
            {
                m_strXmlResAnalyzeClass = m_objXMLDeviceInfo.GetValue(
                    "PrinterIO", "ResponseAnalyzer");
                m_strXmlResAnalyzeClassAssem = m_objXMLDeviceInfo.GetValue(
                    "PrinterIO", "ResponseAnalyzerAssem");

                if (m_iXmlOutputCompleteType == 2)
                {
                    m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue(
                        "PrinterIO", "EndPrintOutput");
                    m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue(
                        "PrinterIO", "EndPrintOutputAssem");
                }
                else
                {
                    m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue(
                        "PrinterIO", "TransmitOutput");
                    m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue(
                        "PrinterIO", "TransmitOutputAssem");
                }

                // The exception class is chosen by OutputErrorOption: 0 selects UposException, and
                // any other value selects UposExceptionOption.
                m_strXmlExceptionClass = null;
                if (m_iXmlOutputErrorOption == 0)
                {
                    m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue(
                        "PrinterCommon", "UposException");
                    m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue(
                        "PrinterCommon", "UposExceptionAssem");
                }
                else
                {
                    m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue(
                        "PrinterCommon", "UposExceptionOption");
                    m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue(
                        "PrinterCommon", "UposExceptionOptionAssem");
                }


                // レスポンス解析クラスが見つからない場合は終了する
				// Terminate when response analysis class is not found
				
                if (m_strXmlResAnalyzeClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }

                // 出力クラスが見つからない場合は終了する
				// Terminates when the output class is not found 
				
                if (m_strXmlOutputClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }

                // エラークラスが見つからない場合は終了する
				// Terminate when error class is not found 
				
                if (m_strXmlExceptionClass.Length == 0)
                {
                    throw new PosControlException("The information is not described in XML.",
                        ErrorCode.NoService);
                }

                // UPOS例外生成管理クラスの作成
				// Creation of UPOS exception generation control class
				
                try
                {
                    m_objUPOSExceptionCreator
                        = (BaseUPOSExceptionCreator)
                        CreateInstance(m_strXmlExceptionClass, m_strXmlExceptionClassAssem);
                }
                catch (Exception) { }
                // When the configured exception creator cannot be built, the common one is used,
                // so m_objUPOSExceptionCreator is never null after this call.
                if (m_objUPOSExceptionCreator == null)
                {
                    m_objUPOSExceptionCreator = new CommonUPOSExceptionCreator();
                }

            }
            catch (PosControlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new PosControlException("GetIOClassName",
                    unchecked((ErrorCode)(-1)), ex);
            }
        }

        /// <summary>
        /// Openメソッドが事前に実行され、処理が排他的であるかを判断する<br />
        /// It is judged whether Open method is executed in advance and processing is exclusive. 
        /// </summary>
        protected virtual void CheckOpen()
        {
            VerifyState(false, false);
        }

        /// <summary>
        /// Openメソッド、Clainメソッドが事前に実行され、処理が排他的であるかを判断する<br />
        /// Whether Open method and Clain method are executed in advance and processing is exclusive is judged. 
        /// </summary>
        protected virtual void CheckOpenClaim()
        {
            VerifyState(true, false);
        }

        /// <summary>
        /// Openメソッド、Clainメソッド、DeviceEnableが事前に実行され、処理が排他的であるかを判断する<br />
        /// Whether the Open method, Clain method and DeviceEnable are executed in advance and processing is exclusive is judged. 
        /// </summary>
        protected virtual void CheckOpenClaimEnable()
        {
            VerifyState(true, true);
        }

        /// <summary>
        /// 現在の払出し状態が正常か<br />
        /// Whether the current payout state is normal
        /// </summary>
        protected void CheckState()
        {
            // State 4 is checked first, so an error state is always reported as an error and not
            // as busy.
            if (m_EJProperties.GetState() == 4)
            {
                throw new PosControlException("Error State",
                    ErrorCode.Illegal, 1010);
            }

            // State 2 returns immediately, without looking at the per-operation states.
            if (m_EJProperties.GetState() == 2)
            {
                return;
            }

            // The operation states are tested in order: file printing, erasing, querying, then
            // printer printing. The first one that is not idle decides the error.
            if (m_EJStateStruct.GetPrintingFromFileState() != EJState.EJ_IDLE)
            {
                throw new PosControlException("EJ Printing is in Progress",
                    ErrorCode.Busy, 12001);
            }

            if (m_EJStateStruct.GetErasingContentState() != EJState.EJ_IDLE)
            {
                throw new PosControlException("Erase Medium is in Process", ErrorCode.NoExist, 0);
            }

            if (m_EJStateStruct.GetQueryingState() != EJState.EJ_IDLE)
            {
                throw new PosControlException("Storage Medium is in use",
                    ErrorCode.Busy, 12003);
            }

            if (m_EJStateStruct.GetPrinterPrintingState() != EJState.EJ_IDLE)
            {
                throw new PosControlException("PosPrinter is Printing",
                    ErrorCode.Busy, 12002);
            }
        }

        /// <summary>
        /// 既定の長さの文字列を送信する<br />
        /// Character string of the defined length will be transmitted. 
        /// </summary>
        protected virtual void SendDummyData(int DataLength)
        {
            if (DataLength > 0)
            {
                // The dummy data is DataLength zero bytes. A length of zero or less sends nothing.
                Byte[] dummyData = new Byte[DataLength];
                dummyData.Initialize();
                OutputDataStruct tmpStruct = new OutputDataStruct();
                tmpStruct.SetDataInformation(dummyData, 
                        (BasePrinterSetting)null,(BasePrinterSetting)null, false);
                tmpStruct.SetTransmitInformation(0, 0,
                        1, m_lXmlTransmitTimeout);
                m_objOutputToPrinter.EJOutputToPrinter(tmpStruct);
            }
        }

        /// <summary>
        /// EJExceptionをPosControlExceptionに変換して投げ直す<br />
        /// EJException is converted to PosControlException and thrown.
        /// </summary>
        protected void AnalyzeAndThrowEJException(Exception ex)
        {
            int errorCodeEx = 0;
            ErrorCode errorCode = ErrorCode.Failure;
            // Maps EJException codes to UPOS ErrorCode and extended codes. Codes that are not
            // listed use ErrorCode -1.
            if (ex is EJException)
            {
                EJException EJex
                    = (EJException)ex;
                switch (EJex.GetErrorCode())
                {
                    case 2:
                    case 3:
                        errorCode = ErrorCode.Illegal;
                        errorCodeEx = 12005;
                        break;

                    case 4:
                        errorCode = ErrorCode.Failure;
                        errorCodeEx = 1011;
                        break;

                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 21:
                        errorCode = ErrorCode.Failure;
                        errorCodeEx = 0;
                        break;

                    case 9:
                        errorCode = ErrorCode.Extended;
                        errorCodeEx = 1012;
                        break;

                    case 10:
                        errorCode = ErrorCode.Illegal;
                        errorCodeEx = 12004;
                        break;

                    case 11:
                    case 12:
                    case 15:
                        errorCode = ErrorCode.Illegal;
                        errorCodeEx = 1004;
                        break;

                    case 0:
                    case 1:
                    case 13:
                    case 16:
                        errorCode = ErrorCode.NoExist;
                        errorCodeEx = 0;
                        break;

                    // Code 14 throws Exists directly, with no inner exception.
                    case 14:
                        throw new PosControlException(EJex.GetMessage(),
                            ErrorCode.Exists, 0);

                    case 17:
                    case 18:
                        errorCode = ErrorCode.Extended;
                        errorCodeEx = 202;
                        break;

                    case 24:
                        errorCode = ErrorCode.Extended;
                        errorCodeEx = 207;
                        break;

                    case 22:
                        errorCode = ErrorCode.Extended;
                        errorCodeEx = 205;
                        break;

                    case 19:
                        errorCode = ErrorCode.Failure;
                        errorCodeEx = 0;
                        break;

                    default:
                        errorCode = unchecked((ErrorCode)(-1)); 
                        errorCodeEx = -1;       // UNKNOWN
                        break;
                }

                // -1 marks an unknown code, so the overload without an extended code is used.
                if (errorCodeEx != -1)
                {
                    throw new PosControlException(EJex.GetMessage(), errorCode,
                        errorCodeEx, EJex);
                }
                else
                {
                    throw new PosControlException(EJex.GetMessage(), errorCode, EJex);
                }
            }
            else
            {
                // Any other exception becomes ErrorCode -1 with the original as the inner
                // exception. This method always throws.
                throw new PosControlException(((Exception)ex).Message, unchecked((ErrorCode)(-1)), ex);
            }
        }

        /// <summary>
        /// パスが正しい場合はWindowsフォーマットで正規化された絶対パスを返す。<br />
        /// パスが不正であればException。<br />
        /// If the path is correct it returns the normal absolute path in the windows format.<br />
        /// If the path is incorrect Exception occurs.
        /// </summary>
        /// <returns></returns>
        protected virtual string FileNameCheck(string filename, bool fileExists)
        {
            String absoluteFilename = "";

            // 最後が¥で終わる文字列はパス違反
			// A string that ends with ¥ at last is path violation. 
			
            if (filename.Length > 0 && filename.Substring(filename.Length - 1) == "\\")
            {
                throw new PosControlException(
                    "Filename contains illegal characters.",
                    ErrorCode.Illegal, 1004);
            }

            // システムパス違反　禁止文字チェック
			// System path violation stop character check 
            char[] ArrayFileName = filename.ToCharArray();
            foreach (char ch in ArrayFileName)
            {
                switch ((int)ch)
                {
                    // These characters, and any character below a space, are rejected anywhere in
                    // the name.
                    case 34:    // "
                    case 42:    // *
                    case 47:    // /
                    case 60:    // <
                    case 62:    // >
                    case 63:    // ?
                    case 124:   // |
                        throw new PosControlException(
                            "Filename contains illegal characters.",
                            ErrorCode.Illegal, 1004);
                    default:
                        // 制御文字も禁止
                        // Control characters are also prohibited
                        if (ch < ' ')
                        {
                            throw new PosControlException(
                                "Filename contains illegal characters.",
                                ErrorCode.Illegal, 1004);
                        }
                        break;
                }
            }

            // 制約 ":"が二つ以上のファイル名の場合はパス違反
			// Restriction If the file name contains more than two': ", this is path violation.
			
            for (int i = 0; i < filename.Length; i++)
            {
                if (filename.ToCharArray()[i] == ':')
                {
                    // 最後が：ならパス違反
					// It is path violation if the last one is:
					
                    if (i == filename.Length - 1)
                    {
                        throw new PosControlException(
                            "Filename contains illegal characters.",
                            ErrorCode.Illegal, 1004);
                    }

                    // ":"がいつまでもなくて、ファイル名の最後がc:となっている場合はパス違反
					// If file name is ended with c: while   ":" does neither stop nor end, it is path violation. 
					
                    if (filename.Length == i + 1
                        && filename.ToCharArray()[i + 1] != '\\')
                    {
                        throw new PosControlException(
                            "Filename contains illegal characters.",
                            ErrorCode.Illegal, 1004);
                    }
                }
            }

            // filename相対パスの場合絶対パスに変換する
			// In the case of filename relative path, convert it into absolute path.
			
            if (filename.Split(new char[] { ':' }).Length == 1)
            {
                absoluteFilename = Environment.CurrentDirectory + "\\" + filename;
            }
            else
            {
                absoluteFilename = filename;
            }

            // 絶対パスでのファイル名最大長制限[フォルダ名:ファイル名] 
			// Maximum file name length limitation under absolute path [folder name: file name] 
			
            if (absoluteFilename.Length >= 260)
            {
                throw new PosControlException(
                    "Filename too long.", ErrorCode.Illegal,
                    1004);
            }

            System.IO.FileInfo objFile = new System.IO.FileInfo(absoluteFilename);
            String directoryName
                = absoluteFilename.Substring(0, absoluteFilename.LastIndexOf("\\"));
            System.IO.DirectoryInfo objDir = new System.IO.DirectoryInfo(directoryName);
            // Missing directories are created only for output files. Creation errors other than a
            // name clash are ignored, and the existence check below reports them.
            if (!fileExists && !objDir.Exists)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(directoryName);
                }
                catch (Exception ex)
                {
                    // A name clash is detected by matching the text of the exception message.
                    if (ex.Message.Contains(
                            "because a file or directory with the same name already exists"))
                    {
                        throw new PosControlException("File Already exists",
                            ErrorCode.Exists, 0);
                    }
                }
            }

            if (!objFile.Directory.Exists)
            {
                throw new PosControlException("Directory does not exist", ErrorCode.NoExist, 0);
            }

            // Output files must not already exist. Files to print must exist.
            if (!fileExists && System.IO.File.Exists(objFile.FullName))
            {
                throw new PosControlException("File Already exists", ErrorCode.Exists, 0);
            }

            // プリントファイルチェック
			// Print file check
			
            if (fileExists && !System.IO.File.Exists(objFile.FullName))
            {
                throw new PosControlException("File does not exist",
                    ErrorCode.NoExist, 0);
            }
            return absoluteFilename;
        }

        /// <summary>
        /// 空き領域監視スレッド停止<br />
        /// Thread to monitor the idle area is stopped.
        /// </summary>
        protected void StopFreeSpaceMonitor()
        {
            try
            {
                // Any exception, including a null thread, is swallowed, and then the field is not
                // cleared.
                m_FreeSpaceMonitorThread.StopThread();
                m_FreeSpaceMonitorThread = null;
            }
            catch {
                
            }
        }

        /// <summary>
        /// 空き領域監視スレッド開始<br />
        /// Opens the thread to monitor the idle area.
        /// </summary>
        protected void StartFreeSpaceMonitor()
        {
            // Starting while a monitor thread is alive throws EJException 19. Stop must be called
            // first.
            if (m_FreeSpaceMonitorThread != null && m_FreeSpaceMonitorThread.IsAlive())
            {
                throw new EJException(
                    19, "Another Monitor Thread is Running");
            }
            //Open成功時に起動する
			// It starts when Open is successful.
			
            m_FreeSpaceMonitorThread = new cmd.FreeSpaceMonitorThread(this, m_lXmlNearFullSize);
            m_FreeSpaceMonitorThread.Start();
        }

        /// <summary>
        /// ReleaseにてError状態の回復をRecoverErrorで行なう<br />
        /// In Error state of Release, the recovery is performed by RecoverError.
        /// </summary>
        protected virtual void ReleaseRecoverError()
        {
            if (m_objConfirmState != null)
            {
                int iErrorState = m_objConfirmState.GetPrinterPropStruct().GetErrorState();
                // The printer error is cleared on disable only for these two error states. A
                // failure is ignored so the disable can finish.
                if (iErrorState == 5002 || iErrorState == 5003)
                {
                    try
                    {
                        RecoverError();
                    }
                    catch (PosControlException) { }
                }
            }
        }
        /// <summary>
        /// プリンターインスタンスの生成<br />
        /// Create Printer Instance.
        /// </summary>
        protected void InitializePrinterInstances()
        {
            m_objResponseAnalyzer.SetStateAnalyze((BaseStateAnalyzer)m_objConfirmState);
            m_objResponseAnalyzer.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), true);

            SetInitInformation();

            m_objPrinterInit.AddPrinterInitializeListener(new NotifyInitComplete(NotifyInitComplete));

            PrinterStateCapStruct stateCapSt
                = m_objPrinterInit.GetPrinterStateCapStruct();
            m_objConfirmState.SetPrinterCapStruct(stateCapSt);



            // The state-listener mask starts at 152, and bit 1 is added only when power reporting
            // is supported.
            int iConfirmState = 152;


            //Powerstateのイベント監視を有無でステータス監視情報を変更する
			// Change the status monitoring information in presence or absence of Power state event monitoring
			
            if (1 == m_EJProperties.GetCapPowerReporting()
                    || 2 == m_EJProperties.GetCapPowerReporting())
            {
                iConfirmState |= 1;
            }

             try
            {
				 /* Power状態変更イベント、フォーマット変更、状態管理情報変更を行う */
			     /* Perform power status change event, format change, status management information change */
                 ((BaseConfirmState)m_objConfirmState).AddStateListener(new UpdateState(UpdateState), iConfirmState, true);
				 
            }
            catch (Exception ex)
            {
                throw new PosControlException(ex.Message, unchecked((ErrorCode)(-1)), 0, ex);
            }

            

            ((BaseOutputToPrinter)m_objOutputToPrinter).SetSupportedBufferClear((
                    (m_objPrinterInit.GetOtherFunction()
                    & 16384) == 
                        16384));
            ((BaseOutputToPrinter)m_objOutputToPrinter).Open(m_objPort, (BaseAccessToService)null, m_objResponseAnalyzer);

            ///出力先に状態管理クラスのインスタンスを設定する
			/// Set instance of status management class at destination
			
            m_objOutputToPrinter.SetConfirmState(m_objConfirmState);

            ///出力先にUPOS例外生成クラスのインスタンスを設定する
			/// Set instance of UPOS exception generation class at the output destination
			
            ((BaseOutputToPrinter)m_objOutputToPrinter).SetCreateExceptionClass(m_objUPOSExceptionCreator);


            // 統計情報を初期化する
			// Initialize the statistical information
			
            InitializeStatistics();
        }

        /// <summary>
        /// CapPropertyのXMLで設定した情報を、Propertyクラスに格納する<br />
        /// Store the information set in XML in CapProperty in Property class.
        /// </summary>
        protected virtual void InitializeCapProperties()
        {
            m_EJProperties.Reset();
            m_EJProperties.SetCapAddMarker(true);
            m_EJProperties.SetCapCompareFirmwareVersion(false);
            m_EJProperties.SetCapErasableMedium(true);
            m_EJProperties.SetCapInitializeMedium(false);
            m_EJProperties.SetCapMediumIsAvailable(false);
            if (m_iXmlPortType == 1
                ||  m_iXmlPortType == 0)
            {
                // Port types 0 and 1 report power capability 1. All others report 2.
                m_EJProperties.SetCapPowerReporting(1);
            }
            else
            {
                m_EJProperties.SetCapPowerReporting(2);
            }
            m_EJProperties.SetCapPrintContent(true);
            m_EJProperties.SetCapPrintContentFile(true);
            m_EJProperties.SetCapRetrieveCurrentMarker(false);
            m_EJProperties.SetCapRetrieveMarker(false);
            m_EJProperties.SetCapRetrieveMarkerByDateTime(false);
            m_EJProperties.SetCapRetrieveMarkerDateTime(false);
            m_EJProperties.SetCapStation(1);
            m_EJProperties.SetCapStatisticsReporting(true);
            m_EJProperties.SetCapStorageEnabled(true);
            m_EJProperties.SetCapSuspendPrintContent(true);
            m_EJProperties.SetCapSuspendQueryContent(false);
            m_EJProperties.SetCapUpdateFirmware(false);
            m_EJProperties.SetCapUpdateStatistics(true);
            m_EJProperties.SetCapWaterMark(false);
        }

        /// <summary>
        /// プリンターのエラー状態から回復処理を行う<br />
        /// The recovery process is performed from the error state of the printer.
        /// </summary>
        protected void RecoverError()
        {
            byte[] RecoverErrorCommand = m_objCommandCreator.GetCommandClearError();

            // An empty clear-error command means the printer has no recovery command, and this is
            // reported as an unsupported function.
            if (RecoverErrorCommand.Length != 0)
            {
                OutputDataStruct RecoverErrorComamd = new OutputDataStruct();
                RecoverErrorComamd.SetDataInformation(RecoverErrorCommand, 
                        (BasePrinterSetting)null, (BasePrinterSetting)null, false);
                // The recovery command is sent with completion type 1 and the configured transmit
                // timeout.
                RecoverErrorComamd.SetTransmitInformation(0, 0,
                                                          1, m_lXmlTransmitTimeout);
                m_objOutputToPrinter.EJOutputToPrinter(RecoverErrorComamd);
            }
            else
            {
                throw new PosControlException("Function is not supported.", 
                    ErrorCode.Illegal, 1003);
            }
        }
        /// <summary>
        /// FlagWhenIdleプロパティの状態を監視して、必要なら設定変更とイベント発火を行う<br />
        /// Monitor the state of the FlagWhenIdle property, change the setting and fire the event if necessary. 
        /// </summary>
        /// <param name="bFlagWhenIdle">true:FlagWhenIdleを有効に false:FlagwhenIdleを無効に<br />true: Enable FlagWhenIdle false: Disable FlagwhenIdle</param>
        protected virtual void FireFlagWhenIdleEvent(bool bFlagWhenIdle)
        {
            lock (this)
            {
                // FlagWhenIdleプロパティがtrueでIDLEになったらイベントを起動するフラグをfalseに
                // デバイスが無効になったときは、DeviceEnabledプロパティのfalseにすると共に、
                // FlagWhenIdleプロパティをfalseにすべきという挙動の為に改修。
				// If FlagWhenIdle property is true and it becomes IDLE, the flag that launch the event is set to false.
				// When the device got disabled, false of DeviceEnabled property was set and simultaneously it was changed that FlagWhenIdle property should become false.
				
                if (bFlagWhenIdle
                        && State == ControlState.Idle && base.DeviceEnabled)
                {
                    // The flag is cleared before the event is queued, so the idle notification is
                    // sent at most once per request.
                    bFlagWhenIdle = false;
                    m_EJProperties.SetFlagWhenIdle(false);

                    Microsoft.PointOfService.StatusUpdateEventArgs oEvent
                            = new Microsoft.PointOfService.StatusUpdateEventArgs(
                            1001);
                    QueueEvent(oEvent);
                }
            }
        }
				
		/// <summary>
        /// 文字印刷数を計算して、送信箱を作る<br />
        /// Carry out the settlement data and character printing data calculation. 
        /// </summary>
        /// <returns></returns>
        protected jp.co.mivolix.upos.pntr.io.OutputDataStruct 
                MakeCheckHealthMessage(string[] message)
        {
            byte LINE_FEED = 0x0a;
            byte[] CHR_POSITIN = {0x1b, 0x24, 00, 00};
            byte[] PRINT_NORMAL = {0x1b, 0x21, 00};

            // 受取った引数のメッセージ
			// Message of received argument
			
            int lineFeedCount = 0;
            int charPrintCount = 0;
            int lineNum = message.Length;

            ByteArray strBuffer = new ByteArray();

            // 印字メッセージおよび、改行数を数える
			// Count the printed message and the number of line feeds.
			
            for (int i = 0; i < lineNum; ++i)
            {
                // The buffer holds UTF-8 bytes, while the counts above use the string length in
                // characters.
                strBuffer.Append(System.Text.Encoding.UTF8.GetBytes(message[i]));
                strBuffer.Append(LINE_FEED);
                // The position command is placed between lines but not after the last one, and the
                // print mode is reset at the end.
                if (i != lineNum - 1)
                {
                    strBuffer.Append(CHR_POSITIN);
                }
                ++lineFeedCount;
                // Each line counts its characters plus one for the line feed. For example, "ab"
                // and "c" give 3 + 2 = 5 characters and 2 line feeds. The line count is always 1.
                charPrintCount += message[i].Length + 1;
            }
            strBuffer.Append(PRINT_NORMAL);

            // 出力先の設定
			// Settings of output destination
			
            OutputDataStruct printMessage = new OutputDataStruct();
            printMessage.SetDataInformation(strBuffer.GetBytes(),
                (BasePrinterSetting)null, (BasePrinterSetting)null, false);
            printMessage.SetTransmitInformation(0, 0,
                                                m_iXmlOutputCompleteType, m_lXmlTransmitTimeout);

            //統計情報
			// Statistical information 
			
            StatisticsPrintStruct statStruct = new StatisticsPrintStruct(0);
            statStruct.SetCharPrintedCount(charPrintCount);
            statStruct.SetLinePrintedCount(1);
            statStruct.SetLineFeedCount(lineFeedCount);
            printMessage.SetStatisticsPrintStruct(statStruct);

            // 戻り値
			// Return value
			
            return printMessage;
        }

        /// <summary>
        /// 属性エントリに関する情報が含まれる属性クラスのインスタンスを返す<br />
        /// Returns the instance of the attribute class that contains information about the attribute entry.
        /// </summary>
        /// <returns></returns>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // Returns the first ServiceObjectAttribute on the concrete type, or null. The callers
            // in GetPropertyValue then throw on null.
            object[] Ojbs = GetType().GetCustomAttributes(true);
            ServiceObjectAttribute obj = null;
            foreach (object ojbRecv in Ojbs)
            {
                if (ojbRecv is ServiceObjectAttribute)
                {
                    obj = (ServiceObjectAttribute)ojbRecv;
                    break;
                }
            }
            return obj;
        }
        /// <summary>
        /// 状態管理クラスから渡されたイベントを通知する<br />
        /// Notify the event passed from the status management class.
        /// </summary>
        /// <param name="eventFromImplementors">実装クラスからのイベント<br />Event from implementation class</param>
        /// <param name="source">作成クラスのインスタンス<br />Instance of creation class</param>
        public void FireOposEvent(object eventFromImplementors, object source)
        {

            // State以外のイベントに関しては、ServiceHelperクラスにイベント回数
			// Event times in the ServiceHelper class for events other than State.
			
            if (eventFromImplementors is Microsoft.PointOfService.OutputCompleteEventArgs)
            {
                // Completions from the binary writer are only counted. They never reach the
                // application, because they are internal journal writes.
                Microsoft.PointOfService.OutputCompleteEventArgs outputCompEvent
                    = (Microsoft.PointOfService.OutputCompleteEventArgs)eventFromImplementors;

                if (source is BinaryFileWriteImplementor)
                {
                    m_objServiceHelper.CountData(10001, 1);
                }
                else
                {
                    QueueEvent(outputCompEvent);
                }
                

                // Print and erase jobs give back their lock on completion. Queries give theirs
                // back on the data event below.
                if (source is PrintLogImplementor || source is EraseMediumImplementor)
                {
                    // PrinterLock/Printer側の排他処理に変更
					// Changed to exclusion processing of PrinterLock / Printer side
					
                    if (m_PrinterLock.TestLock(this) == 1)
                    {
                        m_PrinterLock.DecrementLockCount(this);
                    }
                }
                // As with a synchronous erase, a completed erase restarts the transaction span.
                if (source is EraseMediumImplementor)
                {
                    // ジャーナルスタート状態
					// Journal start status
					
                    m_EJStateStruct.SetIsTransactionStart(true);
                }
                // The query file used by PrintContentFile is closed once printing is done.
                if (source is PrintLogImplementor && m_objQueryIO != null)
                {
                    m_objQueryIO.CloseCurrentFile();
                }

                // プロパティの内容を更新する
				// Update contents of property
				
                m_AsyncThread.FinalizeCurrentProcess();
                UpdateState();
            }
            else if (eventFromImplementors is Microsoft.PointOfService.DataEventArgs)
            {
                // プロパティの内容を更新する
				// Update contents of property
				
                m_AsyncThread.FinalizeCurrentProcess();
                if ((source is QueryContentImplementor) && m_PrinterLock.TestLock(this) == 1)
                {
                    m_PrinterLock.DecrementLockCount(this);
                }

                UpdateState();
                //照会の場合、自動でデバイスオフラインにしない
				// In case of inquiry, do not make it offline automatically.
				
                if (AutoDisable)
                {
                    // Async状態を一端オフ
					// Off Async status once
					
                    m_AsyncThread.OutputSuspend();

                    // 自動でオフラインにする
					// Make it offline automatically
					
                    DeviceEnabled = false;
                }
                // The data event is queued after the possible auto-disable, so the application
                // sees the device already disabled.
                QueueEvent((Microsoft.PointOfService.DataEventArgs)eventFromImplementors);
            }
            else if (eventFromImplementors is Microsoft.PointOfService.DeviceErrorEventArgs)
            {
                // Failures of the binary writer are counted separately from other errors.
                if (source is BinaryFileWriteImplementor)
                {
                    m_objServiceHelper.CountData(10002, 1);
                }
                Microsoft.PointOfService.DeviceErrorEventArgs errorEvent
                    = (Microsoft.PointOfService.DeviceErrorEventArgs)eventFromImplementors;
                QueueEvent(errorEvent);

                // エラー中であるので、Async状態にする
				// Since it is in error, make it Async status
				
                m_AsyncThread.PauseCurrentJob();


            }
            else if (eventFromImplementors is StatusUpdateEventArgs)
            {
                StatusUpdateEventArgs statusUpdateEvent
                    = (StatusUpdateEventArgs)eventFromImplementors;

                // 他のイベントと発火順序が同期している事を保障する<br />
                // Ensure that the firing order is in sync with other events
                QueueEvent(statusUpdateEvent);

                // Status 5 sets Suspended, so CancelPrintContent and ResumePrintContent become
                // valid.
                if (statusUpdateEvent.Status == 5)
                {
                    m_EJProperties.SetSuspended(true);
                }
            }

            // Every event is a chance to satisfy a pending FlagWhenIdle.
            FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
        }

        /// <summary>
        /// イベント発火前に、状態管理情報を更新する<br />
        /// Update the status management information before the event occurs.
        /// </summary>
        /// <param name="e"></param>
        protected override void PreFireEvent(Microsoft.PointOfService.StatusUpdateEventArgs e)
        {
            // Clears FlagWhenIdle when the idle event is actually fired, covering events queued by
            // any path.
            if (e.Status == 1001)
            {
                m_EJProperties.SetFlagWhenIdle(false);
            }
            base.PreFireEvent(e);
        }

        /// <summary>
        /// エラー発生時の状態回復を行う。<br />
        /// Recover the status when an error occurs.
        /// </summary>
        /// <param name="dataSource">作成クラスのインスタンス<br />Instance of creation class</param>
        /// <param name="e">エラー情報格納クラス<br />Error information storage class</param>
        public virtual void FireErrorEvent(object dataSource,
                Microsoft.PointOfService.DeviceErrorEventArgs e)
        {
            // エラーイベントを起す
			// Raise an error event
			
            if (ServiceErrorEvent != null)
            {
                ServiceErrorEvent(dataSource, e);
            }

            // SuspendedプロパティがfalseならError時の対応をする
			// If the Suspended property is false, deal with the error
			
            if (!Suspended)
            {
                // ErrorLocusがOUTPUTを受けて、ErrorResponseがRETRYの時、
                // OUTPUT処理を再度実行する
				// When ErrorLocus receives OUTPUT and ErrorResponse is RETRY,
				// re-execute OUTPUT processing
				
                switch (e.ErrorLocus)
                {
                    case ErrorLocus.Output:
                        switch (e.ErrorResponse)
                        {
                            case ErrorResponse.Retry:
                                // A binary write is simply continued. Other output first has its
                                // base output cleared, waits for the port, and has its printer
                                // state checked and its error cleared before the retry.
                                if (m_AsyncThread.GetCurrentRunner() is BinaryFileWriteRunner)
                                {
                                    m_AsyncThread.ContinueCurrentJob();
                                }
                                else
                                {
                                    try
                                    {
                                        base.ClearOutputImpl();
										
                                        // ポート復旧待ち時間	100ms
										// Port recovery waiting time 100ms
										
                                        Thread.Sleep(100);
                                        ConfirmCondition();
                                        RecoverError();
                                        m_AsyncThread.RetryCurrentJob();
                                    }
                                    catch (PrinterStateException ex)
                                    {
                                        try
                                        {
                                            // Another failure here becomes a new Output/Retry
                                            // error event instead of an exception, because this
                                            // runs inside event handling.
                                            if (ex.GetErrorCodeExtended() == 1024)
                                                throw new PosControlException(ex.Message, ErrorCode.Failure,
                                                    1024, ex);
                                            throw CreateUPOSException(ex);
                                        }
                                        catch (PosControlException pe)
                                        {
                                            DeviceErrorEventArgs errorEvent
                                                = new DeviceErrorEventArgs(pe.ErrorCode,
                                                pe.ErrorCodeExtended,
                                                ErrorLocus.Output, ErrorResponse.Retry);
                                            FireOposEvent(errorEvent, pe);
                                            return;
                                        }
                                    }
                                    catch (PosControlException pe)
                                    {
                                        // In sync mode the failure goes back to the caller. In
                                        // async mode it is reported as a new error event.
                                        if (!m_EJProperties.GetAsyncMode())
                                        {
                                            throw;
                                        }

                                        DeviceErrorEventArgs errorEvent
                                            = new DeviceErrorEventArgs(pe.ErrorCode,
                                            pe.ErrorCodeExtended,
                                            ErrorLocus.Output, ErrorResponse.Retry);
                                        FireOposEvent(errorEvent, e);
                                        return;
                                    }
                                }
                                break;
                            case ErrorResponse.Clear:
                                // CLEARの時はロック数を減らす
								// On CLEAR, decrement the number of locks
								
                                if (m_PrinterLock.TestLock(this) == 1)
                                {
                                    m_PrinterLock.DecrementLockCount(this);
                                }
                                if (m_AsyncThread.GetCurrentRunner() is PrintContentFileRunner)
                                {
                                    if (m_objQueryIO != null)
                                    {
                                        m_objQueryIO.CloseCurrentFile();
                                    }
                                }
                                break;
                            default:
                                // Any other output response clears all output.
                                ClearOutput();
                                break;
                        }
                        break;
                    // ErrorLocusがINPUTを受けて、RETRYの時、INPUT処理を再度実行する
					// When ErrorLocus receives INPUT and it is RETRY, re-execute INPUT processing
					
                    //	CLEARの時、ロック管理を行う
					//	When CLEAR, manage the lock
					
                    case ErrorLocus.Input:
                        switch (e.ErrorResponse)
                        {
                            case ErrorResponse.Retry:
                                m_AsyncThread.RetryCurrentJob();
                                break;
                            // With Clear on the input side, only the lock is given back.
                            case ErrorResponse.Clear:
                                if (m_PrinterLock.TestLock(this) == 1)
                                {
                                    m_PrinterLock.DecrementLockCount(this);
                                }
                                break;
                            default:
                                ClearInput();
                                break;
                        }
                        break;
                    // ErrorLocusがINPUT_DATAを受けて、RETRY又はCONTINUEINPUTの時、処理を再開する。
                    // それ以外は入出力をクリアする
					// When ErrorLocus receives INPUT_DATA and RETRY or CONTINUEINPUT, resume processing.
					// Otherwise clear input and output
					
                    case ErrorLocus.InputData:
                        switch (e.ErrorResponse)
                        {
                            case ErrorResponse.Retry:
                                m_AsyncThread.RetryCurrentJob();
                                break;
                            case ErrorResponse.ContinueInput:
                                m_AsyncThread.ContinueCurrentJob();
                                break;
                            // Any other response to an input-data error clears both input and
                            // output.
                            default:
                                ClearInput();
                                ClearOutput();
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }

            FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
        }

        #region ログ情報印刷・バイナリからログファイルの更新
		
        /// <summary>
        /// Transactionデータを検索し、書き込み、PrinterIOに通知する非同期で保持するジョブの最大数<br />
        /// 書込はMarkerの前にTransactionドライブが動いた時<br />
        /// Search for transaction data, write, maximum number of jobs which is asynchronically notified to the PrinterIO. <br />
        /// Writing is when transaction drive is activated before Marker.
        /// </summary>
        /// <returns></returns>
        public void SetBinaryWriteRunnerToQueue()
        {
            BinaryFileWriteImplementor writeImplementor
                = new BinaryFileWriteImplementor();
            writeImplementor.SetInstance(m_TransactionQueue, this, m_objBinaryIO);
            BinaryFileWriteRunner writeRunner
                = new BinaryFileWriteRunner();
            writeRunner.InitializeInstance(writeImplementor, m_objBinaryIO, m_objMarkerIO);

            m_CommandQueue.Offer(writeRunner);
        }

		#endregion


		#region Power状態変更
		

        /// <summary>
        ///  PrinterIOの状態変化を知らせるためのメソッド
        /// Method to inform change of PrinterIO status
        /// </summary>
        /// <param name="objEvent">StateEvent クラス</param>
        public virtual void UpdateState(StateEvent objEvent)
        {
            // プリンタオープン前は、UPDATESTATE通知は無視する
			// Before opening printer, notification of UPDATESTATE is ignored
			
            if (objEvent == null || !base.DeviceEnabled)
            {
                return;
            }

            int iEventId = objEvent.GetEventType();
            int iState = objEvent.GetState();

            if (iEventId == 1)
            {
                switch (iState)
                {
                    // Only codes 2001 to 2004 are handled. Other states from event type 1 are
                    // ignored.
                    case 2001:  // Online
                    case 2002:  // Off
                    case 2003:  // Offline
                    case 2004:  // OffOffline

                        //デバイスの状態変更イベント通知する為、登録したリスナーを呼ぶ。
                        // 但し同じイベントの時は通知しない
						//? Call the registered listener to notify device status change event.
						// However, do not notify when same event
						
                        if (base.PowerNotify == PowerNotification.Enabled)
                        {
                            // Repeated notices of the same power state are not queued again. The
                            // state itself is still stored.
                            if (m_iPreviousPowerState != iState)
                            {
                                StatusUpdateEventArgs upEvent
                                    = new StatusUpdateEventArgs(iState);
                                QueueEvent(upEvent);
                            }

                            //今回のパワー状態更新をセットする
							//Set power status update of this time
							
                            m_iPreviousPowerState = iState;
                            m_EJProperties.SetPowerState(iState);
                        }
                        break;

                    default:
                        break;
                }
            }
        }
		#endregion

        /// <summary>
        /// 共通の状態を設定する<br />
        /// Set a common state
        /// </summary>
        /// <param name="iState"></param>
        public virtual void SetCommonState(int iState)
        {
            CommonProperties.State = (ControlState)iState;
        }

        /// <summary>
        /// InternalCheckHealthを実行する<br />
        /// Execute InternalCheckHealth.
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {
            //デバイスの状態チェック
			//Device status check
			
            try
            {
                CheckState();
                //通信をPrinterIOが持つので、EJはDirIOで生成
				//As the communication has PrinterIO, generate EJ in DirIO.
				
                Random ran = new Random();
                // The test file name ends with a random number from 0 to 9999, and the file is
                // deleted right after it is written. This checks that the journal directory can be
                // written.
                int RndNum = ran.Next(10000);
                String strTmpFile = m_strXmlDirectory + "\\CheckHealthFile" + RndNum;
                FileWriter tmpFile = new FileWriter(
                    System.IO.File.Create(strTmpFile), System.Text.Encoding.ASCII);

                string[] tmpArray = { "CheckHealth !!\nMIVOLIX UPOS ADK\n"
                                        + "ServiceVersion = "
                                        + CommonProperties.ServiceObjectVersion?.ToString()
                                        + "\nDeviceName = " + m_strXmlDeviceName + "\n" 
                                        };

                tmpFile.Writelines(tmpArray);
                tmpFile.Close();
                System.IO.File.Delete(strTmpFile);
            }
            catch (Exception ex)
            {
                AnalyzeAndThrowEJException(ex);
            }

            // ConfirmCondition
            try
            {
                // The printer state is checked only after the file test has passed.
                ConfirmCondition();
            }
            catch (PrinterStateException ex)
            {
                throw CreateUPOSException(ex);
            }
        }

        /// <summary>
        /// ExternalCheckHealthを実行する<br />
        /// Execute ExternalCheckHealth.
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
            // The external and interactive checks first run the internal check, then print their
            // message.
            DoCheckHealthInternal();

            //印字機能に処理を渡す
			//Pass processing to printing function
			
            string[] message
                = new string[] { "External HCheck !!",
                                                 "MIVOLIX UPOS ADK",
                                                 "ElectronicJournal Service",
                                                 "ServiceVersion = " + CommonProperties.ServiceObjectVersion?.ToString(),
                                                 "DeviceName = " + m_strXmlDeviceName
                                               };

            OutputDataStruct printData = MakeCheckHealthMessage(message);
            m_objOutputToPrinter.EJOutputToPrinter(printData);
        }

        /// <summary>
        /// InteractivepCheckHealthを実行する<br />
        /// Execute InteractivePCheckHealth.
        /// </summary>
        public virtual void DoCheckHealthInteractive(BaseCheckHealth dlg)
        {
            DoCheckHealthInternal();

            string[] message
                = new string[] { "Interactive HCheck !!",
                                                 "MIVOLIX UPOS ADK",
                                                 "ServiceVersion = " + CommonProperties.ServiceObjectVersion?.ToString(),
                                                 "DeviceName = " + m_strXmlDeviceName
                                               };

            OutputDataStruct printData = MakeCheckHealthMessage(message);
            m_objOutputToPrinter.EJOutputToPrinter(printData);
        }

        /// <summary>
        /// エントリの状態に応じてイベント発火する<br />
        /// Event shooting according to state of entry
        /// </summary>
        /// <param name="dlg"></param>
        public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
            DoCheckHealthInteractive(dlg);
        }

        /// <summary>
        /// デバイス及びヘッダの情報を取得する<br />
        /// Acquire the information about the device and the header. 
        /// </summary>
        /// <returns></returns>
        public virtual void GetHeaderVeriSpecifics(
            out String strLogicalName, out String strDeviceName, out String strPortname,
            out String strDirectory)
        {
            strLogicalName = m_strLogicalName;
            strPortname = m_strPortname;
            strDirectory = m_strXmlDirectory;
            strDeviceName = m_strXmlDeviceName;
        }

        /// <summary>
        /// 出力完了を確認する方法<br />
        /// Method to confirm compleming of output
        /// </summary>
        /// <returns></returns>
        public virtual int GetTransmitType()
        {
            return m_iXmlOutputCompleteType;
        }

        /// <summary>
        /// プリンタ送信タイムアウトの値を取得する<br />
        /// Acquires the value of the printer send timeout.
        /// </summary>
        /// <returns></returns>
        public virtual long GetTransmitTimeout()
        {
            return m_lXmlTransmitTimeout;
        }


        /// <summary>
        /// プリンタ出力バッファサイズを取得する<br />
        /// Retrieve the printer output buffer size
        /// </summary>
        /// <returns></returns>
        public virtual int GetOutputBufferSize()
        {
            return m_iXmlOutputBufferSize;
        }

        /// <summary>
        /// 最大処理容量の取得<br />
        /// Retrieving the maximum processing capacity
        /// </summary>
        /// <returns></returns>
        public virtual int GetMaxProcessingSize()
        {
            return m_iXmlAsyncProcessingSize;
        }

        /// <summary>
        /// 最大ファイルサイズを取得する<br />
        /// Acquires the maximum file size.
        /// </summary>
        /// <returns></returns>
        public virtual long GetMaxFileSize()
        {
            return m_lMaxFileSize;
        }

        /// <summary>
        /// 最大マーカ容量<br />
        /// Maximum marker capacity
        /// </summary>
        /// <returns></returns>
        public virtual long GetMaxMarkerFileSize()
        {
            return m_lXmlMaxMarkerSize;
        }

        /// <summary>
        /// 最大照会ファイルサイズ<br />
        /// Maximum inquiry file size
        /// </summary>
        /// <returns></returns>
        public virtual long GetMaxQueryFileSize()
        {
            return m_lXmlMaxQuerySize;
        }

        /// <summary>
        /// EJプロパティクラスオブジェクトを取得する<br />
        /// Acquire the EJ property class object. 
        /// </summary>
        /// <returns> <br />
        /// EJプロパティクラスオブジェクト<br />
        /// EJ property class object <br />
        /// </returns>
        public virtual EJProperties GetEJProperties()
        {
            return m_EJProperties;
        }

        /// <summary>
        /// 統計情報データの印刷を登録する<br />
        /// Register the printing of statistical information data. 
        /// </summary>
        /// <param name="statPrintStruct"></param>
        public virtual void SetStatisticsPrintData(StatisticsPrintStruct statPrintStruct)
        {
            m_objPrinterServiceHelper.SetPrintData(statPrintStruct);
        }

        /// <summary>
        /// プロパティ値返却<br />
        /// Property value returned.
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        public virtual String GetPropertyValue(String strPropertyName)
        {
            String strPropertyValue = "";

            switch (strPropertyName)
            {
                case "deviceCategory":
                    // Uses the printer category only while the flag set in Open is active.
                    if (m_bSettingStatistics)
                    {
                        strPropertyValue = "POSPrinter";
                    }
                    else
                    {
                        strPropertyValue
                                = GetServiceObjectAttribute().Type.ToString();

                    }
                    break;

                case "jposVersion":
                    strPropertyValue
                            = GetServiceObjectAttribute().UposVersionMajor.ToString();
                    strPropertyValue
                            += ".";
                    strPropertyValue
                            += GetServiceObjectAttribute().UposVersionMinor.ToString();
                    break;
                
                default:
                    strPropertyValue
                            = GetConfigurationProperty(strPropertyName);
                    break;
            }
            return strPropertyValue;
        }


        /// <summary>
        /// PrinterIO 通信されたレスポンスの解析結果通知<br />
        /// PrinterIO Analysis result notification of the response 
        /// </summary>
        /// <param name="printerResponseEvent"></param>
        public virtual void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            // 行内で通信不良を検知
			// An error in the line of communication is detected.
			
            Int32 iAnalyzeResult = printerResponseEvent.GetResponseInt();

            //受取った情報が直接に「ASB」情報か<br />
            //Whether the information received is "ASB" information directly.
			

            if ((printerResponseEvent.GetResponseType() == 8) &&
                    (iAnalyzeResult == 1))
            {
                // 差し込みイベントNo14798予防
				// Insert event number 14798 prevention
				
                Int32 iResetCounter = printerResponseEvent.GetResetCounter();

                // バグNo.4393で変更
				// Changed in bug number 4393
				
                if (iResetCounter != 0 && m_objPrinterInit != null)
                {
                    m_objPrinterInit.InitializeDevice(iResetCounter, true);
                    if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != 2)
                    {
                        m_bInitialized = false;
                        m_objServiceHelper.NotifyInitialization(true, iResetCounter);
                        m_objConfirmState.StartInitialize(iResetCounter);
                    }
                }
            }

            // The pending dummy data is sent once per setting. It is reset to -1 afterwards, so
            // repeated responses do not resend it.
            if (iAnalyzeResult == 2001)
            {
                // 排他ロックの開始
				// Start of exclusion lock
				
                lock (m_objbDummyDataLockObject)
                {
                    if (m_iDummyDataSize > 0)
                    {
                        try
                        {
                            // 排他ロックの開始
							// Start of exclusion lock
							
                            lock (m_objOutputToPrinter)
                            {
                                // Waits 100 ms before sending.
                                System.Threading.Thread.Sleep(100);
                                SendDummyData(m_iDummyDataSize);
                                m_iDummyDataSize = -1;
                            }
                        }
                        catch (PosControlException) { }
                    }
                }
            }

            //印字パルスが「4n」なら実行する
			// Perform if the printing pulse is "4n"
			
            if (iAnalyzeResult == 2002)
            {
                m_objServiceHelper.SaveStatisticsData(true);
            }
        }

        /// <summary>
        /// PrinterInitializeクラスからの初期化処理結果通知<br />
        /// Initialization process result notification from PrinterInitialize class
        /// </summary>
        /// <param name="event"></param>
        public virtual void NotifyInitComplete(
            PrinterInitializeEvent event_Renamed)
        {
            // 初期化完了を示す
			// Indicates initialization complete
			
            m_bInitialized = true;

            // Only completions triggered by an enable fire the idle event and register the status
            // listener.
            if (m_bDuringDeviceEnabled)
            {
                FireFlagWhenIdleEvent(
                    m_EJProperties.GetFlagWhenIdle());
				
				/* デバイス状態が変更された場合 */
				/* If the device status has changed */
                m_objConfirmState.NotifyStatusUpdate(
                    new UpdateState(UpdateState));
            }

            m_objServiceHelper.NotifyInitialization(
                false, event_Renamed.GetResetCount());

            // 統計情報を更新
			// Update the statistical information
			
            m_objServiceHelper.SaveStatisticsData(false);

            // The statistics were created with the serial number known before initialization. When
            // the device reports a different serial number, they are rebuilt under the real one.
            if (m_objPrinterInit.GetSerialNo() != null
                    && m_objPrinterInit.GetSerialNo().Length != 0
                    && m_objServiceHelper.GetDeviceSerialNumber() != null
                    && !m_objServiceHelper.GetDeviceSerialNumber().Equals(
                        m_objPrinterInit.GetSerialNo()))
            {

                // 統計情報が、とりあえず先に生成されたデバイス情報で作られてしまうので、<br />
                //   デバイスから取得したモデルタイプで作り直す
				// Since the statistical information has been created in the device information created first for the time being,
				// Rebuild with the model type acquired from the device
				
                m_objServiceHelper.DeleteStatisticsInstance();
                m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
                                                    m_strXmlStatisticsClassAssem,
                                                    m_objPrinterInit.GetSerialNo(),
                                                    m_objPrinterInit.GetFirmVersion(),
                                                    m_objPortInitStruct.GetPortType(),
                                                    m_strXmlDeviceName);

                // 統計情報Instance生成
				// Statistical data Instance generation
				
                m_objServiceHelper.CreateStatisticsInstance(m_objPort);

            }

            // 状態管理クラスに製造番号を設定
			// Set manufacturing number in status management class
			
            m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
            // Clearing the flag makes later re-initializations, such as those after a printer
            // reset, skip the enable-time steps.
            m_bDuringDeviceEnabled = false;
        }


        /// <summary>
        /// 送信する長さを設定する<br />
        /// Set the length to be sent
        /// </summary>
        /// <param name="sizeofDummyData"></param>
        public void SetSizeDummyDataToSend(int sizeofDummyData)
        {
            // 排他ロックの開始
			// Start of exclusion lock
			
            lock (m_objbDummyDataLockObject)
            {
                // Guarded by the same lock as the send, so a new size cannot be overwritten by the
                // reset after a send.
                m_iDummyDataSize = sizeofDummyData;
            }
        }

        /// <summary>
        /// PrinterStateExceptionを元にUPOSExceptionを作成する<br />
        /// Create UPOSException based on PrinterStateException
        /// </summary>
        /// <param name="objPSE"></param>
        /// <returns></returns>
        public virtual PosControlException CreateUPOSException(PrinterStateException objPSE)
        {
            // Every printer state error is converted with the fixed arguments 9 and false.
            return m_objUPOSExceptionCreator.CreatePosControlException(
                objPSE, 9, false);
        }
        #endregion
    }
}
