// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/EJException.cs: core v1_11_0002 names this type and holds no copy of it.
using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{
	///<summary>Exception of the electronic journal classes: an EJ error number
	///(CommonEJService.AnalyzeAndThrowEJException turns it into a UPOS error) with its message.</summary>
	public class EJException:System.Exception
	{
		// Written for core v1_11_0002 from its electronic journal classes: the EJ error numbers they throw and test,
		// which no version declares. Values: the numbers core v1_14_0001T1's same classes throw with the same messages
		// (those of this core's EJConst.ERROR_* list), or (EJErrors and ERR_*, the cases that turn an error into a UPOS error) the POSError number of the case that
		// gives the same UPOS error and extended code there.
		public enum EJErrors
		{
			ERR_ABORT = 1,
			ERR_PERMISSION = 2,
			ERR_WRITE = 3,
			ERR_FILE_LOCKED = 4,
			ERR_EXCEEDS_FILE_SIZE_LIMIT = 9,
			ERR_UNDER_READ = 18,
			ERR_ILLEGAL = 19,
			ERR_DEVICE_FULL = 24
		}

		public const int EJ_E_FORMAT = 3;
		public const int EJ_E_INVALID_DIR = 4;
		public const int EJ_E_NOT_EXIST = 5;
		public const int EJ_E_CREATE = 6;
		public const int EJ_E_EXCEED_FILESIZE = 9;
		public const int EJ_E_ILLEGAL = 19;
		public const int EJ_E_INSUFF_SPACE = 24;

		public const int ERR_FAILURE = 1;
		public const int ERR_NULL_DATA = 2;
		public const int ERR_LOG_FILE_NULL = 3;
		public const int ERR_LOG_FILE_INVALID = 4;
		public const int ERR_CURRENT_FAILING = 9;
		public const int ERR_THREAD_INVALID = 18;
		public const int ERR_FUNCTION_START_NOT_READY = 24;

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
