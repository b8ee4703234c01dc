/*
 * Delegate signature for state listeners that receive a StateEvent.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public delegate void UpdateState(StateEvent objEvent);
}
