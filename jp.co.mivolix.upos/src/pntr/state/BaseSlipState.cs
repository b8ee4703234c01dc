/*
 * Extends roll state with a ConfirmCondition overload that takes a station, plus check mode, print
 * side, selection and a removal result.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BaseSlipState : BaseRollState
    {
        void ConfirmCondition(int iStation);
        int GetCheckMode();
        int GetPrintSide();
        /// <summary>
        /// Reading the selection also takes a station and a flag for calling the service.
        /// </summary>
        int GetSelect(int iStation, bool bCallService);
        bool IsRemovalSuccess();
        void SetCheckMode(int iCheckMode);
        void SetFormControlMode(int iFormControl);
        void SetLastInstance(object objTarget);
        void SetPrintSide(int iPrintSide);
        void SetSelect(int iSelect);
    }
}
