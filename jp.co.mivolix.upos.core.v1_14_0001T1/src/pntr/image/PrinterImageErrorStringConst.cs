using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// Fixed English error texts shared by image handling; the texts are part of the messages
	/// callers see.
	/// </summary>
	public abstract class PrinterImageErrorStringConst
	{
		/// <summary> 
		/// ファイルタイプの異なる場合
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";
		
		/// <summary> 
		/// ファイルフォーマットの不正な場合
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";
		
		/// <summary> 
		/// アライメント不正の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		
		/// <summary> 
		/// ビットマップ幅不正の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";
		
		/// <summary> 
		/// ビットマップ番号不正の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal.";
		
		/// <summary> 
		/// ファイル不存在の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_NOEXISTS_FILE = "The file was not found.";
		
		/// <summary> 
		/// URL接続失敗
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";
		
		/// <summary> 
		/// イメージファイル読込不能の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";
		
		/// <summary> 
		/// イメージファイル読込不能（JAI）の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";
		
		/// <summary> 
		/// 固定長イメージのサイズが大きすぎる場合
		/// </summary>
		public const System.String ERROR_STR_IMG_TOOBIG = "This image is too big.";
		
		/// <summary> 
		/// イメージサイズが0もしくはマイナスの場合
		/// </summary>
		public const System.String ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";
		
		/// <summary> 
		/// ピクセルデータ不良の場合
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";
	}
}
