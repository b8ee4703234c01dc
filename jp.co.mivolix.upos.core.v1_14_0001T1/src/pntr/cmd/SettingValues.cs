// Constants that pntr/cmd/CommonCommandCreator.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class SettingValues
	{
		public const int BoldOff = 0;
		public const int BoldOn = 1;
		public const int FullCutSupport = 16;
		public const int LedModeBlink = 1;
		public const int LedModeOff = 0;
		public const int LedModeOn = 2;
		public const int SettingPaperTypeCodeRecommend = 0x30;
		public const int SettingPaperTypeCode_Amt = 0x31;
		public const int SettingPaperType_Amt = 1;
		public const int SettingPaperType_Recommend = 0;
		public const int UseFeedCommand = 1;
	}
}
