// Written for core v1_12_0002 from its callers: the function reply types (GS I 'A' for the device function information, 0x71 for the power report mode, as core v1_14_0001m's U220_Initialization handles them).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class PSCR_PRNTR_FUNC_RES_TYPE
	{
		public const int PRNTR_FUNC_RES_DEVICE_FUNCTION_INFO = 0x41;
		public const int PRNTR_FUNC_RES_POWER_REPORT_MODE = 0x71;
	}
}
