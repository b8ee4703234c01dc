// Constants that drw/CashDrawerPortControl.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
	public class PrinterInitConst
	{
		public const int PRT_DEVICE_MEMORYSWITCH = 7;
		public const int PRT_OTHER_REALTIME = 0x00100000;
		public const int STATUS_ERROR = 0x02;
		public const int STATUS_IDLE = 2;
	}
}
