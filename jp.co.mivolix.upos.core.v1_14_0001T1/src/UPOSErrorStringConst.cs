namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
	/// <summary>
	///	UPOS 共通エラー文言定数
	/// 2006/06/22
	/// </summary>
	public class UPOSErrorStringConst
	{
		/// <summary>
		/// The control is closed. 
		/// </summary>
		public const string ERROR_STR_CLOSED = "Service is not open.";
		/// <summary>
		/// The control has already been claimed.
		/// </summary>
		public const string ERROR_STR_CLAIMED = "The exclusive access right had been acquired by the other object.";
		/// <summary>
		/// The control has not been claimed.
		/// </summary>
		public const string ERROR_STR_NOTCLAIMED = "The exclusive access right had not been acquired.";
		/// <summary>
		/// A property or method call can be made only if the DeviceEnabled property is true.
		/// </summary>
		public const string ERROR_STR_DISABLED = "Disable state.";
		/// <summary>
		/// A property or method call can be made only if the DeviceEnabled property is false.
		/// </summary>
		public const string ERROR_STR_ENABLED = "Enable state.";
		/// <summary>
		/// A property was set to an invalid value.
		/// </summary>
		public const string ERROR_STR_VALUE = "Value is illegal.";
		
		/// <summary>
		///  The requested function is not available.
		/// </summary>
		public const string ERROR_STR_INCAPABLE = "There is no function.";
		/// <summary>
		/// The device does not support the requested operation.
		/// </summary>
		public const string ERROR_STR_NOTSUPPORTED = "Function is not supported.";
		/// <summary>
		/// Methodの引数等が仕様上範囲外または特定の値以外の場合
		/// </summary>
		public const string ERROR_STR_PARAM = "Parameter is illegal.";
		/// <summary>
		/// The first argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_1 = "The 1st parameter is illegal.";
		/// <summary>
		/// The second argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_2 = "The 2nd parameter is illegal.";
		/// <summary>
		/// The third argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_3 = "The 3rd parameter is illegal.";
		/// <summary>
		/// The fourth argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_4 = "The 4th parameter is illegal.";
		/// <summary>
		/// The fifth argument on methods is illegal.	
		/// </summary>
		public const string ERROR_STR_PARAM_5 = "The 5th parameter is illegal.";
		/// <summary>
		/// The sixth argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_6 = "The 6th parameter is illegal.";
		/// <summary>
		/// The seventh argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_7 = "The 7th parameter is illegal.";
		/// <summary>
		/// The eighth argument on methods is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_8 = "The 8th parameter is illegal.";
		/// <summary>
		/// Asynchronous output.
		/// </summary>
		public const string ERROR_STR_ASYNC_MODE = "Under asynchronous output.";

		/// <summary>
		/// It was not found.
		/// </summary>
		public const string ERROR_STR_NOEXISTS = "was not found.";
		/// <summary>
		/// The information is not described.
		/// </summary>
		public const string ERROR_STR_NOEXISTS_INFO = "The information is not described in XML.";
		/// <summary>
		/// The file wasn't existed.
		/// </summary>
		public const string ERROR_STR_NOEXISTS_FILE = "The file was not found.";
		/// <summary>
		/// A power supply of device is OFF.
		/// </summary>
		public const string ERROR_STR_POWER_OFF = "The power supply of the device is off.";
		/// <summary>
		/// Offline status
		/// </summary>
		public const string ERROR_STR_OFFLINE = "The device is offline.";
		/// <summary>
		/// It is BUSY though it attempted operation.
		/// </summary>
		public const string ERROR_STR_DEVBUSY = "The device is busy.";
		/// <summary>
		/// No response from the device.
		/// </summary>
		public const string ERROR_STR_NORESPONSE = "No response from the device.";
		/// <summary>
		/// Timeout.
		/// </summary>
		public const string ERROR_STR_TIMEOUT = "Could not complete processing within the given amount of time.";
		/// <summary>
		/// TIMEOUT during management for wait
		/// </summary>
		public const string ERROR_STR_PROCESS_TIMEOUT = "Could not complete processing within the specified period.";
		/// <summary>
		/// Failured in Class generative instance 
		/// </summary>
		public const string ERROR_STR_NOCREATES_INSTANCE = "Could not create an instance.";

		/// <summary>
		///  UPOS property BeginInsertion cannot be run in this condition.
		/// </summary>
		public const string ERROR_STR_BEGIN_INSERTION = "BeginInsertion cannot be executed under the current condition.";
		/// <summary>
		/// UPOS property EndInsertion cannot be run in this condition.
		/// </summary>
		public const string ERROR_STR_END_INSERTION = "EndInsertion cannot be executed under the current condition.";
		/// <summary>
		/// UPOS property BeginRemoval cannot be run in this condition.
		/// </summary>
		public const string ERROR_STR_BEGIN_REMOVAL = "BeginRemoval cannot be executed under the current condition.";
		/// <summary>
		/// UPOS property EndRemoval cannot be run in this condition.
		/// </summary>
		public const string ERROR_STR_END_REMOVAL = "EndRemoval cannot be executed under the current condition.";
		/// <summary>
		/// A form is not inserted.
		/// </summary>
		public const string ERROR_STR_NOT_INSERT_FORM = "A form is not being inserted.";
		/// <summary>
		/// A form is being inserted.
		/// </summary>
		public const string ERROR_STR_INSERTED_FORM = "A form is being inserted.";
		/// <summary>
		/// Check to see if the form has been removed
		/// </summary>
		public const string ERROR_STR_REMOVING_FORM = "Waiting for a form removal.";
		/// <summary>
		/// A form was pulled out.
		/// </summary>
		public const string ERROR_STR_DRAWN_OUT_FORM = "A form was drawn out.";

		/// <summary>
		///  A port was already open
		/// </summary>
		public const string ERROR_STR_ALREADYOPEN = "The port is already open.";
		/// <summary>
		/// A bad or illegal port name was passed but Port.setPortName failed because it was unable to open the
		/// named communications port.
		/// </summary>
		public const string ERROR_STR_BADPORT = "The port name is illegal, or couldn't be connected to the device.";
		/// <summary>
		/// Init information class is not legal.
		/// </summary>
		public const string ERROR_STR_INIT_INFO = "The contents of the initialization information class are illegal.";
		/// <summary>
		///  An attempted operation failed.
		/// </summary>
		public const string ERROR_STR_NATIVE = "Failed the native method processing.";
		/// <summary>
		/// An attempt to access the port before it was initialized
		/// </summary>
		public const string ERROR_STR_NOT_INITIALIZED = "It is not initialized.";
		/// <summary>
		/// An attempted operation could not be performed because the port was not open.
		/// Port.setPortName() did not execute, or failed.
		/// </summary>
		public const string ERROR_STR_NOT_OPEN = "The port is not open.";
		/// <summary>
		/// A feature or option was not supported. For example, a method may have been called which requested a
		/// physical port not available on the target machine.
		/// </summary>
		public const string ERROR_STR_NOTSUPPORT = "The setting is not supported.";
		/// <summary>
		/// The port is already in use with another system
		/// </summary>
		public const string ERROR_STR_PORTUSED = "The port is being used by the other system.";
		/// <summary>
		/// Input/Output Stream cannot be acquired.
		/// </summary>
		public const string ERROR_STR_STREAM = "Failed in the acquisition of the input/output stream.";
		
		/// <summary>
		/// Multi instances cannot print.
		/// </summary>
		public const string ERROR_STR_FAILED_MULTI_INTERFACE_PRINTING = "The device access right has not been acquired.";
	}
}
