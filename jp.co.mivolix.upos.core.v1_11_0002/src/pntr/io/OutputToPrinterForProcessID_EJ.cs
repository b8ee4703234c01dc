using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	//------------------------------------------------------------------------------
	/// <summary> Output the printer Class [for Process ID(EJ)] </summary>
	/// <remarks>
	/// Class for outputting to printer
	/// </remarks>
	//------------------------------------------------------------------------------
	public class OutputToPrinterForProcessID_EJ : CommonOutputToPrinterAndEJ, BaseOutputToPrinterForID_EJ, BaseOutputToPrinterForID, BaseOutputToPrinter, BaseOutputResponse
	{
		// Response output
		protected BaseOutputResponse	m_OutputResponse = null;

		// Station index for checking error
		protected int[] m_aiCheckErrorStationIndex = null;
		
		// Asynchronous output state
		public bool		m_bAsyncOutput = false;

		//------------------------------------------------------------------------------
		/// <summary> Set a response output destination</summary>
		/// <param name="outputResponse">Response output</param>
		/// <remarks> 
		/// Set a response output destination
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void SetOutputResponse(BaseOutputResponse outputResponse) {
			m_OutputResponse = outputResponse;
		}

		//------------------------------------------------------------------------------
		/// <summary> Open </summary>
		/// <param name="port">Port</param>
		/// <param name="service">Service</param>
		/// <param name="responseAnalyzer">Response analyzer</param>
		/// <remarks> 
		/// Open
		/// </remarks>
		//------------------------------------------------------------------------------
		public override void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer) {
			// The base class opens the port and service before the analyzer is linked, so the
			// analyzer's first responses find the output ready.
			base.Open(port, service);

			if (responseAnalyzer != null) {
				am = responseAnalyzer;
				// Registers this object as the analyzer's response sink so that NotifyID and
				// NotifyStateResponse are called back here.
				am.SetOutputResponse(this);
			}
		}

		//------------------------------------------------------------------------------
		/// <summary> [Override] Close </summary>
		/// <remarks> 
		/// [Override] Close
		/// </remarks>
		//------------------------------------------------------------------------------
		public override void Close() {
			if (am != null) {
				// Unhooks the analyzer before the base close so that no callback reaches a closing
				// output.
				am.SetOutputResponse(null);
				am = null;
			}
			base.Close();
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Asynchronous output of a format class to the printer </summary>
		/// <param name="dataStruct">Data struct for printing</param>
		/// <remarks> 
		/// Asynchronous output of a format class to the printer
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void AsyncOutputToPrinter(OutputDataStruct dataStruct) {
			lock (this) {
				// The flag is set under the lock and read by WaitEndOfPrint, so async output
				// returns without waiting for completion.
				m_bAsyncOutput = true;
				base.OutputToPrinter(dataStruct);
			}
		}

		//------------------------------------------------------------------------------
		/// <summary> Output of a format class to the printer </summary>
		/// <param name="dataStruct">Data struct for printing</param>
		/// <remarks> 
		/// Output of a format class to the printer
		/// </remarks>
		//------------------------------------------------------------------------------
		public override void OutputToPrinter(OutputDataStruct dataStruct) {
			lock (this) {
				// Clears the async flag so this call waits for completion as usual.
				m_bAsyncOutput = false;
				base.OutputToPrinter(dataStruct);
			}
		}

		//------------------------------------------------------------------------------
		/// <summary> [Override] Acquisition of response acquisition command </summary>
		/// <param name="iProcessID">Process ID</param>
		/// <returns> Response acquisition command </returns>
		/// <remarks> 
		/// [Override] Acquisition of response acquisition command
		/// </remarks>
		//------------------------------------------------------------------------------
		protected override byte[] GetResponseCommand(int iProcessID) {
			byte[] abyCommand = new byte[] {0x1d, 0x28, 0x48, 0x06, 0x00, 0x30, 0x30, 0x20, 0x20, 0x20, 0x20};
			// Splits the process ID into four base-95 digits, most significant in byte 7. Each
			// digit is added to 0x20, giving printable bytes 0x20 to 0x7E. For example, 100 gives
			// digits 0, 0, 1, 5, so bytes 7 to 10 become 0x20, 0x20, 0x21, 0x25. IDs of 95^4
			// (81450625) or more lose their high part.
			int iVal4 = iProcessID % 95;
			int iVal3 = (int)(iProcessID / 95) % 95;
			int iVal2 = (int)((iProcessID / 9025) % 95);
			int iVal1 = (int)((iProcessID / 857375) % 95);

			// Check value setting
			abyCommand[10] += (byte)iVal4;
			abyCommand[ 9] += (byte)iVal3;
			abyCommand[ 8] += (byte)iVal2;
			abyCommand[ 7] += (byte)iVal1;

			return abyCommand;
		}

		//------------------------------------------------------------------------------
		/// <summary> Printing finish waiting </summary>
		/// <param name="aiStationIndex">Station index</param>
		/// <param name="iProcessID">Process ID</param>
		/// <param name="lTimeout">Timeout milliseconds, 0 and in the case of the above, and infinite waiting</param>
		/// <returns> Normal completion = true, timeout = false </returns>
		/// <remarks> 
		/// Printing finish waiting
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout) {
			return WaitEndOfPrint(aiStationIndex, iProcessID, lTimeout);
		}

		//------------------------------------------------------------------------------
		/// <summary> BaseOutputToPrinter implementation. Error acquisition for arbitral station </summary>
		/// <param name="aiStationIndex">Station index</param>
		/// <returns> PosControlException if there is error otherwise null </returns>
		/// <remarks> 
		/// BaseOutputToPrinter implementation. Error acquisition for Arbitral station
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual PosControlException GetError(int[] aiStationIndex) {
			PosControlException ple = null;

			try {
				CheckError(aiStationIndex);
			} catch (PosControlException ple1) {
				ple = ple1;
			}
			// With no station error, the result tells an error state reached through the state
			// response (5009) apart from a timeout (1007). Callers always get an exception, never
			// null.
			if (ple == null) {
				if (this.at == this.an) {
					ple = this.ax.CreatePosControlException(111, 5009, "", null);
				} else {
					ple = this.ax.CreatePosControlException(111, 1007, "It could not complete output within the specified period.", null);
				}
			}
			return ple;
		}

		//------------------------------------------------------------------------------
		/// <summary> [Override] Printing finish wait (overridden) </summary>
		/// <param name="iProcessID">Process ID</param>
		/// <param name="lTimeout">Timeout</param>
		/// <returns> The printing process is finished = true, timeout = false，received process ID = false </returns>
		/// <remarks> 
		/// [Override] Printing finish wait (overridden)
		/// </remarks>
		//------------------------------------------------------------------------------
		protected override bool WaitEndOfPrint(int iProcessID, long lTimeout) {
			// Async output never waits for completion, so the call always counts as finished.
			if (m_bAsyncOutput) {
				return true;
			}
			
			return WaitEndOfPrint(aw, iProcessID, lTimeout);
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Printing finish waiting </summary>
		/// <param name="aiStationIndex">Station index</param>
		/// <param name="iProcessID">Process ID</param>
		/// <param name="lTimeout">Timeout</param>
		/// <returns> The printing process is finished = true, timeout = false，received process ID = false </returns>
		/// <remarks> 
		/// Printing finish waiting
		/// </remarks>
		//------------------------------------------------------------------------------
		protected virtual bool WaitEndOfPrint(int[] aiStationIndex, int iProcessID, long lTimeout) {
			// Remaining time until timeout
			long lLastTime = lTimeout;

			long lTime;
			// Milliseconds since the epoch from wall-clock ticks, used only to measure elapsed
			// time.
			lTime = DateTime.Now.Ticks / 10000;

			lock(av) {
				// Publishes the stations to check so NotifyStateResponse can end this wait on an
				// error.
				m_aiCheckErrorStationIndex = aiStationIndex; 
				
				for(;;){
					// Stops when a completed ID (aq) or an error ID (ar) has reached this job. IDs
					// are taken to rise, so a later ID also covers earlier jobs.
					if (aq >= iProcessID || ar >= iProcessID) break;

					try {
						// A timeout of 0 or less skips the wait and gives up on the first pass, so
						// it does not mean waiting without limit.
						if (lLastTime > 0 ) {
							Monitor.Wait(av, TimeSpan.FromMilliseconds((double) lLastTime));
						}
					} catch (ThreadInterruptedException){
					}

					// Remaining time
					lLastTime = lTimeout - ((DateTime.Now.Ticks / 10000) - lTime);

					// Re-checks the ID only after each wake, so a pulse, a timeout or an interrupt
					// all come back here.
					if (lLastTime <= 0){
						break;
					}
				}

				// Cleared before return so that later state responses stop checking these
				// stations.
				m_aiCheckErrorStationIndex = null;

				// Success only if the completion ID arrived; ending on an error ID or timeout
				// returns false.
				if (aq >= iProcessID) {
					return true;
				} else {
					return false;
				}
			}
		}

		//------------------------------------------------------------------------------
		/// <summary> Process ID notification </summary>
		/// <param name="iID">Id</param>
		/// <remarks> 
		/// Process ID notification
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void NotifyID(int iID) {
			lock(av) {
				// Records the highest finished ID and wakes WaitEndOfPrint, done under av to match
				// its lock.
				aq = iID;
				Monitor.Pulse(av);
			}
			// Passed on outside the lock so the chained sink cannot block waiters.
			if (m_OutputResponse != null) {
				m_OutputResponse.NotifyID(iID);
			}
		}

		//------------------------------------------------------------------------------
		/// <summary> Notification of the state response </summary>
		/// <remarks> 
		/// Notification of the state response
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual void NotifyStateResponse(int iStateType) {
			int iTempProcessID;
			
			lock(av) {
				// Locks are taken av then au; other code taking both must use the same order to
				// avoid deadlock.
				lock(au) {		// Lock the error variable and process ID
					iTempProcessID = ar;

					if (iStateType == 1) {
						// A state type of 1 marks every job up to an as failed and wakes both
						// waiters without checking stations.
						ar = an;
						at = an;
						Monitor.Pulse(au);
						Monitor.Pulse(av);
						return;
					}
					
					// Only jobs not yet marked as errors up to ao are checked; an error raises the
					// error ID to ao.
					if (iTempProcessID < ao) {
						try {
							if (aw != null) {
								CheckError(aw);
							}
						} catch (PosControlException) {
							ar = ao;
							Monitor.Pulse(au);
							
						}
					}
					
					if (m_aiCheckErrorStationIndex != null) {
						if (iTempProcessID < an) {
							try {
								CheckError(m_aiCheckErrorStationIndex);
							} catch (PosControlException) {
								// Only ever raises ar, never lowers an error ID already set.
								if (ar < an) {
									ar = an;
								}
								Monitor.Pulse(av);
							}
						}
					}
				}
			}
		}

		//------------------------------------------------------------------------------
		/// <summary> Return to notice the response output object set </summary>
		/// <remarks> 
		/// Return to notice the response output object set
		/// </remarks>
		//------------------------------------------------------------------------------
		public virtual BaseOutputResponse GetOutputResponse() {
			return m_OutputResponse;
		}
	}

}
