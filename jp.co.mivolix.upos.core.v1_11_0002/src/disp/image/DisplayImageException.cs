// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/image/DisplayImageException.cs: core v1_11_0002 names this type and holds no copy of it.
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
	using System;
	
	/// <summary>表示データ出力処理でスローされる例外</summary>
	public class DisplayImageException:System.Exception
	{
		
		/// <summary>エラーコード</summary>
		private int m_iErrorCode;
		
		/// <summary>例外</summary>
		private System.Exception m_objThrowable;
		
		/// <summary>エラーコードを指定して例外インスタンスを生成する。</summary>
		/// <param name="iErrorCode">エラーコード
		/// </param>
		/// <since> 1.0
		/// </since>
		public DisplayImageException(int iErrorCode):this(iErrorCode, "ErrorCode:" + iErrorCode.ToString(), null)
		{
		}
		
		/// <summary>エラーコードとメッセージを指定して例外インスタンスを生成する。</summary>
		/// <param name="iErrorCode">エラーコード
		/// </param>
		/// <param name="strMessage">メッセージ
		/// </param>
		/// <since> 1.0
		/// </since>
		public DisplayImageException(int iErrorCode, System.String strMessage):this(iErrorCode, strMessage, null)
		{
		}
		
		/// <summary>エラーコードと例外Objectを指定して例外インスタンスを生成する。</summary>
		/// <param name="iErrorCode">エラーコード
		/// </param>
		/// <param name="objException">例外Object 指定した例外はスタックトレースの表示の際内部例外として出力される
		/// </param>
		/// <since> 1.0
		/// </since>
		public DisplayImageException(int iErrorCode, System.Exception objException):this(iErrorCode, "ErrorCode:" + iErrorCode.ToString(), objException)
		{
		}
		
		/// <summary>エラーコード、メッセージと例外Objectを指定して例外インスタンスを生成する。</summary>
		/// <param name="iErrorCode">エラーコード
		/// </param>
		/// <param name="strMessage">メッセージ
		/// </param>
		/// <param name="objException">例外Object 指定した例外はスタックトレースの表示の際内部例外として出力される
		/// </param>
		/// <since> 1.0
		/// </since>
		public DisplayImageException(int iErrorCode, System.String strMessage, System.Exception objException):base(strMessage)
		{
			// The base Message gets strMessage; the convenience constructors make it "ErrorCode:"
			// followed by the code.
			m_iErrorCode = iErrorCode;
			// The cause is kept here and is not passed to the base constructor, so InnerException
			// stays null; read it with GetThrowable.
			m_objThrowable = objException;
		}
		
		
		/// <summary>エラーコードを返す。</summary>
		/// <returns> エラーコード
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		
		
		/// <summary>例外処理を返す。</summary>
		/// <returns> 例外処理
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual System.Exception GetThrowable()
		{
			return m_objThrowable;
		}
		
		
		/// <summary>メッセージを返す。（Java互換メソッド）</summary>
		/// <returns> メッセージ
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual System.String GetMessage()
		{
			return Message;
		}
		
		
		/// <summary>スタックトレースを表示する。（Java互換メソッド）</summary>
		/// <since> 1.0
		/// </since>
		public void  PrintStackTrace()
		{
			// Prints to standard error, then prints the stored cause trace when there is one.
			System.Console.Error.WriteLine(StackTrace);
			
			if (m_objThrowable != null)
			{
				System.Console.Error.WriteLine("inner exception stack trace.");
				System.Console.Error.WriteLine(m_objThrowable.StackTrace);
			}
		}
	}
}
