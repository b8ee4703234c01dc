// Written from its caller (the TM-H6000III check scanner's disable path); the value is the UPOS PS_OFF its name
// gives.
namespace jp.co.mivolix.upos.pntr.async
{
	/// <summary>
	/// Power state values.
	/// </summary>
	public class MivolixPOSConst
	{
		public const int PDTR_PS_OFF = 2002;
	}
}
