namespace jp.co.mivolix.uposcommon
{
	/// <summary>
	/// The OPOS state, power reporting and power notify values that core v1_11_0002's CommonProperties names
	/// under this name. Written from its callers; the values are the UnifiedPOS ones (upos.UPOSConst).
	/// </summary>
	public class OPOS_Const
	{
		public const int OPOS_S_CLOSED = jp.co.mivolix.upos.UPOSConst.UPOS_S_CLOSED;
		public const int OPOS_PS_UNKNOWN = jp.co.mivolix.upos.UPOSConst.UPOS_PS_UNKNOWN;
		public const int OPOS_PR_NONE = jp.co.mivolix.upos.UPOSConst.UPOS_PR_NONE;
		public const int OPOS_PN_DISABLED = jp.co.mivolix.upos.UPOSConst.UPOS_PN_DISABLED;
	}
}
