/*
 * Runs a callback's Initialize on a worker thread once for each new reset counter. ResumeThread
 * stores a counter, clears the suspend flag and interrupts the thread; ThreadProcess initializes
 * only counters newer than the last one done, then suspends again.
 */
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	/// <summary>
	/// @~English thread for Initialization
    /// @~Japanese Initialize用のスレッドクラスです。
	/// </summary>
	public class InitializationThread : MivolixCommonThread
	{
		private BaseInitializationCallback m_Init;
		private long m_lTempSleepTime = 25L;
		
		private int m_iResetCounter;
		private int m_iLastInitCounter;

		public virtual void  SetSleepTime(long lSleepTime)
		{
			lock (this)
			{
				// The requested sleep time takes effect only when Start is called.
				m_lSleepTimeout	= 25L;
				m_lTempSleepTime = lSleepTime;
			}
		}
	
		public virtual void  Start(BaseInitializationCallback init)
		{
			lock (this)
			{
				m_Init = init;
				Start();
				// The thread starts suspended, so ThreadProcess does nothing until ResumeThread.
				base.m_bSuspend = true;
				m_lSleepTimeout	= m_lTempSleepTime;
			}
		}
	
		/// @~English Resume Initialization thread
        /// @~Japanese Initialize用スレッドのレジューム
		public virtual void  ResumeThread(int iResetCounter)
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
		
		/// @~English Interruption process
        /// @~Japanese 割り込み処理
		protected override void  ThreadProcess()
		{
			if (m_Init == null || m_bSuspend)
			{
				return ;
			}

			/* skip when Reset Counter of target process is old */
			int iCounter;
			lock (this)
			{
				iCounter = m_iResetCounter;
			}
			if (m_iLastInitCounter >= iCounter)
			{
				return ;
			}

			try
			{
				lock (m_Init)
				{
					m_Init.Initialize(iCounter);
					m_iLastInitCounter = iCounter;
					lock (this)
					{
						// If ResumeThread raised the counter during Initialize, the thread stays
						// awake so the next pass handles it, e.g. 4 after 3.
						if (iCounter == m_iResetCounter)
						{
							m_bSuspend = true;
							m_bSuspendedThread = true;
						}
					}
				}
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				System.Diagnostics.Debug.Write(e.Message);
			}
			catch (System.Threading.ThreadInterruptedException)
			{

			}
		}
	}
}
