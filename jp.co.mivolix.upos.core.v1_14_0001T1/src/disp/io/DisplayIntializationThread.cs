using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	/// <summary>
	/// This class implements the thread to perform the initialization of a device.
	/// </summary>
	public class DisplayIntializationThread : MivolixCommonThread
	{
		/// <summary>
		/// The Display object instance
		/// </summary>
		private CommonDisplayService m_Init;

		/// <summary>
		/// Sleep time of the thread after equipment recovery
		/// </summary>
		private	long	m_lTempSleepTime = 25;

		/// <summary>
		/// Start the thread.
		/// </summary>
		/// <param name="init">The Display object instance</param>
		public virtual void Start(CommonDisplayService init)
		{
			// The thread starts in the suspended state; ThreadProcess does nothing until
			// ResumeThread clears m_bSuspend.
			lock (this)
			{
				this.m_Init = init;
				this.Start();
				this.m_bSuspend = true;
				// The recovery sleep time becomes the loop timeout only when Start runs. Later
				// SetSleepTime calls store it but reset the active timeout to 25.
				this.m_lSleepTimeout = this.m_lTempSleepTime;
			}
		}
		/// <summary>
		/// Resume the thread.
		/// </summary>
        /// <remarks>
        /// This Method Support for Virtual Driver. 
        /// </remarks> 
        public override void ResumeThread()
		{
			lock (this)
			{
				this.m_bSuspend = false;
                // Interrupt wakes the thread from its sleep so re-initialization starts at once
                // instead of after the timeout.
                Interrupt();
			}
		}

		/// <summary>
		/// Set sleep time.
		/// </summary>
		/// <param name="lSleepTime">Sleep time (millisecond)</param>
		public virtual void SetSleepTime(long lSleepTime)
		{
			lock (this)
			{
				this.m_lSleepTimeout = 25;
				this.m_lTempSleepTime = lSleepTime;
			}
		}

		/// <summary>
		/// Perform the thread processing.
		/// </summary>
		protected override void ThreadProcess()
		{
			// Returns without work when there is no target or the thread is suspended, so an idle
			// wake-up does nothing.
			if ((this.m_Init == null) || (this.m_bSuspend))
			{
				return ;
			}
			try
			{
				// Regenerate and initialize the device.
				this.m_Init.ThreadIntialize_Display();
				// The thread suspends again only on success. After a PosControlException it stays
				// resumed and retries on the next pass.
				this.m_bSuspend = true;

			}
            catch (PosControlException)
			{
			}
		}
	}
}
