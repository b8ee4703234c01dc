// Written for core v1_12_0002 from its callers: the bitmap width "as is" (UPOS PTR_BM_ASIS, as core v1_11_0002 tests it at the same place).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum PrintWidth
	{
		MaximumWidth = -11
	}
}
