/*
 * Shared numeric codes. The format codes match each codec's m_iFormat, and BinaryCodec tests the
 * mono color code to choose 1-bit decoding.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//--***--
	//	イメージ定数定義
	//--***--
	public class ImageConst
	{
		//--***--
		//	回転
		//--***--
		public const int IMAGE_ROTATE_NONE = 0;
		public const int IMAGE_ROTATE_90 = 1;
		public const int IMAGE_ROTATE_180 = 2;
		public const int IMAGE_ROTATE_270 = 3;

		//--***--
		//	トリミング
		//--***--
		public const int IMAGE_TRIM_NONE = 0x0;
		/// <summary>
		/// The trim flags are separate bits so sides can be combined, and IMAGE_TRIM_ALL is 0xF.
		/// </summary>
		public const int IMAGE_TRIM_TOP = 0x1;
		public const int IMAGE_TRIM_BOTTOM = 0x2;
		public const int IMAGE_TRIM_LEFT = 0x4;
		public const int IMAGE_TRIM_RIGHT = 0x8;
		public const int IMAGE_TRIM_ALL = (IMAGE_TRIM_TOP | IMAGE_TRIM_BOTTOM | IMAGE_TRIM_LEFT | IMAGE_TRIM_RIGHT);
		public const int IMAGE_TRIM_TYPE_SIMPLE = 0x0;
		public const int IMAGE_TRIM_TYPE_INTERSECTION = 0x1;

		//--***--
		//	フォーマット
		//--***--
		public const int IMAGE_FORMAT_RAW = 0;
		public const int IMAGE_FORMAT_BMP = 1;
		public const int IMAGE_FORMAT_TIFF = 2;
		public const int IMAGE_FORMAT_JPEG = 3;

		//--***--
		//	カラー
		//--***--
		public const int IMAGE_COLOR_MONO = 1;
		public const int IMAGE_COLOR_GRAYSCALE = 2;

		//--***--
		//	プロパティ値定義
		//--***--
		public const int IMAGE_PROP_EMPTY_VALUE = -1;
		public const int IMAGE_CONTRAST_CONSTART = 0;
		public const int IMAGE_CONTRAST_GAMMA = 1;
		public const int IMAGE_CONTRAST_INTENSITY = 2;
		/// <summary>
		/// This equals IMAGE_PROP_EMPTY_VALUE, so a ratio of -1 triggers histogram detection under
		/// either name.
		/// </summary>
		public const int IMAGE_CONTRAST_AUTOCONTRAST = -1;
	}
}
