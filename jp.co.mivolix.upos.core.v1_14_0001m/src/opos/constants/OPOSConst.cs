using Microsoft.PointOfService;
using opos.constants;

using System.Resources;

namespace opos.constants
{
	/// <summary> OPOSConst.cs
	///   NOTE: in Java it were named as JposConst. Here OPOSConst to prevent
	///   conflict from the JposConst defined in UPOS.
	/// </summary>
	public abstract class OPOSConst
	{
		public const int MAJOR_VERSION = 1;
		public const int MINOR_VERSION = 14;
		public const int MICRO_VERSION = 0;
		public const string VERSION = "1.14";
		public const string RELEASE_COPYRIGHT_YEAR = "2023"; // OPOS release year
		/// <summary>
		/// These are subkeys under HKLM. Wow6432Node is the 32-bit registry view on 64-bit Windows.
		/// </summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET";
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = "SOFTWARE\\Wow6432Node\\POSfor.NET";
	} //End OPOSConst
}
//End opos.constants
