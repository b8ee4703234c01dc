// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterConst.cs: the printers of core v1_11_0002 name it.
// Written for core v1_12_0002 from its callers: station indexes as PrinterCommonProperties numbers them (receipt 0, slip 1, journal 2), the code pages of the two-byte character sets (the numbers core v1_11_0002 and v1_14_0001T1 use at the same places), and the clear-error command (empty, as v1_12_0001 and the unversioned core pass at the same place).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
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
	}
}
