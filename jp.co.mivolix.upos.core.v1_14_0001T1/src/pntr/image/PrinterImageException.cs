// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/image/PrinterImageException.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>PrinterImageException class is the Exception class which treats the exception which occur in MivolixPOSPrinter-related classes</summary>
	public class PrinterImageException:System.Exception
	{
		/// <summary> correspond categorized error code</summary>
		private int m_iErrorCode;
		/// <summary> correspond a detailed error code</summary>
		private int m_iErrorCodeExtended;
		/// <summary> If conversion is Exception, conversion source  Exception is set.Conversion source  Exception</summary>
		private System.Exception m_OrgException;
		
		/// <summary>It is a function that acquires error code information.</summary>
		/// <returns> The target error code
		/// </returns>
		public virtual int GetErrorCode()
		{
			// Categorized error code given at construction.
			return m_iErrorCode;
		}
		
		/// <summary>It is a function that acquires extended  error code information.</summary>
		/// <returns> The target extended  error code
		/// </returns>
		public virtual int GetErrorCodeExtended()
		{
			// Detailed code; it is 0 when a constructor without it was used.
			return m_iErrorCodeExtended;
		}
		
		/// <summary>It is a function that acquires the error message.</summary>
		/// <returns> The target error message
		/// </returns>
		public virtual System.String GetMessage()
		{
			// Same as Message; it is empty when no message was given.
			return Message;
		}
		
		/// <summary>It is an original   Exception getting function.</summary>
		/// <returns> Get paths
		/// </returns>
		public virtual System.Exception GetOrgException()
		{
			// Wrapped cause; null when none was passed.
			return m_OrgException;
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		public PrinterImageException(int iErrorCode):this(iErrorCode, 0, System.String.Empty, null)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="orgException">
		/// </param>
		public PrinterImageException(int iErrorCode, System.Exception orgException):this(iErrorCode, 0, System.String.Empty, orgException)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="strMessage">
		/// </param>
		public PrinterImageException(int iErrorCode, System.String strMessage):this(iErrorCode, 0, strMessage, null)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="strMessage">
		/// </param>
		/// <param name="orgException">
		/// </param>
		public PrinterImageException(int iErrorCode, System.String strMessage, System.Exception orgException):this(iErrorCode, 0, strMessage, orgException)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="iErrorCodeExtended">
		/// </param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended):this(iErrorCode, iErrorCodeExtended, System.String.Empty, null)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="iErrorCodeExtended">
		/// </param>
		/// <param name="orgException">
		/// </param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended, System.Exception orgException):this(iErrorCode, iErrorCodeExtended, System.String.Empty, orgException)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="iErrorCodeExtended">
		/// </param>
		/// <param name="strMessage">
		/// </param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended, System.String strMessage):this(iErrorCode, iErrorCodeExtended, strMessage, null)
		{
		}
		
		/// <summary> A constructor</summary>
		/// <param name="iErrorCode">
		/// </param>
		/// <param name="iErrorCodeExtended">
		/// </param>
		/// <param name="strMessage">
		/// </param>
		/// <param name="orgException">
		/// </param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended, System.String strMessage, System.Exception orgException):base(strMessage)
		{
			
			// Save Error Code
			m_iErrorCode = iErrorCode;
			// Every other constructor chains here, filling an empty message, 0 extended code and
			// null cause where absent.
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_OrgException = orgException;
		}
	}
}
