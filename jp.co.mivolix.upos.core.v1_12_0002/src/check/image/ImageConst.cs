using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	/// <summary>
	/// Rotation, trim, trim type, format, color and contrast codes for check images. Only the trim
	/// codes are bit flags: IMAGE_TRIM_ALL (0x0F) is top | bottom | left | right. The other groups
	/// are plain enumerations and must not be OR-ed.
	/// </summary>
	public class ImageConst
	{
		/// <summary>
		/// ROTATE NONE
		/// </summary>
		public const int IMAGE_ROTATE_NONE = 0x00;

		/// <summary>
		/// ROTATE 90
		/// </summary>
		public const int IMAGE_ROTATE_90 = 0x01;

		/// <summary>
		/// ROTATE 180
		/// </summary>
		public const int IMAGE_ROTATE_180 = 0x02;

		/// <summary>
		/// ROTATE 270
		/// </summary>
		public const int IMAGE_ROTATE_270 = 0x03;

		/// <summary>
		/// TRIM NONE
		/// </summary>
		public const int IMAGE_TRIM_NONE = 0x00;

		/// <summary>
		/// TRIM TOP
		/// </summary>
		public const int IMAGE_TRIM_TOP = 0x01;

		/// <summary>
		/// TRIM BOTTOM
		/// </summary>
		public const int IMAGE_TRIM_BOTTOM = 0x02;

		/// <summary>
		/// TRIM LEFT
		/// </summary>
		public const int IMAGE_TRIM_LEFT = 0x04;

		/// <summary>
		/// TRIM RIGHT
		/// </summary>
		public const int IMAGE_TRIM_RIGHT = 0x08;

		/// <summary>
		/// TRIM ALL
		/// </summary>
		public const int IMAGE_TRIM_ALL = 0x0F;

		/// <summary>
		/// TRIM SIMPLE
		/// </summary>
		public const int IMAGE_TRIM_TYPE_SIMPLE = 0x00;

		/// <summary>
		/// TRIM INTERSECTION
		/// </summary>
		public const int IMAGE_TRIM_TYPE_INTERSECTION = 0x01;

		/// <summary>
		/// FORMAT RAW
		/// </summary>
		public const int IMAGE_FORMAT_RAW = 0x00;
		
		/// <summary>
		/// FORMAT BMP
		/// </summary>
		public const int IMAGE_FORMAT_BMP = 0x01;

		/// <summary>
		/// FORMAT TIFF
		/// </summary>
		public const int IMAGE_FORMAT_TIFF = 0x02;

		/// <summary>
		/// FORMAT JPEG
		/// </summary>
		public const int IMAGE_FORMAT_JPEG = 0x03;

		/// <summary>
		/// COLOR MONO
		/// </summary>
		public const int IMAGE_COLOR_MONO = 0x01;

		/// <summary>
		/// COLOR GRAYSCALE
		/// </summary>
		public const int IMAGE_COLOR_GRAYSCALE = 0x02;

		/// <summary>
		/// IMAGE PRPOERTY EMPTY
		/// </summary>
		public const int IMAGE_PROP_EMPTY_VALUE = -1;

		/// <summary>
		/// COMTRAST AUTOCONTRAST
		/// </summary>
		public const int IMAGE_CONTRAST_AUTOCONTRAST = -1;
		
		/// <summary>
		/// COMTRAST CONSTART
		/// </summary>
		public const int IMAGE_CONTRAST_CONSTART = 0;
		
		/// <summary>
		/// COMTRAST GAMMA
		/// </summary>
		public const int IMAGE_CONTRAST_GAMMA = 1;

		/// <summary>
		/// COMTRAST INTENSITY
		/// </summary>
		public const int IMAGE_CONTRAST_INTENSITY = 2;
	}
}
