using System;

namespace jp.co.mivolix.pos.comm.v4_0001 {

    /// <summary>
    /// データイベント時 イベント引数の情報を格納するクラスです。
    /// </summary>
    public class CommDataEvent : System.EventArgs {
        //受信したデータです。
        private byte[] m_abyData = null;
        //受信したデータが格納されているバイト数です。
        private int m_iLength = 0;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="abyData">受信したデータ</param>
        /// <param name="iLength">格納されているバイト数</param>
        /// <param name="objSource">データを受信したポートオブジェクト</param>
        public CommDataEvent(byte[] abyData,  int iLength, Object objSource) {
            
            // The data is copied into a private array so that a later reuse of the receiver's
            // buffer cannot change what event handlers see. objSource is not stored.
            m_iLength = iLength;
            // A negative iLength fails here, at allocation.
            m_abyData = new byte[iLength];
            // iLength must not exceed abyData.Length, or Array.Copy throws. A null abyData also
            // throws. Only the first iLength bytes are kept.
            Array.Copy(abyData, 0, m_abyData, 0, iLength);
        }

        /// <summary>
        /// 受信したデータを取得します。
        /// </summary>
        /// <returns>受信したデータ</returns>
        public virtual byte[] GetData() {
            return m_abyData;
        }

        /// <summary>
        /// 受信したデータの長さを取得します。
        /// </summary>
        /// <returns>受信したデータの長さ</returns>
        public virtual int GetLength() {
            return m_iLength;
        }
    }

}
