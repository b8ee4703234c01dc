// Constants that ej/cmd/PrintLogForProcessIDImplementor.cs, ej/cmd/PrintLogImplementor.cs, ej/cmd/QueryContentImplementor.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
	public class POSError
	{
		public const int E_ALREADYENABLED = 18;
		public const int E_FAILURE = 19;
		public const int E_FILENOTFOUND = 2;
		public const int E_FILENOTOPEN = 3;
		public const int E_FILEREADFAULT = 1;
		public const int E_INVALIDDATA = 24;
		public const int E_MONITERINGFAILURE = 4;
		public const int E_OVERRUN = 9;
		public const int SUCCESS = 0;
	}
}
