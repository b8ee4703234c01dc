namespace jp.co.mivolix.uposcommon.hook
{
	/// <summary>
	/// This class defines constance
	/// </summary>
	public class KbdHookConst
	{
		/// <summary>
		/// Constance 
		/// </summary>
		public const int VK_5			= 0x35;		/* 5 key */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int VK_SEMICOLON	= 0xBA;		/* ; key */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int VK_EQUALS		= 0xBB;		/* = key */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int VK_SLASH		= 0xBF;		/* ? key */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int SCAN_TAB		= 9;		/* Keyboard Tab wScan */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int MAX_ARRAY_SIZE = 300;		/* Maximum arrary */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int MAX_THREAD_NO	= 20;       /* Maximum active thread No */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int MSR_DEVICE = 0;			/* MSR Device */
		/// <summary>
		/// Constance 
		/// </summary>
		public const int KEYLOCK_DEVICE = 1;
		/// <summary>
		/// Constance
		/// </summary>
		public const int MAX_KEYS_TOBE_SENT_BACK		= 4;
		/// <summary>
		/// Constance
		/// </summary>
		public const int KEY_POSITION_COUNT				= 10;


		/////////////////////////////////////////////////////////////////////////////////////
		// Error code return by methods
		/////////////////////////////////////////////////////////////////////////////////////
		
		/// <summary>
		/// Constance 
		/// </summary>
		public const int SUCCESS							= 0;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_OPEN_HOOK__NULL_STRUCTUREPOINTER = -1;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_OPEN_HOOK_INSTALLATION_FAILED  = -2;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_OPEN_MSR_ALLREADY_OPENED		= -3;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_OPEN_KEYLOCK_ALLREADY_OPENED_BY_SAME_SERVICE = -4;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_OPEN_TRIED_TO_OPEN_NEW_KEYLOCK = -5;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_OPEN_WRONG_DEVICE_TYPE		= -6;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_CLOSE_MSR_NOT_OPENED_BY_SERVICE = -11;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_CLOSE_KEYLOCK_NOT_OPENED_BY_SERVICE = -12;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_CLOSE_HOOK_UNINSTALL_FAILED    = -13;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_CLOSE_WRONG_DEVICE_TYPE		= -14;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTCALLBACK_NULL_FUNCTIONPOINTER = -21;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTCALLBACK_MSR_NOT_OPENED   = -22;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTCALLBACK_MSR_CALLBACK_ALLREADY_SET = -23;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTCALLBACK_KEYLOCK_NOT_OPENED = -24;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTCALLBACK_KEYLOCKCALLBACK_ALLREADY_SET = -25;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTCALLBACK_WRONG_DEVICE_TYPE = -26;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_NULL_FUNCTIONPOINTER = -31;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_MSR_NOT_OPENED    = -32;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_MSR_CALLBACK_NOT_REGISTERED = -33;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_MSR_DIFERENT_CALLBACK_REGISTERED = -34;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_KEYLOCK_NOT_OPENED = -35;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_KEYLOCK_CALLBACK_NOT_REGISTERED = -36;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_KEYLOCK_DIFERENT_CALLBACK_REGISTERED = -37;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPCALLBACK_WRONG_DEVICE_TYPE = -38;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STARTHOOK_WRONG_DEVICE_TYPE  = -40;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_STOPHOOK_WRONG_DEVICE_TYPE   = -50;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_FIRST_PARAMETER_INCORRECT  = -101;
		/// <summary>
		/// Constance 
		/// </summary>
		public const int ERR_SECOND_PARAMETER_INCORRECT = -102;
		
	}
}
