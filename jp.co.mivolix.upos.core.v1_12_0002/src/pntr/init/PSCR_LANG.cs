// Written for core v1_12_0002 from its callers: the language bits of the printer's function reply (as core v1_14_0001m's U220_Initialization tests them).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class PSCR_LANG
	{
		public const int LANG_KATAKANA = 8;
		public const int LANG_JAPANESE = 16;
	}
}
