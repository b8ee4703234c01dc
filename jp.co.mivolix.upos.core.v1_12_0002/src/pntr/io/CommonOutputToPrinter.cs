namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{

	using BasePortControl = jp.co.mivolix.pos.comm.v4_0001.BasePortControl;
	using CommControlException = jp.co.mivolix.pos.comm.v4_0001.CommControlException;
	using CommSendEvent = jp.co.mivolix.pos.comm.v4_0001.CommSendEvent;
	using CommSendOccurred = jp.co.mivolix.pos.comm.v4_0001.CommSendOccurred;
	using ErrorCode = Microsoft.PointOfService.ErrorCode;
	using PosControlException = Microsoft.PointOfService.PosControlException;
	using PrinterStateException = jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException;
	using BaseCommandCreator = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseCommandCreator;
	using BasePrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting;

	/// <summary>
	/// <p>Title: CommonOutputToPrinter</p>
	/// <p>Description: Common communication class with printer </p>
	/// </summary>
	public abstract class CommonOutputToPrinter : BaseOutputToPrinter
	{
		#region private propety
		/// <summary>Port Instance which PTR is. </summary>
		protected BasePortControl m_objPort = null;

		/// <summary>Service instance of this class</summary>
		protected BaseAccessToService m_Service = null;

		/// <summary>Response analytic class of the printer</summary>
		protected BasePrinterResponseAnalyzer m_ResponseAnalyzer = null;

		/// <summary>The last correspondence ID to the printer</summary>
		protected int m_iTransmitID;

		/// <summary>The last correspondence permitted ID to the printer</summary>
		protected int m_iLastTransmitID;

		/// <summary>Final transmitted ID</summary>
		protected int m_iLastTransmittedID;

		/// <summary>Last printing completion ID</summary>
		protected int m_iLastPrintedID;

		/// <summary>Last error ID</summary>
		protected int m_iLastErrorID;

		/// <summary>Last power-on recovery ID</summary>
		protected int m_iLastPowerONID;

		/// <summary>Station only in time of the the last correspondence</summary>
		protected int[] m_aiStationIndex = null;

		/// <summary>Handle of transmitted Lock object</summary>
		protected object m_objLockTransmitted = new object();

		/// <summary>Handle of broadcast printing Lock object</summary>
		protected object m_objLockPrinted = new object();

		/// <summary>Exception occurrence class</summary>
		protected BaseUPOSExceptionCreator m_UPOSExceptionCreator;

		/// <summary>It becomes a communication between when wait for removal flag</summary>
		protected volatile bool[] m_abBecomeWaitRemoval;

		/// <summary>Whether appended LF transmission end of printing.</summary>
		protected volatile bool m_bAppendedLF;

		/// <summary>Whether to ignore the printing completion wait of the printer</summary>
		protected bool m_bIgnoreWaitPrint;

		/// <summary>The buffer has a flag which can be reset</summary>
		protected volatile bool m_bSupportedClearBuffer = true;
		#endregion

		#region abstract method

		/// <summary>Gets a command to acquire from a printer some kind of response status.</summary>
		/// <param name="iTransmitID">Transmission ID corresponding to the status that gets</param>
		/// <returns>Command to acquire from printer some kind of response status</returns>
		protected abstract byte[] GetResponseCommand(int iTransmitID);

		/// <summary>The method that waits for the end of the printing of the printer</summary>
		/// <param name="iTransmitID">Data transmit ID</param>
		/// <param name="lTimeout">Waiting time</param>
		/// <returns>end of printing(True:It completed False:It is not completed(timeout))</returns>
		protected abstract bool WaitEndOfPrint(int iTransmitID, long lTimeout);
		#endregion

		#region initialization

		/// <summary>Constructor</summary>
		public CommonOutputToPrinter()
		{
		}

		/// <summary>Setting of the exception class.</summary>
		/// <param name="objUPOSExceptionCreator">Exception class instance</param>
		public virtual void SetCreateExceptionClass(BaseUPOSExceptionCreator objUPOSExceptionCreator)
		{
			m_UPOSExceptionCreator = objUPOSExceptionCreator;
		}

		/// <summary>Resets the buffer, and it is appointed by the compatibilization flag.</summary>
		/// <param name="bSupported">The reset flag which output buffer can do</param>
		public virtual void SetSupportedBufferClear(bool bSupported)
		{
			m_bSupportedClearBuffer = bSupported;
		}
		#endregion

		#region open

		/// <summary>Opening it OPEN it does not respond through this PTR</summary>
		/// <param name="port">Instance of port control class</param>
		/// <param name="service">Service instance of this class</param>
		public virtual void Open(BasePortControl port, BaseAccessToService service)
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
				// The handler is only added when a port is known. Close removes one subscription,
				// so opening twice without closing leaves one handler still attached.
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			}
		}

		public virtual void DeleteService()
		{
		}

		/// <summary>Opening it OPEN it responds through this PTR.</summary>
		/// <param name="port">Instance of port control class</param>
		/// <param name="service">Service instance of this class</param>
		/// <param name="responseAnalyzer">Response analytic class of the printer</param>
		public virtual void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer)
		{
			// Unlike the two-argument overload, this replaces any port and service already held,
			// and stores the analyzer argument.
			m_objPort = port;
			m_Service = service;
			m_ResponseAnalyzer = responseAnalyzer;
			if (m_objPort != null)
			{
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			}
		}
		#endregion

		#region close

		/// <summary>Method to finish the connection with printer</summary>
		public virtual void Close()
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
		#endregion

		#region output

		/// <summary>It outputs it based on output data structure given.</summary>
		/// <param name="dataStruct">OutputDataStruct data structure</param>
		public virtual void OutputToPrinter(OutputDataStruct dataStruct)
		{
			// Locking on this serializes whole jobs, so transmit IDs and the per-job station and
			// removal-wait arrays belong to one call at a time.
			lock (this)
			{
				if (dataStruct == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				if (m_objPort == null || m_Service == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}

				int iTransmitType = dataStruct.GetTransmitType();
				// Type 2 waits for the printer's own reply to a status request, so it cannot run
				// without a response analyzer.
				if (iTransmitType == 2 && m_ResponseAnalyzer == null)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", null);
				}
				System.IO.MemoryStream baos = new System.IO.MemoryStream();

				BasePrinterSetting[] endSettings = dataStruct.GetEndSetting();
				try
				{
					m_aiStationIndex = dataStruct.GetStationIndex();
					// Before queuing, a PrinterStateException with code 2004 is tolerated and the
					// job still goes out. Any other error stops the job before anything is
					// written.
					if (dataStruct.GetFlowType() != 0)
					{
						try
						{
							CheckError(m_aiStationIndex, false);
						}
						catch (PosControlException e)
						{
							PrinterStateException ex = e.InnerException as PrinterStateException;
							if (ex == null || ex.GetErrorCode() != 2004)
							{
								throw e;
							}
						}
					}
					if (endSettings == null)
					{
						// Kept at least one long so the reset loop and CheckError can index it
						// when there are no end settings.
						m_abBecomeWaitRemoval = new bool[1];
					}
					else
					{
						m_abBecomeWaitRemoval = new bool[endSettings.Length];
						for (int i = 0; i < endSettings.Length; i++)
						{
							m_abBecomeWaitRemoval[i] = endSettings[i].GetBecomeWaitRemoval();
						}
					}

					if (dataStruct.GetAppendDeviceSelect())
					{
						byte[] deviceSelect = new byte[] {27, (byte)'=', 1};
						baos.Write(deviceSelect, 0, deviceSelect.Length);
					}

					byte[] buff = CreateOutputData(dataStruct);
					baos.Write(buff, 0, buff.Length);

					// The ID is only committed to m_iLastTransmitID after WritePort succeeds. On
					// failure it is stepped back so the next job reuses the same number.
					m_iTransmitID = m_iLastTransmitID + 1;
					dataStruct.SetTransmitID(m_iTransmitID);
					if (iTransmitType == 2)
					{
						// The status request is appended after the print data, so its reply comes
						// only once the data before it has been handled. WaitEndOfPrint relies on
						// this ID.
						byte[] cmm = GetResponseCommand(m_iTransmitID);
						baos.Write(cmm, 0, cmm.Length);
					}
				}
				catch (PosControlException e)
				{
					throw e;
				}
				catch (System.Exception ex)
				{
					throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", ex);
				}

				// Establish communication
				long lTimeout = dataStruct.GetTimeoutTime();
				try
				{
					if (dataStruct.GetPortTimeout() < 0)
					{
						m_objPort.WritePort(baos.ToArray(), (int) baos.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), -1, this);
					}
					else
					{
						m_objPort.WritePort(baos.ToArray(), (int) baos.Length, dataStruct.GetMaxOutputSize(), m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
					}
				}
				catch (CommControlException ex)
				{
					// A send failure still runs CheckError first, so a concrete printer state
					// error takes precedence over the generic communication exception.
					m_iTransmitID--;
					CheckError(m_aiStationIndex, false);
					throw m_UPOSExceptionCreator.CreatePosControlException(ex);
				}
				m_iLastTransmitID = m_iTransmitID;
				bool bSuccess = true;

				if (iTransmitType == 1 || iTransmitType == 2)
				{
					// Wait until completion of transmission
					bSuccess = WaitEndOfTransmit(lTimeout);
				}
				if (bSuccess && iTransmitType == 2)
				{
					bSuccess = WaitEndOfPrint(m_iTransmitID, lTimeout);
				}

				// Cleared after waiting so later CheckError calls no longer skip the removal-wait
				// error code 1023.
				for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
				{
					m_abBecomeWaitRemoval[i] = false;
				}

				// setting end process
				if (endSettings != null)
				{
					for (var i = 0; i < endSettings.Length; i++)
					{
						if (bSuccess)
						{
							endSettings[i].ClearTransmitImageSize();
						}
						else
						{
							// After a failed job a station with buffering still pending is kept if
							// its state checks clean. Listed hardware or offline codes reset it to
							// -1; other errors go to RecoverError first.
							if (!m_bSupportedClearBuffer && endSettings[i].GetBuffer())
							{
								try
								{
									CheckError(m_aiStationIndex);
									continue;
								}
								catch (PosControlException ex)
								{
									var code = ex.ErrorCode;
									var ecode = ex.ErrorCodeExtended;
									if (code == ErrorCode.NoHardware || ecode == 5008 || ecode == 5003 || ecode == 5005 || ecode == 5002 || ecode == 5010 || ecode == 5001 || ecode == 204)
									{
										endSettings[i].SetStation(-1);
									}
									else
									{
										RecoverError(ex);
									}
									continue;
								}
							}

							// Without buffering, or where the buffer can be cleared, a failed
							// station setting is invalidated with -1.
							endSettings[i].SetStation(-1);
						}
					}
				}
				if (endSettings != null)
				{
					for (var i = 0; i < endSettings.Length; i++)
					{
						// Station setting return value
						m_Service.UpdateDeviceSetting(m_aiStationIndex[i], endSettings[i]);
					}
				}
				else if (m_bAppendedLF)
				{
					// It sets a legend again and sets the buffer as a value of the logic device.
					m_Service.GetPrinterSetting().SetBuffer(false);
				}

				// When communication is failed even after sending and error handling.
				if (!bSuccess)
				{
					try
					{
						CheckError(m_aiStationIndex);
					}
					catch (PosControlException ex)
					{
						m_aiStationIndex = null;
						RecoverError(ex);
						throw ex;
					}
					m_aiStationIndex = null;
					// If the power-on recovery event carried this job's ID, the timeout is
					// reported as a power restore (5009) rather than a transmit timeout (1007).
					if (m_iLastPowerONID == m_iTransmitID)
					{
						throw m_UPOSExceptionCreator.CreatePosControlException((int) ErrorCode.Failure, 5009, POSPrinterErrorStringConst.ERROR_STR_RESTART, null);
					}
					else
					{
						throw m_UPOSExceptionCreator.CreatePosControlException((int) ErrorCode.Failure, 1007, POSPrinterErrorStringConst.ERROR_STR_TRANSMIT_TIMEOUT, null);
					}
				}
			}
		}

		/// <summary>Based on error data structure, it edits output data from the printer.</summary>
		/// <param name="dataStruct">OutputDataStruct data structure</param>
		/// <returns>Printing output data</returns>
		protected virtual byte[] CreateOutputData(OutputDataStruct dataStruct)
		{
			System.IO.MemoryStream baos = new System.IO.MemoryStream();
			// A clone is worked on so the service's live setting is only changed through
			// UpdateDeviceSetting after sending.
			BasePrinterSetting prop = (BasePrinterSetting) m_Service.GetPrinterSetting().Clone();
			byte[][] buff = dataStruct.GetOutputData();
			BasePrinterSetting[] aStartSetting = dataStruct.GetStartSetting();
			BasePrinterSetting[] aEndSetting = dataStruct.GetEndSetting();
			BaseCommandCreator commandCreator = null;

			try
			{
				int nStationOld = 0;
				bool bBufferOld = false;
				long lCompareResult = 0;
				m_bAppendedLF = false;


				// It extracts data and outputs it.
				for (int cntData = 0; cntData < buff.Length; cntData++)
				{
					nStationOld = prop.GetStation();
					bBufferOld = prop.GetBuffer();
					bool bIsAppendLF = false;

					// It appends it to a previous output station LF.
					if (bBufferOld)
					{
						// With no start settings the LF comes only from the job's AppendLF flag.
						// When there are no end settings either, m_bAppendedLF later makes
						// OutputToPrinter turn buffering off in the service setting.
						if (aStartSetting == null)
						{
							if (dataStruct.GetAppendLF())
							{
								bIsAppendLF = true;
								if (aEndSetting == null)
								{
									m_bAppendedLF = true; // When the setting way of single output is used, LF is appended.
								}
							}
						}
						else if (aStartSetting[cntData].GetStation() != nStationOld || aStartSetting[cntData].GetBuffer())
						{
							bIsAppendLF = true;
						}
					}

					// Sending property command.
					if (aStartSetting != null && aEndSetting != null)
					{
						// When LF is appended, reset rotational print, if it is printing rotational print.
						if (!aStartSetting[cntData].GetBuffer())
						{
							if (bBufferOld && prop.GetRotationMode() != aStartSetting[cntData].GetRotationMode())
							{
								// Entering rotation mode 1, or any mode with all bits of 259 set,
								// while buffered data is pending also forces the closing LF.
								if (aStartSetting[cntData].GetRotationMode() == 1 || (aStartSetting[cntData].GetRotationMode() & 259) == 259)
								{
									bIsAppendLF = true;
								}
							}
						}

						// Comparison of property(change only before and after a difference - start condition)
						lCompareResult = prop.CompareProperties(aStartSetting[cntData]);
					}

					// When it is in transaction mode, buffer printing start command is outputted.
					if (nStationOld == -1 && !bBufferOld && aStartSetting != null && aStartSetting[cntData].GetBuffer() && !bIsAppendLF)
					{
						commandCreator = m_Service.GetCommandCreator(aStartSetting[cntData].GetStation());
						byte[] bufferSetting = commandCreator.GetCommandLineHead(1, aStartSetting[cntData].GetStation());
						baos.Write(bufferSetting, 0, bufferSetting.Length);
					}

					// Transmission of LF
					if (bIsAppendLF)
					{
						byte[] data = new byte[]{10};
						baos.Write(data, 0, data.Length);
						bIsAppendLF = false;
					}

					// Transmission of changed property command and data (-start condition)
					if (lCompareResult != 0)
					{
						commandCreator = m_Service.GetCommandCreator(aStartSetting[cntData].GetStation());
						byte[] preData = commandCreator.GetAppendedCommand(lCompareResult, aStartSetting[cntData]);
						baos.Write(preData, 0, preData.Length);
					}

					//Data transmission
					byte[] inputData = buff[cntData];
					baos.Write(inputData, 0, inputData.Length);

					// Update of property
					if (aEndSetting != null && cntData < buff.Length - 1)
					{
						prop.UpdateStationProperty(aEndSetting[cntData], aEndSetting[cntData].GetStation());
					}
				}
			}
			catch (System.Exception e)
			{
				throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
			}

			return baos.ToArray();
		}
		#endregion

		#region wait

		/// <summary>Wait for the end of data transmission.</summary>
		/// <param name="lTimeout">timeout time milliseconds</param>
		/// <returns>Success (true), timeout end of transmitting(false)</returns>
		protected virtual bool WaitEndOfTransmit(long lTimeout)
		{
			long lWaitTimeout = lTimeout;
			long lStartTime;
			System.DateTime cendar = System.DateTime.Now;
			// Ticks divided by 10000 gives milliseconds, to match lTimeout. For example, 3000 ms
			// left after 1200 ms of waiting becomes 1800.
			lStartTime = cendar.Ticks/10000;

			lock (m_objLockTransmitted)
			{
				do
				{
					// An error event for this ID or a later one also ends the wait, but only a
					// transmitted event returns true.
					if (m_iLastTransmittedID >= m_iTransmitID || m_iLastErrorID >= m_iTransmitID)
					{
						break;
					}

					try
					{
						// Waiting
						System.Threading.Monitor.Wait(m_objLockTransmitted, System.TimeSpan.FromMilliseconds(lWaitTimeout));
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}

					// Remaining Wait
					lWaitTimeout = lTimeout - (System.DateTime.Now.Ticks/10000 - lStartTime);
				} while (lWaitTimeout > 0);

				if (m_iLastTransmittedID >= m_iTransmitID)
				{
					return true;
				}
			}

			return false;
		}
		#endregion

		#region error control
		/// <summary> Error Process</summary>
		/// <param name="aiStationIndex">Station array</param>
		/// <exception cref="PosControlException">
		///           When an error occurs </exception>
		protected virtual void CheckError(int[] aiStationIndex)
		{
			CheckError(aiStationIndex, true);
		}

		/// <summary> Error Process</summary>
		/// <param name="aiStationIndex">Station array</param>
		/// <param name="bAfterQueue">reached to the printer?</param>
		/// <exception cref="PosControlException">
		///           When an error occurs </exception>
		protected virtual void CheckError(int[] aiStationIndex, bool bAfterQueue)
		{
			// Guards on the field, not the parameter; a null aiStationIndex with a non-null field
			// would throw.
			if (m_aiStationIndex != null)
			{
				for (int i = 0; i < aiStationIndex.Length; i++)
				{
					try
					{
						if (aiStationIndex[i] == -1)
						{
							// If it is off-line, the streak is checked how.
							m_Service.GetConfirmState().ConfirmOffline();
						}
						else
						{
							// It confirms streak with the state when a station exists.
							m_Service.GetConfirmState().ConfirmCondition(aiStationIndex[i]);
						}
					}
					catch (jp.co.mivolix.uposcommon.IllegalParameterException)
					{
						// When it is parameter error, it does not process it.
					}
					catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException pse)
					{
						// It does not assume because of spooler(buffer) do not send at the station errors which does not have error.
						if (i < aiStationIndex.Length - 1 && pse.GetErrorCode() == 1)
						{
							continue;
						}

						//ClearOutput at a timeout, since it is I wait for end processing of a printer, there is a problem..
						if (pse.GetErrorCode() == 1023 && m_abBecomeWaitRemoval != null && m_abBecomeWaitRemoval[i])
						{
							continue;
						}

						throw m_UPOSExceptionCreator.CreatePosControlException(pse, bAfterQueue);
					}
				}
			}
		}

		/// <summary>Whether to ignore the printing completion wait of the printer.</summary>
		/// <param name="bIngore">Whether to ignore the printing completion wait</param>
		public virtual void SetIgnoreWaitForPrint(bool bIngore)
		{
			m_bIgnoreWaitPrint = bIngore;
		}
		#endregion

		#region EventOccured
		/// <summary>It is an event to occur when the output ends.</summary>
		/// <param name="e">CommSendEvent class</param>
		public virtual void CommSendOccurred(CommSendEvent e)
		{
			lock (m_objLockTransmitted)
			{
				int iID = e.GetID();
				int iType = e.GetType();

				// Reflects it to variable
				if (iType == 1)
				{
					// IDs only move forward, so a late event for an older job cannot undo
					// progress.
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

				// Waiting thread completion
				System.Threading.Monitor.Pulse(m_objLockTransmitted);
			}
		}
		#endregion

		#region Recovery

		/// <summary>Recovery of CancelIfErrorMode.</summary>
		/// <param name="orgException">Exception that occurred</param>
		protected virtual void RecoverError(Microsoft.PointOfService.PosControlException orgException)
		{
			// Errors are only cancelled when the printer can run commands while offline, and only
			// for extended codes 201 and 203.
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
		#endregion
	}
}
