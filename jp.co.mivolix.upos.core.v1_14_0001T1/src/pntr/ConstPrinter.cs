namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary>
	/// Station numbers, station flags and slip selections of the printer setting classes
	/// (the same numbers as PrinterConst.PTR_STATION_* and PrinterPropertyConst.PTR_PROP_ENABLE_STATION_*).
	/// </summary>
	public class ConstPrinter
	{
		/// <summary>station flags (the stations a setting object holds)</summary>
		public const int PTR_TP_NULL = 0x00;
		public const int PTR_TP_JOURNAL = 0x01;
		public const int PTR_TP_RECEIPT = 0x02;
		public const int PTR_TP_SLIP = 0x04;
		public const int PTR_TP_VALIDATION = 0x08;
		public const int PTR_TP_SLIP_REVERSE = 0x10;

		/// <summary>station numbers</summary>
		public const int STATIONINT_NULL = -1;
		public const int STATIONINT_RECEIPT = 0;
		public const int STATIONINT_SLIP = 1;
		public const int STATIONINT_JOURNAL = 2;
		public const int STATIONINT_VALIDATION = 3;
		public const int STATIONINT_SLIP_REVERSE = 4;

		/// <summary>slip selections (the slip-type station the slip settings go to)</summary>
		public const int SLST_NULL = -1;
		public const int SLST_SLIP = 1;
		public const int SLST_VALIDATION = 3;
		public const int SLST_SLIP_REVERSE = 4;
		public const int SLST_WIDTH = 5;

		/// <summary>rotation: normal print</summary>
		public const int PTR_RP_NORMAL = 1;

		/// <summary>flag values (e.g. IncludeEscSequence)</summary>
		public const int CM_FALSE = 0;
		public const int CM_TRUE = 1;
	}

	/// <summary>The same constants under the name the setting classes also use.</summary>
	public class AbstractPrinter : ConstPrinter
	{
	}
}
