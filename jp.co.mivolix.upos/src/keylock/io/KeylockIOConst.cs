namespace jp.co.mivolix.upos.keylock.io
{

	public class KeylockIOConst
	{
		/// <summary>
		/// Key scan value is unknown.
		/// </summary>
		public const int KEY_SCAN_CODE_UNKNOWN = -1;
		/// <summary>
		/// Keyboard number is unknown.
		/// </summary>
		public const int KEY_POSITION_UNKNOWN = -1;
		/// <summary>
		/// KEYLOCK device is not open.
		/// </summary>
		public const int ERROR_KEYLOCK_OPEN_DEVICE = 1;
		/// <summary>
		/// Error occurred when performing close process.
		/// </summary>
		public const int ERROR_KEYLOCK_CLOSE_DEVICE = 2;
		/// <summary>
		/// Error occurred when performing enable process.
		/// </summary>
		public const int ERROR_KEYLOCK_ENABLE_DEVICE = 3;
		/// <summary>
		/// Error occurred when performing disable process.
		/// </summary>
		public const int ERROR_KEYLOCK_DISABLE_DEVICE = 4;
		/// <summary>
		/// Keyboard number has been set.
		/// </summary>
		public const int ERROR_KEYPOSITION_ALREADY_WAS_SET = 5;
		/// <summary>
		/// Parameter contains an error.
		/// </summary>
		public const int ERROR_KEYLOCK_BADPARAM = 6;
		/// <summary>
		/// IO error occurred when performing open process of KEYLOCK.
		/// </summary>
		public const int ERROR_KEYLOCK_OPEN = 7;

	}

}
