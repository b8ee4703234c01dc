// Written for core v1_12_0002 from its callers: the reply being waited for (as core v1_14_0001m's U220_Initialization sets the wait mode at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class WAIT_DATA_TYPE
	{
		public const int DATA_USER_SETTING = 7;
		public const int DATA_FUNC_MODEL = 8;
		public const int DATA_VERIFIABILITY = 10;
	}
}
