// Constants that pntr/CommonPrinterService.Events.cs, pntr/cmd/UnicodePageModeArea.cs name but no file declares. Values: the literals the other core
// versions (008/012/044/014) have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	public class Constant
	{
		public const int ASCII_OFFSET_0 = 0x30;
		public const int BIT_13 = 0x2000;
		public const int BIT_14 = 0x4000;
		public const int BIT_19 = 0x80000;
		public const int CODE_DEFAULT = -1;
		public const int CODE_PAGE_NUMBER_863 = 863;
		public const int CODE_PAGE_NUMBER_865 = 865;
		public const int CODE_PAGE_NUMBER_932 = 932;
		public const int CODE_PAGE_NUMBER_936 = 936;
		public const int CODE_PAGE_NUMBER_949 = 949;
		public const char CR = '\r';
		public const int EPOS_TM_DIO_BUFFER_CLEAR = 108;
		public const int EPOS_TM_DIO_EXEC_EXTERNAL_BITMAP = 104;
		public const int EPOS_TM_DIO_EXEC_EXTERNAL_COLOR_BITMAP = 109;
		public const int EPOS_TM_DIO_GET_UP_OPTION = 107;
		public const int EPOS_TM_DIO_PANEL_SWITCH = 102;
		public const int EPOS_TM_DIO_RECOVER_ERROR = 103;
		public const int EPOS_TM_DIO_SEND_COMMAND = 100;
		public const int EPOS_TM_DIO_SEND_COMMAND_ONLINE_BYPASS = 101;
		public const int EPOS_TM_DIO_SET_CODE128 = 105;
		public const int EPOS_TM_DIO_SET_CONVERT_MODE = 106;
		public const string ESCSequence = "\u001B|";
		public const char HT = '\t';
		public const int INIT_COMPLETE = 2;
		public const int INTERFACE_TYPE_BLUETOOTH = 5;
		public const int INTERFACE_TYPE_ETHERNET = 3;
		public const int INTERFACE_TYPE_USB = 2;
		public const int INTERFACE_TYPE_WIFI = 4;
		public const int INVALID_VALUE = -1;
		public const int KMODE_JIS = 16;
		public const int KMODE_NEC = 2;
		public const int KMODE_SHIFTJIS = 4;
		public const char LF = '\n';
		public const int NUMBER_OF_0 = 0;
		public const int OPOS_PR_EL_RECOVERABLE = 2;
		public const int OPOS_PR_ER_CLEAR = 12;
		public const int OPOS_PR_ER_RETRY = 11;
		public const int OPOS_PR_STATE_BUSY = 3;
		public const int OPOS_PR_STATE_IDLE = 2;
		public const int OPOS_SRFT_NARROW = 1;
		public const int PCEID_ONLINE = 1;
		public const int PCEID_POWER_SUPPLY_OUT = 2001;
		public const string PROPERTY_DEVICE_DESC = "DeviceDesc";
		public const int PSID_KANJI_MODE = 2;
		public const int PTR_SS_DOCUMENT_S = 1120;
		public const char SPACE = ' ';
		public const string TAG_POS_PRINTER_VERSION = "POSPrinterVersion";
		public const string TAG_SERVICEOBJECT_VERSION = "ServiceObjectVersion";
		public const string TAG_UPDATED_YEAR = "UpdatedYear";
		public const int TARGET_STATION_NONE = -1;
		public const int TARGET_STATION_SLIP = 1;
		public const int TIME_OUT_WAIT = 60000;
		public const int UCID_ICSMATCHUNICODE_MODULE = 0;
		public const int UCID_INTERNATIONAL_LEVEL_1 = 1;
		public const int UCID_JAPANESE = 8;
		public const int UCID_KOREAN = 13;
		public const int UCID_MODEMODULE = 0;
		public const int UCID_MULTILINGUAL15 = 15;
		public const int UCID_NEC = 8;
		public const int UCID_NORDIC = 9;
		public const int UCID_SIMPLIFIED_CHINESE = 15;
		public const int UPOS_TIMEOUT_DEFAULT = -1;
		public const int USB = 2;
		public const int XML_VALUE_OUTPUT_COMPLETE_FROM_FIRMWARE_RESPONSE_2 = 2;
	}
}
