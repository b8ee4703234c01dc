namespace jp.co.mivolix.upos.core.v1_14_0001.pntr
{
	// The constant sets the TM-H6000III printer service names and no file declares, written from its callers with
	// only the members it uses: the numbers core v1_12_0001's TM-H6000III printer service has at the same places.

	public static class Constant
	{
		// line feed, appended to a transaction's data as a byte
		public const byte LF = 0x0A;
	}

	public static class OposPOSPrinter
	{
		// UPOS OPOS_ER_CLEAR (ErrorResponse.Clear)
		public const int PTR_ER_CLEAR = 12;
	}
}
