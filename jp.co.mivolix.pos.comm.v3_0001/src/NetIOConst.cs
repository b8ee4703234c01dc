namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// ENPC request ids (EnpcConst), the codes the network IO throws (the PORT_ERROR_* codes of
	/// CommControlConst) and the places named in their messages.
	/// </summary>
	public class Result
	{
		public const int DEVICE_BASIC_INFO = EnpcConst.ENPC_ID_PRINTER_BASIC_INFO;
		public const int DEVICE_PRINTER_STATUS = EnpcConst.ENPC_ID_PRINTER_STATUS;
		public const int DEVICE_FORCED_SEND = EnpcConst.ENPC_ID_FORCED_SEND;
		public const int DEVICE_RESET = EnpcConst.ENPC_ID_PRINTER_RESET;
		public const int DEVICE_FLUSH_BUFFER = EnpcConst.ENPC_ID_FLUSH_BUFFER;
		public const int DEVICE_BUFFER_SIZE = EnpcConst.ENPC_ID_BUFFER_DATA_SIZE;
		public const int DEVICE_FLOW_TYPE_SETTING = EnpcConst.ENPC_ID_FLOW_TYPE_SETTING;
		public const int DEVICE_CONNECTION_TIMER_CLEAR = EnpcConst.ENPC_ID_CONNECTION_TIMER_CLEAR;
		public const int DEVICE_CONNECTION_IP_INFORMATION = EnpcConst.ENPC_ID_CONNECTION_IP;

		public const int ERR_INITIALIZE = CommControlConst.PORT_ERROR_INITIALIZED;
		public const int ERR_PORT_NAME = CommControlConst.PORT_ERROR_BADPORT;
		public const int ERR_OFF_LINE = CommControlConst.PORT_ERROR_NOT_OPEN;
		public const int E_SOCKET = CommControlConst.PORT_ERROR_STREAM;
		public const int ERR_PARAM = CommControlConst.PORT_ERROR_PARAM;
		public const int ERR_ALREADY_OPEN = CommControlConst.PORT_ERROR_ALREADYOPEN;
		public const int ERR_POSSIBLE_SET = CommControlConst.PORT_ERROR_BUSY;
		public const int E_FAIL = CommControlConst.PORT_ERROR_FAILURE;
		public const int ERR_FAILURE = CommControlConst.PORT_ERROR_FAILURE;

		public const string LOC_TCP_SETUP = "TCP socket error occurred.";
		public const string LOC_TCP_SEND = "TCP send error occurred.";
		public const string LOC_TRY_DIFFERENT_HOST = "Device is comunicating with a different host.";
		public const string LOC_ENPC_RESPONSE = "Enpc response was incorrect.";
	}

	/// <summary>Device states of the network IO (the PORT_POWER_* / PORT_CAP_POWER_* codes).</summary>
	public class DeviceStatus
	{
		public const int ONLINE = CommControlConst.PORT_POWER_ONLINE;
		public const int CAP_POWER_VALUE_ALL = CommControlConst.PORT_CAP_POWER_ADVANCED;
	}

	/// <summary>How many times CommonParallelIO polls the power state again before it gives up.</summary>
	public class CommControlConst_Const
	{
		public const int SP_GETSTATUS_RETRY_COUNT = 3;
	}
}
