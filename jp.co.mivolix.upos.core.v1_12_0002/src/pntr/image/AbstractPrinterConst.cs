// Written for core v1_12_0002 from its callers: barcode alignments (UPOS PTR_BC numbers).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	public class AbstractPrinterConst
	{
		public const int PTR_BC_LEFT = -1;
		public const int PTR_BC_CENTER = -2;
		public const int PTR_BC_RIGHT = -3;
	}
}
