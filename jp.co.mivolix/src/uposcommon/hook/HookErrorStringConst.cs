namespace jp.co.mivolix.uposcommon.hook
{
	using System;

	/// <summary>
	/// Error constant class for KbdHook DLL wrapper
	/// </summary>
	public class HookErrorStringConst
	{
		/// <summary>Error message string when the setting of keyboard hook has failed</summary>
		public const String ERROR_STR_START_HOOK_FAILED = "Start Hook Failed";
		/// <summary>Error message string when Keyboard hook release has failed</summary>
		public const String ERROR_STR_STOP_HOOK_FAILED = "Stop Hook Failed";
	}
}
