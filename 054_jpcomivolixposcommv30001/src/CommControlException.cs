using System;


namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// Carries a numeric error code; the one-argument constructor leaves the message empty.
	/// </summary>
	public class CommControlException : Exception
	{
		public CommControlException(int iError)
			: this(iError, "")
		{
		}

		private int m_iErrorCode = 0;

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
