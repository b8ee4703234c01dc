// Core v1_14_0001T1's copy of this interface, returning this core's BaseConfirmState
// (the copies in 008 and 044 return their own versions' BaseConfirmState).
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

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
