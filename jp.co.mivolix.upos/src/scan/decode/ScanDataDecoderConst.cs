namespace jp.co.mivolix.upos.scan.decode
{
	public class ScanDataDecoderConst
	{
		public const int SETTING_NONE = 0;				// Setting None

		// UPOS constant value
		public const int DIGIT_CHECK_DISABLE = 0;		// value of CheckDigitChecking property : Disable
		public const int DIGIT_CHECK_ENABLE = 1;		// value of CheckDigitChecking property : Enable

		/// <summary>
		/// Error codes form a separate set from the property values above, even though both use 1.
		/// </summary>
		public const int ERROR_DIGIT = 1;				// error code : error of check digit
		public const int ERROR_PARAM = 2;				// error code : Parameter is bad

	}
}
