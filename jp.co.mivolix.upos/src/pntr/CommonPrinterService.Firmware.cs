using System;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.firm;
using jp.co.mivolix.upos.stat;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;

////////////////////////////////////////
//      Namespace Declaration         //
////////////////////////////////////////
namespace jp.co.mivolix.upos.pntr
{   
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, 
		BaseAccessToService, CheckHealthCallback, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{	
		////////////////////////////////////////
		//      Enum Declaration              //
		////////////////////////////////////////
		public enum ImageDataType
		{
			FileName,
			BitmapObject
		}
		
		////////////////////////////////////////
		//      Print Page Mode (Normal)      //
		////////////////////////////////////////
		// Print Page Mode (Normal processing / UTC processing)
		protected virtual void PrintPageMode(int iStationIndex, bool bAsyncMode)
		{			
			// Builds the page-mode payload and, only when some setting differs from the live
			// printer setting, appends the commands that restore it, so a page never leaves the
			// printer in a changed state.
			ByteArray byteArray = new ByteArray();
			byteArray.Append(m_aobjPageMode[iStationIndex].GetPageModeData(m_objProperties));		// Acquire the datap

			// Function that was set before printing
			BasePrinterSetting startSetting = m_aobjPageMode[iStationIndex].GetStartSetting();		// PageMode start time properties - Function to set
			// The current printer setting is treated as the state to return to once the page has
			// printed; the start setting is what the page expects while it prints.
			BasePrinterSetting endSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);	// Function to end by processing by the transaction
			startSetting.SetBuffer(true);															// Notify the command to the printer
			endSetting.SetBuffer(false);															// Put it in the buffer
			long sendSetting = m_objPrinterSetting.GetIndependentProperties();						// Properties that are set independently
			// Independent properties are always resent, and other properties only when the page's
			// end setting differs from the current one. A zero mask means nothing needs to be
			// appended.
			sendSetting |= m_aobjPageMode[iStationIndex].GetEndSetting().CompareProperties(endSetting);
			if (sendSetting != 0)																	// To send the command, perform the processing
			{
				byteArray.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(sendSetting, endSetting));
			}
			// Print statistics
			m_objPrintStruct = m_aobjPageMode[iStationIndex].GetStatisticsPrintStruct();

