using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	/// <summary>
	/// This is a thread to send initialize command. "null blank command" is used.
	/// This will try to send it within 25 msec after the power is turned on.
	/// </summary>

	public class DisplayIntializationThread : MivolixCommonThread 
	{
		#region member variables

		// Display service to initialize.
		private CommonDisplayService m_Init;

		// defaulting to 25 msec.
		private long m_lTempSleepTime = 25;

		#endregion

		#region methods

		public virtual void Start(CommonDisplayService init)
		{
			// The thread is started and then held suspended until ResumeThread runs, using the
			// stored sleep time.
			lock(this)
			{
				m_Init = init;

				base.Start();
				m_bSuspend = true;
				m_lSleepTimeout = m_lTempSleepTime;
			}
		}
		

		public override void ResumeThread()
		{
			lock(this)
			{
				m_bSuspend = false;
				Interrupt();
			}
		}


		public virtual void SetSleepTime(long lSleepTime)
		{
			lock(this) 
			{
				// A new sleep time is not used right away; it is only applied on the next call to
				// Start.
				m_lSleepTimeout = 25;
				m_lTempSleepTime = lSleepTime;
			}
		}


        //--- Handling of thread process ---

		protected override void ThreadProcess()
		{
			// Nothing is sent while the thread is suspended or has no display service.
			if ((m_Init == null) || (m_bSuspend == true))
            {
                //NOP
				return;
            }

			try
			{
				m_Init.ThreadIntialize_Display();
				// The thread suspends again only after a successful send; on a PosControlException
				// it stays active and tries again.
				m_bSuspend = true;
			}
            catch(Microsoft.PointOfService.PosControlException)
			{
				//NOP
			}
		}

		#endregion
	}
}
