// Constants that pntr/CommonPrinterService.BarCode.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class RotativePrint
	{
		public const int Left90 = 258;
		public const int Normal = 1;
		public const int Right90 = 257;
		public const int Rotate180 = 259;
	}
}
