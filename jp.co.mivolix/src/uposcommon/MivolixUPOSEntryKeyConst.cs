/*
 * Defines a flat catalogue of public string constants whose values are key texts, and has no
 * methods and no mutable state. Blank lines split the constants into runs whose names carry
 * prefixes such as PRN, MICR, CHECK, DRW, DISP, SCAN, LOCK, MSR, EJ, COMM, SERIAL, USB and ETHER.
 * A long printer tail follows those runs: paper size, line characters, font metrics, capability
 * and generic entries. Callers read the constants through the class name, and each read gives the
 * same fixed text. The using directive supplies the capitalised String alias that about half of
 * the declarations use.
 */
using System;

namespace jp.co.mivolix.uposcommon
{
    /// <summary>
    /// Every member is const, so the compiler copies each text into every assembly that reads it.
    /// Editing a value here reaches another assembly only after that assembly is rebuilt; until
    /// then it keeps the old text. The class is neither static nor sealed, so it can be
    /// instantiated or derived from, but an instance carries no data of its own.
    /// </summary>
    public class MivolixUPOSEntryKeyConst
    {
        /// <summary>
        /// String and string name the same System.String type, so the mixed spellings in this class
        /// make no difference to any value. The capital String form compiles only because of the
        /// using System directive, and removing that directive breaks every declaration spelled
        /// that way.
        /// </summary>
        public const String MIVOLIX_UPOS_CONFIG_FILE = "ConfigurationFile";
        /// <summary>
        /// PhysicalDevice and the PhysicalPrinterName text in the printer run are separate texts,
        /// so the two constants stand for two different keys.
        /// </summary>
        public const String MIVOLIX_UPOS_DEVICE_NAME = "PhysicalDevice";
        public const String MIVOLIX_UPOS_DEVICE_DESCRIPTION = "DeviceDesc";
        /// <summary>
        /// This text and the jposVersion text two lines down begin with a lowercase letter, unlike
        /// most texts here. Any edit to a value changes the key the constant stands for, casing
        /// included.
        /// </summary>
        public const String MIVOLIX_UPOS_DEVICE_CATEGORY = "deviceCategory";

        public const String MIVOLIX_UPOS_VERSION = "jposVersion";

        /// <summary>
        /// The run from here to FirmLogFileSize holds seven keys. Five of its texts start with Firm
        /// and the two before them start with Support, while every constant name carries SUPPORT or
        /// FIRM.
        /// </summary>
        public const string MIVOLIX_UPOS_SUPPORT_STATS = "SupportStatistics";
        public const string MIVOLIX_UPOS_SUPPORT_FIRMWARE = "SupportFirmware";
        public const string MIVOLIX_UPOS_FIRM_PROGRESS_RANGE = "FirmProgressRange";
        public const string MIVOLIX_UPOS_FIRM_RECORD_LOG = "FirmRecordLog";
        public const string MIVOLIX_UPOS_FIRM_NOTIFY_ALL_PROGRESS_EVENTS = "FirmNotifyAllProgressEvents";
        public const string MIVOLIX_UPOS_FIRM_LOG_FILE_NAME = "FirmLogFileName";
        public const string MIVOLIX_UPOS_FIRM_LOG_FILE_SIZE = "FirmLogFileSize";

        /// <summary>
        /// The printer run starts here and, across blank-line gaps, runs to the PDF417 height key.
        /// Most names in it carry PRN. MIVOLIX_UPOS_INTER_CHARACTER and the two ARABIC constants
        /// have no PRN part, yet they sit inside the run.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_PHYSICAL_PRINTER = "PhysicalPrinterName";
        /// <summary>
        /// Eight constants, through DisplayMaxImageSize, are named with PRN_COMMON. The COMMON part
        /// exists only in the names; none of their texts contains it.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_COMMON_INIT_RES_TIMEOUT = "InitializeResponseTimeout";
        public const String MIVOLIX_UPOS_PRN_COMMON_INIT_THREAD_TIME = "InitializeThreadTime";
        public const String MIVOLIX_UPOS_PRN_COMMON_MEMORY_SWITCH = "MemorySwitch";
        /// <summary>
        /// DefaultSlpClampTime is one of four clamp-time texts in the class, alongside
        /// POSPrinterSlpClampTime, MICRSlpClampTime and CheckScannerSlpClampTime. Each is a
        /// distinct whole text, so the four constants name four different keys.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_COMMON_SLP_CLAMP_TIME = "DefaultSlpClampTime";
        public const String MIVOLIX_UPOS_PRN_COMMON_COMPATIBLE_DEVICE = "CompatibleDevice";
        public const String MIVOLIX_UPOS_PRN_COMMON_OFFLINE_EXECUTION_DEVICE = "OfflineExecutionDevice";
        public const String MIVOLIX_UPOS_PRN_COMMON_OFFLINE_EXECUTION_INIT_SETTING = "OfflineExecutionInitializeSetting";
        public const String MIVOLIX_UPOS_PRN_COMMON_DISPLAY_MAX_IMAGE_SIZE = "DisplayMaxImageSize";
        public const String MIVOLIX_UPOS_PRN_OUTPUT_ERROR = "OutputErrorOption";
        public const String MIVOLIX_UPOS_PRN_COMPLETE_TYPE = "OutputCompleteType";
        public const String MIVOLIX_UPOS_PRN_ASYNC_PROCESS_SIZE = "AsyncProcessingSize";
        /// <summary>
        /// This is the same text as MIVOLIX_UPOS_DISP_TWO_BYTES_CHAR. A lookup with either constant
        /// against the same set of entries returns the same value.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_TWO_BYTES_CHAR = "TwoByteCharacter";
        public const String MIVOLIX_UPOS_PRN_REC_PAPER_SIZE = "RecPaperSize";
        public const String MIVOLIX_UPOS_PRN_TWO_COLOR = "TwoColor";
        public const String MIVOLIX_UPOS_PRN_USED_NVRAM = "UsedNVRAM";
        public const String MIVOLIX_UPOS_PRN_NVRAM_LEVEL = "NVRAMControlLevel";
        public const String MIVOLIX_UPOS_PRN_U375_COMPATIBLE = "U375Compatible";
        /// <summary>
        /// The name says EJECT_SIDE while the text reads SlpReverseEject, so a search by the text
        /// finds what the name would not.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_SLIP_EJECT_SIDE = "SlpReverseEject";
        /// <summary>
        /// The names here say REC_COLUMNS and SLP_COLUMNS, but the texts carry the word More:
        /// RecMoreColumns and SlpMoreColumns.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_REC_COLUMNS = "RecMoreColumns";
        public const String MIVOLIX_UPOS_PRN_SLP_COLUMNS = "SlpMoreColumns";
        public const String MIVOLIX_UPOS_PRN_PAGEMODE_EXT = "PageModeExt";
        public const String MIVOLIX_UPOS_PRN_AUTO_POWER_OFF = "AutoPowerOff";
        /// <summary>
        /// PrinterTransmitTimeout is separate from the plain TransmitTimeout text in the port run
        /// and from UdpTransmitTimeout, which gives three distinct transmit-timeout keys.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_TRANSMIT_TIMEOUT = "PrinterTransmitTimeout";
        public const String MIVOLIX_UPOS_PRN_DIRECTIO_EVENT_TIMEOUT = "DirectIOEventTimeout";
        public const String MIVOLIX_UPOS_PRN_REC_NEAREND_SENSOR = "RecNearEndSensor";
        public const String MIVOLIX_UPOS_PRN_CUSTOM1_COLOR = "Custom1Color";
        public const String MIVOLIX_UPOS_PRN_HALF_TONE = "Halftone";
        public const String MIVOLIX_UPOS_PRN_STAMP = "Stamp";
        /// <summary>
        /// Its name has no PRN part although it sits among printer constants. Its text begins with
        /// Used, like UsedNVRAM and UsedPeeler.
        /// </summary>
        public const String MIVOLIX_UPOS_INTER_CHARACTER = "UsedInterCharacterSet";
        /// <summary>
        /// Cutter and Peeler are the shortest texts in the printer run. The word Cutter also
        /// appears inside SupportCutterFunction and GenericCommandCutter, but as whole texts those
        /// differ from this one.
        /// </summary>
        public const String MIVOLIX_UPOS_PRN_PRESENT_CUTTER = "Cutter";
        public const String MIVOLIX_UPOS_PRN_PRESENT_PEELER = "Peeler";
        /// <summary>
        /// UsedPeeler differs from the Peeler text two lines up only by its Used prefix.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_USED_PEELER = "UsedPeeler";
        public const string MIVOLIX_UPOS_PRN_REC_PAPER_TYPE = "RecPaperType";
        public const string MIVOLIX_UPOS_PRN_SLP_CLAMP_TIME = "POSPrinterSlpClampTime";
        public const string MIVOLIX_UPOS_PRN_KANJI_TWOWAYS_PRINT = "KanjiTwoWaysPrint";
        public const string MIVOLIX_UPOS_PRN_SUPPORT_BUZZER = "SupportBuzzer";
        /// <summary>
        /// The three minimum-module texts share one shape: a station prefix of Jrn, Rec or Slp,
        /// followed by BarcodeMinimumModuleElement. The extra spaces before the equals sign on this
        /// line affect only layout.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_JRN_BARCODE_MIN_MODULE         = "JrnBarcodeMinimumModuleElement";
        public const string MIVOLIX_UPOS_PRN_REC_BARCODE_MIN_MODULE = "RecBarcodeMinimumModuleElement";
        public const string MIVOLIX_UPOS_PRN_SLP_BARCODE_MIN_MODULE = "SlpBarcodeMinimumModuleElement";
        /// <summary>
        /// The receipt keys spell the station Rec, while the slip keys here spell it Slip in full.
        /// Nearby slip texts such as SlpMoreColumns and the barcode module text use Slp instead, so
        /// each text has to be matched as spelled.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_CHARACTERS_PER_LINE = "RecCharactersPerLine";
        public const string MIVOLIX_UPOS_PRN_SLIP_CHARACTERS_PER_LINE = "SlipCharactersPerLine";
        public const string MIVOLIX_UPOS_PRN_REC_LINE_SPACING = "RecLineSpacing";
        public const string MIVOLIX_UPOS_PRN_SLIP_LINE_SPACING = "SlipLineSpacing";
        /// <summary>
        /// This is the same text as MIVOLIX_UPOS_DISP_DEFAULT_CODEPAGE. Both constants resolve to
        /// one entry wherever they are looked up in the same place.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_DEFAULT_CODEPAGE = "DefaultCodePage";
        /// <summary>
        /// The eight Ex texts form one set, and every name in it carries EXFONT. Four texts keep
        /// the Font word: ExFontCount, ExFontWidth, ExFontHeight and ExFontBaseLine. The other four
        /// drop it: ExLineFeed, ExRegistered, ExCodePage and ExStation.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_EXFONT_COUNT = "ExFontCount";
        public const string MIVOLIX_UPOS_PRN_EXFONT_WIDTH = "ExFontWidth";
        public const string MIVOLIX_UPOS_PRN_EXFONT_HEIGHT = "ExFontHeight";
        public const string MIVOLIX_UPOS_PRN_EXFONT_BASELINE = "ExFontBaseLine";
        public const string MIVOLIX_UPOS_PRN_EXFONT_LINEFEED = "ExLineFeed";
        public const string MIVOLIX_UPOS_PRN_EXFONT_REGISTERD = "ExRegistered";
        /// <summary>
        /// ExCodePage is a different text from DefaultCodePage, so it names its own key.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_EXFONT_CODEPAGE = "ExCodePage";
        public const string MIVOLIX_UPOS_PRN_EXFONT_STATION = "ExStation";
        public const string MIVOLIX_UPOS_PRN_GRADATION_METHOD = "GradationMethod";
        /// <summary>
        /// The three Endorse texts mirror the receipt and slip line keys above, with a font mode, a
        /// characters-per-line and a line-spacing text.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_ENDORSE_FONT_MODE = "EndorseFontMode";
        public const string MIVOLIX_UPOS_PRN_ENDORSE_CHARACTERS_PER_LINE = "EndorseCharactersPerLine";
        public const string MIVOLIX_UPOS_PRN_ENDORSE_LINE_SPACING = "EndorseLineSpacing";
        /// <summary>
        /// This is one of two texts in the class written with a dot; the other is Upos.Spec_c
        /// further down. The dot and the underscore are part of the key text.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_USB_SERIAL_COMPATIBLE = "Upos.USB_Serial";
        public const string MIVOLIX_UPOS_PRN_SELECT_SLIP_PAPER_TYPE = "SlipPaperType";
        public const string MIVOLIX_UPOS_PRN_ICS_MATCHING_UNICODE_MODULE = "DefaultICSMatchingUnicodeModule";
        public const string MIVOLIX_UPOS_PRN_CODE128_COMPACT_PRINT = "Code128CompactPrint";
        public const string MIVOLIX_UPOS_PRN_HIGH_QUALITY_IMAGE_PRINT = "HighQualityImagePrint";
        public const string MIVOLIX_UPOS_PRN_RELATION_KEYCODE_BITMAP_NUMBER = "RelationKeycodeBitmapNumber";
        /// <summary>
        /// The ErrorCorrection suffix recurs for Aztec, QR and PDF417, and CompactMode recurs for
        /// Aztec and PDF417.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_AZTEC_ERROR_CORRECTION = "AztecErrorCorrection";
        public const string MIVOLIX_UPOS_PRN_AZTEC_COMPACT_MODE = "AztecCompactMode";
        public const string MIVOLIX_UPOS_PRN_BATTERY_MODE = "BatteryMode";
        /// <summary>
        /// These two names carry ARABIC and no PRN part. One text ends in ClassName and the other
        /// in AssemblyName.
        /// </summary>
        public const string MIVOLIX_UPOS_ARABIC_CLASS = "ArabicClassName";
        public const string MIVOLIX_UPOS_ARABIC_CLASS_ASSEM = "ArabicAssemblyName";
        /// <summary>
        /// GS1-128GSReplace is the only text in the class that contains a hyphen.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GS1128_GSREPLACE = "GS1-128GSReplace";

