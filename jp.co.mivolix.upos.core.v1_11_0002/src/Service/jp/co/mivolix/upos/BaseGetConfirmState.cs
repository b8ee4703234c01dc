/*
 * Exposes a shared BaseConfirmState object through the single getter GetConfirmStateCommon.
 */
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;

namespace Service.jp.co.mivolix.upos
{
	public interface BaseGetConfirmState
	{
		BaseConfirmState GetConfirmStateCommon();
	}
}
