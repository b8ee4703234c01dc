/*
 * A delegate taking a StateEvent, used as the listener type in BaseConfirmState.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public delegate void UpdateState(StateEvent objEvent);
}
