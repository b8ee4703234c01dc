namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{

	/// <summary>
	/// Carries the settings an image builder reads; scales and image size default to 1 and line
	/// feed to 8.
	/// </summary>
	public class ImageCommandStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>コマンド種</summary>
		private int m_iCommandType;
		/// <summary>機能指定</summary>
		private int m_iFunctionType;
		/// <summary>幅倍角</summary>
		private int m_iWidthScale = 1;
		/// <summary>高さ倍角</summary>
		private int m_iHeightScale = 1;
		/// <summary>1行の印字データの幅</summary>
		private int m_iImageWidth = 1;
		/// <summary>印字データの高さ</summary>
		private int m_iImageHeight = 1;
		/// <summary>コマンド最大高さ</summary>
		private int m_iMaxCommandHeight;
		/// <summary>改行量</summary>
		private int m_iLineFeedDots = 8;
		/// <summary>キーコード番号</summary>
		private int m_iKeyCode;
		/// <summary>標準印刷か</summary>
		private bool m_bNormalPrint;
		/// <summary>ページモード印刷か</summary>
		private bool m_bPageModePrint;
		
		/// <summary>
		/// コマンド種を返します。
		/// </summary>
		/// <returns> コマンド種</returns>
		public virtual int GetCommandType()
		{
			return m_iCommandType;
		}

		/// <summary>
		/// コマンド種を設定します。
		/// </summary>
		/// <param name="iCommandType">コマンド種</param>
		public virtual void SetCommandType(int iCommandType)
		{
			this.m_iCommandType = iCommandType;
		}

		/// <summary>
		/// 機能指定を返します。
		/// </summary>
		/// <returns> 機能指定</returns>
		public virtual int GetFunctionType()
		{
			return m_iFunctionType;
		}

		/// <summary>
		/// 機能指定を設定します。
		/// </summary>
		/// <param name="iFunctionType">機能指定</param>
		public virtual void SetFunctionType(int iFunctionType)
		{
			this.m_iFunctionType = iFunctionType;
		}

		/// <summary>
		/// 幅倍角を返します。
		/// </summary>
		/// <returns> 幅倍角</returns>
		public virtual int GetWidthScale()
		{
			return m_iWidthScale;
		}

		/// <summary>
		/// 幅倍角を設定します。
		/// </summary>
		/// <param name="iWidthScale">幅倍角</param>
		public virtual void SetWidthScale(int iWidthScale)
		{
			this.m_iWidthScale = iWidthScale;
		}

		/// <summary>
		/// 高さ倍角を返します。
		/// </summary>
		/// <returns> 高さ倍角</returns>
		public virtual int GetHeightScale()
		{
			return m_iHeightScale;
		}

		/// <summary>
		/// 高さ倍角を設定します。
		/// </summary>
		/// <param name="iHeightScale">高さ倍角</param>
		public virtual void SetHeightScale(int iHeightScale)
		{
			this.m_iHeightScale = iHeightScale;
		}

		/// <summary>
		/// 1行の印字データの幅を返します。
		/// </summary>
		/// <returns> 1行の印字データの幅</returns>
		public virtual int GetImageWidth()
		{
			return m_iImageWidth;
		}

		/// <summary>
		/// 1行の印字データの幅を設定します。
		/// </summary>
		/// <param name="iImageWidth">1行の印字データの幅</param>
		public virtual void SetImageWidth(int iImageWidth)
		{
			this.m_iImageWidth = iImageWidth;
		}

		/// <summary>
		/// 印字データの高さを返します。
		/// </summary>
		/// <returns> 印字データの高さ</returns>
		public virtual int GetImageHeight()
		{
			return m_iImageHeight;
		}

		/// <summary>
		/// 印字データの高さを設定します。
		/// </summary>
		/// <param name="iImageHeight">印字データの高さ</param>
		public virtual void SetImageHeight(int iImageHeight)
		{
			this.m_iImageHeight = iImageHeight;
		}

		/// <summary>
		/// コマンド最大高さを返します。
		/// </summary>
		/// <returns> コマンド最大高さ</returns>
		public virtual int GetMaxCommandHeight()
		{
			return m_iMaxCommandHeight;
		}

		/// <summary>
		/// コマンド最大高さを設定します。
		/// </summary>
		/// <param name="iMaxCommandHeight">コマンド最大高さ</param>
		public virtual void SetMaxCommandHeight(int iMaxCommandHeight)
		{
			this.m_iMaxCommandHeight = iMaxCommandHeight;
		}

		/// <summary>
		/// 改行量を返します。
		/// </summary>
		/// <returns> 改行量</returns>
		public virtual int GetLineFeedDots()
		{
			return m_iLineFeedDots;
		}

		/// <summary>
		/// 改行量を設定します。
		/// </summary>
		/// <param name="iLineFeedDots">改行量</param>
		public virtual void SetLineFeedDots(int iLineFeedDots)
		{
			this.m_iLineFeedDots = iLineFeedDots;
		}

		/// <summary>
		/// キーコード番号を返します。
		/// </summary>
		/// <returns> キーコード番号</returns>
		public virtual int GetKeyCode()
		{
			return m_iKeyCode;
		}

		/// <summary>
		/// キーコード番号を設定します。
		/// </summary>
		/// <param name="iKeyCode">キーコード番号</param>
		public virtual void SetKeyCode(int iKeyCode)
		{
			this.m_iKeyCode = iKeyCode;
		}

		/// <summary>
		/// 標準印刷かを返します。
		/// </summary>
		/// <returns> 標準印刷</returns>
		public virtual bool GetNormal()
		{
			return m_bNormalPrint;
		}

		/// <summary>
		/// 標準印刷かを設定します。
		/// </summary>
		/// <param name="bNormalPrint">標準印刷</param>
		public virtual void SetNormal(bool bNormalPrint)
		{
			this.m_bNormalPrint = bNormalPrint;
		}

		/// <summary>
		/// ページモード印刷かを返します。
		/// </summary>
		/// <returns> ページモード印刷</returns>
		public virtual bool GetPageMode()
		{
			return m_bPageModePrint;
		}

		/// <summary>
		/// ページモード印刷かを設定します。
		/// </summary>
		/// <param name="bPageModePrint">ページモード印刷</param>
		public virtual void SetPageMode(bool bPageModePrint)
		{
			this.m_bPageModePrint = bPageModePrint;
		}
	}
}
