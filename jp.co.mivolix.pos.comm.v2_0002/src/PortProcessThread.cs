using System;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// Thread to monitor the communication port. Poling thread.
	/// </summary>
	public class PortProcessThread
	{

		/// <summary>
		/// Raised on the monitor thread, not the caller's thread. Handlers must be thread-safe.
		/// </summary>
		public event FireEvents FireEvents;

		/// <summary>
		/// BasePortIO object.
		/// </summary>
		protected BasePortIO m_objBasePortIO = null;

		/// <summary>
		/// BasePortControl object.
		/// </summary>
		protected BasePortControl m_objBasePortControl = null;

		/// <summary>
		/// Pause status on/off.
		/// </summary>
		protected bool m_bSuspend = false;

		/// <summary>
		/// Sleep status on/off.
		/// </summary>
		protected bool m_bStopThread = false;

		/// <summary>
		/// Sleep time.
		/// </summary>
		protected int m_iThreadInterval = 100;

		/// <summary>
		/// Thread object.
		/// </summary>
		protected Thread m_objThread = null;

		/// <summary>
		/// Communication port object.
		/// </summary>
		protected PortInitStruct m_objPortInitStruct = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public PortProcessThread()
		{

		}
		/// <summary>
		/// Creates a new thread. If a thread has created again, it will disappear.
		/// </summary>
		/// <exception cref="CommControlException">Failed to create to new thread.</exception>
		public virtual void Start()
		{
			// Start may be called only once until StopThread clears the thread. A second call
			// throws even while the first thread is running.
			if(m_objThread != null)
			{
				throw new CommControlException(CommonPortIO.ERROR_THREAD_CREATION_FAILED, "The thread object is not created.");
			}
			// Runs before the thread exists, so subclasses can read their settings without racing
			// Run.
			InitializeThread();
			m_bSuspend = false;
			m_bStopThread = false;
			try
			{
				m_objThread = new Thread(new ThreadStart(Run));
				m_objThread.Name = "jp.co.mivolix.pos.comm.PortProcessThread";
				m_objThread.Start();
			}
			catch(Exception exc)
			{
				// After a failed start the flags read as stopped, so Start may be called again.
				m_objThread = null;
				m_bSuspend = true;
				m_bStopThread = true;
				throw new CommControlException(CommonPortIO.ERROR_THREAD_CREATION_FAILED, exc.Message);
			}
		}

		/// <summary>
		/// Stop the thread.
		/// </summary>
		public virtual void StopThread()
		{
			m_bStopThread = true;
			m_bSuspend = true;
			if(m_objThread != null)
			{
				bool bTerminate = false;
				// Interrupt wakes the thread from Sleep or Monitor.Wait so it can see
				// m_bStopThread.
				m_objThread.Interrupt();
				// Waits up to about 10 seconds in 50 ms steps, then aborts the thread if it is
				// still alive.
				for(int i = 0; i < 10000 && (bTerminate == false); i+=50)
				{
					bTerminate = m_objThread.Join(50);
				}
				if(m_objThread.IsAlive)
				{
					m_objThread.Abort();
				}
				m_objThread = null;
			}
			// The references are dropped even if the thread never started, so the object must be
			// set up again before the next Start.
			m_objBasePortIO = null;
			m_objBasePortControl = null;
			m_objPortInitStruct = null;
		}

		/// <summary>
		/// Pause thread. Thread to halt.
		/// </summary>
		public virtual void SuspendThread()
		{
			lock(this)
			{
				m_bSuspend = true;
			}
		}

		/// <summary>
		/// Thread to understand a pause. Awakening of thread.
		/// </summary>
		public virtual void ResumeThread()
		{
			lock(this)
			{
				if(m_bSuspend)
				{
					m_bSuspend = false;
					// Pairs with the Monitor.Wait in Run; without the pulse a suspended thread
					// would sleep until it is interrupted.
					Monitor.Pulse(this);
				}
			}
		}

		/// <summary>
		/// Get the halt state of thread.
		/// </summary>
		/// <returns>Halt state.</returns>
		public virtual bool IsSuspend()
		{
			return m_bSuspend;
		}

		/// <summary>
		/// Set the BasePortIO object.
		/// </summary>
		/// <param name="portIO">BasePortIO object.</param>
		public virtual void SetPortIO(BasePortIO portIO)
		{
			m_objBasePortIO = portIO;
		}
		
		/// <summary>
		/// Set the BasePortControl object. 
		/// </summary>
		/// <param name="eventOwner">BasePortControl object.</param>
		public virtual void SetEventSource(BasePortControl eventOwner)
		{
			m_objBasePortControl = eventOwner;
		}

		/// <summary>
		/// Set the PortInitStruct object. 
		/// </summary>
		/// <param name="objPortInitStruct">PortInitStruct object.</param>
		public virtual void SetPortInitStruct(PortInitStruct objPortInitStruct)
		{
			m_objPortInitStruct = objPortInitStruct;
		}
		
		/// <summary>
		/// Performs to fire events.
		/// </summary>
		/// <param name="iEventType">Event type.</param>
		/// <param name="e">Event argument.</param>
		protected virtual void FireEventsForCallback(int iEventType, EventArgs e)
		{
			if(FireEvents != null)
			{
				FireEvents(iEventType, e);
			}
		}
		
		/// <summary>
		/// Thread processing of the monitoring communication port. 
		/// </summary>
		public void Run()
		{
			// Sleep 100ms to wait firing event and retrieving status by driver. 
			Thread.Sleep(100);

			// The flags are read without a lock and are not volatile. Stopping relies on Interrupt
			// waking the thread.
			while(m_bStopThread == false)
			{
				if(m_bSuspend == false)
				{
					// Is it wait the thread?
					if(IsWaitThread() == false)
					{
						try
						{
							// The thread process.
							ThreadProcess();
						}
						catch(ThreadInterruptedException)
						{
							// Exit the thread.
							if(m_bStopThread)
							{
								return;
							}
						}
					}
					// With a negative interval the loop does not sleep between polls. With 0 it
					// only yields.
					if(m_iThreadInterval > -1)
					{
						try
						{
							Thread.Sleep(m_iThreadInterval);	// sleep 
						}
						catch(ThreadInterruptedException)
						{
						}
					}
				}
				else
				{
					// Waits with no timeout, so only ResumeThread or an interrupt wakes the
					// thread.
					lock(this)
					{
						try
						{
							if(m_bSuspend)
							{
								Monitor.Wait(this);
							}
						}
						catch(ThreadInterruptedException)
						{
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Decide the waiting state of thread.
		/// </summary>
		public virtual bool IsWaitThread()
		{
			bool bReturn = false;
			if(m_objBasePortIO == null)
			{
				bReturn = true;
			}
			// A handler with no event source set would make the events fire without a sender, so
			// processing waits until both are set.
			if(FireEvents != null && m_objBasePortControl == null)
			{
				bReturn = true;
			}
			return bReturn;
		}

		/// <summary>
		/// Performs to user-init-processing.
		/// </summary>
		protected virtual void InitializeThread()
		{
			// Override if it need.
		}

		/// <summary>
		/// Performs to thread-process in Run() method.
		/// </summary>
		protected virtual void ThreadProcess()
		{
			// Override if it need.
		}

	}
}
