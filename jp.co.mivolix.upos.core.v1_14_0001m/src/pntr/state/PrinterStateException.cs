using System;


namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// Exception carrying a primary error code and an extended code. The extended code defaults to
	/// 0 and the message defaults to "" when a constructor omits them.
	/// </summary>
	public class PrinterStateException:System.Exception
	{
		
		//--------------------------------
		// 	Error code retention area
		//--------------------------------
		private int m_iErrorCode;
		/// <summary>
		/// Meant to hold an extended value, such as one of the PrinterStateConst MIVOLIX_EX_ codes.
		/// It is 0 when not given.
		/// </summary>
		private int m_iErrorCodeExtended;
		
		
		//------------------------------------------
		//	Return the stored error information
		//------------------------------------------
		//	@return	Error code
		//------------------------------------------
		public virtual int GetErrorCode()
		{
			// Nothing here checks or validates the code, so the value is exactly what was passed
			// to the constructor.
			return m_iErrorCode;
		}
		
		//------------------------------------------
		//	Return the stored extended error information
		//------------------------------------------
		//	@return	Extended error code
		//------------------------------------------
		public virtual int GetErrorCodeExtended()
		{
			return m_iErrorCodeExtended;
		}
		
		//------------------------------------------
		//	Get a character string in Message property of Exception.
		//------------------------------------------
		//	@return	Message character string
		//------------------------------------------
		public virtual string GetMessage()
		{
			// Returns the Exception.Message set through base(strMessage). For the shorter
			// constructors this is the empty string.
			return Message;
		}
		
		//---------------------------------------------
		//	Constructor:
		//---------------------------------------------
		//	@param	iErrorCode 		ErrorCode
		//---------------------------------------------
		public PrinterStateException(int iErrorCode):this(iErrorCode, 0, "")
		{
		}
		
		//---------------------------------------------
		//	Constructor:
		//---------------------------------------------
		//	@param	iErrorCode  	ErrorCode
		//	@param	iErrorCodeExtended  ErrorCodeExtended
		//---------------------------------------------
		public PrinterStateException(int iErrorCode, int iErrorCodeExtended):this(iErrorCode, iErrorCodeExtended, "")
		{
		}
		
		//---------------------------------------------
		//	Constructor:
		//---------------------------------------------
		//	@param	iErrorCode  	ErrorCode
		//	@param	strMessage  Message Strings of setting
		//---------------------------------------------
		public PrinterStateException(int iErrorCode, System.String strMessage):this(iErrorCode, 0, strMessage)
		{
		}
		
		//---------------------------------------------
		//	Constructor:
		//---------------------------------------------
		//	@param	iErrorCode  	ErrorCode
		//	@param	iErrorCodeExtended  ErrorCodeExtended
		//	@param	strMessage  Message Strings of setting
		//---------------------------------------------
		public PrinterStateException(int iErrorCode, int iErrorCodeExtended, System.String strMessage):base(strMessage)
		{
			// All the other constructors chain to this one, so this is the only place the codes
			// are stored.
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
		}
	}
}
