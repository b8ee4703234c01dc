using System;

namespace opos.constants
{
	///
	/// <summary>
	/// Abstract class to hold constant value of OPOS
	/// </summary>
	///
	public abstract class OPOSConst
	{

		///
		/// <summary>
		/// MAJOR_VERSION
		/// </summary>
		///
		public const int MAJOR_VERSION = 1;

		///
		/// <summary>
		/// MINOR_VERSION
		/// </summary>
		///
		public const int MINOR_VERSION = 14;

		///
		/// <summary>
		/// MICRO_VERSION
		/// </summary>
		///
		public const int MICRO_VERSION = 0;

		///
		/// <summary>
		/// VERSION
		/// </summary>
		///
		public const String VERSION = "1.14";

		///
		/// <summary>
		/// RELEASE_COPYRIGHT_YEAR
		/// </summary>
		///
		public const String RELEASE_COPYRIGHT_YEAR = "2023";

		///
		/// <summary>
		/// Registry sub key for this update (POSfor.NET)
		/// </summary>
		///
		public const String REGISTRY_SUBKEY_POS_FOR_DOT_NET = @"SOFTWARE\POSfor.NET";

		///
		/// <summary>
		/// Registry sub key for this update (Wow6432Node/POSfor.NET)
		/// </summary>
		///
		public const String REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = @"SOFTWARE\Wow6432Node\POSfor.NET";

		#region Constructors and Destructor

		///
		/// <summary>
		/// OPOSConst (Created only with defined constant)
		/// </summary>
		///
		protected OPOSConst()
		{
		}
		#endregion Constructors and Destructor
	}
}
