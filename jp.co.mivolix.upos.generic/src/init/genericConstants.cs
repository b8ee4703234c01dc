// Constants the generic printer service (017) names but no file declares. Values: the literals the other device
// parts pass to the same setters, the device setting IDs of AbstractPrinterInitialization, the UPOS and ESC/POS
// numbers, else distinct values chosen from the name.

namespace jp.co.mivolix.upos.generic.pntr.init
{
	public class ASBStatusBit
	{
		public const int AUTOCUTTER_ERROR = 0x00080000;
		public const int COVER_OPEN = 0x20000000;
		public const int FEED_BUTTON = 0x00020000;
		public const int OFF_LINE = 0x08000000;
		public const int PAPER_SENSOR = 0x00000004;
		public const int PAPER_SENSOR_STATE = 0x00000008;
		public const int RECEIPT_PAPER_FEED = 0x40000000;
		public const int WAIT_ON_LINE = 0x00010000;
	}

	public class EXTASBStatusBitQ300
	{
		public const int R_ASB_RECOVERY_FAILURE = 0x10000000;
		public const int R_OFF_LINE = 0x04000000;
	}

	public class FunctionBit
	{
		public const int POWER_REPORTING_BIT = 0x02;
	}

	public class MemorySwitchType
	{
		public const int NEARENDPAPER = 1;
		public const int NONE = 0;
	}

	public class ResponseType
	{
		public const int ERROR = -1;
		public const int STATUS_ANALYZE = 8;
	}

	public class SpecialAsb
	{
		public class Buffer
		{
			public const int AUTORECOVER = 0x00400000;
			public const int MECHANIC = 0x00040000;
			public const int R_EMPTY = 0x00000800;
			public const int R_NEAREND = 0x00000200;
			public const int UNRECOVER = 0x00200000;
		}
	}
}
