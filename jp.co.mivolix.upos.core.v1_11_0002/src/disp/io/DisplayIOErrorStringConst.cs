namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	///<summary>
	///
	/// Definitions of error message related to class that fundamental service object uses/Class declaration part
	/// 
	/// Message of error that occurs in the class that fundamental service object uses is defined in this file.
	/// This class consists of simple common constant.
	/// It cannot make it inherit.
	/// Member variable/properties cannot be added to it.
	/// External class cannot be used.
	/// 
	///</summary>
	public class DisplayIOErrorStringConst
	{
		#region Class declaration part

		/// <summary>Error message "1 port name is illegal or not coupled with the device"</summary>
		public const string ERROR_STR_BAD_PORT			= "The port name is illegal, or couldn't be connected to the device.";
		/// <summary>Error message "port has already been opened"</summary>
		public const string ERROR_STR_PORT_OPENED		= "The port is already open.";
		/// <summary>Error message "port is closed"</summary>
		public const string ERROR_STR_PORT_NOT_OPEN		= "The port is not open.";
		/// <summary>Error message "initialized port has been done"</summary>
		public const string ERROR_STR_PORT_INITIALIZED	= "The port is already initialized.";
		/// <summary>Error message "port is not initialized"</summary>
		public const string ERROR_STR_PORT_NOT_INITIALIZE	= "The port is not initialized.";
		/// <summary>Error message "communication timeout occurred"</summary>
		public const string ERROR_STR_SEND_TIMEOUT		= "The transmission became timeout.";
		/// <summary>Error message "failed in instance building of printer"</summary>
		public const string ERROR_STR_PRN_CREATE_INSTANCE	= "Failed to create an instance of the printer.";
		/// <summary>Error message "Power of the device is OFF"</summary>
		public const string ERROR_STR_POWER_OFF			= "The power supply of the device is off.";
		/// <summary>Error message "device is off-line"</summary>
		public const string ERROR_STR_OFFLINE			= "The device is offline.";
		/// <summary>Error message "device is busy"</summary>
		public const string ERROR_STR_OFF_OFFLINE			= "The device is busy.";
		#endregion//#Class declaration
	}
}
