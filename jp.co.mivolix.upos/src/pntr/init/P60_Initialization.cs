// The unversioned core's printer start-up base is not in yet (see README): core v1_14_0001T1's.
using AbstractPrinterInitialization = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.AbstractPrinterInitialization;
using Verifiability = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.Verifiability;
using Microsoft.PointOfService;
using System;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.uposcommon;
using System.IO;

namespace jp.co.mivolix.upos.pntr.init
{
	/// <summary>
	/// This is assistant respectively concrete class which carries out right initialization now.
	/// </summary>
	/// <remarks>
	/// This is setting down of a USB port default value etc.
	/// </remarks>
	public class P60_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public P60_Initialization()
			: base()
		{
		}
		/// <summary>
		/// Set original support function
		/// </summary>
		/// <param name="iPortType">port type</param>
		/// <remarks>
		/// 
		/// </remarks>
		protected override void InitializeObject(int iPortType)
		{
			// Support general information
			m_iOtherFunction |= 0x00080000;
			// Each OR sets one support bit in the function mask; the bit at 0x00002000 is cleared
			// again below for some port types.
			m_iOtherFunction |= 0x00200000;
			m_iOtherFunction |= 0x00002000;
			m_iOtherFunction |= 0x00400000;
			m_iOtherFunction |= 0x02000000;

			// The paper size default value of recept
			m_iDeviceRecPaperSize = 0;

            // The last byte 0xff enables every status group in the automatic status command.
            m_abyASBCommand = new byte[] { 0x1d, (byte)'a', 0xff };
			m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x20, 0x21 };
			m_abyDLEEOTSupportFunction = new byte[][] { 
				new byte[] { 0x01 },
				new byte[] { 0x02 },
				new byte[] { 0x03 },
				new byte[] { 0x04 }
			};

			// GetMemSWSetting command
			m_abyGetMemSWCommand = new byte[] { 0x1d, (byte)'(', (byte)'E', 0x02, 0x00, 0x04, 0x00 };
			m_abyMemSWSupportNo = new byte[] { 0x08 };

			// 7th unit memorize switch
			m_abyMemorySwitch[7][7] = (byte)'1';

			m_abyGetKeyCodeCommand = new byte[] { 0x1d, (byte)'(', (byte)'L', 0x04, 0x00, 0x30, 0x40, 0x4b, 0x43 };

