/*
 * Extends BaseRollState with GetRecOffline, a bool getter; every other member comes from
 * BaseRollState.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseRollStateForOfflineCommand : BaseRollState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    //.NET移行
	    bool GetRecOffline();
	}
}
