// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateException.cs).
using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	///<summary>プリンタ状態取得クラス用のException<br></br></summary>
	public class PrinterStateException:System.Exception
	{
		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const int AUTORECOVERERROR = 5004;
		public const int BUSY_FIRMWARE_PROCESS = 5014;
		public const int BUSY_FIRMWARE_UPDATE = 5013;
		public const int BUSY_INITIALIZING = 5010;
		public const int BUSY_PRINTING = 5011;
		public const int CLEARRESPONSEEXECUTE = -1;
		public const int COVER_OPEN = 201;
		public const int CUTTER_ERROR = 5002;
		public const int LABEL_MECHANICAL_ERROR = 1022;
		public const int MECHANICAL_ERROR = 5003;
		public const int OFFLINE = 0;
		public const int ONLINE_WITH_NO_POWER = 2004;
		public const int POWEROFF = 2002;
		public const int PRINTER_ERROR = 1;
		public const int PRINTER_NOT_OFFLINE = 1137;
		public const int UNDER_STATE_PROCESS = 3;
		public const int UNRECOVERABLE_ERROR = 5001;
		///<summary>UPOS規定の製造元独自エラーコードを格納</summary>
		private int m_iErrorCode;
		///<summary>UPOS規定の製造元独自エラーコードを格納(製造元独自の拡張コード)</summary>
		private int m_iErrorCodeExtended;
		
		/// <summary>
		/// エラーコードを返却
		/// </summary>
		/// <returns>UPOS規定の製造元独自エラーコード</returns>
		public virtual int GetErrorCode()
		{
			// This is the primary code passed in at construction. It is never changed afterwards.
			return m_iErrorCode;
		}
		
		/// <summary>
		/// 機器固有のエラーコードを返却<br></br>
		/// </summary>
		/// <returns>製造元独自の拡張エラーコード</returns>
		public virtual int GetErrorCodeExtended()
		{
			// This is 0 when the exception was built with one of the constructors that take no
			// extended code.
			return m_iErrorCodeExtended;
		}
		
		/// <summary>
		/// エラーメッセージを返却
		/// </summary>
		/// <returns>エラーメッセージ文字列</returns>
		public virtual string GetMessage()
		{
			// This returns the message given to the base Exception. It is an empty string when no
			// message was passed.
			return Message;
		}
		
		/// <summary> 
		/// プリンタ状態取得クラス用のExceptionのコンストラクタ<br></br>
		/// メッセージ指定なし<br></br>
		/// 機器固有エラー指定なし
		/// </summary>
		/// <param name="iErrorCode">UPOS規定の製造元独自エラーコード</param>
		public PrinterStateException(int iErrorCode):this(iErrorCode, 0, "")
		{
		}
		
		/// <summary> 
		/// プリンタ状態取得クラス用のExceptionのコンストラクタ<br></br>
		/// メッセージ指定なし<br></br>
		/// 機器固有エラー指定
		/// </summary>
		/// <param name="iErrorCode">UPOS規定の製造元独自エラーコード</param>
		/// <param name="iErrorCodeExtended">製造元独自の拡張エラーコード</param>
		public PrinterStateException(int iErrorCode, int iErrorCodeExtended):this(iErrorCode, iErrorCodeExtended, "")
		{
		}
		
		/// <summary> 
		/// プリンタ状態取得クラス用のExceptionのコンストラクタ<br></br>
		/// メッセージ指定<br></br>
		/// 機器固有エラー指定なし
		/// </summary>
		/// <param name="iErrorCode">UPOS規定の製造元独自エラーコード</param>
		/// <param name="strMessage">エラーを識別するメッセージ</param>
		public PrinterStateException(int iErrorCode, string strMessage):this(iErrorCode, 0, strMessage)
		{
		}
		
		/// <summary>プリンタ状態取得クラス用のExceptionのコンストラクタ(各メソッド外から使用)</summary>
		/// <param name="iErrorCode">UPOS規定の製造元独自エラーコード
		/// 
		/// </param>
		/// <param name="iErrorCodeExtended">製造元独自の拡張エラーコード
		/// 
		/// </param>
		/// <param name="strMessage">エラーを識別するメッセージ
		/// 
		/// </param>
		public PrinterStateException(int iErrorCode, int iErrorCodeExtended, string strMessage):base(strMessage)
		{
			// The other constructors all chain to this one, so every instance stores both codes
			// here. When no extended code is given it is 0, and the message is "".
			m_iErrorCode = iErrorCode;
			m_iErrorCodeExtended = iErrorCodeExtended;
		}
	}
}
