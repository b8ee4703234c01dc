// Written for core v1_12_0002 from its callers: no downloaded bitmap (-1, as core v1_14_0001T1 tests the download number).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum BitmapNumber
	{
		NotSetBitmap = -1
	}
}
