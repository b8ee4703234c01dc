/*
 * Exception that carries a numeric scan error code and an optional cause. Every constructor hands
 * off to the four-argument one, passing an empty message or a null cause where it is left out.
 */
using System;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	
	public class ScanException:System.Exception
	{
		// Error codes; the values are the codes CommonCheckScannerService.CreateUPOSException maps.
		public const int TIMEOUT_ERROR = 201;
		public const int IN_PROCESS = 202;
		public const int FAILURE = 203;
		public const int IO_ERROR = 204;
		/// <summary>
		/// PRESCANCANCEL and CANCELED share 205, so a code of 205 matches both names.
		/// </summary>
		public const int PRESCANCANCEL = 205;
		public const int CANCELED = 205;
		public const int ERROR = 301;
		public const int PRINTER_ERROR = 302;

		
		public ScanException(int iErrorCode):this(iErrorCode, "", null)
		{
		}
		
		public ScanException(int iErrorCode, System.String strMessage):this(iErrorCode, strMessage, null)
		{
		}
		
		public ScanException(int iErrorCode, System.Exception objSource):this(iErrorCode, "", objSource)
		{
		}
		
		/// <summary>
		/// Only the message goes to System.Exception. The cause is kept in m_objThrowable, so
		/// InnerException stays null and GetThrowable is the way to reach it.
		/// </summary>
		public ScanException(int iErrorCode, System.String strMessage, System.Exception objSource):base(strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_objThrowable = objSource;
		}
		
		//-------------------------------------------------------
		//		
		// Method
		//
		//-------------------------------------------------------
		//
		// Acquire error code
		//
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		//
		// Exception
		//
		public virtual System.Exception GetThrowable()
		{
			return m_objThrowable;
		}
		
		//
		// Acquire message character string
		//
		public virtual System.String GetMessage()
		{
			// Gives the same text as Message. It is an empty string when a constructor without a
			// message was used.
			return base.Message;
		}
		
		//-------------------------------------------------------
		// Property
		//-------------------------------------------------------
		// Error code
		protected int m_iErrorCode;
		// Original exception
		protected System.Exception m_objThrowable;
	}
}