        public const string MIVOLIX_UPOS_PRN_FORCE_CHARACTER_REPLACE = "ForceCharacterReplace";
        public const string MIVOLIX_UPOS_PRN_MULTI_INTERFACE_PRINTING = "MultiInterfacePrinting";
        public const string MIVOLIX_UPOS_PRN_ENABLED_CODE128_AUTO = "EnabledCode128Auto";
        /// <summary>
        /// These printer PDF417 texts all start with PDF417 followed by more words. As whole texts
        /// they differ from the bare PDF417 text in the scanner run.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_QRCODE_ERROR_CORRECTION = "QRErrorCorrection";
        public const string MIVOLIX_UPOS_PRN_PDF417_ERROR_CORRECTION = "PDF417ErrorCorrection";
        public const string MIVOLIX_UPOS_PRN_PDF417_COMPACT_MODE = "PDF417CompactMode";
        public const string MIVOLIX_UPOS_PRN_PDF417_COLUMN_COUNT = "PDF417ColumnCount";
        public const string MIVOLIX_UPOS_PRN_PDF417_ROW_COUNT = "PDF417RowCount";
        public const string MIVOLIX_UPOS_PRN_PDF417_HEIGHT = "PDF417Height";

        /// <summary>
        /// The MICR run holds five texts. ResponseTime here is a different text from
        /// InitializeResponseTimeout in the printer run.
        /// </summary>
        public const String MIVOLIX_UPOS_MICR_VERIFY_CD = "VerifyCheckDigit";
        public const String MIVOLIX_UPOS_MICR_CHECK_TYPE = "MICRType";
        public const String MIVOLIX_UPOS_MICR_RES_TIMEOUT = "ResponseTime";
        public const String MIVOLIX_UPOS_MICR_SLP_CLAMP_TIME = "MICRSlpClampTime";
        /// <summary>
        /// ParseCMC7 closes the MICR run. The check-scanner run starts after the next blank line.
        /// </summary>
        public const String MIVOLIX_UPOS_MICR_PARSE_CMC7 = "ParseCMC7";

        /// <summary>
        /// The check-scanner run spans twenty-four texts through ContrastRatio. SharpnessWith comes
        /// first. Six sharpness texts follow, pairing a Mono and a GrayScale form for each of
        /// center weight, edges weight and table size.
        /// </summary>
        public const String MIVOLIX_UPOS_CHECK_SHARP_WITH = "SharpnessWith";
        public const String MIVOLIX_UPOS_CHECK_ROTATE_IMAGE = "RotateImage";
        public const String MIVOLIX_UPOS_CHECK_STORE_MODE = "DeviceStorageMode";
        public const String MIVOLIX_UPOS_CHECK_TRIM_MARGIN = "TrimMargin";
        public const String MIVOLIX_UPOS_CHECK_PRESCAN = "PreScan";
        public const String MIVOLIX_UPOS_CHECK_SHARP_MONO_TB_CENTER = "SharpnessMonoCenterWeight";
        public const String MIVOLIX_UPOS_CHECK_SHARP_MONO_TB_EDGES = "SharpnessMonoEdgesWeight";
        public const String MIVOLIX_UPOS_CHECK_SHARP_MONO_TB_SIZE = "SharpnessMonoTableSize";
        public const String MIVOLIX_UPOS_CHECK_SHARP_GRAY_TB_CENTER = "SharpnessGrayScaleCenterWeight";
        public const String MIVOLIX_UPOS_CHECK_SHARP_GRAY_TB_EDGES = "SharpnessGrayScaleEdgesWeight";
        public const String MIVOLIX_UPOS_CHECK_SHARP_GRAY_TB_SIZE = "SharpnessGrayScaleTableSize";
        /// <summary>
        /// Four threshold texts follow, each a distinct whole key: Threshold, BlackThreshold,
        /// WhiteThreshold and the cropping text.
        /// </summary>
        public const String MIVOLIX_UPOS_CHECK_THRESHOLD = "Threshold";
        public const String MIVOLIX_UPOS_CHECK_BLACK_THRESHOLD = "BlackThreshold";
        public const String MIVOLIX_UPOS_CHECK_WHITE_THRESHOLD = "WhiteThreshold";
        public const String MIVOLIX_UPOS_CHECK_CROP_THRESHOLD = "CropingThreshold";
        /// <summary>
        /// The JPEG compression keys split into Mono and GrayScale forms in the same way as the
        /// sharpness table keys above.
        /// </summary>
        public const String MIVOLIX_UPOS_CHECK_JPEG_COMP_MONO = "JPEGCompressMono";
        public const String MIVOLIX_UPOS_CHECK_JPEG_COMP_GRAY = "JPEGCompressGrayScale";
        public const String MIVOLIX_UPOS_CHECK_READ_BINARY = "ReadBinary";
        /// <summary>
        /// ReadTimeout and RetryCount are distinct from ReceiveTimeout in the port run and from
        /// UdpRetryCount in the Ethernet group.
        /// </summary>
        public const String MIVOLIX_UPOS_CHECK_READ_TIMEOUT = "ReadTimeout";
        public const String MIVOLIX_UPOS_CHECK_RETRY_COUNT = "RetryCount";
        /// <summary>
        /// StorageDirectory and the EJDirectory text of the journal run are separate keys.
        /// </summary>
        public const String MIVOLIX_UPOS_CHECK_STORE_DIR = "StorageDirectory";
        public const String MIVOLIX_UPOS_CHECK_SLP_CLAMP_TIME = "CheckScannerSlpClampTime";
        public const String MIVOLIX_UPOS_CHECK_CONTRAST_TYPE = "ContrastType";
        public const String MIVOLIX_UPOS_CHECK_CONTRAST_RATIO = "ContrastRatio";

