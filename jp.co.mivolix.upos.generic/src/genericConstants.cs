// Constants the generic printer service (017) names but no file declares. Values: the literals the other device
// parts pass to the same setters, the device setting IDs of AbstractPrinterInitialization, the UPOS and ESC/POS
// numbers, else distinct values chosen from the name.

namespace jp.co.mivolix.upos.generic.pntr
{
	public class Alignment
	{
		public const int LEFT = -1;
	}

	public class CapabilityInformationStruct
	{
		public class ARPInstallStruct
		{
			public const int Built = 1;
		}
		public class HeadTypeStruct
		{
			public const int ThermalDouble = 3;
		}
	}

	public class Cartridge
	{
		public const int PTR_SCART_PRINT = 1;
	}

	public class CartridgeState
	{
		public const int PTR_CS_UNKNOWN = 0x10000000;
	}

	public class CommonInformationStruct
	{
		public const int ESC_CMD_DOT = 0;
		public const int ESC_CMD_FONT_A = 0;
		public const int ESC_CMD_FONT_B = 1;
		public const int ESC_CMD_FONT_C = 2;
	}

	public class CustomImageCommand
	{
		public const int SIDEWAY_NV_IMAGE = 257;
	}

	public class DefaultImageCommand
	{
		public const int NV_MIN_HEIGHT_SCALE = 1;
		public const int NV_MIN_WIDTH_SCALE = 1;
		public const int PR_BIG_IMAGE = 32;
		public const int PR_DL_BIT_IMAGE = 34;
		public const int PR_NV_IMAGE = 802;
	}

	public class DeviceSetting
	{
		public const int KFONT_CODE_ANK = 1;
		public const int KFONT_CODE_JP = 2;
		public const int KFONT_CODE_KR = 16;
		public const int KFONT_CODE_SA = 32;
		public const int KFONT_CODE_SC = 8;
		public const int KFONT_CODE_TC = 4;
	}

	public class DeviceSettingInformationStruct
	{
		public class Id
		{
			public const int AutoPowerOffIndex = 6;
			public const int KanjiModeIndex = 2;
			public const int PaperSizeIndex = 3;
		}
	}

	public class FontIndex
	{
		public const int FONT_A = 0;
		public const int FONT_B = 1;
		public const int FONT_C = 2;
	}

	public class IndependentPropertiesStruct
	{
		public class Id
		{
			public const long RecLinesToPaperCutPropertyBit = 0x02L;
			public const long SwitchPanelPropertiesBit = 0x01L;
		}
	}

	public class LetterQualityMode
	{
		public const int LQ_OFF = 0;
	}

	public class OtherFunction
	{
		public const int RESTORE_DEFAULT_DISABLED_BUFFER_CLEAR = 0x4000;
	}

	public class OtherFunctionInformationStruct
	{
		public class Id
		{
			public const int DefaultPapercutModeBit = 0x1000;	// the cutter function: the entry's preCutterFunction before the start-up, the type ID's autocutter after it
		}
	}

	public class PageModeInformationStruct
	{
		public class DescriptorFlag
		{
			public const int CapRecLeftRight = 15;
		}
		public class DirectionFlag
		{
			public const int Left = 1;
		}
	}

	public class PrinterIoControl
	{
		public const int IO_TYPE_INIT_NETWORK_INTERFACE_LIBRARY_MODEL = 15;
	}

	public class PrinterPropertyDefine
	{
		public const string CMD_PR_CLEAR_BUFFER = "";
		public const string CMD_PR_CLEAR_ERROR = "";
		public const string CMD_PR_ENABLE_0 = "";
	}

	public class PrinterSettingConstants
	{
		public const string FONT_TYPEFACE_NAME_NOT_SET = "";
	}

	public class RotationKind
	{
		public const int PR_ROTATE_LEFT90 = 258;
		public const int PR_ROTATE_NORMAL = 1;
		public const int PR_ROTATE_RIGHT90 = 257;
		public const int PR_ROTATE_ROTATE180 = 259;
	}

	public class SimpleDeviceSetting
	{
		public class TM_H6000_INTERNATIONAL_CHARACTER
		{
			public const int TM_H6000_CHARCODE_EUROPEAN_UNICODE = 0;
		}
		public class TM_H6000_KANJIMODE_FOR_UNICODE
		{
			public const int TM_H6000_KANJIMODE_FOR_UNICODE_UNSUPPORTED = -1;
		}
		public class TM_M30_INTERNATIONAL_CHARACTER
		{
			public const int TM_M30_CHARCODE_EUROPEAN = 0;
			public const int TM_M30_CHARCODE_UNICODE = 15;
		}
		public class TM_M30_KANJIMODE_FOR_UNICODE
		{
			public const int TM_M30_KANJIMODE_FOR_UNICODE_UNSUPPORTED = -1;
		}
		public class TM_T88G_INTERNATIONAL_CHARACTER
		{
			public const int TM_T88G_CHARCODE_EUROPEAN_UNICODE = 0;
		}
		public class TM_T88G_KANJIMODE_FOR_UNICODE
		{
			public const int TM_TG88G_KANJIMODE_FOR_UNICODE_UNSUPPORTED = -1;
		}
	}

	public class apijpiPSD
	{
		public const int TM_M30 = 2;
		public const int TM_M30II = 3;
		public const int TM_T88G_T = 1;
	}

	public class deviceConsts
	{
		public const int CHARACTERSET_BIG5 = 950;
		public const int CHARACTERSET_GB2312 = 936;
		public const int CHARACTERSET_KOREA = 949;
		public const int CHARACTERSET_SHIFTJIS = 932;
	}

	public class iDeviceSettings
	{
		public const int LANGUAGE_SETTING = 2;
		public const int RECEIPT_COLUMN = 3;
	}

	/// <summary>Station index of the receipt (genericService.AbstractMethods names it PrinterStation.PTR_TP_RECEIPT; aliased there).</summary>
	public class PrinterStationIndex
	{
		public const int PTR_TP_RECEIPT = 0;
	}

	/// <summary>TransactionPrint control values (UPOS PTR_TP_TRANSACTION, PTR_TP_NORMAL).</summary>
	public class TransactionPrintConst
	{
		public const int TP_TRANSACTION = 11;
		public const int TP_NORMAL = 12;
	}
}
