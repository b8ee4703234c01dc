using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	
	/// <summary>
	/// Printer input output constant
	/// </summary>
	public class PrinterIOConst
	{
		
		/// <summary> 通信キューへの受け渡しが正常終了した場合 </summary>
		public const int PTR_OUTPUT_END_QUEUE = 0x00;

		///<summary> DviceControlからの印字データ送信要求に成功している場合 </summary>
		public const int PTR_OUTPUT_END_TRANSMIT = 0x01;

		///<summary> ASBマクロ印刷状態（ロール紙制御用）を受信し、印刷完了確認に成功した場合 </summary>
		public const int PTR_OUTPUT_END_PRINT = 0x02;

		/// <summary>応答データ属性:Byte</summary>
		public const int PTR_INPUT_TYPE_BYTE = 0x1000000;
		
		/// <summary>応答データ属性:Byte配列</summary>
		public const int PTR_INPUT_TYPE_BYTEARRAY = 0x2000000;
		
		/// <summary>応答データ属性:Integer</summary>
		public const int PTR_INPUT_TYPE_INT = 0x40000000;
		
		/// <summary>応答データ属性:String</summary>
		public const int PTR_INPUT_TYPE_STRING = unchecked((int) 0x80000000);
		
		/// <summary>応答データ種類:ASB</summary>
		public const int PTR_INPUT_RES_ASB = 0x1;
		
		/// <summary>応答データ種類:ExtendedASB</summary>
		public const int PTR_INPUT_RES_EXTASB = 0x2;
		
		/// <summary>応答データ種類:InkASB</summary>
		public const int PTR_INPUT_RES_INKASB = 0x4;
		
		/// <summary>応答データ種類:電源状態</summary>
		public const int PTR_INPUT_RES_POWER = 0x8;
		
		/// <summary>応答データ種類:バッテリ状態</summary>
		public const int PTR_INPUT_RES_BATTERY = 0x10;
		
		/// <summary>応答データ種類:GS</summary>
		public const int PTR_INPUT_RES_GS = 0x20;
		
		/// <summary>応答データ種類:GS</summary>
		public const int PTR_INPUT_RES_GS_PARENTHESIS = 0x40;
		
		/// <summary>応答データ種類: ESC3DH The head number of a response</summary>
		public const int PTR_INPUT_RES_3DH_HEAD = 0x80;
		
		/// <summary>応答データ種類: ESC37H The head number of a response</summary>
		public const int PTR_INPUT_RES_37H_HEAD = 0x100;
		
		/// <summary>応答データ種類: ESC5FH The head number of a response</summary>
		public const int PTR_INPUT_RES_5FH_HEAD = 0x200;
		
		/// <summary>応答データ種類:CheckInfo</summary>
		public const int PTR_INPUT_RES_CHECK_INFO = 0x400;
		
		/// <summary>応答データ種類:CheckData</summary>
		public const int PTR_INPUT_RES_CHECK_DATA = 0x800;

		/// <summary>応答データ種類:ESC5BH The head number of a response </summary>
		public const int PTR_INPUT_RES_5BH_HEAD = 0x1000;

		/// <summary>応答データ種類:MICR </summary>
		public const int PTR_INPUT_RES_MICR = 0x2000;

		/// <summary>応答データ種類:ESC7BH The head number of a response </summary>
		public const int PTR_INPUT_RES_7BH_HEAD = 0x4000;
        
        /// <summary>応答データ種類:その他</summary>
		public const int PTR_INPUT_RES_ELSE = 0x10000;
		
		/// <summary>応答データ判定結果:正常</summary>
		public const int PTR_INPUT_DATA_SUCCESS = 0;
		
		/// <summary>応答データ判定結果:失敗</summary>
		public const int PTR_INPUT_DATA_FAILED = 1;

		/// <summary>電源状態:レスポンスデータ</summary>
		public const int PTR_POWER_NOTIFY_RESPONSE = 1;

		/// <summary>電源状態:ステータス</summary>
		public const int PTR_POWER_NOTIFY_STATUS = 2;

		/// <summary>電源状態:未知</summary>
		public const int PTR_POWER_NOTIFY_UNKNOWN = - 1;
	}
}
