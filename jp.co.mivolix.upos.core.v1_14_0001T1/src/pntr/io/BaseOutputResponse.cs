// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/IOInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
    /// <summary>
    /// 出力応答の通知
    /// </summary>
    public interface BaseOutputResponse
    {
        void NotifyID(int iID);
        void NotifyStateResponse(int iStateType);
    }
}
