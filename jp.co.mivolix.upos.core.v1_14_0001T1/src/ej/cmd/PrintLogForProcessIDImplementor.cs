/*
 * Sends electronic-journal records to the printer one at a time, as its base class does, but
 * limits how many can be waiting for acknowledgement at once. Run installs this object as the
 * printer's output response while it sends. It puts the earlier response object back when it
 * suspends, stops or finishes. ThreadProcess records each sent record's transmit ID, and NotifyID
 * stores the acknowledged ID and pulses. WaitTransaction blocks on m_objLockLastReturned until the
 * two IDs meet or its time limit passes. At end of data it waits for the remaining
 * acknowledgements before reporting completion.
 */
using System;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
	/// <summary>
	/// EJ file printing thread.
	/// </summary>
	public class PrintLogForProcessIDImplementor : PrintLogImplementor , BaseOutputResponse
	{
		// 排他制御用オブジェクト
		protected object m_objLockLastReturned = new object();


		/// <summary>
		/// Number of records sent before the worker waits for all of them to be acknowledged; read
		/// from the service in SetInstance.
		/// </summary>
		protected int m_iMaxProcessingSize;

		/// <summary>
		/// Records sent since the last wait; reset to 0 after each WaitTransaction in
		/// ThreadProcess.
		/// </summary>
		protected int m_iProcessingCount;

		/// <summary>
		/// Transmit ID of the most recent record handed to the printer; WaitTransaction waits until
		/// m_iLastReturnedID reaches it.
		/// </summary>
		protected int m_iLastSentProcessID;

		/// <summary>
		/// Last ID passed to NotifyID; read and written only under m_objLockLastReturned.
		/// </summary>
		protected int m_iLastReturnedID;

		/// <summary>
		/// Output response object that was installed before Run replaced it with this object; put
		/// back whenever this worker stops taking acknowledgements.
		/// </summary>
		protected BaseOutputResponse m_objPrevCallee;

		/// <summary>
		/// Time limit for WaitTransaction, in milliseconds.
		/// </summary>
		protected long m_lWaitTransactionTimeout;

		public override void SetInstance( DataSourceProvider DataIO , AccessToEJService ejService 
			, LogDataPrinter outputToPrinter , bool bCloseDataSourceProvider )
		{
			// The base call must come first, because it assigns m_EJService, which the next line
			// reads.
			base.SetInstance(DataIO, ejService, outputToPrinter, bCloseDataSourceProvider);
			m_iMaxProcessingSize = m_EJService.GetMaxProcessingSize();
			m_lWaitTransactionTimeout = ejService.GetTransmitTimeout();
			// This value is used only if end of data is reached before any record is read; after
			// that, each record's own timeout replaces it.
			if (m_lWaitTransactionTimeout == 0)
			{
				m_lWaitTransactionTimeout = 30000;	// 0 -> 30sec.
			}
		}


		/// <summary>
		/// スレッド関数 As Is書き込み区間の送信 有効 にて動作
		/// </summary>
		public override void Run()
		{
			// Remembers the current response object so it can be restored later, then makes this
			// object the receiver while sending.
			m_objPrevCallee = ((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).GetOutputResponse();

			((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( this );
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_BUSY);
			if (m_bAsync)
			{
				int iEJPeripheralState = m_EJService.GetEJProperties().GetState();
				m_EJService.SetCommonState(iEJPeripheralState);
			}

			m_bStop = false;
			m_bSuspend = false;
			while ( ! m_bStop)
			{
				//休止中はスレッド停止
				if ( m_bSuspend )
				{
					try
					{
						lock(this)
						{
							m_bSuspendedThread = true;
							((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( m_objPrevCallee );
							// Monitor.Wait needs the lock on this; the wait ends after one second
							// or on a pulse, and the loop then re-reads the flags.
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

					((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( this );
					try 
					{
						// Only interrupt and null-reference exceptions are swallowed here; any
						// other exception leaves Run, which is how sync mode passes errors to its
						// caller.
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
		/// Restores the previous response object and marks printing idle before the base class
		/// stops the thread.
		/// </summary>
		public override void StopThread()
		{
			((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( m_objPrevCallee );
			m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
			base.StopThread();
		}

		/// <summary>
		/// １データずつ書き込み区間の送信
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
				// The position and the record are read under one lock, so m_CurrentTrans matches
				// the record read and the error paths can rewind to it.
				lock(m_DataIO)
				{
					m_CurrentTrans = m_DataIO.GetCurrentTransaction();

					objData = m_DataIO.ReadDataSimple();
				}
			} 
			catch (Exception ex)
			{
				// In sync mode the caller gets the exception after the response object and idle
				// state are restored. In async mode the error becomes an event, the position is
				// rewound and the worker suspends.
				if (!m_bAsync)
				{

						((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( m_objPrevCallee );
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}

				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				this.AnalyzeandFireErrorEvent(ex);
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_bSuspend = true;
				return;
			}
			
			if (objData == null)
			{
				//EOF検出
				try
				{
					// Before completing, waits until every sent record has been acknowledged; a
					// timeout here is handled like a send error.
					this.WaitTransaction(m_lWaitTransactionTimeout);
				}
				catch (PosControlException ex)
				{
					if (!m_bAsync)
					{
						((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( m_objPrevCallee );
						m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
						throw;
					}
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
					DeviceErrorEventArgs objDE = new DeviceErrorEventArgs(ex.ErrorCode, ex.ErrorCodeExtended,
						ErrorLocus.Output, ErrorResponse.Retry);
					m_EJService.FireOposEvent(objDE, this);

					m_DataIO.SetCurrentTransaction(m_CurrentTrans);
					m_bSuspend = true;
					return;
				}
				if ( m_bCloseDataSourceProvider == true )
					m_DataIO.CloseCurrentFile();

				((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( m_objPrevCallee );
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

			object objLock1 = this.m_OutputToPrinter;

			try
			{
				m_lWaitTransactionTimeout = objData.GetTimeoutTime();
				// Throttles sending. With a maximum of 3, records 1 to 3 are sent and the count
				// reaches 3. Before the fourth record, the worker waits until the third one's ID
				// is acknowledged, resets the count to 0, sends the fourth and the count becomes
				// 1.
				if (m_iProcessingCount >= m_iMaxProcessingSize)
				{
					this.WaitTransaction(m_lWaitTransactionTimeout);
					m_iProcessingCount = 0;
				}
	
				// The condition check and the send are done under the printer object's lock, so
				// code that locks the same object cannot run between them.
				lock(objLock1)
				{
					try
					{
						m_EJService.ConfirmCondition();
					}
					catch (PrinterStateException ex)
					{
						if (!m_bAsync)
						{
							// A receipt-selected state keeps its own extended code under Failure;
							// any other state is converted by the service. In sync mode this
							// exception goes to the PosControlException handler below, which
							// restores the response object and rethrows.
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
							// Throwing and catching at once turns the state into the same
							// PosControlException as in sync mode, and the error event takes its
							// codes from it.
							try {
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
								m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
								m_DataIO.SetCurrentTransaction(m_CurrentTrans);
								// In async mode a state error is reported and the record is left
								// unsent; the read position is rewound and the worker suspends
								// until it is resumed.
								m_bSuspend = true;
								return;
							}
						}
					}
					m_OutputToPrinter.EJOutputToPrinter(objData);
					// Set only after EJOutputToPrinter returns, so a record whose send throws is
					// not waited for.
					m_iLastSentProcessID = objData.GetTransmitID();
				}
 				++m_iProcessingCount;
			} 
			catch (PosControlException ex)
			{
				int iLength  = m_DataIO.GetDummyDataLength(); // 送信しなかったデータ長
				// In both modes the service receives the data source's dummy data length before
				// the error is reported.
				m_EJService.SetSizeDummyDataToSend(iLength);
				if (!m_bAsync)
				{
					((BaseOutputToPrinterForID_EJ)m_OutputToPrinter).SetOutputResponse( m_objPrevCallee );
					m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_IDLE);
					throw;
				}
				m_EJService.GetEJProperties().GetStateStruct().SetPrintingFromFileState(EJState.EJ_ERROR);
				DeviceErrorEventArgs objDE = new DeviceErrorEventArgs(ex.ErrorCode, ex.ErrorCodeExtended
					, ErrorLocus.Output, ErrorResponse.Retry);
				// Rewinding to the position saved before the read makes the failed record the
				// first one sent after the worker resumes.
				m_DataIO.SetCurrentTransaction(m_CurrentTrans);
				m_EJService.FireOposEvent(objDE, this);
				m_bSuspend = true;
			}
		}

		/// <summary>
		/// 送信済みデータの完了通知を待つ
		/// </summary>
		protected virtual void WaitTransaction( long timeout )
		{
			// Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds; with a
			// timeout of 30000 the limit is 30 seconds from now.
			long lTimeLimit = DateTime.Now.Ticks / 10000 + timeout;
			lock( m_objLockLastReturned ) // synchronized.
			{
				// The loop ends on acknowledgement or, with a positive timeout, at the time limit;
				// each wait lasts only up to the time remaining.
				while ( m_iLastReturnedID < m_iLastSentProcessID )
				{
					long lRemain = lTimeLimit - DateTime.Now.Ticks / 10000;
					if (timeout > 0 && lRemain <= 0)
					{
						break;
					}
					try 
					{
						// A pulse from NotifyID ends the wait early so the IDs are compared again,
						// and interrupts are ignored. For example, with sent ID 5 and returned ID
						// 3, NotifyID(5) wakes this wait and the loop ends.
						System.Threading.Monitor.Wait( m_objLockLastReturned , timeout > 0 ? (int)lRemain : (int)timeout );
					} 
					catch ( System.Threading.ThreadInterruptedException )
					{
					}
				}
			}
			// Raised when the deadline is reached, whether or not all acknowledgements were
			// received.
			if ((DateTime.Now.Ticks / 10000) >= lTimeLimit)
			{
				throw new PosControlException("It could not complete output within the specified period.", ErrorCode.Failure, 1007, null);
			}
		}

		// 印刷完了通知
		public virtual void NotifyID( int iID )
		{
			// Stores the acknowledged ID and wakes a thread waiting in WaitTransaction, which then
			// compares it with m_iLastSentProcessID.
			lock( m_objLockLastReturned ) // synchronized.
			{
				m_iLastReturnedID = iID;
				System.Threading.Monitor.Pulse( m_objLockLastReturned );
			}
		}

		public virtual void NotifyStateResponse( int iStateType )
		{
		}

	}
}
