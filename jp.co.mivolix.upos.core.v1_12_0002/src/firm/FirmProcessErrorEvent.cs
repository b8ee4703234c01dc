/*
 * Carries a firmware command error code and an extended error code as event arguments: the
 * constructor stores both, and the two getters return them unchanged.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.firm {
	
	using System;

    /// <summary>
    /// Serializable lets these arguments be serialized along with the two stored codes.
    /// </summary>
    [Serializable]
    public class FirmProcessErrorEvent : System.EventArgs
    {
        /// <summary>
        /// Set only by the constructor and returned by GetErrorCode.
        /// </summary>
        protected internal int m_iErrorCode;
        protected internal int m_iErrorCodeExtended;

        /// <summary>ファームコマンドエラーイベント発生時に実行する処理</summary>
        /// <param name="iErrorCode">エラーコード</param>
        /// <param name="iErrorCodextended">拡張エラーコード</param>
        /// <param name="objSource">ソース</param>
        public FirmProcessErrorEvent(int iErrorCode, int iErrorCodextended, object objSource)
        {
            m_iErrorCode = iErrorCode;
            m_iErrorCodeExtended = iErrorCodextended;
        }

        /// <summary>ファームコマンドエラーコード取得</summary>
        /// <returns>ファームコマンドエラーコード</returns>
        public virtual int GetErrorCode()
        {
            return m_iErrorCode;
        }

        /// <summary>ファームコマンド拡張エラーコード取得</summary>
        /// <returns>ファームコマンド拡張エラーコード</returns>
        public virtual int GetErrorCodeExtended()
        {
            return m_iErrorCodeExtended;
        }
    }
}
