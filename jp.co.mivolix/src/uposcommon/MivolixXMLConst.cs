/*
 * Defines string constants named for XML use, grouped by device area: common statistics and
 * firmware, service versions, printer facades and their parts, electronic journal, MICR, check
 * scanner, line display, scanner, keylock, MSR, and port and log settings. In many component keys
 * the second value is the first with Assem appended. Every member is const, so C# copies each
 * value into any assembly that references it, and a changed value reaches those assemblies only
 * when they are rebuilt. Some constants share one value, so code that compares the strings cannot
 * tell them apart.
 */
using System;

namespace jp.co.mivolix.uposcommon
{
    public class MivolixXMLConst
    {
        /// <summary>
        /// The constructor does nothing; const members are implicitly static, so they are reached
        /// through the type name and need no instance.
        /// </summary>
        public MivolixXMLConst()
        {
        }

        // EposXML情報
        public const String XML_FUNC_COMMON = "Common";
        /// <summary>
        /// Statistics and Firmware each have a partner whose value adds Assem, for example
        /// Statistics and StatisticsAssem.
        /// </summary>
        public const String XML_COMMON_DVS = "Statistics";
        public const String XML_COMMON_DVS_ASSEM = "StatisticsAssem";
        public const String XML_COMMON_FIRM = "Firmware";
        public const String XML_COMMON_FIRM_ASSEM = "FirmwareAssem";

        // バージョン情報
        public const String XML_SERVICE_PTR_VERSION = "POSPrinterVersion";
        /// <summary>
        /// There is one version key per device kind, plus general ServiceObjectVersion and
        /// UpdatedYear keys; no key in this group has an Assem partner.
        /// </summary>
        public const String XML_SERVICE_MICR_VERSION = "MICRVersion";
        public const String XML_SERVICE_CHECK_VERSION = "CheckScannerVersion";
        public const String XML_SERVICE_DRW_VERSION = "CashDrawerVersion";
        public const String XML_SERVICE_DISP_VERSION = "LineDisplayVersion";
        public const String XML_SERVICE_SCAN_VERSION = "ScannerVersion";
        public const String XML_SERVICE_MSR_VERSION = "MSRVersion";
        public const String XML_SERVICE_KEYLOCK_VERSION = "KeylockVersion";
        public const String XML_SERVICE_EJ_VERSION = "ElectronicJournalVersion";
        public const String XML_SERVICE_VERSION = "ServiceObjectVersion";
        /// <summary>
        /// UpdatedYear is the only value in the version group that does not end in Version.
        /// </summary>
        public const String XML_SERVICE_UPDATED_YEAR = "UpdatedYear";

        // 各種ファサードクラスのXMLタグ情報
        public const String XML_PTR_FUNC_COMMON = "PrinterCommon";
        /// <summary>
        /// XML_PTR_FUNC_MICR holds MICRDecode, the same value as XML_MICR_DECODE further down, so
        /// the two identifiers name one key.
        /// </summary>
        public const String XML_PTR_FUNC_IMG = "Image";
        public const String XML_PTR_FUNC_BC = "BarCode";
        public const String XML_PTR_FUNC_CMD = "PrinterCommand";
        /// <summary>
        /// The value PrinterInitialize differs from PrinterInitialization in XML_PTR_INIT, so the
        /// two keys do not match each other.
        /// </summary>
        public const String XML_PTR_FUNC_INIT = "PrinterInitialize";
        public const String XML_PTR_FUNC_STATE = "PrinterState";
        public const String XML_PTR_FUNC_IO = "PrinterIO";
        /// <summary>
        /// The only electronic journal key among the printer facades; the journal's IO keys appear
        /// later under EJ IO.
        /// </summary>
        public const String XML_EJ_FUNC_IO = "ElectronicJournalIO";
        public const String XML_PTR_FUNC_MICR = "MICRDecode";
        public const String XML_PTR_FUNC_CS_IMAGE = "CheckScannerImage";
        public const String XML_PTR_FUNC_CS_SCAN = "CheckScannerScan";

        /// <summary>
        /// Carries no PTR or DISP part; the display keys have their own DisplayPortControl value.
        /// </summary>
        public const String XML_COMM_FUNC_PORT_CONTROL = "PortControl";

