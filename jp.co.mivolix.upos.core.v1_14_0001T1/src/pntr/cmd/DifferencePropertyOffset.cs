// Constants that pntr/cmd/CommonCommandCreator.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class DifferencePropertyOffset
	{
		public const long AlignmentOffset = 512L;
		public const long CodePageOffset = 2L;
		public const long FontColorOffset = 2048L;
		public const long FontIndexOffset = 32L;
		public const long FontTypefaceOffset = 8L;
		public const long HorizontalPositionOffset = 64L;
		public const long InternationalCharOffset = 4L;
		public const long LeftMarginOffset = 1024L;
		public const long LetterQualityOffset = 128L;
		public const long LineSpacingOffset = 256L;
		public const long StationOffset = 1L;
		public const long UpsideDownOffset = 16L;
	}
}
