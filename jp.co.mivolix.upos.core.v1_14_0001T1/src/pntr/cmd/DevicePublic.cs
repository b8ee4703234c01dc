// Constants that pntr/cmd/CommonCommandCreator.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	public class DevicePublic
	{
		public class AlignMode
		{
			public const int E_PRINTER_ALIGN_CENTER = 1;
			public const int E_PRINTER_ALIGN_LEFT = 0;
			public const int E_PRINTER_ALIGN_RIGHT = 2;
		}
		public class Cutter
		{
			public const int E_PRINTER_CUTTER_KIND_PARTIAL = 1;
		}
		public class Eject
		{
			public const int E_PRINTER_EJECT_FORWARD = 1;
		}
		public class FontSetting
		{
			public const int E_PRINTER_PRINT_TYPEFACE_BITMAP = 97;
		}
		public class FontType
		{
			public const int E_PRINTER_FONT_OCR = 1;
		}
		public class Led
		{
			public const int E_PRINTER_LED_BLINKING = 0x02;
			public const int E_PRINTER_LED_INSERT = 0x01;
			public const int E_PRINTER_LED_OFF = 0x00;
		}
		public class LogoLocation
		{
			public const int PTR_L_BOTTOM = 2;
			public const int PTR_L_TOP = 1;
		}
		public class PrintColor
		{
			public const int E_PRINTER_PRINT_MODECOLOR_BLACK = 1;
			public const int E_PRINTER_PRINT_MODECOLOR_RED = 2;
		}
		public class PrintESCSetting
		{
			public const char E_PRINTER_PAPER_CUTTING = 'i';
			public const char E_PRINTER_PAPER_FULL_CUTTING = 'i';
			public const char E_PRINTER_PAPER_PARTIAL_CUTTING = 'm';
		}
		public class PrintFeedSetting
		{
			public const int E_PRINTER_PAPER_FEED_CUTTING = 66;
			public const int E_PRINTER_PAPER_FEED_FULL_CUTTING = 65;
		}
		public class PrintGSSetting
		{
			public const int E_PRINTER_PAPER_CUTTING = 1;
			public const int E_PRINTER_PAPER_FULL_CUTTING = 0;
		}
		public class PrintMode
		{
			public const int E_PRINTER_PRINT_VIDEO_OFF = 0;
			public const int E_PRINTER_PRINT_VIDEO_ON = 1;
		}
		public class PrintQuality
		{
			public const int E_PRINTER_SUPERIOR_PRINT = 1;
		}
		public class PrintSlip
		{
			public const int E_PRINTER_PAPER_PRINT_TWO_OFF = 0;
			public const int E_PRINTER_PAPER_PRINT_TWO_ON = 1;
		}
		public class PrintValidationSetting
		{
			public const int E_PRINTER_PAPER_VALIDATION_CUTTING = 1;
			public const int E_PRINTER_PAPER_VALIDATION_FULL_CUTTING = 0;
		}
		public class PrinterHead
		{
			public const int E_PRINTER_TH206_REGISTOR = 1;
			public const int E_PRINTER_TH220II_REGISTOR = 4;
			public const int E_PRINTER_TH270_REGISTOR = 3;
		}
		public class Resolution
		{
			public const int E_PRINTER_NORMAL_RESOLUTION_MODE = 0;
		}
		public class RotationMode
		{
			public const int PTR_RP_NORMAL = 1;
			public const int PTR_RP_ROTATE180 = 259;
		}
		public class Select
		{
			public const int E_PRINTER_SELECT_JOURNAL = 1;
			public const int E_PRINTER_SELECT_RECEIPT = 2;
			public const int E_PRINTER_SELECT_RESERVED = 0x44;
			public const int E_PRINTER_SELECT_SLIP = 4;
			public const int E_PRINTER_SELECT_VALIDATION = 8;
		}
		public class SlipSelection
		{
			public const int E_PRINTER_SLIP = 1;
			public const int E_PRINTER_SLIP2 = 2;
		}
		public class StationType
		{
			public const int E_PRINTER_STATION_ID_JOURNAL = 2;
			public const int E_PRINTER_STATION_ID_RECEIPT = 0;
			public const int E_PRINTER_STATION_ID_RESERVED = 4;
			public const int E_PRINTER_STATION_ID_SLIP = 1;
			public const int E_PRINTER_STATION_ID_VALIDATION = 3;
		}
	}
}
