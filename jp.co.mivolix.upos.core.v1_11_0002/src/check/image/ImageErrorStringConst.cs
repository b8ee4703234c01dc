namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary>
	/// 文字データクラス
	/// </summary>
	/// <version> 1.0 </version>
	public class ImageErrorStringConst
	{
		//<7557>
		/// <summary>
		/// JAIのロードに失敗
		/// </summary>
		public const string ERROR_STR_LOAD_JAI = "Failed to load the JAI.";
	}
}
