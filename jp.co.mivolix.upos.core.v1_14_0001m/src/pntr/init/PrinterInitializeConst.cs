/*
 * Holds the integer codes shared by the printer initialization classes: capability bit flags kept
 * in one word, font and color flags, setting IDs for SetDeviceSetting and GetDeviceSetting, the
 * not-set marker, and initialization state values. Some groups reuse the same low bit values, so a
 * value means something only within the word it is stored in.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
	public class PrinterInitializeConst
	{
		//
		// PTR_FUNC
		//
		public const int PTR_FUNC_SLIP							= 0x00000001;
		public const int PTR_FUNC_VALIDATION					= 0x00000002;
		public const int PTR_FUNC_REVERSEPRINT					= 0x00000004;
		public const int PTR_FUNC_MICR							= 0x00000008;
		public const int PTR_FUNC_CHECK							= 0x00000010;
		public const int PTR_FUNC_CARD							= 0x00000020;
		public const int PTR_FUNC_SLIP_PULLOUT					= 0x00000040;

		/// <summary>
		/// The image flags repeat the values 1, 2, 4 and 8 of the first four flags above, so the
		/// two groups can be told apart only by which word holds them.
		/// </summary>
		public const int PTR_FUNC_IMAGE_NV						= 0x00000001;
		public const int PTR_FUNC_IMAGE_GRAYSCALE				= 0x00000002;
		public const int PTR_FUNC_IMAGE_SHARPNESS				= 0x00000004;
		public const int PTR_FUNC_IMAGE_BINARY					= 0x00000008;
        /// <summary>
        /// LABEL and BLACKMARK are the pair that GetReceiptPaperSize and CheckPrinterFunction test
        /// together.
        /// </summary>
        public const int PTR_FUNC_LABEL = 0x00000100;
        public const int PTR_FUNC_BLACKMARK = 0x00000200;
        public const int PTR_FUNC_PEELER = 0x00000400;
        public const int PTR_FUNC_CUTTER = 0x00001000;
        public const int PTR_FUNC_OFFLINE_RESPONSE = 0x00002000;
        public const int PTR_FUNC_CLEAR_BUFFER = 0x00004000;
        public const int PTR_FUNC_PROCESSID = 0x00080000;
        public const int PTR_FUNC_DLE_DC4_1 = 0x00100000;
        public const int PTR_FUNC_DLE_DC4_8 = 0x00200000;
        public const int PTR_FUNC_POWERON = 0x00400000;
        public const int PTR_FUNC_POWEROFF = 0x00800000;
        public const int PTR_FUNC_OCRB = 0x1000000;
        public const int PTR_FUNC_BATTERY_POWER_SUPPLY = 0x02000000; //(1<<25)
        
        public const int PTR_FONT_ANK = 0x00000001;
        public const int PTR_FONT_JAPANESE = 0x00000002;
        public const int PTR_FONT_TRADITIONAL = 0x00000004;
        public const int PTR_FONT_SIMPLIFIED = 0x00000008;
        public const int PTR_FONT_GB18030 = 0x00000010;
        public const int PTR_FONT_SOUTHASIA = 0x00000020; //(1<<5)
        /// <summary>
        /// A device color value starts as PRIMARY and gains CUSTOM1 as an added bit, so both can be
        /// set at once.
        /// </summary>
        public const int PTR_COLOR_PRIMARY = 0x00000001;
        public const int PTR_COLOR_CUSTOM1 = 0x00000002;

        //
        // Setting ID
        //
        public const int PTR_SET_ID_COLOR = 1;
        public const int PTR_SET_ID_LANGUAGE = 2;
        public const int PTR_SET_ID_REC_PAPERSIZE = 3;				// Set The RecPaper Size
        public const int PTR_SET_ID_REC_SPACE = 4;
        public const int PTR_SET_ID_SLP_SPACE = 5;
        public const int PTR_SET_ID_AUTOPOWER = 6;
        public const int PTR_SET_ID_MEM_SW = 7;
        public const int PTR_SET_ID_SHARPNESS = 8;
        public const int PTR_SET_ID_BINARY_TRANSFER = 9;
        public const int PTR_SET_ID_PEELER = 10;
        public const int PTR_SET_ID_U375_COMPATIBLE = 11;
        /// <summary>
        /// 0x000c and 0x000d are 12 and 13, which continue the decimal run above.
        /// </summary>
        public const int PTR_SET_ID_KANJI_TWOWAYS_PRINT = 0x000c;
        public const int PTR_SET_ID_OUTPUT_BUFFER_SIZE = 0x000d;

        // Mask
        public const int PTR_SET_NOT_SETTING = -1;
        public const int PTR_SET_TRUE = 1;
        public const int PTR_SET_FALSE = 0;
        //
        // PTR_INIT
        //
        public const int PTR_INIT_NONE = 0;
        public const int PTR_INIT_COMMON_DONE = 1;
        public const int PTR_INIT_ALL_DONE = 2;
        /// <summary>
        /// PTR_INIT_ERROR and PTR_INIT_NO_INFORMATION both equal int.MinValue (0x80000000), so
        /// their values cannot tell them apart.
        /// </summary>
        public const int PTR_INIT_ERROR	= -2147483648;

        // State
        public const int PTR_INIT_NO_INFORMATION = -2147483648; //(0x80000000)
    }
}
