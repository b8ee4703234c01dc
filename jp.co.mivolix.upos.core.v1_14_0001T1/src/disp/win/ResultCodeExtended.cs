// Constants that disp/win/TextWindow.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class ResultCodeExtended
	{
		public const int DISPWIN_CHARACTERSET = 42;
		public const int DISPWIN_ESC = 41;
		public const int DISPWIN_FAILURE = 13;
		public const int DISPWIN_ILLEGAL = 32;
		public const int DISPWIN_NODATA = 1003;
		public const int DISPWIN_OPERATIONMODE = 30;
	}
}
