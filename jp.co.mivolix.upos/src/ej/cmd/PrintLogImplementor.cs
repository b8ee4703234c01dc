using System;
using System.IO;
using System.Threading;
using jp.co.mivolix.upos.ej.io;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.ej.state;
using jp.co.mivolix.upos.ej.controller;
using jp.co.mivolix.upos.pntr.io.data.status;

namespace jp.co.mivolix.upos.ej.cmd
{
	/// <summary>
	/// Thread-Implementation Class for Print Log
	/// </summary>
	public class PrintLogImplementor : MivolixCommonThread
	{
		/// <summary>
		/// DataIO, EJService and OutputToPrinter are used as locks as well, so they must be the
		/// same instances other threads share.
		/// </summary>
		protected DataSourceProvider m_DataIO;
		protected AccessToEJService m_EJService;
		protected LogDataPrinter m_OutputToPrinter;
		protected bool m_IsInit;
		protected bool m_bAsync;
		protected int m_OutputID;
		protected String m_strQueryFileName = "";
		protected long m_CurrentTrans;
		/// <summary>
		/// if true, EJ File close after thread finish printing
		/// </summary>
		protected bool m_bCloseDataSourceProvider;
	
		/// <summary>
		/// Set Object in Instance Variables Initialize
		/// </summary>
		/// <param name="DataIO">EJ File data getting instance</param>
		/// <param name="ejService">EJ Device Service class instance</param>
		/// <param name="outputToPrinter">Send data to Printer use class instance</param>
		/// <param name="bCloseDataSourceProvider">if true, close EJ data source provider</param>
		public virtual void SetInstance(DataSourceProvider DataIO, AccessToEJService ejService, LogDataPrinter outputToPrinter, bool bCloseDataSourceProvider)
		{
			m_DataIO = DataIO;
			m_EJService = ejService;
			m_OutputToPrinter = outputToPrinter;
			m_IsInit = true;
			m_bCloseDataSourceProvider = bCloseDataSourceProvider;
		}

		/// <summary>
		/// Thread run mode(async or syncronous) Setting
		/// </summary>
		/// <param name="Async">Async Mode = True, Sync Mode = False</param>
		/// <param name="OutputID">OutputCompleteEvent arg</param>
		public virtual void SetAsync(bool Async, int OutputID)
		{
			if (!m_IsInit)
			{
				throw new EJException(19, "Thread not initialized");
			}
			m_bAsync = Async;
			if (Async)
			{
				m_OutputID = OutputID;
			}
			else
			{
				// In sync mode the caller's thread runs Run directly, so a sleep interval is not
				// used.
				m_lSleepTimeout = 0;
			}
		}

		/// <summary>
		/// Thread Start
		/// </summary>
		public override void Start()
		{
			if (!m_bAsync)
			{
				// In sync mode Run must be called directly, because errors are passed to the
				// caller and are not fired as events.
				throw new EJException(19, "Cannot start thread in Sync Mode");
			}
			base.Start();
		}

