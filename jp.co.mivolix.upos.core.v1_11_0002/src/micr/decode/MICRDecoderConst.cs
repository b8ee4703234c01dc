namespace jp.co.mivolix.upos.core.v1_11_0002.micr.decode
{

	/// <summary>MICR decoder constant definition.</summary>
	public class MICRDecoderConst
	{
		/// <summary>Setting none</summary>
		public const int SETTING_NONE = 0;
		/// <summary>Delete a space</summary>
		public const int SETTING_DELETE_SPACE = 1;
		/// <summary>Delete a bar</summary>
		public const int SETTING_DELETE_BAR = 2;
		/// <summary>Digit check disable</summary>
		public const int DIGIT_CHECK_DISABLE = 0;
		/// <summary>Digit check enable</summary>
		public const int DIGIT_CHECK_ENABLE = 1;
		
		/// <summary>Abnormal end revelation of Digit check NG.</summary>
		public const int ERROR_DIGIT = 1;
		/// <summary>Abnormality end by the inappropriate value of the parameter.</summary>
		public const int ERROR_PARAM = 2;
		/// <summary>Abnormality end due to the recognition failure.</summary>
		public const int ERROR_DATA = 3;
	}


}
