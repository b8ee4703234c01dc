using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// ポートログ出力クラス.
	/// </summary>
	/// <remarks>
	/// ログを出力希望している場合、<br />
	///  ポートクラスの初期化時に渡します。<br />
	/// インスタンス生成時には、ポート初期設定値が入っています。<br />
	/// <br />
    /// ex) 呼出しポートクラスと Initパラメータ構造の組み合わせ:
    /// PortSerialIO：PortSerialInitStruct <br />
    /// PortParallelIO：PortParallelInitStruct <br />
    /// PortFILEIO：PortFILEInitStruct <br />
    /// <br />
    /// そのため、以下のように記述してください。<br />
	/// <code>
	/// PortSerialInitStruct pinit = new PortSerialInitStruct();
	/// PortLogStruct pls = new PortLogStruct();
	/// pls.SetLogLevel(IO.LEVEL_INFO);
    /// pls.SetLogMaxSize(10240);
	/// pls.SetLogFileName("C:\\Temp\\logfile.txt");
	/// pinit.SetLogStruct(pls);<br />
	/// </code>
    /// </remarks>
	public class PortLogStruct
	{
		protected String m_strLogFileName = "";
		protected String m_strLogClassName = "";
		protected String m_strLogAssemblyName = "";
		/// <summary>
		/// The default level is 1; its mapping to an IO level constant is defined elsewhere.
		/// </summary>
		protected int m_iLogLevel = 1;
		/// <summary>
		/// Ten thousand two hundred forty, in kilobytes by the documented unit, which is 10 MB.
		/// </summary>
		protected int m_iLogMaxSize = 10240;

		public PortLogStruct() {}

		/// <summary>
		/// ログファイル名の取得.
		/// </summary>
		/// <remarks>
		/// ログファイル名を取得します。
		/// </remarks>
		/// <returns>ログファイル名</returns>
		public virtual String GetLogFileName()
		{
			return (m_strLogFileName);
		}
    
    
		/// <summary>
		/// ログファイル名の設定.
		/// </summary>
		/// <remarks>
		/// ログファイル名を指定します。<br />
		/// 
		/// <code>
		/// PortLogStruct pls = new PortLogStruct();
		/// pls.SetLogFileName("C:\\Temp\\logfile.txt");
		/// </code>
		/// </remarks>
		/// <param name="strLogFileName">ログファイル名</param>
		public virtual void SetLogFileName(String strLogFileName)
		{
			m_strLogFileName = strLogFileName.ToString();
		}

		/// <summary>
		/// ログ出力クラス名の取得.
		/// </summary>
		/// <remarks>
		/// ログ出力クラス名(可変部分)を取得します。<br />
		/// デフォルトでは空文字列になっています。<br />
		/// 
		/// <code>
		/// PortLogStruct pls = new PortLogStruct();
		/// pls.GetLogClassName();
		/// </code>
		/// </remarks>
		/// <returns>ログ出力クラス名</returns>
		public virtual String GetLogClassName()
		{
			return (m_strLogClassName);
		}

    
		/// <summary>
		/// ログ出力クラス名の設定.
		/// </summary>
		/// <remarks>
		/// ログ出力クラス名(可変部分)を設定します。<br />
		/// 
		/// <code>
		/// PortLogStruct pls = new PortLogStruct();
		/// pls.SetLogClassName("TraceLogIO");
		/// </code>
		/// </remarks>
		/// <param name="strLogClassName">ログ出力クラス名</param>
		public virtual void SetLogClassName(String strLogClassName)
		{
			m_strLogClassName = strLogClassName.ToString();
		}

		/// <summary>
		/// アセンブリ名の取得.
		/// </summary>
		/// <remarks>
		/// アセンブリ名(MivolixIO、TraceLogIOなど)を取得します。<br />
		/// デフォルトでは空文字列になっています。<br />
		/// 
		/// <code>
		/// PortLogStruct pls = new PortLogStruct();
		/// pls.GetLogAssemblyName();
		/// </code>
		/// </remarks>
		/// <returns>アセンブリ名</returns>
		public virtual String GetLogAssemblyName()
		{
			return (m_strLogAssemblyName);
		}
    
    
		/// <summary>
		/// アセンブリ名の設定.
		/// </summary>
		/// <remarks>
		/// アセンブリ名(MivolixIO、TraceLogIOなど)を指定します。<br />
		/// 
		/// <code>
		/// PortLogStruct pls = new PortLogStruct();
		/// pls.SetLogAssemblyName("MivolixIO");
		/// </code>
		/// </remarks>
		/// <param name="strLogAssemblyName">アセンブリ名</param>
		public virtual void SetLogAssemblyName(String strLogAssemblyName)
		{
			m_strLogAssemblyName = strLogAssemblyName.ToString();
		}

		/// <summary>
		/// ログレベルの取得.
		/// </summary>
		/// <remarks>
		/// 作成するログのレベル(ログの詳細度の変更)を取得します。<br />
		/// ログのレベルは以下のようになっています。<br />
		/// LEVEL_FATAL - FATALエラー<br />
		/// LEVEL_ERROR - ERRORエラー<br />
		/// LEVEL_WARN - WARNへの出力<br />
		/// LEVEL_INFO - 情報<br />
		/// LEVEL_DEBUG - デバック情報<br />
		/// LEVEL_ALL - すべてのログ情報<br />
		/// LEVEL_OFF - ログを取らない<br />
		/// <br />
		/// デフォルト値は 1 です。
		/// </remarks>
		/// <returns>ログレベル</returns>
		virtual public int GetLogLevel()
		{
			return (m_iLogLevel);
		}

		/// <summary>
		/// ログレベルの設定.
		/// </summary>
		/// <remarks>
		/// 作成するログのレベル(ログの詳細度の変更)を設定します。<br />
		/// ログのレベルは以下のようになっています。<br />
		/// LEVEL_FATAL - FATALエラー<br />
		/// LEVEL_ERROR - ERRORエラー<br />
		/// LEVEL_WARN - WARNへの出力<br />
		/// LEVEL_INFO - 情報<br />
		/// LEVEL_DEBUG - デバック情報<br />
		/// LEVEL_ALL - すべてのログ情報<br />
		/// LEVEL_OFF - ログを取らない<br />
		/// <br />
		/// デフォルト値は 1 です。
		/// </remarks>
		/// <param name="iLevel">ログレベル</param>
		virtual public void SetLogLevel(int iLevel)
		{
			m_iLogLevel = iLevel;
		}

		/// <summary>
		/// ログの最大サイズを取得
		/// </summary>
		/// <remarks>
        /// ログとして出力するファイルの最大サイズを取得します。
		/// </remarks>
		/// <returns>ログの最大サイズ(KByte)</returns>
        public int GetLogMaxSize()
		{
			return(m_iLogMaxSize);
		}
    
    
		/// <summary>
		/// ログの最大サイズを設定.
		/// </summary>
		/// <remarks>
        /// ログとして出力するファイルの最大サイズを設定します。
        /// 初期値は10240です。
		/// </remarks>
		/// <param name="iMax">ログの最大サイズ(KByte)</param>
		public void SetLogMaxSize(int iMax)
		{
			m_iLogMaxSize = iMax;
		}

		/// <summary>
		/// m_iLogMaxSize is not compared, so log settings that differ only in maximum size count as
		/// equal, and PortInitStruct.Equals inherits that.
		/// </summary>
		public override bool Equals(object objEquals)
		{
			if(!(objEquals is PortLogStruct ))
			{
				return false;
			}
			PortLogStruct pls = (PortLogStruct)objEquals;

			if(	m_strLogFileName.Equals(pls.m_strLogFileName) &&
				m_strLogClassName.Equals(pls.m_strLogClassName) &&
				m_strLogAssemblyName.Equals(pls.m_strLogAssemblyName) &&
				m_iLogLevel == pls.m_iLogLevel)
			{
				return true;
			}
			return false;
		}
	}
}
