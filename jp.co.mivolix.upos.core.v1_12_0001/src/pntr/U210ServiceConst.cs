namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	// The constant sets the TM-U210 and TM-U220 services name stand nowhere in the tree; they are written here from
	// those callers, with only the members they use, each with the number core v1_11_0002's TM-U210 service (008)
	// passes at the same place unless it says otherwise.

	public static class StationNumber
	{
		public const int STATION_RECEIPT = 0;
	}

	public static class RotationSpecial
	{
		// UPOS PTR_RP_NORMAL and PTR_RP_ROTATE180
		public const int PTR_RP_NORMAL = 1;
		public const int PTR_RP_ROTATE180 = 259;
	}

	public static class CartridgeSensor
	{
		public const int PTR_CART_NONE = 0;
	}

	public static class CartridgeState
	{
		public const int PTR_CART_UNKNOWN = 0x10000000;
	}

	public static class PrinterColor
	{
		public const int PTR_CLR_MONOCHROME = 1;
		// with two-colour printing
		public const int PTR_CLR_ALL = 3;
	}

	public static class RecConst
	{
		public const int REC_ALIGNMENT_LEFT = -1;
	}

	/// <summary>Font A 0, font B 1 (the font types of the character information).</summary>
	public static class FontType
	{
		public const int FONT_TYPE_A = 0;
		public const int FONT_TYPE_B = 1;
	}

	/// <summary>The character information's units: ANK half a kanji 1, the kanji's own 0.</summary>
	public static class FontProportion
	{
		public const int JAPANESE = 0;
		public const int ANK_IS_HALF_OF_K = 1;
	}

	public static class PaintingMode
	{
		public const int PM_MONO = 1;
	}

	/// <summary>The image command and function types: raster 1 and none 0 as function types, the download (1) and NV
	/// memory (257) command types, as core v1_11_0002's TM-U210 service pairs them.</summary>
	public static class PrintDataMode
	{
		public const int NOT_USE_RASTER = 0;
		public const int USE_RASTER = 1;
		public const int DOWNLOAD = 1;
		public const int TO_NV_MEMORY = 257;
	}

	public static class CharacterSetConst
	{
		// UPOS PTR_CCS_UNICODE (as core v1_12_0002's PrinterConst)
		public const int PTR_CCS_UNICODE = 997;
	}
}
