// Constants that pntr/cmd/UnicodePageModeArea.cs, pntr/cmd/UnicodeRotatePrint.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class CodePage
	{
		public const int SHIFT_JIS = 932;
		public const int SIMPLIFIED_CHINESE = 936;
		public const int TRADITIONAL_CHINESE = 950;
		public const int UNICODE = 997;
		public const int Unicode = 997;
	}
}
