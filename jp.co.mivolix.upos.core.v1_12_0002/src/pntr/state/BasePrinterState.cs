// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/state/BasePrinterState.cs),
// with the members of the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateTypes.cs) and,
// added from this core's callers (CommonPrinterService.Instances.cs hands the state over as its response analyzer's
// BaseStateAnalyzer and sets its battery mode; .SlipInsertion asks IsRemovalSuccess), BaseStateAnalyzer, SetBatteryMode and
// IsRemovalSuccess.

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public interface BasePrinterState : BaseConfirmState, BaseState_USBSerialCompatible, BaseStateAnalyzer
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
		void SetPrinterStateObjectByUposEntry( jp.co.mivolix.uposcommon.util.UPOSEntry objEntry);
		void SetBatteryMode(int iBatteryMode);
		bool IsRemovalSuccess();
	}
}
