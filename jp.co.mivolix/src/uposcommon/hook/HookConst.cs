namespace jp.co.mivolix.uposcommon.hook
{
	/// <summary>
	/// This class defines constance for KbdHook
	/// </summary>
	public class HookConst
	{
		//////////////////////////////////////////////////////////////////////////////////////
		//This class functions similarly as the 'Const' sentence.
		//////////////////////////////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////////////////////////////
		// Common definitions for MSR and keylock.
		/////////////////////////////////////////////////////////////////////////////////////
		
		/// <summary>Normal completion</summary>
		public const int KBDHOOK_SUCCESS                            =   0;
		/// <summary>Error when the setting of keyboard hook has failed</summary>
		public const int ERROR_START_KBDHOOK_FAILED                 =  -1;
		/// <summary>Error when you try to open MSR, but this MSR is already opened by another service</summary>
		public const int ERROR_KBDHOOK_MSR_ALREADY_OPENED           =  -3;
		/// <summary>Error when you try to open Keylock, but this Keylock is already opened by another service</summary>
		public const int ERROR_KBDHOOK_LOCK_ALREADY_OPENED          =  -4;
		/// <summary>Error when Keyboard hook release has failed</summary>
		public const int ERROR_STOP_KBDHOOK_FAILED                  = -13;
		/// <summary>Error when the device type is wrong</summary>
		public const int ERROR_CONNECT_WRONG_DEVICE_TYPE            = -40;
		/// <summary>Error when the device type is wrong</summary>
		public const int ERROR_DISCONNECT_WRONG_DEVICE_TYPE         = -50;
		/// <summary>Device type MSR</summary>
		public const int DEV_TYPE_MSR = 0;
		/// <summary>Device type KEYLOCK</summary>
		public const int DEV_TYPE_KEYLOCK = 1;
		/// <summary>Keyboard type 101</summary>
		public const int KEYBOARD_101 = 101;
		/// <summary>Keyboard type 106</summary>
		public const int KEYBOARD_106 = 106;
		/// <summary>The thread timed out does not have a definition.</summary>
		public const long THREAD_STOP_TIMEOUT_TIME_NONE = -1;
	}
}