        /// <summary>
        /// The drawer run holds eight texts, through ForceSend. PulseONTime and PulseOFFTime write
        /// ON and OFF in capitals inside the text.
        /// </summary>
        public const String MIVOLIX_UPOS_DRW_PIN_NO = "PinNumber";
        public const String MIVOLIX_UPOS_DRW_OPEN_PULSE_LEVEL = "OpenPulseLevel";
        public const String MIVOLIX_UPOS_DRW_ON_TIME = "PulseONTime";
        public const String MIVOLIX_UPOS_DRW_OFF_TIME = "PulseOFFTime";
        public const String MIVOLIX_UPOS_DRW_WAIT_OPEN_TIMEOUT = "OpenWaitTimeout";
        public const String MIVOLIX_UPOS_DRW_PULSE_STEP = "PulseStep";
        public const String MIVOLIX_UPOS_DRW_MULTIDRAWER_STATUS_SUPPORT = "MultiDrawerStatusSupport";
        public const String MIVOLIX_UPOS_DRW_FORCESEND = "ForceSend";

        /// <summary>
        /// The display run holds eight texts. PrinterConfigurationFile differs from the
        /// ConfigurationFile text at the top of the class only by its Printer prefix.
        /// </summary>
        public const String MIVOLIX_UPOS_DISP_CONNECTION_TYPE = "ConnectionType";
        public const String MIVOLIX_UPOS_DISP_CHAR_MODE = "CharacterMode";
        /// <summary>
        /// This value equals MIVOLIX_UPOS_PRN_TWO_BYTES_CHAR, so the two constants cannot both be
        /// case labels in one switch statement; the compiler rejects the duplicate label.
        /// </summary>
        public const String MIVOLIX_UPOS_DISP_TWO_BYTES_CHAR = "TwoByteCharacter";
        public const String MIVOLIX_UPOS_DISP_GRAPHIC_LOGICAL_AREA = "GraphicWindowLogicalArea";
        public const String MIVOLIX_UPOS_DISP_PRINTER_CONFIG_FILE = "PrinterConfigurationFile";
        /// <summary>
        /// This value equals MIVOLIX_UPOS_PRN_DEFAULT_CODEPAGE, so the same one-switch rule applies
        /// to this pair: only one of the two can serve as a case label there.
        /// </summary>
        public const String MIVOLIX_UPOS_DISP_DEFAULT_CODEPAGE = "DefaultCodePage";
        public const string MIVOLIX_UPOS_DISP_TEXT_AREA = "TextArea";
        public const string MIVOLIX_UPOS_DISP_LATOUT_MODE = "LayoutMode";

        /// <summary>
        /// UsePrefix, Head and Term open the scanner run. The names say PREFIX and SUFFIX but the
        /// texts read Head and Term, and the texts are what any comparison sees.
        /// </summary>
        public const string MIVOLIX_UPOS_SCAN_USEPREFIX = "UsePrefix";
        public const string MIVOLIX_UPOS_SCAN_PREFIX = "Head";
        public const string MIVOLIX_UPOS_SCAN_SUFFIX = "Term";
        /// <summary>
        /// The symbology texts run from UPCA to MAXICODE. Four texts end in an S that marks a
        /// second key beside the plain one: UPCAS, UPCES, EAN8S and EAN13S. UPCD1 to UPCD5 are five
        /// numbered texts.
        /// </summary>
        public const string MIVOLIX_UPOS_SCAN_UPCA = "UPCA";
        public const string MIVOLIX_UPOS_SCAN_UPCAS = "UPCAS";
        public const string MIVOLIX_UPOS_SCAN_UPCE = "UPCE";
        public const string MIVOLIX_UPOS_SCAN_UPCES ="UPCES";
        public const string MIVOLIX_UPOS_SCAN_UPCD1 = "UPCD1";
        public const string MIVOLIX_UPOS_SCAN_UPCD2 = "UPCD2";
        public const string MIVOLIX_UPOS_SCAN_UPCD3 = "UPCD3";
        public const string MIVOLIX_UPOS_SCAN_UPCD4 = "UPCD4";
        public const string MIVOLIX_UPOS_SCAN_UPCD5 = "UPCD5";
        public const string MIVOLIX_UPOS_SCAN_JAN8 = "JAN8";
        public const string MIVOLIX_UPOS_SCAN_JAN13 = "JAN18";
        public const string MIVOLIX_UPOS_SCAN_EAN8 = "EAN8";
        public const string MIVOLIX_UPOS_SCAN_EAN8S = "EAN8S";
        public const string MIVOLIX_UPOS_SCAN_EAN13 = "EAN13";
        public const string MIVOLIX_UPOS_SCAN_EAN13S = "EAN13S";
        public const string MIVOLIX_UPOS_SCAN_EAN128 = "EAN128";
        public const string MIVOLIX_UPOS_SCAN_TF = "TF";
        public const string MIVOLIX_UPOS_SCAN_ITF = "ITF";
        /// <summary>
        /// Codabar is the one symbology text in mixed case; the others here are written in
        /// capitals.
        /// </summary>
        public const string MIVOLIX_UPOS_SCAN_CODABAR = "Codabar";
        public const string MIVOLIX_UPOS_SCAN_CODE39 = "CODE39";
        public const string MIVOLIX_UPOS_SCAN_CODE93 = "CODE93";
        public const string MIVOLIX_UPOS_SCAN_CODE128 = "CODE128";
        public const string MIVOLIX_UPOS_SCAN_OCRA = "OCRA";
        public const string MIVOLIX_UPOS_SCAN_OCRB = "OCRB";
        public const string MIVOLIX_UPOS_SCAN_PDF417 = "PDF417";
        public const string MIVOLIX_UPOS_SCAN_MAXICODE = "MAXICODE";
        /// <summary>
        /// PrintingTimeout closes the scanner run. It is separate from the printer run's
        /// PrinterTransmitTimeout.
        /// </summary>
        public const string MIVOLIX_UPOS_SCAN_PRINTER_TIMEOUT = "PrintingTimeout";

        /// <summary>
        /// The keylock run holds six texts. DeviceKeyPosition, KeyPositionMap and
        /// DeviceKeyPositionMap share stems, but each is its own whole text.
        /// </summary>
        public const string MIVOLIX_UPOS_LOCK_SCANCODE = "ScanCode";
        public const string MIVOLIX_UPOS_LOCK_DEVICE_KEYPOSITION = "DeviceKeyPosition";
        public const string MIVOLIX_UPOS_LOCK_KEYPOSITION_MAP = "KeyPositionMap";
        public const string MIVOLIX_UPOS_LOCK_DEVICE_KEYPOSITION_MAP = "DeviceKeyPositionMap";
        public const string MIVOLIX_UPOS_LOCK_INFORMED_OFF_KEYPOSITION = "InformedOffKeyPosition";
        /// <summary>
        /// PortNameKeylock adds a Keylock suffix to the PortName text of the port run, so the two
        /// are different keys.
        /// </summary>
        public const string MIVOLIX_UPOS_LOCK_PORT_NAME_KEYLOCK = "PortNameKeylock";

        /// <summary>
        /// Start and end sentinels come for four numbered tracks each, as eight texts of the form
        /// TrackNStartSentinel and TrackNEndSentinel. GeneralFooter closes this group.
        /// </summary>
        public const String MIVOLIX_UPOS_MSR_START_SENTINEL_1 = "Track1StartSentinel";
        public const String MIVOLIX_UPOS_MSR_START_SENTINEL_2 = "Track2StartSentinel";
        public const String MIVOLIX_UPOS_MSR_START_SENTINEL_3 = "Track3StartSentinel";
        public const String MIVOLIX_UPOS_MSR_START_SENTINEL_4 = "Track4StartSentinel";
        public const String MIVOLIX_UPOS_MSR_END_SENTINEL_1 = "Track1EndSentinel";
        public const String MIVOLIX_UPOS_MSR_END_SENTINEL_2 = "Track2EndSentinel";
        public const String MIVOLIX_UPOS_MSR_END_SENTINEL_3 = "Track3EndSentinel";
        public const String MIVOLIX_UPOS_MSR_END_SENTINEL_4 = "Track4EndSentinel";
        public const String MIVOLIX_UPOS_MSR_GENERAL_FOOTER = "GeneralFooter";

        /// <summary>
        /// A second group of four MSR texts follows its own blank line. The HookThreadStopTimeout
        /// text carries the word Hook, which the constant name lacks.
        /// </summary>
        public const String MIVOLIX_UPOS_MSR_THREAD_STOP_TIMEOUT = "HookThreadStopTimeout";
        public const String MIVOLIX_UPOS_MSR_CHAR_INTERVAL_TIMEOUT = "CharIntervalTimeout";
        public const String MIVOLIX_UPOS_MSR_KEYBOARD_TYPE = "KeyboardType";
        public const String MIVOLIX_UPOS_MSR_USE_SHIFT_INOUT = "UseShiftInOut";


