namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	// The constant sets the TM-H6000III printer service names stand nowhere in the tree; they are written here from
	// its callers, with only the members it uses, each with the number core v1_14_0001's TM-H6000III printer service
	// (026) has at the same place.

	public static class MivolixPrintCommon
	{
		// the slip selection that is the slip itself (the printer setting's GetSlipSelection)
		public const int m_iSlipStation = 4;
		// the UPOS station number of the journal (PrinterStation.Journal)
		public const int m_iJournalStation = 1;
		// station indexes: receipt 0, slip 1, validation 3
		public const int m_iRecStationIndex = 0;
		public const int m_iSlipStationIndex = 1;
		public const int m_iVStationIndex = 3;
		// line feed
		public const byte LF = 0x0A;
	}

	public static class MivolixTransactionPrintCommon
	{
		// UPOS PTR_TP_TRANSACTION and PTR_TP_NORMAL (CommonProperties.PTR_TP_* there)
		public const int START_TRANSACTION = 11;
		public const int NORMAL_PRINT = 12;
	}

	public static class MivolixStateConst
	{
		// power notify enabled (PowerNotify 1)
		public const int OPOS_PN_ENABLED = 1;
	}

	public static class OposPrnConst
	{
		// UPOS PTR_RP_NORMAL
		public const int ROTATE_PRINT_NORMAL = 1;
	}

	public static class OposErrorResponseConst
	{
		// UPOS OPOS_ER_CLEAR (ErrorResponse.Clear, which core v1_12_0002's printer service tests at the same place)
		public const int OPOS_ER_CLEAR = 12;
	}
}
