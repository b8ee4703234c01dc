namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop
{
    /// <summary>
    /// プリンタのプロパティ定数
    /// </summary>
    public class PrinterPropertyConst
    {
        //
        // プロパティの定義（初期化時に使用）
        //

        // Printerクラス独自のプロパティ
        /// <summary>
        /// 全プロパティ
        /// </summary>
        public const long PTR_PROP_ALL = -1;						// 全プロパティ

        /// <summary>
        /// ステーション
        /// </summary>
        public const long PTR_PROP_STATION = 1;						// ステーション

        /// <summary>
        /// 印字種別プロパティ
        /// </summary>
        public const long PTR_PROP_CHARACTER_SET = 2;				// 印字種別

        /// <summary>
        /// 国際文字プロパティ
        /// </summary>
        public const long PTR_PROP_INTERNATIONAL_CHAR = 4;			// 国際文字

        /// <summary>
        /// フォント名プロパティ
        /// </summary>
        public const long PTR_PROP_FONT_TYPE_FACE = 8;				// フォント名

        /// <summary>
        /// 回転モードプロパティ
        /// </summary>
        public const long PTR_PROP_ROTATION_MODE = 16;				// 回転モード

        /// <summary>
        /// フォントインデックス
        /// </summary>
        public const long PTR_PROP_FONT_INDEX = 32;					// フォントインデックス

        /// <summary>
        /// ラインモードプロパティ
        /// </summary>
        public const long PTR_PROP_LINE_HEIGHT = 64;				// ラインモード

        /// <summary>
        /// 印字品質プロパティ
        /// </summary>
        public const long PTR_PROP_LETTER_QUALITY = 128;			// 印字品質

        /// <summary>
        /// ラインスペーシングプロパティ
        /// </summary>
        public const long PTR_PROP_LINE_SPACING = 256;				// ラインスペーシング

        /// <summary>
        /// ノーマルのアライメント
        /// </summary>
        public const long PTR_PROP_ALIGNMENT = 512;					// ノーマルのアライメント

        /// <summary>
        /// 左マージン
        /// </summary>
        public const long PTR_PROP_LEFT_MARGIN = 1024;				// 左マージン

        /// <summary>
        /// ESCシーケンスプロパティ
        /// </summary>
        public const long PTR_PROP_ESC_SEQUENCE = 2048;             // ESCシーケンスプロパティ

        /// <summary>
        /// 漢字モードプロパティ
        /// </summary>
        public const long PTR_PROP_KANJISELECT = 4096;              // 漢字モード

        //
        // プロパティの値
        //
        // StationProperty（ステーション）
        // プロパティの値の定義

        // 利用可能なプリンタプロパティ
        /// <summary>
        /// ジャーナルサポート
        /// </summary>
        public const int PTR_PROP_ENABLE_STATION_JOURNAL = 0x01;		// ジャーナルサポート

        /// <summary>
        /// レシートサポート
        /// </summary>
        public const int PTR_PROP_ENABLE_STATION_RECEIPT = 0x02;		// レシートサポート

        /// <summary>
        /// 伝票サポート
        /// </summary>
        public const int PTR_PROP_ENABLE_STATION_SLIP = 0x04;			// 伝票サポート
        /// <summary>
        /// Station flags are single bits, so a printer's enabled stations combine with OR, for
        /// example journal plus receipt gives 0x01 | 0x02 = 0x03. Clone rebuilds such a mask from
        /// whichever station objects are non-null.
        /// </summary>
        public const int PTR_PROP_ENABLE_STATION_VALIDATION = 0x08;		// 検印サポート
        public const int PTR_PROP_ENABLE_STATION_SLIP_REVERSE = 0x10;	// 伝票リバース印字

        /// <summary>
        /// 不明
        /// </summary>
        public const int PTR_PROP_UNKNOWN = -1;							// 不明

        // ESCシーケンスプロパティ
        /// <summary>
        /// ESCシーケンスプロパティ
        /// </summary>
        public const int PTR_PROP_NO_ESC_SEQUENCE = 0;					// ESCシーケンスプロパティ
        /// <summary>
        /// Any value other than these two, such as PTR_PROP_UNKNOWN (-1), makes CompareProperties
        /// treat the ESC sequence setting as differing and report every station property as
        /// changed.
        /// </summary>
        public const int PTR_PROP_INCLUDE_ESC_SEQUENCE = 1;				// ESCシーケンスプロパティ

        // ラインモードプロパティ
        /// <summary>
        /// 高速スピード
        /// </summary>
        public const int PTR_PROP_HIGH_SPEED = 0;						// 高速スピード

        /// <summary>
        /// 高品質スピード
        /// </summary>
        public const int PTR_PROP_HIGH_QUALITY = 1;						// 高品質スピード

        // 印刷アライメント
        // (以下のいずれか。プロパティが取得できない場合は、
        //  正数が返却されます。
        //  但し、正数はエミュレーションによって違うのでアプリ
        //  では設定値をみて、スタイルチェックを行わない場合
        //  には、返却された値をそのまま設定に使用するようには
        //  サンプルアプリを作成しないで下さい）
        /// <summary>
        /// 左
        /// </summary>
        public const int PTR_PROP_LEFT = -1;							// 左

        /// <summary>
        /// 中央
        /// </summary>
        public const int PTR_PROP_CENTER = -2;							// 中央

        /// <summary>
        /// 右
        /// </summary>
        public const int PTR_PROP_RIGHT = -3;							// 右

        // エラーレベル
        /// <summary>
        /// 正常
        /// </summary>
        public const int PTR_PROP_ERROR_NONE = 0;						// 正常

        /// <summary>
        /// 自動リカバー可能
        /// </summary>
        public const int PTR_PROP_ERROR_AUTO_RECOVERABLE = 1;			// 自動リカバー可能

        /// <summary>
        /// カッターエラー
        /// </summary>
        public const int PTR_PROP_ERROR_CUTTER = 2;						// カッターエラー

        /// <summary>
        /// メカニカルエラー
        /// </summary>
        public const int PTR_PROP_ERROR_MECHANICAL = 4;					// メカニカルエラー

        /// <summary>
        /// リカバー不能
        /// </summary>
        public const int PTR_PROP_ERROR_UNRECOVERABLE = 8;				// リカバー不能
    }
}
