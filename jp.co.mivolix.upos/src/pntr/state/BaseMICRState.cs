/*
 * Extends the confirm-state contract with MICR selection, clear and form control settings.
 * GetAsyncOutputStatus is redeclared unchanged.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BaseMICRState : BaseConfirmState
    {
        bool GetAsyncOutputStatus();
        int GetMICRSelect();
        void SetClear(bool bSet);
        void SetFormControlMode(int iFormControl);
        void SetMICRSelect(int iMicrSelect);
    }
}
