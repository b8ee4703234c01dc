/*
 * Declares two UpdateState overloads; the second also passes a notify type with the StateEvent.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface StateCallback
	{
	    /// <summary>
	    /// プリント状態が更新されたときに呼び出されるメソッドです。
	    /// </summary>
	    void UpdateState(StateEvent objEvent);

	    void UpdateState(StateEvent objEvent,int iNotifyType);
	}
}
