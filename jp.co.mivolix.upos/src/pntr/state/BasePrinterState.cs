/*
 * Extends the confirm-state contract for the printer as a whole. Firmware process and firmware
 * update each have start and end calls. Ink and property state come back as structs. Setters cover
 * async output, buzzer, clear, notify type, form control and slip selection.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BasePrinterState : BaseConfirmState
    {
        void EndFirmwareProcess();
        void EndFirmwareUpdate();
        PrinterStateInkStruct GetPrinterInkStruct();
        PrinterStatePropStruct GetPrinterPropStruct();
        void SelectSlipInstance(int iInstance);
        void SetAsyncOutput(bool bAsync);
        void SetBuzzer(bool bSet);
        void SetClear(bool bSet);
        void SetFormControlMode(int iFormControl);
        void SetNotifyType(int iNotifyType);
        void SetSlipSelect(int iSlipSelect);
        void StartFirmwareProcess();
        void StartFirmwareUpdate();
    }
}
