using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using StatisticsPrintStruct = jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct;
using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using Opos.PointOfService;

#region UnifiedPOS
using Microsoft.PointOfService;
#endregion

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary>
	/// Pos Printer Device Common Service Class
	/// </summary>
	public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic, BaseAccessToService,
		CheckHealthCallback, CheckHealthCallbackInteractive,
		jp.co.mivolix.uposcommon.util.BaseConfigProperties,
		jp.co.mivolix.upos.core.v1_12_0002.firm.BaseNotifyFirmProcess,
		jp.co.mivolix.upos.core.v1_12_0002.firm.BaseFirmEventListener,
		global::Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		// ****************************************************************
		// Public method
		// ****************************************************************
		#region Implementation of PosPrinter specifications
		/// <summary>
		/// Execution of the label control command.
		/// </summary>
		/// <param name="iCommand">Label control command ID</param>
		/// <param name="iData">Acquisition target counter
		///		0, 1 or 2 for the counter format command,
		///		counter value (0-65535) for the counter command.
		/// </param>
		/// <param name="objData">
		///		・For Counter Format
		///		Counter format: character string of a number from 0 to 5
		///		・For Count Mode
		///		Item to acquire:5 characters consisting of 0-1
		///		・For Count Print
		///			Not in use
		///		・For Counter
		///			Not in use
		///		</param>
		/// <exception cref="PosControlException">
		///		ErrorCode.Illegal			The function is not supported or an argument is illegal
		/// </exception>
		protected virtual void ExecuteLabelCommand(int iCommand, int iData, object objData)
		{
			// Bit 0x100 of the other-function flags gates every label command. Without it, even an
			// unknown command ID is rejected as unsupported.
			if ((m_objPrinterInit.GetOtherFunction() & 0x100) != 0x100)
			{
				throw new PosControlException("Function is not supported.",
					ErrorCode.Illegal, 1003);
			}

			byte[] abyCommand = null;
			// Port number 0 is always used, so every label command goes through the station-0
			// buffer with station 0's command creator.
			int iPortNumber = 0;

			switch (iCommand)
			{
				// Counter format set and read
				case 400:

					// The counter-format target must be 0, 1 or 2. Any other value is rejected
					// before the format string is parsed.
					if (iData != 2
						&& iData != 1
						&& iData != 0)
					{
						throw new PosControlException("The 2nd parameter is illegal.",
							ErrorCode.Illegal, 1004);
					}

					if (objData == null || !(objData is string))
					{
						throw new PosControlException("The 3rd parameter is illegal.",
							ErrorCode.Illegal, 1004);
					}

					int i3rdData;

					try
					{
						// int.Parse accepts surrounding whitespace and a sign, so " 3" is accepted
						// here. "-1" also parses, but the range check below rejects it.
						i3rdData = int.Parse((string)objData);
					}
					catch (System.FormatException)
					{
						throw new PosControlException("The 3rd parameter is illegal.",
							ErrorCode.Illegal, 1004);
					}

					if (i3rdData > 5 || i3rdData < 0)
					{
						throw new PosControlException("The 3rd parameter is illegal.",
							ErrorCode.Illegal, 1004);
					}

					abyCommand = m_aobjCommandSetter[0].GetCommandCounterFormat(i3rdData, iData);
					// An empty command array means this printer model has no such command. It is
					// reported as unsupported rather than sent as an empty write.
					if (abyCommand.Length != 0)
					{
						this.SendOutputCommand(iPortNumber, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.",
							ErrorCode.Illegal, 1003);
					}
					break;

				// Count mode set and reference
				case 401:

					if (objData == null || !(objData is string))
					{
						throw new PosControlException("The 3rd parameter is illegal.",
							ErrorCode.Illegal, 1004);
					}

					// The count mode string is expected to produce at least five values, one per
					// argument of the count-mode command.
					int[] aiMode = ParseCountMode((string)objData);

					abyCommand = m_aobjCommandSetter[0].GetCommandCounterMode(aiMode[0], aiMode[1], aiMode[2], aiMode[3], aiMode[4]);

					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iPortNumber, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.",
							ErrorCode.Illegal, 1003);
					}
					break;

				// Reference count counter that triggered print execution
				case 402:

					abyCommand = m_aobjCommandSetter[0].GetCommandCounterPrint();
					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iPortNumber, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.",
							ErrorCode.Illegal, 1003);
					}
					break;

				// Counter value setting, cutter counter number setting
				case 403:
					// The counter value must fit in 16 bits, from 0 to 65535 inclusive.
					if (iData > 65535 || iData < 0)
					{
						throw new PosControlException("The 2nd parameter is illegal.",
							ErrorCode.Illegal, 1004);
					}

					abyCommand = m_aobjCommandSetter[0].GetCommandCounterValue(iData);
					if (abyCommand.Length != 0)
					{
						SendOutputCommand(iPortNumber, abyCommand, true, true);
					}
					else
					{
						throw new PosControlException("Function is not supported.",
							ErrorCode.Illegal, 1003);
					}
					break;

				// Unknown command IDs are ignored silently once the 0x100 capability check has
				// passed.
				default:
					break;
			}
		}

		/// <summary>
		/// Acquires supported function(extended).
		/// </summary>
		/// <returns>Support function
		///		Bit 0 Printer counter function
		/// </returns>
		protected virtual int GetSupportFunction(
			)
		{
			return m_iSupportFunction;
		}

		/// <summary>
		/// Acquires the offline condition of the printer.
		/// </summary>
		/// <param name="aiData">Array to store the condition</param>
		protected virtual void GetOfflineCondition(int[] aiData)
		{
			//Check SubCommand Validity
			if (aiData == null || aiData.Length != 1)
			{
				throw new PosControlException("The 2nd parameter is illegal.",
					ErrorCode.Illegal, 1004);
			}

			// Checks whether the function can be implemented
			if (m_bOfflineCommandExecute == false)
			{
				throw new PosControlException("Function is not supported.",
					ErrorCode.Illegal, 1003);
			}

			// Offline condition status
			int iOfflineCondition = 0;
			// Printer status
			PrinterStatePropStruct objPrinterStatePropStruct = m_objConfirmState.GetPrinterPropStruct();
			/* ------------------------------------------------------------
			 * Determine power condition
			 * ------------------------------------------------------------
			 */
			bool bReturnCheck = false;
			if (bReturnCheck == false)
			{
				// When the power cable is not inserted
				if (objPrinterStatePropStruct.GetPowerState() == 2002)
				{
					// Offline with offline factor other
					iOfflineCondition = 5;
					bReturnCheck = true;
				}
			}
			/* ------------------------------------------------------------
			 * Are you under power-on, reset or error recovery
			 * ------------------------------------------------------------
			 */
			if (bReturnCheck == false)
			{
				// Under power on
				if (objPrinterStatePropStruct.GetErrorState() == 5001)
				{
					// Offline with offline factor other
					iOfflineCondition = 5;
					bReturnCheck = true;
				}
			}
			if (bReturnCheck == false)
			{
				// Under reset
				if (objPrinterStatePropStruct.GetErrorState() == 5004)
				{
					// Offline with offline factor other
					iOfflineCondition = 5;
					bReturnCheck = true;
				}
			}
			if (bReturnCheck == false)
			{
				// Receipt cover open or slip cancellation
				if (objPrinterStatePropStruct.GetErrorState() == 5002
					|| objPrinterStatePropStruct.GetErrorState() == 5003)
				{
					// Offline with offline factor printing error
					iOfflineCondition = 4;
					bReturnCheck = true;
				}
			}
			/* ------------------------------------------------------------
			 * Determine offline condition
			 * ------------------------------------------------------------
			 */
			if (bReturnCheck == false)
			{
				// Receipt side off line or removal
				bool bRecOffline = objPrinterStatePropStruct.GetRecOffline();
				// Slip side offline or detached
				bool bSlpOffline = objPrinterStatePropStruct.GetSlpOffline();
				// App offline
				bool bOfflineExecute = objPrinterStatePropStruct.GetOfflineExecute();
				if (bReturnCheck == false)
				{
					// Only the receipt station offline gives 1, and only the slip station offline
					// gives 2.
					if (bRecOffline == true && bSlpOffline == false)
					{
						// Offline offline factor
						iOfflineCondition = 1;
						bReturnCheck = true;
					}
				}
				if (bReturnCheck == false)
				{
					if (bRecOffline == false && bSlpOffline == true)
					{
						// Offline offline factor
						iOfflineCondition = 2;
						bReturnCheck = true;
					}
				}
				if (bReturnCheck == false)
				{
					// Both stations offline
					if (bRecOffline == true && bSlpOffline == true)
					{
						// Set offline factor when offline occurs due to other factor in case of app offline.
						if (bOfflineExecute == false)
						{
							// Offline offline factor
							iOfflineCondition = 3;
							bReturnCheck = true;
						}
					}
				}
			}
			/* ------------------------------------------------------------
			 * Check power status one more time
			 * ------------------------------------------------------------
			 */
			if (bReturnCheck == false)
			{
				// The power state is checked again last, so 2003 and 2004 report "other" (5) only
				// when no more specific reason was found.
				int iPowerStatus = objPrinterStatePropStruct.GetPowerState();
				if (iPowerStatus == 2004 ||
					iPowerStatus == 2003)
				{
					// Offline with offline factor other
					iOfflineCondition = 5;
					bReturnCheck = true;
				}
			}

			// Set value to array
			aiData[0] = iOfflineCondition;
		}
		#endregion

		#region Send command
		/// <summary>
		/// Communication with data to printer which is not affected by asynchronous output.
		/// </summary>
		/// <param name="abyCommand">Send data</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		protected virtual void SendOutputCommand(byte[] abyCommand
											, bool bFlow
											, bool bAppendDevice)
		{
			SendOutputCommand(	abyCommand
							, m_iXmlOutputCompleteType
							, bFlow
							, bAppendDevice
							, -1);
		}

		/// <summary>
		/// Communication with data to printer which is not affected by asynchronous output.
		/// </summary>
		/// <param name="abyCommand">Send data</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		/// <param name="iPortTimeout">Port timeout;Immediately after sending data (ms)</param>
		protected virtual void SendOutputCommand(byte[] abyCommand
											, bool bFlow
											, bool bAppendDevice
											, int iPortTimeout)
		{
			SendOutputCommand(	abyCommand
							, m_iXmlOutputCompleteType
							, bFlow
							, bAppendDevice
							, iPortTimeout);
		}

		/// <summary>
		/// Communication with data to printer which is not affected by asynchronous output.
		/// </summary>
		/// <param name="abyCommand">Send data</param>
		/// <param name="iTransmitType">Sending completion decision type</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		protected virtual void SendOutputCommand(byte[] abyCommand
											, int iTransmitType
											, bool bFlow
											, bool bAppendDevice)
		{
			SendOutputCommand(	abyCommand
							, iTransmitType
							, bFlow
							, bAppendDevice
							, -1);
		}

		/// <summary>
		/// Communication with data to printer which is not affected by asynchronous output.
		/// </summary>
		/// <param name="abyCommand">Send data</param>
		/// <param name="iTransmitType">Sending completion decision type</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		/// <param name="iPortTimeout">Port timeout;Immediately after sending data (ms)</param>
		protected virtual void SendOutputCommand(byte[] abyCommand
											, int iTransmitType
											, bool bFlow
											, bool bAppendDevice
											, int iPortTimeout)
		{
			SendOutputCommand(	abyCommand
							, iTransmitType
							, bFlow
							, bAppendDevice
							, iPortTimeout
							, false);	// Not add LF
		}

		/// <summary>
		/// Communication with data to printer which is not affected by asynchronous output.
		/// </summary>
		/// <param name="abyCommand">Send data</param>
		/// <param name="iTransmitType">Sending completion decision type</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		/// <param name="iPortTimeout">Port timeout;Immediately after sending data (ms)</param>
		/// <param name="bAppendLF">Whether to add LF
		///		(true:Add line feed/false:Do not add)</param>
		protected virtual void SendOutputCommand(byte[] abyCommand, int iTransmitType, bool bFlow
											, bool bAppendDevice, int iPortTimeout
											, bool bAppendLF)
		{
			// The null settings mean no station-specific printer setting is attached. The
			// buffer-index overload below attaches one instead.
			OutputDataStruct objOutputData = new OutputDataStruct();
			objOutputData.SetDataInformation(	abyCommand
											, null			// Use a clone of PrinterSetting
											, null			// Use a clone of PrinterSetting
											, bAppendDevice
											, bAppendLF);
			objOutputData.SetPortTimeout(iPortTimeout);

			SendOutputData(	objOutputData
						, iTransmitType
						, false			// Do not execute asynchronously
						, bFlow
						, false);
		}

		/// <summary>
		/// Communication with the data center to the printer which is not affected by asynchronous output.
		/// * Overload with the acceptance of the buffer specified.
		/// * If there is an incomplete output data using the corresponding buffer synchronization
		/// communication is waiting for completion of output.
		/// </summary>
		/// <param name="iStationIndex">Target station</param>
		/// <param name="abyCommand">Send data</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		protected virtual void SendOutputCommand(int iStationIndex
											, byte[] abyCommand
											, bool bFlow
											, bool bAppendDevice)
		{
			SendOutputCommand(	iStationIndex
							, abyCommand
							, m_iXmlOutputCompleteType
							, bFlow
							, bAppendDevice);
		}

		/// <summary>
		///	Communication with the data center to the printer which is not affected by asynchronous output.
		///	* Overload with the acceptance of the buffer specified.
		///	* If there is an incomplete output data using the corresponding buffer synchronization
		///	communication is waiting for completion of output.
		/// </summary>
		/// <param name="iStationIndex">Target station</param>
		/// <param name="abyCommand">Send data</param>
		/// <param name="iTransmitType">Sending completion decision type</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bAppendDevice">Adding device prefix/postfix data
		///		(true:Add device log/false:Do not add)</param>
		protected virtual void SendOutputCommand(int iStationIndex
											, byte[] abyCommand
											, int iTransmitType
											, bool bFlow
											, bool bAppendDevice)
		{
			OutputDataStruct objOutputData = new OutputDataStruct();
			BasePrinterSetting objBufferPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
			// A clone of the station setting is passed together with the original. This gives the
			// output a separate snapshot of the setting, and the live object is not changed
			// through it.
			BasePrinterSetting objNewPrinterSetting = (BasePrinterSetting) objBufferPrinterSetting.Clone();

			objOutputData.SetDataInformation(	abyCommand
											, objBufferPrinterSetting
											, objNewPrinterSetting
											, bAppendDevice);

			SendOutputData(	objOutputData
						, iTransmitType
						, false			// Do not execute asynchronously
						, bFlow
						, false);
		}
		#endregion

		/// <summary>
		/// Combined send output data Set
		/// </summary>
		/// <param name="outputData">Output data</param>
		/// <param name="bAsync">Whether to execute asynchronously</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bImmediate">Normal sending/immediate sending(true:Immediate sending)</param>
		protected virtual void SendOutputData(	OutputDataStruct outputData
											, bool bAsync, bool bFlow, bool bImmediate)
		{
			SendOutputData(	outputData
							, m_iXmlOutputCompleteType
							, bAsync, bFlow, bImmediate);
		}

		/// <summary>
		/// Combined send output data Set
		/// </summary>
		/// <param name="outputData">Output data</param>
		/// <param name="iTransmitType">Sending completion decision type</param>
		/// <param name="bAsync">Whether to execute asynchronously</param>
		/// <param name="bFlow">Under flow control(true:Yes,false:No)</param>
		/// <param name="bImmediate">Normal sending/immediate sending(true:Immediate sending)</param>
		protected virtual void SendOutputData(	OutputDataStruct outputData, int iTransmitType
											, bool bAsync, bool bFlow, bool bImmediate)
		{
			// The "false" version string selects the mode where sends require completed
			// initialization, and the same mode toggles m_bInitialized in the init and power
			// handlers.
			string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			if(strUposVersion == "false")
			{
				CheckInitialized();
			}

			// Station index 1 with slip selection 1124 ends slip insertion before anything is
			// sent, so the synchronous send does not run while an insertion is still open.
			if(outputData.GetStationIndex()[0] == 1
				&& m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1124)
			{
				// Only close insertion if there is transactional command
				this.EndInsertion();
			}

			// If the synchronization output is being executed, it can not be executed asynchronously
			if(bAsync == false && bImmediate == false && m_objDataQueue.IsEmpty() == false)
			{
				throw new PosControlException("Under asynchronous output.",
					ErrorCode.Busy);
			}

			int iFlowControl = 1;
			if(bFlow == false)
			{
				iFlowControl = 0;
			}

			// Get send time when sending the first command
			if(m_bCreateResponseCommand == true)
			{
				m_lDirectIOOutputTime = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				m_bCreateResponseCommand = false;
			}

			int iOutputID = m_objProperties.GetOutputID();
			// Async sends only queue the data. The output ID is bumped, State moves from Idle to
			// Busy, and everything happens under the queue lock so that IDs stay unique and in
			// order with queue insertion.
			if(bAsync == true && bImmediate == false)
			{
				lock(m_objDataQueue)
				{
					if(this.CommonProperties.State == ControlState.Idle)
					{
						this.CommonProperties.State = ControlState.Busy;
					}

					if( m_objConfirmState != null )
					{
						// It is set internally that asynchronous output is in progress
						m_objConfirmState.SetAsyncOutput(true);
					}

					iOutputID++;
					m_objProperties.SetOutputID(iOutputID);
					outputData.SetTransmitInformation( iOutputID
													 , iFlowControl	// Set flow control
													 , iTransmitType
													 , m_lXmlTransmitTimeout
													 , m_iXmlOutputBufferSize);
					m_objDataQueue.SetData(outputData);
				}
			}
			else
			{
				// Synchronous and immediate sends reuse the current output ID without incrementing
				// it. Only queued output consumes a new ID.
				outputData.SetTransmitInformation( iOutputID
												 , iFlowControl	// Set flow control
												 , iTransmitType
												 , m_lXmlTransmitTimeout
												 , m_iXmlOutputBufferSize);

				try
				{
					m_objOutputToPrinter.OutputToPrinter(outputData);
				}
				catch (PosControlException e)
				{
					// With standard power reporting, NoHardware with extended code 5008 is
					// reported to the caller as Offline with extended code 5009. Any other failure
					// is rethrown unchanged.
					if(this.CapPowerReporting == PowerReporting.Standard)
					{
						if((e.ErrorCode == ErrorCode.NoHardware) && (e.ErrorCodeExtended == 5008))
						{
							ErrorCode errorCode = ErrorCode.Offline;
							int errorCodeExtendede = 5009;
							// This relies on the caught exception carrying an inner exception. Its
							// message becomes the new exception's message.
							string message = e.InnerException.Message;
							throw new PosControlException(message, errorCode, errorCodeExtendede);
						}
						else
						{
							throw e;
						}
					}
					else
					{
						throw e;
					}
				}
			}
		}

		/// <summary>
		/// Set printed data for statistics
		/// </summary>
		/// <param name="objPrintStruct">Printing job information data</param>
		protected void SetPrintedData(
			StatisticsPrintStruct	objPrintStruct	// User-defined statistical processing structure
			)
		{
			if (m_objServiceHelper.m_objStatistics == null ||
				objPrintStruct == null)
			{
				return;
			}

			// Information setting processing
			m_objServiceHelper.SetPrintData(objPrintStruct);
		}

		/// <summary>
		/// Notification of update of common property value of printer status
		/// </summary>
		/// <param name="objEvent">StateEventclass</param>
		public virtual void UpdateState(StateEvent	objEvent)
		{
			if(objEvent == null || !this.DeviceEnabled)
			{
				return;
			}

			int iEvent		= objEvent.GetEventType();
			int iState		= objEvent.GetState();

			switch (iEvent)
			{
			// "Update status" processing
			case 1:
				UpdateStatusUpdate(iState);
				break;
			// "Update special status" processing
			case 2:
				UpdateSpecifics(iState);
				break;
			// "Update error count" processing
			case 3:
				SetErrorCount(iState);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Update process of "Status update status"
		/// </summary>
		/// <param name="iState">Update State</param>
		protected virtual void UpdateStatusUpdate(
			int	iState	/* Updated State */
			)
		{
			// Update status information
			UpdateStateProperties();

			switch(iState)
			{
			case 2001:
			case 2002:
			case 2003:
			case 2004:
				// Do not generate power event when PowerNotify is not enabled
				if(this.PowerNotify != PowerNotification.Enabled)
				{
					return;
				}
				break;
			default:
				break;
			}

			StatusUpdateEventArgs objStatusEvent = new StatusUpdateEventArgs(iState);
			this.QueueEvent(objStatusEvent);
		}

		/// <summary>
		/// Update printer status information properties
		/// </summary>
		protected virtual void UpdateStateProperties()
		{
			try
			{
				// Illegal parameter errors while reading state are swallowed, so the properties
				// keep whatever values were already assigned.
				PrinterStatePropStruct objState = m_objConfirmState.GetPrinterPropStruct();
				PrinterStateInkStruct objStateInk = null;

				if(m_objProperties.GetCartridgeNotify() == 1)
				{
					objStateInk = m_objConfirmState.GetPrinterInkStruct();
				}

				for(int i = 0 ; i < 3 ; i++)
				{
					// Stations without CapPresent are skipped, and their paper and ink properties
					// are never written.
					if(GetCapPresent(i) != true)
					{
						continue;
					}

					// Set paper condition to station
					int iPaperState = objState.GetPaperState(i);
					// Paper state 0 means normal and 1 means near end. Any other value is treated
					// as empty.
					if(iPaperState == 0)
					{
						m_objProperties.SetStnNearEnd(false, i);
						m_objProperties.SetStnEmpty(false, i);
					}
					else if(iPaperState == 1)
					{
						m_objProperties.SetStnNearEnd(true, i);
						m_objProperties.SetStnEmpty(false, i);
					}
					else
					{
						m_objProperties.SetStnNearEnd(false, i);
						m_objProperties.SetStnEmpty(true, i);
					}

					// Set ink cartridge state to station
					if(objStateInk != null)
					{
						// Get the cartridge of the station
						int iCartridge = GetCurrentCartridge(i);
						// Only cartridge 2 maps to ink slot 1. Every other cartridge reads slot 0.
						switch (iCartridge)
						{
						case 2 :
							iCartridge = 1;
							break;
						default :
							iCartridge = 0;
							break;
						}

						int iInkState = objStateInk.GetInkCartridgeState(iCartridge);
						// The device ink codes are mapped to cartridge-state values. An unknown
						// code maps to 0x10000000.
						switch (iInkState)
						{
						case 0 :
							iInkState = 0;
							break;
						case 1011 :
							iInkState = 4;
							break;
						case 1013 :
							iInkState = 2;
							break;
						case 1014 :
							iInkState = 1;
							break;
						case 1012 :
							iInkState = 8;
							break;
						default :
							iInkState = 0x10000000;
							break;
						}

						m_objProperties.SetStnCartridgeState(iInkState, i);
					}
				}

				// Set cover open state
				if(m_objProperties.GetCoverOpen() == false
					&& objState.GetCoverOpen() == true)
				{
					int iStation = m_objPrinterSetting.GetStation();
					switch (iStation)
					{
						case 1:
							m_objServiceHelper.CountData(2020, 1); // +1
							break;
						case 0:
							m_objServiceHelper.CountData(2016, 1); // +1
							break;
						default:
							m_objServiceHelper.CountData(2016, 1); // Set receipt default
							break;
					}
				}
				m_objProperties.SetCoverOpen(objState.GetCoverOpen());

				if(this.PowerNotify == PowerNotification.Enabled)
				{
					// Set power state
					// Convert the power state of the device to the UPOS power state type
					int iPower = objState.GetPowerState();
					// A power state of 0 becomes 2003, or 2004 when standard power reporting is in
					// use.
					if (iPower == 0)
					{
						iPower = 2003;
						if(this.CapPowerReporting == PowerReporting.Standard)
						{
							iPower = 2004;
						}
					}

					// In USB-serial compatible mode, the 2002 and 2003 states are both reported as
					// 2004.
					if(m_bUSBSerialCompatible)
					{
						if(iPower == 2002
							|| iPower == 2003)
						{
							iPower = 2004;
						}
					}

					// Any value outside 2001 to 2004 falls back to 2001.
					switch (iPower)
					{
						case 2001:
							iPower = 2001;
							break;
						case 2002:
							iPower = 2002;
							break;
						case 2003:
							iPower = 2003;
							break;
						case 2004:
							iPower = 2004;
							break;
						default:
							iPower = 2001;
							break;
					}
					m_objProperties.SetPowerState(iPower);
				}
			}
			catch (IllegalParameterException)
			{
			}
		}

		/// <summary>
		/// "Update specific status" update processing
		/// </summary>
		/// <param name="iState">Update State</param>
		protected virtual void UpdateSpecifics(	int			iState		/* Update State */)
		{
			// When updating special condition from executing command
			if (iState == 3)
			{
				// Cancel paper feed processing
				m_bCancelSlip = true;
				return;
			}

			int iSlipSide = 0;

			switch(iState)
			{
			case 1:
				iSlipSide = 1;
				break;
			case 2:
				iSlipSide = 2;
				break;
			default:
				iSlipSide = 0;
				break;
			}

			UpdateSlipProperties(iSlipSide);
		}

		/// <summary>
		/// "Update slip print side" update processing
		/// </summary>
		/// <param name="iSlipSide">Slip print Side</param>
		protected virtual void UpdateSlipProperties(int iSlipSide)
		{
			m_objProperties.SetSlpPrintSide(iSlipSide);
			// Changed in slip selection
			int iSlipSelect = 1;
			int iChangeStation = 1;
			try
			{
				// Set slip selection
				switch (iSlipSide)
				{
					// Side 2 always selects slip 4. Side 1 keeps the current slip index. Both
					// switch to station 1, while any other side returns to the default station.
					case 2:
						iSlipSelect = 4;
						iChangeStation = 1;
						m_iLastSelectStation = 1;
						break;
					case 1:
						iSlipSelect = m_iCurrentSlipIndex;
						iChangeStation = 1;
						m_iLastSelectStation = 1;
						break;
					default:
						iSlipSelect = m_iCurrentSlipIndex;
						iChangeStation = 0;
						ResetDefaultStation();
						break;
				}

				// The device-setting station is reset to -1 before the slip instance and station
				// are applied, which forces the new selection to be reapplied. Any failure is
				// ignored so the side change still stands.
				m_objDeviceSetting.SetStation(-1);
				m_objConfirmState.SelectSlipInstance(iSlipSelect);
				m_objPrinterSetting.SetSlipSelection(iSlipSelect);
				m_objProperties.SetSlipSelection(iSlipSelect);
				m_objPrinterSetting.SetStation(iChangeStation);
			}
			catch (System.Exception)
			{
				// Continue processing
			}
		}

		/// <summary>
		/// Instructs the printer to cancel the error state.
		/// </summary>
		protected virtual void CancelErrorCondition()
		{
			int iStation = m_objPrinterSetting.GetStation();
			// An unset station, or one without a command creator, falls back to station 0.
			if(iStation == -1 || m_aobjCommandSetter[iStation] == null)
			{
				iStation = 0;
			}

			int iOtherFunction = m_objPrinterInit.GetOtherFunction();
			byte[] abyCommandData = new byte[0];
			// With bit 0x200000, pending output is discarded and the clear-data command is used.
			// Otherwise only the error-clear command is sent.
			if((iOtherFunction & 0x200000) != 0)
			{
				ClearWritingData(true);
				abyCommandData = m_aobjCommandSetter[iStation].GetCommandClearData();
			}
			else
			{
				abyCommandData = m_aobjCommandSetter[iStation].GetCommandClearError();
			}

			try
			{
				m_objConfirmState.SetClear(true);
				OutputDataStruct objOutputData = new OutputDataStruct();
				objOutputData.SetDataInformation(	abyCommandData
												, null
												, null
												, true);
				// Output to the queue must suspend the write thread
				m_objAsyncThread.WaitImmediateRequest(true, m_lXmlTransmitTimeout);
				m_objOutputToPrinter.SetIgnoreWaitForPrint(true);
				SendOutputData(	objOutputData
					, 1
					, false
					, false
					, true);
				m_objOutputToPrinter.SetIgnoreWaitForPrint(false);

				try
				{
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch(System.Exception )
				{
					// Continue processing
				}

				// Perform DevicePropertyStruct update processing
				m_objDeviceSetting.UpdateProperties(null);
			}
			catch (PosControlException)
			{
				// If the send fails, the clear request is withdrawn so the confirm state does not
				// wait for a clear that was never sent.
				m_objConfirmState.SetClear(false);
			}
			finally
			{
				m_objOutputToPrinter.SetIgnoreWaitForPrint(false);
				// Resume write thread suspended above
				m_objAsyncThread.WaitImmediateRequest(false, m_lXmlTransmitTimeout);
			}
		}

		// ****************************************************************
		// Public method of Port.CallBackGeter
		// ****************************************************************
		#region Port.GetCallBacks

		/// <summary>
		/// Notification of initialization complete answer
		/// </summary>
		/// <param name="objEvent">PrinterInitializeEventClass</param>
		public virtual void NotifyInitComplete(PrinterInitializeEvent	objEvent)
		{
			string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			if(strUposVersion == "false")
			{
				// An enable requested while initialization was still running is carried out now
				// that initialization has completed.
				if (this.m_bDuringDeviceEnabled == true)
				{
					EnableDevice();
					this.m_bDuringDeviceEnabled = false;
				}
				this.m_bInitialized = true;
			}

			// Since there is a case that writing of logs in StartBatchBegin is not done,
			// It may write as additional information.
			if (m_bXmlSupportStats)
			{
				m_objServiceHelper.NotifyInitialization(false, objEvent.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);

				string strDeviceSerial = m_objPrinterInit.GetSerialNo();

				// If a different serial number is now reported than the one stored for statistics,
				// the statistics instance is recreated for the new device. An empty serial on
				// either side keeps the existing instance.
				if(strDeviceSerial != null && strDeviceSerial.Length != 0
					&& m_objServiceHelper.GetDeviceSerialNumber() != null && m_objServiceHelper.GetDeviceSerialNumber().Length != 0
					&& m_objServiceHelper.GetDeviceSerialNumber().Equals(strDeviceSerial) == false)
				{
					// Delete Statistical Instance
					m_objServiceHelper.DeleteStatisticsInstance();

					// Create new statistical data  structure
					m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
														m_strXmlStatisticsClassAssem,
														m_objPrinterInit.GetSerialNo(),
														m_objPrinterInit.GetFirmVersion(),
														m_objPortInitStruct.GetPortType(),
														m_strPhysicalDeviceName);

					// Statistical instance creation
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				}
			}

			// A reset count higher than the last recorded one means the printer was reset, so the
			// device properties are also refreshed before the character settings are reapplied.
			if(objEvent.GetResetCount() > m_iResetCounter)
			{
				if(m_objDeviceSetting != null)
				{
					m_objDeviceSetting.UpdateProperties(null);

					if(m_objPrinterSetting != null)
					{
						m_objPrinterSetting.ResetCharacterSettingForUnicode();
						// The device setting at index 2 chooses the Unicode international
						// character set: 2 selects 8; 4 or 16 select 0 or 15 depending on
						// configuration; anything else selects 0. The same mapping is repeated in
						// the power-event handler and in the no-reset branch below.
						int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);
						switch (iDeviceSetting)
						{
							case 2:
								m_objPrinterSetting.SetInternationalCharForUnicode(8);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							case 4:
							case 16:			// Power On Auto Matching
								if(m_bXMLDefalutICSMatchingUnicodeModule)
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
								}
								else
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							default:
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
						}
					}
				}
			}
			// Set printer setting
			// Set the Unicode character set depending on the Kanji mode setting
			else if(m_objPrinterSetting != null)
			{
				m_objPrinterSetting.ResetCharacterSettingForUnicode();
				int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);
				switch (iDeviceSetting)
				{
					case 2:
						m_objPrinterSetting.SetInternationalCharForUnicode(8);
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					case 4:
					case 16:			// Power On Auto Matching
						if(m_bXMLDefalutICSMatchingUnicodeModule)
						{
							m_objPrinterSetting.SetInternationalCharForUnicode(0);
						}
						else
						{
							m_objPrinterSetting.SetInternationalCharForUnicode(15);
						}
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					default:
						m_objPrinterSetting.SetInternationalCharForUnicode(0);
						m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
				}
			}

			// Checking offline instruction execution function
			PrinterStateCapStruct objStateCap = m_objPrinterInit.GetPrinterStateCapStruct();
			// The offline-command capability is read here, after initialization.
			// GetOfflineCondition rejects calls until this flag becomes true.
			m_bOfflineCommandExecute = objStateCap.GetOfflineCommandExecuteFunction();

			// Notify offline execution function of statistical information acquisition
			m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

			// This must stay the last step, so the confirm-state object sees initialization end
			// only after the settings above are in place.
			m_objConfirmState.EndInitialize(objEvent.GetResetCount());
		}

		// ****************************************************************
		// Public method of Port.PrinterResponseListener
		// ****************************************************************
		#region Port.PrinterResponseListener

		/// <summary>
		/// Response event notification
		/// </summary>
		/// <param name="event_Renamed">PrinterResponseEventClass</param>
		public virtual void NotifyPrinterResponse(PrinterResponseEvent event_Renamed)
		{
			if (event_Renamed == null || !DeviceEnabled)
				return;

			int responseType = event_Renamed.GetResponseType();
			switch (responseType)
			{
				case 1:
					// Clearing a pending slip cancel or error is deferred until a response of type
					// 1 arrives. Each flag triggers its own clear command and is then reset.
					if (m_bCancelSlip)
					{
						CancelErrorCondition();
						m_bCancelSlip = false;
					}
					if (m_bClearError)
					{
						CancelErrorCondition();
						m_bClearError = false;
					}
					break;

				// Power off report
				case 8:
					NotifyPowerEvent(event_Renamed);
					break;

				// GS r type
				case 64:
					byte[] abyData = event_Renamed.GetResponseByteArray();
					// Status replies shorter than three bytes are dropped. The second byte holds
					// the response subtype.
					if(abyData.Length < 3)
					{
						break;
					}
					int iType = abyData[1] & 0x00ff;
					ConvertGSResponse(iType, abyData);
					CheckDirectIOEvent(abyData);
					break;
				// GS I type
				case 1024:
					abyData = event_Renamed.GetResponseByteArray();
					if(abyData.Length < 3)
					{
						break;
					}
					iType = abyData[1] & 0x00ff;
					if(iType == 58)
					{
						m_abyResponseData = abyData;
					}
					break;

				// Response to command other than status
				case 32:
				case 65536:
					byte dataDe = event_Renamed.GetResponseByte();
					// ESC * etc.
					FireResponseEvent(dataDe);
					break;
				case 256:
					byte[] abyMelStatus = event_Renamed.GetResponseByteArray();
					if(abyMelStatus.Length < 4)
					{
						break;
					}
					// This exact four-byte reply marks the melody as stopped.
					if(abyMelStatus[0] == 0x37
						&& abyMelStatus[1] == 0x54
						&& abyMelStatus[2] == 0x30
						&& abyMelStatus[3] == 0x00)
					{
						m_bMelodyStop = true;
					}
					break;
				// Unsegregated response
				case 512:
					abyData = event_Renamed.GetResponseByteArray();
					CheckDirectIOEvent(abyData);
					break;

			}
		}

		/// <summary>
		/// Event judgment of DriectIO event
		/// </summary>
		/// <param name="abyData">Response data</param>
		protected virtual void CheckDirectIOEvent(
			byte[] abyData
			)
		{
			// Check response data
			if(abyData == null || abyData.Length == 0)
			{
				return;
			}

			// Determine direct I/O event from response data
			if(abyData[0] == 0x37)
			{
				switch(abyData[1])
				{
				case 42:	//GSr*GET_HVPSWITCH_STATE:
				case 44:	//GSr,GET_COVER_STATE:
				case 45:	//GSr-GET_PAPERNEAREND_PROC:
				case 46:	//GSr.GET_PAPEREMPTY_PROC:
				case 47:	//GSr/GET_BARCODEERROR_PROC:
				case 59:	//GSr;GET_PAPERJAM_PROC:
				case 60:	//GSr<GET_COVEROPEN_PROC:
				case 61:	//GSr=GET_READY_PROC:
				case 62:	//GSr>GET_COMPLETE_PROC:
				case 117:	//GSru:
					return;

				case 40:
				case 41:
				case 43:
				case 48:
				case 49:
				case 50:
				case 58:
				case 63:
				case 64:
				case 65:
				case 66:
				case 67:
				case 68:
				case 69:
				case 112:
				case 113:
				case 114:
				case 115:
				case 116:
				case 118:
					FireResponseEvent(abyData);
					break;

				default:
					break;
				}
			}
			else if(abyData[0] == 0x5F)
			{
				// DLE EOT
				FireResponseEvent(abyData);
			}
		}

		/// <summary>
		/// power off information is reported
		/// </summary>
		/// <param name="objEvent">Event data</param>
		protected virtual void NotifyPowerEvent(PrinterResponseEvent objEvent)
		{
			string strUposVersion = jp.co.mivolix.upos.core.v1_12_0002.CommonProperties.GetUposVersion();
			int iPowerStatus = objEvent.GetResponseInt();
			switch (iPowerStatus)
			{
				// 2002 Power off
				case 2002:

					// Delete the buffer of the output stream
					ClearWritingData(true);

					try
					{
						m_objConfirmState.SetSlipSelect(-1);
					}
					catch (System.Exception)
					{
						// Continue processing
					}

					// Execute the process of updating the DevicePropertyStruct internal status
					m_objDeviceSetting.UpdateProperties(null);

					// Set printer setting
					// Set the Unicode character set depending on the Kanji mode setting
					if(m_objPrinterSetting != null)
					{
						m_objPrinterSetting.ResetCharacterSettingForUnicode();
						int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);
						switch (iDeviceSetting)
						{
							case 2:
								m_objPrinterSetting.SetInternationalCharForUnicode(8);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							case 4:
							case 16:			// Power On Auto Matching
								if(m_bXMLDefalutICSMatchingUnicodeModule)
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
								}
								else
								{
									m_objPrinterSetting.SetInternationalCharForUnicode(15);
								}
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
							default:
								m_objPrinterSetting.SetInternationalCharForUnicode(0);
								m_objPrinterSetting.SetKanjiModeForUnicode(-1);
								break;
						}
					}

					m_objServiceHelper.SaveStatisticsData(true);
					break;

				// Power on
				case 1:
					// Delete the buffer of the output stream
					ClearWritingData(true);

					// In case of power on the automatic melody response completion status absconded
					m_bMelodyStop = true;

					// Reset initial information when power on
					if(m_objPrinterInit != null)
					{
						try
						{
							m_objConfirmState.SetSlipSelect(-1);
						}
						catch (System.Exception)
						{
							// Continue processing
						}

						// The reset counter from this event becomes the baseline that
						// NotifyInitComplete compares against.
						m_iResetCounter = objEvent.GetResetCounter();
						SetInitInformation();

						// Execute the process of updating the DevicePropertyStruct internal status
						if(m_objDeviceSetting != null)
						{
							m_objDeviceSetting.UpdateProperties(null);
						}

						// Set printer setting
						// Set the Unicode character set depending on the Kanji mode setting
						if(m_objPrinterSetting != null)
						{
							m_objPrinterSetting.ResetCharacterSettingForUnicode();
							int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);
							switch (iDeviceSetting)
							{
								case 2:
									m_objPrinterSetting.SetInternationalCharForUnicode(8);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								case 4:
								case 16:			// Power On Auto Matching
									if(m_bXMLDefalutICSMatchingUnicodeModule)
									{
										m_objPrinterSetting.SetInternationalCharForUnicode(0);
									}
									else
									{
										m_objPrinterSetting.SetInternationalCharForUnicode(15);
									}
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
								default:
									m_objPrinterSetting.SetInternationalCharForUnicode(0);
									m_objPrinterSetting.SetKanjiModeForUnicode(-1);
									break;
							}
						}

						m_objPrinterInit.InitializeDevice(m_iResetCounter);

						if(m_objPrinterInit != null)
						{
							// If initialization has not reached state 2, it is still in progress.
							// The service is marked uninitialized (in the "false" version mode)
							// and initialization start is recorded until NotifyInitComplete runs.
							if(m_objPrinterInit.CheckInitializeProgress(m_iResetCounter) != 2)
							{
								if(strUposVersion == "false")
								{
									this.m_bInitialized = false;
								}
								// Set the start information of initialization processing in the statistics information
								m_objServiceHelper.NotifyInitialization(true, m_iResetCounter);

								m_objConfirmState.StartInitialize(m_iResetCounter);
							}
						}
					}
					break;

				// 2001 Online
				case 2001:
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Response status GS r * response processing
		/// </summary>
		/// <param name="iState">Response Status</param>
		/// <param name="abyResponse">Response data</param>
		protected virtual void ConvertGSResponse(
			int		iState			/* response status */,
			byte[]	abyResponse		/* response data */
			)
		{
			switch(iState)
			{
				case 35:

					// Clear write spool
					ClearWritingData(true);

					int iOtherFunction = m_objPrinterInit.GetOtherFunction();
					// After a type-35 response the error is cleared automatically only when bit
					// 0x2000 is set and bit 0x4000 is not.
					if((iOtherFunction & 0x4000) == 0 && (iOtherFunction & 0x2000) != 0)
					{
						this.CancelErrorCondition();
					}
					break;

				// Command error notification
				case 36:
					this.CancelErrorCondition();
					m_bCancelSlip = false;
					m_bClearError = false;
					break;

				// Offline command response
				case 37:

					if(m_bOfflineCommandExecute)
					{
						m_bCancelSlip = false;
						m_bClearError = false;
					}

					if(m_objConfirmState == null)
					{
						break;
					}

					m_objConfirmState.SetClear(false);
					break;

				// Text string response
				case 114:
					m_abyResponseData = abyResponse;
					break;
				// Download free size response
				case 49:
				case 50:
					int iCounter = 0;
					int iCounter10Y = 0;

					// The digits are read from the second-to-last byte back to index 2, as decimal
					// ASCII. For example, the bytes 0x37 0x31 0x31 0x32 0x35 0x00 give the digits
					// "125", so the free size is 125. The first two bytes and the last byte are
					// not part of the number.
					for(int i = abyResponse.Length - 2; i > 1; i--)
					{
						iCounter = (int)(iCounter + (abyResponse[i] - 0x30) * Math.Pow(10, iCounter10Y));

						iCounter10Y++;
					}
					m_iDownloadFreeSize = iCounter;
					break;

				default:
					break;
			}
		}

		#endregion

		// ****************************************************************
		// Private method
		// ****************************************************************

		/// <summary>
		/// Remove data from the output buffer
		/// </summary>
		/// <param name="bFlag">true:Also remove data that is blocked by OS</param>
		protected virtual void ClearWritingData(
			bool	bFlag
			)
		{
			int iMode = 1;

			if( bFlag == true )
			{
				iMode |= 2;
			}

			try
			{
				// Mode 1 removes buffered output, and adding 2 also removes data held by the OS. A
				// station of -1 applies the removal to all stations.
				m_objPort.RemoveData(iMode, -1, m_objOutputToPrinter);
			}
			catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException)
			{
				// No exception occurs with current logic
				// If an exception occurs "RemoveData" has been called again before returning "PORT_DONE"
			}
		}

		/// <summary>
		/// Get the command creator on the specified station
		/// </summary>
		/// <param name="iStationIndex">Station to be controlled on service</param>
		/// <returns>Command creator</returns>
		public virtual BaseCommandCreator GetCommandCreator(
			int		iStationIndex				//[in] Station to be controlled on service
			)
		{
			// -1 means no station is set, and it maps to station 0's creator. Any other index must
			// be within the creator array.
			if(iStationIndex != -1)
			{
				return m_aobjCommandSetter[iStationIndex];
			}
			else
			{
				// Return the first station's creator if the station is not set
				return m_aobjCommandSetter[0];
			}
		}

		/// <summary>
		/// Set in error event information (error level/error code)
		/// </summary>
		/// <param name="iStation">Place where an error occurred</param>
		/// <param name="iError">Error type</param>
		/// <param name="strErrorString">Supplementary information of error</param>
		public virtual void SetErrorEventInformation(int iStation, int iError, string strErrorString)
		{
			PrinterCommonProperties objProperties = m_objProperties;
			// The error station, level and string are set under the properties lock, so a reader
			// never sees a partly updated error.
			lock(objProperties)
			{
				this.CommonProperties.State = ControlState.Error;
				m_objProperties.SetErrorStation(iStation);
				m_objProperties.SetErrorLevel(iError);
				m_objProperties.SetErrorString(strErrorString);
			}
		}
		#endregion
	}
}
