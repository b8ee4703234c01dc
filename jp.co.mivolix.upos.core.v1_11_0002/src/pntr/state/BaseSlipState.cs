/*
 * Extends BaseRollState with select, print side, check mode, form control and last-instance
 * settings, a removal check, and a station-taking ConfirmCondition overload.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseSlipState : BaseRollState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    void SetSelect(int iSelect);

	    //.NET移行
	    int GetPrintSide();
	    void SetPrintSide(int iPrintSide);

	    //.NET移行
	    int GetCheckMode();
	    void SetCheckMode(int iCheckMode);
	    
	    void SetLastInstance(object objTarget);
	    bool IsRemovalSuccess();
	    void SetFormControlMode(int iFormControl);
	    void ConfirmCondition(int iStation);
	    /// <summary>
	    /// Unlike SetSelect, the getter takes a station and a bCallService flag.
	    /// </summary>
	    int GetSelect(int iStation, bool bCallService);
	}
}