		/// <summary>
		/// Thread instance's main fuction
		/// </summary>
		public override void Run()
		{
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
						lock (this)
						{
							m_bSuspendedThread = true;
							// Suspension is polled once per second instead of blocking until a
							// pulse arrives.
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
		/// Thread Active Start
		/// </summary>
		public override void ResumeThread()
		{
			base.ResumeThread();
			
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
			
			if (m_bAsync)
			{
				int state = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(state);
			}
		}

		/// <summary>
		/// Thread Suspend
		/// </summary>
		public override void SuspendThread()
		{
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_SUSPENDED);
			base.SuspendThread();
		}
		
		/// <summary>
		/// Thread Stop and Finish
		/// </summary>
		public override void StopThread()
		{
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
			try
			{
				base.StopThread();
			}
			catch{}
		}

		public override bool IsAlive()
		{
			if(null == m_objThread)
			{
				return false;
			}
			return base.IsAlive();
		}
		
		/// <summary>
		/// Thread instance function-code like executed in main function
		/// </summary>
		protected override void ThreadProcess()
		{
			if (!m_IsInit)
			{
				throw new EJException(19, "Thread not initialized");
			}
			
			// A suspend requested between loop passes stops the pass before any record is read.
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
					m_CurrentTrans = m_DataIO.GetCurrentTransaction();
					dataStruct = m_DataIO.ReadDataSimple();
				}
			}
			catch (Exception ex) 
			{
				if (!m_bAsync)
				{
					EJProperties ejp = m_EJService.GetEJProperties();
					ejp.GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				AnalyzeandFireErrorEvent(ex);
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
				return;
			}
			
			// The end of the log: optionally close the file, go idle, and report completion only
			// in async mode.
			if (dataStruct == null)
			{
				if (m_bCloseDataSourceProvider)
				{
					m_DataIO.CloseCurrentFile();
				}
				EJProperties ejp = m_EJService.GetEJProperties();
				ejp.GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
				
				if (m_bAsync)
				{
					OutputCompleteEventArgs e = new OutputCompleteEventArgs(m_OutputID);
					m_EJService.FireOposEvent(e, this);
				}
				m_bStop = true;
				return;
			}
			try
			{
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
							// The read position is restored and the thread moves to error and
							// suspends, so the record is retried when the thread resumes.
							m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
							m_DataIO.SetCurrentTransaction(m_CurrentTrans);
							m_bSuspend = true;
							return;
						}
					} // catch
					m_OutputToPrinter.EJOutputToPrinter(dataStruct);
				} // lock
			}
			catch (PosControlException pose)
			{
				//in case of paper empty save the size of dummy data to be sent 
				int dummyDataSize = m_DataIO.GetDummyDataLength();
				m_EJService.SetSizeDummyDataToSend(dummyDataSize);

				if (!m_bAsync)
				{
					EJProperties ejp = m_EJService.GetEJProperties();
					ejp.GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				DeviceErrorEventArgs de = new DeviceErrorEventArgs( pose.ErrorCode,
					pose.ErrorCodeExtended,ErrorLocus.Output,ErrorResponse.Retry);
				m_EJService.FireOposEvent(de, this);

				//set current transaction of DataIO to last data
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
			}
		}
		
		/// <summary>
		/// Analyzing Exception and fire event
		/// </summary>
		/// <param name="ex">Exception instance occurred in thread</param>
		public void AnalyzeandFireErrorEvent(Exception ex)
		{
			// Maps EJException codes to device error codes; codes not listed and non-EJ exceptions
			// map to Failure with extended code 0.
			int ErrorCodeExtended = 0;
			ErrorCode errorCode = ErrorCode.Failure;
			if (ex is EJException)
			{
				switch (((EJException)ex).GetErrorCode())
				{
					case 4:
						errorCode = ErrorCode.Failure;
						ErrorCodeExtended = 1011;
						break;
					case 2:
					case 3:
						errorCode = ErrorCode.Illegal;
						ErrorCodeExtended = 12005;
						break;
					case 18:
						errorCode = ErrorCode.Extended;
						ErrorCodeExtended = 202;
						break;
					case 24:
						errorCode = ErrorCode.Extended;
						ErrorCodeExtended = 207;
						break;
					case 9:
						errorCode = ErrorCode.Extended;
						ErrorCodeExtended = 1012;
						break;
					case 1:
						errorCode = ErrorCode.NoExist;
						ErrorCodeExtended = 0;
						break;
					default:
						errorCode = ErrorCode.Failure;
						ErrorCodeExtended = 0;
						break;
				}
			}
			else
			{
				errorCode = ErrorCode.Failure;
				ErrorCodeExtended = 0;
			}
			DeviceErrorEventArgs de = new DeviceErrorEventArgs( errorCode,
				ErrorCodeExtended,ErrorLocus.Output,ErrorResponse.Retry);
			m_EJService.FireOposEvent(de, this);
		}
	}
}
