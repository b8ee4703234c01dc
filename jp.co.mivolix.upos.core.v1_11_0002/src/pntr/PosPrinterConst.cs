// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/PosPrinterConst.cs: the printer service pieces taken over from core v1_12_0002 name it.
// Written for core v1_12_0002 from its callers: UPOS numbers (barcode text and alignment, rotation, map mode, symbologies, bitmap width) and, for the page mode directions and descriptors, the numbers core v1_11_0002's CommonPrinterService uses in the same checks (TOP_TO_BOTTOM is this code's normal direction).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public class PosPrinterConst
	{
		public const int PTR_BC_TEXT_NONE = -11;
		public const int PTR_BC_TEXT_ABOVE = -12;
		public const int PTR_BC_TEXT_BELOW = -13;
		public const int PTR_BC_LEFT = -1;
		public const int PTR_BC_CENTER = -2;
		public const int PTR_BC_RIGHT = -3;
		public const int PTR_RP_RIGHT90 = 257;
		public const int PTR_RP_LEFT90 = 258;
		public const int PTR_MM_DOTS = 1;
		public const int PTR_BM_ASIS = -11;
		public const int PTR_BCS_Code128 = 110;
		public const int PTR_BCS_EAN128 = 120;
		public const int PTR_BCS_Code128_Parsed = 123;
		public const int PTR_BCS_DATAMATRIX = 203;
		public const int PTR_BCS_AZTEC = 206;
		public const int PTR_PM_TOP_TO_BOTTOM = 1;
		public const int PTR_PM_LEFT_TO_RIGHT = 2;
		public const int PTR_PM_BOTTOM_TO_TOP = 3;
		public const int PTR_PM_RIGHT_TO_LEFT = 4;
		public const int PTR_PD_DOWN = 1;
		public const int PTR_PD_UP = 2;
		public const int PTR_PD_LEFT = 4;
		public const int PTR_PD_RIGHT = 8;
		// Written for core v1_11_0002 from its printer service, which names these too (UPOS numbers; the transaction
		// controls as PrinterConst holds them).
		public const int PTR_S_JOURNAL = 1;
		public const int PTR_S_RECEIPT = 2;
		public const int PTR_S_SLIP = 4;
		public const int PTR_RP_NORMAL = 1;
		public const int PTR_TP_TRANSACTION = PrinterConst.PTR_TP_TRANSACTION;
		public const int PTR_TP_NORMAL = PrinterConst.PTR_TP_NORMAL;
	}
}
