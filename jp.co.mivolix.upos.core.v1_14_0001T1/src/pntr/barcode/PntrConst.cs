// Constants that pntr/barcode/Normal1DCodeCreator.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	public class PntrConst
	{
		public const int PTR_BCS_Codabar = 107;
		public const int PTR_BCS_Code128 = 110;
		public const int PTR_BCS_Code128_Parsed = 123;
		public const int PTR_BCS_Code39 = 108;
		public const int PTR_BCS_Code93 = 109;
		public const int PTR_BCS_EAN13 = 104;
		public const int PTR_BCS_EAN8 = 103;
		public const int PTR_BCS_ITF = 106;
		public const int PTR_BCS_UPCA = 101;
		public const int PTR_BCS_UPCE = 102;
		public const int PTR_BC_FONT_A = 1;
		public const int PTR_BC_FONT_B = 2;
		public const int PTR_BC_FONT_C = 4;
		public const int PTR_BC_FONT_D = 8;
		public const int PTR_BC_FONT_E = 16;
		public const int PTR_BC_TEXT_ABOVE = -12;
		public const int PTR_BC_TEXT_BELOW = -13;
		public const int PTR_BC_TEXT_NONE = -11;
		public const int PTR_E_BADPARAM = 1004;
	}
}
