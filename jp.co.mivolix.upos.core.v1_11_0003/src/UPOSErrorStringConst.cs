using System;

namespace jp.co.mivolix.upos.core.v1_11_0003
{
	/// <summary>
	/// Fixed English message texts for errors reported by the device service and its communication
	/// classes. Every member is a public const string, so C# copies each value into any assembly
	/// that references it when that assembly is compiled. If a text changes here, referencing
	/// assemblies keep the old text until they are rebuilt. Some names and texts look alike but
	/// stay distinct values, and callers may pick one or the other: ERROR_STR_NOTSUPPORTED and
	/// ERROR_STR_NOTSUPPORT, ERROR_STR_TIMEOUT and ERROR_STR_PROCESS_TIMEOUT, ERROR_STR_CLOSED and
	/// ERROR_STR_NOT_OPEN. Folding one into another changes the text some callers report.
	/// ERROR_STR_NOEXISTS has no subject and starts in lower case, so it only reads as a sentence
	/// after a name placed in front of it. For example, "Config.xml " + ERROR_STR_NOEXISTS gives
	/// "Config.xml was not found." ERROR_STR_PARAM_1 to ERROR_STR_PARAM_8 count parameters from 1,
	/// so ERROR_STR_PARAM_1 names the first argument, not index 0. There is no member for a ninth
	/// parameter.
	/// </summary>
	public class UPOSErrorStringConst
	{
		/// <summary>
		/// Message of POS for .NET error
		/// Service is not open.
		/// </summary>
		public const string ERROR_STR_CLOSED = "Service is not open.";

		/// <summary>
		/// Message of POS for .NET error
		/// The exclusive access right had been acquired by the other object.
		/// </summary>
		public const string ERROR_STR_CLAIMED = "The exclusive access right had been acquired by the other object.";

		/// <summary>
		/// Message of POS for .NET error
		/// The exclusive access right had not been acquired.
		/// </summary>
		public const string ERROR_STR_NOTCLAIMED = "The exclusive access right had not been acquired.";

		/// <summary>
		/// Message of POS for .NET error
		/// Disable state.
		/// </summary>
		public const string ERROR_STR_DISABLED = "Disable state.";

		/// <summary>
		/// Enable state.
		/// </summary>
		public const string ERROR_STR_ENABLED = "Enable state.";

		/// <summary>
		/// Message of POS for .NET error
		/// Value is illegal.
		/// </summary>
		public const string ERROR_STR_VALUE = "Value is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// There is no function.
		/// </summary>
		public const string ERROR_STR_INCAPABLE = "There is no function.";

		/// <summary>
		/// Function is not supported.
		/// </summary>
		public const string ERROR_STR_NOTSUPPORTED = "Function is not supported.";

		/// <summary>
		/// Message of POS for .NET error
		/// Parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM = "Parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 1st parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_1 = "The 1st parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// the 2nd parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_2 = "The 2nd parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 3rd parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_3 = "The 3rd parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 4th parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_4 = "The 4th parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 5th parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_5 = "The 5th parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 6th parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_6 = "The 6th parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 7th parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_7 = "The 7th parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// The 8th parameter is illegal.
		/// </summary>
		public const string ERROR_STR_PARAM_8 = "The 8th parameter is illegal.";

		/// <summary>
		/// Message of POS for .NET error
		/// Under asynchronous output.
		/// </summary>
		public const string ERROR_STR_ASYNC_MODE = "Under asynchronous output.";

		/// <summary>
		/// Message of POS for .NET error
		/// was not found.
		/// </summary>
		public const string ERROR_STR_NOEXISTS = "was not found.";

		/// <summary>
		/// Message of POS for .NET error
		/// The information is not described in XML.
		/// </summary>
		public const string ERROR_STR_NOEXISTS_INFO = "The information is not described in XML.";
		
		/// <summary>
		/// Message of POS for .NET error
		/// The file was not found.
		/// </summary>
		public const string ERROR_STR_NOEXISTS_FILE = "The file was not found.";

		/// <summary>
		/// Message of POS for .NET error
		/// The power supply of the device is off.
		/// </summary>
		public const string ERROR_STR_POWER_OFF = "The power supply of the device is off.";

		/// <summary>
		/// Message of POS for .NET error
		/// The device is offline.
		/// </summary>
		public const string ERROR_STR_OFFLINE = "The device is offline.";

