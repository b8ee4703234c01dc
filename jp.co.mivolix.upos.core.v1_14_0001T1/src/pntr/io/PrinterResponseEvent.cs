/// <summary>
/// プリンタからの応答を解析した結果を格納したクラス。<br>
/// 作成されたクラスは、ResponceQueueにキューイングされる。<br>
/// </summary>

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	/// <summary>
	/// Holds one analyzed printer response and has no setters. Each constructor records a type tag
	/// in m_iResponseObjectType that tells the reader which getter carries the payload; payload
	/// fields a constructor doesn't set keep their defaults.
	/// </summary>
	public class PrinterResponseEvent
	{
		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const int RESPONSE_DATA_ON = 1;
		/// <summary>
		/// Equals 1 &lt;&lt; 30, the same value as PrinterIOConst.PTR_INPUT_TYPE_INT.
		/// </summary>
		public const int RESPONSE_OBJ_INT = 0x40000000;
		/// <summary>
		/// Same value as PrinterIOConst.PTR_INPUT_RES_ASB, which is 1 &lt;&lt; 0.
		/// </summary>
		public const int RESPONSE_TYPE_ASB = 1;
		/// <summary>
		/// Same value as PrinterIOConst.PTR_INPUT_RES_POWER, which is 1 &lt;&lt; 3.
		/// </summary>
		public const int RESPONSE_TYPE_POWERSIGNAL = 8;
		/*========================================
		* コンストラクタ
		*=======================================*/

		/// <summary>プリンタからの応答を解析した結果を元に状態通知クラスを生成する。</summary>
		/// <param name="iResponseType">(I)通知種類</param>
		/// <param name="iResponse">(I)プリンタからの応答</param>
		public PrinterResponseEvent(int iResponseType, int iResponse)
		{
			// int payload; GetResetCounter returns 0 for events built by this constructor.
			m_iResponseObjectType =  PrinterIOConst.PTR_INPUT_TYPE_INT;
			m_iResponseType = iResponseType;
			m_iResponse = iResponse;
		}
		
		/// <summary>プリンタからの応答を解析した結果を元に状態通知クラスを生成する。</summary>
		/// <param name="iResponseType">(I)通知種類</param>
		/// <param name="iResponse">(I)プリンタからの応答</param>
		/// <param name="iResetCounter">(I)プリント回数(リセットカウンタ)</param>
		public PrinterResponseEvent(int iResponseType, int iResponse, int iResetCounter)
		{
			// The only constructor that sets the reset counter.
			m_iResponseObjectType =  PrinterIOConst.PTR_INPUT_TYPE_INT;
			m_iResponseType = iResponseType;
			m_iResponse = iResponse;
			m_iResetCounter = iResetCounter;
		}
		
		/// <summary>プリンタからの応答を解析した結果を元に状態通知クラスを生成する。</summary>
		/// <param name="iResponseType">(I)通知種類</param>
		/// <param name="byResponse">(I)プリンタからの応答</param>
		public PrinterResponseEvent(int iResponseType, byte byResponse)
		{
			// Byte payload, read with GetResponseByte.
			m_iResponseObjectType =  PrinterIOConst.PTR_INPUT_TYPE_BYTE;
			m_iResponseType = iResponseType;
			m_byResponse = byResponse;
		}
		
		/// <summary>プリンタからの応答を解析した結果を元に状態通知クラスを生成する。</summary>
		/// <param name="iResponseType">(I)通知種類</param>
		/// <param name="abyResponse">(I)プリンタからの応答</param>
		public PrinterResponseEvent(int iResponseType, byte[] abyResponse)
		{
			// Stores the caller's array itself, so a null argument replaces the empty default.
			m_iResponseObjectType =  PrinterIOConst.PTR_INPUT_TYPE_BYTEARRAY;
			m_iResponseType = iResponseType;
			m_abyResponse = abyResponse;
		}
		
		/// <summary>プリンタからの応答を解析した結果を元に状態通知クラスを生成する。</summary>
		/// <param name="iResponseType">(I)通知種類</param>
		/// <param name="strResponse">(I)プリンタからの応答</param>
		public PrinterResponseEvent(int iResponseType, System.String strResponse)
		{
			// String payload; a null argument replaces the empty default.
			m_iResponseObjectType =  PrinterIOConst.PTR_INPUT_TYPE_STRING;
			m_iResponseType = iResponseType;
			m_strResponse = strResponse;
		}
		
		/// <summary>プリンタからの応答を解析した結果を元に状態通知クラスを生成する。</summary>
		/// <param name="iResponseType">(I)通知種類</param>
		/// <param name="abyResponse">(I)プリンタからの応答</param>
		/// <param name="iInputError">(I)リクエスト入力結果</param>
		public PrinterResponseEvent(int iResponseType, byte[] abyResponse, int iInputError)
		{
			// Also records the input result; other constructors leave it 0, the value of
			// PTR_INPUT_DATA_SUCCESS.
			m_iResponseObjectType =  PrinterIOConst.PTR_INPUT_TYPE_BYTEARRAY;
			m_iResponseType = iResponseType;
			m_abyResponse = abyResponse;
			m_iInputError = iInputError;
		}
		/// <summary>応答の種別を返す</summary>
		/// <returns>応答の種別を返す</returns>
		public virtual int GetResponseType()
		{
			return m_iResponseType;
		}
		
		/// <summary>応答のオブジェクトタイプを返す</summary>
		/// <returns>応答のオブジェクトタイプを返す</returns>
		public virtual int GetResponseObjectType()
		{
			// Compare with the PTR_INPUT_TYPE_* values to choose the getter to read.
			return m_iResponseObjectType;
		}
		
		/// <summary>応答の識別値を返す</summary>
		/// <returns>応答の識別値を返す</returns>
		public virtual int GetResponseInt()
		{
			return m_iResponse;
		}
		
		/// <summary>応答の1byteのデータを返す</summary>
		/// <returns>応答の1byteのデータを返す</returns>
		public virtual byte GetResponseByte()
		{
			return m_byResponse;
		}
		
		/// <summary>応答のbyte配列のデータを返す</summary>
		/// <returns>応答のbyte配列のデータを返す</returns>
		public virtual byte[] GetResponseByteArray()
		{
			// Returns the stored array itself, so changes a caller makes show up in this event.
			return this.m_abyResponse;
		}
		
		/// <summary>応答のString型データを返す</summary>
		/// <returns>応答のString型データを返す</returns>
		public virtual System.String GetResponseString()
		{
			return m_strResponse;
		}
		
		/// <summary>プリント回数(リセットカウンタ)を返す</summary>
		/// <returns>プリント回数(リセットカウンタ)を返す</returns>
		public virtual int GetResetCounter()
		{
			return m_iResetCounter;
		}
		
		/// <summary>リクエスト入力結果を返す</summary>
		/// <returns>リクエスト入力結果を返す</returns>
		public virtual int GetInputError()
		{
			return m_iInputError;
		}

        /*========================================
         * メンバ変数
         *=======================================*/

        // 応答のタイプ
        private int m_iResponseType;

        // 応答情報のタイプ
        private int m_iResponseObjectType;

        /// <summary>
        /// Meaningful only with the int type tag; otherwise it stays 0.
        /// </summary>
        private int m_iResponse;

        private byte m_byResponse;

        /// <summary>
        /// The empty default means events without array data return an empty array, not null.
        /// </summary>
        private byte[] m_abyResponse = new byte[0];

        /// <summary>
        /// The empty default means events without string data return "", not null.
        /// </summary>
        private System.String m_strResponse = "";

        /// <summary>
        /// Set only by the three-argument int constructor.
        /// </summary>
        private int m_iResetCounter;
        /// <summary>
        /// Set only by the byte-array constructor that takes an input result.
        /// </summary>
        private int m_iInputError;
    }
}
