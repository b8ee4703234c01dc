// Constants that pntr/CommonPrinterService.Instances.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class OposPrt
	{
		public const int PTR_MM_DOTS = 1;
		public const int PTR_RP_LEFT90 = 258;
		public const int PTR_RP_RIGHT90 = 257;
		public const int PTR_RP_ROTATE180 = 259;
	}
}
