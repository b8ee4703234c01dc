/*
 * Adds GetSlpOffline to BaseSlipState; listing BaseRollState again changes nothing, since
 * BaseSlipState already extends it.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseSlipStateForOfflineCommand : BaseSlipState, BaseRollState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    //.NET移行
	    bool GetSlpOffline();
	}
}