        /// <summary>
        /// The journal run holds six texts, and all six names carry EJ. Four texts contain EJ:
        /// ConnectionDriveEJ, MaximumEJSize, NotifyNearFullEJSize and EJDirectory.
        /// MaxMarkerFileSize and MaxQueryFileSize do not.
        /// </summary>
        public const String MIVOLIX_UPOS_EJ_CONNECTION_DEVICE = "ConnectionDriveEJ";
        public const String MIVOLIX_UPOS_EJ_MAX_FILE_SIZE = "MaximumEJSize";
        public const String MIVOLIX_UPOS_EJ_MAX_MARKER_FILE_SIZE = "MaxMarkerFileSize";
        public const String MIVOLIX_UPOS_EJ_MAX_QUERY_FILE_SIZE = "MaxQueryFileSize";
        public const String MIVOLIX_UPOS_EJ_NEAR_END_SIZE = "NotifyNearFullEJSize";
        /// <summary>
        /// The name says ROOT_DRIVE while the text reads EJDirectory.
        /// </summary>
        public const String MIVOLIX_UPOS_EJ_ROOT_DRIVE = "EJDirectory";

        /// <summary>
        /// This constant stands alone between blank lines, with no device or port prefix in its
        /// name. Its text keeps the dot and the trailing _c as part of the key.
        /// </summary>
        public const string MIVOLIX_UPOS_SPEC = "Upos.Spec_c";

        /// <summary>
        /// The port run holds twenty texts. Five of them pair an outbound with an inbound key:
        /// OutputBufferSize and InputBufferSize, OutputTimeout and InputTimeout, TransmitTimeout
        /// and ReceiveTimeout, TransmitRetryTime and ReceiveRetryTime, and WriteThreadInterval and
        /// ReadThreadInterval.
        /// </summary>
        public const string MIVOLIX_UPOS_COMM_PORT_NAME = "PortName";
        public const string MIVOLIX_UPOS_COMM_PORT_TYPE = "PortType";
        public const string MIVOLIX_UPOS_COMM_PORT_TYPE_NAME = "PortInterfaceName";
		public const string MIVOLIX_UPOS_COMM_PORT_EPURAS_SUPPORT = "EPurasSupport";
        /// <summary>
        /// LogicalPortInterfaceName differs from PortInterfaceName two lines up only by its Logical
        /// prefix.
        /// </summary>
        public const string MIVOLIX_UPOS_COMM_PORT_LOGICAL_TYPE_NAME = "LogicalPortInterfaceName";
        public const string MIVOLIX_UPOS_COMM_OUT_BUFF_SIZE = "OutputBufferSize";
        public const string MIVOLIX_UPOS_COMM_OUT_TIMEOUT = "OutputTimeout";
        /// <summary>
        /// QueuingOfflineTimeout, OfflineRetryIntervalTime and OfflineCount are the three texts in
        /// this run that contain Offline.
        /// </summary>
        public const string MIVOLIX_UPOS_COMM_QUEUE_TIMEOUT = "QueuingOfflineTimeout";
        public const string MIVOLIX_UPOS_COMM_TRANSMIT_TIMEOUT = "TransmitTimeout";
        public const string MIVOLIX_UPOS_COMM_TRANSMIT_RETRY_TIME = "TransmitRetryTime";
        public const string MIVOLIX_UPOS_COMM_WRITE_THREAD_INTERVAL = "WriteThreadInterval";
        public const string MIVOLIX_UPOS_COMM_IN_BUFF_SIZE = "InputBufferSize";
        public const string MIVOLIX_UPOS_COMM_IN_TIMEOUT = "InputTimeout";
        public const string MIVOLIX_UPOS_COMM_RECEIVE_TIMEOUT = "ReceiveTimeout";
        public const string MIVOLIX_UPOS_COMM_RECEIVE_RETRY_TIME = "ReceiveRetryTime";
        public const string MIVOLIX_UPOS_COMM_READ_THREAD_INTERVAL = "ReadThreadInterval";
        public const string MIVOLIX_UPOS_COMM_OFFLINE_RETRY_TIME = "OfflineRetryIntervalTime";
        public const string MIVOLIX_UPOS_COMM_OFFLINE_COUNT = "OfflineCount";
        /// <summary>
        /// StatusThreadInterval is the third thread-interval text, after the write and read ones.
        /// The name says STATE while the text says Status.
        /// </summary>
        public const string MIVOLIX_UPOS_COMM_STATE_THREAD_INTERVAL = "StatusThreadInterval";
        public const string MIVOLIX_UPOS_COMM_LOG_OBJECT = "LogObject";

        /// <summary>
        /// The serial group holds five texts, from BaudRate through FlowType.
        /// </summary>
        public const string MIVOLIX_UPOS_SERIAL_BAUD_RATE = "BaudRate";
        public const string MIVOLIX_UPOS_SERIAL_BIT_LENGTH = "BitLength";
        public const string MIVOLIX_UPOS_SERIAL_PARITY = "Parity";
        public const string MIVOLIX_UPOS_SERIAL_STOP_BITS = "StopBits";
        public const string MIVOLIX_UPOS_SERIAL_FLOW_TYPE = "FlowType";

        /// <summary>
        /// OutPipe and InPipe form the USB pair. The extra spaces before the equals signs only
        /// align the two lines.
        /// </summary>
        public const string MIVOLIX_UPOS_USB_OUT_PIPE  = "OutPipe";
        public const string MIVOLIX_UPOS_USB_IN_PIPE   = "InPipe";

        /// <summary>
        /// TcpPort and UdpPort open the Ethernet group. The four Udp texts after the blank line are
        /// separate from their plain port-run counterparts such as TransmitTimeout and
        /// ReceiveTimeout.
        /// </summary>
        public const string MIVOLIX_UPOS_ETHER_TCP_PORT = "TcpPort";
        public const string MIVOLIX_UPOS_ETHER_UDP_PORT = "UdpPort";

        public const string MIVOLIX_UPOS_ETHER_UDP_RETRY_INTERVAL = "UdpRetryIntervalTime";
        public const string MIVOLIX_UPOS_ETHER_UDP_RETRY_COUNT = "UdpRetryCount";
        public const string MIVOLIX_UPOS_ETHER_UDP_TRANSMIT_TIMEOUT = "UdpTransmitTimeout";
        /// <summary>
        /// The name says RETRY_TIMEOUT while the text reads UdpReceiveTimeout.
        /// </summary>
        public const string MIVOLIX_UPOS_ETHER_UDP_RETRY_TIMEOUT = "UdpReceiveTimeout";


        public const string MIVOLIX_UPOS_PRN_DEVICESERVICEDESCRIPTION = "DeviceServiceDescritpion";
        public const string MIVOLIX_UPOS_PRN_PHYSICALDEVICEDESCRIPTION = "PhysicalDeviceDescription";
        /// <summary>
        /// The name says STARTYEAR while the text reads DevelopmentStart.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_DEVELOPMENTSTARTYEAR = "DevelopmentStart";

        /// <summary>
        /// Eight SetupPOSRecPaperSize texts follow. The 58mm side has a plain ColumnEmulate form
        /// plus 36, 34, 33 and 30; the 80mm side has the plain form plus 36 and 34. Unlike the
        /// other ColumnEmulate texts in the class, these put an underscore before ColumnEmulate.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_58MM_COLUMNEMULATE = "SetupPOSRecPaperSize58mm_ColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_80MM_COLUMNEMULATE = "SetupPOSRecPaperSize80mm_ColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_58MM_COLUMNEMULATE36 = "SetupPOSRecPaperSize58mm_ColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_58MM_COLUMNEMULATE34 = "SetupPOSRecPaperSize58mm_ColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_58MM_COLUMNEMULATE33 = "SetupPOSRecPaperSize58mm_ColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_58MM_COLUMNEMULATE30 = "SetupPOSRecPaperSize58mm_ColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_80MM_COLUMNEMULATE36 = "SetupPOSRecPaperSize80mm_ColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_SETUPPOS_REC_PAPERSIZE_80MM_COLUMNEMULATE34 = "SetupPOSRecPaperSize80mm_ColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_DEFAULTICSMATCHINGUNICODEMODULE = "DefalutICSMatchingUnicodeModule";
        /// <summary>
        /// SupportEnabledBuzzer differs from the SupportBuzzer text in the printer run by the word
        /// Enabled, so the two are separate keys.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_SUPPORT_ENABLED_BUZZER = "SupportEnabledBuzzer";

        /// <summary>
        /// The paper-width texts use the same suffix spread as the SetupPOS ones: 80mm has plain,
        /// ColumnEmulate, 36 and 34, and 58mm adds 33 and 30. Here no underscore comes before
        /// ColumnEmulate.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_80MM = "PaparWidth80mm";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_80MM_COLUMN_EMULATE = "PaparWidth80mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_80MM_COLUMN_EMULATE36 = "PaparWidth80mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_80MM_COLUMN_EMULATE34 = "PaparWidth80mmColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_58MM = "PaparWidth58mm";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_58MM_COLUMN_EMULATE = "PaparWidth58mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_58MM_COLUMN_EMULATE36 = "PaparWidth58mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_58MM_COLUMN_EMULATE34 = "PaparWidth58mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_58MM_COLUMN_EMULATE33 = "PaparWidth58mmColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_PAPERWIDTH_58MM_COLUMN_EMULATE30 = "PaparWidth58mmColumnEmulate30";

