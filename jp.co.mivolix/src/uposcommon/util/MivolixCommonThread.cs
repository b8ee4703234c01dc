using System;
using System.Threading;

namespace jp.co.mivolix.uposcommon.util
{
	
	/// <summary>
	/// Base class of a worker thread that can be suspended, resumed and stopped.
	/// </summary>
	public abstract class MivolixCommonThread
	{
		/// <summary>
		/// Thread object.
		/// </summary>
		protected Thread m_objThread;

		/// <summary>
		/// Stopping thread
		/// </summary>
		protected bool m_bStop = true;

		/// <summary>
		/// Suspend thread flag
		/// </summary>
		protected bool m_bSuspend;

		/// <summary>
		/// Suspended state flag
		/// </summary>
		protected bool m_bSuspendedThread;

		/// <summary>
		/// Time-out period of the stop thread.
		/// </summary>
		protected long m_lStopTimeout = 10000;

		/// <summary>
		/// Sleep time to thread.
		/// </summary>
		protected long m_lSleepTimeout = 25;

		/// <summary>
		/// Thread process.
		/// </summary>
		protected abstract void ThreadProcess();

		/// <summary>
		/// Checks whether has been already started.
		/// </summary>
		/// <returns>Started (true) When it has not been launched (false).</returns>
		public virtual bool IsAlive()
		{
			// Returns false before Start, because the thread is only created there.
			return m_objThread != null && m_objThread.IsAlive;
		}

		/// <summary>
		/// Checks whether a thread has been suspended.
		/// </summary>
		/// <returns>is in a suspended state(true) if it is not in a suspended state(false).</returns>
		public virtual bool IsSuspend()
		{
			return m_bSuspendedThread;
		}

		/// <summary>
		/// Start a thread. 
		/// </summary>
		public virtual void Start()
		{
			// The flags are cleared before the thread starts so Run does not exit at once. m_bStop
			// starts true, so Run called directly returns immediately.
			m_objThread = new Thread(new ThreadStart(Run));
			m_bStop = false;
			m_bSuspend = false;
			m_objThread.Start();
		}

		/// <summary>
		/// Stop a thread. 
		/// </summary>
		public virtual void StopThread()
		{
			m_bStop = true;
			
			//----- A waiting thread to stop the Interrupt
			Interrupt();
			
			// Ticks divided by 10000 gives milliseconds. With m_lStopTimeout at 10000 the thread
			// is polled every 25 ms and aborted after about 10 seconds.
			long dwEndTime = DateTime.Now.Ticks / 10000;
			
			while (m_objThread.IsAlive)
			{
				try
				{
                    Thread.Sleep(25);
				}
				catch
				{
				}
				if (((DateTime.Now.Ticks / 10000) - dwEndTime) > m_lStopTimeout)
				{
					m_objThread.Abort();
					break;
				}
			}
		}

		/// <summary>
		/// Suspend a thread. 
		/// </summary>
		public virtual void SuspendThread()
		{
			lock (this)
			{
				// The interrupt breaks the worker out of its sleep so it sees the flag on its next
				// pass.
				m_bSuspend = true;
				
                // In a waiting thread is interrupted, terminate the thread that's waiting.
				Interrupt();
			}
		}

		/// <summary>
		/// Resume a thread. 
		/// </summary>
		public virtual void ResumeThread()
		{
			lock (this)
			{
                // Nothing calls Monitor.Pulse. The interrupt below is what ends the Monitor.Wait
                // in Run, which swallows the resulting ThreadInterruptedException.
                m_bSuspend = false;

                // In a waiting thread is interrupted, terminate the thread that's waiting.
				Interrupt();

			}
		}

		/// <summary>
		/// Thread interrupt. 
		/// </summary>
		public virtual void Interrupt()
		{
			if (m_objThread != null)
			{
				try
				{
					m_objThread.Interrupt();
				}
				catch (ThreadInterruptedException)
				{
				}
			}
		}

		/// <summary>
		/// Thread process. 
		/// </summary>
		public virtual void Run()
		{
			while (!m_bStop)
			{
				if (m_bSuspend)
				{
					try
					{
						lock (this)
						{
							m_bSuspendedThread = true;
							Monitor.Wait(this);
						}

					}
					catch
					{
					}
				}
				else
				{
					m_bSuspendedThread = false;

					try
					{
						// Only ThreadInterruptedException and NullReferenceException are
						// swallowed. Any other exception leaves Run and ends this thread.
						ThreadProcess();
					}
					catch (ThreadInterruptedException)
					{
					}
					catch (NullReferenceException)
					{
					}

					try
					{
						Thread.Sleep((int)m_lSleepTimeout);
					}
					catch
					{
					}
				}
			}
		}
	}
}
