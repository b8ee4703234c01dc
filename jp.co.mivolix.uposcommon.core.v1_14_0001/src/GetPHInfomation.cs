namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// Port handler information of this version (comm v4_0001): the v1_12_0002 class, which is the
	/// copy that works on comm v4_0001.
	/// </summary>
	public class GetPHInfomation : jp.co.mivolix.uposcommon.core.v1_12_0002.util.GetPHInfomation
	{
	}
}
