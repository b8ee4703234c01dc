namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// The comm-control codes the IO classes read through the base of CommControlConst
	/// (values as in CommControlConst of comm v4_0001).
	/// </summary>
	public class ICommControlConst
	{
		public const int PORT_CAP_POWER_ADVANCED = 2;

		public const int PORT_FLOW_CONTROL_FIXED_ON = 1;
		public const int PORT_FLOW_CONTROL_FREE = 2;

		public const int PORT_POWER_ONLINE = 0;
		public const int PORT_POWER_POWEROFF = 4;
		public const int PORT_POWER_UNKNOWN = -1;

		public const int PORT_FLOW_OFF = 0;
		public const int PORT_FLOW_ON = 1;

		public const int PORT_ERROR_INITIALIZED = 1;
		public const int PORT_ERROR_NOT_INITIALIZED = 2;
		public const int PORT_ERROR_BADPORT = 3;
		public const int PORT_ERROR_NOT_OPEN = 4;
		public const int PORT_ERROR_PORTUSED = 5;
		public const int PORT_ERROR_STREAM = 6;
		public const int PORT_ERROR_INIT_INFO = 7;
		public const int PORT_ERROR_PARAM = 8;
		public const int PORT_ERROR_NOTSUPPORT = 9;
		public const int PORT_ERROR_ALREADYOPEN = 11;
	}
}
