// Constants that disp/win/AnalyzeTextData.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class ConstValue
	{
		public const int ARRAY_LIST_INITIAL_CAPACITY = 0;
		public const int VALUE_MINUS_ONE = -1;
		public const int VALUE_ONE = 1;
		public const int VALUE_ZERO = 0;
	}
}
