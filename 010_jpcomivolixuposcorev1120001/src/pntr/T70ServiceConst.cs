namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	// The constant set the TM-T70 printer service names stands nowhere in the tree; it is written here from that
	// caller, with only the members it uses, each with the number core v1_14_0001's TM-T70 service (026) passes at
	// the same place.

	public static class CommandCodeKind
	{
		// the direction of SetCommandPosition: ESC $ horizontal 0, GS $ vertical 1
		public const int PositionHorizontal = 0;
		public const int PositionVertical = 1;
		// the density of SetCommandPageModeBegin (ESC L)
		public const int PageModeBegin = 0;
	}
}
