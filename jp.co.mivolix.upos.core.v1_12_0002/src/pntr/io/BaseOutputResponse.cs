// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/BaseOutputResponse.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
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
