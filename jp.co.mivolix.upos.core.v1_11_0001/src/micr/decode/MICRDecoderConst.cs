namespace jp.co.mivolix.upos.core.v1_11_0001.micr.decode {
	/// <summary>
	/// Class that defines the constant used in the whole MICRDecoder class on the outside 
	/// </summary>
	public class MICRDecoderConst {

	    /// <summary> Acquire format setting in E-13B decoding, make invalid. </summary>
		public const int SETTING_NONE			= 0;

	    /// <summary> Acquire format setting in E-13B decoding, Delete fill pattern. </summary>
		public const int SETTING_DELETE_SPACE	= 1;

	    /// <summary> Acquire format setting in E-13B decoding, Delete 3/4 bar. </summary>
		public const int SETTING_DELETE_BAR		= 2;

	    /// <summary> Disable checking MICR Consistency </summary>
		public const int DIGIT_CHECK_DISABLE	= 0;
	    /// <summary> Enable checking MICR Consistency </summary>
		public const int DIGIT_CHECK_ENABLE		= 1;

	    /// <summary> Zero quantity check positioned reading error </summary>
		public const int ERROR_DIGIT	= 1;
	    /// <summary> Parameter check error </summary>
		public const int ERROR_PARAM	= 2;
	    /// <summary> Data error </summary>
		public const int ERROR_DATA		= 3;

	} // MICRDecoderConst
} // jp.co.mivolix.upos.core.v1_11_0001.micr.decode
