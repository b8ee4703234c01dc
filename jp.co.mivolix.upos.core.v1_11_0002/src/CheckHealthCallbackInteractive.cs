/*
 * Declares one parameterless hook for an extended interactive health check.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002
{
	public interface CheckHealthCallbackInteractive
	{
		void CheckExtendInteractive();
	}
}
