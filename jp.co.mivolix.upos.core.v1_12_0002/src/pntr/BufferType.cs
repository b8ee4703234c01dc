// Written for core v1_12_0002 from its callers: the output buffer of graphic commands (1, as core v1_11_0002 and v1_14_0001T1 send image commands).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum BufferType
	{
		Out_Graphic = 1
	}
}
