// Written for core v1_11_0002 from its callers (PrintBitmap, PrintBitmapGradation): the page mode rotations and the
// bitmap alignments they name under the printer service, with the numbers core v1_14_0001T1's PrintBitmap gives the
// same rotations (PTR_RP_NORMAL, PTR_RP_RIGHT90, PTR_RP_LEFT90, PTR_RP_ROTATE180) and alignments (PTR_BM_LEFT,
// PTR_BM_CENTER, PTR_BM_RIGHT) at the same places.
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public abstract partial class CommonPrinterService
	{
		public class PrintDataAttribute
		{
			public const int PTR_PM_NORMAL = 1;
			public const int PTR_PM_TURN_CLOCKWISE = 257;
			public const int PTR_PM_TURN_COUNTERCLOCKWISE = 258;
			public const int PTR_PM_180_DEGREES = 259;
		}

		public class Align
		{
			public const int PTR_TP_LEFT = -1;
			public const int PTR_TP_CENTER = -2;
			public const int PTR_TP_RIGHT = -3;
		}
	}
}
