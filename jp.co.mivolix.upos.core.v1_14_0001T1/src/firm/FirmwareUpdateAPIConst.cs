/*
 * Lists the raw codes returned by the native flash library. Success codes sit at 0 and at
 * multiples of 0x10000 (65536, 131072, 196608), far above every error code. The error codes are
 * grouped by hundreds: 1 to 4 for version-check failures, 100s for port, communication check, mode
 * change and negotiation, 200s for the firmware file, 300s for firmware part information, 400s for
 * transfer, printer status and reset, 500 to 503 for version comparison, 600s for host status, and
 * 1000 to 1003 for stop, port close, memory and history.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    /// <summary>
    /// UpdateFirmwareThread compares the result of NativeFirmwareUpdate with DOWNLOAD_SUCCESS, so
    /// values from this table are what reach NotifyProcessEnd; -1 is not in it and marks an
    /// exception caught by the managed wrapper. Several values match FirmwareConst codes with other
    /// meanings: 100 is ERR_PORT_OPEN here but FIRM_RESULT_ERROR there, and version comparison uses
    /// 500 to 503 here against 11 to 14 there. A code must therefore be read against the table it
    /// came from. The number after ERR_INFO_ is not the value; ERR_INFO_09, for instance, is 305.
    /// </summary>
    public class FirmwareUpdateAPIConst
    {
        /// <summary>DownLoad成功</summary>
        public const int DOWNLOAD_SUCCESS = 0x00000000;
        /// <summary>ポート検索成功</summary>
        public const int PORTFIND_SUCCESS = 0x00010000;
        /// <summary>通信テスト成功</summary>
        public const int COMMTEST_SUCCESS = 0x00020000;
        /// <summary>アップロード成功</summary>
        public const int UPLOAD_SUCCESS = 0x00030000;

        /// <summary>ファームバージョンチェックエラー 関数内部処理失敗</summary>
        public const int ERR_CHECK_VERSION_1 = 1;
        /// <summary>ファームバージョンチェックエラー 997:不正なファームのためにDownGrade</summary>
        public const int ERR_CHECK_VERSION_2 = 2;
        /// <summary>ファームバージョンチェックエラー 998:回復モードより复帰しなかった</summary>
        public const int ERR_CHECK_VERSION_3 = 3;
        /// <summary>ファームバージョンチェックエラー 999:Info_03ファームの完全実行を待つ：異常</summary>
        public const int ERR_CHECK_VERSION_4 = 4;
        /// <summary>ポートオープン失敗</summary>
        public const int ERR_PORT_OPEN = 100;
        /// <summary>インタフェース通信確認失敗</summary>
        public const int ERR_COMM_TEST = 101;
        /// <summary>回復モード失敗</summary>
        public const int ERR_MODEIN = 102;
        /// <summary>ネゴシエーションエラー</summary>
        public const int ERR_NEGOTIATION = 103;
        /// <summary>ファイルオープンエラー</summary>
        public const int ERR_FILE_OPEN = 200;
        /// <summary>ファイルフォーマットエラー:ファイルレングスエラー</summary>
        public const int ERR_FILE_FORMAT_0 = 201;
        /// <summary>ファイルフォーマットエラー:ファイルチェックサムエラー</summary>
        public const int ERR_FILE_FORMAT_1 = 202;
        /// <summary>ファイルフォーマットエラー:ファイルフォーマットエラー</summary>
        public const int ERR_FILE_FORMAT_2 = 203;
        /// <summary>ファイルフォーマットエラー:遠隔自己エラー</summary>
        public const int ERR_FILE_REMOTE = 204;
        /// <summary>ファイルフォーマットエラー:ファイル認識エラー</summary>
        public const int ERR_FILE_PTRID = 205;
        /// <summary>INFO_ファームバージョンチェックエラー00</summary>
        public const int ERR_INFO = 300;
        /// <summary>INFO_ 要求した情報がファーム内に存在しない</summary>
        public const int ERR_INFO_00 = 301;
        /// <summary>INFO_ ファーム部位情報を受信できない</summary>
        public const int ERR_INFO_10 = 302;
        /// <summary>INFO_ ブートファーム部位情報を受信できない</summary>
        public const int ERR_INFO_20 = 303;
        /// <summary>INFO_ Alt-OSファーム部位情報を受信できない</summary>
        public const int ERR_INFO_21 = 304;
        /// <summary>INFO_ ファイルのファーム部位バージョン情報が異常</summary>
        public const int ERR_INFO_09 = 305;
        /// <summary>INFO_ ファイルのブートファーム部位バージョン情報が異常</summary>
        public const int ERR_INFO_19 = 306;
        /// <summary>INFO_ ファイルのAlt-OS部位バージョン情報が異常</summary>
        public const int ERR_INFO_29 = 307;
        /// <summary>INFO_ ファイル内に本プリンタのファームが存在しない</summary>
        public const int ERR_INFO_39 = 308;
        /// <summary>INFO_ 受信したINFO_03からファーム部位のサイズが取得できない</summary>
        public const int ERR_INFO_49 = 309;
        /// <summary>データ送信中エラー</summary>
        public const int ERR_SEND_DATA = 400;
        /// <summary>タイムアウトエラー</summary>
        public const int ERR_TIMEOUT = 401;
        /// <summary>ステータス異常</summary>
        public const int ERR_STATUS = 402;
        /// <summary>ステータス異常チェック:check sumエラー</summary>
        public const int ERR_STATUS_CHECKSUM = 403;
        /// <summary>ステータス異常チェック:通信エラー</summary>
        public const int ERR_STATUS_COMM_ERROR = 404;
        /// <summary>ステータス異常チェック:Flash消去エラー</summary>
        public const int ERR_STATUS_FLASH_ERASE = 405;
        /// <summary>ステータス異常チェック:buffer fullエラー</summary>
        public const int ERR_STATUS_BUFFER_FULL = 406;
        /// <summary>ステータス異常チェック:CRCエラー</summary>
        public const int ERR_STATUS_CRC = 407;
        /// <summary>ステータス異常チェック:blocksizeエラー</summary>
        public const int ERR_STATUS_BLOCKSIZE = 408;
        /// <summary>ステータス異常チェック:ファームエラー</summary>
        public const int ERR_STATUS_NO_FLASH = 409;
        /// <summary>ステータス異常チェック:Flash書込みエラー</summary>
        public const int ERR_STATUS_FLASH_WRITE = 410;
        /// <summary>ステータス異常チェック:S23ACKエラー</summary>
        public const int ERR_STATUS_S23_ACK = 411;
        /// <summary>ステータス異常チェック:SA_H_ACKエラー</summary>
        public const int ERR_STATUS_SA_H_ACK = 412;
        /// <summary>ステータス異常チェック:SA_D_ACKエラー</summary>
        public const int ERR_STATUS_SA_D_ACK = 413;
        /// <summary>ステータス異常チェック:87ZACKエラー</summary>
        public const int ERR_STATUS_S87Z_ACK = 414;
        /// <summary>ノーマルモード失敗</summary>
        public const int ERR_MODEOUT = 415;
        /// <summary>ハードリセット失敗</summary>
        public const int ERR_HARD_RESET = 416;
        /// <summary>ファームバージョン DOWN Grade</summary>
        public const int FIRMWARE_OLDER = 500;
        /// <summary>ファームバージョン UP Grade</summary>
        public const int FIRMWARE_NEWER = 501;
        /// <summary>ファームバージョン 同じバージョン</summary>
        public const int FIRMWARE_SAME = 502;
        /// <summary>ファームバージョン 識別不可</summary>
        public const int FIRMWARE_UNKNOWN = 503;
        /// <summary>ホストステータスエラー:プロトコルバージョン異常</summary>
        public const int ERR_HS_VERSION = 600;
        /// <summary>ホストステータスエラー:ブロックサイズ異常</summary>
        public const int ERR_HS_BLOCKSIZE = 601;
        /// <summary>ホストステータスエラー:ブートローダ異常</summary>
        public const int ERR_HS_BOOTCHECK = 602;
        /// <summary>ホストコマンドによる停止</summary>
        public const int ERR_STOP = 1000;
        /// <summary>ポートクローズ失敗</summary>
        public const int ERR_PORT_CLOSE = 1001;
        /// <summary>メモリ確保エラー</summary>
        public const int ERR_MEMORY = 1002;
        /// <summary>過去の履歴異常を通知する</summary>
        public const int ERR_HISTORY = 1003;
    }
}
