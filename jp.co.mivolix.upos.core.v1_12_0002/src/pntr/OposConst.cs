// Written for core v1_12_0002 from its callers: the error level CommonPrinterService sets when the error clears (UPOS PTR_EL_NONE).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class OposConst
	{
		public const int PTR_EL_NONE = 1;
	}
}
