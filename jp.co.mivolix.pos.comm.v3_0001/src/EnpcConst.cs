namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>ENPCの定数クラス</summary>
	public class EnpcConst
	{
		/// <summary>ENPCのヘッダ長</summary>
		public const int ENPC_HEADER_LENGTH = 14;

		#region ENPC_ID （ENPCのID値宣言）
		/// <summary>プリンタの基本情報（プリント桁数、機種名称）を取得するID値</summary>
		public const int ENPC_ID_PRINTER_BASIC_INFO = 0x1;
		/// <summary>プリンタの状態を取得するID値</summary>
		public const int ENPC_ID_PRINTER_STATUS = 0x2;
		/// <summary>転送済みデータを、強制的に送信するID値</summary>
		public const int ENPC_ID_FORCED_SEND = 0x4;
		/// <summary>パラメータの設定を工場出荷状態に戻す（ソフトリセット）ID値</summary>
		public const int ENPC_ID_PRINTER_RESET = 0x8;
		/// <summary>プリンタ側の受信バッファをクリアするID値</summary>
		public const int ENPC_ID_FLUSH_BUFFER = 0x10;
		/// <summary>バッファのデータサイズに関するID値</summary>
		public const int ENPC_ID_BUFFER_DATA_SIZE = 0x20;
		/// <summary>フロー制御の設定に関するID値</summary>
		public const int ENPC_ID_FLOW_TYPE_SETTING = 0x40;
		/// <summary>通信に使用するタイマをクリアするID値</summary>
		public const int ENPC_ID_CONNECTION_TIMER_CLEAR = 0x80;
		/// <summary>プリンタへの接続パラメータを取得するID値</summary>
		public const int ENPC_ID_CONNECTION_IP = 0x100;
		#endregion
	}
}
