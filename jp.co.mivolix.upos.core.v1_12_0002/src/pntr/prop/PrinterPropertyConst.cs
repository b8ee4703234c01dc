namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.prop
{
	/// <summary>PrinterPropertyConst class is the constant class which holds the constant related to the Printer's property</summary>
	public class PrinterPropertyConst
	{
		/// <summary>Const about Printer Station</summary>
		
		public const long PTR_PROP_ALL = - 1;
		
		/// <summary>Const about Printer Station</summary>
		public const long PTR_PROP_STATION = 0x1;
		/// <summary>Const about Character Set</summary>
		public const long PTR_PROP_CHARACTER_SET = 0x2;
		/// <summary>Const about International Character Set</summary>
		public const long PTR_PROP_INTERNATIONAL_CHAR = 0x4;
		/// <summary>Const about FS/FD Font type indexes</summary>
		public const long PTR_PROP_FONT_TYPE_FACE = 0x8;
		/// <summary>Const about Font method index</summary>
		public const long PTR_PROP_ROTATION_MODE = 0x10;
		/// <summary>Const about FONT index</summary>
		public const long PTR_PROP_FONT_INDEX = 0x20;
		/// <summary>Const about Line height per character</summary>
		public const long PTR_PROP_LINE_HEIGHT = 0x40;
		/// <summary>Const about Text Quality</summary>
		public const long PTR_PROP_LETTER_QUALITY = 0x80;
		/// <summary>Const about Line space between lines</summary>
		public const long PTR_PROP_LINE_SPACING = 0x100;
		/// <summary>Const about Position type caused by position specification</summary>
		public const long PTR_PROP_ALIGNMENT = 0x200;
		/// <summary>Const about Distance between left edge of paper and text line</summary>
		public const long PTR_PROP_LEFT_MARGIN = 0x400;
		/// <summary>Const about substitution</summary>
		public const long PTR_PROP_ESC_SEQUENCE = 0x800;
		/// <summary>Const about Detail of the font when printing by KanjiFont</summary>
		public const long PTR_PROP_KANJISELECT = 0x1000;
		
		/// <summary>Const about station.</summary>
		public const int PTR_PROP_ENABLE_STATION_JOURNAL = 0x1;
		/// <summary>Const about station.</summary>
		public const int PTR_PROP_ENABLE_STATION_RECEIPT = 0x2;
		/// <summary>Const about station.</summary>
		public const int PTR_PROP_ENABLE_STATION_SLIP = 0x4;
		/// <summary>Const about station.</summary>
		public const int PTR_PROP_ENABLE_STATION_VALIDATION = 0x8;
		/// <summary>Const about station.</summary>
		public const int PTR_PROP_ENABLE_STATION_SLIP_REVERSE = 0x10;
		
		/// <summary>Const about unknown value.</summary>
		public const int PTR_PROP_UNKNOWN = (- 1);
		
		/// <summary>Const about substitution</summary>
		public const int PTR_PROP_NO_ESC_SEQUENCE = 0;
		/// <summary>Const about substitution</summary>
		public const int PTR_PROP_INCLUDE_ESC_SEQUENCE = 1;
		
		/// <summary>Const about horizontal print density</summary>
		public const int PTR_PROP_HIGH_SPEED = 0;
		/// <summary>Const about horizontal print density</summary>
		public const int PTR_PROP_HIGH_QUALITY = 1;
		
		/// <summary>Const about Position type caused by position specification</summary>
		public const int PTR_PROP_LEFT = - 1;
		/// <summary>Const about Position type caused by position specification</summary>
		public const int PTR_PROP_CENTER = - 2;
		/// <summary>Const about Position type caused by position specification</summary>
		public const int PTR_PROP_RIGHT = - 3;
		
		/// <summary>Const about the status of the presence of an error.</summary>
		public const int PTR_PROP_ERROR_NONE = 0;
		/// <summary>Const about the status of the presence of an error.</summary>
		public const int PTR_PROP_ERROR_AUTO_RECOVERABLE = 1;
		/// <summary>Const about the status of the presence of an error.</summary>
		public const int PTR_PROP_ERROR_CUTTER = 2;
		/// <summary>Const about the status of the presence of an error.</summary>
		public const int PTR_PROP_ERROR_MECHANICAL = 4;
		/// <summary>Const about the status of the presence of an error.</summary>
		public const int PTR_PROP_ERROR_UNRECOVERABLE = 8;
	}
}
