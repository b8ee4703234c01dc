namespace jp.co.mivolix.upos.pntr.barcode
{
	/// <summary>
	/// Character codes the MaxiCode mode 3 creator (pntr/barcode/Maxi3Creator.cs) checks postal code data
	/// against; written from that caller (ASCII values of the names).
	/// </summary>
	public class BCSConst
	{
		public const byte SPACE = 0x20;
		public const byte DOUBLE_QUOTE = 0x22;
		public const byte SLASH = 0x2F;
		public const byte ZERO = 0x30;
		public const byte NINE = 0x39;
		public const byte COLONE = 0x3A;
		public const byte A = 0x41;
		public const byte Z = 0x5A;
	}
}
