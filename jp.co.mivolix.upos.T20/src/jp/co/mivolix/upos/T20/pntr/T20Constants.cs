namespace jp.co.mivolix.upos.T20.pntr
{
	/// <summary>
	/// The TM-T20's ESC/POS commands that the T20 services give the command setter.
	/// </summary>
	public class TMT20DefaultCommand
	{
		public const string defPrintAlignmentCommand = "\x1b" + "a";
		public const string defBoldCommand = "\x1b" + "E";
		public const string defClearDataCommand = "";
		public const string defClearErrorCommand = "";
		public const string defCharacterSetCommand = "\x1b" + "t";
		public const string defColorCommand = "\x1d" + "(N\x02\x00" + "0";
		public const string defCutPaperCommand = "\x1d" + "V";
		public const string defSelectCharacterFontCommand = "\x1b" + "!";
		public const string defCharacterSizeCommand = "\x1d" + "!";
		public const string defSpecifyCharacterFontCommand = "\x1b" + "M";
		public const string defGetMaintenanceCounterCommand = "\x1d" + "g2";
		public const string defGetStatusRealTimeCommand = "\x10\x04";
		public const string defInternationalCharacterSetCommand = "\x1b" + "R";
		public const string defKanjiUnderLineCommand = "\x1c" + "-";
		public const string defSetLeftMarginCommand = "\x1d" + "L";
		public const string defFormFeedCommand = "\x0c";
		public const string defButtonValidInvalidCommand = "\x1b" + "c5";
		public const string defPrintStartPositionCommand = "\x1b" + "$";
		public const string defPrintFlashBitmapCommand = "\x1c" + "p";
		public const string defSelectOutputColorCommand = "\x1d" + "(L\x06";
		public const string defLetterQualityCommand = "\x1d" + "b";
		public const string defResetMaintenanceCounterCommand = "\x1d" + "g0";
		public const string defReverseWhiteBlackCommand = "\x1d" + "B";
		public const string defSelectPeripheralDeviceCommand = "\x1b" + "=\x01";
		public const string defLineFeedPitchCommand = "\x1b" + "3";
		public const string defUnderLineCommand = "\x1b" + "-";
		public const string defUpSideDownCommand = "\x1b" + "{";
		public const string defSelectPageModeCommand = "\x1b" + "L";
		public const string defCancelPrintData = "\x18";
		public const string defDirectionInPageModeCommand = "\x1b" + "T";
		public const string defSetPrintAreaInPageModeCommand = "\x1b" + "W";
		public const string defSoundMelodyCommand = "\x1b" + "(A\x03\x00" + "a";
	}

	/// <summary>
	/// Keys of the printer initialization's device settings (GetDeviceSetting) that the T20 services read.
	/// </summary>
	public class DevSetKey
	{
		/// <summary>Function settings: bit 2 is two-colour printing</summary>
		public const int FUNC_D = 1;
		/// <summary>Two-byte character (font) definition, a DevFontDefKey value</summary>
		public const int FONT_DEF = 2;
		/// <summary>Receipt paper: width in mm times 100 in the low word</summary>
		public const int SET_H = 3;
	}

	/// <summary>
	/// Values of the two-byte character definition (DevSetKey.FONT_DEF).
	/// </summary>
	public class DevFontDefKey
	{
		public const int PRT_CND_ANK = 1;
		public const int PRT_CND_KNJ = 2;
		public const int PRT_CND_CHT = 4;
		public const int PRT_CND_CHS = 16;
	}

	/// <summary>
	/// Printer setting properties that the T20 keeps apart from the device's own settings
	/// (PrinterSetting.SetIndependentProperties).
	/// </summary>
	public class PrgDispKey
	{
		public const long INCLUDE_STATUS_INFORMATION = 0x100L;
		public const long RECTURN_MODE_LINE_FEED = 0x400L;
	}

	/// <summary>
	/// The typeface of the resident font, named by the empty typeface as on the other models.
	/// </summary>
	public class DefaultFont
	{
		public const string defFontTypefaceMincho = "";
	}

	/// <summary>
	/// Parts of the device information file name: "TM-T20" + language + ".txt".
	/// </summary>
	public class DefaultValue
	{
		public const string defDeviceNameFont = "TM-T20";
		public const string defDeviceNameAnk = "_ank";
		public const string defDeviceNameJapan = "_jpn";
		public const string defDeviceNameTaiwan = "_tc";
		public const string defDeviceNameChina = "_sc";
		public const string defDeviceNameExt = ".txt";
	}
}

namespace jp.co.mivolix.upos.T20.pntr
{
	/// <summary>
	/// UnifiedPOS values of the receipt (and journal) station that the T20 services set, and the values the
	/// configuration reader leaves in an entry it did not find.
	/// </summary>
	public class JournalReceiptConst
	{
		public const int PTR_CART_NOT_SUPPORTED = 0;
		public const int PTR_MF_NOT_SUPPORTED = 0;
		public const int PTR_DI_LEFT = -1;
		public const int PTR_PP_LEFT_TO_RIGHT = 1;
		public const int PTR_RP_NORMAL = 0x0001;
		public const int PTR_RP_RIGHT90 = 0x0101;
		public const int PTR_RP_LEFT90 = 0x0102;
		public const int PTR_RP_ROTATE180 = 0x0103;
		public const string XML_VALUE_EMPTY = "";
		public const int XML_VALUE_MIN = -1;
	}

	/// <summary>
	/// UnifiedPOS printer colours (CapRecColor).
	/// </summary>
	public class PrinterColor
	{
		public const int PTR_COLOR_BLACK = 0x00000001;
		public const int PTR_COLOR_RED = 0x00000002;
	}
}
