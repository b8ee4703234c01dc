using System;
using System.IO;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.T81II.pntr.init
{
	// 
	/// <summary>
	/// This class is a subordinate class of <c>PrinterInitializer</c>.
	/// This is specialized for initialization processing of T88II printer.
	/// </summary>
	/// 
	public class T88II_Initialization : AbstractPrinterInitialization
	{
		protected int m_iSetPowerReporting = -1;

		// 
		/// <summary>
		/// Constructor (This method doen't do anything)
		/// </summary>
		///
		public T88II_Initialization() 
		{
		}
		
		///
		/// <summary>
		/// Common data beyond model and etc is initialized.
		/// </summary>
		/// <remarks>Initializes member variables.</remarks>		
		/// 
		protected override void InitializeObject(int iPortType)
		{
			// Function bits are turned on here. Port types 1, 3 and 5 and older firmware clear
			// some of them again later.
			m_iOtherFunction |= 0x00080000;
			m_iOtherFunction |= 0x00100000;
			m_iOtherFunction |= 0x00200000;
			m_iOtherFunction |= 0x00002000;
			m_iOtherFunction |= 0x00004000;
			m_iOtherFunction |= 0x00400000;
		
			// G! Parameter
			m_abyGSISupportFunction = new byte[]{1, 2, 3, 69, 112, 113};
			
			// DLE EOT Command acquisition level
			m_abyDLEEOTSupportFunction = new byte[][]{new byte[]{1}, new byte[]{2}, new byte[]{3}, new byte[]{4}};
			
			// cutter setting
			m_abySettingCommand = new byte[][]{new byte[]{0x1d,0x50,0xb4,0xb4,0x1b,0x63,0x33,0x00,0x1b,0x63,0x34,0x00}};
			
			// Paper width setting
			m_iDeviceRecPaperSize = 0;
			
			// Offline setting for TmNetwork/TmSmartPrint
			switch (iPortType) 
			{
				// On these port types the offline command is sent with its last byte set to 0x00
				// instead of 0x01, and bits 0x2000 and 0x4000 are cleared.
				case 1:
				case 3:
				case 5:
					// Does not send error cancellation (accompanying to AUTOMATIC_RECOVER), offline setting command
					m_abyOfflineResponseSetting = new byte[]{0x1d,0x28,0x48,0x03,0x00,0x31,0x30,0x00, 0x1d,0x28,0x4a,0x02,0x00,0x01,0x00, 0x1d,0x28,0x4a,0x02,0x00,0x02,0x00};
					m_iOtherFunction &= (~ 0x00002000);
					m_iOtherFunction &= (~ 0x00004000);
					break;
				default:
					// Error cancellation (accompanying to AUTOMATIC_RECOVER), offline setting command
					m_abyOfflineResponseSetting = new byte[]{0x1d,0x28,0x48,0x03,0x00,0x31,0x30,0x01, 0x1d,0x28,0x4a,0x02,0x00,0x01,0x01, 0x1d,0x28,0x4a,0x02,0x00,0x02,0x01};
					break;
			}
			
			// A value of 1 means power-on reporting should be turned on. -1 means nothing needs to
			// be written.
			m_iSetPowerReporting = 1;
		}

		///
		/// <summary>
		/// Memory switch setting value
		/// </summary>
		/// <param name="iSetting"> 0: default data, -1: currently set value </param>
		///
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = 0;		// Always set 0;
		}

		///
		/// <summary>
		/// This method checks if the model supports information of detailed specification (Model Name, Firm Version, Language, Mode).
		/// </summary>
		/// <param name = "bFlag"> True : This model supports information of detailed specification.<BR/>
		///                      False : This model doesn't support information of detailed specification. </param>
		/// 
		public override void CheckDetailInformation(bool bFlag) 
		{
			base.CheckDetailInformation(bFlag);
			if (bFlag) 
			{
				m_abyGSISupportFunction = new byte[]{1, 2, 3, 65, 66, 67, 68, 69, 112, 113};
			} 
			else 
			{
				m_abyGSISupportFunction = new byte[]{1, 2, 3, 69, 112, 113};
			}
		}

		///
		/// <summary>
		/// This method analyze firmware.
		/// </summary>
		///
		protected override void AnalyzeFirmwareVersionByID()
		{

			// In printer using firmware of H7 or earlier, operation is impossible in error automatic recovery function.
			//(Because certain panel status is not reported.)
			if (m_iFirmID < 68)
			{
				m_iOtherFunction &= (~0x00080000);
				m_iOtherFunction &= (~0x00200000);
				m_iOtherFunction &= (~0x00002000);
				m_iOtherFunction &= (~0x00004000);
				// Offline setting is deleted.
				m_abyOfflineResponseSetting = new byte[0];

				m_iSetPowerReporting = -1;

				// Bit 0x400000 is also cleared, but only when the port type is 0.
				if (m_iPortType == 0)
				{
					m_iOtherFunction &= (~0x00400000);
				}
			}

			// In printer using firmware of F7 or earlier, paper width is set as 80 mm.
			if (m_iFirmID < 43)
			{
				m_iDeviceRecPaperSize = 8000;
			}
		}

		///
		/// <summary>
		/// Checks response type of GS(G function type of command.
		/// </summary>
		/// <param name="iFunctionType">
		/// G function type
		/// </param>
		/// <returns>
		/// &gt;= 0 : Response data length (5 is returned if response data length is not fixed.
		/// -1 : No response
		/// </returns>
		///
		protected override int CheckPrinterFuncResType(int iFunctionType)
		{
			int iResLength = -1;
			switch (iFunctionType)
			{
				case 112:	// Function information
					iResLength = 8;
					break;
				case 113:
					// Function 113 is queried only while power reporting still needs a decision.
					// Otherwise -1 tells the caller there is no response to expect.
					if (m_iSetPowerReporting != -1)
					{
						iResLength = 8;
					}
					break;
				default:
					iResLength = base.CheckPrinterFuncResType(iFunctionType);
					break;
			}

			return iResLength;
		}


		///
		/// <summary>
		/// Checks response of GS(.
		/// </summary>
		/// <param name="iFunctionType">
		/// G function type
		/// </param>
		/// <param name="abyData">
		/// Response data
		/// </param>
		/// <exception cref="PosControlException">
		/// <c>FAILURE</c> Can't get DeviceSetting value
		/// <c>TIMEOUT</c> A configuration item that cannot be checked within the given time.
		/// </exception>
		///
		protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try
			{
				switch (iFunctionType)
				{
					case 112:	// Function information
						// Byte 1 is ASCII '1' for 58 mm paper. That single character is stored
						// back to PortHandler so that later reads can reuse it.
						if (abyData[1] == '1')
						{
							m_iDeviceRecPaperSize = 5800;
						}
						else
						{
							m_iDeviceRecPaperSize = 8000;
						}
						GetPHInfomation.SetDeviceInformation("TM.PrinterID.112", new String(Encoding.UTF8.GetChars(abyData), 1, 1), 
							0x6007000F, m_objPortControl);
						break;
					case 113:	// Automatic status report
						// When the device already reports the wanted state, the flag is set to -1
						// so UpdateFactorySetting skips writing it.
						if (abyData[1] == '1')
						{
							if (m_iSetPowerReporting == 1)
							{
								// It is finished to print with "ON".
								m_iSetPowerReporting = -1;
							}
						}
						else
						{
							if (m_iSetPowerReporting == 0)
							{
								// It is finished to print with "OFF".
								m_iSetPowerReporting = -1;
							}
						}
						break;
					default:
						base.AnalyzePrinterFunction(iFunctionType, abyData);
						break;
				}
			}
			catch (PosControlException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				// Any other error, such as a reply too short for the index read, is reported as a
				// device failure.
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}

		///
		/// <summary>
		/// Writes the settings to the device and waits for the device reset.
		/// </summary>
		///
		protected override void UpdateFactorySetting()
		{
			// Nothing is written when neither power reporting nor the receipt width needs to
			// change. This matters because the write resets the device.
			if ((m_iSetPowerReporting == -1) && (m_iReceiptPaperSize == -1))
			{
				return;	
			}

			// In the case of the different value, it is set.
			// Electrical power abnormality status notification is set.
			byte[] byTmpData = new byte[]{0x1c, 0x7c, 0x7f, (byte)m_iDeviceID, 0x01, 0xfe, 0x80, 0, 0};

			// Automatic status notification, receipt printed width, cut sheet feed stop function are set.
			byte[] byTmpData2 = new byte[] {0x1d, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42};
			if (m_iSetPowerReporting == 0)
			{
				// 0x40 replaces 0x42 as the last byte to turn power-on reporting off. The 58 mm
				// bit is ORed in afterwards, so it survives.
				byTmpData2[byTmpData2.Length - 1] = 0x40;	// Off turning ON of Power supply
			}
			int iPaperSize = m_iReceiptPaperSize;
			if (m_iReceiptPaperSize == -1)
			{
				// With no width requested, the device's current width is written back so that
				// other settings can change without changing the width.
				iPaperSize = m_iDeviceRecPaperSize;
			}
			if (iPaperSize == 5800)
			{
				// For 58 mm the low bit is set, so 0x42 becomes 0x43, or 0x40 becomes 0x41.
				byTmpData2[byTmpData2.Length - 1] |= 0x01;
			}

			// Real time status function is set.
			byte[] byTmpData1 = new byte[]{0x1c, 0x7c, 0x7f, (byte)m_iDeviceID, 0x02, 0xfd, 0x01, 0, 0};

			lock (m_lockResponse)
			{
				MemoryStream ms = new MemoryStream();
				try
				{
					byte[] byCommonCmd = byTmpData;
					ms.Write(byCommonCmd, 0, byCommonCmd.Length);
					byCommonCmd = byTmpData2;
					ms.Write(byCommonCmd, 0, byCommonCmd.Length);
					byCommonCmd = byTmpData1;
					ms.Write(byCommonCmd, 0, byCommonCmd.Length);
				}
				catch (IOException)
				{
				}
				// The offline timer and the waiting flag are set before the output, so the reset
				// the write causes is awaited as expected.
				m_lOfflineTime = 0;
				m_bWaitingOnline = true;
				OutputData(ms.ToArray(), true);
				WaitDeviceReset();
			}
			// This is cleared after the write so that a later initialization does not write it
			// again.
			m_iSetPowerReporting = -1;
		}

		///
		/// <summary>
		/// Necessary data is decided.
		/// </summary>
		///
		protected override void DecidePrinterSetting() 
		{
			if (m_iReceiptPaperSize != -1) 
			{
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
		}

        ///
        /// <summary>
        /// Creates ASB Info
        /// </summary>
        ///
        protected override void InitializeASBInformation()
        {
            try
            {
                base.InitializeASBInformation();

                // Notification online  
                m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
                // Cover open 
                m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
                // Cut sheet feed stop 
                m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
                // Fail of automatic cutter detect
                m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);
                // Failure
                m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);
                // Automatic status notification.
                m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
                // Near end
                m_PrinterStateCapStruct.SetASB_RecNearEnd(0x00000200);
                // Paper end 
                m_PrinterStateCapStruct.SetASB_RecEnd(0x00000800);
            }
            catch (IllegalParameterException)
            {
                // If the base class rejects a parameter, the remaining masks are not set.
                return;
            }
        }

    }
}