        // PrinterIO
        public const String XML_PTR_IO_UPOS_EX = "UposException";
        /// <summary>
        /// The UPOS and OPOS exception keys each have an Option variant, and all four have an Assem
        /// partner, which makes eight keys in this group.
        /// </summary>
        public const String XML_PTR_IO_UPOS_EX_OP = "UposExceptionOption";
        public const String XML_PTR_IO_OPOS_EX = "OposException";
        public const String XML_PTR_IO_OPOS_EX_OP = "OposExceptionOption";
        public const String XML_PTR_IO_UPOS_EX_ASSEM = "UposExceptionAssem";
        public const String XML_PTR_IO_UPOS_EX_OP_ASSEM = "UposExceptionOptionAssem";
        public const String XML_PTR_IO_OPOS_EX_ASSEM = "OposExceptionAssem";
        public const String XML_PTR_IO_OPOS_EX_OP_ASSEM = "OposExceptionOptionAssem";

        // PrinterState
        public const String XML_PTR_STATE_MAIN = "StateMain";
        /// <summary>
        /// Seven state keys, one each for main, receipt, journal, slip, validation, slip reverse
        /// and ink, followed by their Assem partners in the same order.
        /// </summary>
        public const String XML_PTR_STATE_REC = "StateReceipt";
        public const String XML_PTR_STATE_JRN = "StateJournal";
        public const String XML_PTR_STATE_SLIP = "StateSlip";
        public const String XML_PTR_STATE_VALI = "StateValidation";
        public const String XML_PTR_STATE_SLIP_REV = "StateSlipReverse";
        public const String XML_PTR_STATE_INK = "StateInk";
        public const String XML_PTR_STATE_MAIN_ASSEM = "StateMainAssem";
        public const String XML_PTR_STATE_REC_ASSEM = "StateReceiptAssem";
        public const String XML_PTR_STATE_JRN_ASSEM = "StateJournalAssem";
        public const String XML_PTR_STATE_SLIP_ASSEM = "StateSlipAssem";
        public const String XML_PTR_STATE_VALI_ASSEM = "StateValidationAssem";
        public const String XML_PTR_STATE_SLIP_REV_ASSEM = "StateSlipReverseAssem";
        public const String XML_PTR_STATE_INK_ASSEM = "StateInkAssem";

        // Printer Image
        public const String XML_PTR_IMAGE_PRINTBITMAP = "PrintBitmap";
        /// <summary>
        /// Four image keys, each with an Assem partner listed afterwards in the same order.
        /// </summary>
        public const String XML_PTR_IMAGE_SETBITMAP = "SetBitmap";
        public const String XML_PTR_IMAGE_CMD_FACTORY = "ImageCommandFactory";
        public const String XML_PTR_IMAGE_CHK_IMG_FILE = "CheckImageFile";
        public const String XML_PTR_IMAGE_PRINTBITMAP_ASSEM = "PrintBitmapAssem";
        public const String XML_PTR_IMAGE_SETBITMAP_ASSEM = "SetBitmapAssem";
        public const String XML_PTR_IMAGE_CMD_FACTORY_ASSEM = "ImageCommandFactoryAssem";
        public const String XML_PTR_IMAGE_CHK_IMG_FILE_ASSEM = "CheckImageFileAssem";

        // Printer BarCode（LEGACY）
        public const String XML_PTR_BC_CMD_FACTORY = "BarCodeCommandFactory";
        /// <summary>
        /// The legacy barcode values carry no station prefix; the REC and SLP groups below prefix
        /// theirs with Rec and Slp.
        /// </summary>
        public const String XML_PTR_BC_CREATE_CMD = "BarCodeCommandCreator";
        public const String XML_PTR_BC_CMD_FACTORY_ASSEM = "BarCodeCommandFactoryAssem";
        public const String XML_PTR_BC_CREATE_CMD_ASSEM = "BarCodeCommandCreatorAssem";

        // Printer BarCode（REC）
        public const String XML_PTR_BC_REC_CMD_FACTORY = "RecBarCodeCommandFactory";
        public const String XML_PTR_BC_REC_CREATE_CMD = "RecBarCodeCommandCreator";
        public const String XML_PTR_BC_REC_CMD_FACTORY_ASSEM = "RecBarCodeCommandFactoryAssem";
        public const String XML_PTR_BC_REC_CREATE_CMD_ASSEM = "RecBarCodeCommandCreatorAssem";

