// Constants that pntr/CommonPrinterService.PrintOverrides.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class PrinterPropConst
	{
		public const int J_OPOS_PTR_MM_DOTS = 1;
	}
}
