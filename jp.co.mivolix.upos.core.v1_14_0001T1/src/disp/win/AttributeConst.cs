// Constants that disp/win/AnalyzeTextData.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class AttributeConst
	{
		public const int BITMAP_REGISTERATION_NUMBER_MAX = 100;
		public const int BITMAP_REGISTERATION_NUMBER_MIN = 1;
		public const int CHARACTER_RATE_Cx1 = 1;
		public const int CHARACTER_RATE_Cx2 = 2;
		public const int CHARACTER_RATE_Cx3 = 3;
		public const int CHARACTER_RATE_Cx4 = 4;
		public const int CHARACTER_RATE_DOUBLE = 2;
		public const int CHARACTER_RATE_DO_NOTHING = -1;
		public const int CHARACTER_RATE_NORMAL = 1;
		public const int CHARACTER_RATE_ZERO = 0;
		public const int H_ATTRIBUTE_BLINK = 1;
		public const int H_ATTRIBUTE_REVERSE = 2;
		public const int NORMAL_MODE = 0;
		public const int STANDARD_MODE = 1;
	}
}
