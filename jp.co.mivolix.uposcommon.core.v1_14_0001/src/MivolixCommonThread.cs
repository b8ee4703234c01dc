namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// The common thread of this version: the unversioned class, which is the one copy there is.
	/// </summary>
	public abstract class MivolixCommonThread : jp.co.mivolix.uposcommon.util.MivolixCommonThread
	{
	}
}
