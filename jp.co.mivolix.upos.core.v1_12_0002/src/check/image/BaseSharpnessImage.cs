// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/BaseSharpnessImage.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	/// <summary>
	/// シャープネス変換インターフェース
	/// </summary>
	public interface BaseSharpnessImage
	{
		/// <summary>
		/// シャープネス変換設定構造体を設定。
		/// </summary>
		/// <param name="objConfig">シャープネス変換設定</param>
		/// <see>BaseSharpnessImage.SetSharpnessConfig</see>
		void SetSharpnessConfig(
			SharpnessConfigStruct objConfig);

		/// <summary>
		/// 処理対象の画像に対してシャープネス処理を実行
		/// </summary>
		/// <param name="objImage">シャープネス変換対象画像データオブジェクト</param>
		/// <param name="iColor">シャープネス変換対象色</param>
		/// <returns>シャープネス変換後の画像データオブジェクト</returns>
		ImageData ExecuteShapness(ImageData objImage, int iColor);
	}
}
