/*
 * Runs one print job per ThreadProcess call. It takes the next job from the shared AsyncDataQueue
 * and writes it synchronously through BaseOutputToPrinter, then removes it, resets the queue's
 * processing count and fires OutputComplete. A PosControlException instead becomes a DeviceError
 * event with Retry, after which the thread waits for the error response; this handler does not
 * remove the job. SetInstance must supply the printer, the service and the queue first, and until
 * then ThreadProcess returns at once.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	
	public class AsyncThread : MivolixCommonThread
	{
		protected BaseOutputToPrinter m_OutputToPrinter = null;
		protected BaseAccessToService m_Service = null;
		protected PosPrinter m_EventSource = null;
		protected AsyncDataQueue m_DataQueue = null;
		protected volatile bool m_bImmediateRequest = false;

		public AsyncThread()
		{
		}
		
		public override void  StopThread()
		{
			base.StopThread();
			
			m_OutputToPrinter = null;
			m_Service = null;
			m_EventSource = null;

			if (m_DataQueue != null)
			{
				m_DataQueue.RemoveAll(true);
			}
			m_DataQueue = null;
		}
		
		public virtual void  SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, PosPrinter eventSource, AsyncDataQueue dataQueue)
		{
			m_OutputToPrinter = outputToPrinter;
			m_Service = service;
			m_EventSource = eventSource;
			m_DataQueue = dataQueue;
		}
		
		/// <summary>
		/// With bImmediate it polls every 50 ms until the queue empties, the thread reports
		/// suspended, or lTimeout milliseconds pass. Nothing else can pulse the local lock object,
		/// so each Wait simply times out. Without bImmediate it clears the suspend flag and calls
		/// the base Interrupt.
		/// </summary>
		public virtual void  WaitImmediateRequest(bool bImmediate, long lTimeout)
		{
			m_bImmediateRequest = bImmediate;
			
			if (bImmediate)
			{
				System.Object lockObject = new System.Object();
				long stopTime = ((System.DateTime.Now.Ticks - 621355968000000000) / 10000) + lTimeout;
				
				lock (lockObject)
				{
					while (stopTime >= ((System.DateTime.Now.Ticks - 621355968000000000) / 10000))
					{
						try
						{
							System.Threading.Monitor.Wait(lockObject, TimeSpan.FromMilliseconds(50));
						}
						catch (System.Threading.ThreadInterruptedException)
						{
						}
						
						if (m_DataQueue.IsEmpty())
						{
							return ;
						}
						
						if (m_bSuspendedThread)
						{
							return ;
						}
					}
				}
			}
			else
			{
				m_bSuspend = false;
				Interrupt();
			}
		}
		
		protected override void ThreadProcess()
		{
			if (m_OutputToPrinter == null || m_Service == null || m_DataQueue == null)
			{
				return ;
			}
			
			// While an immediate request is pending, the thread suspends itself instead of taking
			// a job.
			if (m_bImmediateRequest)
			{
				m_bSuspend = true;
				Interrupt();
				return ;
			}
			
			OutputDataStruct outputDataStruct = m_DataQueue.GetOutputDataStruct();
			
			if (outputDataStruct == null)
			{
				return ;
			}
			
			int iOutputID = outputDataStruct.GetOutputID();

			try
			{
				try
				{
					m_OutputToPrinter.OutputToPrinter(outputDataStruct);
				}
				catch (PosControlException pce)
				{
					// Only when the power-reporting capability is 1 is a NoHardware error with
					// extended code 5008 rethrown as Offline with 5009. Every other error reaches
					// the outer handler unchanged.
					if (m_Service.GetConfirmState().GetPrinterCapStruct().GetCapPowerReporting() == 1)
					{
						if (pce.ErrorCode == ErrorCode.NoHardware && pce.ErrorCodeExtended == 5008)
						{
							ErrorCode oErrorCode = ErrorCode.Offline;
							int iErrorCodeExtended = 5009;
							
							throw new PosControlException(pce.InnerException.Message, oErrorCode, iErrorCodeExtended);
						}
						else
						{
							throw pce;
						}
					}
					else
					{
						throw pce;
					}
				}
				
				try
				{
					// Resetting rather than decrementing the count makes the next
					// GetOutputDataStruct start again at index 0. Failures here are swallowed so
					// OutputComplete still fires.
					m_DataQueue.RemoveAt(iOutputID);
					m_DataQueue.ResetProcessingCount();
				}
				catch (Exception)
				{
				}
				
				OutputCompleteEventArgs eventArgs = new OutputCompleteEventArgs(iOutputID);
				m_Service.FireOposEvent(eventArgs);
			}
			catch (PosControlException pce)
			{
				// The station of the first start setting maps 2 to 1, 0 to 2 and 1 to 4, and
				// anything else to 0; two start settings always give 32771.
				int iErrorStation = 0;
				switch (outputDataStruct.GetStartSetting()[0].GetStation())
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
				
				if (outputDataStruct.GetStartSetting().Length == 2)
				{
					iErrorStation = 32771;
				}
				
				// Extended codes 5001 and 5008 give type 3 and all others give 2, so the initial 1
				// is never kept.
				int iErrorType = 1;
				switch (pce.ErrorCodeExtended)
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
				
				m_Service.SetErrorEventInformation(iErrorStation, iErrorType, pce.Message);
				
				DeviceErrorEventArgs eventArgs = new DeviceErrorEventArgs(pce.ErrorCode, pce.ErrorCodeExtended, ErrorLocus.Output, ErrorResponse.Retry);
				m_Service.FireOposEvent(eventArgs);
				m_Service.WaitErrorEventResponse();
			}
		}
	}
}
