/*
 * Holds fixed English message strings for the ways that loading and checking an image for printing
 * can fail. These range from bad arguments and missing or unreadable files to images that are too
 * large or whose pixels cannot be read. Because they are const, the texts are copied into calling
 * code at build time.
 */
using System.Resources;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	public abstract class PrinterImageErrorStringConst
	{
		public const string ERROR_STR_IMG_INVALID_FILE_TYPE = "The file type is different.";
		public const string ERROR_STR_IMG_INVALID_FILE_FORMAT = "The file format is illegal.";
		public const string ERROR_STR_IMG_INVALID_ALIGNMENT = "\"alignment\" parameter is illegal.";
		public const string ERROR_STR_IMG_INVALID_WIDTH = "\"width\" parameter is illegal.";
		public const string ERROR_STR_IMG_INVALID_BMPNO = "\"bitmapNumber\" parameter is illegal.";
		public const string ERROR_STR_IMG_NOEXISTS_FILE = "The file was not found.";
		public const string ERROR_STR_IMG_NOT_ACCESS_URL = "Could not access to the URL";
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE1 = "Could not create an image object.";
		public const string ERROR_STR_IMG_NOT_CREATE_IMAGE2 = "Could not create an image object with JAI.";
		public const string ERROR_STR_IMG_TOOBIG = "This image is too big.";
		public const string ERROR_STR_IMG_SIZE_ERROR = "The image size value is 0 or negative numeral.";
		public const string ERROR_STR_IMG_NOT_GET_PIXEL_ERROR = "The pixel data could not acquire.";
		/// <summary>
		/// The class is abstract with a protected constructor, so it can only be derived from and
		/// never created directly; the constants need no instance.
		/// </summary>
		protected PrinterImageErrorStringConst()
		{
		}
	}
}
