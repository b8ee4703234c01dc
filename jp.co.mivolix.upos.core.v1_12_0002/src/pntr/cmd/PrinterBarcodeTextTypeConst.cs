// Written for core v1_12_0002 from its callers: no barcode text (UPOS PTR_BC_TEXT_NONE).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class PrinterBarcodeTextTypeConst
	{
		public const int PTR_BC_TEXT_NONE = -11;
	}
}
