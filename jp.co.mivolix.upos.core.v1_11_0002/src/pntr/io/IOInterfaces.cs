/*
 * Declares printer output and response handling. BaseOutputToPrinter opens over a BasePortControl
 * with a BaseAccessToService and sends OutputDataStruct data. The ForID variants add waiting by
 * process ID, per-station errors, an Async output method and BaseOutputResponse notifications.
 * BasePrinterResponseAnalyzer registers NotifyPrinterResponse listeners. The service-access
 * interfaces give the output side state, settings and command creators, and a way to raise events
 * back.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
    /// <summary>
    /// サービスへのアクセス
    /// </summary>
    public interface BaseAccessToService
    {
        jp.co.mivolix.upos.core.v1_11_0002.pntr.state.BaseConfirmState GetConfirmState();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetPrinterSetting();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStationIndex);
        void SetErrorEventInformation(int iStation, int iLevel, string strErrorString);
        void FireOposEvent(object objEvent);
        void WaitErrorEventResponse();
        void UpdateDeviceSetting(int iStationIndex, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting printerSetting);
    }

    public interface BaseAccessToServiceEJ : BaseAccessToService
    {
        /// <summary>
        /// Overloads GetCommandCreator with a BaseCommandSetter;
        /// BaseAccessToServiceEJForOfflineCommand declares the same overload itself instead of
        /// inheriting this interface.
        /// </summary>
        jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStation, jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.BaseCommandSetter commandSetter);
    }

    public interface BaseAccessToServiceEJForOfflineCommand : BaseAccessToServiceForOfflineCommand, BaseAccessToService
    {
        jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStation, jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.BaseCommandSetter commandSetter);
    }

    public interface BaseAccessToServiceForOfflineCommand : BaseAccessToService
    {
        void CancelError();
    }

    /// <summary>
    /// 出力応答の通知
    /// </summary>
    public interface BaseOutputResponse
    {
        void NotifyID(int iID);
        void NotifyStateResponse(int iStateType);
    }

    /// <summary>
    /// プリンタへの出力
    /// </summary>
    public interface BaseOutputToPrinter
    {
        void SetCreateExceptionClass(jp.co.mivolix.upos.core.v1_11_0002.pntr.BaseUPOSExceptionCreator objUPOSExceptionCreator);
        void Open(jp.co.mivolix.pos.comm.v3_0001.BasePortControl port, BaseAccessToService service);
        /// <summary>
        /// The second Open also takes a BasePrinterResponseAnalyzer.
        /// </summary>
        void Open(jp.co.mivolix.pos.comm.v3_0001.BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer);
        void OutputToPrinter(OutputDataStruct dataStruct);
        void Close();
        void DeleteService();
        void SetSupportedBufferClear(bool bSupported);
        void SetIgnoreWaitForPrint(bool bIgnore);
    }

    public interface BaseOutputToPrinterForID : BaseOutputToPrinter
    {
        void SetOutputResponse(BaseOutputResponse outputResponse);
        BaseOutputResponse GetOutputResponse();
        /// <summary>
        /// Waits on several stations for one process ID with a long timeout and returns a bool;
        /// GetError also takes stations and returns a PosControlException.
        /// </summary>
        bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout);
        Microsoft.PointOfService.PosControlException GetError(int[] aiStation);
        void AsyncOutputToPrinter(OutputDataStruct dataStruct);
    }

    public interface BaseOutputToPrinterForID_EJ : BaseOutputToPrinterForID, BaseOutputToPrinter
    {
        /// <summary>
        /// Redeclares GetOutputResponse with new; the signature matches the inherited one, so a
        /// class can implement both with one public method.
        /// </summary>
        new BaseOutputResponse GetOutputResponse();
    }

    /// <summary>
    /// プリンタ応答の解析
    /// </summary>
    public interface BasePrinterResponseAnalyzer
    {
        void SetStateAnalyze(jp.co.mivolix.upos.core.v1_11_0002.pntr.state.BaseStateAnalyzer stateAnalyze);
        void SetOutputResponse(BaseOutputResponse outputResponse);
        void SetBasePortControl(jp.co.mivolix.pos.comm.v3_0001.BasePortControl portControl);
        void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, bool bPriority);
        /// <summary>
        /// Listeners are added with a priority flag and optionally an int response type; removal
        /// takes only the delegate.
        /// </summary>
        void AddPrinterResponseListener(NotifyPrinterResponse notifyPrinterResponse, int iResponseType, bool bPriority);
        void RemovePrinterResponseListener(NotifyPrinterResponse objListener);
        void FirePowerEvent(NotifyPrinterResponse objResponse);
        void SetPowerCounter(int iPowerCounter);
    }

    public delegate void NotifyPrinterResponse(PrinterResponseEvent objEvent);
}
