/*
 * Prints electronic journal records to the printer with flow control, pausing after a batch of
 * sends until the printer reports back the transmit ID of the last record sent. Run installs this
 * object as the printer output's response target so that NotifyID reaches it, and puts the
 * previous target back whenever the thread suspends, stops, finishes or fails. ThreadProcess reads
 * one record per pass. It waits in WaitTransaction once the batch limit is reached, and again at
 * end of data so that no unacknowledged record is left. On error, synchronous mode resets the
 * state and rethrows. Asynchronous mode rewinds the read position, fires an error event and
 * suspends.
 */
using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.ej.io;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.ej.state;
using jp.co.mivolix.upos.ej.controller;
using jp.co.mivolix.upos.pntr.isc;
using jp.co.mivolix.upos.pntr.io.data.status;

namespace jp.co.mivolix.upos.ej.cmd
{
	/// <summary> 
	/// Thread-implmentation class prints from EJ Log file transmit processID
	/// </summary>
	public class PrintLogForProcessIDImplementor:PrintLogImplementor, BaseOutputResponse
	{
		/// <summary>
		/// Constructer
		/// </summary>
		public PrintLogForProcessIDImplementor()
		{
		}
		
		/// <summary>
		/// Batch limit taken from the service; if it is zero or less, the check before each send is
		/// always true, so every record waits first.
		/// </summary>
		protected int m_iMaxProcessingSize;
		/// <summary>
		/// Records sent since the last wait; it is only reset after a wait succeeds.
		/// </summary>
		protected int m_iProcessingCount;
		/// <summary>
		/// Transmit ID of the last record handed to the printer; WaitTransaction waits until the
		/// returned ID catches up to it.
		/// </summary>
		protected int m_iLastSentProcessID;
		/// <summary>
		/// Last ID reported through NotifyID; it is read and written only under
		/// m_objLockLastReturned.
		/// </summary>
		protected int m_iLastReturnedID;
		protected object m_objLockLastReturned = new System.Object();
		/// <summary>
		/// The response target that was installed before this one, restored whenever this object
		/// stops receiving IDs.
		/// </summary>
		protected BaseOutputResponse m_objPrevCallee;
		protected long m_lWaitTransactionTimeout; //[ms]

		/// <summary>
		/// Initialize instance variables
		/// </summary>
		/// <param name="DataIO">DataIO class instance use for get EJLog data</param>
		/// <param name="ejService">EJ Device Service class instance</param>
		/// <param name="outputToPrinter">InputToPrinter class instance use for send Log data to printer</param>
		/// <param name="bCloseDataSourceProvider">if True, EJ File close after thread finish printing</param>
		public override void SetInstance(DataSourceProvider DataIO, AccessToEJService ejService, LogDataPrinter outputToPrinter, bool bCloseDataSourceProvider)
		{
			base.SetInstance(DataIO, ejService, outputToPrinter, bCloseDataSourceProvider);

			m_iMaxProcessingSize = m_EJService.GetMaxProcessingSize();
			
			m_lWaitTransactionTimeout = ejService.GetTransmitTimeout();
			
			if (m_lWaitTransactionTimeout == 0)
			{
				m_lWaitTransactionTimeout = 30000; //[ms]
			}
		}

