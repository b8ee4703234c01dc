namespace jp.co.mivolix.upos.core.v1_12_0001.stg
{
	// Written from their callers, the TM-U210 and TM-U220 services (they stand nowhere in the tree): the device
	// setting indexes and the function bit, as core v1_11_0002's TM-U210 service (setting 2, bit 4096) and the
	// TM-U220II service (setting 12) use them at the same places.

	public static class DevSet
	{
		public const int INDEX_RECEIPT_TWO_BYTE_ANK_COMBINATION = 2;
		public const int INDEX_RECEIPT_KANJI_TWO_WAYS_PRINT = 12;
	}

	public static class CapDeviceFeatures
	{
		public const long COVEROPEN_WAIT_USE = 4096;
	}
}
