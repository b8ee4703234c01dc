// Core v1_14_0001T1 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/disp/image/BaseDisplayImage.cs).
using XMLDeviceInfo = jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	/// <summary>
	/// イメージを扱うクラスのインターフェイスです。
	/// </summary>
	public interface BaseDisplayImage
	{
		/// <summary>
		/// オブジェクトを初期化し、登録済み画像を取得する
		/// </summary>
		/// <param name="objDeviceInfo">デバイス情報</param>
		void InitInstance(XMLDeviceInfo objDeviceInfo);

		/// <summary>
		/// オブジェクトを解放する
		/// </summary>
		void DestroyInstance();

		/// <summary>
		/// ワークイメージを保存する
		/// </summary>
		void SaveWorkImage();
							
		/// <summary>
		/// デバイスに登録しているワークイメージを削除
		/// </summary>
		void ClearWorkImage();

		/// <summary>
		/// 登録されている画像をすべて削除
		/// </summary>
		void DeleteAllBitmap();

		/// <summary>
		/// 指定された登録画像情報を返す
		/// </summary>
		/// <param name="iImageNumber">登録画像番号</param>
		/// <returns>登録画像情報構造体</returns>
		RegistrationImageStruct SearchImage(int iImageNumber);

		/// <summary>
		/// 指定された画像を削除する
		/// </summary>
		/// <param name="iImageNumber">登録画像番号</param>
		void DeleteBitmap(int iImageNumber);
	
		/// <summary>
		/// 指定された画像を表示する
		/// </summary>
		/// <param name="strFileName">画像ファイルパス名</param>
		/// <param name="iWidth">表示する横幅</param>
		/// <param name="iAlignmentX">x軸に対する配置指定</param>
		/// <param name="iAlignmentY">y軸に対する配置指定</param>
		/// <returns>処理結果</returns>
		int DisplayBitmap(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY);

		/// <summary>
		/// 登録画像を表示するためのコマンドを返す
		/// </summary>
		/// <param name="iImageNumber">登録画像番号</param>
		/// <param name="iX">X軸座標</param>
		/// <param name="iY">Y軸座標</param>
		/// <param name="iWidth">横幅ドット数</param>
		/// <param name="iHeight">縦幅ドット数</param>
		/// <returns>表示データバイト配列</returns>
		byte[] GetDisplayCommand(
			int iImageNumber,
			int iX,
			int iY,
			int iWidth,
			int iHeight);
	}
}
