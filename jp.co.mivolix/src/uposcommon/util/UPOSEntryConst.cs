namespace jp.co.mivolix.uposcommon.util
{
	/// <summary>
	/// This class defines the constant concerning UPOS.
	/// </summary>
	public class UPOSEntryConst
	{
		/// <summary>Error value of title: Parameter</summary>
		public const int ENTRY_ERROR_PARAM        = 1;
		
		/// <summary>Error value of title: Reading error of information</summary>
		public const int ENTRY_ERROR_LOAD_CONFIG  = 2;
		/// <summary>Error value of title: Information it is not read at reference</summary>
		public const int ENTRY_ERROR_NOT_LOAD     = 3;
		/// <summary>Error value of title: Settings of entry are missed.</summary>
		public const int ENTRY_ERROR_NOT_ENTRY    = 4;
		/// <summary>Error value of title: Specified device name it fails to be searched from the specified file.</summary>
		public const int ENTRY_ERROR_NOTFOUND     = 5;
		
		/// <summary>Error value of title: Registry key get error</summary>
		public const int ENTRY_ERROR_REGISTEREDENTRY = 6;
		
		/// <summary>ErrorMessage for the file nonexistence error.</summary>
		public const string ENTRY_ERROR_STR_NOFILE = "No exist config file.";
		
		/// <summary>Registry key name</summary>
		public const string ENTRY_REGISTRY_CONFIG_KEY = "ConfigurationPath";
	}
}
