using System;
using System.IO;
using ErrorCode = Microsoft.PointOfService.ErrorCode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
	
	
	/// <summary>
	/// This class controls transmission to the printer.
	/// </summary>
	public abstract class CommonOutputToPrinter:BaseOutputToPrinter
	{
		/// <summary>
		/// BasePortControl instance
		/// </summary>
		protected jp.co.mivolix.pos.comm.v4_0001.BasePortControl m_objPort;
		/// <summary>
		/// BaseAccessToService instance
		/// </summary>
		protected BaseAccessToService m_Service;
		/// <summary>
		/// BasePrinterResponseAnalyzer instance
		/// </summary>
		protected BasePrinterResponseAnalyzer m_ResponseAnalyzer;
		/// <summary>
		/// Variable for storing the transmission ID
		/// </summary>
		protected int m_iTransmitID = 0;
		/// <summary>
		/// The last transmission ID
		/// </summary>
		protected int m_iLastTransmitID = 0;
		/// <summary>
		/// The last transmitted ID
		/// </summary>
		protected int m_iLastTransmittedID = 0;
		/// <summary>
		/// The last printed ID
		/// </summary>
		protected int m_iLastPrintedID = 0;
		/// <summary>
		/// The last error ID
		/// </summary>
		protected int m_iLastErrorID = 0;
		/// <summary>
		/// The last printed ID by power ON
		/// </summary>
		protected int m_iLastPowerONID = 0;
		/// <summary>
		/// 送信対象
		/// </summary>
		protected int[] m_aiStationIndex = null;
		/// <summary>
		/// BaseUPOSExceptionCreator instance
		/// </summary>
		protected BaseUPOSExceptionCreator m_UPOSExceptionCreator;
		/// <summary>
		/// Variable that stores the exit processing from the WAIT state
		/// </summary>
		protected volatile bool[] m_abBecomeWaitRemoval = null;
		/// <summary>
		/// Flag if the LF is sent due to BM timeout
		/// </summary>
		protected volatile bool m_bAppendedLF = false;
		/// <summary>
		/// Immediately don't wait when printing.
		/// </summary>
		protected bool m_bIgnoreWaitPrint = false;
		/// <summary>
		/// Acquire the response command added to the send data.
		/// </summary>
		/// <param name="iTransmitID">Transmission ID</param>
		/// <returns>Response command</returns>
		protected abstract byte[] GetResponseCommand(int iTransmitID);
		/// <summary>
		/// Wait for the completion of the printing.
		/// </summary>
		/// <param name="iTransmitID">Transmission ID</param>
		/// <param name="lTimeout">Timeout value</param>
		/// <returns>true： Processing，false： delay.</returns>
		protected abstract bool WaitEndOfPrint(int iTransmitID, long lTimeout);
		/// <summary>
		/// Lock object
		/// </summary>
		protected object m_objLockTransmitted = new object();
		/// <summary>
		/// Lock object
		/// </summary>
		protected object m_objLockPrinted = new object();
		/// <summary>
		/// Flag if the exclusion process of the buffer and the copy under flash memory print
		/// Default is displayed by enabled.
		/// </summary>
		protected volatile bool m_bSupportedClearBuffer = true;

		public CommonOutputToPrinter()
		{
			// Do nothing
		}
		
		/// <summary>
		/// Set the BaseUPOSExceptionCreator instance
		/// </summary>
		/// <param name="objUPOSExceptionCreator">BaseUPOSExceptionCreator instance</param>
		public virtual void SetCreateExceptionClass(BaseUPOSExceptionCreator objUPOSExceptionCreator)
		{
			this.m_UPOSExceptionCreator = objUPOSExceptionCreator;
		} //end of method SetCreateExceptionClass

		/// <summary>
		/// Setting of the buffer clearing function under printing 
		/// </summary> 
		/// <param name="bSupported">Presence of the buffer clearing function under printing</param>
    	public virtual void SetSupportedBufferClear(bool bSupported)
		{
			this.m_bSupportedClearBuffer = bSupported;
		}

		/// <summary>
		/// Executes the communication initialization.
		/// </summary>
		/// <param name="port">Port</param>
		/// <param name="service">Service object for printer</param>
		public virtual void Open(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port, BaseAccessToService service)
		{
			// The two-argument Open keeps a port and service already set, while the three-argument
			// one always replaces them.
			if (m_objPort == null)
				m_objPort = port;
			if (m_Service == null)
				m_Service = service;
			if (m_objPort != null)
				m_objPort.SendEvent += new jp.co.mivolix.pos.comm.v4_0001.CommSendOccurred(CommSendOccurred);
		}

		/// <summary>
		/// Deletes the service. Nothing is released in this class.
		/// </summary>
		public virtual void DeleteService()
		{
		}

		/// <summary>
		/// Executes the communication initialization for the printer with feedback mechanism.
		/// </summary>
		/// <param name="port">Port</param>
		/// <param name="service">Service object for printer</param>
		/// <param name="responseAnalyzer">The presence of the answer checker</param>
		public virtual void Open(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			m_objPort = port;
			m_Service = service;
			m_ResponseAnalyzer = responseAnalyzer;
			if (m_objPort != null)
				m_objPort.SendEvent += new jp.co.mivolix.pos.comm.v4_0001.CommSendOccurred(CommSendOccurred);
		}

		/// <summary>
		///This method closes the port.
		/// </summary>
		public virtual void Close()
		{
			if (m_objPort != null)
				m_objPort.SendEvent -= new jp.co.mivolix.pos.comm.v4_0001.CommSendOccurred(CommSendOccurred);
            m_abBecomeWaitRemoval = null;
            m_aiStationIndex = null;
			m_objPort = null;
			m_Service = null;
			m_UPOSExceptionCreator = null;
		}

		/// <summary>
		/// Execute the transmission to the launcher.
		/// </summary>
		/// <param name="dataStruct">Output data corresponding to OutputID</param>
		/// <overloads>
		/// Execute the transmission to the launcher .
		/// </overloads>
		public virtual void OutputToPrinter(OutputDataStruct dataStruct)
		{
			lock (this)
			{
				if (dataStruct == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(- 1, "", null);
				}
                if (m_objPort == null || m_Service == null)
                {
                    throw m_UPOSExceptionCreator.CreatePosControlException(- 1, "", null);
                }

                // Print wait is necessary?
				int iSyncMode = dataStruct.GetTransmitType();
				// Waiting for print completion (type 2) needs a response analyzer to read the
				// printer's reply.
				if (iSyncMode == 2 && m_ResponseAnalyzer == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(- 1, "", null);
				}
				
				//Output data and respons command sum
				System.IO.MemoryStream byteArrayBuffer = new System.IO.MemoryStream();
				
				// Preservation of the station determined by the setting before being output to the printer
				jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting[] endSetting = dataStruct.GetEndSetting();
				
				long lTimeoutTime;
				bool bWaitResult;
				try
				{
					// Acquiring the target station
					m_aiStationIndex = dataStruct.GetStationIndex();
				    
					// Status Checking
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(m_aiStationIndex, false);
						}
						catch (Microsoft.PointOfService.PosControlException e)
						{
							// Check if possible the re-print in the state of the status Co. LTD. 
                            jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException cause = e.InnerException as jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;
							// Only error 2004 from the status check is allowed to proceed with the
							// send; any other state error aborts before anything is written.
							if (cause == null || cause.GetErrorCode() != 2004)
							{
								throw e;
							}
						}
					}
					
					// Identify events during waiting to print 
					if (endSetting == null)
					{
						m_abBecomeWaitRemoval = new bool[1];
					}
					else
					{
						m_abBecomeWaitRemoval = new bool[endSetting.Length];
						for (int i = 0; i < endSetting.Length; i++)
						{
							m_abBecomeWaitRemoval[i] = endSetting[i].GetBecomeWaitRemoval();
						}
					}
					
					// To select the SELECT command device
					if (dataStruct.GetAppendDeviceSelect())
					{
						// [ESC] [=] [0x01] : Select output device by ESC=
						byte[] selectCommand = new byte[]{27, 61, 1};
						byteArrayBuffer.Write(selectCommand, 0, selectCommand.Length);
					}
					
					// Output data generation
					byte[] sendData = CreateOutputData(dataStruct);
					byteArrayBuffer.Write(sendData, 0, sendData.Length);
					// Gets the transmission ID.
					m_iTransmitID = m_iLastTransmitID + 1;
					dataStruct.SetTransmitID(m_iTransmitID);
					
					// Response command is added to the Send data
                    if (iSyncMode == 2)
					{
						byte[] responseCommand = GetResponseCommand(m_iTransmitID);
						byteArrayBuffer.Write(responseCommand, 0, responseCommand.Length);
					}
				}
				catch (Microsoft.PointOfService.PosControlException e)
				{
					throw e;
				}
				catch (System.Exception e)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(- 1, "", e);
				}
				
				lTimeoutTime = dataStruct.GetTimeoutTime();
				try
				{
					 // A negative port timeout is passed to the port as -1.
					 if (dataStruct.GetPortTimeout() < 0)
						m_objPort.WritePort(byteArrayBuffer.ToArray(), (int) byteArrayBuffer.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), -1, this);
					else
						m_objPort.WritePort(byteArrayBuffer.ToArray(), (int) byteArrayBuffer.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
				}
				catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException e)
				{
					// Execute the ROLLBACK
					m_iTransmitID--;
					CheckError(m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException(e);
				}
				m_iLastTransmitID = m_iTransmitID;
				bWaitResult = true;
                // Type 1 waits until the data has been sent, type 2 also until it is printed;
                // other types return as soon as the write is queued.
                if (iSyncMode == 1 || iSyncMode == 2)
				{
					// Wait transmission end
					bWaitResult = WaitEndOfTransmit(lTimeoutTime);
				}
                if (bWaitResult && iSyncMode == 2)
				{
					// Wait for the completion of the printing
					bWaitResult = WaitEndOfPrint(m_iTransmitID, lTimeoutTime);
				}
				
				// Completion of printing
				for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
				{
					m_abBecomeWaitRemoval[i] = false;
				}
				if (endSetting != null)
				{
					for (int i = 0; i < endSetting.Length; i++)
					{
						// On success the image size sent is reset; on timeout a partly sent buffer
						// is cancelled by setting its station to -1.
						if (bWaitResult)
						{
							endSetting[i].ClearTransmitImageSize();
						}
						else
						{
							// It was presumed that the image data D/L interrupted halfway
							// Make error check
							if (!m_bSupportedClearBuffer && endSetting[i].GetBuffer())
							{
								try
								{
									CheckError(m_aiStationIndex);
								}
								catch (Microsoft.PointOfService.PosControlException e)
								{
									Microsoft.PointOfService.ErrorCode errorCode = e.ErrorCode;
									int errorCodeExtend = e.ErrorCodeExtended;
									// These codes mean the buffer contents cannot be printed, so
									// the buffer is dropped rather than recovered.
									if (errorCode == Microsoft.PointOfService.ErrorCode.NoHardware || errorCodeExtend == 5008 || errorCodeExtend == 5003 || errorCodeExtend == 5005 || errorCodeExtend == 5002 || errorCodeExtend == 5010 || errorCodeExtend == 5001 || errorCodeExtend == 204)
									{
										// Cancel the buffer
										endSetting[i].SetStation(- 1);
									}
									else
									{
										// Retry of error recovery
										RecoverError(e);
									}
								}
							}
							else
							{
								endSetting[i].SetStation(- 1);
							}
						}
					}
				}
				
				if (endSetting != null)
				{
					for (int i = 0; i < endSetting.Length; i++)
					{
						m_Service.UpdateDeviceSetting(m_aiStationIndex[i], endSetting[i]);
					}
				}
				else if (m_bAppendedLF)
				{
					m_Service.GetPrinterSetting().SetBuffer(false);
				}
				
				if (!bWaitResult)
				{
					// Since it could not complete in the specified time, creating a PosControlException (Timeout)
					// When to power has not been restored as an error state, and to make sure the error condition 
					// by an exception.
					try
					{
						// A timeout is first checked against the printer state so a real error is
						// reported in place of the timeout.
						CheckError(m_aiStationIndex);
					}
					catch (Microsoft.PointOfService.PosControlException ex)
					{
						m_aiStationIndex = null;
						RecoverError(ex); // Retry of error recovery
						throw ex;
					}
					m_aiStationIndex = null;
					// If the power-on report carries this transmission ID, the printer restarted
					// during this job and never received it, so 5009 asks for a resend instead of
					// a plain timeout.
					if (m_iLastPowerONID == m_iTransmitID)
					{
						// When cut off the power, because the data is not sent to the printer sends to it again needs.
						throw m_UPOSExceptionCreator.CreatePosControlException(111, 5009, "The printer power was restored.", null);
					}
					
					// Standard exceptions were occurring if (32000) timeout occurs
					throw m_UPOSExceptionCreator.CreatePosControlException(111, 1007, "It could not complete output within the specified period.", null);
				}
			} // lock(this){
		} //end of method OutputToPrinter
		
		/// <summary>
		/// Creates the output data from the output data structure and the setting after a device output.
		/// </summary>
		/// <param name="dataStruct">The current output data structure</param>
		/// <returns>Output byte column array</returns>
		protected virtual byte[] CreateOutputData(OutputDataStruct dataStruct)
		{
			System.IO.MemoryStream byteArrayBuffer = new System.IO.MemoryStream();
			// Clone the printer control information field of the printer state.
			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting currentState = (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting) m_Service.GetPrinterSetting().Clone();
			byte[][] outputData = dataStruct.GetOutputData();
			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting[] startSetting = dataStruct.GetStartSetting();
			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting[] endSetting = dataStruct.GetEndSetting();
			
			try
			{
				// Generate image data
				int station = 0;
				bool bBuffer = false;
				long appendPropertyType = 0;
				m_bAppendedLF = false;
				for (int iCountData = 0; iCountData < outputData.Length; iCountData++)
				{
					// Acquire the processing of a data target station
					station = currentState.GetStation();
					// currentState is a clone, so the per-segment updates below never change the
					// service's own setting.
					bBuffer = currentState.GetBuffer();
					
					// 1. Adding a break process
					// --> 1. Improved the following determination
					bool bAppendLF = false;
					if (bBuffer)
					{
						if (startSetting == null)
						{
							// Also checks to start the setting if the setting is omitted
							if (dataStruct.GetAppendLF())
							{
								// For the history of BM print termination
								bAppendLF = true;
								if (endSetting == null)
								{
									m_bAppendedLF = true;
								}
							}
						}
						else
						{
							// Cancel the target station if it is different from the previous
							if (startSetting[iCountData].GetStation() != station)
							{
								bAppendLF = true;
							}
							// Also cancel if destined for the return BM
							else if (startSetting[iCountData].GetBuffer())
							{
								bAppendLF = true;
							}
						}
					} // if (bBuffer) {
					if (startSetting != null && endSetting != null)
					{
						// Also handles the case of the hradware rotation BM from BP
						if (! startSetting[iCountData].GetBuffer() & bBuffer)
						{
							if (currentState.GetRotationMode() != startSetting[iCountData].GetRotationMode())
							{
								if (startSetting[iCountData].GetRotationMode() == 1 || (startSetting[iCountData].GetRotationMode() & 259) == 259)
								{
									bAppendLF = true;
								}
							}
						}
						// Deal with the different attributes of the differences
						appendPropertyType = currentState.CompareProperties(startSetting[iCountData]);
					}
					
					// 2. Acquisition of the station setting command.
					if (station == - 1 && !bBuffer && startSetting != null && startSetting[iCountData].GetBuffer() && ! bAppendLF)
					{
						byte[] hBufferCommand = m_Service.GetCommandCreator(startSetting[iCountData].GetStation()).GetCommandLineHead(1, startSetting[iCountData].GetStation());
						byteArrayBuffer.Write(hBufferCommand, 0, hBufferCommand.Length);
					} // --> 1. Implemented addition of the cutoff process until here
					
					// 3. If cancel LF is designated, created the LF command
					if (bAppendLF)
					{
						//CUT_LF_BMの出力
						byte[] lfCommand = new byte[]{10};
						byteArrayBuffer.Write(lfCommand, 0, lfCommand.Length);
						bAppendLF = false;
					}
					
					// 4. (1) f it is the output to the intermediate buffer, the difference added as a data in the attribute.
					if (appendPropertyType != 0L)
					{
						byte[] appendPropertyCommand = m_Service.GetCommandCreator(startSetting[iCountData].GetStation()).GetAppendedCommand(appendPropertyType, startSetting[iCountData]);
						byteArrayBuffer.Write(appendPropertyCommand, 0, appendPropertyCommand.Length);
					}
					
					// 5. Acquisition of the raster data
					byte[] imageData = outputData[iCountData];
					byteArrayBuffer.Write(imageData, 0, imageData.Length);
					
					// 6. Status update
					if (endSetting != null && iCountData < (outputData.Length - 1))
					{
						currentState.UpdateStationProperty(endSetting[iCountData], endSetting[iCountData].GetStation());
					}
				} // for (int iCountData = 0; iCountData < outputData.length; iCountData++) {
			}
			catch (System.Exception e)
			{
				throw m_UPOSExceptionCreator.CreatePosControlException(- 1, "", e);
			}
			
			return byteArrayBuffer.ToArray();
		} //end of method CreateOutputData
		
		/// <summary>
		/// Wait for the termination of the transmission.
		/// </summary>
		/// <param name="lTimeout">Timeout value</param>
		/// <returns>true： Processing，false： delay.</returns>
		protected virtual bool WaitEndOfTransmit(long lTimeout)
		{
			long loopTimeout = lTimeout; // Execution time
			long start = (System.DateTime.Now.Ticks / 10000);
			
			lock (m_objLockTransmitted)
			{
                do
                {
                    // Exit the waiting loop if transmitted
                    if ((m_iLastTransmittedID >= m_iTransmitID) || (m_iLastErrorID >= m_iTransmitID))
                    {
                        break;
                    }
                    
                    try
                    {
                        // The lock of this instance is temporarily canceled.
                        // Signal.notify -> interrupt
                        System.Threading.Monitor.Wait(m_objLockTransmitted, System.TimeSpan.FromMilliseconds(loopTimeout));
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                        // do nothing
                    }

                    // Recompute the time left from the start so early wakeups do not extend the
                    // total wait; e.g. lTimeout 3000 with 1200 ms gone leaves 1800.
                    loopTimeout = (lTimeout - ((System.DateTime.Now.Ticks / 10000) - start));
                }
                while (loopTimeout > 0);
				
                // Timeout depend on the successful termination of the transmission.
                if (m_iLastTransmittedID >= m_iTransmitID)
                {
                    return true;
                }
                return false;
			}
		} //end of method WaitEndOfTransmit
		
		/// <summary>
		/// Performed error checking.
		/// </summary>
		/// <param name="aiStationIndex">Printing target station</param>
		protected virtual void CheckError(int[] aiStationIndex)
		{
			CheckError(aiStationIndex, true);
		}

		/// <summary>
		/// Perform error checking.
		/// </summary>
		/// <param name="aiStationIndex">Printing target station</param>
		/// <param name="bAfterQueue">Error check prior to the queue：false , Error check after the queue：true </param>
		protected virtual void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			// The check tests m_aiStationIndex, not the argument, so it returns early whenever no
			// job is in progress.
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
				catch (jp.co.mivolix.uposcommon.IllegalParameterException)
				{
					//Do Nothing
				}
				catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException e)
				{
					// A code 1 state on any station but the last is skipped, so only the last
					// station can raise it.
					if (i < (aiStationIndex.Length - 1) && e.GetErrorCode() == 1)
					{
						// Come off this status will PAPER OUT ~
						continue;
					}

					if(e.GetErrorCode() == 1023)
					{
						// Code 1023 is ignored for a station whose end setting allows leaving the
						// wait state.
						if (m_abBecomeWaitRemoval != null && m_abBecomeWaitRemoval[i]) continue;
					}

					throw m_UPOSExceptionCreator.CreatePosControlException(e, bAfterQueue);
				}
			}
		} //end of method CheckError
		
		/// <summary>
		/// A flag to ignore the printing command 
		/// </summary>
		/// <param name="bIngore">Ignore the printing command(Not be waited printing)</param>
		public virtual void  SetIgnoreWaitForPrint(bool bIngore)
		{
			m_bIgnoreWaitPrint = bIngore;
		}

		/// <summary>
		/// Transmission event notification method.
		/// </summary>
		/// <param name="e">Transmission event</param>
		public virtual void CommSendOccurred(jp.co.mivolix.pos.comm.v4_0001.CommSendEvent e)
		{
			lock (m_objLockTransmitted)
			{
				int id = e.GetID();
                if (e.GetType() == 1)
				{
					// Replace the value if delay
					if (m_iLastTransmittedID < id)
					{
						m_iLastTransmittedID = id;
					}
				}
				else
				{
					// Replace the value if delay
					if (m_iLastErrorID < id)
					{
						m_iLastErrorID = id;
					}
				}
				// Wake WaitEndOfTransmit so it rechecks against the new IDs.
				System.Threading.Monitor.Pulse(m_objLockTransmitted);
			}
		}

		/// <summary>
		/// Perform error recovery
		/// </summary>
		/// <param name="orgException">Exception information</param>
		protected virtual void RecoverError(Microsoft.PointOfService.PosControlException orgException)
		{
			if (m_Service.GetConfirmState().GetPrinterCapStruct().GetOfflineCommandExecuteFunction() && orgException.ErrorCode == Microsoft.PointOfService.ErrorCode.Extended)
			{
				// To check if possibly the error for error condition
				if (orgException.ErrorCodeExtended == 201 || orgException.ErrorCodeExtended == 203)
				{
					m_Service.CancelError();
				}
			}
		}
	} //end of class CommonOutputToPrinter
}
