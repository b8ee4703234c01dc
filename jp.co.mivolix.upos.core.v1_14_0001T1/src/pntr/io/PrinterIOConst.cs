/// <summary>
/// contains the constant related to OutputToPrinter Function (BaseOutputToPrinter)
/// </summary>

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	/// <summary>
	/// Output end modes, input data type bits, input request bits and state notice codes shared by
	/// the printer IO classes.
	/// </summary>
	public class PrinterIOConst
	{
		
		// Proccess No のデータ送信終了にて復帰させる
		public const int PTR_OUTPUT_END_QUEUE = 0;
		
		// データ送信終了にて復帰させる
		public const int PTR_OUTPUT_END_TRANSMIT = 1;
		
		// printing終了待ちを行う
		public const int PTR_OUTPUT_END_PRINT = 2;
		
		
	// -------------- 入力データタイプ -------------
		
		// byte型の入力
		public const int PTR_INPUT_TYPE_BYTE = (1 << 24);
		
		// byte配列型の入力
		public const int PTR_INPUT_TYPE_BYTEARRAY = (1 << 25);
		
		// int型の入力(1つの要求しか出さないプリンタ応答解析のアセンブリは必ずint型)
		public const int PTR_INPUT_TYPE_INT = (1 << 30);
		
		// String型の入力
		public const int PTR_INPUT_TYPE_STRING = unchecked((int) 0x80000000);
		
		
		// --------------IntTypeによる処理要求----------------------
		
		// Automatic Status Back
		public const int PTR_INPUT_RES_ASB = (1 << 0);
		
		// Extended Automatic Status Back
		public const int PTR_INPUT_RES_EXTASB = (1 << 1);
		
		// Ink Out Automatic Status Back
		public const int PTR_INPUT_RES_INKASB = (1 << 2);
		
		// Mivolix のアセンブリ依存型の電源情報にて利用
		public const int PTR_INPUT_RES_POWER = (1 << 3);
		
		// Mivolix のアセンブリ依存型のバッテリ情報にて利用
		public const int PTR_INPUT_RES_BATTERY = (1 << 4);
		
		// GSコマンド応答
		public const int PTR_INPUT_RES_GS = (1 << 5);
		
		// GSコマンド応答(パレンセス用)
		public const int PTR_INPUT_RES_GS_PARENTHESIS = (1 << 6);
		
		// x3dhコマンド応答(ソフトウェア機能要求)
		public const int PTR_INPUT_RES_3DH_HEAD = (1 << 7);
		
		// x37hコマンド応答(拡張ステータス要求)
		public const int PTR_INPUT_RES_37H_HEAD = (1 << 8);
		
		// x5fhコマンド応答(プリンタ情報要求)
		public const int PTR_INPUT_RES_5FH_HEAD = (1 << 9);
		
		// ひらがな情報要求
		public const int PTR_INPUT_RES_CHECK_INFO = (1 << 10);
		
		// TM-J2000用 印鑑確認情報
		// ひらがな確認データ
		public const int PTR_INPUT_RES_CHECK_DATA = (1 << 11);
		
		// x5bhコマンド応答(プリンタ設定値要求)
		public const int PTR_INPUT_RES_5BH_HEAD = (1 << 12);
		
		// x3fhコマンド応答(拡張プリンタ機能情報要求)
		public const int PTR_INPUT_RES_3FH_HEAD = (1 << 12) + (1 << 10) + (1 << 9);
		
		// MICR情報要求
		public const int PTR_INPUT_RES_MICR = (1 << 13);
		
		// x7dhコマンド応答(CSV情報およびFlash書き込み回数要求)
		public const int PTR_INPUT_RES_7BH_HEAD = (1 << 14);
		
		// x05hコマンド応答(スキャンデータ情報要求)
		public const int PTR_INPUT_RES_SCAN_DATA = (1 << 15);
		/// <summary>
		/// Composite of ELSE, 7BH and MICR bits; bitwise tests against ELSE also match it.
		/// </summary>
		public const int PTR_INPUT_RES_SCAN_MODE = (1 << 16) + (1 << 14) + (1 << 13);
		// それ以外
		public const int PTR_INPUT_RES_ELSE = (1 << 16);
		
		//---------- 入力結果 ----------------------
		
		public const int PTR_INPUT_DATA_SUCCESS = 0;
		
		public const int PTR_INPUT_DATA_FAILED = 1;

		//--------------状態通知定数----------------------
		
		// プリンタ応答情報による状態通知
		public const int PTR_POWER_NOTIFY_RESPONSE = 1;
		
		// プリンタ状態情報による状態通知
		public const int PTR_POWER_NOTIFY_STATUS = 2;
		
		// プリンタの状態を通知しない
		public const int PTR_POWER_NOTIFY_UNKNOWN = - 1;
	}
}
