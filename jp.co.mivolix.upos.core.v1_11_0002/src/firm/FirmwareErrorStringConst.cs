namespace jp.co.mivolix.upos.core.v1_11_0002.firm {
	/// <summary>
	/// <p> Firmware Updation Error String Constants Description</p>
	/// <p>Details about the different error strings for Firmware Updation Error Code and Extended Error Code</p>
	/// </summary>
	/// <since> Common-V1.0.0</since>
	public class FirmwareErrorStringConst {
		/// <summary>
		/// <p> If the file that's specifed is for another printer</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string ERROR_STR_FIRM_BAD_FILE = "The file of firmware is illegal.";

		/// <summary>
		/// <p> Unable to start Firmware Updation as another Firmware Updation process is already in Progress</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string ERROR_STR_FIRM_ANOTHER_FIRM_ACTION = "In addition the firmware processing is during execution with the process.";

		/// <summary>
		/// <p> The program that changed Boot program failed</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string ERROR_STR_FIRM_FAILED_WRITE_FIRMWARE = "It failed to the rewriting of firmware.";

		/// <summary>
		/// <p> USB Device has been disconnected or Port error has occurred. USB Device was in the Boot State and was unable to continue</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string ERROR_STR_FIRM_PORT_ERROR = "It failed to the communication of firmware processing.";

		/// <summary>
		/// <p> Error has occurred during Recovery</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string ERROR_STR_FIRM_RECOVERY_ERROR = "The error occurred during recovery of firmware processing.";

		/// <summary>
		/// <p> Other Errors</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string ERROR_STR_FIRM_ERROR = "The error occurred during firmware processing.";
	}
}
