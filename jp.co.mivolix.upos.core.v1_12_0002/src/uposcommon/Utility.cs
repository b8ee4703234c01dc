// Written for core v1_12_0002 from its callers: the slip form states H6kIIISlipState names (values: the literals core v1_11_0002's H6kIIISlipState uses at the same places).
namespace jp.co.mivolix.uposcommon
{
	public class Utility
	{
		public const int ASB_SLIP_CLEARED = 3;
		public const int ASB_SLIP_NOFORM = 5;
		public const int ASB_SLIP_TOF = 6;
	}
}