        // Printer BarCode（SLP）
        public const String XML_PTR_BC_SLP_CMD_FACTORY = "SlpBarCodeCommandFactory";
        /// <summary>
        /// Same layout as the REC group, with Slp in place of Rec.
        /// </summary>
        public const String XML_PTR_BC_SLP_CREATE_CMD = "SlpBarCodeCommandCreator";
        public const String XML_PTR_BC_SLP_CMD_FACTORY_ASSEM = "SlpBarCodeCommandFactoryAssem";
        public const String XML_PTR_BC_SLP_CREATE_CMD_ASSEM = "SlpBarCodeCommandCreatorAssem";

        // Printer Command
        public const String XML_PTR_CMD_CMD_SETTER = "CommandSetter";
        /// <summary>
        /// A setter key and four creator keys form a set of five; the set repeats with no prefix
        /// and then with Jrn, Rec and Slp, giving twenty values.
        /// </summary>
        public const String XML_PTR_CMD_NORMAL = "NormalCommandCreator";
        public const String XML_PTR_CMD_TRANSACTION = "TransactionCommandCreator";
        public const String XML_PTR_CMD_ROTATE = "RotateCommandCreator";
        public const String XML_PTR_CMD_PAGE_MODE = "PageModeCommandCreator";
        public const String XML_PTR_CMD_JRN_CMD_SETTER = "JrnCommandSetter";
        public const String XML_PTR_CMD_JRN_NORMAL = "JrnNormalCommandCreator";
        public const String XML_PTR_CMD_JRN_TRANSACTION = "JrnTransactionCommandCreator";
        public const String XML_PTR_CMD_JRN_ROTATE = "JrnRotateCommandCreator";
        public const String XML_PTR_CMD_JRN_PAGE_MODE = "JrnPageModeCommandCreator";
        public const String XML_PTR_CMD_REC_CMD_SETTER = "RecCommandSetter";
        public const String XML_PTR_CMD_REC_NORMAL = "RecNormalCommandCreator";
        public const String XML_PTR_CMD_REC_TRANSACTION = "RecTransactionCommandCreator";
        public const String XML_PTR_CMD_REC_ROTATE = "RecRotateCommandCreator";
        public const String XML_PTR_CMD_REC_PAGE_MODE = "RecPageModeCommandCreator";
        public const String XML_PTR_CMD_SLP_CMD_SETTER = "SlpCommandSetter";
        public const String XML_PTR_CMD_SLP_NORMAL = "SlpNormalCommandCreator";
        public const String XML_PTR_CMD_SLP_TRANSACTION = "SlpTransactionCommandCreator";
        public const String XML_PTR_CMD_SLP_ROTATE = "SlpRotateCommandCreator";
        public const String XML_PTR_CMD_SLP_PAGE_MODE = "SlpPageModeCommandCreator";
        /// <summary>
        /// From here each value is the matching command key above with Assem appended, in the same
        /// order, which gives twenty more keys.
        /// </summary>
        public const String XML_PTR_CMD_CMD_SETTER_ASSEM = "CommandSetterAssem";
        public const String XML_PTR_CMD_NORMAL_ASSEM = "NormalCommandCreatorAssem";
        public const String XML_PTR_CMD_TRANSACTION_ASSEM = "TransactionCommandCreatorAssem";
        public const String XML_PTR_CMD_ROTATE_ASSEM = "RotateCommandCreatorAssem";
        public const String XML_PTR_CMD_PAGE_MODE_ASSEM = "PageModeCommandCreatorAssem";
        public const String XML_PTR_CMD_JRN_CMD_SETTER_ASSEM = "JrnCommandSetterAssem";
        public const String XML_PTR_CMD_JRN_NORMAL_ASSEM = "JrnNormalCommandCreatorAssem";
        public const String XML_PTR_CMD_JRN_TRANSACTION_ASSEM = "JrnTransactionCommandCreatorAssem";
        public const String XML_PTR_CMD_JRN_ROTATE_ASSEM = "JrnRotateCommandCreatorAssem";
        public const String XML_PTR_CMD_JRN_PAGE_MODE_ASSEM = "JrnPageModeCommandCreatorAssem";
        public const String XML_PTR_CMD_REC_CMD_SETTER_ASSEM = "RecCommandSetterAssem";
        public const String XML_PTR_CMD_REC_NORMAL_ASSEM = "RecNormalCommandCreatorAssem";
        public const String XML_PTR_CMD_REC_TRANSACTION_ASSEM = "RecTransactionCommandCreatorAssem";
        public const String XML_PTR_CMD_REC_ROTATE_ASSEM = "RecRotateCommandCreatorAssem";
        public const String XML_PTR_CMD_REC_PAGE_MODE_ASSEM = "RecPageModeCommandCreatorAssem";
        public const String XML_PTR_CMD_SLP_CMD_SETTER_ASSEM = "SlpCommandSetterAssem";
        public const String XML_PTR_CMD_SLP_NORMAL_ASSEM = "SlpNormalCommandCreatorAssem";
        public const String XML_PTR_CMD_SLP_TRANSACTION_ASSEM = "SlpTransactionCommandCreatorAssem";
        public const String XML_PTR_CMD_SLP_ROTATE_ASSEM = "SlpRotateCommandCreatorAssem";
        public const String XML_PTR_CMD_SLP_PAGE_MODE_ASSEM = "SlpPageModeCommandCreatorAssem";

