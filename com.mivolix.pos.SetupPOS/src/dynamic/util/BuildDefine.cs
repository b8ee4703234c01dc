namespace com.mivolix.pos.SetupPOS.dynamic.util
{
	/// <summary>
	/// The build number, the last part of the file version.
	/// </summary>
	internal class BuildDefine
	{
		internal const string BUILD_NO = "0";
	}
}
