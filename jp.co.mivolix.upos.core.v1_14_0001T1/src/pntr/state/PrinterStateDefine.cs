// Constants that pntr/state/CommonPrinterState.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	public class PrinterStateDefine
	{
		public const int POS_S_PAPERTAKEN_EVENTREPORTING = 512;
		public const int POS_S_PAPER_EVENTREPORTING = 16;
		public const int POS_S_STATION_RECEIPT = 0;
	}
}
