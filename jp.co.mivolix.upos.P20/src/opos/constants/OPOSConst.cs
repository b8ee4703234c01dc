using System;

namespace opos.constants
{
	/// <summary>Base Constants Class</summary>
	//=============================================================================
	public abstract class OPOSConst
	{
		/// <summary>Major Version Number(Indicates a major modification of OPOS Spec)</summary>
		public const int MAJOR_VERSION = 1;
		/// <summary>Minor Version Number(Indicates a minor modification of OPOS Spec)</summary>
		public const int MINOR_VERSION = 14;
		/// <summary>Micro Version Number(Indicates a modification of OPOS Spec)</summary>
		public const int MICRO_VERSION = 0;
		/// <summary>OPOS CCO string</summary>
		public const string VERSION = "1.14";
		/// <summary>Release Copyright Year</summary>
		public const string RELEASE_COPYRIGHT_YEAR = "2023";
		/// <summary>
		/// The second key is where a 32-bit process's entries appear when it runs on 64-bit
		/// Windows.
		/// </summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET"; 
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = "SOFTWARE\\Wow6432Node\\POSfor.NET"; 

	}
}
