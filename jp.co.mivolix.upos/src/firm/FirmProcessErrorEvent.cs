// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/firm/FirmProcessErrorEvent.cs).
using System;

namespace jp.co.mivolix.upos.firm
{
    /// <summary>
    /// ファームウェア処理エラーイベントクラス
    /// </summary>
    [Serializable]
    public class FirmProcessErrorEvent : EventArgs
    {
        #region メンバ

        /// <summary>
        /// エラー状態。詳細は、UPOS仕様書参照。
        /// </summary>
        protected internal int m_iErrorCode;

        /// <summary>
        /// エラー状態の拡張理由。詳細は、UPOS仕様書参照。
        /// </summary>
        protected internal int m_iErrorCodeExtended;

        #endregion

        /// <summary>
        /// ファームウェア処理エラーイベントのコンストラクタ
        /// </summary>
        /// <param name="iErrorCode"> エラー状態。詳細は、UPOS仕様書参照。</param>
        /// <param name="iErrorCodextended">エラー状態の拡張理由。 詳細は、UPOS仕様書参照。</param>
        /// <param name="objSource">アプリケーションの識別子。</param>
        public FirmProcessErrorEvent(int iErrorCode, int iErrorCodextended, Object objSource)
        {
            m_iErrorCode = iErrorCode;
            m_iErrorCodeExtended = iErrorCodextended;
        }

        #region アクセサ

        /// <summary>
        /// エラーを返します。
        /// </summary>
        /// <returns>エラー状態</returns>
        public virtual int GetErrorCode()
        {
            return m_iErrorCode;
        }

        /// <summary>
        /// エラーの拡張理由を返します。
        /// </summary>
        /// <returns>エラー状態の拡張理由。</returns>
        public virtual int GetErrorCodeExtended()
        {
            return m_iErrorCodeExtended;
        }

        #endregion
    }
}
