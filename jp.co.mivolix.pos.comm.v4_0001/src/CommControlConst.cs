namespace jp.co.mivolix.pos.comm.v4_0001 {
    /// <summary>
    /// 通信制御クラスの定数クラスです。
    /// </summary>
    public class CommControlConst : ICommControlConst {
        
        /// <summary>
        /// ポートの種類です。（シリアルポート）
        /// </summary>
        public const int PORT_SERIAL           = 0;

        /// <summary>
        /// ポートの種類です。（パラレルポート）
        /// </summary>
        public const int PORT_PARALLEL         = 1;

        /// <summary>
        /// ポートの種類です。（USB）
        /// </summary>
        public const int PORT_USB              = 2;

        /// <summary>
        /// ポートの種類です。（Ethernet）
        /// </summary>
        public const int PORT_ETHERNET         = 3;

        /// <summary>
        /// ポートの種類です。（無線LAN）
        /// </summary>
        public const int PORT_WIRELESS         = 5;

        /// <summary>
        /// ポートの種類です。（Bluetooth）
        /// </summary>
        public const int PORT_BLUETOOTH        = 6;

        /// <summary>
        /// 状態認識能力です。（状態認識無し）
        /// </summary>
        public const int PORT_CAP_POWER_NONE         = 0;

        /// <summary>
        /// 状態認識能力です。（電源の状態認識有り）
        /// </summary>
        public const int PORT_CAP_POWER_STANDARD     = 1;

        /// <summary>
        /// 状態認識能力です。（通信フローの状態認識有り）
        /// </summary>
        public const int PORT_CAP_POWER_ADVANCED     = 2;

        /// <summary>
        /// 通信フローの固定値です。（固定OFF）
        /// </summary>
        public const int PORT_FLOW_CONTROL_FIXED_OFF  = 0;
        
        /// <summary>
        /// 通信フローの固定値です。（固定ON）
        /// </summary>
        public const int PORT_FLOW_CONTROL_FIXED_ON   = 1;
        
        /// <summary>
        /// 通信フローの固定値です。（可変）
        /// </summary>
        public const int PORT_FLOW_CONTROL_FREE  = 2;

        /// <summary>
        /// 電源状態を取得する時に利用する値です。（電源ON）
        /// </summary>
        public const int PORT_POWER_ONLINE           = 0;

        /// <summary>
        /// 電源状態を取得する時に利用する値です。（DSRのみOFF）
        /// </summary>
        public const int PORT_POWER_DSR_OFFLINE      = 1;

        /// <summary>
        /// 電源状態を取得する時に利用する値です。（CTSのみOFF）
        /// </summary>
        public const int PORT_POWER_CTS_OFFLINE      = 2;

        /// <summary>
        /// 電源状態を取得する時に利用する値です。（DSR、CTS両方OFF）
        /// </summary>
        public const int PORT_POWER_OFFLINE          = 3;

        /// <summary>
        /// 電源状態を取得する時に利用する値です。（電源OFF）
        /// </summary>
        public const int PORT_POWER_POWEROFF         = 4;

        /// <summary>
        /// 電源状態を取得する時に利用する値です。（状態不明）
        /// </summary>
        public const int PORT_POWER_UNKNOWN          = -1;

        /// <summary>
        /// 通信フローの種類です。（制御なし）
        /// </summary>
        public const int PORT_FLOW_OFF   = (0);

        /// <summary>
        /// 通信フローの種類です。（制御あり）
        /// </summary>
        public const int PORT_FLOW_ON    = (1);

        /// <summary>
        /// 通信フローの種類です。（DTR/DSR制御）
        /// </summary>
        public const int PORT_FLOW_DTR_DSR               = (1);
        
        /// <summary>
        /// 通信フローの種類です。（RTS/CTS制御）
        /// </summary>
        public const int PORT_FLOW_RTS_CTS               = (2);
        
        /// <summary>
        /// 通信フローの種類です。（拡張用フロー制御）
        /// </summary>
        public const int PORT_FLOW_OFF_SPECIAL      = (100);

        /// <summary>
        /// データの削除種類です。（通信データキューからのみ削除）
        /// </summary>
        public const int PORT_REMOVE_TYPE_FROM_QUEUE = (1);
        
        /// <summary>
        /// データの削除種類です。（通信ドライバに書き込み中のデータを中断）
        /// </summary>
        public const int PORT_REMOVE_TYPE_WRITING_DATA     = (2);
        
        /// <summary>
        /// 削除ID値です。（全てのデータを削除）
        /// </summary>
        public const int PORT_REMOVE_ID_ALL_DATA     = (-1);
        
        /// <summary>
        /// イベントの種類です。（データイベント）
        /// </summary>
        public const int PORT_EVENT_TYPE_DATA   = (1);
        
        /// <summary>
        /// イベントの種類です。（送信完了イベント）
        /// </summary>
        public const int PORT_EVENT_TYPE_SEND   = (2);
        
        /// <summary>
        /// イベントの種類です。（ポートエラーイベント）
        /// </summary>
        public const int PORT_EVENT_TYPE_PORT   = (3);
        
        /// <summary>
        /// イベントの種類です。（パワーイベント）
        /// </summary>
        public const int PORT_EVENT_TYPE_POWER  = (4);

        /// <summary>
        /// 送信データ終了です。（送信終了）
        /// </summary>
        public const int PORT_EVENT_SEND_END     = (1);

        /// <summary>
        /// 送信エラーイベントの種類です。（タイムアウト切断）
        /// </summary>
        public const int PORT_EVENT_SEND_TIMEOUT     = (2);

        /// <summary>
        /// 送信エラーイベントの種類です。（電源OFF切断）
        /// </summary>
        public const int PORT_EVENT_SEND_POWEROFF     = (3);

        /// <summary>
        /// シリアル通信 通信速度です。（1200bps）
        /// </summary>
        public const int SERIAL_BR_1200    = (1200);
        
        /// <summary>
        /// シリアル通信 通信速度です。（2400bps）
        /// </summary>
        public const int SERIAL_BR_2400    = (2400);
        
        /// <summary>
        /// シリアル通信 通信速度です。（4800bps）
        /// </summary>
        public const int SERIAL_BR_4800    = (4800);
        
        /// <summary>
        /// シリアル通信 通信速度です。（9600bps）
        /// </summary>
        public const int SERIAL_BR_9600    = (9600);
        
        /// <summary>
        /// シリアル通信 通信速度です。（19200bps）
        /// </summary>
        public const int SERIAL_BR_19200   = (19200);
        
        /// <summary>
        /// シリアル通信 通信速度です。（38400bps）
        /// </summary>
        public const int SERIAL_BR_38400   = (38400);

        /// <summary>
        /// シリアル通信 データビット長です。（7bits）
        /// </summary>
        public const int SERIAL_BL_7BITS   = 7;
        
        /// <summary>
        /// シリアル通信 データビット長です。（8bits）
        /// </summary>
        public const int SERIAL_BL_8BITS   = 8;

        //SerialConstクラスから移動(ここから)
        /// <summary>
        /// シリアル通信 パリティ種類です。（なし）
        /// </summary>
        public const int SERIAL_PARITY_NONE        = (0);
        
        /// <summary>
        /// シリアル通信 パリティ種類です。（Odd）
        /// </summary>
        public const int SERIAL_PARITY_ODD         = (1);
        
        /// <summary>
        /// シリアル通信 パリティ種類です。（Even）
        /// </summary>
        public const int SERIAL_PARITY_EVEN        = (2);
        
        /// <summary>
        /// シリアル通信 パリティ種類です。（Mark）
        /// </summary>
        public const int SERIAL_PARITY_MARK        = (3);
        
        /// <summary>
        /// シリアル通信 パリティ種類です。（Space）
        /// </summary>
        public const int SERIAL_PARITY_SPACE       = (4);

        /// <summary>
        /// シリアル通信 ストップビットです。（1bit）
        /// </summary>
        public const int SERIAL_STOP_1BIT         = (0);
        
        /// <summary>
        /// シリアル通信 ストップビットです。（1.5bit）
        /// </summary>
        public const int SERIAL_STOP_1_5BITS     = (1);
        
        /// <summary>
        /// シリアル通信 ストップビットです。（2bits）
        /// </summary>
        public const int SERIAL_STOP_2BITS         = (2);

        /// <summary>
        /// シリアル通信 フロー制御種類です。（なし）
        /// </summary>
        public const int SERIAL_FT_NONE          = (0);
        
        /// <summary>
        /// シリアル通信 フロー制御種類です。（DTR/DSR）
        /// </summary>
        public const int SERIAL_FT_DTR_DSR       = (1);
        
        /// <summary>
        /// シリアル通信 フロー制御種類です。（RTS/CTS）
        /// </summary>
        public const int SERIAL_FT_RTS_CTS       = (2);
        
        /// <summary>
        /// シリアル通信 フロー制御種類です。（XON/XOFF）
        /// </summary>
        public const int SERIAL_FT_XON_XOFF      = (3);
        //SerialConstクラスから移動(ここまで)

        /// <summary>
        /// USB通信 TransmissionMode切り替え種類.

        /// 送信(TM)で使用する
        /// </summary>
        public const int USB_OUT_TM = 0;
        /// <summary>
        /// USB通信 TransmissionMode切り替え種類.

        /// 送信(DM)で使用する
        /// </summary>
        public const int USB_OUT_DM = 80;
        // TransmissionMode切り替え 受信(TM)で使用する.
        public const int USB_IN_TM  = 1;
        // TransmissionMode切り替え 受信(DM)で使用する.
        public const int USB_IN_DM  = 81;

        /// <summary>
        /// ポート種類 デバイスファイル名指定接続で使用する。 .
        /// </summary>
        public const int USB_PORT_TYPE_DEVICE       =  0;
        /// <summary>
        /// ポート種類 「\\.\USB***」形式のポート名指定接続で使用する。
        /// </summary>
        public const int USB_PORT_TYPE_PORTNAME     =  1;
        /// <summary>
        /// ポート種類 シリアルナンバー指定で使用する 。
        /// </summary>
        public const int USB_PORT_TYPE_SERIALNUMBER =  2;
        /// <summary>
        /// ポート種類 プリンタ論理名指定接続で使用する
        /// </summary>
        public const int USB_PORT_TYPE_LOGICAL      =  3;
        /// <summary>
        /// ポート種類 OPOS検索順優先値で使用する。
        /// </summary>
        public const int USB_PORT_TYPE_FIRST_PORT   =  4;

        /// <summary>
        /// USBデータ取得 PIPE取得要求.

        /// 基本通信パイプ取得で使用する
        /// </summary>
        public const int USB_PIPE_TM = 1;
        /// <summary>
        /// USBデータ取得 PIPE取得要求(DM).

        /// ダウンロード機能用通信パイプ取得で使用する
        /// </summary>
        public const int USB_PIPE_DM = 2;



        /// <summary>
        /// デバッグログ機能 見積もりレベルです。
        /// </summary>
        public const int PORT_LOG_LEVEL_1 = 1;

        /// <summary>
        /// デバッグログ機能 詳細レベルです。
        /// </summary>
        public const int PORT_LOG_LEVEL_2 = 2;

        /// <summary>
        /// デバッグログ機能 全レベルです。
        /// </summary>
        public const int PORT_LOG_LEVEL_3 = 3;

        /// <summary>
        /// Native RS 変換前のフレーミングエラー
        /// </summary>
        public const int PORT_SERIAL_STATE_FRAMING_ERROR = 0x0001;

        /// <summary>
        /// Native RS 変換前のオーバランエラー
        /// </summary>
        public const int PORT_SERIAL_STATE_OVERRUN_ERROR = 0x0002;

        /// <summary>
        /// Native RS 変換前のパリティエラー
        /// </summary>
        public const int PORT_SERIAL_STATE_PARITY_ERROR  = 0x0004;


        /// <summary>
        /// USB IOControl CTLコード の USB通信 変換する機能選択値.
        /// </summary>
        public const int USB_CTL_GET_UB_CONFIG  = 1;
        // USBステータス取得です。
        public const int USB_CTL_GET_UB_STATUS  = 2;
        // USBステータス設定です。
        public const int USB_CTL_SET_UB_STATUS  = 3;
        // 通信タイムアウト設定です。
        public const int USB_CTL_SET_TIMEOUT  = 4;
        // プリンタのハードリセット指示です。
        public const int USB_CTL_HARD_RESET  = 5;

        /// <summary>
        /// USB IOControl ユーティリティ要求値の USBステータス取得状態
        /// </summary>
        public const int USB_UBSTATE_FLOW_DISABLE = 0x02;
        /// <summary>
        /// These status values are single bits: 0x01 means offline and 0x02 means flow is disabled.
        /// A status word can carry both, so 0x03 is offline with flow disabled. Test each bit with
        /// a bitwise AND, not with equality.
        /// </summary>
        public const int USB_UBSTATE_OFFLINE      = 0x01;

        /// <summary>
        /// USB IOControl ユーティリティ要求値の USB設定取得機能
        /// </summary>
        public const int USB_CONFIG_FLOW_CONTROL = 0x02;
        /// <summary>
        /// These configuration values are also single bits: 0x01 is the download-mode connection
        /// and 0x02 is flow control. Read them one bit at a time, as with the status values above.
        /// </summary>
        public const int USB_CONFIG_DM_CONNECTION = 0x01;

        // ネットワーク:IOControlのCTLコード 機能選択値
        //共通
        /// <summary>
        /// 基本情報要求
        /// </summary>
        public const int NET_BASIC_INFO = 0x00000001;    
        /// <summary>
        /// 装置ステータス要求
        /// </summary>
        public const int NET_PRINTER_STATUS = 0x00000002;    
        /// <summary>    
        /// 強制送信    
        /// </summary>
        public const int NET_FORCED_SEND = 0x00000003;    
        /// <summary>    
        /// 強制リセット    
        /// </summary>
        public const int NET_PRINTER_RESET = 0x00000004;    
        /// <summary>    
        /// バッファ消去    
        /// </summary>
        public const int NET_BUFFER_FLUSH = 0x00000005;    
        /// <summary>    
        /// バッファ使用状態取得    
        /// </summary>
        public const int NET_BUFFER_DATASIZE = 0x00000006;    
        /// <summary>    
        /// フロー制御切り替え    
        /// </summary>
        public const int NET_FLOW_CONTROL = 0x00000007;    
        /// <summary>    
        /// 監視タイマークリア    
        /// </summary>
        public const int NET_TIMER_CLEAR = 0x00000008;    
        
        //Ethernet
        /// <summary>    
        /// IP通信接続開始    
        /// </summary>
        public const int NET_CONNECT_IP = 0x00000009;    

        //エラーコード
        //既に初期化されています。
        public const int PORT_ERROR_INITIALIZED      = 1;
        //初期化されていません。
        public const int PORT_ERROR_NOT_INITIALIZED  = 2;
        //ポート名が不正です。
        public const int PORT_ERROR_BADPORT            = 3;
        //ポートがオープンされていませんでした。
        public const int PORT_ERROR_NOT_OPEN         = 4;
        //既に使用されています。
        public const int PORT_ERROR_PORTUSED             = 5;
        //入出力streamの取得に失敗しました。
        public const int PORT_ERROR_STREAM            = 6;
        //初期化情報クラスの内容が不正です。
        public const int PORT_ERROR_INIT_INFO         = 7;
        //パラメータが不正です。
        public const int PORT_ERROR_PARAM             = 8;
        //サポートされていない設定です。
        public const int PORT_ERROR_NOTSUPPORT       = 9;
        //Nativeのエラーです
        public const int PORT_ERROR_NATIVE           = 10;
        //ポートは既にオープンされています
        public const int PORT_ERROR_ALREADYOPEN      = 11;
        //電源が切れているのでレシートプリンタアクセス異常にしました。
        public const int PORT_ERROR_POWEROFF         = 12;
        //ビジー
        public const int PORT_ERROR_BUSY             = 13;
        //不正要求
        public const int PORT_ERROR_ILLEGAL          = 20;
        //処理失敗
        public const int PORT_ERROR_FAILURE          = 21;

    }
}
