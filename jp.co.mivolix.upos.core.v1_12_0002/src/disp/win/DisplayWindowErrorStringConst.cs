/*
 * Collects the English message texts used to report window-related display errors as public string
 * constants. Callers can pass a shared text when they report a failure. The class holds no state
 * and no methods.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary>
	/// Because the members are const, their values are inlined where they are used, so a changed
	/// text reaches other assemblies only after they are rebuilt against this one.
	/// </summary>
	public class DisplayWindowErrorStringConst
	{
		// Window初期化前エラー時の文言
		public const string ERROR_STR_WIN_NOT_INITIALIZE       = "The instance is not initialized.";
		// Window初期化後にInitialize関数が実行された
		public const string ERROR_STR_WIN_INITIALIZED          = "The instance is already initialized.";
		// インスタンスが生成できなかった場合
		public const string ERROR_STR_WIN_CREATE_INSTANCE      = "Could not create an instance.";
		// Window操作関数実行時にモードが異常な場合
		public const string ERROR_STR_WIN_ILLEGAL_WINDOW       = "This operation cannot be performed in the current window mode.";
		// 引数指定時にモードが異常な場合
		public const string ERROR_STR_WIN_ILLEGAL_MODE         = "The operation mode of the window is illegal.";
		// テレタイプモード中の文言
		public const string ERROR_STR_WIN_TELETYPE_MODE        = "Teletype mode";
		// マーキーモード中の文言
		public const string ERROR_STR_WIN_MARQUEE_MODE         = "Marquee is in execution.";
		// マーキー初期化モード中の文言
		public const string ERROR_STR_WIN_MARQUEE_INIT_MODE    = "Marquee initialization mode";
		// エスケープシーケンス画像使用時にモードが異常な場合
		public const string ERROR_STR_WIN_ESC_BITMAP           = "The image by escape sequence cannot be indicated in this operation mode.";
		// ビューポートの幅が狭すぎて文字が表示できない場合
		public const string ERROR_STR_WIN_VIEW_OVER            = "The width of the view port is too narrow to indicate the specified character.";
		// 指定した位置から画像サイズが大きすぎて表示できない場合
		public const string ERROR_STR_WIN_ILLEGAL_POSITION     = "The image is too big to indicate from the specified position.";
	}
}
