// Written for core v1_12_0002 from its callers: station indexes as PrinterCommonProperties numbers them (receipt 0, slip 1, journal 2), the code pages of the two-byte character sets (the numbers core v1_11_0002 and v1_14_0001T1 use at the same places), and the clear-error command (empty, as v1_12_0001 and the unversioned core pass at the same place).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class CommonPrinterConst
	{
		public const int EPTR_STATION_REC = 0;
		public const int EPTR_STATION_SLIP = 1;
		public const int EPTR_STATION_JOURNAL = 2;
		public const int SJP_CODEPAGE_DEF = 932;
		public const int SCP_CODEPAGE_SIM = 936;
		public const int STP_CODEPAGE_TRAD = 950;
		public const string PS_COMMAND_CLEARERRORR_PNTR = "";
		// Core v1_12_0001's TM-H6000 service names these for the data and error clear and its slip commands it does
		// not send: empty, as core v1_14_0001T1 passes at the same places.
		public const string PRINTER_COMMAND_CLEARDATA = "";
		public const string PRINTER_COMMAND_CLEARERROR = "";
		public const string PRINTER_COMMAND_DUMMY = "";
	}
}
