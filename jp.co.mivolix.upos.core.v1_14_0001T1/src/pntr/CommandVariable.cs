// Constants that pntr/CommonPrinterService.Bitmap.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class CommandVariable
	{
		public class PrintSideType
		{
			public const int SIDE2 = 2;
		}
		public const int iPAGEMODE_COUNTERCLOCKWISE = 4;
		public const int iPAGEMODE_TOPTOBOTTOM = 2;
		public const int iROTATE_MODE_NORMAL = 1;
	}
}
