// Written for core v1_12_0002 from its callers: the DirectIO event number of a stored bitmap (110, as core v1_14_0001T1 raises it at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum BitmapIOData
	{
		Bitmap = 110
	}
}
