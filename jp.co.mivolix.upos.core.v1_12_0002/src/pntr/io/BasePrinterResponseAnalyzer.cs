// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/BasePrinterResponseAnalyzer.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    /// <summary>
    /// プリンタ応答の解析
    /// </summary>
    public interface BasePrinterResponseAnalyzer
    {
        void SetStateAnalyze(jp.co.mivolix.upos.core.v1_12_0002.pntr.state.BaseStateAnalyzer stateAnalyze);
        void SetOutputResponse(BaseOutputResponse outputResponse);
        void SetBasePortControl(jp.co.mivolix.pos.comm.v4_0001.BasePortControl portControl);
        /// <summary>
        /// bPriority marks a listener as a priority listener among those notified; the overload
        /// below also filters by response type.
        /// </summary>
        void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, bool bPriority);
        void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, int iResponseType, bool bPriority);
        void RemovePrinterResponseListener(NotifyPrinterResponse objListener);
        void FirePowerEvent(NotifyPrinterResponse objResponse);
        /// <summary>
        /// Sets the power counter, which can be used to match power events to a power cycle.
        /// </summary>
        void SetPowerCounter(int iPowerCounter);
    }
}
