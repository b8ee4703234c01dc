/*
 * Defines named integer codes for printer command options: print mode, direction, font, page mode,
 * logo placement, status query kind, cutter type, LED pattern and head type. Each group is its own
 * small range, so values repeat across groups (DIRECTION_X, FONT_DOT, PAGEMODE_NORMAL_DOT and
 * LOGO_NONE are all 0). A value can only be read correctly together with the group it belongs to.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	public class PrinterCommandConst
	{
		/// <summary>
		/// The constructor does nothing; every member is const, so the values are read through the
		/// type name and an instance carries no state.
		/// </summary>
		public  PrinterCommandConst()
		{
		}

		//--------------------------------------------------
		//		Print Mode
		//--------------------------------------------------
		public const int PTR_CMD_PRINTMODE_RIGHT_SPACE = 0;
		public const int PTR_CMD_PRINTMODE_RIGHT_ZERO = 1;
		public const int PTR_CMD_PRINTMODE_LEFT_SPACE = 2;

		//--------------------------------------------------
		//      Direction
		//--------------------------------------------------
		public const int PTR_CMD_DIRECTION_X = 0;
		public const int PTR_CMD_DIRECTION_Y = 1;

		//--------------------------------------------------
		//      Font Definition
		//--------------------------------------------------
		public const int PTR_CMD_FONT_DOT = 0;
		public const int PTR_CMD_FONT_HALFDOT = 1;

		//--------------------------------------------------
		//      Page Mode
		//--------------------------------------------------
		public const int PTR_CMD_PAGEMODE_NORMAL_DOT = 0;
		public const int PTR_CMD_PAGEMODE_HALFDOT = 1;

		//--------------------------------------------------
		//      Logo Type
		//--------------------------------------------------
		public const int PTR_CMD_LOGO_NONE = 0;
		public const int PTR_CMD_LOGO_TOP = 1;
		public const int PTR_CMD_LOGO_BOTTOM = 2;

		//--------------------------------------------------
		//      Read Printer Status
		//--------------------------------------------------
		public const int PTR_CMD_STATUS_PRINTER = 1;
		/// <summary>
		/// Status kinds run from 1 to 6 with no 0 entry, unlike most groups here, which start at 0.
		/// </summary>
		public const int PTR_CMD_STATUS_OFFLINE = 2;
		public const int PTR_CMD_STATUS_ERROR = 3;
		public const int PTR_CMD_STATUS_PAPER = 4;
		public const int PTR_CMD_STATUS_SLIP = 5;
		public const int PTR_CMD_STATUS_VALIDATION = 6;

		//--------------------------------------------------
		//      Cutter Type
		//--------------------------------------------------
		//--- 無効
		public const int PTR_CMD_CUTTER_NONE = 0;
		//--- 全断
		public const int PTR_CMD_CUTTER_FULL = 16;
		//--- 1点残し
		public const int PTR_CMD_CUTTER_1POINT = 32;
		//--- 3点残し
		public const int PTR_CMD_CUTTER_3POINT = 64;

		//--------------------------------------------------
		//      LED Pattern
		//--------------------------------------------------
		//--- OFF
		public const int PTR_CMD_LED_OFF = 0;
		//--- 点滅
		public const int PTR_CMD_LED_BLINK = 1;
		//--- ON
		public const int PTR_CMD_LED_ON = 2;

		//--------------------------------------------------
		//      Head Type
		//--------------------------------------------------
		public const int PTR_CMD_HEAD_SERIAL_IMPACT = 1;
		/// <summary>
		/// Head type codes run 1 to 4 (SERIAL_IMPACT is 1), so 0 is not a head type here.
		/// </summary>
		public const int PTR_CMD_HEAD_SHUTTLE_IMPACT = 2;
		public const int PTR_CMD_HEAD_LINE_THERMAL = 3;
		public const int PTR_CMD_HEAD_INK_JET = 4;
	}
}
