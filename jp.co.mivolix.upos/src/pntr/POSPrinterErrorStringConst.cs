namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// POSPrinterの独自のエラー文字列を集約した。
    /// </summary>
    public class POSPrinterErrorStringConst
    {
        /// <summary>
        /// 出力タイムアウト
        /// </summary>
        public const string ERROR_STR_TRANSMIT_TIMEOUT = "It could not complete output within the specified period.";

        /// <summary>
        /// ステーションが未搭載
        /// </summary>
        public const string ERROR_STR_NOSTATION = "The specified station is not mounted.";

        /// <summary>
        /// 回転印刷中
        /// </summary>
        public const string ERROR_STR_ROTATE_MODE = "Under rotation printing.";

        /// <summary>
        /// トランザクション印刷中
        /// </summary>
        public const string ERROR_STR_TRANSACTION_MODE = "Under transaction printing.";

        /// <summary>
        /// プリンタ初期化中
        /// </summary>
        public const string ERROR_STR_INITIALIZE = "The printer is currently being initialized.";

        /// <summary>
        /// パラメータが不正 Station情報が違う
        /// </summary>
        public const string ERROR_STR_INVALID_STATION = "\"station\" parameter is illegal.";

        /// <summary>
        /// プリンタ電源の復旧を検知した
        /// </summary>
        public const string ERROR_STR_RESTART = "The printer power was restored.";

        /// <summary>
        /// プリンタからの応答データ不正
        /// </summary>
        public const string ERROR_STR_ILLEGAL_RESPONSE = "The response from the printer is illegal.";

        /// <summary>
        /// スリップを巻き戻すことが出来ない
        /// </summary>
        public const string ERROR_STR_CANNOT_FEED_TOF = "The slip cannot be rewound under the current state.";

        /// <summary>
        /// プリンタのモード生異常
        /// </summary>
        public const string ERROR_STR_INVALID_MODE = "The printer state is illegal.";

        /// <summary>
        /// ラベル様紙 不正値
        /// </summary>
        public const string ERROR_STR_INVALID_LABEL_POSITION = "The position of the label form illegal.";

        /// <summary>
        /// 他プロセスが使用中
        /// </summary>
        public const string ERROR_STR_USING_SAME_PORT = "The same communication port is using another.";

        /// <summary>
        /// ページモード設定定なし
        /// </summary>
        public const string ERROR_STR_PAGEMODE_NOT_SUPPORT = "Station that was specified with the PageModeStation property is not supporting this function.";

        /// <summary>
        /// ページモード設定定なし
        /// </summary>
        public const string ERROR_STR_NOT_SELECT_STATION = "Invalid value is set to the PageModeStation property.";

        /// <summary>
        /// ページモード設定時の印字では無い
        /// </summary>
        public const string ERROR_STR_NOT_PAGE_MODE = "Not pagemode printing.";

        /// <summary>
        /// ページモード印字中
        /// </summary>
        public const string ERROR_STR_PAGE_MODE = "Under pagemode printing.";

        /// <summary>
        /// 回転印字中にRotatePrint指定が行われた
        /// </summary>
        public const string ERROR_STR_INCAPABLE_ROTATE = "Rotation printing is not supported.";

        /// <summary>
        /// 状態クリア中
        /// </summary>
        public const string ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";

        /// <summary>
        /// 非同期出力中
        /// </summary>
        public const string ERROR_STR_STATE_ASYNC_MODE = "Under asynchronous output.";

        /// <summary>
        /// 引数不正:data
        /// </summary>
        public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";

        /// <summary>
        /// 引数不正:symbology
        /// </summary>
        public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";

        /// <summary>
        /// 引数不正:height
        /// </summary>
        public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";

        /// <summary>
        /// 引数不正:width
        /// </summary>
        public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";

        /// <summary>
        /// 引数不正:alignment
        /// </summary>
        public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";

        /// <summary>
        /// 引数不正:textPosition
        /// </summary>
        public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";

        /// <summary>
        /// ファイルタイプが違う
        /// </summary>
        public const string ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";

        /// <summary>
        /// ファイルフォーマットが不正
        /// </summary>
        public const string ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";

        /// <summary>
        /// URLにアクセスできません
        /// </summary>
        public const string ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";

        /// <summary>
        /// イメージオブジェクトを生成できません
        /// 1.標準
        /// </summary>
        public const string ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";

        /// <summary>
        /// イメージオブジェクトを生成できません
        /// 2.JAI版
        /// </summary>
        public const string ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";

        /// <summary>
        /// 大きすぎるイメージ
        /// </summary>
        public const string ERROR_STR_IMG_TOOBIG = "This image is too big.";

        /// <summary>
        /// イメージサイズ値が0以下
        /// </summary>
        public const string ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";

        /// <summary>
        /// ピクセルデータ取得エラー
        /// </summary>
        public const string ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";

        /// <summary>
        /// 引数不正:alignment
        /// </summary>
        public const string ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";

        /// <summary>
        /// 引数不正:width
        /// </summary>
        public const string ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";
        
        /// <summary>
        /// 引数不正:bitmapNumber
        /// </summary>
        public const string ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal.";

        // ファーム処理リカバリーエラー
        public const string ERROR_STR_FIRM_RECOVERY_ERROR = "The error occurred during recovery of firmware processing.";


    };
}
