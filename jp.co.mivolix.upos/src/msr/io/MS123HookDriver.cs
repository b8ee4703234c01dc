namespace jp.co.mivolix.upos.msr.io
{
	/// <summary>
	/// This is Tracking HookDriver communication class.
	/// </summary>
	public class MS123HookDriver : AbstractMSRHookDriver
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public MS123HookDriver() : base()
		{
		}
	}
}
