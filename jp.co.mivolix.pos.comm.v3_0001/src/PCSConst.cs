/*
 * Defines the integer and long codes that callers of this communication layer exchange as result
 * codes, event identifiers, property and capability values, and configuration parameter IDs.
 * Result and event codes put a category in a single high bit and add a small offset, so each
 * category gets its own range. Most other groups are small enumerations starting at 0 or 1, and
 * several of them reuse the same numbers, so a value only means something together with the call
 * or event kind it belongs to.
 */
namespace jp.co.mivolix.pos.comm.v3_0001
{
	public class PCSConst
	{
		/// <summary>
		/// 0x80000000 does not fit a positive int, so the unchecked cast turns it into int.MinValue
		/// (-2147483648). Every common error is therefore negative. The other category bases below
		/// are positive single bits.
		/// </summary>
		public const int PCS_ERR_COMMON = unchecked((int)0x80000000);
		public const int PCS_ERR_PORT = 0x40000000;
		public const int PCS_ERR_CONFIG = 0x20000000;
		public const int PCS_ERR_LOG = 0x10000000;
		public const int PCS_SUCCESS = 0;

		/// <summary>
		/// Each error is its category base plus an offset. For example, PCS_ERR_TIMEOUT is
		/// 0x80000000 + 6 = 0x80000006, which is -2147483642 as an int. Offsets stay far below
		/// 0x10000000, so codes from different categories cannot collide.
		/// </summary>
		public const int PCS_ERR_FAILURE					= unchecked(PCS_ERR_COMMON + 1);
		public const int PCS_ERR_NO_INITIALIZE				= unchecked(PCS_ERR_COMMON + 2);
		public const int PCS_ERR_PARAM						= unchecked(PCS_ERR_COMMON + 3);
		public const int PCS_ERR_INVALID_REQUEST			= unchecked(PCS_ERR_COMMON + 4);
		public const int PCS_ERR_LOCK_REQUIRED				= unchecked(PCS_ERR_COMMON + 5);
		public const int PCS_ERR_TIMEOUT					= unchecked(PCS_ERR_COMMON + 6);
		public const int PCS_ERR_CANCEL						= unchecked(PCS_ERR_COMMON + 7);
		public const int PCS_ERR_NOT_SUPPORT				= unchecked(PCS_ERR_COMMON + 8);
		public const int PCS_ERR_MEM_MORE					= unchecked(PCS_ERR_COMMON + 9);
		public const int PCS_ERR_SERVICE_NOT_FOUND			= unchecked(PCS_ERR_COMMON + 10);
		public const int PCS_ERR_NO_CONNECTION				= unchecked(PCS_ERR_COMMON + 11);
		public const int PCS_ERR_SENT_YET					= unchecked(PCS_ERR_COMMON + 12);
		public const int PCS_ERR_SERVICE_NO_RESPONSE		= unchecked(PCS_ERR_COMMON + 13);
		public const int PCS_ERR_INVALID_HANDLE			    = unchecked(PCS_ERR_COMMON + 14);
		public const int PCS_ERR_OTHER_CONNECTOR_ALREADY_OPEN = unchecked(PCS_ERR_COMMON + 15);
		public const int PCS_ERR_RESUME_SENDING_REQUIRED	= unchecked(PCS_ERR_COMMON + 16);

		/// <summary>
		/// Port errors are positive: 0x40000000 + 1 = 0x40000001 for PCS_ERR_POWER_OFF, up to
		/// 0x40000008.
		/// </summary>
		public const int PCS_ERR_POWER_OFF					= unchecked(PCS_ERR_PORT + 1);
		public const int PCS_ERR_PORT_NOT_FOUND				= unchecked(PCS_ERR_PORT + 2);
		public const int PCS_ERR_BUSY						= unchecked(PCS_ERR_PORT + 3);
		public const int PCS_ERR_PORT_USED					= unchecked(PCS_ERR_PORT + 4);
		public const int PCS_ERR_TMUSB_NOT_SUPPORT			= unchecked(PCS_ERR_PORT + 5);
		public const int PCS_ERR_PCSLPT_NOT_FOUND			= unchecked(PCS_ERR_PORT + 6);
		public const int PCS_ERR_INVALID_SOFTWARE			= unchecked(PCS_ERR_PORT + 7);
		public const int PCS_ERR_CONTROL_DENY               = unchecked(PCS_ERR_PORT + 8);

