/*
 * Holds the settings for one check-scanner operation as private fields, each with a virtual
 * Get/Set pair, so a caller fills an instance and passes it on to whatever reads it. No setter
 * checks its argument. Any int, any rectangle and any array reference, null included, is stored as
 * given, and each getter returns exactly what was stored. Until set, every field keeps its default
 * of false, 0, null or Rectangle.Empty, except the storage index, which starts at 1.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	/// <summary> チェックスキャナの設定値を保持するクラス </summary>
	public class CheckScannerConfigStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>取込データの保存先（ファイル番号）</summary>
		private int m_iStorageIndex = 1;

		/// <summary> 取込領域</summary>
		private System.Drawing.Rectangle m_objReadArea = System.Drawing.Rectangle.Empty;

		/// <summary> 事前スキャンの使用有無</summary>
		private bool m_bPreScanEnable;

		/// <summary> ステータス取得の付加情報</summary>
		private byte[] m_abyAttached;

		/// <summary> フィルタリング領域</summary>
		private System.Drawing.Rectangle[] m_aobjFilterAreas;

		/// <summary> 判定閾値</summary>
		private int m_iThreshold;

		/// <summary> トリムマージン</summary>
		private int m_iTrimMargin;

		/// <summary> 回転の有無</summary>
		private bool m_bRotate;

		/// <summary> 保存先</summary>
		private int m_iStorageMode;

		/// <summary> アクティブ状態 </summary>
		private int m_iActiveScanMode;

		/// <summary> シャープネス処理を行うか否か</summary>
		private bool m_bSharpness;

		/// <summary> バイナリ・グレイスケール判定アルゴリズム</summary>
		private int m_iSharpnessMode;

		/// <summary> 実行可能な動作モードのフィルタ</summary>
		private int m_iSupportFunction;

		/// <summary> スキャンモード</summary>
		private int m_iReadMode;

		/// <summary>インスタンスの初期化する。</summary>
		public CheckScannerConfigStruct() : base()
		{
		}

		/// <summary>事前スキャンの使用有無を返す。</summary>
		/// <returns>事前スキャンの使用有無</returns>
		public virtual bool GetPreScanEnable()
		{
			// False until SetPreScanEnable is called, since the field has no initializer.
			return m_bPreScanEnable;
		}

		/// <summary>事前スキャンの使用有無を設定する。</summary>
		/// <param name="bPreScanEnable">事前スキャンの使用有無</param>
		public virtual void  SetPreScanEnable(bool bPreScanEnable)
		{
			m_bPreScanEnable = bPreScanEnable;
		}

		/// <summary>ステータス取得の付加情報を返す。</summary>
		/// <returns> ステータス取得の付加情報</returns>
		public virtual byte[] GetAttachedData()
		{
			// Returns the stored array reference itself, so changes the caller makes to its
			// elements also change what this object holds. It is null until SetAttachedData is
			// called.
			return m_abyAttached;
		}

		/// <summary>ステータス取得の付加情報を設定する。</summary>
		/// <param name="abyAttached">ステータス取得の付加情報</param>
		public virtual void  SetAttachedData(byte[] abyAttached)
		{
			// Keeps the caller's array reference, so later changes the caller makes to that array
			// show through GetAttachedData.
			m_abyAttached = abyAttached;
		}

		/// <summary>取込領域を返す。</summary>
		/// <returns>取込領域</returns>
		public virtual System.Drawing.Rectangle GetReadArea()
		{
			// Rectangle is a value type, so the caller gets its own copy. Rectangle.Empty is
			// returned until SetReadArea is called.
			return m_objReadArea;
		}

		/// <summary>取込領域を設定する。</summary>
		/// <param name="objReadArea"> 取込領域</param>
		public virtual void  SetReadArea(System.Drawing.Rectangle objReadArea)
		{
			m_objReadArea = objReadArea;
		}

		/// <summary>フィルタリング領域を返す。</summary>
		/// <returns>フィルタリング領域</returns>
		public virtual System.Drawing.Rectangle[] GetFilterAreas()
		{
			// Null until SetFilterAreas is called. The array returned is the stored one, not a
			// copy.
			return m_aobjFilterAreas;
		}

		/// <summary>フィルタリング領域を設定する。</summary>
		/// <param name="aobjFilterAreas">フィルタリング領域（拡張ゾーンコード番号の昇順で格納すること）</param>
		public virtual void SetFilterAreas(System.Drawing.Rectangle[] aobjFilterAreas)
		{
			// The ascending-order rule in the parameter note is not checked here; the array is
			// stored in whatever order it arrives.
			m_aobjFilterAreas = aobjFilterAreas;
		}

		/// <summary>判定閾値を返す。</summary>
		/// <returns>判定閾値</returns>
		public virtual int GetThreshold()
		{
			return m_iThreshold;
		}

		/// <summary>判定閾値を設定する。</summary>
		/// <param name="iThreshold">判定閾値</param>
		public virtual void  SetThreshold(int iThreshold)
		{
			// Stored with no range check, so negative values are kept as they are.
			m_iThreshold = iThreshold;
		}

		/// <summary>トリムマージンを返す。</summary>
		/// <returns>トリムマージン</returns>
		public virtual int GetTrimMargin()
		{
			return m_iTrimMargin;
		}

		/// <summary>トリムマージンを設定する。</summary>
		/// <param name="iTrimMargin">トリムマージン</param>
		public virtual void  SetTrimMargin(int iTrimMargin)
		{
			m_iTrimMargin = iTrimMargin;
		}

		/// <summary>回転の有無を返す。</summary>
		/// <returns>回転の有無</returns>
		public virtual bool GetRotate()
		{
			return m_bRotate;
		}

		/// <summary>回転の有無を設定する。</summary>
		/// <param name="bRotate">回転の有無</param>
		public virtual void  SetRotate(bool bRotate)
		{
			m_bRotate = bRotate;
		}

		/// <summary>取込データの保存先（ファイル番号）を返す。</summary>
		/// <returns>取込データの保存先（ファイル番号）</returns>
		public virtual int GetStorageIndex()
		{
			// Starts at 1, unlike every other int setting here, which starts at 0.
			return m_iStorageIndex;
		}

		/// <summary>取込データの保存先（ファイル番号）を設定する。</summary>
		/// <param name="iStorageIndex">取込データの保存先（ファイル番号）</param>
		public virtual void SetStorageIndex(int iStorageIndex)
		{
			m_iStorageIndex = iStorageIndex;
		}

		/// <summary>取込データ保存機能を返す。</summary>
		/// <returns>取込データ保存機能</returns>
		public virtual int GetDeviceStorageMode()
		{
			return m_iStorageMode;
		}

		/// <summary>取込データ保存機能を設定する。</summary>
		/// <param name="iStorageMode">取込データ保存機能</param>
		public virtual void SetDeviceStorageMode(int iStorageMode)
		{
			m_iStorageMode = iStorageMode;
		}

		/// <summary>アクティブ状態を返す。</summary>
		/// <returns>アクティブ状態</returns>
		public virtual int GetActiveScanMode()
		{
			return m_iActiveScanMode;
		}

		/// <summary>アクティブ状態を設定する。</summary>
		/// <param name="iScanMode">アクティブ状態</param>
		public virtual void  SetActiveScanMode(int iScanMode)
		{
			// The value is not compared against GetSupportFunction; nothing here ties the active
			// mode to the supported ones.
			m_iActiveScanMode = iScanMode;
		}
		
		/// <summary>シャープネス処理の有無を設定する。</summary>
		/// <param name="bSharpness">シャープネス処理の有無</param>
		public virtual void  SetSharpness(bool bSharpness)
		{
			m_bSharpness = bSharpness;
		}

		/// <summary>シャープネス処理の有無を返す。</summary>
		/// <returns>シャープネス処理の有無</returns>
		public virtual bool GetSharpness()
		{
			// Independent of the sharpness mode: turning sharpness off leaves the value from
			// SetSharpnessMode untouched.
			return m_bSharpness;
		}
		
		/// <summary>バイナリ・グレイスケジュール補正モードを返す。</summary>
		/// <returns>バイナリ・グレイスケジュール補正</returns>
		public virtual int GetSharpnessMode()
		{
			return m_iSharpnessMode;
		}

		/// <summary>バイナリ・グレイスケジュール補正モードを設定する。</summary>
		/// <param name="iSharpness">バイナリ・グレイスケジュール補正</param>
		public virtual void  SetSharpnessMode(int iSharpness)
		{
			m_iSharpnessMode = iSharpness;
		}

		/// <summary>実行可能な動作モードのフィルタを返す。</summary>
		/// <returns>実行可能な動作モードのフィルタ</returns>
		public virtual int GetSupportFunction()
		{
			return m_iSupportFunction;
		}

		/// <summary>実行可能な動作モードのフィルタを設定する。</summary>
		/// <param name="iFunction"> 実行可能な動作モードのフィルタ</param>
		public virtual void SetSupportFunction(int iFunction)
		{
			m_iSupportFunction = iFunction;
		}

		/// <summary>スキャンモードを返す。</summary>
		/// <returns>スキャンモード</returns>
		public virtual int GetReadMode()
		{
			return m_iReadMode;
		}

		/// <summary>スキャンモードを設定する。</summary>
		/// <param name="iReadMode"> スキャンモード</param>
		public virtual void  SetReadMode(int iReadMode)
		{
			m_iReadMode = iReadMode;
		}
	}
}
