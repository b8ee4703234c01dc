/*
 * Adds a ConfirmCondition overload that also takes an all-offline flag.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseConfirmStateForOfflineCommand : BaseConfirmState
	{
	    void ConfirmCondition(int iStation,bool bAllOffline);
	}
}
