/*
 * An exception for image handling that carries an integer error code and an optional source
 * exception. The source is kept in its own field rather than being passed to the base class. The
 * three shorter constructors chain to the four-argument one, filling in an empty message or a null
 * source. Each PrintStackTrace overload writes this exception's stack trace, then, when a source
 * is held, a marker line and the source's stack trace.
 */
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	[Serializable]
    public class ImageException : Exception
    {
        protected internal int m_iErrorCode;
        /// <summary>
        /// Never handed to the base constructor, so InnerException stays null and GetThrowable is
        /// the only way to reach the source.
        /// </summary>
        protected internal Exception m_objThrowable;

        public ImageException(int iErrorCode) : this(iErrorCode, "", null)
        {
        }

        public ImageException(int iErrorCode, System.String strMessage) : this(iErrorCode, strMessage, null)
        {
        }

        public ImageException(int iErrorCode, Exception objSource) : this(iErrorCode, "", objSource)
        {
        }

        public ImageException(int iErrorCode, System.String strMessage, Exception objSource) : base(strMessage)
        {
            m_iErrorCode = iErrorCode;
            m_objThrowable = objSource;
        }

        public virtual int GetErrorCode()
        {
            return m_iErrorCode;
        }

        public virtual Exception GetThrowable()
        {
            return m_objThrowable;
        }

        public void PrintStackTrace()
        {
        	// StackTrace is null until the exception has been thrown, and WriteLine then writes an
        	// empty line.
        	Console.Error.WriteLine(StackTrace);
			if( null != m_objThrowable) {
				Console.Error.WriteLine("inner exception stack trace.");
				Console.Error.WriteLine(m_objThrowable.StackTrace);
			}
        }

        public  void PrintStackTrace(StringWriter stream)
        {
	        stream.WriteLine(StackTrace);
			if ( null != m_objThrowable) {
				stream.WriteLine("inner exception stack trace.");
				stream.WriteLine(m_objThrowable.StackTrace);
			}
        }

        public  void PrintStackTrace(StreamWriter stream)
        {
	        stream.WriteLine(StackTrace);
			if(m_objThrowable != null) {
				stream.WriteLine("inner exception stack trace.");
				stream.WriteLine(m_objThrowable.StackTrace);
			}
        }
    }
}
