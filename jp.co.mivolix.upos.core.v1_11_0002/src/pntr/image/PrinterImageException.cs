namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	using System;

	/// <summary>
	/// Image-building error carrying an error code, an extended code and an optional cause.
	/// Constructors not given an extended code set it to 0, and those not given a message use an
	/// empty one.
	/// </summary>
	public class PrinterImageException : Exception
	{
		/// <summary>
		/// エラーコード </summary>
		private int m_iErrorCode;

		/// <summary>
		/// 拡張エラーコード </summary>
		private int m_iErrorCodeExtended;

		/// <summary>
		/// 元の例外が得られた場合、格納する </summary>
		private Exception m_OrgException;

		/// <summary>
		/// エラーコードを取得
		/// </summary>
		/// <returns>エラーコード</returns>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		/// <summary>
		/// エラーの拡張情報を取得
		/// </summary>
		/// <returns>エラーの拡張情報</returns>
		public virtual int GetErrorCodeExtended()
		{
			return m_iErrorCodeExtended;
		}

		/// <summary>
		/// データを文字列化し取得
		/// </summary>
		/// <returns>データを文字列化したもの</returns>
		public virtual string GetMessage()
		{
			return this.Message;
		}

		/// <summary>
		/// 元の例外を取得
		/// </summary>
		/// <returns>元の例外</returns>
		public virtual Exception GetOrgException()
		{
			return m_OrgException;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		public PrinterImageException(int iErrorCode) : this(iErrorCode, 0, "", null)
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="orgException">詳細な情報を得るために元となる例外</param>
		public PrinterImageException(int iErrorCode, Exception orgException) : this(iErrorCode, 0, "", orgException)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="strMessage">メッセージ</param>
		public PrinterImageException(int iErrorCode, String strMessage) : this(iErrorCode, 0, strMessage, null)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="strMessage">メッセージ</param>
		/// <param name="orgException">詳細な情報を得るために元となる例外</param>
		public PrinterImageException(int iErrorCode, String strMessage, Exception orgException) : this(iErrorCode, 0, strMessage, orgException)
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iErrorCodeExtended">拡張エラーコード</param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended) : this(iErrorCode, iErrorCodeExtended, "", null)
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iErrorCodeExtended">拡張エラーコード</param>
		/// <param name="orgException">詳細な情報を得るために元となる例外</param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended, Exception orgException) : this(iErrorCode, iErrorCodeExtended, "", orgException)
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iErrorCodeExtended">拡張エラーコード</param>
		/// <param name="strMessage">メッセージ</param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended, String strMessage) : this(iErrorCode, iErrorCodeExtended, strMessage, null)
		{

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iErrorCode">エラーコード</param>
		/// <param name="iErrorCodeExtended">拡張エラーコード</param>
		/// <param name="strMessage">メッセージ</param>
		/// <param name="orgException">詳細な情報を得るために元となる例外</param>
		public PrinterImageException(int iErrorCode, int iErrorCodeExtended, String strMessage, Exception orgException) : base(strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
			m_OrgException = orgException;
		}
	}

}
