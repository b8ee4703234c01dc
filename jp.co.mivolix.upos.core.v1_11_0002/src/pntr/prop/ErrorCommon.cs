// Copied from core v1_14_0001T1 (pntr/prop/ErrorCommon.cs): the constants CommonPrinterSetting names and no
// version of this core declares.

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.prop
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
