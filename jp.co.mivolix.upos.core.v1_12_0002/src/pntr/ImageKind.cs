// Written for core v1_12_0002 from its callers: the kind of a stored bitmap in its DirectIO event (as core v1_14_0001T1 raises it from the memory, download and NV image paths).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum ImageKind
	{
		VolatilityImage = 1,
		DownloadImage = 2,
		NVImage = 3
	}
}
