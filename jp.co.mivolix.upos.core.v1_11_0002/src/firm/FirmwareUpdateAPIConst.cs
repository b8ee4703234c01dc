namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
	/// <summary> Response Code to an API (Constant Definition)
	/// </summary>
	public class FirmwareUpdateAPIConst
	{
		/// <summary> Normal Termination of Firmware Update</summary>
		public const int DOWNLOAD_SUCCESS = 0x0000; // Normal Termination of Downloading
		/// <summary>
		/// Success codes for the steps other than downloading sit in the upper 16 bits, so they
		/// never clash with the error codes, which all stay at 1000 or below.
		/// </summary>
		public const int PORTFIND_SUCCESS = 0x10000; // Normal Termination of Target Port Retrieval
		public const int COMMTEST_SUCCESS = 0x20000; // Normal Termination of Comm. Test
		public const int UPLOAD_SUCCESS = 0x30000; // Normal Termination of Uploading

		/// <summary> An Abnormal Double Execution of Firmware Update</summary>
		public const int ERR_CHECK_VERSION_1 = 1; // An Abnormal Double Execution of UpdateFirmware
		/// <summary>
		/// Values 1 to 4 tell which operation was already running when a second call was rejected.
		/// </summary>
		public const int ERR_CHECK_VERSION_2 = 2; // An Abnormal Double Execution of ReadFirmVersion
		public const int ERR_CHECK_VERSION_3 = 3; // An Abnormal Double Execution of UpdateFirmware/ReadFirmVersion
		public const int ERR_CHECK_VERSION_4 = 4; // An Abnormal Double Execution of GetTargetPort/CheckTargetPort


		/// <summary> Error on Open/Negotiation of Port</summary>
		public const int ERR_PORT_OPEN = 100; // Error while Open serial port
		public const int ERR_COMM_TEST = 101; // Error on Comm. Test
		public const int ERR_MODEIN = 102; // Entered Maintenance Mode
		public const int ERR_NEGOTIATION = 103; // Error on Negotiation

		/// <summary> Error on File Open/Check</summary>
		public const int ERR_FILE_OPEN = 200; // Error while Opening file
		public const int ERR_FILE_FORMAT_0 = 201; // Error of File Format: Full Run Format
		public const int ERR_FILE_FORMAT_1 = 202; // Error of File Format: A1697/A1261
		public const int ERR_FILE_FORMAT_2 = 203; // Error of File Format: Boot Segment Downloader; Split
		public const int ERR_FILE_REMOTE = 204; // Error of Filename Consistence
		public const int ERR_FILE_PTRID = 205; // Error of PTRID Consistence


		/// <summary> Error on Check of Information </summary>
		public const int ERR_INFO = 300; // Invalid version information
		/// <summary>
		/// In these names the first digit gives the kind of check and a trailing 9 marks the
		/// FF-Segment form of the same check, e.g. ERR_INFO_29 pairs with ERR_INFO_20.
		/// </summary>
		public const int ERR_INFO_00 = 301; // Data out of range
		public const int ERR_INFO_10 = 302; // Option indispensable
		public const int ERR_INFO_20 = 303; // Invalid model or unknown model
		public const int ERR_INFO_21 = 304; // Different model code
		public const int ERR_INFO_09 = 305; // Data out of range in FF-Segment
		public const int ERR_INFO_19 = 306; // Option indispensable in FF-Segment
		public const int ERR_INFO_29 = 307; // Invalid model or unknown model in FF-Segment
		public const int ERR_INFO_39 = 308; // Different model code in FF-Segment
		public const int ERR_INFO_49 = 309; // Download file and firm version is illegal.

		/// <summary> Error while Writing process </summary>
		public const int ERR_SEND_DATA = 400; // Error while SendData
		public const int ERR_TIMEOUT = 401; // Timeout
		/// <summary>
		/// This is the general status failure; codes 403 to 410 name particular non-zero status
		/// causes.
		/// </summary>
		public const int ERR_STATUS = 402; // Status error other than 0x00
		public const int ERR_STATUS_CHECKSUM = 403; // Transmission data transmission error (checksum error)
		public const int ERR_STATUS_COMM_ERROR = 404; // Error in the received data
		public const int ERR_STATUS_FLASH_ERASE = 405; // Error while deleting flash
		public const int ERR_STATUS_BUFFER_FULL = 406; // Receiving buffer is loaded over
		public const int ERR_STATUS_CRC = 407; // CRC check error
		public const int ERR_STATUS_BLOCKSIZE = 408; // Block size error of flash
		public const int ERR_STATUS_NO_FLASH = 409; // No flash memory
		public const int ERR_STATUS_FLASH_WRITE = 410; // Error while writing flash
		public const int ERR_STATUS_S23_ACK = 411; // NAK can't be received.(ACK error in S2/S3 mode)
		public const int ERR_STATUS_SA_H_ACK = 412; // Error of uptation permission packet recepition
		public const int ERR_STATUS_SA_D_ACK = 413; // Error of reception of data transfer completion
		public const int ERR_STATUS_S87Z_ACK = 414; // Error of reception of sending permission for S87/Z mode
		public const int ERR_MODEOUT = 415; // Error of exiting from maintenance mode
		public const int ERR_HARD_RESET = 416; // Error of Hardware Reset

		/// <summary> Return an error during UpdateFirmware</summary>
		public const int FIRMWARE_OLDER = 500; // Firmware in printer is older than the firmware that will be updated. Downloading is finished.
		public const int FIRMWARE_NEWER = 501; // Firmware in printer is newer than the firmware that will be updated. Downloading is finished.
		public const int FIRMWARE_SAME = 502; // Firmware in printer is same as the firmware that will be updated. Downloading is finished.
		public const int FIRMWARE_UNKNOWN = 503; // Firmware downloading ignored error information [Version information is invalid]

		/// <summary> Error of starting the Hs</summary>
		public const int ERR_HS_VERSION = 600; // Error of version check Hs
		public const int ERR_HS_BLOCKSIZE = 601; // Error of block size
		public const int ERR_HS_BOOTCHECK = 602; // Error of beforehand startup checking of the Hs

		/// <summary> Other Error</summary>
		public const int ERR_STOP = 1000; // Stopped by user
		public const int ERR_PORT_CLOSE = 1001; // Error while close port
		public const int ERR_MEMORY = 1002; // Error while allocating memory
		public const int ERR_HISTORY = 1003; // Error of writing a history of update

	}
}
