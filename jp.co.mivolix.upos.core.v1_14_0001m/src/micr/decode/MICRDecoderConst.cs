namespace jp.co.mivolix.upos.core.v1_14_0001m.micr.decode
{
	/// <summary>
	/// 定数クラスです。
	/// </summary>
	public class MICRDecoderConst
	{
		/// <summary>
		///<para>設定なしを表す定数</para>
		/// </summary>
		public const int SETTING_NONE = 0;

		/// <summary>
		///<para>空白削除処理</para>
		/// </summary>
		public const int SETTING_DELETE_SPACE = 1;

		/// <summary>
		///<para>ハイフン削除処理</para>
		/// </summary>
		public const int SETTING_DELETE_BAR = 1 << 1;

		/// <summary>
		///<para>チェックディジット無効</para>
		/// </summary>
		public const int DIGIT_CHECK_DISABLE = 0;

		/// <summary>
		///<para>チェックディジット有効</para>
		/// </summary>
		public const int DIGIT_CHECK_ENABLE = 1;

		/// <summary>
		///<para>診断エラー : チェックディジットエラー</para>
		/// </summary>
		public const int ERROR_DIGIT = 1;

		/// <summary>
		///<para>診断エラー : パラメータエラー</para>
		/// </summary>
		public const int ERROR_PARAM = 2;

		/// <summary>
		///<para>診断エラー : データエラー</para>
		/// </summary>
		public const int ERROR_DATA = 3;
	}
}
