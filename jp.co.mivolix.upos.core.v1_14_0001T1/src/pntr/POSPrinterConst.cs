// Constants that pntr/CommonPrinterService.Bitmap.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class POSPrinterConst
	{
		public const int OPOS_E_ILLEGAL = 106;
		public const int PTR_BM_ASIS = -11;
		public const int PTR_BM_CENTER = -2;
		public const int PTR_BM_LEFT = -1;
		public const int PTR_BM_RIGHT = -3;
	}
}