			// Inside a transaction the bytes are only queued, so the statistics struct stays set
			// for the transaction path to use.
			if (m_aobjTransactionPrint[iStationIndex] != null)										// During the transaction
			{
				AddTransactionData(iStationIndex, byteArray.GetBytes(), startSetting, endSetting);
			}
			else																					// Not in the transaction
			{
				//２Pass印刷などのために、通信に情報を渡す
				OutputDataStruct odsOutputData = new OutputDataStruct();
				odsOutputData.SetDataInformation(byteArray.GetBytes(), startSetting, endSetting, true);
				// The statistics struct is cleared even if sending throws, so a failed page cannot
				// be counted by a later print.
				try
				{
					SendOutputData(odsOutputData, bAsyncMode, true, false);
					//Set the printed data
					SetPrintedData(m_objPrintStruct);
				}
				finally
				{
					m_objPrintStruct = null;
				}
			}			
		}
		
		// Subclasses called from other processes (Statistics)
		
		// Initialize the statistical information
		protected override void ResetStatistics(string statistics)
		{
			// Statistics and firmware calls hold the service lock and need the device open,
			// claimed and enabled before they reach the helper.
			lock (this/*gstatic_sync object*/)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}
		// Get the statistical information
		protected override void RetrieveStatistics(ref string statistics)
		{
			lock (this/*gstatic_sync object*/)
			{
				CheckOpenClaimEnable();
				string strStatistics = m_objServiceHelper.RetrieveStatistics(statistics);
				statistics = strStatistics;
			}
		}
		// Update the statistics
		protected override void UpdateStatistics(string statistics)
		{
			lock (this/*gstatic_sync object*/)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}
		
		// Subclasses called from other processes (Firmware)
		
		// Firmware Update
		public override void UpdateFirmware(string strFirmwareFilePath)
		{
			lock (this/*gstatic_sync object*/)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
			}
		}
		// Compare firmware version
		protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
		{
			lock (this/*gstatic_sync object*/)
			{			
				CheckOpenClaimEnable();
				result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
			}
		}

		//--------------------------------------------
		//      Process specific to .NET - START
		//--------------------------------------------

		////////////////////////////////
		//      Get Property Value    //
		////////////////////////////////
		public virtual string GetPropertyValue(string strPropertyName)
		{
			string value = "";

			// Capabilities
			switch (strPropertyName)
			{
				case "deviceCategory" :
					value = this.GetServiceObjectAttribute().Type.ToString();
					break;
				case "jposVersion" :
					value = this.GetServiceObjectAttribute().UposVersionMajor.ToString();
					value += "." + this.GetServiceObjectAttribute().UposVersionMinor.ToString();
					break;
				default :
					value = base.GetConfigurationProperty(strPropertyName);
					break;
			}
			return value;
		}


		protected ServiceObjectAttribute GetServiceObjectAttribute()
		{
			//リフレクションで、自分のクラスで宣言されている仕様に関する情報である
			//ServiceObjectAttributeを取得する
			 Object[] attrs = GetType().GetCustomAttributes(true);
			  ServiceObjectAttribute soa = null;
			  foreach(object attr in attrs)
			  {
				  if(attr is ServiceObjectAttribute)
				  {
					  soa = (ServiceObjectAttribute)attr;
					  break;
				  }
			  }
			return soa;
		}

		
		
		////////////////////////////////
		//      Initialize Firmware   //
		////////////////////////////////
		// Firmware initialization process
		protected virtual void InitializeFirmware()
		{
			bool bProp_CapCompareFirmwareVersion = m_objProperties.GetCapCompareFirmwareVersion();
			bool bProp_CapUpdateFirmware = m_objProperties.GetCapUpdateFirmware();
			// The firmware helper is built only when the device reports at least one firmware
			// capability. Otherwise no firmware instance exists to finalize or call.
			if (bProp_CapCompareFirmwareVersion | bProp_CapUpdateFirmware)
			{
				// If the firmware activity log acquires, build the log structure.
				if (m_bXmlFirmRecordLog)
				{
					m_objServiceHelper.CreateFirmwareLogStruct(m_strXmlFirmLogFileName, m_iXmlFirmLogFileSize);
				}

				// Create a structure for initialization
				m_objServiceHelper.CreateFirmwareInitStruct(m_objPort.GetPortInitStruct(), this, this, m_bXmlFirmNotifyAllProgressEvents, m_iXmlFirmProgressRange);

				// Create an instance
				m_objServiceHelper.InitializeFirmwareInstance(m_strXmlFirmwareClass, m_strXmlFirmwareClassAssem);
			}
		}
		// Firmware deletion definitions
		protected virtual void DeleteFirmware()
		{
			m_objServiceHelper.FinalizeFirmwareInstance();
		}

		////////////////////////////////
		//      Firmware Update       //
		////////////////////////////////
		//  Start processing of firmware update
		public virtual void ProcessStartOfFirm()
		{
			// Locks the shared port so the open count cannot change while it is checked and
			// closed.
			lock (m_objPort) 
			{ // Exclusion control START
				// Check whether it is using by OPOS or not
				if (m_objPort.GetOpenCounter() > 1)
				{
					// A count above one means another user shares this port, and closing it here
					// would cut that user off.
					throw new Microsoft.PointOfService.PosControlException("The same communication port is using another.", ErrorCode.Illegal, 1005);
				}

				// Set the flag for not acquiring the device status from the printer
				m_objServiceHelper.SetGetDeviceDataFlag(false);
				// End the communication process
				try
				{
					// The port is closed so the firmware updater can use it. A close failure is
					// ignored because the update can still go ahead.
					m_objPort.ClosePort(this);
				}
				catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException)
				{
					// Even if the communication end process was not able to carry out, not end it as an error
				}
				
			} // Exclusion control END

			// Set here so that ProcessEndOfFirm re-runs device initialization exactly once after
			// the update.
			m_bFirstInitializeFirmwareRecovery = true;
			// The start processing of the status confirmation class
			m_objConfirmState.StartFirmwareProcess();
			m_objConfirmState.StartFirmwareUpdate();
		}

		// End processing of firmware update
		public virtual void ProcessEndOfFirm()
		{
			// End processing of firmware update
			m_objConfirmState.EndFirmwareUpdate();

			lock (m_objPort) 
			{ // Exclusion control START
				// When not in communication, re-open it
				if (m_objPort.GetOpenCounter() == 0) 
				{
					try
					{
						m_objPort.OpenPort(this);
					}
					catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException e)
					{
						// Indicate error that it is not able to establish the communication
						throw new Microsoft.PointOfService.PosControlException("The error occurred during recovery of firmware processing.", Microsoft.PointOfService.ErrorCode.Failure, 0, e);
					}
				}
			} // Exclusion control END
			// Set the flag for acquiring the device status from the printer
			m_objServiceHelper.SetGetDeviceDataFlag(true);

			// Do the initialization that was performed when device was opened
			if (m_bFirstInitializeFirmwareRecovery)
			{
				// If initialization succeeds the recovery flag is cleared. If it fails, the
				// printer state is checked so a more specific error can replace the generic one.
				try
				{
					m_objConfirmState.EndFirmwareProcess();
					m_objPrinterInit.InitializeDevice();
					// Set the flag for not initializing the firmware update recovery (after the initializing confirmed)
					m_bFirstInitializeFirmwareRecovery = false;
				}
				catch (PosControlException pce)
				{
					int iASB= 0;
					int iInkASB= 0;

					try
					{
						m_objConfirmState.ConfirmCondition(-1);
					}
					catch (IllegalParameterException ipe)
					{
						InitializeErrorFromFirmwareRecover();
						throw new PosControlException(ipe.GetMessage(), (ErrorCode)(-1), ipe);
					}
					catch (PrinterStateException ce)
					{
						// Error codes -2 and 2004 fall through to the ASB check and the rethrow of
						// the original exception, not to a state error.
						if ((ce.GetErrorCode() != -2) && (ce.GetErrorCode() != 2004))
						{
							InitializeErrorFromFirmwareRecover();
							throw m_objUPOSExceptionCreator.CreatePosControlException(ce, false);
						}
					}
				
					// Be able to get ASB in value only after inialization
					// Not able to get it during Mechaanism-in-use
					iASB = m_objPrinterInit.GetLastASB();
					iInkASB = m_objPrinterInit.GetLastInkASB();
					// int.MinValue from GetLastASB means no ASB was received, so there is nothing
					// to decode.
					if (iASB != int.MinValue)
					{
						try
						{
							m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
						}
						catch (PrinterStateException pre)
						{
							InitializeErrorFromFirmwareRecover();
							throw m_objUPOSExceptionCreator.CreatePosControlException(pre, false);
						}
					}

					// Interrupt event is not able to get if firmware recovery succeeds,
					//    so issue an event to get it,this is not only in succeeding firmware recovery
					//    but also any kind of error regardless of the firmware recovery succeeds or not
					/* If PrinterInit ended in error, error label, error status in Handover Status
					such as COMPULSORY contained in FC's Interrupt Event cannot be notified */
					InitializeErrorFromFirmwareRecover();

					// Rethrowing with 'throw pce' resets the stack trace to this line.
					throw pce;
				}
			}
		}
		// Processing that interrupts the initialization process and some process similar to Interrupt Event during firmware update recovery
		protected virtual void InitializeErrorFromFirmwareRecover()
		{
			// Start to confirm the status here since the status mechanism is not able to correspond
			m_objConfirmState.StartFirmwareProcess();

			// Set the flag for not executing the firmware update recovery process
			m_bFirstInitializeFirmwareRecovery = false;

			// The acquire is not able to execute since getting status information cannot be proceeded, so
			//      issue power event to confirm the received response status any way
			m_objResponseAnalyzer.FirePowerEvent(new NotifyPrinterResponse(NotifyPrinterResponse));

			// End the status confirmation here by assuming there is no firmware under updating
			m_objConfirmState.EndFirmwareProcess();
		}
		//  Required process when Firmware update progressed
		public virtual void FirmProgressEventOccurred(FirmProgressEvent objEvent)
		{
			// Progress and end results are passed to the application as StatusUpdate events
			// carrying the firmware value.
			StatusUpdateEventArgs sue = new StatusUpdateEventArgs(objEvent.GetProgress());
			base.QueueEvent(sue);
		}

		// Required process when Firmware update process is ended
		public virtual void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent)
		{
			StatusUpdateEventArgs sue = new StatusUpdateEventArgs(objEvent.GetResult());
			base.QueueEvent(sue);
		}

		//  Process response required when Firmware update process is stopped
		public virtual void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent)
		{
		}
		
		////////////////////////////////
		//       Device Verification    //
		////////////////////////////////
		// Check the status of the device
		public virtual void CheckDeviceCondition()
		{
			// Check for the status of the printer
			try
			{
				m_objConfirmState.ConfirmCondition(-1);
			}
			catch (IllegalParameterException ipe)
			{
				throw new PosControlException("CheckDeviceCondition", (ErrorCode)(-1), ipe);
			}
			catch (PrinterStateException pse)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
			}
			
			
			// The printer state is checked first, so a hardware error is reported ahead of a Busy
			// error.
			if (m_objProperties.GetState() == (int)ControlState.Busy)
			{
				throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
			}
		}

		////////////////////////////////
		//     Device Initialization   //
		////////////////////////////////
		// Check whether the device was initialized or not. Cause the PosControlException error when Not initialized
		protected void CheckInitialized()
		{
			// Only fails when an ASB is actually held. With no ASB, an uninitialized device still
			// passes, and a specific state error from the ASB is preferred over the generic one.
			if (!m_bInitialized || !m_objPort.IsPHInitialized())
			{
				int iASB = m_objPrinterInit.GetLastASB();
				int iInkASB = m_objPrinterInit.GetLastInkASB();
				if ((iASB != 0) || (iInkASB != 0))
				{
					try
					{
						m_objConfirmState.CheckDetailsOfASB(iASB, iInkASB);
					}
					catch (PrinterStateException pse)
					{
						throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
					}
					throw new PosControlException("It is not initialized.", ErrorCode.Failure);
				}
			}
		}

		/// <summary>
		/// Get the connected port name
		/// </summary>
		public virtual string GetConnectedPortName()
		{
			// Get the port name
			try
			{
				return m_objPort.GetConnectedPortName();
			}
			catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException ce)
			{
				throw m_objUPOSExceptionCreator.CreatePosControlException(ce);
			}
		}

		//-----------------------------
		// Sound the buzzer with specified time
		// [I] iData: Spcified time (unit: msec). When 0 is specifed, it is not sounded. 
		//-----------------------------
		protected virtual void RingBuzzerWithTime(int iData)
		{
			// Confirm if the device has a buzzer or not
			if (!m_bSupportBuzzer)
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}

			// Check parameter validity
			if (iData < 0)
			{
				throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// A specification of maximum Buzzer is 255 times. So fix the upper limit of number of Buzzer sounded to 255 times. 
			int iTime = iData;
			// The count byte allows at most 255 repeats, each counted as 2 ms. For example, 1000
			// ms is clamped to 510, giving 255 repeats; 7 ms gives 3; 0 or 1 gives 0.
			if (iTime > 255 * 2)
			{
				iTime = 255 * 2;
			}
			int iTimes = iTime / 2;
			// The same repeat count is written to both of the last two command bytes.
			byte[] buzzer = { 0x1b, 0x70, 0x01, (byte)iTimes, (byte)iTimes };

			// As Buzzer related command is set interchangeably with open/close of customer display,
			//     the system that has customer display is not able to be set.
			//     However, FC has Buzzer function as standard, and is not the customer display type.
			// It follows the spec, so Buzzer has to be used even if the status has other station set.
			try
			{			
				// Indicates that Buzzer after the value is outputted can be outputted with the other command
				m_objConfirmState.SetBuzzer(true);

				// Command output
				/* Always used for the command to be outpputted with asynchronous output because
				 *    the error receiving response may not be done within this method.
				 */
				SendOutputCommand(m_objPrinterSetting.GetStation(), buzzer, 2, true, false);

				// To ring a buzzer the designated times after specifying the time to ring the buzzer
				Thread.Sleep(iTimes * 2);
			}
			finally
			{
				// Cancel the buzzer execution prohibited (even there was exception happened)
				m_objConfirmState.SetBuzzer(false);
			}		
		}

		
		
		
		// Reset the station that has been implicitly selected by the printer
		protected virtual void ResetDefaultStation()
		{
			// Station 0 is preferred, then 2, then 1. If none is present, 0 is used as the
			// fallback.
			if (GetCapPresent(0))
			{
				m_iLastSelectStation = 0;
			}
			else if (GetCapPresent(2))
			{
				m_iLastSelectStation = 2;
			}
			else if (GetCapPresent(1))
			{
				m_iLastSelectStation = 1;
			}		
			else
			{
				m_iLastSelectStation = 0;
			}
		}
		public virtual void SetBarCodeSymbology(int iSymbology)
		{
			m_iBarCodeSymbology = iSymbology;
		}

		// Convert the barcode type into type to transmit the command with
		protected virtual int GetBarCodeType(int iSymbology)
		{
			int iType = 0;

			// Any symbology whose upper 16 bits are 0xc9 maps to type 4 before the table is
			// consulted.
			if ((iSymbology >> 16) == 0xc9)
			{
				iType = 4;
				return iType;
			}

			switch (iSymbology)
			{
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
				case 107:
				case 108:
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 114:
				case 115:
				case 116:
				case 117:
				case 118:
				case 119:
				case 120:
				case 123:
				case 131:
				case 132:
				case 506:
				case 507:
					iType = 1;		// Syntactic level
					break;

				case 201:
				case 202:
				case 203:
				case 204:
				case 205:
				case 206:
				case 501:
				case 502:
				case 503:
				case 504:
				case 505:
				case 508:
				case 509:
				case 510:
					iType = 2;
					break;

				// 99 marks a symbology this table does not list.
				default:
					iType = 99;
					break;

			}
			return iType;
		}
	}
}
