/*
 * Holds shared constants: the library's version numbers and version string, and the registry
 * subkey paths under which POS for .NET settings are looked up.
 */
using System;

namespace opos.constants
{
	public abstract class OPOSConst
	{
		#region Version Information

		///<summary>Mivolix.opos.tm.comm.dll Version.</summary>
		public const int MAJOR_VERSION = 1;
		public const int MINOR_VERSION = 12;
		public const int MICRO_VERSION = 27;

		public const string VERSION = "1.12";
		public const string RELEASE_COPYRIGHT_YEAR = "2017";

		#endregion

		#region OPOS定義定数

		// Registry SubKey
		public const String REGISTRY_SUBKEY_POS_FOR_DOT_NET= "SOFTWARE\\POSfor.NET";
		/// <summary>
		/// Wow6432Node is where 64-bit Windows keeps the registry view for 32-bit software, so this
		/// path reaches the same subkey from that view.
		/// </summary>
		public const String REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET= @"SOFTWARE\Wow6432Node\POSfor.NET";

		#endregion

	}
}
