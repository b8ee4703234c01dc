using jp.co.mivolix.upos.core.v1_14_0001T1.disp.image;
namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.image
{
	using XMLDeviceInfo = jp.co.mivolix.uposcommon.util.XML.BaseXMLDeviceInfo;

	/// <summary>
	/// SetImageの登録データを扱うクラスのインタフェースです。
	/// </summary>
	public interface BaseSetImage
	{
		/// <summary>
		/// オブジェクトを初期化する
		/// </summary>
		/// <param name="objDeviceInfo">デバイス情報</param>
		void InitInstance(XMLDeviceInfo objDeviceInfo);

		/// <summary>
		/// オブジェクト解放。
		/// </summary>
		void DestroyInstance();
		
		/// <summary>
		/// 登録可能な最大データサイズを設定します。
		/// </summary>
		/// <param name="iSize">データサイズ</param>
		void SetMaxBufferSize(int iSize);
		
		/// <summary>
		/// ワークイメージを保存する
		/// </summary>
		void SaveWorkImage();
			
		/// <summary>
		/// デバイスに登録しているワークイメージを削除
		/// </summary>
		void ClearWorkImage();

		/// <summary>
		/// 登録済み画像番号を更新する
		/// </summary>
		void UpdateNumber();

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
		/// 指定された画像をSetImageの登録データとして登録する
		/// </summary>
		/// <param name="iBitmapNumber">登録画像番号</param>
		/// <param name="strFileName">画像ファイルパス名</param>
		/// <param name="iWidth">表示する横幅</param>
		/// <param name="iAlignmentX">x軸に対する配置指定</param>
		/// <param name="iAlignmentY">y軸に対する配置指定</param>
		void SetBitmap(
			int iBitmapNumber,
			string strFileName,
			int iWidth,
			int iAlignmentX,
			int iAlignmentY);
	
	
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

		/// <summary>
		/// SetImageで登録した画像を転送するためのコマンドを返す
		/// </summary>
		/// <returns>転送バイト配列</returns>
		byte[] GetDownloadCommand();
	}
}
