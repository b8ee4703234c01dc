// Constants that pntr/prop/CommonPrinterSetting.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop
{
	public class ErrorCommon
	{
		public const int ERROR_NORMAL = 0;
		public const long ERROR_PROP_CHARACTERSET = 0x02L;
		public const long ERROR_PROP_FONTTYPEFACE = 0x10L;
		public const long ERROR_PROP_INDEPENDENT_CONCN = 0x08L;
		public const long ERROR_PROP_INTERNATIONALCHAR = 0x04L;
		public const long ERROR_PROP_STATION = 0x01L;
	}
}
