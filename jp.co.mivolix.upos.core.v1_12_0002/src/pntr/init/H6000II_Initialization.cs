using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.nv;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{

	/// <summary>
	/// Printer initialization for this model. It overrides the memory switch positions, status
	/// notification commands and function flags set by the base class, and probes the device for
	/// sharpness and image transfer support.
	/// </summary>
	public class H6000II_Initialization : AbstractPrinterInitialization
	{
		/// <summary> Constructor of a class.</summary>
		public H6000II_Initialization()
		{
		}
		
		/// <summary> Sets the set value specificity that relates to color.
		/// 
		/// </summary>
		/// <param name="iColorSetting">:Type of color to use.
		/// 
		/// </param>
		public override void  SetColorSetting(int iColorSetting)
		{
			
			// It is defined to identification for each model because it differ comparing with TM-T88IV.
			m_iColorSetting = iColorSetting;
			// Memory switch 8, position 5 holds the color choice as an ASCII digit. A value of 1
			// writes '0', 3 writes '1', and -1 or any other value writes '2'.
			switch (m_iColorSetting)
			{
				
				case 1: 
					m_abyMemorySwitch[7][4] = (byte) '0';
					break;
				
				case 3: 
					m_abyMemorySwitch[7][4] = (byte) '1';
					break;
				
				case -1: 
					m_abyMemorySwitch[7][4] = (byte) '2';
					break;
				
				default: 
					m_abyMemorySwitch[7][4] = (byte) '2';
					break;
				
			}
		}
		
		/// <summary> Sets the set value specificity that relates to the paper width to use for receipt printing.
		/// 
		/// </summary>
		/// <param name="iReceiptPaperSize">:Paper width to use for receipt printing.
		/// 
		/// </param>
		public override void  SetReceiptPaperSize(int iReceiptPaperSize)
		{
			m_iReceiptPaperSize = iReceiptPaperSize;
			// Memory switch 8, position 6 holds the receipt width. 5800 writes '1', -1 writes '2',
			// and every other width writes '0'.
			switch (m_iReceiptPaperSize)
			{
				
				case 5800:  
					m_abyMemorySwitch[7][5] = (byte) '1';
					break;
				
				case -1: 
					m_abyMemorySwitch[7][5] = (byte) '2';
					break;
				
				default: 
					m_abyMemorySwitch[7][5] = (byte) '0';
					break;
				
			}
		}
		
		/// <summary> Initializes the object which stores a printer initial value.</summary>
		/// <param name="iPortType">:Port type
		/// 
		/// </param>
		
		protected override void  InitializeObject(int iPortType)
		{
			
			// For other function (TM-h6000II)
			m_iOtherFunction |= 0x80000;
			m_iOtherFunction |= 0x100000;
			m_iOtherFunction |= 0x200000;
			m_iOtherFunction |= 0x2000;
			m_iOtherFunction |= 0x4000;
			m_iOtherFunction |= 0x400000;
			m_iSlipFunction |= 0x1;
			
			// Receipt paper width (TM-h6000II)
			m_iDeviceRecPaperSize = 0;
			
			// The instruction sequence of ASB notice setting (TM-h6000II)
			m_abyASBCommand = new byte[]{0x1d, 0x28, 0x42, 0x07, 0x00, 0x61, 0x31, 0x2c, 0x33, 0x2d, 0x46, 0x37, 0x1d, 0x61, 0xff};
			
			// The returned value of GS( I 0x03
			m_abyGSISupportFunction = new byte[]{0x01,0x03, 0x21,0x45};

			// The connected device of the device connection compatibility command DLE EOT (TM-h6000II)
			m_abyDLEEOTSupportFunction = new byte[][]{new byte[]{0x00, 0x01},
                new byte[]{0x01},
                new byte[]{0x02},
                new byte[]{0x03},
                new byte[]{0x04},
                new byte[]{0x05}, new byte[0],
                new byte[]{0x08, 0x01}};
			
			// The instruction sequence of Memory-switch preliminary examination (TM-h6000II)
			m_abyGetMemSWCommand = new byte[]{0x1d, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00};

			// Support Memory-switch the number (TM-h6000II)
			m_abyMemSWSupportNo = new byte[]{0x01,0x08};

			// Memory-switch preliminary examination (TM-h6000II)
			m_abyMemorySwitch[0][7] = (byte) '1';

			// ICR special features default setting (TM-h6000II)
			m_abyMemorySwitch[7][0] = (byte) '0'; // Printing receipt when receipt paper runs out during printing
			m_abyMemorySwitch[7][1] = (byte) '0'; // Detects near-end of receipt paper when printing starts
			
			// The instruction sequence of a selection of a key code
			m_abyGetKeyCodeCommand = new byte[]{0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43};

			// A setup instruction sequence
			m_abySettingCommand = new byte[][]{new byte[]{(byte) '\x001b', (byte) 'c', (byte) '3', (byte) '\x0000', (byte) '\x001b', (byte) 'c', (byte) '4', (byte) ' '}, new byte[]{(byte) '\x001b', (byte) 'c', (byte) '1', (byte) '\x0002', (byte) '\x001d', (byte) 'P', (byte) '\u00b4', (byte) '\u00b4'}, new byte[]{(byte) '\x001b', (byte) 'c', (byte) '1', (byte) '\x0004', (byte) '\x001d', (byte) 'P', (byte) 'P', (byte) 'H'}, new byte[]{ } };
			
			// Response data of response from printer in the case of Offline
			switch (iPortType)
			{
				
				// Port types 1, 3 and 5 fall through to share one offline response setting and
				// turn off the 0x2000 and 0x4000 function bits. Every other port type keeps those
				// bits.
				case 1: 
					
				case 3: 
					
				case 5: 
					
					m_abyOfflineResponseSetting = new byte[]{0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x00, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x00};
					
					// Off
					m_iOtherFunction &= ~0x2000;
					
					// Off
					m_iOtherFunction &= ~0x4000;
					break;
				
				default: 
                    // This sequence matches the one above except that the three parameter bytes at
                    // offsets 7, 14 and 21 are 0x01 instead of 0x00.
                    m_abyOfflineResponseSetting = new byte[]{0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x01, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x01};
					break;
				
			}
		}
		
		/// <summary> Sets the setting value of printer to a memory switch.
		/// (In the case of flexible use)
		/// 
		/// </summary>
		/// <param name="iSetting">:Setting value
		/// 
		/// </param>
		protected override void  SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = iSetting;
		}
		
		/// <summary> Checks the detailed information about the printer.</summary>
		/// <param name="bFlag">:true/false : print and record position info support/not support
		/// 
		/// </param>
		public override void  CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);
			
			if (bFlag)
				m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x41, 0x42, 0x43, 0x44, 0x45};
			else
				m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x45};
		}
		
		/// <summary> Checks the function of the printer which I installed.</summary>
		/// <exception cref="PosControlException">:An unrecoverable device error
		/// 
		/// </exception>
		protected override void  CheckPrinterFunction()
		{
			base.CheckPrinterFunction();
			
			// When slip bit 0x20 is set, this sets other-function bit 0x4, which keeps the
			// sharpness probe below from running.
			if ((m_iSlipFunction & 0x20) != 0)
			{
				m_iOtherFunction |= 0x4;
			}
			
			// int.MinValue is the sign bit (0x80000000). The sharpness probe only runs when that
			// bit and 0x2 are set and 0x4 is still clear.
			if ((m_iOtherFunction & int.MinValue) != 0)
			{
				if ((m_iOtherFunction & 0x2) != 0)
				{
					if ((m_iOtherFunction & 0x4) == 0)
					{
						CheckSharpnessFunction();
					}
				}
			}
			
			// Image transmission method
			if ((m_iSlipFunction & 0x10) != 0)
			{
				UpdateImageTransfer();
			}
			
			if ((m_iSlipFunction & 0x20) != 0)
			{
				// This replaces the ASB command set in InitializeObject. The length byte goes from
				// 7 to 9 for the two added parameter bytes, so the length byte and the array must
				// change together.
				m_abyASBCommand = new byte[]{0x1d, 0x28, 0x42, 0x09, 0x00, 0x61, 0x31, 0x2c, 0x33, 0x2d, 0x45, 0x38, 0x46, 0x37, 0x1d, 0x61, 0xff};
				
				// Slot 7 of the DLE EOT table is the last entry that InitializeObject created.
				// This only changes its second byte.
				m_abyDLEEOTSupportFunction[7]= new byte[]{0x08, 0x02};

				try
				{
					// An IllegalParameterException here is ignored, so the remaining setup still
					// runs.
					m_PrinterStateCapStruct.SetASB_Card(0x20);
				}
				catch (IllegalParameterException) // The input parameter is invalid
				{

				}
			}
			
			if ((m_iSlipFunction & 0x2) != 0)
			{
				// Slot 6 was created as an empty array in InitializeObject, and it is only filled
				// when slip bit 0x2 is set.
				m_abyDLEEOTSupportFunction[6]= new byte[]{0x06};
				
				m_abySettingCommand[0]= new byte[]{(byte) '\x001b', (byte) 'c', (byte) '3', (byte) '\x0000', (byte) '\x001b', (byte) 'c', (byte) '4', (byte) '\u00a0'};
				
				m_abySettingCommand[3]= new byte[]{(byte) '\x001b', (byte) 'c', (byte) '1', (byte) '\x0008', (byte) '\x001d', (byte) 'P', (byte) 'P', (byte) 'H'};
				
				try
				{
					m_PrinterStateCapStruct.SetASB_SelectVali(0x04);
					m_PrinterStateCapStruct.SetASB_PrintableVali(0x08);
					m_PrinterStateCapStruct.SetASB_Vali(0x20);
				}
				catch (IllegalParameterException) // The input parameter is invalid
				{

				}
			}

			// One extended ASB command serves all three slip features. Each feature then turns on
			// only its own notification bit.
			if ((m_iSlipFunction & 0x8) != 0 ||
                (m_iSlipFunction & 0x20) != 0 ||
                (m_iSlipFunction & 0x4) != 0)
			{
				m_abyExtASBCommand = new byte[]{0x1c, 0x28, 0x65, 0x02, 0x00, 0x33, 0xff};

				try 
				{
					// MICR notice ON
					if ((m_iSlipFunction & 0x8) != 0)
						m_PrinterStateCapStruct.SetExtASB_SelectMICR(0x1000000);
					
					// card notice ON
					if ((m_iSlipFunction & 0x20) != 0)
						m_PrinterStateCapStruct.SetExtASB_SelectCard(0x2000000);
					
					if ((m_iSlipFunction & 0x4) != 0)
						m_PrinterStateCapStruct.SetExtASB_SelectReverse(0x20000000);
				}
				catch (IllegalParameterException) // The input parameter is invalid
				{
					
				}
			}
		}
		
		/// <summary> Checks a sharpness function. (TM-h6000II)</summary>
		/// <exception cref="PosControlException">:An unrecoverable device error
		/// 
		/// </exception>
		protected virtual void  CheckSharpnessFunction()
		{
			// The sharpness query and the command that follows it go out together under one
			// response-wait mode 7.
			byte[] abyCommand = new byte[]{0x1c, 0x28, 0x67, 0x05, 0x00, 0x28, 0x30, 0x01, 0x32, 0x00};
			
			byte[] abyCommand2 = new byte[]{0x1c, 0x28, 0x67, 0x02, 0x00, 0x50, 0x30};
			
			// Holding m_lockResponse keeps other senders from replacing m_abyResponseData between
			// the wait and the checks below.
			lock (m_lockResponse)
			{
				// Obtain STATUS information from a device.
				try
				{
					SetWaitResponceMode(7);
					OutputData(abyCommand, true);
					OutputData(abyCommand2, true);
					WaitResponse(7, m_lTimeout);
				}
				catch (PosControlException)
				{
					// The wait mode is reset before the exception is rethrown, so later responses
					// are not held in mode 7.
					ResetWaitResponceMode();
					
					// PTR_E_FAILURE
					throw ;
				}
			    
			    // Not even the response reception at all.
				if (m_abyResponseData == null || m_abyResponseData.Length < 11)
				{
					throw new PosControlException("Sharpness Res", ErrorCode.Failure, 0);
				}
			}
			
			// An 11-byte response means no sharpness support, so 0x4 is cleared. A 12-byte or
			// longer response only sets 0x4 when bytes 10 and 11 are '5' and '0'. Otherwise the
			// flags are left unchanged.
			if (m_abyResponseData.Length < 12)
			{
				m_iOtherFunction &= ~0x4;
			}
			else
			{
				if (m_abyResponseData[10] == '5' && m_abyResponseData[11] == '0')
				{
					m_iOtherFunction |= 0x4;
					
					m_iDeviceSharpnessWith = 1;
				}
			}
		}
		
		/// <summary> The change in the image setup.</summary>
		/// <exception cref="PosControlException">:An unrecoverable device error
		/// 
		/// </exception>
		protected virtual void  UpdateImageTransfer()
		{
			// -1 means the image communication type is not set, so the device is not queried.
			if (m_iImageCommType == -1)
			{
				return ;
			}
			
			byte[] abyCommand = null;
			
			abyCommand = new byte[]{0x1c, 0x28, 0x67, 0x02, 0x00, 0x3c, 0x31};

			// Type 1 changes the last command parameter from 0x31 to 0x30. Every other type keeps
			// 0x31.
			if (m_iImageCommType == 1)
			{
				abyCommand[6] = 0x30;
			}
			
			// Confirm STATUS
			byte[] abyCommand2 = new byte[]{0x1c, 0x28, 0x67, 0x02, 0x00, 0x64, 0x30};
			
			lock (m_lockResponse)
			{
				// Obtain STATUS information from a device.
				try
				{
					SetWaitResponceMode(7);
					if (abyCommand != null)
						OutputData(abyCommand, true);
					OutputData(abyCommand2, true);
					WaitResponse(7, m_lTimeout);
				}
				catch (PosControlException)
				{
					ResetWaitResponceMode();
					
					// PTR_E_FAILURE
					throw ;
				}
			    
			    // Not even the response reception at all.
				if (m_abyResponseData == null || m_abyResponseData.Length != 8)
				{
					throw new PosControlException("Transmit type Res", ErrorCode.Failure, 0);
				}
				
				if (m_abyResponseData[5] == '4' && m_abyResponseData[6] == '8')
				{
					m_iOtherFunction |= 0x8;
					
					m_iDeviceImageCommType = 1;
				}
				else
				{
					m_iDeviceImageCommType = 0;
				}
			}
		}
		
		/// <summary> Creates a memory switch command.</summary>
		/// <exception cref="PosControlException">: An unrecoverable device error
		/// 
		/// </exception>
		protected override byte[] CreateMemorySwitchCommand()
		{
			// For the default memory switch setting, switches 1 and 8 are replaced as a whole. '2'
			// appears to mark a position the command leaves unchanged, and switch 1 position 8 is
			// forced to '0'.
			if (m_iDefaultMemSwitch == 1)
			{
				m_abyMemorySwitch[0] = new byte[]{(byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '0'};
				
				m_abyMemorySwitch[7] = new byte[]{(byte) '0', (byte) '0', (byte) '2', (byte) '2', (byte) '0', (byte) '0', (byte) '2', (byte) '2'};
			}
			
			byte[] abyCommand;
			
			abyCommand = base.CreateMemorySwitchCommand();
			
			// Under the default setting, an empty command from the base class is treated as a
			// failure rather than as nothing to send.
			if (m_iDefaultMemSwitch == 1 && abyCommand.Length == 0)
			{
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
			}
			
			return abyCommand;
		}
		
		/// <summary> Determines the printer setting information that was acquired.</summary>
		protected override void  DecidePrinterSetting()
		{
			// The receipt paper width
			if (m_abyCurrentMemorySwitch[7][5] == '1')
				m_iDeviceRecPaperSize = 5800;
			else
				m_iDeviceRecPaperSize = 8000;
			
			// Color choice
			if (m_abyCurrentMemorySwitch[7][4] == '1')
			{
				// 2-color printing support
				m_iDeviceColorSetting = 1;
				// Memory switch '1' gives color flags 1|2 = 3. '0' gives 1. Any other value leaves
				// the previous device color setting unchanged.
				m_iDeviceColorSetting |= 2;
			}
			else if (m_abyCurrentMemorySwitch[7][4] == '0')
			{
				m_iDeviceColorSetting = 1;
			}
		}
		
		/// <summary> Converts a realtime status into ASB information.</summary>
		/// <param name="iFunctionType">:Function type
		/// 
		/// </param>
		/// <param name="iOptionCommand">:Option command
		/// 
		/// </param>
		/// <param name="bData">:Data
		/// 
		/// </param>
		protected override void  ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			switch (iFunctionType)
			{
				
				case 0: 
					if (iOptionCommand == 1)
					{
						if ((bData & 0x08) != 0)
						{
							m_iASB |= 0x40;
						}
						else
						{
							m_iASB &= ~ 0x40;
						}
					}
					break;

				case 4:
					
					if ((bData & 0x08) != 0)
					{
						m_iASB |= 0x100;
					}
					else
					{
						m_iASB &= ~ 0x100;
					}
					
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x400;
					}
					else
					{
						m_iASB &= ~ 0x400;
					}
					break;
				
				
				case 6: 

					if ((bData & 0x04) != 0)
					{
						m_iASB |= 0x04;
					}
					else
					{
						m_iASB &= ~ 0x04;
					}

					if ((bData & 0x40) != 0)
					{
						// Error report ON
						m_iASB |= 0x20;
					}
					else
					{
						// Error report OFF
						m_iASB &= ~ 0x20;
					}
					break;
				

				case 8: 
					if (iOptionCommand == 2)
					{
						// The 0x20 bit is cleared first and then set again when either of bits
						// 0x20 or 0x40 in the status byte is on.
						m_iASB &= ~ 0x20;
						
						if ((bData & 0x60) != 0)
						{
							m_iASB |= 0x20;
						}
						else
						{
							m_iASB &= ~ 0x20;
						}
					}
					break;
				
				default: 
					base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					break;
				
			}
		}
		
		/// <summary> Initialize the information used for a device status.
		/// 
		/// </summary>
		protected override void  InitializeASBInformation()
		{
			try
			{
				// All notifications are set inside one try block, so an IllegalParameterException
				// skips every setter after the one that failed.
				base.InitializeASBInformation();
				
				// device notice setup (Power)
				m_PrinterStateCapStruct.SetASB_Offline(0x8000000);

				// device notice setup (Cover)
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);

				// Device notice setup (Paper Feed Switch)
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);

				// Device notice setup (Power-Off)
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);

				// Device notice setup (Feed)
				m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);

				// Device notice setup (MechanicalError)
				m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);

				// Device notice setup (Autocutter)
				m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);

				// Device notice setup (UnRecoverError)
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				
				// Device notice setup (AutoRecoverError)
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);

				// Device notice setup (Receipt-NearEnd)
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x100);

				// Device notice setup (Receipt-End)
				m_PrinterStateCapStruct.SetASB_RecEnd(0x400);

				// Device notice setup (Slip-NearEnd)
				m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x2000);

				// Device notice setup (TOF)
				m_PrinterStateCapStruct.SetASB_TOF(0x2000);

				// Device notice setup (BOF)
				m_PrinterStateCapStruct.SetASB_BOF(0x4000);

				// Device notice setup (SelectSlip)
				m_PrinterStateCapStruct.SetASB_SelectSlip(0x0001);

				// Device notice setup (PrintableSlip)
				m_PrinterStateCapStruct.SetASB_PrintableSlip(0x0002);

				// Device notice setup (Ejection)
				m_PrinterStateCapStruct.SetASB_Ejection(0x0040);

				// Device notice setup (WaitInsertion)
				m_PrinterStateCapStruct.SetASB_WaitInsertion(0x0200);

				// Device notice setup (WaitRemoval)
				m_PrinterStateCapStruct.SetASB_WaitRemoval(0x0800);
			}
			catch (IllegalParameterException)
			{

			}
		}
		
		/// <summary> Checks the setup of NV Image and NV Logo.</summary>
		/// <exception cref="PosControlException">: An unrecoverable device error
		/// 
		/// </exception>
		protected override void  CheckNVImageSetting()
		{
			// Without a logical name or a key code command, the NV image check is skipped and
			// nothing is sent.
			if (m_strLogicalName == null || m_strLogicalName.Length == 0 || m_abyGetKeyCodeCommand == null || m_abyGetKeyCodeCommand.Length == 0)
			{
				return ;
			}
			
			byte[] abyCommand = new byte[]{0x06};
			int iTryCount = 0;
			long lAddTimeout = 0;
			
			// Two passes are made. After the second pass the loop ends even if data still needs
			// writing, because the data is only rewritten while iTryCount < 2.
			for (int i = 0; i < 2; i++)
			{
				System.IO.MemoryStream oByteArray = new System.IO.MemoryStream();
				
				lock (m_lockResponse)
				{
					bool bEndFlag = false;
					
					// Obtain STATUS information from a device.
					try
					{
						SetWaitResponceMode(7);
						// If command issuing successful, enter repeat loop.
						OutputData(m_abyGetKeyCodeCommand, true, 30000L, true);
					}
					catch (PosControlException)
					{
						ResetWaitResponceMode();
						
						// PTR_E_FAILURE
						throw ;
					}
					
					do 
					{
						// After NV data has been written, the wait gets longer by lAddTimeout to
						// allow for the printer's write time.
						WaitResponse(7, m_lTimeout + lAddTimeout);
						
						// Not even the response reception at all.
						if (m_abyResponseData == null || m_abyResponseData.Length < 4 || (m_abyResponseData.Length - 4) % 2 != 0)
						{
							throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
						}
						else
						{
							oByteArray.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);
							
							// A third header byte of 0x40 marks the last block. The
							// acknowledgement is still sent for that block.
							if (m_abyResponseData[2] == 0x40)
							{
								// Processing discontinuation
								bEndFlag = true;
							}
							
							try
							{
								SetWaitResponceMode(7);
								// Every block is acknowledged with 0x06. A failed acknowledgement
								// only resets the wait mode and does not end the loop.
								OutputData(abyCommand, false, -1L, true);
							}
							catch (PosControlException)
							{
								ResetWaitResponceMode();
							}
						}
					}
					while (bEndFlag == false);
				}
				
				// Confirm if NV LOGO and NV IMAGE are registing.
				CheckNVImage checkObj = new CheckNVImage();
				byte[] abyData = checkObj.GetNVImageSetting(m_strLogicalName, oByteArray.ToArray(), m_iNVLevel);
				
				if (abyData == null || abyData.Length == 0)
				{
					return ;
				}
				else
				{
					if (iTryCount < 2)
					{
						// Sending the returned NV data makes the second pass read back the updated
						// key codes.
						OutputData(abyData, true, 30000L, true);
						
						// It requires calculating adding timeout value, and setting it because of long printing time
						// of NV image. Command length x communications for each 1 byte x the margin amount 270,000
						// are requirement minimum timeout.
						lAddTimeout = (int) (abyData.Length * m_fBaseTime) + 270000L;
					}
					iTryCount++;
				}
			}
		}
		
		/// <summary> To check the printer again if it cannot confirm device in serial/ethernet connection.
		/// 
		/// </summary>
		protected override void  CheckMIVOLIXDevice()
		{
			try
			{
				// A failed first device check is retried once. A second failure propagates to the
				// caller.
				base.CheckMIVOLIXDevice();
			}
			catch (PosControlException)
			{
				// Because it conducted testing again when first testing failed.
				base.CheckMIVOLIXDevice();
			}
		}
	}
}
