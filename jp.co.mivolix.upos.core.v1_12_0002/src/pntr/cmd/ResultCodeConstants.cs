// Written for core v1_12_0002 from its callers: the extended code of an illegal parameter (1004, as core v1_11_0002 throws at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class ResultCodeConstants
	{
		public const int UPOS_E_ILLEGAL = 1004;
	}
}
