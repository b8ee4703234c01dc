/*
 * Runs an initialization callback on a worker thread once per requested reset counter. Start
 * stores the callback and starts the thread suspended; ResumeThread records a newer counter,
 * clears the suspend flag and interrupts the thread; ThreadProcess then calls Initialize with that
 * counter and suspends itself once it has caught up.
 */
using System.Threading;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{
	public class InitializationThread : MivolixCommonThread
	{
		private BaseInitializationCallback m_Init = null;
		private int m_iResetCounter;
		private int m_iLastInitCounter = 0;

		private long m_lTempSleepTime = 25;
				
		public InitializationThread():base()
		{
		}
		
		public virtual void SetSleepTime(long lSleepTime)
		{
			lock (this)
			{
				// The active timeout is forced to 25 right away; the requested value only takes
				// effect at the next Start.
				m_lSleepTimeout = 25;
				m_lTempSleepTime = lSleepTime;
			}
		}
				
		public virtual void Start(BaseInitializationCallback init)
		{
			lock (this)
			{
				m_Init = init;
				
				base.Start();
				m_bSuspend = true;
				
				m_lSleepTimeout = m_lTempSleepTime;
			}
		}
		
		public virtual void ResumeThread(int iResetCounter)
		{
			lock (this)
			{
				m_bSuspend = false;
				m_iResetCounter = iResetCounter;
				try
				{
					// Wakes the worker if it is blocked, so it sees the new counter without
					// waiting out its sleep.
					Interrupt();
				}
				catch (System.Threading.ThreadInterruptedException)
				{
				}
				
			}
		}

		protected override void ThreadProcess()
		{
			if (m_Init == null || m_bSuspend == true)
			{
				return ;
			}
			if (m_iLastInitCounter >= m_iResetCounter)
			{
				return ;
			}
			try
			{
				int iResetCounter = m_iResetCounter;
				m_Init.Initialize(iResetCounter);
				// Skipped if Initialize throws, so the same counter is tried again on the next
				// run.
				m_iLastInitCounter = iResetCounter;
				
				lock (this)
				{
					// If ResumeThread raised the counter while Initialize ran, e.g. 3 done but 4
					// requested, the thread stays active and initializes again.
					if (m_iLastInitCounter >= m_iResetCounter)
					{
						m_bSuspend = true;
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
