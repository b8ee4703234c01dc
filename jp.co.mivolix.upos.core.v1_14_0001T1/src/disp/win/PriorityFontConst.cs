// Constants that disp/win/AnalyzeTextData.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class PriorityFontConst
	{
		public const int FONT_ANK = 0;
		public const int FONT_JP = 1;
		public const int FONT_KO = 4;
		public const int FONT_SC = 2;
		public const int FONT_TC = 3;
	}
}
