// Constants and constant classes that the TM-H2000 service (H2000Service), its start-up and its slip state name
// and that stand nowhere, written from their callers. Values: core v1_14_0001T1's constants where one of the same
// meaning stands (pointed at), else the literals core v1_12_0001's H6000Service has at the same places, core
// v1_14_0001m's H6000_Initialization and CommonSlipState at theirs, core v1_14_0001T1's CommonPrinterService mask
// bits at its EnableDevice, the unversioned core's PrinterInitializeConst function bits, the UPOS numbers; a value
// marked "name only" rests on its name alone.
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.H2000.pntr
{
	/// <summary>The station, slip-selection and property values the service names bare (used through
	/// <c>using static</c>).</summary>
	public static class H2kServiceConst
	{
		// Station indexes; EXTRA is the service's third station (H2kStationSetting), the slip's reverse side, whose
		// properties it sets under SLIPSIDE_EXTRA: the same index.
		public const int REC = PrinterCommonSpecifier.STATION_RECEIPT;
		public const int SLIP = PrinterCommonSpecifier.STATION_SLIP;
		public const int EXTRA = ConstPrinter.SLST_SLIP_REVERSE;
		// Slip selections (core's ConstPrinter.SLST_*).
		public const int SLIP_NOT_SELECTED = ConstPrinter.SLST_NULL;
		public const int SLIPSIDE_EXTRA = ConstPrinter.SLST_SLIP_REVERSE;
		public const int SLIP_SIDEWAYS = ConstPrinter.SLST_WIDTH;
		// Slip page-mode areas (H6000Service: TOF to TOF, TOF to BM) and the slip's maximum lines (core
		// v1_12_0001's H6000IIService).
		public const int LINEMODE_SLP_MAX = 2;
		public const int DEFAULT_SLP_MAX_LINES = 93;
		public const int LINEMODE_NONE = 0;
		public const int FPTR_S_RECEIPT = 0;
		// Fonts: core's FontTypeStruct; units: the dot unit 0 and the multiple unit 1 H6000Service sets.
		public const int FONTTYPE_FONTA = CharacterInformationStruct.FontTypeStruct.FontA;
		public const int FONTTYPE_FONTB = CharacterInformationStruct.FontTypeStruct.FontB;
		public const int FONTUNIT_NORMALUNIT = CharacterInformationStruct.UnitStruct.Dot;
		public const int FONTUNIT_MULTUNIT = 1;
		// Power and notify settings: the port's power capabilities, the UPOS values.
		public const int PWR_UNSUPPORTED = CommControlConst.PORT_CAP_POWER_NONE;
		public const int PWR_REPORT_ENABLED = CommControlConst.PORT_CAP_POWER_STANDARD;
		public const int PWR_REPORT_HIGHEST = CommControlConst.PORT_CAP_POWER_ADVANCED;
		public const int POWERNOTIFY_DISABLE = 0;
		public const int CARTRIDGE_NOTIFY_DISABLE = 0;
		// Character sets: the code pages the service's comments give.
		public const int CHARACTERSET_CP_USA_JAPAN = 437;
		public const int CHARACTERSET_CP_MULTILINGUAL = 850;
		public const int CHARACTERSET_CP_EAST_EUROPE = 852;
		public const int CHARACTERSET_CP_MULTILINGUAL_EURO = 858;
		public const int CHARACTERSET_CP_PORTUGAL = 860;
		public const int CHARACTERSET_CP_CANADA_FRENCH = 863;
		public const int CHARACTERSET_CP_NORDIC = 865;
		public const int CHARACTERSET_CP_RUSSIA = 866;
		public const int CHARACTERSET_CP_LATIN_USA = 998;
		public const int CHARACTERSET_CP_USA_JAPAN_EXT = 999;
		public const int CHARACTERSET_CP_LATIN_2 = 1252;
		// DirectIO's parameter messages (core v1_12_0001's H6000Service; the data one after it).
		public const string PARAMETER_ILLEGAL_DATA = "The 2nd parameter is illegal.";
		public const string PARAMETER_ILLEGAL_DIRECTIO = "The 3rd parameter is illegal.";
	}

	public static class HTypes
	{
		public const int PTR_EL_NONE = PrinterConst.PTR_EL_NONE;
		public const int ROTATE_NORMAL = PrinterConst.PTR_RP_NORMAL;
		public const int BMP_ROTATE_NORMAL = PrinterConst.PTR_RP_NORMAL;
		public const int BMP_ROTATE_RIGHT90 = PrinterConst.PTR_RP_RIGHT90;
		public const int BMP_ROTATE_LEFT90 = PrinterConst.PTR_RP_LEFT90;
		public const int BMP_ROTATE_BOTTOM = PrinterConst.PTR_RP_ROTATE180;
		public const int CONTROL_TRANSACTION = PrinterConst.PTR_TP_TRANSACTION;
		public const int CONTROL_NORMAL = PrinterConst.PTR_TP_NORMAL;
		// Receipt sizes (H6000Service: 42/56 columns, 512 dots, 17 sideways lines on 80 mm; 30/40, 360, 12 on 58 mm;
		// page-mode height 831).
		public const int PAPERSIZE_58 = 58;
		public const int PAPERSIZE_80 = 80;
		public const int REC_CHARACTER_COUNT_FONTA = 42;
		public const int REC_CHARACTER_COUNT_FONTB = 56;
		public const int REC_CHARACTER_COUNT_FONTA_58 = 30;
		public const int REC_CHARACTER_COUNT_FONTB_58 = 40;
		public const int REC_PAGEMODE_AREA_WIDHT_80 = 512;
		public const int REC_PAGEMODE_AREA_WIDHT_58 = 360;
		public const int REC_PAGEMODE_AREA_HEIGHT_DOTLINE = 831;
		public const int REC_PAGELINE_SIDEWAYS_LENGTH_THERMAL = 17;
		public const int REC_PAGELINE_SIDEWAYS_LENGTH_58 = 12;
		// Command positions (H6000Service: ESC $ is 0, GS $ is 1) and the kanji device setting (H6000Service's 2).
		public const int POSITION_INDENT = 0;
		public const int POSITION_LEFT = 1;
		public const int MULTIKANJI_PARAM = 2;
		// Function bits: the slip's validation bit (PrinterInitializeConst.PTR_FUNC_VALIDATION); the other-function
		// bit core v1_14_0001T1's EnableDevice tests at the same place; stamp, re-insertion and full validation by
		// name only (free slip-function bits).
		public const int F_SLIP_VALIDATION = 0x02;
		public const int F_SLIP_STAMP = 0x80;
		public const int F_SLIP_REINSERTION = 0x100;
		public const int F_SLIP_FULL_VALIDATION = 0x200;
		public const int F_OTHER_SUPPORT_CUTTER = 0x2000000;
		public const int PWR_REPORT_ENABLED = 1;
		public const int CARTRIDGE_NOTIFY_ENABLE = 1;
		// Extended error codes (core's 0 at the listener; H6000Service's 1004 for DirectIO's parameters).
		public const int CMD_FAILURE = 0;
		public const int CMD_NU_DATA = 1004;
		public const int CMD_NU_OBJECT = 1004;
		// DirectIO commands: HardReset 121 (the service's comment); the stamp by name only.
		public const int DIO_CMD_HARDRESET = 121;
		public const int DIO_CMD_STAMP = 122;
	}

	/// <summary>The printer's UPOS numbers the service names as Printer.*.</summary>
	public static class Printer
	{
		public const int MT_DOTS = 1;
		public const int PTR_S_SLIP = PrinterConst.PTR_S_SLIP;
		public const int PTR_RP_NORMAL = PrinterConst.PTR_RP_NORMAL;
		public const int PTR_RP_RIGHT90 = PrinterConst.PTR_RP_RIGHT90;
		public const int PTR_RP_LEFT90 = PrinterConst.PTR_RP_LEFT90;
	}

	/// <summary>The state-listener mask bits: core v1_14_0001T1's EnableDevice watches 152 (cover 8, paper 16, error
	/// 128) always, then power 1, cartridge 2, 4, slip 32 (the TM-H6000VI's), 64 and 256 at the same places;
	/// re-insertion by name only.</summary>
	public static class StatusNotifyConst
	{
		public const int PTR_SN_POWER = 1;
		public const int PTR_SN_CARTRIDGE = 2;
		public const int PTR_SN_CUTTER = 4;
		public const int PTR_SN_COVER = 8;
		public const int PTR_SN_RECEIPT = 16;
		public const int PTR_SN_SLIP = 32;
		public const int PTR_SN_VALIDATION = 64;
		public const int PTR_SN_JOURNAL = 128;
		public const int PTR_SN_STAMP = 256;
		public const int PTR_SN_REINSERTION = 512;
	}

	/// <summary>The UPOS version settings CommonProperties.GetUposVersion answers.</summary>
	public static class Define
	{
		public const string UPOS_VERSION_1_5_SHORT = "false";
		public const string UPOS_VERSION_NORMAL = "true";
	}

	/// <summary>The receipt paper sizes (core v1_14_0001m's H6000_Initialization: -1 keeps the size, 5800 is 58 mm).</summary>
	public enum ReceiptPaperSize
	{
		REC_PAPER_NOSIZECHANGE = -1,
		REC_PAPER_S58 = 5800
	}

	/// <summary>UPOS power reporting: none, standard, advanced.</summary>
	public enum PowerReported
	{
		PR_NONE = 0,
		PR_STANDARD = 1,
		PR_ADVANCED = 2
	}

	/// <summary>Slip paper states (core v1_14_0001m's CommonSlipState: 0 paper, 1 near end, 2 empty).</summary>
	public enum SLIP_PAPER_STATE
	{
		STATUS_SL_PAPEROK = 0,
		STATUS_SL_PRESENT = 1,
		STATUS_SL_EMPTY = 2
	}

	/// <summary>Slip print sides (CommonSlipState: -1 none, 1 face, 2 reverse, 3 not printable, 4 reported once).</summary>
	public enum StateSlipSide
	{
		SSD_NONE = -1,
		SSD_ToPrintSide = 1,
		SSD_UnderPrintSide = 2,
		SSD_PrintNG = 3,
		SSD_PostPrint = 4
	}

	/// <summary>Notify types of the state callback (CommonSlipState: 16 paper state, 32 print side; the update by
	/// name only, as a paper-state one).</summary>
	public enum STATE_UPDATE_FLAG
	{
		STATE_UPDATE_FLAG_STAT = 16,
		STATE_UPDATE_FLAG_SIDE = 32,
		STATE_UPDATE_FLAG_UPDATE = 16
	}

	/// <summary>Sub-states of the slip state group (the slip's bottom of form; name only).</summary>
	public enum STATE_SUBGROUPS
	{
		STATE_SUBGROUPS_SL_BOF = 5
	}

	/// <summary>Extended result codes the slip state throws with (name only).</summary>
	public static class ResultCodeExtended
	{
		public const int EREQUIRE = 1005;
	}
}
