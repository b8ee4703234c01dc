/*
 * Carries an integer error code and an optional source exception along with the message. The three
 * shorter constructors pass an empty message and a null source on to the full one.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	public class ScanException : Exception
	{
		protected int m_iErrorCode;
		protected Exception m_objThrowable;

		public ScanException(int iErrorCode)  : this (iErrorCode, "", null)
		{ }

		public ScanException(int iErrorCode, string strMessage) : this (iErrorCode, strMessage, null)
		{ }

		public ScanException(int iErrorCode, Exception objSource)  : this (iErrorCode, "", objSource)
		{ }

		public ScanException(int iErrorCode, string strMessage, Exception objSource) : base (strMessage)
		{
			m_iErrorCode = iErrorCode;
			// The source goes into its own field rather than to the base, so GetThrowable is how a
			// caller reaches it.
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
    
		public virtual string GetMessage()
		{
			return Message;
		}
	}
}
