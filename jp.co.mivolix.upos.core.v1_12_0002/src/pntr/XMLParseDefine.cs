// Written for core v1_12_0002 from its callers: the defaults of the XML settings before they are read (0, as the unversioned core sets the same fields).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class XMLParseDefine
	{
		public const int XML_SUPPORT_FUNCTION_NONE = 0;
		public const int XML_XML_COMPATIBLE_JPOS113 = 0;
		public const int XML_MEMORY_SWITCH_FORCE_READ = 0;
		public const int XML_OUTPUT_ERROR_OPTION_NONE = 0;
		public const int XML_TWO_BYTE_CHARACTER_EXTENDED = 0;
		public const int XML_CUSTOM1_COLOR_NONE = 0;
		public const int XML_TONE_NONE = 0;
		public const int XML_FIRM_PROGRESS_RANGE_FW = 0;
		public const int XML_BATTERY_MODE_NONE = 0;
	}
}
