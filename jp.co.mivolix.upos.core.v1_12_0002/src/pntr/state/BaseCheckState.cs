// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/state/BaseCheckState.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	/// <summary>
	/// Cheque state contract. GetAsyncOutputStatus is declared again here with the same signature
	/// as in BaseConfirmState, so one implementing method satisfies both.
	/// </summary>
	public interface BaseCheckState : BaseConfirmState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    //.NET移行
	    int GetCheckSelect();
	    void SetCheckSelect(int iCheckSelect);

	    //.NET移行
	    int GetCheckMode();
	    void SetCheckMode(int iCheckMode);

	    void SetFormControlMode(int iFormControl);

	    //.NET移行
	    bool GetAsyncOutputStatus();
	}
}
