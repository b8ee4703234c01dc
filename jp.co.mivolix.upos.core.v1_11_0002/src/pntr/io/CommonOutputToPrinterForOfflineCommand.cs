/*
 * Sends print jobs to a printer port and blocks until the printer confirms them, matching requests
 * to confirmations through transmit IDs. OutputToPrinter builds one byte stream from three parts:
 * an optional device-select prefix, the chunks from CreateOutputData, and, for response type 2, a
 * response command. It writes that stream to the port under a new ID, then waits in
 * WaitEndOfTransmit and, for type 2, in WaitEndOfPrint. WaitEndOfTransmit wakes when
 * CommSendOccurred, running under m_objLockTransmitted, records the highest transmitted or errored
 * ID. Afterwards the end settings are cleared or reset depending on whether the wait succeeded,
 * and are pushed back to the service. Open must supply the port and service before output, and
 * Close unsubscribes from the port and drops the references.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.io
{
	using CommControlException = jp.co.mivolix.pos.comm.v3_0001.CommControlException;
	using BasePortControl = jp.co.mivolix.pos.comm.v3_0001.BasePortControl;
	using CommSendEvent = jp.co.mivolix.pos.comm.v3_0001.CommSendEvent;
	using PrinterStateException = jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException;
	using BasePrinterSetting = jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting;
	using BaseCommandCreator = jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.BaseCommandCreator;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	public abstract class CommonOutputToPrinterForOfflineCommand:CommonOutputToPrinter, BaseOutputToPrinter
	{
		protected internal BasePortControl m_objPort = null;
		protected internal BaseAccessToService m_Service = null;
		protected internal BasePrinterResponseAnalyzer m_ResponseAnalyzer = null;
		
		/// <summary>
		/// ID of the job in progress; it becomes m_iLastTransmitID only after the port accepts the
		/// write.
		/// </summary>
		protected internal int m_iTransmitID;
		protected internal int m_iLastTransmitID = 0;
		/// <summary>
		/// Highest ID that CommSendOccurred reported as sent (event type 1); WaitEndOfTransmit
		/// compares it with m_iTransmitID.
		/// </summary>
		protected internal int m_iLastTransmittedID = 0;
		protected internal int m_iLastPrintedID = 0;
		/// <summary>
		/// Highest ID that CommSendOccurred reported with any other event type; reaching
		/// m_iTransmitID ends the wait with failure.
		/// </summary>
		protected internal int m_iLastErrorID = 0;
		
		/// <summary>
		/// After a failed wait, equality with m_iTransmitID selects the power-restored error
		/// instead of the timeout error.
		/// </summary>
		protected internal int m_iLastPowerONID = 0;
		
		protected internal int[] m_aiStationIndex;
		protected internal BaseUPOSExceptionCreator m_UPOSExceptionCreator = null;
		
		protected internal object m_objLockTransmitted = new object();
		protected internal object m_objLockPrinted = new object();
		/// <summary>
		/// Per-station flags copied from the end settings for one job; while a flag is set,
		/// CheckError ignores error code 1023 for that index.
		/// </summary>
		protected internal volatile bool[] m_abBecomeWaitRemoval = null;
		protected internal volatile bool m_bSupportedClearBuffer = true;
		
		/// <summary>
		/// Set by CreateOutputData when it appended a line feed with neither start nor end
		/// settings, so OutputToPrinter then clears the service's buffer flag.
		/// </summary>
		protected internal volatile bool m_bAppendedLF = false;
		
		protected internal bool m_bIgnoreWaitPrint = false;
		
		protected internal bool m_bOfflineCommandExecute = false;
		
		public override void  SetSupportedBufferClear(bool bSupported)
		{
			m_bSupportedClearBuffer = bSupported;
		}
		
		public override void  SetCreateExceptionClass(BaseUPOSExceptionCreator objUPOSExceptionCreator)
		{
			m_UPOSExceptionCreator = objUPOSExceptionCreator;
		}
		
		public override void  SetIgnoreWaitForPrint(bool bIngore)
		{
			m_bIgnoreWaitPrint = bIngore;
		}
		
		/// <summary>
		/// Fills port and service only where they are still null, whereas the three-argument
		/// overload overwrites them; the response analyzer is not touched here, so type 2 output
		/// needs one set by the other overload.
		/// </summary>
		public override void  Open(BasePortControl port, BaseAccessToService service)
		{
			if (m_objPort == null)
			{
				m_objPort = port;
			}
			
			if (m_Service == null)
			{
				m_Service = service;
			}
			
			if (m_objPort != null)
			{
				m_objPort.SendEvent += new jp.co.mivolix.pos.comm.v3_0001.CommSendOccurred(this.CommSendOccurred);
			}
		}
		
		public override void  DeleteService()
		{
		}
		
		public override void  Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			m_objPort = port;
			m_Service = service;
			m_ResponseAnalyzer = responseAnalyzer;
			
			if (m_objPort != null)
			{
				m_objPort.SendEvent += new jp.co.mivolix.pos.comm.v3_0001.CommSendOccurred(this.CommSendOccurred);
			}
		}
		
		public override void  Close()
		{
			if (m_objPort != null)
			{
				m_objPort.SendEvent -= new jp.co.mivolix.pos.comm.v3_0001.CommSendOccurred(this.CommSendOccurred);
			}
			
			m_abBecomeWaitRemoval = null;
			m_aiStationIndex = null;
			m_objPort = null;
			m_Service = null;
			m_UPOSExceptionCreator = null;
		}
		
		/// <summary>
		/// The lock on this serializes whole jobs, so each ID is allocated, written and awaited
		/// before the next caller can start.
		/// </summary>
		public override void  OutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				int iResponseType;
				System.IO.MemoryStream od;
				BasePrinterSetting[] setEnd;
				PrinterStateException pe;
				int i;
				byte[] commandDeviceSelect, outputData, responseCommand;
				long lTimeout;
				bool bEndOfTransmit;
				int i2, i3, iErrorCode, iErrorCodeExtended;
				int i4;
				
				if (dataStruct == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				
				if (m_objPort == null || m_Service == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				
				iResponseType = dataStruct.GetTransmitType();
				// Response type 2 appends a response command and waits for print completion, so it
				// cannot run without a response analyzer.
				if (iResponseType == 2 && m_ResponseAnalyzer == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				
				
				od = new System.IO.MemoryStream();
				setEnd = dataStruct.GetEndSetting();
				
				try
				{
					m_aiStationIndex = dataStruct.GetStationIndex();
					
					// For a nonzero flow type the printer state is checked before sending; a
					// PrinterStateException with code 2004 is tolerated, and any other error
					// aborts the job.
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(m_aiStationIndex, false);
						}
						catch (Microsoft.PointOfService.PosControlException ose)
						{
							pe = ose.InnerException as PrinterStateException;
							if (pe == null || pe.GetErrorCode() != 2004)
							{
								throw ose;
							}
						}
					}
					
					if (setEnd == null)
					{
						// With no end settings a single false flag is used, so the array is never
						// null while the job runs.
						m_abBecomeWaitRemoval = new bool[]{false};
					}
					else
					{
						m_abBecomeWaitRemoval = new bool[setEnd.Length];
						for (i = 0; i < setEnd.Length; i++)
						{
							m_abBecomeWaitRemoval[i] = setEnd[i].GetBecomeWaitRemoval();
						}
					}
					
					if (dataStruct.GetAppendDeviceSelect())
					{
						commandDeviceSelect = new byte[]{27, 61, 1};
						od.Write(commandDeviceSelect, 0, commandDeviceSelect.Length);
					}
					
					outputData = CreateOutputData(dataStruct);
					od.Write(outputData, 0, outputData.Length);
					
					
					// Example: if the last ID was 5, this job uses 6; if WritePort throws,
					// m_iTransmitID drops back to 5 and m_iLastTransmitID stays 5.
					m_iTransmitID = m_iLastTransmitID + 1;
					dataStruct.SetTransmitID(m_iTransmitID);
					if (iResponseType == 2)
					{
						
						responseCommand = GetResponseCommand(m_iTransmitID);
						
						od.Write(responseCommand, 0, responseCommand.Length);
					}
				}
				catch (Microsoft.PointOfService.PosControlException ex)
				{
					throw ex;
				}
				catch (System.Exception e)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
				}
				
				lTimeout = dataStruct.GetTimeoutTime();
				
				try
				{
					if (dataStruct.GetPortTimeout() < 0)
					{
						// A negative port timeout is passed to the port as -1.
						m_objPort.WritePort(od.ToArray(), (int) od.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), - 1, this);
					}
					else
					{
						m_objPort.WritePort(od.ToArray(), (int) od.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
					}
				}
				catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException e)
				{
					m_iTransmitID--;
					// The printer state is checked first, so a state error is thrown in place of
					// the communication error.
					CheckError(m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException(e);
				}
				
				m_iLastTransmitID = m_iTransmitID;
				
				bEndOfTransmit = true;
				// Types 1 and 2 wait for transmission, and type 2 then waits for printing with the
				// full lTimeout again; any other type counts as completed at once.
				if (iResponseType == 1 || iResponseType == 2)
				{
					bEndOfTransmit = WaitEndOfTransmit(lTimeout);
				}
				
				if (bEndOfTransmit && iResponseType == 2)
				{
					bEndOfTransmit = WaitEndOfPrint(m_iTransmitID, lTimeout);
				}
				
				// The flags are reset so that later CheckError calls no longer skip code 1023.
				for (i2 = 0; i2 < m_abBecomeWaitRemoval.Length; i2++)
				{
					m_abBecomeWaitRemoval[i2] = false;
				}
				
				if (setEnd != null)
				{
					for (i3 = 0; i3 < setEnd.Length; i3++)
					{
						
						if (bEndOfTransmit)
						{
							//clear buffer
							setEnd[i3].ClearTransmitImageSize();
						}
						else
						{
							
							// When buffer clearing is unsupported and this setting is buffered,
							// the printer state decides: no error leaves the setting as it is, the
							// listed codes reset the station to -1, and other errors go to
							// RecoverError.
							if (!m_bSupportedClearBuffer && setEnd[i3].GetBuffer())
							{
								try
								{
									//This buffer is not cleared.
									//Judging from state.
									CheckError(m_aiStationIndex);
									continue;
								}
								catch (Microsoft.PointOfService.PosControlException ex)
								{
									iErrorCode = (int) ex.ErrorCode;
									iErrorCodeExtended = ex.ErrorCodeExtended;
									
									if (iErrorCode == 107 || iErrorCodeExtended == 5008 || iErrorCodeExtended == 5003 || iErrorCodeExtended == 5005 || iErrorCodeExtended == 5002 || iErrorCodeExtended == 5010 || iErrorCodeExtended == 5001 || iErrorCodeExtended == 204)
									{
										setEnd[i3].SetStation(-1);
									}
									else
									{
										
										RecoverError(ex);
									}
									continue;
								}
							}
							
							setEnd[i3].SetStation(-1);
						}
					}
				}
				else if (m_bAppendedLF)
				{
					m_Service.GetPrinterSetting().SetBuffer(false);
				}
				
				if (setEnd != null)
				{
					for (i4 = 0; i4 < setEnd.Length; i4++)
					{
						// Each end setting is stored under the station index at the same position,
						// so both arrays are expected to have the same length.
						m_Service.UpdateDeviceSetting(m_aiStationIndex[i4], setEnd[i4]);
					}
				}
				
				// On a failed wait, a printer-state error found now is thrown after RecoverError;
				// otherwise the power-restored or timeout exception is raised.
				if (!bEndOfTransmit)
				{
					try
					{
						CheckError(m_aiStationIndex);
					}
					catch (Microsoft.PointOfService.PosControlException ex)
					{
						m_aiStationIndex = null;
						RecoverError(ex);
						throw ex;
					}
					
					m_aiStationIndex = null;
					
					if (m_iLastPowerONID == m_iTransmitID)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(111, 5009, "The printer power was restored.", null);
					}
					else
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(111, 1007, "It could not complete output within the specified period.", null);
					}
				}
			}
		}
		
		/// <summary>
		/// Works on a clone of the service's current setting, so the service's setting is left
		/// unchanged. For each chunk it decides on a line feed, a line-head command and
		/// property-change commands, writes the chunk, and then advances the clone to that chunk's
		/// end setting.
		/// </summary>
		protected override byte[] CreateOutputData(OutputDataStruct dataStruct)
		{
			
			
			System.IO.MemoryStream od = new System.IO.MemoryStream();
			
			//setting information tha in print interpretation
			BasePrinterSetting propCurrent = (BasePrinterSetting) m_Service.GetPrinterSetting().Clone();
			
			
			//The data sequence to output
			byte[][] abyteOutputData = dataStruct.GetOutputData();
			
			//The information before output
			BasePrinterSetting[] setStart = dataStruct.GetStartSetting();
			
			//After output
			BasePrinterSetting[] setEnd = dataStruct.GetEndSetting();
			
			
			BaseCommandCreator commandCreator = null;
			
			try
			{
				int iStation = 0;
				bool bBuffer = false;
				
				long lDiffProps = 0;
				
				bool bAppendNewLine;
				
				m_bAppendedLF = false;
				
				//Creating byte sequence
				for (int i = 0; i < abyteOutputData.Length; i++)
				{
					
					
					iStation = propCurrent.GetStation();
					bBuffer = propCurrent.GetBuffer();
					
					
					bAppendNewLine = false;
					
					// A line feed is considered only while the current setting is buffered.
					// Without start settings it depends on the AppendLF request; with start
					// settings it depends on a station change or on the next start being buffered.
					if (bBuffer)
					{
						if (setStart == null)
						{
							if (dataStruct.GetAppendLF())
							{
								bAppendNewLine = true;
								
								if (setEnd == null)
								{
									m_bAppendedLF = true;
								}
							}
						}
						else if (setStart[i].GetStation() != iStation)
						{
							bAppendNewLine = true;
						}
						else if (setStart[i].GetBuffer())
						{
							bAppendNewLine = true;
						}
					}
					
					
					if (setStart != null && setEnd != null)
					{
						
						if (!setEnd[i].GetBuffer())
						{
							if (bBuffer)
							{
								if (propCurrent.GetRotationMode() != setStart[i].GetRotationMode())
								{
									// Example: a rotation of 259 gives 259 & 259 = 259 and adds a
									// line feed, while 256 & 259 = 256 does not.
									if (setStart[i].GetRotationMode() == 1 || (setStart[i].GetRotationMode() & 259) == 259)
									{
										bAppendNewLine = true;
									}
								}
							}
						}
						
						// lDiffProps stays 0 unless both start and end settings exist, so no
						// property commands are emitted without both.
						lDiffProps = propCurrent.CompareProperties(setStart[i]);
					}
					
					
					// With no station selected and nothing buffered, a buffered start with no line
					// feed pending gets a line-head command for its station instead.
					if (iStation == -1 && !bBuffer)
					{
						if (setStart != null)
						{
							if (setStart[i].GetBuffer())
							{
								if (!bAppendNewLine)
								{
									commandCreator = m_Service.GetCommandCreator(setStart[i].GetStation());
									
									byte[] lineHeadCommand = commandCreator.GetCommandLineHead(1, setStart[i].GetStation());
									od.Write(lineHeadCommand, 0, lineHeadCommand.Length);
								}
							}
						}
					}
					
					
					byte[] appendNewLineCommand;
					if (bAppendNewLine)
					{
						byte[] tmpNewlineCommand = new byte[]{10};
						appendNewLineCommand = tmpNewlineCommand;
						
						od.Write(appendNewLineCommand, 0, appendNewLineCommand.Length);
						bAppendNewLine = false;
					}
					
					
					if (lDiffProps != 0)
					{
						commandCreator = m_Service.GetCommandCreator(setStart[i].GetStation());
						
						
						byte[] appendCommand = commandCreator.GetAppendedCommand(lDiffProps, setStart[i]);
						
						od.Write(appendCommand, 0, appendCommand.Length);
					}
					
					byte[] output = abyteOutputData[i];
					
					
					od.Write(output, 0, output.Length);
					
					
					// The last chunk is not followed by an update, because nothing comes after it.
					if (setEnd != null && i < abyteOutputData.Length - 1)
					{
						propCurrent.UpdateStationProperty(setEnd[i], setEnd[i].GetStation());
					}
					
				}
				
				
			}
			catch (System.Exception e)
			{
				throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
			}
			
			return od.ToArray();
		}
		
		protected override bool WaitEndOfTransmit(long lTimeout)
		{
			long lLimitTime = lTimeout;
			
			//現在時刻をミリ秒で求める
			long t1;
			System.DateTime cal = System.DateTime.Now;
			// Converts .NET ticks to milliseconds since 1970-01-01 by removing the tick count of
			// that date and dividing by 10000.
			t1 = (cal.Ticks - 621355968000000000L) / 10000L;
			
			lock (m_objLockTransmitted)
			{
				
				do
				{
					
					// An error event for this ID also ends the wait, but then only a transmitted
					// event makes the result true.
					if (m_iLastTransmittedID >= m_iTransmitID || m_iLastErrorID >= m_iTransmitID)
					{
						break;
					}
					
					try
					{
						System.Threading.Monitor.Wait(m_objLockTransmitted, System.TimeSpan.FromMilliseconds(lLimitTime));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
					
					//現在時刻をミリ秒で求める
					lLimitTime = lTimeout - ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000L - t1);
				}
				while (lLimitTime > 0);
				
				if (m_iLastTransmittedID >= m_iTransmitID)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		protected override void CheckError(int[] aiStationIndex)
		{
			CheckError(aiStationIndex, true);
		}

		protected override void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			// Tests the field m_aiStationIndex, not the parameter, so checks are skipped once
			// OutputToPrinter has cleared the field.
			if (m_aiStationIndex == null)
			{
				return ;
			}
			
			for (int i = 0; i < aiStationIndex.Length; i++)
			{
				try
				{
					if (aiStationIndex[i] == -1)
					{
						// Station index -1 means no station, so only the offline state is
						// confirmed.
						m_Service.GetConfirmState().ConfirmOffline();
					}
					else
					{
						m_Service.GetConfirmState().ConfirmCondition(aiStationIndex[i]);
					}
				}
				catch (IllegalParameterException)
				{
				}
				catch (PrinterStateException pe)
				{
					// Error code 1 on any station except the last is skipped, and the loop goes on
					// to the next station.
					if (i < aiStationIndex.Length - 1 && pe.GetErrorCode() == 1)
					{
						continue;
					}
					
					if (pe.GetErrorCode() == 1023 && m_abBecomeWaitRemoval != null && m_abBecomeWaitRemoval[i])
					{
						continue;
					}
					
					
					throw m_UPOSExceptionCreator.CreatePosControlException(pe, bAfterQueue);
				}
			}
		}
		
		/// <summary>
		/// Runs on the port's event path; keeping the maximum ID means a late event for an older
		/// job never moves the counters backward, and Pulse wakes a waiting WaitEndOfTransmit.
		/// </summary>
		public override void  CommSendOccurred(CommSendEvent e)
		{
			lock (m_objLockTransmitted)
			{
				
				int iID = e.GetID();
				int iType = e.GetType();
				
				if (iType == 1)
				{
					if (m_iLastTransmittedID < iID)
					{
						m_iLastTransmittedID = iID;
					}
				}
				else
				{
					if (m_iLastErrorID < iID)
					{
						m_iLastErrorID = iID;
					}
				}
				
				System.Threading.Monitor.Pulse(m_objLockTransmitted);
			}
		}
		
		protected virtual void RecoverError(Microsoft.PointOfService.PosControlException orgException)
		{
			
			// Only extended codes 201 and 203 trigger CancelError, which requires the service to
			// be a BaseAccessToServiceForOfflineCommand.
			if (orgException.ErrorCode == Microsoft.PointOfService.ErrorCode.Extended)
			{
				if (orgException.ErrorCodeExtended == 201 || orgException.ErrorCodeExtended == 203)
				{
					((BaseAccessToServiceForOfflineCommand) m_Service).CancelError();
				}
			}
		}
	}
}
