using System;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	
	/// <summary>It is the initialization class which corresponds to T70: It is an initialization class corresponding to T70</summary>
	public class T70_Initialization:AbstractPrinterInitialization
{
		/// <summary> Sets the default memory switch setting. </summary>
		/// <param name="iDefaultMemSwitch"> Default memory switch</param>
		protected override void SetMemorySwitchSetting(int iDefaultMemSwitch)
		{
			// The argument is ignored; this model always starts from a zero default memory switch.
			m_iDefaultMemSwitch = 0;
		}
		
		/// <summary> Response window Setting state </summary>
		protected int m_iSetPowerReporting = - 1;
		
		/// <summary> A constructor. </summary>
		public T70_Initialization()
		{
		}
		
		/// <summary> To do the initialization which depends on the model. </summary>
		/// <param name="iPortType"> PortType</param>
		protected override void  InitializeObject(int iPortType)
		{
			// Each bit switches on one optional model function; the port-type switch below may
			// clear two of them again.
			m_iOtherFunction |= 0x00080000;
			m_iOtherFunction |= 0x00100000;
			m_iOtherFunction |= 0x00200000;
			m_iOtherFunction |= 0x00002000;
			m_iOtherFunction |= 0x00004000;
			m_iOtherFunction |= 0x00400000;
			
			// Function types queried for this model; 0x6e and 0x71 are answered by
			// CheckPrinterFuncResType and AnalyzePrinterFunction below.
			m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x45, 0x6e, 0x71};
			m_abyGetKeyCodeCommand = new byte[]{0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43};
			
			m_abyDLEEOTSupportFunction = new byte[4][];
			m_abyDLEEOTSupportFunction[0] = new byte[]{0x01};
			m_abyDLEEOTSupportFunction[1] = new byte[]{0x02};
			m_abyDLEEOTSupportFunction[2] = new byte[]{0x03};
			m_abyDLEEOTSupportFunction[3] = new byte[]{0x04};
			
			// Specify the initial setting command.	
			m_abySettingCommand = new byte[3][];
			// AnalyzeLanguage replaces this whole set when the device language type is 2, so keep
			// both copies the same length and order.
			m_abySettingCommand[0] = new byte[]{0x1D, 0x50, 0xB4, 0xB4};
			m_abySettingCommand[1] = new byte[]{0x1B, 0x63, 0x33, 0x00};
			m_abySettingCommand[2] = new byte[]{0x1B, 0x63, 0x34, 0x00};
			
			// Zero means the receipt paper size is not yet known; CheckPrinterFuncResType only
			// queries 0x6e while it stays zero.
			m_iDeviceRecPaperSize = 0;
			
			// Port types 1, 3 and 5 get the zero-valued response setting and lose the two
			// window-state function bits; every other port type keeps them.
			switch (iPortType)
			{
				
				case 1: 
				case 3: 
				case 5: 
					m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00};
					// Set the processing of Response/Window setting state to that by default.
					m_iOtherFunction &= ~0x00002000;
					m_iOtherFunction &= ~0x00004000;
					break;
				
