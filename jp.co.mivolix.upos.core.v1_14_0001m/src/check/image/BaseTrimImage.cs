namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	/// <summary>
	/// 画像トリミングインターフェース
	/// </summary>
	public interface BaseTrimImage
	{
		/// <summary>
		/// 画像トリミング設定構造体を設定します。
		/// </summary>
		/// <param name="objConfig">画像トリミング設定</param>
		/// <see>BaseTrimImage.SetTrimConfig</see>
		void SetTrimConfig(TrimConfigStruct objConfig);

		/// <summary>
		/// 処理対象の画像の表示範囲のトリミングを実行します。
		/// </summary>
		/// <param name="objImage">トリミング対象画像データオブジェクト</param>
		/// <see>BaseTrimImage.ExecuteTrim</see>
		void ExecuteTrim(ImageData objImage);
	}
}
