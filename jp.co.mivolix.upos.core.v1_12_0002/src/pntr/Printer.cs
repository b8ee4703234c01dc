// Written for core v1_12_0002 from its callers: the normal rotation (UPOS PTR_RP_NORMAL).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class Printer
	{
		public const int PTR_RP_NORMAL = 1;
	}
}
