// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/cmd/POSErrorEx.cs).
// Constants that ej/cmd/PrintLogForProcessIDImplementor.cs, ej/cmd/PrintLogImplementor.cs, ej/cmd/QueryContentImplementor.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	public class POSErrorEx
	{
		public const int EPTR_COVER_OPEN = 202;
		public const int EPTR_FILE_NOT_FOUND = 12005;
		public const int EPTR_OUTPUT_RANGE = 207;
		public const int EPTR_RECEIPTSELECTED = 1024;
		public const int EPTR_WRITING_EJ = 1011;
	}
}