        /// <summary>
        /// PageModeMaxHeight carries no width in its text, while its sibling ends in 58mm; the
        /// class has no 80mm form of this key.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_PAGEMODE_MAX_HEIGHT = "PageModeMaxHeight";
        public const string MIVOLIX_UPOS_PRN_PAGEMODE_MAX_HEIGHT_58MM = "PageModeMaxHeight58mm";

        /// <summary>
        /// For each of the A, B and C sets at 58mm, the texts come in nine forms: plain,
        /// ColumnEmulate, ColumnEmulate36, 34, 33 and 30, then JP, JPColumnEmulate and
        /// JPColumnEmulate33. The JP forms carry no numbered suffix other than 33.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM = "RecLineCharsA58mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_COLUMN_EMULATE = "RecLineCharsA58mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_COLUMN_EMULATE36 = "RecLineCharsA58mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_COLUMN_EMULATE34 = "RecLineCharsA58mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_COLUMN_EMULATE33 = "RecLineCharsA58mmColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_COLUMN_EMULATE30 = "RecLineCharsA58mmColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_JP = "RecLineCharsA58mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_JP_COLUMN_EMULATE = "RecLineCharsA58mmJPColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_58MM_JP_COLUMN_EMULATE33 = "RecLineCharsA58mmJPColumnEmulate33";

        /// <summary>
        /// The B set repeats the nine forms of the A set above, with B in place of A.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM = "RecLineCharsB58mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_COLUMN_EMULATE = "RecLineCharsB58mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_COLUMN_EMULATE36 = "RecLineCharsB58mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_COLUMN_EMULATE34 = "RecLineCharsB58mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_COLUMN_EMULATE33 = "RecLineCharsB58mmColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_COLUMN_EMULATE30 = "RecLineCharsB58mmColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_JP = "RecLineCharsB58mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_JP_COLUMN_EMULATE = "RecLineCharsB58mmJPColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_58MM_JP_COLUMN_EMULATE33 = "RecLineCharsB58mmJPColumnEmulate33";

        /// <summary>
        /// The C set repeats the same nine forms, with C in place of the set letter.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM = "RecLineCharsC58mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_COLUMN_EMULATE = "RecLineCharsC58mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_COLUMN_EMULATE36 = "RecLineCharsC58mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_COLUMN_EMULATE34 = "RecLineCharsC58mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_COLUMN_EMULATE33 = "RecLineCharsC58mmColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_COLUMN_EMULATE30 = "RecLineCharsC58mmColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_JP = "RecLineCharsC58mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_JP_COLUMN_EMULATE = "RecLineCharsC58mmJPColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_58MM_JP_COLUMN_EMULATE33 = "RecLineCharsC58mmJPColumnEmulate33";

        /// <summary>
        /// The List texts repeat the same nine forms, with List in place of the set letter.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM = "RecLineCharsList58mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_COLUMN_EMULATE = "RecLineCharsList58mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_COLUMN_EMULATE36 = "RecLineCharsList58mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_COLUMN_EMULATE34 = "RecLineCharsList58mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_COLUMN_EMULATE33 = "RecLineCharsList58mmColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_COLUMN_EMULATE30 = "RecLineCharsList58mmColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_JP = "RecLineCharsList58mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_JP_COLUMN_EMULATE = "RecLineCharsList58mmJPColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_58MM_JP_COLUMN_EMULATE33 = "RecLineCharsList58mmJPColumnEmulate33";

        /// <summary>
        /// RecLineToPaperCut58mm has no column-emulate forms. Its 80mm twin appears after the 80mm
        /// line-chars texts.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINETOPAPERCUT_58MM = "RecLineToPaperCut58mm";

        /// <summary>
        /// RecSidewaysMaxChars58mm has only the plain form. The MaxLines key has the plain form,
        /// ColumnEmulate, and the 36, 34, 33 and 30 suffixes.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXCHARS_58MM = "RecSidewaysMaxChars58mm";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_58MM = "RecSidewaysMaxLines58mm";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_58MM_COLUMN_EMULATE = "RecSidewaysMaxLines58mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_58MM_COLUMN_EMULATE36 = "RecSidewaysMaxLines58mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_58MM_COLUMN_EMULATE34 = "RecSidewaysMaxLines58mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_58MM_COLUMN_EMULATE33 = "RecSidewaysMaxLines58mmColumnEmulate33";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_58MM_COLUMN_EMULATE30 = "RecSidewaysMaxLines58mmColumnEmulate30";
                
        /// <summary>
        /// At 80mm each set has six forms: plain, ColumnEmulate, 36, 34, JP and JPColumnEmulate. No
        /// 80mm text carries 33 or 30, and no 80mm JP text carries a number.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_80MM = "RecLineCharsA80mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_80MM_COLUMN_EMULATE = "RecLineCharsA80mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_80MM_COLUMN_EMULATE36 = "RecLineCharsA80mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_80MM_COLUMN_EMULATE34 = "RecLineCharsA80mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_80MM_JP = "RecLineCharsA80mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_A_80MM_JP_COLUMN_EMULATE = "RecLineCharsA80mmJPColumnEmulate";

        /// <summary>
        /// The B set at 80mm repeats the six forms of the A set above.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_80MM = "RecLineCharsB80mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_80MM_COLUMN_EMULATE = "RecLineCharsB80mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_80MM_COLUMN_EMULATE36 = "RecLineCharsB80mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_80MM_COLUMN_EMULATE34 = "RecLineCharsB80mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_80MM_JP = "RecLineCharsB80mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_B_80MM_JP_COLUMN_EMULATE = "RecLineCharsB80mmJPColumnEmulate";

        /// <summary>
        /// The C set at 80mm repeats the same six forms.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_80MM = "RecLineCharsC80mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_80MM_COLUMN_EMULATE = "RecLineCharsC80mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_80MM_COLUMN_EMULATE36 = "RecLineCharsC80mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_80MM_COLUMN_EMULATE34 = "RecLineCharsC80mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_80MM_JP = "RecLineCharsC80mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_C_80MM_JP_COLUMN_EMULATE = "RecLineCharsC80mmJPColumnEmulate";
   
        /// <summary>
        /// The D and E sets appear only at 58mm and only in plain form. They sit after the 80mm C
        /// block rather than with the other 58mm texts.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_D_58MM = "RecLineCharsD58mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARS_E_58MM = "RecLineCharsE58mm";

        /// <summary>
        /// The 80mm List texts use the same six forms as the 80mm A, B and C sets.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_80MM = "RecLineCharsList80mm";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_80MM_COLUMN_EMULATE = "RecLineCharsList80mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_80MM_COLUMN_EMULATE36 = "RecLineCharsList80mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_80MM_COLUMN_EMULATE34 = "RecLineCharsList80mmColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_80MM_JP = "RecLineCharsList80mmJP";
        public const string MIVOLIX_UPOS_PRN_REC_LINECHARSLIST_80MM_JP_COLUMN_EMULATE = "RecLineCharsList80mmJPColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_REC_LINETOPAPERCUT_80MM = "RecLineToPaperCut80mm";

        /// <summary>
        /// At 80mm, MaxChars again has only the plain form. MaxLines has plain, ColumnEmulate, 36
        /// and 34.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXCHARS_80MM = "RecSidewaysMaxChars80mm";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_80MM = "RecSidewaysMaxLines80mm";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_80MM_COLUMN_EMULATE = "RecSidewaysMaxLines80mmColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_80MM_COLUMN_EMULATE36 = "RecSidewaysMaxLines80mmColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_REC_SIDEWAYSMAXLINES_80MM_COLUMN_EMULATE34 = "RecSidewaysMaxLines80mmColumnEmulate34";


        /// <summary>
        /// Each font here has three texts: CharacterWidth, CharacterHeight or BaseLineDots, then a
        /// script tag of ANK, JP, TC, SC or KO, the word Font and a letter. ANK runs from A to E
        /// and has an extra B form ending in ForJP; JP, TC, SC and KO run from A to C. That gives
        /// eighteen triples in this block.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_A = "CharacterWidthANKFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_A = "CharacterHeightANKFontA";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_A = "BaseLineDotsANKFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B = "CharacterWidthANKFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B = "CharacterHeightANKFontB";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B = "BaseLineDotsANKFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_C = "CharacterWidthANKFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_C = "CharacterHeightANKFontC";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_C = "BaseLineDotsANKFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_D = "CharacterWidthANKFontD";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_D = "CharacterHeightANKFontD";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_D = "BaseLineDotsANKFontD";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_E = "CharacterWidthANKFontE";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_E = "CharacterHeightANKFontE";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_E = "BaseLineDotsANKFontE";
        /// <summary>
        /// ForJP comes after Font B in these texts, so this triple is distinct from the JP Font B
        /// triple below, whose text puts JP before Font.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B_FOR_JP = "CharacterWidthANKFontBForJP";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B_FOR_JP = "CharacterHeightANKFontBForJP";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B_FOR_JP = "BaseLineDotsANKFontBForJP";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_A = "CharacterWidthJPFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_A = "CharacterHeightJPFontA";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_A = "BaseLineDotsJPFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_B = "CharacterWidthJPFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_B = "CharacterHeightJPFontB";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_B = "BaseLineDotsJPFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_C = "CharacterWidthJPFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_C = "CharacterHeightJPFontC";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_C = "BaseLineDotsJPFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_A = "CharacterWidthTCFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_A = "CharacterHeightTCFontA";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_A = "BaseLineDotsTCFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_B = "CharacterWidthTCFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_B = "CharacterHeightTCFontB";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_B = "BaseLineDotsTCFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_C = "CharacterWidthTCFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_C = "CharacterHeightTCFontC";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_C = "BaseLineDotsTCFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_A = "CharacterWidthSCFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_A = "CharacterHeightSCFontA";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_A = "BaseLineDotsSCFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_B = "CharacterWidthSCFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_B = "CharacterHeightSCFontB";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_B = "BaseLineDotsSCFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_C = "CharacterWidthSCFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_C = "CharacterHeightSCFontC";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_C = "BaseLineDotsSCFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_A = "CharacterWidthKOFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_A = "CharacterHeightKOFontA";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_A = "BaseLineDotsKOFontA";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_B = "CharacterWidthKOFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_B = "CharacterHeightKOFontB";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_B = "BaseLineDotsKOFontB";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_C = "CharacterWidthKOFontC";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_C = "CharacterHeightKOFontC";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_C = "BaseLineDotsKOFontC";

