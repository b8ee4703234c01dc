using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	
	
	/// <summary>
	/// This class is Thread for asynchronous output.
	/// </summary>
    /// <remarks>
    /// Timeouts during output to the main unit are managed by the class
    /// This thread manages responses from devices and usage status.
    /// Besides, separating the process in spin lock within the COM port is
    /// the reason for status request and usage status notification conflict
    /// when the transmission process takes a long time.
    /// </remarks>
    public class AsyncThread : MivolixCommonThread
    {
		/// <summary>
		/// BaseOutputToPrinter instance
		/// </summary>
		protected BaseOutputToPrinter m_OutputToPrinter;
		/// <summary>
		/// BaseAccessToService instance
		/// </summary>
		protected BaseAccessToService m_Service;
		/// <summary>
		/// PosPrinter instance
		/// </summary>
		protected Microsoft.PointOfService.PosPrinter m_EventSource;
		/// <summary>
		/// AsyncDataQueue instance
		/// </summary>
		protected AsyncDataQueue m_DataQueue;
		/// <summary>
		/// Request of Execute/WaitImmediate method
		/// </summary>
        protected volatile bool m_bImmediateRequest = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public AsyncThread() : base()
		{
			//Do Nothing
		} //end of Constructor
		
		/// <summary>
		/// This method stops the thread.
		/// </summary>
        public override void StopThread()
        {
            // The base thread is stopped first so ThreadProcess no longer runs while the
            // references below are cleared.
            base.StopThread();
            m_OutputToPrinter = null;
            m_Service = null;
            m_EventSource = null;
            if (m_DataQueue != null)
            {
                // Drop every queued entry, including those already sent, so nothing is left
                // waiting once the thread stops.
                m_DataQueue.RemoveAll(true);
            }
            m_DataQueue = null;
        } //end of StopThread
        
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
		public virtual void SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, Microsoft.PointOfService.PosPrinter eventSource, AsyncDataQueue dataQueue)
		{
			this.m_OutputToPrinter = outputToPrinter;
			this.m_Service = service;
			this.m_EventSource = eventSource;
			this.m_DataQueue = dataQueue;
		} //end of method SetInstance
		
		/// <summary>
		/// Wait for the process of the thread to be completed.
		/// </summary>
		/// <param name="bImmediate">
		/// true:  Take into account only the output in the queue of when called by a thread.
		///        (the case of Execute methods etc.)
		/// false: Take into account all the output in the queue of when called by a thread.
		///        (the case of WaitForAllOperations methods etc.)
		/// </param>
		/// <param name="lTimeout">Time-out value (msec)</param>
		public virtual void WaitImmediateRequest(bool bImmediate, long lTimeout)
		{
			// The flag is read by ThreadProcess; when true it suspends itself after its current
			// item instead of taking new data.
			m_bImmediateRequest = bImmediate;
			if (bImmediate)
			{
                object obj = new object();
                // The hour that the wait ends
                long endTime = System.DateTime.Now.Ticks / 10000 + lTimeout;
                lock (obj)
                {
                    // Poll every 50 ms until the queue is empty, the thread reports it is
                    // suspended, or the deadline passes; a timeout just returns without an error.
                    while (endTime >= System.DateTime.Now.Ticks / 10000)
                    {
                        try
                        {
                            // The lock of this instance is temporarily canceled.
                            // Signal.notify -> interrupt
                            System.Threading.Monitor.Wait(obj, 50);
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                            // do nothing
                        }
                        if (m_DataQueue.IsEmpty())
                        {
                            // Processing end of the thread
                            return;
                        }
                        if (m_bSuspendedThread)
                        {
                            // Stop the processing of the thread temporarily.
                            return;
                        }
                    }
                }
			}
			else
			{
				// Make processing of the thread resumes.
                m_bSuspend = false;
                // Resume the worker and interrupt it so a pending wait ends and it rechecks its
                // state.
                Interrupt();
			}
		} //end of method WaitImmediateRequest
		
		/// <summary>
		/// Wait for completion of the asynchronous output.
		/// </summary>
        /// <remarks>
        /// Send the beginning of print job to get the PrintCompleted.
        /// </remarks>
		protected override void ThreadProcess()
		{
			if (m_OutputToPrinter == null || m_Service == null || m_DataQueue == null)
			{
				// Processing end of the thread
				return ;
			}
			// An immediate request is pending, so suspend here rather than start another item.
			if (m_bImmediateRequest)
			{
				// Stop the processing of the thread temporarily.
				m_bSuspend = true;
                Interrupt();
				return ;
			}
			OutputDataStruct outputData = m_DataQueue.GetOutputDataStruct();
			if (outputData == null)
			{
				return ;
			}
			int iOutputID = outputData.GetOutputID();
			
			try
			{
				// Output thread to the printer.
				m_OutputToPrinter.OutputToPrinter(outputData);
				// Removal failures are ignored so that the OutputComplete event is still fired
				// once the data has reached the printer.
				try
				{
					// Remove the data in the queue
					m_DataQueue.RemoveAt(iOutputID);
					// It resets output amount
					m_DataQueue.ResetProcessingCount();
				}
				catch (System.Exception)
				{
					//Do Nothing
				}
				// Dispatch of the OutputComplete event of AsyncMode property of PosPrinter class
				Microsoft.PointOfService.OutputCompleteEventArgs oce = new Microsoft.PointOfService.OutputCompleteEventArgs(iOutputID);
				m_Service.FireOposEvent(oce);
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				// Error handling
                int station = 0;
                // Map the first start setting's station index to the PosPrinter station: 0
                // receipt, 1 slip, 2 journal; any other value leaves 0.
                switch (outputData.GetStartSetting()[0].GetStation())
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
				// Two start settings mean the job covers both receipt and journal, overriding the
				// single-station mapping.
				if (outputData.GetStartSetting().Length == 2)
				{
					station = (int)Microsoft.PointOfService.PrinterStation.TwoReceiptJournal;
				}
                // Extended codes 5001 and 5008 give response 3 to SetErrorEventInformation, every
                // other code gives 2; the initial 1 is always overwritten.
                int errorResponse = 1;
                switch (e.ErrorCodeExtended)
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
				m_Service.SetErrorEventInformation(station, errorResponse, e.Message);
				// The DeviceErrorEvent always proposes Retry; the thread then blocks until the
				// application answers it.
				Microsoft.PointOfService.DeviceErrorEventArgs dee = new Microsoft.PointOfService.DeviceErrorEventArgs(e.ErrorCode, e.ErrorCodeExtended, Microsoft.PointOfService.ErrorLocus.Output, Microsoft.PointOfService.ErrorResponse.Retry);
				m_Service.FireOposEvent(dee);
				// Wait for response of the error
				m_Service.WaitErrorEventResponse();
			}
		} //end of method ThreadProcess
	} //end of class AsyncThread
}
