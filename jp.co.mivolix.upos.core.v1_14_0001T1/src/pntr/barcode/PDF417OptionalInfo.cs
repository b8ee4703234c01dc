namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	using jp.co.mivolix.uposcommon.barcode;
	
	/// <summary>
	/// PDF417 のオプション情報を保持するクラス
	/// </summary>
	public class PDF417OptionalInfo
	{
		/// <summary>
		/// エラー訂正処理
		/// </summary>
		protected int m_iErrorCorrection	= -1;
		/// <summary>
		/// コンパクトモード
		/// </summary>
		protected int m_iCompactMode		= -1;
		/// <summary>
		/// 列数
		/// </summary>
		protected int m_iColumnCount		= -1;
		/// <summary>
		/// 行数
		/// </summary>
		protected int m_iRowCount			= -1;
		/// <summary>
		/// 高さ
		/// </summary>
		protected int m_iHeight				= -1;

		/// <summary>
		/// コンストラクタ<BR>
		/// フィールドの初期化を行う。<BR>
		/// </summary>
		public PDF417OptionalInfo()
		{
		}

		/// <summary>
		/// エラー訂正処理を返す
		/// </summary>
		/// <returns>エラー訂正処理</returns>
		public virtual int GetErrorCorrection()
		{
			// A value of -1 means not set. The creator then falls back to type 1, level 1.
			return m_iErrorCorrection;
		}

		/// <summary>
		/// エラー訂正処理を設定する
		/// </summary>
		/// <param name="iErrorCorrection">エラー訂正処理</param>
		public virtual void SetErrorCorrection(int iErrorCorrection)
		{
			m_iErrorCorrection = iErrorCorrection;
		}

		/// <summary>
		/// コンパクトモードを返す
		/// </summary>
		/// <returns>コンパクトモード</returns>
		public virtual int GetCompactMode()
		{
			// A value of -1 means not set. A value of 1 with no column count makes the creator
			// send 0 columns.
			return m_iCompactMode;
		}

		/// <summary>
		/// コンパクトモードを設定する
		/// </summary>
		/// <param name="iCompactMode">コンパクトモード</param>
		public virtual void SetCompactMode(int iCompactMode)
		{
			m_iCompactMode = iCompactMode;
		}

		/// <summary>
		/// 列数を返す
		/// </summary>
		/// <returns>列数</returns>
		public virtual int GetColumnCount()
		{
			// A value of -1 means not set, and the computed column count is used.
			return m_iColumnCount;
		}

		/// <summary>
		/// 列数を設定する
		/// </summary>
		/// <param name="iColumnCount">列数</param>
		public virtual void SetColumnCount(int iColumnCount)
		{
			m_iColumnCount = iColumnCount;
		}

		/// <summary>
		/// 行数を返す
		/// </summary>
		/// <returns>行数</returns>
		public virtual int GetRowCount()
		{
			// A value of -1 means not set, and no row command is sent.
			return m_iRowCount;
		}

		/// <summary>
		/// 行数を設定する
		/// </summary>
		/// <param name="iRowCount">行数</param>
		public virtual void SetRowCount(int iRowCount)
		{
			m_iRowCount = iRowCount;
		}

		/// <summary>
		/// 高さを返す
		/// </summary>
		/// <returns>高さ</returns>
		public virtual int GetHeight()
		{
			// A value of -1 means not set. A value of 1 is sized as 2 and then halved.
			return m_iHeight;
		}

		/// <summary>
		/// 高さを設定する
		/// </summary>
		/// <param name="iHeight">高さ</param>
		public virtual void SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}
	}
}
