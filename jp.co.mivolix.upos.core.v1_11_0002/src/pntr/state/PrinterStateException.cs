/*
 * Exception carrying a printer state error code, an extended code and a message, with a getter for
 * each. Every constructor ends in the three-argument one, which fills an omitted extended code
 * with 0 and an omitted message with an empty string.
 */
using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary> プリンタ状態遷移クラスの例外 クラス</summary>
	public class PrinterStateException:System.Exception
	{
		/// <summary>エラーコードを取得します。</summary>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		/// <summary>エラーコード拡張を取得します。</summary>
		public virtual int GetErrorCodeExtended()
		{
			return m_iErrorCodeExtended;
		}

		/// <summary>エラーメッセージを取得します。</summary>
		public virtual string GetMessage()
		{
			// Returns the message given to the base exception.
			return this.Message;
		}
		/// <summary>エラーコード</summary>
		private int m_iErrorCode;

		/// <summary>エラーコード拡張</summary>
		private int m_iErrorCodeExtended;

		/// <summary>コンストラクタを初期化します。</summary>
		public PrinterStateException(int iErrorCode):this(iErrorCode, 0, "")
		{
		}
		
		/// <summary>コンストラクタを初期化します。</summary>
		public PrinterStateException(int iErrorCode, int iErrorCodeExtended):this(iErrorCode, iErrorCodeExtended, "")
		{
		}
		
		/// <summary>コンストラクタを初期化します。</summary>
		public PrinterStateException(int iErrorCode, System.String strMessage):this(iErrorCode, 0, strMessage)
		{
		}
		
		/// <summary>コンストラクタを初期化します。</summary>
		public PrinterStateException(int iErrorCode, int iErrorCodeExtended, System.String strMessage) : base(strMessage)
		{
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
		}
	}
}
