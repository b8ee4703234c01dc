// Written for core v1_12_0002 from its callers: the DirectIO style command (as core v1_14_0001T1's DMD500Service reads it).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	public enum TransparentType
	{
		NonTransparent = 0,
		Transparent = 1
	}
}
