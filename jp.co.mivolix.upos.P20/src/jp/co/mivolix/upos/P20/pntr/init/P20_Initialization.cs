using System;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.P20.pntr.init
{
	/// <summary>This class is responsible for the control as per the device-specific initialization parameters of the P20.</summary>
	//====================================================================
	public class P20_Initialization:AbstractPrinterInitialization
	{
		#region Variable
		/// <summary>Information about whether done to get the device information or not.</summary>
		/// <remarks>Reference : in GetDeviceInformation.</remarks>
		//========================================================================
		protected bool m_bFirstInitialized;
		#endregion
		/// <summary>Invokes the construction of base class.</summary>
		//================================================================
		public P20_Initialization() : base()
		{
		}

		/// <summary>Set the device specific initial value.</summary>
		/// <param name="iPortType">Port Type</param>
		//====================================================================
		protected override void InitializeObject(int iPortType)
		{
			//----- other function ----------------------------------
			m_iOtherFunction |= (0x00080000);
			// The two bits noted below are removed again later for ports 1, 3 and 5, and when
			// offline command execution is supported.
			m_iOtherFunction |= (0x00200000);
			m_iOtherFunction |= (0x00002000);		// Offline response for receive error.
			m_iOtherFunction |= (0x00004000);		// Offline response for recovery.
			m_iOtherFunction |= (0x00400000);
			m_iOtherFunction |= (0x02000000);
			m_iOtherFunction |= (0x00000200);

			m_iDeviceRecPaperSize = 0;

			// ASB special setting command.
			m_abyASBCommand = new byte[] {0x1D, 0x61, 0xFF};
			// GSI supporting device's specific function number (1, 3, 0x20 and 0x21) only.
			m_abyGSISupportFunction = new byte[] {1, 3, 0x20, 0x21};

			// Setting command.
			m_abySettingCommand = new byte[][]
					{
						new byte[] {0x1D, 0x50, 0xCB, 0xCB}
					};
			// CustomValue command.
			m_abyCustmizeValueCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00};
			// CutomeValue available device Specific function number (12).
			m_abyCustmizeValueSupportFunction = new byte[] {0x0C};

			//Switch-setting of External connection monitor 1 to External connection monitor 4[Self setting]
			// 01 or 1(1 byte data:0x01) External connection monitor 1
			// 02 or 2(1 byte data:0x02) External connection monitor 2
			// 03 or 3(1 byte data:0x03) External connection monitor 3
			// 04 or 4(1 byte data:0x04) External connection monitor 4
			m_abyDLEEOTSupportFunction = new byte[][]
					{
					   new byte[] {0x01},
					   new byte[] {0x02},
					   new byte[] {0x03},
					   new byte[] {0x04},
					};

			m_abyGetMemSWCommand = new byte[] { 0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00 };

			m_abyMemSWSupportNo = new byte[] { 0x08 };
			// The outer index is the switch number minus one, so index 7 is the switch numbered 8
			// in m_abyMemSWSupportNo.
			m_abyMemorySwitch[0x07][0x07] = 0x31;

			//GetKeyCode Command.
			m_abyGetKeyCodeCommand = new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43 };

			// The contents set in case of the printer it receives an error
			if (iPortType == 6)
			{
				// Port type 6 enables the offline responses (last bytes 0x01), and the matching
				// other-function bits stay set.
				m_abyOfflineResponseSetting = new byte[] {0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00
															,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01
															,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01};
			}
			else if ((iPortType == 1) || (iPortType == 3) || (iPortType == 5))
			{
				// Ports 1, 3 and 5 disable the offline responses, so the related other-function
				// bits are cleared to match.
				m_abyOfflineResponseSetting = new byte[] {0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00
															,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00
															,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00};
				m_iOtherFunction &= ~(0x00002000);
				m_iOtherFunction &= ~(0x00004000);
			}
			else
			{
				m_abyOfflineResponseSetting = new byte[] {0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x02
															,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01
															,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01};
			}

			m_bCheckMIVOLIXDevice = true;
		}

		/// <summary>Makes common initialization required to use the printer.</summary>
		/// <exception cref="PosControlException">We failed to obtain the printer information for some reason.<BR></exception>
		//==========================================================================
		protected override void InitializeCommon()
		{
			// If the port handler is used, check its initialization.
			if (m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct)
			{
				// The port handler must be ready before GetDeviceInformation, which returns early
				// without it.
				CheckPortHandlerInitialized();			
			}

			//Get Information
			GetDeviceInformation();

			// If the stored information could not be used, a real-time query is tried as a
			// fallback. Its failure is ignored, so initialization goes on to reset.
			if(!m_bSuccessDeviceInformatino)
			{
				try
				{
					// Acquires the device information in real-time.
					GetRealtimeDeviceInformation();
				}
				catch(Exception)
				{
				}
			}

			// Printer Reset
			ResetPrinter();

			// Printer Status
			GetPrinterStatus(false);

			// Checking MIVOLIX Device
			try
			{
				CheckMIVOLIXDeviceForPCS();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			// Checking Printer Function
			try
			{
				CheckPrinterFunction();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			// Checking Printer Setting
			try
			{
				CheckPrinterSetting();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			// Updating Printer setting
			try
			{
				UpdatePrinterSetting();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			// Decide Printer setting
			try
			{
				DecidePrinterSetting();
			}
			catch(PosControlException e)
			{
				throw e;
			}
			//Check Status
			try
			{
				// A full status check is made only at the end, once settings are decided, because
				// it also queries the battery.
				GetPrinterStatus(true);
			}
			catch(PosControlException e)
			{
				throw e;
			}
		}

		/// <summary>Default value setting of switch(Self setting)</summary>
		/// <param name="iSetting">Set value</param>
		//==========================
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = iSetting;
		}

		/// <summary>Decide whether to acquire the detail information or not from a printer.</summary>
		/// <param name="bFlag">choice(true:get,false:not get)</param>
		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);
			if(bFlag == true)
			{
				// In case of detailed information acquisition, further function numbers are acquired.
				m_abyGSISupportFunction = new byte[] {1, 3, 0x20, 0x21, 0x41, 0x42, 0x43, 0x44, 0x45};
			}
			else
			{
				// GSI supporting device's specific function number (1, 3, 0x20 and 0x21) only.
				m_abyGSISupportFunction = new byte[] {1, 3, 0x20, 0x21};
			}
		}

		/// <summary>This method sets about the device-specific initial value in CommonUser Setting.</summary>
		//==================================================================================
		protected override void CheckUserSetting()
		{
			// User setting
			// Auto power off
			byte[] abyCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00};

			// Int32.MinValue marks "not yet read", so the device is queried only once per value.
			if (m_iDeviceAutoPowerOff == Int32.MinValue)
			{
				lock(m_lockResponse)
				{
					abyCommand[6] = 0x74;
					SetWaitResponceMode(7);
					OutputData(abyCommand, true);

					WaitResponse(7,m_lTimeout);

					// At least 8 bytes are needed, since the number text starts at offset 6.
					if (m_abyResponseData == null || m_abyResponseData.Length < 8)
					{
						ResetWaitResponceMode();
						throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
					}

					// The bytes are widened one by one into chars, so only ASCII digits parse as
					// intended.
					char[] acData = new char[m_abyResponseData.Length];
                    Array.Copy(m_abyResponseData, acData, m_abyResponseData.Length);

					String strOut = new String(acData, 6, m_abyResponseData.Length - 6);

					// This throws if the trimmed text is not a number. The exception is not caught
					// here.
					m_iDeviceAutoPowerOff = Int32.Parse(strOut.Trim());
				}
			}
		}

		/// <summary>Obtaining switch info.</summary>
		//==================================================
		/// <exception cref="PosControlException">Could not complete processing within the given amount of time.</exception>
		//==================================================
		protected override void CheckMemorySwitch()
		{
			// if don't support return.
			if (m_abyGetMemSWCommand == null || m_abyGetMemSWCommand.Length == 0)
			{
				return;
			}
	
			int iFunc = 7;
			// Enters a lock area.
			lock (m_lockResponse)
			{
				int iMemNo = 0;

				for (int iIndex = 0; iIndex < m_abyMemSWSupportNo.Length; iIndex++)
				{//Only Obtaining switch setting supported
					// Switch numbers are 1-based, while the array index is 0-based.
					iMemNo = m_abyMemSWSupportNo[iIndex] - 1;

					// Only switches whose stored first byte is 0x32 are read from the device.
					if (m_abyCurrentMemorySwitch[iMemNo][0] == 0x32)
					{
						m_abyGetMemSWCommand[6] = m_abyMemSWSupportNo[iIndex];

						try
						{
							// Sets in a state that issues an order which awaits the response.
							SetWaitResponceMode(iFunc);
							OutputData(m_abyGetMemSWCommand, true);

							// Waiting for to receive the response for the issued command.
							WaitResponse(iFunc,m_lTimeout);
						}
						catch (PosControlException e)
						{
							ResetWaitResponceMode();
							throw e;
						}

						// A reply of any length other than 11 bytes is treated as a timeout. The
						// eight switch bytes sit at offsets 2 to 9.
						if (m_abyResponseData == null || m_abyResponseData.Length != 11)
						{
							throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
						}
							
						for (int i = 0; i < 8; i++)
						{
							m_abyCurrentMemorySwitch[iMemNo][i] = m_abyResponseData[i + 2];
						}

						if(iMemNo == 0)
						{
							GetPHInfomation.SetDeviceInformation(
								"TM.MemorySwitch.1",
								new string(Encoding.UTF8.GetChars(m_abyCurrentMemorySwitch[iMemNo])),
								1611071503, m_objPortControl);
						}
						else if(iMemNo == 7)
						{
							GetPHInfomation.SetDeviceInformation(
								"TM.MemorySwitch.8",
								new string(Encoding.UTF8.GetChars(m_abyCurrentMemorySwitch[iMemNo])),
								1611071503, m_objPortControl);
						}
					}
				}
			}
			//set 49
			if (m_abyCurrentMemorySwitch[7][7] == 0x30)
			{
				m_abyMemorySwitch[7][7] = 0x31;
			}
			else
			{
				m_abyMemorySwitch[7][7] = 0x32;
			}

			return;
		}

		/// <summary>Make device-specific capability settings.</summary>
		/// <exception cref="PosControlException">Failed to get the printer information.</exception>
		//====================================================================
		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();
			
			// When offline command execution is supported, the offline responses are turned off
			// and the extended ASB bits are used instead.
			if (m_bOfflineCommandExecuteFunction == true)
			{
				m_abyExtASBCommand = new byte[] {0x1C, 0x28, 0x65, 0x02, 0x00, 0x33, 0xFF};	// special setting commend 
	
				try
				{
					m_PrinterStateCapStruct.SetExtASB_RecOffline(ExtASB_RecOffline);		// Communication error monitor.
					m_PrinterStateCapStruct.SetExtASB_OfflineExecute(ExtASB_OfflineExecute);	// Command execution status.
				}
				catch(IllegalParameterException)
				{
				}
				// The contents set in case of the printer it receives an error.
				m_abyOfflineResponseSetting = new byte[] {		0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00
																,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00
																,0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00
				};

				m_iOtherFunction &= ~(0x00002000);
				m_iOtherFunction &= ~(0x00004000);

			}
			// This runs whether or not the flag is set, so the state side always learns the
			// result.
			m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(m_bOfflineCommandExecuteFunction);
		}
		
		/// <summary>Analyze the device-specific function according to the CustomValue.</summary>
		/// <param name="iFunctionType">It specifies the CustomValue function type</param>
		/// <param name="abyData">CustomValue setting data transfer acquired from the device.</param>
		/// <exception cref="PosControlException">No response from the device</exception>
		//==========================================
		protected override void AnalyzePrinterFunctionForCustmizeValue(int iFunctionType, byte[] abyData)
		{
			// CustomValue setting transfer
			try
			{
				//-------- Extended printer function ----------
				if (iFunctionType == 0x0C)
				{
					// Port type 6 never uses offline command execution, whatever the device
					// reports.
					if (m_iPortType == 6)
					{
						// Set value
						m_bOfflineCommandExecuteFunction = false;
					}
					else
					{
						// Byte 5 is the value the device reports. Values other than 0x30 and 0x31
						// leave the flag unchanged but are still recorded.
						Int32 iData = abyData[5];

						// offline function supporting execution.
						if (abyData[5] == 0x31)
						{
							m_bOfflineCommandExecuteFunction = true;
						}
							// offline function is unsupporting.
						else if (abyData[5] == 0x30)
						{
							m_bOfflineCommandExecuteFunction = false;
						}
						GetPHInfomation.SetDeviceInformation(
							"TM.CustomValue.12",
							iData,
							1611071502, m_objPortControl);
					}
				}
			}
			catch(Exception e)
			{
				// no response.
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}
		
		/// <summary>This method acquires printer status.</summary>
		/// <param name="bFullCheck"><c>false</c> : Specifies a check of the device printer eject switch. <c>true</c> : Performs all checks.</param>
		/// <exception cref="PosControlException">Timeouted to acquire the printer status.</exception>
		//==============================================================
		protected override void GetPrinterStatus(bool bFullCheck)
		{
			base.GetPrinterStatus(bFullCheck);
		
			if (bFullCheck == true)
			{
				GetBatteryStatus(false);
			}
		}

		/// <summary>This method acquires battery status.</summary>
		/// <param name="bRealtime"><c>true</c> : RT is set, no parity control<BR><c>false</c> : RT is not set.</param>
		/// <remarks> Transmit the command(10 14 07 05) of battery state transfer. <BR></remarks>
		/// <exception cref="PosControlException">Timeouted to acquire the printer status.</exception>
		//=============================================================
		protected virtual void GetBatteryStatus(bool bRealtime)
		{

			byte[] abyTransmitBuff = new byte[]
											  {
												  0x10, 0x14, 0x07, 0x05
											  };

			lock (m_lockResponse)
			{
				SetWaitResponceMode(12);

				// For real-time use the command goes out through the four-argument overload
				// instead of the normal queued path.
				if (!bRealtime)
				{
					OutputData(abyTransmitBuff, true);
				}
				else
				{
					OutputData(abyTransmitBuff, false, -1, false);
				}

				WaitResponse(12,m_lTimeout);

				// Fewer than 5 bytes counts as a timeout. The reply itself is analysed elsewhere.
				if (m_abyResponseData == null || m_abyResponseData.Length < 5)
				{
					ResetWaitResponceMode();
					throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
				}
			}
		}

		/// <summary>This method creates DIP Switch setting command.</summary>
		/// <exception cref="PosControlException">The setting could not be done.</exception>
		/// <returns>DIP Switch setting command.</returns>
		//=======================================================================
		protected override byte[] CreateMemorySwitchCommand()
		{
			byte[] abyCommand = null;

			if (m_iDefaultMemSwitch == 1)
			{
				// Default setting 1 replaces the whole of switch 8 before the base builds the
				// command.
				m_abyMemorySwitch[7] = new byte[]
																{
																	0x32, 0x32, 0x32, 0x31,
																	0x31, 0x31, 0x31, 0x31
																};
			}

			abyCommand = base.CreateMemorySwitchCommand();

			// NG : When Command is not descriptable
			if (m_iDefaultMemSwitch == 1 && abyCommand.Length == 0)
			{
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
			}

			return abyCommand;
		}

		/// <summary>Create custom value setting command other than the channel setting.</summary>
		/// <returns>Custom value setting command (Command ID = 0x01 - 0x7F) other than the channel setting.</returns>
		//==========================
		protected override byte[] CreateOtherUserSettingCommand()
		{
			MemoryStream objMemoryStream = new MemoryStream();
			byte[] abyBasicCommand = new byte[]
										  {
											  0x1D, 0x28, 0x45, 0x00, 0x00, 0x05
										  };

			byte[] abyTmpCommand = new byte[0];
			byte[] abyCommand = new byte[0];

			// Auto power off
			if (m_iDeviceAutoPowerOff != m_iAutoPowerOff)
			{
				if(m_iAutoPowerOff != -1)
				{
					abyCommand = new byte[3];

					abyCommand[0] = 0x74;
					// The value is sent little-endian in two bytes. For example, 600 becomes 0x58
					// 0x02.
					abyCommand[1] = (byte)(m_iAutoPowerOff & 0xFF);
					abyCommand[2] = (byte)((m_iAutoPowerOff >> 8) & 0xFF);
				}
			}

			// When nothing differs, an empty array is returned, meaning no command is sent.
			if ((abyTmpCommand.Length != 0) || (abyCommand.Length != 0))
			{
				try
				{
					// The length byte counts the data plus the function byte 0x05. For auto power
					// off alone this is 3 + 1 = 4.
					abyBasicCommand[3] = (byte)(abyTmpCommand.Length + abyCommand.Length + 1);

					objMemoryStream.Write(abyBasicCommand, 0, abyBasicCommand.Length);
					objMemoryStream.Write(abyTmpCommand, 0, abyTmpCommand.Length);
					objMemoryStream.Write(abyCommand, 0, abyCommand.Length);
				}
				catch (IOException)
				{
				}
			}

			return objMemoryStream.ToArray();
		}

		/// <summary>Perform device center's default setting as a device specific process for printer common default setting.</summary>
		//==========================
		protected override void DecidePrinterSetting()
		{
			// User setting
			if (m_iAutoPowerOff != -1)
			{
				m_iDeviceAutoPowerOff = m_iAutoPowerOff;
			}
		}

		/// <summary>Initializing the ASB information.</summary>
		//==========================
		protected override void InitializeASBInformation()
		{
			try
			{
				base.InitializeASBInformation();

				// ASB.
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);				// offline condition restored
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);				// cover open
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);			// presenter eject switch.
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x00010000);			// waiting for on-line
				m_PrinterStateCapStruct.SetASB_FeedButton(0x00020000);			// manual-feed switch activated
				m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);			// mechanical error
				// A zero mask means the autocutter error is never reported from the ASB.
				m_PrinterStateCapStruct.SetASB_Autocutter(0x00000000);			// auto cutter error
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);		// Unrecoverable
				m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);		// automatically recoverable error
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x00000200);			// Detecting paper nearly ending.
				m_PrinterStateCapStruct.SetASB_RecEnd(0x00000800);				// Detecting paper ending.
			}
			catch(IllegalParameterException)
			{
			}
		}
	
		/// <summary>Get the device realtime status.</summary>
		/// <exception cref="PosControlException">Failed to acquire the status.</exception>
		//====================================================================
		protected override void GetRealtimeStatus()
		{
			try
			{
				// A battery query failure is ignored so that the base real-time status is still
				// read.
				GetBatteryStatus(true);
			}
			catch (PosControlException)
			{
			}

			base.GetRealtimeStatus();
		}

		/// <summary>Acquires the device information.</summary>
		//=========================================================
		protected override void GetDeviceInformation()
		{
			// Define terminating character length
			StringBuilder strTermStr = new StringBuilder("\0");
			String strEncordingType = "UTF-16LE";
			
			// Byte number in an object string
			int iTermStrSize = 1;
			try
			{
				// The terminator's byte size in UTF-16LE is 2. It is subtracted from each received
				// byte count below.
				iTermStrSize = System.Text.Encoding.GetEncoding(strEncordingType).GetBytes(strTermStr.ToString()).Length;
			}
			catch(Exception)
			{
			}

			// Without a port handler there is no stored information, so only the paper size is
			// reset.
			if (!(m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct)) 
			{
				m_iDeviceRecPaperSize = 0;
				return;
			}
			// Once a manufacturer name has been read, later calls skip all queries.
			if(m_bFirstInitialized == true)
				return;
			//Device Information
			PortHandlerIOStruct objTempStruct;
			
			//Language
            objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.69", 1074200587, m_objPortControl);

			//Analyze and decide Language in device.
			try
			{
				String strTmpLang = System.Text.Encoding.GetEncoding(strEncordingType).GetString(objTempStruct.GetRecvData(), 0, objTempStruct.GetRecvByte() - iTermStrSize);
				if(strTmpLang.Length >= 1)
				{
					AnalyzeLanguage( strTmpLang );
				}
			}
			catch (Exception){}


			//Cutter paper width
			objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.112", 1074200587, m_objPortControl);
			try
			{
				String strCutterPaperW = new String(System.Text.Encoding.GetEncoding(strEncordingType).GetString( objTempStruct.GetRecvData()).ToCharArray(), 0, objTempStruct.GetRecvByte() - iTermStrSize);
			}
			catch (Exception){}
			// The paper size is fixed at 5800 whatever the cutter width reply holds. The reply is
			// decoded but not used.
			m_iDeviceRecPaperSize = PAPER_58MM;

			//Printer ID
            objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2", 1074200586, m_objPortControl);

			int iRecvByte = objTempStruct.GetRecvByte();
			byte[] RecvData = objTempStruct.GetRecvData();

			// The type ID is set only from an exact 4-byte reply, read as little-endian on any
			// host.
			if(iRecvByte == 4)
			{
				byte[] byTmpData = new byte[iRecvByte];
                Array.Copy(RecvData, 0, byTmpData, 0, iRecvByte);
				if(!BitConverter.IsLittleEndian)
				{
					Array.Reverse(byTmpData);
				}
				m_iTypeID = BitConverter.ToInt32(byTmpData, 0);
			}
			
			//Manufacturer name
            objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.66", 1074200587, m_objPortControl);
			try
			{
				String strTmpManufacturerName = System.Text.Encoding.GetEncoding(strEncordingType).GetString(objTempStruct.GetRecvData(), 0, objTempStruct.GetRecvByte() - iTermStrSize);
				if(strTmpManufacturerName.Length >= 1)
				{
					m_strManufacturerName = strTmpManufacturerName;
					m_bFirstInitialized = true;
				}
			}
			catch (Exception){}

			//Serial No.
            objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.68", 1074200587, m_objPortControl);
			try
			{
				String strTmpSerialNo = System.Text.Encoding.GetEncoding(strEncordingType).GetString(objTempStruct.GetRecvData(), 0, objTempStruct.GetRecvByte() - iTermStrSize);
				if(strTmpSerialNo.Length >= 1)
				{
					m_strSerialNo = strTmpSerialNo;
				}
			}
			catch (Exception){}

			// When detail information is requested, firmware version and model name are not read
			// here.
			if (m_bCheckDetailInfo == false)
			{
				//Version
				objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.65", 1074200587, m_objPortControl);
				try
				{
					String strTmpFirmVersion = System.Text.Encoding.GetEncoding(strEncordingType).GetString(objTempStruct.GetRecvData(), 0, objTempStruct.GetRecvByte() - iTermStrSize);
					if(strTmpFirmVersion.Length >= 1)
					{
						m_strFirmVersion = strTmpFirmVersion;
					}
				}
				catch (Exception){}

				//Model Name
                objTempStruct = GetPHInfomation.GetDeviceInformation("TM.PrinterID.67", 1074200587, m_objPortControl);
				try
				{
					String strTmpDeviceName = System.Text.Encoding.GetEncoding(strEncordingType).GetString(objTempStruct.GetRecvData(), 0, objTempStruct.GetRecvByte() - iTermStrSize);
						
					if(strTmpDeviceName.Length >= 1)
					{
						m_strDeviceName = strTmpDeviceName;
					}
				}
				catch (Exception){}
			}
		}
	}
	
}
