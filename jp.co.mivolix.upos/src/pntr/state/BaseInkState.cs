/*
 * Contract for ink state. It analyzes ink ASB values, either overall or for a station index,
 * informs StateCallback objects, and returns a PrinterStateInkStruct.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BaseInkState
    {
        void AddStateCallback(StateCallback objCallback);
        void AnalyzeInkASB(int iInkASB);
        void CheckDetailsOfInkASB(int iInkASB, int iStationIndex);
        void ConfirmCondition(int iStation);
        PrinterStateInkStruct GetPrinterInkStruct();
        void RemoveStateCallback(StateCallback objCallback);
        void SetCoverStatus(bool bCoverStatus);
        void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
    }
}
