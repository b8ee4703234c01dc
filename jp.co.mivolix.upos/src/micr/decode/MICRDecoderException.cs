using System;

namespace jp.co.mivolix.upos.micr.decode
{
	/// <summary>
	/// 解析時のエラー
	/// </summary>
	public class MICRDecoderException : Exception
	{
		/// <summary>
		/// エラーコードの取得
		/// </summary>
		public virtual int GetErrorCode()
		{
			// One of the ERROR_ values in MICRDecoderConst: 1 for a digit error, 2 for a bad
			// argument, 3 for bad data.
			return m_iErrorCode;
		}
		private int m_iErrorCode;

		/// <summary>
		/// エラーコードを指定して生成します
		/// </summary>
		public MICRDecoderException(int iErrorCode) : this(iErrorCode, "") {
		}

		/// <summary>
		/// エラーコードとメッセージを指定して生成します
		/// </summary>
		public MICRDecoderException(int iErrorCode, string strMessage):base(strMessage)
		{
			// The code is kept apart from the message so that callers can branch on it without
			// parsing any text.
			m_iErrorCode = iErrorCode;
		}
	}
}
