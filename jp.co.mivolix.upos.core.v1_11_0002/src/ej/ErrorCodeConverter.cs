// Written for core v1_11_0002 from its caller (ej/io/files/QueryFile.cs): the EJ error number of a medium that has
// ended, which no version declares. Value: the number core v1_14_0001T1's QueryFile tests at the same places.
namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{
	public class ErrorCodeConverter
	{
		public const int OS_IOE_MEDIUM_END = 24;
	}
}
