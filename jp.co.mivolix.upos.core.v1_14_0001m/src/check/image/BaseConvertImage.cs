namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	/// <summary>
	/// 色深度変換クラスインタフェース
	/// </summary>
	public interface BaseConvertImage
	{
		/// <summary>
		/// 色深度変換設定構造体を設定。
		/// </summary>
		/// <param name="objConfig">色深度変換設定</param>
		/// <see>BaseConvertImage.SetImageConfig</see>
		void SetImageConfig(ImageConfigStruct objConfig);

		/// <summary>
		/// 処理対象の画像のColor属性を変更する。
		/// </summary>
		/// <param name="objImage">変換対象の画像データオブジェクト</param>
		/// <param name="iColor">変換対象色</param>
		/// <returns>変換後の画像データオブジェクト</returns>
		ImageData ExecuteConvert(ImageData objImage, int iColor);
	}
}
