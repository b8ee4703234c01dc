// Written for core v1_12_0002 from its callers: the two-byte character setting of the XML (1 Japanese, 2 Chinese, as core v1_14_0001T1's DMD500Service reads it).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	public enum HalfWidthType
	{
		Katakana = 1,
		Ankana = 2
	}
}
