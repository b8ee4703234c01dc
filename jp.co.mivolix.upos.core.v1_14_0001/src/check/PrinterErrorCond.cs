// Written from its callers (the TM-H6000II/III check scanners); the values are the literals core v1_12_0001's
// TM-H6000II/III check scanners use at the same places.
namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// Printer conditions the check scanner reacts to (the pull-out the slip state reports as state 5 of an
	/// error event; the listener priority 1).
	/// </summary>
	public enum PrinterErrorCond
	{
		NoSlip = 1,
		Locked = 5
	}
}
