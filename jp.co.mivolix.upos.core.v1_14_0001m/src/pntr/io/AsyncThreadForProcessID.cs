/*
 * Pipelines print jobs instead of waiting for each one. ThreadProcess sends a job with transmit
 * type 2 through AsyncOutputToPrinter and records its output ID, transmit ID, stations and timeout
 * in m_vProcessingData, a list of in-flight jobs in send order. Jobs complete from the head of
 * that list, either when WaitTransaction sees WaitPrinted succeed or when the printer side calls
 * NotifyID. Each completion removes the record and the queued job, decrements the processing count
 * and fires OutputComplete. Whenever both locks are held, m_vProcessingData is taken before
 * m_DataQueue.
 */
using System;
using System.Windows.Forms;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	
	public class AsyncThreadForProcessID : AsyncThread, BaseOutputResponse
	{
		protected System.Collections.ArrayList m_vProcessingData = new System.Collections.ArrayList(0);

		public AsyncThreadForProcessID()
		{
		}
		
		/// <summary>
		/// Sleeps in 25 ms steps until the printer has no response handler or one of this type,
		/// then registers this object so that NotifyID calls reach it. The printer must be a
		/// BaseOutputToPrinterForID, or the cast throws.
		/// </summary>
		public override void  SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, PosPrinter eventSource, AsyncDataQueue dataQueue)
		{
			m_OutputToPrinter = outputToPrinter;
			m_Service = service;
			m_EventSource = eventSource;
			m_DataQueue = dataQueue;
			
			while (m_OutputToPrinter != null)
			{
				BaseOutputResponse response = ((BaseOutputToPrinterForID) m_OutputToPrinter).GetOutputResponse();
				
				if (response == null || response is AsyncThreadForProcessID)
				{
					break;
				}
				try
				{
					System.Threading.Thread.Sleep(new System.TimeSpan((System.Int64) 10000 * 25));
				}
				catch (System.Threading.ThreadInterruptedException)
				{
				}
			}
			
			((BaseOutputToPrinterForID) m_OutputToPrinter).SetOutputResponse(this);
		}
		
		protected override void  ThreadProcess()
		{
			if (m_OutputToPrinter == null || m_Service == null || m_DataQueue == null)
			{
				return ;
			}
			
			OutputDataStruct outputDataStruct = null;
			
			// Sends nothing new when the in-flight list has reached the queue's limit, or when
			// every queued job has already been handed out. For example, limit 3 with 3 jobs in
			// flight goes to WaitTransaction, which completes the oldest first.
			if (m_DataQueue.GetMaxProcessingSize() == m_vProcessingData.Count || (m_DataQueue.GetSize() != 0 && m_DataQueue.GetSize() == m_DataQueue.GetProcessingCount()))
			{
				WaitTransaction();
				return ;
			}
			
			if (m_bSuspend)
			{
				return ;
			}
			if (m_bImmediateRequest)
			{
				m_bSuspend = true;
				Interrupt();
				return ;
			}

			outputDataStruct = m_DataQueue.GetOutputDataStruct();
			
			if (outputDataStruct == null)
			{
				return ;
			}
			
			int iOutputID = outputDataStruct.GetOutputID();
			
			try
			{
				outputDataStruct.SetTransmitType(2);
				((BaseOutputToPrinterForID) m_OutputToPrinter).AsyncOutputToPrinter(outputDataStruct);
				
				// The record is added before a zero-timeout check, so a job that has already
				// printed completes at once.
				lock (m_vProcessingData)
				{
					ProcessingDataStruct data = new ProcessingDataStruct(this);
					data.SetOutputID(iOutputID);
					data.SetStationIndex(outputDataStruct.GetStationIndex());
					data.SetTransmitID(outputDataStruct.GetTransmitID());
					data.SetTimeoutTime(outputDataStruct.GetTimeoutTime());
					m_vProcessingData.Add(data);
					WaitTransaction(outputDataStruct.GetStationIndex(), iOutputID, outputDataStruct.GetTransmitID(), 0);
				}
			}
			catch (PosControlException pce)
			{
				int[] aiErrStationIndex = outputDataStruct.GetStationIndex();
				lock (m_vProcessingData)
				{
					lock (m_DataQueue)
					{
						// With jobs in flight, extended code 1005 only gives the handed-out job
						// back to the queue and raises no event. Any other error is reported
						// against the oldest in-flight job's stations. All records are then
						// dropped and the count is reset, so queued jobs are sent again from the
						// head, and the event fires after both locks are released.
						if (m_vProcessingData.Count > 0 && pce.ErrorCodeExtended == 1005)
						{
							// 2005.01.21 Data lost countermeasures. 
							m_DataQueue.DecrementProcessingCount();
							return ;
						}
						else
						{
							if (m_vProcessingData.Count > 0)
							{
								aiErrStationIndex = ((ProcessingDataStruct) m_vProcessingData[0]).GetStationIndex();
							}
						}
						
						m_DataQueue.ResetProcessingCount();
						m_vProcessingData.RemoveRange(0, m_vProcessingData.Count);
					}
				}
				FireErrorEvent(aiErrStationIndex, pce);
			}
		}
		
		/// <summary>
		/// Waits up to the oldest in-flight job's own timeout. On success it drains later jobs with
		/// zero-timeout checks until one has not yet printed. On timeout it drops all records and
		/// resets the count so the jobs are handed out again. It then fires the printer's error for
		/// those stations after leaving the lock, so the wait for the error response holds no lock.
		/// </summary>
		protected virtual void  WaitTransaction()
		{
			int[] aiErrStationIndex = null;
			bool bErrFlag = false;
			
			lock (m_vProcessingData)
			{
				if (m_vProcessingData.Count > 0)
				{
					ProcessingDataStruct data = (ProcessingDataStruct) m_vProcessingData[0];
					int iOutputID = data.GetOutputID();
					int iTransmitID = data.GetTransmitID();
					long lTimeout = data.GetTimeoutTime();
					aiErrStationIndex = data.GetStationIndex();
					if (((BaseOutputToPrinterForID) m_OutputToPrinter).WaitPrinted(aiErrStationIndex, iTransmitID, lTimeout))
					{
						while (m_vProcessingData.Count > 0)
						{
							data = (ProcessingDataStruct) m_vProcessingData[0];
							iOutputID = data.GetOutputID();
							iTransmitID = data.GetTransmitID();
							aiErrStationIndex = data.GetStationIndex();
							if (!WaitTransaction(aiErrStationIndex, iOutputID, iTransmitID, 0))
							{
								break;
							}
						}
					}
					else
					{
						bErrFlag = true;
						m_vProcessingData.RemoveRange(0, m_vProcessingData.Count);
						lock (m_DataQueue)
						{
							m_DataQueue.ResetProcessingCount();
						}
					}
				}
			}
			
			if (bErrFlag)
			{
				PosControlException pce = ((BaseOutputToPrinterForID) m_OutputToPrinter).GetError(aiErrStationIndex);
				FireErrorEvent(aiErrStationIndex, pce);
			}
		}
		
		/// <summary>
		/// Removes the head record only when its transmit ID matches, since NotifyID may already
		/// have completed that job. The return value is WaitPrinted's result either way, and the
		/// caller's drain loop stops on false.
		/// </summary>
		protected virtual bool WaitTransaction(int[] aiStationIndex, int iOutputID, int iTransmitID, long lTimeout)
		{
			bool bRet = ((BaseOutputToPrinterForID) m_OutputToPrinter).WaitPrinted(aiStationIndex, iTransmitID, lTimeout);
			if (bRet)
			{
				lock (m_vProcessingData)
				{
					lock (m_DataQueue)
					{
						if (m_vProcessingData.Count > 0)
						{
							if (iTransmitID == ((ProcessingDataStruct) m_vProcessingData[0]).GetTransmitID())
							{
								m_vProcessingData.RemoveAt(0);
								m_DataQueue.RemoveAt(iOutputID);
								m_DataQueue.DecrementProcessingCount();
								FireOutputCompleteEvent(iOutputID);
							}
						}
					}
				}
			}
			return bRet;
		}
		
		protected virtual void  FireOutputCompleteEvent(int iOutputID)
		{
			OutputCompleteEventArgs eventArgs = new OutputCompleteEventArgs(iOutputID);
			m_Service.FireOposEvent(eventArgs);
		}
		
		protected virtual void  FireErrorEvent(int[] aiStationIndex, PosControlException ex)
		{
			int iErrorStation = 0;
			
			// Uses the same mapping as AsyncThread: a first station index of 2, 0 or 1 gives 1, 2
			// or 4, and two indices give 32771. Extended 5001 and 5008 give type 3, and all others
			// give 2. aiStationIndex needs at least one entry.
			switch (aiStationIndex[0])
			{
				
				case 2: 
					iErrorStation = 1;
					break;
				
				case 0: 
					iErrorStation = 2;
					break;
				
				case 1: 
					iErrorStation = 4;
					break;
			}
			
			if (aiStationIndex.Length == 2)
			{
				iErrorStation = 32771;
			}
			
			int iErrorType = 1;
			switch (ex.ErrorCodeExtended)
			{
				
				case 5001: 
					iErrorType = 3;
					break;
				
				case 5008: 
					iErrorType = 3;
					break;
				
				default: 
					iErrorType = 2;
					break;
				
			}
			
			m_Service.SetErrorEventInformation(iErrorStation, iErrorType, ex.Message);
			
			DeviceErrorEventArgs eventArgs = new DeviceErrorEventArgs(ex.ErrorCode, ex.ErrorCodeExtended, ErrorLocus.Output, ErrorResponse.Retry);
			m_Service.FireOposEvent(eventArgs);
			m_Service.WaitErrorEventResponse();
		}
		
		/// <summary>
		/// Completes every in-flight job from the head whose transmit ID is at most iID, stopping
		/// at the first larger one. For example, in-flight IDs 4, 5 and 6 with iID 5 completes 4
		/// and 5 and leaves 6. It returns at once when no queue is set, as before SetInstance or
		/// after StopThread.
		/// </summary>
		public virtual void  NotifyID(int iID)
		{
			lock (m_vProcessingData)
			{
				if (m_DataQueue == null)
				{
					return ;
				}
				lock (m_DataQueue)
				{
					if (m_vProcessingData.Count > 0)
					{
						ProcessingDataStruct data = (ProcessingDataStruct) m_vProcessingData[0];
						int iOutputID = data.GetOutputID();
						int iTransmitID = data.GetTransmitID();
						while (m_vProcessingData.Count > 0)
						{
							if (iID < iTransmitID)
							{
								break;
							}
							m_vProcessingData.RemoveAt(0);
							m_DataQueue.RemoveAt(iOutputID);
							m_DataQueue.DecrementProcessingCount();
							FireOutputCompleteEvent(iOutputID);
							
							if (m_vProcessingData.Count == 0)
							{
								return ;
							}
							
							data = (ProcessingDataStruct) m_vProcessingData[0];
							iOutputID = data.GetOutputID();
							iTransmitID = data.GetTransmitID();
						}
					}
					return ;
				}
			}
		}
		
		/// <summary>
		/// State notifications are ignored.
		/// </summary>
		public virtual void  NotifyStateResponse(int iStateType)
		{
		}
		
		/// <summary>
		/// Plain record of one in-flight job; the enclosing-instance reference is only stored and
		/// returned.
		/// </summary>
		public class ProcessingDataStruct
		{
			public AsyncThreadForProcessID GetEnclosing_Instance()
			{
				return enclosingInstance;
			}
			private int m_iOutputID;
			private int m_iTransmitID;
			private int[] m_aiStationIndex = null;
			private long m_lTimeoutTime;
			private AsyncThreadForProcessID enclosingInstance;
			
			public ProcessingDataStruct(AsyncThreadForProcessID enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			public virtual int GetOutputID()
			{
				return m_iOutputID;
			}
			
			public virtual void  SetOutputID(int iOutputID)
			{
				m_iOutputID = iOutputID;
			}
			
			public virtual int GetTransmitID()
			{
				return m_iTransmitID;
			}
			
			public virtual void  SetTransmitID(int iTransmitID)
			{
				m_iTransmitID = iTransmitID;
			}
			
			public virtual int[] GetStationIndex()
			{
				return m_aiStationIndex;
			}
			
			public virtual void  SetStationIndex(int[] aiStationIndex)
			{
				m_aiStationIndex = aiStationIndex;
			}
			
			public virtual long GetTimeoutTime()
			{
				return m_lTimeoutTime;
			}
			
			public virtual void  SetTimeoutTime(long lTimeoutTime)
			{
				m_lTimeoutTime = lTimeoutTime;
			}
		}
	}
}
