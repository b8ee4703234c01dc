// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/JrnConstants.cs).
// Constants that ej/EJProperties.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_12_0002.ej
{
	public class JrnConstants
	{
		public const int JRN_CAP_STATION_RECEIPT = 1;
	}
}
