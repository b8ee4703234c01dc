// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/cmd/DevicePublic.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
		public class StationType
		{
		// Added for core v1_12_0002's CommonPrinterService: the slip station index (PrinterCommonProperties numbers it 1).
		public const int Slip = E_PRINTER_STATION_ID_SLIP;

			public const int E_PRINTER_STATION_ID_JOURNAL = 2;
			public const int E_PRINTER_STATION_ID_RECEIPT = 0;
			public const int E_PRINTER_STATION_ID_RESERVED = 4;
			public const int E_PRINTER_STATION_ID_SLIP = 1;
			public const int E_PRINTER_STATION_ID_VALIDATION = 3;
		}
}
