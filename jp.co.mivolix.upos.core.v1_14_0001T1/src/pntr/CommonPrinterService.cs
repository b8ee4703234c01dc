/*
 * Provides the shared base for the UPOS POS printer services: protected fields hold the
 * collaborating objects (property store, port control, printer settings, response analyzer,
 * initialization, exception creator) and the settings read from configuration, which derived model
 * services fill in through the abstract initialization methods. Most public properties follow one
 * pattern: check the open, claim or enable state, then read or write m_objProperties or a
 * capability helper, casting the stored int to the framework enum. Slip capability and rotation
 * getters pass the current slip selection as the station code, so their answers follow that
 * selection. The DeviceEnabled setter runs the main control path: in non-compatible mode it checks
 * power, registers the response listener, creates the output object and starts an initialization
 * sequence numbered by a reset counter; in compatible mode it goes straight to EnableDevice.
 */
using System;
using System.Collections;
using Opos.PointOfService.BasicShimServiceObjects;
using Microsoft.PointOfService;
using ErrorCode = Microsoft.PointOfService.ErrorCode;
using OposInt = System.Int32;
using DeviceErrorEventHandler = Microsoft.PointOfService.DeviceErrorEventHandler;
using NotSupportedException = System.NotSupportedException;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Service.jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    /// <summary>
    /// UPOS Printer共通処理クラス
    /// </summary>
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        /// <summary>
        /// C# allows a field-like event to be raised only inside the declaring type, across all its
        /// partial parts, so derived model services can subscribe to ServiceErrorEvent but cannot
        /// invoke it directly.
        /// </summary>
        protected event DeviceErrorEventHandler ServiceErrorEvent;

        #region DLL Import

        /// <summary>
        /// T
        /// </summary>
        /// <param name="A">配列</param>
        /// <param name="B">開始位置 </param>
        /// <param name="C">サイズ</param>
        [System.Runtime.InteropServices.DllImport("CSjp_co_mivolix_upos_firm_FirmNativeAccess_1_11_9.dll", EntryPoint="T")]
		protected static extern int T(System.Byte[] A, System.Int32 B, System.Int32 C);

		#endregion

		#region メンバ変数

		/// <summary>UPOSEntry</summary>
		protected UPOSEntry m_objEntry;
		/// <summary>PrinterCommonProperties</summary>
		protected PrinterCommonProperties m_objProperties;
		/// <summary>XMLParser</summary>
		protected XMLParser m_objXMLParser;
		/// <summary>BaseXMLDeviceInfo</summary>
		protected BaseXMLDeviceInfo m_objXMLDeviceInfo;
		/// <summary>PortInitStruct</summary>
		protected PortInitStruct m_objPortInitStruct;
		/// <summary>BasePortControl</summary>
		protected BasePortControl m_objPort;
		/// <summary>BasePrinterSetting</summary>
		protected BasePrinterSetting m_objDeviceSetting;
		/// <summary>BasePrinterSetting</summary>
		protected BasePrinterSetting m_objPrinterSetting;
		/// <summary>BasePrinterState</summary>
		protected BasePrinterState m_objConfirmState;
		/// <summary>DeviceCapabilityStruct</summary>
		protected DeviceCapabilityStruct m_objCapStruct;
		/// <summary>BasePrinterResponseAnalyzer</summary>
		protected BasePrinterResponseAnalyzer m_objResponseAnalyzer;
		/// <summary>BaseOutputToPrinter</summary>
		protected BaseOutputToPrinter m_objOutputToPrinter;
		/// <summary>AsyncDataQueue</summary>
		protected AsyncDataQueue m_objDataQueue;
		/// <summary>AsyncThread</summary>
		protected AsyncThread m_objAsyncThread;
		/// <summary>BasePrinterInitialization</summary>
		protected BasePrinterInitialization m_objPrinterInit;
		/// <summary>BaseUPOSExceptionCreator</summary>
		protected BaseUPOSExceptionCreator m_objUPOSExceptionCreator;
		/// <summary>NVImageControl</summary>
		protected NVImageControl m_objNVControl;
		/// <summary>ImageControlFactory</summary>
		protected ImageControlFactory m_objImageControlFactory;
		/// <summary>StatisticsPrintStruct</summary>
		protected StatisticsPrintStruct m_objPrintStruct;
        /// <summary>nDownloadFreeSize</summary>
        protected int m_iDownloadFreeSize;
		/// <summary>ResponseData</summary>
		protected byte[] m_abyResponseData;
		/// <summary>Code128Type</summary>
		protected int m_iCode128Type;
		/// <summary>Code128AutoEnabled</summary>
		protected bool m_bCode128AutoEnabled;
		/// <summary>BinaryConversion</summary>
		protected int m_iBinaryConversion;
		/// <summary>SupportFunction</summary>
		protected int m_iSupportFunction;
		/// <summary>CancelSlip</summary>
		protected volatile bool m_bCancelSlip;
		/// <summary>ClearError</summary>
		protected volatile bool m_bClearError;
		/// <summary>InitializeCommand</summary>
		protected byte[] m_abyInitializeCommand;
		/// <summary>ResetCounter</summary>
		protected int m_iResetCounter;
		/// <summary>ClaimResetCounter</summary>
		protected int m_iClaimResetCounter;
		/// <summary>ClaimErrorCount</summary>
		protected int m_iClaimErrorCount;
		/// <summary>DirectIOOutputTime</summary>
		protected long m_lDirectIOOutputTime;
		/// <summary>CreateResponseCommand</summary>
		protected bool m_bCreateResponseCommand;
		/// <summary>AppendLF</summary>
		protected bool m_bAppendLF;
		/// <summary>InternalCharList</summary>
		protected Hashtable m_objInternalCharList;
		/// <summary>CapFirmwareSupport</summary>
		protected bool m_bCapFirmwareSupport;
		/// <summary>SupportBuzzer</summary>
		protected bool m_bSupportBuzzer;
		/// <summary>XmlPortType</summary>
		protected int m_iXmlPortType;
		/// <summary>XmlSupportStats</summary>
		protected bool m_bXmlSupportStats;
		/// <summary>XmlJposCompatible</summary>
		protected int m_iXmlJposCompatible;
		/// <summary>XmlMemorySwitch</summary>
		protected int m_iXmlMemorySwitch;
		/// <summary>XmlOutputErrorOption</summary>
		protected int m_iXmlOutputErrorOption;
		/// <summary>XmlTwoByteCharacter</summary>
		protected int m_iXmlTwoByteCharacter;
		/// <summary>XmlTwoColor</summary>
		protected bool m_bXmlTwoColor;
		/// <summary>XmlCustom1Color</summary>
		protected int m_rgbXmlCustom1Color;
		/// <summary>XmlHalftone</summary>
		protected int m_iXmlHalftone;
		/// <summary>XmlUsedNVRAM</summary>
		protected bool m_bXmlUsedNVRAM;
		/// <summary>XmlSlpReverseEject</summary>
		protected bool m_bXmlSlpReverseEject;
		/// <summary>XmlUsedInterCharacterSet</summary>
		protected bool m_bXmlUsedInterCharacterSet;
		/// <summary>XmlSlipClampTime</summary>
		protected int m_iXmlSlipClampTime;
		/// <summary>XmlSupportFirmware</summary>
		protected bool m_bXmlSupportFirmware;
		/// <summary>FirmProgressRange</summary>
		protected int m_iXmlFirmProgressRange;
		/// <summary>FirmRecordLog</summary>
		protected bool m_bXmlFirmRecordLog;
		/// <summary>XmlFirmNotifyAllProgressEvents</summary>
		protected bool m_bXmlFirmNotifyAllProgressEvents;
		/// <summary>FirmLogFileName</summary>
		protected string m_strXmlFirmLogFileName;
		/// <summary>XmlFirmLogFileSize</summary>
		protected int m_iXmlFirmLogFileSize;
		/// <summary>XmlSupportBuzzer</summary>
		protected bool m_bXmlSupportBuzzer;
		/// <summary>XmlResAnalyzeClass</summary>
		protected string m_strXmlResAnalyzeClass;
		/// <summary>XmlOutputClass</summary>
		protected string m_strXmlOutputClass;
		/// <summary>XmlAsyncThreadClass</summary>
		protected string m_strXmlAsyncThreadClass;
		/// <summary>XmlExceptionClass</summary>
		protected string m_strXmlExceptionClass;
		/// <summary>XmlInitClass</summary>
		protected string m_strXmlInitClass;
		/// <summary>XmlCmdSetClass</summary>
		protected string m_strXmlCmdSetClass;
		/// <summary>XmlNormalClass</summary>
		protected string m_strXmlNormalClass;
		/// <summary>XmlTransClass</summary>
		protected string m_strXmlTransClass;
		/// <summary>XmlRotateClass</summary>
		protected string m_strXmlRotateClass;
		/// <summary>XmlPageModeClass</summary>
		protected string m_strXmlPageModeClass;
		/// <summary>XmlStatisticsClass</summary>
		protected string m_strXmlStatisticsClass;
		/// <summary>XmlFirmwareClass</summary>
		protected string m_strXmlFirmwareClass;
		/// <summary>XmlResAnalyzeClassAssem</summary>
		protected string m_strXmlResAnalyzeClassAssem;
		/// <summary>XmlOutputClassAssem</summary>
		protected string m_strXmlOutputClassAssem;
		/// <summary>XmlAsyncThreadClassAssem</summary>
		protected string m_strXmlAsyncThreadClassAssem;
		/// <summary>XmlExceptionClassAssem</summary>
		protected string m_strXmlExceptionClassAssem;
		/// <summary>XmlInitClassAssem</summary>
		protected string m_strXmlInitClassAssem;
		/// <summary>XmlCmdSetClassAssem</summary>
		protected string m_strXmlCmdSetClassAssem;
		/// <summary>XmlNormalClassAssem</summary>
		protected string m_strXmlNormalClassAssem;
		/// <summary>XmlTransClassAssem</summary>
		protected string m_strXmlTransClassAssem;
		/// <summary>XmlRotateClassAssem</summary>
		protected string m_strXmlRotateClassAssem;
		/// <summary>XmlPageModeClassAssem</summary>
		protected string m_strXmlPageModeClassAssem;
		/// <summary>XmlStatisticsClassAssem</summary>
		protected string m_strXmlStatisticsClassAssem;
		/// <summary>XmlFirmwareClassAssem</summary>
		protected string m_strXmlFirmwareClassAssem;
        /// <summary>CommonServiceHelper</summary>
        protected CommonServiceHelper m_objServiceHelper;
		/// <summary>BasePrinterInitialization</summary>
		protected BasePrinterInitialization m_objPrinterPreInit;
		/// <summary>m_bInitialized</summary>
		protected bool m_bInitialized;
		/// <summary>DuringDeviceEnabled</summary>
		protected bool m_bDuringDeviceEnabled;
		/// <summary>StatusUpdateDone</summary>
		protected bool m_bStatusUpdateDone;
		/// <summary>InitNotifyStatusUpdate</summary>
		protected bool m_bInitNotifyStatusUpdate;
		/// <summary>FNAのモジュール名</summary>
		protected const string FNA_MODULE_NAME = "CSjp_co_mivolix_upos_firm_FirmNativeAccess_1_11_9.dll";
		/// <summary>
		/// Unlike m_bCancelSlip, m_bClearError and m_bMelodyStop, this field and
		/// m_lStartTimeForCheck are not volatile, so a value written on one thread carries no
		/// visibility guarantee for a reader on another thread unless both go through a shared
		/// lock.
		/// </summary>
		protected int m_iCheckError;
		protected long m_lStartTimeForCheck;
		/// <summary>
		/// The extension-font values, from m_strXMLExFontCodePage down to m_strXMLExFontStation,
		/// are kept as strings as read, so any conversion to numbers or lists must happen where
		/// they are consumed, and an unset field stays null.
		/// </summary>
		protected string m_strXMLExFontCodePage;
		protected string m_strXMLExFontBaseLine;
		protected string m_strXMLExFontCount;
		protected string m_strXMLExFontHeight;
		protected string m_strXMLExFontWidht;
		protected string m_strXMLExFontLineFeed;
		protected string m_strXMLExFontRegistered;
		protected string m_strXMLExFontStation;
		/// <summary>ExtentionFontHelper</summary>
		protected ExtentionFontHelper m_objExFontHelper;
		/// <summary>GradationType</summary>
		protected int m_iGradationType;
		/// <summary>MelodyStop</summary>
		protected volatile bool m_bMelodyStop;
		/// <summary>PlayMelodyParameter1</summary>
		protected int[][] m_iMelodyParameter;
		/// <summary>IsFunction_USBSerialCompatible</summary>
		protected bool m_bIsFunction_USBSerialCompatible;
		/// <summary>USBSerialCompatible</summary>
		protected bool m_bUSBSerialCompatible;
		/// <summary>IsSlipRotateFontType</summary>
		protected bool m_bIsSlipRotateFontType;
		/// <summary>SlipRotateFontType</summary>
		protected int m_iSlipRotateFontType;
		/// <summary>EndorseFont</summary>
		protected bool m_bEndorseFont;
		/// <summary>BarCodeSymbology</summary>
		protected int m_iBarCodeSymbology;
		/// <summary>SelectRecFontAB</summary>
		protected int m_iSelectRecFontAB;
		/// <summary>OfflineCommandExecuteSetting</summary>
		protected bool m_bOfflineCommandExecuteSetting;
		/// <summary>OfflineCommandExecute</summary>
		protected bool m_bOfflineCommandExecute;
		/// <summary>SelectSlipPaperFunc</summary>
		protected bool m_bSelectSlipPaperFunc;
		/// <summary>DevelopmentStartTmp</summary>
		protected int m_iDevelopmentStartTmp;
		/// <summary>DefalutICSMatchingUnicodeModule</summary>
		protected bool m_bXMLDefalutICSMatchingUnicodeModule;
		/// <summary>CompactPrintMode</summary>
		protected int m_iXMLCode128CompactPrintMode;
		/// <summary>EnabledCode128Auto</summary>
		protected int m_iXMLEnabledCode128Auto;
		/// <summary>GS1128GSReplace</summary>
		protected bool m_bXMLGS1128GSReplace;
		/// <summary>QRCodeErrorCorrection</summary>
		protected int m_iXMLQRCodeErrorCorrection;
		/// <summary>HighQualityImagePrint</summary>
		protected bool m_bXMLHighQualityImagePrint;
		/// <summary>外字 ビットマップ番号 テーブル</summary>
		protected int[] m_aiXMLRelationKeycodeBitmapNumber;
		/// <summary>Unicode文字制御モジュール</summary>
		protected UnicodeCharacterControl m_objUnicodeCharacterControl;
		/// <summary>AztecCombactMode</summary>
		protected int m_iXMLAztecCombactMode;
		/// <summary>EJ対応かどうか</summary>
		protected bool m_bEJSupported;
		/// <summary>EJに書き込むか</summary>
		protected bool m_IsWriteToEJ;
        /// <summary>XmlMultiInterfacePrinting</summary>
        protected bool m_bXmlMultiInterfacePrinting;
        /// <summary>XmlPortControlFactoryClass</summary>
        protected string m_strXmlPortControlFactoryClass;
        /// <summary>XmlPortControlFactoryClassAssem</summary>
        protected string m_strXmlPortControlFactoryClassAssem;
        /// <summary>互換モードの場合：True/非互換モードの場合：False</summary>
        protected bool m_bCompatibleMode;
        /// <summary>ASB応答済かのフラグ</summary>
        protected int m_iASBResponse;
        /// <summary>Power切り替え応答済かのフラグ</summary>
        protected int m_iPowerResponse;
        /// <summary>PrinterStateCapStruct</summary>
        protected PrinterStateCapStruct m_objPrinterStateCapStruct;
        /// <summary>QRバーコードイメージ描画情報</summary>
        protected BarCodeImageStruct m_BarCodeImageStruct;

        #endregion

        #region 抽象メソッド

        /// <summary>
        /// コマンドインスタンスを生成する
        /// </summary>
        protected abstract void CreateCommandInstance();

        /// <summary>
        /// イメージコマンド構造体を生成する
        /// </summary>
        protected abstract void CreateImageCommandStruct();

        /// <summary>
        /// バーコードリストを設定する
        /// </summary>
        protected abstract void SetBarCodeList();

        /// <summary>
        /// 共通プロパティを初期化する
        /// </summary>
        protected abstract void InitializeCommonProperties();

        /// <summary>
        /// ジャーナルのプロパティを初期化する
        /// </summary>
        protected abstract void InitializeJournalProperties();

        /// <summary>
        /// レシートのプロパティを初期化する
        /// </summary>
        protected abstract void InitializeReceiptProperties();

        /// <summary>
        /// 伝票のプロパティを初期化する
        /// </summary>
        protected abstract void InitializeSlipProperties();

        // The model services of core v1_14_0001m (P20, T70II, P80, P60II) set their printing properties here,
        // after the station properties; the others have none to set.
        protected virtual void InitializePrintingProperties()
        {
        }

        /// <summary>
        /// 使用するコマンドを初期化する
        /// </summary>
        protected abstract void InitializeUsingCommand();

        /// <summary>
        /// プロパティを更新する
        /// </summary>
        protected abstract void UpdateProperties();

        /// <summary>
        /// 使用するコマンドを更新する
        /// </summary>
        protected abstract void UpdateUsingCommand();

        #endregion

        #region デバイス共通プロパティ

        /// <summary>
        /// PowerNotifyプロパティ
        /// </summary>
        public override PowerNotification PowerNotify
        {
            // This getter returns the base shim's copy and, unlike the other getters here, calls
            // no CheckOpen, so it can be read before the device is opened.
            get { return base.PowerNotify; }
            // The setter keeps two copies in step: the base value, which the getter returns, and
            // an int copy in m_objProperties, which the rest of the service reads. Writing to only
            // one of them would leave the two out of sync.
            set
            {
                base.PowerNotify = value;
                // The enum is stored as its int value, so code reading m_objProperties compares it
                // against the numeric PowerNotification values.
                m_objProperties.SetPowerNotify((int)value); 
            }
        }

		/// <summary>
		/// PowerStateプロパティ
		/// </summary>
		/// <returns>システムのパワー状態を返す</returns>
		public override PowerState PowerState
		{
            get
            {
                // CheckOpen throws if the device is not open. The state is stored as an int and
                // cast back to PowerState, and C# performs that cast without error even when the
                // int matches no defined member.
                CheckOpen();
                return (PowerState)m_objProperties.GetPowerState();
            }
		}

		/// <summary>
		/// OutputIDプロパティ
		/// </summary>
		/// <returns>最後に完了した出力の ID</returns>
		public override OposInt OutputId
		{
            get
            {
                // Only an open device is required, so the id of the last completed output can be
                // read after release or disable as well.
                CheckOpen();
                return m_objProperties.GetOutputID();
            }
		}

		/// <summary>
		/// DeviceEnabledプロパティ
		/// </summary>
		/// <returns>プリンターの可用性とデバイスへの送信データ処理を返す</returns>
		public override bool DeviceEnabled
		{
			get
			{
				// Reading needs only an open device; the value comes from the base shim, which the
				// setter below updates.
				CheckOpen();
                return base.DeviceEnabled;
			}
			set
			{
                // The whole enable/disable sequence runs under a lock on this instance, so it
                // cannot interleave with another DeviceEnabled set, or with any other code that
                // locks the same object, while the power check, counters and initialization are in
                // progress.
                lock (this)
                {
                    // Enabling or disabling requires the device to be both open and claimed;
                    // CheckOpenClaim throws otherwise, before any port access.
                    CheckOpenClaim();

                    jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

                    // DeviceEnable時の電源チェック
                    if (!m_bCompatibleMode)
                    {
                        try
                        {
                            // Power is checked only when enabling. Disabling never queries the
                            // port here, so a powered-off printer can still be disabled.
                            if (value)
                            {
                                int iPowerStatus = m_objPort.GetPowerStatus();
                                // When USB-serial compatibility is on, a status of 4 is rewritten
                                // to 3 and no longer counts as power off. For example, with
                                // m_bUSBSerialCompatible true and the port returning 4,
                                // iPowerStatus becomes 3, the test below fails, and enabling
                                // continues.
                                if (m_bUSBSerialCompatible && iPowerStatus == 4)
                                {
                                    iPowerStatus = 3;
                                }
                                // A status of 4 rejects the enable only while the device is still
                                // disabled. If it is already enabled, setting true again passes
                                // this check and stops at the unchanged-value return below.
                                if (iPowerStatus == 4
                                    && !base.DeviceEnabled)
                                {
                                    // The error code 2002 carried here is turned into a
                                    // PosControlException by the catch below that handles
                                    // PrinterStateException.
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                        }
                        catch (CommControlException ex)
                        {
                            // A communication failure counts as power off only when the device is
                            // not yet enabled and the message matches this exact text. Any other
                            // CommControlException is caught here without being rethrown, and the
                            // setter continues with the state change.
                            try
                            {
                                if (!base.DeviceEnabled
                                    && ex.Message == "Enpc response was incorrect.")
                                {
                                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                                }
                            }
                            catch (PrinterStateException pex)
                            {
                                // The inner catch converts the power-off PrinterStateException
                                // raised just above, because the outer catch for
                                // PrinterStateException does not see exceptions thrown from a
                                // sibling catch block.
                                throw m_objUPOSExceptionCreator.CreatePosControlException(pex, false);
                            }
                        }
                        catch (PrinterStateException pex1)
                        {
                            // A PrinterStateException from the status test in the try block is
                            // converted here through the exception creator, with false as its
                            // second argument, so the application receives a PosControlException.
                            throw m_objUPOSExceptionCreator.CreatePosControlException(pex1, false);
                        }
                    }
                    // An unchanged value returns here, after the power check but before any state
                    // is touched, so repeating the current value does not rerun initialization or
                    // DisableDevice.
                    if (base.DeviceEnabled == value)
                    {
                        return;
                    }

                    // DeviceEnable= currently State Change
                    base.DeviceEnabled = value;
                    // Clearing m_bStatusUpdateDone in compatible mode makes the device status be
                    // fetched again after this enable or disable.
                    if (m_bCompatibleMode)
                    {
                        // Device状態取得を再度行うように、フラグをクリア
                        m_bStatusUpdateDone = false;
                    }
                    if (value)
                    {
                        // Each enable resets m_bInitNotifyStatusUpdate, so the notification tied
                        // to the first status update after enabling can be sent again.
                        m_bInitNotifyStatusUpdate = false;
                        // The init object is told which service owns it on every enable. The null
                        // test guards only this call; the non-compatible path below goes on to
                        // call m_objPrinterInit directly.
                        if (m_objPrinterInit != null)
                        {
                            m_objPrinterInit.Set_service(this);
                        }
                        // In non-compatible mode the response listener is registered before
                        // initialization begins, so it is already in place when InitializeDevice
                        // sends its commands and responses start arriving.
                        if (!m_bCompatibleMode)
                        {
                            // Response analysis object to register a listener.
                            m_objResponseAnalyzer.AddPrinterResponseListener(new NotifyPrinterResponse(NotifyPrinterResponse), true);
                            // Create output object
                            CreateOutputInstance();
                            // m_bDuringDeviceEnabled is set before the initialization branch and
                            // is not cleared anywhere in this setter, so other code can see that
                            // an enable has started.
                            m_bDuringDeviceEnabled = true;
                            if (!m_bInitialized)
                            {
                                //初期化処理中

                                //初期化シーケンスを開始
                                int iResetCounter = m_objPrinterInit.GetResetCounter();
                                // The next sequence number is one past the counter held by the
                                // init object, and it is shared by the analyzer, the two member
                                // copies and the init calls. For example, if GetResetCounter
                                // returns 5, then SetPowerCounter(6), m_iResetCounter = 6,
                                // m_iClaimResetCounter = 6 and InitializeDevice(6) all use 6,
                                // which lets a response be matched to this sequence.
                                iResetCounter++;
                                m_objResponseAnalyzer.SetPowerCounter(iResetCounter);
                                m_iResetCounter = iResetCounter; //On状態で通知されているPowerCounterをメンバに保持
                                m_iClaimResetCounter = m_iResetCounter;

                                // The sequence is started with the same counter that was just
                                // given to the analyzer; changing one without the other would
                                // break the matching of responses to this sequence.
                                m_objPrinterInit.InitializeDevice(iResetCounter);
                                // Unless the progress check for this counter returns 2, the helper
                                // is told that initialization is running and state confirmation
                                // starts for the same counter. When it returns 2, both
                                // notifications are skipped.
                                if (m_objPrinterInit.CheckInitializeProgress(iResetCounter) != 2)
                                {
                                    m_objServiceHelper.NotifyInitialization(true, iResetCounter);
                                    m_objConfirmState.StartInitialize(iResetCounter);
                                }
                                // m_bInitialized is read again because InitializeDevice and the
                                // notifications above may have changed it. If it is now true, the
                                // setter ends without calling DeviceStatusUpdate or EnableDevice.
                                if (!m_bInitialized)
                                {
                                    try
                                    {
                                        // Any exception from CheckInitialized is discarded, so a
                                        // failed check does not undo the enable that has already
                                        // been written to base.DeviceEnabled.
                                        CheckInitialized();
                                    }
                                    catch (Exception)
                                    {
                                        //判定条件に該当した場合、状態監視は継続する
                                    }
                                    // The setter returns after the status update, so EnableDevice
                                    // is not called on this path while initialization is still
                                    // pending.
                                    DeviceStatusUpdate();
                                    return;
                                }
                            }
                            else
                            {
                                // When the device was initialized by an earlier enable, the init
                                // sequence is skipped and EnableDevice completes the enable
                                // directly.
                                EnableDevice();
                                return;
                            }
                        }
                        else if (m_bCompatibleMode)
                        {
                            // Compatible mode registers no listener, creates no output object and
                            // runs no init sequence; EnableDevice does all of the enabling work.
                            EnableDevice();
                            return;
                        }
                    }
                    else
                    {
                        // Disabling reaches DisableDevice only after base.DeviceEnabled has
                        // already been set to false above.
                        DisableDevice();
                    }
                }
            }
		}

		/// <summary>
		/// CapCharacterSetプロパティ
		/// </summary>
		/// <returns>コードページ機能を返す</returns>
		public override CharacterSetCapability CapCharacterSet
		{
            get
            {
                // Like the other capability getters, this one needs only an open device, not a
                // claim or enable, so applications can query capabilities before claiming.
                CheckOpen();
                return (CharacterSetCapability)m_objProperties.GetCapCharacterSet();
            }
		}

		/// <summary>
		/// CapConcurrentJrnRecプロパティ
		/// </summary>
		/// <returns>ジャーナル、レシート印刷をデバイス側で並行して印刷実行可能かどうか</returns>
		public override bool CapConcurrentJrnRec
		{
            get
            {
                CheckOpen();
                // Capability flags are read from the property store on every call; nothing is
                // cached in this class.
                return m_objProperties.GetCapConcurrentJrnRec();
            }
		}

		/// <summary>
		/// CapConcurrentJrnSlpプロパティ
		/// </summary>
		/// <returns>ジャーナル、伝票印刷をデバイス側で並行して印刷実行可能かどうか</returns>
		public override bool CapConcurrentJrnSlp
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentJrnSlp();
            }
		}

		/// <summary>
		/// CapConcurrentRecSlpプロパティ
		/// </summary>
		/// <returns>レシート、伝票印刷をデバイス側で並行して印刷実行可能かどうか</returns>
		public override bool CapConcurrentRecSlp
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapConcurrentRecSlp();
            }
		}

		/// <summary>
		/// CapCoverSensorプロパティ
		/// </summary>
		/// <returns>装置のカバーが開いたことを感じている機能を返す</returns>
		public override bool CapCoverSensor
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapCoverSensor();
            }
		}
		
		/// <summary>
		/// CapMapCharacterSetプロパティ
		/// </summary>
		/// <returns>MapCharacterSet機能を返す</returns>
		public override bool CapMapCharacterSet
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapMapCharacterSet();
            }
		}

		/// <summary>
		/// CapTransactionプロパティ
		/// </summary>
		/// <returns>トランザクションモードをサポートしているかどうか</returns>
		public override bool CapTransaction
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapTransaction();
            }
		}

		/// <summary>
		/// CapRecMarkFeedプロパティ
		/// </summary>
		/// <returns>レシート印刷のマークフィード機能を返す</returns>
		public override PrinterMarkFeeds CapRecMarkFeed
		{
            get
            {
                CheckOpen();
                return (PrinterMarkFeeds)m_objProperties.GetCapRecMarkFeed();
            }
		}

		/// <summary>
		/// CapRecPaperCutプロパティ
		/// </summary>
		/// <returns>レシート印刷でカッターによりpaper cut可能かどうか</returns>
		public override bool CapRecPaperCut
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapRecPapercut();
            }
		}

		/// <summary>
		/// CapRecStampプロパティ
		/// </summary>
		/// <returns>レシートスタンプ印刷が制御できるかどうか</returns>
		public override bool CapRecStamp
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapRecStamp();
            }
		}

		/// <summary>
		/// CapSlpBothSidesPrintプロパティ
		/// </summary>
		/// <returns>伝票の両面印刷を行うことができるかどうか</returns>
		public override bool CapSlpBothSidesPrint
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapSlpBothSidesPrint();
            }
		}

		/// <summary>
		/// CapSlpFullSlipプロパティ
		/// </summary>
		/// <returns>伝票印刷におけるベースライン位置設定が印字幅のスワップまでが可能かどうか</returns>
		public override bool CapSlpFullSlip
		{
            get
            {
                CheckOpen();
                bool blRet = m_objProperties.GetCapSlpFullslip();
                // When the slip selection is 3, full-slip support is reported as false whatever
                // the stored capability says. For example, a stored true together with selection 3
                // returns false. SlpMaxLines depends on this result.
                if (3 == m_objProperties.GetSlipSelection())
                {
                    blRet = false;
                }
                return blRet;
            }
		}

		/// <summary>
		/// CapStatisticsReportingプロパティ
		/// </summary>
		/// <returns>統計情報報告サービスが実装されているかどうか</returns>
		public override bool CapStatisticsReporting
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapStatisticsReporting();
            }
		}

		/// <summary>
		/// CapUpdateStatisticsプロパティ
		/// </summary>
		/// <returns>統計情報管理サービスが実装されているかどうか</returns>
		public override bool CapUpdateStatistics
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCapUpdateStatistics();
            }
		}

		/// <summary>
		/// AsyncModeプロパティ
		/// </summary>
		/// <returns>非同期モードで印刷するかどうか</returns>
		public override bool AsyncMode
		{
			get
			{
                CheckOpen();
                // AsyncMode only reads and writes the property store; the setter below also needs
                // only an open device.
                return m_objProperties.GetAsyncMode();
            }
			set
			{
                CheckOpen();
                m_objProperties.SetAsyncMode(value);
            }
		}

		/// <summary>
		/// CartridgeNotifyプロパティ
		/// </summary>
		/// <returns>通知処理の開始・終了を設定する</returns>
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
                // The notification mode can change only while the device is disabled; when
                // enabled, the setter throws with the not-ready status category and leaves the
                // stored value unchanged.
                if (base.DeviceEnabled == true)
                {
                    //Enabled状態時
                    throw new PosControlException("Enable state.", ErrorCode.Illegal, e_CATEGORY_STATUS.UPOS_CS_NOT_STATUS_READY);
                }

                int iBuff = (int)value;
                // Disabled is stored without further checks. Enabled is accepted only if at least
                // one of the journal, receipt or slip cartridge sensor capabilities is not None;
                // the slip one follows the current slip selection. Any other value is rejected as
                // an illegal parameter.
                if ((int)PrinterCartridgeNotify.Disabled != iBuff)
                {
                    if ((int)PrinterCartridgeNotify.Enabled == iBuff)
                    {
                        //交換センサ無し
                        if (CapJrnCartridgeSensor == PrinterCartridgeSensors.None
                            && CapRecCartridgeSensor == PrinterCartridgeSensors.None
                            && CapSlpCartridgeSensor == PrinterCartridgeSensors.None)
                        {
                            throw new PosControlException("There is no function.", ErrorCode.Illegal, e_CATEGORY_ESBC.UPOS_E_NOHARDWARE);
                        }
                    }
                    else
                    {
                        //引数不正
                        throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, e_CATEGORY_ESBC.UPOS_E_ILLEGAL);
                    }
                }

				// The value is stored only after every check has passed, so a rejected value
				// leaves the previous setting in place.
				m_objProperties.SetCartridgeNotify((int)value);
			}

		}

		/// <summary>
		/// CharacterSetプロパティ
		/// </summary>
		/// <returns>現在の漢字モデルの文字コードセットを読み取る</returns>
		public override OposInt CharacterSet
		{
			get
			{
                // Reading and writing CharacterSet require the device to be open, claimed and
                // enabled.
                CheckOpenClaimEnable();
                return m_objProperties.GetCharacterSet();
			}
			set
			{
                CheckOpenClaimEnable();

                //前に保持しているCharacterSetがUnicodeかどうかを保持
                bool blCodeChangeFlag = false;
				if ((e_character_set.UPOS_CS_UNICODE == m_objProperties.GetCharacterSet())
					|| (e_character_set.UPOS_CS_UNICODE_RAW == m_objProperties.GetCharacterSet()))
				{
					blCodeChangeFlag = true;
				}

                bool blParamOK = false;
				// The new value must appear in CharacterSetList, which is searched linearly; a
				// value that is not listed throws an illegal-parameter error before anything is
				// stored.
				OposInt[] iCsList = CharacterSetList;
				for (int i = 0; i < iCsList.Length; i++)
				{
					if (iCsList[i] == value)
                    {
						blParamOK = true;
						break;
					}
				}
                if (!blParamOK)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, e_CATEGORY_ESBC.UPOS_E_ILLEGAL);
                }

                // The property store is updated before the printer setting, so the stored value is
                // already changed by the time the calls below run.
                m_objProperties.SetCharacterSet(value); //internalに保持

				// Selecting either Unicode set passes that value to SetCharacterTableForUnicode
				// and passes -1 to SetKanjiModeForUnicode.
				if ((value == e_character_set.UPOS_CS_UNICODE)
					|| (value == e_character_set.UPOS_CS_UNICODE_RAW))
				{
					m_objPrinterSetting.SetCharacterTableForUnicode(value);
					m_objPrinterSetting.SetKanjiModeForUnicode(-1);
				}
				else
				{
					// Moving from a Unicode set to a listed non-Unicode set resets the Unicode
					// character table with 65535. Moving between two non-Unicode sets leaves the
					// printer setting untouched.
					if (blCodeChangeFlag)
					{
						m_objPrinterSetting.SetCharacterTableForUnicode(65535);
					}
				}
			}
		}

		/// <summary>
		/// CharacterSetListプロパティ
		/// </summary>
		/// <returns>サポートするコードページを返す</returns>
		public override OposInt[] CharacterSetList
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetCharacterSetList();
            }
		}

		/// <summary>
		/// CoverOpenプロパティ
		/// </summary>
		/// <returns>カバーの状態が開であるかどうかを返す</returns>
		public override bool CoverOpen
		{
            get
            {
                // Cover state is live device state, so it needs open, claim and enable, unlike the
                // capability getters.
                CheckOpenClaimEnable();
                return m_objProperties.GetCoverOpen();
            }
		}

		/// <summary>
		/// ErrorLevelプロパティ
		/// </summary>
		/// <returns>エラーの状態を返す</returns>
		public override PrinterErrorLevel ErrorLevel
		{
            get
            {
                CheckOpen();
                // ErrorLevel, ErrorStation and ErrorString need only an open device, so the last
                // error can still be read after the device is disabled.
                return (PrinterErrorLevel)m_objProperties.GetErrorLevel();
            }
		}

		/// <summary>
		/// ErrorStationプロパティ
		/// </summary>
		/// <returns>エラーの発生した UPOS_S_ ステーション</returns>
		public override PrinterStation ErrorStation
		{
            get
            {
                CheckOpen();
                return (PrinterStation)m_objProperties.GetErrorStation();
            }
		}

		/// <summary>
		/// ErrorStringプロパティ
		/// </summary>
		/// <returns>エラーの内容を表す文字列</returns>
		public override string ErrorString
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetErrorString();
            }
		}

		/// <summary>
		/// FlagWhenIdleプロパティ
		/// </summary>
		/// <returns>デバイスが用意状態になったときに、Status Update イベントの発行を指示するフラグ</returns>
		public override bool FlagWhenIdle
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetFlagWhenIdle();
            }
			set
			{
                // Setting needs only an open device, so the flag can be armed before enabling.
                CheckOpen();

                // Comparing with the current value means the event helper runs only on a real
                // change; setting the same value twice fires nothing.
                if (FlagWhenIdle == value)
                {
                    return;
                }

                // The new value is stored before FireFlagWhenIdleEvent runs, so code reached from
                // that call reads the updated flag.
                m_objProperties.SetFlagWhenIdle(value);

                FireFlagWhenIdleEvent(value);
            }
		}

		/// <summary>
		/// FontTypefaceListプロパティ
		/// </summary>
		/// <returns>サポートするフォントパターンリスト</returns>
		public override string[] FontTypefaceList
		{
            get
            {
                CheckOpen();
                // A shallow copy of the array is returned, so a caller that replaces elements does
                // not change the list kept in the property store; the strings themselves are
                // immutable.
                return (string[])m_objProperties.GetFontTypefaceList().Clone();
            }
		}

		/// <summary>
		/// MapCharacterSetプロパティ
		/// </summary>
		/// <returns>MapMode で指定された文字をMap(対応文字と判断)させるか</returns>
		public override bool MapCharacterSet
		{
            get
            {
                CheckOpen();
                return m_objProperties.GetMapCharacterSet();
            }
			set
			{
                // Setting false is always accepted. Setting true is rejected with a no-hardware
                // error when CapMapCharacterSet is false.
                CheckOpen();
                //CapMapCharacterSet=fales時にMapCharacterSetをtrueにしようとするとエラー
                if (CapMapCharacterSet == false && value == true)
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, e_CATEGORY_ESBC.UPOS_E_NOHARDWARE);
                }

				m_objProperties.SetMapCharacterSet(value);
			}
		}

		/// <summary>
		/// MapModeプロパティ
		/// </summary>
		/// <returns>MapCharacterSet が True の時のコードページマップモードを返す</returns>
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
                //有効引数以外はエラー
                int iBuff = (int)value;
                // Only the four mapping units dots, English, metric and twips are accepted; any
                // other integer cast to MapMode is rejected before it is stored.
                if (iBuff != e_MAPMODE.UPOS_MM_DOTS
                    && iBuff != e_MAPMODE.UPOS_MM_ENGLISH
                    && iBuff != e_MAPMODE.UPOS_MM_METRIC
                    && iBuff != e_MAPMODE.UPOS_MM_TWIPS)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, e_CATEGORY_ESBC.UPOS_E_ILLEGAL);
                }

				m_objProperties.SetMapMode((int)value);
			}
		}

		/// <summary>
		/// RecLinesToPaperCutプロパティ
		/// </summary>
		/// <returns>カッターがレシート位置にある時の、プリンタ挿入部から印刷ヘッドまでの行数を返す</returns>
		public override OposInt RecLinesToPaperCut
		{
            get
            {
                // The enable check runs first, then ConfirmStation checks the receipt station, and
                // only then is the stored line count returned.
                CheckOpenClaimEnable();
                ConfirmStation(e_Station.UPOS_S_RECEIPT);
                return m_objProperties.GetRecLinesToPaperCut();
            }
		}

		/// <summary>
		/// RotateSpecialプロパティ
		/// </summary>
		/// <returns>スリップ印刷での印字回転を返す</returns>
		public override Rotation RotateSpecial
		{
            get
            {
                CheckOpen();
                return (Rotation)m_objProperties.GetRotateSpecial();
            }
			set
			{
                // Only an open device is checked directly, but the rotation list read below also
                // runs ConfirmStation for the receipt station, so that station must pass that
                // check for the setter to succeed.
                CheckOpen();

                //整合性チェック
                Rotation[] abyUposValue = RecBarCodeRotationList;
                // The requested rotation must appear in the receipt barcode rotation list; a value
                // outside it throws a no-hardware error and the stored value is kept.
                bool blNotSupportrotation = true;
                for (int i = 0; i < abyUposValue.Length; i++)
                {
                    if (value == abyUposValue[i])
                    {
                        blNotSupportrotation = false;
                        break;
                    }
                }
                if (blNotSupportrotation)
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, e_CATEGORY_ESBC.UPOS_E_NOHARDWARE);
                }
                //整合性チェック

                m_objProperties.SetRotateSpecial((int)value);
            }
		}

		/// <summary>
		/// SlpLinesNearEndToEndプロパティ
		/// </summary>
		/// <returns>印刷ヘッド位置からスリップ紙の排紙口までの距離を返す</returns>
		public override OposInt SlpLinesNearEndToEnd
		{
            get
            {
                CheckOpenClaimEnable();
                // The slip selection is read and then ConfirmStation checks the slip station
                // before the stored distance is returned.
                int iSlipSelection = m_objProperties.GetSlipSelection();
                ConfirmStation(e_Station.UPOS_S_SLIP);
                return m_objProperties.GetSlpLinesNearEndToEnd();
            }
		}

		/// <summary>
		/// SlpMaxLinesプロパティ
		/// </summary>
		/// <returns>スリップ紙用紙での最大印刷行数を返す</returns>
		public override OposInt SlpMaxLines
		{
            get
            {
                CheckOpenClaimEnable();
                ConfirmStation(e_Station.UPOS_S_SLIP);

                // When full-slip support is reported, the maximum is returned as 0 and the stored
                // value is ignored. With slip selection 3, CapSlpFullSlip is false, so the stored
                // line count is returned instead.
                if (CapSlpFullSlip)
                {
                    //最大行数取得不可の場合、0を返す
                    return 0;
                }

                return m_objProperties.GetSlpMaxLines();
            }
		}

		/// <summary>
		/// SlpPrintSideプロパティ
		/// </summary>
		/// <returns>スリップ紙の印刷状態を提供する。</returns>
		public override PrinterSide SlpPrintSide
		{
            get
            {
                // Slip print side needs open, claim and enable, and then a passing slip station
                // check.
                CheckOpenClaimEnable();
                ConfirmStation(e_Station.UPOS_S_SLIP);
                return (PrinterSide)m_objProperties.GetSlpPrintSide();
            }
		}

		/// <summary>
		/// CapJrn2Colorプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で2色印刷可能かどうか</returns>
		public override bool CapJrn2Color
		{
            get
            {
                // Journal and receipt capability getters pass a fixed station constant, while the
                // slip getters pass the slip selection instead.
                CheckOpen();
                return GetCap2Color(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRec2Colorプロパティ
		/// </summary>
		/// <returns>レシート印刷で2色印刷可能かどうか</returns>
		public override bool CapRec2Color
		{
            get
            {
                CheckOpen();
                return GetCap2Color(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlp2Colorプロパティ
		/// </summary>
		/// <returns>伝票印刷で2色印刷可能かどうか</returns>
		public override bool CapSlp2Color
		{
            get
            {
                CheckOpen();
                // The current slip selection is used as the station code, so the answer follows
                // whichever slip station is selected.
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCap2Color(iSlipSelection);
            }
		}

		/// <summary>
		/// CapRecBarCodeプロパティ
		/// </summary>
		/// <returns>レシート印刷でバーコード印刷ができるかどうか</returns>
		public override bool CapRecBarCode
		{
            get
            {
                CheckOpen();
                return GetCapBarCode(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpBarCodeプロパティ
		/// </summary>
		/// <returns>伝票印刷でバーコードが印刷できるかどうか</returns>
		public override bool CapSlpBarCode
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapBarCode(iSlipSelection);
            }
		}

		/// <summary>
		/// CapRecBitmapプロパティ
		/// </summary>
		/// <returns>レシート印刷でビットマッププリントが実行できるかどうか</returns>
		public override bool CapRecBitmap
		{
            get
            {
                CheckOpen();
                return GetCapBitmap(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpBitmapプロパティ
		/// </summary>
		/// <returns>伝票印刷でビットマッププリントが実行できるかどうか</returns>
		public override bool CapSlpBitmap
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapBitmap(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnBoldプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で太文字印刷ができるかどうか</returns>
		public override bool CapJrnBold
		{
            get
            {
                CheckOpen();
                return GetCapBold(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecBoldプロパティ
		/// </summary>
		/// <returns>レシート印刷で太文字印刷ができるかどうか</returns>
		public override bool CapRecBold
		{
            get
            {
                CheckOpen();
                return GetCapBold(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpBoldプロパティ
		/// </summary>
		/// <returns>伝票印刷で太文字印刷ができるかどうか</returns>
		public override bool CapSlpBold
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapBold(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnCartridgeSensorプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で交換設備状態が取得可能かどうか</returns>
		public override PrinterCartridgeSensors CapJrnCartridgeSensor
		{
            get
            {
                CheckOpen();
                // The helper returns an int that is cast to the sensor enum; CartridgeNotify tests
                // the three sensor getters together against None.
                return (PrinterCartridgeSensors)GetCapCartridgeSensor(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecCartridgeSensorプロパティ
		/// </summary>
		/// <returns>レシートで交換設備状態が取得可能かどうか</returns>
		public override PrinterCartridgeSensors CapRecCartridgeSensor
		{
            get
            {
                CheckOpen();
                return (PrinterCartridgeSensors)GetCapCartridgeSensor(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpCartridgeSensorプロパティ
		/// </summary>
		/// <returns>伝票で交換装置状態が取得可能かどうか</returns>
		public override PrinterCartridgeSensors CapSlpCartridgeSensor
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return (PrinterCartridgeSensors)GetCapCartridgeSensor(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnColorプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で制御可能な印刷色を返す</returns>
		public override PrinterColors CapJrnColor
		{
            get
            {
                CheckOpen();
                // The color capability is returned as the int from GetCapColor cast to
                // PrinterColors, so combined flag values pass through unchanged.
                return (PrinterColors)GetCapColor(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecColorプロパティ
		/// </summary>
		/// <returns>レシート印刷で制御可能な印刷色を返す</returns>
		public override PrinterColors CapRecColor
		{
            get
            {
                CheckOpen();
                return (PrinterColors)GetCapColor(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpColorプロパティ
		/// </summary>
		/// <returns>伝票印刷で制御可能な印刷色を返す</returns>
		public override PrinterColors CapSlpColor
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return (PrinterColors)GetCapColor(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnDHighプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で倍高印刷が制御できるかどうか</returns>
		public override bool CapJrnDHigh
		{
            get
            {
                CheckOpen();
                return GetCapDHigh(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecDHighプロパティ
		/// </summary>
		/// <returns>レシート印刷で倍高印刷が制御できるかどうか</returns>
		public override bool CapRecDHigh
		{
            get
            {
                CheckOpen();
                return GetCapDHigh(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpDHighプロパティ
		/// </summary>
		/// <returns>伝票印刷で倍高印刷が制御できるかどうか</returns>
		public override bool CapSlpDHigh
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapDHigh(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnDWideプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で倍幅印刷が制御できるかどうか</returns>
		public override bool CapJrnDWide
		{
            get
            {
                CheckOpen();
                return GetCapDWide(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecDWideプロパティ
		/// </summary>
		/// <returns>レシート印刷で倍幅印刷が制御できるかどうか</returns>
		public override bool CapRecDWide
		{
            get
            {
                CheckOpen();
                return GetCapDWide(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpDWideプロパティ
		/// </summary>
		/// <returns>伝票印刷で倍幅印刷が制御できるかどうか</returns>
		public override bool CapSlpDWide
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapDWide(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnDWideDHighプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で倍幅倍高印刷が制御できるかどうか</returns>
		public override bool CapJrnDWideDHigh
		{
            get
            {
                CheckOpen();
                return GetCapDWideDHigh(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecDWideDHighプロパティ
		/// </summary>
		/// <returns>レシート印刷で倍幅・倍高印刷が制御できるかどうか</returns>
		public override bool CapRecDWideDHigh
		{
            get
            {
                CheckOpen();
                return GetCapDWideDHigh(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpDWideDHighプロパティ
		/// </summary>
		/// <returns>伝票印刷で倍幅・倍高印刷が制御できるかどうか</returns>
		public override bool CapSlpDWideDHigh
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapDWideDHigh(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnEmptySensorプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で用紙なしセンサーが実装されているかどうか</returns>
		public override bool CapJrnEmptySensor
		{
            get
            {
                CheckOpen();
                return GetCapEmptySensor(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecEmptySensorプロパティ
		/// </summary>
		/// <returns>レシート印刷で用紙なしセンサーが実装されているかどうか</returns>
		public override bool CapRecEmptySensor
		{
            get
            {
                CheckOpen();
                return GetCapEmptySensor(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpEmptySensorプロパティ
		/// </summary>
		/// <returns>伝票印刷で用紙なしセンサーが実装されているかどうか</returns>
		public override bool CapSlpEmptySensor
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapEmptySensor(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnItalicプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で斜体文字印刷が制御できるかどうか</returns>
		public override bool CapJrnItalic
		{
            get
            {
                CheckOpen();
                return GetCapItalic(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecItalicプロパティ
		/// </summary>
		/// <returns>レシート印刷で斜体文字印刷が制御できるかどうか</returns>
		public override bool CapRecItalic
		{
            get
            {
                CheckOpen();
                return GetCapItalic(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpItalicプロパティ
		/// </summary>
		/// <returns>伝票印刷で斜体文字印刷が制御できるかどうか</returns>
		public override bool CapSlpItalic
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapItalic(iSlipSelection);
            }
		}

		/// <summary>
		/// CapRecLeft90プロパティ
		/// </summary>
		/// <returns>レシート印刷で文字や文字列の左方90°回転が可能かどうか</returns>
		public override bool CapRecLeft90
		{
            get
            {
                CheckOpen();
                return GetCapLeft90(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpLeft90プロパティ
		/// </summary>
		/// <returns>伝票印刷で文字や文字列の左方90°回転が可能かどうか</returns>
		public override bool CapSlpLeft90
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapLeft90(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnNearEndSensorプロパティ
		/// </summary>
		/// <returns>ジャーナルで用紙ニアエンドセンサーが実装されているかどうか</returns>
		public override bool CapJrnNearEndSensor
		{
            get
            {
                CheckOpen();
                return GetCapNearEndSensor(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecNearEndSensorプロパティ
		/// </summary>
		/// <returns>レシートで用紙ニアエンドセンサーが実装されているかどうか</returns>
		public override bool CapRecNearEndSensor
		{
            get
            {
                CheckOpen();
                return GetCapNearEndSensor(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpNearEndSensorプロパティ
		/// </summary>
		/// <returns>伝票で用紙ニアエンドセンサーが実装されているかどうか</returns>
		public override bool CapSlpNearEndSensor
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapNearEndSensor(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnPresentプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で用紙の存在を感知する機能を返す</returns>
		public override bool CapJrnPresent
		{
            get
            {
                CheckOpen();
                return GetCapPresent(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecPresentプロパティ
		/// </summary>
		/// <returns>レシート印刷で用紙の存在を感知する機能を返す</returns>
		public override bool CapRecPresent
		{
            get
            {
                CheckOpen();
                return GetCapPresent(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpPresentプロパティ
		/// </summary>
		/// <returns>伝票印刷で用紙の存在を感知する機能を返す</returns>
		public override bool CapSlpPresent
		{
            get
            {
                CheckOpen();
                // Unlike the other slip capability getters, this one passes the fixed slip
                // constant rather than the slip selection, so the result does not follow the
                // selected slip station.
                return GetCapPresent(e_cap_station_function.UPOS_PRINTER_SLIP);
            }
		}

		/// <summary>
		/// CapRecRight90プロパティ
		/// </summary>
		/// <returns>レシート印刷で右方90°回転が可能かどうか</returns>
		public override bool CapRecRight90
		{
            get
            {
                CheckOpen();
                return GetCapRight90(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpRight90プロパティ
		/// </summary>
		/// <returns>伝票印刷で右方90°回転が可能かどうか</returns>
		public override bool CapSlpRight90
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapRight90(iSlipSelection);
            }
		}

		/// <summary>
		/// CapRecRotate180プロパティ
		/// </summary>
		/// <returns>レシート印刷で180°回転が可能かどうか</returns>
		public override bool CapRecRotate180
		{
            get
            {
                CheckOpen();
                return GetCapRotate180(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpRotate180プロパティ
		/// </summary>
		/// <returns>伝票印刷で180°回転が可能かどうか</returns>
		public override bool CapSlpRotate180
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapRotate180(iSlipSelection);
            }
		}

		/// <summary>
		/// CapJrnUnderlineプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で文字印刷においてアンダーライン指定可能かどうか</returns>
		public override bool CapJrnUnderline
		{
            get
            {
                CheckOpen();
                return GetCapUnderline(e_cap_station_function.UPOS_PRINTER_JOURNAL);
            }
		}

		/// <summary>
		/// CapRecUnderlineプロパティ
		/// </summary>
		/// <returns>レシート印刷で文字印刷においてアンダーライン指定可能かどうか</returns>
		public override bool CapRecUnderline
		{
            get
            {
                CheckOpen();
                return GetCapUnderline(e_cap_station_function.UPOS_PRINTER_RECEIPT);
            }
		}

		/// <summary>
		/// CapSlpUnderlineプロパティ
		/// </summary>
		/// <returns>伝票印刷で文字印刷においてアンダーライン指定可能かどうか</returns>
		public override bool CapSlpUnderline
		{
            get
            {
                CheckOpen();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                return GetCapUnderline(iSlipSelection);
            }
		}

		/// <summary>
		/// RecBarCodeRotationListプロパティ
		/// </summary>
		/// <returns>レシート印刷でバーコードを回転できる回転配列を返す。</returns>
		public override Rotation[] RecBarCodeRotationList
		{
            get
            {
                CheckOpen();
                // ConfirmStation runs before the list is built, so a receipt station that fails
                // the check throws rather than returning an empty list.
                ConfirmStation(e_Station.UPOS_S_RECEIPT);
                // The helper returns a raw array that ConvertArrayToRotationList turns into
                // Rotation values; the RotateSpecial setter checks its values against this list.
                return ConvertArrayToRotationList(GetBarCodeRotationList(e_Station.UPOS_S_RECEIPT));
            }
		}

		/// <summary>
		/// SlpBarCodeRotationListプロパティ
		/// </summary>
		/// <returns>伝票印刷でバーコードを回転できる回転配列を返す</returns>
		public override Rotation[] SlpBarCodeRotationList
		{
            get
            {
                CheckOpen();

                // The slip selection is read before the station check and is then passed as the
                // station code, so the list follows the selected slip station.
                int iSlipSelection = m_objProperties.GetSlipSelection();

                ConfirmStation(e_Station.UPOS_S_SLIP);
                return ConvertArrayToRotationList(GetBarCodeRotationList(iSlipSelection));
            }
		}

		/// <summary>
		/// RecBitmapRotationListプロパティ
		/// </summary>
		/// <returns>レシート印刷でビットマップを回転できる回転配列を返す</returns>
		public override Rotation[] RecBitmapRotationList
		{
            get
            {
                CheckOpen();
                ConfirmStation(e_Station.UPOS_S_RECEIPT);
                return ConvertArrayToRotationList(GetBitmapRotationList(e_Station.UPOS_S_RECEIPT));
            }
		}

		/// <summary>
		/// SlpBitmapRotationListプロパティ
		/// </summary>
		/// <returns>伝票印刷でビットマップを回転できる回転配列を返す</returns>
		public override Rotation[] SlpBitmapRotationList
		{
            get
            {
                CheckOpen();

                // As in SlpBarCodeRotationList, the station check uses the fixed slip station
                // while the list itself is built for the selected slip station.
                int iSlipSelection = m_objProperties.GetSlipSelection();

                ConfirmStation(e_Station.UPOS_S_SLIP);
                return ConvertArrayToRotationList(GetBitmapRotationList(iSlipSelection));
            }
		}

		/// <summary>
		/// JrnCartridgeStateプロパティ
		/// </summary>
		/// <returns>ジャーナルで交換装置の装着状態を返す</returns>
		public override PrinterCartridgeStates JrnCartridgeState
		{
            get
            {
                // Cartridge states need open, claim and enable but, unlike the current-cartridge
                // properties, no ConfirmStation check.
                CheckOpenClaimEnable();
                return (PrinterCartridgeStates)GetCartridgeState(e_Station.UPOS_S_JOURNAL);
			}
		}

		/// <summary>
		/// RecCartridgeStateプロパティ
		/// </summary>
		/// <returns>レシートで交換装置の装着状態を返す</returns>
		public override PrinterCartridgeStates RecCartridgeState
		{
            get
            {
                CheckOpenClaimEnable();
                return (PrinterCartridgeStates)GetCartridgeState(e_Station.UPOS_S_RECEIPT);
			}
		}

		/// <summary>
		/// SlpCartridgeStateプロパティ
		/// </summary>
		/// <returns>伝票で交換装置の装着状態を返す</returns>
		public override PrinterCartridgeStates SlpCartridgeState
		{
            get
            {
                CheckOpenClaimEnable();
                return (PrinterCartridgeStates)GetCartridgeState(e_Station.UPOS_S_SLIP);
			}
		}

		/// <summary>
		/// JrnCurrentCartridgeプロパティ
		/// </summary>
		/// <returns>ジャーナル印刷で使用するカートリッジの現在の印字色を返す。
		/// <br />単色プリンターの場合は、UPOS_PCR_NONEを返す。
		/// </returns>
		public override PrinterColors JrnCurrentCartridge
		{
			get
			{
                CheckOpenClaimEnable();
                // The getter and the setter both check enable state first and then the journal
                // station, so either one throws when the journal station fails ConfirmStation.
                ConfirmStation(e_Station.UPOS_S_JOURNAL);
                return (PrinterColors)GetCurrentCartridge(e_Station.UPOS_S_JOURNAL);
			}
			set
			{
                CheckOpenClaimEnable();
                ConfirmStation(e_Station.UPOS_S_JOURNAL);
				// The color is passed on as its int value; any check against the supported colors
				// happens inside SetCurrentCartridge.
				SetCurrentCartridge(e_Station.UPOS_S_JOURNAL, (int)value);
			}
		}

		/// <summary>
		/// RecCurrentCartridgeプロパティ
		/// </summary>
		/// <returns>レシート印刷で使用するカートリッジの現在の印字色を返す。
		/// <br />単色プリンターの場合は、UPOS_PCR_NONEを返す。
		/// </returns>
		public override PrinterColors RecCurrentCartridge
		{
			get
			{
                CheckOpenClaimEnable();
                ConfirmStation(e_Station.UPOS_S_RECEIPT);
                return (PrinterColors)GetCurrentCartridge(e_Station.UPOS_S_RECEIPT);
			}
			set
			{
                // Same order as the journal setter: open, claim and enable first, then the receipt
                // station check, then SetCurrentCartridge with the color's int value.
                CheckOpenClaimEnable();
                ConfirmStation(e_Station.UPOS_S_RECEIPT);
                SetCurrentCartridge(e_Station.UPOS_S_RECEIPT, (int)value);
			}
		}

		#endregion
	}
}
