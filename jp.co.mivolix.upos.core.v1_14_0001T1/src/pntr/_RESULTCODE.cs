// Constants that pntr/CommonPrinterService.BarCode.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class _RESULTCODE
	{
		public const int E_INVALIDPARAMETER = 1004;
		public const int E_INVALIDPARAMETER_NOSTATE = 1005;
		public const int E_INVALIDPARAMETER_NOSUPPORT = 1003;
	}
}
