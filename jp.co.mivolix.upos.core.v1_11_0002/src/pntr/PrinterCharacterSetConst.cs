// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/PrinterCharacterSetConst.cs: the printers of core v1_11_0002 name it.
// Written for core v1_12_0002 from its callers: the character sets of the CharacterSetList (each the number of its code page, as the unversioned core lists them).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public class PrinterCharacterSetConst
	{
		public const int PTR_CS_PC437_USA = 437;
		public const int PTR_CS_PC850_MULTILINGUAL = 850;
		public const int PTR_CS_PC852_LATIN2 = 852;
		public const int PTR_CS_PC858_MULTILINGUAL_EURO = 858;
		public const int PTR_CS_PC860_PORTUGAL = 860;
		public const int PTR_CS_PC863_CANADA = 863;
		public const int PTR_CS_PC865_NORDIC = 865;
		public const int PTR_CS_PC866_CYRILLIC = 866;
		public const int PTR_CS_PC999_WINDOWS = 999;
		public const int PTR_CS_PC1252_LATIN1 = 1252;
	}
}
