namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary>
	/// <p>POSPrinterErrorStringConst</p>
	/// <p>Class to store error message definite amount</p>
	/// </summary>

	public class POSPrinterErrorStringConst
	{
		/// <summary>Error message. Transmitted in the case of a timeout.</summary>
		public const string ERROR_STR_TRANSMIT_TIMEOUT = "It could not complete output within the specified period.";

		/// <summary>Error message. When a device defect choice station using a command.</summary>
		public const string ERROR_STR_NOSTATION = "The specified station is not mounted.";

		/// <summary>Error message. It is a printer when inside of a rotation print.</summary>
		public const string ERROR_STR_ROTATE_MODE = "Under rotation printing.";

		/// <summary>Error message. The printer is displayed when printing a transaction.</summary>
		public const string ERROR_STR_TRANSACTION_MODE = "Under transaction printing.";

		/// <summary>Error message. When the printer is being initialized.</summary>
		public const string ERROR_STR_INITIALIZE = "The printer is currently being initialized.";

		/// <summary>Error message. If a nonexistent station has been specified.</summary>
		public const string ERROR_STR_INVALID_STATION = "\"station\" parameter is illegal.";

		/// <summary>Error message. After recovering power.</summary>
		public const string ERROR_STR_RESTART = "The printer power was restored.";

		/// <summary>Error message. When there is abnormal response from the printer.</summary>
		public const string ERROR_STR_ILLEGAL_RESPONSE = "The response from the printer is illegal.";

		/// <summary>Error message. The display at the time of slip return command failure.</summary>
		public const string ERROR_STR_CANNOT_FEED_TOF = "The slip cannot be rewound under the current state.";

		/// <summary>Error message. At command failure.</summary>
		public const string ERROR_STR_INVALID_MODE = "The printer state is illegal.";

		/// <summary>Error message. Display at the time of mark form OP error.</summary>
		public const string ERROR_STR_INVALID_LABEL_POSITION = "The position of the label form illegal.";

		/// <summary>Error message. The display at the time of error during port open.</summary>
		public const string ERROR_STR_USING_SAME_PORT = "The same communication port is using another.";

		/// <summary>Error message. Error occurs when specifying a station not support page mode as a page mode station.</summary>
		public const string ERROR_STR_PAGEMODE_NOT_SUPPORT = "Station that was specified with the PageModeStation property is not supporting this function.";

		/// <summary>Error message. When it tries to do command execution specifies a station does not return normally or page mode station.</summary>
		public const string ERROR_STR_NOT_SELECT_STATION = "Invalid value is set to the PageModeStation property.";

		/// <summary>Error message. When display page mode during printing is not transmitted normally.</summary>
		public const string ERROR_STR_NOT_PAGE_MODE = "Not pagemode printing.";

		/// <summary>Error message. When you try to end a page mode during printing does not transmit normally.</summary>
		public const string ERROR_STR_PAGE_MODE = "Under pagemode printing.";

		/// <summary>Error message. A rotational print becomes overtime, released.</summary>
		public const string ERROR_STR_INCAPABLE_ROTATE = "Rotation printing is not supported.";

		/// <summary>Error message. Data clear state</summary>
		public const string ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";

		/// <summary>Error message. Asynchronous printing is being processed.</summary>
		public const string ERROR_STR_STATE_ASYNC_MODE = "Under asynchronous output.";

		/// <summary>Error message. The content of the barcode data is illegal.</summary>
		public const string ERROR_STR_BC_INVALID_DATA = "\"data\" parameter is illegal.";

		/// <summary>Error message. Type of barcode specified is not supported.</summary>
		public const string ERROR_STR_BC_INVALID_SYMBOLOGY = "\"symbology\" parameter is illegal.";

		/// <summary>Error message. Height specified in barcode is out of the range.</summary>
		public const string ERROR_STR_BC_INVALID_HEIGHT = "\"height\" parameter is illegal.";

		/// <summary>Error message. Width specified in barcode is out of the range.</summary>
		public const string ERROR_STR_BC_INVALID_WIDTH = "\"width\" parameter is illegal.";

		/// <summary>Error message. Alignment specified with barcode is out of the range.</summary>
		public const string ERROR_STR_BC_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";

		/// <summary>Error message. Character string position specified on barcode is out of the range.</summary>
		public const string ERROR_STR_BC_INVALID_TEXT_POSITION = "\"textPosition\" parameter is illegal.";
		
		/// <summary>Error message. If the image is different from the specified file type.</summary>
		public const string ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";

		/// <summary>Error message. The specified image file format is not supported.</summary>
		public const string ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";

		/// <summary>Error message. When you specify a URL can not connect.</summary>
		public const string ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";

		/// <summary>Error message. When you specify a URL, it failed to create an image object.</summary>
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";

		/// <summary>Error message. When you specify a URL file, it failed to create an image object with JAI.</summary>
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";

		/// <summary>Error message. When it is too large for printing.</summary>
		public const string ERROR_STR_IMG_TOOBIG = "This image is too big.";

		/// <summary>Error message. When a non positive number is specified for the size of the print image.</summary>
		public const string ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";

		/// <summary>Error message. If the pixel data of the image information can not be obtained.</summary>
		public const string ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";

		/// <summary>Error message. When the specified value of alignment is out of range.</summary>
		public const string ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";

		/// <summary>Error message. When a non positive number other than -1 is specified in width for printing the image.</summary>
		public const string ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";

		/// <summary>Error message. When specifying an invalid value for the bitmap number</summary>
		public const string ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal."; 

		/// <summary>Error message. If it did not recover from an unrecoverable error of firmware processing</summary>
		public const string ERROR_STR_FIRM_RECOVERY_ERROR = "The error occurred during recovery of firmware processing."; 

		/// <summary>Error message. Failed to read a file DLL</summary>
		public const string ERROR_STR_FAILED_JNI = "Failed to load the JNI.";
	}
}
