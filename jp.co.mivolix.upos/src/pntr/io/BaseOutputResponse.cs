/*
 * Receives output notices as either an integer ID or an integer state type.
 */
namespace jp.co.mivolix.upos.pntr.io
{
    public interface BaseOutputResponse
    {
        void NotifyID(int iID);
        void NotifyStateResponse(int iStateType);
    }
}
