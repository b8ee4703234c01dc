/*
 * Named integer constants for printer input response kinds, with values 1 to 10 consecutive, plus
 * 8192 and two negative values.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{
	public class PrinterResponseConst
	{
		public const int PTR_INPUT_RES_ASB = 1;
		public const int PTR_INPUT_RES_EXTASB = 2;
		public const int PTR_INPUT_RES_INKASB = 3;
		public const int PTR_INPUT_RES_POWER = 4;
		public const int PTR_INPUT_RES_GS = 5;
		public const int PTR_INPUT_RES_3DH_HEAD = 6;
		public const int PTR_INPUT_RES_37H_HEAD = 7;
		public const int PTR_INPUT_RES_5FH_HEAD = 8;
		public const int PTR_INPUT_RES_5BH_HEAD = 9;
		public const int PTR_INPUT_RES_7BH_HEAD = 10;
		public const int PTR_INPUT_RES_DLE_EOT = 8192;
		/// <summary>
		/// The values -1 and -2147483648 (int.MinValue) lie outside the positive range, so they
		/// never collide with the other codes.
		/// </summary>
		public const int PTR_INPUT_RES_NO_REQUIRE = - 1;
		public const int PTR_INPUT_RES_NO_RESPONSE = - 2147483648;
	}
}
