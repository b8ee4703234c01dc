// Written for core v1_12_0002 from its callers: the character mode setting of the XML (in the order core v1_14_0001T1's DMD500Service numbers the same cases).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	public enum CharacterModeType
	{
		Ansi = 0,
		Gw3 = 1,
		Control20x16_1of4 = 2,
		Control16x16_1of3 = 3,
		Control16x16_1of4 = 4
	}
}
