/*
 * Implements the shared POS printer service on top of PosPrinterShimBasic: most property getters
 * and setters first check that the device is open, claimed or enabled, then read or write a
 * PrinterCommonProperties object held in m_objProperties. Station-specific members forward to
 * per-station helpers with receipt index 0, journal index 2, and for the slip either fixed index 1
 * or the value returned by GetSlipSelection. Enabling the device, inside a lock, first checks the
 * port's power status, then either runs a one-time initialization sequence through the printer
 * initialization object, response analyzer, confirm-state object and service helper, or calls
 * EnableDevice when already initialized. Command-set specifics come from abstract hooks that
 * concrete subclasses must supply, and the fields hold the port, settings and state objects these
 * paths share.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
    //--------------------------------------------------------------------------
    /// <summary>
    /// プリンタポジションプリンタに対応したクラスです。<br/>
    /// POSPrinterをカプセル化し、拡張性向上に対応させています。
    /// </summary>
    //--------------------------------------------------------------------------
    public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic
        , io.BaseAccessToServiceForOfflineCommand
        , io.BaseAccessToService
        , CheckHealthCallback
        , jp.co.mivolix.uposcommon.util.BaseConfigProperties
        , jp.co.mivolix.upos.core.v1_11_0002.firm.BaseNotifyFirmProcess
        , jp.co.mivolix.upos.core.v1_11_0002.firm.BaseFirmEventListener
        , Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        #region 変数宣言

        // Written from the pieces that name them: the station indexes as GetStationIndex gives them.
        protected const int STATION_RECEIPT_INDEX = 0;
        /// <summary>
        /// The getters below pass these same numbers as literals: receipt members use 0, journal
        /// members use 2, and slip members use 1 for ConfirmStation, GetEmpty, GetCartridgeState
        /// and GetCapPresent.
        /// </summary>
        protected const int STATION_SLIP_INDEX = 1;
        protected const int STATION_JOURNAL_INDEX = 2;

        //------------------------------------------------------
        /// <summary>
        /// UPOSEntryクラス
        /// </summary>
        //------------------------------------------------------
        protected jp.co.mivolix.uposcommon.util.UPOSEntry m_objEntry;

        //------------------------------------------------------
        /// <summary>
        /// プロパティクラス
        /// </summary>
        //------------------------------------------------------
        protected prop.PrinterCommonProperties m_objProperties;

        //------------------------------------------------------
        /// <summary>
        /// XMLファイル解析クラス
        /// </summary>
        //------------------------------------------------------
        protected jp.co.mivolix.uposcommon.util.XML.XMLParser m_objXMLParser;

        //------------------------------------------------------
        /// <summary>
        /// XMLファイル格納クラス
        /// </summary>
        //------------------------------------------------------
        protected jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo m_objXMLDeviceInfo;

        //------------------------------------------------------
        /// <summary>
        /// ポートの情報を保持
        /// </summary>
        //------------------------------------------------------
        protected jp.co.mivolix.pos.comm.v3_0001.PortInitStruct m_objPortInitStruct;

        //------------------------------------------------------
        /// <summary>
        /// ポートのIO制御
        /// </summary>
        //------------------------------------------------------
        protected jp.co.mivolix.pos.comm.v3_0001.BasePortControl m_objPort;

        //------------------------------------------------------
        /// <summary>
        /// デバイスの設定値を格納する
        /// </summary>
        //------------------------------------------------------
        protected prop.BasePrinterSetting m_objDeviceSetting;

        //------------------------------------------------------
        /// <summary>
        /// プリンタの設定値を格納する
        /// </summary>
        //------------------------------------------------------
        protected prop.BasePrinterSetting m_objPrinterSetting;

        //------------------------------------------------------
        /// <summary>
        /// プリンタの状態を格納する
        /// </summary>
        //------------------------------------------------------
        protected state.BasePrinterState m_objConfirmState;

        //------------------------------------------------------
        /// <summary>
        /// デバイスの能力を格納するクラス
        /// </summary>
        //------------------------------------------------------
        protected cmd.DeviceCapabilityStruct m_objCapStruct;

        //------------------------------------------------------
        /// <summary>
        /// レスポンスの解析を行うクラス
        /// </summary>
        //------------------------------------------------------
        protected io.BasePrinterResponseAnalyzer m_objResponseAnalyzer;

        //------------------------------------------------------
        /// <summary>
        /// プリンタ送信を行うクラス
        /// </summary>
        //------------------------------------------------------
        protected io.BaseOutputToPrinter m_objOutputToPrinter;

        //------------------------------------------------------
        /// <summary>
        /// コマンドを送信を行うキュー
        /// </summary>
        //------------------------------------------------------
        protected io.AsyncDataQueue m_objDataQueue;

        //------------------------------------------------------
        /// <summary>
        /// 非同期で送信を行うスレッド（送信専用）
        /// </summary>
        //------------------------------------------------------
        protected io.AsyncThread m_objAsyncThread;

        //------------------------------------------------------
        /// <summary>
        /// プリンタの初期化制御クラス
        /// </summary>
        //------------------------------------------------------
        protected init.BasePrinterInitialization m_objPrinterInit;

        //--------------------------------------------------------------
        /// <summary>
        /// UPOSExceptionMakeクラス
        /// </summary>
        //--------------------------------------------------------------
        protected BaseUPOSExceptionCreator m_objUPOSExceptionCreator;

        protected nv.NVImageControl m_objNVControl;

        protected image.ImageControlFactory m_objImageControlFactory;

        protected jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct m_objPrintStruct;   

        protected int m_iDownloadFreeSize = 0;

        /// <summary>
        /// レスポンス格納変数
        /// </summary>
        protected byte[] m_abyResponseData = null;

        protected int m_iCode128Type;

        protected int m_iBinaryConversion;

        protected int m_iSupportFunction;

        /// <summary>
        /// Declared volatile, as are m_bClearError and m_bMelodyStop, so a write made on one thread
        /// is seen by reads on another thread without taking a lock.
        /// </summary>
        protected volatile bool m_bCancelSlip;

        protected volatile bool m_bClearError;

        protected byte[] m_abyInitializeCommand;

        /// <summary>
        /// Holds the reset counter last handed to InitializeDevice; the DeviceEnabled setter writes
        /// it as GetResetCounter() plus one, so a stored counter of 5 gives 6 here.
        /// </summary>
        protected int m_iResetCounter;

        protected int m_iClaimErrorCount;

        /// <summary>
        /// DirectIOの送信時間
        /// </summary>
        protected long m_lDirectIOOutputTime = 0;

        protected bool m_bCreateResponseCommand;

        protected bool m_bAppendLF;

        /// <summary>
        /// 国際書体のUnicode文字保持リスト
        /// </summary>
        protected Hashtable m_objInternalCharList;

        protected bool m_bCapFirmwareSupport;

        /// <summary>
        /// ブザーサポート機能フラグ
        /// </summary>
        protected bool m_bSupportBuzzer;

        /// <summary>
        /// None of the m_iXml, m_bXml and m_rgbXml fields in this run gets a value in its
        /// declaration, so each starts at its type's default (0 or false) until assigned.
        /// </summary>
        protected int m_iXmlPortType;

        protected bool m_bXmlSupportStats;

        protected int m_iXmlJposCompatible;

        protected int m_iXmlMemorySwitch;

        protected int m_iXmlOutputErrorOption;

        protected int m_iXmlTwoByteCharacter;

        protected bool m_bXmlTwoColor;

        protected int m_rgbXmlCustom1Color;

        protected int m_iXmlHalftone;

        protected bool m_bXmlUsedNVRAM;

        protected bool m_bXmlSlpReverseEject;

        protected bool m_bXmlUsedInterCharacterSet;

        protected int m_iXmlSlipClampTime;

        protected bool m_bXmlSupportFirmware;

        /// <summary>
        /// ファームウェアアップロード時の進捗率レンジ
        /// </summary>
        protected int m_iXmlFirmProgressRange;

        /// <summary>
        /// ファームアップロードの記録ログの有無
        /// </summary>
        protected bool m_bXmlFirmRecordLog;

        /// <summary>
        /// ファームアップロードのすべての進捗率イベント通知フラグ
        /// </summary>
        protected bool m_bXmlFirmNotifyAllProgressEvents;

        /// <summary>
        /// ファームアップロードのログファイル名
        /// </summary>
        protected String m_strXmlFirmLogFileName;

        /// <summary>
        /// ファームアップロードのログファイルのバイト数
        /// </summary>
        protected int m_iXmlFirmLogFileSize;

        /// <summary>
        /// ブザー機能に対応しているかを判断
        /// </summary>
        protected bool m_bXmlSupportBuzzer;

        /// <summary>
        /// Each m_strXml…Class string in this run has a matching m_strXml…ClassAssem string
        /// declared further down, in the same order, from ResAnalyze through Firmware.
        /// </summary>
        protected string m_strXmlResAnalyzeClass;

        protected string m_strXmlOutputClass;

        protected string m_strXmlAsyncThreadClass;

        protected string m_strXmlExceptionClass;

        protected string m_strXmlInitClass;

        protected string m_strXmlCmdSetClass;

        protected string m_strXmlNormalClass;

        protected string m_strXmlTransClass;

        protected string m_strXmlRotateClass;

        protected string m_strXmlPageModeClass;

        protected string m_strXmlStatisticsClass;

        protected string m_strXmlFirmwareClass;

        protected string m_strXmlResAnalyzeClassAssem;

        protected string m_strXmlOutputClassAssem;

        protected string m_strXmlAsyncThreadClassAssem;

        protected string m_strXmlExceptionClassAssem;

        protected string m_strXmlInitClassAssem;

        protected string m_strXmlCmdSetClassAssem;

        protected string m_strXmlNormalClassAssem;

        protected string m_strXmlTransClassAssem;

        protected string m_strXmlRotateClassAssem;

        protected string m_strXmlPageModeClassAssem;

        protected string m_strXmlStatisticsClassAssem;

        protected string m_strXmlFirmwareClassAssem;

        /// <summary>
        /// Starts null; the DeviceEnabled setter calls NotifyInitialization on it during first-time
        /// initialization, so it has to be assigned before a device is enabled along that path.
        /// </summary>
        protected CommonServiceHelper m_objServiceHelper = null;

        #endregion // 変数宣言

        #region 外部声明
        [System.Runtime.InteropServices.DllImport(@"jp_co_mivolix_upos_firm_FirmNativeAccess_1_11_9.dll", EntryPoint = "T")]
        protected static extern int T(byte[] A, int B, int C);       
        #endregion
        

        /// <summary>
        /// コマンド体系のインスタンスを生成<br/>
        /// 各コマンド体系クラスはUPOSPrinterCommandsXXXXを継承すること
        /// </summary>
        protected abstract void CreateCommandInstance();

        /// <summary>
        /// イメージコマンド構造体を生成する<br/>
        /// </summary>
        protected abstract void CreateImageCommandStruct();

        /// <summary>
        /// バーコード種別をバーコードリストに格納する<br/>
        /// </summary>
        protected abstract void SetBarCodeList();

        /// <summary>
        /// 共通プロパティの初期化メソッド<br/>
        /// 各コマンド体系クラスの共通プロパティを初期化する
        /// </summary>
        protected abstract void InitializeCommonProperties();

        /// <summary>
        /// ジャーナルプロパティの初期化メソッド
        /// 各コマンド体系のジャーナルプロパティを初期化する
        /// </summary>
        protected abstract void InitializeJournalProperties();

        /// <summary>
        /// レシートプロパティの初期化メソッド
        /// 各コマンド体系のレシートプロパティを初期化する
        /// </summary>
        protected abstract void InitializeReceiptProperties();

        /// <summary>
        /// スリッププロパティの初期化メソッド
        /// 各コマンド体系のスリッププロパティを初期化する
        /// </summary>
        protected abstract void InitializeSlipProperties();

        /// <summary>
        /// Abstract like the initialization hooks above, so every concrete subclass has to supply
        /// it; the same holds for UpdateProperties and UpdateUsingCommand below.
        /// </summary>
        protected abstract void InitializeUsingCommand();

        protected abstract void UpdateProperties();

        protected abstract void UpdateUsingCommand();

        /// <summary>
        /// ServiceErrorEvent
        /// </summary>
        protected event Microsoft.PointOfService.DeviceErrorEventHandler ServiceErrorEvent;

        /// <summary>
        /// Same initialization type as m_objPrinterInit but held in its own field, so the two can
        /// refer to different objects.
        /// </summary>
        protected init.BasePrinterInitialization m_objPrinterPreInit;

        /// <summary>
        /// Read by the DeviceEnabled setter to choose between the full initialization sequence
        /// (false) and a plain EnableDevice call (true).
        /// </summary>
        protected bool m_bInitialized;

        protected bool m_bDuringDeviceEnabled;

        protected bool m_bStatusUpdateDone;

        protected bool m_bInitNotifyStatusUpdate;

        protected int m_iCheckError;

        protected long m_lStartTimeForCheck;
        
        #region 拡張フォント用パラメータ
        /// <summary>
        /// 拡張フォントコードページのXML文字列
        /// </summary>
        protected string m_strXMLExFontCodePage;

        /// <summary>
        /// 拡張フォントベースラインのXML文字列
        /// </summary>
        protected string m_strXMLExFontBaseLine;

        /// <summary>
        /// 拡張フォント数のXML文字列
        /// </summary>
        protected string m_strXMLExFontCount;

        /// <summary>
        /// 拡張フォント縦方向サイズのXML文字列
        /// </summary>
        protected string m_strXMLExFontHeight;

        /// <summary>
        /// 拡張フォント横方向サイズのXML文字列
        /// </summary>
        protected string m_strXMLExFontWidht;

        /// <summary>
        /// 拡張フォント行送り量のXML文字列
        /// </summary>
        protected string m_strXMLExFontLineFeed;

        /// <summary>
        /// 拡張フォント登録文字数のXML文字列
        /// </summary>
        protected string m_strXMLExFontRegistered;

        /// <summary>
        /// 拡張フォントステーション印字のXML文字列
        /// </summary>
        protected string m_strXMLExFontStation;

        /// <summary>
        /// 拡張フォントの補助クラス
        /// </summary>
        protected cmd.ExtentionFontHelper m_objExFontHelper;
        #endregion

        protected int m_iGradationType;

        /// <summary>
        /// SoundMelodyFromMMLメソッドの再生停止<br/>
        /// true：再生停止<br/>
        /// false：全てのメロディーを再生（初期値）
        /// </summary>
        protected volatile bool m_bMelodyStop;

        protected int[][] m_iMelodyParameter;

        protected bool m_bIsFunction_USBSerialCompatible;

        protected bool m_bUSBSerialCompatible;

        protected bool m_bIsSlipRotateFontType;

        protected int m_iSlipRotateFontType;

        protected bool m_bEndorseFont;

        /// <summary>
        /// バーコードの印刷時の種別を保持
        /// </summary>
        protected int m_iBarCodeSymbology;

        /// <summary>
        /// 標準、江戸時代書体切替
        /// </summary>
        protected int m_iSelectRecFontAB;

        /// <summary>
        /// オフラインモードの拡張機能にて<br/>
        /// オフラインコマンドを実行する場合の制御<br/>
        /// オフラインコマンドはPOSコマンドと併用出来ないため<br/>
        /// オフラインで動作中に特定のメソッドは実行できないよう<br/>
        /// 制御する<br/>
        /// true:動作時は制限あり<br/>
        /// false:動作時も制限なし（initialize指定時の初期値）
        /// </summary>
        protected bool m_bOfflineCommandExecuteSetting;

        /// <summary>
        /// オフラインモードの拡張機能にて<br/>
        /// オフラインコマンドを実行する場合の制御
        /// m_bOfflineCommandExecuteSetting=trueの場合のみ使用<br/>
        /// true:オフライン動作中<br/>
        /// false:非オフライン動作中
        /// </summary>
        protected bool m_bOfflineCommandExecute;

        protected bool m_bSelectSlipPaperFunc;
        
        //--------------------------------------------------------------
        /// <summary>
        /// 動作開始時間
        /// </summary>
        /// <remarks>
        /// DeviceStartメソッド使用用
        /// </remarks>
        //--------------------------------------------------------------
        protected int m_iDevelopmentStartTmp;

        //--------------------------------------------------------------
        /// <summary>
        /// Unicodeのマルチリンガル未指定時の変換テーブル
        /// </summary>
        //--------------------------------------------------------------
        protected bool m_bXMLDefalutICSMatchingUnicodeModule;

        #region 共通プロパティ

        //--------------------------------------------------------------
        /// <summary>
        /// 電源通知の設定
        /// </summary>
        //--------------------------------------------------------------
        public override Microsoft.PointOfService.PowerNotification PowerNotify
        {
            get
            {
                // Returns the base-class copy; the setter below also mirrors the value into
                // m_objProperties, but this getter does not read that copy.
                return base.PowerNotify;
            }
            set
            {
                // The base value is stored first, then the same value goes to m_objProperties as
                // an int, so both copies hold what the caller set.
                base.PowerNotify = value;
                m_objProperties.SetPowerNotify((int)value);
            }
        }

        /// <summary>
        /// Unlike PowerNotify, this value is kept only in m_objProperties and is cast from int to
        /// PowerState on each read.
        /// </summary>
        public override Microsoft.PointOfService.PowerState PowerState
        {
            get
            {
                // Only an open device is needed; no claim or enable check applies to reading the
                // power state.
                CheckOpen();
                return (Microsoft.PointOfService.PowerState)m_objProperties.GetPowerState();
            }
        }

        /// <summary>
        /// Requires only an open device and returns the output ID that m_objProperties currently
        /// holds.
        /// </summary>
        public override int OutputId
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetOutputID();
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// デバイスの有効／無効を設定する<br/>
        /// 有効化時は電源状態を確認し、プリンタの初期化を開始する
        /// </summary>
        //--------------------------------------------------------------
        public override bool DeviceEnabled
        {
            get
            {
                // Reads the base-class flag that the setter below changes, after CheckOpen,
                // without requiring a claim.
                CheckOpen();
                return base.DeviceEnabled;
            }
            // The whole setter runs under lock(this), so two callers enabling or disabling at the
            // same time are handled one after the other, including the initialization sequence.
            set
            {
                lock (this)
                {
                    if (m_objPrinterInit != null)
                    {
                        // The service reference is handed over before the open/claim check, so the
                        // initialization object is updated even when CheckOpenClaim then throws.
                        m_objPrinterInit.Set_service(this);
                    }
                    // Runs inside the lock after Set_service and before the power query, so a
                    // device that is not open and claimed never reaches the port from this setter.
                    CheckOpenClaim();
                    // The returned string is compared with "false" and "true"; the power check and
                    // the initialization path belong to "false", and any other value skips both
                    // version-specific branches.
                    string strUposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
                    if (strUposVersion == "false")
                    {
                        try
                        {
                            // Power is queried only when enabling; a disable request skips
                            // straight to the equality test further down.
                            if (value)
                            {
                                int iPowerStatus = m_objPort.GetPowerStatus();
                                // With m_bUSBSerialCompatible set, status 4 is rewritten to 3
                                // before the test below, so that status no longer blocks enabling
                                // on this path.
                                if (m_bUSBSerialCompatible && iPowerStatus == 4)
                                {
                                    iPowerStatus = 3;
                                }
                                // Throws only when the status is 4 and the device is not yet
                                // enabled; a request to enable an already enabled device passes
                                // this check and returns at the equality test.
                                if (iPowerStatus == 4 && !base.DeviceEnabled)
                                {
                                    // This state exception is caught by the second catch below and
                                    // wrapped, rather than leaving the setter as it is.
                                    throw new state.PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                        }
                        catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException objCommException)
                        {
                            // A CommControlException becomes the same power-off error only when
                            // the device is still disabled and its message is exactly this text;
                            // any other CommControlException is caught here and the setter carries
                            // on.
                            if (!base.DeviceEnabled && objCommException.Message == "Enpc response was incorrect.")
                            {
                                throw m_objUPOSExceptionCreator.CreatePosControlException(
                                    new state.PrinterStateException(2002, "The power supply of the device is off."), false);
                            }
                        }
                        catch (state.PrinterStateException objStateException)
                        {
                            // State exceptions, including the power-off one thrown above, are
                            // wrapped by m_objUPOSExceptionCreator into a PosControlException
                            // before leaving the setter.
                            throw m_objUPOSExceptionCreator.CreatePosControlException(objStateException, false);
                        }
                    }
                    // Setting the current value again does nothing further: no initialization,
                    // EnableDevice or DisableDevice call follows.
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }
                    // The base-class flag changes before initialization, EnableDevice or
                    // DisableDevice run, so code reached from those calls already sees the new
                    // state.
                    base.DeviceEnabled = value;
                    if (strUposVersion == "true")
                    {
                        // Under the "true" version only, every real change in either direction
                        // clears the status-update flag before the enable or disable work.
                        m_bStatusUpdateDone = false;
                    }
                    if (value)
                    {
                        // Cleared on every enable that gets past the equality test, whatever the
                        // version string is.
                        m_bInitNotifyStatusUpdate = false;
                        if (strUposVersion == "false")
                        {
                            // Called on every enable in this branch, whether or not the device was
                            // initialized before.
                            CreateOutputInstance();
                            // Marked before the initialization or EnableDevice branch runs;
                            // nothing in this setter clears it again.
                            m_bDuringDeviceEnabled = true;
                            if (!m_bInitialized)
                            {
                                // Example: if GetResetCounter returns 5, the value 6 goes to the
                                // response analyzer, into m_iResetCounter and to InitializeDevice,
                                // and the same 6 is used for the progress check and the
                                // notifications below.
                                int iResetCounter = m_objPrinterInit.GetResetCounter();
                                iResetCounter++;
                                m_objResponseAnalyzer.SetPowerCounter(iResetCounter);
                                m_iResetCounter = iResetCounter;
                                m_objPrinterInit.InitializeDevice(iResetCounter);
                                // When CheckInitializeProgress gives anything other than 2 for
                                // this counter, NotifyInitialization is called with true and the
                                // counter, and the confirm-state object starts initialization with
                                // the same counter.
                                if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != 2)
                                {
                                    m_objServiceHelper.NotifyInitialization(true, iResetCounter);
                                    m_objConfirmState.StartInitialize(iResetCounter);
                                }
                                // Tested again after the calls above; only if it is still false do
                                // CheckInitialized and DeviceStatusUpdate run.
                                if (!m_bInitialized)
                                {
                                    try
                                    {
                                        // Any exception from CheckInitialized is discarded, so
                                        // DeviceStatusUpdate below is reached whether that check
                                        // succeeds or fails.
                                        CheckInitialized();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    DeviceStatusUpdate();
                                }
                            }
                            else
                            {
                                // Already initialized: no reset counter is taken and no
                                // initialization is started, only EnableDevice.
                                EnableDevice();
                            }
                        }
                        else if (strUposVersion == "true")
                        {
                            // This branch skips the power check, CreateOutputInstance and the
                            // initialization sequence and enables directly.
                            EnableDevice();
                        }
                    }
                    else
                    {
                        // Disabling runs for every version string, once the state has actually
                        // changed.
                        DisableDevice();
                    }
                }
            }
        }

        #endregion

        #region プリンタ共通プロパティ

        /// <summary>
        /// The Cap properties in this region need only an open device and return, or cast from int,
        /// the matching value held in m_objProperties.
        /// </summary>
        public override Microsoft.PointOfService.CharacterSetCapability CapCharacterSet
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.CharacterSetCapability)m_objProperties.GetCapCharacterSet();
            }
        }

        public override bool CapConcurrentJrnRec
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentJrnRec();
            }
        }

        public override bool CapConcurrentJrnSlp
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentJrnSlp();
            }
        }

        public override bool CapConcurrentRecSlp
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentRecSlp();
            }
        }

        public override bool CapCoverSensor
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapCoverSensor();
            }
        }

        public override bool CapMapCharacterSet
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapMapCharacterSet();
            }
        }

        public override bool CapTransaction
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapTransaction();
            }
        }

        public override Microsoft.PointOfService.PrinterMarkFeeds CapRecMarkFeed
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.PrinterMarkFeeds)m_objProperties.GetCapRecMarkFeed();
            }
        }

        public override bool CapRecPaperCut
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapRecPapercut();
            }
        }

        public override bool CapRecStamp
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapRecStamp();
            }
        }

        public override bool CapSlpBothSidesPrint
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetCapSlpBothSidesPrint();
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// フルスリップ対応<br/>
        /// スリップ選択が3の場合は非対応とする
        /// </summary>
        //--------------------------------------------------------------
        public override bool CapSlpFullSlip
        {
            get
            {
                CheckOpen();
                // Slip selection 3 forces false whatever m_objProperties reports; a stored true is
                // returned as true with selection 1 but as false with selection 3.
                bool bFullSlip = m_objProperties.GetCapSlpFullslip();
                if (3 == m_objProperties.GetSlipSelection())
                {
                    bFullSlip = false;
                }
                return bFullSlip;
            }
        }

        public override bool CapStatisticsReporting
        {
            get
            {
                CheckOpen();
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

        /// <summary>
        /// Can be read and changed on an open device that is not claimed or enabled; the value goes
        /// straight to m_objProperties.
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
                m_objProperties.SetAsyncMode(value);
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// カートリッジ状態の通知設定<br/>
        /// デバイス有効時は変更できない
        /// </summary>
        //--------------------------------------------------------------
        public override Microsoft.PointOfService.PrinterCartridgeNotify CartridgeNotify
        {
            get
            {
                CheckOpen();
                // Kept as an int in m_objProperties and cast back to PrinterCartridgeNotify on
                // read.
                return (Microsoft.PointOfService.PrinterCartridgeNotify)m_objProperties.GetCartridgeNotify();
            }
            set
            {
                CheckOpen();
                // Refused with ErrorCode.Illegal and 1005 whenever the device is enabled, before
                // the new value itself is examined.
                if (base.DeviceEnabled)
                {
                    throw new Microsoft.PointOfService.PosControlException("Enable state.", Microsoft.PointOfService.ErrorCode.Illegal, 1005);
                }
                switch (value)
                {
                    case Microsoft.PointOfService.PrinterCartridgeNotify.Enabled:
                        // Enabled needs a cartridge sensor on at least one station; each of the
                        // three Cap getters runs CheckOpen, and the slip one reads the slip
                        // selection.
                        if (CapJrnCartridgeSensor == Microsoft.PointOfService.PrinterCartridgeSensors.None
                            && CapRecCartridgeSensor == Microsoft.PointOfService.PrinterCartridgeSensors.None
                            && CapSlpCartridgeSensor == Microsoft.PointOfService.PrinterCartridgeSensors.None)
                        {
                            throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                        }
                        // Stored only once at least one station has been found with a sensor.
                        m_objProperties.SetCartridgeNotify((int)value);
                        break;
                    case Microsoft.PointOfService.PrinterCartridgeNotify.Disabled:
                        m_objProperties.SetCartridgeNotify((int)value);
                        break;
                    // Any other value, such as an integer cast to the enum, is rejected with
                    // ErrorCode.Illegal and 1004.
                    default:
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 文字セットの設定<br/>
        /// CharacterSetListにない値は設定できない
        /// </summary>
        //--------------------------------------------------------------
        public override int CharacterSet
        {
            get
            {
                // Needs the device open, claimed and enabled, unlike the plain CheckOpen getters
                // around it.
                CheckOpenClaimEnable();
                return m_objProperties.GetCharacterSet();
            }
            set
            {
                CheckOpenClaimEnable();
                bool bUnicodeBefore = false;
                // Records, before the new value is stored, whether the current set is 254 or 255,
                // because leaving those two values has its own step below.
                if (255 == m_objProperties.GetCharacterSet() || 254 == m_objProperties.GetCharacterSet())
                {
                    bUnicodeBefore = true;
                }
                // Reading the CharacterSetList property runs CheckOpen again and returns the array
                // held by m_objProperties.
                int[] aiCharacterSetList = CharacterSetList;
                bool bFound = false;
                // Linear search of the list; with a list of {100, 255}, setting 254 finds no match
                // and throws 1004 before anything is stored.
                for (int i = 0; i < aiCharacterSetList.Length; i++)
                {
                    if (aiCharacterSetList[i] == value)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }
                // Stored before the printer setting is adjusted, so the property already holds the
                // new value if the calls below throw.
                m_objProperties.SetCharacterSet(value);
                switch (value)
                {
                    // Selecting 254 or 255 passes the value to SetCharacterTableForUnicode and
                    // sets the kanji mode to -1; this also runs when moving from 255 to 254 or
                    // back.
                    case 254:
                    case 255:
                        m_objPrinterSetting.SetCharacterTableForUnicode(value);
                        m_objPrinterSetting.SetKanjiModeForUnicode(-1);
                        break;
                    default:
                        // Leaving 254 or 255 for another set resets the table with 65535; moving
                        // between two other sets leaves m_objPrinterSetting untouched.
                        if (bUnicodeBefore)
                        {
                            m_objPrinterSetting.SetCharacterTableForUnicode(65535);
                        }
                        break;
                }
            }
        }

        public override int[] CharacterSetList
        {
            get
            {
                // Returned straight from m_objProperties, without the Clone used for
                // FontTypefaceList; the CharacterSet setter reads it through this getter.
                CheckOpen();
                return m_objProperties.GetCharacterSetList();
            }
        }

        public override bool CoverOpen
        {
            get
            {
                // Needs open, claim and enable; the value comes from m_objProperties, with no port
                // access in this getter.
                CheckOpenClaimEnable();
                return m_objProperties.GetCoverOpen();
            }
        }

        /// <summary>
        /// The error properties here are read from m_objProperties after CheckOpen alone, so they
        /// can be read on an open device that is not claimed.
        /// </summary>
        public override Microsoft.PointOfService.PrinterErrorLevel ErrorLevel
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.PrinterErrorLevel)m_objProperties.GetErrorLevel();
            }
        }

        public override Microsoft.PointOfService.PrinterStation ErrorStation
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.PrinterStation)m_objProperties.GetErrorStation();
            }
        }

        public override string ErrorString
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetErrorString();
            }
        }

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
                // Reading FlagWhenIdle repeats CheckOpen; an unchanged value returns early, so no
                // event fires.
                if (FlagWhenIdle == value)
                {
                    return;
                }
                // The new value is stored before FireFlagWhenIdleEvent is called, and the call
                // happens for changes to true and to false alike.
                m_objProperties.SetFlagWhenIdle(value);
                FireFlagWhenIdleEvent(value);
            }
        }

        public override string[] FontTypefaceList
        {
            get
            {
                CheckOpen();
                // Array Clone gives the caller a new array, so replacing its elements does not
                // change the list held by m_objProperties.
                return (string[])m_objProperties.GetFontTypefaceList().Clone();
            }
        }

        public override bool MapCharacterSet
        {
            get
            {
                CheckOpen();
                return m_objProperties.GetMapCharacterSet();
            }
            set
            {
                CheckOpen();
                // false is always accepted; true only when CapMapCharacterSet is true, otherwise
                // ErrorCode.Illegal with 1003.
                if (!CapMapCharacterSet && value)
                {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                }
                m_objProperties.SetMapCharacterSet(value);
            }
        }

        public override Microsoft.PointOfService.MapMode MapMode
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.MapMode)m_objProperties.GetMapMode();
            }
            set
            {
                CheckOpen();
                // Only Dots, Twips, English and Metric are stored, as int; any other value, such
                // as an integer cast to MapMode, throws 1004.
                switch (value)
                {
                    case Microsoft.PointOfService.MapMode.Dots:
                    case Microsoft.PointOfService.MapMode.Twips:
                    case Microsoft.PointOfService.MapMode.English:
                    case Microsoft.PointOfService.MapMode.Metric:
                        m_objProperties.SetMapMode((int)value);
                        break;
                    default:
                        throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }
            }
        }

        public override int RecLinesToPaperCut
        {
            get
            {
                CheckOpenClaimEnable();
                // ConfirmStation gets the receipt index 0 after the open/claim/enable check and
                // before the value is read.
                ConfirmStation(0);
                return m_objProperties.GetRecLinesToPaperCut();
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 回転印字の設定<br/>
        /// レシートのバーコード回転リストにない値は設定できない
        /// </summary>
        //--------------------------------------------------------------
        public override Microsoft.PointOfService.Rotation RotateSpecial
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.Rotation)m_objProperties.GetRotateSpecial();
            }
            set
            {
                CheckOpen();
                // The candidate must appear in RecBarCodeRotationList; reading that property runs
                // CheckOpen and ConfirmStation(0) itself, so exceptions from those calls surface
                // from this setter too.
                Microsoft.PointOfService.Rotation[] aRotationList = RecBarCodeRotationList;
                bool bNotSupported = true;
                for (int i = 0; i < aRotationList.Length; i++)
                {
                    if (value == aRotationList[i])
                    {
                        bNotSupported = false;
                        break;
                    }
                }
                // A value missing from the list is reported as 1003, not the 1004 used by the
                // other parameter checks in this file.
                if (bNotSupported)
                {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                }
                // Stored as int only once it has been found in the list.
                m_objProperties.SetRotateSpecial((int)value);
            }
        }

        public override int SlpLinesNearEndToEnd
        {
            get
            {
                CheckOpenClaimEnable();
                m_objProperties.GetSlipSelection();
                // The slip is confirmed through the fixed index 1 before the value is read.
                ConfirmStation(1);
                return m_objProperties.GetSlpLinesNearEndToEnd();
            }
        }

        public override int SlpMaxLines
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(1);
                // Reads CapSlpFullSlip, which runs CheckOpen again and applies the selection-3
                // rule; while it is true this returns 0 instead of the stored maximum.
                if (CapSlpFullSlip)
                {
                    return 0;
                }
                return m_objProperties.GetSlpMaxLines();
            }
        }

        public override Microsoft.PointOfService.PrinterSide SlpPrintSide
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(1);
                return (Microsoft.PointOfService.PrinterSide)m_objProperties.GetSlpPrintSide();
            }
        }

        #endregion

        #region ステーション別能力プロパティ

        /// <summary>
        /// Journal capability getters pass 2 and receipt getters pass 0 to the GetCap helpers; the
        /// slip getters mostly pass the slip selection value instead.
        /// </summary>
        public override bool CapJrn2Color
        {
            get
            {
                CheckOpen();
                return GetCap2Color(2);
            }
        }

        public override bool CapRec2Color
        {
            get
            {
                CheckOpen();
                return GetCap2Color(0);
            }
        }

        public override bool CapSlp2Color
        {
            get
            {
                CheckOpen();
                // The slip capability comes from whatever index GetSlipSelection returns, not from
                // the fixed 1; selection 3 asks GetCap2Color(3).
                int iStation = m_objProperties.GetSlipSelection();
                return GetCap2Color(iStation);
            }
        }

        public override bool CapRecBarCode
        {
            get
            {
                CheckOpen();
                return GetCapBarCode(0);
            }
        }

        public override bool CapSlpBarCode
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapBarCode(iStation);
            }
        }

        public override bool CapRecBitmap
        {
            get
            {
                CheckOpen();
                return GetCapBitmap(0);
            }
        }

        public override bool CapSlpBitmap
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapBitmap(iStation);
            }
        }

        public override bool CapJrnBold
        {
            get
            {
                CheckOpen();
                return GetCapBold(2);
            }
        }

        public override bool CapRecBold
        {
            get
            {
                CheckOpen();
                return GetCapBold(0);
            }
        }

        public override bool CapSlpBold
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapBold(iStation);
            }
        }

        public override Microsoft.PointOfService.PrinterCartridgeSensors CapJrnCartridgeSensor
        {
            get
            {
                CheckOpen();
                // Cast from the int returned by GetCapCartridgeSensor to the sensor enum that the
                // CartridgeNotify setter compares with None.
                return (Microsoft.PointOfService.PrinterCartridgeSensors)GetCapCartridgeSensor(2);
            }
        }

        public override Microsoft.PointOfService.PrinterCartridgeSensors CapRecCartridgeSensor
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.PrinterCartridgeSensors)GetCapCartridgeSensor(0);
            }
        }

        public override Microsoft.PointOfService.PrinterCartridgeSensors CapSlpCartridgeSensor
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return (Microsoft.PointOfService.PrinterCartridgeSensors)GetCapCartridgeSensor(iStation);
            }
        }

        public override Microsoft.PointOfService.PrinterColors CapJrnColor
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.PrinterColors)GetCapColor(2);
            }
        }

        public override Microsoft.PointOfService.PrinterColors CapRecColor
        {
            get
            {
                CheckOpen();
                return (Microsoft.PointOfService.PrinterColors)GetCapColor(0);
            }
        }

        public override Microsoft.PointOfService.PrinterColors CapSlpColor
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return (Microsoft.PointOfService.PrinterColors)GetCapColor(iStation);
            }
        }

        public override bool CapJrnDHigh
        {
            get
            {
                CheckOpen();
                return GetCapDHigh(2);
            }
        }

        public override bool CapRecDHigh
        {
            get
            {
                CheckOpen();
                return GetCapDHigh(0);
            }
        }

        public override bool CapSlpDHigh
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapDHigh(iStation);
            }
        }

        public override bool CapJrnDWide
        {
            get
            {
                CheckOpen();
                return GetCapDWide(2);
            }
        }

        public override bool CapRecDWide
        {
            get
            {
                CheckOpen();
                return GetCapDWide(0);
            }
        }

        public override bool CapSlpDWide
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapDWide(iStation);
            }
        }

        public override bool CapJrnDWideDHigh
        {
            get
            {
                CheckOpen();
                return GetCapDWideDHigh(2);
            }
        }

        public override bool CapRecDWideDHigh
        {
            get
            {
                CheckOpen();
                return GetCapDWideDHigh(0);
            }
        }

        public override bool CapSlpDWideDHigh
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapDWideDHigh(iStation);
            }
        }

        public override bool CapJrnEmptySensor
        {
            get
            {
                CheckOpen();
                return GetCapEmptySensor(2);
            }
        }

        public override bool CapRecEmptySensor
        {
            get
            {
                CheckOpen();
                return GetCapEmptySensor(0);
            }
        }

        public override bool CapSlpEmptySensor
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapEmptySensor(iStation);
            }
        }

        public override bool CapJrnItalic
        {
            get
            {
                CheckOpen();
                return GetCapItalic(2);
            }
        }

        public override bool CapRecItalic
        {
            get
            {
                CheckOpen();
                return GetCapItalic(0);
            }
        }

        public override bool CapSlpItalic
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapItalic(iStation);
            }
        }

        public override bool CapRecLeft90
        {
            get
            {
                CheckOpen();
                return GetCapLeft90(0);
            }
        }

        public override bool CapSlpLeft90
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapLeft90(iStation);
            }
        }

        public override bool CapJrnNearEndSensor
        {
            get
            {
                CheckOpen();
                return GetCapNearEndSensor(2);
            }
        }

        public override bool CapRecNearEndSensor
        {
            get
            {
                CheckOpen();
                return GetCapNearEndSensor(0);
            }
        }

        public override bool CapSlpNearEndSensor
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapNearEndSensor(iStation);
            }
        }

        public override bool CapJrnPresent
        {
            get
            {
                CheckOpen();
                return GetCapPresent(2);
            }
        }

        public override bool CapRecPresent
        {
            get
            {
                CheckOpen();
                return GetCapPresent(0);
            }
        }

        public override bool CapSlpPresent
        {
            get
            {
                CheckOpen();
                // Unlike the other slip capability getters, this one passes the fixed slip index 1
                // rather than the slip selection.
                return GetCapPresent(1);
            }
        }

        public override bool CapRecRight90
        {
            get
            {
                CheckOpen();
                return GetCapRight90(0);
            }
        }

        public override bool CapSlpRight90
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapRight90(iStation);
            }
        }

        public override bool CapRecRotate180
        {
            get
            {
                CheckOpen();
                return GetCapRotate180(0);
            }
        }

        public override bool CapSlpRotate180
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapRotate180(iStation);
            }
        }

        public override bool CapJrnUnderline
        {
            get
            {
                CheckOpen();
                return GetCapUnderline(2);
            }
        }

        public override bool CapRecUnderline
        {
            get
            {
                CheckOpen();
                return GetCapUnderline(0);
            }
        }

        public override bool CapSlpUnderline
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapUnderline(iStation);
            }
        }

        #endregion

        #region ステーション別状態プロパティ

        public override Microsoft.PointOfService.Rotation[] RecBarCodeRotationList
        {
            get
            {
                CheckOpen();
                ConfirmStation(0);
                // GetBarCodeRotationList returns the raw list and ConvertArrayToRotationList turns
                // it into Rotation values; the RotateSpecial setter validates against this receipt
                // list.
                return ConvertArrayToRotationList(GetBarCodeRotationList(0));
            }
        }

        public override Microsoft.PointOfService.Rotation[] SlpBarCodeRotationList
        {
            get
            {
                CheckOpen();
                // The list is read for the slip selection index while ConfirmStation is given the
                // fixed 1.
                int iStation = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                return ConvertArrayToRotationList(GetBarCodeRotationList(iStation));
            }
        }

        public override Microsoft.PointOfService.Rotation[] RecBitmapRotationList
        {
            get
            {
                CheckOpen();
                ConfirmStation(0);
                // Follows the same steps as the bar code list above, through
                // GetBitmapRotationList.
                return ConvertArrayToRotationList(GetBitmapRotationList(0));
            }
        }

        public override Microsoft.PointOfService.Rotation[] SlpBitmapRotationList
        {
            get
            {
                CheckOpen();
                int iStation = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                return ConvertArrayToRotationList(GetBitmapRotationList(iStation));
            }
        }

        public override Microsoft.PointOfService.PrinterCartridgeStates JrnCartridgeState
        {
            get
            {
                // Cartridge state getters check open, claim and enable but make no ConfirmStation
                // call.
                CheckOpenClaimEnable();
                return (Microsoft.PointOfService.PrinterCartridgeStates)GetCartridgeState(2);
            }
        }

        public override Microsoft.PointOfService.PrinterCartridgeStates RecCartridgeState
        {
            get
            {
                CheckOpenClaimEnable();
                return (Microsoft.PointOfService.PrinterCartridgeStates)GetCartridgeState(0);
            }
        }

        public override Microsoft.PointOfService.PrinterCartridgeStates SlpCartridgeState
        {
            get
            {
                CheckOpenClaimEnable();
                // The slip cartridge state uses the fixed index 1, not the slip selection.
                return (Microsoft.PointOfService.PrinterCartridgeStates)GetCartridgeState(1);
            }
        }

        public override Microsoft.PointOfService.PrinterColors JrnCurrentCartridge
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                return (Microsoft.PointOfService.PrinterColors)GetCurrentCartridge(2);
            }
            // Repeats the getter's checks, then passes the enum as an int to SetCurrentCartridge
            // with journal index 2.
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                SetCurrentCartridge(2, (int)value);
            }
        }

        public override Microsoft.PointOfService.PrinterColors RecCurrentCartridge
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                return (Microsoft.PointOfService.PrinterColors)GetCurrentCartridge(0);
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                SetCurrentCartridge(0, (int)value);
            }
        }

        public override Microsoft.PointOfService.PrinterColors SlpCurrentCartridge
        {
            get
            {
                CheckOpenClaimEnable();
                int iStation = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                return (Microsoft.PointOfService.PrinterColors)GetCurrentCartridge(iStation);
            }
            set
            {
                CheckOpenClaimEnable();
                // Both getter and setter address the slip selection index for the cartridge but
                // confirm the station with 1.
                int iStation = m_objProperties.GetSlipSelection();
                ConfirmStation(1);
                SetCurrentCartridge(iStation, (int)value);
            }
        }

        public override bool JrnEmpty
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                // Empty flags use the fixed indexes 2, 0 and 1 for journal, receipt and slip, each
                // after ConfirmStation on the same index.
                return GetEmpty(2);
            }
        }

        public override bool RecEmpty
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                return GetEmpty(0);
            }
        }

        public override bool SlpEmpty
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(1);
                // Passes fixed 1 to GetEmpty, unlike SlpCurrentCartridge, which uses the slip
                // selection.
                return GetEmpty(1);
            }
        }

        public override bool JrnLetterQuality
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                return GetLetterQuality(2);
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(2);
                // Letter quality is written per station through SetLetterQuality after
                // ConfirmStation on the same index; only the journal and receipt have it in this
                // region.
                SetLetterQuality(2, value);
            }
        }

        public override bool RecLetterQuality
        {
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                return GetLetterQuality(0);
            }
            set
            {
                CheckOpenClaimEnable();
                ConfirmStation(0);
                SetLetterQuality(0, value);
            }
        }

        #endregion
    }
}