		/// <summary>
		/// Thread function
		/// </summary>
		public override void Run()
		{
			// Saves the current target before replacing it, so it can be restored later.
			m_objPrevCallee = ((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).GetOutputResponse();
			((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(this);

			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
			
			if (m_bAsync)
			{
				int state = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(state);
			}

			m_bStop = false;
			m_bSuspend = false;

			while (!m_bStop)
			{				
				if (m_bSuspend)
				{
					try
					{ 
						lock(this)
						{
							m_bSuspendedThread = true;
							((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(m_objPrevCallee);
							Monitor.Wait(this, 1000);
						}
					}
					catch
					{
					}
				}
				else
				{
					m_bSuspendedThread = false; 
					((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(this);
					try
					{
						ThreadProcess();
					}
					catch (ThreadInterruptedException)
					{
					}
				}
				
			}
		}
		
		/// <summary>
		/// Stop thread
		/// </summary>
		public override void StopThread()
		{
			((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(m_objPrevCallee);
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
			base.StopThread();
		}

		protected override void ThreadProcess()
		{
			if (!m_IsInit)
			{
				throw new EJException(19, "Thread not initialized");
			}
			
			if (m_bSuspend)
			{
				Interrupt();
				return;
			}
			
			OutputDataStruct dataStruct;
			try
			{
				lock(m_DataIO) 
				{
					// The read position is saved before reading so every error path can rewind to
					// this record and retry it after resume.
					m_CurrentTrans = m_DataIO.GetCurrentTransaction();
					dataStruct = m_DataIO.ReadDataSimple();
				}
			}
			catch (Exception ex) 
			{
				if (!m_bAsync)
				{
					((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(m_objPrevCallee);
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				AnalyzeandFireErrorEvent(ex);
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
				return;
			}
			
			if (dataStruct == null)
			{
				try
				{
					// At end of data, the thread still waits for outstanding acknowledgements
					// before it reports completion; a timeout here is treated as an output error.
					WaitTransaction(m_lWaitTransactionTimeout);
				}
				catch (PosControlException pose)
				{
					if (!m_bAsync)
					{
						((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(m_objPrevCallee);
						EJProperties ejp = m_EJService.GetEJProperties();
						ejp.GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
						throw;
					}
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
					DeviceErrorEventArgs de = new DeviceErrorEventArgs( pose.ErrorCode,
						pose.ErrorCodeExtended,ErrorLocus.Output,ErrorResponse.Retry);
					m_EJService.FireOposEvent(de, this);
					m_DataIO.SetCurrentTransaction(m_CurrentTrans);
					m_bSuspend = true;
					return;
				}
				
				if (m_bCloseDataSourceProvider)
				{
					m_DataIO.CloseCurrentFile();
				}
				((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(m_objPrevCallee);
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
				
				if (m_bAsync)
				{
					// Fired only after every sent record has been acknowledged.
					OutputCompleteEventArgs e = new OutputCompleteEventArgs(m_OutputID);
					m_EJService.FireOposEvent(e, this);
				}
				
				m_bStop = true;
				return;
				
			}

			try
			{
				m_lWaitTransactionTimeout = dataStruct.GetTimeoutTime();

				// Example: with a limit of 3, records 1 to 3 are sent and the count reaches 3;
				// before record 4 the thread waits until the returned ID reaches that of record 3,
				// then the count restarts at 0.
				if (m_iProcessingCount >= m_iMaxProcessingSize)
				{
					WaitTransaction(m_lWaitTransactionTimeout);

					//reset processingcount
					m_iProcessingCount = 0;
				}

				// The condition check and the send happen under the same lock on the printer
				// output object.
				lock (m_OutputToPrinter)
				{
					try
					{
						m_EJService.ConfirmCondition();
					}
					catch (PrinterStateException pse)
					{
						if (!m_bAsync)
						{
							// Extended code 1024 is wrapped as a Failure that keeps 1024; any
							// other code is converted by the service.
							if (pse.GetErrorCodeExtended() == 1024)
							{
								throw new PosControlException(pse.Message, ErrorCode.Failure, 1024, pse);
							}
							else
							{
								throw m_EJService.CreateUPOSException(pse);
							}
						}
						try
						{
							//set the error to confirm the status again 
							if (pse.GetErrorCodeExtended() == 1024)
							{
								throw new PosControlException(pse.Message, ErrorCode.Failure, 1024, pse);
							}
							else
							{
								throw m_EJService.CreateUPOSException(pse);
							}
						}
						catch (PosControlException pose)
						{
							DeviceErrorEventArgs de = new DeviceErrorEventArgs( pose.ErrorCode,
								pose.ErrorCodeExtended,ErrorLocus.Output,ErrorResponse.Retry);
							m_EJService.FireOposEvent(de, this);
							m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
							m_DataIO.SetCurrentTransaction(m_CurrentTrans);
							// In async mode a bad printer condition fires an error event and the
							// worker suspends until it is resumed, then checks the printer again
							// for the same record.
							m_bSuspend = true;
							return;
						}
					}
					
					m_OutputToPrinter.EJOutputToPrinter(dataStruct);
					// Set after the send, so a send that throws does not raise the ID being waited
					// for.
					m_iLastSentProcessID = dataStruct.GetTransmitID();
				}
				
				m_iProcessingCount++;
			}
			catch (PosControlException pose)
			{
				//in case of paper empty save the size of dummy data to be sent 
				int dummyDataSize = m_DataIO.GetDummyDataLength();
				m_EJService.SetSizeDummyDataToSend(dummyDataSize);

				if (!m_bAsync)
				{
					((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse(m_objPrevCallee);
					EJProperties ejp = m_EJService.GetEJProperties();
					ejp.GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				DeviceErrorEventArgs de = new DeviceErrorEventArgs( pose.ErrorCode,
					pose.ErrorCodeExtended,ErrorLocus.Output,ErrorResponse.Retry);
				// The read position is rewound before the event fires, so a handler already sees
				// the record in place for retry.
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_EJService.FireOposEvent(de, this);
				m_bSuspend = true;
			}
		}
		
		protected virtual void WaitTransaction(long timeout)
		{
			// Deadline in milliseconds; for example, a timeout of 30000 at 1,000,000 ms gives an
			// endTime of 1,030,000.
			long endTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + timeout;

			lock(m_objLockLastReturned)
			{
				// The wait ends once the returned ID is at least the last sent ID, so IDs must
				// increase with each send.
				while(m_iLastReturnedID < m_iLastSentProcessID)
				{
					long remaining = endTime - DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
					if (timeout > 0 && remaining <= 0)
					{
						break;
					}
					try
					{
						// A positive timeout waits for the time left; otherwise the raw value goes
						// to Monitor.Wait and no deadline is checked.
						Monitor.Wait(m_objLockLastReturned, timeout > 0 ? (int)remaining : (int)timeout);
					}
					catch (ThreadInterruptedException)
					{
					}
				}
			}

			// Checked after the loop, so running out of time throws extended code 1007 rather than
			// returning quietly.
			if (timeout > 0 && DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond >= endTime)
			{
				throw new PosControlException("It could not complete output within the specified period.", ErrorCode.Failure, 1007, null);
			}
		}
		
		/// <summary>
		/// Called with each returned ID; the pulse wakes the thread waiting in WaitTransaction,
		/// which then checks the ID again.
		/// </summary>
		public virtual void NotifyID(int iID)
		{
			lock(m_objLockLastReturned)
			{
				m_iLastReturnedID = iID;
				Monitor.Pulse(m_objLockLastReturned);
			}
		}

		public virtual void NotifyStateResponse(int iStateType)
		{
		}
	}
}
