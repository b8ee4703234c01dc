// Constants that disp/win/TextWindow.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class CharacterAttribute
	{
		public const int BLINKCHARACTER = 1;
		public const int REVERSECHARACTER = 2;
	}
}
