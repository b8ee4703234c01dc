namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// Codes the IO classes of this version throw through ThrowCommException; the values are the
	/// PORT_ERROR_* codes of CommControlConst.
	/// </summary>
	public class Epos2Exception
	{
		public const int ERR_CONNECT = CommControlConst.PORT_ERROR_BADPORT;
		public const int ERR_OPEN = CommControlConst.PORT_ERROR_NOT_OPEN;
		public const int ERR_INVALID_PARAM = CommControlConst.PORT_ERROR_PARAM;
		public const int ERR_PORT_BUSY = CommControlConst.PORT_ERROR_BUSY;
		public const int ERR_PROCESSING = CommControlConst.PORT_ERROR_ILLEGAL;
		public const int ERR_FAILURE = CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>Codes of PortHandlerIO (the port-handler DLL results), as PORT_ERROR_* codes.</summary>
	public class PosCommException
	{
		public const int CLAIMED = CommControlConst.PORT_ERROR_PORTUSED;
		public const int IN_USE = CommControlConst.PORT_ERROR_PORTUSED;
		public const int DISCONNECT = CommControlConst.PORT_ERROR_NOT_OPEN;
		public const int NO_EXIST = CommControlConst.PORT_ERROR_BADPORT;
		public const int INVALID_PARAMETER = CommControlConst.PORT_ERROR_PARAM;
		public const int ILLEGAL = CommControlConst.PORT_ERROR_ILLEGAL;
		public const int UNSUPPORTED = CommControlConst.PORT_ERROR_NOTSUPPORT;
		public const int FAILURE = CommControlConst.PORT_ERROR_FAILURE;
		public const int UNRECOVERABLE_ERROR = CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>ENPC command ids: the bit of each request (as EnpcConst).</summary>
	public class EnpcCommandId
	{
		public const int PRINTER_BASIC_INFOMATION = EnpcConst.ENPC_ID_PRINTER_BASIC_INFO;
		public const int PRINT_STATUS_REQUEST = EnpcConst.ENPC_ID_PRINTER_STATUS;
		public const int FORCED_SEND = EnpcConst.ENPC_ID_FORCED_SEND;
		public const int PRINTER_RESET = EnpcConst.ENPC_ID_PRINTER_RESET;
		public const int FLUSH_BUFFER = EnpcConst.ENPC_ID_FLUSH_BUFFER;
		public const int SAPCE_BUFFER = EnpcConst.ENPC_ID_BUFFER_DATA_SIZE;
		public const int SET_FLOW_TYPE = EnpcConst.ENPC_ID_FLOW_TYPE_SETTING;
		public const int CONNECTION_COUNT_CLEAR = EnpcConst.ENPC_ID_CONNECTION_TIMER_CLEAR;
		public const int ERROR_ADDR_INFO = EnpcConst.ENPC_ID_CONNECTION_IP;
	}

	/// <summary>Flow-type byte of the ENPC flow setting request.</summary>
	public class EnpcSetFlowValue
	{
		public const int SET_VALUE_HARD_FLOW = 0x00;
		public const int SET_VALUE_MANUAL_FLOW = 0x01;
	}

	/// <summary>Error word of the ENPC flow setting reply.</summary>
	public class EnpcSetFlowError
	{
		public const int SETUP_DATA_WRONG = 0x1000;
		public const int SETUP_FAILED = 0x2000;
	}

	/// <summary>Bits of the ENPC replies.</summary>
	public class EnpcResponse
	{
		public const int FLOW_TYPE = 0x01;
	}

	/// <summary>
	/// IO-control command ids (the NET_* codes of CommControlConst), flow values and the power
	/// states the network IO reports (the PORT_POWER_* codes).
	/// </summary>
	public class EposIoControl
	{
		public const int GET_BASIC_STATUS = CommControlConst.NET_BASIC_INFO;
		public const int GET_PRINT_STATUS = CommControlConst.NET_PRINTER_STATUS;
		public const int SEND_RAW_DATA = CommControlConst.NET_FORCED_SEND;
		public const int RESET_PRINTER = CommControlConst.NET_PRINTER_RESET;
		public const int FLUSH_BUFFER = CommControlConst.NET_BUFFER_FLUSH;
		public const int CHECK_EMPTY_BUFFER = CommControlConst.NET_BUFFER_DATASIZE;
		public const int SET_FLOW_TYPE = CommControlConst.NET_FLOW_CONTROL;
		public const int CLEAR_CONNECTION_TIMER = CommControlConst.NET_TIMER_CLEAR;
		public const int GET_IP = CommControlConst.NET_CONNECT_IP;

		public const int FLOW_SELECT_MANUAL = CommControlConst.PORT_FLOW_OFF;
		public const int FLOW_SELECT_HARD = CommControlConst.PORT_FLOW_ON;
		public const int FLOW_NO_CHANGE_AUTO = CommControlConst.PORT_FLOW_OFF_SPECIAL;
		public const int FLOW_NOT_CREATE_SOCKET = -1;
		public const int FLOW_CONTROL_HARD = CommControlConst.PORT_FLOW_CONTROL_FREE;
		public const int FLOW_CONTROL_MANUAL = CommControlConst.PORT_FLOW_CONTROL_FIXED_ON;

		public const int PS_ONLINE = CommControlConst.PORT_POWER_ONLINE;
		public const int PS_OFFLINE = CommControlConst.PORT_POWER_OFFLINE;
		public const int PS_UNKNOWN = CommControlConst.PORT_POWER_POWEROFF;
		public const int PORT_STATUS_NOT_CLOSE = 0;
	}

	/// <summary>Fixed values of the network IO.</summary>
	public class CommonValue
	{
		public const int UDP_RECEIVE_RETRY_COUNT = 3;
		public const int TIME_WAIT_READ = 25;
	}

	/// <summary>Flow types PortControl accepts (the PORT_FLOW_* codes) and the serial flow kinds.</summary>
	public class FlowControl
	{
		public const int COMM_FLOW_OFF = CommControlConst.PORT_FLOW_OFF;
		public const int COMM_FLOW_HARD_DTRDSR = CommControlConst.PORT_FLOW_DTR_DSR;
		public const int COMM_FLOW_HARD_RSCTS = CommControlConst.PORT_FLOW_RTS_CTS;
		public const int COMM_FLOW_AUTO = CommControlConst.PORT_FLOW_OFF_SPECIAL;
		public const int FLOW_NONE = CommControlConst.SERIAL_FT_NONE;
		public const int FLOW_CTSRTS = CommControlConst.SERIAL_FT_RTS_CTS;
		public const int FLOW_XONXOFF = CommControlConst.SERIAL_FT_XON_XOFF;
	}

	/// <summary>Power states as the IO classes report them (the PORT_POWER_* codes).</summary>
	public enum PortPowerType
	{
		POW_UNKNOWN = CommControlConst.PORT_POWER_UNKNOWN,
		POW_ON = CommControlConst.PORT_POWER_ONLINE,
		POW_STAND_BY = CommControlConst.PORT_POWER_OFFLINE,
		POW_OFF = CommControlConst.PORT_POWER_POWEROFF,
	}

	/// <summary>What RemovePortData removes (bits).</summary>
	public enum RemoveDataType
	{
		COMM_TYPE_WRITE = CommControlConst.PORT_REMOVE_TYPE_FROM_QUEUE,
		COMM_TYPE_STATUS = CommControlConst.PORT_REMOVE_TYPE_WRITING_DATA,
		COMM_TYPE_BOTH = CommControlConst.PORT_REMOVE_TYPE_FROM_QUEUE | CommControlConst.PORT_REMOVE_TYPE_WRITING_DATA,
	}

	/// <summary>Event kinds passed to PortControl.FireEvents (the PORT_EVENT_TYPE_* codes).</summary>
	public enum CommEventType
	{
		COMM_TYPE_DATA = CommControlConst.PORT_EVENT_TYPE_DATA,
		COMM_TYPE_SEND = CommControlConst.PORT_EVENT_TYPE_SEND,
		COMM_TYPE_PORT = CommControlConst.PORT_EVENT_TYPE_PORT,
		COMM_TYPE_POWER = CommControlConst.PORT_EVENT_TYPE_POWER,
	}

	/// <summary>Power reporting capability (the PORT_CAP_POWER_* codes); invalid before a port is set.</summary>
	public enum GetCapPowerStatusType
	{
		InvalidCapPowerReporting = -1,
		CapPowerReportingNone = CommControlConst.PORT_CAP_POWER_NONE,
		CapPowerReportingStandard = CommControlConst.PORT_CAP_POWER_STANDARD,
		CapPowerReportingAdvanced = CommControlConst.PORT_CAP_POWER_ADVANCED,
	}

	/// <summary>Flow types of the port-handler IO (PORT_FLOW_* codes; SOFT_HARD = either).</summary>
	public class IO
	{
		public const int FLOW_TYPE_SOFT = CommControlConst.PORT_FLOW_OFF;
		public const int FLOW_TYPE_HARD = CommControlConst.PORT_FLOW_ON;
		public const int FLOW_TYPE_SOFT_HARD = CommControlConst.PORT_FLOW_CONTROL_FREE;
	}

	/// <summary>Serial settings of WinSerialIO (the SERIAL_* codes of CommControlConst).</summary>
	public class SerialInterfaceConst
	{
		public const int SERIAL_NONE = CommControlConst.SERIAL_FT_NONE;
		public const int SERIAL_DTR = CommControlConst.SERIAL_FT_DTR_DSR;
		public const int SERIAL_RTS = CommControlConst.SERIAL_FT_RTS_CTS;
		public const int SERIAL_XONXOFF = CommControlConst.SERIAL_FT_XON_XOFF;
		public const int SERIAL_BITLEN_7 = CommControlConst.SERIAL_BL_7BITS;
		public const int SERIAL_BITLEN_8 = CommControlConst.SERIAL_BL_8BITS;
		public const int SERIAL_STOP_1 = CommControlConst.SERIAL_STOP_1BIT;
		public const int SERIAL_STOP_15 = CommControlConst.SERIAL_STOP_1_5BITS;
		public const int SERIAL_STOP_2 = CommControlConst.SERIAL_STOP_2BITS;
		public const int SERIAL_PARITY_NONE = CommControlConst.SERIAL_PARITY_NONE;
		public const int SERIAL_PARITY_ODD = CommControlConst.SERIAL_PARITY_ODD;
		public const int SERIAL_PARITY_EVEN = CommControlConst.SERIAL_PARITY_EVEN;
		public const int SERIAL_PARITY_MARK = CommControlConst.SERIAL_PARITY_MARK;
		public const int SERIAL_PARITY_SPACE = CommControlConst.SERIAL_PARITY_SPACE;
		public const int SERIAL_CAP_ONLINE_STATUS = CommControlConst.PORT_CAP_POWER_ADVANCED;
	}

	/// <summary>Line and power status bits of WinSerialIO.</summary>
	public class PortIOConst
	{
		public const int ONLINE_STATUS = CommControlConst.PORT_POWER_ONLINE;
		public const int OFFLINE_STATUS_PERIPHERAL_RESET_RECEPTION = CommControlConst.PORT_POWER_DSR_OFFLINE;
		public const int OFFLINE_STATUS_RECEIPT_PAPER_END = CommControlConst.PORT_POWER_CTS_OFFLINE;
		public const int PIO_EREAK = CommControlConst.PORT_SERIAL_STATE_FRAMING_ERROR;
		public const int PIO_OVERRUN = CommControlConst.PORT_SERIAL_STATE_OVERRUN_ERROR;
		public const int PIO_PARITY = CommControlConst.PORT_SERIAL_STATE_PARITY_ERROR;
	}

	/// <summary>Codes WinSerialIO throws (PORT_ERROR_* codes).</summary>
	public class CommErrorConst
	{
		public const int OPOS_EX_INITIALIZED = CommControlConst.PORT_ERROR_INITIALIZED;
		public const int OPOS_EX_NOEXIST = CommControlConst.PORT_ERROR_BADPORT;
		public const int OPOS_EX_ALREADYINUSE = CommControlConst.PORT_ERROR_PORTUSED;
		public const int OPOS_EX_OPENED = CommControlConst.PORT_ERROR_ALREADYOPEN;
		public const int OPOS_EX_UNSUPPORTED = CommControlConst.PORT_ERROR_NOTSUPPORT;
		public const int OPOS_EX_ILLEGAL = CommControlConst.PORT_ERROR_ILLEGAL;
		public const int OPOS_EX_FAILURE = CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>USB pipes of CommonUsbIO (the USB_* codes of CommControlConst).</summary>
	public class WIN32USBClass
	{
		public const int WINDOWS_OUT_PIPE = CommControlConst.USB_OUT_TM;
		public const int WINDOWS_IN_PIPE = CommControlConst.USB_IN_TM;
		public const int WINDOWS_OUT_PIPE_2 = CommControlConst.USB_OUT_DM;
		public const int WINDOWS_IN_PIPE_2 = CommControlConst.USB_IN_DM;
		public const int PIPE_USB_DIRECT = CommControlConst.USB_PIPE_TM;
		public const int PIPE_WINDOWS = CommControlConst.USB_PIPE_DM;
	}
}