		public const int PCS_ERR_ADD_PORT					= unchecked(PCS_ERR_CONFIG + 1);
		public const int PCS_ERR_READ_ONLY					= unchecked(PCS_ERR_CONFIG + 2);
		public const int PCS_ERR_ACCESS_DENY				= unchecked(PCS_ERR_CONFIG + 3);
		public const int PCS_ERR_FILE_USED					= unchecked(PCS_ERR_CONFIG + 4);
		public const int PCS_ERR_FILE_NOT_FOUND				= unchecked(PCS_ERR_CONFIG + 5);
		public const int PCS_ERR_PATH_NOT_FOUND				= unchecked(PCS_ERR_CONFIG + 6);
		public const int PCS_ERR_INVALID_PORTTYPE			= unchecked(PCS_ERR_CONFIG + 7);
		public const int PCS_ERR_INVALID_CONTROLID			= unchecked(PCS_ERR_CONFIG + 8);
		public const int PCS_ERR_INVALID_CUSTOMID			= unchecked(PCS_ERR_CONFIG + 9);
		public const int PCS_ERR_PORT_CONFIG_INVALID		= unchecked(PCS_ERR_CONFIG + 10);
		public const int PCS_ERR_PORT_CONFIG_NOT_FOUND		= unchecked(PCS_ERR_CONFIG + 11);
		public const int PCS_ERR_CREATE_FOLDER				= unchecked(PCS_ERR_CONFIG + 12);

		/// <summary>
		/// The values follow the offsets, not the order of declaration. PCS_ERR_INVALID_DATA is
		/// 0x10000003, and the constant declared after it is 0x10000002.
		/// </summary>
		public const int PCS_ERR_LOG_SERVICE_NOT_FOUND		= unchecked(PCS_ERR_LOG + 1);
		public const int PCS_ERR_INVALID_DATA               = unchecked(PCS_ERR_LOG + 3);
		public const int PCS_ERR_LOG_SERVICE_NO_RESPONSE	= unchecked(PCS_ERR_LOG + 2);
		/// <summary>
		/// Event-kind indices 0–3 are listed in the same order as the event category bits
		/// PCS_EVENT_DATA through PCS_EVENT_PORTCONFIG.
		/// </summary>
		public const int PCS_PARAM_DATA_EVENT      = 0;
		public const int PCS_PARAM_PCS_EVENT       = 1;
		public const int PCS_PARAM_PORTSTATUS_EVENT= 2;
		public const int PCS_PARAM_PORTCONFIG_EVENT= 3;

		public const int PCS_PARAM_NONE                = 0;
		public const int PCS_PARAM_POSPRINTER          = 1;
		public const int PCS_PARAM_LINEDISPLAY         = 2;
		public const int PCS_PARAM_CASHDRAWER          = 3;
		public const int PCS_PARAM_ELECTRONICJOURNAL   = 4;
		public const int PCS_PARAM_MICR                = 5;
		public const int PCS_PARAM_CHECKSCANNER        = 6;

		/// <summary>
		/// Both timeout sentinels are negative, so they stay apart from zero and from ordinary
		/// positive timeout values.
		/// </summary>
		public const int PCS_PARAM_TIMEOUT_DEFAULT  = -1;
		public const int PCS_PARAM_TIMEOUT_INFINITE = -2;
		public const int PCS_PARAM_BEHAVIOR_SYNC       = 0;
		public const int PCS_PARAM_BEHAVIOR_ASYNC      = 1;

		/// <summary>
		/// These values continue from the sync/async pair at 2–4 instead of restarting at 0, so the
		/// two behavior groups never share a number.
		/// </summary>
		public const int PCS_PARAM_BEHAVIOR_IMMEDIATELY = 2;
		public const int PCS_PARAM_BEHAVIOR_NORMAL      = 3;
		public const int PCS_PARAM_BEHAVIOR_SAFETY      = 4;

		public const int PCS_EXFUNC_IOCONTROL   = 0;
		public const int PCS_EXFUNC_UDP         = 1;
		public const int PCS_EXFUNC_DENY_CONTROL = 2;
		public const int PCS_EXFUNC_RESUME_CONTROL = 3;
        public const int PCS_EXFUNC_REOPEN_PORT = 4;
		/// <summary>
		/// Property IDs are int, while the property values below are long. The value group that
		/// goes with each ID is the one whose name repeats the ID's suffix.
		/// </summary>
		public const int PCS_PROP_PORT_LOCK						= 0;
		public const int PCS_PROP_FLOW_CONTROL					= 1;
		public const int PCS_PROP_MON_STATUS					= 2;
		public const int PCS_PROP_MON_POWER						= 3;
		public const int PCS_PROP_POWER							= 4;
		public const int PCS_PROP_RECOVER_SIZE					= 5; 
		public const int PCS_PROP_IS_MIVOLIX                      = 6;

