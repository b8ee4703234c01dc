namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	using System;
	using PortInitStruct = jp.co.mivolix.pos.comm.v4_0001.PortInitStruct;
	using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;
	
	/// <summary> 表示装置の通信ポート設定情報を格納するクラス</summary>
	public class DisplayPortStruct:CommonStruct
	{
		/// <summary> ポートタイプ</summary>
		private int m_iPortType;
		/// <summary> 接続タイプ</summary>
		private int m_iConnectType;
		/// <summary>フローサポート</summary>
		private int m_iFlowType = 1;
		/// <summary> POSプリンタ名</summary>
		private System.String m_strPOSPrinterName = "";
		
		/// <summary> ポート初期化情報</summary>
		private PortInitStruct m_objPortInitStruct;
		/// <summary> 統計用バイトカウンタサポート</summary>
		private bool m_bSupportStatistics;
		/// <summary>プリンタ本体の動作設定</summary>
		private int m_iPrinterMemorySwitch;
		/// <summary>プリンタ表示のタイムアウト時間</summary>
		private int m_iPrinterInitResponseTimeout;
		/// <summary>プリンタ表示の自動確認間隔</summary>
		private int m_iPrinterInitThreadInterval;
		
		/// <summary>表示装置ダウンロード容量</summary>
		private int m_iPrinterDisplayMaxImageSize = - 1;

        /// <summary>プリンタ表示で実行時にロードするプリンタ実装クラス名</summary>
        private System.String m_strPrinterInitClassName = "";
        /// <summary>プリンタ表示で実行時にロードするプリンタ実装のアセンブリ名</summary>
        private System.String m_strPrinterInitAssemName = "";
        /// <summary>プリンタ表示で実行時にロードするプリンタ応答解析クラス名</summary>
        private System.String m_strPrinterAnalyzerClassName = "";
        /// <summary>プリンタ表示で実行時にロードするプリンタ応答解析のアセンブリ名</summary>
        private System.String m_strPrinterAnalyzerAssemName = "";
		
		/// <summary>ポートタイプの値を返す。</summary>
		/// <returns> ポートタイプの値
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetPortType()
		{
			// Returns the raw port type code as stored; this class does no range check, so any
			// value set earlier comes back unchanged.
			return m_iPortType;
		}
		
		/// <summary>ポートタイプの値を設定する。</summary>
		/// <param name="iPortType">設定するポートタイプ
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPortType(int iPortType)
		{
			// Any int is accepted; the meaning of each code is decided by the code that reads this
			// setting.
			m_iPortType = iPortType;
		}
		
		/// <summary>接続タイプの値を返す。</summary>
		/// <returns> 接続タイプの値
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetConnectType()
		{
			// Returns the connect type code; it stays zero until a setter call or a subclass sets
			// it.
			return m_iConnectType;
		}
		
		/// <summary>接続タイプの値を設定する。</summary>
		/// <param name="iConnectType">設定する接続タイプ</param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetConnectType(int iConnectType)
		{
			// Stored as given, with no validation.
			m_iConnectType = iConnectType;
		}
		
		/// <summary>フローサポートの値を返す。</summary>
		/// <returns> フローサポートの値
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetFlowType()
		{
			// Starts at 1 rather than zero, so flow support is on by default unless a caller sets
			// it otherwise.
			return m_iFlowType;
		}
		
		/// <summary>フローサポートの値を設定する。</summary>
		/// <param name="iFlowType">設定するフローサポート
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetFlowType(int iFlowType)
		{
			// Overwrites the default of 1 with no check.
			m_iFlowType = iFlowType;
		}
		
		
		/// <summary>POSプリンタ名の値を返す。</summary>
		/// <returns> POSプリンタ名の値
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual System.String GetPOSPrinterName()
		{
			// Starts as an empty string, not null, so callers can compare it without a null check
			// until a null is set here.
			return m_strPOSPrinterName;
		}
		
		/// <summary>POSプリンタ名の値を設定する。</summary>
		/// <param name="strPOSPrinterName">設定するPOSプリンタ名
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPOSPrinterName(System.String strPOSPrinterName)
		{
			// A null argument is stored as is and replaces the empty default.
			m_strPOSPrinterName = strPOSPrinterName;
		}
		
		
		
		/// <summary>ポート初期化情報を返す。</summary>
		/// <returns> ポート初期化情報
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual PortInitStruct GetPortInitStruct()
		{
			// May be null when SetPortInitStruct has never been called; the same reference is
			// returned, so changes made through it affect this setting.
			return m_objPortInitStruct;
		}
		
		/// <summary>ポート初期化情報を設定する。</summary>
		/// <param name="objPortInitStruct">設定するポート初期化情報
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPortInitStruct(PortInitStruct objPortInitStruct)
		{
			// Keeps the reference, not a copy.
			m_objPortInitStruct = objPortInitStruct;
		}
		
		
		/// <summary>統計用バイトカウンタサポートの値を返す。</summary>
		/// <returns> 統計用バイトカウンタサポートの値
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual bool GetSupportStatistics()
		{
			// Defaults to false, so statistics byte counting is off until it is set.
			return m_bSupportStatistics;
		}
		
		/// <summary>統計用バイトカウンタサポートの値を設定する。</summary>
		/// <param name="bSupportStatistics">設定する統計用バイトカウンタサポート
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetSupportStatistics(bool bSupportStatistics)
		{
			m_bSupportStatistics = bSupportStatistics;
		}
		
		
		
		
		
		/// <summary> プリンタ本体の動作設定を返す。
		/// 
		/// </summary>
		/// <returns> プリンタ本体の動作設定
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetPrinterMemorySwitch()
		{
			// Returns the stored device operation setting; it is zero until set.
			return m_iPrinterMemorySwitch;
		}
		
		
		/// <summary> プリンタ本体の動作設定を設定する。 
		/// 
		/// </summary>
		/// <param name="iPrinterMemorySwitch">設定するプリンタ本体の動作設定
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPrinterMemorySwitch(int iPrinterMemorySwitch)
		{
			// Stored without interpretation or masking.
			m_iPrinterMemorySwitch = iPrinterMemorySwitch;
		}
		
		
		/// <summary> プリンタ表示のタイムアウト時間を返す。
		/// 
		/// </summary>
		/// <returns> プリンタ表示のタイムアウト時間
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetPrinterInitResponseTimeout()
		{
			// Zero until set; the unit depends on the caller that uses the value.
			return m_iPrinterInitResponseTimeout;
		}
		
		
		/// <summary> プリンタ表示のタイムアウト時間を設定する。 
		/// 
		/// </summary>
		/// <param name="iPrinterInitResponseTimeout">設定するプリンタ表示のタイムアウト時間
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPrinterInitResponseTimeout(int iPrinterInitResponseTimeout)
		{
			// No lower bound is enforced, so zero or a negative value is stored as given.
			m_iPrinterInitResponseTimeout = iPrinterInitResponseTimeout;
		}
		
		
		/// <summary> プリンタ表示の自動確認間隔を返す。
		/// 
		/// </summary>
		/// <returns> プリンタ表示の自動確認間隔
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetPrinterInitThreadInterval()
		{
			// Zero until set.
			return m_iPrinterInitThreadInterval;
		}
		
		
		/// <summary> プリンタ表示の自動確認間隔を設定する。 
		/// 
		/// </summary>
		/// <param name="iPrinterInitThreadInterval">設定するプリンタ表示の自動確認間隔
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPrinterInitThreadInterval(int iPrinterInitThreadInterval)
		{
			// Stored as given, with no range check.
			m_iPrinterInitThreadInterval = iPrinterInitThreadInterval;
		}
        
		/// <summary>プリンタ表示ダウンロード容量を返す。</summary>
		/// <returns> プリンタ表示ダウンロード容量
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetPrinterDisplayMaxImageSize()
		{
			// Starts at -1, which marks a capacity that was never configured; callers must treat a
			// negative value as "not set" and not as a size.
			return m_iPrinterDisplayMaxImageSize;
		}
		
		/// <summary>プリンタ表示ダウンロード容量を設定する。</summary>
		/// <param name="iPrinterDisplayMaxImageSize">設定するプリンタ表示ダウンロード容量
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetPrinterDisplayMaxImageSize(int iPrinterDisplayMaxImageSize)
		{
			// Replaces the -1 default; no range check is done.
			m_iPrinterDisplayMaxImageSize = iPrinterDisplayMaxImageSize;
		}

        /// <summary>プリンタ表示で実行時にロードするプリンタ実装クラス名を返す。</summary>
        /// <returns> プリンタ表示で実行時にロードするプリンタ実装クラス名</returns>
        public virtual System.String GetPrinterInitClassName()
        {
            // Empty string by default, so a caller can test for an empty name before it tries a
            // runtime load.
            return m_strPrinterInitClassName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ実装クラス名を設定する。</summary>
        /// <param name="strPrinterInitClassName">プリンタ表示で実行時にロードするプリンタ実装クラス名</param>
        public virtual void SetPrinterInitClassName(System.String strPrinterInitClassName)
        {
            // Stored as given; a null argument replaces the empty default.
            m_strPrinterInitClassName = strPrinterInitClassName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ実装のアセンブリ名を返す。</summary>
        /// <returns> プリンタ表示で実行時にロードするプリンタ実装のアセンブリ名</returns>
        public virtual System.String GetPrinterInitAssemName()
        {
            // Empty by default and kept apart from the class name, so the class and its assembly
            // are set separately.
            return m_strPrinterInitAssemName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ実装のアセンブリ名を設定する。</summary>
        /// <param name="strPrinterInitAssemName">プリンタ表示で実行時にロードするプリンタ実装のアセンブリ名</param>
        public virtual void SetPrinterInitAssemName(System.String strPrinterInitAssemName)
        {
            // Stored as given.
            m_strPrinterInitAssemName = strPrinterInitAssemName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ応答解析クラス名を返す。</summary>
        /// <returns> プリンタ表示で実行時にロードするプリンタ応答解析クラス名</returns>
        public virtual System.String GetPrinterAnalyzerClassName()
        {
            // Empty by default.
            return m_strPrinterAnalyzerClassName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ応答解析クラス名を設定する。</summary>
        /// <param name="strPrinterAnalyzerClassName">プリンタ表示で実行時にロードするプリンタ応答解析クラス名</param>
        public virtual void SetPrinterAnalyzerClassName(System.String strPrinterAnalyzerClassName)
        {
            // Stored as given.
            m_strPrinterAnalyzerClassName = strPrinterAnalyzerClassName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ応答解析のアセンブリ名を返す。</summary>
        /// <returns> プリンタ表示で実行時にロードするプリンタ応答解析のアセンブリ名</returns>
        public virtual System.String GetPrinterAnalyzerAssemName()
        {
            // Empty by default.
            return m_strPrinterAnalyzerAssemName;
        }

        /// <summary>プリンタ表示で実行時にロードするプリンタ応答解析のアセンブリ名を設定する。</summary>
        /// <param name="strPrinterAnalyzerAssemName">プリンタ表示で実行時にロードするプリンタ応答解析のアセンブリ名</param>
        public virtual void SetPrinterAnalyzerAssemName(System.String strPrinterAnalyzerAssemName)
        {
            // Stored as given.
            m_strPrinterAnalyzerAssemName = strPrinterAnalyzerAssemName;
        }
    }
}
