// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/io/DisplayIOException.cs).
using System;
using System.Diagnostics;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.io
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
