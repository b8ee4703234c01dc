/*
 * Contract for tracking printer state. UpdateState listeners are added with an optional notify
 * type and priority, given as a bool or an int. State can be confirmed per station, for offline,
 * or from an ASB and ink ASB pair. Initialization has a start call and an end call, and each takes
 * a reset counter.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    using Microsoft.PointOfService;

    public interface BaseConfirmState
    {
        void AddStateListener(UpdateState objListener);
        void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority);
        void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority);
        void CheckDetailsOfASB(int iASB, int iInkASB);
        void ConfirmCondition(int iStation);
        void ConfirmOffline();
        void EndInitialize(int iResetCounter);
        bool GetAsyncOutputStatus();
        PrinterStateCapStruct GetPrinterCapStruct();
        /// <summary>
        /// Takes a struct of class names, unlike the start and end calls, which take a counter.
        /// </summary>
        void Initialize(PrinterStateClassNameStruct objClassStruct);
        bool IsRemovalSuccess();
        void NotifyStatusUpdate(UpdateState objListener);
        void RemoveStateListener(UpdateState objListener);
        void SetPowerNotify(bool bPowerNotify);
        void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
        void StartInitialize(int iResetCounter);
    }
}
