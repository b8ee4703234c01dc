/*
 * Defines the integer constants used in printer property handling: which properties a PrintNormal
 * call affects, which stations are enabled, escape-sequence and print-mode switches, alignment
 * values and error levels.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.prop
{
	public class PrinterPropertyConst
	{
		// PrintNormal argument type
		public const long PTR_PROP_ALL = -1L;
		/// <summary>
		/// Each property value is a distinct power of two, so several can be ORed into one mask and
		/// tested with AND; PTR_PROP_ALL, being -1, has every bit set and so matches any of them.
		/// </summary>
		public const long PTR_PROP_STATION = 1L;
		public const long PTR_PROP_CHARACTER_SET = 2L;
		public const long PTR_PROP_INTERNATIONAL_CHAR = 4L;
		public const long PTR_PROP_FONT_TYPE_FACE = 8L;
		public const long PTR_PROP_ROTATION_MODE = 16L;
		public const long PTR_PROP_FONT_INDEX = 32L;
		public const long PTR_PROP_LINE_HEIGHT = 64L;
		public const long PTR_PROP_LETTER_QUALITY = 128L;
		public const long PTR_PROP_LINE_SPACING = 256L;
		public const long PTR_PROP_ALIGNMENT = 512L;
		public const long PTR_PROP_LEFT_MARGIN = 1024L;
		public const long PTR_PROP_ESC_SEQUENCE = 2048L;
		/** Japan capbility*/
		public const long PTR_PROP_KANJISELECT = 4096L;

		// PrintNormal station parameter value
		public const int PTR_PROP_ENABLE_STATION_JOURNAL = 0x01;
		/// <summary>
		/// Station values are single bits and combine by OR; for example, journal plus receipt is
		/// 0x01 | 0x02 = 0x03.
		/// </summary>
		public const int PTR_PROP_ENABLE_STATION_RECEIPT = 0x02;
		public const int PTR_PROP_ENABLE_STATION_SLIP = 0x04;
		public const int PTR_PROP_ENABLE_STATION_VALIDATION = 0x08;
		public const int PTR_PROP_ENABLE_STATION_SLIP_REVERSE = 0x10;

		// Unknown property of contant value
		public const int PTR_PROP_UNKNOWN = -1;

		// ESC sequence control parameter value
		public const int PTR_PROP_NO_ESC_SEQUENCE = 0;
		public const int PTR_PROP_INCLUDE_ESC_SEQUENCE = 1;

		// Print mode parameter value
		public const int PTR_PROP_HIGH_SPEED = 0;
		public const int PTR_PROP_HIGH_QUALITY = 1;

		// Alignment setting parameter value
		public const int PTR_PROP_LEFT = - 1;
		/// <summary>
		/// The alignment values are negative (-1 to -3), and PTR_PROP_LEFT shares the value -1 with
		/// PTR_PROP_UNKNOWN and PTR_PROP_ALL.
		/// </summary>
		public const int PTR_PROP_CENTER = - 2;
		public const int PTR_PROP_RIGHT = - 3;

		// Error level value
		public const int PTR_PROP_ERROR_NONE =0;
		/// <summary>
		/// Apart from NONE (0), the error levels are separate bits, so they can be combined; for
		/// example, cutter plus mechanical gives 6.
		/// </summary>
		public const int PTR_PROP_ERROR_AUTO_RECOVERABLE = 1;
		public const int PTR_PROP_ERROR_CUTTER          = 2;
		public const int PTR_PROP_ERROR_MECHANICAL      = 4;
		public const int PTR_PROP_ERROR_UNRECOVERABLE   = 8;
	}
}
