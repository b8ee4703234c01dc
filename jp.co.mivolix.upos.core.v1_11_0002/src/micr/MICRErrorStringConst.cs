using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.micr
{
	//------------------------------------------------------
	// class MICRErrorStringConst
	//------------------------------------------------------
	public class MICRErrorStringConst
	{
		// ---------------------------------------------------------------
		// The following is the definition of the error messages. 
		// When you change the message, change this part
		// ---------------------------------------------------------------

		/// <summary>Unrecognized character error message</summary>
		public const String ERROR_STR_MICR_BADDATA = "Unrecognized characters in the check!!";

		/// <summary>Magnetic wave form undetected error message,</summary>
		public const String ERROR_STR_MICR_NODATA = "Magnetic Wave Form not detected!!";

		/// <summary>Check size error message</summary>
		public const String ERROR_STR_MICR_BADSIZE = "Invalid check size!!";

		/// <summary>Paper jam error message</summary>
		public const String ERROR_STR_MICR_JAM = "Paper jam error!!";

		/// <summary>Check digit error message</summary>
		public const String ERROR_STR_MICR_CHECKDIGIT = "Check digit error!!";
		
		/// <summary>Cover OPEN error message</summary>
		public const String ERROR_STR_MICR_COVER_OPEN = "The cover is open.";
		
		/// <summary>Form not inserted error message</summary>
		public const String ERROR_STR_MICR_NOCHECK = "Check paper is not inserted.";
		
		/// <summary>Form being inserted error message</summary>
		public const String ERROR_STR_MICR_CHECK = "A form is being inserted.";

		/// <summary>Error message when cleaning is not allowed</summary>
		public const String ERROR_STR_CLEANING = "Cleaning cannot be executed under the current condition.";
	}
}
