namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary>
	/// Fixed messages used for ScanException text.
	/// </summary>
	public class ScanErrorStringConst
	{
		// Error message During the error massage scanning
		public const string ERROR_STR_SCANNING = "Under scanning.";
		// In pre-reading
		public const string ERROR_STR_PRESCAN_FAILED = "Failed prescanning.";
		// Error The case of execution failure by the INVALID mistake scanning execution
		//
		public const string ERROR_STR_INVALID_SCAN_MODE = "Scanning cannot be executed under the current condition.";
		// Error response error
		// Though I communicated with the scanner Transmission, I could not acquire the 
		//result. 
		// With the erroneous response was sent from the scanner,
		//
		public const string ERROR_STR_INFORMATION_RESPONSE = "Failed to obtain the information.";
	}
}
