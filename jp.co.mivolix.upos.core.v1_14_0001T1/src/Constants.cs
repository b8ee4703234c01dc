// Constants that disp/win/AnalyzeTextData.cs, disp/win/TextMarquee.cs, pntr/CommonPrinterService.ClassNames.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
	public class Constants
	{
		public const byte CHAR_CR = 13;
		public const char CHAR_ESC_DISP = '|';
		public const byte CHAR_LF = 10;
		public const int DISP_MT_DOWN = 2;
		public const int DISP_MT_INIT = 5;
		public const int DISP_MT_LEFT = 3;
		public const int DISP_MT_NONE = 0;
		public const int DISP_MT_RIGHT = 4;
		public const int DISP_MT_UP = 1;
		public const int DISP_SM_NONSTANDARD = 0;
		public const int PTR_BCS_CODE128 = 110;
		public const int PTR_BC_TEXT_ABOVE = -12;
		public const int PTR_BC_TEXT_BELOW = -13;
		public const int PTR_BC_TEXT_NONE = -11;
		public const int PTR_CN_ENABLED = 1;
		public const int PTR_S_JOURNAL = 1;
	}
}
