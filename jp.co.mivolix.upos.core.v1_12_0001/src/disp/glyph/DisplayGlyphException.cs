/*
 * Exception that carries an integer UPOS error code next to its message. The two-argument
 * constructor stores the code and passes the message to Exception. The one-argument form passes an
 * empty message instead. GetErrorCode and GetMessage hand both back unchanged.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.disp.glyph
{
    using System;

    /// <summary>
    /// 現在のＵＰＯＳエラーで表しきれない場合の例外
    /// </summary>
    public class DisplayGlyphException : Exception
    {
        #region プロパティ
        protected int m_iErrorCode;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iError">ＵＰＯＳエラー</param>
        public DisplayGlyphException(int iError) : this(iError, "")
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iError">ＵＰＯＳエラー</param>
        /// <param name="strMessage">エラーメッセージ</param>
        public DisplayGlyphException(int iError, string strMessage) : base(strMessage)
        {
            // Any int is stored as given, with no range check; GetErrorCode returns exactly this
            // value.
            m_iErrorCode = iError;
        }

        #endregion

        #region メソッド
        /// <summary>
        /// UPOSの例外番号の取得
        /// </summary>
        /// <returns>ＵＰＯＳエラー</returns>
        public virtual int GetErrorCode()
        {
            return m_iErrorCode;
        }

        /// <summary>
        /// <para>getMessageメソッド</para>
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        public virtual string GetMessage()
        {
            return Message;
        }
        #endregion

    }
}
