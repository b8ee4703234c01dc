using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	/// <summary>
	/// Initialization Verification Start Class
	/// </summary>
	public class InitializationThread : MivolixCommonThread
	{
		/// <summary>
		/// Keeps the requested time aside and polls at 25 while the thread is not yet started.
		/// Start switches to the stored value.
		/// </summary>
		virtual public void SetSleepTime(long lSleepTime)
		{
			lock (this)
			{
				m_lSleepTimeout = 25L;
				m_lTempSleepTime = lSleepTime;
			}
		}
		/// <summary>
		/// The thread is started before m_bSuspend is set, both under the same lock. ThreadProcess
		/// returns at once until ResumeThread clears the flag.
		/// </summary>
		virtual public void  Start(BaseInitializationCallback init)
		{
			lock (this)
			{
				m_Init = init;
				base.Start();
				
				/*---------------------------------------------
                * Suspend the thread until the initialization event comes. 
                ---------------------------------------------
				*/
				m_bSuspend = true;
				m_lSleepTimeout = m_lTempSleepTime;
			}
		}
		
		private BaseInitializationCallback m_Init;
		private int m_iResetCounter;
		private int m_iLastInitCounter;

		private long m_lTempSleepTime = 25L;
		
		/// <summary>
		/// Records the reset counter that triggered this wake-up and interrupts any sleep, so the
		/// pending initialization runs without waiting for the timeout. An interrupt raised back on
		/// this call is swallowed.
		/// </summary>
		virtual public void  ResumeThread(int iResetCounter)
		{
			lock (this)
			{
				m_bSuspend = false;
				m_iResetCounter = iResetCounter;
				try
				{
					Interrupt();
				}
				catch (System.Threading.ThreadInterruptedException)
				{
				}
			}
		}
		
		override protected void  ThreadProcess()
		{
			/*---------------------------------------------
            * When the new initialization event comes while suspending the thread, resume the thread. 
			* The initialization execution counter is used to avoid the 
			* situation that the continuous initialization events come. 
			* Deceleration initialization often occurs during power-off, 
			* and the AutoPwerOff and so forth generate the continuing initial events, 
			* to inhibit the useless initializations. 
			* 
            ---------------------------------------------
			*/
			if (m_Init == null || m_bSuspend)
			{
				return ;
			}
			// Counters at or below the last one already handled are skipped. Example: last=3,
			// reset=3 does nothing, reset=4 runs Initialize(4). A burst of resets thus costs one
			// initialization.
			if (m_iLastInitCounter >= m_iResetCounter)
			{
				return ;
			}

			// 前に初期化しているが降りてリセットが発生して
			// 初期化まだの場合はこちらにくる
			try
			{
				// Locks the initializer itself, so this thread and any other caller of the same
				// shared initializer do not run it at once.
				lock (m_Init)
				{
					int iResetCounter = m_iResetCounter;
					m_Init.Initialize(iResetCounter);
					// Set the execution counter not to overlap Initialize 
					// for the initialization 
					m_iLastInitCounter = iResetCounter;
					
					lock (this)
					{
						if (m_iLastInitCounter >= m_iResetCounter)
						{
							// 初期化実施
							m_bSuspend = true;
							// Suspend is set only after success. If Initialize throws, the counter is not
							// advanced and the next pass retries.
							m_bSuspendedThread = true;
						}
					}

				}
			}
			catch (PosControlException)
			{
			}
			catch (System.Threading.ThreadInterruptedException)
			{
			}
			
		}
	}
}
