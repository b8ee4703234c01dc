/*
 * Exception that carries an integer error code from the port layer, with a message that defaults
 * to empty. Most code constants here are aliases of CommControlConst values, so callers can
 * compare GetErrorCode results against either set.
 */
using System;


namespace jp.co.mivolix.pos.comm.v3_0001
{
	public class CommControlException : Exception
	{
		/// <summary>
		/// Builds the exception with an empty message.
		/// </summary>
		public CommControlException(int iError)
			: this(iError, "")
		{
		}

		private int m_iErrorCode = 0;
		public const int POWER_ON_OFF = 3;
		public const int ENPC_RESPONSE_INCORRECT = 32;
		public const int PRE_CONNECTION = 33;
		/// <summary>
		/// Each of these names shares the value of the CommControlConst constant it copies, so
		/// GetErrorCode matches either name.
		/// </summary>
		public const int ON = CommControlConst.PORT_POWER_ONLINE;
		public const int ALREADY_INIT = CommControlConst.PORT_ERROR_INITIALIZED;
		public const int NO_EXIST_PORT = CommControlConst.PORT_ERROR_BADPORT;
		public const int PORT_IN_USED = CommControlConst.PORT_ERROR_PORTUSED;
		public const int PARAMETER_ERROR = CommControlConst.PORT_ERROR_PARAM;
		public const int UNSUPPORT = CommControlConst.PORT_ERROR_NOTSUPPORT;
		public const int ALREADY_OPENED = CommControlConst.PORT_ERROR_ALREADYOPEN;
		public const int ILLEGAL_PARAMETER = CommControlConst.PORT_ERROR_ILLEGAL;
		public const int PORT_ERROR = CommControlConst.PORT_ERROR_FAILURE;

		//JavaDoc
		/**
		 * コンストラクタ
		 * @param iError - エラーコード
		 * @param strMessage - メッセージ
		 */
		public CommControlException(int iError, string strMessage)
			:base(strMessage)
		{
			m_iErrorCode = iError;
		}

		//JavaDoc
		/**
		 * エラーコードを取得する。
		 * @return エラーコード
		 */
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		public virtual string GetMessage()
		{
			return Message;
		}
	}
}
