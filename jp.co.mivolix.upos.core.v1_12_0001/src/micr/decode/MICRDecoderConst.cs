namespace jp.co.mivolix.upos.core.v1_12_0001.micr.decode
{
	/// <summary>
	/// Constants for tag correction, check digit mode and event codes used when decoding MICR data.
	/// </summary>
	public class MICRDecoderConst
	{		
		/// <summary>Tag correction setting (None)</summary>
		public const int SETTING_NONE = 0;
		
		/// <summary>Tag correction setting (perform removal of blank period)</summary>
		public const int SETTING_DELETE_SPACE = 1;
		
		/// <summary>Tag correction setting (Perform deletion of a wide (each, bar, code) period)</summary>
		public const int SETTING_DELETE_BAR = 2;
		
		// Self-check content
		
		/// <summary>Self-check operation mode setting (disabled)</summary>
		public const int DIGIT_CHECK_DISABLE = 0;
		
		/// <summary>Self-check operation mode setting (enable)</summary>
		public const int DIGIT_CHECK_ENABLE = 1;
		
		// Event content
		
		/// <summary>Event code content (error code error number is abnormal)</summary>
		public const int ERROR_DIGIT = 1;
		
		/// <summary>Event code content (parameter error)</summary>
		public const int ERROR_PARAM = 2;
		
		/// <summary>Event code content (data error)</summary>
		public const int ERROR_DATA = 3;
		
		public MICRDecoderConst()
		{
		}
	}
}
