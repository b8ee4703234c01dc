namespace jp.co.mivolix.uposcommon
{
	public abstract class MivolixLineDisplayConst
	{
		/// <summary>
		/// The Direct I/O command codes run from 100 to 119 with no gaps. Add new commands at 120
		/// or above.
		/// </summary>
		public const int DISP_DI_OUTPUT = 100;
		public const int DISP_DI_GRAPHIC = 101;
		public const int DISP_DI_SETLINESPACE = 102;
		/// <summary>
		/// DISP_DI_SETFONT (103) and DISP_DI_SET_FONT (107) are separate command codes with
		/// different values, so one cannot stand in for the other.
		/// </summary>
		public const int DISP_DI_SETFONT = 103;
		public const int DISP_DI_GETMODE = 104;
		public const int DISP_DI_GW_STYLE = 105;
		public const int DISP_DI_SLIDESHOW = 106;
		public const int DISP_DI_SET_FONT = 107;
		public const int DISP_DI_GET_FONT = 108;
		public const int DISP_DI_CLEAR_BARCODE = 109;
		public const int DISP_DI_SET_BARCODE_DATA = 110;
		public const int DISP_DI_DISPLAY_BARCODE = 111;
		public const int DISP_DI_LAYOUT = 112;
		public const int DISP_DI_ROW_COLUMN = 113;
		public const int DISP_DI_DISPLAY_BACKGROUND_COLOR = 114;
		public const int DISP_DI_SET_TEXT_COLOR = 115;
		public const int DISP_DI_REGISTER_IMAGE = 116;
		public const int DISP_DI_DISPLAY_IMAGE = 117;
		public const int DISP_DI_DISPLAY_NV_IMAGE = 118;
		public const int DISP_DI_CLEAR_IMAGE = 119;

		public const int DISP_DI_FONT_A = 0;
		public const int DISP_DI_FONT_B = 1;

		public const int DISP_DI_MODE_CHARACTER = 0;
		public const int DISP_DI_MODE_GRAPHICS = 1;

		public const int DISP_DI_GW_NORMAL = 0;
		public const int DISP_DI_GW_TRANSPARENT = 1;

		public const int DISP_DI_DUMMY = 0;
		public const int DISP_DI_QRCODE_MODEL_1 = 1;
		public const int DISP_DI_QRCODE_MODEL_2 = 2;

		public const int DISP_DI_ALL_AREA = 0;
		public const int DISP_DI_TEXT_AREA = 1;
		/// <summary>
		/// The slideshow area is 64, set apart from the all-area and text-area values 0 and 1.
		/// </summary>
		public const int DISP_DI_SLIDESHOW_AREA = 64;

		/// <summary>
		/// The language font codes are spaced in tens (0, 11, 21, 31, 41), apart from the 0 and 1
		/// used by FONT_A and FONT_B.
		/// </summary>
		public const int DISP_DI_FONT_ANK = 0;
		public const int DISP_DI_FONT_JP = 11;
		public const int DISP_DI_FONT_SC = 21;
		public const int DISP_DI_FONT_TC = 31;
		public const int DISP_DI_FONT_KO = 41;

		public const int DISP_DI_SLIDESHOW_START = 0;
		public const int DISP_DI_SLIDESHOW_STOP = 1;

		/// <summary>
		/// These values are 0x0100 and 0x0101, above the area values 0, 1 and 64 declared above, so
		/// the two sets do not share a number.
		/// </summary>
		public const int DISP_DI_BG_COLOR_ODD = 0x0100;
		public const int DISP_DI_BG_COLOR_EVEN = 0x0101;

		/// <summary>
		/// Colours are 24-bit RGB values packed as 0xRRGGBB. For example, DISP_DI_ORANGE 0xFFA500
		/// is red 255, green 165 and blue 0, and DISP_DI_NAVY 0x0080 is blue 128 with red and green
		/// at zero. Several names share one value (AQUA and CYAN, FUCHSIA and MAGENTA, each GRAY
		/// and GREY pair), so a value cannot be mapped back to a single name.
		/// </summary>
		public const long DISP_DI_BLACK = 0x0000;
		public const long DISP_DI_NAVY = 0x0080;
		public const long DISP_DI_DARKBLUE = 0x008B;
		public const long DISP_DI_MEDIUMBLUE = 0x00CD;
		public const long DISP_DI_BLUE = 0x00FF;
		public const long DISP_DI_DARKGREEN = 0x6400;
		public const long DISP_DI_GREEN = 0x8000;
		public const long DISP_DI_TEAL = 0x8080;
		public const long DISP_DI_DARKCYAN = 0x8B8B;
		public const long DISP_DI_DEEPSKYBLUE = 0xBFFF;
		public const long DISP_DI_DARKTURQUOISE = 0xCED1;
		public const long DISP_DI_MEDIUMSPRINGGREEN = 0xFA9A;
		public const long DISP_DI_LIME = 0xFF00;
		public const long DISP_DI_SPRINGGREEN = 0xFF7F;
		public const long DISP_DI_AQUA = 0xFFFF;
		public const long DISP_DI_CYAN = 0xFFFF;
		public const long DISP_DI_MIDNIGHTBLUE = 0x191970;
		public const long DISP_DI_DODGERBLUE = 0x1E90FF;
		public const long DISP_DI_LIGHTSEAGREEN = 0x20B2AA;
		public const long DISP_DI_FORESTGREEN = 0x228B22;
		public const long DISP_DI_SEAGREEN = 0x2E8B57;
		public const long DISP_DI_DARKSLATEGRAY = 0x2F4F4F;
		public const long DISP_DI_DARKSLATEGREY = 0x2F4F4F;
		public const long DISP_DI_LIMEGREEN = 0x32CD32;
		public const long DISP_DI_MEDIUMSEAGREEN = 0x3CB371;
		public const long DISP_DI_TURQUOISE = 0x40E0D0;
		public const long DISP_DI_ROYALBLUE = 0x4169E1;
		public const long DISP_DI_STEELBLUE = 0x4682B4;
		public const long DISP_DI_DARKSLATEBLUE = 0x483D8B;
		public const long DISP_DI_MEDIUMTURQUOISE = 0x48D1CC;
		public const long DISP_DI_INDIGO = 0x4B0082;
		public const long DISP_DI_DARKOLIVEGREEN = 0x556B2F;
		public const long DISP_DI_CADETBLUE = 0x5F9EA0;
		public const long DISP_DI_CORNFLOWERBLUE = 0x6495ED;
		public const long DISP_DI_MEDIUMAQUAMARINE = 0x66CDAA;
		public const long DISP_DI_DIMGRAY = 0x696969;
		public const long DISP_DI_DIMGREY = 0x696969;
		public const long DISP_DI_SLATEBLUE = 0x6A5ACD;
		public const long DISP_DI_OLIVEDRAB = 0x6B8E23;
		public const long DISP_DI_SLATEGRAY = 0x708090;
		public const long DISP_DI_SLATEGREY = 0x708090;
		public const long DISP_DI_LIGHTSLATEGRAY = 0x778899;
		public const long DISP_DI_LIGHTSLATEGREY = 0x778899;
		public const long DISP_DI_MEDIUMSLATEBLUE = 0x7B68EE;
		public const long DISP_DI_LAWNGREEN = 0x7CFC00;
		public const long DISP_DI_CHARTREUSE = 0x7FFF00;
		public const long DISP_DI_AQUAMARINE = 0x7FFFD4;
		public const long DISP_DI_MAROON = 0x800000;
		public const long DISP_DI_PURPLE = 0x800080;
		public const long DISP_DI_OLIVE = 0x808000;
		public const long DISP_DI_GRAY = 0x808080;
		public const long DISP_DI_GREY = 0x808080;
		public const long DISP_DI_SKYBLUE = 0x87CEEB;
		public const long DISP_DI_LIGHTSKYBLUE = 0x87CEFA;
		public const long DISP_DI_BLUEVIOLET = 0x8A2BE2;
		public const long DISP_DI_DARKRED = 0x8B0000;
		public const long DISP_DI_DARKMAGENTA = 0x8B008B;
		public const long DISP_DI_SADDLEBROWN = 0x8B4513;
		public const long DISP_DI_DARKSEAGREEN = 0x8FBC8F;
		public const long DISP_DI_LIGHTGREEN = 0x90EE90;
		public const long DISP_DI_MEDIUMPURPLE = 0x9370D8;
		public const long DISP_DI_DARKVIOLET = 0x9400D3;
		public const long DISP_DI_PALEGREEN = 0x98FB98;
		public const long DISP_DI_DARKORCHID = 0x9932CC;
		public const long DISP_DI_YELLOWGREEN = 0x9ACD32;
		public const long DISP_DI_SIENNA = 0xA0522D;
		public const long DISP_DI_BROWN = 0xA52A2A;
		public const long DISP_DI_DARKGRAY = 0xA9A9A9;
		public const long DISP_DI_DARKGREY = 0xA9A9A9;
		public const long DISP_DI_LIGHTBLUE = 0xADD8E6;
		public const long DISP_DI_GREENYELLOW = 0xADFF2F;
		public const long DISP_DI_PALETURQUOISE = 0xAFEEEE;
		public const long DISP_DI_LIGHTSTEELBLUE = 0xB0C4DE;
		public const long DISP_DI_POWDERBLUE = 0xB0E0E6;
		public const long DISP_DI_FIREBRICK = 0xB22222;
		public const long DISP_DI_DARKGOLDENROD = 0xB8860B;
		public const long DISP_DI_MEDIUMORCHID = 0xBA55D3;
		public const long DISP_DI_ROSYBROWN = 0xBC8F8F;
		public const long DISP_DI_DARKKHAKI = 0xBDB76B;
		public const long DISP_DI_SILVER = 0xC0C0C0;
		public const long DISP_DI_MEDIUMVIOLETRED = 0xC71585;
		public const long DISP_DI_INDIANRED = 0xCD5C5C;
		public const long DISP_DI_PERU = 0xCD853F;
		public const long DISP_DI_CHOCOLATE = 0xD2691E;
		public const long DISP_DI_TAN = 0xD2B48C;
		public const long DISP_DI_LIGHTGRAY = 0xD3D3D3;
		public const long DISP_DI_LIGHTGREY = 0xD3D3D3;
		public const long DISP_DI_PALEVIOLETRED = 0xD87093;
		public const long DISP_DI_THISTLE = 0xD8BFD8;
		public const long DISP_DI_ORCHID = 0xDA70D6;
		public const long DISP_DI_GOLDENROD = 0xDAA520;
		public const long DISP_DI_CRIMSON = 0xDC143C;
		public const long DISP_DI_GAINSBORO = 0xDCDCDC;
		public const long DISP_DI_PLUM = 0xDDA0DD;
		public const long DISP_DI_BURLYWOOD = 0xDEB887;
		public const long DISP_DI_LIGHTCYAN = 0xE0FFFF;
		public const long DISP_DI_LAVENDER = 0xE6E6FA;
		public const long DISP_DI_DARKSALMON = 0xE9967A;
		public const long DISP_DI_VIOLET = 0xEE82EE;
		public const long DISP_DI_PALEGOLDENROD = 0xEEE8AA;
		public const long DISP_DI_LIGHTCORAL = 0xF08080;
		public const long DISP_DI_KHAKI = 0xF0E68C;
		public const long DISP_DI_ALICEBLUE = 0xF0F8FF;
		public const long DISP_DI_HONEYDEW = 0xF0FFF0;
		public const long DISP_DI_AZURE = 0xF0FFFF;
		public const long DISP_DI_SANDYBROWN = 0xF4A460;
		public const long DISP_DI_WHEAT = 0xF5DEB3;
		public const long DISP_DI_BEIGE = 0xF5F5DC;
		public const long DISP_DI_WHITESMOKE = 0xF5F5F5;
		public const long DISP_DI_MINTCREAM = 0xF5FFFA;
		public const long DISP_DI_GHOSTWHITE = 0xF8F8FF;
		public const long DISP_DI_SALMON = 0xFA8072;
		public const long DISP_DI_ANTIQUEWHITE = 0xFAEBD7;
		public const long DISP_DI_LINEN = 0xFAF0E6;
		public const long DISP_DI_LIGHTGOLDENRODYELLOW = 0xFAFAD2;
		public const long DISP_DI_OLDLACE = 0xFDF5E6;
		public const long DISP_DI_RED = 0xFF0000;
		public const long DISP_DI_FUCHSIA = 0xFF00FF;
		public const long DISP_DI_MAGENTA = 0xFF00FF;
		public const long DISP_DI_DEEPPINK = 0xFF1493;
		public const long DISP_DI_ORANGERED = 0xFF4500;
		public const long DISP_DI_TOMATO = 0xFF6347;
		public const long DISP_DI_HOTPINK = 0xFF69B4;
		public const long DISP_DI_CORAL = 0xFF7F50;
		public const long DISP_DI_DARKORANGE = 0xFF8C00;
		public const long DISP_DI_LIGHTSALMON = 0xFFA07A;
		public const long DISP_DI_ORANGE = 0xFFA500;
		public const long DISP_DI_LIGHTPINK = 0xFFB6C1;
		public const long DISP_DI_PINK = 0xFFC0CB;
		public const long DISP_DI_GOLD = 0xFFD700;
		public const long DISP_DI_PEACHPUFF = 0xFFDAB9;
		public const long DISP_DI_NAVAJOWHITE = 0xFFDEAD;
		public const long DISP_DI_MOCCASIN = 0xFFE4B5;
		public const long DISP_DI_BISQUE = 0xFFE4C4;
		public const long DISP_DI_MISTYROSE = 0xFFE4E1;
		public const long DISP_DI_BLANCHEDALMOND = 0xFFEBCD;
		public const long DISP_DI_PAPAYAWHIP = 0xFFEFD5;
		public const long DISP_DI_LAVENDERBLUSH = 0xFFF0F5;
		public const long DISP_DI_SEASHELL = 0xFFF5EE;
		public const long DISP_DI_CORNSILK = 0xFFF8DC;
		public const long DISP_DI_LEMONCHIFFON = 0xFFFACD;
		public const long DISP_DI_FLORALWHITE = 0xFFFAF0;
		public const long DISP_DI_SNOW = 0xFFFAFA;
		public const long DISP_DI_YELLOW = 0xFFFF00;
		public const long DISP_DI_LIGHTYELLOW = 0xFFFFE0;
		public const long DISP_DI_IVORY = 0xFFFFF0;
		public const long DISP_DI_WHITE = 0xFFFFFF;

		// Display error
		public const int UPOS_EDISP_TOOMANYDEFGLYPH = (MivolixUPOSConst.DISPERREXT + 1); // Exceeded maximum number of glyphs that can
		// be defined
		public const int UPOS_EDISP_TOOMANYWINDOW = (MivolixUPOSConst.DISPERREXT + 2); // Numbers of definitions of the window are
		// maximum
	}

	public class MivolixMICRConst
	{
		// Direct I/O
		public const int MICR_DI_CLEANING = 0;
		public const int MICR_DI_SELECT_CHECK_FONT = 6;

		// MICR error
		public const int UPOS_EMICR_DATAEND = (MivolixUPOSConst.MICRERREXT + 1); // There is no next piece of MICR data.

		// Direct-I/O argument
		public const int MICR_DI_MICR_CHECK_E13B = 1;
		public const int MICR_DI_MICR_CHECK_CMC7 = 2;
	}

	public class MivolixMSRConst
	{
		// Error - MSR error
		public const int UPOS_EMSR_ACCOUNTNUMBER = (MivolixUPOSConst.MSRERREXT + 1); // Invalid card number and tag sign codet.
		public const int UPOS_EMSR_SECONDFIELD = (MivolixUPOSConst.MSRERREXT + 2); // Invalid secondary data.
		public const int UPOS_EMSR_EXPIRATIONDATE = (MivolixUPOSConst.MSRERREXT + 3); // Invalid card validity term.
		public const int UPOS_EMSR_SERVICECODE = (MivolixUPOSConst.MSRERREXT + 4); // Invalid service code.
		public const int UPOS_EMSR_SURNAME = (MivolixUPOSConst.MSRERREXT + 5); // Invalid surname.
		public const int UPOS_EMSR_INVALID_LENGTH = (MivolixUPOSConst.MSRERREXT + 6); // Invalid data length.
		public const int UPOS_EMSR_WRONG_TRACK = (MivolixUPOSConst.MSRERREXT + 7); // Separate track data is confused.
		public const int UPOS_EMSR_DISAGREE_ACCOUNTNUMBER = (MivolixUPOSConst.MSRERREXT + 11); // The card number of the read track data does not match.
		public const int UPOS_EMSR_DISAGREE_SERVICECODE = (MivolixUPOSConst.MSRERREXT + 12); // The service code of the read track data does not match.
		public const int UPOS_EMSR_DISAGREE_EXPIRATIONDATE = (MivolixUPOSConst.MSRERREXT + 13); // The card validity term of the read track data does not match.
		public const int UPOS_EMSR_KBHOOKOPEN = (MivolixUPOSConst.MSRERREXT + 21);	// It is abnormal in the start process of ESC/POS Kbhook.
		public const int UPOS_EMSR_KBHOOKSTART = (MivolixUPOSConst.MSRERREXT + 22);	// The suspension of ESC/POS Kbhook failed.
		public const int UPOS_EMSR_KBHOOKSTOP = (MivolixUPOSConst.MSRERREXT + 23);	// The resumption of ESC/POS Kbhook failed.
		public const int UPOS_EMSR_KBHOOKCLOSE = (MivolixUPOSConst.MSRERREXT + 24);	// It is abnormal in the end process of ESC/POS Kbhook.
		public const int UPOS_EMSR_FAILURE = (MivolixUPOSConst.MSRERREXT + 25); // Acquisition of the track data was abnormal.
	}

	public class MivolixPOSPrinterConst
	{
		// Direct I/O
		public const int PTR_DI_GET_SUPPORT_FUNCTION = 1;
		public const int PTR_DI_BINARY_CONVERSION = 2;
		public const int PTR_DI_CODE128_TYPE = 3;

		public const int PTR_DI_OUTPUT_NORMAL = 100;
		public const int PTR_DI_OUTPUT_REALTIME = 101;

		public const int PTR_DI_PANEL_SWITCH = 110;

		public const int PTR_DI_RECOVER_ERROR = 120;
		public const int PTR_DI_HARDWARE_RESET = 121;

		public const int PTR_DI_PRINT_FLASH_BITMAP = 200;
		public const int PTR_DI_PRINT_FLASH_BITMAP2 = 201;
		public const int PTR_DI_DELETE_NVIMAGE = 210;

		public const int PTR_DI_SELECT_SLIP = 300;
		public const int PTR_DI_SLIP_EMPHASIS = 310;

		public const int PTR_DI_LABEL_SET_PRINT_MODE = 400;
		public const int PTR_DI_LABEL_SET_COUNT_MODE = 401;
		public const int PTR_DI_LABEL_PRINT_COUNT = 402;
		public const int PTR_DI_LABEL_SET_COUNT_VALUE = 403;

		public const int PTR_DI_DELAYED_CUT = 500;
		public const int PTR_DI_CUT_AND_FEED_TOF = 501;

		public const int PTR_DI_RING_BUZZER = 600;
		public const int PTR_DI_GET_BATTERY_STATUS = 610;

		public const int PTR_DI_SELECT_PAGE_MODE = 700;
		public const int PTR_DI_SET_PAPERLAYOUT = 710;
		public const int PTR_DI_GET_PAPERLAYOUT = 711;

		public const int PTR_DI_OPERATION_MODE = 750;

		public const int PTR_DI_RING_BUZZER_WITH_TIME = 800;
		public const int PTR_DI_UNITE_DATA_MODE = 900;
		/// <summary>
		/// The command codes are not kept in numeric order: 1500 is declared before 1200. When
		/// adding a code, check every value in this class for a duplicate, not just the
		/// neighbouring lines.
		/// </summary>
		public const int PTR_DI_SET_BITMAP_PRINTING_TYPE = 1500;

		public const int PTR_DI_SOUND_MELODY = 1200;

		public const int PTR_DI_SET_SLIP_ROTATE_FONT_TYPE = 1700;
        public const int PTR_DI_PRINT_FRANKING = 1800;
        public const int PTR_DI_GET_OFFLINE_CONDITION = 1900;

		public const int PTR_DI_SELECT_SLIP_PAPER_TYPE = 2000;

		public const int PTR_DI_PAPER_TAKEN_SENSOR_STATUS = 2100;

		// Direct I/O
		public const int PTR_DI_DUMMY = 0x0000;
		/// <summary>
		/// Each support flag is a distinct single bit, from 0x0001 up to 0x0080, so any combination
		/// fits in one byte. Test a flag with a bitwise AND, and give a new flag the next free bit,
		/// 0x0100.
		/// </summary>
		public const int PTR_DI_VALIDATION = 0x0001;
		public const int PTR_DI_EMPHASIS = 0x0002;
		public const int PTR_DI_LABEL = 0x0004;
		public const int PTR_DI_BLACK_MARK = 0x0008;
		public const int PTR_DI_GB18030 = 0x0010;
		public const int PTR_DI_PEELER = 0x0020;
		public const int PTR_DI_BATTERY = 0x0040;
		public const int PTR_DI_SOUTHASIA = 0x0080;

		/// <summary>
		/// Option values such as 0, 1 and 2 are reused across unrelated groups, for example
		/// BC_NONE, CODE_A and SLIP_FULLSLIP are all 0. Their meaning depends on which Direct I/O
		/// command they are passed with.
		/// </summary>
		public const int PTR_DI_BC_NONE = 0;
		public const int PTR_DI_BC_NIBBLE = 1;
		public const int PTR_DI_BC_DECIMAL = 2;
		public const int PTR_DI_CODE_A = 0;
		public const int PTR_DI_CODE_B = 1;
		public const int PTR_DI_CODE_C = 2;
		/// <summary>
		/// The value -1 is a sentinel meaning every image, rather than an image number.
		/// </summary>
		public const int PTR_DI_DELETE_ALL = -1;
		public const int PTR_DI_SLIP_FULLSLIP = 0;
		public const int PTR_DI_SLIP_VALIDATION = 1;
		public const int PTR_DI_DISABLE_EMPHASIS = 0;
		public const int PTR_DI_ENABLE_EMPHASIS = 1;
		public const int PTR_DI_LABEL_RIGHT_SPACE = 0;
		public const int PTR_DI_LABEL_RIGHT_ZERO = 1;
		public const int PTR_DI_LABEL_LEFT_SPACE = 2;
		/// <summary>
		/// The power-source flags sit in bits 8 and 9, above the battery level bits in the low
		/// byte, so one value can carry a source and a level without overlap. For example,
		/// POWERED_BY_BATTERY | BATTERY_LOW is 0x0200 | 0x20 = 0x0220.
		/// </summary>
		public const int PTR_DI_POWERED_BY_AC = 0x0100;
		public const int PTR_DI_POWERED_BY_BATTERY = 0x0200;
		/// <summary>
		/// Each battery level is a single bit, but the bit values do not follow charge order:
		/// NEAR_MIDDLE 0x80 is numerically higher than FULL 0x10. Test levels for equality or with
		/// a bit mask, never with a greater-than or less-than comparison.
		/// </summary>
		public const int PTR_DI_BATTERY_FULL = 0x10;
		public const int PTR_DI_BATTERY_NEAR_MIDDLE = 0x80;
		public const int PTR_DI_BATTERY_MIDDLE = 0x08;
		public const int PTR_DI_BATTERY_NEAR_LOW = 0x40;
		public const int PTR_DI_BATTERY_LOW = 0x20;
		public const int PTR_DI_BATTERY_NEAR_EMPTY = 0x04;
		public const int PTR_DI_BATTERY_CLOSE_EMPTY = 0x02;
		public const int PTR_DI_BATTERY_REMOVED = 0x01;
		/// <summary>
		/// The alignment values are single bits. The exit value 0 has none of them set.
		/// </summary>
		public const int PTR_DI_UNITE_UPPER_ALIGNMENT = 0x0001;
		public const int PTR_DI_UNITE_MIDDLE_ALIGNMENT = 0x0002;
		public const int PTR_DI_UNITE_LOWER_ALIGNMENT = 0x0004;
		public const int PTR_DI_UNITE_EXIT = 0;

		public const int PTR_DI_NORMAL_DOT_PAGE_MODE = 0;
		public const int PTR_DI_HALF_DOT_PAGE_MODE = 1;

		public const int PTR_DI_BITMAP_PRINTING_NORMAL = 0;
		public const int PTR_DI_BITMAP_PRINTING_MULTI_TONE = 1;

		// Direct I/O
		public const int PTR_DI_SOUND_PATTERN_1 = 1;
		public const int PTR_DI_SOUND_PATTERN_2 = 2;
		public const int PTR_DI_SOUND_PATTERN_3 = 3;
		public const int PTR_DI_SOUND_PATTERN_4 = 4;
		public const int PTR_DI_SOUND_PATTERN_5 = 5;

		/// <summary>
		/// The error and no-paper patterns start at 100, clear of the numbered patterns 1 to 5.
		/// </summary>
		public const int PTR_DI_SOUND_PATTERN_ERROR = 100;
		public const int PTR_DI_SOUND_PATTERN_NOPAPER = 101;

		public const int PTR_DI_ROTATE_FONT_A = 0;
		public const int PTR_DI_ROTATE_FONT_B = 1;

		/// <summary>
		/// The offline conditions are numbered 0 to 5, and 0 means online. The misspelled
		/// RECOVERBLE and UNRECOVERBLE names are part of the public field names.
		/// </summary>
		public const int PTR_DI_CONDITION_ONLINE = 0;
		public const int PTR_DI_CONDITION_RECEIPT_ONLY_OFFLINE = 1;
		public const int PTR_DI_CONDITION_SLIP_ONLY_OFFLINE = 2;
		public const int PTR_DI_CONDITION_OFFLINE_EXECUTE = 3;
		public const int PTR_DI_CONDITION_RECOVERBLE = 4;
		public const int PTR_DI_CONDITION_UNRECOVERBLE = 5;

		/// <summary>
		/// The slip paper types start at 1, so 0 does not name a paper type.
		/// </summary>
		public const int PTR_DI_SLIP_PAPER_NORMAL = 1;
		public const int PTR_DI_SLIP_PAPER_COPY = 2;

		public const int PTR_DI_OPERATION_MODE_SERIAL = 0;
		public const int PTR_DI_OPERATION_MODE_PEEL_OFF = 1;

		/// <summary>
		/// The value -1 reports that the paper state cannot be determined, as distinct from paper
		/// present (0) and no paper (1).
		/// </summary>
		public const int PTR_DI_DETECT_UNKNOWN = -1;
		public const int PTR_DI_DETECT_PAPER = 0;
		public const int PTR_DI_DETECT_NO_PAPER = 1;

		// Direct Io Event response code
		public const int PTR_DIE_RESPONSE = 0;
		public const int PTR_DIE_SET_BITMAP_MODE = 110;
		public const int PTR_DIE_BUTTON_OPERATION = 210;
		public const int PTR_DIE_LABEL_REMOVAL = 211;
		public const int PTR_DIE_LABEL_REMOVE_OK = 212;
		public const int PTR_DIE_LABEL_JAM = 213;
		public const int PTR_DIE_DAMAGED_THERMAL_HEAD_ELEMENT = 300;

		/// <summary>
		/// These are the memory kinds carried with events, numbered from 1. They share values with
		/// unrelated response codes, such as TERMINATE and CONTINUATION just below.
		/// </summary>
		public const int PTR_DIE_MEMORY = 1;
		public const int PTR_DIE_VRAM = 2;
		public const int PTR_DIE_NVRAM = 3;

		public const int PTR_DIE_TERMINATE = 0;
		public const int PTR_DIE_CONTINUATION = 1;

		// Direct I/O source action event number
		public const int PTR_SUE_POWERED_BY_AC = 100001;
		public const int PTR_SUE_POWERED_BY_BATTERY = 100002;
		public const int PTR_SUE_BATTERY_FULL = 100003;
		public const int PTR_SUE_BATTERY_NEAR_MIDDLE = 100009;
		public const int PTR_SUE_BATTERY_MIDDLE = 100004;
		public const int PTR_SUE_BATTERY_NEAR_LOW = 100010;
		public const int PTR_SUE_BATTERY_LOW = 100011;
		public const int PTR_SUE_BATTERY_NEAR_EMPTY = 100005;
		public const int PTR_SUE_BATTERY_CLOSE_EMPTY = 100006;
		public const int PTR_SUE_BATTERY_OK = 100007;
		public const int PTR_SUE_BATTERY_REMOVED = 100008;

		/// <summary>
		/// The printer codes are PTRERREXT plus 1 to 14, which gives 5001 to 5014.
		/// </summary>
		public const int UPOS_EPTR_UNRECOVERABLE = (MivolixUPOSConst.PTRERREXT + 1);			// An insurmountable error occurred.
		public const int UPOS_EPTR_CUTTER = (MivolixUPOSConst.PTRERREXT + 2);			// A cutter error occurred.
		public const int UPOS_EPTR_MECHANICAL = (MivolixUPOSConst.PTRERREXT + 3);			// A mechanical error occurred.
		public const int UPOS_EPTR_AUTOMATICAL = (MivolixUPOSConst.PTRERREXT + 4);			// An automatic recovery error occurred.
		public const int UPOS_EPTR_LABEL_JAM = (MivolixUPOSConst.PTRERREXT + 5);			// A label catch error occurred.
		public const int UPOS_EPTR_LABEL_REMOVAL = (MivolixUPOSConst.PTRERREXT + 6);			// . A label detachment wait condition occurred.
		public const int UPOS_EPTR_BUTTON_OPERATION = (MivolixUPOSConst.PTRERREXT + 7);			// . A label removal completion button is waited for, and the detachment wait condition has been achieved.
		public const int UPOS_EPTR_POWER_OFF = (MivolixUPOSConst.PTRERREXT + 8);			// . The power supply was switched off.
		/// <summary>
		/// This refers to UPOS_EX_WAITING_REMOVAL, which MivolixUPOSConst defines as EPSNERREXT +
		/// 24 = 1024, in the common range rather than the printer range.
		/// </summary>
		public const int UPOS_EPTR_RESTART = (MivolixUPOSConst.PTRERREXT + 9);			// . When completion or the UPOS_EX_WAITING_REMOVAL completed the removal error equal to the remaining error, and it was completed, it runs.
		public const int UPOS_EPTR_INITIALIZING = (MivolixUPOSConst.PTRERREXT + 10);	// . The error which generates it only at the initialization processing
		public const int UPOS_EPTR_CLEAR = (MivolixUPOSConst.PTRERREXT + 11);	// . Removed and delete the information of the error (under preparation).
		public const int UPOS_EPTR_REMOVE_BUTTON = (MivolixUPOSConst.PTRERREXT + 12);	// . The removal completion button was pushed, but subsequent processing cannot be performed because a remaining error remains.(Only DirectIO)
		public const int UPOS_EPTR_FIRMWARE_UPDATING = (MivolixUPOSConst.PTRERREXT + 13);	// . Firmware updating with DisplayText or value of Print method
		public const int UPOS_EPTR_FIRMWARE_PROCESS = (MivolixUPOSConst.PTRERREXT + 14); 	// . Firmware updating with SetBitmap or PrintFlashBitmap method

		// BarCode sType
		public const int PTR_BARCODE_TYPE_NONE = 0;
		public const int PTR_BARCODE_TYPE_1D = 1;
		public const int PTR_BARCODE_TYPE_2D = 2;
		public const int PTR_BARCODE_TYPE_TEXT = 3;
		public const int PTR_BARCODE_TYPE_COMPOSIT = 4;
		public const int PTR_BARCODE_TYPE_OTHER = 5;
		public const int PTR_BARCODE_TYPE_UNKNOWN = 99;
	}

	public class MivolixScannerConst 
	{
		// Direct I/O
		public const int SCAN_DI_OUTPUT = 0;

		// Scanner error
		public const int UPOS_ESCAN_PORTCOMM = (MivolixUPOSConst.SCANERREXT + 1); // There is a problem in the integrity of the port.
		public const int UPOS_ESCAN_DATAFORMAT = (MivolixUPOSConst.SCANERREXT + 2); // It is an unsupported data format.
		public const int UPOS_ESCAN_DATAEND = (MivolixUPOSConst.SCANERREXT + 3); // There is no next piece of scanner data.
	}

	/// <summary>
	/// This class holds the extended error base numbers that the device classes add offsets to.
	/// Each base is 1000 above the previous one, so a device's offsets must stay below 1000.
	/// Otherwise, for example, DISPERREXT + 1000 would equal MICRERREXT and collide with MICR
	/// codes. These are const fields, so C# copies their values into any assembly that uses them,
	/// and changing one requires rebuilding those assemblies.
	/// </summary>
	public class MivolixUPOSConst
	{
		// base number of extended error
		public const int EPSNERREXT = 1000;		// Device common
		public const int CASHERREXT = 2000;		// Cash drawer
		public const int DISPERREXT = 3000;		// Line Display
		public const int MICRERREXT = 4000;		// MICR Reader
		public const int PTRERREXT = 5000;		// Pos Printer
		public const int SCANERREXT = 6000;		// Scanner
		public const int PARAMERREXT = 7000;		// Device Setting
		public const int MSRERREXT = 8000;		// MSR
		public const int CHKERREXT = 9000;		// Check Scanner
		public const int PORTERREXT = 10000;		// OPOSPort driver
		public const int LOCKERREXT = 11000;		// Locker
		public const int EJERREXT = 12000;		// Electronic Journal Printer

		// Device common error
		public const int UPOS_EX_BADPORT = (EPSNERREXT + 1);	// Abnormality of input-output destination
		public const int UPOS_EX_PORTUSED = (EPSNERREXT + 2);	// Port use is impossible
		public const int UPOS_EX_NOTSUPPORTED = (EPSNERREXT + 3);	// An unsupported function was used
		public const int UPOS_EX_INVALID_VALUE = (EPSNERREXT + 4);	// Invalid value is used
		public const int UPOS_EX_INVALID_MODE = (EPSNERREXT + 5);	// Insufficient operation preparation
		public const int UPOS_EX_DEVBUSY = (EPSNERREXT + 6);	// ASyncMode setting impossible at the time of execution
		public const int UPOS_EX_TIMEOUT = (EPSNERREXT + 7);	// Timeout
		public const int UPOS_EX_TRANSMIT_ERROR = (EPSNERREXT + 8);	// A write failure error occurred
		public const int UPOS_EX_RECEIVE_ERROR = (EPSNERREXT + 9);	// A read failure error occurred
		/// <summary>
		/// This is -1, outside every base range, so it cannot be confused with any extended code
		/// built from a base plus an offset.
		/// </summary>
		public const int MIVOLIX_E_PECULIAR = (-1);
		public const int UPOS_EX_DISPOSE_ERROR_EVENT = (EPSNERREXT + 10);	// Failed to discard an error event
		public const int UPOS_EX_UNAUTHORIZED = (EPSNERREXT + 11);	// Failed to access the directory.
		public const int UPOS_EX_EXCEED_FILE_LIMIT = (EPSNERREXT + 12);	// You cannot register the files that exceeded specified size, or number of files
		public const int UPOS_EX_WAITING_REMOVAL = (EPSNERREXT + 24); // Waiting for Removal or Restart
		public const int UPOS_EX_FAIL_MULTI_INTERFACE_PRINTING = (EPSNERREXT + 31); // Failed to print on multi interface printer
	}
}
