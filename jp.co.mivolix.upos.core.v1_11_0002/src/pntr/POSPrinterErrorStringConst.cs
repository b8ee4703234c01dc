namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// エラー文字列を表現する定数値クラス
	/// </summary>
	/// <version> 1.0 </version>
	public class POSPrinterErrorStringConst
	{
		/// <summary>
		/// バ イ ナ リ 通信のタイムアウト
		/// </summary>
		public const string ERROR_STR_TRANSMIT_TIMEOUT = "It could not complete output within the specified period.";
		
		/// <summary>
		/// 指定さ れ た station が搭載さ れ て い な い
		/// </summary>
		public const string ERROR_STR_NOSTATION = "The specified station is not mounted.";
		
		/// <summary>
		/// 回 転 印 刷 中
		/// </summary>
		public const string ERROR_STR_ROTATE_MODE = "Under rotation printing.";
		
		/// <summary>
		/// ト ラ ン ザ ク シ ョ ン 印 刷 中
		/// </summary>
		public const string ERROR_STR_TRANSACTION_MODE = "Under transaction printing.";
		
		/// <summary>
		/// 初 期 化 処 理 中
		/// </summary>
		public const string ERROR_STR_INITIALIZE = "The printer is currently being initialized.";
		
		/// <summary>
		/// 不 正 な stationが指定さ れ て い る
		/// </summary>
		public const string ERROR_STR_INVALID_STATION = "\"station\" parameter is illegal.";
		
		/// <summary>
		/// リ ス タ ー ト 処 理 中
		/// </summary>
		public const string ERROR_STR_RESTART = "The printer power was restored.";
		
		/// <summary>
		/// プ リ ン タ か ら の レ ス ポ ン ス が 不 当
		/// </summary>
		public const string ERROR_STR_ILLEGAL_RESPONSE = "The response from the printer is illegal.";
		
		/// <summary>
		/// S L I P 紙 が TOF ま で 排 紙 で き な い
		/// </summary>
		public const string ERROR_STR_CANNOT_FEED_TOF = "The slip cannot be rewound under the current state.";
		
		/// <summary>
		/// プ リ ン タ 状 態 が 不 正
		/// </summary>
		public const string ERROR_STR_INVALID_MODE = "The printer state is illegal.";
		
		/// <summary>
		/// ラベル用紙 の 位 置 が 不 正
		/// </summary>
		public const string ERROR_STR_INVALID_LABEL_POSITION = "The position of the label form illegal.";
		
		/// <summary>
		/// 指 定 さ れ た ポ ー ト は 別 の ス テ ー シ ョ ン が 使 用 し て い る 。
		/// </summary>
		public const string ERROR_STR_USING_SAME_PORT = "The same communication port is using another.";
		
		/// <summary>
		/// PageModeStationプロパティで指定されたステーションがサポートしていない機能
		/// </summary>
		public const string ERROR_STR_PAGEMODE_NOT_SUPPORT = "Station that was specified with the PageModeStation property is not supporting this function.";
		
		/// <summary>
		/// PageModeStationプロパティに有効な値が設定されていない
		/// </summary>
		public const string ERROR_STR_NOT_SELECT_STATION = "Invalid value is set to the PageModeStation property.";
		
		/// <summary>
		/// ロールシートではない印刷中
		/// </summary>
		public const string ERROR_STR_NOT_PAGE_MODE = "Not pagemode printing.";
		
		/// <summary>
		/// ロールシートの印刷中
		/// </summary>
		public const string ERROR_STR_PAGE_MODE = "Under pagemode printing.";
		
		/// <summary>
		/// 回転印刷がサポートされていない
		/// </summary>
		public const string ERROR_STR_INCAPABLE_ROTATE = "Rotation printing is not supported.";
		
		/// <summary>
		/// バッファクリア中
		/// </summary>
		public const string ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";
		
		/// <summary>
		/// 非同期中
		/// </summary>
		public const string ERROR_STR_STATE_ASYNC_MODE = "Under asynchronous output.";
		
		//<7533>
		/// <summary>
		/// dataの異常
		/// </summary>
		public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// symbologyの異常
		/// </summary>
		public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// heightの異常
		/// </summary>
		public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// widthの異常
		/// </summary>
		public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// alignmentの異常
		/// </summary>
		public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// textPositionの異常
		/// </summary>
		public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// ファイル型式の異常
		/// </summary>
		public const string ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";
		
		//<7533>
		/// <summary>
		/// ファイル形式の異常
		/// </summary>
		public const string ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";
		
		// ---------- ファイル読み込み異常 ----------
		//<7533>
		/// <summary>
		/// URL 接続に失敗
		/// </summary>
		public const string ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";
		
		// ---------- 画 像 処 理 異常----------
		//<7533>
		/// <summary>
		/// 画像オブジェクト生成に失敗(1/2)
		/// </summary>
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";
		
		//<7533>
		/// <summary>
		/// 画像オブジェクト生成に失敗(2/2)
		/// </summary>
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";
		
		//<7533>
		/// <summary>
		/// サイズが大きすぎる
		/// </summary>
		public const string ERROR_STR_IMG_TOOBIG = "This image is too big.";
		
		//<7533>
		/// <summary>
		/// 画像のサイズ異常
		/// </summary>
		public const string ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";
		
		//<7533>
		/// <summary>
		/// 画像のピクセルデータ取得異常
		/// </summary>
		public const string ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";
		
		// ---------- align異常 ----------
		//<7533>
		/// <summary>
		/// align異常
		/// </summary>
		public const string ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		
		// ---------- width異常 ----------
		//<7533>
		/// <summary>
		/// width異常
		/// </summary>
		public const string ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";
		
		// ---------- bitmap番号異常 ----------
		//<7533>
		/// <summary>
		/// bitmap番号異常
		/// </summary>
		public const string ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal.";
		
		//<7533>
		/// <summary>
		/// ファームリカバリ処理中に異常
		/// </summary>
		public const string ERROR_STR_FIRM_RECOVERY_ERROR = "The error occurred during recovery of firmware processing.";
		
		/// <summary>
		/// JNI のロードに失敗
		/// </summary>
		public const string ERROR_STR_FAILED_JNI = "Failed to load the JNI.";
	}
}
