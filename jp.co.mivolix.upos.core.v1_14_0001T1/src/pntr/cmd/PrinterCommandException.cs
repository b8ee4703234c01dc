using System;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	///<summary>Exception of the print command creation classes: a UPOS result code (and an extended code) with its message.</summary>
	public class PrinterCommandException:System.Exception
	{
		///<summary>UPOS result code</summary>
		private int m_iErrorCode;
		///<summary>extended result code (ResultCodeExtended)</summary>
		private int m_iErrorCodeExtended;
		
		/// <summary>Returns the UPOS result code.</summary>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		/// <summary>Returns the extended result code; 0 when none was given.</summary>
		public virtual int GetErrorCodeExtended()
		{
			return m_iErrorCodeExtended;
		}
		
		/// <summary>Returns the error message.</summary>
		public virtual string GetMessage()
		{
			return Message;
		}
		
		/// <summary>Result code and message, no extended code.</summary>
		public PrinterCommandException(int iErrorCode, string strMessage):this(iErrorCode, 0, strMessage)
		{
		}
		
		/// <summary>Result code, extended code and message.</summary>
		public PrinterCommandException(int iErrorCode, int iErrorCodeExtended, string strMessage):base(strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
		}
	}
}
