// Constants that pntr/cmd/UnicodeCommandCreator_UTF8.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class CharacterCode
	{
		public const int CC932_CS = 932;
		public const int CC936_CS = 936;
		public const int CC949_CS = 949;
		public const int CC950_CS = 950;
		public const int CC997_CS = 997;
	}
}
