using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.pntr.init
{
	
	/// <summary> H6000 Initialization Class.
	/// 
	/// </summary>
	public class H6000_Initialization:AbstractPrinterInitialization
	{
		/// <summary> Contracts</summary>
		public H6000_Initialization():base()
		{
		}
		
		/// <summary> A receipt printing paper size is set up.
		/// 
		/// </summary>
		/// <param name="iReceiptPaperSize"> It is 80mm when 8000, and it is 58mm on 5800.
		/// </param>
		public override void  SetReceiptPaperSize(int iReceiptPaperSize)
		{
			// -1 selects switch value '2', 5800 selects '1', and every other size, including 8000,
			// selects '0'. The value is stored at index 5 of memory switch 8.
			m_iReceiptPaperSize = iReceiptPaperSize;
			
			switch (m_iReceiptPaperSize)
			{
				
				case - (1): 
					m_abyMemorySwitch[7][5] = (byte) ('2');
					break;
				
				case 5800: 
					m_abyMemorySwitch[7][5] = (byte) ('1');
					break;
				
				default: 
					m_abyMemorySwitch[7][5] = (byte) ('0');
					break;
				}
		}
		
		/// <summary> It initializes on a corresponding type.<BR>
		///
		/// </summary>
        /// <param name="iPortType">Port Type</param>
		protected override void InitializeObject(int iPortType)
		{
			//These functions must be supported in all models.
			m_iOtherFunction |= 0x80000;
			// These bits are set for every port type. The port switches below may then clear some
			// of them.
			m_iOtherFunction |= 0x100000;
			m_iOtherFunction |= 0x200000;
			m_iOtherFunction |= 0x2000;
			m_iOtherFunction |= 0x4000;
			m_iOtherFunction |= 0x400000;
			
			//These functions must be supported in a Slip model.
			m_iSlipFunction |= 0x01;
			
			//At an unknown device, 0 is set up.
			m_iDeviceRecPaperSize = 0;
			
			// GS ( B is the command that enables automatic status back. The trailing GS a 0xFF
			// enables every status bit.
			m_abyASBCommand = new byte[]{GS, (byte) ('('), (byte) ('B'), (byte) ('\u0007'), (byte) ('\u0000'), (byte) ('a'), (byte) ('1'), (byte) (','), (byte) ('3'), (byte) ('-'), (byte) ('F'), (byte) ('7'), GS, (byte) ('a'), (byte) ('\u00FF')};
			
			//GSI supports the function.
			m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x45};
			
			// Each inner array lists the DLE EOT function numbers this model supports, with an
			// optional sub-parameter.
			m_abyDLEEOTSupportFunction = new byte[][]{new byte[]{0x00, 0x01}, new byte[]{0x01}, new byte[]{0x02}, new byte[]{0x03}, new byte[]{0x04}, new byte[]{0x05}, new byte[]{0x08, 0x01}};
			
			m_abyGetMemSWCommand = new byte[]{GS, (byte) ('('), (byte) ('E'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('\u0004'), (byte) ('\u0000')};
			
			// Only memory switches 1 and 8 are handled. Row indices 0 and 7 of m_abyMemorySwitch
			// correspond to them.
			m_abyMemSWSupportNo = new byte[]{0x01, 0x08};
			m_abyMemorySwitch[0][7] = (byte) ('1');
			m_abyMemorySwitch[7][0] = (byte) ('0');
			m_abyMemorySwitch[7][1] = (byte) ('0');
			
			m_abyGetKeyCodeCommand = new byte[]{GS, (byte) ('('), (byte) ('L'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('0'), (byte) ('0')};

			m_abySettingCommand = new byte[][]{new byte[]{0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x20}, new byte[]{0x1B, 0x63, 0x31, 0x02, 0x1D, 0x50, 0xB4, 0xB4}, new byte[]{0x1B, 0x63, 0x31, 0x04, 0x1D, 0x50, 0x50, 0x48}};

			// Port types 1, 3 and 5 get the offline-response variant whose final parameter bytes
			// are 0. They also clear the 0x2000 and 0x4000 function bits. Other port types keep
			// those bits and use parameter 1.
			switch (iPortType)
			{
				
				case 1: 
				case 3: 
				case 5:  //If I/F of a printer is in the above-mentioned

					//Any special responses are set up.
					m_abyOfflineResponseSetting = new byte[]{GS, (byte) ('('), (byte) ('H'), (byte) ('\u0003'), (byte) ('\u0000'), (byte) ('1'), (byte) ('0'), (byte) ('\u0000'), GS, (byte) ('('), (byte) ('J'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('\u0001'), (byte) ('\u0000'), GS, (byte) ('('), (byte) ('J'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('\u0002'), (byte) ('\u0000')};
					
					m_iOtherFunction &= ~ 0x2000;
					
					m_iOtherFunction &= ~ 0x4000;
					break;
				
				default: 
					m_abyOfflineResponseSetting = new byte[]{GS, (byte) ('('), (byte) ('H'), (byte) ('\u0003'), (byte) ('\u0000'), (byte) ('1'), (byte) ('0'), (byte) ('\u0001'), GS, (byte) ('('), (byte) ('J'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('\u0001'), (byte) ('\u0001'), GS, (byte) ('('), (byte) ('J'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('\u0002'), (byte) ('\u0001')};
					break;
				
				}
			
			// Port types 3 and 5 match both switches, so they lose the 0x2000, 0x4000 and 0x400000
			// bits together.
			switch (iPortType)
			{
				
				case 2: 
				case 3: 
				case 5: 
					m_iOtherFunction &= ~ 0x400000;
					// For these ports, position 7 of memory switch 1 is set to '0', overriding the
					// '1' set above.
					m_abyMemorySwitch[0][7] = (byte) ('0');
					break;
				}
		}
		
		/// <summary> It sets up a memory switch at the time of initialization.<BR>
		///
		/// </summary>
        /// <param name="iSetting">USE_H6000_DEFAULT_MEMSW_SETTING
        /// USE_CONSIDER_MEMSW_SETTING</param>
        protected override void SetMemorySwitchSetting(int iSetting)
        {
            // Only the value is stored here. CreateMemorySwitchCommand acts on it when the value
            // is 1.
            m_iDefaultMemSwitch = iSetting;
        }

		/// <summary> You answer whether you are a detailed information inspection now, and call database it up.<BR>
		///  A detailed information survey command is set by 
		/// </summary>
		/// <param name="bFlag">true Issue a detailed information survey command.
		/// false Not issue a detailed information survey command
		/// </param>
		public override void  CheckDetailInformation(bool bFlag)
		{
			// The base handling runs first. The GSI function list then grows from 4 to 8 entries
			// when detailed inspection is requested.
			base.CheckDetailInformation(bFlag);
			
			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45};
			}
			else
			{
				m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x45};
			}
		}
		
		/// <summary> It checks support printer function.
		/// 
		/// </summary>
		/// <exception cref="T:Microsoft.PointOfService.PosControlException"> 
		/// It throws the exception
		/// </exception>
		protected override void  CheckPrinterFunction()
		{
			// The supported list is saved and narrowed to function 0x02 for the divided check. The
			// finally block restores it even if the check throws.
			byte[] abySupport = new byte[m_abyGSISupportFunction.Length];
			System.Array.Copy(m_abyGSISupportFunction, 0, abySupport, 0, abySupport.Length);

            m_abyGSISupportFunction = new byte[] { 0x02 };
			
			try
			{
				CheckPrinterFunctionDivided();
			}
			catch (PosControlException objPosError)
			{
				throw objPosError;
			}
			finally
			{
				m_abyGSISupportFunction = abySupport;
			}
			
			
			//The printer status capacity structural body is set.
			base.CheckPrinterFunction();
			
			//It initializes the extra ASB.
			if (((m_iSlipFunction & 0x08) != 0) || ((m_iSlipFunction & 0x04) != 0))
			{
				
				m_abyExtASBCommand = new byte[]{(byte) 0x1C, (byte) ('('), (byte) ('e'), (byte) ('\u0002'), (byte) ('\u0000'), (byte) ('3'), (byte) ('\u00FF')};

				try
				{
					//It publishes an MICR selection mask.
					if ((m_iSlipFunction & 0x08) != 0)
					{
						m_PrinterStateCapStruct.SetExtASB_SelectMICR(0x1000000);
					}
					
					
					//It publishes an inversion selection mask.
					if ((m_iSlipFunction & 0x04) != 0)
					{
						m_PrinterStateCapStruct.SetExtASB_SelectReverse(0x20000000);
					}
				}
				catch (jp.co.mivolix.uposcommon.IllegalParameterException) {}
			}

		}
		
		/// <summary> A memory switch command is created.<BR>
		/// A memory switch is rewritten by using the value that memory
		/// switch alteration method set up at the time of initialization
		/// and a value of a factory default setting.<BR>
		/// And, a memory switch command is created.
		/// </summary>
		/// <exception cref="T:Microsoft.PointOfService.PosControlException">Exception</exception>
		/// <returns> byte[] Memory switch command
		/// </returns>
		protected override byte[] CreateMemorySwitchCommand()
		{
			// When the defaults are forced, switches 1 and 8 are overwritten entirely. Here '2'
			// appears to mean "leave unchanged", since the base command is built from these
			// arrays.
			if (m_iDefaultMemSwitch == 1)
			{
				m_abyMemorySwitch[0] = new byte[]{(byte) ('2'), (byte) ('2'), (byte) ('2'), (byte) ('2'), (byte) ('2'), (byte) ('2'), (byte) ('2'), (byte) ('0')};
				m_abyMemorySwitch[7] = new byte[]{(byte) ('0'), (byte) ('0'), (byte) ('2'), (byte) ('2'), (byte) ('2'), (byte) ('0'), (byte) ('2'), (byte) ('2')};
			}
			
			byte[] abyCommand = base.CreateMemorySwitchCommand();
			
			// An empty command is only an error when the defaults were forced. Otherwise empty
			// means nothing needs to be written.
			if ((m_iDefaultMemSwitch == 1) && abyCommand.Length == 0)
			{
				throw new Microsoft.PointOfService.PosControlException("The setting is not supported.", Microsoft.PointOfService.ErrorCode.Failure,0);
			}

			return (abyCommand);
		}
		
		/// <summary> It determines printer information from various survey results.<BR>
		/// Information to determine is the receipt paper size.<BR>
		/// </summary>
		/// <exception cref="T:Microsoft.PointOfService.PosControlException">Exception</exception>
		protected override void  DecidePrinterSetting()
		{
			//The receipt paper size is decided from the memory switch.
			if (m_abyCurrentMemorySwitch[7][5] == (byte) ('1'))
			{
				m_iDeviceRecPaperSize = 5800;
			}
			else
			{
				m_iDeviceRecPaperSize = 8000;
			}
		}
		
		/// <summary> It initializes ASB information.<BR>
		/// Set the ASB information based on the specifications of the printer.
		/// </summary>
		/// <exception cref="T:Microsoft.PointOfService.PosControlException">Exception</exception>
		protected override void  InitializeASBInformation()
		{
			try
			{
				
				// The base setup runs first, then these masks are layered on top of it. If any
				// setter throws IllegalParameterException, the masks after it are skipped without
				// an error.
				base.InitializeASBInformation();
				//Enable : Offline Report
				m_PrinterStateCapStruct.SetASB_Offline(0x8000000);
				
				//Enable : Cover Open Report
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
				
				//Enable : Push Key Report
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);

				//Enable : Waiting for online recovery processing completion notification
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
				
				//Enable : Feed Switch Pressed Notice
				m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);
				
				//Enable : mechanical error
				m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
				
				//Enable : auto-cutter error
				m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
				
				//Enable : Nonrecoverable error
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				
				//Enable : Auto-recovery Error
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
				
				//Enable : Receipt Near-end Notice
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x100);
				
				//Enable : Receipt Pperfection Notice
				m_PrinterStateCapStruct.SetASB_RecEnd(0x400);
				
				
				//Enable : Slip Near-End Report
				m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x2000);
				
				//Enable : Printable Position Return Notice [Leading]
				m_PrinterStateCapStruct.SetASB_TOF(0x2000);
				
				//Enable : Printable Position Return Notice [Bottom]
				m_PrinterStateCapStruct.SetASB_BOF(0x4000);
				
				//Enable : Notification of Slip Transport Completion
				m_PrinterStateCapStruct.SetASB_SelectSlip(0x01);
				
				//Enable : Notification of Slip Print Position Arrangement Completion
				m_PrinterStateCapStruct.SetASB_PrintableSlip(0x02);
				
				//Enable : Slip Removal Completion
				m_PrinterStateCapStruct.SetASB_Ejection(0x40);
				
				//Enable : Insert Slip Notice
				m_PrinterStateCapStruct.SetASB_WaitInsertion(0x200);
				
				//Enable : remove Slip Notice
				m_PrinterStateCapStruct.SetASB_WaitRemoval(0x800);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException) {}
		}
	}
}
