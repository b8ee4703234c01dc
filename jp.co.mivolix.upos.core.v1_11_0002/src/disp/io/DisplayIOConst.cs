namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	/// <summary>
	/// DISPLAY DLLインターフェース用コンスタントクラス
	/// </summary>
	public class DisplayIOConst
	{
		/// <summary>
		/// ゼロ幅文字用ウィンドウショートカットコード
		/// </summary>
		public const int WINDOW_NUMBER_ZERO_ID = 300;
		/// <summary>
		/// デバイス識別用ID
		/// </summary>
		public const int DEVICE_ID = 999;
		/// <summary>
		/// シリアルポート
		/// </summary>
		public const int PORT_TYPE_SERIAL = 0;
		/// <summary>
		/// パラレルポート(未定)
		/// </summary>
		public const int PORT_TYPE_PARALLEL = 1;
		/// <summary>
		/// USBポート(未定)
		/// </summary>
		public const int PORT_TYPE_USB = 2;

		/// <summary>
		/// Ethernet (未定)
		/// </summary>
		public const int PORT_TYPE_ETHERNET = 3;
		/// <summary>
		/// KeyBoard (未定)
		/// </summary>
		public const int PORT_TYPE_KEYBOARD = 4;
		/// <summary>
		/// Wireless (未定)
		/// </summary>
		public const int PORT_TYPE_WIRELESS = 5;

		/// <summary>
		/// Connection type codes for the display; callers compare against these exact values, so
		/// they must not be renumbered.
		/// </summary>
		public const int CONNECT_TYPE_STAND_ALONE = 0;
		public const int CONNECT_TYPE_PATH_THROUTH = 1;
		public const int CONNECT_TYPE_Y_TYPE = 2;
		public const int CONNECT_TYPE_Y_TYPE_OPTION_STAND = 3;
		/// <summary>
		/// ディレクト表示
		/// </summary>
		public const int CONNECT_TYPE_DIRECT_POS_TERMINAL = 4;


		/// <summary>
		/// 点滅
		/// </summary>
		public const int ATTRIBUTE_BLINK = 0x01;
		/// <summary>
		/// 反転文字
		/// </summary>
		public const int ATTRIBUTE_REVERSE = 0x02;

		#region 送信コマンド制御用キーマスク
		/// <summary>
		/// SetDeviceを送信しない．
		/// </summary>
		public const int COMMAND_NOT_APPEND_SELECT_DEVICE = 0x010000;
		/// <summary>
		/// Initializeを送信する．
		/// </summary>
		public const int COMMAND_APPEND_INITIALIZE = 0x020000;
		/// <summary>
		/// 属性はデバイスで設定した内部値が有効になる．
		/// </summary>
		public const int COMMAND_ATTRIBUTE_USE_INTERNAL = 0x0100;

		/// <summary>
		/// 属性変更命令を送信しない。
		/// </summary>
		public const int COMMAND_ATTRIBUTE_NOT_OUTPUT = 0x8000;
		/// <summary>
		/// 属性(点滅)を変更した場合のみ
		/// </summary>
		public const int COMMAND_ATTRIBUTE_CHANGE_BLINK = 0x0001;
		/// <summary>
		/// 属性(反転)を変更した場合のみ
		/// </summary>
		public const int COMMAND_ATTRIBUTE_CHANGE_REVERSE = 0x0002;
		/// <summary>
		/// 属性(すべて)を変更した場合のみ
		/// </summary>
		public const int COMMAND_ATTRIBUTE_CHANGE_ALL = COMMAND_ATTRIBUTE_CHANGE_BLINK | COMMAND_ATTRIBUTE_CHANGE_REVERSE;

		#endregion

		/// <summary>
		/// UPOSエラー
		/// </summary>
		public const int UPOS_ERROR = 100;
		/// <summary>
		/// 通信エラー
		/// </summary>
		public const int COMMUNICATION_ERROR = 101;
		/// <summary>
		/// エラー詳細：印刷エラー
		/// </summary>
		public const int PRINTER_ERROR = 102;
		#region DllMivolixDisplayException関連
		/// <summary>
		/// 初期済み
		/// message:MSG_ALREADYINITIALIZE_ERR
		/// </summary>
		public const int DISPLAY_ERROR_INITIALIZED = 0x01;
		/// <summary>
		/// 未初期化
		/// message:MSG_NOTINITIALIZE_ERR
		/// </summary>
		public const int DISPLAY_ERROR_NOT_INITIALIZED = 0x02;
		/// <summary>
		/// ポートパラメータ誤り
		/// message:MSG_ILLEGALPORT_ERR
		/// </summary>
		public const int DISPLAY_ERROR_BADPORT = 0x03;

		/// <summary>
		/// オープン済み
		/// message:MSG_ALREADYOPEN_ERR
		/// </summary>
		public const int DISPLAY_ERROR_OPENED = 0x04;

		/// <summary>
		/// 未オープン
		/// message:MSG_NOTOPEN_ERR
		/// </summary>
		public const int DISPLAY_ERROR_NOT_OPENED = 0x05;

		/// <summary>
		/// 送信エラー
		/// message:MSG_SEND_ERR
		/// </summary>
		public const int DISPLAY_ERROR_SEND = 0x06;

		/// <summary>
		/// タイムアウトエラー
		/// message:MSG_TIMEOUT_ERR
		/// </summary>
		public const int DISPLAY_ERROR_TIMEOUT = 0x07;

		/// <summary>
		/// プリンタ、インスタンス作成失敗
		/// message:MSG_PRN_CREATE_INSTANCE
		/// </summary>
		public const int DISPLAY_ERROR_PRN_CREATE_INSTANCE = 0x14;

		/// <summary>
		/// プリンタ、初期化失敗
		/// message:MSG_PRN_INITIALIZE_FAIL
		/// </summary>
		public const int DISPLAY_ERROR_PRN_INITIALIZE_FAIL = 0x15;

		/// <summary>
		/// プリンタ、初期化済み
		/// message:MSG_PRN_INITIALIZE
		/// </summary>
		public const int DISPLAY_ERROR_PRN_INITIALIZE = 0x16;

		/// <summary>
		/// プリンタの電源がOFF
		/// message:MSG_POWER_OFF
		/// </summary>
		public const int DISPLAY_ERROR_POWER_OFF = 0x1E;

		/// <summary>
		/// プリンタ、オフライン
		/// message:MSG_OFFLINE
		/// </summary>
		public const int DISPLAY_ERROR_OFFLINE = 0x1F;

		/// <summary>
		/// プリンタの電源OFF, オフライン状態
		/// message:MSG_OFF_OFFLINE
		/// </summary>
		public const int DISPLAY_ERROR_OFF_OFFLINE = 0x20;
		#endregion
	}
}
