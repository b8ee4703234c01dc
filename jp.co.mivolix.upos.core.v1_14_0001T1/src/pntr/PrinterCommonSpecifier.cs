// Constants that pntr/CommonPrinterService.Constructors.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class PrinterCommonSpecifier
	{
		public const int CC_NOT_SUPPORTED = 0x10000000;
		public const int PAGEMODE_DIR_180DEG = 3;
		public const int PAGEMODE_DIR_270DEG = 4;
		public const int PAGEMODE_DIR_90DEG = 2;
		public const int PAGEMODE_DIR_NORMAL = 1;
		public const int STATION_JOURNAL = 2;
		public const int STATION_NONE = 0;
		public const int STATION_RECEIPT = 0;
		public const int STATION_RECEIPT_INDEX = 0;
		public const int STATION_SLIP = 1;
		public const int STATION_SLIP_INDEX = 1;
	}
}
