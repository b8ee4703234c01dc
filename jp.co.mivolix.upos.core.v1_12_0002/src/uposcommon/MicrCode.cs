// Written for core v1_12_0002 from its callers: the slip modes H6kIIISlipState names (values: the literals core v1_11_0002's H6kIIISlipState uses at the same places).
namespace jp.co.mivolix.uposcommon
{
	public class MicrCode
	{
		public const int MCR_SM_TRANSACTION = 1100;
		public const int MCR_SM_1SIDE_BACK = 1112;
		public const int MCR_SM_BOTH = 1113;
		public const int MCR_SM_MOVE_ELECT = 1114;
		public const int MCR_SM_MOVE_ELECT_PREVENT = 1115;
	}
}
