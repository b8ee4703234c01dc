/*
 * Declares the common printer-state contract: power notify and cap-structure accessors, listener
 * registration, condition and offline checks, status detail checks, and a start/end initialize
 * pair.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface BaseConfirmState
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    void SetPowerNotify(bool bPowerNotify);

	    //.NET移行
	    bool GetAsyncOutputStatus();

	    //.NET移行
	    PrinterStateCapStruct GetPrinterCapStruct();
	    void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);

	    bool IsRemovalSuccess();
	    /// <summary>
	    /// Initialize takes a class-name structure, while StartInitialize and EndInitialize each
	    /// take a reset counter.
	    /// </summary>
	    void Initialize(PrinterStateClassNameStruct objClassStruct);
	    void NotifyStatusUpdate(UpdateState objListener);
	    void ConfirmCondition(int iStation);
	    void ConfirmOffline();
	    void CheckDetailsOfASB(int iASB, int iInkASB);
	    /// <summary>
	    /// The three AddStateListener overloads differ only in whether priority is a bool or an
	    /// int; RemoveStateListener takes just the delegate.
	    /// </summary>
	    void AddStateListener(UpdateState objListener);
	    void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority);
	    void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority);
	    void RemoveStateListener(UpdateState objListener);
	    void StartInitialize(int iResetCounter);
	    void EndInitialize(int iResetCounter);
	}
}
