namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;

	/// <summary>
	/// 画像トリミング設定構造体クラス
	/// </summary>
	public class TrimConfigStruct : CommonStruct
	{
		/// <summary>スキップ領域座標値格納配列</summary>
		private int[][] m_aiSkipAreas = null;

		/// <summary>トリミング領域上部最大値</summary>
		private int m_iMaxTop = 0;

		/// <summary>トリミング領域下部最大値</summary>
		private int m_iMaxBottom = 40;

		/// <summary>トリミング領域左側最大値</summary>
		private int m_iMaxLeft = 60;

		/// <summary>トリミング領域右側最大値</summary>
		private int m_iMaxRight = 0;

		/// <summary>トリミング時領域周りの余白</summary>
		private int m_iVMargin = 0;

		/// <summary>トリミング時領域周りの余白</summary>
		private int m_iHMargin = 0;

		/// <summary>トリミング処理の対象領域</summary>
		private int m_iTrimSide = 6;

		/// <summary>スキップ領域を飛び越すか否かを指定するBool</summary>
		private bool m_bSkipOver = true;

		/// <summary>トリミング処理の方向</summary>
		private int m_iTrimType = 0;

		/// <summary>トリミング実行時に中間調の場合の周囲との輝度差の許容値</summary>
		private int m_iThreshold = 80;

		/// <summary>
		/// 画像の端などに枠がついているような場合に、切り出すサイズ</summary>
		private int m_iFrameSize = 0;

		/// <summary>
		/// コンストラクタ。
		/// 設定パラメタのデフォルト値を設定します。
		/// </summary>
		public TrimConfigStruct()
		{
			// TrimSide 6 trims bottom and left, and TrimType 0 is the default direction.
			m_iTrimSide = 6;
			m_iTrimType = 0;
		}

		//--------------------------[public method]---------------------

		/// <summary>
		/// スキップ領域座標値格納配列取得
		/// </summary>
		/// <returns>スキップ領域座標値格納配列</returns>
		public virtual int[][] GetSkipAreas()
		{
			// This returns the stored array itself, not a copy.
			return m_aiSkipAreas;
		}

		/// <summary>
		/// スキップ領域座標値格納配列を設定
		/// </summary>
		/// <param name="aiSkipAreas">スキップ領域座標値格納配列</param>
		public virtual void SetSkipAreas(int[][] aiSkipAreas)
		{
			m_aiSkipAreas = aiSkipAreas;
		}

		/// <summary>
		/// トリミング領域上部最大値取得
		/// </summary>
		/// <returns>トリミング領域上部最大値</returns>
		public virtual int GetMaxTop()
		{
			return m_iMaxTop;
		}

		/// <summary>
		/// トリミング領域上部最大値を設定
		/// </summary>
		/// <param name="iMaxTop">トリミング領域上部最大値</param>
		public virtual void SetMaxTop(int iMaxTop)
		{
			m_iMaxTop = iMaxTop;
		}

		/// <summary>
		/// トリミング領域下部最大値取得
		/// </summary>
		/// <returns>トリミング領域下部最大値</returns>
		public virtual int GetMaxBottom()
		{
			return m_iMaxBottom;
		}

		/// <summary>
		/// トリミング領域下部最大値を設定
		/// </summary>
		/// <param name="iMaxBottom">トリミング領域下部最大値</param>
		public virtual void SetMaxBottom(int iMaxBottom)
		{
			m_iMaxBottom = iMaxBottom;
		}

		/// <summary>
		/// トリミング領域左側最大値を取得
		/// </summary>
		/// <returns>トリミング領域左側最大値</returns>
		public virtual int GetMaxLeft()
		{
			return m_iMaxLeft;
		}

		/// <summary>
		/// トリミング領域左側最大値を設定
		/// </summary>
		/// <param name="iMaxLeft">トリミング領域左側最大値</param>
		public virtual void SetMaxLeft(int iMaxLeft)
		{
			m_iMaxLeft = iMaxLeft;
		}

		/// <summary>
		/// トリミング領域右側最大値を取得
		/// </summary>
		/// <returns>トリミング領域右側最大値</returns>
		public virtual int GetMaxRight()
		{
			return m_iMaxRight;
		}

		/// <summary>
		/// トリミング領域右側最大値を設定
		/// </summary>
		/// <param name="iMaxRight">トリミング領域右側最大値</param>
		public virtual void SetMaxRight(int iMaxRight)
		{
			m_iMaxRight = iMaxRight;
		}

		/// <summary>
		/// トリミング時領域周りの余白取得
		/// </summary>
		/// <returns>トリミング時領域周りの余白</returns>
		public virtual int GetVMargin()
		{
			return m_iVMargin;
		}

		/// <summary>
		/// トリミング時領域周りの余白を設定
		/// </summary>
		/// <param name="iVMargin">トリミング時領域周りの余白</param>
		public virtual void SetVMargin(int iVMargin)
		{
			m_iVMargin = iVMargin;
		}

		/// <summary>
		/// トリミング時領域周りの余白取得
		/// </summary>
		/// <returns>トリミング時領域周りの余白</returns>
		public virtual int GetHMargin()
		{
			return m_iHMargin;
		}

		/// <summary>
		/// トリミング時領域周りの余白を設定
		/// </summary>
		/// <param name="iHMargin">トリミング時領域周りの余白</param>
		public virtual void SetHMargin(int iHMargin)
		{
			m_iHMargin = iHMargin;
		}

		/// <summary>
		/// 1.12 互換対応 非推奨
		/// </summary>
		/// <returns>トリミング対象の領域</returns>
		public virtual int GetTrimSide()
		{
			return m_iTrimSide;
		}

		/// <summary>
		/// 1.12 互換対応。非推奨
		/// </summary>
		/// <param name="iTrimSide">トリミング対象の領域</param>
		public virtual void SetTrimSide(int iTrimSide)
		{
			m_iTrimSide = iTrimSide;
		}

		/// <summary>
		/// スキップ領域を飛び越すか否かを指定するBool値を取得
		/// </summary>
		/// <returns>スキップ領域を飛び越すか否かを指定するBool</returns>
		public virtual bool GetSkipOver()
		{
			return m_bSkipOver;
		}

		/// <summary>
		/// スキップ領域を飛び越すか否かを指定するBool値を設定
		/// </summary>
		/// <param name="bSkipOver">スキップ領域を飛び越すか否かを指定するBool値</param>
		public virtual void SetSkipOver(bool bSkipOver)
		{
			m_bSkipOver = bSkipOver;
		}

		/// <summary>
		/// 1.12 互換対応。非推奨
		/// </summary>
		/// <returns>トリミングの向き</returns>
		public virtual int GetTrimType()
		{
			return m_iTrimType;
		}

		/// <summary>
		/// 1.12 互換対応。非推奨
		/// </summary>
		/// <param name="iTrimType">トリミングの向き</param>
		public virtual void SetTrimType(int iTrimType)
		{
			m_iTrimType = iTrimType;
		}

		/// <summary>
		/// 閾値を取得します
		/// </summary>
		/// <returns>閾値</returns>
		public virtual int GetThreshold()
		{
			// The value stored here is unclamped. SimpleTrimImage limits it to 1..254 when the
			// config is applied.
			return m_iThreshold;
		}

		/// <summary>
		/// 閾値を設定します
		/// </summary>
		/// <param name="iThreshold">閾値</param>
		public virtual void SetThreshold(int iThreshold)
		{
			m_iThreshold = iThreshold;
		}

		/// <summary>
		/// 枠サイズを設定します
		/// </summary>
		/// <param name="iFrameSize">枠サイズ</param>
		public virtual void SetFrameSize(int iFrameSize)
		{
			m_iFrameSize = iFrameSize;
		}

		/// <summary>
		/// 枠サイズを取得します
		/// </summary>
		/// <returns>枠サイズ</returns>
		public virtual int GetFrameSize()
		{
			return m_iFrameSize;
		}
	}
}
