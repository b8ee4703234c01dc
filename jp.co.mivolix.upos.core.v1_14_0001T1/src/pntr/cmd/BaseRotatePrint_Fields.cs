// Constants that pntr/cmd/CommonRotatePrint.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class BaseRotatePrint_Fields
	{
		public const int PTR_GRF90_BARCODE = 0x1000;
		public const int PTR_GRF90_BITMAP = 0x2000;
		public const int PTR_GRF90_NORMAL = 0;
	}
}