		/// <summary>
		/// Message of POS for .NET error
		/// The device is busy.
		/// </summary>
		public const string ERROR_STR_DEVBUSY = "The device is busy.";

		/// <summary>
		/// Message of POS for .NET error
		/// No response from the device.
		/// </summary>
		public const string ERROR_STR_NORESPONSE = "No response from the device.";

		/// <summary>
		/// Message of POS for .NET error
		/// Could not complete processing within the given amount of time.
		/// </summary>
		public const string ERROR_STR_TIMEOUT = "Could not complete processing within the given amount of time.";

		/// <summary>
		/// Could not complete processing within the specified period.
		/// </summary>
		public const string ERROR_STR_PROCESS_TIMEOUT = "Could not complete processing within the specified period.";

		/// <summary>
		/// Message of POS for .NET error
		/// Could not create an instance.
		/// </summary>
		public const string ERROR_STR_NOCREATES_INSTANCE = "Could not create an instance.";

		/// <summary>
		/// Message of POS for .NET error
		/// BeginInsertion cannot be executed under the current condition.
		/// </summary>
		public const string ERROR_STR_BEGIN_INSERTION = "BeginInsertion cannot be executed under the current condition.";

		/// <summary>
		/// Message of POS for .NET error
		/// EndInsertion cannot be executed under the current condition.
		/// </summary>
		public const string ERROR_STR_END_INSERTION = "EndInsertion cannot be executed under the current condition.";
		
		/// <summary>
		/// Message of POS for .NET error
		/// BeginRemoval cannot be executed under the current condition.
		/// </summary>
		public const string ERROR_STR_BEGIN_REMOVAL = "BeginRemoval cannot be executed under the current condition.";

		/// <summary>
		/// Message of POS for .NET error
		/// EndRemoval cannot be executed under the current condition.
		/// </summary>
		public const string ERROR_STR_END_REMOVAL = "EndRemoval cannot be executed under the current condition.";

		/// <summary>
		/// A form is not being inserted.
		/// </summary>
		public const string ERROR_STR_NOT_INSERT_FORM = "A form is not being inserted.";

		/// <summary>
		/// Message of POS for .NET error
		/// A form is being inserted.
		/// </summary>
		public const string ERROR_STR_INSERTED_FORM = "A form is being inserted.";

		/// <summary>
		/// Message of POS for .NET error
		/// Waiting for a form removal.
		/// </summary>
		public const string ERROR_STR_REMOVING_FORM = "Waiting for a form removal.";

		/// <summary>
		/// Message of POS for .NET error
		/// A form was drawn out.
		/// </summary>
		public const string ERROR_STR_DRAWN_OUT_FORM = "A form was drawn out.";

		/// <summary>
		/// Exception information for the case where the port is already open
		/// </summary>
		public const string ERROR_STR_ALREADYOPEN = "The port is already open.";

		/// <summary>
		/// Exception information(public)
		/// The port name is illegal, or couldn't be connected to the device.
		/// </summary>
		public const string ERROR_STR_BADPORT = "The port name is illegal, or couldn't be connected to the device.";

		/// <summary>
		/// Exception information(public)
		/// The contents of the initialization information class are illegal.
		/// </summary>
		public const string ERROR_STR_INIT_INFO = "The contents of the initialization information class are illegal.";

		/// <summary>
		/// Exception information(public)
		/// Failed the native method processing.
		/// </summary>
		public const string ERROR_STR_NATIVE = "Failed the native method processing.";

		/// <summary>
		/// Exception information of the communication class(public)
		/// It is not initialized.
		/// </summary>
		public const string ERROR_STR_NOT_INITIALIZED = "It is not initialized.";

		/// <summary>
		/// Exception information of the communication class(public)
		/// The port is not open.
		/// </summary>
		public const string ERROR_STR_NOT_OPEN = "The port is not open.";
		
		/// <summary>
		/// Exception information of the serial communication(public)
		/// The setting is not supported.
		/// </summary>
		public const string ERROR_STR_NOTSUPPORT = "The setting is not supported.";
		
		/// <summary>
		/// Exception information(public)
		/// The port is being used by the other system.
		/// </summary>
		public const string ERROR_STR_PORTUSED = "The port is being used by the other system.";

		/// <summary>
		/// Exception information(public)
		/// Failed in the acquisition of the input/output stream.
		/// </summary>
		public const string ERROR_STR_STREAM = "Failed in the acquisition of the input/output stream.";
	}

}
