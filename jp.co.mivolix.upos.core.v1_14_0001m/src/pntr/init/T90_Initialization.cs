/*
 * Sets up one printer model by overriding the hooks of the abstract printer initialization base.
 * InitializeObject seeds command tables, capability bits and memory-switch cells, and some of
 * these depend on the port type. CheckUserSetting asks the device for its receipt paper size and
 * its colour mode, but only for values not yet known. CreateOtherUserSettingCommand turns any
 * difference between the requested and device values into setting commands, and
 * DecidePrinterSetting then records the requested values as the device values. Every device
 * exchange holds m_lockResponse and follows the same order: set the wait mode, send, wait, then
 * read m_abyResponseData.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init {
	using Microsoft.PointOfService;
	using jp.co.mivolix.uposcommon;

	public class T90_Initialization : AbstractPrinterInitialization {

		// Type Information B
		protected long m_lTypeInfoB = -2147483648L;

		public T90_Initialization() {
		}

		//----------------------------------------
		// Initialize
		//----------------------------------------
		/***************************************
		 * Initialize Object.
		 * @Param iPortType : Port Type.
		 ***************************************/
		protected override void InitializeObject(int iPortType) {
			// The 0x2000 and 0x4000 bits set below are cleared again in the port-type switch for
			// port types 1, 3 and 5.
			m_iOtherFunction |= 0x80000;
			m_iOtherFunction |= 0x100000;
			m_iOtherFunction |= 0x200000;

			m_iOtherFunction |= 0x2000;
			m_iOtherFunction |= 0x4000;
			m_iOtherFunction |= 0x400000;

			// Zero marks the paper size as unread, so CheckUserSetting queries it from the device.
			m_iDeviceRecPaperSize = 0;
			m_iColorSetting = 1;
			m_abyASBCommand = new byte[] {0x1D, 0x61, 0xFF};
			// This default list is replaced in CheckDetailInformation according to its flag.
			m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x45, 0x70};
			m_abyDLEEOTSupportFunction = new byte[][] {new byte[] {0x01}, new byte[] {0x02}, new byte[] {0x03}, new byte[] {0x04}};
			m_abyGetMemSWCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00};
			m_abyMemSWSupportNo = new byte[] {0x01, 0x02, 0x08};

			// Memory Switch Common Settings
			m_abyMemorySwitch[0][7] = 0x31;
			m_abyMemorySwitch[7][0] = 0x30;

			// Memory Switch Select Offline Response
			if (iPortType == 1) {
				// Port type 1 gets 0x31 in row 0 cell 5, and every other port type gets 0x30.
				m_abyMemorySwitch[0][5] = 0x31;
			} else {
				m_abyMemorySwitch[0][5] = 0x30;
			}

			m_abyGetKeyCodeCommand = new byte[] {0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43};
			// AnalyzeLanguage replaces this command for device language type 2.
			m_abySettingCommand = new byte[][] {new byte[] {0x1D, 0x50, 0xB4, 0xB4, 0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x00}};

			// Check the mode in use.
			switch (iPortType) {
				// Port types 1, 3 and 5 get the three-command sequence with 0x00 in the last byte
				// of each command, and they lose the 0x2000 and 0x4000 bits. All other port types
				// keep those bits and get 0x01 in the same positions.
				case 1:
				case 3:
				case 5:
					m_abyOfflineResponseSetting = new byte[] { 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
																		0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
																		0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00 };
					m_iOtherFunction &= ~0x2000;
					m_iOtherFunction &= ~0x4000;
					break;
				default:
					m_abyOfflineResponseSetting = new byte[] { 0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,
																		0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01,
																		0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01 };
					break;
			}
		}

		protected override void SetMemorySwitchSetting(int iSetting) {
			// Value 1 makes CreateMemorySwitchCommand overwrite rows 0, 1 and 7 with fixed
			// patterns.
			m_iDefaultMemSwitch = iSetting;
		}

		//----------------------------------------
		// Printer HW Information (Acquire)
		//----------------------------------------
		/***************************************
		 * Check the Printer Function in detail.
		 * @Param bFlag : Is printing style automatically set? (true:Yes / false:No)
		 ***************************************/
		public override void CheckDetailInformation(bool bFlag) {
			// The base runs first, so the list chosen here replaces whatever it set. With bFlag
			// true, the list adds 0x41 to 0x44 to the five default entries.
			base.CheckDetailInformation(bFlag);
			if (bFlag) {
				m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45, 0x70};
			} else {
				m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x45, 0x70};
			}
		}

		//----------------------------------------
		// Printer Information (Acquire/Verify)
		//----------------------------------------
		/***************************************
		 * Analyze national language.
		 * @Param strLanguage : Language.
		 ***************************************/
		protected override void AnalyzeLanguage(string strLanguage) {
			// The base runs first so that m_iDeviceLanguageType is set before it is tested. Only
			// type 2 swaps the setting command, which differs from the default only in its third
			// and fourth bytes.
			base.AnalyzeLanguage(strLanguage);
			if (m_iDeviceLanguageType == 2) {
				m_abySettingCommand = new byte[][]{ new byte[] {0x1D, 0x50, 0xCB, 0xCB, 0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x00 }};
			}
		}

		/***************************************
		 * Check the Printer Setting about items set by dipswitch.
		 ***************************************/
		protected override void CheckUserSetting() {
			base.CheckPrinterFunction();
			// One buffer serves both queries, and only byte 6 differs between them, so each query
			// sets byte 6 before sending.
			byte[] abyCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00};

			// The query runs only while the size is 0, the value InitializeObject leaves.
			if (m_iDeviceRecPaperSize == 0) {
				lock (m_lockResponse) {
					// Check paper size
					abyCommand[6] = 0x03;
					try {
						//Set wait response mode.
						SetWaitResponceMode(7);
						
						OutputData(abyCommand, true);		// Send data.
						WaitResponse(7, m_lTimeout);	// Wait for response from printer.
					}
					catch (PosControlException posEx) {
						ResetWaitResponceMode();
						throw posEx;
					}
					// At least five bytes are needed because the size code is read from index 4.
					if (m_abyResponseData == null || m_abyResponseData.Length < 5) {
						throw new PosControlException("PrinterUserSetting Send", ErrorCode.Failure);
					}
					// For example, 0x33 gives 6000, and any unknown code falls back to 8000, the
					// same result as 0x36.
					switch (m_abyResponseData[4]) {
						case 0x32:
							m_iDeviceRecPaperSize = 5800;
							break;
						case 0x33:
							m_iDeviceRecPaperSize = 6000;
							break;
						case 0x36:
							m_iDeviceRecPaperSize = 8000;
							break;
						default:
							m_iDeviceRecPaperSize = 8000;
							break;
					}
				}
			}

			// int.MinValue marks the colour setting as not yet read from the device.
			if (m_iDeviceColorSetting == int.MinValue) {
				lock (m_lockResponse) {
					// Check to be single color setting or multi-color
					abyCommand[6] = 0x74;
					try {
						//Set wait response mode.
						SetWaitResponceMode(7);
						
						OutputData(abyCommand, true);		// Send data.
						WaitResponse(7, m_lTimeout);	// Wait for response from printer.
					}
					catch (PosControlException posEx) {
						ResetWaitResponceMode();
						throw posEx;
					}
					if (m_abyResponseData == null) {
						throw new PosControlException("PrinterUserSetting Send", ErrorCode.Failure);
					}
					// The result is a bit set: 1 is always present, and 2 is added when response
					// byte 6 is 0x32, giving 3.
					m_iDeviceColorSetting = 1;
					if (m_abyResponseData[6] == 0x32) {
						m_iDeviceColorSetting |= 2;
					}
				}
			}
		}

		//----------------------------------------
		// My48serial
		//----------------------------------------
		/***************************************
		 * Confirm that the connected device is the supported model.
		 ***************************************/
		protected override void CheckMIVOLIXDevice() {
			byte [] abyCommand = new byte[] {0x1D, 0x49, 0x04};
   
			// A value other than int.MinValue means the check has already run, so no query is
			// sent.
			if (m_iCustomID != int.MinValue) {
				return;
			}
			
			lock (m_lockResponse) {
				try {
					//Set wait response mode.
					SetWaitResponceMode(5);

					OutputData(abyCommand, true);		// Send data.
					WaitResponse(5, m_lTimeout);	// Wait for response from printer.
				}
				catch (PosControlException posEx) {
					ResetWaitResponceMode();
					throw posEx;
				}
				// A nonzero first byte is rejected with ErrorCode.Illegal and extended code 1001.
				if (m_abyResponseData == null) {					// No response from the device
					throw new PosControlException("No response from the device.", ErrorCode.Failure);
				} else if (m_abyResponseData[0] != 0) {
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}

				//Automatically set the Printer Model, because my mivolix serial check has been completed.
				m_iCustomID = m_abyResponseData[0] & 0xff;

				byte[] abyBuffer = new byte[4];
				// Writes four zero bytes to the port handler with code 1610874882, the same code
				// CheckMIVOLIXDeviceForPCS uses to store a pass.
				jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.SetDeviceInformation("", abyBuffer, 1610874882, m_objPortControl);
			}
		}

		//----------------------------------------
		// UPDATE FACTORY SETTING
		//----------------------------------------
		protected override void UpdateFactorySetting() {
			// Nothing to do
		}

		//----------------------------------------
		// Memory Switch Setting
		//----------------------------------------
		/***************************************
		 * Create the memory switch command.
		 * @return : Created command.
		 ***************************************/
		protected override byte [] CreateMemorySwitchCommand() {
			// Mode 1 replaces whole rows before the base builds the command, which discards the
			// cells InitializeObject set in rows 0 and 7.
			if (m_iDefaultMemSwitch == 1) {
				m_abyMemorySwitch[0] = new byte[] {0x30, 0x30, 0x32, 0x30, 0x30, 0x30, 0x30, 0x30};
				m_abyMemorySwitch[1] = new byte[] {0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x31, 0x31};
				m_abyMemorySwitch[7] = new byte[] {0x31, 0x30, 0x32, 0x30, 0x32, 0x30, 0x32, 0x32};
			}
			
			byte [] abyResult = base.CreateMemorySwitchCommand();

			// An empty command is an error only in mode 1; in any other mode it is returned as it
			// is.
			if (m_iDefaultMemSwitch == 1 && abyResult.Length == 0) {
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure);
			}

			return abyResult;
		}

		/***************************************
		 * Create the Command for other User Setting (PAPERSIZE, etc.).
		 * @return : Command to set.
		 ***************************************/
		protected override byte[] CreateOtherUserSettingCommand() {
			// Builds zero, one or two nine-byte commands, paper size first and then colour, and
			// returns them joined. An empty array means there is nothing to change.
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			byte[] abyPaperSize = new byte[] { };
			byte[] abyColor = new byte[] { };

			if (m_iDeviceRecPaperSize != m_iReceiptPaperSize && m_iReceiptPaperSize != -1) {
				// Byte 6 selects item 0x03, the same item CheckUserSetting queries, and byte 7
				// holds the size code. For example, 6000 becomes 0x03, and unknown sizes become
				// 0x06, like 8000.
				abyPaperSize = new byte[]{0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0x00, 0x00};
				abyPaperSize[6] = 0x03;
				switch (m_iReceiptPaperSize) {
					case 5800:
						abyPaperSize[7] = 0x02;
						break;
					case 6000:
						abyPaperSize[7] = 0x03;
						break;
					case 8000:
						abyPaperSize[7] = 0x06;
						break;
					default:
						abyPaperSize[7] = 0x06;
						break;
				}
			}

			if (m_iDeviceColorSetting != m_iColorSetting && m_iColorSetting != -1) {
				// Item 0x74 matches the colour query. Byte 8 becomes 0x01 only when bit 2 is set,
				// so a requested 3 gives 0x01 and a requested 1 leaves 0x00.
				abyColor = new byte[] {0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0x00, 0x00};
				abyColor[6] = 0x74;
				abyColor[7] = 0x01;
				if ((m_iColorSetting & 2) == 2) {
					abyColor[8] = 0x01;
				}
			}

			try {
				// Byte array copy
				byte[] abyBuffer = abyPaperSize;
				// Writing an empty array adds no bytes, so an item that was skipped contributes
				// nothing.
				stream.Write(abyBuffer, 0, abyBuffer.Length);
				abyBuffer = abyColor;
				stream.Write(abyBuffer, 0, abyBuffer.Length);
			}
			catch (System.IO.IOException) {
			}

			return stream.ToArray();
		}

		//----------------------------------------
		// Other
		//----------------------------------------
		/***************************************
		 * Decide the setting of USER DEVICE.
		 ***************************************/
		protected override void DecidePrinterSetting() {
			// A value of -1 means nothing was requested, and that leaves the recorded device value
			// unchanged.
			if (m_iReceiptPaperSize != -1) {
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
			if (m_iColorSetting != -1) {
				m_iDeviceColorSetting = m_iColorSetting;
			}
		}

		//----------------------------------------
		// InformationAll Status
		//----------------------------------------
		protected override void InitializeASBInformation() {
			// The base masks are set first, then this model's bits. An IllegalParameterException
			// from any setter is swallowed, so the setters after it are skipped.
			try {
				base.InitializeASBInformation();
		
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
				m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x800);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException){}
		}
	}
}
