namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// ENPC 通信用定数クラス
	/// </summary>
	public class EnpcConst
	{
		/// <summary>
		/// ヘッダ長
		/// </summary>
		public const int ENPC_HEADER_LENGTH = 14;

		/// <summary>
		/// プリンタ基本情報
		/// </summary>
		public const int ENPC_ID_PRINTER_BASIC_INFO = 1;

		/// <summary>
		/// プリンタステータス
		/// </summary>
		public const int ENPC_ID_PRINTER_STATUS = 2;

		/// <summary>
		/// 強制送信
		/// </summary>
		public const int ENPC_ID_FORCED_SEND = 4;

		/// <summary>
		/// プリンタリセット
		/// </summary>
		public const int ENPC_ID_PRINTER_RESET = 8;

		/// <summary>
		/// バッファクリア
		/// </summary>
		public const int ENPC_ID_FLUSH_BUFFER = 16;

		/// <summary>
		/// バッファデータサイズ
		/// </summary>
		public const int ENPC_ID_BUFFER_DATA_SIZE = 32;

		/// <summary>
		/// フロー型設定
		/// </summary>
		public const int ENPC_ID_FLOW_TYPE_SETTING = 64;

		/// <summary>
		/// 接続タイマークリア
		/// </summary>
		public const int ENPC_ID_CONNECTION_TIMER_CLEAR = 128;

		/// <summary>
		/// 接続IP
		/// </summary>
		public const int ENPC_ID_CONNECTION_IP = 256;

		/// <summary>
		/// Holds only constants. The IDs are single bits (1, 2, 4 … 256), so they can be combined
		/// with OR.
		/// </summary>
		public EnpcConst()
		{
		}
	}
}
