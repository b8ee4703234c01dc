// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/glyph/DisplayGlyphException.cs).
using System;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.glyph
{
	/// <summary>
	/// DisplayGlyphで発生する例外を表すクラスです。
	/// </summary>
	public class DisplayGlyphException : Exception
	{

		/// <summary>
		/// エラーコードを保持します。
		/// </summary>
		protected int m_iErrorCode;

		/// <summary>
		/// エラーコードを指定して、<see cref="DisplayGlyphException"/>クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="iError">問題をあらわすエラーコード</param>
		public DisplayGlyphException(int iError) : this(iError, "")
		{
		}

		/// <summary>
		/// エラーコードとメッセージを指定して、<see cref="DisplayGlyphException"/>クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="iError">問題をあらわすエラーコード</param>
		/// <param name="strMessage">エラーメッセージ</param>
		public DisplayGlyphException(int iError, System.String strMessage) : base(strMessage)
		{
			// The error code is kept separately from the message so callers can branch on it. 1
			// means not initialized and 2 means the registry is full.
			m_iErrorCode = iError;
		}

		/// <summary>
		/// エラーコードを取得します。
		/// </summary>
		/// <returns>エラーコード</returns>
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}

		/// <summary>
		/// メッセージを取得します。
		/// </summary>
		/// <returns>メッセージ</returns>
		public virtual System.String GetMessage()
		{
			// Returns the base exception message, which is empty when only a code was given.
			return this.Message;
		}
	}
}
