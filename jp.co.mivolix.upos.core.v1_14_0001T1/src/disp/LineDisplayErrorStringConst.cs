using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
	/// <summary>
	/// <para>表示エラー文字列定数クラスです。</para>
	/// </summary>
	public class LineDisplayErrorStringConst
	{
		// エラー文字列
		/// <summary>
		/// <para>パラメータ不正メッセージ。</para>
		/// </summary>
		public const String ERROR_STR_BAD_PARAM = " parameter is illegal.";
		/// <summary>
		/// <para>外字文字上限メッセージ。</para>
		/// </summary>
		public const String ERROR_STR_MAX_GLYPH = "Cannot register Glyphs any more.";
		/// <summary>
		/// <para>表示領域上限メッセージ。</para>
		/// </summary>
		public const String ERROR_STR_MAX_WINDOW = "Cannot create windows anymore.";
		/// <summary>
		/// <para>グラフィック表示領域作成済みメッセージ。</para>
		/// </summary>
		public const String ERROR_STR_CREATED_GRAPHIC_WINDOW = "The graphic mode window has been created already.";
        /// <summary>
        /// <para>グラフィック表示モード以外メッセージ。</para>
        /// </summary>
		public const String ERROR_STR_NOT_GRAPHIC_WINDOW_MODE = "This operation cannot be performed in the current window mode.";
        /// <summary>
        /// <para>表示領域番号 0 メッセージ。</para>
        /// </summary>
		public const String ERROR_STR_WINDOW_NUMBER_ZERO = "This operation cannot be performed when the window number is \"0\".";
        /// <summary>
        /// <para>マーキー表示中メッセージ。</para>
        /// </summary>
        public const String ERROR_STR_MARQUEE_MODE = "Marquee is in execution.";
        /// <summary>
        /// <para>マーキー初期化中メッセージ。</para>
        /// </summary>
        public const String ERROR_STR_MARQUEE_INIT = "Marquee initialization mode";
        /// <summary>
        /// <para>テレタイプ表示中メッセージ。</para>
        /// </summary>
        public const String ERROR_STR_TELETYPE_MODE = "Teletype mode";
        /// <summary>
        /// <para>すべてが即時モードでないメッセージ。</para>
        /// </summary>
        public const String ERROR_STR_NOT_IMMEDIATE_MODE = "All the windows are not in the immediate mode.";
        /// <summary>
        /// <para>画像データ使用中メッセージ。</para>
        /// </summary>
        public const String ERROR_STR_NOW_DISPLAY_IMAGE = "The image that is registered to the specified number is currently being indicated.";
        /// <summary>
        /// <para>ウィンドウサイズとビューポートが同じ大きさ</para>
        /// </summary>
        public const String ERROR_STR_WINDOW_SAME_SIZE = "The sizes of the window and the view port are the same.";
		/// <summary>
		/// ウィンドウサイズとビューポートのサイズ不一致メッセージ。
		/// </summary>
		public const String ERROR_STR_WINDOW_NOT_SAME_SIZE = "The sizes of the window and the view port do not match.";
        /// <summary>
        /// 無効なモードメッセージ。
        /// </summary>
        public const String ERROR_STR_INVALID_MODE = "The mode is illegal.";
        /// <summary>
        /// 不正なファイル形式メッセージ。
        /// </summary>
        public const String ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";
	}
}
