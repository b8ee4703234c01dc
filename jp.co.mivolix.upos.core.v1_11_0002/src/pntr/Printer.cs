// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/Printer.cs: the printer service pieces taken over from core v1_12_0002 name it.
// Written for core v1_12_0002 from its callers: the normal rotation (UPOS PTR_RP_NORMAL).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public class Printer
	{
		public const int PTR_RP_NORMAL = 1;
	}
}
