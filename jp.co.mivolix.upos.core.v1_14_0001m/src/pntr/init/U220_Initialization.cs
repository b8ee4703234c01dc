/*
 * Extends the U210 family with four things: a memory-switch language cell, a two-way kanji
 * printing setting, a one-time power-reporting update, and a device check that can add a
 * challenge-response exchange. InitializeCommon fixes the start-up order. m_iSetPowerReporting
 * links several hooks. InitializeObject sets it to 1, AnalyzePrinterFunction resets it to -1 when
 * the device already matches, CheckPrinterFuncResType only expects a 0x71 answer while it is not
 * -1, and UpdateFactorySetting sends its sequence only while it is still pending. Power responses
 * that arrive through DecodeData clear m_bWaitingOnline and pulse m_lockResponse.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init {
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Threading;
	using Microsoft.PointOfService;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.pos.comm.v4_0001;

	public abstract class U220_Initialization : U210_Initialization {

		/// <summary>
		/// Mirrors memory-switch row 7 cell 6. It is written through device setting 12 and read
		/// back from the current switches in DecidePrinterSetting.
		/// </summary>
		protected bool m_bKanjiTwoWaysPrint;
		/// <summary>
		/// -1 means no power-reporting change is pending; 1 and 0 choose the last byte that
		/// UpdateFactorySetting sends.
		/// </summary>
		protected int m_iSetPowerReporting = -1;

		public U220_Initialization() {
		}

		//----------------------------------------
		// CheckHealthText
		//----------------------------------------
		public override void SetLanguageType(int iLanguageType) {
			m_iLanguageType = iLanguageType;
			// Language 8 writes 0x31 and language 16 writes 0x30 into row 1 cell 5, and any other
			// language writes 0x32. DecidePrinterSetting reads the same cell back.
			switch (m_iLanguageType) {
				case 8:
					m_abyMemorySwitch[1][5] = 0x31;
					break;
				case 16:
					m_abyMemorySwitch[1][5] = 0x30;
					break;
				default :
					m_abyMemorySwitch[1][5] = 0x32;
					break;
			}
		}

		//----------------------------------------
		// Properties
		//----------------------------------------
		public override object GetDeviceSetting(int iID) {
			object ret = null;
			if (iID == 12) {
				ret = m_bKanjiTwoWaysPrint;
			} else {
				ret = base.GetDeviceSetting(iID);
			}
			return ret;
		}

		public override void SetDeviceSetting(int iID, object objSetting) {
			if (iID == 12) {
				// The unboxing cast throws InvalidCastException if objSetting is not a bool and
				// NullReferenceException if it is null.
				m_bKanjiTwoWaysPrint = (bool)objSetting;
				if (m_bKanjiTwoWaysPrint) {
					m_abyMemorySwitch[7][6] = 0x31;
				} else {
					m_abyMemorySwitch[7][6] = 0x30;
				}
				// Cell 5 of row 7 is set to 0x30 whichever value is chosen.
				m_abyMemorySwitch[7][5] = 0x30;
			} else {
				base.SetDeviceSetting(iID, objSetting);
			}
		}

		//----------------------------------------
		// Initialize
		//----------------------------------------
		/***************************************
		 * Initialize Object.
		 * @Param iPortType : Port Type.
		 ***************************************/
		protected override void InitializeObject(int iPortType) {
			// The U210 defaults are applied first and then adjusted. Setting the paper size to 0
			// makes CheckUserSetting query the device.
			base.InitializeObject(iPortType);

			m_iOtherFunction |= 0x100000;

			m_iDeviceRecPaperSize = 0;
			m_abyGetMemSWCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00};
			// Only 0x02 and 0x08 are listed here, one entry fewer than the T90 list.
			m_abyMemSWSupportNo = new byte[] {0x02, 0x08};

			// Memory Switch Common Settings
			m_abyMemorySwitch[7][0] = 0x30;
			m_abyMemorySwitch[7][1] = 0x30;
			m_abyMemorySwitch[7][3] = 0x32;

			// Marks a power-reporting update as pending, with target 1.
			m_iSetPowerReporting = 1;
		}

		/***************************************
		 * Process to be commonized in printer initialization.
		 ***************************************/
		protected override void InitializeCommon() {					// Start Initialization
			// The device check runs before the function and setting checks. DecidePrinterSetting,
			// which reads m_abyCurrentMemorySwitch, comes after the update step, and the status is
			// read once more at the end.
			m_objPortControl.GetPortInitStruct();
			GetDeviceInformation();										// Create the Device ID and the printer model

			// PRINTER
			ResetPrinter();												// Reset the printer
			GetPrinterStatus(false);									// Get the printer status
			CheckMIVOLIXDeviceForPCS();									// Confirm if this is a device of My serial
			CheckPrinterFunction();										// Check the printer function
			CheckPrinterSetting();										// Check the printer setting
			UpdatePrinterSetting();										// Update the printer setting
			DecidePrinterSetting();										// Decide the printer setting
			GetPrinterStatus(true);										// Get the printer status
		}

		protected override void SetMemorySwitchSetting(int iSetting) {
			// Stores the requested mode again, which undoes the forced 0 in U210.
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
			base.CheckDetailInformation(bFlag);
			if (bFlag) {
				// 0x71 is the power reporting query answered in AnalyzePrinterFunction; 0x41 is
				// left out here and queried in CheckMIVOLIXDevice.
				m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x42, 0x43, 0x44, 0x45, 0x70, 0x71};
			} else {
				// Without the flag, 0x42 to 0x44 are dropped, but 0x70 and 0x71 stay.
				m_abyGSISupportFunction = new byte[] {0x01, 0x02, 0x03, 0x45, 0x70, 0x71};
			}
		}

		/***************************************
		 * Confirm that the connected device is a genuine supported device.
		 ***************************************/
		protected override void CheckMIVOLIXDevice() {
			// The base check runs first. Then 0x41 is queried on its own and the answer goes to
			// AnalyzePrinterFunction.
			base.CheckMIVOLIXDevice();
			byte[] abyFunction = new byte [] {0x1D, 0x49, 0x41};

			lock (m_lockResponse) {
				try {
					SetWaitResponceMode(8);
					OutputData(abyFunction, true);		// Send data
					WaitResponse(8, m_lTimeout);	// Wait for response from printer
				}
				catch (PosControlException posEx) {
					ResetWaitResponceMode();
					throw posEx;
				}
				// A missing or empty answer is reported as a timeout.
				if (m_abyResponseData == null || m_abyResponseData.Length < 1) {
					throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout);
				}
				int iTemp = 0x41;
				AnalyzePrinterFunction(iTemp, m_abyResponseData);
			}

			// The first space-separated token of m_strFirmVersion is parsed as a float; for
			// example, "3.10" gives 3.1, which enables the challenge. float.Parse uses the current
			// culture and throws on a non-numeric token.
			if (float.Parse(new Tokenizer(m_strFirmVersion, " ").NextToken().Trim()) >= 3.061f) {
				Verifiability verifiability = new Verifiability();
				byte[] abyRandom = new byte[4];
				using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
					rng.GetBytes(abyRandom);
				}
				// The random value is masked to a seed between 0 and 0xFF. The seed goes into the
				// command and into CheckPattern, so the printer's answer is compared with a value
				// computed locally from the same seed.
				int iSeed = BitConverter.ToInt32(abyRandom, 0) & 0x7F7F;
				iSeed &= 0xFF;
				int iRand = iSeed >> 8;
				byte[] abyCommand = verifiability.GetVerifiabilityCommand(0x31, iSeed, iRand);
				lock (m_lockResponse) {
					try {
						SetWaitResponceMode(10);
						OutputData(abyCommand, true);		// Send data
						WaitResponse(10, m_lTimeout);	// Wait for response from printer
					}
					catch (PosControlException posEx) {
						ResetWaitResponceMode();
						throw posEx;
					}
					// At least 20 bytes are needed because 16 characters are taken starting at
					// index 3.
					if (m_abyResponseData == null || m_abyResponseData.Length < 20) {
						throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
					}
					// Each byte becomes one char so that the 16-character slice can be compared as
					// text with the hex string from CheckPattern.
					char[] achrTmp = new char[m_abyResponseData.Length];
					m_abyResponseData.CopyTo(achrTmp, 0);
					string strResponse = new string(achrTmp, 3, 16);
					if (!verifiability.CheckPattern(1, iSeed, strResponse)) {
						throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
					}
				}
			}
		}

		/***************************************
		 * My serial confirmation process.
		 ***************************************/
		protected override void CheckMIVOLIXDeviceForPCS() {
			// The whole check is skipped unless m_bCheckMIVOLIXDevice is true.
			if (m_bCheckMIVOLIXDevice == false) {
				return;
			}
			int iErrorResp = 0;
			byte[] checkByteData = null;
			PortHandlerIOStruct uposh_data = jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.GetDeviceInformation("", 1074003970, m_objPortControl);
			int iLen = uposh_data.GetRecvByte();
			byte[] abyChar = uposh_data.GetRecvData();
			// Only a 4-byte answer is read, as a little-endian Int32 that is reversed first on
			// big-endian hosts. Any other length leaves the status at 0.
			if (iLen == 4) {
				byte[] workdata = new byte[iLen];
				Array.Copy(abyChar, 0, workdata, 0, iLen);
				if (!BitConverter.IsLittleEndian) {
					Array.Reverse(workdata);
				}
				iErrorResp = BitConverter.ToInt32(workdata, 0);
			}
			// Status 1 fails at once. Statuses 2 and 3 run the device check and store its result.
			// Status 0 and any other value do nothing.
			switch (iErrorResp) {
				case 0:
					break;
				case 1:
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				case 2:
				case 3:
					// The finally block stores four bytes through code 1610874882, the code T90's
					// CheckMIVOLIXDevice also uses. The first byte is 0 after success and 1 after
					// a PosControlException, which is still rethrown.
					try {
						CheckMIVOLIXDevice();										// My serial check process
						checkByteData = new byte[] {0x00, 0x00, 0x00, 0x00};
					}
					catch(PosControlException posEx) {
						checkByteData = new byte[] {0x01, 0x00, 0x00, 0x00};
						throw posEx;
					}
					finally {
						jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.SetDeviceInformation("", checkByteData, 1610874882, m_objPortControl);
					}
					break;
			}
			return;
		}

		//----------------------------------------
		// Printer Information Setting
		//----------------------------------------
		/***************************************
		 * Check the Printer Setting about items set by dipswitch.
		 ***************************************/
		protected override void CheckUserSetting() {
			// Only the paper size is queried here. Unlike T90, there is no colour query and no
			// base call.
			byte[] abyCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x03};
   
			if (m_iDeviceRecPaperSize == 0) {
				lock (m_lockResponse) {
					try {
						SetWaitResponceMode(7);
						OutputData(abyCommand, true);		// Send data
						WaitResponse(7, m_lTimeout);	// Wait for response from printer
					}
					catch (PosControlException posEx) {
						ResetWaitResponceMode();
						throw posEx;
					}
					if (m_abyResponseData == null || m_abyResponseData.Length < 5) {
						throw new PosControlException("PrinterUserMemory Receive", ErrorCode.Failure);
					}
					// For example, 0x34 gives 7000, and unknown codes fall back to 7600, the same
					// result as 0x35.
					switch (m_abyResponseData[4]) {
						case 0x32:
							m_iDeviceRecPaperSize = 5800;
							break;
						case 0x34:
							m_iDeviceRecPaperSize = 7000;
							break;
						case 0x35:
							m_iDeviceRecPaperSize = 7600;
							break;
						default:
							m_iDeviceRecPaperSize = 7600;
							break;
					}
				}
			}
		}

		//----------------------------------------
		// UPDATE FACTORY SETTING
		//----------------------------------------
		protected override void UpdateFactorySetting() {
			// Nothing is sent unless a power-reporting change is still pending.
			if (m_iSetPowerReporting == -1) {
				return;
			}

			// The three commands go out as one block, and byte 3 of the first and third commands
			// carries the low byte of m_iDeviceID.
			byte[] abyCancel = new byte[] {0x1C, 0x7C, 0x7F, (byte)m_iDeviceID, 0x01, 0xFE, 0x80, 0x00, 0x00};
			byte[] abyStaySR100 = new byte[] {0x1D, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42};
			byte[] abyAgain = new byte[] {0x1C, 0x7C, 0x7F, (byte)m_iDeviceID, 0x02, 0xFD, 0x01, 0x00, 0x00};

			// Target 0 changes the last byte of the middle command from 0x42 to 0x40; target 1
			// keeps 0x42.
			if (m_iSetPowerReporting == 0) {
				abyStaySR100[abyStaySR100.Length-1] = 0x40;
			}
			lock (m_lockResponse) {
				MemoryStream stream = new MemoryStream();
				try {
					stream.Write(abyCancel, 0, abyCancel.Length);
					stream.Write(abyStaySR100, 0, abyStaySR100.Length);
					stream.Write(abyAgain, 0, abyAgain.Length);
				} catch (IOException) {}
				// m_bWaitingOnline is set before sending, and NotifyPowerResponse clears it and
				// pulses m_lockResponse when the power response arrives.
				m_lOfflineTime = 0;
				m_bWaitingOnline = true;
				OutputData(stream.ToArray(), true);
				WaitDeviceReset();
			}
			// In this class only InitializeObject sets the flag again, so the sequence is sent at
			// most once per initialization.
			m_iSetPowerReporting = -1;
		}

		//----------------------------------------
		// Memory Switch Setting
		//----------------------------------------
		/***************************************
		 * Create the memory switch command.
		 * @return : Created command
		 ***************************************/
		protected override byte [] CreateMemorySwitchCommand() {
			// Mode 1 overwrites rows 1 and 7. If the device's current row 7 cell 7 is 0x31, the
			// new row 7 keeps 0x31 in that cell.
			if (m_iDefaultMemSwitch == 1) {
				m_abyMemorySwitch[1] = new byte[] {0x32, 0x32, 0x32, 0x32, 0x32, 0x30, 0x32, 0x32};
				if (m_abyCurrentMemorySwitch[7][7] == 0x31) {
					m_abyMemorySwitch[7] = new byte[] {0x30, 0x30, 0x30, 0x30, 0x32, 0x30, 0x30, 0x31};
				} else {
					m_abyMemorySwitch[7] = new byte[] {0x30, 0x30, 0x30, 0x30, 0x32, 0x32, 0x32, 0x32};
				}
			}
			
			byte [] abyResult = base.CreateMemorySwitchCommand();

			if (m_iDefaultMemSwitch == 1 && abyResult.Length == 0) {
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure);
			}

			return abyResult;
		}

		/***************************************
		 * Create the Command for other User Setting (PAPERSIZE, etc.)
		 * @return : Command to set
		 ***************************************/
		protected override byte[] CreateOtherUserSettingCommand() {
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			// Returns an empty array when no size is requested or the device already has the
			// requested size.
			if (m_iDeviceRecPaperSize == m_iReceiptPaperSize || m_iReceiptPaperSize == -1) {
				return stream.ToArray();
			}

			byte[] abyPaperSize = new byte[]{0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x03, 0x00, 0x00};
			// Only 5800, 7000 and 7600 produce a command; any other size returns an empty array,
			// where T90 would fall back to a default code instead.
			switch (m_iReceiptPaperSize) {
				case 5800 :
					abyPaperSize[7] = 0x02;
					break;
				case 7000 :
					abyPaperSize[7] = 0x04;
					break;
				case 7600 :
					abyPaperSize[7] = 0x05;
					break;
				default :
					return stream.ToArray();
			}

			try {
				// Byte array copy
				byte[] abyBuffer = abyPaperSize;
				stream.Write(abyBuffer, 0, abyBuffer.Length);
			}
			catch (System.IO.IOException) {
			}
			return stream.ToArray();
		}

		//----------------------------------------
		// Decide the setting of USER DEVICE
		//----------------------------------------
		protected override void DecidePrinterSetting() {
			// Unlike T90, the colour setting is not recorded here.
			if (m_iReceiptPaperSize != -1) {
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;		// Decide the paper size
			}
			// Only language types 8 and 16 are read back. Row 1 cell 5 gives 8 for 0x31 and 16 for
			// 0x30, and any other value keeps the type. Row 7 cell 6 gives the kanji two-way flag.
			if (m_iDeviceLanguageType == 8
					|| m_iDeviceLanguageType == 16) {
				if (m_abyCurrentMemorySwitch[1][5] == 0x31) {
					m_iDeviceLanguageType = 8;
				} else if (m_abyCurrentMemorySwitch[1][5] == 0x30) {
					m_iDeviceLanguageType = 16;
				}
				if (m_abyCurrentMemorySwitch[7][6] == 0x31) {
					m_bKanjiTwoWaysPrint = true;
				} else {
					m_bKanjiTwoWaysPrint = false;
				}
			}
		}

		//----------------------------------------
		// InformationAll Status
		//----------------------------------------
		protected override void InitializeASBInformation() {
			try {
				// Over the U210 values, this adds the cover bit and sets the wait-online mask to
				// 0.
				base.InitializeASBInformation();
	
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException){}
		}

		//----------------------------------------
		// Response Corresponding
		//----------------------------------------
		protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData) {
			try {
				// For 0x71, a response byte 1 of 0x31 cancels a pending target 1, and any other
				// value cancels a pending target 0. UpdateFactorySetting therefore sends only when
				// the device differs from the target.
				if (iFunctionType == 0x71) {
					if (abyData[1] != 0x31) {
						if (m_iSetPowerReporting == 0) {
							m_iSetPowerReporting = -1;
						}
					} else {
						if (m_iSetPowerReporting == 1) {
							m_iSetPowerReporting = -1;
						}
					}
				} else {
					base.AnalyzePrinterFunction(iFunctionType, abyData);
				}
			} catch (PosControlException pose) {
				throw pose;
			} catch (Exception ex) {
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, ex);
			}
		}

		/***************************************
		 * Convert the given printer function type into a response size.
		 * @return Response size.
		 ***************************************/
		protected override int CheckPrinterFuncResType(int iFunctionType) {
			// Returns 8 for 0x71 only while a change is pending, and -1 otherwise.
			int iCheckedSize = -1;
			if (iFunctionType == 0x71) {
				if (m_iSetPowerReporting != -1) {
					iCheckedSize = 8;
				}
			} else {
				iCheckedSize = base.CheckPrinterFuncResType(iFunctionType);
			}
			return iCheckedSize;
		}

		protected override void NotifyPowerResponse(byte[] abyData) {
			// Only port types 0, 1, 3 and 5 react. A three-byte response starting 0x3B 0x31 clears
			// m_bWaitingOnline and pulses m_lockResponse.
			if (m_iPortType == 0
					|| m_iPortType == 1
					|| m_iPortType == 3
					|| m_iPortType == 5) {
				if (abyData[0] == 0x3B && abyData[1] == 0x31 && abyData.Length == 3) {
					lock (m_lockResponse) {
						m_bWaitingOnline = false;
						Monitor.Pulse(m_lockResponse);
					}
				}
			}
		}

		/***************************************
		 * Receive and decode data from printer.
		 ***************************************/
		protected override int DecodeData(byte[] abyData) {
			// The base length is returned unchanged. For port types 3 and 5, a three-byte packet
			// starting with 0x3B is also passed to NotifyPowerResponse.
			int iLength = base.DecodeData(abyData);
			if (m_iPortType == 3
					|| m_iPortType == 5) {
				if (abyData != null && abyData.Length == 3 && abyData[0] == 0x3B) {
					NotifyPowerResponse(abyData);
				}
			}
			return iLength;
		}
	}
}
