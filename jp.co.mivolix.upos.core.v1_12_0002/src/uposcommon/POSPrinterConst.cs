// Written for core v1_12_0002 from its callers: the barcode text positions CompositeCreator names (UPOS PTR_BC_TEXT numbers, as core v1_14_0001T1's PntrConst has them).
namespace jp.co.mivolix.uposcommon
{
	public class POSPrinterConst
	{
		public const int PTR_BC_TEXT_NONE = -11;
		public const int PTR_BC_TEXT_ABOVE = -12;
		public const int PTR_BC_TEXT_BELOW = -13;
	}
}
