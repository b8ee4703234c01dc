// Written for core v1_12_0002 from its callers: the time allowed for an image download in milliseconds (10000, as core v1_11_0002 and v1_14_0001T1 send it).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum CommandTimeout
	{
		TimeoutDownLoadImage = 10000
	}
}
