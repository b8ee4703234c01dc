using System;
using opos.process;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	/// <summary>
	/// It is necessary to process based on the data arrival time for output-command for off-line.
	/// </summary>
	public class OutputToPrinterForProcessIDForOfflineCommand : CommonOutputToPrinterForOfflineCommand,
		BaseOutputToPrinterForID, BaseOutputResponse
	{
		/// <summary>
		/// The registered output response.
		/// </summary>
		protected internal BaseOutputResponse m_OutputResponse = null;

		/// <summary>
		/// Stations whose errors are checked while waiting for the end of print.
		/// </summary>
		protected internal int[] m_aiCheckErrorStationIndex = null;

		/// <summary>
		/// Set under the instance lock by each output call. When it is true, WaitEndOfPrint returns
		/// at once without waiting for the job to print.
		/// </summary>
		internal bool m_bAsyncOutput = false;

		/// <summary>
		/// Get the output response.
		/// </summary>
		/// <returns>The registered output response.</returns>
		public virtual BaseOutputResponse GetOutputResponse()
		{
			return m_OutputResponse;
		}

		/// <summary>
		/// Open
		/// </summary>
		/// <param name="port"></param>
		/// <param name="service"></param>
		/// <param name="responseAnalyzer"></param>
		public override void Open(BasePortControl port, BaseAccessToService service,
			BasePrinterResponseAnalyzer responseAnalyzer)
		{
			// Perform Open
			base.Open(port, service);

			// If the response analyzer is not registered, register with this.
			if (m_ResponseAnalyzer == null && responseAnalyzer != null)
			{
				// Register the response analyzer
				m_ResponseAnalyzer = responseAnalyzer;
				// This object registers itself as the analyzer's response sink and is cleared
				// again in Close.
				m_ResponseAnalyzer.SetOutputResponse(this);
			}
		}

		/// <summary>
		/// Close
		/// </summary>
		public override void Close()
		{
			// Unregistering the response analyzer
			if (m_ResponseAnalyzer != null)
			{
				m_ResponseAnalyzer.SetOutputResponse(null);
				m_ResponseAnalyzer = null;
			}

			// Close
			base.Close();
		}

		/// <summary>
		/// The asynchronous output.
		/// </summary>
		/// <param name="dataStruct"></param>
		public virtual void AsyncOutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				m_bAsyncOutput = true;
				base.OutputToPrinter(dataStruct);
			}
		}

		/// <summary>
		/// OutputToPrinter
		/// </summary>
		/// <param name="dataStruct"></param>
		public override void OutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				m_bAsyncOutput = false;
				base.OutputToPrinter(dataStruct);
			}
		}

		/// <summary>
		/// Register the output response.
		/// </summary>
		/// <param name="outputResponse"></param>
		public virtual void SetOutputResponse(BaseOutputResponse outputResponse)
		{
			m_OutputResponse = outputResponse;
		}

		/// <summary>
		/// GetResponseCommand
		/// </summary>
		/// <param name="iProcessID"></param>
		/// <returns></returns>
		protected override byte[] GetResponseCommand(int iProcessID)
		{
			// Serial responce data
			byte[] abyResponseData = new byte[] { 0x1D, 0x28, 0x48, 0x06, 0x00,
				0x30, 0x30, 0x20, 0x20, 0x20, 0x20};
			// The ID is written as four base-95 digits, most significant first, added onto spaces
			// (0x20). For example, ID 100 gives bytes 7..10 = 0x20, 0x20, 0x21, 0x25. IDs of 95^4
			// or more wrap around.
			int iNum1 = iProcessID % 95;
			int iNum2 = (iProcessID / 95) % 95;
			int iNum3 = (iProcessID / 9025) % 95;
			int iNum4 = (iProcessID / 857375) % 95;
			abyResponseData[10] += (byte)iNum1;
			abyResponseData[9] += (byte)iNum2;
			abyResponseData[8] += (byte)iNum3;
			abyResponseData[7] += (byte)iNum4;
			return abyResponseData;
		}

		// --- Issued waiting for a response. ---
		/// <summary>
		/// Wait until the specified process has been printed.
		/// </summary>
		/// <param name="aiStationIndex">Stations to check for errors</param>
		/// <param name="iProcessID">Process ID to wait for</param>
		/// <param name="lTimeout">Timeout in milliseconds</param>
		/// <returns>true if printed</returns>
		public virtual bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			return WaitEndOfPrint(aiStationIndex, iProcessID, lTimeout);
		}

		// --- Acquire the error information. ---
		/// <summary>
		/// Get the error of the specified stations.
		/// </summary>
		/// <param name="aiStationIndex">Stations to check</param>
		/// <returns>The error</returns>
		public virtual Microsoft.PointOfService.PosControlException GetError(int[] aiStationIndex)
		{
			Microsoft.PointOfService.PosControlException exception = null;
			try
			{
				CheckError(aiStationIndex);
			}
			catch (Microsoft.PointOfService.PosControlException ex)
			{
				RecoverError(ex);
				exception = ex;
			}
			if (exception == null)
			{
				// When no station reports an error, the last power-on notification matching the
				// current transmission means the printer lost power. Otherwise the wait is
				// reported as a timeout.
				if (m_iLastPowerONID == m_iTransmitID)
				{
					// Power loss
					exception = m_UPOSExceptionCreator.CreatePosControlException(
						111,
						5009, "", null);
				}
				else
				{
					// Timeout
					exception = m_UPOSExceptionCreator.CreatePosControlException(
						111,
						1007, "It could not complete output within the specified period.", null);
				}
			}
			return exception;
		}

		/// <summary>
		/// WaitEndOfPrint
		/// </summary>
		/// <param name="iProcessID"></param>
		/// <param name="lTimeout"></param>
		/// <returns></returns>
		protected override bool WaitEndOfPrint(int iProcessID, long lTimeout)
		{
			if (m_bAsyncOutput)
			{
				return true;
			}

			return WaitEndOfPrint(m_aiStationIndex, iProcessID, lTimeout);
		}

		/// <summary>
		/// Wait for the end of print of the specified process.
		/// </summary>
		/// <param name="aiStationIndex">Stations to check for errors</param>
		/// <param name="iProcessID">Process ID to wait for</param>
		/// <param name="lTimeout">Timeout in milliseconds</param>
		/// <returns>true if printed</returns>
		protected internal virtual bool WaitEndOfPrint(int[] aiStationIndex, int iProcessID, long lTimeout)
		{
			long lRemainingTimeout = lTimeout;
			long lStartTime;
			long lCurrentTime;
			bool bRet;

			DateTime nowTime = System.DateTime.Now;
			// Milliseconds since 1970, built from DateTime ticks. Only differences are used, so
			// local clock changes can shift the timeout.
			lStartTime = (nowTime.Ticks - 621355968000000000L) / 10000L;

			lock (m_objLockPrinted)
			{
				m_aiCheckErrorStationIndex = aiStationIndex;
				// The wait ends when the job has printed or an error has been recorded at or after
				// this ID. Only printing counts as success.
				while ((m_iLastPrintedID < iProcessID) && (m_iLastErrorID < iProcessID))
				{		       
					try
					{	
						// With a zero or negative timeout there is no wait, and the loop exits on
						// the recalculation below.
						if (lRemainingTimeout > 0)
						{
							// --- The timeout has not expired is ---
							System.Threading.Monitor.Wait(m_objLockPrinted, TimeSpan.FromMilliseconds(lRemainingTimeout));
						}
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}

					// --- Recalculation of timeout. ---
					nowTime = System.DateTime.Now;
					lCurrentTime = (nowTime.Ticks - 621355968000000000L) / 10000L;
					lRemainingTimeout = lTimeout - (lCurrentTime - lStartTime);
					if (lRemainingTimeout <= 0)
					{
						break;
					}
				}

				// --- if there is no relationship between the processing --- next time
				m_aiCheckErrorStationIndex = null;

				if (m_iLastPrintedID >= iProcessID)
				{
					bRet = true;
				}
				else
				{
					bRet = false;
				}
			}

			return bRet;

		}

		// --- The received response notification. ---
		/// <summary>
		/// Notify the ID of the printed process.
		/// </summary>
		/// <param name="iID">Printed process ID</param>
		public virtual void NotifyID(int iID)
		{
			lock (m_objLockPrinted)
			{
				// Pulse wakes one waiter. It relies on a single thread waiting on m_objLockPrinted
				// at a time.
				m_iLastPrintedID = iID;
				// --- The response notification to the output-processing is ---
				System.Threading.Monitor.Pulse(m_objLockPrinted);
			}

			// Called outside the lock. It fails if no output response has been registered.
			m_OutputResponse.NotifyID(iID);
		}

		// --- Was notified of the state by the polling. ---
		/// <summary>
		/// Notify the state response.
		/// </summary>
		/// <param name="iStateType">State type</param>
		public virtual void NotifyStateResponse(int iStateType)
		{
			int iErrorID;

			// Locks are always taken printed-then-transmitted. Keep this order everywhere to avoid
			// deadlock.
			lock (m_objLockPrinted)
			{
				lock (m_objLockTransmitted)
				{
					iErrorID = m_iLastErrorID;
					// State type 1 is handled as a power-on. All pending IDs are marked failed and
					// the power-on ID is recorded for GetError.
					if (iStateType == 1)
					{
						// --- Start of transmission while exiting the wait. ---
						m_iLastErrorID = m_iTransmitID;
						m_iLastPowerONID = m_iTransmitID;
						System.Threading.Monitor.Pulse(m_objLockTransmitted);
						System.Threading.Monitor.Pulse(m_objLockPrinted);
						return;
					}

					// --- Whether any changes since the transmission? --
					if (iErrorID < m_iLastTransmitID)
					{

						// --- To check errors that occurred since the last transmission. ---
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

					// --- The processing waiting --- Processing
					if (m_aiCheckErrorStationIndex == null)
					{
						return;
					}

					// --- Whether any changes since the last processing? ---
					if (iErrorID < m_iTransmitID)
					{

						// --- To check errors that occurred since the last transmission. ---
						try
						{
							CheckError(m_aiCheckErrorStationIndex);
						}
						catch (Microsoft.PointOfService.PosControlException e)
						{
							// Never lower m_iLastErrorID, because the wait loop compares it
							// against pending IDs.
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
