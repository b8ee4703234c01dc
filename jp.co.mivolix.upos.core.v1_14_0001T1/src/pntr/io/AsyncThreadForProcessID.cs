using System;
using System.Collections;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	
	
	/// <summary>
	/// This class is Thread for asynchronous output.
	/// </summary>
    /// <remarks>
    /// Differences between the 'AyncThread' and 'AsyncThreadForProcessID' is below.
    /// 
    /// [AyncThread]
    ///     Output to printer
    ///         Clear Buffer depends on Async setting.
    ///     Print completion
    ///         Wait
    ///     Wait print completion
    ///         Loop.
    ///        
    /// [AsyncThreadForProcessID]         
    ///     Output to printer
    ///         Clear Buffer depends on response from printer.
    ///     Print completion
    ///         Don't wait.
    ///     Wait print completion
    ///         Only once.    
    /// </remarks>
    public class AsyncThreadForProcessID : AsyncThread, BaseOutputResponse
    {
		/// <summary>
		/// "Processed data" list
		/// </summary>
		protected System.Collections.ArrayList m_vProcessingData = new System.Collections.ArrayList(0);
		
		/// <summary>
		/// Constructor
		/// </summary>
		public AsyncThreadForProcessID()
		{
			//Do Nothing
		} //end of Constructor

		/// <summary>
		/// This method passes BaseOutputToPrinter, BaseAccessToService, PosPrinter, and AsyncDataQueue.
		/// </summary>
		/// <param name="outputToPrinter">BaseOutputToPrinter instance
		/// </param>
		/// <param name="service">BaseAccessToService instance
		/// </param>
		/// <param name="eventSource">PosPrinter instance
		/// </param>
		/// <param name="dataQueue">AsyncDataQueue instance
		/// </param>
		public override void SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, Microsoft.PointOfService.PosPrinter eventSource, AsyncDataQueue dataQueue)
		{
			this.m_OutputToPrinter = outputToPrinter;
			this.m_Service = service;
			this.m_EventSource = eventSource;
			this.m_DataQueue = dataQueue;
			// Wait in 25 ms steps until the printer has no response handler or already has one of
			// this class, so a handler of another type is never replaced.
			while (this.m_OutputToPrinter != null && ((BaseOutputToPrinterForID) this.m_OutputToPrinter).GetOutputResponse() != null && !(((BaseOutputToPrinterForID) this.m_OutputToPrinter).GetOutputResponse() is AsyncThreadForProcessID))
			{
				try
				{
					System.Threading.Thread.Sleep(25);
				}
				catch (System.Threading.ThreadInterruptedException)
				{
					//do nothing
				}
			}            
			((BaseOutputToPrinterForID) this.m_OutputToPrinter).SetOutputResponse(this);
		}
		
		/// <summary>
		/// Wait for the process of the thread to be completed.
		/// </summary>
        /// <remarks>
        /// Send the beginning of print job to get the PrintCompleted.
        /// Notify
        /// </remarks>
		protected override void ThreadProcess()
		{
			if (m_OutputToPrinter == null || m_Service == null || m_DataQueue == null)
			{
				// Processing end of the thread
				return ;
			}
			OutputDataStruct outputData = null;
			
			// When the in-flight limit is reached, or every queued entry has been handed out, wait
			// for printing to finish instead of sending more.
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
				// Stop the processing of the thread temporarily.
				m_bSuspend = true;
                Interrupt();
				return ;
			}
			
			outputData = m_DataQueue.GetOutputDataStruct();
			if (outputData == null)
			{
				return ;
			}
			int iOutputID = outputData.GetOutputID();
			
			try
			{
                // Type 2 makes OutputToPrinter append a response command so the printer reports
                // when this transmission ID is printed.
                outputData.SetTransmitType(2);
				((BaseOutputToPrinterForID) m_OutputToPrinter).AsyncOutputToPrinter(outputData);
				
				// Keep the data related to the data handled as long as the response.
				lock (m_vProcessingData)
				{
					AsyncThreadForProcessID.ProcessingDataStruct pData = new ProcessingDataStruct(this);
					pData.SetOutputID(iOutputID); // OutputID
					pData.SetStationIndex(outputData.GetStationIndex()); // 送信対象
					pData.SetTransmitID(outputData.GetTransmitID()); // 送信ID
					// Will spread to future work
					pData.SetTimeoutTime(outputData.GetTimeoutTime()); // time-out value
					m_vProcessingData.Add(pData);
					// Check once, with a zero timeout, whether this job is already printed;
					// otherwise it stays in m_vProcessingData until NotifyID or a later wait
					// removes it.
					WaitTransaction(outputData.GetStationIndex(), iOutputID, outputData.GetTransmitID(), 0);
				} // lock (m_vProcessingData)
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				// Error handling
				int[] stationIndex = outputData.GetStationIndex();
				lock (m_vProcessingData)
				{
					// Lock order is m_vProcessingData then m_DataQueue, as in WaitTransaction and
					// NotifyID; keep it to avoid deadlock.
					lock (m_DataQueue)
					{
						// Because the update of the state
						if (m_vProcessingData.Count > 0 && e.ErrorCodeExtended == 1005)
						{
							// Cancel the error
							m_DataQueue.DecrementProcessingCount();
							return ;
						}
						
						if (m_vProcessingData.Count > 0)
						{
							// Report the error against the oldest in-flight job, as that is the
							// one the printer was working on.
							stationIndex = ((AsyncThreadForProcessID.ProcessingDataStruct) m_vProcessingData[0]).GetStationIndex();
						}
						
						// Zeroization of the queue data handling
						
						m_DataQueue.ResetProcessingCount();
						// After an error every in-flight record is dropped and the queue's sent
						// count reset, so all unfinished entries are sent again.
						m_vProcessingData.RemoveRange(0, m_vProcessingData.Count);
						m_Service.GetConfirmState().SetPrinting(false);
					} // lock (m_DataQueue)
				} // lock (m_vProcessingData)

				FireErrorEvent(stationIndex, e);
			}
		} //end of method ThreadProcess
		
		/// <summary>
		/// Waiting for the transaction
		/// </summary>
        /// <remarks>
        /// 1. Wait for print completion
        /// 2. Wait for the received from the printer
        /// 3. Judges the responsiveness of the device by waiting.
        /// </remarks>
		protected virtual void  WaitTransaction()
		{
			// Variable that fire the event
			int[] stationIndex = null;
			bool bFireEvent = false;
			
			// Removal of the processed data that has been output from the sent data buffer or sent data.
			lock (m_vProcessingData)
			{
				if (m_vProcessingData.Count > 0)
				{
					// Only the oldest in-flight job is awaited with its full timeout; later jobs
					// are then checked with zero timeout because they print after it.
					AsyncThreadForProcessID.ProcessingDataStruct pData = (AsyncThreadForProcessID.ProcessingDataStruct) m_vProcessingData[0];
					int iOutputID = pData.GetOutputID();
					int iTransmitID = pData.GetTransmitID();
					long lTimeoutTime = pData.GetTimeoutTime();
					stationIndex = pData.GetStationIndex();
					
					// Wait until the end of the first send data does come.
					if (((BaseOutputToPrinterForID) m_OutputToPrinter).WaitPrinted(stationIndex, iTransmitID, lTimeoutTime))
					{
						// Drain later jobs that are already printed, stopping at the first one
						// that is not.
						while (m_vProcessingData.Count > 0)
						{
							AsyncThreadForProcessID.ProcessingDataStruct pData2 = (AsyncThreadForProcessID.ProcessingDataStruct) m_vProcessingData[0];
							iOutputID = pData2.GetOutputID(); // OutputID
							iTransmitID = pData2.GetTransmitID(); // transmission ID
							stationIndex = pData2.GetStationIndex(); // transmission target
							// Wait for a timeout
							// should be taken into account network delay
							if (! WaitTransaction(stationIndex, iOutputID, iTransmitID, 0))
							{
								// End of processing
								break;
							}
						}
					} // if ((m_OutputToPrinter).WaitPrinted(iStationIndex, iTransmitID, lTimeoutTime)) {
					
					// Whether the time-out occurred.
					else
					{
						// Zeroization of the data to which the output has been requested
						m_vProcessingData.RemoveRange(0, m_vProcessingData.Count);
						// Zeroization of the queue data handling
						m_Service.GetConfirmState().SetPrinting(false);
						// On timeout all in-flight records are discarded and the queue's sent
						// count reset, so the remaining entries are resent after the error event.
						lock (m_DataQueue)
						{
							m_DataQueue.ResetProcessingCount();
						}

						bFireEvent = true;
					}
				}
			}

			// Event issue
			if (bFireEvent)
			{
				// The error event is fired outside the m_vProcessingData lock because
				// FireErrorEvent blocks until the application responds.
				Microsoft.PointOfService.PosControlException ex = ((BaseOutputToPrinterForID) m_OutputToPrinter).GetError(stationIndex);
				FireErrorEvent(stationIndex, ex);
			}

		} //end of method WaitTransaction
		
		/// <summary>
		/// Waiting for the transaction
		/// </summary>
		/// <param name="aiStationIndex">Sending and target</param>
		/// <param name="iOutputID">OutputID</param>
		/// <param name="iTransmitID">Send ID</param>
		/// <param name="lTimeout">Time-out value</param>
		/// <returns>Whether it was waiting</returns>
		protected virtual bool WaitTransaction(int[] aiStationIndex, int iOutputID, int iTransmitID, long lTimeout)
		{
			bool bEndState = ((BaseOutputToPrinterForID) m_OutputToPrinter).WaitPrinted(aiStationIndex, iTransmitID, lTimeout);

			if (bEndState)
			{
				lock (m_vProcessingData)
				{
					lock (m_DataQueue)
					{
						// Because of the timeout state, the data update to be processed.
						if (m_vProcessingData.Count > 0 && iTransmitID == ((AsyncThreadForProcessID.ProcessingDataStruct) m_vProcessingData[0]).GetTransmitID())
						{
							// Processing data removed
							m_vProcessingData.RemoveAt(0); // Remove the first send data
                            // Uptdate Queue
							m_DataQueue.RemoveAt(iOutputID);
							// Removing the entry shifts the queue down by one, so the sent count
							// drops with it to keep pointing at the next unsent entry.
							m_DataQueue.DecrementProcessingCount();
							// Firing
							FireOutputCompleteEvent(iOutputID);
						}
                        // Init flag
						if (m_vProcessingData.Count == 0)
						{
							m_Service.GetConfirmState().SetPrinting(false);
						}
					}
				}
			} // if (bEndState) {

			return bEndState;
		}

		/// <summary>
		/// Firing the OutputCompleteEvent.
		/// </summary>
		/// <param name="iOutputID">OutputID</param>
		protected virtual void FireOutputCompleteEvent(int iOutputID)
		{
			// Dispatch of the OutputComplete event of AsyncMode property of PosPrinter class
			Microsoft.PointOfService.OutputCompleteEventArgs oce = new Microsoft.PointOfService.OutputCompleteEventArgs(iOutputID);
			m_Service.FireOposEvent(oce);
		} // FireOutputCompleteEvent

		/// <summary>
		/// Firing the ErrorEvent.
		/// </summary>
		/// <param name="aiStationIndex">Sending and target</param>
		/// <param name="ex">Exception</param>
		protected virtual void FireErrorEvent(int[] aiStationIndex, Microsoft.PointOfService.PosControlException ex)
		{
			int station = 0;
            // Station indexes map 0 receipt, 1 slip, 2 journal; two indexes mean receipt and
            // journal together. An empty array throws here.
            switch (aiStationIndex[0])
            {
                case 2:
                    station = (int)Microsoft.PointOfService.PrinterStation.Journal;
                    break;

                case 0:
                    station = (int)Microsoft.PointOfService.PrinterStation.Receipt;
                    break;

                case 1:
                    station = (int)Microsoft.PointOfService.PrinterStation.Slip;
                    break;

            }
			if (aiStationIndex.Length == 2)
			{
				station = (int)Microsoft.PointOfService.PrinterStation.TwoReceiptJournal;
			}
            // Extended codes 5001 and 5008 give response 3, all others 2.
            int errorResponse = 1;
            switch (ex.ErrorCodeExtended)
            {
                case 5001:
                    errorResponse = 3;
                    break;
                case 5008:
                    errorResponse = 3;
                    break;
                default:
                    errorResponse = 2;
                    break;
            }
			m_Service.SetErrorEventInformation(station, errorResponse, ex.Message);
			Microsoft.PointOfService.DeviceErrorEventArgs dee = new Microsoft.PointOfService.DeviceErrorEventArgs(ex.ErrorCode, ex.ErrorCodeExtended, Microsoft.PointOfService.ErrorLocus.Output, Microsoft.PointOfService.ErrorResponse.Retry);
			m_Service.FireOposEvent(dee);
			// Wait for response of the error
			m_Service.WaitErrorEventResponse();
		} // FireErrorEvent

		/// <summary>
		/// This method is called when the ID is acquired.
		/// For printing notice
		/// </summary>
		/// <param name="iID">Response ID obtained</param>
		public virtual void  NotifyID(int iID)
		{
			lock (m_vProcessingData)
			{
				// A notification can arrive after StopThread cleared the queue; it is then
				// ignored.
				if (m_DataQueue == null)
				{
					return ;
				}
				lock (m_DataQueue)
				{
					// There is data being printed
					if (m_vProcessingData.Count > 0)
					{
						AsyncThreadForProcessID.ProcessingDataStruct pData = (AsyncThreadForProcessID.ProcessingDataStruct) m_vProcessingData[0];
						int iOutputID = pData.GetOutputID(); // OutputID
						int iTransmitID = pData.GetTransmitID(); // transmission ID
						
						// Process if the data match
						while (m_vProcessingData.Count > 0)
						{
							// Transmission IDs rise in send order, so a printed ID also completes
							// every older job; e.g. ID 7 completes jobs sent as 5, 6 and 7 but not
							// 8.
							if (iID < iTransmitID)
							{
								break;
							}
							
							m_vProcessingData.RemoveAt(0); // Remove the first send data
							m_DataQueue.RemoveAt(iOutputID); // Remove the data in the queue
							// Update the processed volume
							m_DataQueue.DecrementProcessingCount();
							
							// Dispatch of the OutputComplete event of AsyncMode property of PosPrinter
							// class
                            FireOutputCompleteEvent(iOutputID);
							
							if (m_vProcessingData.Count == 0)
							{
								break;
							}
							AsyncThreadForProcessID.ProcessingDataStruct pData2 = (AsyncThreadForProcessID.ProcessingDataStruct) m_vProcessingData[0];
							iOutputID = pData2.GetOutputID(); // OutputID
							iTransmitID = pData2.GetTransmitID(); // transmission ID
						}
                        if (m_vProcessingData.Count == 0)
                        {
                            m_Service.GetConfirmState().SetPrinting(false);
                        }
					} // if (m_vProcessingData.Count() > 0) {
				} // lock (m_DataQueue) {
			} // lock (m_vProcessingData) {
		} //end of method NotifyID
		
		/// <summary>
		/// This method is called if the differential response was given.
		/// </summary>
		/// <param name="iStateType">State type of notice</param>
		public virtual void  NotifyStateResponse(int iStateType)
		{
			// not supportted respon yet.
		} //end of method NotifyStateResponse

		/// <summary>
		/// Wait for the response of the transmission ID (fixed buffer)
		/// </summary>
		public class ProcessingDataStruct
		{
			/// <summary>
			/// 出力ID (出力用)
			/// </summary>
			private int m_iOutputID;

			/// <summary>
			/// 送信ID (受信用)
			/// </summary>
			private int m_iTransmitID;

			/// <summary>
			/// 送信対象
			/// </summary>
			private int[] m_aiStationIndex;

			/// <summary>
			/// タイムアウト値
			/// </summary>
			private long m_lTimeoutTime;
			private AsyncThreadForProcessID enclosingInstance;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enclosingInstance">Enclosing instance</param>
			public ProcessingDataStruct(AsyncThreadForProcessID enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			/// <summary>
			/// 出力IDの取得
			/// </summary>
			/// <returns>出力ID</returns>
			public virtual int GetOutputID()
			{
				return m_iOutputID;
			} //end of method GetOutputID
			
			/// <summary>
			/// 出力IDの設定
			/// </summary>
			/// <param name="iOutputID">出力ID</param>
            public virtual void SetOutputID(int iOutputID)
            {
                m_iOutputID = iOutputID;
            } //end of method SetOutputID

			/// <summary>
			/// 送信IDの取得
			/// </summary>
			/// <returns>送信ID</returns>
			public virtual int GetTransmitID()
			{
				return m_iTransmitID;
			} //end of method GetTransmitID

			/// <summary>
			/// 送信IDの設定
			/// </summary>
            /// <param name="iTransmitID">送信ID</param>
            public virtual void SetTransmitID(int iTransmitID)
            {
                m_iTransmitID = iTransmitID;
            } //end of method SetTransmitID

			/// <summary>
			/// 送信対象の取得
			/// </summary>
			/// <returns>送信対象</returns>
			public virtual int[] GetStationIndex()
			{
				return m_aiStationIndex;
			} //end of method GetStationIndex

			/// <summary>
			/// 送信対象の設定
			/// </summary>
			/// <param name="aiStationIndex">送信対象</param>
            public virtual void SetStationIndex(int[] aiStationIndex)
            {
                m_aiStationIndex = aiStationIndex;
            } //end of method SetStationIndex

			/// <summary>
			/// タイムアウト値の取得
			/// </summary>
			/// <returns>タイムアウト値</returns>
			public virtual long GetTimeoutTime()
			{
				return m_lTimeoutTime;
			} //end of method GetTimeoutTime

			/// <summary>
			/// タイムアウト値の設定
			/// </summary>
			/// <param name="lTimeoutTime">タイムアウト値</param>
            public virtual void SetTimeoutTime(long lTimeoutTime)
            {
                m_lTimeoutTime = lTimeoutTime;
            } //end of method SetTimeoutTime

            /// <summary>
            /// Acquire the enclosing instance.
            /// </summary>
            /// <returns>Enclosing instance</returns>
            public AsyncThreadForProcessID GetEnclosing_Instance()
            {
                return enclosingInstance;
            }
        }
    } //end of class AsyncThreadForProcessID
}
