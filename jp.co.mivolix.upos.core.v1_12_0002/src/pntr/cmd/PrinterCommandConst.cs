/*
 * Groups integer codes that printer command code uses to name modes, directions, fonts, logo
 * positions, status kinds, cutter types, LED states, head types and reduction options.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{

	public class PrinterCommandConst
	{

		/// <summary>
		/// The print mode values are plain codes 0 to 2, not bit flags.
		/// </summary>
		public const int PTR_CMD_PRINTMODE_RIGHT_SPACE = 0;
		public const int PTR_CMD_PRINTMODE_RIGHT_ZERO = 1;
		public const int PTR_CMD_PRINTMODE_LEFT_SPACE = 2;

		public const int PTR_CMD_DIRECTION_X = 0;
		public const int PTR_CMD_DIRECTION_Y = 1;

		public const int PTR_CMD_FONT_DOT = 0;
		public const int PTR_CMD_FONT_HALFDOT = 1;

		public const int PTR_CMD_PAGEMODE_NORMAL_DOT = 0;
		public const int PTR_CMD_PAGEMODE_HALFDOT = 1;

		public const int PTR_CMD_LOGO_NONE = 0;
		public const int PTR_CMD_LOGO_TOP = 1;
		public const int PTR_CMD_LOGO_BOTTOM = 2;

		/// <summary>
		/// Status kinds are numbered from 1, so 0 is not a status kind.
		/// </summary>
		public const int PTR_CMD_STATUS_PRINTER = 1;
		public const int PTR_CMD_STATUS_OFFLINE = 2;
		public const int PTR_CMD_STATUS_ERROR = 3;
		public const int PTR_CMD_STATUS_PAPER = 4;
		public const int PTR_CMD_STATUS_SLIP = 5;
		public const int PTR_CMD_STATUS_VALIDATION = 6;

		public const int PTR_CMD_CUTTER_NONE = 0;
		/// <summary>
		/// The cutter values are separate bits above the low four bits.
		/// </summary>
		public const int PTR_CMD_CUTTER_FULL = 0x10;
		public const int PTR_CMD_CUTTER_1POINT = 0x20;
		public const int PTR_CMD_CUTTER_3POINT = 0x40;

		public const int PTR_CMD_LED_OFF = 0;
		public const int PTR_CMD_LED_BLINK = 1;
		public const int PTR_CMD_LED_ON = 2;

		public const int PTR_CMD_HEAD_SERIAL_IMPACT = 1;
		public const int PTR_CMD_HEAD_SHUTTLE_IMPACT = 2;
		public const int PTR_CMD_HEAD_LINE_THERMAL = 3;
		public const int PTR_CMD_HEAD_INK_JET = 4;

		/// <summary>
		/// Each of these values is a single bit from 1 to 2048, so they combine into one mask:
		/// install together with a 50% line feed reduction is 1 | 128 = 129.
		/// </summary>
		public const int PTR_CMD_ARP_INSTALL = 1;
		public const int PTR_CMD_ARP_MARGIN_TOP = 2;
		public const int PTR_CMD_ARP_MARGIN_BOTTOM_ = 4;
		public const int PTR_CMD_ARP_REDUCE_LINESPACE_25 = 8;
		public const int PTR_CMD_ARP_REDUCE_LINESPACE_50 = 16;
		public const int PTR_CMD_ARP_REDUCE_LINESPACE_75 = 32;
		public const int PTR_CMD_ARP_REDUCE_LINEFEED_25 = 64;
		public const int PTR_CMD_ARP_REDUCE_LINEFEED_50 = 128;
		public const int PTR_CMD_ARP_REDUCE_LINEFEED_75 = 256;
		public const int PTR_CMD_ARP_REDUCE_BARCODEHEIGHT_25 = 512;
		public const int PTR_CMD_ARP_REDUCE_BARCODEHEIGHT_50 = 1024;
		public const int PTR_CMD_ARP_REDUCE_BARCODEHEIGHT_75 = 2048;
	}
}
