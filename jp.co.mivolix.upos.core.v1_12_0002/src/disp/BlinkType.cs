// Written for core v1_12_0002 from its callers: CapBlink value of DMD500Service (as core v1_14_0001T1's DMD500Service sets it).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	public enum BlinkType
	{
		Both = 1
	}
}
