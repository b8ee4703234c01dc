namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.nv
{
	/// <summary>
	/// Key codes are two printable characters, each offset from 0x20 over 95 values. That gives 95
	/// * 95 = 9025 codes, and the same value caps the number of registered images.
	/// </summary>
	public class NVImageConst
	{
		/*****SPECIAL DEFINE*****/
		/// <summary>
		/// Maximum number of keycodes per 1 byte
		/// </summary>
		public const int NV_MAX_KEYCODE_PER_BYTE = 0x5F;

		/// <summary>
		/// Maximum number of keycodes
		/// </summary>
		public const int NV_MAX_KEYCODE = (NV_MAX_KEYCODE_PER_BYTE * NV_MAX_KEYCODE_PER_BYTE);

		/// <summary>
		/// Maximum number of image files
		/// </summary>
		public const int NV_REGISTORY_MAX = NV_MAX_KEYCODE;
		
		/// <summary>
		/// Level1  1. LogicalName
		///         2. FileName
		///         3. ImageWidth
		///         4. ImageHeight
		///         5. PrintingDPI
		///         6. UsedColor
		///         7. CheckSum
		/// </summary>
		public const int NV_REGISTORY_LEVEL1 = 1;


		/// <summary>
		/// Level2  1. Level1 + 
		///         2. FileSize
		/// </summary>
		public const int NV_REGISTORY_LEVEL2 = 2;

		/// <summary>
		/// Level3  1.LogicalName
		///         2.FileName
		///         3.ImageWidth
		///         4.ImageHeight
		///         5.PrintingDPI
		///         6.UsedColor
		///         7.CheckSum
		///         8.FileSize
		///         9.Time stamp
		/// </summary>
		public const int NV_REGISTORY_LEVEL3 = 3;

		/// <summary>
		/// NVImage magstar registry entry
		/// </summary>
		public const string NV_MASTAR_NAME							= @"NVInfo";

		/// <summary>
		/// UpdateTime
		/// </summary>
		public const string NV_UPDATE_TIME = "UpdateTime";

		/*****LIST*****/
		/*****MASTAR ENTRY*****/
		/// <summary>
		/// Entry name of the key device name
		/// </summary>
		public const string NV_KEY_DEVICE_NAME						= @"LogicalName";

		/// <summary>
		/// Entry name of image file
		/// </summary>
		public const string NV_KEY_FILE_NAME						= @"FileName";

		/// <summary>
		/// Entry name of the file size
		/// </summary>
		public const string NV_KEY_FILE_SIZE						= @"FileSize";

		/// <summary>
		/// Entry name of the timestamp of file
		/// </summary>
		public const string NV_KEY_TIME_STAMP						= @"TimeStamp";

		/// <summary>
		/// Entry name of the image width
		/// </summary>
		public const string NV_KEY_IMAGE_WIDTH						= @"ImageWidth";

		/// <summary>
		/// Entry name of the image height
		/// </summary>
		public const string NV_KEY_IMAGE_HEIGHT						= @"ImageHeight";

		/// <summary>
		/// Entry name of printing DPI
		/// </summary>
		public const string NV_KEY_PRINTING_DPI						= @"PrintingDPI";

		/// <summary>
		/// Entry name of used colors
		/// </summary>
		public const string NV_KEY_USED_COLOR						= @"UsedColor";

		/// <summary>
		/// Entry name of used monochrom mode
		/// </summary>
		public const string NV_KEY_REDUCING_COLOR_TYPE = @"ReducingColorType";

		public const string NV_KEY_ALIGNMENT = @"Alignment";

		/// <summary>
		/// Entry name of check sum
		/// </summary>
		public const string NV_KEY_CHECK_SUM = @"CheckSum";

		/// <summary>
		/// Entry name of keycode
		/// </summary>
		public const string NV_KEY_KEYCODE							= @"KeyCode";
	}
}
