// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/BaseImageDecoder.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	using System.Drawing;

	/// <summary>
	/// 画像デコードインターフェース
	/// </summary>
	public interface BaseImageDecoder
	{
		/// <summary>
		/// デコード処理実行
		/// <param name="objImage">デコード対象の画像データ(DisplayImage用)データオブジェクト</param>
		/// </summary>
		/// <see>BaseImageDecoder.Decode</see>
		Bitmap Decode(ImageDataStruct objImage);
	}
}
