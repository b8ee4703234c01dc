namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{

	/// <summary>
	/// Holds the class and assembly names used to load the print, store, command-building and
	/// file-check classes; every setter turns null into an empty string so getters never return
	/// null.
	/// </summary>
	public class ImageClassNameStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>印刷用クラス名 </summary>
		private string m_strPrintBitmapClassName = "";

		/// <summary>印刷用クラスアセンブリ名 </summary>
		private string m_strPrintBitmapClassAssemName = "";

		/// <summary>登録用クラス名 </summary>
		private string m_strSetBitmapClassName = "";

		/// <summary>登録用クラスアセンブリ名 </summary>
		private string m_strSetBitmapClassAssemName = "";

		/// <summary>印刷命令生成クラス名 </summary>
		private string m_strCommandFactoryClassName = "";

		/// <summary>印刷命令生成クラスアセンブリ名 </summary>
		private string m_strCommandFactoryClassAssemName = "";

		/// <summary>画像ファイルチェッククラス名 </summary>
		private string m_strCheckImageFileClassName = "";

		/// <summary>画像ファイルチェッククラスアセンブリ名 </summary>
		private string m_strCheckImageFileClassAssemName = "";

		/// <summary>
		/// 印刷用クラス名を返します。
		/// </summary>
		/// <returns> 印刷用クラス名 </returns>
		public virtual string GetPrintBitmapClassName()
		{
			return m_strPrintBitmapClassName;
		}

		/// <summary>
		/// 印刷用クラス名を設定します。
		/// </summary>
		/// <param name="strClassName"> 印刷用クラス名</param>
		public virtual void SetPrintBitmapClassName(string strClassName)
		{
			// Null becomes empty so callers can test the name without a null check.
			if (strClassName == null)
			{
				strClassName = "";
			}
			this.m_strPrintBitmapClassName = strClassName;
		}

		/// <summary>
		/// 印刷用クラスアセンブリ名を返します。
		/// </summary>
		/// <returns> 印刷用クラスアセンブリ名</returns>
		public virtual string GetPrintBitmapClassAssemName()
		{
			return m_strPrintBitmapClassAssemName;
		}

		/// <summary>
		/// 印刷用クラスアセンブリ名を設定します。
		/// </summary>
		/// <param name="strClassAssemName"> 印刷用クラスアセンブリ名</param>
		public virtual void SetPrintBitmapClassAssemName(string strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				strClassAssemName = "";
			}
			this.m_strPrintBitmapClassAssemName = strClassAssemName;
		}
		/// <summary>
		/// 登録用クラス名を返します。
		/// </summary>
		/// <returns> 登録用クラス名</returns>
		public virtual string GetSetBitmapClassName()
		{
			return m_strSetBitmapClassName;
		}

		/// <summary>
		/// 登録用クラス名を設定します。
		/// </summary>
		/// <param name="strClassName"> 登録用クラス名</param>
		public virtual void SetSetBitmapClassName(string strClassName)
		{
			if (strClassName == null)
			{
				strClassName = "";
			}
			this.m_strSetBitmapClassName = strClassName;
		}

		/// <summary>
		/// 登録用クラスアセンブリ名を返します。
		/// </summary>
		/// <returns> 登録用クラスアセンブリ名</returns>
		public virtual string GetSetBitmapClassAssemName()
		{
			return m_strSetBitmapClassAssemName;
		}

		/// <summary>
		/// 登録用クラスアセンブリ名を設定します。
		/// </summary>
		/// <param name="strClassAssemName"> 登録用クラスアセンブリ名</param>
		public virtual void SetSetBitmapClassAssemName(string strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				strClassAssemName = "";
			}
			this.m_strSetBitmapClassAssemName = strClassAssemName;
		}
		/// <summary>
		/// 印刷命令生成クラス名を返します。
		/// </summary>
		/// <returns> 印刷命令生成クラス名</returns>
		public virtual string GetCommandFactoryClassName()
		{
			return m_strCommandFactoryClassName;
		}

		/// <summary>
		/// 印刷命令生成クラス名を設定します。
		/// </summary>
		/// <param name="strClassName"> 印刷命令生成クラス名</param>
		public virtual void SetCommandFactoryClassName(string strClassName)
		{
			if (strClassName == null)
			{
				strClassName = "";
			}
			this.m_strCommandFactoryClassName = strClassName;
		}

		/// <summary>
		/// 印刷命令生成クラスアセンブリ名を返します。
		/// </summary>
		/// <returns> 印刷命令生成クラスアセンブリ名</returns>
		public virtual string GetCommandFactoryClassAssemName()
		{
			return m_strCommandFactoryClassAssemName;
		}

		/// <summary>
		/// 印刷命令生成クラスアセンブリ名を設定します。
		/// </summary>
		/// <param name="strClassAssemName"> 印刷命令生成クラスアセンブリ名</param>
		public virtual void SetCommandFactoryClassAssemName(string strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				strClassAssemName = "";
			}
			this.m_strCommandFactoryClassAssemName = strClassAssemName;
		}

		/// <summary>
		/// 画像ファイルチェッククラス名を返します。
		/// </summary>
		/// <returns> 画像ファイルチェッククラス名</returns>
		public virtual string GetCheckImageFileClassName()
		{
			return m_strCheckImageFileClassName;
		}

		/// <summary>
		/// 画像ファイルチェッククラス名を設定します。
		/// </summary>
		/// <param name="strClassName"> 画像ファイルチェッククラス名</param>
		public virtual void SetCheckImageFileClassName(string strClassName)
		{
			if (strClassName == null)
			{
				strClassName = "";
			}
			this.m_strCheckImageFileClassName = strClassName;
		}

		/// <summary>
		/// 画像ファイルチェッククラスアセンブリ名を返します。
		/// </summary>
		/// <returns> 画像ファイルチェッククラスアセンブリ名</returns>
		public virtual string GetCheckImageFileClassAssemName()
		{
			return m_strCheckImageFileClassAssemName;
		}

		/// <summary>
		/// 画像ファイルチェッククラスアセンブリ名を設定します。
		/// </summary>
		/// <param name="strClassAssemName"> 画像ファイルチェッククラスアセンブリ名</param>
		public virtual void SetCheckImageFileClassAssemName(string strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				strClassAssemName = "";
			}
			this.m_strCheckImageFileClassAssemName = strClassAssemName;
		}
	}
}
