// Constant classes that the TM-T70 service (T70Service) names and that stand nowhere, written from their callers.
// Values: the literals core v1_12_0001's T70Service has at the same places (character set lists, image command
// types, station and cap values, fonts, head and cutter types, the barcode image bits, the extended error codes
// of its ExtendedIllegalParameter/ExtendedIllegalState constants, device setting indexes); else ASCII codes and
// UPOS numbers by name (PaperSize 58 mm, the UPOS barcode alignments, UNICODE ICS).
namespace jp.co.mivolix.upos.core.v1_14_0001.pntr
{
	public class remarkcode
	{
		public const int DATA = 1004;
		public const int PROPERTY = 1004;
		public const int PEIFINTERNAL = 1005;
		public const int PEIFBARCODEPRINTING = 1005;
		public const int PAGEMODEPRINTING = 1005;
		public const int TRANSACTIONPRINTING = 1005;
		public const int ROTATEPRINTING = 1005;
	}

	// The device setting indexes (T70Service names them on BasePrinterSetting, an interface, which cannot hold
	// them; they are read here).
	public class DeviceSettingIndex
	{
		public const int OPT_COLOR = 1;
		public const int OPT_MODEL_NAME = 2;
		public const int OPT_PARALLEL = 3;
	}

	public class ASCII
	{
		public const int STX = 0x02;
		public const int EOT = 0x04;
		public const int FF = 0x0C;
		public const int DLE = 0x10;
		public const int CAN = 0x18;
		public const int ESC = 0x1B;
		public const int FS = 0x1C;
		public const int GS = 0x1D;
		public const int R = 0x52;
	}

	public class CodePageType
	{
		public const int PC_CP0 = 255;
		public const int PC_CP437 = 437;
		public const int PC_CP850 = 850;
		public const int PC_CP852 = 852;
		public const int PC_CP858 = 858;
		public const int PC_CP860 = 860;
		public const int PC_CP863 = 863;
		public const int PC_CP865 = 865;
		public const int PC_CP866 = 866;
		public const int PC_SHIFT_JIS = 932;
		public const int STANDARD32 = 997;
		public const int UNICODE = 999;
		public const int WINDOWS = 1252;
	}

	public class KanjiType
	{
		public const int UNICODE = 1;
		public const int SHIFT_JIS = 2;
	}

	public class CommandType
	{
		public const int BITMAP = 0x22;
		public const int RAM = 257;
		public const int NV = 802;
	}

	public class RAMFunctionType
	{
		public const int ZERO = 0;
	}

	public class BitmapFunctionType
	{
		public const int BIT_MAP = 0;
	}

	public class BufferId
	{
		public const int First = 0;
	}

	public class CapType
	{
		public const int ON_ONLY = 1;
		public const int ON_OFF = 2;
	}

	public class Station
	{
		public const int OPOS_S_RECEIPT = 0;
	}

	public class StationIndex
	{
		public const int OPOS_S_RECEIPT = 0;
		public const int OPOS_S_JOURNAL = 1;
	}

	public class CartridgeSensor
	{
		public const int NONE = 0;
	}

	public class CartridgeState
	{
		public const int NONE = 0;
	}

	public class ColorType
	{
		public const int PRIMARY = 1;
		public const int SECONDARY = 2;
	}

	public class JournalPrinterDescriptor
	{
		public const int NORMAL = 0;
	}

	public class PrinterPageModePrintDirection
	{
		public const int LEFT_TO_RIGHT = 1;
	}

	public class PaperSize
	{
		public const int SIZE58 = 58;
	}

	public class Alignment
	{
		public const int LEFT = -1;
		public const int CENTER = -2;
		public const int RIGHT = -3;
	}

	public class LetterQuality
	{
		public const int DRAFT = 0;
	}

	public class CutterMode
	{
		public const int FULL = 32;
	}

	public class FontSetting
	{
		public const int SWITCH = 0;
	}

	public class HeadType
	{
		public const int WARE912 = 3;
	}

	public class FontType
	{
		public const int ASCII = 0;
		public const int ANK = 1;
	}

	public class FontUnitType
	{
		public const int DOT = 0;
	}

	public class HriCode
	{
		public class Printer
		{
			public const int FONT_A = 1;
			public const int FONT_B = 2;
			public const int FONT_C = 4;
		}
	}

	public class OptType
	{
		public const int TRUE = 1;
	}

	public class optKanji
	{
		public const int TRUE = 1;
	}

	public class Sequence
	{
		public const int NON = 0;
	}

	public class PeriPheralWaiting
	{
		public const int FOREVER = -1;
	}

	public class QueuePositionUnitOfQR
	{
		public const int BOTTOM = 1;
		public const int CENTER = 2;
		public const int TOP = 4;
	}

	public class BarcodeImageMaskOperation
	{
		public const int PRINT_MODE = 3;
		public const int SHIFT_DATA = 2;
	}

	public class BarCodePrintMode
	{
		public const int TRANSPARENT_PRINT = 1;
		public const int NORMAL_PRINT = 2;
	}

	public class InternationalCharacter
	{
		public const int UNICODE = 0xFF;
	}

	public class CommonDefine
	{
		public const int PTR_DI_SET_BARCODE_STRUCT = 900;
	}
}
