/*
 * Contract for roll paper state. It analyzes ASB values, extended ASB values and header bytes,
 * informs StateCallback objects, and reports paper and paper jam states as integers.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BaseRollState
    {
        void AddStateCallback(StateCallback objCallback);
        void Analyze37Header(byte[] abyData);
        void AnalyzeASB(int iASB);
        void AnalyzeExtASB(int iExtASB);
        void CheckDetailsOfASB(int iASB);
        void ConfirmCondition();
        int GetPaperJamState();
        int GetPaperState();
        void RemoveStateCallback(StateCallback objCallback);
        void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
    }
}
