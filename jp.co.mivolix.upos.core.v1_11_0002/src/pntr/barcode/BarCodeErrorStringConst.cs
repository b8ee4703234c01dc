namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	//------------------------------------------------------
	// class BarCodeErrorStringConst
	//------------------------------------------------------
	public class BarCodeErrorStringConst
	{
		// ---------------------------------------------------------------
		// The following is the definition of the error messages. 
		// When you change the message, change this part
		// ---------------------------------------------------------------
		/// <summary>Data argument error message</summary>
		public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";

		/// <summary>Data argument error message</summary>
		public const string ERROR_STR_BC_DATA_TOOBIG = "\"data\" is too big to fit in the form.";

		/// <summary>Error message for the symbology argument</summary>
		public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";

		/// <summary>Height argument error message</summary>
		public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";

		/// <summary>Width argument error message</summary>
		public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";

		/// <summary>Alignment argument error message</summary>
		public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";

		/// <summary>Text position argument error message</summary>
		public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";

		/// <summary>Rotation argument error message</summary>
		public const string ERROR_STR_BC_INCAPABLE_ROTATE = "Rotation printing is not supported.";
		
	}
}
