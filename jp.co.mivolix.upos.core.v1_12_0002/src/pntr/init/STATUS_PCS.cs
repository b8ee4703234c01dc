// Written for core v1_12_0002 from its callers: the device states of the initialization reply (as core v1_14_0001m's U220_Initialization switches on them).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public enum STATUS_PCS
	{
		DEVICE_STATE_NOT_EXISTENCE = 1,
		DEVICE_STATE_FIRST_INITIALIZE = 2,
		DEVICE_STATE_RECONNECT = 3
	}
}
