// Constants that CommonProperties.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
	public class OPOSConst
	{
		public const int OPOS_PN_DISABLED = 0;
		public const int OPOS_PR_NONE = 0;
		public const int OPOS_PS_ONLINE = 2001;
		public const int OPOS_S_IDLE = 2;
	}
}