		/// <summary>
		/// Lock property values 0, 1 and 2 match PCS_EVENT_VALUE_UNLOCK, PCS_EVENT_VALUE_LOCK and
		/// PCS_EVENT_VALUE_USED.
		/// </summary>
		public const long PCS_PROP_VALUE_PORT_UNLOCK			= 0;
		public const long PCS_PROP_VALUE_PORT_LOCK				= 1;
		public const long PCS_PROP_VALUE_PORT_USED				= 2;

		/// <summary>
		/// In both the flow and monitor groups, 0 means enabled and 1 means disabled.
		/// </summary>
		public const long PCS_PROP_VALUE_FLOW_ENABLE			= 0;
		public const long PCS_PROP_VALUE_FLOW_DISABLE			= 1;

		public const long PCS_PROP_VALUE_MON_ENABLE				= 0;
		public const long PCS_PROP_VALUE_MON_DISABLE			= 1;

		/// <summary>
		/// The power property values 0–3 equal PCS_EVENT_VALUE_POWER_ON through
		/// PCS_EVENT_VALUE_POWER_OFF_OFFLINE.
		/// </summary>
		public const long PCS_PROP_VALUE_POWER_ON				= 0;
		public const long PCS_PROP_VALUE_POWER_OFFLINE			= 1;
		public const long PCS_PROP_VALUE_POWER_OFF				= 2;
		public const long PCS_PROP_VALUE_POWER_OFF_OFFLINE      = 3;

		public const long PCS_PROP_VALUE_IS_MIVOLIX               = 0;
		public const long PCS_PROP_VALUE_NOT_MIVOLIX              = 1;
		public const long PCS_PROP_VALUE_NOT_CHECKED            = 2;
        public const long PCS_PROP_VALUE_UNKNOWN                = 3;
		public const int PCS_CAP_SUPPORT_POWER           = 0;
    
		/// <summary>
		/// Capability values are powers of two, so they can be combined as bit flags. Each one is 1
		/// shifted left by the matching power property value: OFF is 2 there and 1 &lt;&lt; 2 = 4
		/// here. A device reporting ON and OFF gives 1 | 4 = 5.
		/// </summary>
		public const long PCS_CAP_VALUE_POWER_ON         = 1;
		public const long PCS_CAP_VALUE_POWER_OFFLINE    = 2;
		public const long PCS_CAP_VALUE_POWER_OFF        = 4;
		public const long PCS_CAP_VALUE_POWER_OFF_OFFLINE= 8;

		/// <summary>
		/// Event categories use the same four high bits as the error categories, but in a different
		/// order. PCS_EVENT_DATA equals PCS_ERR_LOG, so event codes and error codes have to be read
		/// in their own contexts.
		/// </summary>
		public const int PCS_EVENT_DATA                 = 0x10000000;
		public const int PCS_EVENT_EPLUS                = 0x20000000;
		public const int PCS_EVENT_PORTSTATUS           = 0x40000000;
		public const int PCS_EVENT_PORTCONFIG           = unchecked((int)0x80000000);

		/// <summary>
		/// A specific event is its category bit plus an index. The first event of each category
		/// equals the category itself: PCS_EVENT_DE_DATA equals PCS_EVENT_DATA, and
		/// PCS_EVENT_PE_PORT_CLOSE is 0x40000000 + 4.
		/// </summary>
		public const int PCS_EVENT_DE_DATA              = 0x10000000;
		public const int PCS_EVENT_EE_LOCK              = 0x20000000;
		public const int PCS_EVENT_EE_CONNECTION        = 0x20000001;
		public const int PCS_EVENT_EE_MUST_RECOVERY     = 0x20000002;
		public const int PCS_EVENT_EE_NOTIFY            = 0x20000003;

		public const int PCS_EVENT_PE_POWER             = 0x40000000;
		public const int PCS_EVENT_PE_POWER_DM          = 0x40000001;
		public const int PCS_EVENT_PE_ERROR             = 0x40000002;
		public const int PCS_EVENT_PE_LOCK              = 0x40000003;
		public const int PCS_EVENT_PE_PORT_CLOSE        = 0x40000004;

		public const int PCS_EVENT_PE_PORT_OPEN        = 0x40000005;

		public const int PCS_EVENT_PC_ADD_PORT          = unchecked((int)0x80000000);

