namespace opos.constants
{
    /// <summary>
    /// Version values used by the common layer; VERSION must match MAJOR and MINOR.
    /// </summary>
    public abstract class OPOSConst
    {
		/// <summary>
		/// The value of SampleApp major version.
		/// </summary>
		public const int MAJOR_VERSION = 1;

		/// <summary>
		/// The value of SampleApp minor version.
		/// </summary>
		public const int MINOR_VERSION = 14;

		/// <summary>
		/// The value of SampleApp micro version.
		/// </summary>
		public const int MICRO_VERSION = 0;

		/// <summary>
		/// The value of SampleApp version.
		/// </summary>
		public const string VERSION = "1.14";

		/// <summary>
		/// RELEASE_COPYRIGHT_YEAR
		/// </summary>
		public const string RELEASE_COPYRIGHT_YEAR = "2023";

		/// <summary>
		/// The registration key(POSforNET).
		/// </summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET";

		/// <summary>
		/// The registration key(Wow6432Node/POSforNET).
		/// </summary>
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = "SOFTWARE\\Wow6432Node\\POSfor.NET";
    }
}
