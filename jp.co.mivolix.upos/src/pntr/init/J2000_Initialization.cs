namespace jp.co.mivolix.upos.pntr.init{
	using System;
	using System.IO;

	///<summary>
	///Class name: J2000_Initialization
	///</summary>
	///<remarks>
	/// High Definition Printer initialization class
	/// (Equipping non-interchangeable SICP Driver)
	///</remarks>

	public class J2000_Initialization : AbstractPrinterInitialization
	{
		///<summary> 
		///Exchange memory SW.
		///</summary>
		protected override void SetMemorySwitchSetting(int iDefaultMemSwitch)
		{
			//Judge default memory SW.
			m_iDefaultMemSwitch = iDefaultMemSwitch;
		}

		///<summary> 
		///Constructor
		///</summary>
		public J2000_Initialization()
		{
		}

		/// <summary>
		/// Initialize related object
		/// </summary>
		/// <param name="iPortType">Port type</param>
		protected override void InitializeObject(int iPortType)
		{
			// Capability bits in m_iOtherFunction start all on here; the port-type switches below
			// only clear bits, so a function turned off there stays off for that port.
			m_iOtherFunction |= (1 << 19);	//Barcode printing
			m_iOtherFunction |= (1 << 20);	//Bitmap printing
			m_iOtherFunction |= (1 << 21);	//Gray Scale printing
			m_iOtherFunction |= (1 << 13);	//Print density
			m_iOtherFunction |= (1 << 14);	//Print speed
			m_iOtherFunction |= (1 << 22);	//Rotating print

			// Zero means the paper width is not yet known; CheckUserSetting queries the printer
			// only while it is still zero.
			m_iDeviceRecPaperSize        = 0;

			//-----------------------
			// Set the hexadecimal data

			// Get status of PrinterStatus2
			this.m_abyASBCommand        
									= new byte[]{0x1d, 0x28, 0x42, 0x05, 0x00, 0x61, 0x31, 0x2c,
													0x33, 0x2d, 0x1d, 0x61, 0xff};

			// Get status of PrinterStatus2  for SIP-300
			this.m_abyInkASBCommand
									= new byte[]{0x1d, 0x6a, 0xff};//INKNEAREND/INKEND

			// Command to have GS I executable
			this.m_abyGSISupportFunction
									= new byte[]{0x01, 0x03, 0x21, 0x70};

			// Command to have DLE EOT n executable 
			this.m_abyDLEEOTSupportFunction
									= new byte[][]{new byte[]{0x01}, new byte[]{0x02}, 
												   new byte[]{0x03}, new byte[]{0x04},
												   new byte[]{0x07, 0x01}, new byte[0]};

			// Get memory SW			 
			this.m_abyGetMemSWCommand  
									= new byte[]{0x1d, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00};

			// Command to support memory SW No (1)0C (2)18 (3)20
			this.m_abyMemSWSupportNo   
									= new byte[]{0x01, 0x02, 0x08};

			// CHT memory SW
			this.m_abyMemorySwitch[0][7]=0x31;
			// for zoom out 200% receipt printing
			this.m_abyMemorySwitch[7][0]=0x30;

			// for zoom out 200% receipt printing
			this.m_abyMemorySwitch[0][5]=0x30;

			// for zoom out 200% receipt printing
			this.m_abyMemorySwitch[0][4]=0x30;

			// for zoom out 200% receipt printing
			this.m_abyMemorySwitch[0][3]=0x30;

			this.m_abyGetKeyCodeCommand 
									= new byte[]{0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 
														 0x40, 0x4b, 0x43};

			// Command of back feed before paper cut
			this.m_abySettingCommand   
									= new byte[][]{new byte[]{0x1b, 0x63, 0x33, 0x00, 0x1b, 0x63, 0x34, 0x00},
												   new byte[]{0x1b, 0x63, 0x31, 0x02, 0x1d, 0x50, 0xb4, 0xb4},
												   new byte[]{0x1b, 0x63, 0x31, 0x04, 0x1d, 0x50, 0xb4, 0xb4}};

			// Port types 1, 3 and 5 get an offline-response command whose three selector bytes are
			// 0x00 instead of 0x01, and lose print density and print speed; every other port type
			// keeps them.
			switch(iPortType){
				// when model name is serial type,
				// NVRAM SETTING command response is different from the other i/f.
				case 1:
				case 3:
				case 5:
					// Offline response INIT command of loading NVRAM for TM-085 and UB-S08
					this.m_abyOfflineResponseSetting  
									= new byte[]{0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30,
												 0x00, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, //red positon
												 0x00, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, //red positon
												 0x00, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x50, //black positine
												 0x01};

					// Not support realtime transitions of status
					this.m_iOtherFunction &=	~(1 << 13);	//Print density
					// Clearing bits 13 and 14 here undoes the two flags set at the top of this
					// method for these port types.
					this.m_iOtherFunction &=	~(1 << 14);	//Print speed
				
					break;

				//whene model name is other type.
				default:
					// Offline response INIT command of loading NVRAM for TM-0x, TM-ML20/30 and UB-U09II
					this.m_abyOfflineResponseSetting  
									= new byte[]{0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30,
												 0x01, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, //red positon
												 0x01, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, //red positon
												 0x01, 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x50, //black positine
												 0x01};
					break;
			}

			// Port types 3 and 5 fall into both switches, so they lose density, speed and
			// rotation; type 2 loses only rotation, type 1 only density and speed.
			switch(iPortType){
				// removing rotational printing.
				case 2:
				case 3:
				case 5:
					// Resetting switch 0 bit 7 to '0' overrides the '1' written above, so these
					// ports never get two-color print.
					this.m_iOtherFunction     &= ~(1 << 22);	//Rotating print
					// remove two color print
					this.m_abyMemorySwitch[0][7] = (byte)'0'; // MSW 1 pin 8
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Dicision detail information
		/// </summary>
		/// <param name="bFlag">True: two-color print is supported.</param>
		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);

			// With two-color support the list adds 0x41, 0x42 and 0x44 to the shorter list; both
			// keep 0x01, 0x03, 0x21, 0x43, 0x45 and 0x70.
			if(bFlag){
				// EM-0910H
				// Add acquisition of paper near-end/Roll paper near-end sensor status to acquisition information support ASB.
				this.m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x41, 0x42, 0x43, 0x44, 0x45, 0x70}; 
			}else{
				this.m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x43, 0x45, 0x70}; 
			}
		}


		
		/// <summary>
		/// Check printer function
		/// </summary>
		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();
		}

		/// <summary>
		/// User setting check command
		/// </summary>
		protected override void CheckUserSetting()
		{
			// This query is sent only when the width is still unknown; its reply is read at index
			// 4, so fewer than 5 bytes counts as a timeout.
			byte[] abyUserSetting = new byte[]{0x1d, 0x28, 0x45, 0x02, 0x00, 0x06, 0x03};
   
			//Acquire device paper size when printer doesn't have a way to make some decision
			if(this.m_iDeviceRecPaperSize == 0){	// When printer doesn't have a way to make some decision
				// The lock covers arm, send, wait and read, so another response cannot overwrite
				// m_abyResponseData between the wait and the switch below.
				lock (m_lockResponse) {
					SetWaitResponceMode(7);
					OutputData(abyUserSetting, true);
					WaitResponse(7, m_lTimeout);

					// Abnormal end: response timeout
					 if(m_abyResponseData == null || m_abyResponseData.Length < 5){
						// Wait mode is reset before throwing so a timeout does not leave the
						// driver expecting response type 7.
						ResetWaitResponceMode();
						throw new Microsoft.PointOfService.PosControlException(
									"Could not complete processing within the given amount of time.", 
									Microsoft.PointOfService.ErrorCode.Timeout, 0);
					}

					// print paper size setting
					switch(this.m_abyResponseData[4])
					{
						// Reply codes '3' and '5' both map to 76 mm, and any unlisted code also
						// falls back to 76 mm, so the width is never left at zero after a reply.
						case(byte)'2':
							this.m_iDeviceRecPaperSize = PrinterConst.PTR_RP_58MM;			// 58 paper size
							break;
					
						case(byte)'3':
							this.m_iDeviceRecPaperSize = PrinterConst.PTR_RP_76MM;			// 76 paper size
							break;
					
						case(byte)'4':
							this.m_iDeviceRecPaperSize = PrinterConst.PTR_RP_70MM;			// 70 paper size
							break;

						case(byte)'5':
							this.m_iDeviceRecPaperSize = PrinterConst.PTR_RP_76MM;			// 76 paper size
							break;

						case(byte)'6':
							this.m_iDeviceRecPaperSize = PrinterConst.PTR_RP_82MM;			// 82 paper size
							break;
					
						default:
							this.m_iDeviceRecPaperSize = PrinterConst.PTR_RP_76MM;			// Others
							break;
					}
				}
			}
		}

		/// <summary>
		/// Update printer factory definition 
		/// </summary>
		protected override void UpdateFactorySetting()
		{
		}

		/// <summary>
		/// Create MemorySwitchCommand
		/// </summary>
		/// <return>The nonvolatile memory setting command when setting is needed</return>
		protected override byte[] CreateMemorySwitchCommand()
		{
			// Default memory SW
			if(this.m_iDefaultMemSwitch == 1)
			{
				// With default switch mode 1 these banks are replaced whole, discarding the
				// single-bit edits made in InitializeObject.
				this.m_abyMemorySwitch[0]=new byte[]{0x32, 0x32, 0x32, 0x30, 0x30, 0x30, 0x32, 0x30}; 
				this.m_abyMemorySwitch[1]=new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x31, 0x32};
				this.m_abyMemorySwitch[7]=new byte[]{0x30, 0x30, 0x30, 0x32, 0x32, 0x32, 0x32, 0x32}; 
																			 
			}

			byte[] abyBase = base.CreateMemorySwitchCommand();
			// In default mode an empty base command means the defaults cannot be written, which is
			// raised as a failure instead of silently doing nothing.
			if(this.m_iDefaultMemSwitch == 1 && abyBase.Length == 0){
				// when it canot set initial value to printer.
				throw new Microsoft.PointOfService.PosControlException("The setting is not supported.", 
							Microsoft.PointOfService.ErrorCode.Failure, 0);
			}

			return abyBase;
		}

		/// <summary>
		/// Create command to set the each received setting
		/// </summary>
		/// <return>Command for other setting</return>
		protected override byte[] CreateOtherUserSettingCommand()
		{
			//--- get result data ---
			System.IO.MemoryStream ms = new System.IO.MemoryStream();

			//Not create a paper setting when setting information are same
			if(this.m_iDeviceRecPaperSize == this.m_iReceiptPaperSize
				|| this.m_iReceiptPaperSize == -1) 
			{
				// An empty array means no paper-size command is sent; -1 means the user gave no
				// width.
				return ms.ToArray();
			}

			// Byte 7 holds the width code; it uses the same code per width as the reply parsed in
			// CheckUserSetting, e.g. 58 mm is 0x02 and 82 mm is 0x06.
			byte[] abyPaperSizeCommand = new byte[]{29, 40, 69, 4, 0, 5, 3, 0, 0};

			switch(this.m_iReceiptPaperSize){
				case PrinterConst.PTR_RP_58MM:
					abyPaperSizeCommand[7] = 0x02;
					break;
				case PrinterConst.PTR_RP_70MM:
					abyPaperSizeCommand[7] = 0x04;
					break;
				case PrinterConst.PTR_RP_76MM:
					abyPaperSizeCommand[7] = 0x05;
					break;
				case PrinterConst.PTR_RP_82MM:
					abyPaperSizeCommand[7] = 0x06;
					break;
				default:
					// An unlisted width yields no command instead of sending the zero placeholder
					// in byte 7.
					return ms.ToArray();
			}

			try{
				ms.Write(abyPaperSizeCommand, 0, abyPaperSizeCommand.Length);
			}catch(System.IO.IOException){
			}
			return ms.ToArray();
		}

		/// <summary>
		/// Judge printer setting from user setting
		/// </summary>
		protected override void DecidePrinterSetting()
		{
			// Change to the setting value from any confirmed value.
			if(m_iReceiptPaperSize != -1){
				// The user width becomes the device width, so a later
				// CreateOtherUserSettingCommand sees them equal and sends no command.
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
		}

		/// <summary>
		/// Single byte convert from realtime status to ASB status 
		/// </summary>
		/// <param name="iFunctionType">0x04: paper sensor, 0x70: online/offline</param>
		/// <param name="iOptionCommand">Option command</param>
		/// <param name="bData">Printer status</param>
		protected override void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			switch(iFunctionType){
				case 4:	//Output of information 3
					// Bit 3 of the sensor byte drives ASB bit 8 and bit 6 drives ASB bit 10; each
					// is set or cleared so a stale flag never outlives the condition.
					if((bData & (1 << 3)) != 0){
						// ASB_RECNEAREND
						this.m_iASB      |= (1 << 8);
					}else{
						// remove Roll paper near-end
						this.m_iASB      &= ~(1 << 8);
					}
					if((bData & (1 << 6)) != 0){
						// ASB_RECEND
						this.m_iASB      |= (1 << 10);
					}else{
						// remove Roll paper end information
						this.m_iASB      &= ~(1 << 10);
					}
					break;
				default:
					// Function types other than 4 keep the base conversion.
					base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					break;
			}
		}

		/// <summary>
		/// Setting ASB information
		/// </summary>
		protected override void InitializeASBInformation()
		{
			//ReliabilityCap matching
			try
			{
				// The base sets defaults first; the calls below override the bit each state is
				// reported on. An IllegalParameterException from any call stops the later calls
				// without an error.
				base.InitializeASBInformation();

				// Offline information
				// ASB_OFFLINE
				this.m_PrinterStateCapStruct.SetASB_Offline(1 << 27);
				//Cover opening information
				// ASB_COVER
				this.m_PrinterStateCapStruct.SetASB_Cover(1 << 29);
				//Paper-feed switch information
				// ASB_PAPERFEED
				this.m_PrinterStateCapStruct.SetASB_PaperFeed(1 << 30);
				//Push switch information information
				// ASB_FEEDBUTTON
				this.m_PrinterStateCapStruct.SetASB_FeedButton(1 << 17);
				//Mechanical error information
				// ASB_MECHANICAL
				this.m_PrinterStateCapStruct.SetASB_Mechanical(1 << 18);
				//Automatic cutting error information
				// ASB_AUTOCUTTER
				this.m_PrinterStateCapStruct.SetASB_Autocutter(1 << 19);
				//Non-recoverable error information
				// ASB_UNRECOVERABLE
				this.m_PrinterStateCapStruct.SetASB_UnRecoverable(1 << 21);
				//Recoverable error information
				// ASB_AUTOMATICALLY
				this.m_PrinterStateCapStruct.SetASB_Automatically(1 << 22);
				//Roll paper near-end detection information
				// ASB_RECNEAREND
				this.m_PrinterStateCapStruct.SetASB_RecNearEnd(1 << 8);
				//Roll paper end detection information
				// ASB_RECEND
				this.m_PrinterStateCapStruct.SetASB_RecEnd(1 << 10);
				//Paper near-end detection information
				// ASB_SLIPNEAREND
				this.m_PrinterStateCapStruct.SetASB_SlipNearEnd(1 << 14);
				//Paper-front detection information
				// ASB_TOF
				this.m_PrinterStateCapStruct.SetASB_TOF(1 << 13);
				//Paper position detection information
				// ASB_BOF
				this.m_PrinterStateCapStruct.SetASB_BOF(1 << 14);
				//Paper selection status information
				// ASB_SELECTSLIP
				this.m_PrinterStateCapStruct.SetASB_SelectSlip(1 << 0);
				//Printable paper information
				// ASB_PRINTABLESLIP
				this.m_PrinterStateCapStruct.SetASB_PrintableSlip(1 << 1);
				//Long paper motion detection information
				// ASB_EJECTION
				this.m_PrinterStateCapStruct.SetASB_Ejection(1 << 6);
				//Wait to print paper insertion
				// ASB_WAITINSERTION
				this.m_PrinterStateCapStruct.SetASB_WaitInsertion(1 << 9);
				//Wait for paper removal
				// ASB_WAITREMOVAL
				this.m_PrinterStateCapStruct.SetASB_WaitRemoval(1 << 11);

				//one out - roll paper , the other out - ink or ribbon
				this.m_PrinterStateCapStruct.SetCartridgeNumber(1);
			}
			catch(jp.co.mivolix.uposcommon.IllegalParameterException)
			{}
		}

		/// <summary>
		/// Regardless of response character response 3rd, 4th character check of response data about each model
		/// </summary>
		/// <param name="lTypeInfo">4th character</param>
		protected virtual void CheckTypeInfoB(long lTypeInfo)
		{
			// none
		}
	}

}
