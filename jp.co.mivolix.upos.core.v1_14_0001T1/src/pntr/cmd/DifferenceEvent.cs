// Constants that pntr/cmd/UnicodeCommandCreator_UTF8.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class DifferenceEvent
	{
		public const long Alignment = 512L;
		public const long CharacterHeight = 64L;
		public const long CharacterType = 2L;
		public const long FontType = 8L;
		public const long KanjiModeOn = 4096L;
		public const long LetterQuality = 128L;
		public const long LineSpacing = 256L;
		public const long MarginUnits = 1024L;
		public const long NationalCharacterinitialValue = 4L;
		public const long PrintAreadirectionESC = 2048L;
		public const long UpsideRotation = 16L;
	}
}
