// Written from its callers (the TM-H6000II/III check scanners); the values are the literals core v1_12_0001's
// TM-H6000II/III check scanners use at the same places.
namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// Scan errors of the TM-H6000 family.
	/// </summary>
	public enum H6000ErrorCode
	{
		PrinterError_MechanicalError = 205
	}
}