        /// <summary>
        /// With ColumnEmulate appended, this block covers ANK, JP, TC, SC and KO for fonts A to C.
        /// It adds a triple ending in ColumnEmulate58mm for ANK A to C, TC A and B, and SC A and B;
        /// JP, KO, TC C and SC C have none. The D and E fonts have no column-emulate texts anywhere
        /// in the class.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_A_COLUMN_EMULATE = "CharacterWidthANKFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_A_COLUMN_EMULATE = "CharacterHeightANKFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_A_COLUMN_EMULATE = "BaseLineDotsANKFontAColumnEmulate";

        /// <summary>
        /// The 58mm suffix follows ColumnEmulate in the text, so
        /// CharacterWidthANKFontAColumnEmulate58mm is a separate key from the triple just above.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_A_COLUMN_EMULATE_58MM = "CharacterWidthANKFontAColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_A_COLUMN_EMULATE_58MM = "CharacterHeightANKFontAColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_A_COLUMN_EMULATE_58MM = "BaseLineDotsANKFontAColumnEmulate58mm";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B_COLUMN_EMULATE = "CharacterWidthANKFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B_COLUMN_EMULATE = "CharacterHeightANKFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B_COLUMN_EMULATE = "BaseLineDotsANKFontBColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B_COLUMN_EMULATE_58MM = "CharacterWidthANKFontBColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B_COLUMN_EMULATE_58MM = "CharacterHeightANKFontBColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B_COLUMN_EMULATE_58MM = "BaseLineDotsANKFontBColumnEmulate58mm";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_C_COLUMN_EMULATE = "CharacterWidthANKFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_C_COLUMN_EMULATE = "CharacterHeightANKFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_C_COLUMN_EMULATE = "BaseLineDotsANKFontCColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_C_COLUMN_EMULATE_58MM = "CharacterWidthANKFontCColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_C_COLUMN_EMULATE_58MM = "CharacterHeightANKFontCColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_C_COLUMN_EMULATE_58MM = "BaseLineDotsANKFontCColumnEmulate58mm";

        /// <summary>
        /// The JP triples here have ColumnEmulate forms but no 58mm forms.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_A_COLUMN_EMULATE = "CharacterWidthJPFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_A_COLUMN_EMULATE = "CharacterHeightJPFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_A_COLUMN_EMULATE = "BaseLineDotsJPFontAColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_B_COLUMN_EMULATE = "CharacterWidthJPFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_B_COLUMN_EMULATE = "CharacterHeightJPFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_B_COLUMN_EMULATE = "BaseLineDotsJPFontBColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_C_COLUMN_EMULATE = "CharacterWidthJPFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_C_COLUMN_EMULATE = "CharacterHeightJPFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_C_COLUMN_EMULATE = "BaseLineDotsJPFontCColumnEmulate";

        /// <summary>
        /// The TC fonts A and B each have a plain column-emulate triple followed by a 58mm one,
        /// while TC C has only the plain triple.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_A_COLUMN_EMULATE = "CharacterWidthTCFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_A_COLUMN_EMULATE = "CharacterHeightTCFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_A_COLUMN_EMULATE = "BaseLineDotsTCFontAColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_A_COLUMN_EMULATE_58MM = "CharacterWidthTCFontAColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_A_COLUMN_EMULATE_58MM = "CharacterHeightTCFontAColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_A_COLUMN_EMULATE_58MM = "BaseLineDotsTCFontAColumnEmulate58mm";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_B_COLUMN_EMULATE = "CharacterWidthTCFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_B_COLUMN_EMULATE = "CharacterHeightTCFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_B_COLUMN_EMULATE = "BaseLineDotsTCFontBColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_B_COLUMN_EMULATE_58MM = "CharacterWidthTCFontBColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_B_COLUMN_EMULATE_58MM = "CharacterHeightTCFontBColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_B_COLUMN_EMULATE_58MM = "BaseLineDotsTCFontBColumnEmulate58mm";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_C_COLUMN_EMULATE = "CharacterWidthTCFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_C_COLUMN_EMULATE = "CharacterHeightTCFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_C_COLUMN_EMULATE = "BaseLineDotsTCFontCColumnEmulate";

        /// <summary>
        /// The SC fonts repeat the TC layout: 58mm triples for A and B, and none for C.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_A_COLUMN_EMULATE = "CharacterWidthSCFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_A_COLUMN_EMULATE = "CharacterHeightSCFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_A_COLUMN_EMULATE = "BaseLineDotsSCFontAColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_A_COLUMN_EMULATE_58MM = "CharacterWidthSCFontAColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_A_COLUMN_EMULATE_58MM = "CharacterHeightSCFontAColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_A_COLUMN_EMULATE_58MM = "BaseLineDotsSCFontAColumnEmulate58mm";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_B_COLUMN_EMULATE = "CharacterWidthSCFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_B_COLUMN_EMULATE = "CharacterHeightSCFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_B_COLUMN_EMULATE = "BaseLineDotsSCFontBColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_B_COLUMN_EMULATE_58MM = "CharacterWidthSCFontBColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_B_COLUMN_EMULATE_58MM = "CharacterHeightSCFontBColumnEmulate58mm";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_B_COLUMN_EMULATE_58MM = "BaseLineDotsSCFontBColumnEmulate58mm";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_C_COLUMN_EMULATE = "CharacterWidthSCFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_C_COLUMN_EMULATE = "CharacterHeightSCFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_C_COLUMN_EMULATE = "BaseLineDotsSCFontCColumnEmulate";

        /// <summary>
        /// The KO triples, like the JP ones, have no 58mm forms.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_A_COLUMN_EMULATE = "CharacterWidthKOFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_A_COLUMN_EMULATE = "CharacterHeightKOFontAColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_A_COLUMN_EMULATE = "BaseLineDotsKOFontAColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_B_COLUMN_EMULATE = "CharacterWidthKOFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_B_COLUMN_EMULATE = "CharacterHeightKOFontBColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_B_COLUMN_EMULATE = "BaseLineDotsKOFontBColumnEmulate";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_C_COLUMN_EMULATE = "CharacterWidthKOFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_C_COLUMN_EMULATE = "CharacterHeightKOFontCColumnEmulate";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_C_COLUMN_EMULATE = "BaseLineDotsKOFontCColumnEmulate";

        /// <summary>
        /// The 36 block repeats all fifteen script-and-font triples, ANK, JP, TC, SC and KO with
        /// fonts A to C, as forty-five texts ending in 36. None has a 58mm form.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_A_COLUMN_EMULATE36 = "CharacterWidthANKFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_A_COLUMN_EMULATE36 = "CharacterHeightANKFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_A_COLUMN_EMULATE36 = "BaseLineDotsANKFontAColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B_COLUMN_EMULATE36 = "CharacterWidthANKFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B_COLUMN_EMULATE36 = "CharacterHeightANKFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B_COLUMN_EMULATE36 = "BaseLineDotsANKFontBColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_C_COLUMN_EMULATE36 = "CharacterWidthANKFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_C_COLUMN_EMULATE36 = "CharacterHeightANKFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_C_COLUMN_EMULATE36 = "BaseLineDotsANKFontCColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_A_COLUMN_EMULATE36 = "CharacterWidthJPFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_A_COLUMN_EMULATE36 = "CharacterHeightJPFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_A_COLUMN_EMULATE36 = "BaseLineDotsJPFontAColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_B_COLUMN_EMULATE36 = "CharacterWidthJPFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_B_COLUMN_EMULATE36 = "CharacterHeightJPFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_B_COLUMN_EMULATE36 = "BaseLineDotsJPFontBColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_C_COLUMN_EMULATE36 = "CharacterWidthJPFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_C_COLUMN_EMULATE36 = "CharacterHeightJPFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_C_COLUMN_EMULATE36 = "BaseLineDotsJPFontCColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_A_COLUMN_EMULATE36 = "CharacterWidthTCFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_A_COLUMN_EMULATE36 = "CharacterHeightTCFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_A_COLUMN_EMULATE36 = "BaseLineDotsTCFontAColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_B_COLUMN_EMULATE36 = "CharacterWidthTCFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_B_COLUMN_EMULATE36 = "CharacterHeightTCFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_B_COLUMN_EMULATE36 = "BaseLineDotsTCFontBColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_C_COLUMN_EMULATE36 = "CharacterWidthTCFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_C_COLUMN_EMULATE36 = "CharacterHeightTCFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_C_COLUMN_EMULATE36 = "BaseLineDotsTCFontCColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_A_COLUMN_EMULATE36 = "CharacterWidthSCFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_A_COLUMN_EMULATE36 = "CharacterHeightSCFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_A_COLUMN_EMULATE36 = "BaseLineDotsSCFontAColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_B_COLUMN_EMULATE36 = "CharacterWidthSCFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_B_COLUMN_EMULATE36 = "CharacterHeightSCFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_B_COLUMN_EMULATE36 = "BaseLineDotsSCFontBColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_C_COLUMN_EMULATE36 = "CharacterWidthSCFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_C_COLUMN_EMULATE36 = "CharacterHeightSCFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_C_COLUMN_EMULATE36 = "BaseLineDotsSCFontCColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_A_COLUMN_EMULATE36 = "CharacterWidthKOFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_A_COLUMN_EMULATE36 = "CharacterHeightKOFontAColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_A_COLUMN_EMULATE36 = "BaseLineDotsKOFontAColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_B_COLUMN_EMULATE36 = "CharacterWidthKOFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_B_COLUMN_EMULATE36 = "CharacterHeightKOFontBColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_B_COLUMN_EMULATE36 = "BaseLineDotsKOFontBColumnEmulate36";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_C_COLUMN_EMULATE36 = "CharacterWidthKOFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_C_COLUMN_EMULATE36 = "CharacterHeightKOFontCColumnEmulate36";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_C_COLUMN_EMULATE36 = "BaseLineDotsKOFontCColumnEmulate36";

