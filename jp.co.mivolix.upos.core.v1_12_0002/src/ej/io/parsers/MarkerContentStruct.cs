using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
{
    /// <summary>
    /// マーカー・データコマンド保存用構造体
    /// </summary>
    public class MarkerContentStruct
    {  
        /// <summary>
        /// マーカー名称
        /// </summary>
        protected string m_MarkerName = "";

        /// <summary>
        /// ログ番号
        /// </summary>
        protected int m_LogNumber;

        /// <summary>
        /// マーカーポジション
        /// </summary>
        protected long m_MarkerPosition;


        /// <summary>
        /// マーカー名称設定
        /// </summary>
        /// <param name="markerName">マーカー名称</param>
        public virtual void SetMarkerName(string markerName)
        {
            // A null name is stored as given. The field starts as an empty string.
            this.m_MarkerName = markerName;
        }


        /// <summary>
        /// マーカー名称取得
        /// </summary>
        /// <returns>マーカー名称</returns>
        public virtual string GetMarkerName()
        {
            return this.m_MarkerName;
        }


        /// <summary>
        /// ログ番号設定
        /// </summary>
        /// <param name="logNumber">ログ番号</param>
        public virtual void SetLogNumber(int logNumber)
        {
            this.m_LogNumber = logNumber;
        }


        /// <summary>
        /// ログ番号取得
        /// </summary>
        /// <returns>ログ番号</returns>
        public virtual int GetLogNumber()
        {
            return this.m_LogNumber;
        }


        /// <summary>
        /// マーカーポジション設定
        /// </summary>
        /// <param name="markerPosition">マーカーポジション</param>
        public virtual void SetMarkerPosition(long markerPosition)
        {
            // The position is a long, so it can address offsets past the int range.
            this.m_MarkerPosition = markerPosition;
        }


        /// <summary>
        /// マーカーポジション取得
        /// </summary>
        /// <returns>マーカーポジション</returns>
        public virtual long GetMarkerPosition()
        {
            return this.m_MarkerPosition;
        }
    }
}