        // PrinterIO
        public const String XML_PTR_IO_RES_ANALYZE = "ResponseAnalyzer";
        /// <summary>
        /// The second PrinterIO group; its keys name the response analyzer and the output and
        /// thread components, not the exception keys of the first.
        /// </summary>
        public const String XML_PTR_IO_RES_ANALYZE_ASSEM = "ResponseAnalyzerAssem";
        /// <summary>
        /// EndPrint and Transmit each have an output key and an async thread key, and all four
        /// Assem partners follow.
        /// </summary>
        public const String XML_PTR_IO_ENDPRINT_OUTPUT = "EndPrintOutput";
        public const String XML_PTR_IO_ENDPRINT_ASYNC_THREAD = "EndPrintAsyncThread";
        public const String XML_PTR_IO_TRANSMIT_OUTPUT = "TransmitOutput";
        public const String XML_PTR_IO_TRANSMIT_ASYNC_THREAD = "TransmitAsyncThread";
        public const String XML_PTR_IO_ENDPRINT_OUTPUT_ASSEM = "EndPrintOutputAssem";
        public const String XML_PTR_IO_ENDPRINT_ASYNC_THREAD_ASSEM = "EndPrintAsyncThreadAssem";
        public const String XML_PTR_IO_TRANSMIT_OUTPUT_ASSEM = "TransmitOutputAssem";
        public const String XML_PTR_IO_TRANSMIT_ASYNC_THREAD_ASSEM = "TransmitAsyncThreadAssem";

        // Printer PortControl
        public const String XML_PTR_PORT_PORT_CONTROL_FACTORY = "PortControlFactory";
        /// <summary>
        /// Assem partner of the factory key above it.
        /// </summary>
        public const String XML_PTR_PORT_PORT_CONTROL_FACTORY_ASSEM = "PortControlFactoryAssem";

        // EJ IO
        public const String XML_EJ_IO_ENDPRINT_OUTPUT = "EndPrintPrintThread";
        /// <summary>
        /// The value is EndPrintPrintThread, not EndPrintOutput as the identifier reads, and the
        /// transmit key below likewise holds TransmitPrintThread.
        /// </summary>
        public const String XML_EJ_IO_ENDPRINT_OUTPUT_ASSEM = "EndPrintPrintThreadAssem";
        public const String XML_EJ_IO_ENDTRANSMIT_OUTPUT = "TransmitPrintThread";
        public const String XML_EJ_IO_ENDTRANSMIT_OUTPUT_ASSEM = "TransmitPrintThreadAssem";

        // PrinterInitialize
        public const String XML_PTR_INIT = "PrinterInitialization";
        /// <summary>
        /// The value PrinterInitialization differs from PrinterInitialize in the facade key
        /// XML_PTR_FUNC_INIT.
        /// </summary>
        public const String XML_PTR_INIT_ASSEM = "PrinterInitializationAssem";
        /// <summary>
        /// Same value as XML_PTR_FUNC_MICR.
        /// </summary>
        public const String XML_MICR_DECODE = "MICRDecode";
        public const String XML_MICR_DECODE_ASSEM = "MICRDecodeAssem";
        /// <summary>
        /// Unlike the plain MICRDecode key, this has no Assem partner.
        /// </summary>
        public const String XML_MICR_DECODE_CMC7 = "MICRDecode_CMC7";