			// Port types 1, 3 and 5 send 0 as the last byte of the offline response setting and
			// lose the 0x00002000 function bit; every other port type sends 1.
			switch (iPortType)
			{
				case 1:
				case 3:
				case 5:
					m_abyOfflineResponseSetting = new byte[] { 0x1d, (byte)'(', (byte)'H', 0x03, 0x00, 0x31, 0x30, 0x00 };

					m_iOtherFunction &= ~0x00002000;
					break;
				default:
					m_abyOfflineResponseSetting = new byte[] { 0x1d, (byte)'(', (byte)'H', 0x03, 0x00, 0x31, 0x30, 0x01 };
					break;
			}


		}

		/// <summary>
		/// Save "permanence" setting facility during unexpected accident.
		/// </summary>
		/// <param name="iSetting">permanence setting facility</param>
		/// <remarks>
		/// 
		/// </remarks>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = iSetting;
		}

		/// <summary>
		/// Method CheckDetailInformation.
		/// </summary>
		/// <param name="bFlag">print now or not</param>
		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);

			if (bFlag)
			{
				// When bFlag is true, five extra function codes are reported; otherwise the base
				// list of four is restored.
				m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x20, 0x21,
                    0x41, 0x42, 0x43, 0x44, 0x45
                };
			}
			else
			{
				m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x20, 0x21 };
			}
		}

		/// <summary>
		/// Device status check
		/// </summary>
		/// <remarks>
		///
		/// </remarks>
		protected override void CheckUserSetting()
		{
			byte[] abyCommand;
			// A check paper size of recipt
			if (m_iDeviceRecPaperSize == 0)
			{
				// The lock keeps the send, the wait and the read of m_abyResponseData together, so
				// another request cannot overwrite the response in between.
				lock (m_lockResponse)
				{
					abyCommand = new byte[] { 0x1d, (byte)'(', (byte)'E', 0x02, 0x00, 0x06, 0x03 };

					// wait mode sets up
					SetWaitResponceMode(7);
					OutputData(abyCommand, true);
					WaitResponse(7, m_lTimeout);

					// Byte 4 is read below, so at least 5 bytes are required; the wait mode is
					// cleared before throwing.
					if ((m_abyResponseData == null) || (m_abyResponseData.Length < 5))
					{
						ResetWaitResponceMode();
						throw new PosControlException("PrinterUserSetting Send", ErrorCode.Failure, 0);
					}

					// A response of 0x32 gives 5800 and 0x33 gives 6000; any other value falls
					// back to 5800.
					switch (m_abyResponseData[4])
					{
						case 0x32:
							m_iDeviceRecPaperSize = 5800;
							break;
						case 0x33:
							m_iDeviceRecPaperSize = 6000;
							break;
						default:
							m_iDeviceRecPaperSize = 5800;
							break;
					}

				}
			}

			// A check auto power off time of model
			if (m_iDeviceAutoPowerOff == int.MinValue)
			{
				lock (m_lockResponse)
				{
					abyCommand = new byte[] { 0x1d, (byte)'(', (byte)'E', 0x02, 0x00, 0x06, 0x74 };

					SetWaitResponceMode(7);
					OutputData(abyCommand, true);
					WaitResponse(7, m_lTimeout);

					if ((m_abyResponseData == null) || (m_abyResponseData.Length < 8))
					{
						ResetWaitResponceMode();
						throw new PosControlException("PrinterUserSetting Send", ErrorCode.Failure, 0);
					}

					// The response is read as ASCII digits from offset 6 to the end, then trimmed
					// and parsed; a value that is not a number makes int.Parse throw.
					char[] achReceiveD = new char[m_abyResponseData.Length];
					m_abyResponseData.CopyTo(achReceiveD, 0);
					string strTimeOut = new String(achReceiveD, 6, m_abyResponseData.Length - 6);
					m_iDeviceAutoPowerOff = int.Parse(strTimeOut.Trim());
				}
			}
		}

		/// <summary>
		/// Method CheckMachineJudge.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		protected override void CheckMIVOLIXDevice()
		{
			base.CheckMIVOLIXDevice();

			// authenticity data generates
			Verifiability objVerifiability = new Verifiability();

			// Dividing Ticks by 10000 gives milliseconds for the seed.
			Random objSeed = new Random((int)(DateTime.Now.Ticks / 10000)); // seed appearance

			// The mask clears bit 7 of each byte, which keeps both bytes at 0x7f or lower.
			int iRandomData = objSeed.Next() & 0x7f7f;
			int iVerifyValue1 = (iRandomData & 0x00ff);
			// The low byte is shifted right by 8, so this value is always 0.
			int iVerifyValue2 = iVerifyValue1 >> 8;

			// generation writing out data
			byte[] abyGetVerifiability = objVerifiability.GetVerifiabilityCommand(
				0x30, iVerifyValue1, iVerifyValue2);

			// read to 4bit data by send
			lock (m_lockResponse)
			{

				// wait mode SendRequestReceivePrinterStatus
				SetWaitResponceMode(4);

				OutputData(abyGetVerifiability, true);

				WaitResponse(4, m_lTimeout);

				// At least 20 bytes are needed, because 16 characters are taken starting at offset
				// 3.
				if (m_abyResponseData == null || m_abyResponseData.Length < 20)
					// no correct data, and timeout
				{
					// reset wait mode SendRequestReceivePrinterStatus
					ResetWaitResponceMode();

					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
						ErrorCode.NoHardware, 1001);

				}
				else
				{
					char[] achReceiveD = new char[m_abyResponseData.Length];
					m_abyResponseData.CopyTo(achReceiveD, 0);
					// The 16 characters from offset 3 are checked against the pattern built from
					// iVerifyValue1.
					string strVerifyData = new String(achReceiveD, 3, 16);

					if (!objVerifiability.CheckPattern(1, iVerifyValue1, strVerifyData))
					{
						throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
							ErrorCode.NoHardware, 1001);
					}
				}
			}
		}

		/// <summary>
		/// Device status state acquisition
		/// </summary>
		/// <param name="bFullCheck">the full check necessity</param>
		/// <remarks>
		/// This is acquisition processing of device status.
		/// </remarks>
		protected override void GetPrinterStatus(bool bFullCheck)
		{
			base.GetPrinterStatus(bFullCheck);

			// The battery is queried only on a full check.
			if (bFullCheck)
			{
				GetBatteryStatus();
			}
		}

		/// <summary>
		/// Method GetBatteryStatus.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		protected virtual void GetBatteryStatus()
		{
			byte[] abyGetBatteryStatus = {
                0x10,0x14,0x07,0x05	// battery status
            };

			lock (m_lockResponse)
			{

				// wait mode sets up
				SetWaitResponceMode(12);
				OutputData(abyGetBatteryStatus, true);
				WaitResponse(12, m_lTimeout);

				// The response needs at least 5 bytes; its content is not read here.
				if ((m_abyResponseData == null) || (m_abyResponseData.Length < 5))
				{
					// reset the wait mode
					ResetWaitResponceMode();

					throw new PosControlException("getBatteryStatus Res",
						ErrorCode.Failure, 0);
				}
			}
		}

		/// <summary>
		/// To make Memory switch setting command
		/// </summary>
		/// <returns>Memory switch setting command by the printer</returns>
		/// <remarks>
		/// 
		/// </remarks>
		protected override byte[] CreateMemorySwitchCommand()
		{
			// check the handle and modify memory switch script
			if (m_iDefaultMemSwitch == 1)
			{
				// When m_iDefaultMemSwitch is 1, all of unit 7 is overwritten before the base
				// class builds the command.
				m_abyMemorySwitch[7] = new byte[] { 0x32, 0x32, 0x32, 0x31, 0x31, 0x31, 0x31, 0x31 };
			}

			// send command to device by com handle, usb handel or network handle
			byte[] abyMemorySwitchCommand = base.CreateMemorySwitchCommand();

			// If setting 1 was requested but the base class built an empty command, this is
			// reported as unsupported.
			if (m_iDefaultMemSwitch == 1 && abyMemorySwitchCommand.Length == 0)
			{
				throw new PosControlException("The setting is not supported.",
									ErrorCode.Failure, 0);
			}

			return abyMemorySwitchCommand;
		}

		/// <summary>
		/// Method CreateOtherUserSettingCommand.
		/// </summary>
		/// <returns>Other User Setting</returns>
		/// <remarks>
		/// 
		/// </remarks>
		protected override byte[] CreateOtherUserSettingCommand()
		{
			MemoryStream objStream = new MemoryStream();
			byte[] abyDestBuffer = new byte[] { 0x1d, (byte)'(', (byte)'E', 0x00, 0x00, 0x05 };
			// A: initialization data length

			byte[] abyPrintPaperCom = new byte[0];
            byte[] abyAutoPowerOffSetCom = new byte[0];

			// A size of -1 means not configured. A command is built only when the configured size
			// differs from the device's current size.
			if ((m_iDeviceRecPaperSize != m_iReceiptPaperSize) && (m_iReceiptPaperSize != -1))
			{
				// Receipt
				abyPrintPaperCom = new byte[3];
				abyPrintPaperCom[0] = 0x03;
				switch (m_iReceiptPaperSize)
				{
                    case 5800:
                        abyPrintPaperCom[1] = 0x02;
						break;
                    case 6000:
                        abyPrintPaperCom[1] = 0x03;
						break;
					default:
                        abyPrintPaperCom[1] = 0x02;
						break;
				}
			}

			if (m_iDeviceAutoPowerOff != m_iAutoPowerOff && m_iAutoPowerOff != -1)
			{
				// AutoPowerOff
                abyAutoPowerOffSetCom = new byte[3];
                abyAutoPowerOffSetCom[0] = 0x74;
                // The timeout is sent low byte first. For example, 600 (0x0258) is sent as 0x58
                // then 0x02.
                abyAutoPowerOffSetCom[1] = (byte)((m_iAutoPowerOff & 0x00ff));
				abyAutoPowerOffSetCom[2] = (byte)((m_iAutoPowerOff & 0xff00) >> 8);
			}
            
            // when the other user setting exists
			if (abyPrintPaperCom.Length != 0 || abyAutoPowerOffSetCom.Length != 0)
			{
				try
				{
                    // The length byte counts the sub-commands plus the function byte. For paper
                    // only, it is 3 + 0 + 1 = 4.
                    abyDestBuffer[3] = (byte)(abyPrintPaperCom.Length + 
                        abyAutoPowerOffSetCom.Length + 1);				// B: COMMAND SETTING

					byte[] abyTempBuf0 = abyDestBuffer;
					objStream.Write(abyTempBuf0, 0, abyTempBuf0.Length);

					byte[] abyTempBuf1 = abyPrintPaperCom;
					objStream.Write(abyTempBuf1, 0, abyTempBuf1.Length);

                    byte[] abyTempBuf2 = abyAutoPowerOffSetCom;
                    objStream.Write(abyTempBuf2, 0, abyTempBuf2.Length);
				}
				catch (IOException)
				{
				}
			}

			// When no setting changed, the stream is empty and an empty array is returned.
			return objStream.ToArray();
		}

		/// <summary>
		/// Check the device is supported and decide device setting.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		protected override void DecidePrinterSetting()
		{
			// The cached device values are updated to the configured ones so the next comparison
			// does not send the same setting again.
			if (m_iReceiptPaperSize != -1)
			{
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}

			if (m_iAutoPowerOff != -1)
			{
				m_iDeviceAutoPowerOff = m_iAutoPowerOff;
			}
		}

		/// <summary>
		/// Method InitializeASBInformation.
		/// </summary>
		/// <exception cref="Microsoft.PointOfService.PosControlException">
		/// for more information
		/// </exception> 
		/// <remarks>Initialize information of ASB.</remarks>
		protected override void InitializeASBInformation()
		{
			try
			{
				// The base values are set first; the calls below then override the offline, cover,
				// paper and error bits for this printer.
				base.InitializeASBInformation();

				// Set original ASB information.
				this.m_PrinterStateCapStruct.SetASB_Offline(0x08000000); // Offline status
				this.m_PrinterStateCapStruct.SetASB_Cover(0x20000000); // Cover open/close
				this.m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000); // Paper feed in buzzer
				this.m_PrinterStateCapStruct.SetASB_WaitOnline(0x00010000); // Wait status
				this.m_PrinterStateCapStruct.SetASB_FeedButton(0x00020000); // Feed button
				this.m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000); // Mechanical error
				this.m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000); // Auto cutter error
				this.m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000); // Unrecover error
				this.m_PrinterStateCapStruct.SetASB_Automatically(0x00400000); // Auto recover error
				this.m_PrinterStateCapStruct.SetASB_RecNearEnd(0x00000200);    // Receipt near end
				this.m_PrinterStateCapStruct.SetASB_RecEnd(0x00000800);      // Receitp end
			}
			catch (IllegalParameterException)
			{
				// Paremeter error occurring. State of being supported will be kept.
				// Parse error follows notification of a device.
				// Database element can be edited and it is expected that it is paremeter error.
			}
		}
	}
}
