/*
 * Sends printer output whose status request carries a process ID, and lets callers wait until that
 * ID prints or fails. The analyzer attached in Open calls NotifyID and NotifyStateResponse, which
 * advance m_iLastPrintedID and m_iLastErrorID and pulse the monitors. NotifyID also forwards to
 * the attached output response. Synchronous output waits for completion and asynchronous output
 * skips that wait. GetError turns the printer state after a failed wait into an exception.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	using System;

	using jp.co.mivolix.pos.comm.v4_0001;
	
	using Microsoft.PointOfService;
	
	public class OutputToPrinterForProcessID:CommonOutputToPrinter, BaseOutputToPrinterForID
	{
		public virtual void  SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputResponse = outputResponse;
		}
		
		public virtual BaseOutputResponse GetOutputResponse()
		{
			return m_OutputResponse;
		}
		
		public override void  Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			base.Open(port, service);
			
			// A later Open keeps the analyzer already attached; only the first non-null one is
			// taken.
			if (m_ResponseAnalyzer == null)
			{
				if (responseAnalyzer != null)
				{
					m_ResponseAnalyzer = responseAnalyzer;
					m_ResponseAnalyzer.SetOutputResponse(this);
				}
			}
		}
		
		public override void  Close()
		{
			// Detaching first stops the analyzer from calling back into this object once it is
			// closed.
			if (m_ResponseAnalyzer != null)
			{
				m_ResponseAnalyzer.SetOutputResponse(null);
				m_ResponseAnalyzer = null;
			}
			
			base.Close();
		}
		
		protected BaseOutputResponse m_OutputResponse;
		/// <summary>
		/// While this is true, the two-argument WaitEndOfPrint returns at once instead of waiting.
		/// </summary>
		public bool m_bAsyncOutput = false;
		public virtual void  AsyncOutputToPrinter(OutputDataStruct dataStruct)
		{
			// Locking this keeps the other output method from flipping m_bAsyncOutput during the
			// base call.
			lock (this)
			{
				m_bAsyncOutput = true;
				// When the power status capability is 1, NoHardware with extended code 5008 is
				// rethrown as Offline with 5009 and the inner exception's message. Every other
				// error is rethrown.
				try
				{
					base.OutputToPrinter(dataStruct);
				}
				catch(PosControlException e)
				{
					// 支障対応
					if(m_objPort.GetCapPowerStatus() == 1)
					{
						// 操作(封止ふたが開いています)
						if(e.ErrorCode == ErrorCode.NoHardware && e.ErrorCodeExtended == 5008)
						{
							ErrorCode tempErrorCode = ErrorCode.Offline;
							int tempErrorCodeExtended = 5009;
							throw new PosControlException(e.InnerException.Message,tempErrorCode,tempErrorCodeExtended);
						}
						
						throw(e);
					}
					
					throw(e);
				}
			}
		}
		
		public override void  OutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				// Cleared so the base output path waits for completion; errors are remapped as in
				// AsyncOutputToPrinter.
				m_bAsyncOutput = false;
				try
				{
					base.OutputToPrinter(dataStruct);
				}
				catch(PosControlException e)
				{
					// 支障対応
					if(m_objPort.GetCapPowerStatus() == 1)
					{
						// 操作(封止ふたが開いています)
						if(e.ErrorCode == ErrorCode.NoHardware && e.ErrorCodeExtended == 5008)
						{
							ErrorCode tempErrorCode = ErrorCode.Offline;
							int tempErrorCodeExtended = 5009;
							throw new PosControlException(e.InnerException.Message,tempErrorCode,tempErrorCodeExtended);
						}
						
						throw(e);
					}
					
					throw(e);
				}
			}
		}
		
		/// <summary>
		/// Writes the ID into bytes 7–10 as four base-93 digits, most significant first, each
		/// offset from 32, so every byte is in 32..124. Example: ID 100 gives digits 0,0,1,7, which
		/// makes the bytes 32,32,33,39. IDs of 74,805,201 (93^4) or more lose their top digit.
		/// </summary>
		protected override byte[] GetResponseCommand(int iProcessID)
		{
			byte[] data = new byte[]{
										0x1d,
										0x28,
										0x48,
										6,
										0,
										0x30,
										0x30,
										32,
										32,
										32,
										32
									};
			
			int temp = (iProcessID % (126 - 32 - 1));
			data[10] += (byte) (temp);
			data[9] += (byte) ((iProcessID / (126 - 32 - 1)) % (126 - 32 - 1));
			data[8] += (byte) ((iProcessID / ((126 - 32 - 1) * (126 - 32 - 1))) % (126 - 32 - 1));
			data[7] += (byte) ((iProcessID / ((126 - 32 - 1) * (126 - 32 - 1) * (126 - 32 - 1))) % (126 - 32 - 1));
			
			return data;
		}
		
		protected int[] m_aiCheckErrorStationIndex = null;
		
		public virtual bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			return WaitEndOfPrint(aiStationIndex, iProcessID, lTimeout);
		}
		
		/// <summary>
		/// Returns what CheckError throws for these stations, after RecoverError. If nothing is
		/// thrown, it builds a Failure exception: code 5009 when the power-on point equals
		/// m_iTransmitID, otherwise 1007 with the timeout text.
		/// </summary>
		public virtual PosControlException GetError(int[] aiStationIndex)
		{
			PosControlException objException = null;
			
			try
			{
				CheckError(aiStationIndex);
			}
			catch (PosControlException objExceptionTmp)
			{
				RecoverError(objExceptionTmp);
				objException = objExceptionTmp;
			}
			
			if (objException == null)
			{
				// ※　調整を行っていると発生する可能性がある。
				if (m_iLastPowerONID == m_iTransmitID)
				{
					objException = m_UPOSExceptionCreator.CreatePosControlException((int) ErrorCode.Failure, 
						5009, "", null);
				}
				else
				{
					objException = m_UPOSExceptionCreator.CreatePosControlException((int) ErrorCode.Failure, 
						1007, "It could not complete output within the specified period."
						, null);
				}
			}
			
			return (objException);
		}
		
		//
		//	処理待ち
		//
		protected override bool WaitEndOfPrint(int iProcessID, long lTimeout)
		{
			// 非同期帳票印刷の場合はobjErrorに支障が詰まれていくのでここでは何もしない
			if(m_bAsyncOutput)
				return(true);
			
			return (WaitEndOfPrint(m_aiStationIndex, iProcessID, lTimeout));
		}
		
		/// <summary>
		/// m_aiCheckErrorStationIndex is published during the wait so NotifyStateResponse can check
		/// these stations while Monitor.Wait has released the lock, and it is cleared afterwards. A
		/// zero timeout checks the IDs once without waiting. The result is true only for a printed
		/// ID.
		/// </summary>
		protected virtual bool WaitEndOfPrint(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			long lRestTimeout = lTimeout;
			long lStartTimeMillis = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			
			lock (m_objLockPrinted)
			{
				m_aiCheckErrorStationIndex = aiStationIndex;
				
				do 
				{
					if (m_iLastPrintedID >= iProcessID || m_iLastErrorID >= iProcessID)
					{
						break;
					}
					
					try
					{
						if (lRestTimeout > 0)
						{
							System.Threading.Monitor.Wait(m_objLockPrinted, TimeSpan.FromMilliseconds(lRestTimeout));
						}
					}
					catch (System.Threading.ThreadInterruptedException e)
					{
					}
					
					lRestTimeout = lTimeout - (System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - lStartTimeMillis);
				}
				while (lRestTimeout > 0);
				
				m_aiCheckErrorStationIndex = null;
				
				if (m_iLastPrintedID >= iProcessID)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		/// <summary>
		/// Stores iID itself as the printed ID and wakes one waiter, then forwards the ID outside
		/// the lock.
		/// </summary>
		public virtual void  NotifyID(int iID)
		{
			lock (m_objLockPrinted)
			{
				m_iLastPrintedID = iID;
				System.Threading.Monitor.Pulse(m_objLockPrinted);
			}
			
			m_OutputResponse.NotifyID(iID);
		}
		
		/// <summary>
		/// iTemp keeps the error ID from before this call, so both checks below compare against the
		/// same starting value.
		/// </summary>
		public virtual void  NotifyStateResponse(int iStateType)
		{
			lock (m_objLockPrinted)
			{
				lock (m_objLockTransmitted)
				{
					int iTemp = m_iLastErrorID;
					
					// Power notification: every ID up to m_iTransmitID is marked failed and
					// becomes the power-on point.
					if (iStateType == PrinterIOConst.PTR_POWER_NOTIFY_RESPONSE)
					{
						m_iLastErrorID = m_iTransmitID;
						m_iLastPowerONID = m_iTransmitID;
						
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
						
						return ;
					}
					
					// Runs only when errors are not yet recorded up to the last transmitted ID. On
					// failure it marks those failed, wakes transmit waiters and calls
					// RecoverError.
					if (iTemp < m_iLastTransmitID)
					{
						try
						{
							if (m_aiStationIndex != null)
							{
								CheckError(m_aiStationIndex);
							}
						}
						catch (PosControlException e)
						{
							m_iLastErrorID = m_iLastTransmitID;
							
							System.Threading.Monitor.Pulse(m_objLockTransmitted);
							
							RecoverError(e);
						}
					}
					
					if (m_aiCheckErrorStationIndex == null)
					{
						return ;
					}
					
					if (iTemp < m_iTransmitID)
					{
						try
						{
							CheckError(m_aiCheckErrorStationIndex);
						}
						catch (PosControlException e)
						{
							// Raises the error ID to m_iTransmitID without lowering it, then wakes
							// the waiter so WaitEndOfPrint returns false.
							if (m_iLastErrorID < m_iTransmitID)
							{
								m_iLastErrorID = m_iTransmitID;
							}
							
							System.Threading.Monitor.Pulse(m_objLockPrinted);
							
							RecoverError(e);
						}
					}
				}
			}
		}
	}
}