        // CheckScannerImage
        public const String XML_CHECK_IMAGE_CONVERT = "CheckImageConverter";
        /// <summary>
        /// The converter key and the component factory key are each followed by an Assem partner.
        /// </summary>
        public const String XML_CHECK_IMAGE_CONVERT_ASSEM = "CheckImageConverterAssem";
        public const String XML_CHECK_IMAGE_COMPONENT_FACTORY = "CheckImageComponentFactory";
        public const String XML_CHECK_IMAGE_COMPONENT_FACTORY_ASSEM = "CheckImageComponentFactoryAssem";

        // CheckScannerScan
        public const String XML_CHECK_SCAN_CONTROL = "CheckScanningControl";
        /// <summary>
        /// Assem partner of the scanning control key.
        /// </summary>
        public const String XML_CHECK_SCAN_CONTROL_ASSEM = "CheckScanningControlAssem";

        // 各種ファサードクラスのXMLタグ情報
        public const String XML_DISP_FUNC_GLYPH = "DisplayGlyph";
        /// <summary>
        /// The first two display facade values, DisplayGlyph and DisplayImage, equal XML_DISP_GLYPH
        /// and XML_DISP_DISPLAY_IMAGE below.
        /// </summary>
        public const String XML_DISP_FUNC_IMG = "DisplayImage";
        public const String XML_DISP_FUNC_IO = "DisplayIO";
        public const String XML_DISP_FUNC_WINDOW = "DisplayWindow";

        // DisplayIO
        public const String XML_DISP_GLYPH = "DisplayGlyph";
        public const String XML_DISP_GLYPH_ASSEM = "DisplayGlyphAssem";
        public const String XML_DISP_DISPLAY_IMAGE = "DisplayImage";
        public const String XML_DISP_DISPLAY_IMAGE_ASSEM = "DisplayImageAssem";
        public const String XML_DISP_SET_IMAGE = "SetImage";
        public const String XML_DISP_SET_IMAGE_ASSEM = "SetImageAssem";
        /// <summary>
        /// The display's own port control value, separate from the PortControl value in
        /// XML_COMM_FUNC_PORT_CONTROL.
        /// </summary>
        public const String XML_DISP_PORT_CONTROL = "DisplayPortControl";
        public const String XML_DISP_PORT_CONTROL_ASSEM = "DisplayPortControlAssem";
        public const String XML_DISP_ANALYZE_DATA = "AnalyzeTextData";
        public const String XML_DISP_ANALYZE_DATA_ASSEM = "AnalyzeTextDataAssem";
        public const String XML_DISP_TEXT_DISPLAY_DATA = "TextDisplayData";
        public const String XML_DISP_TEXT_DISPLAY_DATA_ASSEM = "TextDisplayDataAssem";
        public const String XML_DISP_TEXT_WINDOW = "TextWindow";
        public const String XML_DISP_TEXT_WINDOW_ASSEM = "TextWindowAssem";
        public const String XML_DISP_TEXT_MARQUEE = "TextMarquee";
        public const String XML_DISP_TEXT_MARQUEE_ASSEM = "TextMarqueeAssem";
        public const String XML_DISP_TEXT_TELETYPE = "TextTeletype";
        /// <summary>
        /// The value ends in TeletypeeAssem, so it is not XML_DISP_TEXT_TELETYPE with Assem
        /// appended; code must use this constant rather than build the text.
        /// </summary>
        public const String XML_DISP_TEXT_TELETYPE_ASSEM = "TextTeletypeeAssem";
        public const String XML_DISP_GRAPHIC_DISPLAY_DATA = "GraphicDisplayData";
        public const String XML_DISP_GRAPHIC_DISPLAY_DATA_ASSEM = "GraphicDisplayDataAssem";
        public const String XML_DISP_GRAPHIC_WINDOW = "GraphicWindow";
        public const String XML_DISP_GRAPHIC_WINDOW_ASSEM = "GraphicWindowAssem";
        public const String XML_DISP_GRAPHIC_MARQUEE = "GraphicMarquee";
        public const String XML_DISP_GRAPHIC_MARQUEE_ASSEM = "GraphicMarqueeAssem";
        public const String XML_DISP_GRAPHIC_TELETYPE = "GraphicTeletype";
        /// <summary>
        /// Spelled TeletypeeAssem like the text key, so it is not XML_DISP_GRAPHIC_TELETYPE with
        /// Assem appended.
        /// </summary>
        public const String XML_DISP_GRAPHIC_TELETYPE_ASSEM = "GraphicTeletypeeAssem";

