/*
 * Combines BaseConfirmState with the USB-serial mode flag and adds MICR select, form control mode
 * and clear settings.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseMICRState : BaseConfirmState, BaseState_USBSerialCompatible
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    //.NET移行
	    int GetMICRSelect();
	    void SetMICRSelect(int iMicrSelect);

	    /// <summary>
	    /// GetAsyncOutputStatus repeats the inherited signature; one implementing method covers
	    /// both.
	    /// </summary>
	    void SetFormControlMode(int iFormControl);

	    //.NET移行
	    bool GetAsyncOutputStatus();

	    void SetClear(bool bSet);
	}
}
