namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	/// <summary>
	/// コントラスト変換クラスのインターフェース
	/// </summary>
	public interface BaseContrastImage
	{
		/// <summary>
		/// コントラスト変換設定構造体を設定。
		/// </summary>
		/// <param name="objConfig">コントラスト変換設定</param>
		/// <see>BaseContrastImage.SetContrastConfig</see>
		void SetContrastConfig(
			ContrastConfigStruct objConfig);

		/// <summary>
		/// 処理対象の画像に対してコントラスト処理を実行
		/// </summary>
		/// <param name="objImage">コントラスト変換対象画像データオブジェクト</param>
		/// <param name="iContrast">コントラスト変換のキーになる値</param>
		/// <returns>コントラスト変換後の画像データオブジェクト</returns>
		ImageData ExecuteContrast(ImageData objImage, int iContrast);
	}
}
