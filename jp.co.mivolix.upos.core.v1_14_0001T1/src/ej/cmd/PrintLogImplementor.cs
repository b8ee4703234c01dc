/*
 * Reads electronic-journal records one at a time from a data source and sends each one to the
 * printer. In async mode this runs on the worker's own thread; in sync mode the caller calls Run
 * directly, because Start refuses sync mode. SetInstance must run before SetAsync and
 * ThreadProcess, which throw until it has. Run loops over ThreadProcess until end of data sets
 * m_bStop, idling in one-second waits while suspended. On errors in async mode the read position
 * is rewound, an error event is fired and the worker suspends, so resuming retries the same
 * record.
 */
using System;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd 
{
	/// <summary>
	/// EJ file printing thread.
	/// </summary>
	public class PrintLogImplementor : MivolixCommonThread
	{
		protected string m_strQueryFileName = "";

		protected DataSourceProvider m_DataIO;

		protected AccessToEJService m_EJService;

		protected LogDataPrinter m_OutputToPrinter;

		/// <summary>
		/// Set by SetInstance; SetAsync and ThreadProcess throw an EJException while it is false.
		/// </summary>
		protected bool m_IsInit;

		/// <summary>
		/// Selects how errors and completion are reported: events and suspension when true,
		/// exceptions to the caller when false.
		/// </summary>
		protected bool m_bAsync;

		/// <summary>
		/// Identifier carried by the OutputComplete event; assigned only in async mode.
		/// </summary>
		protected int m_OutputID;

		/// <summary>
		/// Data source position taken just before each read; written back on errors so the record
		/// is read again.
		/// </summary>
		protected long m_CurrentTrans;

		/// <summary>
		/// When true, the data source's current file is closed on reaching end of data.
		/// </summary>
		protected bool m_bCloseDataSourceProvider;

		/// <summary>
		/// 初期化のために継承クラスSetInstaceメソッドをOverrideすること
		/// </summary>
		/// <param name="DataIO"></param>
		/// <param name="outputToPrinter"></param>
		/// <param name="bCloseDataSourceProvider"></param>
		public virtual void SetInstance( DataSourceProvider DataIO , AccessToEJService ejService
			, LogDataPrinter outputToPrinter , bool bCloseDataSourceProvider )
		{
			m_DataIO = DataIO;
			m_EJService = ejService;
			m_OutputToPrinter = outputToPrinter;
			m_IsInit = true;
			m_bCloseDataSourceProvider = bCloseDataSourceProvider;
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
			// Sync mode has no thread of its own; the caller runs Run directly instead.
			if (!m_bAsync)
			{
				throw new EJException(POSError.E_FAILURE, "Cannot start thread in Sync Mode");
			}
			base.Start ();
		}

		/// <summary>
		/// スレッド関数
		/// </summary>
		public override void Run()
		{
			// Marks printing busy before the loop; in async mode the peripheral's state is also
			// copied into the service's common state.
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
			if (m_bAsync)
			{
				int iEJPeripheralState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iEJPeripheralState);
			}

			m_bStop = false;
			m_bSuspend = false;
			while ( ! m_bStop )
			{
				//休止中は何もしない
				if ( m_bSuspend )
				{
					try
					{
						// Monitor.Wait requires this lock; each wait lasts at most one second or
						// until a pulse, after which the flags are checked again.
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
						// Only interrupt and null-reference exceptions are swallowed to keep
						// looping; any other exception leaves Run, which is how sync mode passes
						// errors to its caller.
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

		public override void ResumeThread()
		{
			base.ResumeThread();
			// Resuming after a suspension or an error sets the state back to busy.
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
			if (m_bAsync)
			{
				int iEJPeripheralState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iEJPeripheralState);
			}
		}

		public override void SuspendThread()
		{
			// The state is marked suspended before the base class suspends the thread.
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_SUSPENDED);
			base.SuspendThread();
		}

		/// <summary>
		/// スレッドの停止処理
		/// </summary>
		public override void StopThread()
		{
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);

			try 
			{
				// Errors while stopping are ignored; the state is already idle.
				base.StopThread();
			} 
			catch 
			{
			}
		}

		/// <summary>
		/// スレッドの状態確認 
		/// </summary>
		/// <returns> スレッドが実行可能状態にある場合： true  </returns>
		public override bool IsAlive()
		{
			// Without a thread object, the worker counts as not alive.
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
				throw new EJException(POSError.E_FAILURE, "Thread not initialized");

			//休止中は実行しない
			if ( m_bSuspend )
			{
				this.Interrupt();
				return;
			}

			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.OutputDataStruct objData = null;
			try
			{
				// The position and the record are taken under one lock on the data source, so
				// m_CurrentTrans belongs to the record read.
				lock(m_DataIO)
				{
					m_CurrentTrans = m_DataIO.GetCurrentTransaction();
					objData = m_DataIO.ReadDataSimple();
				}
			}
			catch (Exception ex)
			{
				if (!m_bAsync)
				{
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}

				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				this.AnalyzeandFireErrorEvent(ex);
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
				return;
			}

			// A null record means end of data: optionally close the file, go idle, fire
			// OutputComplete in async mode and end the loop.
			if (objData == null)
			{
				if ( m_bCloseDataSourceProvider == true )
					m_DataIO.CloseCurrentFile();

				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
				if (m_bAsync)
				{
					OutputCompleteEventArgs objOutputCompleteEventArgs = 
						new OutputCompleteEventArgs(m_OutputID);
					m_EJService.FireOposEvent(objOutputCompleteEventArgs, this);
				}

				m_bStop = true;
				return;
			}

			try 
			{
				// Checking the printer's condition and sending happen under one lock on the
				// printer object.
				lock(m_OutputToPrinter)
				{
					try
					{
						m_EJService.ConfirmCondition();
					}
					catch(PrinterStateException ex)
					{
						if (!m_bAsync)
						{
							// A receipt-selected state keeps its extended code under Failure;
							// other states are converted by the service. In sync mode this
							// exception goes to the handler below, which sets idle and rethrows.
							if (ex.GetErrorCodeExtended() == POSErrorEx.EPTR_RECEIPTSELECTED)
							{
								throw new PosControlException(ex.Message, ErrorCode.Failure, POSErrorEx.EPTR_RECEIPTSELECTED, ex);
							}
							else
							{
								throw m_EJService.CreateUPOSException(ex);
							}
						}
						else
						{
							try 
							{
								// The inner throw and catch produce the same exception as in sync
								// mode, so the error event carries the same codes.
								if (ex.GetErrorCodeExtended() == POSErrorEx.EPTR_RECEIPTSELECTED)
								{
									throw new PosControlException(ex.Message, ErrorCode.Failure, POSErrorEx.EPTR_RECEIPTSELECTED, ex);
								}
								else
								{
									throw m_EJService.CreateUPOSException(ex);
								}
							}
							catch (PosControlException posex)
							{
								DeviceErrorEventArgs deviceEx = new DeviceErrorEventArgs(posex.ErrorCode, posex.ErrorCodeExtended,
									ErrorLocus.Output, ErrorResponse.Retry);
								m_EJService.FireOposEvent(deviceEx, this);
								// Rewinds to the unprinted record and suspends, so resuming retries it.
								m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
								m_DataIO.SetCurrentTransaction(m_CurrentTrans);
								m_bSuspend = true;
								return;
							}
						}
					}

					m_OutputToPrinter.EJOutputToPrinter(objData);
				}
			} 
			catch (PosControlException ex)
			{
				// In both modes the data source's dummy data length is passed to the service
				// before the error is reported.
				m_EJService.SetSizeDummyDataToSend( m_DataIO.GetDummyDataLength() ); 
				if (!m_bAsync)
				{
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				DeviceErrorEventArgs objDE = new DeviceErrorEventArgs(ex.ErrorCode, ex.ErrorCodeExtended
					, ErrorLocus.Output, ErrorResponse.Retry);
				m_EJService.FireOposEvent(objDE, this);
				// Rewinding to the saved position means the failed record is read again once the
				// worker resumes.
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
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
				// Maps EJException codes to UPOS codes. For example, E_FILENOTOPEN becomes Illegal
				// with EPTR_FILE_NOT_FOUND; unlisted codes and other exception types become
				// Failure with extended code 0.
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

			// Print errors are reported at the output locus with Retry as the response.
			DeviceErrorEventArgs objDE = new DeviceErrorEventArgs(iErrorType, iErrorExtend
				, ErrorLocus.Output, ErrorResponse.Retry);
			m_EJService.FireOposEvent(objDE, this);
		}
	}
}
