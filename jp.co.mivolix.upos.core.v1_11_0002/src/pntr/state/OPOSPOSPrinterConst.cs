namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// The POS printer's power reporting capabilities that PrinterStateCapStruct accepts. Written from its
	/// caller; the values are the UnifiedPOS ones (upos.UPOSConst).
	/// </summary>
	public class OPOSPOSPrinterConst
	{
		public const int OPOS_PR_NONE = jp.co.mivolix.upos.UPOSConst.UPOS_PR_NONE;
		public const int OPOS_PR_STANDARD = jp.co.mivolix.upos.UPOSConst.UPOS_PR_STANDARD;
		public const int OPOS_PR_ADVANCED = jp.co.mivolix.upos.UPOSConst.UPOS_PR_ADVANCED;
	}
}
