// Written for core v1_12_0002 from its callers: the message of an illegal parameter (empty, as core v1_11_0002 and v1_14_0001T1 pass at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init.preInit
{
	public class ResultCodeExtendedMessage
	{
		public const string UPOS_E_ILLEGAL = "";
	}
}
