using System;
namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>通信データキュー(<see cref="DataQueue"/>クラス)に入る送信データを保持するクラスです。<br />
    /// このオブジェクトは、<c>IDやバイト列データなど</c>から構成されます。</summary>
    public class WriteData
    {
        private byte[] m_abyData = null;
        private int m_iLength = 0;
        /// <summary>
        /// 10 is both the default and the floor that GetMaxOutputSize applies.
        /// </summary>
        private int m_iMaxOutputSize = 10;
        private int m_iID = 0;
        private int m_iFlow = 0;
        private int m_iTimeout = 0;
        private System.Object m_objSender = null;

        /// <summary>通信データキューに送信データを設定するコンストラクタです。</summary>
        /// <param name="abyData">送信するデータを指定します。</param>
        /// <param name="iLength">送信するデータのサイズ(バイト単位)を指定します。<br />
        /// <c>指定されたサイズ</c>で送信データを形成します。</param>
        /// <param name="iFlow">送信データの種類を指定します。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.FLOW_ONLINE"/> ： オンライン送信データを表示します。</item>
        ///   <item><see cref="PortControl.FLOW_RECEIPT"/> ： レシード送信データを表示します。</item>
        ///   <item><see cref="PortControl.FLOW_JOURNAL"/> ： ジャーナル送信データを表示します。</item>
        ///   <item><see cref="PortControl.FLOW_SLIP"/> ： スリップ送信データを表示します。</item>
        /// </list></param>
        /// <param name="iID">送信IDを指定します。</param>
        /// <param name="iTimeout">送信データのタイムアウトの値(ミリ秒単位)を指定します。</param>
        /// <param name="objSender">要求元オブジェクトを指定します。</param>
        public WriteData(byte[] abyData, int iLength, int iFlow, int iID, int iTimeout, System.Object objSender)
        {
            // The data is copied, so the queued item does not change if the caller reuses its
            // buffer. iLength must be within abyData.
            m_abyData = new byte[iLength];
            Array.Copy(abyData, 0, m_abyData, 0, iLength);
            m_iLength = iLength;
            m_iFlow = iFlow;
            m_iID = iID;
            m_iTimeout = iTimeout;
            m_objSender = objSender;
        }

        /// <summary>通信データキューに送信データを設定するコンストラクタです。</summary>
        /// <param name="abyData">送信するデータを指定します。</param>
        /// <param name="iLength">送信するデータのサイズ(バイト単位)を指定します。<br />
        /// <c>指定されたサイズ</c>で送信データを形成します。</param>
        /// <param name="iOutputMaxSize">送信する最大サイズ(バイト単位)を指定します。</param>
        /// <param name="iFlow">送信データの種類を指定します。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.FLOW_ONLINE"/> ： オンライン送信データを表示します。</item>
        ///   <item><see cref="PortControl.FLOW_RECEIPT"/> ： レシード送信データを表示します。</item>
        ///   <item><see cref="PortControl.FLOW_JOURNAL"/> ： ジャーナル送信データを表示します。</item>
        ///   <item><see cref="PortControl.FLOW_SLIP"/> ： スリップ送信データを表示します。</item>
        /// </list></param>
        /// <param name="iID">送信IDを指定します。</param>
        /// <param name="iTimeout">送信データのタイムアウトの値(ミリ秒単位)を指定します。</param>
        /// <param name="objSender">要求元オブジェクトを指定します。</param>
        public WriteData(byte[] abyData, int iLength, int iOutputMaxSize, int iFlow, int iID, int iTimeout, System.Object objSender)
        {
            // Same as the other constructor, but also stores a maximum size that is clamped only
            // when it is read.
            m_abyData = new byte[iLength];
            Array.Copy(abyData, 0, m_abyData, 0, iLength);
            m_iLength = iLength;
            m_iMaxOutputSize = iOutputMaxSize;
            m_iFlow = iFlow;
            m_iID = iID;
            m_iTimeout = iTimeout;
            m_objSender = objSender;
        }

        /// <summary>送信データを取得します。</summary>
        /// <returns>送信データが格納されているバイト列データを返します。</returns>
        public virtual byte[] GetData()
        {
            return m_abyData;
        }

        /// <summary>送信データのサイズを取得します。</summary>
        /// <returns>送信したデータのサイズ(バイト単位)を返します。</returns>
        public virtual int GetLength()
        {
            return m_iLength;
        }

        /// <summary>送信IDを取得します。</summary>
        /// <returns>送信IDを返します。</returns>
        public virtual int GetID()
        {
            return m_iID;
        }

        /// <summary>送信データの種類を取得します。</summary>
        /// <returns>送信の種類を返します。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.FLOW_ONLINE"/> ： オンライン送信データを示します。</item>
        ///   <item><see cref="PortControl.FLOW_RECEIPT"/> ： レシード送信データを示します。</item>
        ///   <item><see cref="PortControl.FLOW_JOURNAL"/> ： ジャーナル送信データを示します。</item>
        ///   <item><see cref="PortControl.FLOW_SLIP"/> ： スリップ送信データを示します。</item>
        /// </list></returns>
        public virtual int GetFlow()
        {
            return m_iFlow;
        }

        /// <summary>送信データのタイムアウトの値(ミリ秒単位)を取得します。</summary>
        /// <returns>送信したデータのタイムアウトの値(ミリ秒単位)を返します。</returns>
        public virtual int GetTimeout()
        {
            return m_iTimeout;
        }

        /// <summary>通信オブジェクトのインスタンスを取得します。</summary>
        /// <returns>要求元オブジェクトを返します。</returns>
        public virtual System.Object GetSenderObject()
        {
            return m_objSender;
        }

        /// <summary>送信する最大サイズを取得します。</summary>
        /// <returns>送信する最大サイズ(バイト単位)を返します。
        /// 10未満の場合は10に補正されます。</returns>
        public virtual int GetMaxOutputSize()
        {
            // The stored value itself is raised to 10, so any later read also returns at least 10.
            if (m_iMaxOutputSize < 10)
            {
                m_iMaxOutputSize = 10;
            }
            return m_iMaxOutputSize;
        }
    }
}
