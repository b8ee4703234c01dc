/*
 * Holds fixed English message texts for error conditions: port and device state, exclusive access,
 * open and enable state, illegal parameters, timeouts, and form insertion and removal. Every
 * member is a public string constant with no behavior, so callers read them directly without
 * creating an instance.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002
{
	/// <summary>
	/// Because every member is const, C# copies each string into any referencing assembly when that
	/// assembly is compiled. A changed text therefore reaches other assemblies only after they are
	/// rebuilt.
	/// </summary>
	public class UPOSErrorStringConst
	{
		public const string ERROR_STR_CLOSED = "Service is not open.";

		public const string ERROR_STR_CLAIMED = "The exclusive access right had been acquired by the other object.";

		public const string ERROR_STR_NOTCLAIMED = "The exclusive access right had not been acquired.";

		public const string ERROR_STR_DISABLED = "Disable state.";

		public const string ERROR_STR_ENABLED = "Enable state.";

		public const string ERROR_STR_VALUE = "Value is illegal.";

		public const string ERROR_STR_INCAPABLE = "There is no function.";

		public const string ERROR_STR_NOTSUPPORTED = "Function is not supported.";

		public const string ERROR_STR_PARAM = "Parameter is illegal.";

		/// <summary>
		/// The PARAM_1 to PARAM_8 texts name a parameter by position, counting from one, while the
		/// plain PARAM text above names none.
		/// </summary>
		public const string ERROR_STR_PARAM_1 = "The 1st parameter is illegal.";

		public const string ERROR_STR_PARAM_2 = "The 2nd parameter is illegal.";

		public const string ERROR_STR_PARAM_3 = "The 3rd parameter is illegal.";

		public const string ERROR_STR_PARAM_4 = "The 4th parameter is illegal.";

		public const string ERROR_STR_PARAM_5 = "The 5th parameter is illegal.";

		public const string ERROR_STR_PARAM_6 = "The 6th parameter is illegal.";

		public const string ERROR_STR_PARAM_7 = "The 7th parameter is illegal.";

		public const string ERROR_STR_PARAM_8 = "The 8th parameter is illegal.";

		public const string ERROR_STR_ASYNC_MODE = "Under asynchronous output.";

		/// <summary>
		/// Unlike the other texts, this one is a fragment starting in lower case, so it reads as a
		/// sentence only after some preceding text.
		/// </summary>
		public const string ERROR_STR_NOEXISTS = "was not found.";

		public const string ERROR_STR_NOEXISTS_INFO = "The information is not described in XML.";

		public const string ERROR_STR_NOEXISTS_FILE = "The file was not found.";

		public const string ERROR_STR_POWER_OFF = "The power supply of the device is off.";

		public const string ERROR_STR_OFFLINE = "The device is offline.";

		public const string ERROR_STR_DEVBUSY = "The device is busy.";

		public const string ERROR_STR_NORESPONSE = "No response from the device.";

		public const string ERROR_STR_TIMEOUT = "Could not complete processing within the given amount of time.";

		/// <summary>
		/// Its wording differs from the TIMEOUT text only in its last words, so which condition was
		/// meant shows only in the member the caller chose.
		/// </summary>
		public const string ERROR_STR_PROCESS_TIMEOUT = "Could not complete processing within the specified period.";

		public const string ERROR_STR_NOCREATES_INSTANCE = "Could not create an instance.";

		public const string ERROR_STR_BEGIN_INSERTION = "BeginInsertion cannot be executed under the current condition.";

		public const string ERROR_STR_END_INSERTION = "EndInsertion cannot be executed under the current condition.";

		public const string ERROR_STR_BEGIN_REMOVAL = "BeginRemoval cannot be executed under the current condition.";

		public const string ERROR_STR_END_REMOVAL = "EndRemoval cannot be executed under the current condition.";

		public const string ERROR_STR_NOT_INSERT_FORM = "A form is not being inserted.";

		public const string ERROR_STR_INSERTED_FORM = "A form is being inserted.";

		public const string ERROR_STR_REMOVING_FORM = "Waiting for a form removal.";

		public const string ERROR_STR_DRAWN_OUT_FORM = "A form was drawn out.";

		/// <summary>
		/// The texts from here on speak of a port rather than a service or device.
		/// </summary>
		public const string ERROR_STR_ALREADYOPEN = "The port is already open.";

		public const string ERROR_STR_BADPORT = "The port name is illegal, or couldn't be connected to the device.";

		public const string ERROR_STR_INIT_INFO = "The contents of the initialization information class are illegal.";

		public const string ERROR_STR_NATIVE = "Failed the native method processing.";

		public const string ERROR_STR_NOT_INITIALIZED = "It is not initialized.";

		public const string ERROR_STR_NOT_OPEN = "The port is not open.";

		public const string ERROR_STR_NOTSUPPORT = "The setting is not supported.";

		public const string ERROR_STR_PORTUSED = "The port is being used by the other system.";

		public const string ERROR_STR_STREAM = "Failed in the acquisition of the input/output stream.";
	}
}
