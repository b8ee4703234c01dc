/*
 * Adds process-ID tracking to the EJ-aware printer output. Each send can carry a response command
 * encoding the transmit ID; the response analyzer registered in Open reports printed IDs through
 * NotifyID and state changes through NotifyStateResponse. These record the last printed and error
 * IDs and wake threads blocked in WaitEndOfPrint on m_objLockPrinted. Asynchronous output skips
 * that wait, and WaitPrinted and GetError let callers wait or fetch the error afterwards.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.ej;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	public class OutputToPrinterForProcessID_EJForOfflineCommand : CommonOutputToPrinterAndEJForOfflineCommand, BaseOutputToPrinterForID_EJ, BaseOutputToPrinterForID, BaseOutputToPrinter, BaseOutputResponse
	{
		
		protected internal BaseOutputResponse	m_OutputResponse;

		protected internal int[]					m_aiCheckErrorStationIndex;

		/// <summary>
		/// Read by WaitEndOfPrint(int, long) for the output in progress; both output methods hold
		/// the instance lock for the whole send.
		/// </summary>
		internal bool							m_bAsyncOutput;

		public virtual BaseOutputResponse GetOutputResponse()
		{
			return m_OutputResponse;
		}
		
		public override void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			base.Open(port, service);
			if (responseAnalyzer != null)
			{
				m_ResponseAnalyzer = responseAnalyzer;
				// Close unregisters this instance again, so the analyzer stops calling back into
				// it.
				m_ResponseAnalyzer.SetOutputResponse(this);
			}
		}
		
		public override void Close()
		{
			if (m_ResponseAnalyzer != null)
			{
				m_ResponseAnalyzer.SetOutputResponse(null);
				m_ResponseAnalyzer = null;
			}
			base.Close();
		}
		
		public virtual void AsyncOutputToPrinter(OutputDataStruct dataStruct)
		{
			lock(this)
			{
				m_bAsyncOutput = true;
				base.OutputToPrinter(dataStruct);
			}
		}
		
		public override void OutputToPrinter(OutputDataStruct dataStruct)
		{
			lock(this)
			{
				m_bAsyncOutput = false;
				base.OutputToPrinter(dataStruct);
			}
		}
		
		public virtual void SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputResponse = outputResponse;
		}

		/// <summary>
		/// Encodes the ID as four base-95 digits added to 0x20, the most significant in byte 7. For
		/// ID 9125 = 95 * 95 + 95 + 5, bytes 7 to 10 become 0x20, 0x21, 0x21, 0x25. IDs of 95^4 or
		/// more lose their highest digit.
		/// </summary>
		protected override byte[] GetResponseCommand(int iProcessID)
		{
			byte[] command = {0x1d, 0x28, 0x48, 0x06, 0x00, 0x30, 0x30, 0x20, 0x20, 0x20, 0x20};
			
			int iTemp1 = iProcessID % 95;
			int iTemp4 = (iProcessID / (95)) % 95;
			int iTemp3 = (iProcessID / (95 * 95)) % 95;
			int iTemp2 = (iProcessID / (95 * 95 * 95)) % 95;
			
			command[10] = (byte)(command[10] + iTemp1);
			command[9] = (byte)(command[9] + iTemp4);
			command[8] = (byte)(command[8] + iTemp3);
			command[7] = (byte)(command[7] + iTemp2);
			
			return command;
		}


		public virtual bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			return WaitEndOfPrint(aiStationIndex, iProcessID, lTimeout);
		}
		
		/// <summary>
		/// Returns the station error found by CheckError after recovery, or else a Failure
		/// exception: 5009 when a power-on was recorded at the current transmit ID, 1007 for a
		/// plain timeout.
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException GetError(int[] aiStationIndex)
		{
			Microsoft.PointOfService.PosControlException pe = null;
			try
			{
				CheckError(aiStationIndex);
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				RecoverError(e);
				pe = e;
			}
			if (pe == null)
			{
				if (m_iLastPowerONID == m_iTransmitID)
				{
					pe = m_UPOSExceptionCreator.CreatePosControlException((int)Microsoft.PointOfService.ErrorCode.Failure, 5009, "", null);
				}
				else
				{
					pe = m_UPOSExceptionCreator.CreatePosControlException((int)Microsoft.PointOfService.ErrorCode.Failure, 1007, "It could not complete output within the specified period.", null);
				}
			}
			
			return pe;
		}
		
		protected override bool WaitEndOfPrint(int iProcessID, long lTimeout)
		{
			// Asynchronous sends report success at once; the caller can wait afterwards through
			// WaitPrinted.
			if (m_bAsyncOutput)
			{
				return true;
			}
			
			return WaitEndOfPrint(m_aiStationIndex, iProcessID, lTimeout);
		}
		
		/// <summary>
		/// Waits on m_objLockPrinted until the printed ID or the error ID reaches iProcessID or
		/// time runs out, then returns true only if the ID was printed. Remaining time is
		/// recomputed after each wake from elapsed milliseconds, the constant in the tick
		/// arithmetic cancelling out; a 3000 ms timeout woken after 1200 ms waits 1800 more. With a
		/// timeout of 0 or less the IDs are checked once without waiting.
		/// </summary>
		protected internal virtual bool WaitEndOfPrint(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			long BeginTime = lTimeout;
			long StaticTimeout = 0;
			
			System.DateTime NowTime = System.DateTime.Now;
			StaticTimeout = ((NowTime.Ticks - 621355968000000000L) / 10000L);
			
			lock (m_objLockPrinted)
			{
				// Published during the wait so NotifyStateResponse can check these stations and
				// end the wait on an error.
				m_aiCheckErrorStationIndex = aiStationIndex;
				do
				{
					if (m_iLastPrintedID >= iProcessID)
					{
						break;
					}
					if (m_iLastErrorID >= iProcessID)
					{
						break ;
					}
					else
					{
						try
						{
							if (BeginTime > 0)
							{
								System.Threading.Monitor.Wait(m_objLockPrinted, System.TimeSpan.FromMilliseconds((double) BeginTime));
							}
						}
						catch (System.Threading.ThreadInterruptedException)
						{
						}
						BeginTime = (lTimeout - (((System.DateTime.Now.Ticks - 621355968000000000L) / 10000L) - StaticTimeout));
					}
				}
				while(BeginTime > 0);
				
				m_aiCheckErrorStationIndex = null;
				
				if (m_iLastPrintedID >= iProcessID)
				{
					return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// Records the printed ID and wakes a waiter, then forwards the ID to any chained receiver
		/// outside the lock.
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
		
		/// <summary>
		/// Takes the printed lock before the transmitted lock. State type 1 marks the current
		/// transmit ID as both errored and power-on, ending any wait with the 5009 result. Other
		/// types check the current output's stations when recorded errors trail the last
		/// transmitted ID, then the stations of a pending print wait, recording the error ID and
		/// waking the matching waiter on failure.
		/// </summary>
		public virtual void  NotifyStateResponse(int iStateType)
		{
			lock (m_objLockPrinted)
			{
				lock (m_objLockTransmitted)
				{
					int iOldLastErrorID = m_iLastErrorID;
					
					if (1 == iStateType)
					{
						m_iLastErrorID = m_iTransmitID;
						m_iLastPowerONID = m_iTransmitID;
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
					}
					else
					{
						if (iOldLastErrorID < m_iLastTransmitID)
						{
							try
							{
								if (m_aiStationIndex != null)
								{
									CheckError(m_aiStationIndex);
								}
							}
							catch (Microsoft.PointOfService.PosControlException e)
							{
								m_iLastErrorID = m_iLastTransmitID;

								System.Threading.Monitor.Pulse(m_objLockTransmitted);
								RecoverError(e);
							}
						}
						// No print wait is in progress, so nothing more needs checking.
						if (m_aiCheckErrorStationIndex == null)
						{
							return ;
						}
						if (iOldLastErrorID < m_iTransmitID)
						{
							try
							{
								CheckError(m_aiCheckErrorStationIndex);
							}
							catch (Microsoft.PointOfService.PosControlException e)
							{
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
}
