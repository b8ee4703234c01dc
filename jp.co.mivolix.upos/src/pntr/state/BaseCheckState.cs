/*
 * Extends the confirm-state contract with check mode, check selection and form control settings.
 * GetAsyncOutputStatus is redeclared with the same signature.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BaseCheckState : BaseConfirmState
    {
        bool GetAsyncOutputStatus();
        int GetCheckMode();
        int GetCheckSelect();
        void SetCheckMode(int iCheckMode);
        void SetCheckSelect(int iCheckSelect);
        void SetFormControlMode(int iFormControl);
    }
}
