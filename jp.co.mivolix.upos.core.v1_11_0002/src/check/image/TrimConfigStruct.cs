/*
 * Holds the trimming settings for a check image as plain fields, each with a virtual get/set pair
 * that stores or returns the value with no checks and no locking. Callers fill the settings
 * through the setters and read them back through the getters. No field depends on another, so the
 * setters may be called in any order. A field that is never set keeps the default from its
 * initializer or from the constructor.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
    // トリミング設定構造体
    public class TrimConfigStruct : CommonStruct
    {
        //--------------------------------------------------------------
        // 定数定義
        //--------------------------------------------------------------

        // private変数定義
        private int[][] m_aiSkipAreas;      // スキャン対象外の各エリアパラメータ配列

        // 上方向最大飛ばし印字範囲[mm]
        private int m_iMaxTop;
        /// <summary>
        /// The bottom limit starts at 40 and the left limit at 60, while the top and right limits
        /// start at 0. A new instance therefore has unequal limits until the setters are called.
        /// </summary>
        private int m_iMaxBottom = 40;      // 下方向最大飛ばし印字範囲[mm]
        private int m_iMaxLeft = 60;        // 左方向最大飛ばし印字範囲[mm]
        /// <summary>
        /// Starts at 0, like m_iMaxTop, because it has no initializer.
        /// </summary>
        private int m_iMaxRight;
        // 出力イメージ余白（マージン）
        private int m_iVMargin; //vertical垂直　top
        /// <summary>
        /// Both margins start at 0, and their setters store any int, including negative values.
        /// </summary>
        private int m_iHMargin; //horizontal水平　right

        
        private int m_iTrimSide; // トリミングを行う辺

        // true: スキップエリアをスキップする, false: スキップエリアを印字する
        private bool m_bSkipOver = true;    // スキャン対象外設定

        // トリミング方式
        private int m_iTrimType;

        // 白とみなす濃度のしきい値
        private int m_iThreshold = 80;

        // トリミング辺のフレームサイズ（用紙端からスキャン画像のどのくらい離れているか）
        private int m_iFrameSize;

        //--------------------------------------------------------------
        // メソッド定義
        //--------------------------------------------------------------
        // コンストラクタ
        public TrimConfigStruct()
        {
            // The constructor sets the trim side to 6 and the trim type to 0. Field initializers
            // run before this body, and a later setter call overrides either kind of default.
            m_iTrimSide = 6;
            m_iTrimType = 0;
        }

        //--------------------------------------------------------------
        // 内部利用メソッド等
        //--------------------------------------------------------------
		/// <summary>ゲットメソッド</summary>
		public virtual int[][] GetSkipAreas()
		{
			// Returns the same array object that was passed to SetSkipAreas, not a copy, so later
			// changes to its rows by any holder are visible here. The value is null until
			// SetSkipAreas is called.
			return m_aiSkipAreas;
		}
		/// <summary>セットメソッド</summary>
		public virtual void  SetSkipAreas(int[][] aiSkipAreas)
		{
            // Keeps the reference as given. A null array, or a jagged array with rows of any
            // length, is accepted.
            m_aiSkipAreas = aiSkipAreas;
		}
		/// <summary>ゲットメソッド</summary>
        public virtual int GetMaxTop()
		{
			return m_iMaxTop;
		}
		/// <summary>セットメソッド</summary>
		public virtual void SetMaxTop(int iMaxTop)
		{
            m_iMaxTop = iMaxTop;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetMaxBottom()
		{
			return m_iMaxBottom;
		}
		/// <summary>セットメソッド</summary>
		public virtual void  SetMaxBottom(int iMaxBottom)
		{
            m_iMaxBottom = iMaxBottom;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetMaxLeft()
		{
			return m_iMaxLeft;
		}
		/// <summary>セットメソッド</summary>
		public virtual void  SetMaxLeft(int iMaxLeft)
		{
            m_iMaxLeft = iMaxLeft;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetMaxRight()
		{
			return m_iMaxRight;
		}
		/// <summary>セットメソッド</summary>
		public virtual void  SetMaxRight(int iMaxRight)
		{
            m_iMaxRight = iMaxRight;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetVMargin()
		{
			return m_iVMargin;
		}
		/// <summary>セットメソッド</summary>
		public virtual void SetVMargin(int iVMargin)
		{
            m_iVMargin = iVMargin;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetHMargin()
		{
			return m_iHMargin;
		}
		/// <summary>セットメソッド</summary>
		public virtual void SetHMargin(int iHMargin)
		{
            m_iHMargin = iHMargin;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetTrimSide()
		{
			return m_iTrimSide;
		}
		/// <summary>セットメソッド</summary>
		public virtual void SetTrimSide(int iTrimSide)
		{
            m_iTrimSide = iTrimSide;
		}
        /// <summary>ゲットメソッド</summary>
        public virtual bool GetSkipOver()
        {
            // Starts true from its initializer.
            return m_bSkipOver;
        }
        /// <summary>セットメソッド</summary>
        public virtual void SetSkipOver(bool bSkipOver)
        {
            m_bSkipOver = bSkipOver;
        }
        /// <summary>ゲットメソッド</summary>
		public virtual int GetTrimType()
		{
			return m_iTrimType;
		}
		/// <summary>セットメソッド</summary>
		public virtual void SetTrimType(int iTrimType)
		{
            // Accepts any int, with no check against a list of known types.
            m_iTrimType = iTrimType;
		}
        /// <summary>ゲットメソッド</summary>
		public virtual int GetThreshold()
		{
			return m_iThreshold;
		}
		/// <summary>セットメソッド</summary>
		public virtual void SetThreshold(int iThreshold)
		{
            // Stores the value without clamping it to a range. The initial threshold is 80.
            m_iThreshold = iThreshold;
		}

		/// <summary>セットメソッド</summary>
		public virtual void SetFrameSize(int iFrameSize)
		{
			// The frame size starts at 0, and setting it does not change any other field.
			m_iFrameSize = iFrameSize;
		}
		/// <summary>ゲットメソッド</summary>
		public virtual int GetFrameSize()
		{
			return m_iFrameSize;
		}
    }
}
