using System;

namespace jp.co.mivolix.upos.core.v1_14_0001m.micr.decode
{
	/// <summary>
	/// MICRデコーダのエラー情報を管理するクラスです。
	/// </summary>
	public class MICRDecoderException:System.Exception
	{
		/// <summary>
		/// エラーコード
		/// </summary>
		private int m_iErrorCode;

		/// <summary>
		/// エラーコードを返す。
		/// </summary>
		/// <returns> エラーコード値
		/// </returns>
		public virtual int GetErrorCode()
		{
			// The code is one of the MICRDecoderConst error values: 1 for a check digit error, 2
			// for a parameter error, 3 for a data error.
			return m_iErrorCode;
		}

		/// <summary>
		/// エラー情報クラスの初期化を行います。
		/// </summary>
		/// <param name="iErrorCode">
		/// エラーコード
		/// </param>
		public MICRDecoderException(int iErrorCode):this(iErrorCode, "")
		{
		}

		/// <summary>
		/// エラー情報クラスの初期化を行います。
		/// </summary>
		/// <param name="iErrorCode">
		/// エラーコード
		/// </param>
		/// <param name="strMessage">
		/// エラーメッセージ
		/// </param>
		public MICRDecoderException(int iErrorCode, string strMessage):base(strMessage)
		{
			// The one-argument constructor passes "" as the message, so only the code identifies
			// the error.
			m_iErrorCode = iErrorCode;
		}
	}
}