		public const int PCS_EVENT_VALUE_POWER_ON             = 0;
		public const int PCS_EVENT_VALUE_POWER_OFFLINE        = 1;
		public const int PCS_EVENT_VALUE_POWER_OFF            = 2;
		public const int PCS_EVENT_VALUE_POWER_OFF_OFFLINE    = 3;
		/// <summary>
		/// PCS_EVENT_VALUE_USED shares the value 2 with PCS_EVENT_VALUE_POWER_OFF, so the event
		/// kind decides which meaning applies. PCS_EVENT_VALUE_DEPRIVATION_LOCK (3) has no
		/// counterpart among the lock property values.
		/// </summary>
		public const int PCS_EVENT_VALUE_USED                 = 2;
		public const int PCS_EVENT_VALUE_UNLOCK               = 0;
		public const int PCS_EVENT_VALUE_LOCK                 = 1;
		public const int PCS_EVENT_VALUE_DEPRIVATION_LOCK     = 3;

		/// <summary>
		/// Here IJP is 1, while PCS_PARAM_DEVICE_TYPE_IJP is 2, so event type values and device
		/// type parameters cannot be swapped for each other.
		/// </summary>
		public const int PCS_EVENT_VALUE_TYPE_TM              = 0;
		public const int PCS_EVENT_VALUE_TYPE_IJP             = 1;
		public const int PCS_EVENT_VALUE_TYPE_OTHER           = 2;

		public const int PCS_EVENT_VALUE_LOCK_CANCEL          = 0;

		public const int PCS_EVENT_VALUE_DISCONNECT           = 0;
		public const int PCS_EVENT_VALUE_RECONNECT            = 1;

		/// <summary>
		/// Port types start at 1, so 0 is not a valid port type.
		/// </summary>
		public const int PCS_PARAM_PORT_SERIAL				= 1;
		public const int PCS_PARAM_PORT_PARALLEL			= 2;
		public const int PCS_PARAM_PORT_USB					= 3;
		public const int PCS_PARAM_PORT_ETHERNET			= 4;

		public const int PCS_PARAM_LPTDRIVER_PCSLPT			= 0;
		public const int PCS_PARAM_LPTDRIVER_API			    = 1;

		public const int PCS_PARAM_PARITY_NONE				= 0;
		public const int PCS_PARAM_PARITY_ODD				= 1;
		public const int PCS_PARAM_PARITY_EVEN				= 2;

		public const int PCS_PARAM_HANDSHAKE_DTR			= 0;
		public const int PCS_PARAM_HANDSHAKE_RTS			= 1;
		public const int PCS_PARAM_HANDSHAKE_XONXOFF		= 2;

		public const int PCS_PARAM_DEVICE_TYPE_TM 			= 0;	
		public const int PCS_PARAM_DEVICE_TYPE_RP			= 1;
		public const int PCS_PARAM_DEVICE_TYPE_IJP		    = 2;

		/// <summary>
		/// Port configuration parameter IDs run contiguously from 0 to 21.
		/// </summary>
		public const int PCS_PARAM_PORT_TYPE					= 0;	
		public const int PCS_PARAM_NAME							= 1;
		public const int PCS_PARAM_DEVICE_TYPE					= 2;
		public const int PCS_PARAM_DEVICE_ID					= 3;
		public const int PCS_PARAM_MODEL_NAME					= 4;

		public const int PCS_PARAM_BAUDRATE						= 5;
		public const int PCS_PARAM_BAUDRATE_RP					= 6;
		public const int PCS_PARAM_DATABIT						= 7;	
		public const int PCS_PARAM_PARITY						= 8;
		public const int PCS_PARAM_STOPBITS						= 9;
		public const int PCS_PARAM_HANDSHAKE					= 10;
		public const int PCS_PARAM_HANDSHAKE_DM					= 11;

		public const int PCS_PARAM_MONITOR_INTERVAL				= 12;
		public const int PCS_PARAM_MONITOR_TIMEOUT				= 13;
		public const int PCS_PARAM_WIRED_POWEROFF_COUNT			= 14;
		public const int PCS_PARAM_WIRED_POWEROFFLINE_COUNT		= 15;
		public const int PCS_PARAM_WIRELESS_POWEROFF_COUNT		= 16;
		public const int PCS_PARAM_WIRELESS_POWEROFFLINE_COUNT	= 17;

		public const int PCS_PARAM_POWEROFF_MONITOR_TIMEOUT		= 18;
		public const int PCS_PARAM_POWEROFF_MONITOR_COUNT	    = 19;
		public const int PCS_PARAM_POWEROFF_MONITOR_INTERVAL	= 20;

		public const int PCS_PARAM_POWER_STATUS					= 21;	


		/// <summary>
		/// Log parameter IDs restart at 0 and overlap the port configuration IDs above, so they
		/// form a separate ID space.
		/// </summary>
		public const int PCS_PARAM_LOG_ENABLE					= 0;
		public const int PCS_PARAM_LOG_SIZE						= 1;
		public const int PCS_PARAM_LOG_PATH						= 2;
		public const int PCS_PARAM_LOG_SIZE_BOTTOM 				= 3;
	}
}
