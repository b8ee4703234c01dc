namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	using System;
	
	/// <summary>
	/// バーコード印刷時の例外クラス(unchecked例外)
	/// </summary>
	public class PrintBarCodeException: Exception
	{
		/// <summary>
		/// エラーコード
		/// </summary>
		protected int m_iErrorCode;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		public PrintBarCodeException(int iErrorCode) : this(iErrorCode, "")
		{
		}

		/// <summary>
		/// コンストラクタ<BR>
		/// エラーメッセージとエラーコードをセットして返す<BR>
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="strErrorMessage">エラーメッセージ</param>
		public PrintBarCodeException(int iErrorCode, string strErrorMessage)
			: base(strErrorMessage)
		{
			// The code is kept separately from the message so callers can branch on it. 1004 is
			// the only code used in these files.
			m_iErrorCode = iErrorCode;
		}
		
		/// <summary>
		/// エラーコードを返す
		/// </summary>
		/// <returns>エラーコード</returns>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		/// <summary>
		/// エラーメッセージを返す
		/// </summary>
		/// <returns>エラーメッセージ</returns>
		public virtual string GetMessage()
		{
			// This returns the text passed to the constructor. The single-argument constructor
			// passes an empty string.
			return Message;
		}
	}
}
