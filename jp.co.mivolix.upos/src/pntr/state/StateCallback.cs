/*
 * Callback for state events, with an overload that also passes a notify type.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface StateCallback
    {
        void UpdateState(StateEvent objEvent);
        void UpdateState(StateEvent objEvent, int iNotifyType);
    }
}
