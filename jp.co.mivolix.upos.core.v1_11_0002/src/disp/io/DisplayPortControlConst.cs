// Written for core v1_11_0002 from its callers (disp/io/DisplayPortControl.cs, disp/CommonDMD100Service.cs): the
// constants they name but no version declares. Values: the literals core v1_14_0001T1's DisplayPortControl (and
// CommonDMD100Service) has at the same places.
namespace jp.co.mivolix.upos.core.v1_11_0002.disp
{
	public class DisplayConst
	{
		public const int ENABLE_ATTRIBUTE_BLINK_COMMAND = 1;
		public const int ENABLE_ATTRIBUTE_REVERSE_COMMAND = 2;
		public const int ENABLE_RESTORE_ATTRIBUTE_COMMAND = 256;
		public const int DISABLE_CHANGE_ATTRIBUTE_COMMAND = 32768;
		public const int DISABLE_SELECT_DEVICE_COMMAND = 65536;
		public const int ENABLE_INITIALIZE_COMMAND = 131072;
		public const int ATTRIBUTE_FLASH_ON = 1;
		public const int ATTRIBUTE_REVERSE_ON = 2;
		public const int DEFAULT_WINDOW_NUMBER = 300;
		public const int ATTRIBUTE_WINDOW_NUMBER = 999;
		public const int FLOW_CONTROL_BUSY = 1;
		public const int FLOW_CONTROL_XONXOFF = 2;
		public const int DEFAULT_BLINK_RATE = 16;
		public const int DEFAULT_DEVICE_BRIGHTNESS = 4;
		public const int GRAPHIC_WINDOW_NO = -1;
		public const int DEFAULT_XML_OUTPUT_BUFFER_SIZE = 10;
	}

	public class CommConst
	{
		public const int PORT_SERIALLIB = 0;
		public const int PORT_USBLIB = 2;
		public const int CONNECT_LOCAL = 2;
		public const int FLAG_AREA = 3;
		public const int POWER_ONLINE = 2000;
		public const int POWER_UNKNOWN = 2001;
		public const int POWER_OFF = 2002;
		public const int POWER_OFF_OFFLINE = 2003;
		public const int POWER_OFF_OFFLINE_EX = 2004;
	}

	public class DisplayCursorType
	{
		public const int None = 0;
	}

	public class PrinterInitialization
	{
		public const int SET_MEMORY_SWITCH = 7;
		public const int SET_XMLOUTPUTBUFFERSIZE = 13;
	}

	public class PrinterResetReason
	{
		public const int POWERON_RESET = 1;
	}

	public class PosControlConst
	{
		public const int POS_E_FAILURE = -2;
	}

	public class CommonConst
	{
		public const int INVALID_TYPE = -1;
	}
}

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	// DisplayPortControl names these on the interfaces BasePrinterResponseAnalyzer and BasePrinterInitialization,
	// which cannot hold constants in the C# this builds with; its calls name these classes instead.
	public class DisplayResponseConst
	{
		public const int RESPTYPE_ASB = 7;
		public const int RESPTYPE_INT = 8;
		public const int RESPOBJTYPE_RESETREASON = 0x40000000;
	}

	public class DisplayInitializeConst
	{
		public const int WAITING_INIT = 2;
	}
}
