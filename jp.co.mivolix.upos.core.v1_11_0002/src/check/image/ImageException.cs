using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	// ImageException
	//===================================================================

	[Serializable]
	public class ImageException:Exception
	{
		/// <summary>error code</summary>
		protected internal int		m_iErrorCode;
		/// <summary>Exception or Error at the time of a failure</summary>
		protected internal Exception	m_objThrowable;

		/// <summary>
		/// The shorter constructors all chain to the four-argument one, using an empty message and
		/// no source exception as defaults.
		/// </summary>
		public ImageException(int iErrorCode):
			this(iErrorCode, "", null)
		{
			return ;
		}
		
		public ImageException(int iErrorCode, string strMessage):
			this(iErrorCode, strMessage, null)
		{
			return ;
		}

		public ImageException(int iErrorCode, Exception objSource):
			this(iErrorCode, "", objSource)
		{
			return ;
		}
		
		public ImageException(int iErrorCode, string strMessage, Exception objSource) : base(strMessage)
		{
			m_iErrorCode		= iErrorCode;
			// The source exception is kept in a separate field and is not passed to the base
			// class's InnerException.
			m_objThrowable		= objSource;
		}

		/// <summary>
		/// error code Returns</summary>
		/// <returns> error code 
		/// </returns>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		/// <summary>
		/// Returns the Exception or Error at the time of a failure.
		/// </summary>
		public virtual Exception GetThrowable()
		{
			return m_objThrowable;
		}

		/// <summary>
		/// Outputs the stack trace of this exception to the standard error stream.
		/// </summary>
		public void PrintStackTrace()
		{
		    // Every overload writes this exception's trace first and then, when a source exception
		    // exists, its trace under a marker line.
		    System.Console.Error.WriteLine(this.StackTrace);

		    if (this.m_objThrowable != null)
		    {
		        System.Console.Error.WriteLine("inner exception stack trace.");
		        System.Console.Error.WriteLine(this.m_objThrowable.StackTrace);
		    }
		}

		/// <summary>
		/// Outputs the stack trace of this exception to the specified stream.
		/// </summary>
		public void PrintStackTrace(System.IO.StringWriter stream)
		{
		    // The stream is written to but not flushed or closed; the caller still owns it.
		    stream.WriteLine(this.StackTrace);

		    if (this.m_objThrowable != null)
		    {
		        stream.WriteLine("inner exception stack trace.");
		        stream.WriteLine(this.m_objThrowable.StackTrace);
		    }
		}

		/// <summary>
		/// Outputs the stack trace of this exception to the specified stream.
		/// </summary>
		public void PrintStackTrace(System.IO.StreamWriter stream)
		{
		    stream.WriteLine(this.StackTrace);

		    if (this.m_objThrowable != null)
		    {
		        stream.WriteLine("inner exception stack trace.");
		        stream.WriteLine(this.m_objThrowable.StackTrace);
		    }
		}
	}
}
