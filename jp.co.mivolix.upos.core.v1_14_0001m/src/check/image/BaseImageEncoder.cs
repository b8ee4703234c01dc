namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	/// <summary>
	/// 画像エンコードインターフェース
	/// </summary>
	public interface BaseImageEncoder
	{
		/// <summary>
		/// 画像変換(ImageData→byte[])。
		/// </summary>
		/// <param name="objImage">変換対象画像データオブジェクト</param>
		/// <param name="iXResolution">分解能(水平)</param>
		/// <param name="iYResolution">分解能(垂直)</param>
		/// <returns>変換後の画像データオブジェクト</returns>
		/// <see>BaseImageEncoder.Encode</see>
		ImageDataStruct Encode(ImageData objImage, int iXResolution, int iYResolution);

		/// <summary>
		/// 画像変換(ImageData→byte[])。
		/// </summary>
		/// <param name="objImage">変換対象画像データオブジェクト</param>
		/// <returns>変換後の画像データオブジェクト</returns>
		/// <see>BaseImageEncoder.Encode</see>
		ImageDataStruct Encode(ImageData objImage);
	}
}
