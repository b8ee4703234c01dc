/*
 * Sets up a printer for use on top of AbstractPrinterInitialization. InitializeObject seeds
 * capability flags, command tables and memory switch characters by port type. InitializeCommon
 * then probes the device, reads its layout, peeler, paper and color settings, and builds the
 * commands that send requested settings back. Each device exchange takes m_lockResponse, sets the
 * wait mode, sends, waits, then reads the shared m_abyResponseData. Device ID 77 has its own path
 * with a verification exchange, a peeler query and other switch tables, and only ID 64 can gain
 * the cutter flag from memory switches. m_iOtherFunction is the flag word shared by all these
 * steps.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
	public class L90_Initialization:AbstractPrinterInitialization
	{
		/// <summary>
		/// Integers parsed from the layout reply in CheckPrinterFunction. Entry 0 picks label,
		/// black mark or both. The array is set to null when neither flag results, and again in
		/// Close.
		/// </summary>
		protected int[] m_aiLayoutSettings;
		/// <summary>
		/// True only after the model 77 peeler query finds the peeler, or after SetDeviceSetting
		/// sets it. Probing any other device ID clears it. It controls the DLE EOT list and how
		/// type 1 status is translated.
		/// </summary>
		protected bool m_bPeelerFunction;
		
		public L90_Initialization()
		{
		}

        public override int GetReceiptPaperSize()
        {
            // The low 16 bits hold the device width from CheckUserSetting (for example 5800). A
            // converted layout value, if present, goes into the upper 16 bits: a converted 300
            // gives 300<<16 = 19660800, and 19660800 | 5800 = 19666600.
            int iRecPaperSize = m_iDeviceRecPaperSize;
            if (m_aiLayoutSettings != null && (m_iOtherFunction & (PrinterInitializeConst.PTR_FUNC_LABEL | PrinterInitializeConst.PTR_FUNC_BLACKMARK)) != 0)
            {
                // Reads index 5, so the parsed layout reply must have had at least six fields.
                int iPixel = m_aiLayoutSettings[5];
                iRecPaperSize |= (jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(iPixel, 4, 203) << 16);
            }
            return iRecPaperSize;
        }

        /// <summary>
        /// initialize by porttype
        /// </summary>
        protected override void InitializeObject(int iPortType)
		{
			//
			// Set function support flag
			//
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_PROCESSID;
			// These flags are only a starting set. Port types 1, 3 and 5 lose the offline-response
			// and clear-buffer flags in the switch below, and CheckPrinterFunction adds or removes
			// others after querying the device.
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_DLE_DC4_1;
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_DLE_DC4_8;
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_OFFLINE_RESPONSE;
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_CLEAR_BUFFER;
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_POWERON;
			//
			// Reset information
			//
			m_iDeviceRecPaperSize	= 0;
			// Leaving the device paper size at 0 above makes CheckUserSetting ask the printer for
			// the receipt width later.
			m_iColorSetting			= PrinterInitializeConst.PTR_COLOR_PRIMARY;
			//
			// ASB Setting
			//
			m_abyASBCommand = new byte[]
			{
				0x1d, 0x61, 0xff,
			};
			//
			// Supported Command
			//
			m_abyGSISupportFunction = new byte[]
			{
				0x01, 0x02, 0x03, 0x45, 0x70,
			};
			//
			// Supported Function
			//
			m_abyDLEEOTSupportFunction = new byte[][]
			{
				new byte[] { 0x01 },
				new byte[] { 0x02 },
				new byte[] { 0x03 },
				new byte[] { 0x04 },
			};
			//
			// Get Memory Switch
			//
			m_abyGetMemSWCommand = new byte[]
			{
				0x1d/* GS */, 0x28/* ( */, 0x45/* E */,
				0x02, 0x00,
				0x04, 0x00,		// Get memory switch
			};
			// Lists the switch numbers handled for this model. For device ID 77,
			// CheckPrinterFunction swaps this list for one with 7 in place of 2.
			m_abyMemSWSupportNo = new byte[]
			{
				1/* Communication */, 2/* Paper */, 8/* Detail 2 */, 
			};
			//
			// Terminate character setting
			//
			m_abyMemorySwitch[0][7] = (byte)'1';
			// The entries are ASCII digit characters, not bit values. CreateMemorySwitchCommand
			// can later replace whole rows, which discards these positions.
			m_abyMemorySwitch[7][0] = (byte)'0';
			m_abyMemorySwitch[0][6] = (byte)'0';
			// Only port type 1 gets '1' at switch 0 position 5; every other port type gets '0'.
			if (iPortType == 1)
			{
				m_abyMemorySwitch[0][5] = (byte)'1';
			}
			else
			{
				m_abyMemorySwitch[0][5] = (byte)'0';
			}
			m_abyMemorySwitch[0][4] = (byte)'0';
			m_abyMemorySwitch[0][3] = (byte)'0';
			//
			m_abyMemorySwitch[ 7 ][ 4 ] = (byte)'0';
			m_abyMemorySwitch[ 7 ][ 3 ] = (byte)'0';
			m_abyMemorySwitch[ 7 ][ 2 ] = (byte)'0';
			//
			// KeyCode Setting
			//
			m_abyGetKeyCodeCommand = new byte[]
			{
				0x1d/* GS */, 0x28/* ( */, 0x4c/* L */,
				0x04, 0x00,
				0x30/* 0 */, 0x40/* @ */, (byte)'K', 0x43/* C */,
			};
			//
			// Setting Command
			//
			m_abySettingCommand = new byte[][]
			{
				new byte[]
				{
					0x1d, 0x50, 0xcb, 0xcb, // Initialize GSP
					0x1b, 0x63/* c */, 0x33/* 3 */, 0x00/* On */, // Misreading = On, Checksum error = On
					0x1b, 0x63/* c */, 0x34/* 4 */, 0x00/* On */, // Unprintable = On, Buffer full = On
				},
			};
			//
			// Offline Response Setting
			//
			switch (iPortType)
			{
				// Port types 1, 3 and 5 share one reply setting and also lose two support flags.
				// Every other port type takes the default branch with different parameter bytes
				// and keeps the flags.
				case 1:
				case 3:
				case 5:
				{
					m_abyOfflineResponseSetting = new byte[] 
					{
						0x1D,0x28,0x48,0x03,0x00,0x31,0x30,
						0x00,
						0x1D,0x28,0x4A,0x02,0x00,0x01,0x00,
						0x1D,0x28,0x4A,0x02,0x00,0x02,0x00,
						
					};
					// Clears flags set at the top of this method, so these port types report both
					// features as unsupported.
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_OFFLINE_RESPONSE;
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_CLEAR_BUFFER;
					break;
				}
				default:
				{
					m_abyOfflineResponseSetting = new byte[] 
					{
						0x1D,0x28,0x48,0x03,0x00,0x31,0x30,
						0x02,
						0x1D,0x28,0x4A,0x02,0x00,0x01,0x01,
						0x1D,0x28,0x4A,0x02,0x00,0x02,0x01,
					};
				}
					break;
			}
		}

        /// <summary>
        /// Runs the probe steps in a fixed order: device information, reset, a first status read
        /// with false, the device check, the capability and setting checks, the update,
        /// DecidePrinterSetting, then a last status read with true. DecidePrinterSetting runs after
        /// UpdatePrinterSetting, so the requested values replace the device values only at the end.
        /// </summary>
        protected override void InitializeCommon()
		{
			// Setting port-parameter
			jp.co.mivolix.pos.comm.v4_0001.PortInitStruct voPortStatus = m_objPortControl.GetPortInitStruct();
			//
			// Get device information
			//
			GetDeviceInformation();
			//
			// SetBufferMode
			//
			ResetPrinter();
			//
			// Get PrinterStatus
			//
			GetPrinterStatus(false);
			//
			// Check MIVOLIX Device
			//
			CheckMIVOLIXDeviceForPCS();
			//
			// Check Printer Capability
			//
			CheckPrinterFunction();
			//
			// Check Printer Setting
			//
			CheckPrinterSetting();
			//
			// Update Printer Setting
			//
			UpdatePrinterSetting();
			//
			// Decide Printer Setting
			//
			DecidePrinterSetting();
			//
			// Get PrinterStatus
			//
			GetPrinterStatus(true);
		}

		/// <summary>
		/// Reads a 32-bit port init status from the port handler and acts on it. Status 0 returns
		/// at once and 1 fails as an illegal port. Status 2 or 3 runs the full device check and
		/// reports the outcome back to the port handler. Any other value does nothing.
		/// </summary>
		protected override void CheckMIVOLIXDeviceForPCS()
		{
			// Returns without querying the port when the device check flag is off.
			if (!m_bCheckMIVOLIXDevice) return;
			int iPortInitStatus = 0;
			byte[] abyDevicePortInit = null;
			//
			jp.co.mivolix.pos.comm.v4_0001.PortHandlerIOStruct voPortStatus = jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.GetDeviceInformation("", 0x40040002, m_objPortControl);
			int iReadBytes = voPortStatus.GetRecvByte();
			byte[] abyData = voPortStatus.GetRecvData();
			// A reply of any length other than 4 leaves the status at 0, so the method returns
			// without checks.
			if (iReadBytes == 4)
			{
				byte[] abyBuffer = new byte[iReadBytes];
				System.Array.Copy(abyData, 0, abyBuffer, 0, iReadBytes);
				// The bytes are taken as little-endian. On a big-endian machine they are reversed
				// first so BitConverter still gives the same number, for example 02 00 00 00 gives
				// 2.
				if (!BitConverter.IsLittleEndian)
				{
					System.Array.Reverse(abyBuffer);
				}
				iPortInitStatus = System.BitConverter.ToInt32(abyBuffer, 0);
			}
			//
			switch (iPortInitStatus)
			{
				case 0:
					return;
				
				case 1:
					throw new Microsoft.PointOfService.PosControlException("The port name is illegal, or couldn't be connected to the device.", Microsoft.PointOfService.ErrorCode.Illegal, 1001);
				
				case 2:
				case 3:
					// The finally block reports to the port handler on both outcomes: four zero
					// bytes when the check passes, and a leading 1 when it throws. The array is
					// assigned before the return or rethrow so the finally block sees it.
					try
					{
						//
						// Check MIVOLIX Device
						//
						CheckMIVOLIXDevice();
						abyDevicePortInit = new byte[] 
						{
							0x00, 0x00, 0x00, 0x00
						};
						return ;
					}
					catch (Microsoft.PointOfService.PosControlException eposException)
					{
						abyDevicePortInit = new byte[] 
						{
							0x01, 0x00, 0x00, 0x00
						};
						throw eposException;
					}
					finally
					{
						jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.SetDeviceInformation("", abyDevicePortInit, 0x60040002, m_objPortControl);
					}

				default:
					break;
			}
		}
		/// <summary>
		/// Set V1.11.5
		/// </summary>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			// Only stores the value. CreateMemorySwitchCommand later treats 1 as the request to
			// load its fixed switch tables.
			m_iDefaultMemSwitch = iSetting;
		}

		/// <summary>
		/// With the layout array dropped before the base close, GetReceiptPaperSize returns only
		/// the device width afterwards.
		/// </summary>
		public override void Close()
		{
			if ( m_aiLayoutSettings != null )
			{
				m_aiLayoutSettings = null;
			}
			base.Close();
		}

        public override void CheckDetailInformation(bool bFlag)
        {
            // The list set in InitializeObject is replaced after the base check: true gives eight
            // entries and false gives four. Neither list keeps the 0x01 entry.
            base.CheckDetailInformation(bFlag);
            if (bFlag)
                m_abyGSISupportFunction = new byte[] { 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45, 0x70 };
            else
                m_abyGSISupportFunction = new byte[] { 0x02, 0x03, 0x45, 0x70 };
        }

		public override void SetDeviceSetting(int iID, object objSetting)
		{
			// The peeler ID is handled here and rebuilds the DLE EOT list at once. objSetting must
			// be a boxed bool or the cast throws InvalidCastException. All other IDs go to the
			// base.
			if (iID == PrinterInitializeConst.PTR_SET_ID_PEELER)
			{
				m_bPeelerFunction = (bool)objSetting;
				UpdateDLEEOTSupport();
			}
			else
			{
				base.SetDeviceSetting(iID, objSetting);
			}
		}

		public override object GetDeviceSetting(int iID)
		{
			//
			// Return default-installed value
			//
			object objResult = null;
			// For the peeler ID, returns the current flag boxed as bool rather than asking the
			// device.
			if (iID == PrinterInitializeConst.PTR_SET_ID_PEELER)
			{
				objResult = m_bPeelerFunction;
			}
			else
			{
				objResult = base.GetDeviceSetting(iID);
			}
			//
			return objResult;
		}

		/// <summary>
		/// Rebuilds the list from scratch rather than appending, so repeated calls leave exactly
		/// four entries, or five while the peeler flag is true.
		/// </summary>
		protected virtual void UpdateDLEEOTSupport()
		{
			//
			// Update Supported Function
			//
			if (m_bPeelerFunction)
			{
				m_abyDLEEOTSupportFunction = new byte[][]
				{
					new byte[] { 0x01 },
					new byte[] { 0x02 },
					new byte[] { 0x03 },
					new byte[] { 0x04 },
					new byte[] { 0x08, 0x03 },
				};
			}
			else
			{
				m_abyDLEEOTSupportFunction = new byte[][]
				{
					new byte[] { 0x01 },
					new byte[] { 0x02 },
					new byte[] { 0x03 },
					new byte[] { 0x04 },
				};
			}
		}

		protected override void CheckMIVOLIXDevice()
		{
			// The base check runs first. The model query reply is then parsed, and the device ID
			// it leaves decides the verification step below.
			base.CheckMIVOLIXDevice();
            byte[] abyFunctionE = new byte[]
			{
				0x1D/* GS */, 0x49/* I */,
				0x01,		// Printer model
			};
			// Holding m_lockResponse across setting the mode, sending, waiting and reading
			// m_abyResponseData keeps another exchange from replacing the shared reply in between.
			// If sending or waiting fails, the wait mode is reset before the exception is
			// rethrown. The other exchanges below follow the same pattern.
			lock (m_lockResponse)
			{
				try
				{
					SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_GS);
					OutputData(abyFunctionE, true);
					WaitResponse(PrinterResponseConst.PTR_INPUT_RES_GS, m_lTimeout); 
				}
				catch (Microsoft.PointOfService.PosControlException eposException)
				{
					ResetWaitResponceMode();
					throw eposException;
				}
				if (m_abyResponseData == null || m_abyResponseData.Length < 1)
				{
					throw new Microsoft.PointOfService.PosControlException("No response from the device.", Microsoft.PointOfService.ErrorCode.Failure, 0);
				}
				// Parsing starts at index 1, which skips the first byte of the reply.
				int iStartIndex = 1;
				AnalyzePrinterFunction(iStartIndex, m_abyResponseData);
			}
			// Only device ID 77 goes through the verification exchange. Any other ID clears the
			// peeler flag, which keeps peeler handling off.
			if (m_iDeviceID == 77)
			{
				Verifiability objEEPROMControl = new Verifiability();
				// The seed is the current time in milliseconds. Example: Next() gives 1000
				// (0x3E8), & 32639 (0x7F7F) gives 872 (0x368), and & 255 gives 104 (0x68). The
				// result is always in 0 to 255, which makes iTemp 0.
				int iRandomValue = new Random((int)(DateTime.Now.Ticks / 10000)).Next() & 32639;
				iRandomValue = iRandomValue & 255;
				int iTemp = iRandomValue >> 8;
				byte[] abyPattern = objEEPROMControl.GetVerifiabilityCommand(0x31, iRandomValue, iTemp);
				lock (m_lockResponse)
				{
					try
					{
						SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_7BH_HEAD);
						OutputData(abyPattern, true);
						WaitResponse(PrinterResponseConst.PTR_INPUT_RES_7BH_HEAD, m_lTimeout);
					}
					catch (Microsoft.PointOfService.PosControlException eposException)
					{
						ResetWaitResponceMode();
						throw eposException;
					}
					// A reply under 20 bytes counts as a failed connection.
					if (m_abyResponseData == null || m_abyResponseData.Length < 20)
					{
						throw new Microsoft.PointOfService.PosControlException("The port name is illegal, or couldn't be connected to the device.", Microsoft.PointOfService.ErrorCode.Illegal, 1001);
					}
					char[] acNow = new char[m_abyResponseData.Length];
					((byte[])m_abyResponseData).CopyTo(acNow, 0);
					// Each byte is widened to one char. Sixteen chars from index 3 are compared
					// with the pattern built from the same random value, and a mismatch raises the
					// same illegal-port error as a bad port.
					string strResult = new string(acNow, 3, 16);
					if (!objEEPROMControl.CheckPattern(1, iRandomValue, strResult))
					{
						throw new Microsoft.PointOfService.PosControlException("The port name is illegal, or couldn't be connected to the device.", Microsoft.PointOfService.ErrorCode.Illegal, 1001);
					}
				}
			}
			else
			{
				m_bPeelerFunction = false;
			}
		}

		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();
			// Tests the sign bit (0x80000000) of the flag word. The layout query and the whole
			// model 77 block run only when that bit is set.
			if ((m_iOtherFunction & int.MinValue) != 0)
			{
				byte[] abyFunctionE = new byte[]
				{
					0x1D/* GS */, 0x28/* ( */, 0x45/* E */,
					0x02, 0x00,
					0x32, 0x00/* Byte param */,		// Label Pull Out / Peeler
				};
				lock (m_lockResponse)
				{
					// Send with 0x50
					abyFunctionE[6] = 0x50;
					try
					{
						SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD);
						OutputData(abyFunctionE, true);
						WaitResponse(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD, m_lTimeout); 
					}
					catch (Microsoft.PointOfService.PosControlException eposException)
					{
						ResetWaitResponceMode();
						throw eposException;
					}
					// Fewer than 15 bytes means no usable layout reply.
					if (m_abyResponseData == null || m_abyResponseData.Length < 15)
					{
						throw new Microsoft.PointOfService.PosControlException("PrinterFunction Send", Microsoft.PointOfService.ErrorCode.Failure, 0);
					}
					char[] acNow = new char[m_abyResponseData.Length];
					m_abyResponseData.CopyTo(acNow, 0);
					//
					// returns count
					//
					jp.co.mivolix.uposcommon.util.Tokenizer objTokenizer = new jp.co.mivolix.uposcommon.util.Tokenizer(new string(acNow, 5, m_abyResponseData.Length - 6), "\x001f");
					// The text starts at index 5, drops the last byte and is split on 0x1F, with
					// one array slot per token.
					m_aiLayoutSettings = new int[objTokenizer.Count];
					//
					int iCount = 0;
					string strNow;
					// The first token is parsed outside the try, so a non-numeric first field
					// throws FormatException directly. Later fields are wrapped in
					// PosControlException instead.
					strNow = objTokenizer.NextToken().Trim();
					m_aiLayoutSettings[iCount] = int.Parse(strNow);
					iCount++;
					while (objTokenizer.HasMoreTokens())
					{
						try
						{
							strNow = objTokenizer.NextToken().Trim();
							// A field that is blank after trimming is stored as 0.
							if (strNow.Length == 0)
							{
								m_aiLayoutSettings[iCount] = 0;
							}
							else
							{
								m_aiLayoutSettings[iCount] = int.Parse(strNow);
							}
							iCount++;
						}
						catch (Exception ex)
						{
							throw new Microsoft.PointOfService.PosControlException("No response from the device.", Microsoft.PointOfService.ErrorCode.Failure, 0, ex);
						}
					}
					// The cases are hex literals compared with decimal text. A first field of "64"
					// equals 0x40 and sets the label flag, "65" sets both flags, and unlisted
					// values add nothing.
					switch(m_aiLayoutSettings[0])
					{
						case 0x31:
							m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_BLACKMARK;
							break;
						case 0x40:
							m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_LABEL;
							break;
						case 0x41:	// Label + BlackMark
							m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_LABEL;
							m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_BLACKMARK;
							break;
						case 0x30:	// Normal
							break;
					}
					// With neither flag set the layout array is dropped, which makes
					// GetReceiptPaperSize skip the layout width.
					if ((m_iOtherFunction & (PrinterInitializeConst.PTR_FUNC_LABEL | PrinterInitializeConst.PTR_FUNC_BLACKMARK)) == 0)
					{
						m_aiLayoutSettings = null;
					}
				}
				if (m_iDeviceID == 77)
				{
					byte[] abyFunctionD = new byte[]
					{
						0x1D/* GS */, 0x49/* I */,
						0x21/* Confirm Cutter and Peeler */,		// Label Pull Out / Peeler
					};
					lock (m_lockResponse)
					{
						try
						{
							SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_3DH_HEAD);
							OutputData(abyFunctionD, true);
							WaitResponse(PrinterResponseConst.PTR_INPUT_RES_3DH_HEAD, m_lTimeout); 
						}
						catch (Microsoft.PointOfService.PosControlException eposException)
						{
							ResetWaitResponceMode();
							throw eposException;
						}
						if (m_abyResponseData == null || m_abyResponseData.Length < 6)
						{
							throw new Microsoft.PointOfService.PosControlException("No response from the device.", Microsoft.PointOfService.ErrorCode.Failure, 0);
						}
						// Bit 0 of reply byte 4 turns on the peeler flag bit and the bool, and
						// rebuilds the DLE EOT list. A clear bit leaves the peeler state as it
						// was.
						if ((m_abyResponseData[ 4 ] & 0x01) == 0x01)
						{
							m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_PEELER;
							m_bPeelerFunction = true;
							UpdateDLEEOTSupport();
						}
					}
					// Memory switch 7 replaces switch 2 in the handled list for this model.
					m_abyMemSWSupportNo = null;
					m_abyMemSWSupportNo = new byte[]
					{
						1/* Communication */, 7/* Model */, 8/* Detail 2 */, 
					};
					m_abyMemorySwitch[6][0] = (byte)'0';
					m_abyMemorySwitch[7][7] = (byte)'0';
					m_abyMemorySwitch[7][6] = (byte)'0';
					m_abyMemorySwitch[7][5] = (byte)'0';
					// The cutter flag is cleared for model 77. CheckMemorySwitch can set it only
					// for device ID 64.
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_CUTTER;
					// An IllegalParameterException from any setter ends the block silently and
					// skips the setters after it.
					try
					{
						m_PrinterStateCapStruct.SetASB_Autocutter(0);		// FULLCUT_RECOVER
						m_PrinterStateCapStruct.SetASB_LabelRemoval(1);		// Label Removal Error
						m_PrinterStateCapStruct.SetASB_LabelPeeler(4);		// Label Peeler Error
					}
					catch (jp.co.mivolix.uposcommon.IllegalParameterException)
					{
						// ignore location property
					}
				}
			}
		}
		/// <summary>
		/// Correspond LayoutSetting
		/// </summary>
		protected override void CheckUserSetting()
		{
			//
			// Receipt
			//
			// Get Configuration Item
			byte[] abyFunctionE = new byte[]
			{
				0x1D/* GS */, 0x28/* ( */, 0x45/* E */,
				0x02, 0x00,
				0x06, 0x00/* Byte param */,		// Configuration Item
			};
			// The width is queried only while the device size is still 0, as InitializeObject
			// leaves it. The same command array is reused for both queries, with only byte 6
			// changed.
			if (m_iDeviceRecPaperSize == 0)
			{
				lock (m_lockResponse)
				{
					// Send with 0x75
					abyFunctionE[6] = 0x75;
					try
					{
						SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD);
						OutputData(abyFunctionE, true);
						WaitResponse(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD, m_lTimeout); 
					}
					catch (Microsoft.PointOfService.PosControlException eposException)
					{
						ResetWaitResponceMode();
						throw eposException;
					}
					if (m_abyResponseData == null)
					{
						throw new Microsoft.PointOfService.PosControlException("PrinterFunction Send", Microsoft.PointOfService.ErrorCode.Failure, 0);
					}
					char[] acNow = new char[m_abyResponseData.Length];
					m_abyResponseData.CopyTo(acNow, 0);
					// Text from index 6 up to, but not including, the last byte is parsed as
					// decimal and scaled by 100. A field "80" gives 8000, and non-numeric text
					// throws FormatException.
					string strNow = new string(acNow, 6, m_abyResponseData.Length - 7);
					m_iDeviceRecPaperSize = int.Parse(strNow);
					m_iDeviceRecPaperSize *= 100;
				}
			}
			//
			// Color Setting
			//
			if (m_iDeviceColorSetting == PrinterInitializeConst.PTR_INIT_NO_INFORMATION)
			{
				// Color is queried only while the device color still holds the no-information
				// marker.
				lock (m_lockResponse)
				{
					// Send with 0x74
					abyFunctionE[6] = 0x74;
					try
					{
						SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD);
						OutputData(abyFunctionE, true);
						WaitResponse(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD, m_lTimeout); 
					}
					catch (Microsoft.PointOfService.PosControlException eposException)
					{
						ResetWaitResponceMode();
						throw eposException;
					}
					if (m_abyResponseData == null)
					{
						throw new Microsoft.PointOfService.PosControlException("PrinterFunction Send", Microsoft.PointOfService.ErrorCode.Failure);
					}
					//
					m_iDeviceColorSetting = PrinterInitializeConst.PTR_COLOR_PRIMARY;
					// The color starts as primary and adds custom 1 when reply byte 6 is the
					// character '2'.
					if (m_abyResponseData[6] == (byte)'2')
					{
						m_iDeviceColorSetting |= PrinterInitializeConst.PTR_COLOR_CUSTOM1;
					}
				}
			}
			//
		}
	
		/// <summary>
		/// Set setting state
		/// </summary>
		protected override void DecidePrinterSetting()
		{
			// Copies the requested paper size and color into the device values unless they are
			// PTR_SET_NOT_SETTING (-1). After that, CreateOtherUserSettingCommand finds no
			// difference for the copied settings.
			if (m_iReceiptPaperSize != PrinterInitializeConst.PTR_SET_NOT_SETTING)
			{
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
			if (m_iColorSetting != PrinterInitializeConst.PTR_SET_NOT_SETTING)
			{
				m_iDeviceColorSetting = m_iColorSetting;
			}
		}

		protected override void UpdateFactorySetting()
		{
			// Nothing to do
		}

		/// <summary>
		/// When m_iDefaultMemSwitch is 1, whole switch rows are replaced with fixed character
		/// tables before the base builds the command: row 0 always, then rows 6 and 7 for device ID
		/// 77, or rows 1 and 7 for any other ID. Positions set earlier in those rows are lost.
		/// </summary>
		protected override byte[] CreateMemorySwitchCommand()
		{
			//
			// Update memory switch data
			//
			if (m_iDefaultMemSwitch == 1)
			{
				// Communication monitor
				m_abyMemorySwitch[0] = new byte[]
				                       	{
				                       		(byte)'2',
                                            (byte)'2',
                                            (byte)'2',
                                            (byte)'0',
                                            (byte)'0',
                                            (byte)'0',
                                            (byte)'0',
                                            (byte)'0'
				                       	};
				if (m_iDeviceID == 77)
				{
					//
					m_abyMemorySwitch[6] = new byte[]
					                       	{
                                                (byte)'0',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2'
                                            };
					m_abyMemorySwitch[7] = new byte[]
					                       	{
                                                (byte)'1',
                                                (byte)'2',
                                                (byte)'0',
                                                (byte)'0',
                                                (byte)'0',
                                                (byte)'0',
                                                (byte)'1',
                                                (byte)'0'
                                            };
				}
				else
				{
					m_abyMemorySwitch[1] = new byte[]
					                       	{
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'2',
                                                (byte)'1',
                                                (byte)'2'
                                            };
					m_abyMemorySwitch[7] = new byte[]
					                       	{
                                                (byte)'0',
                                                (byte)'2',
                                                (byte)'1',
                                                (byte)'1',
                                                (byte)'1',
                                                (byte)'1',
                                                (byte)'1',
                                                (byte)'2'
                                            };
				}
			}
			
			//
			byte[] abyCommand = base.CreateMemorySwitchCommand();
			// An empty base command is an error only for setting 1. For any other setting an empty
			// array is returned as it is.
			if (m_iDefaultMemSwitch == 1 && abyCommand.Length == 0)
			{
				//
				// Output error
				//
				throw new Microsoft.PointOfService.PosControlException("The setting is not supported.", Microsoft.PointOfService.ErrorCode.Failure, 0);
			}
			return abyCommand;
		}

		/// <summary>
		/// Joins up to two 9-byte commands. The width command is added only when a width was
		/// requested and differs from the device value, and the color command under the same rule
		/// for color. With neither, the result is an empty array.
		/// </summary>
		protected override byte[] CreateOtherUserSettingCommand()
		{
			// Receipt
			System.IO.MemoryStream objByteArrayStream = new System.IO.MemoryStream();
			byte[] abyUserParam1 = new byte[0];
			byte[] abyUserParam2 = new byte[0];
			if ((m_iDeviceRecPaperSize != m_iReceiptPaperSize) && (m_iReceiptPaperSize != PrinterInitializeConst.PTR_SET_NOT_SETTING))
			{
				abyUserParam1 = new byte[] 
				{
					// Receipt 
					0x1d/* GS */, 0x28/* ( */, 0x45/* E */, 0x04/* pL */, 0x00/* pH */,
					0x05/* A */, 0x00/* subcommand */, 0x00/* Continuous Paper Receipt paper width */, 0x00/* Multi-Layout Paper Receipt paper width */,
				};
				abyUserParam1[ 6] = (byte)'u';
				// The width is sent in hundreds, the reverse of CheckUserSetting's scaling: 8000
				// becomes byte 80. The cast keeps only the low 8 bits.
				abyUserParam1[ 7] = (byte)(m_iReceiptPaperSize/100);
			}
			//
			// Color
			if ((m_iDeviceColorSetting != m_iColorSetting) && (m_iColorSetting != PrinterInitializeConst.PTR_SET_NOT_SETTING))
			{
				abyUserParam2 = new byte[] 
				{
					0x1d/* GS */, 0x28/* ( */, 0x45/* E */, 0x04/* pL */, 0x00/* pH */,
					0x05/* A */, 0x00/* subcommand */, 0x00, 0x00
				};
				abyUserParam2[ 6] = (byte)'t';
				abyUserParam2[ 7] = 0x01;
				// Color
				if ((m_iColorSetting & PrinterInitializeConst.PTR_COLOR_CUSTOM1) == PrinterInitializeConst.PTR_COLOR_CUSTOM1)
				{
					// Byte 8 stays 0 unless the custom 1 color bit is requested.
					abyUserParam2[ 8] = 0x01;
				}
			}
			try
			{
				objByteArrayStream.Write(abyUserParam1, 0, abyUserParam1.Length);
				objByteArrayStream.Write(abyUserParam2, 0, abyUserParam2.Length);
			}
			catch (System.IO.IOException)
			{
				// Ignore Exception
			}
			return objByteArrayStream.ToArray();
		}

        protected override void CheckMemorySwitch()
        {
            base.CheckMemorySwitch();
            // Only device ID 64 can gain the cutter flag, and only when switch 1 position 6 has
            // every bit of 0x31 set. The character '1' (0x31) passes, while '0' (0x30) does not.
            if (m_iDeviceID == 64 && (m_abyCurrentMemorySwitch[1][6] & 0x31) == 0x31)
            {
                m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_CUTTER;
            }
        }
		protected override void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			// Each tested status bit sets or clears its own ASB bit, so ASB bits not tested here
			// keep their earlier values.
			switch (iFunctionType)
			{
				// Type 1 is handled here only while the peeler is on; otherwise the base handles
				// it. Example: bData 0x24 sets 0x04000000 and 0x00010000 and clears 0x08000000 and
				// 0x00020000.
				case 1:
					if (m_bPeelerFunction)
					{
						if ((bData & 0x04) != 0)
						{
							m_iASB |= 0x04000000;
						}
						else
						{
							m_iASB &= ~0x04000000;
						}
						//
						if ((bData & 0x08) != 0)
						{
							m_iASB |= 0x08000000;
						}
						else
						{
							m_iASB &= ~0x08000000;
						}
						// Label Removal Error
						if ((bData & 0x20) != 0)
						{
							m_iASB |= 0x00010000;
						}
						else
						{
							m_iASB &= ~0x00010000;
						}
						if ((bData & 0x40) != 0)
						{
							m_iASB |= 0x00020000;
						}
						else
						{
							m_iASB &= ~0x00020000;
						}
					}
					else
					{
						base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					}
					break;
				
				case 8:
					// For type 8, status bit 0x04 maps to ASB bit 0x01 and status bit 0x20 to ASB
					// bit 0x04. bData 0x20 clears the first and sets the second.
					if ((bData & 0x04) == 0x04)
					{
						m_iASB |= 0x00000001;
					}
					else
					{
						m_iASB &= ~0x00000001;
					}
					if ((bData & 0x20) == 0x20)
					{
						m_iASB |= 0x00000004;
					}
					else
					{
						m_iASB &= ~0x00000004;
					}
					break;
				
				default:
					base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					break;
			}
		}

        protected override void InitializeASBInformation()
        {
            // The base defaults are set first and this model's bit positions then override them.
            // An IllegalParameterException from any setter skips the setters after it without
            // error.
            try
            {
                //
                // Regular initialize
                //
                base.InitializeASBInformation();
                //
                // Setting
                //
                m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
                m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
                m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);		// PaperFeed Button
                m_PrinterStateCapStruct.SetASB_WaitOnline(0x00010000);			// In Waiting For Online
                m_PrinterStateCapStruct.SetASB_FeedButton(0x00020000);			// In Feeding
                m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);		// Mechanical error
                // L90 setting
                m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);			// Auto cutter error
                m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);			// Unrecoverable Error
                m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
                m_PrinterStateCapStruct.SetASB_RecNearEnd(0x00000200);
                m_PrinterStateCapStruct.SetASB_RecEnd(0x00000800);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
                // ignore location property
            }

        }
	}
}
