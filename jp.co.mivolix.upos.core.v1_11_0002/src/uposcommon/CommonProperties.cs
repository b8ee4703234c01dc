namespace jp.co.mivolix.uposcommon
{
	/// <summary>
	/// CommonSlipState asks the common library for the UPOS version setting
	/// (jp.co.mivolix.uposcommon.CommonProperties.GetUposVersion), which no version of that library holds; the setting
	/// is read by this core's own CommonProperties, so this passes it on.
	/// </summary>
	public class CommonProperties
	{
		public static string GetUposVersion()
		{
			return jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
		}
	}
}
