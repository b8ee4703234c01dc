// Constants that pntr/state/CommonPrinterState.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	public class CommonPrinterStateDefine
	{
		public const int BY_PRIORITY = 0;
		public const int BY_PRIORITY_NORMAL = 4;
		public const int POS_BS_EMPTY = 1;
		public const int POS_BS_ERROR = 0;
		public const int POS_BS_FULLCHARGE = 5;
		public const int POS_BS_NOBATTERY = 7;
		public const int POS_BS_NORMALCHARGE = 4;
		public const int POS_BS_OK = 6;
		public const int POS_BS_TRICKLECHARGE = 3;
		public const int POS_BS_WEAK = 2;
		public const int POS_PM_BATTERY = 1;
		public const int POS_PM_POWER = 2;
		public const int POS_S_BATTERY_EVENTREPORTING = 256;
		public const int POS_S_COVER_EVENTREPORTING = 8;
		public const int POS_S_ERROR_EVENTREPORTING = 128;
		public const int POS_S_POWER_EVENTREPORTING = 1;
		public const int POS_S_STATION_ALL = 9;
		public const int POS_S_STATION_COVER = 7;
		public const int POS_S_STATION_CUTTER = 3;
		public const int POS_S_STATION_JOURNAL = 1;
		public const int POS_S_STATION_LABEL_HAGASHI = 8;
		public const int POS_S_STATION_NEARENDSENSOR = 6;
		public const int POS_S_STATION_PARTIALCUT = 4;
		public const int POS_S_STATION_PARTIALCUT_FP = 5;
		public const int POS_S_STATION_RECEIPT = 0;
		public const int POS_S_STATION_SLIP = 2;
	}
}
