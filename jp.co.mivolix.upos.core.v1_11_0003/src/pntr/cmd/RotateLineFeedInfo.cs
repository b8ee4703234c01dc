namespace jp.co.mivolix.upos.core.v1_11_0003.pntr.cmd
{
    /// <summary>
    /// 90 degrees clockwise rotate print 1 row printing information [RotateLineFeedInfo]
    /// </summary>
    public class RotateLineFeedInfo
    {
        
        #region internal variable [行送り幅]
        
        /// <summary>
        /// Set and read back unchanged; the class does no checks, so negative or zero dot counts
        /// pass through as given.
        /// </summary>
        private int m_iWidthCursor;

        #endregion
        #region internal variable [行送量]
        
        private int m_iLineFeedDots;

        #endregion
        #region 内部変数 [①最大文字高さ]
        
        /// <summary>
        /// Starts at zero; it stays zero until a caller records the tallest character height for
        /// the row.
        /// </summary>
        private int m_iMaxCharHeightDots;

        #endregion
        #region 内部変数 [ルビ・正下線と文字の重なり分]
        
        /// <summary>
        /// Starts at zero, so a row with no ruby or underline adds nothing below the baseline.
        /// </summary>
        private int m_iAddedBelowBaseLineDots;

        #endregion
        #region 内部変数 [②ベースラインより上]
        
        /// <summary>
        /// Starts at 21 dots rather than zero, so a line whose height above the baseline is never
        /// set still reserves 21 dots.
        /// </summary>
        private int m_iAboveBaseLineDots = 21;

        #endregion
        #region 内部変数 [ライン初期のベースラインバック量]
        
        /// <summary>
        /// Also starts at 21 dots, matching the default height above the baseline, so both values
        /// agree until a caller changes one of them.
        /// </summary>
        private int m_iInitialBaseLineDots = 21;

        #endregion

        #region 行送り幅

		/// <summary>
		/// Acquiring processing of line-feeds
		/// </summary>
		/// <returns>Value of line-feed dot numbers</returns>
		public virtual int GetWidthCursor()
        {
			return m_iWidthCursor;
        }

		/// <summary>
		/// Setup processing of the line-feed
		/// </summary>
		/// <param name="iWidthCursor">Line-feed setting value (dot number)</returns>
		public virtual void SetWidthCursor(int iWidthCursor)
        {
			m_iWidthCursor = iWidthCursor;
        }
        #endregion

        #region 行送量

		/// <summary>
		/// Acquiring processing of the line-space 
		/// </summary>
		/// <returns>Value of the line-space dot numbers</returns>
		public virtual int GetLineFeedDots()
        {
            return m_iLineFeedDots;
        }

		/// <summary>
		/// Setup processing of the line-space
		/// </summary>
		/// <param name="iLineFeedDots">Line-space setting value (dot number)</returns>
		public virtual void SetLineFeedDots(int iLineFeedDots)
        {
            m_iLineFeedDots = iLineFeedDots;
        }

        #endregion

        #region 最大文字高さ

		/// <summary>
		/// Acquiring MAX text height of the 1 row
		/// </summary>
		/// <returns>Text height (dot number)</returns>
		public virtual int GetMaxCharHeightDots()
        {
            return m_iMaxCharHeightDots;
        }

		/// <summary>
		/// Setup processing of the text height
		/// </summary>
		/// <param name="iMaxCharHeightDots">Text height setting value (dot number)</returns>
		public virtual void SetMaxCharHeightDots(int iMaxCharHeightDots)
        {
            m_iMaxCharHeightDots = iMaxCharHeightDots;
        }

        #endregion

        #region ルビ・正下線と文字の重なり分

		/// <summary>
		/// Acquiring section that overlap between the section that rubi is printed and text
		/// </summary>
		/// <returns>Overlap section of the section that rubi is printed and text (dot number)</returns>
		public virtual int GetAddedBelowBaseLineDots()
        {
			return m_iAddedBelowBaseLineDots;
        }

		/// <summary>
		/// Setup processing of the 2 texts overlap section
		/// </summary>
		/// <param name="iAddedBelowBaseLineDots">Setting value of the 2 texts overlap section (dot number)</returns>
		public virtual void SetAddedBelowBaseLineDots(int iAddedBelowBaseLineDots)
        {
			m_iAddedBelowBaseLineDots = iAddedBelowBaseLineDots;
        }

        #endregion

        #region ベースラインより上

		/// <summary>
		/// Acquiring above of the base line
		/// </summary>
		/// <returns>Dot number above the base line</returns>
		public virtual int GetAboveBaseLineDots()
        {
			return m_iAboveBaseLineDots;
        }

		/// <summary>
		/// Setup processing of the distance from base line
		/// </summary>
		/// <param name="iAboveBaseLineDots">Setup value of the distance from base line (dot number)</param>
		public virtual void SetAboveBaseLineDots(int iAboveBaseLineDots)
        {
			// Overwrites the 21-dot default; it is not kept in step with the initial baseline
			// value, which has to be set on its own.
			m_iAboveBaseLineDots = iAboveBaseLineDots;
        }

        #endregion

        #region ライン初期のベースラインバック量

		/// <summary>
		/// Acquiring of the base line back voluume in the line initial status
		/// </summary>
		/// <returns>Dot number of the base line back voluume</returns>
		public virtual int GetInitialBaseLineDots()
        {
			return m_iInitialBaseLineDots;
        }

		/// <summary>
		/// Setup processing of the base line back voluume
		/// </summary>
		/// <param name="iInitialBaseLineDots">Setup value of the base line back voluume (dot number)</returns>
		public virtual void SetInitialBaseLineDots(int iInitialBaseLineDots)
        {
			// Overwrites the 21-dot default independently of the height above the baseline, so the
			// two can differ after this call.
			m_iInitialBaseLineDots = iInitialBaseLineDots;
        }

        #endregion

    }
}