        /// <summary>
        /// The 34 block has the same fifteen triples as the 36 block, with 34 as the suffix.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_A_COLUMN_EMULATE34 = "CharacterWidthANKFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_A_COLUMN_EMULATE34 = "CharacterHeightANKFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_A_COLUMN_EMULATE34 = "BaseLineDotsANKFontAColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B_COLUMN_EMULATE34 = "CharacterWidthANKFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B_COLUMN_EMULATE34 = "CharacterHeightANKFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B_COLUMN_EMULATE34 = "BaseLineDotsANKFontBColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_C_COLUMN_EMULATE34 = "CharacterWidthANKFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_C_COLUMN_EMULATE34 = "CharacterHeightANKFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_C_COLUMN_EMULATE34 = "BaseLineDotsANKFontCColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_A_COLUMN_EMULATE34 = "CharacterWidthJPFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_A_COLUMN_EMULATE34 = "CharacterHeightJPFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_A_COLUMN_EMULATE34 = "BaseLineDotsJPFontAColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_B_COLUMN_EMULATE34 = "CharacterWidthJPFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_B_COLUMN_EMULATE34 = "CharacterHeightJPFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_B_COLUMN_EMULATE34 = "BaseLineDotsJPFontBColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_C_COLUMN_EMULATE34 = "CharacterWidthJPFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_C_COLUMN_EMULATE34 = "CharacterHeightJPFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_C_COLUMN_EMULATE34 = "BaseLineDotsJPFontCColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_A_COLUMN_EMULATE34 = "CharacterWidthTCFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_A_COLUMN_EMULATE34 = "CharacterHeightTCFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_A_COLUMN_EMULATE34 = "BaseLineDotsTCFontAColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_B_COLUMN_EMULATE34 = "CharacterWidthTCFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_B_COLUMN_EMULATE34 = "CharacterHeightTCFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_B_COLUMN_EMULATE34 = "BaseLineDotsTCFontBColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_C_COLUMN_EMULATE34 = "CharacterWidthTCFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_C_COLUMN_EMULATE34 = "CharacterHeightTCFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_C_COLUMN_EMULATE34 = "BaseLineDotsTCFontCColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_A_COLUMN_EMULATE34 = "CharacterWidthSCFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_A_COLUMN_EMULATE34 = "CharacterHeightSCFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_A_COLUMN_EMULATE34 = "BaseLineDotsSCFontAColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_B_COLUMN_EMULATE34 = "CharacterWidthSCFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_B_COLUMN_EMULATE34 = "CharacterHeightSCFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_B_COLUMN_EMULATE34 = "BaseLineDotsSCFontBColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_C_COLUMN_EMULATE34 = "CharacterWidthSCFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_C_COLUMN_EMULATE34 = "CharacterHeightSCFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_C_COLUMN_EMULATE34 = "BaseLineDotsSCFontCColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_A_COLUMN_EMULATE34 = "CharacterWidthKOFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_A_COLUMN_EMULATE34 = "CharacterHeightKOFontAColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_A_COLUMN_EMULATE34 = "BaseLineDotsKOFontAColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_B_COLUMN_EMULATE34 = "CharacterWidthKOFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_B_COLUMN_EMULATE34 = "CharacterHeightKOFontBColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_B_COLUMN_EMULATE34 = "BaseLineDotsKOFontBColumnEmulate34";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_C_COLUMN_EMULATE34 = "CharacterWidthKOFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_C_COLUMN_EMULATE34 = "CharacterHeightKOFontCColumnEmulate34";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_C_COLUMN_EMULATE34 = "BaseLineDotsKOFontCColumnEmulate34";

        /// <summary>
        /// The 30 block has the same fifteen triples again, with 30 as the suffix. The class holds
        /// no font texts ending in 33, although 33 does appear in the SetupPOS, paper-width and
        /// line-chars texts.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_A_COLUMN_EMULATE30 = "CharacterWidthANKFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_A_COLUMN_EMULATE30 = "CharacterHeightANKFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_A_COLUMN_EMULATE30 = "BaseLineDotsANKFontAColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_B_COLUMN_EMULATE30 = "CharacterWidthANKFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_B_COLUMN_EMULATE30 = "CharacterHeightANKFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_B_COLUMN_EMULATE30 = "BaseLineDotsANKFontBColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_ANK_FONT_C_COLUMN_EMULATE30 = "CharacterWidthANKFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_ANK_FONT_C_COLUMN_EMULATE30 = "CharacterHeightANKFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_ANK_FONT_C_COLUMN_EMULATE30 = "BaseLineDotsANKFontCColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_A_COLUMN_EMULATE30 = "CharacterWidthJPFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_A_COLUMN_EMULATE30 = "CharacterHeightJPFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_A_COLUMN_EMULATE30 = "BaseLineDotsJPFontAColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_B_COLUMN_EMULATE30 = "CharacterWidthJPFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_B_COLUMN_EMULATE30 = "CharacterHeightJPFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_B_COLUMN_EMULATE30 = "BaseLineDotsJPFontBColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_JP_FONT_C_COLUMN_EMULATE30 = "CharacterWidthJPFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_JP_FONT_C_COLUMN_EMULATE30 = "CharacterHeightJPFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_JP_FONT_C_COLUMN_EMULATE30 = "BaseLineDotsJPFontCColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_A_COLUMN_EMULATE30 = "CharacterWidthTCFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_A_COLUMN_EMULATE30 = "CharacterHeightTCFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_A_COLUMN_EMULATE30 = "BaseLineDotsTCFontAColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_B_COLUMN_EMULATE30 = "CharacterWidthTCFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_B_COLUMN_EMULATE30 = "CharacterHeightTCFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_B_COLUMN_EMULATE30 = "BaseLineDotsTCFontBColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_TC_FONT_C_COLUMN_EMULATE30 = "CharacterWidthTCFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_TC_FONT_C_COLUMN_EMULATE30 = "CharacterHeightTCFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_TC_FONT_C_COLUMN_EMULATE30 = "BaseLineDotsTCFontCColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_A_COLUMN_EMULATE30 = "CharacterWidthSCFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_A_COLUMN_EMULATE30 = "CharacterHeightSCFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_A_COLUMN_EMULATE30 = "BaseLineDotsSCFontAColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_B_COLUMN_EMULATE30 = "CharacterWidthSCFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_B_COLUMN_EMULATE30 = "CharacterHeightSCFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_B_COLUMN_EMULATE30 = "BaseLineDotsSCFontBColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_SC_FONT_C_COLUMN_EMULATE30 = "CharacterWidthSCFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_SC_FONT_C_COLUMN_EMULATE30 = "CharacterHeightSCFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_SC_FONT_C_COLUMN_EMULATE30 = "BaseLineDotsSCFontCColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_A_COLUMN_EMULATE30 = "CharacterWidthKOFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_A_COLUMN_EMULATE30 = "CharacterHeightKOFontAColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_A_COLUMN_EMULATE30 = "BaseLineDotsKOFontAColumnEmulate30";

        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_B_COLUMN_EMULATE30 = "CharacterWidthKOFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_B_COLUMN_EMULATE30 = "CharacterHeightKOFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_B_COLUMN_EMULATE30 = "BaseLineDotsKOFontBColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_WIDTH_KO_FONT_C_COLUMN_EMULATE30 = "CharacterWidthKOFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_CHARACTER_HEIGHT_KO_FONT_C_COLUMN_EMULATE30 = "CharacterHeightKOFontCColumnEmulate30";
        public const string MIVOLIX_UPOS_PRN_BASELINE_DOTS_KO_FONT_C_COLUMN_EMULATE30 = "BaseLineDotsKOFontCColumnEmulate30";

