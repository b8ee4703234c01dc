// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/CommandVariable.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
		public class PrintSideType
		{
		// Added for core v1_12_0002's CommonPrinterService: both slip sides (2, as core v1_11_0002 compares at the same place).
		public const int BothSide = 2;

			public const int SIDE2 = 2;
		}
}
