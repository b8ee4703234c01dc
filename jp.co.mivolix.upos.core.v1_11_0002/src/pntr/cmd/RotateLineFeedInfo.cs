namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
    /// 縦向き印字の情報クラス<br />
    /// 改行時の印字位置、印字済み幅、作成中の紙片の長さに関する情報を保持する。
	/// </summary>
    public class RotateLineFeedInfo
    {
        /// <summary>
        /// 進行方向座標
        /// </summary>
        private int m_iAboveBaseLineDots = 21;
        /// <summary>
        /// 初期ベースライン座標
        /// </summary>
        private int m_iInitialBaseLineDots = 21;
        /// <summary>
        /// 幅方向座標
        /// </summary>
        private int m_iWidthCursor;
        /// <summary>
        /// 改行幅[dot]
        /// </summary>
        private int m_iLineFeedDots;
        /// <summary>
        /// ベースライン最大値[dot]
        /// </summary>
        private int m_iMaxCharHeightDots;
        /// <summary>
        /// ベースラインの追加分[dot]
        /// </summary>
        private int m_iAddedBelowBaseLineDots;

        #region アクセサ
        /// <summary>
        /// 進行方向座標を返す
        /// </summary>
        /// <returns>進行方向座標を返す</returns>
        public virtual int GetWidthCursor()
        {
            return m_iWidthCursor;
        }
        /// <summary>
        /// 進行方向座標を設定する
        /// </summary>
        /// <param name="iWidthCursor">進行方向座標</param>
        public virtual void SetWidthCursor(int iWidthCursor)
        {
            m_iWidthCursor = iWidthCursor;
        }
        /// <summary>
        /// 改行幅[dot]を返す
        /// </summary>
        /// <returns>改行幅[dot]を返す</returns>
        public virtual int GetLineFeedDots()
        {
            return m_iLineFeedDots;
        }
        /// <summary>
        /// 改行幅[dot]を設定する
        /// </summary>
        /// <param name="iLineFeedDots">改行幅[dot]</param>
        public virtual void SetLineFeedDots(int iLineFeedDots)
        {
            m_iLineFeedDots = iLineFeedDots;
        }
        /// <summary>
        /// ベースライン最大値[dot]を返す
        /// </summary>
        /// <returns>ベースライン最大値[dot]を返す</returns>
        public virtual int GetMaxCharHeightDots()
        {
            return m_iMaxCharHeightDots;
        }
        /// <summary>
        /// ベースライン最大値[dot]を設定する
        /// </summary>
        /// <param name="iMaxCharHeightDots">ベースライン最大値[dot]</param>
        public virtual void SetMaxCharHeightDots(int iMaxCharHeightDots)
        {
            m_iMaxCharHeightDots = iMaxCharHeightDots;
        }
        /// <summary>
        /// ベースラインの追加分[dot]を返す
        /// </summary>
        /// <returns>ベースラインの追加分[dot]を返す</returns>
        public virtual int GetAddedBelowBaseLineDots()
        {
            return m_iAddedBelowBaseLineDots;
        }
        /// <summary>
        /// ベースラインの追加分[dot]を設定する
        /// </summary>
        /// <param name="iAddedBelowBaseLineDots">ベースラインの追加分[dot]</param>
        public virtual void SetAddedBelowBaseLineDots(int iAddedBelowBaseLineDots)
        {
            m_iAddedBelowBaseLineDots = iAddedBelowBaseLineDots;
        }
        /// <summary>
        /// 進行方向座標を返す
        /// </summary>
        /// <returns>進行方向座標を返す</returns>
        public virtual int GetAboveBaseLineDots()
        {
            return m_iAboveBaseLineDots;
        }
        /// <summary>
        /// 進行方向座標を設定する
        /// </summary>
        /// <param name="iAboveBaseLineDots">進行方向座標</param>
        public virtual void SetAboveBaseLineDots(int iAboveBaseLineDots)
        {
            m_iAboveBaseLineDots = iAboveBaseLineDots;
        }
        /// <summary>
        /// 初期ベースライン座標を返す
        /// </summary>
        /// <returns>初期ベースライン座標を返す</returns>
        public virtual int GetInitialBaseLineDots()
        {
            return m_iInitialBaseLineDots;
        }
        /// <summary>
        /// 初期ベースライン座標を設定する
        /// </summary>
        /// <param name="iInitialBaseLineDots">初期ベースライン座標</param>
        public virtual void SetInitialBaseLineDots(int iInitialBaseLineDots)
        {
            m_iInitialBaseLineDots = iInitialBaseLineDots;
        }
        #endregion
    }
}
