using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.ej.io;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.ej.state;
using jp.co.mivolix.upos.ej.controller;

namespace jp.co.mivolix.upos.ej.cmd
{
	/// <summary>
	/// Thread-Implementation Class for Get Content of EJ File
	/// </summary>
	public class QueryContentImplementor:MivolixCommonThread
	{
		/// <summary>
		/// Destination of the copied content; the BinaryIO supplies the raw bytes read from the
		/// log.
		/// </summary>
		protected QueryIO m_QueryIO;
		protected DataSourceProvider m_BinaryIO;
		protected AccessToEJService m_EJService;
		protected int m_OutputID;
		protected bool m_bAsync;
		protected bool m_IsInit;
		protected String m_fileNameFullPath;
		protected long m_CurrentTrans;

		/// <summary>
		/// Set Object in Instance Variables Initialize
		/// </summary>
		/// <param name="queryIO">class instance transport EJ File data to OPOS</param>
		/// <param name="binaryIO">EJ File data getting instance</param>
		/// <param name="ejService">EJ Device Service class instance</param>
		public virtual void SetInstance(QueryIO queryIO, DataSourceProvider binaryIO, AccessToEJService ejService)
		{
			m_QueryIO = queryIO;
			m_BinaryIO = binaryIO;
			m_EJService = ejService;
			m_IsInit = true;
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
				throw new EJException(19, "Cannot start thread in Sync Mode");
			}
			base.Start();
		}

		/// <summary>
		/// Thread Active Start
		/// </summary>
		public override void ResumeThread()
		{
			base.ResumeThread();
			
			m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_BUSY);
			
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
		}
		
		/// <summary>
		/// Thread instance's main fuction
		/// </summary>
		public override void Run()
		{
			m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_BUSY);
			
			m_bStop = false;
			m_bSuspend = false;

			if (m_bAsync)
			{
				int state = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(state);
			}

			while (!m_bStop)
			{
				if (m_bSuspend)
				{
					try
					{
						lock (this)
						{
							m_bSuspendedThread = true;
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
		/// Thread Stop and Finish
		/// </summary>
		public override void StopThread()
		{
			try
			{
				// Closing the query file comes first; if it throws, base.StopThread still runs
				// and the state is still set to idle.
				m_QueryIO.CloseCurrentFile();
			}
			catch{}
			try
			{
				base.StopThread();
			}
			catch{}
			m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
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
				throw new EJException(19, "Thread is run before initialized");
			}

			if (m_bSuspend)
			{
				Interrupt();
				return;
			}

			try 
			{
				byte[] data;
				lock(m_BinaryIO) 
				{
					m_CurrentTrans = m_BinaryIO.GetCurrentTransaction();
					data = m_BinaryIO.ReadDataAsIsSimple();
				}
				// Null data means everything has been copied; a DataEvent with status 0 reports
				// completion in async mode.
				if (data == null)
				{
					m_QueryIO.CloseCurrentFile();
					m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
					
					if (m_bAsync)
					{
						DataEventArgs e = new DataEventArgs(0);
						m_EJService.FireOposEvent(e, this);
					}
					
					m_bStop = true;
					return;
				}
				// Writes go under the QueryIO lock, apart from the read lock, so the source lock
				// is not held during the write.
				lock(m_QueryIO) 
				{
					m_QueryIO.WriteQuery(data);
				}
			}
			catch (Exception ex) 
			{
				if (!m_bAsync)
				{
					m_QueryIO.CloseCurrentFile();
					m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
					
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_ERROR);
				AnalyzeandFireErrorEvent(ex);
				// Rewind so that a resume reads the same block again and does not skip it.
				m_BinaryIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
				return;
			}
		}

		/// <summary>
		/// Analyzing Exception and fire event
		/// </summary>
		/// <param name="ex">Exception instance occurred in thread</param>
		public void AnalyzeandFireErrorEvent(Exception ex)
		{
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
				ErrorCodeExtended,ErrorLocus.Input,ErrorResponse.Clear);
			m_EJService.FireOposEvent(de, this);
		}
	}
}
