namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	/// <summary>
	/// This class consisted in which using to Firmware Update.
	/// </summary>
	public class FirmwareUpdateAPIConst
	{
		// Return value.
		public const int DOWNLOAD_SUCCESS = 0x0; // NORMAL
		/// <summary>
		/// Success codes for the USB steps live in the upper 16 bits, e.g. 0x30000, while errors
		/// sit below 0x10000, so "not DOWNLOAD_SUCCESS" alone does not mean failure.
		/// </summary>
		public const int PORTFIND_SUCCESS = 0x10000; // NORMAL (USB)
		public const int COMMTEST_SUCCESS = 0x20000; // NORMAL (USB)
		public const int UPLOAD_SUCCESS = 0x30000; // S17 NORMAL (USB)
		/// <summary>
		/// Errors are grouped by hundreds: 1-4 version, 100s port and mode, 200s file, 300s info,
		/// 400s transfer and status, 500s version comparison, 600s HS, 1000s stop and USB.
		/// </summary>
		public const int ERR_CHECK_VERSION_1 = 0x1; // ERR
		public const int ERR_CHECK_VERSION_2 = 0x2; // ERR
		public const int ERR_CHECK_VERSION_3 = 0x3; // ERR
		public const int ERR_CHECK_VERSION_4 = 0x4; // ERR
		public const int ERR_PORT_OPEN = 0x64; // ERR
		public const int ERR_COMM_TEST = 0x65; // ERR
		public const int ERR_MODEIN = 0x66; // ERR
		public const int ERR_NEGOTIATION = 0x67; // ERR
		public const int ERR_FILE_OPEN = 0xC8; // ERR
		public const int ERR_FILE_FORMAT_0 = 0xC9; // ERR
		public const int ERR_FILE_FORMAT_1 = 0xCA; // ERR
		public const int ERR_FILE_FORMAT_2 = 0xCB; // ERR
		public const int ERR_FILE_REMOTE = 0xCC; // ERR
		public const int ERR_FILE_PTRID = 0xCD; // ERR
		public const int ERR_INFO = 0x12C; // ERR
		public const int ERR_INFO_00 = 0x12D; // ERR
		public const int ERR_INFO_10 = 0x12E; // ERR
		public const int ERR_INFO_20 = 0x12F; // ERR
		public const int ERR_INFO_21 = 0x130; // ERR
		public const int ERR_INFO_09 = 0x131; // ERR
		public const int ERR_INFO_19 = 0x132; // ERR
		public const int ERR_INFO_29 = 0x133; // ERR
		public const int ERR_INFO_39 = 0x134; // ERR
		public const int ERR_INFO_49 = 0x135; // ERR
		public const int ERR_SEND_DATA = 0x190; // ERR
		public const int ERR_TIMEOUT = 0x191; // ERR
		public const int ERR_STATUS = 0x192; // ERR
		public const int ERR_STATUS_CHECKSUM = 0x193; // ERR
		public const int ERR_STATUS_COMM_ERROR = 0x194; // ERR
		public const int ERR_STATUS_FLASH_ERASE = 0x195; // ERR
		public const int ERR_STATUS_BUFFER_FULL = 0x196; // ERR
		public const int ERR_STATUS_CRC = 0x197; // ERR
		public const int ERR_STATUS_BLOCKSIZE = 0x198; // ERR
		public const int ERR_STATUS_NO_FLASH = 0x199; // ERR
		public const int ERR_STATUS_FLASH_WRITE = 0x19A; // ERR
		public const int ERR_STATUS_S23_ACK = 0x19B; // ERR
		public const int ERR_STATUS_SA_H_ACK = 0x19C; // ERR
		public const int ERR_STATUS_SA_D_ACK = 0x19D; // ERR
		public const int ERR_STATUS_S87Z_ACK = 0x19E; // ERR
		public const int ERR_MODEOUT = 0x19F; // ERR
		public const int ERR_HARD_RESET = 0x1A0; // ERR
		/// <summary>
		/// These comparison codes are results, not errors; their comments describe the device
		/// firmware relative to the file.
		/// </summary>
		public const int FIRMWARE_OLDER = 0x1F4; // Is new firmware
		public const int FIRMWARE_NEWER = 0x1F5; // Is old firmware
		public const int FIRMWARE_SAME = 0x1F6; // Is same version firmware
		public const int FIRMWARE_UNKNOWN = 0x1F7; // Is unknown
		public const int ERR_HS_VERSION = 0x258; // ERR
		public const int ERR_HS_BLOCKSIZE = 0x259; // ERR
		public const int ERR_HS_BOOTCHECK = 0x25A; // ERR
		/// <summary>
		/// Stop is reported through the same error range, so callers separate it from failures by
		/// value.
		/// </summary>
		public const int ERR_STOP = 0x3E8; // STOP
		public const int ERR_PORT_CLOSE = 0x3E9; // ERR (USB)
		public const int ERR_MEMORY = 0x3EA; // ERR (USB)
		public const int ERR_HISTORY = 0x3EB; // ERR (USB)
	}
}
