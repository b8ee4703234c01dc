// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/IOInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
    /// <summary>
    /// サービスへのアクセス
    /// </summary>
    public interface BaseAccessToService
    {
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.BaseConfirmState GetConfirmState();
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting GetPrinterSetting();
        jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandCreator GetCommandCreator(int iStationIndex);
        void SetErrorEventInformation(int iStation, int iLevel, string strErrorString);
        void FireOposEvent(object objEvent);
        void WaitErrorEventResponse();
        void UpdateDeviceSetting(int iStationIndex, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting printerSetting);
    	void CancelError();
    }
}
