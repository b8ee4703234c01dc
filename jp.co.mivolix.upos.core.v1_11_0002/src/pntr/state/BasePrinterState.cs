/*
 * Combines BaseConfirmState with the USB-serial mode flag, adds ink and property structure
 * getters, setters for notify type, slip select, async output, clear, form control and buzzer, and
 * start/end pairs for firmware process and firmware update.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BasePrinterState : BaseConfirmState, BaseState_USBSerialCompatible
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    //.NET移行
	    PrinterStateInkStruct GetPrinterInkStruct();

	    //.NET移行
	    PrinterStatePropStruct GetPrinterPropStruct();
	    
	    void SetNotifyType(int iNotifyType);
	    void SetSlipSelect(int iSlipSelect);
	    void SetAsyncOutput(bool bAsync);
	    void SetClear(bool bSet);
	    void SetFormControlMode(int iFormControl);
	    void SelectSlipInstance(int iInstance);
	    void StartFirmwareProcess();
	    void EndFirmwareProcess();
	    void StartFirmwareUpdate();
	    void EndFirmwareUpdate();
	    void SetBuzzer(bool bSet);
	}
}