        // ScannerIO
        public const String XML_SCAN_FUNC_IO = "ScannerIO";
        /// <summary>
        /// One scanner facade key and one control key, and the control key has an Assem partner.
        /// </summary>
        public const String XML_SCAN_CONTROL = "ScannerControl";
        public const String XML_SCAN_CONTROL_ASSEM = "ScannerControlAssem";

        // KeylockHookDriver
        public const String XML_LOCK_FUNC_HOOK_DRIVER = "KeylockHookDriver";
        /// <summary>
        /// Holds the same value as XML_LOCK_FUNC_HOOK_DRIVER, so both identifiers name one key.
        /// </summary>
        public const String XML_LOCK_HOOK_DRIVER = "KeylockHookDriver";
        public const String XML_LOCK_HOOK_DRIVER_ASSEM = "KeylockHookDriverAssem";

        // MSRDecode
        public const String XML_MSR_FUNC_DECODE = "MSRDecode";
        /// <summary>
        /// Same value MSRHookDriver as XML_MSR_HOOK_DRIVER further down.
        /// </summary>
        public const String XML_MSR_FUNC_HOOK_DRIVER = "MSRHookDriver";
        /// <summary>
        /// Track decode keys numbered one to four, each followed by its Assem partner, then a
        /// checker pair and a hook driver pair in the same form.
        /// </summary>
        public const String XML_MSR_TRACK1 = "Track1Decode";
        public const String XML_MSR_TRACK1_ASSEM = "Track1DecodeAssem";
        public const String XML_MSR_TRACK2 = "Track2Decode";
        public const String XML_MSR_TRACK2_ASSEM = "Track2DecodeAssem";
        public const String XML_MSR_TRACK3 = "Track3Decode";
        public const String XML_MSR_TRACK3_ASSEM = "Track3DecodeAssem";
        public const String XML_MSR_TRACK4 = "Track4Decode";
        public const String XML_MSR_TRACK4_ASSEM = "Track4DecodeAssem";
        public const String XML_MSR_CHECKER = "Checker";
        public const String XML_MSR_CHECKER_ASSEM = "CheckerAssem";
        public const String XML_MSR_HOOK_DRIVER = "MSRHookDriver";
        public const String XML_MSR_HOOK_DRIVER_ASSEM = "MSRHookDriverAssem";

        // Port共通
        public const String XML_COMM_FUNC_SERIAL = "Serial";
        public const String XML_COMM_FUNC_PARALLE = "Parallel";
        public const String XML_COMM_FUNC_USB = "USB";
        public const String XML_COMM_FUNC_ETHER = "Ether";
        public const String XML_COMM_FUNC_KB = "Keyboard";
        /// <summary>
        /// Names the log group whose setting keys appear below under CommunicationLog.
        /// </summary>
        public const String XML_COMM_FUNC_LOG = "CommunicationLog";

