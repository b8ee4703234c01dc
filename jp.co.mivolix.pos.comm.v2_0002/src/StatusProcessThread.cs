using System;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// Monitoring of Printer’s status. Thread to execute and the event of a generation.
	/// </summary>
	public class StatusProcessThread : PortProcessThread
	{
		/// <summary>
		/// Current power status.
		/// </summary>
		protected int m_iCurrentPowerStatus = CommonPortIO.POWER_STATUS_UNKNOWN;

		/// <summary>
		/// Constructor
		/// </summary>
		public StatusProcessThread()
		{}

		/// <summary>
		/// Performs to user-init-processing.
		/// </summary>
		protected override void InitializeThread()
		{
			// m_objPortInitStruct must be set before Start, or this throws a null reference.
			m_iThreadInterval = m_objPortInitStruct.GetStatusThreadInterval();
		}

		/// <summary>
		/// Performs to thread-process in Run() method.
		/// </summary>
		protected override void ThreadProcess()
		{
			// The status starts as ONLINE, so a comm error with any other code or message is read
			// as ONLINE for this cycle.
			int iPowerStatus = CommonPortIO.POWER_STATUS_ONLINE;
			int iPortStatus = 0;

			// Acquisition of power status.
			try 
			{
				iPowerStatus = m_objBasePortIO.CheckPowerStatus();
			}
			catch(CommControlException exc)
			{
				// Only this exact code and message pair counts as offline.
				if(exc.GetErrorCode() == 20 && 
					exc.GetMessage().Equals("Enpc response was incorrect."))
				{
					iPowerStatus = CommonPortIO.POWER_STATUS_OFFLINE;
				}
			}

			if(m_iCurrentPowerStatus != iPowerStatus)
			{
				// Changed power status.
				CommPowerEvent power = new CommPowerEvent(iPowerStatus, m_objBasePortControl);
				// Event type 4 is a power change. The stored status is updated only after the
				// handlers return.
				FireEventsForCallback(4, power);
				m_iCurrentPowerStatus = iPowerStatus;
			}
			
			// Auto reconnection if the port is offline.
			if(m_iCurrentPowerStatus == CommonPortIO.POWER_STATUS_OFFLINE)
			{
				// Reconnect is retried every 50 ms until it succeeds or the thread is stopped or
				// suspended. No port status is read during that time.
				while(m_bStopThread == false && m_bSuspend == false)
				{
					try
					{
						// Try re-connect.
						m_objBasePortIO.PortReconnect();
						break;		// Succeeded in re-connect.
					}
					catch(CommControlException)
					{
						// Failed to re-connect.
					}
					try
					{
						Thread.Sleep(50);
					}
					catch(ThreadInterruptedException)
					{
						// Exit the thread.
					}
				}
			}

			// Acquisition of port status.
			try
			{
				// A failed read leaves the status at 0, so no port event is raised.
				iPortStatus = m_objBasePortIO.CheckPortStatus();	
			}
			catch(CommControlException)
			{
			}

			if(iPortStatus != CommonPortIO.IO_SUCCESS)
			{
				// Received port-status.
				CommPortEvent port = new CommPortEvent(iPortStatus, m_objBasePortControl);
				// Event type 3 is a port status. It is raised on every poll while the status is
				// not IO_SUCCESS, not only when it changes.
				FireEventsForCallback(3, port);
			}
		}
	}
}
