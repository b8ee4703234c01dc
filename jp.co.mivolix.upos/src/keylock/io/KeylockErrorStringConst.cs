/*
 * Message texts for KeylockIOException. AbstractKeylockHookDriver uses four of them: a repeated
 * position set, a hook already in use, an unregistered listener and a driver that is not open.
 */
namespace jp.co.mivolix.upos.keylock.io
{
	public class KeylockErrorStringConst
	{
		public const string ERROR_STR_KEYLOCK_ALREADY_USE = "Keylock already in use";
		public const string ERROR_STR_KEY_POSITION_ALREADY_WAS_SET = "Key Position already was set";
		public const string ERROR_STR_CONTRADICTION = "There is contradiction in ScanCode of KeyPosition";
		public const string ERROR_STR_LISTENER_NOT_FOUND = "It doesn't register on the listener";
		public const string ERROR_STR_NOT_OPEN = "Hook driver is not open";
		public const string ERROR_STR_SCAN_CODE_DUPLICATE = "Scan Code Duplicate";
		public const string ERROR_STR_OPEN_FAILED = "It failed in open";
	}
}
