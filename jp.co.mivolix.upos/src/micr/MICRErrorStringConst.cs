namespace jp.co.mivolix.upos.micr
{
	/// <summary>
	/// Fixed error message texts for the MICR specification errors and for a failed cleaning
	/// request.
	/// </summary>
	public class MICRErrorStringConst
	{
		/// <summary>
		/// MICR仕様書のエラー：認識できない文字がある
		/// </summary>
		public const string ERROR_STR_MICR_BADDATA = "Unrecognized characters in the check!!";

		/// <summary>
		/// MICR仕様書のエラー：磁気信号が検知できない
		/// </summary>
		public const string ERROR_STR_MICR_NODATA = "Magnetic Wave Form not detected!!";

		/// <summary>
		/// MICR仕様書のエラー：用紙が小さい
		/// </summary>
		public const string ERROR_STR_MICR_BADSIZE = "Invalid check size!!";

		/// <summary>
		/// MICR仕様書のエラー：ジャム発生
		/// </summary>
		public const string ERROR_STR_MICR_JAM = "Paper jam error!!";

		/// <summary>
		/// MICR仕様書のエラー：チェックデジット不正
		/// </summary>
		public const string ERROR_STR_MICR_CHECKDIGIT = "Check digit error!!";

		/// <summary>
		/// MICR仕様書のエラー：カバー開
		/// </summary>
		public const string ERROR_STR_MICR_COVER_OPEN = "The cover is open.";

		/// <summary>
		/// MICR仕様書のエラー：小切手が挿入されていない
		/// </summary>
		public const string ERROR_STR_MICR_NOCHECK = "Check paper is not inserted.";

		/// <summary>
		/// MICR仕様書のエラー：小切手が挿入されている最中
		/// </summary>
		public const string ERROR_STR_MICR_CHECK = "A form is being inserted.";

		/// <summary>
		/// Cleaningできないエラーメッセージ
		/// </summary>
		public const string ERROR_STR_CLEANING = "Cleaning cannot be executed under the current condition.";

	}
}
