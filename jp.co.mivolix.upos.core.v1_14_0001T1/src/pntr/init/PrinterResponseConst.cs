namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	/// <summary>
	/// A constant class for the response for each command from the printer
	/// </summary>
	public class PrinterResponseConst
	{
		// For input function
		/// <summary>
		/// ASB
		/// </summary>
		public const int PTR_INPUT_RES_ASB = 1;
		/// <summary>
		/// Extended ASB
		/// </summary>
		public const int PTR_INPUT_RES_EXTASB = 2;
		/// <summary>
		/// INK ASB
		/// </summary>
		public const int PTR_INPUT_RES_INKASB = 3;
		/// <summary>
		/// Power control responses
		/// </summary>
		public const int PTR_INPUT_RES_POWER = 4;
		/// <summary>
		/// GS acquisition responses
		/// </summary>
		public const int PTR_INPUT_RES_GS = 5;
		/// <summary>
		/// 0x3D command response
		/// </summary>
		public const int PTR_INPUT_RES_3DH_HEAD = 6;
		/// <summary>
		/// 0x37 command response
		/// </summary>
		public const int PTR_INPUT_RES_37H_HEAD = 7;
		/// <summary>
		/// 0x5F command response
		/// </summary>
		public const int PTR_INPUT_RES_5FH_HEAD = 8;
		/// <summary>
		/// 0x5B command response
		/// </summary>
		public const int PTR_INPUT_RES_5BH_HEAD = 9;
		/// <summary>
		/// 0x7B command response
		/// </summary>
		public const int PTR_INPUT_RES_7BH_HEAD = 10;
		/// <summary>
		/// 0x53 command response
		/// </summary>
		public const int PTR_INPUT_RES_53H_HEAD = 11;
		/// <summary>
		/// Battery level
		/// </summary>
		public const int PTR_INPUT_RES_BATTERY = 12;
		/// <summary>
		/// Scanned data pattern
		/// </summary>
		public const int PTR_INPUT_RES_SCAN_DATA = 13;
		/// <summary>
		/// Executed recipit settings
		/// </summary>
		public const int PTR_INPUT_RES_SCAN_INFO = 14;
		/// <summary>
		/// 0x3F command response
		/// </summary>
		public const int PTR_INPUT_RES_3FH_HEAD = 15;
		// Separation part (because it is excluded from the judging target for the response switch)
		/// <summary>
		/// DLE EOT response
		/// </summary>
		public const int PTR_INPUT_RES_DLE_EOT = 8192;
		/// <summary>
		/// Constant that means the response isn't required in the input function
		/// </summary>
		public const int PTR_INPUT_RES_NO_REQUIRE = - 1;
		/// <summary>
		/// Constant that means the function for waiting a response is in the status that does not wait a response
		/// </summary>
		public const int PTR_INPUT_RES_NO_RESPONSE = unchecked((int) 0x80000000);
	}
}
