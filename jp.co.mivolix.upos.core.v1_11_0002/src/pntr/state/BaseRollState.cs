/*
 * Declares a roll state contract: a cap structure setter, paper and paper-jam state getters,
 * callback registration, and analysis entry points for status integers and a byte array header.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseRollState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);

	    //.NET移行
	    int GetPaperState();
	    
	    //.NET移行
	    int GetPaperJamState();
	    
	    void ConfirmCondition();
	    void AddStateCallback(StateCallback objCallback);
	    void RemoveStateCallback(StateCallback objCallback);
	    void AnalyzeASB(int iASB);
	    void AnalyzeExtASB(int iExtASB);
	    /// <summary>
	    /// Analyze37Header takes raw bytes, while the other analyzers here take ints.
	    /// </summary>
	    void Analyze37Header(byte[] abyData);
	    void CheckDetailsOfASB(int iASB);
	}
}
