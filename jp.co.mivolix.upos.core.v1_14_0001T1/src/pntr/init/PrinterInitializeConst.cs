namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	/// <summary>
	/// Printer initialization classification definition classes
	/// </summary>
	public class PrinterInitializeConst
	{
		// Printer Function
		/// <summary>
		/// Slip printing
		/// </summary>
		public const int PTR_FUNC_SLIP = 1;
		/// <summary>
		/// Validation printing
		/// </summary>
		public const int PTR_FUNC_VALIDATION = 2;
		/// <summary>
		/// Reverse printing
		/// </summary>
		public const int PTR_FUNC_REVERSEPRINT = 4;
		/// <summary>
		/// MICR compliant
		/// </summary>
		public const int PTR_FUNC_MICR = 8;
		/// <summary>
		/// Compliant check
		/// </summary>
		public const int PTR_FUNC_CHECK = 16;
		/// <summary>
		/// Card support
		/// </summary>
		public const int PTR_FUNC_CARD = 32;
		/// <summary>
		/// Slip removal
		/// </summary>
		public const int PTR_FUNC_SLIP_PULLOUT = 64;
		/// <summary>
		/// Printing logo laid in NVROM
		/// </summary>
		public const int PTR_FUNC_IMAGE_NV = 1;
		/// <summary>
		/// Grayscale printing
		/// </summary>
		public const int PTR_FUNC_IMAGE_GRAYSCALE = 2;
		/// <summary>
		/// Sharp printing
		/// </summary>
		public const int PTR_FUNC_IMAGE_SHARPNESS = 4;
		/// <summary>
		/// Compliant black and white (black, white) printing
		/// </summary>
		public const int PTR_FUNC_IMAGE_BINARY = 8;
		/// <summary>
		/// Compliant label
		/// </summary>
		public const int PTR_FUNC_LABEL = 256;
		/// <summary>
		/// Compliant Black Mark
		/// </summary>
		public const int PTR_FUNC_BLACKMARK = 512;
		/// <summary>
		/// PEELER Suppor
		/// </summary>
		public const int PTR_FUNC_PEELER = 1024;
		/// <summary>
		/// Cutter support
		/// </summary>
		public const int PTR_FUNC_CUTTER = 4096;
		/// <summary>
		/// Error response supported compliant printers
		/// </summary>
		public const int PTR_FUNC_OFFLINE_RESPONSE = 8192;
		/// <summary>
		/// Correspond to lower buffer free
		/// </summary>
		public const int PTR_FUNC_CLEAR_BUFFER = 16384;
		/// <summary>
		/// ProcessID acquisition supported printer
		/// </summary>
		public const int PTR_FUNC_PROCESSID = 524288;
		/// <summary>
		/// Compatible printer with DLE DC4 n (n = 1) status definition command
		/// </summary>
		public const int PTR_FUNC_DLE_DC4_1 = 1048576;
		/// <summary>
		/// Compatible printer with DLE DC4 n (n = 8) status definition command
		/// </summary>
		public const int PTR_FUNC_DLE_DC4_8 = 2097152;
		/// <summary>
		/// Power ON enabled printer
		/// </summary>
		public const int PTR_FUNC_POWERON = 4194304;
		/// <summary>
		/// Power Off printer
		/// </summary>
		public const int PTR_FUNC_POWEROFF = 8388608;
		/// <summary>
		/// OCRB
		/// </summary>
		public const int PTR_FUNC_OCRB = 16777216;
		/// <summary>
		/// Support Battery Power Supply
		/// </summary>
		public const int PTR_FUNC_BATTERY_POWER_SUPPLY = 33554432;
		/// <summary>
		/// Remove label
		/// </summary>
		public const int PTR_FUNC_LABEL_REMOVAL = 65536;
		/// <summary>
		/// Execution enabled printer in offline
		/// </summary>
		public const int PTR_FUNC_OFFLINE_COMMAND_EXECUTION = 134217728;
		// Font ARRAY
		/// <summary>
		/// ANK printsing is available
		/// </summary>
		public const int PTR_FONT_ANK = 1;
		/// <summary>
		/// Japanese character printing enabled
		/// </summary>
		public const int PTR_FONT_JAPANESE = 2;
		/// <summary>
		/// Traditional Chinese character printing enabled
		/// </summary>
		public const int PTR_FONT_TRADITIONAL = 4;
		/// <summary>
		/// Simplified characters printable
		/// </summary>
		public const int PTR_FONT_SIMPLIFIED = 8;
		/// <summary>
		/// Support GB18030
		/// </summary>
		public const int PTR_FONT_GB18030 = 16;
		/// <summary>
		/// Support South Asian language
		/// </summary>
		public const int PTR_FONT_SOUTHASIA = 32;
		/// <summary>
		/// Support Multi Language
		/// </summary>
		public const int PTR_FONT_MULTI = 64;
		// The response format for GS 'ж' command
		/// <summary>
		/// This printer does not response to GS 'ж' command
		/// </summary>
		public const int PTR_GS28C_NONE = 0;
		/// <summary>
		/// This printer responses by using '7' 'H' format
		/// </summary>
		public const int PTR_GS28C_RESPONSE_37H = 1;
		/// <summary>
		/// This printer responses by using '_' 'H' format
		/// </summary>
		public const int PTR_GS28C_RESPONSE_5FH = 2;
		
		// Color
		/// <summary>
		/// Main color (black or brown)
		/// </summary>
		public const int PTR_COLOR_PRIMARY = 1;
		/// <summary>
		/// Custom 1 (red, purple orange)
		/// </summary>
		public const int PTR_COLOR_CUSTOM1 = 2;
		
		// SetDeviceSetting Constant
		/// <summary>
		/// Color
		/// </summary>
		public const int PTR_SET_ID_COLOR = 1;
		/// <summary>
		/// Language
		/// </summary>
		public const int PTR_SET_ID_LANGUAGE = 2;
		/// <summary>
		/// Receipt paper size
		/// </summary>
		public const int PTR_SET_ID_REC_PAPERSIZE = 3;
		/// <summary>
		/// Receipt paper alignment space
		/// </summary>
		public const int PTR_SET_ID_REC_SPACE = 4;
		/// <summary>
		/// Paper-alignment space of Slip
		/// </summary>
		public const int PTR_SET_ID_SLP_SPACE = 5;
		/// <summary>
		/// Auto Power Off
		/// </summary>
		public const int PTR_SET_ID_AUTOPOWER = 6;
		/// <summary>
		/// Memory Switch
		/// </summary>
		public const int PTR_SET_ID_MEM_SW = 7;
		/// <summary>
		/// Edge emphasis
		/// </summary>
		public const int PTR_SET_ID_SHARPNESS = 8;
		/// <summary>
		/// Binary transfer
		/// </summary>
		public const int PTR_SET_ID_BINARY_TRANSFER = 9;
		/// <summary>
		/// Peeler
		/// </summary>
		public const int PTR_SET_ID_PEELER = 10;
		/// <summary>
		/// TM-U300 / TM-U375 Compatible mode of BEL command
		/// </summary>
		public const int PTR_SET_ID_U375_COMPATIBLE = 11;
		/// <summary>
		/// Double-byte character two-way print
		/// </summary>
		public const int PTR_SET_ID_KANJI_TWOWAYS_PRINT = 12;
		/// <summary>
		/// Output buffer size
		/// </summary>
		public const int PTR_SET_ID_OUTPUT_BUFFER_SIZE = 13;
		/// <summary>
		/// Maximum NV image size to be Printed by  IDisplay and IPOSPrinter
		/// </summary>
		public const int PTR_SET_ID_DISPLAY_MAX_IMAGE_SIZE = 14;

		/// <summary>
		/// Setting erroneous values
		/// </summary>
		public const int PTR_SET_NOT_SETTING = - 1;
		/// <summary>
		/// Set to TRUE
		/// </summary>
		public const int PTR_SET_TRUE = 1;
		/// <summary>
		/// Set to FALSE
		/// </summary>
		public const int PTR_SET_FALSE = 0;
		
		// Initialization progress confirmation constant
		/// <summary>
		/// Initializing
		/// </summary>
		public const int PTR_INIT_NONE = 0;
		/// <summary>
		/// Partial initialization
		/// </summary>
		public const int PTR_INIT_COMMON_DONE = 1;
		/// <summary>
		/// Initialization complete
		/// </summary>
		public const int PTR_INIT_ALL_DONE = 2;
		/// <summary>
		/// If abnomality occurs in initilization processing
		/// </summary>
		public const int PTR_INIT_ERROR = unchecked((int) 0x80000000);
		/// <summary>
		/// No device information
		/// </summary>
		public const int PTR_INIT_NO_INFORMATION = unchecked((int) 0x80000000);
	}
}
