/*
 * Carries a block of received bytes to asynchronous receive-event handlers. The constructor copies
 * the first iLength bytes into a new array, so the caller's receive buffer can be reused right
 * away. GetData and GetLength return that copy and its length.
 */
using System;

namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>非同期受信イベントに渡すデータ(受信データ格納バッファ)を保持するクラスです。</summary>
    public class CommDataEvent : EventArgs
    {
        private byte[] m_abyData = null;
        private int m_iLength = 0;

        /// <summary>非同期受信イベントに受信データを設定するコンストラクタです。</summary>
        /// <param name="abyData">受信したデータを指定します。</param>
        /// <param name="iLength">受信したデータのサイズ(バイト単位)を指定します。</param>
        /// <param name="objSource">通信オブジェクトのインスタンスを指定します。</param>
        public CommDataEvent(byte[] abyData, int iLength, System.Object objSource)
        {
            m_iLength = iLength;
            m_abyData = new byte[iLength];
            // An iLength larger than abyData.Length makes Array.Copy throw, and an iLength of 0
            // gives an empty array.
            Array.Copy(abyData, 0, m_abyData, 0, iLength);
        }

        /// <summary>受信したデータを取得します。</summary>
        /// <returns>受信したデータを返します。</returns>
        public virtual byte[] GetData()
        {
            return m_abyData;
        }

        /// <summary>受信したデータのサイズを取得します。</summary>
        /// <returns>受信したデータのサイズ(バイト単位)を返します。</returns>
        public virtual int GetLength()
        {
            return m_iLength;
        }
    }
}
