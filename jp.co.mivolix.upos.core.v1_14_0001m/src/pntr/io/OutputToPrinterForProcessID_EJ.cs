/*
 * Sends printer output, with the base's EJ handling, where the status request carries a process
 * ID, and lets callers wait until that ID prints or fails. Open attaches the response analyzer,
 * whose NotifyID and NotifyStateResponse callbacks advance m_iLastPrintedID and m_iLastErrorID and
 * pulse the monitors. NotifyID also reaches the output response, if one is set. Asynchronous
 * output skips the completion wait, and GetError builds an exception describing why a wait ended.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	using System;

	using jp.co.mivolix.pos.comm.v4_0001;
	
	using Microsoft.PointOfService;
	
	public class OutputToPrinterForProcessID_EJ:CommonOutputToPrinterAndEJ, BaseOutputToPrinterForID_EJ
	{
		protected BaseOutputResponse m_OutputResponse;
		
		public virtual void  SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputResponse = outputResponse;
		}
		
		public override void  Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
        {
			base.Open(port, service);
			
			// Each Open with a non-null analyzer replaces the one attached before.
			if (responseAnalyzer != null)
			{
				m_ResponseAnalyzer = responseAnalyzer;
				m_ResponseAnalyzer.SetOutputResponse(this);
			}
		}
		
		public override void  Close()
		{
			if (m_ResponseAnalyzer != null)
			{
				m_ResponseAnalyzer.SetOutputResponse(null);
				m_ResponseAnalyzer = null;
			}
			
			base.Close();
		}
		
		public bool m_bAsyncOutput = false;
		/// <summary>
		/// The flag makes the two-argument WaitEndOfPrint return true at once. Locking this keeps
		/// OutputToPrinter from resetting the flag mid-call.
		/// </summary>
		public virtual void  AsyncOutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				m_bAsyncOutput = true;
				base.OutputToPrinter(dataStruct);
			}
		}
		
		public override void  OutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				m_bAsyncOutput = false;
				base.OutputToPrinter(dataStruct);
			}
		}
		
		/// <summary>
		/// The ID fills bytes 7–10 as four base-93 digits added to 32, highest first. Example: 100
		/// gives 0,0,1,7, so the bytes are 32,32,33,39. From 74,805,201 upward the top digit is
		/// lost.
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
		/// Reports the error CheckError throws, after recovering from it. With no error, it builds
		/// Failure with 5009 when the power-on point equals m_iTransmitID, or 1007 with the timeout
		/// message otherwise.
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
		/// While Monitor.Wait has released the lock, NotifyStateResponse reads
		/// m_aiCheckErrorStationIndex to check these stations; it is reset to null afterwards. With
		/// a timeout of zero or less, the IDs are tested once. Only a printed ID returns true.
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
		/// Records iID as printed, wakes one waiter, and then passes the ID to m_OutputResponse
		/// when one is set.
		/// </summary>
		public virtual void  NotifyID(int iID)
		{
			lock (m_objLockPrinted)
			{
				m_iLastPrintedID = iID;
				System.Threading.Monitor.Pulse(m_objLockPrinted);
			}
			
			if (m_OutputResponse != null)
			{
				m_OutputResponse.NotifyID(iID);
			}
		}
		
		public virtual void  NotifyStateResponse(int iStateType)
		{
			lock (m_objLockPrinted)
			{
				lock (m_objLockTransmitted)
				{
					// Snapshot of the error ID before any change here; both later checks use it.
					int iTemp = m_iLastErrorID;
					
					if (iStateType == PrinterIOConst.PTR_POWER_NOTIFY_RESPONSE)
					{
						m_iLastErrorID = m_iTransmitID;
						m_iLastPowerONID = m_iTransmitID;
						
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
						
						return ;
					}
					
					// Skipped once errors already cover the last transmitted ID. A failure marks
					// up to that ID as failed, pulses the transmit monitor and recovers.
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
					
					// Only a WaitEndOfPrint in progress leaves stations here to check.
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
							// The error ID only ever moves up to m_iTransmitID, and the pulse
							// releases WaitEndOfPrint with a false result.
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
		
		public virtual BaseOutputResponse GetOutputResponse()
		{
			return m_OutputResponse;
		}
	}
}
