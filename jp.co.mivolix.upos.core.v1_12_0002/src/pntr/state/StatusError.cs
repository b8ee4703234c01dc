// Written for core v1_12_0002 from its callers: the slip print side H6kIIISlipState names (value: the literal core v1_11_0002's H6kIIISlipState uses at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public class StatusError
	{
		public const int SLP_SIDE_SHIFT_ADVANCE = 4;
	}
}
