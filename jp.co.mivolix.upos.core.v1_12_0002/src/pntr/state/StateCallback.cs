// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateTypes.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public interface StateCallback
	{
		/// <summary>
		/// There are two overloads, with and without a notify type, so a callback object must
		/// implement both.
		/// </summary>
		void UpdateState(StateEvent objEvent);
		void UpdateState(StateEvent objEvent, int iNotifyType);
	}
}
