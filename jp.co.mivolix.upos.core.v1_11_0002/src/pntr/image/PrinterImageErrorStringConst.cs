using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	
	/// <summary>
	/// Summary description for PrinterImageErrorStringConst.
	/// </summary>
	public abstract class PrinterImageErrorStringConst
	{

		/// <summary>
		/// Error String: The file type is invalid
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";
		
		/// <summary>
		/// Error String: The file format is invalid
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";

		/// <summary>
		/// Error String: Invalid process type
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";

		/// <summary>
		/// Error String: Invalid width
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";

		/// <summary>
		/// Error String: Invalid BMP
		/// </summary>
		public const System.String ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal.";

		/// <summary>
		/// Error String: File freeness
		/// </summary>
		public const System.String ERROR_STR_IMG_NOEXISTS_FILE = "The file was not found.";

		/// <summary>
		/// Error String: URL Connection Failed
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";

		/// <summary>
		/// Error String: Failed to load 1
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";

		/// <summary>
		/// Error String: Failed to load 2
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";

		/// <summary>
		/// Error String: Image size is too large
		/// </summary>
		public const System.String ERROR_STR_IMG_TOOBIG = "This image is too big.";

		/// <summary>
		/// Error String: Image size is not appropriate
		/// </summary>
		public const System.String ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";

		/// <summary>
		/// Error String : The pixel data could not acquire.
		/// </summary>
		public const System.String ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";
	}
}