				default: 
					m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01};
					break;
			}
			
			// Non-negative means the response window state still has to be checked;
			// AnalyzePrinterFunction sets it to -1 once the device already matches.
			m_iSetPowerReporting = 1;
		}
		
		/// <summary> Common part of initialization. </summary>
		protected override void  InitializeCommon()
		{
			// Get the Port Initialize Structure.
			m_objPortControl.GetPortInitStruct();

			// Acquires device information.
			GetDeviceInformation();
			
			// Reset the printer (PrinterControl)
			ResetPrinter();
			
			// Get printer status.(except online/offline)
			GetPrinterStatus(false);
			
			// Check whether device is usable in the PCS mode. + Initializes the OFFLINE response configuration status
			CheckMIVOLIXDeviceForPCS();
			
			// Check the function.
			CheckPrinterFunction();
			
			// Check the setting.
			CheckPrinterSetting();
			
			// Update the setting.
			UpdatePrinterSetting();
			
			// Decide the setting
			DecidePrinterSetting();
			
			// Get printer status.(only online/offline)
			GetPrinterStatus(true);
		}

        /// <summary>Whether to get Detail information. Detail information = whether to get information about receipt paper width.</summary>
        /// <param name="bFlag">true == get it, false == don't get it.</param>
        public override void CheckDetailInformation(bool bFlag)
        {
            base.CheckDetailInformation(bFlag);
            
            if (bFlag == true)
            {
                // With detail information on, four extra function types are queried ahead of 0x45;
                // the order must match what the base class expects.
                m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45, 0x6e, 0x71};
            }
            else
            {
                m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x45, 0x6e, 0x71};
            }
        }

		/// <summary> Analyze language </summary>
		protected override void  AnalyzeLanguage(System.String strLanguage)
		{
			base.AnalyzeLanguage(strLanguage);
            if(m_iDeviceLanguageType == 2)
            {
                m_abySettingCommand = new byte[3][];
                m_abySettingCommand[0] = new byte[] {0x1D, 0x50, 0xCB, 0xCB};
                m_abySettingCommand[1] = new byte[] {0x1B, 0x63, 0x33, 0x00};
                m_abySettingCommand[2] = new byte[] {0x1B, 0x63, 0x34, 0x00};
            }
        }

		/// <summary> Analyzing FirmWare version </summary>
		protected override void  AnalyzeFirmwareVersionByID()
		{
			// Nothing is done.
		}
		
		/// <summary> Input is the check for the person of MIVOLIX. </summary>
		protected override void  CheckMIVOLIXDevice()
		{
			base.CheckMIVOLIXDevice();
			
			Verifiability objVeri = new Verifiability();
			
			// A random number is formed.
			System.Random rand = new System.Random((int) (DateTime.Now.Ticks / 10000));
			// The second mask keeps only the low byte, so iSeedHigh is always 0.
			int iSeed = rand.Next() & 0x00007F7F;
			iSeed &= 0x000000FF;
			int iSeedHigh = iSeed >> 8;
			
			byte[] abyCommand = objVeri.GetVerifiabilityCommand(0x31, iSeed, iSeedHigh);
			
			System.Object lockResponse;
			// Held across send and wait so no other response can overwrite m_abyResponseData in
			// between.
			System.Threading.Monitor.Enter(lockResponse = m_lockResponse);
			try
			{
				try
				{
					SetWaitResponceMode(10);
					OutputData(abyCommand, true);
					WaitResponse(10, m_lTimeout);
				}
				catch (PosControlException e)
				{
					// The wait mode must be cleared before rethrowing, or later output would still
					// wait for this reply.
					ResetWaitResponceMode();
					throw e;
				}
				// At least 20 bytes are needed because 16 characters are read starting at offset
				// 3.
				if (m_abyResponseData == null || m_abyResponseData.Length < 20)
				{
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}
				// Each byte is widened to one char, so the 16 response bytes become a 16-character
				// string.
				char[] abycheck = new char[m_abyResponseData.Length];
				m_abyResponseData.CopyTo(abycheck, 0);
				System.String strResponse = new System.String(abycheck, 3, 16);
				if (!objVeri.CheckPattern(1, iSeed, strResponse))
				{
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(lockResponse);
			}
		}
		
		/// <summary> Check whether the device is usable in the PCS mode.</summary>
		protected override void  CheckMIVOLIXDeviceForPCS()
		{
			// When the device check is off, the information block is neither read nor written.
			if (!m_bCheckMIVOLIXDevice)
			{
				// PCS mode = Don't check. (Performed in the UPOS mode)
				return ;
			}
			
			int iInformation = 0;
			byte[] abyWriteBuf = null;
			
			// Acquire initialization information.
			PortHandlerIOStruct tagInformation = GetPHInfomation.GetDeviceInformation("", 0x40040002, m_objPortControl);
			// Only an exact 4-byte reply is used; any other length leaves iInformation at 0 and
			// nothing is done.
			int iResCnt = tagInformation.GetRecvByte();
			byte[] abyResData = tagInformation.GetRecvData();
			
			// Set the data is acquired, set the value.
			if (iResCnt == 4)
			{
				byte[] tmpBuf = new byte[iResCnt];
				Array.Copy(abyResData, 0, tmpBuf, 0, iResCnt);
				// The reply is treated as little-endian, so it is reversed on big-endian hosts
				// before conversion.
				if (!BitConverter.IsLittleEndian)
				{
					Array.Reverse(tmpBuf);
				}
				iInformation = BitConverter.ToInt32(tmpBuf, 0);
			}
			
			switch (iInformation)
			{
				
				case 0: 
					/* DN */
					break;
				
				case 1: 
					/* NotMIVOLIX */
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				
				// Cases 2 and 3 both fall through to the full check.
				case 2: 
					/* MIVOLIX */
				case 3: 
					/* Unknown */
					try
					{
						// Continuing the wrap-up.
						CheckMIVOLIXDevice();

                        // Set a value in return for the DLEENQ command for acquiring a flag of the state of the Response window setting state.
						abyWriteBuf = new byte[]{0x00, 0x00, 0x00, 0x00};
					}
					catch (PosControlException exception)
					{
						// A 1 is recorded on failure before the exception goes on; the finally
						// block writes whichever buffer was set.
						abyWriteBuf = new byte[]{(0x01), 0x00, 0x00, 0x00};
						throw exception;
					}
					finally
					{
						GetPHInfomation.SetDeviceInformation("", abyWriteBuf, 0x60040002, m_objPortControl);
					}
					break;
			}
		}
		
		/// <summary> Check of the function specifications  by the functional types</summary>
		/// <param name="iFunctionType">Function type
		/// </param>
		/// <returns> Response type
		/// </returns>
		protected override int CheckPrinterFuncResType(int iFunctionType)
		{
			int iResType = - 1;
			switch (iFunctionType)
			{
				case 0x6e: 
					// Paper size is queried only while still unknown; -1 tells the caller to skip
					// the query.
					if (m_iDeviceRecPaperSize == 0)
					{
						iResType = 6;
					}
					break;
				
				case 0x71: /* Response-Not setup Window of the state. */
					if (m_iSetPowerReporting != - 1)
					{
                        iResType = 8;
					}
					break;
				
				default: 
					iResType = base.CheckPrinterFuncResType(iFunctionType);
					break;
				
			}
			return iResType;
		}
		
		/// <summary> Analysis of the function specifications  by the functional types</summary>
		/// <param name="iFunctionType">Function type
		/// </param>
		/// <param name="abyData">Response data
		/// </param>
		protected override void  AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try
			{
                switch (iFunctionType)
                {
                    //  RP Type
                    case 0x6e:
                        // Setting of the receipt paper size.
                        if ((abyData[2] & 0x01) == 1)
                        {
                            m_iDeviceRecPaperSize = 5800;
                        }
                        else
                        {
                            m_iDeviceRecPaperSize = 8000;
                        }
                        break;
                    
                    case 0x71: /* Response-Not setup Window of the state. */
                        
                        // When the device already matches the wanted state (0 for not 0x31, 1 for
                        // 0x31), -1 marks that no update is needed.
                        if (abyData[1] != 0x31)
                        {
                            if (m_iSetPowerReporting == 0)
                            {
                                m_iSetPowerReporting = - 1;
                            }
                        }
                        else
                        {
                            if (m_iSetPowerReporting == 1)
                            {
                                m_iSetPowerReporting = - 1;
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
				// Any other error here, such as a short response array, is reported as no
				// response.
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}
		
		/// <summary> Update to the printer setting to the factory setting.</summary>
		protected override void  UpdateFactorySetting()
		{
			// Update to the setting the Response-Not setup Window of the status and the size of Receipt-Paper-Size.
			if (m_iSetPowerReporting == - 1 && m_iReceiptPaperSize == - 1)
			{
				// Update to the setting the Response-Not setup Window of the status and the size of Receipt-Paper-Size.
				return ;
			}
			
			byte[] byZERO = {0x1C, 0x7C, 0x7F, 0x00, 0x01, 0xFE, 0x80, 0x00, 0x00};
			// The device ID is patched into both framing commands at byte index 3.
			byZERO[3] = (byte) (m_iDeviceID);
			
			// Response-Setting the value in Not the Window state.
			// Response-Setting the value that shows Not definitely Window state.
			byte[] bySET = {(0x1D), 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42};
			byte[] byEND = {0x1C, 0x7C, 0x7F, 0x00, 0x02, 0xFD, 0x01, 0x00, 0x00};
			byEND[3] = (byte) (m_iDeviceID);
			
			// Response-Not set Windows state.
			if (m_iSetPowerReporting == 0)
			{
				// The last byte starts as 0x42; with reporting 0 it becomes 0x40, and 5800 paper
				// sets bit 0, so for example 0x40 | 0x01 = 0x41.
				bySET[bySET.Length - 1] = 0x40;
			}
			// Setting the value about Receipt-Paper-Size
			int iRecPaperSize = m_iReceiptPaperSize;
			// -1 means no stored size, so the size read from the device is used instead.
			if (m_iReceiptPaperSize == - 1)
			{
				iRecPaperSize = m_iDeviceRecPaperSize;
			}
			if (iRecPaperSize == 5800)
			{
				bySET[bySET.Length - 1] |= 0x01;
			}
			// Response-Sending commands to the device that was made the command that Not shows the Window state.
			System.Object lockResponse;
			System.Threading.Monitor.Enter(lockResponse = m_lockResponse);
			try
			{
				System.IO.MemoryStream memOut = new System.IO.MemoryStream();
				try
				{
					memOut.Write(byZERO, 0, byZERO.Length);
					memOut.Write(bySET, 0, bySET.Length);
					memOut.Write(byEND, 0, byEND.Length);
				}
				catch (System.IO.IOException)
				{
				}
				
				// The offline time is cleared and online waiting is set before sending, because
				// the command makes the device reset.
				m_lOfflineTime = 0;
				m_bWaitingOnline = true;
				OutputData(memOut.ToArray(), true);
				
				WaitDeviceReset();
			}
			finally
			{
				System.Threading.Monitor.Exit(lockResponse);
			}
			
			// Clear the value about Response-Not setting the Window state.
			m_iSetPowerReporting = - 1;
		}
		
		/// <summary>It is the determining  processing of the printer setting. (Called from InitializeCommon ().)
		/// <para>
		/// InitializeCommon -> DecidePrinterSetting
		/// </para></summary>
		protected override void  DecidePrinterSetting()
		{
			// Determine the size of the receipt paper according to the setting last used.
			if (m_iReceiptPaperSize != - 1)
			{
				// A stored paper size overrides the one read from the device.
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
		}
		
		/// <summary> Initializing processing part of ASB.
		/// <para>* Please note that it differs from the TM-T88V.
		/// </para></summary>
		protected override void  InitializeASBInformation()
		{
            // The base values are overwritten with this model's status bit positions.
            try
            {
                base.InitializeASBInformation();
                m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
                m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
                m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
                m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);
                m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);
                m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
                m_PrinterStateCapStruct.SetASB_RecNearEnd(0x00000200);
                m_PrinterStateCapStruct.SetASB_RecEnd(0x00000800);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }
        }
	}
}
