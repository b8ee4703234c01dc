// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/scan/ScanErrorEvent.cs).
using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.check.scan
{
	
	/// <summary>
	/// Carries an error code and a response. Handlers may change the response through
	/// SetErrorResponse, so the value read afterwards can differ from the one given at creation.
	/// </summary>
	public class ScanErrorEvent:System.EventArgs
	{
		
		public ScanErrorEvent(System.Object source, int iErrorCode, int iErrorResponse):base()
		{
			m_iErrorCode = iErrorCode;
			m_iErrorResponse = iErrorResponse;
			m_objSource = source;
		}
		
		//--------------------------------------------------------
		//		
		// Method
		//
		//--------------------------------------------------------
		//
		// Acquire error code
		//
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		//
		// Acquire error response
		//
		public virtual int GetErrorResponse()
		{
			return m_iErrorResponse;
		}
		
		//
		// Define error response
		//
		public virtual void  SetErrorResponse(int iErrorResponse)
		{
			// This is the only mutable field. It is intended to hold one of the
			// CHECK_ERROR_RESPONSE_* values.
			m_iErrorResponse = iErrorResponse;
		}
		
		//
		// Acquire message source
		//
		public virtual System.Object GetSource()
		{
			return m_objSource;
		}
		
		//--------------------------------------------------------
		//
		// Property
		//
		//--------------------------------------------------------
		//
		// Error code
		//
		private int m_iErrorCode;
		//
		// Error response
		//
		private int m_iErrorResponse;
		//
		// Message source
		//
		private System.Object m_objSource;
	}
}
