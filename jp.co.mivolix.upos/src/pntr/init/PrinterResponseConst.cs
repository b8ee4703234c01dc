using System;

namespace jp.co.mivolix.upos.pntr.init
{
	// 内部レスポンス共通定数
	public class PrinterResponseConst
	{
		// 通知種別
		public const int PTR_INPUT_RES_ASB = 1;				// ASB
		public const int PTR_INPUT_RES_EXTASB = 2;			// extended ASB
		public const int PTR_INPUT_RES_INKASB = 3;			// ink ASB
		public const int PTR_INPUT_RES_POWER = 4;			// Power
		public const int PTR_INPUT_RES_GS = 5;				// GS
		public const int PTR_INPUT_RES_3DH_HEAD = 6;		// 3D Head
		public const int PTR_INPUT_RES_37H_HEAD = 7;		// 37 Head
		public const int PTR_INPUT_RES_5FH_HEAD = 8;		// 5F Head
		public const int PTR_INPUT_RES_5BH_HEAD = 9;		// 5B Head
		public const int PTR_INPUT_RES_7BH_HEAD = 10;		// 7B Head
		public const int PTR_INPUT_RES_53H_HEAD = 11;		// 53 Head
		public const int PTR_INPUT_RES_BATTERY = 12;		// Battery

		/// <summary>
		/// Separate bit value so real-time status can be told apart from the numbered kinds.
		/// </summary>
		public const int PTR_INPUT_RES_DLE_EOT = 0x2000;	// リアルタイムステータス

		/// <summary>
		/// -1 means no reply is expected; Int32.MinValue means a reply was expected but none came.
		/// </summary>
		public const int PTR_INPUT_RES_NO_REQUIRE = -1;		// レスポンス不要。
		public const int PTR_INPUT_RES_NO_RESPONSE = Int32.MinValue;	// レスポンス無し
	}
}
