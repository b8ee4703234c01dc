/*
 * Copies data from a DataSourceProvider into QueryIO one block per loop pass until the source
 * returns null, keeping the EJ querying state busy while running and idle when done or stopped.
 * SetInstance must come first and SetAsync then picks the mode. Async mode runs through Start and
 * reports the end with a DataEvent and failures with DeviceError events. Sync mode runs through
 * Run on the caller's thread and rethrows failures. After an async failure the source is rewound
 * to the saved transaction and the loop is suspended.
 */
using System;
using jp.co.mivolix.upos.core.v1_11_0002.ej.state;
using System.Threading;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{

    /// <summary> EJQueryの各種設定情報をEJに保存を実装するインナ型のクラスです。
    /// 
    /// </summary>
    public class QueryContentImplementor : MivolixCommonThread
    {
    	
    	protected QueryIO m_QueryIO;
    	
    	protected DataSourceProvider m_BinaryIO;
    	
    	protected AccessToEJService m_EJService;
    	
    	protected int m_OutputID;
    	protected bool m_bAsync;
    	/// <summary>
    	/// Set only by SetInstance. SetAsync and ThreadProcess throw error 19 while it is false.
    	/// </summary>
    	protected bool m_IsInit;
    	
    	protected string m_fileNameFullPath;
    	
    	/// <summary>
    	/// Transaction position taken just before each read, so that an async failure can rewind
    	/// the source to it.
    	/// </summary>
    	protected long m_CurrentTrans;
    	
    	public virtual void  SetInstance(QueryIO queryIO, DataSourceProvider binaryIO, AccessToEJService ejService)
    	{
    		m_QueryIO = queryIO;
    		m_BinaryIO = binaryIO;
    		m_EJService = ejService;
    		m_IsInit = true;
    	}
    	
    	public virtual void  SetAsync(bool Async, int OutputID)
    	{
    		if (!m_IsInit)
    			throw new EJException(19, "Thread not initialized");
    		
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
    	/// Sync mode must go through Run, so starting a thread is refused unless SetAsync chose
    	/// async mode.
    	/// </summary>
    	public override void  Start()
    	{
    		if (!m_bAsync)
    			throw new EJException(19, "Cannot start thread in Sync Mode");
    		
    		base.Start();
    	}
    	
    	/// <summary>
    	/// Marks querying busy again after an error suspended the loop. In async mode the combined
    	/// device state is also published.
    	/// </summary>
    	public override void  ResumeThread()
    	{
    		base.ResumeThread();
    		m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_BUSY);
    		if (m_bAsync)
    		{
    			int iState = m_EJService.GetEJProperties().GetState();
    			m_EJService.SetCommonState(iState);
    		}
    	}
    	
    	/// <summary>
    	/// The base suspend is not called. The loop suspends only when ThreadProcess sets
    	/// m_bSuspend.
    	/// </summary>
    	public override void  SuspendThread()
    	{
    	}

    	public override void  Run()
    	{
    		m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_BUSY);
    		
    		m_bStop = false;
    		m_bSuspend = false;
    		
    		if (m_bAsync)
    		{
    			int iState = m_EJService.GetEJProperties().GetState();
    			m_EJService.SetCommonState(iState);
    		}
    		
    		// Each pass either waits up to one second while suspended or processes one block. The
    		// loop ends once ThreadProcess sets m_bStop at the end of the data.
    		while (!m_bStop)
    		{
    			if (m_bSuspend)
    			{
    				try
    				{
    				 lock (this)
    				 {
    				 	m_bSuspendedThread = true;
    				    System.Threading.Monitor.Wait(this, 1000);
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
    					// In sync mode any other exception from ThreadProcess leaves Run and
    					// reaches the caller.
    					ThreadProcess();
    				}
    				catch (ThreadInterruptedException)
    				{
    				}
    			}
    		}
    	}
    	
    	public override void  StopThread()
    	{
    		try
    		{
    			m_QueryIO.CloseCurrentFile();
    			base.StopThread();
    		}
    		catch
    		{
    		}
    		
    		m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
    	}
    	
    	public override bool IsAlive()
    	{
    		if (m_objThread == null)
    			return false;

    		return base.IsAlive();
    	}
    	
    	protected override void  ThreadProcess()
    	{
    		if (!m_IsInit)
    			throw new EJException(19, "Thread is run before initialized");
    		
    		if (m_bSuspend)
    		{
    			Interrupt();
    			return ;
    		}
    		
    		try
    		{
    			byte[] result;
    			// Holding one lock over both calls keeps the saved transaction matched to the
    			// block actually read.
    			lock (m_BinaryIO)
    			{
    				m_CurrentTrans = m_BinaryIO.GetCurrentTransaction();
    				result = m_BinaryIO.ReadDataAsIsSimple();
    			}
    			
    			// A null block means the end of the data. The file is closed, the state goes idle,
    			// async callers get a DataEvent with status 0, and the loop stops.
    			if (result == null)
    			{
    				m_QueryIO.CloseCurrentFile();
    				m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
    				if (m_bAsync)
    				{
    					DataEventArgs objEvent = new DataEventArgs(0);
    					m_EJService.FireOposEvent(objEvent, this);
    				}
    				m_bStop = true;
    				return ;
    			}
    			lock (m_QueryIO)
    			{
    				m_QueryIO.WriteQuery(result);
    			}
    		}
    		catch (System.Exception ex)
    		{
    			// Sync failures close the file and reset the state to idle before the exception is
    			// rethrown through Run.
    			if (!m_bAsync)
    			{
    				m_QueryIO.CloseCurrentFile();
    				m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
    				throw;
    			}
    			else
    			{
    				m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_ERROR);
    				
    				AnalyzeandFireErrorEvent(ex);
    				// Rewinds the source so that the failed block is read again once the loop
    				// resumes.
    				m_BinaryIO.SetCurrentTransaction(m_CurrentTrans);
    				m_bSuspend = true;
    			}
    		}
    	}
    	
    	/// <summary>
    	/// Maps an exception to a UPOS error code and an extended code, then fires a DeviceError
    	/// event with an input locus and a clear response. For example, ERR_THREAD_INVALID gives
    	/// Extended with 202, and any non-EJException gives Failure with 0.
    	/// </summary>
    	public void  AnalyzeandFireErrorEvent(System.Exception ex)
    	{
    		int iErrorCode = 0;
    		ErrorCode ECode = ErrorCode.Failure;
    		if (ex is EJException)
    		{
    			switch (((EJException) ex).GetErrorCode())
    			{
    				
    				case EJException.ERR_LOG_FILE_INVALID: 
    					ECode = ErrorCode.Failure;
    					iErrorCode = 1011;
    					break;
    				
    				case EJException.ERR_NULL_DATA: 
    				case EJException.ERR_LOG_FILE_NULL: 
    					ECode = ErrorCode.Illegal;
    					iErrorCode = 12005;
    					break;
    				
    				case EJException.ERR_THREAD_INVALID: 
    					ECode = ErrorCode.Extended;
    					iErrorCode = 202;
    					break;

				case EJException.ERR_FUNCTION_START_NOT_READY: 
					ECode = ErrorCode.Extended;
					iErrorCode = 207;
					break;

    				
    				case EJException.ERR_CURRENT_FAILING: 
    					ECode = ErrorCode.Extended;
    					iErrorCode = 1012;
    					break;
    				
    				case EJException.ERR_FAILURE: 
    					ECode = ErrorCode.NoExist;
    					iErrorCode = 0;
    					break;
    				
    				default: 
    					ECode = ErrorCode.Failure;
    					iErrorCode = 0;
    					break;
    				
    			}
    		}
    		else
    		{
    			ECode = ErrorCode.Failure;
    			iErrorCode = 0;
    		}
    		
    		DeviceErrorEventArgs objEvent = new DeviceErrorEventArgs(ECode, iErrorCode, ErrorLocus.Input, ErrorResponse.Clear);
    		m_EJService.FireOposEvent(objEvent, this);
    	}
    } //End of Class
}
