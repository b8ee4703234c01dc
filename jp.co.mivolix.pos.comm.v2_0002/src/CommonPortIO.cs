namespace jp.co.mivolix.pos.comm.v2_0002
{
	/// <summary>
	/// Base of the v2_0002 IO classes: the comm v3_0001 CommonPortIO with the result, power and
	/// flow codes these classes read from it (values as the CommControlConst codes).
	/// </summary>
	public abstract class CommonPortIO : jp.co.mivolix.pos.comm.v3_0001.CommonPortIO
	{
		public const int IO_SUCCESS = 0;

		public const int POWER_ONLINE = v3_0001.CommControlConst.PORT_POWER_ONLINE;
		public const int POWER_STATUS_ONLINE = v3_0001.CommControlConst.PORT_POWER_ONLINE;
		public const int POWER_STATUS_OFFLINE = v3_0001.CommControlConst.PORT_POWER_OFFLINE;
		public const int POWER_STATUS_UNKNOWN = v3_0001.CommControlConst.PORT_POWER_UNKNOWN;

		public const int CAP_POWER_BBM = v3_0001.CommControlConst.PORT_CAP_POWER_STANDARD;
		public const int POWER_STATUS_CAPABLE_UNBLOCK = v3_0001.CommControlConst.PORT_CAP_POWER_ADVANCED;

		public const int FLOW_CAPABILITY_SOFTWARE = v3_0001.CommControlConst.PORT_FLOW_CONTROL_FIXED_ON;
		public const int FLOW_CAPABILITY_BOTH = v3_0001.CommControlConst.PORT_FLOW_CONTROL_FREE;
		public const int CAP_FLOW_CONTROL_RTS_DTR = v3_0001.CommControlConst.PORT_FLOW_CONTROL_FREE;

		public const int FLOW_TYPE_UNKNOWN = -1;
		public const int FLOW_TYPE_SOFTWARE = v3_0001.CommControlConst.PORT_FLOW_OFF;
		public const int FLOW_TYPE_HARDWARE = v3_0001.CommControlConst.PORT_FLOW_ON;

		public const int ERROR_PRINTER_INVALID = v3_0001.CommControlConst.PORT_ERROR_BADPORT;
		public const int ERROR_ALREADY_IN_USE = v3_0001.CommControlConst.PORT_ERROR_PORTUSED;
		public const int ERROR_BAD_PARAMETER = v3_0001.CommControlConst.PORT_ERROR_PARAM;
		public const int ERROR_ALREADY_OPENED = v3_0001.CommControlConst.PORT_ERROR_ALREADYOPEN;
		public const int ERROR_OFFLINE = v3_0001.CommControlConst.PORT_ERROR_POWEROFF;
		public const int ERROR_PRINTER_INVALID_RESET = v3_0001.CommControlConst.PORT_ERROR_FAILURE;
		public const int ERROR_THREAD_CREATION_FAILED = v3_0001.CommControlConst.PORT_ERROR_FAILURE;

		/// <summary>Offline answers tolerated before the state is reported.</summary>
		protected int m_iOfflineCount = 2;
	}

	/// <summary>Codes the v2_0002 serial IO throws (the PORT_ERROR_* codes).</summary>
	public class ASBStatusCode
	{
		public const int CTL_ALREADY_STARTUP = v3_0001.CommControlConst.PORT_ERROR_INITIALIZED;
		public const int CTL_NOT_EXIST = v3_0001.CommControlConst.PORT_ERROR_BADPORT;
		public const int CTL_PORT_IN_USE = v3_0001.CommControlConst.PORT_ERROR_PORTUSED;
		public const int CTL_BAD_OPTION = v3_0001.CommControlConst.PORT_ERROR_PARAM;
		public const int CTL_ILLEGAL_FLOW = v3_0001.CommControlConst.PORT_ERROR_NOTSUPPORT;
		public const int CTL_ALREADY_OPENED = v3_0001.CommControlConst.PORT_ERROR_ALREADYOPEN;
		public const int CTL_FAILURE = v3_0001.CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>Serial settings of SerialInitStruct (the SERIAL_* codes).</summary>
	public class IO_CONST
	{
		public const int BIT_LENGTH_7 = v3_0001.CommControlConst.SERIAL_BL_7BITS;
		public const int BIT_LENGTH_8 = v3_0001.CommControlConst.SERIAL_BL_8BITS;
		public const int PARITY_NONE = v3_0001.CommControlConst.SERIAL_PARITY_NONE;
		public const int PARITY_ODD = v3_0001.CommControlConst.SERIAL_PARITY_ODD;
		public const int PARITY_EVEN = v3_0001.CommControlConst.SERIAL_PARITY_EVEN;
		public const int PARITY_MARK = v3_0001.CommControlConst.SERIAL_PARITY_MARK;
		public const int PARITY_SPACE = v3_0001.CommControlConst.SERIAL_PARITY_SPACE;
		public const int STOP_BIT_1 = v3_0001.CommControlConst.SERIAL_STOP_1BIT;
		public const int STOP_BIT_1_5 = v3_0001.CommControlConst.SERIAL_STOP_1_5BITS;
		public const int STOP_BIT_2 = v3_0001.CommControlConst.SERIAL_STOP_2BITS;
		public const int FLOW_CONTROL_NONE = v3_0001.CommControlConst.SERIAL_FT_NONE;
		public const int FLOW_CONTROL_DTR = v3_0001.CommControlConst.SERIAL_FT_DTR_DSR;
		public const int FLOW_CONTROL_RTS = v3_0001.CommControlConst.SERIAL_FT_RTS_CTS;
		public const int FLOW_CONTROL_XON_XOFF = v3_0001.CommControlConst.SERIAL_FT_XON_XOFF;
	}

	/// <summary>Parity and stop-bit values of the Win32 DCB (winbase.h).</summary>
	public class NativeBoolean
	{
		public const byte NOPARITY = 0;
		public const byte ODDPARITY = 1;
		public const byte EVENPARITY = 2;
		public const byte MARKPARITY = 3;
		public const byte SPACEPARITY = 4;
		public const byte ONESTOPBIT = 0;
		public const byte ONE5BITS = 1;
		public const byte TWOSTOPBITS = 2;
	}
}
