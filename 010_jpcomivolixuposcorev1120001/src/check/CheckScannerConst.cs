// Constants that check/H6000IIIService.cs names but no file declares. Values: the literals that core v1_14_0001m's
// CommonCheckScannerService compares the same version setting (GetUposVersion) with at the same places.

namespace jp.co.mivolix.upos.core.v1_12_0001.check
{
	public class CheckScannerConst
	{
		public const string POS_CONTROL_1_12 = "false";
		public const string POS_CONTROL_1_13 = "false";
	}
}
