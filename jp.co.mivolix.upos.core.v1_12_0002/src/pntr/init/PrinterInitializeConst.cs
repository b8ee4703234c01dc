/*
 * Defines the integer codes used during printer initialization: capability flags, font and color
 * flags, setting identifiers with a three-valued setting state, and initialization progress
 * states.
 */
using Microsoft.PointOfService;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class PrinterInitializeConst
	{
		public const int PTR_FUNC_SLIP = 1;
		public const int PTR_FUNC_VALIDATION = 2;
		public const int PTR_FUNC_REVERSEPRINT = 4;
		public const int PTR_FUNC_MICR = 8;
		public const int PTR_FUNC_CHECK = 16;
		public const int PTR_FUNC_CARD = 32;
		public const int PTR_FUNC_SLIP_PULLOUT = 64;
		/// <summary>
		/// The image flags reuse the values 1, 2, 4 and 8 of the first capability flags, so they
		/// only make sense in a separate mask.
		/// </summary>
		public const int PTR_FUNC_IMAGE_NV = 1;
		public const int PTR_FUNC_IMAGE_GRAYSCALE = 2;
		public const int PTR_FUNC_IMAGE_SHARPNESS = 4;
		public const int PTR_FUNC_IMAGE_BINARY = 8;
		/// <summary>
		/// Each of the other PTR_FUNC values is a distinct power of two, so several can be combined
		/// with bitwise OR and tested with AND.
		/// </summary>
		public const int PTR_FUNC_LABEL = 256;
		public const int PTR_FUNC_BLACKMARK = 512;
		public const int PTR_FUNC_PEELER = 1024;
		public const int PTR_FUNC_CUTTER = 4096;
		public const int PTR_FUNC_OFFLINE_RESPONSE = 8192;
		public const int PTR_FUNC_CLEAR_BUFFER = 16384;
		public const int PTR_FUNC_PROCESSID = 524288;
		public const int PTR_FUNC_DLE_DC4_1 = 1048576;
		public const int PTR_FUNC_DLE_DC4_8 = 2097152;
		public const int PTR_FUNC_POWERON = 4194304;
		public const int PTR_FUNC_POWEROFF = 8388608;
		public const int PTR_FUNC_OCRB = 16777216;
		public const int PTR_FUNC_BATTERY_POWER_SUPPLY = 33554432;
		public const int PTR_FONT_ANK = 1;
		public const int PTR_FONT_JAPANESE = 2;
		public const int PTR_FONT_TRADITIONAL = 4;
		public const int PTR_FONT_SIMPLIFIED = 8;
		public const int PTR_FONT_GB18030 = 16;
		public const int PTR_FONT_SOUTHASIA = 32;
		public const int PTR_COLOR_PRIMARY = 1;
		public const int PTR_COLOR_CUSTOM1 = 2;
		/// <summary>
		/// Setting IDs run from 1 to 13 as plain numbers, not bits.
		/// </summary>
		public const int PTR_SET_ID_COLOR = 1;
		public const int PTR_SET_ID_LANGUAGE = 2;
		public const int PTR_SET_ID_REC_PAPERSIZE = 3;
		public const int PTR_SET_ID_REC_SPACE = 4;
		public const int PTR_SET_ID_SLP_SPACE = 5;
		public const int PTR_SET_ID_AUTOPOWER = 6;
		public const int PTR_SET_ID_MEM_SW = 7;
		public const int PTR_SET_ID_SHARPNESS = 8;
		public const int PTR_SET_ID_BINARY_TRANSFER = 9;
		public const int PTR_SET_ID_PEELER = 10;
		public const int PTR_SET_ID_U375_COMPATIBLE = 11;
		public const int PTR_SET_ID_KANJI_TWOWAYS_PRINT = 12;
		public const int PTR_SET_ID_OUTPUT_BUFFER_SIZE = 13;
		/// <summary>
		/// -1 marks a setting that is not to be set, apart from 1 for true and 0 for false.
		/// </summary>
		public const int PTR_SET_NOT_SETTING = -1;
		public const int PTR_SET_TRUE = 1;
		public const int PTR_SET_FALSE = 0;
		public const int PTR_INIT_NONE = 0;
		public const int PTR_INIT_COMMON_DONE = 1;
		public const int PTR_INIT_ALL_DONE = 2;
		/// <summary>
		/// Both the error and the no-information states equal int.MinValue, so a comparison cannot
		/// tell them apart.
		/// </summary>
		public const int PTR_INIT_ERROR = -2147483648;
		public const int PTR_INIT_NO_INFORMATION = -2147483648;
		public PrinterInitializeConst()
		{
		}
	}
}
