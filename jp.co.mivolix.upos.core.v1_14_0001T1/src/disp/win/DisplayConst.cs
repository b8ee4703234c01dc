// Constants that disp/win/AnalyzeTextData.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class DisplayConst
	{
		public const int DISP_DD_ATTR_BLINK = 1;
		public const int DISP_DD_ATTR_REVERSE = 2;
		public const string ESC_BITMAP = "B";
		public const string ESC_BLINK = "kC";
		public const string ESC_BOLD = "bC";
		public const string ESC_C = "C";
		public const string ESC_HOLIZONTAL = "hC";
		public const string ESC_NORMAL = "N";
		public const string ESC_REVERSE = "rvC";
		public const string ESC_VERTICAL = "vC";
	}
}
