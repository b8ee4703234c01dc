// Written from its callers (the TM-H6000II/III check scanners); the values are the literals core v1_12_0001's
// TM-H6000II/III check scanners use at the same places.
namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// TM-H6000II device function bits.
	/// </summary>
	public class H6000IIParam
	{
		/// <summary>
		/// Bits of the other-function value of the printer initialization.
		/// </summary>
		public enum OtherFunction
		{
			IsMonochromeScanUnit = 2
		}
	}
}
