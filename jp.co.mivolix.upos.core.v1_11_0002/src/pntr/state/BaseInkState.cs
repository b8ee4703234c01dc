/*
 * Declares an ink-state contract: a cap structure and cover status are set, ink status values are
 * checked or analyzed, and registered StateCallback objects are notified.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseInkState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
	    void SetCoverStatus(bool bCoverStatus);

	    //.NET移行
	    PrinterStateInkStruct GetPrinterInkStruct();

	    void ConfirmCondition(int iStation);
	    /// <summary>
	    /// This check takes a station index, while AnalyzeInkASB takes only the value.
	    /// </summary>
	    void CheckDetailsOfInkASB(int iInkASB, int iStationIndex);
	    void AddStateCallback(StateCallback objCallback);
	    void RemoveStateCallback(StateCallback objCallback);
	    void AnalyzeInkASB(int iInkASB);
	}
}
