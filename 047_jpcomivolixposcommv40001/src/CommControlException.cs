using System;

namespace jp.co.mivolix.pos.comm.v4_0001 {
    /// <summary>
    /// 通信制御クラスの例外クラスです。
    /// </summary>
    public class CommControlException : System.Exception {

        /// <summary>
        /// エラー番号です。
        /// </summary>
        private int m_iErrorCode = 0;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="iError">エラー番号</param>
        public CommControlException(int iError) : this(iError, "") {
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="iError">リターンコード</param>
        /// <param name="strMessage">エラーメッセージ</param>
        public CommControlException(int iError, String strMessage) : base(strMessage) {
            // The code is stored as given and is not checked against the error constants. Callers
            // branch on it, not on the message text.
            m_iErrorCode = iError;
        }

        /// <summary>
        /// エラー番号を返します。
        /// </summary>
        /// <returns>エラー番号</returns>
        public virtual int GetErrorCode() {
            // This returns the number passed to the constructor. The one-argument constructor
            // leaves the message empty.
            return m_iErrorCode;
        }

        /// <summary>
        /// エラー番号に対応したメッセージを取得します。
        /// </summary>
        /// <returns>エラー番号に対応したメッセージ</returns>
        public virtual String GetMessage() {
            // This is the same as Message. The text comes from whoever threw the exception, for
            // example GetErrorCodeString in the port classes.
            return this.Message;
        }
    }
}
