namespace jp.co.mivolix.upos.pntr.io
{
    using jp.co.mivolix.pos.comm.v3_0001;
    using jp.co.mivolix.upos.pntr.state;

    /// <summary>
    /// Contract for passing printer responses to NotifyPrinterResponse listeners, which can be
    /// limited to one response type and flagged as priority. Setters connect it to a port, an
    /// output response receiver and a state analyzer. It also takes a power counter and fires power
    /// events to a given listener.
    /// </summary>
    public interface BasePrinterResponseAnalyzer
    {
        void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, bool bPriority);
        /// <summary>
        /// Same as the overload above, but only for the given integer response type.
        /// </summary>
        void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, int iResponseType, bool bPriority);
        void FirePowerEvent(NotifyPrinterResponse objResponse);
        void RemovePrinterResponseListener(NotifyPrinterResponse objListener);
        void SetBasePortControl(BasePortControl portControl);
        void SetOutputResponse(BaseOutputResponse outputResponse);
        void SetPowerCounter(int iPowerCounter);
        void SetStateAnalyze(BaseStateAnalyzer stateAnalyze);
    }
}
