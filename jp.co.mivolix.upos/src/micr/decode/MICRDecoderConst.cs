namespace jp.co.mivolix.upos.micr.decode
{
	/// <summary>
	/// The setting bits, the digit check switch, and the error codes carried by
	/// MICRDecoderException.
	/// </summary>
	public class MICRDecoderConst
	{
		/// <summary>
		/// 特殊な機能を利用しない
		/// </summary>
		public const int SETTING_NONE				= 0;

		/// <summary>
		/// スペースを削除して返す設定
		/// </summary>
		public const int SETTING_DELETE_SPACE		= 0x01;

		/// <summary>
		/// バーを削除して返す設定
		/// </summary>
		public const int SETTING_DELETE_BAR			= 0x02;

		/// <summary>
		/// デジットチェックを行わない設定
		/// </summary>
		public const int DIGIT_CHECK_DISABLE		= 0x00;

		/// <summary>
		/// デジットチェックを行う設定
		/// </summary>
		public const int DIGIT_CHECK_ENABLE			= 0x01;

		/// <summary>
		/// エラー：デジットチェックエラー
		/// </summary>
		public const int ERROR_DIGIT		= 1;

		/// <summary>
		/// エラー：DecoderのAPIを呼ぶ時の引数の不正
		/// </summary>
		public const int ERROR_PARAM		= 2;

		/// <summary>
		/// エラー：MICRデータの不正
		/// </summary>
		public const int ERROR_DATA			= 3;
	}
}
