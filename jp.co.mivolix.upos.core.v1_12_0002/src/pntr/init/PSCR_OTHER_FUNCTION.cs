// Written for core v1_12_0002 from its callers: the auto cutter bit of the other functions (as core v1_14_0001m's U220_Initialization sets it).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class PSCR_OTHER_FUNCTION
	{
		public const int PSCR_OF_AUTO_CUTTER = 0x100000;
	}
}
