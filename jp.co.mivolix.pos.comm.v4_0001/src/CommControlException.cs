/*
 * Carries a numeric error code along with the message when a port operation fails.
 * CommonPortIO.ThrowCommException builds it from a code and a text, and callers read the code back
 * with GetErrorCode. The public constants are further names for error codes. Most of them take
 * their value straight from CommControlConst, so a comparison using either name gives the same
 * result.
 */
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
        /// Several names share one value. COMM_ERR_CREATE_OBJECT and EPTRN_CANNOT_CREATE are both
        /// PORT_ERROR_INIT_INFO (7), and COMM_ERR_BADPARAM and EPTRN_ARGUMENT_ILLEGAL are both
        /// PORT_ERROR_PARAM (8). One switch statement cannot use both names of a pair as case
        /// labels.
        /// </summary>
        public const int COMM_ERR_NOT_INITIALIZED = CommControlConst.PORT_ERROR_NOT_INITIALIZED;
        public const int COMM_ERR_BADPARAM = CommControlConst.PORT_ERROR_PARAM;
        public const int COMM_ERR_CREATE_OBJECT = CommControlConst.PORT_ERROR_INIT_INFO;
        public const int COMM_ERR_POWER_OFF = CommControlConst.PORT_ERROR_POWEROFF;
        public const int COMM_ERR_ILLEGAL = CommControlConst.PORT_ERROR_ILLEGAL;
        /// <summary>
        /// These four codes, 30 to 33, have no counterpart in CommControlConst and do not overlap
        /// its error codes, which end at 21.
        /// </summary>
        public const int COMM_ERR_OFFLINE = 30;
        public const int COMM_ERR_POWER_STANDBY = 31;
        public const int ENPC_RESPONSE_INCORRECT = 32;
        public const int PRE_CONNECTION = 33;
        public const int EPTRN_NOTOPENED = CommControlConst.PORT_ERROR_NOT_OPEN;
        public const int EPTRN_NO_EXCLUSIVE = CommControlConst.PORT_ERROR_PORTUSED;
        public const int EPTRN_CANNOT_CREATE = CommControlConst.PORT_ERROR_INIT_INFO;
        public const int EPTRN_ARGUMENT_ILLEGAL = CommControlConst.PORT_ERROR_PARAM;
        public const int EPTRN_NOT_SUPPORT = CommControlConst.PORT_ERROR_NOTSUPPORT;
        /// <summary>
        /// EPTRN_NOT_SUPPORT and EPTRN_NOT_SUPPORTED are the same value, PORT_ERROR_NOTSUPPORT (9).
        /// </summary>
        public const int EPTRN_NOT_SUPPORTED = CommControlConst.PORT_ERROR_NOTSUPPORT;
        public const int EPTRN_PORT_ALREADY_OPEN = CommControlConst.PORT_ERROR_ALREADYOPEN;
        public const int EPTRN_POWER_OFF = CommControlConst.PORT_ERROR_POWEROFF;
        public const int EPTRN_PROCESS_FAILED = CommControlConst.PORT_ERROR_FAILURE;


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
            m_iErrorCode = iError;
        }

        /// <summary>
        /// エラー番号を返します。
        /// </summary>
        /// <returns>エラー番号</returns>
        public virtual int GetErrorCode() {
            return m_iErrorCode;
        }

        /// <summary>
        /// エラー番号に対応したメッセージを取得します。
        /// </summary>
        /// <returns>エラー番号に対応したメッセージ</returns>
        public virtual String GetMessage() {
            return this.Message;
        }
    }
}
