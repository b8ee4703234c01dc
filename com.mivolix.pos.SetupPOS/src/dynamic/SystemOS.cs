namespace com.mivolix.pos.SetupPOS.dynamic
{
	/// <summary>
	/// Summary description for SystemOS.
	/// </summary>
	public enum SystemOS
	{
		/// <summary>
		/// WinErr is the first member, so an unset SystemOS defaults to it.
		/// </summary>
		WinErr,
		Win95,
		Win98,
		WinME,
		WinNT,
		Win2K,
		WinXP,
		Win32s
	}
}
