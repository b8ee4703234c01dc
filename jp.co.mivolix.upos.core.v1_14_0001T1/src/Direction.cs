// Constants that disp/win/TextWindow.cs, pntr/CommonPrinterService.BarCode.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
	public class Direction
	{
		public const int BottomToTop = 2;
		public const int DOWN = 2;
		public const int LEFT = 3;
		public const int LeftToRight = 1;
		public const int RIGHT = 4;
		public const int RightToLeft = 3;
		public const int TopToBottom = 4;
		public const int UP = 1;
	}
}
