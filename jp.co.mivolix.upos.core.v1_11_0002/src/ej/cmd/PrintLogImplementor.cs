/*
 * Prints stored electronic journal transactions one at a time, either synchronously or on a
 * background thread. SetInstance must be called first, then SetAsync; Start is refused unless
 * async mode is set. Each ThreadProcess call reads one transaction under a lock on the data
 * provider, then sends it to the printer under a lock on the printer object, and updates the
 * shared printing-from-file state. When there is no more data the run stops, and in async mode an
 * OutputComplete event is fired. On failure, sync mode rethrows, while async mode fires a
 * DeviceError event, rewinds the provider to the failed transaction and suspends so that a resume
 * retries it.
 */
using System;
using jp.co.mivolix.upos.core.v1_11_0002.ej.state;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace  jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
	
	public class PrintLogImplementor:MivolixCommonThread
	{
		protected DataSourceProvider m_DataIO;
		protected AccessToEJService m_EJService;
		protected LogDataPrinter m_OutputToPrinter;
		/// <summary>
		/// Set only by SetInstance; SetAsync and ThreadProcess throw ERR_ILLEGAL while it is false.
		/// </summary>
		protected bool m_IsInit;
		protected bool m_bAsync;
		protected int m_OutputID;
		/// <summary>
		/// Offset of the transaction being printed, read before each read so that a failure can
		/// rewind the provider to it.
		/// </summary>
		protected long m_CurrentTrans;
		/// <summary>
		/// When true, the provider's current file is closed once all data has been read.
		/// </summary>
		protected bool m_bCloseDataSourceProvider;
		
		/// <summary>
		/// Stores the collaborators and marks the object initialized; it must come before SetAsync
		/// or any processing.
		/// </summary>
		public virtual void  SetInstance(DataSourceProvider DataIO,AccessToEJService ejService, LogDataPrinter outputToPrinter,bool bCloseDataSourceProvider)
		{
			
			m_DataIO=DataIO;
			m_EJService=ejService;
			m_OutputToPrinter=outputToPrinter;
			m_IsInit=true;
			m_bCloseDataSourceProvider=bCloseDataSourceProvider;
		}
		/// <summary>
		/// The output ID is kept only in async mode, where it tags the final OutputComplete event;
		/// sync mode instead zeroes the inherited sleep timeout.
		/// </summary>
		public virtual void  SetAsync(bool Async,int OutputID)
		{
			if(m_IsInit==false)
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Thread not initialized");
			m_bAsync=Async;
			if(Async==true)
				m_OutputID=OutputID;
			else
				m_lSleepTimeout=0;
		}
		
		/// <summary>
		/// Only async mode may run on its own thread.
		/// </summary>
		public override void  Start()
		{
			if(m_bAsync==false)
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Cannot start thread in Sync Mode");
			base.Start();
		}
		
		
		//-----------------------------------------------------------------------------
		public override void  Run()
		{
			// Marks printing busy at entry; in async mode the EJ's overall state is also pushed to
			// the common state.
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
			if(m_bAsync==true)
			{
				int iState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iState);
			}
			// Clears both flags so that a stop or suspend left over from an earlier run cannot end
			// or pause this one at once.
			m_bStop=false;
			m_bSuspend=false;
			while (m_bStop == false)
			{
                // While suspended, the loop waits on this object in one-second steps, so it can
                // notice a resume or stop without busy spinning; an exception thrown by the wait
                // is swallowed.
                if (m_bSuspend == true)
                {
                    try
                    {
                        lock (this)
                        {
                            m_bSuspendedThread = true;
                            System.Threading.Monitor.Wait(this, 1000);
                        }//lock (this)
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
                        // Only thread interrupts are caught here, so an exception that
                        // ThreadProcess rethrows in sync mode leaves Run and reaches its caller.
                        ThreadProcess();
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                }
			}//while
		}

        //-----------------------------------------------------------------------------
        public override void ResumeThread()
        {
            // Resuming restores the busy state, the same way Run does at entry.
            base.ResumeThread();
            m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
            if (m_bAsync == true)
            {
                int iState = m_EJService.GetEJProperties().GetState();
                m_EJService.SetCommonState(iState);
            }
        }

        //-----------------------------------------------------------------------------
        public override void SuspendThread()
        {
            // The state is changed before the inherited suspend takes effect.
            m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_SUSPENDED);
            base.SuspendThread();
        }

        //-----------------------------------------------------------------------------
        public override void  StopThread()
        {
            // The idle state is set first, so it is recorded even when the inherited stop throws,
            // and that exception is swallowed.
            m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
            try
            {
                base.StopThread();
            }
            catch
            {
            }
        }
            
        //-----------------------------------------------------------------------------
        public override bool IsAlive()
		{
			// Reports false before any thread exists instead of asking the base class.
			if(m_objThread==null)return false;
			return base.IsAlive();
		}

        //-----------------------------------------------------------------------------
        protected override void  ThreadProcess()
		{
			// Guards direct calls, since sync mode can reach this method without going through
			// SetAsync.
			if(m_IsInit==false)
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Thread not initialized");
			// A suspend can be requested between loop passes; the method then interrupts and reads
			// nothing.
			if(m_bSuspend==true)
			{
				Interrupt();
				return ;
			}
			OutputDataStruct outData;
			//First Read the nxt Transactn data
			
			try
			{
				// Taking the position and reading under one lock keeps m_CurrentTrans matched to
				// the data that was read.
				lock(m_DataIO)
				{
					m_CurrentTrans=m_DataIO.GetCurrentTransaction();
					outData=m_DataIO.ReadDataSimple();
				}
			}
			catch (Exception Exp)
			{
				
				// Sync callers get the exception with the state reset to idle; async callers get
				// an error event, a rewind and a suspend, so that resuming re-reads the same
				// transaction.
				if(m_bAsync==false)
				{
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				else
				{
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
					AnalyzeandFireErrorEvent(Exp);
					m_DataIO.SetCurrentTransaction(m_CurrentTrans);
					m_bSuspend=true;
					return ;
				}
			}
			//check if transmission completed
			if(outData==null)
			{
				// A null read means the requested range is done, so the file may be closed and the
				// run ends with m_bStop.
				if(m_bCloseDataSourceProvider==true)
					m_DataIO.CloseCurrentFile();
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
				if(m_bAsync==true)
				{
					// Only async callers are notified of completion through an event; sync callers
					// see the run end.
					OutputCompleteEventArgs outEvent=new OutputCompleteEventArgs(m_OutputID);
					m_EJService.FireOposEvent(outEvent,this);
				}
				m_bStop=true;
				return ;
			}
			//Send the output data to the TM-XXX
			try
			{
				// Locks the printer object so the condition check and the output are not
				// interleaved with other users of the same printer.
				lock(m_OutputToPrinter)
				{
					try
					{
						m_EJService.ConfirmCondition();
					}//try
					catch (PrinterStateException pse)
					{
						// In sync mode the printer-state failure is turned into a
						// PosControlException; the 1024 extended code is wrapped directly with
						// Failure, and other codes go through CreateUPOSException.
						if(m_bAsync==false)
						{
							// A PosControlException thrown here is caught by the outer handler
							// below, which records the dummy data size and resets to idle before
							// rethrowing.
							if(pse.GetErrorCodeExtended() == 1024)
							{
								throw new Microsoft.PointOfService.PosControlException(pse.Message, ErrorCode.Failure, 1024, pse);
							}
							else
							{
								throw m_EJService.CreateUPOSException(pse);
							}//if
						}//if
						else //m_bAsync==true
						{
							// The same conversion as in sync mode, but the exception is caught at
							// once and only its codes are carried into the error event.
							try
							{
								if(pse.GetErrorCodeExtended() == 1024)
								{
									throw new Microsoft.PointOfService.PosControlException(pse.Message, ErrorCode.Failure, 1024, pse);
								}
								else
								{
									throw m_EJService.CreateUPOSException(pse);
								}//if
							}//try
							catch (Microsoft.PointOfService.PosControlException pose)
							{
								DeviceErrorEventArgs deEvent = new DeviceErrorEventArgs(pose.ErrorCode,pose.ErrorCodeExtended,Microsoft.PointOfService.ErrorLocus.Output,Microsoft.PointOfService.ErrorResponse.Retry);
								m_EJService.FireOposEvent(deEvent,this);
							}//catch
							// In async mode a printer-state failure fires an error event, rewinds to
							// the unprinted transaction and suspends, so resuming retries it.
							m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
							m_DataIO.SetCurrentTransaction(m_CurrentTrans);
							m_bSuspend=true;
							return ;
						}//if
					}//catch
					// Reached only when the condition check passed.
					m_OutputToPrinter.EJOutputToPrinter(outData);
				}//lock
			}//try
			catch (PosControlException pce)
			{
				// Every PosControlException passes the provider's dummy data length, taken from
				// the last struct read, to the service before its mode-specific handling.
				m_EJService.SetSizeDummyDataToSend(m_DataIO.GetDummyDataLength());
				if(m_bAsync==false)
				{
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				else
				{
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
					DeviceErrorEventArgs deEvent = new DeviceErrorEventArgs(pce.ErrorCode,pce.ErrorCodeExtended,Microsoft.PointOfService.ErrorLocus.Output,Microsoft.PointOfService.ErrorResponse.Retry);
					m_EJService.FireOposEvent(deEvent,this);
					m_DataIO.SetCurrentTransaction(m_CurrentTrans);
					m_bSuspend=true;
					return ;
				}//if
			}//catch
		}
		/// <summary>
		/// Converts an exception into a DeviceError event with Output locus and Retry response; EJ
		/// errors are mapped code by code, and any other exception becomes Failure with extended
		/// code 0.
		/// </summary>
		public void  AnalyzeandFireErrorEvent(System.Exception ex)
		{
			
			int  iUposErrorCodeExtend = 0;
			ErrorCode uposErrorCode = ErrorCode.Failure;
			// For example, ERR_WRITE maps to Illegal with 12005, while a plain IOException skips
			// this branch and becomes Failure with 0.
			if( ex is EJException )
			{
				EJException exEj = (EJException)ex;
				switch(exEj.GetErrorCode())
				{
					case (int)EJException.EJErrors.ERR_FILE_LOCKED	:
						uposErrorCode = Microsoft.PointOfService.ErrorCode.Failure;
						iUposErrorCodeExtend = 1011;
						break;
					
					case (int)EJException.EJErrors.ERR_PERMISSION :
					case (int)EJException.EJErrors.ERR_WRITE:
						uposErrorCode = Microsoft.PointOfService.ErrorCode.Illegal;
						iUposErrorCodeExtend = 12005;
						break;
					
					case (int)EJException.EJErrors.ERR_UNDER_READ	:
						uposErrorCode = Microsoft.PointOfService.ErrorCode.Extended;
						iUposErrorCodeExtend = 202;
						break;
					
					case (int)EJException.EJErrors.ERR_DEVICE_FULL :
						uposErrorCode = Microsoft.PointOfService.ErrorCode.Extended;
						iUposErrorCodeExtend = 207;
						break;
					
					case (int)EJException.EJErrors.ERR_EXCEEDS_FILE_SIZE_LIMIT	:
						uposErrorCode = Microsoft.PointOfService.ErrorCode.Extended;
						iUposErrorCodeExtend = 1012;
						break;
					
					case (int)EJException.EJErrors.ERR_ABORT		:
						uposErrorCode = Microsoft.PointOfService.ErrorCode.NoExist;
						iUposErrorCodeExtend = 0;
						break;
					
					// Any EJ error code not listed above becomes Failure with extended code 0.
					default :
						uposErrorCode = Microsoft.PointOfService.ErrorCode.Failure;
						iUposErrorCodeExtend = 0;
						break;
				}
			}
			else//normal exception
			{
				uposErrorCode = Microsoft.PointOfService.ErrorCode.Failure;
				iUposErrorCodeExtend = 0;
			}
			
			DeviceErrorEventArgs deEvent = new DeviceErrorEventArgs(uposErrorCode,iUposErrorCodeExtend,Microsoft.PointOfService.ErrorLocus.Output,Microsoft.PointOfService.ErrorResponse.Retry);
			m_EJService.FireOposEvent(deEvent,this);
		}
		
		//______________________________________________________________
		protected string m_strQueryFileName="";
		
	}
	
}
