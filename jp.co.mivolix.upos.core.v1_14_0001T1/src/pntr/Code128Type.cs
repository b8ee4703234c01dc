// Constants that pntr/CommonPrinterService.BarCode.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class Code128Type
	{
		public const int CODE_TYPE_A = 0;
		public const int CODE_TYPE_B = 1;
		public const int CODE_TYPE_C = 2;
	}
}
