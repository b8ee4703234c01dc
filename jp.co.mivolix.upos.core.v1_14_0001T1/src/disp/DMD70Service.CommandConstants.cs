/*
 * Defines the numbers that select each DirectIO operation of the display: slide show,
 * external-font priority, barcode, layout, text area, colours and image handling. The values run
 * 106 through 119 with no gaps. Being const, each value is copied into calling code when that code
 * is compiled.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
    /// <summary>
	/// DirectIO のコマンド番号
    /// </summary>
    public class CommandConstData
    {
	/// <summary>
	/// Lowest number in the block. Every command below takes the next integer up.
	/// </summary>
	public const int COMMAND_NUMBER_SLIDE_SHOW = 106;			// スライドショー
	/// <summary>
	/// The set and get variants of font priority use adjacent numbers, 107 and 108.
	/// </summary>
	public const int COMMAND_NUMBER_SET_FONT_PRIORITY = 107;		// 外字フォント表示優先度設定
	public const int COMMAND_NUMBER_GET_FONT_PRIORITY = 108;		// 外字フォント表示優先度設定取得
	public const int COMMAND_NUMBER_CREAR_BARCODE = 109;			// バーコード消去
	public const int COMMAND_NUMBER_SET_BARCODE_DATA = 110;		// バーコードデータ設定
	public const int COMMAND_NUMBER_DISPLAY_BARCODE = 111;			// バーコード表示
	public const int  COMMAND_NUMBER_SET_LAYOUT_MODE = 112;		// レイアウト指定
	public const int COMMAND_NUMBER_BASE_WINDOW_SIZE = 113;		// 文字領域指定
	public const int COMMAND_NUMBER_SET_BACKGROUND_COLOR = 114;		// 背景色指定
	public const int COMMAND_NUMBER_SET_TEXT_COLOR = 115;			// 文字色指定
	public const int COMMAND_NUMBER_SET_REGISTER_IMAGE = 116;		// 画像データ登録
	public const int COMMAND_NUMBER_DISPLAY_IMAGE = 117;			// 画像データ表示
	public const int COMMAND_NUMBER_DISPLAY_NV_IMAGE = 118;		// NV画像表示
	public const int COMMAND_NUMBER_CLEAR_DISPLAY_IMAGE = 119;		// 表示画像クリア
    } 
}