        /// <summary>
        /// Port setting values that do not name a connection kind, unlike the serial, USB and Ether
        /// groups below.
        /// </summary>
        public const String XML_COMM_PORT_NAME = "PortName";
        public const String XML_COMM_IO_CLASS = "IoClassName";
        /// <summary>
        /// The value is AssemblyName, not IoClassNameAssem, so it does not follow the Assem pattern
        /// used elsewhere.
        /// </summary>
        public const String XML_COMM_IO_CLASS_ASSEM = "AssemblyName";
        public const String XML_COMM_INIT_STRUCT = "InitStructName";
        /// <summary>
        /// The value InitStructAssemblyName uses AssemblyName wording rather than Assem.
        /// </summary>
        public const String XML_COMM_INIT_STRUCT_ASSEM = "InitStructAssemblyName";
        /// <summary>
        /// Output settings cover buffer size, timeouts, retry time and write thread interval; the
        /// input keys below mirror them with Receive and Read in place of Transmit and Write.
        /// </summary>
        public const String XML_COMM_OUT_BUFF_SIZE = "OutputBufferSize";
        public const String XML_COMM_OUT_TIMEOUT = "OutputTimeout";
        public const String XML_COMM_TRANSMIT_TIMEOUT = "TransmitTimeout";
        public const String XML_COMM_TRANSMIT_RETRY_TIME = "TransmitRetryTime";
        public const String XML_COMM_WRITE_THREAD_INTERVAL = "WriteThreadInterval";
        public const String XML_COMM_IN_BUFF_SIZE = "InputBufferSize";
        public const String XML_COMM_IN_TIMEOUT = "InputTimeout";
        public const String XML_COMM_RECEIVE_TIMEOUT = "ReceiveTimeout";
        public const String XML_COMM_RECEIVE_RETRY_TIME = "ReceiveRetryTime";
        public const String XML_COMM_READ_THREAD_INTERVAL = "ReadThreadInterval";
        /// <summary>
        /// The value OfflineRetryIntervalTime holds a longer word than the identifier.
        /// </summary>
        public const String XML_COMM_OFFLINE_RETRY_TIME = "OfflineRetryIntervalTime";
        public const String XML_COMM_OFFLINE_COUNT = "OfflineCount";
        /// <summary>
        /// The value is StatusThreadInterval, not StateThreadInterval.
        /// </summary>
        public const String XML_COMM_STATE_THREAD_INTERVAL = "StatusThreadInterval";
        public const String XML_COMM_LOG_OBJECT = "LogObject";

        // AbstractSerial
        public const String XML_SERIAL_BAUD_RATE = "BaudRate";
        /// <summary>
        /// Serial line settings, one value for each setting.
        /// </summary>
        public const String XML_SERIAL_BIT_LENGTH = "BitLength";
        public const String XML_SERIAL_PARITY = "Parity";
        public const String XML_SERIAL_STOP_BITS = "StopBits";
        public const String XML_SERIAL_FLOW_TYPE = "FlowType";

        // USB
        public const String XML_USB_OUT_PIPE = "OutPipe";
        /// <summary>
        /// USB pipe keys, one for each direction.
        /// </summary>
        public const String XML_USB_IN_PIPE = "InPipe";

        // Ether
        public const String XML_ETHER_TCP_PORT = "TcpPort";
        /// <summary>
        /// A TCP port key, then a UDP port and its retry and timeout keys.
        /// </summary>
        public const String XML_ETHER_UDP_PORT = "UdpPort";
        public const String XML_ETHER_UDP_RETRY_INTERVAL = "UdpRetryIntervalTime";
        public const String XML_ETHER_UDP_RETRY_COUNT = "UdpRetryCount";
        public const String XML_ETHER_UDP_TRANSMIT_TIMEOUT = "UdpTransmitTimeout";
        /// <summary>
        /// The value is UdpReceiveTimeout, while the identifier says RETRY.
        /// </summary>
        public const String XML_ETHER_UDP_RETRY_TIMEOUT = "UdpReceiveTimeout";

        // CommunicationLog
        public const String XML_COMM_LOG_FILE_NAME = "LogFileName";
        /// <summary>
        /// The value is LogMaxSize, while the identifier says FILE_SIZE.
        /// </summary>
        public const String XML_COMM_LOG_FILE_SIZE = "LogMaxSize";
        public const String XML_COMM_LOG_LEVEL = "LogLevel";

        /// <summary>
        /// Like the port IO keys, the log assembly key below uses AssemblyName wording.
        /// </summary>
        public const String XML_COMM_LOG_CLASS_NAME = "LogClassName";
        public const String XML_COMM_LOG_ASSEM_NAME = "LogAssemblyName";

        /// <summary>
        /// Same value Common as XML_FUNC_COMMON, so the two identifiers name one key.
        /// </summary>
        public const String XML_COMM_FUNCTION_COMMOM = "Common";

        /// <summary>
        /// The value PortInterfaceName differs from the PortName value in XML_COMM_PORT_NAME.
        /// </summary>
        public const String XML_COMM_PORT_TYPE_NAME = "PortInterfaceName";
    }
}
