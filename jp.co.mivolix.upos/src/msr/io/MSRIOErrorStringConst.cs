/*
 * Error message texts for the MSR hook driver: device already in use, driver already open or not
 * open, bad parameter, and information not set.
 */
namespace jp.co.mivolix.upos.msr.io {
	public class MSRIOErrorStringConst {
		public const string ERROR_STR_MSR_ALREADY_USE					= "MSR already in use";
		public const string ERROR_STR_ALREADY_OPEN						= "Hook Driver is already open";
		public const string ERROR_STR_NOT_OPEN							= "Hook driver is not open";
		public const string ERROR_STR_BADPARAM							= "parameter is illigal";
		public const string ERROR_STR_NO_INFORMATION					= "Information is not set";
	}
}
