// Core v1_12_0002's copy of this interface, returning this core's BaseConfirmState; taken over from the
// v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/Service/BaseGetConfirmState.cs).
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;

namespace Service.jp.co.mivolix.upos
{
	public interface BaseGetConfirmState
	{
		/// <summary>
		/// Gives shared access to the common confirm state.
		/// </summary>
		BaseConfirmState GetConfirmStateCommon();
	}
}
