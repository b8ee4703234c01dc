// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/EJException.cs).
using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.ej
{
	///<summary>Exception of the electronic journal classes: an EJ error number
	///(CommonEJService.AnalyzeAndThrowEJException turns it into a UPOS error) with its message.</summary>
	public class EJException:System.Exception
	{
		///<summary>EJ error number</summary>
		private int m_iErrorCode;
		
		/// <summary>Returns the EJ error number.</summary>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		/// <summary>Returns the error message.</summary>
		public virtual string GetMessage()
		{
			return Message;
		}
		
		/// <summary>EJ error number, no message.</summary>
		public EJException(int iErrorCode):this(iErrorCode, "")
		{
		}
		
		/// <summary>EJ error number and message.</summary>
		public EJException(int iErrorCode, string strMessage):base(strMessage)
		{
			m_iErrorCode = iErrorCode;
		}
	}
}
