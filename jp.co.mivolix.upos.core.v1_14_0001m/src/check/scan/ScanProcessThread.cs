using System;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary> The thread class which processes Scan.</summary>
	/// <version> 1.14.0001</version>
	public class ScanProcessThread:MivolixCommonThread
	{
		// Operational class
		protected BaseScanProcess m_objProcess = null;                      // ScanningControl class
		
		// Scan processing state
		protected volatile bool m_bScanning = false;                        // Whether the device is under scanning
		
		// Member variables which control
		protected Object m_objWaitData = null;                              // It is for the lock at the time of the reception which waits for data
		
		// The data storage memory of a packet
		protected byte[] m_abyReceivedData = null;                          // A store place for the data packets which received
		
		// Notice for the data reception arrival
		protected volatile bool m_bReceived = false;                        // Reception completion flag
		
		protected volatile bool m_bCanceled = false;                        // A user selection(Cancel) flag
		
		protected volatile bool m_bError = false;                           // A receive error flag
		
		protected bool m_bStartThread = false;                              // Is the data receive thread started?
		
		protected int m_iPacketTimeout = 5000;                              // Packet waits subsequently for max time
		
		protected int m_iFirstTimeout = 80000;                              // Waiting time till an issue of image data starts first
		
		protected int m_iReadTimeout = 80000;                               // Waiting time till an issue of next [ from ] image data starts
		
		/// <summary> it acquires a boolean whether Scan is being [ under reading ].</summary>
		/// <returns> it is whether under reading Scan.
		/// </returns>
		public virtual bool IsScanning()
		{
			lock (this)
			{
				return m_bScanning;
			}
		}
		
		/// <summary> Initialize a scan thread class instance.</summary>
		/// <param name="objProcess">A reference for the class where Scan was set up
		/// </param>
		public virtual void  InitializeThread(BaseScanProcess objProcess)
		{
			//// Reference assignment is carried out.
			m_objProcess = objProcess;
			
			//// Initialization of a control variable
			m_objWaitData = new Object();
		}
		
		/// <summary> Start a data receive thread.</summary>
		public virtual void  StartThread()
		{
			// The thread is started and at once suspended, so ThreadProcess runs only after
			// StartScan resumes it.
			Start();
			SuspendThread();
			m_bStartThread = true;
		}
		
		/// <summary> The response waiting of the scanner scan data which carries out parameter
		/// assignment of a waiting time and is corresponded.</summary>
		/// <param name="iFirst">Taking in period of time first </param>
		/// <param name="iPacket">Response interval waiting time per packet </param>
		public virtual void  SetTimeout(int iFirst, int iPacket)
		{
			m_iFirstTimeout = iFirst;
			m_iPacketTimeout = iPacket;
		}

		#region Interface MivolixCommonThread
		
		/// <summary> Stop a thread and the resources used with a thread are opened freely.</summary>
		public override void  StopThread()
		{
			CancelScan();
			base.StopThread();
			
			// A running scan's worker still uses both after it wakes.
			if (!m_bScanning)
			{
				m_objWaitData = null;
				m_objProcess = null;
			}
		}
		
		#endregion
		
		/// <summary> Add data from a port reception thread.</summary>
		/// <param name="abyData">The response packet for reception </param>
		/// <param name="bError">Reception error </param>
		public virtual void  SetPacketData(byte[] abyData, bool bError)
		{
			// Packets that arrive outside a scan are dropped. Only the latest packet is kept, so a
			// second one before the thread reads overwrites the first.
			if (!m_bScanning)
			{
				return ;
			}
			
			lock (m_objWaitData)
			{
				m_abyReceivedData = abyData;
				m_bError = bError;
				m_bReceived = true;
				System.Threading.Monitor.Pulse(m_objWaitData);
			}
		}
		
		/// <summary> Scan-reading-start this thread by making Scan read demand.</summary>
		/// <param name="objSetting">Various settings of a scan
		/// </param>
		public virtual void  StartScan(ScanSettingStruct objSetting)
		{
			// Only the first of two overlapping StartScan calls resets the state and resumes the
			// thread. The second returns without effect.
			if (m_bScanning)
			{
				return ;
			}
			
			m_bScanning = true;
			m_bCanceled = false;
			m_bError = false;
			m_bReceived = false;
			// The first packet waits the long first-block timeout, and later packets switch to the
			// packet timeout.
			m_iReadTimeout = m_iFirstTimeout;
			
			ResumeThread();
			
			//// Make a demand for scannings via a ScaningControl class.
			//// * Even if it is a thread, necessary for you and for scan making a demand from a
			////   printer to be cut.
			try
			{
				m_objProcess.StartScanProcess(objSetting);
			}
			catch (ScanException e)
			{
				CancelScan();
				throw e;
			}
		}
		
		/// <summary> Cancel Scan mode.</summary>
		public virtual void  CancelScan()
		{
			lock (m_objWaitData)
			{
				//// It cancels and it jumps out of a waiting loop.
				m_bCanceled = true;
				System.Threading.Monitor.Pulse(m_objWaitData);
			}
		}
		
		/// <summary> It waits till data packet arrival or the notice of cancellation is received.</summary>
		/// <returns> Byte type array data which received the data packet
		/// </returns>
		protected virtual byte[] WaitAndGetPacketData()
		{
			byte[] abyReturn = null;
			
			//// End time calculation
			long lWaitEnd = ((System.DateTime.Now.Ticks - DateTime.MinValue.Ticks) / 10000) + m_iReadTimeout;
			
			long lWaitTemp = m_iReadTimeout;
			
			lock (m_objWaitData)
			{
				while (!m_bReceived && !m_bCanceled)
				{
					//// Remaining time measurement
					lWaitTemp = lWaitEnd - ((System.DateTime.Now.Ticks - DateTime.MinValue.Ticks) / 10000);
					
					//// Timeout processing
					if (lWaitTemp < 50)
					{
						break;
					}
					
					try
					{
						System.Threading.Monitor.Wait(m_objWaitData, System.TimeSpan.FromMilliseconds(lWaitTemp));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
				
				// A cancel wins over a received packet, and null is returned unless a packet
				// arrived without a cancel.
				if (m_bReceived && !m_bCanceled)
				{
					abyReturn = m_abyReceivedData;
					m_bReceived = false;
				}
			}
			
			return abyReturn;
		}
		
		/// <summary> The processing of an endless loop of a scan data receive thread.</summary>
		protected override void  ThreadProcess()
		{
			if (!m_bStartThread)
			{
				return ;
			}
			
			byte[] abyData = null;
			int iReceiveResult = 0;

			while (m_bScanning)
			{
				//// You wait till a data packet arrives.
				abyData = WaitAndGetPacketData();
				
				if (!m_bScanning)
				{
					break;
				}

				// Null with no error means timeout or cancel. Only a timeout raises the timeout
				// error, and both send cancel to the printer.
				if (abyData == null && !m_bError)
				{
					//// If it is not reception but is scan cancellation, only cancel
					//// processing will be carried out(the same sequence as timeout)
					if (!m_bCanceled)
					{
						m_bCanceled = true;
						m_objProcess.NotifyReceiveTimeout();
					}
					m_objProcess.CancelScanProcess();
					break;
				}

				//// It shifts if it is an error packet.
				if (m_bError)
				{
					m_bError = false;
					iReceiveResult = m_objProcess.ReceiveErrorPacket();
				}
				else
				{
					iReceiveResult = m_objProcess.ReceiveDataPacket(abyData);
				}
				
				//// Send of the response is failed, and cancellation [ which becomes a failure by an I/O error
				//// / A scanning process ] is also carried out(it does not resend a
				//// response again).
				if (iReceiveResult == 2)
				{
					m_bCanceled = true;
					m_objProcess.CancelScanProcess();
					break;
				}
				
				//// The last data packet
				if (iReceiveResult == 0)
				{
					break;
				}
				
				//// Waiting time from a next packet is displaced.
				m_iReadTimeout = m_iPacketTimeout;
			}



            // End processing is retried every 50 ms until it succeeds or the thread is stopped, so
            // the sheet is always released before the scanning flag clears.
            while (!m_bStop)
            {
                //// It waits till the previous scan ends by the time of the next.
                try
                {
                    m_objProcess.EndScanProcess();
                }
                catch (ScanException)
                {
                    //// If the error which might be re-executed if it is an output error etc. occurs twice a while, it will Sleep -- .
                    try
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                    continue;
                }
                break;
            }

			
			//// ** Cancellation notice shortly before scan end of setting time
			//// -- * which sends off an error notice since the abnormality to which one ResultCode
			////      succeeded and cancelled into the event sent twice
			if (m_bCanceled)
			{
				m_objProcess.NotifyCanceled();
			}
			
			// The scanning flag clears only at the end, so CheckScanning keeps refusing new work
			// until end processing is done. The thread then suspends for the next scan.
			m_bScanning = false;
			m_bSuspend = true;
		}
	}
}
