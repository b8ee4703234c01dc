// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/ImageKind.cs: the printer service pieces taken over from core v1_12_0002 name it.
// Written for core v1_12_0002 from its callers: the kind of a stored bitmap in its DirectIO event (as core v1_14_0001T1 raises it from the memory, download and NV image paths).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public enum ImageKind
	{
		VolatilityImage = 1,
		DownloadImage = 2,
		NVImage = 3
	}
}
