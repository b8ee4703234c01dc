// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonProperty.cs: the printer service pieces taken over from core v1_12_0002 name it.
// Written for core v1_12_0002 from its callers (CommonPrinterService): the Code128 code sets (1 to 3 as
// Normal1DCodeCreator numbers them; the compact print mode picks 2, code B), the station indexes as
// PrinterCommonProperties numbers them (PRP and VERTICAL_PRP only from their names: the validation and reverse
// slip indexes that follow the slip), the Datamatrix forms and both slip sides (2, as PrintSideType.BothSide).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public class CommonProperty
	{
		public class ConfigXMLCodeType
		{
			public const int CODE_A = 1;
			public const int CODE_B = 2;
			public const int CODE_C = 3;
		}

		public class ConfigXMLStationMap
		{
			public const int SLP = 1;
			public const int PRP = 3;
			public const int VERTICAL_PRP = 4;
		}

		public class ConfigXMLDatamatrixCombactMode
		{
			public const int SQUARE = 0;
			public const int RECTANGLE = 1;
		}

		public class CapSlpPrintSide
		{
			public const int BOTH = 2;
		}
	}
}
