// Written for core v1_12_0002 from its callers: the check pattern (1, as core v1_14_0001m's U220_Initialization passes it).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public enum VerifiabilityPattern
	{
		ePattern1 = 1
	}
}
