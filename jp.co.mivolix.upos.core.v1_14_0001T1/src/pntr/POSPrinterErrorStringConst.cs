namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary> POSPrinterのエラーに対応した文字列定数</summary>
	public class POSPrinterErrorStringConst
	{
		/// <summary> タイムアウトエラー用文字列.</summary>
		public const string ERROR_STR_TRANSMIT_TIMEOUT = "It could not complete output within the specified period.";
		/// <summary> ステーションが実装されていないエラー用文字列.</summary>
		public const string ERROR_STR_NOSTATION = "The specified station is not mounted.";
		/// <summary> 回転サポートしているエラー用文字列.</summary>
		public const string ERROR_STR_ROTATE_MODE = "Under rotation printing.";
		/// <summary> Transaction印刷中エラー用文字列.</summary>
		public const string ERROR_STR_TRANSACTION_MODE = "Under transaction printing.";
		/// <summary> 二重に初期化処理を呼ぶエラー用文字列.</summary>
		public const string ERROR_STR_INITIALIZE = "The printer is currently being initialized.";
		/// <summary> 印刷局面の内容が不明エラー用文字列.</summary>
		public const string ERROR_STR_INVALID_STATION = "\"station\" parameter is illegal.";
		/// <summary> リストレーションエラー用文字列.</summary>
		public const string ERROR_STR_RESTART = "The printer power was restored.";
		/// <summary> 値が壊れている用文字列.</summary>
		public const string ERROR_STR_ILLEGAL_RESPONSE = "The response from the printer is illegal.";
		/// <summary> 巻き戻しサポートしてない用文字列.</summary>
		public const string ERROR_STR_CANNOT_FEED_TOF = "The slip cannot be rewound under the current state.";
		/// <summary> プリンターの状態が異常エラー用文字列.</summary>
		public const string ERROR_STR_INVALID_MODE = "The printer state is illegal.";
		/// <summary> ラベル・フォームの位置不明エラー用文字列.</summary>
		public const string ERROR_STR_INVALID_LABEL_POSITION = "The position of the label form illegal.";
		/// <summary> ポート排他エラー用文字列.</summary>
		public const string ERROR_STR_USING_SAME_PORT = "The same communication port is using another.";
		/// <summary> PageModeStationではサポートしていない.</summary>
		public const string ERROR_STR_PAGEMODE_NOT_SUPPORT = "Station that was specified with the PageModeStation property is not supporting this function.";
		/// <summary> ステーションが選択されていない.</summary>
		public const string ERROR_STR_NOT_SELECT_STATION = "Invalid value is set to the PageModeStation property.";
		/// <summary> PageModeではない.</summary>
		public const string ERROR_STR_NOT_PAGE_MODE = "Not pagemode printing.";
		/// <summary> PageModeである.</summary>
		public const string ERROR_STR_PAGE_MODE = "Under pagemode printing.";
		/// <summary> 回転印刷がサポートされていない.</summary>
		public const string ERROR_STR_INCAPABLE_ROTATE = "Rotation printing is not supported.";
		/// <summary> Clear中.</summary>
		public const string ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";
		/// <summary> 非同期実行中.</summary>
		public const string ERROR_STR_STATE_ASYNC_MODE = "Under asynchronous output.";
		/// <summary>バーコードデータ不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";
		/// <summary>バーコードシンボル不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";
		/// <summary>バーコード高さ不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";
		/// <summary>バーコード幅不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";
		/// <summary>バーコードアラメント不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		/// <summary>バーコードHRI不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";
		/// <summary>イメージ：ファイルタイプがあいません</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";
		/// <summary>イメージ：ファイルフォーマットが不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";
		/// <summary>イメージ：Urlからデータを取得できない</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";
		/// <summary>イメージ：Imageオブジェクトを作成できませんでした。</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";
		/// <summary>イメージ：JAIを使ってImageオブジェクトを作成できませんでした。</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";
		/// <summary>イメージ：処理不可能な画像サイズ</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_TOOBIG = "This image is too big.";
		/// <summary>イメージ：画像サイズ値不正</summary>
		/// <since> Ver1.7.0 </since>
		public const string ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";
		/// <summary>イメージ：不正なピクセルデータ</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";
		/// <summary>イメージ：alignment不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		/// <summary>イメージ：width不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";
		/// <summary>イメージ：bitmapNumber不正</summary>
		/// <since> Ver1.6.0 </since>
		public const string ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal.";
		/// <summary>ファームウェア回復処理時のエラー用文字列</summary>
		/// <since> Ver1.9.0 </since>
		public const string ERROR_STR_FIRM_RECOVERY_ERROR = "The error occurred during recovery of firmware processing.";
		/// <summary>JNIのロードに失敗</summary>
		/// <since> Ver1.9.0 </since>
		public const string ERROR_STR_FAILED_JNI = "Failed to load the JNI.";
	}
}
