/*
 * Runs the printer initialization callback on a worker thread, once per reset counter value. Start
 * stores the callback and leaves the thread suspended, and ResumeThread records the newest reset
 * counter and wakes it. ThreadProcess calls Initialize under a lock on the callback and suspends
 * again only when no newer reset arrived meanwhile.
 */
using System.Threading;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.pntr.init
{
	// 初期化処理用スレッドクラス
	public class InitializationThread : MivolixCommonThread
	{
		private long m_lTempSleepTime = 25L;

		private BaseInitializationCallback m_Init;
		private int m_iResetCounter;							// リセットごとに付与されるカウンタ
		private int m_iLastInitCounter;							// 最後に行った初期化カウンタ

		// スレッド終了時間セット
		public virtual void SetSleepTime(long lSleepTime)
		{
			lock(this)
			{
				// The timeout is held at 25 here; the requested value waits in m_lTempSleepTime
				// until Start applies it after the thread has started.
				m_lSleepTimeout = 25L; //ここはスレッド開始時にコールされる。
				m_lTempSleepTime = lSleepTime;
			}
		}

		// スレッド開始
		public virtual void Start(BaseInitializationCallback init)
		{
			lock(this)
			{
				m_Init = init;
				base.Start();
				m_bSuspend = true;
				m_lSleepTimeout = m_lTempSleepTime;
			}
		}

		public virtual void ResumeThread(int iResetCounter)
		{
			lock(this)
			{
				m_bSuspend = false;
				m_iResetCounter = iResetCounter;
				try
				{
					Interrupt();
				}
				catch (System.Threading.ThreadInterruptedException){}
			}
		}

		// スレッド走行
		protected override void ThreadProcess()
		{
			if ((m_Init == null) || m_bSuspend)
			{
				return;
			}

			// A counter already handled is skipped, so waking the thread twice for the same reset
			// runs Initialize once.
			if (m_iLastInitCounter >= m_iResetCounter)
			{
				return;
			}

			try
			{
				// callback内の処理であるSetPowerReportingは、
				// 非同期で呼ばれる可能性のあるCreateOtherUserSettingCommandなどと同時に動作させてはいけない。
				//　よって、callback関数全体をsynchronizeする
				lock(m_Init)
				{
					int iInitCounter = m_iResetCounter;
					m_Init.Initialize(iInitCounter);		// 引数はコールバックの判別用

					// (リセットカウンタを用いず)リセットごとにスレッドを作成・削除は生成コストが高いので
					// 再度初期化必要ならば無限ループ終了後、再度実行されるようにする
					lock(this)
					{
						m_iLastInitCounter = iInitCounter;
						// If ResumeThread raised the counter while Initialize ran (for example, it
						// ran with 2 and the counter became 3), the thread stays awake. The next
						// pass then sees 2 < 3 and initializes again.
						if (iInitCounter == m_iResetCounter)
						{
							m_bSuspend = true;
							m_bSuspendedThread = true;
						}
					}
				}
			}
			catch (PosControlException){}
			catch (ThreadInterruptedException){}
		}
	}
}
