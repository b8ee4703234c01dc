// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/CheckHealthCallbackInteractive.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002
{
	public interface CheckHealthCallbackInteractive
	{
		/// <summary>
		/// Adds an extra interactive step to a health check.
		/// </summary>
		void CheckExtendInteractive();
	}
}
