/*
 * Defines the integer codes that printer commands choose from: number padding modes, print
 * direction, font and page-mode dot sizes, logo placement, status kinds, cutter modes, LED states,
 * head types, a set of combinable flags, and a Unicode conversion table index. Values within each
 * group are distinct, so one int can name one choice.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd
{
    public partial class PrinterCommandConst
	{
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

		public const int PTR_CMD_STATUS_PRINTER = 1;
		public const int PTR_CMD_STATUS_OFFLINE = 2;
		public const int PTR_CMD_STATUS_ERROR = 3;
		public const int PTR_CMD_STATUS_PAPER = 4;
		public const int PTR_CMD_STATUS_SLIP = 5;
		public const int PTR_CMD_STATUS_VALIDATION = 6;

		public const int PTR_CMD_CUTTER_NONE = 0;
		/// <summary>
		/// Cutter codes use the single bits 16, 32 and 64 rather than the values 1 to 3.
		/// </summary>
		public const int PTR_CMD_CUTTER_FULL = 16;
		public const int PTR_CMD_CUTTER_1POINT = 32;
		public const int PTR_CMD_CUTTER_3POINT = 64;

		public const int PTR_CMD_LED_OFF = 0;
		public const int PTR_CMD_LED_BLINK = 1;
		public const int PTR_CMD_LED_ON = 2;

		public const int PTR_CMD_HEAD_SERIAL_IMPACT = 1;
		public const int PTR_CMD_HEAD_SHUTTLE_IMPACT = 2;
		public const int PTR_CMD_HEAD_LINE_THERMAL = 3;
		public const int PTR_CMD_HEAD_INK_JET = 4;

		/// <summary>
		/// Each flag here is its own power of two from 1 to 2048, so flags combine with bitwise OR
		/// and are tested with AND. For example, INSTALL | MARGIN_TOP gives 3, and 3 &amp; 4 is 0,
		/// so the bottom margin flag is not set.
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

		/// <summary>
		/// Unicode conversion table index
		/// </summary>
		public static readonly short[] uconv_index_tm;

		/// <summary>
		/// Unicode conversion table index size
		/// </summary>
		public int uconv_index_tm_size = uconv_index_tm.Length;
	}
}
