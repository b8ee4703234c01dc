// Constants that drw/CashDrawerPortControl.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
	public class CashDrawerConst
	{
		public const string FALSE_VERSION = "false";
		public const string MSG_NOT_SUPPORT_FUNCTION = "Functionisnotsupported.";
		public const int PS_ADVANCED = 2;
		public const int PS_NONE = 0;
		public const int PS_STANDARD = 1;
		public const int TIME_RETRY_WAITING = 100;
		public const string TRUE_VERSION = "true";
	}
}
