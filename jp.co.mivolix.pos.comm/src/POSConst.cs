namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// Values of the older serial IO and read thread (comm v3_0001 v1.00 file); error, flow,
	/// parity, stop-bit and status codes follow CommControlConst.
	/// </summary>
	public class POSConst
	{
		public const int MAX_TIMEOUT = int.MaxValue;
		public const int ID_COMM_VERSION_1 = 1;
		public const int POWER_CHANGE_TIME = 1000;

		public const bool ENABLE = true;
		public const bool DISABLE = false;
		public const bool WAIT = true;

		public const int E_NOEXIST = 3;
		public const int E_NOTOPEN = 5;
		public const int E_PARAM = 8;
		public const int E_FAILURE = 21;
		public const int E_SYSEM = 21;

		public const int FLOW_FAILURE = -1;
		public const int FLOW_NO = 0;
		public const int FLOW_DTR = 1;
		public const int FLOW_RTSCTS = 2;
		public const int FLOW_XONXOFF = 3;

		public const int PARITY_NONE = 0;
		public const int PARITY_ODD = 1;
		public const int PARITY_EVEN = 2;
		public const int PARITY_MARK = 3;
		public const int PARITY_SPACE = 4;

		public const int STOPBITE_1 = 0;
		public const int STOPBITE_1_5 = 1;
		public const int STOPBITE_2 = 2;

		public const int ONLINE = 0;
		public const int OFFLINE_POWEROFF = 1;
		public const int OFFLINE_COVER_OPEN = 2;

		public const int CMN_PORT_EVNT_IOERR = 0x0001;
		public const int CMN_PORT_EVNT_OVRRUN = 0x0002;
		public const int CMN_PORT_EVNT_PORTERR = 0x0004;

		public const int CMN_PORT_EVTYPE_DATA = 1;
		public const int CMN_PORT_EVTYPE_PORT = 3;
	}
}
