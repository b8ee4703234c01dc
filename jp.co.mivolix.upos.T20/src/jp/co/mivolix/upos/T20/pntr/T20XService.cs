namespace jp.co.mivolix.upos.T20.pntr
{
	/// <summary>
	/// Service object base of the TM-T20X, the TM-T20 in a new body: the TM-T20X 42 column service derives from
	/// it. It prints as the TM-T20; the names below are the values the TM-T20X services set and compare, written
	/// from the 42 column service.
	/// </summary>
	public class T20XService : T20Service
	{
		/// <summary>Font index of the normal (font A) and small (font B) resident font</summary>
		protected const int FONT_INDEX_NORM = 0;
		protected const int FONT_INDEX_SMAL = 1;

		/// <summary>Device settings of the printer initialization (GetDeviceSetting)</summary>
		protected class SettingItem
		{
			public const int ADVANCED_FUNCTION = DevSetKey.FUNC_D;
			public const int TWOBYTE_CHARACTER_SET = DevSetKey.FONT_DEF;
			public const int PRINTABLE_SIZE = DevSetKey.SET_H;
		}

		/// <summary>Page mode area of the receipt (SetCommandPageModeBegin)</summary>
		protected class AreaEnum
		{
			public const int RECEIPT = 0;
		}

		/// <summary>Two-byte character set of the printer (DevSetKey.FONT_DEF)</summary>
		protected enum CharacterSet
		{
			ANK = DevFontDefKey.PRT_CND_ANK,
			JAPANESE = DevFontDefKey.PRT_CND_KNJ,
			CHINESE_TRADITIONAL = DevFontDefKey.PRT_CND_CHT,
			KOREAN = 8,
			CHINESE_GB18030 = DevFontDefKey.PRT_CND_CHS,
		}

		/// <summary>TwoByteCharacter entry of the configuration</summary>
		protected enum TWO_BYTE_CHARACTER_CODE
		{
			JIS = 1,
			HANGUL = 2,
			CHINESE_TRADITIONAL = 3,
			CHINESE_TWELVE_POINT = 4,
		}

		/// <summary>Sound patterns of PrintNormal's buzzer escape and the printer's melody numbers</summary>
		protected enum SoundPattern
		{
			S1 = 1, S2 = 2, S3 = 3, S4 = 4, S5 = 5, SOUND1_LONG_TIME = 100, SOUND2_LONG_TIME = 101,
		}

		protected enum MelodySongNumberEnum
		{
			Song_Number_1 = 1, Song_Number_2, Song_Number_3, Song_Number_4, Song_Number_5, Song_Number_6, Song_Number_7,
		}

		protected enum StationEnum
		{
			RECEIPT = 0,
		}

		protected enum RotationEnum
		{
			NORMAL = JournalReceiptConst.PTR_RP_NORMAL,
			RIGHT_90 = JournalReceiptConst.PTR_RP_RIGHT90,
			LEFT_90 = JournalReceiptConst.PTR_RP_LEFT90,
			ROTATE_180 = JournalReceiptConst.PTR_RP_ROTATE180,
		}

		/// <summary>Colours of the receipt: one colour, or black and red</summary>
		protected enum COLOREnum
		{
			COLOR_1 = PrinterColor.PTR_COLOR_BLACK,
			COLOR_2 = PrinterColor.PTR_COLOR_BLACK | PrinterColor.PTR_COLOR_RED,
		}

		protected enum COLORRec
		{
			COLOR_1 = PrinterColor.PTR_COLOR_BLACK,
		}

		protected enum CartridgeSensorEnum
		{
			NONE = JournalReceiptConst.PTR_CART_NOT_SUPPORTED,
		}

		protected enum CartridgeStateEnum
		{
			NOT_PRESENT = 0x10000000,
		}

		protected enum CartridgeEnum
		{
			CARTRIDGE_1 = 1,
		}

		protected enum MarkFeedRecEnum
		{
			NONE = JournalReceiptConst.PTR_MF_NOT_SUPPORTED,
		}

		protected enum PMPrintdRecEnum
		{
			LEFT_TO_RIGHT = JournalReceiptConst.PTR_PP_LEFT_TO_RIGHT,
		}

		protected enum AlignmentWEnum
		{
			LEFT = JournalReceiptConst.PTR_DI_LEFT,
		}

		/// <summary>Letter quality of the station setting</summary>
		protected enum APQEnum
		{
			HIGH_QUALITY = 1,
		}

		protected enum FontTypeFaceRecEnum
		{
			FONT_TYPE_A = 0,
		}

		protected enum IncludeEscSequenceEnum
		{
			REC = 0,
		}

		/// <summary>
		/// The constructor
		/// </summary>
		public T20XService() : base()
		{
			CommonProperties.ServiceObjectDescription = "TM-T20X Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20X Printer";
			CommonProperties.DeviceName = "TM-T20X";
			m_objServiceHelper.m_iDevelopmentStart = 2019;
		}
	}
}
