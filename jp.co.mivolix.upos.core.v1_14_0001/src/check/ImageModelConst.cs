// Written from its callers (the TM-H6000II/III check scanners); the values are the literals core v1_12_0001's
// TM-H6000II/III check scanners use at the same places.
namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// Slip sides passed to the pre-scan.
	/// </summary>
	public class ImageModelConst
	{
		public const int MODEL_SCAN_SLIP_SINGLE = 1;
		public const int MODEL_SCAN_SLIP_DOUBLE = 2;
	}
}
