// Constants that micr/H6000IIIService.cs names but no file declares. Values: the literals that the TM-H6000IV MICR
// service (027) and core v1_14_0001m's CommonMICRService have at the same places, else the UPOS value of the name.

namespace jp.co.mivolix.upos.core.v1_12_0001.micr
{
	public class CCP
	{
		public const int RESPONSE_STATUS = 64;
		public const int RESPONSE_REALTIME = 65536;
	}

	public class BaseState
	{
		public const int ALTANO = 2;
	}

	public class State
	{
		public const int POS_POWEROFF = 5;
	}

	public class PrinterTypes
	{
		public enum RESULT_CODE
		{
			W_MICR = 6,
		}
	}

	public class Constants
	{
		public const int UPOS_SUCCESS = 0;
		public const int CPOS_E_NOSENSOR = 106;
		public const int UPOS_EPTR_PAPERJAM = 1005;
		public const int PTR_PE_POWER_NOTIFY = 1;
	}

	public class UPOSConstants
	{
		public const int E_SUCCESS = 0;
		public const int E_EXTENDED = 114;
	}

	public class MicrConst
	{
		public const int EMICR_ENDORSER = 201;
		public const int EMICR_HARDWARE = 203;
		public const int EMICR_ERROR_RESET = 204;
	}

	public class UPServiceConstants
	{
		public const int UPSRV_MICR_BUSY_IN_PRINT = 64;
	}

	public class PrinterState
	{
		public const int ASB_OFF_LINE = 1;
		public const int ASB_COVER_OPEN = 64;
		public const int SCB_COMPLETE = 4;
	}
}
