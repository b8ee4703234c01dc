// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/CheckHealthCallback.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002
{
	public interface CheckHealthCallback
	{
		/// <summary>
		/// Receives the dialog so the handler can update its text and result.
		/// </summary>
		void ActionCheckHealthInteractive(BaseCheckHealth dlg);
		void DoCheckHealthInternal();
		void DoCheckHealthExternal();
	}
}
