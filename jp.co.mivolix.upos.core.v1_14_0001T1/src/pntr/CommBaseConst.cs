// Constants that pntr/CommonPrinterService.Events.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class CommBaseConst
	{
		public const string CATEGORY_USB = "USB";
		public class DATA_TYPE
		{
			public const int RECEIVE_INTERNAL = 2;
			public const int SEND = 1;
		}
		public class SEND_TYPE
		{
			public const int NORMAL = 0;
		}
	}
}
