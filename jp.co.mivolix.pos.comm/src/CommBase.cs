using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm
{
	/// <summary>
	/// ENPC frame layout, request ids and the flow and status values of the network IO
	/// (request ids as EnpcConst, states as the PORT_POWER_* codes of CommControlConst).
	/// </summary>
	public class CommBase
	{
		public const int ENPC_HEADER_POSITION = 0;
		public const int ENPC_ID_POSITION = 9;
		public const int ENPC_ERR_CODE_POSITION = 10;
		public const int ENPC_PARAMATER_POSITIN = 14;

		public const int FLG_PRINTER_BASE_STATUS = EnpcConst.ENPC_ID_PRINTER_BASIC_INFO;
		public const int FLG_PRINTER_STATUS = EnpcConst.ENPC_ID_PRINTER_STATUS;
		public const int FLG_FORCED_SEND = EnpcConst.ENPC_ID_FORCED_SEND;
		public const int FLG_PRINTER_RESET = EnpcConst.ENPC_ID_PRINTER_RESET;
		public const int FLG_FLUSH_BUFFER = EnpcConst.ENPC_ID_FLUSH_BUFFER;
		public const int FLG_BUFFER_DATA_SIZE = EnpcConst.ENPC_ID_BUFFER_DATA_SIZE;
		public const int FLG_FLOW_TYPE_SETTING = EnpcConst.ENPC_ID_FLOW_TYPE_SETTING;
		public const int FLG_CONNECTION_TIMER_CLEAR = EnpcConst.ENPC_ID_CONNECTION_TIMER_CLEAR;
		public const int FLG_CONNECTION_IP = EnpcConst.ENPC_ID_CONNECTION_IP;

		/// <summary>Flow values: the capabilities the basic information reports (2 DTR/DSR, 1 none), and no change.</summary>
		public const int NOT_USE_FLOW = 1;
		public const int DTRDSR_FLOW = 2;
		public const int ASB_FLOW = CommControlConst.PORT_FLOW_OFF_SPECIAL;

		/// <summary>Parameter byte of the flow setting request.</summary>
		public const byte DISABLE = 0x00;
		public const byte ENABLE = 0x01;

		public const int ONLINE = CommControlConst.PORT_POWER_ONLINE;
		public const int OFFLINE = CommControlConst.PORT_POWER_OFFLINE;
		public const int OFF_OFFLINE = CommControlConst.PORT_POWER_POWEROFF;
	}

	/// <summary>IO-control command ids of the network IO (the NET_* codes of CommControlConst).</summary>
	public class CommIO
	{
		public const int FLG_API_PORT_INFO = CommControlConst.NET_BASIC_INFO;
		public const int FLG_API_PRINTER_STATUS = CommControlConst.NET_PRINTER_STATUS;
		public const int FLG_API_FORCED_SEND = CommControlConst.NET_FORCED_SEND;
		public const int FLG_API_PRINTER_RESET = CommControlConst.NET_PRINTER_RESET;
		public const int FLG_API_FLUSH_BUFFER = CommControlConst.NET_BUFFER_FLUSH;
		public const int FLG_API_BUFFER_DATA_SIZE = CommControlConst.NET_BUFFER_DATASIZE;
		public const int FLG_API_FLOW_TYPE_SETTING = CommControlConst.NET_FLOW_CONTROL;
		public const int FLG_API_CONNECTION_TIMER_CLEAR = CommControlConst.NET_TIMER_CLEAR;
		public const int FLG_API_CONNECTION_IP = CommControlConst.NET_CONNECT_IP;
	}

	/// <summary>Codes the network IO throws (the PORT_ERROR_* codes of CommControlConst).</summary>
	public class CommException
	{
		public const int EXCEPTION_CODE_FILE_NOT_FOUND = CommControlConst.PORT_ERROR_BADPORT;
		public const int EXCEPTION_CODE_OFFLINE = CommControlConst.PORT_ERROR_NOT_OPEN;
		public const int EXCEPTION_CODE_TIMEOUT_ERROR = CommControlConst.PORT_ERROR_STREAM;
		public const int EXCEPTION_CODE_INVALID_PARAMETER = CommControlConst.PORT_ERROR_PARAM;
		public const int EXCEPTION_CODE_NOT_USE = CommControlConst.PORT_ERROR_BUSY;
		public const int EXCEPTION_CODE_INVALID_DATA = CommControlConst.PORT_ERROR_ILLEGAL;
		public const int EXCEPTION_CODE_DEVICE_ERROR = CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>Codes PortHandlerIO throws for the port-handler results (the PORT_ERROR_* codes).</summary>
	public class ExceptionCode
	{
		public const int ALREADY_INITIALIZE = CommControlConst.PORT_ERROR_INITIALIZED;
		public const int ERROR_NO_PORTS = CommControlConst.PORT_ERROR_BADPORT;
		public const int PORT_ALREADY_TAKEN = CommControlConst.PORT_ERROR_PORTUSED;
		public const int ERROR_RUNNING = CommControlConst.PORT_ERROR_STREAM;
		public const int NODATA = CommControlConst.PORT_ERROR_INIT_INFO;
		public const int ILLEGAL_DATA = CommControlConst.PORT_ERROR_PARAM;
		public const int UNSUPPORTED_FUNCTIONS = CommControlConst.PORT_ERROR_NOTSUPPORT;
		public const int PORT_HANDLER = CommControlConst.PORT_ERROR_NATIVE;
		public const int ERROR_BUSY = CommControlConst.PORT_ERROR_BUSY;
		public const int FAIL = CommControlConst.PORT_ERROR_FAILURE;
	}

	/// <summary>
	/// Codes of the parallel, USB and status-thread classes: errors (PORT_ERROR_*), power states
	/// (PORT_POWER_*), flow types (PORT_FLOW_*), events (PORT_EVENT_TYPE_*) and USB pipes (USB_*).
	/// </summary>
	public class PortControlConst
	{
		public const int CTL_ERR_PARAM = CommControlConst.PORT_ERROR_PARAM;
		public const int CTL_ERR_DEVICE_BUSY = CommControlConst.PORT_ERROR_PORTUSED;
		public const int CTL_ERR_DEVICE_SPEC = CommControlConst.PORT_ERROR_BADPORT;
		public const int CTL_ERR_OFFLINE = CommControlConst.PORT_ERROR_POWEROFF;
		public const int CTL_ERR_RESPONSE = CommControlConst.PORT_ERROR_STREAM;
		public const int CTL_ERR_FAILURE = CommControlConst.PORT_ERROR_FAILURE;

		public const int CTL_PS_UNKNOWN = CommControlConst.PORT_POWER_UNKNOWN;
		public const int CTL_PS_ONLINE = CommControlConst.PORT_POWER_ONLINE;
		public const int CTL_PS_BUSY = CommControlConst.PORT_POWER_OFFLINE;
		public const int CTL_PS_POWER_OFF = CommControlConst.PORT_POWER_POWEROFF;
		public const int CTL_PE_OK = 0;

		public const int CTL_FLOW_NONE = CommControlConst.SERIAL_FT_NONE;
		public const int CTL_FLOW_DTR_DSR = CommControlConst.SERIAL_FT_DTR_DSR;
		public const int CTL_FLOW_XON_XOFF = CommControlConst.SERIAL_FT_XON_XOFF;

		public const int CTL_EVENT_PORT_UPDATE = CommControlConst.PORT_EVENT_TYPE_PORT;
		public const int CTL_EVENT_STATUS_UPDATE = CommControlConst.PORT_EVENT_TYPE_POWER;

		public const int CTL_UB_OUT_BULK = CommControlConst.USB_OUT_TM;
		public const int CTL_UB_IN_BULK = CommControlConst.USB_IN_TM;
		public const int CTL_UB_DEVICE_NAME = CommControlConst.USB_PORT_TYPE_DEVICE;

		public const int PH_RESET = 1;
	}
}
