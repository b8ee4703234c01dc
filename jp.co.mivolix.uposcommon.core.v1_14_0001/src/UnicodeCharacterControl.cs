namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// The user-defined character control of this version: the v1_12_0002 class, which is the one
	/// copy there is.
	/// </summary>
	public class UnicodeCharacterControl : jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnicodeCharacterControl
	{
	}
}
