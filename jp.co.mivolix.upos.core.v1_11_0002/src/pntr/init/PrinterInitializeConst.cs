namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{
    /// <summary>
    /// Setup constants. Bit flags within one group may be OR-ed together; values reuse bits across
    /// groups, so a value is only meaningful with its group.
    /// </summary>
    public class PrinterInitializeConst
    {

		//===========================================================
		//ファンクション固有情報定数定義
		//===========================================================
		/// <summary>
		/// スリップ（PTR_S_SLIP）印刷機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_SLIP = 0x00000001;

		/// <summary>
		/// バリデーション（PTR_S_RECEIPT）印刷機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_VALIDATION = 0x00000002;

		/// <summary>
		/// 逆像印刷機能について、CapReverseVideoプロパティがtrueであることを示す。
		/// </summary>
		public const int PTR_FUNC_REVERSEPRINT = 0x00000004;

		/// <summary>
		/// MICR読み取り機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_MICR = 0x00000008;

		/// <summary>
		/// 小切手読み取り機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_CHECK =  0x000000010;

		/// <summary>
		/// カード印刷機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_CARD = 0x00000020;

		/// <summary>
		/// スリップ排出機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_SLIP_PULLOUT = 0x00000040;

		/// <summary>
		/// ビットイメージ印刷機能について、不揮発性イメージ印刷機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_IMAGE_NV = 0x00000001;  
 
		/// <summary>
		/// ビットイメージ印刷機能について、階調表示印刷機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_IMAGE_GRAYSCALE = 0x00000002; 
 
		/// <summary>
		/// ビットイメージ印刷機能について、ソフトウェアシャープネス機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_IMAGE_SHARPNESS = 0x00000004;

		/// <summary>
		/// ビットイメージ印刷機能について、ソフトウェア二値化処理機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_IMAGE_BINARY = 0x00000008; 
 
		/// <summary>
		/// ラベル機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_LABEL = 0x00000100;

		/// <summary>
		/// ブラックマーク検知機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_BLACKMARK = 0x00000200;

		/// <summary>
		/// ピーラ機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_PEELER = 0x00000400;

		/// <summary>
		/// （情報プロパティCutterType = PTR_CT_CAPABLUEがtrueの場合のみ有効）ブループリント機能があることを示す。
		/// ※2006/12/3　ブルータグに対しては、リリースされているESCカード制御があり
		///   それに対しては、有効となる定数。
		/// </summary>
		public const int PTR_FUNC_CUTTER = 0x00001000;

		/// <summary>
		/// オフライン応答を返す機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_OFFLINE_RESPONSE = 0x00002000;

		/// <summary>
		/// サービスがAPに対して、印刷バッファをクリアするの機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_CLEAR_BUFFER = 0x00004000;

		/// <summary>
		/// ビットイメージのプリンタ内保存処理のサスペンド状態から復帰後、引き続いて保存処理を行う場合（処理ID=2のシーケンスで始まる場合）の機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_PROCESSID = 0x00080000;

		/// <summary>
		/// DLE DC4プロトコル[1-pass]がサポートされているプリンタであることを示す。
		/// </summary>
		public const int PTR_FUNC_DLE_DC4_1 = 0x00100000;

		/// <summary>
		/// DLE DC4プロトコル[8-pass]がサポートされているプリンタであることを示す。
		/// </summary>
		public const int PTR_FUNC_DLE_DC4_8 = 0x00200000;

		/// <summary>
		/// 電源オンのコマンドを受け取る機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_POWERON = 0x00400000;

		/// <summary>
		/// 電源オフのコマンドを受け取る機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_POWEROFF = 0x00800000;

		/// <summary>
		/// OCR(B)印刷機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_OCRB = 0x01000000;

		/// <summary>
		/// デバイスが電池駆動の機能があることを示す。
		/// </summary>
		public const int PTR_FUNC_BATTERY_POWER_SUPPLY = 0x02000000;

		//===========================================================
		//フォント固有情報定数定義
		//===========================================================
		/// <summary>
		/// NV保存領域のANKフォントを示す。
		/// </summary>
		public const int PTR_FONT_ANK = 0x00000001;

		/// <summary>
		/// NV保存領域の日本語フォントを示す。<br>
		/// ※本定数は国番コードが日本用のモデルでういられていたが，
		///   OPOS1.8から国内共通になったことにより使われなくなった．<br>
		///   互換性のために残している．
		/// </summary>
		public const int PTR_FONT_JAPANESE = 0x00000002;

		/// <summary>
		/// NV保存領域の漢字フォント（繁体字）を示す。
		/// </summary>
		public const int PTR_FONT_TRADITIONAL = 0x00000004;

		/// <summary>
		/// NV保存領域の漢字フォント（簡体字）を示す。
		/// </summary>
		public const int PTR_FONT_SIMPLIFIED = 0x00000008;

		/// <summary>
		/// NV保存領域の漢字フォント（中国語）を示す。
		/// </summary>
		public const int PTR_FONT_GB18030 = 0x00000010;

		//===========================================================
		//インク印刷カラー定数定義
		//===========================================================
		/// <summary>
		/// デバイスが持っている色のうち、印刷デフォルトの色を示す。
		/// </summary>
		public const int PTR_COLOR_PRIMARY = 0x00000001;

		/// <summary>
		/// デバイスが持っている色のうち、ベンダ毎に設定するもの。
		/// </summary>
		public const int PTR_COLOR_CUSTOM1 = 0x00000002;

		//===========================================================
		//出力設定変更番号定数定義
		//===========================================================
		/// <summary>
		/// インク印刷カラー変更を示す。
		/// </summary>
		public const int PTR_SET_ID_COLOR = 0x00000001;

		/// <summary>
		/// 印刷言語設定変更を示す。
		/// </summary>
		public const int PTR_SET_ID_LANGUAGE = 0x00000002;

		/// <summary>
		/// 伝票印刷用紙サイズ設定変更を示す。
		/// </summary>
		public const int PTR_SET_ID_REC_PAPERSIZE = 0x00000003;

		/// <summary>
		/// 伝票印字可能行数設定変更を示す。
		/// </summary>
		public const int PTR_SET_ID_REC_SPACE = 0x00000004;

		/// <summary>
		/// スリップ印字可能行数設定変更を示す。
		/// </summary>
		public const int PTR_SET_ID_SLP_SPACE = 0x00000005;

		/// <summary>
		/// オートパワーオフ設定変更を示す。
		/// </summary>
		public const int PTR_SET_ID_AUTOPOWER = 0x00000006;

		/// <summary>
		/// スイッチメモリ設定処理を示す。
		/// </summary>
		public const int PTR_SET_ID_MEM_SW = 0x00000007;

		/// <summary>
		/// ビットイメージ印刷の変更：シャープネスレベルを示す。
		/// </summary>
		public const int PTR_SET_ID_SHARPNESS = 0x00000008;

		/// <summary>
		/// ビットイメージ印刷の変更：二値化基準レベルを示す。
		/// </summary>
		public const int PTR_SET_ID_BINARY_TRANSFER = 0x00000009;

		/// <summary>
		/// ピーラ動作設定変更を示す。
		/// </summary>
		public const int PTR_SET_ID_PEELER = 0x0000000A;

		/// <summary>
		/// U375との印字位置互換の変更を示す。
		/// </summary>
		public const int PTR_SET_ID_U375_COMPATIBLE = 0x0000000B;

		/// <summary>
		/// 漢字ピット縦倍2パス印字の変更を示す。
		/// </summary>
		public const int PTR_SET_ID_KANJI_TWOWAYS_PRINT = 0x0000000C;
		/// <summary>
		/// 印字バッファのサイズ設定。
		/// </summary>
		public const int PTR_SET_ID_OUTPUT_BUFFER_SIZE = 0x0000000D;

		//===========================================================
		//出力設定変更値定数定義
		//===========================================================
		/// <summary>
		/// 変更無しを示す。
		/// </summary>
		public const int PTR_SET_NOT_SETTING = -1;

		/// <summary>
		///  ONを示す
		/// </summary>
		public const int PTR_SET_TRUE = 1;

		/// <summary>
		/// OFFを示す
		/// </summary>
		public const int PTR_SET_FALSE = 0;
		
		//===========================================================
		//初期設定完了状態定数定義
		//===========================================================
		/// <summary>
		/// 未実施を示す。
		/// </summary>
		public const int PTR_INIT_NONE = 0;

		/// <summary>
		/// 共通初期設定値設定完了を示す。
		/// </summary>
		public const int PTR_INIT_COMMON_DONE = 1;

		/// <summary>
		/// 初期設定値設定完了を示す。
		/// </summary>
		public const int PTR_INIT_ALL_DONE = 2;
		/// <summary>
		/// 初期設定値設定中にエラが発生したことを示す。
		/// </summary>
		public const int PTR_INIT_ERROR = unchecked((int) 0x80000000);
		

		//===========================================================
		//印刷可能情報定数定義
		//===========================================================
		/// <summary>
		/// 情報なしを示す。
		/// </summary>
		public  const int PTR_INIT_NO_INFORMATION = unchecked((int) 0x80000000);


    }
}
