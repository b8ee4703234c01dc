namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.config
{
	// The constant sets of this namespace stand nowhere in the tree; they are written here from their callers, the
	// TM-U210 and TM-U220 services, with only the members those use. Unless a member says otherwise its value is the
	// number core v1_11_0002's TM-U210 service (008) or the TM-U220II service (051) passes at the same place.

	public static class DeviceType
	{
		public const int MARK_FEED_NOT_SPTD = 0;
		// UPOS PTR_MF_TO_CUTTER, as the TM-U220II service sets it for twill paper
		public const int MARK_FEED_TO_CUTTER_POS = 2;
		// bits of the printer service's m_iSupportFunction (the TM-U220II's set point 8, Korean 16)
		public const int SUPPORT_SETPOINT = 8;
		public const int SUPPORT_KANJI_KOR = 16;
		// the TM-U210's command capabilities
		public const int DFLT_CHARACTER_HEIGHT = 9;
		public const int DFLT_CHARACTER_WIDTH = 6;
		public const int DFLT_CAPITAL_LETTER_HEIGHT = 9;
		public const int DFLT_DISTANCE_HEAD_TO_CUTTER = 180;
		public const int DFLT_DISTANCE_STAMP_TO_CUTTER = 0;
		public const int FIXED_24X24 = 0;
		public const int HEAD_9_24_WIRE = 1;
		public const int KANJI_FRENCH = 1;
		public const int LINES_BETWEEN_MAX = 127;
		public const int LINES_BETWEEN_MIN = 0;
		public const int MAX_TIMES_HEIGHT = 2;
		public const int MAX_TIMES_WIDTH = 2;
		public const int REVERSE_DOTS_MAX = 2;
		public const int UNDER_LINE_DOTS_MAX = 1;
		public const int KANJI_WIDTH = 16;
		public const int KANJI_HEIGHT = 9;
	}

	/// <summary>The TwoByteCharacter values of the device entry (0 none, 1 Japanese, 2 simplified and 3 traditional
	/// Chinese, 4 Korean: the TM-U210's mapping to the device's kanji types).</summary>
	public static class KanjiConst
	{
		public const int ANK = 0;
		public const int JPN = 1;
		public const int SC = 2;
		public const int TC = 3;
		public const int KOR = 4;
	}

	public static class PrintMode
	{
		public const int MODE_DRAFT = 0;
	}

	public static class EscSequenceConversion
	{
		public const int ESC_CONVERSION_CONVERTED = 0;
	}

	public static class ImageScale
	{
		public const int PC_S_LOW = 1;
	}

	/// <summary>RecPaperType: twill paper 2 (the TM-U220II's mark feed paper).</summary>
	public static class PaperData
	{
		public const int TWILL = 2;
	}

	/// <summary>The two-byte characters the device prints (DeviceCapabilityStruct.SetTwoByteCharacter): the TM-U220II's
	/// 16 and 1 for Korean and none; simplified Chinese 8, its kanji type, from its name.</summary>
	public static class PrintableKanjiCode
	{
		public const int KANJI_ALL_DISABLE = 1;
		public const int KANJI_SC_ENABLE = 8;
		public const int KANJI_KOR_ENABLE = 16;
	}

	/// <summary>UPOS BinaryConversion: nibble 1, decimal 2.</summary>
	public static class BinaryConversion
	{
		public const int BIARY_CONVERSION_NIBBLE = 1;
		public const int BINARY_CONVERSION_BCD = 2;
	}

	/// <summary>The device information file name, built as the TM-U220II service builds its own ("TM-U220II" +
	/// "_ank"/"_jpn"/"_tc"/"_sc" + ".txt").</summary>
	public static class PrinterInformationFile
	{
		public const string TM_U220 = "TM-U220";
		public const string SUFFIX_ANK_F = "_ank";
		public const string SUFFIX_JP = "_jpn";
		public const string SUFFIX_TC = "_tc";
		public const string SUFFIX_SC = "_sc";
		public const string SUFFIX_FILE = ".txt";
	}
}
