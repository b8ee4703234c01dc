/*
 * Callback that receives the health-check dialog, plus internal and external check hooks.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002
{
	public interface CheckHealthCallback
	{
		void ActionCheckHealthInteractive(BaseCheckHealth dlg);
		void DoCheckHealthInternal();
		void DoCheckHealthExternal();
	}
}
