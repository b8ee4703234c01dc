using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// クラス名を格納する構造体です。
	/// </summary>
	public class ClassNameStruct : CommonStruct
	{
		/// <summary>
		/// テキストディスプレイデータを実装するクラス名
		/// </summary>
		private string m_strTextDisplayData = "";
		
		/// <summary>
		/// グラフィックディスプレイデータを実装するクラス名
		/// </summary>
		private string m_strGraphicDisplayData = "";
			
		/// <summary>
		/// テキストデータ解析を実装するクラス名
		/// </summary>
		private string m_strAnalyzeTextData = "";
		
		/// <summary>
		/// テキスト文字のスクロール表示を実装するクラス名
		/// </summary>
		private string m_strTextMarquee = "";
		
		/// <summary>
		/// グラフィック画像のスクロール表示を実装するクラス名
		/// </summary>
		private string m_strGraphicMarquee = "";
		
		/// <summary>
		/// テキストデータの タイプスタイル表示を実装するクラス名
		/// </summary>
		private string m_strTextTeletype = "";
		
		/// <summary>
		/// グラフィックデータの タイプスタイル表示を実装するクラス名
		/// </summary>
		private string m_strGraphicTeletype = "";
		
		/// <summary>
		/// 画像表示を実装するクラス名
		/// </summary>
		private string m_strDisplayImage = "";
		
		/// <summary>
		/// テキストディスプレイデータを実装するクラスのアセンブリ
		/// </summary>
		private string m_strTextDisplayDataAssem = "";
		
		/// <summary>
		/// グラフィックディスプレイデータを実装するクラスのアセンブリ
		/// </summary>
		private string m_strGraphicDisplayDataAssem = "";
			
		/// <summary>
		/// テキストデータ解析を実装するクラスのアセンブリ
		/// </summary>
		private string m_strAnalyzeTextDataAssem = "";
		
		/// <summary>
		/// テキスト文字のスクロール表示を実装するクラスのアセンブリ
		/// </summary>
		private string m_strTextMarqueeAssem = "";
		
		/// <summary>
		/// グラフィック画像のスクロール表示を実装するクラスのアセンブリ
		/// </summary>
		private string m_strGraphicMarqueeAssem = "";
		
		/// <summary>
		/// テキストデータの タイプスタイル表示を実装するクラスのアセンブリ
		/// </summary>
		private string m_strTextTeletypeAssem = "";
		
		/// <summary>
		/// グラフィックデータの タイプスタイル表示を実装するクラスのアセンブリ
		/// </summary>
		private string m_strGraphicTeletypeAssem = "";
		
		/// <summary>
		/// 画像表示を実装するクラスのアセンブリ
		/// </summary>
		private string m_strDisplayImageAssem = "";
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ClassNameStruct() : base()
		{
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strTextDisplayDataクラス名</returns>
		public virtual string GetTextDisplayData()
		{
			// Each getter returns the value last set, or an empty string if it was never set.
			return m_strTextDisplayData;
		}
		
		/// <summary>
		/// 引数からm_strTextDisplayDataクラス名を取得する
		/// </summary>
		public virtual void  SetTextDisplayData(string strClassName)
		{
			m_strTextDisplayData = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strGraphicDisplayDataクラス名</returns>
		public virtual string GetGraphicDisplayData()
		{
			return m_strGraphicDisplayData;
		}
		
		/// <summary>
		/// 引数からm_strGraphicDisplayDataクラス名を取得する
		/// </summary>
		public virtual void  SetGraphicDisplayData(string strClassName)
		{
			m_strGraphicDisplayData = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strAnalyzeTextDataクラス名</returns>
		public virtual string GetAnalyzeTextData()
		{
			return m_strAnalyzeTextData;
		}
		
		/// <summary>
		/// 引数からm_strAnalyzeTextDataクラス名を取得する
		/// </summary>
		public virtual void  SetAnalyzeTextData(string strClassName)
		{
			m_strAnalyzeTextData = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strTextMarqueeクラス名</returns>
		public virtual string GetTextMarquee()
		{
			return m_strTextMarquee;
		}
		
		/// <summary>
		/// 引数からm_strTextMarqueeクラス名を取得する
		/// </summary>
		public virtual void  SetTextMarquee(string strClassName)
		{
			m_strTextMarquee = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strGraphicMarqueeクラス名</returns>
		public virtual string GetGraphicMarquee()
		{
			return m_strGraphicMarquee;
		}
		
		/// <summary>
		/// 引数からm_strGraphicMarqueeクラス名を取得する
		/// </summary>
		public virtual void  SetGraphicMarquee(string strClassName)
		{
			m_strGraphicMarquee = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strTextTeletypeクラス名</returns>
		public virtual string GetTextTeletype()
		{
			return m_strTextTeletype;
		}
		
		/// <summary>
		/// 引数からm_strTextTeletypeクラス名を取得する
		/// </summary>
		public virtual void  SetTextTeletype(string strClassName)
		{
			m_strTextTeletype = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strGraphicTeletypeクラス名</returns>
		public virtual string GetGraphicTeletype()
		{
			return m_strGraphicTeletype;
		}
		
		/// <summary>
		/// 引数からm_strGraphicTeletypeクラス名を取得する
		/// </summary>
		public virtual void  SetGraphicTeletype(string strClassName)
		{
			m_strGraphicTeletype = strClassName;
		}
		
		/// <summary>
		/// クラス名を取得します。
		/// </summary>
		/// <returns>m_strDisplayImageクラス名</returns>
		public virtual string GetDisplayImage()
		{
			return m_strDisplayImage;
		}
		
		/// <summary>
		/// 引数からm_strDisplayImageクラス名を取得する
		/// </summary>
		public virtual void  SetDisplayImage(string strClassName)
		{
			m_strDisplayImage = strClassName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strTextDisplayDataクラスのアセンブリ名</returns>
		public virtual string GetTextDisplayDataAssem()
		{
			return m_strTextDisplayDataAssem;
		}
		
		/// <summary>
		/// 引数からm_strTextDisplayDataクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetTextDisplayDataAssem(string strAssemblyName)
		{
			m_strTextDisplayDataAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strGraphicDisplayDataクラスのアセンブリ名</returns>
		public virtual string GetGraphicDisplayDataAssem()
		{
			return m_strGraphicDisplayDataAssem;
		}
		
		/// <summary>
		/// 引数からm_strGraphicDisplayDataクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetGraphicDisplayDataAssem(string strAssemblyName)
		{
			m_strGraphicDisplayDataAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strAnalyzeTextDataクラスのアセンブリ名</returns>
		public virtual string GetAnalyzeTextDataAssem()
		{
			return m_strAnalyzeTextDataAssem;
		}
		
		/// <summary>
		/// 引数からm_strAnalyzeTextDataクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetAnalyzeTextDataAssem(string strAssemblyName)
		{
			m_strAnalyzeTextDataAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strTextMarqueeクラスのアセンブリ名</returns>
		public virtual string GetTextMarqueeAssem()
		{
			return m_strTextMarqueeAssem;
		}
		
		/// <summary>
		/// 引数からm_strTextMarqueeクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetTextMarqueeAssem(string strAssemblyName)
		{
			m_strTextMarqueeAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strGraphicMarqueeクラスのアセンブリ名</returns>
		public virtual string GetGraphicMarqueeAssem()
		{
			return m_strGraphicMarqueeAssem;
		}
		
		/// <summary>
		/// 引数からm_strGraphicMarqueeクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetGraphicMarqueeAssem(string strAssemblyName)
		{
			m_strGraphicMarqueeAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strTextTeletypeクラスのアセンブリ名</returns>
		public virtual string GetTextTeletypeAssem()
		{
			return m_strTextTeletypeAssem;
		}
		
		/// <summary>
		/// 引数からm_strTextTeletypeクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetTextTeletypeAssem(string strAssemblyName)
		{
			m_strTextTeletypeAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strGraphicTeletypeクラスのアセンブリ名</returns>
		public virtual string GetGraphicTeletypeAssem()
		{
			return m_strGraphicTeletypeAssem;
		}
		
		/// <summary>
		/// 引数からm_strGraphicTeletypeクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetGraphicTeletypeAssem(string strAssemblyName)
		{
			m_strGraphicTeletypeAssem = strAssemblyName;
		}
		
		/// <summary>
		/// アセンブリ名を取得します。
		/// </summary>
		/// <returns>m_strDisplayImageクラスのアセンブリ名</returns>
		public virtual string GetDisplayImageAssem()
		{
			return m_strDisplayImageAssem;
		}
		
		/// <summary>
		/// 引数からm_strDisplayImageクラスのアセンブリ名を取得する
		/// </summary>
		public virtual void  SetDisplayImageAssem(string strAssemblyName)
		{
			m_strDisplayImageAssem = strAssemblyName;
		}
	}
}
