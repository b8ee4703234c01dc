using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	/// <summary>
	/// This class defines the definition character string of the error message.
	/// </summary>
	public class DisplayIOErrorStringConst 
	{
		/// <summary>
		/// The error message: Port is not OPEN
		/// </summary>
		public const String	ERROR_STR_BAD_PORT      = "The port name is illegal, or couldn't be connected to the device.";

		/// <summary>
		/// The error message: Port is OPEN.
		/// </summary>
		public const String	ERROR_STR_PORT_OPENED	= "The port is already open.";

		/// <summary>
		/// The error message: Port Open operation is performed, not performing. 
		/// </summary>
		public const String ERROR_STR_PORT_NOT_OPEN	= "The port is not open.";

		/// <summary>
		/// The error message: Device initialization has been done already.
		/// </summary>
		public const String	ERROR_STR_PORT_INITIALIZED = "The port is already initialized.";

		/// <summary>
		/// The error message: Device initialization not done. 
		/// </summary>
		public const String	ERROR_STR_PORT_NOT_INITIALIZE = "The port is not initialized.";

		/// <summary>
		/// The error message: Transmission error occurred 
		/// </summary>
		public const String	ERROR_STR_SEND_TIMEOUT = "The transmission became timeout.";

		/// <summary>
		/// The error message: Printer instance Initialize an error occurred.
		/// </summary>
		public const String	ERROR_STR_PRN_CREATE_INSTANCE = "Failed to create an instance of the printer.";

		/// <summary>
		/// The error message: Power off
		/// </summary>
		public const String	ERROR_STR_POWER_OFF		= "The power supply of the device is off.";

		/// <summary>
		/// The error message: Off-line
		/// </summary>
		public const String	ERROR_STR_OFFLINE		= "The device is offline.";

		/// <summary>
		/// The error message: Off-line processing is being executedP.
		/// </summary>
		public const String	ERROR_STR_OFF_OFFLINE	= "The device is busy.";

	} // End Class DisplayIOErrorStringConst


	/// <summary>
	/// This class defines the numerical value constant that used to water the device.
	/// </summary>
	public class DisplayIOConst 
	{
		/// <summary>
		/// The window number zero ID
		/// </summary>
		public const int WINDOW_NUMBER_ZERO_ID   = 300;

		/// <summary>
		/// The device ID
		/// </summary>
		public const int DEVICE_ID               = 999;

		/// <summary>
		/// Port is serial 
		/// </summary>
		public const int PORT_TYPE_SERIAL        = 0;

		/// <summary>
		/// Port is parallel 
		/// </summary>
		public const int PORT_TYPE_PARALLEL      = 1;

		/// <summary>
		/// Port is USB
		/// </summary>
		public const int PORT_TYPE_USB           = 2;

		/// <summary>
		/// Port is Ethernet
		/// </summary>
		public const int PORT_TYPE_ETHERNET      = 3;

		/// <summary>
		/// Port is keyboard
		/// </summary>
		public const int PORT_TYPE_KEYBOARD      = 4;

		/// <summary>
		/// Port is wireless
		/// </summary>
		public const int PORT_TYPE_WIRELESS      = 5;

		/// <summary>
		/// Connected type (stand alone) 
		/// </summary>
		public const int CONNECT_TYPE_STAND_ALONE       = 0;

		/// <summary>
		/// Connected type (path throut) 
		/// </summary>
		public const int CONNECT_TYPE_PATH_THROUTH      = 1;

		/// <summary>
		/// Connected type (Y Type) 
		/// </summary>
		public const int CONNECT_TYPE_Y_TYPE            = 2;

		/// <summary>
		/// Connected type (Y Type) 
		/// </summary>
		public const int CONNECT_TYPE_Y_TYPE_OPTION_STAND = 3;

		/// <summary>
		/// Connected type (The cash terminal Python)
		/// </summary>
		public const int CONNECT_TYPE_DIRECT_POS_TERMINAL = 4;

		/// <summary>
		/// Connected type (USB direct connection) 
		/// </summary>
		public const int CONNECT_TYPE_DIRECT_USB_TERMINAL = 5;

		/// <summary>
		/// The attribute bitmap: Blink attribute  
		/// </summary>
		public const int ATTRIBUTE_BLINK		= 1;

		/// <summary>
		/// The attribute bitmap: Reverse attribute 
		/// </summary>
		public const int ATTRIBUTE_REVERSE		= 2;

		/// <summary>
		/// Output command flag (Flag not to append the device selection command)
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_NOT_APPEND_SELECT_DEVICE = 0x00010000;

		/// <summary>
		/// Output command flag (Flag to append the initialization command)
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_APPEND_INITIALIZE = 0x00020000;

		/// <summary>
		/// Output command flag (Flag to use attribute information in the power class)
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_ATTRIBUTE_USE_INTERNAL = 0x0100;

		/// <summary>
		/// Output command flag (Flag not to output attribute command)
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_ATTRIBUTE_NOT_OUTPUT = 0x00008000;

		/// <summary>
		/// Output command flag (Change flag attribute: Blink attribute) 
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_ATTRIBUTE_CHANGE_BLINK = 1;

		/// <summary>
		/// Output command flag (Change flag attribute: Reverse attribute) 
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_ATTRIBUTE_CHANGE_REVERSE = 2;

		/// <summary>
		/// Output command flag (Attribute all change flag)
		/// </summary>
        /// <remarks>This flag is not user member.</remarks>
		public const int COMMAND_ATTRIBUTE_CHANGE_ALL = (COMMAND_ATTRIBUTE_CHANGE_BLINK | COMMAND_ATTRIBUTE_CHANGE_REVERSE);

		/// <summary>
		/// UPOS error
		/// </summary>
		public const int UPOS_ERROR = 100;

		/// <summary>
		/// Communication error
		/// </summary>
		public const int COMMUNICATION_ERROR = 101;

		/// <summary>
		/// Manufacturer specific code - the printer error
		/// </summary>
		public const int PRINTER_ERROR = 102;

		/// <summary>
		/// Manufacturer specific code - error number(DISPLAY_ERROR_INITIALIZED is already initialized)
		/// </summary>
		public const int DISPLAY_ERROR_INITIALIZED		= 1;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_NOT_INITIALIZED is not initialized)
		/// </summary>
		public const int DISPLAY_ERROR_NOT_INITIALIZED	= 2;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_BADPORT is badPort)
		/// </summary>
		public const int DISPLAY_ERROR_BADPORT			= 3;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_OPENED is port is already open.)
		/// </summary>
		public const int DISPLAY_ERROR_OPENED			= 4;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_NOT_OPENED is port is not opende.)
		/// </summary>
		public const int DISPLAY_ERROR_NOT_OPENED		= 5;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_SEND is transmission error)
		/// </summary>
		public const int DISPLAY_ERROR_SEND				= 6;
		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_TIMEOUT is transmission time out)
		/// </summary>
		public const int DISPLAY_ERROR_TIMEOUT			= 7;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_PRN_CREATE_INSTANCE is initialization instance error of printer.)
		/// </summary>
		public const int DISPLAY_ERROR_PRN_CREATE_INSTANCE = 20;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_PRN_INITIALIZE_FAIL is initialize a printer.(unsuccessful))
		/// </summary>
		public const int DISPLAY_ERROR_PRN_INITIALIZE_FAIL = 21;

		/// <summary>
		/// Manufacturer specific code - error number (DISPLAY_ERROR_PRN_INITIALIZE is initialize a printer)
		/// </summary>
		public const int DISPLAY_ERROR_PRN_INITIALIZE = 22;

		/// <summary>
		/// Manufacturer specific code - error number (POWER off occurred)
		/// </summary>
		public const int DISPLAY_ERROR_POWER_OFF		= 30;

		/// <summary>
		/// Manufacturer specific code - error number (Off-line)
		/// </summary>
		public const int DISPLAY_ERROR_OFFLINE		= 31;

		/// <summary>
		/// Manufacturer specific code - error number (Off-line processing is being executed)
		/// </summary>
		public const int DISPLAY_ERROR_OFF_OFFLINE	= 32;

	} // End Class DisplayIOConst

}