        /// <summary>
        /// These thirteen texts start with Cap and have no station part. The CapConcurrent texts
        /// name two stations each: JrnRec, JrnSlp and RecSlp.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CAPCHARACTERSET = "CapCharacterSet";
        public const string MIVOLIX_UPOS_PRN_CAPMAPCHARACTERSET = "CapMapCharacterSet";
        public const string MIVOLIX_UPOS_PRN_CAPSTATISTICSREPORTING = "CapStatisticsReporting";
        public const string MIVOLIX_UPOS_PRN_CAPUPDATESTATISTICS = "CapUpdateStatistics";
        public const string MIVOLIX_UPOS_PRN_CAPCONCURRENTJRNREC = "CapConcurrentJrnRec";
        public const string MIVOLIX_UPOS_PRN_CAPCONCURRENTJRNSLP = "CapConcurrentJrnSlp";
        public const string MIVOLIX_UPOS_PRN_CAPCONCURRENTRECSLP = "CapConcurrentRecSlp";
        public const string MIVOLIX_UPOS_PRN_CAPCOVERSENSOR = "CapCoverSensor";
        public const string MIVOLIX_UPOS_PRN_CAPTRANSACTION = "CapTransaction";
        public const string MIVOLIX_UPOS_PRN_CAPALIGNMENT = "CapAlignment";
        public const string MIVOLIX_UPOS_PRN_CAPLEFTMARGIN = "CapLeftMargin";
        public const string MIVOLIX_UPOS_PRN_CAPREVERSEVIDEO = "CapReverseVideo";
        public const string MIVOLIX_UPOS_PRN_CAPSHADING = "CapShading";

        /// <summary>
        /// DistanceHeadToCutter, PrintDpiX and PrintDpiY sit between the two capability groups and
        /// carry no Cap prefix.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_DISTANCE_HEAD_TO_CUTTER = "DistanceHeadToCutter";
        public const string MIVOLIX_UPOS_PRN_PRINT_DPI_X = "PrintDpiX";
        public const string MIVOLIX_UPOS_PRN_PRINT_DPI_Y = "PrintDpiY";
        /// <summary>
        /// From here to CapStnPageMode, the texts mostly read CapStn followed by a feature, with
        /// three CapRec texts among them. StnNearEnd is the one text in this stretch without Cap.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_CAPSTN2COLOR = "CapStn2Color";
        public const string MIVOLIX_UPOS_PRN_CAPSTNBARCODE = "CapStnBarCode";
        public const string MIVOLIX_UPOS_PRN_CAPSTNBITMAP = "CapStnBitmap";
        public const string MIVOLIX_UPOS_PRN_CAPSTNBOLD = "CapStnBold";
        public const string MIVOLIX_UPOS_PRN_CAPSTNCARTRIDGESENSOR = "CapStnCartridgeSensor";
        public const string MIVOLIX_UPOS_PRN_CAPSTNCOLOR = "CapStnColor";
        public const string MIVOLIX_UPOS_PRN_CAPSTNDHIGH = "CapStnDhigh";
        public const string MIVOLIX_UPOS_PRN_CAPSTNDWIDE = "CapStnDwide";
        public const string MIVOLIX_UPOS_PRN_CAPSTNDWIDEDHIGH = "CapStnDwideDhigh";
        public const string MIVOLIX_UPOS_PRN_CAPSTNEMPTYSENSOR = "CapStnEmptySensor";
        public const string MIVOLIX_UPOS_PRN_CAPSTNITALIC = "CapStnItalic";
        public const string MIVOLIX_UPOS_PRN_CAPSTNLEFT90 = "CapStnLeft90";
        public const string MIVOLIX_UPOS_PRN_CAPRECMARKFEED = "CapRecMarkFeed";
        public const string MIVOLIX_UPOS_PRN_CAPSTNNEARRENDSENSOR = "CapStnNearEndSensor";
        /// <summary>
        /// StnNearEnd is separate from CapStnNearEndSensor on the line above; it lacks both the Cap
        /// prefix and the Sensor ending.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_STNNEAREND = "StnNearEnd";
        public const string MIVOLIX_UPOS_PRN_CAPRECPAPERCUT = "CapRecPapercut";
        public const string MIVOLIX_UPOS_PRN_CAPSTNPRESENT  = "CapStnPresent";
        public const string MIVOLIX_UPOS_PRN_CAPSTNRIGHT90 = "CapStnRight90";
        public const string MIVOLIX_UPOS_PRN_CAPSTNROTATE180 = "CapStnRotate180";
        public const string MIVOLIX_UPOS_PRN_CAPRECSTAMP = "CapRecStamp";
        public const string MIVOLIX_UPOS_PRN_CAPSTNUNDERLINE = "CapStnUnderline";
        public const string MIVOLIX_UPOS_PRN_CAPSTNPAGEMODE = "CapStnPageMode";
        /// <summary>
        /// SupportUTF8, SupportCutterFunction and Support16Gradiation start with Support like
        /// SupportBuzzer earlier in the printer run. DeviceInfoFileName closes this group.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_SUPPORT_UTF8 = "SupportUTF8";
        public const string MIVOLIX_UPOS_PRN_SUPPORT_CUTTER_FUNCTION = "SupportCutterFunction";
        public const string MIVOLIX_UPOS_PRN_SUPPORT_16GRADIATION = "Support16Gradiation";
        public const string MIVOLIX_UPOS_PRN_DEVICE_INFO_FILENAME = "DeviceInfoFileName";

        /// <summary>
        /// The thirty-eight generic texts all begin with Generic, followed by Service (seven
        /// texts), Initialization (twenty-six), Command (four) or State (one).
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_TYPE = "GenericServiceType";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_TYPE = "GenericInitializationType";
        public const string MIVOLIX_UPOS_PRN_GENERIC_COMMAND_CREATOR_TYPE = "GenericCommandCreatorType";
        public const string MIVOLIX_UPOS_PRN_GENERIC_COMMAND_FONT_HEIGHT_CHANGE = "GenericCommandFontHeightChange";
        public const string MIVOLIX_UPOS_PRN_GENERIC_COMMAND_CUTTER = "GenericCommandCutter";
        public const string MIVOLIX_UPOS_PRN_GENERIC_COMMAND_KANJIFONT_TYPE = "GenericCommandKanjiFontType";
        /// <summary>
        /// The four Func texts name their feature after Func. FuncBattery uses mixed case, while
        /// DLEDC41, LABELREMOVAL and BLACKMARK are written in capitals.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_FUNC_BATTERY = "GenericInitializationFuncBattery";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_FUNC_DLE_DC4_1 = "GenericInitializationFuncDLEDC41";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_FUNC_LABEL_REMOVAL = "GenericInitializationFuncLABELREMOVAL";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_FUNC_BLACKMARK = "GenericInitializationFuncBLACKMARK";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_PRINT_DPI = "GenericInitializationPrintDPI";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_GSI_TYPE = "GenericInitializationGSIType";
        /// <summary>
        /// GenericInitializationGSITypeElse extends the GSIType text on the line above, so the two
        /// constants are distinct keys.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_GSI_TYPE_ELSE = "GenericInitializationGSITypeElse";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_SCANNER_SUPPORT = "GenericInitializationScannerSupport";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_MEMSWITCH = "GenericInitializationMemSwitch";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_PAPERWIDTH_TYPE = "GenericInitializationPaperWidthType";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_AUTO_CUTTER_ERROR = "GenericInitializationAutoCutterError";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_WAIT_ONLINE = "GenericInitializationWaitOnline";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_FEED_BUTTON = "GenericInitializationFeedButton";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_MECHANICAL_ERROR = "GenericInitializationMechanicalError";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_UNRECOVERBLE_ERROR = "GenericInitializationUnrecoverbleError";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_AUTO_RECOVER = "GenericInitializationAutoRecover";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_RECEIPT_NEAREND = "GenericInitializationReceiptNearEnd";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_RECEIPT_END = "GenericInitializationReceiptEnd";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_OFFLINE_COMMAND_EXECUTE = "GenericInitializationOfflineCommandExecute";
        /// <summary>
        /// The CustomizeValue text extends the OfflineCommandExecute text on the line above, so the
        /// two constants are distinct keys.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_OFFLINE_COMMAND_EXECUTE_CUSTOMIZEVALUE = "GenericInitializationOfflineCommandExecuteCustomizeValue";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_PAPERTAKENSENSOR_STATUS = "GenericInitializationPaperTakenSensorStatus";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_AUTO_POWEROFF = "GenericInitializationAutoPowerOff";
        /// <summary>
        /// SupportGS28C here and ServiceSupportGS28V below differ in both the Initialization and
        /// Service part and the final letter.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_SUPPORT_GS28C = "GenericInitializationSupportGS28C";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_SUPPORT_NEAREND = "GenericInitializationSupportNearEnd";
        public const string MIVOLIX_UPOS_PRN_GENERIC_INITIALIZATION_SUPPORT_RED = "GenericInitializationSupportRED";
        /// <summary>
        /// The Service texts resume here after the initialization block, all as
        /// GenericServiceSupport followed by a feature.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_SUPPORT_BARCODE = "GenericServiceSupportBarcode";
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_SUPPORT_KANJI_FONT_NUM = "GenericServiceSupportKanjiFontNum";
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_SUPPORT_GS28V = "GenericServiceSupportGS28V";
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_SUPPORT_RESERVEDCUT = "GenericServiceSupportReservedCut";
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_SUPPORT_ESCM = "GenericServiceSupportESCM";
        public const string MIVOLIX_UPOS_PRN_GENERIC_SERVICE_SUPPORT_TAKEN_SENSOR = "GenericServiceSupportTakenSensor";
        /// <summary>
        /// GenericStatePaperJamSupport is the only text with State after Generic, and it is the
        /// last constant in the class.
        /// </summary>
        public const string MIVOLIX_UPOS_PRN_GENERIC_STATE_PAPER_JAM_SUPPORT = "GenericStatePaperJamSupport";

    }
}
