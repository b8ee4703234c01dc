// Written for core v1_12_0002 from its callers: the slip print sides H6kIIISlipState names (values: the literals core v1_11_0002's H6kIIISlipState uses at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public class StatusUpdateEvent
	{
		public const int SLP_SIDE_NOSET = -1;
		public const int SLP_SIDE_BACK = 1;
	}
}
