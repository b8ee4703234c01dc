// Written for core v1_12_0002 from its callers: the status CommonPrinterService waits for (UPOS PTR_SUE_IDLE).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class JposPrinterConst
	{
		public const int PTR_SUE_IDLE = 1001;
	}
}
