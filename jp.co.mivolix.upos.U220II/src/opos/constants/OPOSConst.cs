namespace opos.constants
{

	//-------------------------------------------------------------------------
	/// <summary>
	/// This class shows all constants.
	/// <para>The constants are defined as follows. On-line manual describes the constants that can
	/// be set/get as the property values but describes nothing about the constants of OPOS event.
	/// For the constants of OPOS event, refer to OPOS manual.</para>
	/// </summary>
	//-------------------------------------------------------------------------
	public abstract class OPOSConst
	{

		//---------------------------------------------------------------------
		/// <summary>OPOS specification version</summary>
		//---------------------------------------------------------------------
		public const int MAJOR_VERSION = 1;

		//---------------------------------------------------------------------
		/// <summary>OPOS specification version</summary>
		//---------------------------------------------------------------------
		public  const int MINOR_VERSION = 14;

		//---------------------------------------------------------------------
		/// <summary>OPOS specification version</summary>
		//---------------------------------------------------------------------
		public  const int MICRO_VERSION = 0;

		//---------------------------------------------------------------------
		/// <summary>OPOS specification version</summary>
		//---------------------------------------------------------------------
		public  const string VERSION = "1.14";

        //---------------------------------------------------------------------
        /// <summary>Release Copyright Year</summary>
        //---------------------------------------------------------------------
        public const string RELEASE_COPYRIGHT_YEAR = "2023";

		/// <summary>Sub key of POSfor.NET Setup</summary>
		public const string REGISTRY_SUBKEY_POS_FOR_DOT_NET = "SOFTWARE\\POSfor.NET";

		/// <summary>Sub key of POSfor.NET Setup(Wow6432Node)</summary>
		public const string REGISTRY_SUBKEY_WOW6432NODE_POS_FOR_DOT_NET = @"SOFTWARE\Wow6432Node\POSfor.NET";
	}
}
