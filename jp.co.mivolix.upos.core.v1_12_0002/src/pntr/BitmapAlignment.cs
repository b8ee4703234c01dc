// Written for core v1_12_0002 from its callers: the bitmap alignments (UPOS PTR_BM numbers).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum BitmapAlignment
	{
		BitmapLeft = -1,
		BitmapCenter = -2,
		BitmapRight = -3
	}
}
