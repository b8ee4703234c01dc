namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>Rotation values of the print commands (the UPOS PTR_RP_* values, as in BarCodeCommandConst).</summary>
	public class CommandConst
	{
		public const int PTR_RP_NORMAL = 1;
		public const int PTR_RP_RIGHT90 = 257;
		public const int PTR_RP_LEFT90 = 258;
		public const int PTR_RP_ROTATE180 = 259;
	}
}
