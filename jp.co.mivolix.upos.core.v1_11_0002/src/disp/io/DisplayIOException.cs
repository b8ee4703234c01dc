// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/io/DisplayIOException.cs: core v1_11_0002 names this type and holds no copy of it.
using System;
using System.Diagnostics;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	/// <summary>
	/// This class introduces an exception, and displays the error generated to within the device control.<br />
	/// 
	/// It manages the exception relevant to the Display, and it prepares the medium which the parameter of the exception is <code>DisplayIOConst.UPOS_ERROR</code>. <br />
	/// It manages the exception relevant to the printer, and it prepares the medium which the parameter of the exception is <code>DisplayIOConst.PRINTER_ERROR</code>. <br />
	/// When the parameter of the exception is <code>DisplayIOConst.COMMUNICATION_ERROR</code>, the exception relevant to the communication is managed. <br />
	/// Then, the medium is served up with <code>DISPLAY_ERROR_SEND</code> before below. <br />
	/// </summary>
	public class DisplayIOException : Exception
	{
		// Written for core v1_11_0002 from its DisplayPortControl: the codes core v1_14_0001T1's DisplayPortControl
		// throws at the same places.
		public const int NOT_INITIALIZED = 2;
		public const int FAILURE = 3;
		public const int ALREADY_OPENED = 4;
		public const int NOT_OPENED = 5;
		public const int TIME_OUT = 7;
		public const int PRINTER_INSTANCE_ERROR = 20;
		public const int POWER_OFF = 30;
		public const int OFFLINE = 31;
		public const int OFFLINE_BUSY = 32;
		public const int PRINTER_INIT_FAILED = 100;
		public const int CONTROL_LOW_LAYER_PROCESSING_ERROR = 101;
		public const int PRINTER_DETAILED_ERROR = 102;

		/// <summary>
		/// Error code
		/// </summary>
		protected	int		m_iErrorCode;

		/// <summary>
		/// Exception
		/// </summary>
		private Exception	m_objThrowable;

		/// <summary>
		/// DisplayIOException structure.
		/// </summary>
		/// <param name="iError">Error code</param>
		public DisplayIOException(int iError) : this(iError, "", null){}

		/// <summary>
		/// DisplayIOException structure.
		/// </summary>
		/// <param name="iError">Error code</param>
		/// <param name="strMessage">Error message</param>
        public DisplayIOException(int iError, string strMessage) : this(iError, strMessage, null) { }

		/// <summary>
		/// DisplayIOException structure.
		/// </summary>
		/// <param name="iError">Error code</param>
		/// <param name="objThrowable">Exception</param>
        public DisplayIOException(int iError, Exception objThrowable) : this(iError, "Error.", objThrowable) { }

		/// <summary>
		/// DisplayIOException structure.
		/// </summary>
		/// <param name="iError">Error code</param>
		/// <param name="strMessage">Error message</param>
		/// <param name="objThrowable">Exception</param>
		public DisplayIOException(int iError, string strMessage, Exception objThrowable) : base(strMessage)
		{
			// The error code is separate from Message so callers can branch on DisplayIOConst
			// values. The inner exception is kept here rather than passed to the base class.
			this.m_iErrorCode = iError;
			this.m_objThrowable = objThrowable;
		}

		/// <summary>
		/// It is an acquisition method of the error code.
		/// </summary>
		/// <returns>Error code</returns>
		virtual public int GetErrorCode()
		{
			return (this.m_iErrorCode);
		}

		/// <summary>
		/// It is an acquisition method of the detailed information.
		/// </summary>
		/// <returns>Detailed information</returns>
		virtual public string GetMessage()
		{
			return (Message);
		}

		/// <summary>
		/// It is an acquisition method of the exception.
		/// </summary>
		/// <returns>Exception</returns>
		virtual public Exception GetThrowable()
		{
			// This is the only way to reach the wrapped exception; the base InnerException is
			// never set by these constructors.
			return (this.m_objThrowable);
		}

		/// <summary>
		/// It writes a stack trace to the standard error stream.
		/// </summary>
		public void PrintStackTrace()
		{
			// The inner trace is printed separately because the base StackTrace does not include
			// the wrapped exception.
			Console.Error.WriteLine(StackTrace);
			if (this.m_objThrowable != null)
			{
				Console.Error.WriteLine("inner exception stack trace.");
				Console.Error.WriteLine(this.m_objThrowable.StackTrace);
			}
		}
	} // End Class
}
