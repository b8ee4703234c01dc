namespace jp.co.mivolix.upos.T88VI.pntr.init {
	using System;
	using System.IO;
	using System.Text;
	using jp.co.mivolix.pos.comm;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.core;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using jp.co.mivolix.upos.core;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
	using jp.co.mivolix.pos.comm.v4_0001;
	using PortHandlerIOStruct = jp.co.mivolix.pos.comm.v4_0001.PortHandlerIOStruct;
	using PortHandlerInitStruct = jp.co.mivolix.pos.comm.v4_0001.PortHandlerInitStruct;
	#if !__MonoCS__
	using Microsoft.PointOfService;
	#else
	using OpenPOS.Devices;
	#endif

	// Summary:
	// Class for executing initial processing of the device.
	public class T88VI_Initialization : AbstractPrinterInitialization {
        
		#region Constructor

		// Summary:
		// Public constructor
		// Implementation: 
		//	You must not implement this method yourself.
		public T88VI_Initialization() {
		}
		#endregion
	
		protected bool m_bFirstInitialized;

		protected int m_iSetPowerReporting = -1;

		#region Overrideed Methods

		// Summary:
		// Performs initialization to fit TM-T88VI.
		// Parameters:
		// iPortType:
		// Indicate the kind of port (RS-232c,or USB,or LAN etc.)
		// Implementation: 
		// You can change default settings of the device as needed.
		protected override void InitializeObject(int iPortType) {
			//Device specification (reception).
			m_objDeviceInfo.AddOtherFunction(524288);
			m_objDeviceInfo.AddOtherFunction(1048576);
			m_objDeviceInfo.AddOtherFunction(2097152);
			m_objDeviceInfo.AddOtherFunction(8192);
			m_objDeviceInfo.AddOtherFunction(16384);
			m_objDeviceInfo.AddOtherFunction(4194304);

			m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x21, 0x45, 0x70, 0x71 };

			m_abyDLEEOTSupportFunction = new byte[][]{ new byte[]{0x01}, 
													  new byte[]{0x02}, 
													  new byte[]{0x03}, 
													  new byte[]{0x04}};

			m_abySettingCommand = new byte[][] { new byte[] { 0x1d, 0x50 ,0xb4 , 0xb4 ,0x1b ,0x63 ,0x33 ,0x00 ,0x1b ,0x63 ,0x34 ,0x00}};

			m_objDeviceInfo.SetReceiptPaperSize(0);

			// For all interface except serial. 
			if ((iPortType == 1)
				|| (iPortType == 3)
				|| (iPortType == 5)
				|| (iPortType == 6)) {
				this.m_abyOfflineResponseSetting =
					new byte[] { 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
							 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
							 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00 };
				m_objDeviceInfo.RemoveOtherFunction(8192);
				m_objDeviceInfo.RemoveOtherFunction(16384);
			}
			// All other interfaces other than interfaces described above.
			else {
				this.m_abyOfflineResponseSetting =
					new byte[] { 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,
							 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01,
							 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01 };
			}

			// Changing default for Panel-Switched signal
			m_iSetPowerReporting = 1;

			m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x21, 0x6F, 0x70, 0x71 };

			// Transmit method for inquiring the Key Code List mask setting information.
			this.m_abyGetKeyCodeCommand = new byte[]{0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x40, 0x4b, 0x43};

			this.m_objDeviceInfo.SetReceiptPaperSize(PAPER_UNKNOWN);
			//Confirm for MIVOLIX device before checking the device status.
			this.m_bCheckMIVOLIXDevice = true;
		}

		public override void CheckDetailInformation( bool bFlag)
		{
			base.CheckDetailInformation(bFlag);

			if (bFlag)
			{
				this.m_abyGSISupportFunction = new byte[]{ 1, 2, 3, 0x21, 0x41, 0x42, 0x43, 0x44, 0x45, 0x6f, 0x70, 0x71 };
				return;
			}

			this.m_abyGSISupportFunction = new byte[]{ 1, 2, 3, 0x21, 0x45, 0x6f, 0x70, 0x71 };
		}
		
		
		// Summary:
		// Performs initialization that is common to all POS printers after the device configuration is executed.
		// Implementation: 
		// You must initialize the instance variable to be managed by the subclass in this method.
		protected override void	InitializeCommon() {
			// Clear the data in an unprinted state or unfinished drawings.
			SendNullDataAndBufferClearCommand(m_iDisplayMaxImageSize);

			// Reset the printer, or get the serial number from the device when already reset.
			try {
				ResetAndGetSerialNo();
			} catch (PosControlException e) {
				throw e;
			}
					
			m_bIsExistSettingFile = CheckInfomationFile();
			if (!m_bIsExistSettingFile) {
				// Get device information.
				GetDeviceInformation();

				// If the preceding processing has failed.
				if (!m_bSuccessDeviceInformatino) {
					// Checking by real-time.
					try {
						GetRealtimeDeviceInformation();
					} 
					catch (Exception) {
					}
				}

				// Confirmation before obtaining the device state
				CheckMIVOLIXDeviceForPCS();

				// Check the printer function.
				CheckPrinterFunction();

				// Check the printer settings.
				CheckPrinterSetting();

				// Update the printer settings.
				UpdatePrinterSetting();

				// Determine the printer settings.
				DecidePrinterSetting();

				// Printer state acquisition
				GetPrinterStatus(true);
			}
			else {
				SetDeviceInfomation();
			}
	
			// To finish the re-start processing of the initialization. 
			m_bIsDeviceReset = false;
		}

		
		// Summary:
		//  Gets device information from the device.
		//	This method sends a command to a device to obtain the device information (TM-T88VI .. etc) necessary for initialization.
		// Implementation: 
		// In this method, by overriding the case label if there is a difference in command to send or response value to corresponding device.
		// For getting device information, if necessary, you can override this method and  change the processing (more complex handling ..etc).
		protected override void GetDeviceInformation() {
			if (!(this.m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct))
			{
				this.m_objDeviceInfo.SetReceiptPaperSize(0);
			}
			else if (!this.m_bFirstInitialized)
			{
				PortHandlerIOStruct resultLang = GetPHInfomation.GetDeviceInformation("TM.PrinterID.69", 0x4007000B, this.m_objPortControl);
				int recvLangRecvByte = resultLang.GetRecvByte();
				byte[] recvLangData = resultLang.GetRecvData();
				if (recvLangRecvByte >= 4)
				{
					try
					{
						string langType = Encoding.Unicode.GetString(recvLangData, 0, recvLangRecvByte - 2);
						this.AnalyzeLanguage(langType);
					}
					catch (Exception)
					{
					}
				}
				PortHandlerIOStruct resultRollPaper = GetPHInfomation.GetDeviceInformation("TM.PrinterID.112", 0x4007000B, this.m_objPortControl);
				int recvRollRecvByte = resultRollPaper.GetRecvByte();
				byte[] recvRollData = resultRollPaper.GetRecvData();
				if (recvRollRecvByte >= 4)
				{
					try
					{
						if (Encoding.Unicode.GetString(recvRollData, 0, recvRollRecvByte - 2).StartsWith("1"))
						{
							this.m_objDeviceInfo.SetReceiptPaperSize(PAPER_58MM);
						}
						else
						{
							this.m_objDeviceInfo.SetReceiptPaperSize(PAPER_80MM);
						}
					}
					catch (Exception)
					{
					}
				}
				PortHandlerIOStruct resultDeviceID = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2", 0x4007000A, this.m_objPortControl);
				int recvByteDeviceID = resultDeviceID.GetRecvByte();
				byte[] recvDataDeviceID = resultDeviceID.GetRecvData();
				if (recvByteDeviceID == 4)
				{
					byte[] shiftData = new byte[recvByteDeviceID];
					Array.Copy(recvDataDeviceID, 0, shiftData, 0, recvByteDeviceID);
					this.m_objDeviceInfo.SetTypeID(shiftData[0]);
					this.m_objDeviceInfo.SetTypeID(shiftData[0] | shiftData[1] << 8);
					this.m_objDeviceInfo.SetTypeID(shiftData[1] | shiftData[2] << 16);
					this.m_objDeviceInfo.SetTypeID(shiftData[0] | shiftData[1] << 8 | shiftData[2] << 16 | shiftData[3] << 24);
				}
				PortHandlerIOStruct resultManufacturerName = GetPHInfomation.GetDeviceInformation("TM.PrinterID.66", 0x4007000B, this.m_objPortControl);
				int recvByteManufacturerName = resultManufacturerName.GetRecvByte();
				byte[] recvDataManufacturerName = resultManufacturerName.GetRecvData();
				if (recvByteManufacturerName >= 4)
				{
					try
					{
						this.m_objDeviceInfo.SetManufacturerName(Encoding.Unicode.GetString(recvDataManufacturerName, 0, recvByteManufacturerName - 2));
						this.m_bFirstInitialized = true;
					}
					catch (Exception)
					{
					}
				}
				PortHandlerIOStruct resultSerialNo = GetPHInfomation.GetDeviceInformation("TM.PrinterID.68", 0x4007000B, this.m_objPortControl);
				int recvByteSerialNo = resultSerialNo.GetRecvByte();
				byte[] recvDataSerialNo = resultSerialNo.GetRecvData();
				if (recvByteSerialNo >= 4)
				{
					try
					{
						this.m_objDeviceInfo.SetSerialNo(Encoding.Unicode.GetString(recvDataSerialNo, 0, recvByteSerialNo - 2));
					}
					catch (Exception)
					{
					}
				}
				if (!this.m_bCheckDetailInfo)
				{
					PortHandlerIOStruct resultFirmVersion = GetPHInfomation.GetDeviceInformation("TM.PrinterID.65", 0x4007000B, this.m_objPortControl);
					int recvByteFirmVersion = resultFirmVersion.GetRecvByte();
					byte[] recvDataFirmVersion = resultFirmVersion.GetRecvData();
					if (recvByteFirmVersion >= 4)
					{
						try
						{
							this.m_objDeviceInfo.SetFirmVersion(Encoding.Unicode.GetString(recvDataFirmVersion, 0, recvByteFirmVersion - 2));
							this.AnalyzeFirmwareVersionByString();
						}
						catch (Exception)
						{
						}
					}
					PortHandlerIOStruct resultDeviceName = GetPHInfomation.GetDeviceInformation("TM.PrinterID.67", 0x4007000B, this.m_objPortControl);
					int recvByteDeviceName = resultDeviceName.GetRecvByte();
					byte[] recvDataDeviceName = resultDeviceName.GetRecvData();
					if (recvByteDeviceName >= 4)
					{
						try
						{
							this.m_objDeviceInfo.SetDeviceName(Encoding.Unicode.GetString(recvDataDeviceName, 0, recvByteDeviceName - 2));
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}

		// Summary:
		// Reflect setting for Memory switch to member variables.
		// Parameters:
		// iSetting:
		// Setting to be reflected.
		//  (Bit array for 2 bytes.)
		// Implementation: 
		// You can change the possible parameter values in this method.
		protected override void SetMemorySwitchSetting(int iSetting) {
			m_iDefaultMemSwitch = 0x0000;
		}

		// Summary:
		// Determine if the printer function response.
		// Parameters:
		// iFunctionType:
		// Type of function to be determined.
		// Returns:
		// Indicates if the printer if the printer function is set.
		// Implementation: 
		// You can change the response types and response values of the printer functions in this method.
		protected override int CheckPrinterFuncResType(int iFunctionType) {
			int iResType = -1;
			switch(iFunctionType) {
				case 111:
					return 8;
				case 112:
					iResType = 8;
					break;
				case 113:	
					if (m_iSetPowerReporting != -1) {
						iResType = 8;
					}
					break;
				default:
					iResType = base.CheckPrinterFuncResType(iFunctionType);
					break;
			} //switch(iFunctionType)

			return iResType;
		}

		// Summary:
		// Regist the printer function responded.
		// Parameters:
		// iFunctionType:
		// Type of function to be registered.
		// abyData:
		// Data to be registered.
		// Implementation: 
		// For printer functions, you can change the registration contents depending on the overridden response value in this method.
		protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData) {
			try {
				switch(iFunctionType) {
					case 111:
						if ((abyData[3] & 0x0c) == 0x0c) {
							m_objDeviceInfo.SetColorSetting(1);
							m_iColorSetting = 1;
						}
						break;

					case 112: //Paper roll width.
						if(abyData[1] == 0x31) {
							m_objDeviceInfo.SetReceiptPaperSize(PAPER_58MM);
						}
						else {
							m_objDeviceInfo.SetReceiptPaperSize(PAPER_80MM);
						}
						
						// Additional Rolling Paper Width Information	
						GetPHInfomation.SetDeviceInformation("TM.PrinterID.112",
							Encoding.UTF8.GetChars(abyData)[1] + "",
							1611071503, this.m_objPortControl);
						break;

					case 113:
						if (abyData[1] == 0x31) { // N.V. Memory ON
							// Set to initial value to "Off" after printer status is acquired
							if (m_iSetPowerReporting == 1){
								m_iSetPowerReporting = -1;
							}
						}
						else { // N.V. Memory OFF
							// Set to initial value to "On" after printer status is acquired
							if (m_iSetPowerReporting == 0) {
								m_iSetPowerReporting = -1;
							}
						}
						break;

					default:
						base.AnalyzePrinterFunction(iFunctionType, abyData);
						break;
				}
			} 
			catch (PosControlException e) {
				throw e;
			}
			catch(Exception e){
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}

		// Summary:
		// Change the factory settings.
		// Implementation: 
		// If not in the factory settings when you change the hardware settings, you must append a change this method.
		protected override void UpdateFactorySetting() {
			#region Panel-Switched.
			if (m_iSetPowerReporting != -1) {
				// Cutter cover open signal reporting off
				byte[] abyStationDisabledCommand = { 
													   0x1c, 0x7c, 0x7f, (byte)m_objDeviceInfo.GetDeviceID(),
													   0x01, 0xfe,  0x80, 0x00, 0x00};
				// The signal switch reporting on command
				byte[] aPanelReportOnCmd = {0x1d, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42};
				// Cutter cover open signal reporting on
				byte[] abyStationEnabledCommand = { 
													   0x1c, 0x7c, 0x7f, (byte)m_objDeviceInfo.GetDeviceID(),
													   0x02, 0xfd,  0x01, 0x00, 0x00};
				//Lock.
				lock (m_lockResponse) {
					try {
						//Send command.
						OutputData(abyStationDisabledCommand, true);
					}
					catch(PosControlException e) {
						throw e;
					}
					//Send command and receive response.
	
					byte[] abyMemoryswitch8ResData = null;
					try {
						abyMemoryswitch8ResData = CheckMivolixNV4();
					}
					catch(PosControlException e){
						ResetWaitResponceMode();
						m_lOfflineTime = 0;

						m_bWaitingOnline = true;
						//Cutter cover open signal reporting on
						OutputData(abyStationEnabledCommand, true);
						WaitDeviceReset();

						throw e;
					}

					// Printer function response check(Valid response length?).
					if(abyMemoryswitch8ResData == null || abyMemoryswitch8ResData.Length < 1) {
						ResetWaitResponceMode();

						m_lOfflineTime = 0;
						m_bWaitingOnline = true;
						OutputData(abyStationEnabledCommand, true);
						WaitDeviceReset();

						throw new PosControlException("PrinterFactorySetting Receive", ErrorCode.Failure, 0);
					}
			
					byte byNVSetting = (byte)(abyMemoryswitch8ResData[0] | (0x02));
					// Panel-Switched reporting OFF
					if (m_iSetPowerReporting == 0) {
						byNVSetting = (byte)(abyMemoryswitch8ResData[0] & (~0x02));			
					}
					aPanelReportOnCmd[aPanelReportOnCmd.Length - 1] = byNVSetting;
					//Create transmit command.
					MemoryStream outputStream = new MemoryStream();
					try {
						outputStream.Write(aPanelReportOnCmd, 0, aPanelReportOnCmd.Length);
						outputStream.Write(abyStationEnabledCommand, 0, abyStationEnabledCommand.Length);
					}
					catch (IOException) {}

					m_lOfflineTime = 0;
					m_bWaitingOnline = true;
					//Send command.
					OutputData(outputStream.ToArray(), true);
					WaitDeviceReset();
				}
			}
			m_iSetPowerReporting = -1;
			#endregion
        }
		protected virtual byte[] CheckMivolixNV4() {
            return this.CheckMivolixNV4by5FHeader();
        }
		
		// Summary:
		// Entire sending NV memory of the reading of the command. 
		// Return:
		// Acquired one-byte value .
		protected virtual byte[] CheckMivolixNV4by5FHeader() {
			byte[] command = { 0x1d, 0x28, 0x43, 0x05, 0x00, 0x00, 0x02, 0x80, 0x23, 0x34 };

			//Lock.
			lock (m_lockResponse) {
				//Send command and receive response.
				try {
					SetWaitResponceMode(8);
					OutputData(command, true);
					WaitResponse(8, m_lTimeout);
				} catch(PosControlException e){
					ResetWaitResponceMode();
					throw e;
				}
				
				// Response value confirmation.
				if(m_abyResponseData == null || m_abyResponseData.Length < 3) {
					throw new PosControlException("CheckEPSONNV Res", ErrorCode.Failure, 0);
				}
			} // Lock
			byte[] abyResponseData = new byte[]{m_abyResponseData[1]};
			return abyResponseData;
		}
		// Summary:
		// Reflect acquired printer settings to objects.
		// Implementation: 
		// You can change the default settings of the printer corresponding to the device in this method.
		protected override void DecidePrinterSetting() {
			#region Memory switch(During paper feeding) setting confirmation (Memory Switch No.6)
			if (m_iReceiptPaperSize != -1) {
				m_objDeviceInfo.SetReceiptPaperSize(m_iReceiptPaperSize);
			}
			#endregion //Memory switch(During paper feeding) setting confirmation (Memory Switch No.6).
		}
		// Summary:
		// Initialize the ASB information.
		protected override void InitializeASBInformation() {
			try{
				base.InitializeASBInformation();
				// TM-T88VI(Setting ASB information)
				m_PrinterStateCapStruct.SetASB_Offline(134217728);
				m_PrinterStateCapStruct.SetASB_Cover(536870912);
				m_PrinterStateCapStruct.SetASB_PaperFeed(1073741824);
				m_PrinterStateCapStruct.SetASB_Autocutter(524288);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(2097152);
				m_PrinterStateCapStruct.SetASB_Automatically(4194304);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(512);
				m_PrinterStateCapStruct.SetASB_RecEnd(2048);
				m_PrinterStateCapStruct.SetExtASB_RecOffline(ExtASB_RecOffline);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(ExtASB_OfflineExecute);
			}catch(IllegalParameterException){
			}
		}

		// Summary:
		// Initialize offline command execute settings.
		protected override void InitializeOfflineCommandExecuteSetting() {
			if (m_iPortType == 6) {
				m_objDeviceInfo.RemoveOtherFunction(134217728);
			}
			if ((m_objDeviceInfo.GetOtherFunction() & 134217728) != 0) {
				m_abyExtASBCommand = new byte[]{0x1C,0x28,0x65,0x02,0x00,
													0x33,0xFF};	
				this.m_abyOfflineResponseSetting =
					new byte[] { 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
						     0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
						     0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00 };
				m_objDeviceInfo.RemoveOtherFunction(8192);
				m_objDeviceInfo.RemoveOtherFunction(16384);
				m_PrinterStateCapStruct.SetExtASB_RecOffline(ExtASB_RecOffline);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(ExtASB_OfflineExecute);
				m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(true);
			}	
			else {
				m_PrinterStateCapStruct.SetExtASB_RecOffline(0);
				m_PrinterStateCapStruct.SetExtASB_SlpOffline(0);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(0);
				m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(false);
			} 
		}
		#endregion
	}
}
