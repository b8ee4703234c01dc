namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.devset
{
	// Written from their callers, the TM-U210 and TM-U220 services (they stand nowhere in the tree).

	/// <summary>The device's kanji types (device setting 2), the numbers core v1_11_0002's TM-U210 service switches on
	/// at the same places: ANK 1, Japanese 2, traditional Chinese 4, simplified Chinese 8, Korean 16.</summary>
	public static class SettingNotifiedKanjiType
	{
		public const int ANK = 1;
		public const int JPN = 2;
		public const int TC = 4;
		public const int SC = 8;
		public const int KOR = 16;
	}

	/// <summary>A setting of the device entry: valid 1 (as core v1_11_0002 tests RecNearEndSensor), none given -1 (as
	/// the TM-T90 service tests the default code page).</summary>
	public static class SettingNotifiedValues
	{
		public const int VALID = 1;
		public const int INVALID = -1;
	}
}
