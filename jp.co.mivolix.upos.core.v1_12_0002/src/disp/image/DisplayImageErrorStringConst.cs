namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	/// <remarks>
	///An error message definition(English)
	/// </remarks>
	public class DisplayImageErrorStringConst
	{
		// 定義した画像アドレスに画像が登録されているがDeviceのイメージ管理領域
		// がいっぱいで登録できなかった場合
		public const string ERROR_STR_IMG_BUFFER_FULL  = "The registration area of the device became full.";
	}
}
