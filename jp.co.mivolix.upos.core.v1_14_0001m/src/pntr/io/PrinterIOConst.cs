namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	//
	//	オブジェクト間のやり取りで使用する定数を定義します。
	//
	public class PrinterIOConst
	{
		//
		//	出力データのキューイング状態を示します。
		//
		//	キューイングまで完了（送信完了前も含む）
		public const int PTR_OUTPUT_END_QUEUE = 0;
		//	送信完了
		public const int PTR_OUTPUT_END_TRANSMIT = 1;
		//	印刷完了
		public const int PTR_OUTPUT_END_PRINT = 2;
		
		//
		//	レスポンスから通知されるレスポンスタイプ
		//
		//	バイト
		public const int PTR_INPUT_TYPE_BYTE = 0x01000000;
		//	バイト配列
		public const int PTR_INPUT_TYPE_BYTEARRAY = 0x02000000;
		//	整数値
		public const int PTR_INPUT_TYPE_INT = 0x40000000;
		//	文字列
		public const int PTR_INPUT_TYPE_STRING = unchecked((int) 0x80000000);
		
		//
		//	レスポンスを解析して通知されるレスポンス結果
		//
		//	ASB
		public const int PTR_INPUT_RES_ASB = 0x0001;
		//	ExtendedASB
		public const int PTR_INPUT_RES_EXTASB = 0x0002;
		//	InkASB
		public const int PTR_INPUT_RES_INKASB = 0x0004;
		//	パワー
		public const int PTR_INPUT_RES_POWER = 0x0008;
		//	バッテリー電圧
		public const int PTR_INPUT_RES_BATTERY = 0x0010;
		//	GS 識別
		public const int PTR_INPUT_RES_GS = 0x0020;
		//	GS ( 識別
		public const int PTR_INPUT_RES_GS_PARENTHESIS = 0x0040;
		//	31h-35h ステータス先頭
		public const int PTR_INPUT_RES_3DH_HEAD = 0x0080;
		//	5Bh-61h Staus 先頭
		public const int PTR_INPUT_RES_37H_HEAD = 0x0100;
		//	5Ch-62h ステータス先頭
		public const int PTR_INPUT_RES_5FH_HEAD = 0x0200;
		//	チェック情報入力
		public const int PTR_INPUT_RES_CHECK_INFO = 0x0400;
		//	チェック情報
		public const int PTR_INPUT_RES_CHECK_DATA = 0x0800;
		//	5Bh-71h ステータス先頭
		public const int PTR_INPUT_RES_5BH_HEAD = 0x1000;
		//	MICR データ
		public const int PTR_INPUT_RES_MICR = 0x2000;
		//	76h-7Ah ステータス応答
		public const int PTR_INPUT_RES_7BH_HEAD = 0x4000;
		//	その他
		public const int PTR_INPUT_RES_ELSE = 0x10000;
		
		//
		//	通知レスポンス結果
		//
		//	データ受信成功
		public const int PTR_INPUT_DATA_SUCCESS = 0;
		//	データ受信失敗
		public const int PTR_INPUT_DATA_FAILED = 1;
		
		//
		//	通知電源タイプ
		//
		//	パワー応答
		public const int PTR_POWER_NOTIFY_RESPONSE = 1;
		//	ステータス応答
		public const int PTR_POWER_NOTIFY_STATUS = 2;
		//	不明
		public const int PTR_POWER_NOTIFY_UNKNOWN = - 1;
	}
}
