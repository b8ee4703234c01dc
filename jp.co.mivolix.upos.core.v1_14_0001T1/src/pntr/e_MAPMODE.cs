// Constants that pntr/CommonPrinterService.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class e_MAPMODE
	{
		public const int UPOS_MM_DOTS = 1;
		public const int UPOS_MM_ENGLISH = 3;
		public const int UPOS_MM_METRIC = 4;
		public const int UPOS_MM_TWIPS = 2;
	}
}
