// Written for core v1_12_0002 from its callers: the form control mode set for page mode images (6, as core v1_11_0002 and v1_14_0001T1 set it at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum PrintModeType
	{
		Page = 6
	}
}
