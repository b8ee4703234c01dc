namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>Log levels of LogPortIO: a message is written when its level is at most the set one.</summary>
	public enum LOG_LEVEL
	{
		LOG_NORMAL = 1,
		LOG_DETAIL = 2,
		LOG_DEBUGING = 3,
	}

	/// <summary>Start value of the last power state LogPortIO logged (none yet).</summary>
	public enum POWER_ST
	{
		INVALID_POWER = -2,
	}

	/// <summary>Start value of the last port state LogPortIO logged (none yet).</summary>
	public enum PORT_ST
	{
		INVALID_STATUS = -1,
	}

	/// <summary>Start value of the last flow control LogPortIO logged (none yet).</summary>
	public enum FLOW_CONTROL
	{
		INVALID_FLOW_CONTROL = -1,
	}

	/// <summary>Codes LogPortIO throws (the PORT_ERROR_* codes of CommControlConst).</summary>
	public class ASSERT
	{
		public const int UNINITED_OBJECT = CommControlConst.PORT_ERROR_INITIALIZED;
		public const int NO_PORT_OPEN = CommControlConst.PORT_ERROR_NOT_INITIALIZED;
		public const int INVALID_STRUCT = CommControlConst.PORT_ERROR_INIT_INFO;
		public const int LOG_FILE_NOT_WRITEABLE = CommControlConst.PORT_ERROR_ILLEGAL;
	}
}
