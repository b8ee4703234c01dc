/*
 * Exception carrying a UPOS error code, an extended code and an optional underlying exception. The
 * shorter constructors chain to the four-argument one, defaulting the extended code to 0, the
 * message to an empty string and the underlying exception to null.
 */
using System;

namespace jp.co.mivolix.upos.keylock.io
{
	public class KeylockIOException : Exception
	{
		/// <summary> UPOS error code</summary>
		private int m_iErrorCode;

		/// <summary> UPOS extended error code</summary>
		private int m_iErrorCodeExtended;

		/// <summary>
		/// Kept only here and not passed to the base Exception, so InnerException stays null; read
		/// it through GetOrgException.
		/// </summary>
		private Exception m_objException;

		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		public virtual int GetErrorCodeExtended()
		{
			return m_iErrorCodeExtended;
		}

		public virtual Exception GetOrgException()
		{
			return m_objException;
		}

		public KeylockIOException(int iErrorCode):this(iErrorCode, 0)
		{}

		public KeylockIOException(int iErrorCode, int iErrorCodeExtended):this(iErrorCode, iErrorCodeExtended, "")
		{}

		public KeylockIOException(int iErrorCode, int iErrorCodeExtended, string strMessage):this(iErrorCode, iErrorCodeExtended, strMessage, null)		
		{}

		public KeylockIOException(int iErrorCode, int iErrorCodeExtended, string strMessage, Exception objException) : base(strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_objException = objException;
		}
	}
}
