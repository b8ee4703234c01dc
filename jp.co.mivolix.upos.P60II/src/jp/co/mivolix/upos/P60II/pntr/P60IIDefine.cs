namespace jp.co.mivolix.upos.P60II.pntr
{
    // The constant sets P60IIService names stand nowhere in the tree; they are written here from its callers, with only
    // the members it uses. Unless a member says otherwise, its value is the literal that the sibling P20Service (025)
    // passes at the same call (P20Service is the same service written with literals). CS_n, code pages, barcode
    // symbologies, colours and international characters are the UnifiedPOS / ESC/POS numbers their names mean.

    /// <summary>Names P60IIService uses bare (the base service of its core held them).</summary>
    public static class P60IIDefine
    {
        public const string CMD_CLEAR_DATA = "";
        public const string CMD_CLEAR_ERROR = "";
        // the value the core's XML setting keeps when the entry names no RecCharactersPerLine
        public const string FILE_NOUSED = "";
    }

    public static class STATION { public const int RECEIPT = 0; }

    /// <summary>UnifiedPOS character sets: each value is the number in its name.</summary>
    public static class CHARACTER_SET
    {
        public const int CS_120 = 120, CS_121 = 121, CS_126 = 126, CS_130 = 130, CS_131 = 131, CS_150 = 150, CS_151 = 151,
            CS_152 = 152, CS_153 = 153, CS_154 = 154, CS_155 = 155, CS_255 = 255, CS_437 = 437, CS_720 = 720, CS_737 = 737,
            CS_775 = 775, CS_850 = 850, CS_851 = 851, CS_852 = 852, CS_853 = 853, CS_855 = 855, CS_857 = 857, CS_858 = 858,
            CS_860 = 860, CS_861 = 861, CS_862 = 862, CS_863 = 863, CS_864 = 864, CS_865 = 865, CS_866 = 866, CS_869 = 869,
            CS_932 = 932, CS_936 = 936, CS_950 = 950, CS_997 = 997, CS_998 = 998, CS_999 = 999, CS_1098 = 1098,
            CS_1125 = 1125, CS_1250 = 1250, CS_1251 = 1251, CS_1252 = 1252, CS_1253 = 1253, CS_1254 = 1254, CS_1255 = 1255,
            CS_1256 = 1256, CS_1257 = 1257, CS_1258 = 1258;
    }

    /// <summary>Kanji code pages: the number in the name.</summary>
    public static class CODE_PAGE
    {
        public const int KANJI_CODEPAGE_437 = 437, KANJI_CODEPAGE_932 = 932, KANJI_CODEPAGE_936 = 936, KANJI_CODEPAGE_950 = 950;
    }

    /// <summary>UnifiedPOS barcode symbologies (PTR_BCS_*): the numbers P20Service lists for the same codes.</summary>
    public static class TM_BARCODE
    {
        public const int UPCA = 101, UPCE = 102, JAN8 = 103, EAN8 = 103, JAN13 = 104, EAN13 = 104, ITF = 106, CODABAR = 107,
            CODE39 = 108, CODE93 = 109, CODE128 = 110, EAN128 = 120, GSI128 = 123, RSS14 = 131, RSS_EXPANDED = 132,
            GS1_DATABAR_STACKED_OMNIDIRECTIONAL = 133, GS1_DATABAR_EXPANDED_STACKED = 134, PDF417 = 201, MAXICODE = 202,
            DATAMATRIX = 203, QRCODE = 204, AZTEC = 206;
    }

    /// <summary>The entry's PortType (the core reads 3 and 5 as Bluetooth/Ethernet, 2 as LAN).</summary>
    public static class TM_COMMON_PORTTYPE
    {
        public const int BT = 0, COM = 1, TMLAN = 2, TMBT = 3, TMETHERNET = 5, USB = 6;
    }

    /// <summary>The entry's TwoByteCharacter.</summary>
    public static class TWO_BYTE_CHARACTER
    {
        public const int JAPANESE = 1, KOREAN = 2, TRADITONAL_CHINESE = 3, SIMPLIFIED_CHINESE = 4;
    }

    /// <summary>The printer's kanji type (device setting KANJI).</summary>
    public static class OL_TWO_BYTE
    {
        public const int JAPAN_ONLY = 1, KANJI_MODE = 2, TRADITIONAL_CHINESE_MODE = 4, KOREAN_MODE = 8, SIMPLIFIED_CHINESE_MODE = 16;
    }

    /// <summary>ESC R n international character sets (n as ESC/POS numbers them).</summary>
    public static class INTERNATIONAL_CHAR { public const int USA = 0, JAPAN = 8, CHINA = 15; }

    public static class DEVICE_SETTING { public const int KANJI = 2, ROLL_PAPER = 3, AUTO_DRAWER_CLOSE_TIME = 6; }

    public static class DEFINE_VALUE { public const int INVALID = -1; }

    public static class INITIALIZE_PROGRESS { public const int CANCEL = 2; }

    public static class POWER_STATE { public const int POWER_ONLINE = 1; }

    /// <summary>DirectIO command numbers (P20Service's font change and battery commands).</summary>
    public static class CmdNo { public const int ChangeFont = 600, GetBattery = 610; }

    public static class FONT { public const int FONT_A = 0, FONT_B = 1, FONT_C = 2; }

    public static class FONT_TYPE { public const int FONT_A = 0, FONT_B = 1, FONT_C = 2; }

    public static class FONT_KANJI { public const int FONT_KANJI_B = 0, FONT_KANJI_8C_16C = 1, FONT_KANJI_NORMAL = 3; }

    public static class FONT_UNIT { public const int UNIT_1_DIVISION = 0; }

    public static class FONT_TYPEFACE_DATA { public const int TYPEFACE_42_COLUMNS = 0; }

    public static class INCLUDE_ESC_SEQUENCE_DATA { public const int EMBED_ESC = 0; }

    // Font sizes in dots: the 420-dot line of 58 mm paper divided by the 35, 42 and 52 columns the service gives each
    // font, with the heights and kanji sizes P20Service gives its fonts of those widths.
    public static class CHARACTER_FONT_A { public const int NORMAL_WIDTH = 12, NORMAL_HEIGHT = 24, KANJI_WIDTH = 24, KANJI_HEIGHT = 24; }
    public static class CHARACTER_FONT_B { public const int NORMAL_WIDTH = 10, NORMAL_HEIGHT = 24, KANJI_WIDTH = 20, KANJI_HEIGHT = 24; }
    public static class CHARACTER_FONT_C { public const int NORMAL_WIDTH = 8, NORMAL_HEIGHT = 16, KANJI_WIDTH = 16, KANJI_HEIGHT = 16; }

    public static class ALIGNMENT { public const int ALIGNMENT_UNKNOWN = -1; }

    public static class ROTATION { public const int ROTATE_NORMAL = 1; }

    public static class ARPINSTALL_TYPE { public const int RECEIPT_AND_JOURNAL = 1; }

    public static class CAP_MARK_FEED { public const int CAP_MF_UNSUPPORTED = 0; }

    public static class CART_SENSORS { public const int CART_UNKNOWN = 0; }

    public static class CART_STATES { public const int CART_ERROR = 0x10000000; }

    public static class COLORS { public const int COLOR_PRIMARY = 1; }

    public static class CUTTER_TYPE { public const int PARTIAL_CUTTER = 32; }

    public static class POSITION_Y { public const int POSY_FROM_HEAD_TO_CUTTER = 103, POSY_FROM_STAMP_TO_CUTTER = 0; }

    public static class HEAD_TYPE { public const int THERMAL = 3; }

    public static class DEFAULT_LINE_SPACING_LIMIT { public const int MAX_VALUE = 255, MIN_VALUE = 1; }

    public static class SIZE_MULTI_RANGE { public const int HEIGHT_MAX_INDEX = 8, WIDTH_MAX_INDEX = 8; }

    public static class PRINT_DPI { public const int DPI_203 = 203; }

    public static class REVERSE_FEED { public const int REVERSE_FEED_MAX = 0; }

    public static class PAGE_HEIGHT { public const int MAX_PAGE_HEIGHT = 2400; }

    public static class PAPER_REC_SIZE { public const int PRINT_REGIONS_HEIGHT = 831; }

    /// <summary>Receipt paper width in mm (the entry's RecPaperSize); the printer is set in 0.01 mm.</summary>
    public static class RECPAPERSIZE { public const int PAPER_TWO_INCH = 58; }
    public static class PAPER_WIDTH
    {
        // INVALID and PAPER_60MM come from their names only
        public const int INVALID = 0, PAPER_58MM = 58, PAPER_60MM = 60, RELATIONAL_COEFFICIENT_OF_MM_AND_UNIT = 100;
    }

    public static class OL_POSITION_INFO { public const int HORIZONTAL = 0, VERTICAL = 1; }

    public static class M_STEP { public const int STEP_X1 = 1; }

    /// <summary>Image command types, as core v1_14_0001T1's ImageConst numbers them (P20Service: NV 802, raster 34).</summary>
    public static class CMD_TYPE
    {
        public const int SET_CPI = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageConst.IMG_CMD_RST;
        public const int DOT_IMAGE = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageConst.IMG_CMD_GRAPH;
        public const int DEL_ALL_CPI = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageConst.IMG_CMD_GRAPH;
        public const int NV_PRINT_EX = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageConst.IMG_CMD_NV_DL;
        public const int MONO = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageConst.IMG_CMD_DL;
    }

    /// <summary>Image function flags: P20Service's 323 (NV image) and 368 (raster image) split over the names.</summary>
    public static class NV_IMAGE_FUNCTION_TYPE { public const int NVprintBitModeFlag = 0x03, NVprintAspectModeFlag = 0x40, NVprintSizeModeFlag = 0x100; }
    public static class ERR_HANDLING_DOT_IMAGE { public const int RECOVER_ERROR_FOR_IMAGE = 0x100; }
    // ImageConst.REDUCE_TYPE_MONO (0): threshold conversion to monochrome
    public static class CONVERT_TO_MONOCHROME { public const int THRESHOLD_BY_SOFTWEAR = 0; }
    public static class PRINT_COMMAND_TYPE { public const int MSL = 0x40; }
    public static class PRINT_MODE { public const int IMAGE_NORMAL = 0x10, IMAGE_SIDEWAYS = 0x20; }

    public static class IMAGE
    {
        /// <summary>Indexes of the image command table CreateImageCommandStruct fills (NV image, bitmap).</summary>
        public static class DATA_INDEX { public const int SETDOWNLOAD = 0, MAX_KIND_SET = 2; }
        public static class GRAPH_DOWNLOAD_INCLUDE_COMMDATA_LEN { public const int INCLUDE_COMMDATA_LEN = 24; }
    }
}
