// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/BaseAccessToService.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    /// <summary>
    /// サービスへのアクセス
    /// </summary>
    public interface BaseAccessToService
    {
        jp.co.mivolix.upos.core.v1_12_0002.pntr.state.BaseConfirmState GetConfirmState();
        jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting GetPrinterSetting();
        jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStationIndex);
        void SetErrorEventInformation(int iStation, int iLevel, string strErrorString);
        void FireOposEvent(object objEvent);
        void WaitErrorEventResponse();
        void UpdateDeviceSetting(int iStationIndex, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting printerSetting);
    	void CancelError();
    }
}
