namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary>
	/// 補助情報保持クラス
	/// </summary>
	public class DisplayWindowConst
	{
		/// <summary>表示不能なキャラクターボックスの設定値</summary>
		public const int ILLEGAL_DISPLAY_POSITION = int.MinValue;

		/// <summary>不明な属性値</summary>
		public const int DISP_ATTRIBUTE_UNKNOWN = (-1);

		/// <summary>Blink属性値</summary>
		public const int BLINK_ATTRIBUTE_FLAG = 0x01;
		/// <summary>Reverse属性値</summary>
		public const int REVERSE_ATTRIBUTE_FLAG = 0x02;
		/// <summary>Bold属性値</summary>
		public const int BOLD_ATTRIBUTE_FLAG = 0x04;
		
		/// <summary>ESCキャラクター</summary>
		public const byte ESC_CHARACTER = 0x1b;
		/// <summary>CRキャラクター</summary>
		public const byte CR_CHARACTER = 0x0d;
		/// <summary>LFキャラクター</summary>
		public const byte LF_CHARACTER = 0x0a;
		/// <summary>Blankキャラクター</summary>
		public const byte BLANK_CHARACTER= 0x7f;
		
		/// <summary>Winodwタイプ 文字</summary>
		public const int WINDOW_TYPE_TEXT = 1;
		/// <summary>Winodwタイプ グラフィック</summary>
		public const int WINDOW_TYPE_GRAPHIC = 2;
		
		/// <summary>データタイプ 文字</summary>
		public const int DATA_TYPE_CHARACTER = 1;
		/// <summary>データタイプ 画像</summary>
		public const int DATA_TYPE_IMAGE = 2;
		
		/// <summary>フォントタイプ A</summary>
		public const int FONT_TYPE_A = 1;
		/// <summary>フォントタイプ B</summary>
		public const int FONT_TYPE_B = 2;
		
		/// <summary>探索なし</summary>
		public const int BACK_SEARCH_NONE = 0;
		/// <summary>列探索あり</summary>
		public const int BACK_SEARCH_COLUMN = 1;
		/// <summary>行探索あり</summary>
		public const int BACK_SEARCH_ROW = 2;
		
		/// <summary>ADDEX独自エラー マニュアルの中でエラーコード11</summary>
		public const int DISPLAY_WINDOW_ERROR_NOT_INITIALIZE = 11;
		/// <summary>ADDEX独自エラー Windowが初期化されていなかった場合のエラーコード</summary>
		public const int DISPLAY_WINDOW_ERROR_INITIALIZED = 12;
		/// <summary>ADDEX独自エラー Windowのインスタンスの生成の失敗</summary>
		public const int DISPLAY_WINDOW_ERROR_CREATE_INSTANCE = 13;
		/// <summary>ADDEX独自エラー マニュアルの中でエラーコード21 Windowの生成のエラー</summary>
		public const int DISPLAY_WINDOW_ERROR_NOT_CRAETE_WINDOW = 21;
		/// <summary>ADDEX独自エラー Windowがすでに存在する場合のエラーコード</summary>
		public const int DISPLAY_WINDOW_ERROR_CREATED_WINDOW = 22;
		/// <summary>ADDEX独自エラー 不正なWindow</summary>
		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_WINDOW = 23;
		/// <summary>ADDEX独自エラー マニュアルの中でエラーコード30 Windowの表示モードのエラー</summary>
		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_MODE = 30;
		/// <summary>ADDEX独自エラー Window表示時、表示モードがINTERRUPTモードのためエラー</summary>
		public const int DISPLAY_WINDOW_ERROR_TELETYPE_MODE = 31;
		/// <summary>ADDEX独自エラー Window表示時、表示モードがMARQUEEモードのためエラー</summary>
		public const int DISPLAY_WINDOW_ERROR_MARQUEE_MODE = 32;
		/// <summary>ADDEX独自エラー Window表示時、表示モードがINITMARQUEEモードのためエラー</summary>
		public const int DISPLAY_WINDOW_ERROR_MARQUEE_INIT_MODE = 33;
		/// <summary>ADDEX独自エラー マニュアルの中でエラーコード40 HasPrintData時の文字の表示もしくは表示中断</summary>
		public const int DISPLAY_WINDOW_ERROR_CHARACTER = 40;
		/// <summary>ADDEX独自エラー HasPrintData中のESCシーケンス処理エラー</summary>
		public const int DISPLAY_WINDOW_ERROR_ESC_BITMAP = 41;
		/// <summary>ADDEX独自エラー HasPrintData中の表示領域オーバーエラー</summary>
		public const int DISPLAY_WINDOW_ERROR_VIEW_OVER = 42;
		/// <summary>ADDEX独自エラー マニュアルの中でエラーコード50 画像メソッドのエラーコード</summary>
		public const int DISPLAY_WINDOW_ERROR_IMAGE = 50;
		/// <summary>ADDEX独自エラー 画像メソッドのエラーコード 表示位置の不正</summary>
		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_POSITION = 51;
		/// <summary>ADDEX独自エラー 画像メソッドのエラーコード 不正な画像</summary>
		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_IMAGE = 52;
	}
}
