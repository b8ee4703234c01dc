/*
 * Copies raw data from a binary data source into a query file, one chunk per ThreadProcess pass.
 * In async mode this runs on the worker's own thread; in sync mode the caller calls Run directly.
 * Each chunk is read with ReadDataAsIsSimple and written with WriteQuery. A null chunk closes the
 * query file, sets the querying state idle and, in async mode, fires a DataEvent. Errors in async
 * mode fire an input error event, rewind the binary source and suspend; in sync mode the query
 * file is closed and the exception is rethrown.
 */
using System;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd 
{
	/// <summary>
	/// EJ file printing thread.
	/// </summary>
	public class QueryContentImplementor : MivolixCommonThread
	{
		protected QueryIO m_QueryIO;

		protected DataSourceProvider m_BinaryIO;

		protected AccessToEJService m_EJService;

		protected int m_OutputID;

		protected bool m_bAsync;

		/// <summary>
		/// Set by SetInstance; SetAsync and ThreadProcess throw while it is false.
		/// </summary>
		protected bool m_IsInit;

		protected string m_fileNameFullPath;
		
		/// <summary>
		/// Binary source position taken before each read; restored on error so the chunk is read
		/// again.
		/// </summary>
		protected long m_CurrentTrans;

		public virtual void SetInstance( QueryIO queryIO , DataSourceProvider binaryIO , AccessToEJService ejService  )
		{
			m_QueryIO = queryIO;
			m_BinaryIO = binaryIO;
			m_EJService = ejService;
			m_IsInit = true;
		}

		public virtual void SetAsync(bool Async, int OutputID)
		{
			if ( ! m_IsInit )
				throw new EJException(POSError.E_FAILURE, "Thread not initialized");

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

		public override void Start()
		{
			// Sync mode must call Run directly instead of starting a thread.
			if (!m_bAsync)
			{
				throw new EJException(POSError.E_FAILURE, "Cannot start thread in Sync Mode");
			}
			base.Start ();
		}

		public override void ResumeThread()
		{
			base.ResumeThread();
			// Resuming sets the querying state back to busy after an error had set it to error.
			m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_BUSY);
			if (m_bAsync)
			{
				int iEJPeripheralState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iEJPeripheralState);
			}
		}

		public override void SuspendThread()
		{
		}

		/// <summary>
		/// スレッド関数
		/// </summary>
		public override void Run()
		{
			// Marks querying busy before the loop; in async mode the peripheral state is also
			// copied into the common state.
			m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_BUSY);
			m_bStop = false;
			m_bSuspend = false;
			if (m_bAsync)
			{
				int iEJPeripheralState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iEJPeripheralState);
			}

			while ( ! m_bStop )
			{
				//休止中は何もしない
				if ( m_bSuspend )
				{
					try
					{
						lock(this)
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
						// Only interrupt and null-reference exceptions are swallowed; errors that
						// ThreadProcess rethrows in sync mode leave Run and reach the caller.
						this.ThreadProcess();
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
					catch (NullReferenceException)
					{
					}
				}
			}
		}

		/// <summary>
		/// スレッドの停止処理
		/// </summary>
		public override void StopThread()
		{
			// Closing the file comes first; if it throws, base.StopThread still runs and the
			// state is still set to idle.
			try 
			{
				m_QueryIO.CloseCurrentFile();
			} 
			catch 
			{
			}
			try 
			{
				base.StopThread();
			} 
			catch 
			{
			}
			// Querying is marked idle last, whatever the two earlier steps threw.
			m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
		}

		/// <summary>
		/// スレッドの状態確認 
		/// </summary>
		/// <returns> スレッドが実行可能状態にある場合： true  </returns>
		public override bool IsAlive()
		{
			if (m_objThread != null)
			{
				return base.IsAlive();
			}
			return false;
		}
		
		/// <summary>
		/// スレッドの実処理 
		/// </summary>
		protected override void ThreadProcess()
		{
			if ( ! m_IsInit )
				throw new EJException(POSError.E_FAILURE, "Thread is run before initialized");

			//休止中は何もしない
			if ( m_bSuspend )
			{
				this.Interrupt();
				return;
			}

			try
			{
				byte[] greading;
				// The position and the chunk are taken under one lock, so m_CurrentTrans matches
				// the chunk read.
				lock(m_BinaryIO)
				{
					m_CurrentTrans = m_BinaryIO.GetCurrentTransaction();
					greading = m_BinaryIO.ReadDataAsIsSimple();
				}

				if (greading == null)
				{
					// The query file is closed before the state goes idle and the DataEvent is
					// fired.
					m_QueryIO.CloseCurrentFile();
					m_EJService.GetEJProperties().GetStateStruct().SetQueryingState(EJState.EJ_IDLE);
					if (m_bAsync)
					{
						DataEventArgs objDataEventArgs = new DataEventArgs(POSError.SUCCESS);
						m_EJService.FireOposEvent(objDataEventArgs, this);
					}

					m_bStop = true;
					return;
				}

				lock(m_QueryIO)
				{
					// A failure here also reaches the handler below, which rewinds the binary
					// source, so the same chunk is read and written again on resume.
					m_QueryIO.WriteQuery(greading);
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
				this.AnalyzeandFireErrorEvent(ex);
				m_BinaryIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
			}
		}

		/// <summary>
		/// 例外エラーの解析とプロパティの変更
		/// DeviceServiceクラス等が実装
		/// </summary>
		/// <param name="ex">発行頂くコントロールのメソッド・プロパティ等で発生した例外のオブジェクト</param>
		public void AnalyzeandFireErrorEvent(Exception ex)
		{
			int iErrorExtend = 0;
			ErrorCode  iErrorType = ErrorCode.Failure;
			if (ex is EJException)
			{
				// Uses the same code mapping as the print worker; for example, E_FILENOTFOUND
				// becomes Illegal with EPTR_FILE_NOT_FOUND.
				switch (((EJException)ex).GetErrorCode())
				{
					case POSError.E_MONITERINGFAILURE:
						iErrorType = ErrorCode.Failure;
						iErrorExtend = POSErrorEx.EPTR_WRITING_EJ;
						break;
					case POSError.E_FILENOTFOUND:
					case POSError.E_FILENOTOPEN:
						iErrorType = ErrorCode.Illegal;
						iErrorExtend = POSErrorEx.EPTR_FILE_NOT_FOUND;
						break;
					case POSError.E_ALREADYENABLED:
						iErrorType = ErrorCode.Extended;
						iErrorExtend = POSErrorEx.EPTR_COVER_OPEN;
						break;
					case POSError.E_INVALIDDATA:
						iErrorType = ErrorCode.Extended;
						iErrorExtend = POSErrorEx.EPTR_OUTPUT_RANGE;
						break;
					case POSError.E_OVERRUN:
						iErrorType = ErrorCode.Extended;
						iErrorExtend = 1012;
						break;
					case POSError.E_FILEREADFAULT:
						iErrorType = ErrorCode.NoExist;
						iErrorExtend = 0;
						break;
					default:
						iErrorType = ErrorCode.Failure;
						iErrorExtend = 0;
						break;
				}
			}
			else
			{
				iErrorType = ErrorCode.Failure;
				iErrorExtend = 0;
			}

			// Query errors are reported at the input locus with Clear as the response, unlike the
			// output locus and Retry response used by the print worker.
			DeviceErrorEventArgs objDE = new DeviceErrorEventArgs(iErrorType, iErrorExtend
				, ErrorLocus.Input, ErrorResponse.Clear);
			m_EJService.FireOposEvent(objDE, this);
		}
	}
}
