/*
 * Turns an OutputDataStruct into one byte stream and writes it to the port. Depending on the
 * transmit type, it waits for the port to report the stream sent (types 1 and 2) and the printer
 * to report it printed (type 2), then pushes the job's end settings to the service. Each write
 * takes the next transmit ID. The port's SendEvent callback raises the last transmitted or last
 * error ID under m_objLockTransmitted and pulses WaitEndOfTransmit. Subclasses supply the response
 * command carrying the ID and the print wait, and Open must attach a port and service before
 * OutputToPrinter.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	public abstract class CommonOutputToPrinter : BaseOutputToPrinter
	{
		protected BasePortControl m_objPort = null;
		protected BaseAccessToService m_Service = null;
		protected BasePrinterResponseAnalyzer m_ResponseAnalyzer = null;
		/// <summary>
		/// m_iTransmitID is the ID of the write in progress and m_iLastTransmitID is the last one
		/// the port accepted. m_iLastTransmittedID and m_iLastErrorID are the highest IDs the port
		/// reported as sent or failed.
		/// </summary>
		protected int m_iTransmitID = 0;
		protected int m_iLastTransmitID = 0;
		protected int m_iLastTransmittedID = 0;
		protected int m_iLastPrintedID = 0;
		protected int m_iLastErrorID = 0;
		/// <summary>
		/// Compared with the current transmit ID after a failed wait, to choose the power-restored
		/// error over the timeout error.
		/// </summary>
		protected int m_iLastPowerONID = 0;
		protected int[] m_aiStationIndex = null;
		
		protected BaseUPOSExceptionCreator m_UPOSExceptionCreator = null;
		protected object m_objLockTransmitted = new object();
		protected object m_objLockPrinted = new object();
		
		/// <summary>
		/// Holds one flag per end setting, copied from GetBecomeWaitRemoval for the length of a
		/// write, which lets CheckError pass state 1023 for that station. The flags are reset to
		/// false once the waits end.
		/// </summary>
		protected volatile bool[] m_abBecomeWaitRemoval = null;
		
		/// <summary>
		/// Set by CreateOutputData when it appended the changeLF byte for a job with neither start
		/// nor end settings; OutputToPrinter then marks the service setting unbuffered.
		/// </summary>
		protected volatile bool m_bAppendedLF = false;
		
		protected bool m_bIgnoreWaitPrint = false;
		
		/// <summary>
		/// When false, a failed write keeps a buffered station's setting if that station's state
		/// check passes.
		/// </summary>
		protected volatile bool m_bSupportedClearBuffer = true;
		
		
		public CommonOutputToPrinter()
		{
		}
		
		public virtual void  SetCreateExceptionClass(BaseUPOSExceptionCreator objUPOSExceptionCreator)
		{
			m_UPOSExceptionCreator = objUPOSExceptionCreator;
		}
		
		public virtual void  SetSupportedBufferClear(bool bSupported)
		{
			m_bSupportedClearBuffer = bSupported;
		}
		
		/// <summary>
		/// Fills only the port and service that are still null, so a later call keeps the first
		/// ones.
		/// </summary>
		public virtual void  Open(BasePortControl port, BaseAccessToService service)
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
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			}
		}
		
		
		public virtual void  DeleteService()
		{
		}
		
		/// <summary>
		/// Replaces all three references; the response analyzer is required for transmit type 2.
		/// </summary>
		public virtual void  Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			m_objPort = port;
			m_Service = service;
			m_ResponseAnalyzer = responseAnalyzer;
			if (m_objPort != null)
			{
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			}
		}
		
		/// <summary>
		/// Detaches the send handler before dropping the port; m_ResponseAnalyzer is kept.
		/// </summary>
		public virtual void  Close()
		{
			if (m_objPort != null)
			{
				m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);
			}
			m_abBecomeWaitRemoval = null;
			m_aiStationIndex = null;
			m_objPort = null;
			m_Service = null;
			
			m_UPOSExceptionCreator = null;
		}
		
		public virtual void  OutputToPrinter(OutputDataStruct dataStruct)
		{
			// The lock serialises writes, which the transmit-ID counter and the shared station and
			// flag fields depend on.
			lock (this)
			{
				if (dataStruct == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				if ((m_objPort == null) || (m_Service == null))
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				
				int iTransmitType = dataStruct.GetTransmitType();
				if (iTransmitType == 2)
				{
					if (m_ResponseAnalyzer == null)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
					}
				}
				
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				BasePrinterSetting[] printerSetting = dataStruct.GetEndSetting();
				
				try
				{
					m_aiStationIndex = dataStruct.GetStationIndex();
					// check printer status before communication.
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(m_aiStationIndex, false);
						}
						catch (PosControlException pce2)
						{
						    // Only a wrapped state error with code 2004 is tolerated before
						    // sending; any other error stops the write before any bytes are built.
						    if (!(pce2.InnerException is PrinterStateException pse2)
						        || pse2.GetErrorCode() != 2004)
						    {
						        throw pce2;
						    }
						}
					}
					// "update after complete communication" transaction? 
					if (printerSetting == null)
					{
						// With no end settings, a single false flag keeps the array usable by the
						// reset loop below.
						m_abBecomeWaitRemoval = new bool[1];
					}
					else
					{
						m_abBecomeWaitRemoval = new bool[printerSetting.Length];
						for (int i = 0; i < printerSetting.Length; i++)
						{
							m_abBecomeWaitRemoval[i] = printerSetting[i].GetBecomeWaitRemoval();
						}
					}
					
					if (dataStruct.GetAppendDeviceSelect())
					{
						byte[] appendDeviceSelectCommand = new byte[]{0x1B, 0x3D, 0x01};
						ms.Write(appendDeviceSelectCommand, 0, appendDeviceSelectCommand.Length);
					}
					
					byte[] dataCommand = CreateOutputData(dataStruct);
					ms.Write(dataCommand, 0, dataCommand.Length);
					
					// The next ID is one past the last accepted write, e.g. 7 gives 8. It is
					// stored in dataStruct so callers can match later print notifications, and
					// type 2 appends the subclass's response command carrying it.
					m_iTransmitID = m_iLastTransmitID + 1;
					dataStruct.SetTransmitID(m_iTransmitID);
					if (iTransmitType == 2)
					{
						byte[] responseCommand = GetResponseCommand(m_iTransmitID);
						ms.Write(responseCommand, 0, responseCommand.Length);
					}
				}
				catch (PosControlException pce)
				{
					throw pce;
				}
				catch (Exception e)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
				}
				
				long lTimeoutTime = dataStruct.GetTimeoutTime();
				try
				{
					// Any negative port timeout is passed on as -1.
					if (dataStruct.GetPortTimeout() < 0)
					{
						m_objPort.WritePort(ms.ToArray(), (int) ms.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), - 1, this);
					}
					else
					{
						m_objPort.WritePort(ms.ToArray(), (int) ms.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
					}
				}
				catch (CommControlException pce)
				{
					// Rolling back the ID while m_iLastTransmitID stays unchanged lets the next
					// write reuse it. CheckError may throw its own state exception before the port
					// error is converted.
					m_iTransmitID--;
					CheckError(m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException(pce);
				}
				
				m_iLastTransmitID = m_iTransmitID;
				bool bResult = true;
				// Other transmit types skip both waits and count as success.
				if (iTransmitType == 1 || iTransmitType == 2)
				{
					//*****************************************
					//*****   Wait for Send Completed      ****
					//*****************************************
					bResult = WaitEndOfTransmit(lTimeoutTime);
				}
				if (bResult && iTransmitType == 2)
				{
					//*****************************************
					//******   wait for Print Completed    *****
					//*****************************************
					bResult = WaitEndOfPrint(m_iTransmitID, lTimeoutTime);
				}
				
				for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
				{
					m_abBecomeWaitRemoval[i] = false;
				}
				
				// On success, each end setting's transmit image size is cleared. On failure, the
				// setting's station becomes -1, except that a buffered station is checked first
				// when buffer clearing is unsupported. A passing check keeps the setting, the
				// listed codes mark it -1, and any other error goes to RecoverError and keeps it.
				if (printerSetting != null)
				{
					for (int i = 0; i < printerSetting.Length; i++)
					{
						if (bResult)
						{
							printerSetting[i].ClearTransmitImageSize();
						}
						else
						{
							if (!m_bSupportedClearBuffer && printerSetting[i].GetBuffer())
							{
								try
								{
									CheckError(m_aiStationIndex);
									continue;
								}
								catch (PosControlException e)
								{
									Microsoft.PointOfService.ErrorCode oErrorCode = e.ErrorCode;
									int iErrorCodeExtended = e.ErrorCodeExtended;
									if (oErrorCode == ErrorCode.NoHardware ||
									    iErrorCodeExtended == 5008 ||
									    iErrorCodeExtended == 5003 ||
									    iErrorCodeExtended == 5005 ||
									    iErrorCodeExtended == 5002 ||
									    iErrorCodeExtended == 5010 ||
									    iErrorCodeExtended == 5001 ||
									    iErrorCodeExtended == 204)
									{
										printerSetting[i].SetStation(- 1);
									}
									else
									{
										RecoverError(e);
									}
									continue;
								}
							}
							printerSetting[i].SetStation(- 1);
						}
					}
				}
				
				if (printerSetting != null)
				{
					for (int i = 0; i < printerSetting.Length; i++)
					{
						// m_aiStationIndex needs an entry for each end setting, matched by
						// position.
						m_Service.UpdateDeviceSetting(m_aiStationIndex[i], printerSetting[i]);
					}
				}
				else if (m_bAppendedLF)
				{
					m_Service.GetPrinterSetting().SetBuffer(false);
				}
				
				
				// A failed wait reports one of three errors, in this order of precedence: the
				// printer's state error (after RecoverError), a power restore recorded at this ID,
				// or a timeout. m_aiStationIndex is cleared first, so later CheckError calls
				// return at once.
				if (!bResult)
				{
					try
					{
						CheckError(m_aiStationIndex);
					}
					catch (PosControlException e)
					{
						m_aiStationIndex = null;
						RecoverError(e);
						throw e;
					}
					m_aiStationIndex = null;
					if (m_iLastPowerONID == m_iTransmitID)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException(111, 5009, "The printer power was restored.", null);
					}
					throw m_UPOSExceptionCreator.CreatePosControlException(111, 1007, "It could not complete output within the specified period.", null);
				}
			}
		}

		/// <summary>
		/// Builds the data bytes by replaying the job against a clone of the service's printer
		/// setting. The service itself stays untouched, and each block is compared with the state
		/// the previous block leaves. Per block it may add the changeLF byte, a line-head command
		/// or the commands for properties CompareProperties reports as differing, followed by the
		/// block's own bytes. When present, startSetting and endSetting need an entry per block,
		/// and any failure is wrapped with code -1.
		/// </summary>
		protected virtual byte[] CreateOutputData(OutputDataStruct dataStruct)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			
			BasePrinterSetting lastServicePrinterSetting = (BasePrinterSetting) m_Service.GetPrinterSetting().Clone();
			byte[][] outputData = dataStruct.GetOutputData();
			BasePrinterSetting[] startSetting = dataStruct.GetStartSetting();
			BasePrinterSetting[] endSetting = dataStruct.GetEndSetting();
			try
			{
				int lastDataStation = 0;
				bool lastDataBuffer = false;
				bool changeStation = false;
				// destination station of data
				long resultsOfComparingSetting = 0;
				m_bAppendedLF = false;
				
				for (int i = 0; i < outputData.Length; i++)
				{
					lastDataStation = lastServicePrinterSetting.GetStation();
					lastDataBuffer = lastServicePrinterSetting.GetBuffer();
					// validate whether station change is needed.
					if (lastDataBuffer)
					{
						// From a buffered state, the LF is added when there are no start settings
						// but AppendLF is set, or when the block moves to another station or is
						// itself buffered.
						if (startSetting == null)
						{
							if (dataStruct.GetAppendLF())
							{
								changeStation = true;
								if (endSetting == null)
								{
									m_bAppendedLF = true;
								}
							}
						}
						else
						{
							// transmit buffer is split if the station have been changed.
							if (startSetting[i].GetStation() != lastDataStation)
							{
								changeStation = true;
							}
							else if (startSetting[i].GetBuffer())
							{
								changeStation = true;
							}
						}
					}

					// Both lists must exist for the rotation check and CompareProperties;
					// otherwise resultsOfComparingSetting stays 0 and no appended command is
					// written.
					if (startSetting != null && endSetting != null)
					{
						// when transmit to the non-buffered station, buffered data have to be transmitted except reverse.
						if (!startSetting[i].GetBuffer() && lastDataBuffer && lastServicePrinterSetting.GetRotationMode() != startSetting[i].GetRotationMode())
						{
                            // In the case of Roll paper of M-Line
                            if (startSetting[i].GetRotationMode() == 1
                                || (startSetting[i].GetRotationMode() & 259) == 259)
                            {
								// Leaving buffered data for an unbuffered block with a different
								// rotation mode flushes only for mode 1, or for a mode with all
								// bits of 259 set.
								changeStation = true;
							}
						}
						
						// update current setting for station difference detection.
						resultsOfComparingSetting = lastServicePrinterSetting.CompareProperties(startSetting[i]);
					}
					
					// Entering buffered mode from an unbuffered station of -1 writes that
					// station's line-head command, unless an LF is already pending.
					if (lastDataStation == - 1 && !lastDataBuffer && startSetting != null)
					{
						if (startSetting[i].GetBuffer() && !changeStation)
						{
							byte[] change2Buffer = m_Service.GetCommandCreator(startSetting[i].GetStation()).GetCommandLineHead(1, startSetting[i].GetStation());
							ms.Write(change2Buffer, 0, change2Buffer.Length);
						}
					}
					
					if (changeStation)
					{
						byte[] changeLF = new byte[]{0x0A};
						ms.Write(changeLF, 0, changeLF.Length);
						changeStation = false;
					}
					
					if (resultsOfComparingSetting != 0)
					{
						byte[] appendedCommand = m_Service.GetCommandCreator(startSetting[i].GetStation()).GetAppendedCommand(resultsOfComparingSetting, startSetting[i]);
						ms.Write(appendedCommand, 0, appendedCommand.Length);
					}
					
					byte[] dataCommand = outputData[i];
					ms.Write(dataCommand, 0, dataCommand.Length);
					
					if (endSetting != null)
					{
						// In the case of last times doesn't update settings.
						if (i < outputData.Length - 1)
						{
							// The next block is compared against this updated clone; with three
							// blocks, updates happen after blocks 0 and 1 only.
							lastServicePrinterSetting.UpdateStationProperty(endSetting[i], endSetting[i].GetStation());
						}
					}
				}
			}
			catch (System.Exception e)
			{
				throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
			}
			
			return ms.ToArray();
		}
		
		protected abstract byte[] GetResponseCommand(int iTransmitID);
		
		/// <summary>
		/// Waits until the port reports the current ID as sent or failed, or lTimeout milliseconds
		/// pass. The remaining time is recomputed after each wake, so 3000 ms woken after 1200 ms
		/// waits 1800 more. Only a sent report returns true; a reached error ID ends the wait early
		/// with false.
		/// </summary>
		protected virtual bool WaitEndOfTransmit(long lTimeout)
		{
			long remainingTime = lTimeout;
			
			long startTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000;
			
			lock (m_objLockTransmitted)
			{
				do 
				{
					if (m_iLastTransmittedID >= m_iTransmitID || m_iLastErrorID >= m_iTransmitID)
					{
						break;
					}
					try
					{
						System.Threading.Monitor.Wait(m_objLockTransmitted, TimeSpan.FromMilliseconds(remainingTime));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
					
					remainingTime = lTimeout - ((System.DateTime.Now.Ticks - 621355968000000000) / 10000 - startTime);
				}
				while (remainingTime > 0);
				
				if (m_iLastTransmittedID >= m_iTransmitID)
				{
					return true;
				}
				return false;
			}
		}
		
		protected abstract bool WaitEndOfPrint(int iTransmitID, long lTimeout);
		
		protected virtual void  CheckError(int[] aiStationIndex)
		{
			CheckError(aiStationIndex, true);
		}
		
		/// <summary>
		/// Does nothing when no write is in progress. Each station is confirmed, with -1 meaning
		/// the offline check, and IllegalParameterException is ignored. A code-1 state passes for
		/// every station but the last, and 1023 passes while that station's flag is set. Any other
		/// state error is converted with bAfterQueue, which the one-argument overload sets to true.
		/// </summary>
		protected virtual void  CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			if (m_aiStationIndex == null)
			{
				return ;
			}
			
			for (int i = 0; i < aiStationIndex.Length; i++)
			{
				try
				{
					if (aiStationIndex[i] == - 1)
					{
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
				catch (PrinterStateException e)
				{
					// if one of may ways paper are error, go above. 
					if (i < aiStationIndex.Length - 1 && e.GetErrorCode() == 1)
					{
						continue;
					}
					else if (e.GetErrorCode() == 1023 && m_abBecomeWaitRemoval != null && m_abBecomeWaitRemoval[i])
					{
						continue;
					}
					
					throw m_UPOSExceptionCreator.CreatePosControlException(e, bAfterQueue);
				}
			}
		}
		
		public virtual void  SetIgnoreWaitForPrint(bool bIngore)
		{
			m_bIgnoreWaitPrint = bIngore;
		}
		
		/// <summary>
		/// Type 1 reports raise the last transmitted ID and any other type raises the last error
		/// ID. Both only move upward, so a late event for an older ID changes nothing, and the
		/// pulse wakes WaitEndOfTransmit.
		/// </summary>
		public virtual void  CommSendOccurred(CommSendEvent e)
		{
			lock (m_objLockTransmitted)
			{
				int id = e.GetID();
				if (e.GetType() == 1)
				{
					if (m_iLastTransmittedID < id)
					{
						m_iLastTransmittedID = id;
					}
				}
				else
				{
					if (m_iLastErrorID < id)
					{
						m_iLastErrorID = id;
					}
				}
				System.Threading.Monitor.Pulse(m_objLockTransmitted);
			}
		}
		
		/// <summary>
		/// Calls CancelError only when the printer can execute commands offline and the error is
		/// Extended with code 201 or 203.
		/// </summary>
		protected virtual void  RecoverError(PosControlException orgException)
		{
			if (m_Service.GetConfirmState().GetPrinterCapStruct().GetOfflineCommandExecuteFunction())
			{
				if (orgException.ErrorCode == ErrorCode.Extended)
				{
					if (orgException.ErrorCodeExtended == 201 || orgException.ErrorCodeExtended == 203)
					{
						m_Service.CancelError();
					}
				}
			}
		}
	}
}
