namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.cmd
{
	/// <summary>
	/// Written from its caller, the TM-U210 service (it stands nowhere in the tree): the cutter types it gives the
	/// device capabilities, the numbers core v1_11_0002's TM-U210 service passes at the same places (0 where the
	/// printer reports no cutter, 32 at the start-up default and where it has one); the service names them there the
	/// other way round.
	/// </summary>
	public static class CutterType
	{
		public const int CUTTER_FULL_CUT = 0;
		public const int CUTTER_NOT_SPTD = 32;
	}
}
