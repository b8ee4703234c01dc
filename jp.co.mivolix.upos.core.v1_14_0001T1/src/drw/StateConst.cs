// Constants that drw/CashDrawerPortControl.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
	public class StateConst
	{
		public const int PRINT_MODE_PRINT = 8;
		public const int STATUS_COVER_OK = 12;
		public const int STATUS_COVER_OPEN = 11;
		public const int STATUS_POWER_OFF = 2002;
		public const int STATUS_POWER_ONLINE = 2001;
		public const int TYPE_UPDATESTATUS = 1;
	}
}
