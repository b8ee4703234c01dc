using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.H6000VI.pntr.init
{
	/// <summary>
	/// Device-side setup for this printer model: fills the command tables and capability flags the
	/// base initialization sends and reads, then queries the printer for paper width, image
	/// transfer mode and genuineness.
	/// </summary>
	public class H6000VI_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// Whether the device information has already been acquired
		/// </summary>
		protected bool m_bFirstInitialized;

		/// <summary>
		/// Memory switch default setting
		/// </summary>
		/// 
		/// <param name="iValue">
		/// value of PrinterSetting's DefaultMemSwitch element</param>
		/// 
		protected override void SetMemorySwitchSetting(int iValue)
		{
			// Only stored here; CreateMemorySwitchCommand compares it with DEF_SW_1 to decide
			// whether to overwrite switch rows 0 and 7.
			m_iDefaultMemSwitch = iValue;
		}

		/// <summary>
		/// Initializes an internal object.
		/// </summary>
		/// <param name="iPortType">
		/// Type of I/F</param>
		/// 
		protected override void InitializeObject(int iPortType)
		{
			// TM-H6000VI
			// supported function
			m_iOtherFunction |= SUPPORT_FONT_C;
			m_iOtherFunction |= SUPPORT_FONT_D;
			m_iOtherFunction |= SUPPORT_RASTER_GRAY;
			m_iOtherFunction |= SUPPORT_RECEIPT_OFFLINE;
			m_iOtherFunction |= SUPPORT_SLIP_OFFLINE;
			m_iOtherFunction |= SUPPORT_TWOBYTE_CHARACTER;

			//Bidirectional
			m_iSlipFunction |= AbstractPrinterInitialization.SLIP_BIDIRECTIONAL;

			// Endorse
			m_iOtherFunction |= SUPPORT_ENDORSE;

			// Receipt Paper Size
			m_iDeviceRecPaperSize = 0;
			
			// ASB command (05H or DLE EOT)
			m_abyASBCommand = new byte[] {0x1d, 0x28, 0x42, 0x07, 0x00, 0x61, 0x31, 0x2c, 0x33, 0x2d, 0x46, 0x37,		// Enable the status notification packet (ASB)
													0x1d, 0x61, 0xff};														//ASB enabled
			// Device information
			m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x45};

			// Receipt Paper Size
			m_abyCustmizeValueCommand = new byte[] {
													0x1d, 0x28, 0x45,			// GS  (   E 
													0x02, 0x00,					// Data byte 
													0x06, 0x00};				// Parameter 
			// Paired with the command above: the support function the base class expects for the
			// customize-value query.
			m_abyCustmizeValueSupportFunction = new byte[] {0x0c};

			// Realtime Status
			m_abyDLEEOTSupportFunction = new byte[][]{CMD_ST_PAPER_SENSOR,			// (00H, DLE EOT 01H)
													  CMD_ST_DRAWER_1,			// (01H, DLE EOT 01H)
													  CMD_ST_DRAWER_2,			// (02H, DLE EOT 01H)
													  CMD_ST_PRINTER,			// (03H, DLE EOT 01H)
													  CMD_ST_OFF_LINE,			// (04H, DLE EOT 01H)
													  new byte[]{0x05},			// (05H)
													  CMD_NONE,					// (06H, DLE EOT 01H)
													  CMD_ST_ERROR_SLIP};		// (08H, DLE EOT 02H)

			// Get Memory Switch
			m_abyGetMemSWCommand = new byte[] {0x1d, 0x28, 0x45,			// GS  (   E 
												0x02, 0x00,					// Data byte 
												0x04, 0x00};				// Parameter 
			// Memory switch numbers read back with the command above; DecidePrinterSetting later
			// looks at row 7 of the result.
			m_abyMemSWSupportNo = new byte[]{0x01, 0x08};

			// Initialize Memory Switch Command
			m_abyMemorySwitch[0][7] = 0x31;
			// Rows 0 and 7 are preset here, and SetColorSetting writes byte 4 of row 7, so this
			// table must be sized before InitializeObject runs.
			m_abyMemorySwitch[7][0] = 0x30;
			m_abyMemorySwitch[7][1] = 0x30;

			// Get Key code list for sheck NV Image
			m_abyGetKeyCodeCommand = new byte[] {0x1d, 0x28,			// GS  (
												0x4c,					// L
												0x04, 0x00,				// Data byte
												0x30,					// Class
												0x40,					// @
												0x4b,					// K
												0x43};					// C

			// Program setting Command
			m_abySettingCommand = new byte[][]{new byte[] {0x1b, 0x63, 0x33, 0x00,					// Paper sensor signal (ESC c 3 NUL)
															0x1b, 0x63, 0x34, 0x20},				// Ink low signal (ESC c 4 SP)

												new byte[] {0x1b, 0x63, 0x31, 0x02,					// Buzzer enable (ESC c 1 STX)
															0x1d, 0x50, 0xB4, 0xB4},				// Buzzer Callback Sequence (GS P ', ')

												new byte[] {0x1b, 0x63, 0x31, 0x04,					// Buzzer disable (ESC c 1 EOT)
															0x1d, 0x50, 0x50, 0x48},				// Buzzer Callback Sequence (GS P P H)

												new byte[]{},
												new byte[] {0x1d, 0x28, 0x48, 0x02, 0x00, 0x40, 0x01} };					// Event notification (GS ( H STX NUL @ SOH)
												
			// The endorse font mode of the USB serial compatible port fills the empty fourth
			// setting command; on other ports that entry stays empty.
			if (this.m_objPortControl is PortControl_USBSerialCompatible && ((PortControl_USBSerialCompatible)this.m_objPortControl).EndorseFontMode) {
				this.m_abySettingCommand[3] = new byte[] {
					0x1b,
					0x63,
					0x31,
					0x40,
					0x1d,
					0x50,
					0x50,
					0x48
				};
			}

			// Realtime Status setting command
			switch (iPortType)
			{
				// On these interfaces the offline response is switched off (last parameter byte
				// 0x00) and the offline capability flags are cleared.
				case AbstractPrinterInitialization.PORT_TYPE_USB:
				case AbstractPrinterInitialization.PORT_TYPE_ETHERNET:
				case AbstractPrinterInitialization.PORT_TYPE_BLUETOOTH:
					// When USB, Ethernet or Bluetooth is used, Offline response is not defined.
					// Offline response after release the access restriction is set.
					m_abyOfflineResponseSetting = new byte[] {0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,			// Offline response return setting(FuncNum49 */
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x00,		// Clear offline response 1
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x00};		// Clear offline response 2
					// Reset flag to disable these functions
					m_iOtherFunction &= ~SUPPORT_RECEIPT_OFFLINE;
					m_iOtherFunction &= ~SUPPORT_SLIP_OFFLINE;
					break;

				// Serial and other interfaces keep offline responses on (last parameter byte
				// 0x01), so the offline flags set above remain.
				default:
					// Offline respone (DLE EOT4) setting
					m_abyOfflineResponseSetting = new byte[] {0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,			// Offline response return setting(FuncNum49 */
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x01,			// Clear offline response 1
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x01};			// Clear offline response 2
					break;
			}


			// Setting receipt paper size when a device can be selected.
			m_iDeviceRecPaperSize = AbstractPrinterInitialization.PAPER_UNKNOWN;
			
			// Get detail info
			m_bCheckMIVOLIXDevice = true;
		}

		/// <summary>
		/// Detail information
		/// </summary>
		/// <param name="bFlag">
		/// Whether the detail information is acquired</param>
		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);
			if(bFlag == true) {
				m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x41, 0x42, 0x43, 0x44, 0x45};
			}
			else {
				m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x45};
			}
		}

		/// <summary>
		/// Checks a setting for Color.
		/// </summary>
		/// <param name="iColorSetting">
		/// Value of Color element</param>
		public override void SetColorSetting(int iColorSetting)
		{
            m_iColorSetting = iColorSetting;
			switch (m_iColorSetting)
			{
				// Colour setting maps to memory switch 8 byte 4: 1 gives '0', 3 gives '1', and any
				// other value including -1 gives '2'.
				case 1:
					m_abyMemorySwitch[7][4] = 0x30;
					break;
				case 3:
					m_abyMemorySwitch[7][4] = 0x31;
					break;
				case -1:
					m_abyMemorySwitch[7][4] = 0x32;
					break;
				default:
					m_abyMemorySwitch[7][4] = 0x32;
					break;
			}
		}

		/// <summary>
		/// Checks receipt paper width setting.
		/// </summary>
		/// <param name="iReceiptPaperSize">Receipt paper width</param>
		public override void SetReceiptPaperSize(int iReceiptPaperSize)
		{
            m_iReceiptPaperSize = iReceiptPaperSize;
		}

		/// <summary>
		/// Checks printer functions.
		/// </summary>
		///
		protected override void CheckPrinterFunction()
		{
			// Base capability checks run first because the slip flags tested below come from them.
			base.CheckPrinterFunction();

			// Compatible with color slip
			if ((m_iSlipFunction & SLIP_COLOR_SUPPORTED) != 0)
			{
				m_iOtherFunction |= SUPPORT_EXT_GRAPHIC_GRAY;
			}

			// Image
			if ((m_iOtherFunction & SUPPORT_NV_IMAGE) != 0)
			{
				// Paper Save mode
				if ((m_iOtherFunction & SUPPORT_GRAPHIC_GRAY) != 0)
				{
					// The sharpness probe runs only when NV image and gray graphics are supported
					// but extended gray is not yet set, which a colour slip would already have set
					// above.
					if ((m_iOtherFunction & SUPPORT_EXT_GRAPHIC_GRAY) == 0)
					{
						CheckSharpnessFunction();
					}
				}
			}
			// Get printer image comm
			// Image transfer
			if((m_iSlipFunction & SLIP_IMAGE_COMMUNICATION_UNDEFINED_COLOR) != 0)
			{
				UpdateImageTransfer();
			}
			// Colour slip models use a longer ASB enable command (data length 9 instead of 7) and
			// poll slip error status with DLE EOT 08H 02H in slot 7.
			if((m_iSlipFunction & AbstractPrinterInitialization.SLIP_COLOR_SUPPORTED) != 0) {
				m_abyASBCommand = new byte[] {0x1d, 0x28, 0x42, 0x09, 0x00, 0x61, 0x31, 0x2c, 0x33, 0x2d, 0x45,		// Enable the status notification packet (ASB)
														0x38, 0x46, 0x37,
														0x1d, 0x61, 0xff};													//ASB enabled
				m_abyDLEEOTSupportFunction[7] = new byte[]{0x08, 0x02};
				try {
					//ASB_Card
					this.m_PrinterStateCapStruct.SetASB_Card(ASB_Card);
				}
				catch (IllegalParameterException ){
				}
			}

			// Detailed colour slip models also poll function 06H and replace the paper sensor and
			// fourth setting commands.
			if((m_iSlipFunction & AbstractPrinterInitialization.SLIP_COLOR_DETAILED) != 0) {
				m_abyDLEEOTSupportFunction[6] = new byte[]{0x06};
				m_abySettingCommand[0] = new byte[] {0x1b, 0x63, 0x33, 0x00,							// Paper sensor signal (ESC c 3 NUL)
														0x1b, 0x63, 0x34, 0xa0};
				m_abySettingCommand[3] = new byte[] {0x1b, 0x63, 0x31, 0x08,							// Buzzer enable (ESC c 1 STX)
														0x1d, 0x50, 0x50, 0x48};
				try {
					//ASB_SelectVali
					this.m_PrinterStateCapStruct.SetASB_SelectVali(ASB_SelectVali);
					//ASB_PrintableVali
					this.m_PrinterStateCapStruct.SetASB_PrintableVali(ASB_PrintableVali);
					//ASB_Vali
					this.m_PrinterStateCapStruct.SetASB_Vali(ASB_Vali);
				}
				catch (IllegalParameterException ){
				}
			}

			// Extensive ASB
			if((m_iSlipFunction & SLIP_MULTI_COMPATIBLE) != 0 || (m_iSlipFunction & SLIP_COLOR_SUPPORTED) != 0 || (m_iSlipFunction & 4) != 0)
			{
				// One extended ASB enable command serves all three slip features; each feature
				// then registers only its own bits.
				m_abyExtASBCommand = new byte[]{0x1c, 0x28, 0x65, 0x02, 0x00, 0x33, 0xff};				//ASB extended function enabled
				try {
					if((this.m_iSlipFunction & SLIP_MULTI_COMPATIBLE) != 0)
					{
						//ExtASB_SelectMICR
						this.m_PrinterStateCapStruct.SetExtASB_SelectMICR(ExtASB_SelectMICR);
					}
					if((this.m_iSlipFunction & SLIP_COLOR_SUPPORTED) != 0) {
						//ExtASB_SelectCard
						this.m_PrinterStateCapStruct.SetExtASB_SelectCard(ExtASB_SelectCard);
					}
					if((this.m_iSlipFunction & 4) != 0) {
						//ExtASB_SelectReverse
						this.m_PrinterStateCapStruct.SetExtASB_SelectReverse(ExtASB_SelectReverse);
					}
				}
				catch (IllegalParameterException ){
				}
			}

			// Get receipt paper size from GS(E 0x06 0x03
			byte[] abyCommand = new byte[]{ 0x1d, 0x28, 0x45, 02, 0, 0x06, 0x03 };
			// Holding m_lockResponse keeps m_abyResponseData from being overwritten by another
			// request between the send and the read below.
			lock (m_lockResponse)
			{
				try
				{
					// Change access level to CONTROL_INITIALIZE
					SetWaitResponceMode(AbstractPrinterControl.OPOS_CL_MANUFACTURER);

					// Get Receipt Paper Size command
					OutputData(abyCommand, true);

					// Wait for Response
					WaitResponse(jp.co.mivolix.upos.core.v1_14_0001.pntr.AbstractPrinterControl.OPOS_CL_MANUFACTURER, m_lTimeout);

				}
				catch (PosControlException e)
				{
					// The wait mode is reset before rethrowing so later responses are not held for
					// this request.
					ResetWaitResponceMode();
					throw e;
				}
				// Processing under the timeout time
				if (m_abyResponseData == null)
				{
					//ErrorResponse
					throw new PosControlException(
						"Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
				}

				// Byte 4 of the reply holds the width code: '6' means 80 mm and '2' means 58 mm;
				// other codes leave the size unchanged before the scaling below.
				byte bRecPaperSize = m_abyResponseData[4];
				if (bRecPaperSize == 0x36)
				{
					m_iDeviceRecPaperSize = 80;
				}
				else if (bRecPaperSize == 0x32)
				{
					m_iDeviceRecPaperSize = 58;
				}
				// Scales to hundredths of a millimetre, e.g. 80 becomes 8000.
				m_iDeviceRecPaperSize *= 100;

				// TM.CustomValue.3
				GetPHInfomation.SetDeviceInformation(INFO_CUSTOM_3, (int)bRecPaperSize, 1611071502, m_objPortControl);
				// When the offline command execute function is available, offline responses are
				// turned off just as for USB, Ethernet and Bluetooth, and the extended ASB takes
				// over offline reporting.
				if (m_bOfflineCommandExecuteFunction)
				{
					// SetExtendedASB
					m_abyExtASBCommand = new byte[]{ 0x1c, 0x28, 0x65, 02, 0, 0x33, 0xff };

					try
					{
						// RecVali
						this.m_PrinterStateCapStruct.SetExtASB_RecOffline(ExtASB_RecOffline);
						// SlpVali
						this.m_PrinterStateCapStruct.SetExtASB_SlpOffline(ExtASB_SlpOffline);
						// OfflineExecute
						this.m_PrinterStateCapStruct.SetExtASB_OfflineExecute(ExtASB_OfflineExecute);
					}
					catch (IllegalParameterException ){
					}

					m_abyOfflineResponseSetting = new byte[] {0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,			// Offline response return setting(FuncNum49 */
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x00,			// Clear offline response 1
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x00};			// Clear offline response 2
					// Reset flag to disable these functions
					m_iOtherFunction &= ~SUPPORT_RECEIPT_OFFLINE;
					m_iOtherFunction &= ~SUPPORT_SLIP_OFFLINE;
				}

				m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(m_bOfflineCommandExecuteFunction);
			}
		}

        /// <summary>
        /// Check sharpness function.
        /// </summary>
        protected virtual void CheckSharpnessFunction()
		{
			// FuncNum=0x28 : Set the number of graphic large type area record transfers to "NVGrayLevel", and set the completion flag
			// FuncNum=0x50 : Get completion flag for graphic large type area record transfer
			// Command to follow when GrayLevel is available
			byte[] abyCommand1 = new byte[]{ 0x1c, 0x28, 0x67, 05, 00, 0x28, 0x30, 0x01, 0x32, 0x00 };
			// Both commands are sent before a single wait, so the reply read below belongs to the
			// second command, the completion flag.
			byte[] abyCommand2 = new byte[]{ 0x1c, 0x28, 0x67, 02, 00, 0x50, 0x30 };
			lock (m_lockResponse)
			{
				try
				{
					//Change access level to CONTROL_INITIALIZE
					SetWaitResponceMode(AbstractPrinterControl.OPOS_CL_MANUFACTURER);
					// Number of graphic large type area record transfers/No. of graphic type broad area transfer bytes
					OutputData(abyCommand1, true);
					// Transmission completion flag acquisition
					OutputData(abyCommand2, true);
					// Wait for Response in timeout ms
					WaitResponse(AbstractPrinterControl.OPOS_CL_MANUFACTURER, m_lTimeout);
				}
				catch (PosControlException e)
				{
					ResetWaitResponceMode();
					throw e;
				}

				// Processing under the timeout time
				if (m_abyResponseData == null || m_abyResponseData.Length < 11)
				{
					//ErrorResponse
					throw new PosControlException(
						"Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
				}
			}
			
			// Support graphic extension setting
			if (m_abyResponseData.Length < BUFSIZE_GET_STATE_IMAGE_COMMAND)
			{
				// A reply shorter than the full state length means extended gray is not supported,
				// so the flag is cleared and the sharpness setting is left untouched.
				m_iOtherFunction &= ~SUPPORT_EXT_GRAPHIC_GRAY;
				return;
			}

			// Get transmission comleted flag : NV_GRAPHIC_size="50"=Completed
			if((m_abyResponseData[10] == 0x35) && (m_abyResponseData[11] == 0x30))
			{
				// Support graphic extension setting
				m_iOtherFunction |= SUPPORT_EXT_GRAPHIC_GRAY;
				// Support print density
				m_iDeviceSharpnessWith = 1;
			}
		}

		/// <summary>
		/// Update image transfer type.<br/>
		/// </summary>
		protected virtual void UpdateImageTransfer() 
		{
			// Without a configured transfer type the printer is neither set nor queried.
			if(m_iImageCommType == AbstractPrinterInitialization.NV_IMAGE_COMM_UNDEF) {
				return;
			}

			byte[] abyCommand1 = null, abyCommand2 = null;

			// Set transmission method command.
			abyCommand1 = new byte[]{ 0x1c, 0x28, 0x67, 02, 00, 0x3C, 0x31 };

			if(m_iImageCommType == NV_IMAGE_COMM_1) {
				// Parameter byte 6 selects the method: '0' for NV_IMAGE_COMM_1 and '1' otherwise.
				abyCommand1[6] = 0x30;
			}

			// Command to get transmission method : 1C 28 67 02 00 64 30
			abyCommand2 = new byte[]{ 0x1c, 0x28, 0x67, 02, 00, 0x64, 0x30 };

			lock (m_lockResponse)
			{
				try
				{
					//Change access level to CONTROL_INITIALIZE
					SetWaitResponceMode(AbstractPrinterControl.OPOS_CL_MANUFACTURER);

					// Transmission restart
					if (abyCommand1 != null ) OutputData(abyCommand1, true);

					// Transmission method acquisition
					OutputData(abyCommand2, true);

					// Wait for Response in timeout ms
					WaitResponse(AbstractPrinterControl.OPOS_CL_MANUFACTURER, m_lTimeout);
				}
				catch (PosControlException e)
				{
					ResetWaitResponceMode();
					throw e;
				}

				// Processing under the timeout time
				if (m_abyResponseData == null || m_abyResponseData.Length != BUFSIZE_GET_IMAGE_COMM_TYPE)
				{
					//ErrorResponse
					throw new PosControlException(
						"Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
				}

				// The reply characters '4''8' at bytes 5 and 6 mean block transmission; every
				// other value is treated as batch transmission.
				if((m_abyResponseData[5] == 0x34) && (m_abyResponseData[6] == 0x38)) {
					// "48"=IMAGE_COMM_NV_IMAGE_BLOCK_TRANSMISSION
					m_iOtherFunction |= AbstractPrinterInitialization.SUPPORT_IMAGE_COMM_NV_IMAGE_BLOCK_TRANSMISSION;
					this.m_iDeviceImageCommType = AbstractPrinterInitialization.NV_IMAGE_COMM_1;
				}
				else {
					// "30"=IMAGE_COMM_NV_IMAGE_BATCH_TRANSMISSION
					this.m_iDeviceImageCommType = AbstractPrinterInitialization.NV_IMAGE_COMM_0;
				}

			}
		}

		/// <summary>
		/// A memory switch initialization command is generated.
		/// </summary>
		/// 
		/// <returns>
		/// Initialization command of memory switch</returns>
		/// 
		protected override byte[] CreateMemorySwitchCommand()
		{
			// When writing default memory switch to printer, only USB/TCP/BT/WI-FI Print service
			if (m_iDefaultMemSwitch == DEF_SW_1) {
				// DEF_SW_1 replaces rows 0 and 7 completely, including the single bytes that
				// InitializeObject and SetColorSetting set.
				m_abyMemorySwitch[0] = new byte[] {0x32,0x32,0x32,0x32,0x32,0x32,0x32,0x30};
				m_abyMemorySwitch[7] = new byte[] {0x30,0x30,0x32,0x32,0x30,0x30,0x32,0x32};
			}
			byte[] abyDefaultMemorySwitch = base.CreateMemorySwitchCommand();
			// An empty command with DEF_SW_1 means the base could not build the switch write, so
			// it fails instead of silently skipping the write.
			if (m_iDefaultMemSwitch == DEF_SW_1 && abyDefaultMemorySwitch.Length == 0) {
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
			}
			return abyDefaultMemorySwitch;
		}

		/// <summary>
		/// Effective appearance is acquired from Memory switch information.
		/// </summary>
		protected override void DecidePrinterSetting()
		{
			// Color printing setting
			if (m_abyCurrentMemorySwitch[7][4] == 0x31)
			{
				// Switch byte '1' means black plus monochrome and '0' means black only; any other
				// value leaves the current colour setting unchanged.
				m_iDeviceColorSetting = PTR_CL_BLACK;
				m_iDeviceColorSetting |= PTR_CL_MONOCHROME;
			}
			else if (m_abyCurrentMemorySwitch[7][4] == 0x30)
			{
				m_iDeviceColorSetting = PTR_CL_BLACK;
			}
		}

		/// <summary>
		/// The realtime state data based on the setting acquired from a device is converted into ASB.
		/// </summary>
		/// 
		/// <param name="iFunctionType">
		/// Function type of DLE EOT command</param>
		/// <param name="iOptionCommand">
		/// Option command for information acquisition</param>
		/// <param name="bData">
		/// Data that were obtained from the printer</param>
		/// 
		protected override void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			switch (iFunctionType)
			{
				case FST_SLIP:					// Data for GET SLIP STATUS (DLE EOT 02H)
					// In the case of bidirectionality, print preparation (number 05)
					if (iOptionCommand == OPT_ST_PAPER_SENSOR)
					{
						// Mechanical signal in the slip paper sensor data sets or clears the top
						// edge update bit, so the ASB follows each reading.
						if ((bData & ASB_MECHANICAL_SIGNAL) != 0) {
							m_iASB |= ASB_EXT_UPDATE_TOP_EDGE;
						}
						else {
							m_iASB &= ~ASB_EXT_UPDATE_TOP_EDGE;
						}
					}	
					break;

				case FST_PRINTER:				// Data for GET PRINTER STATUS (DLE EOT 03H)
					// RAM being overheated
					if ((bData & 0x08) != 0)
					{
						// Each status bit both sets and clears its ASB bit, so a condition that
						// ends is also cleared on the next reading.
						m_iASB |= ASB_RECOVERY_ERROR;
					}
					else
					{
						m_iASB &= ~ASB_RECOVERY_ERROR;
					}
					// RAM overheat countermeasures in progress
					if ((bData & 0x40) != 0)
					{
						m_iASB |= ASB_AUTO_RECOVERY_ERROR;
					}
					else
					{
						m_iASB &= ~ASB_AUTO_RECOVERY_ERROR;
					}
					break;

				case FST_ERROR:					// Data for GET ERROR STATUS (DLE EOT 04H)
					// Error cause
					if ((bData & 0x04) != 0)
					{
						m_iASB |= ASB_AUTOCUTTER_ERROR;
					}
					else
					{
						m_iASB &= ~ASB_AUTOCUTTER_ERROR;
					}
					// No paper while printing.
					if ((bData & 0x40) != 0)
					{
						m_iASB |= ASB_MECHANICAL_ERROR;
					}
					else
					{
						m_iASB &= ~ASB_MECHANICAL_ERROR;
					}
					break;

				case FST_ERROR_SLIP:			// Data for GET SLIP PAPER STATUS (DLE EOT 08H)
					// The mechanical error bit is cleared first and set again only if bits 0x60
					// are present, so only this reading decides it.
					if (iOptionCommand == OPT_ST_SLIP_SHEET)
					{
						// Remove slip sheet
						m_iASB &= ~ASB_MECHANICAL_ERROR;

						// Set the error informations
						if ((bData & 0x60) != 0)
						{
							m_iASB |= ASB_MECHANICAL_ERROR;
						}
					}
					break;

				// All other function types keep the base conversion.
				default:
					// Others
					base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					break;
			}
		}

		/// <summary>
		/// Status notification reference
		/// </summary>
		protected override void InitializeASBInformation()
		{
			// A rejected registration ends the try block, so the ASB bits listed after it are not
			// registered.
			try
			{
				base.InitializeASBInformation();
				// Set the OFFLINE bit when releasing the printer offline.................. 1
				this.m_PrinterStateCapStruct.SetASB_Offline(ASB_OFFLINE);
				// Set the COVER bit when opening the printer cover........................ 1
				this.m_PrinterStateCapStruct.SetASB_Cover(ASB_COVER);
				// Set the PAPER FEED bit when detecting presence of paper in position P1.. 1
				this.m_PrinterStateCapStruct.SetASB_PaperFeed(ASB_PAPERFEED);
				// Set the Wait in status bit when releasing the wait-in-status......... 1
				this.m_PrinterStateCapStruct.SetASB_WaitOnline(AbstractPrinterInitialization.ASB_WAITONLINE);
				// Set the BUTTON bit when pressing the feed button...................... 1
				this.m_PrinterStateCapStruct.SetASB_FeedButton(AbstractPrinterInitialization.ASB_FEED_BUTTON);
				// Set the ERROR bit when an error (cover open or auto-cutter) occurs.... 1
				this.m_PrinterStateCapStruct.SetASB_Mechanical(AbstractPrinterInitialization.ASB_MECHANICAL);
				// Set the ERROR bit when an error (cover open or auto-cutter) occurs.... 1
				this.m_PrinterStateCapStruct.SetASB_Autocutter(AbstractPrinterInitialization.ASB_AUTOCUTTER);
				// Setting the UNRECOVERABLE bit when an error occurs...................... 1
				this.m_PrinterStateCapStruct.SetASB_UnRecoverable(AbstractPrinterInitialization.ASB_UNRECOVERABLE);
				// Setting the AUTO RECOVERABLE: bit when an error occurs.................... 1
				this.m_PrinterStateCapStruct.SetASB_Automatically(AbstractPrinterInitialization.ASB_AUTORECOVERED);
				// Setting the ROLL PAPER NEAR END bit if roll paper is low................ 1
				this.m_PrinterStateCapStruct.SetASB_RecNearEnd(AbstractPrinterInitialization.ASB_RECNEAREMPTY);
				// Setting the ROLL PAPER END bit if roll paper runs out................... 1
				this.m_PrinterStateCapStruct.SetASB_RecEnd(AbstractPrinterInitialization.ASB_RECEMPTY);
				// Setting the SLIP PAPER NEAR END bit if slip paper is low................. 1
				this.m_PrinterStateCapStruct.SetASB_SlipNearEnd(AbstractPrinterInitialization.ASB_SLPNEAREMPTY);
				// Setting the BOF bit when slip is set............................ 1
				this.m_PrinterStateCapStruct.SetASB_TOF(AbstractPrinterInitialization.ASB_TOF);
				// Setting the EOF bit when printing is finished........................... 1
				this.m_PrinterStateCapStruct.SetASB_BOF(AbstractPrinterInitialization.ASB_BOF);
				// Setting the SELECT SLIP bit when the slip is printable.................... 1
				this.m_PrinterStateCapStruct.SetASB_SelectSlip(AbstractPrinterInitialization.ASB_SELECTSLIP);
				// Setting the SELECT SLIP bit when the slip is printable.................... 1
				this.m_PrinterStateCapStruct.SetASB_PrintableSlip(AbstractPrinterInitialization.ASB_PRINTABLESLIP);
				// Setting the EXTERNAL SLIP EJECT bit when an external slip eject has been performed. 1
				this.m_PrinterStateCapStruct.SetASB_Ejection(ASB_EJECTION);
				// Setting the WAIT IN SLIP bit when slip insertion wait state is entered....................... 1
				this.m_PrinterStateCapStruct.SetASB_WaitInsertion(ASB_WAITINSERTION);
				// Setting the WAIT OUT SLIP bit when slip removal wait state is entered.......... 1
				this.m_PrinterStateCapStruct.SetASB_WaitRemoval(ASB_WAITREMOVAL);
			}
			catch (IllegalParameterException )
			{
			}
		}

		/// <summary>
		/// Check NV image setting.
		/// </summary>
		protected override void CheckNVImageSetting()
		{
			// Without a logical name or a key code query there is no stored image setting to
			// compare against.
			if (m_strLogicalName == null || m_strLogicalName.Length == 0 || 
                m_abyGetKeyCodeCommand == null || m_abyGetKeyCodeCommand.Length == 0)
			{
				return;
			}
			
			// Occurs an exception when it fails in the processing of NV memory image.
			byte[] abyCommand = {0x06};
			// At most two passes: download once, then check once more. The longer wait is used
			// only for the pass after a download.
			int iCheckNVImageCount = 0;
			long timeAccessed = 0;
            
			do
			{
				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				byte[] abyReturn;
				lock (m_lockResponse)
				{
					// The key code list can come in several packets; reading continues until one
					// has 0x40 in byte 2.
					bool bDleEOT = false;
					try
					{
						// Set the READ mode, and access level to CONTROL_INITIALIZE
						SetWaitResponceMode(AbstractPrinterControl.OPOS_CL_MANUFACTURER);

						// ---------------------------------
						// GetNVImageKeyCodeList
						// ---------------------------------
						OutputData(m_abyGetKeyCodeCommand, true, AbstractPrinterInitialization.TIMEOUT, true);

					}
					catch (PosControlException e)
					{
						ResetWaitResponceMode();
						throw e;
					}
					do
					{
						// Wait for Response
						WaitResponse(AbstractPrinterControl.OPOS_CL_MANUFACTURER, m_lTimeout + timeAccessed);

						// Processing under the timeout time
						if (m_abyResponseData == null || m_abyResponseData.Length < 4 || (m_abyResponseData.Length - 4) % 2 != 0)
						{
							//ErrorResponse
							throw new PosControlException(
								"Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
						}

						// Byte 3 up to the last byte is payload; the length check above makes this
						// an even number of bytes.
						stream.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);
						if (m_abyResponseData[2] == 0x40)
						{
							bDleEOT = true;
						}
						try
						{
							// Set the Read mode.
							SetWaitResponceMode(AbstractPrinterControl.OPOS_CL_MANUFACTURER);

							// Send ACK
							OutputData(abyCommand, false, -1, true);
						}
						catch (PosControlException)
						{
							// A failed ACK only resets the wait mode; the next wait then times out
							// if no further packet arrives.
							ResetWaitResponceMode();
						}
					} while (bDleEOT == false);
				}

				abyReturn = new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv.CheckNVImage().GetNVImageSetting(m_strLogicalName, stream.ToArray(), m_iNVLevel);

				// No image data to write means the stored images already match, so the check ends.
				if (abyReturn == null || abyReturn.Length == 0)
				{
					return;
				}

				if (iCheckNVImageCount < 2)
				{
					// ---------------------------------
					// Download NV image
					// ---------------------------------
					OutputData(abyReturn, true, AbstractPrinterInitialization.TIMEOUT, true);

					// Timeout
					timeAccessed = (int)(abyReturn.Length * m_fBaseTime) + 270000;
				}

				// After the second pass any difference found is not downloaded again.
				iCheckNVImageCount++;

			} while (iCheckNVImageCount < 2);
		}

		/// <summary>
		/// Checks verifiability of printer.
		/// </summary>
		protected override void CheckMIVOLIXDevice()
		{
			// valid command
			base.CheckMIVOLIXDevice();

			// Invalid command
			Verifiability verifiability = new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.Verifiability();
            // 32639 is 0x7F7F, then the value is masked to one byte, so high is always 0 and the
            // value is in the range 0 to 255.
            int iRandomValue = new System.Random((int)(System.DateTime.Now.Ticks / 10000L)).Next() & 32639;
			iRandomValue = iRandomValue & 0x00FF;
			int	 high = iRandomValue >> 8; 

            
            byte[] abyCommand = verifiability.GetVerifiabilityCommand(0x31, iRandomValue, high);

			lock (m_lockResponse)
			{
				try
				{
					//Change access level to CONTROL_INITIALIZE
					SetWaitResponceMode(10);
					OutputData(abyCommand, true);
					// Wait for Response
					WaitResponse(10, m_lTimeout);
				}
				catch (PosControlException e)
				{
					ResetWaitResponceMode();
					throw e;
				}

				// Processing under the timeout time
				if (m_abyResponseData == null || m_abyResponseData.Length < 20)
				{
					//ErrorResponse
					throw new PosControlException(
						"The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}

				// Each byte becomes one char, so this keeps the raw byte values without decoding.
				char[] szTemp = new char[m_abyResponseData.Length];
				m_abyResponseData.CopyTo(szTemp, 0);

				// The 16 characters starting at offset 3 hold the device answer checked against
				// the random value sent.
				String szVerifiabilityDeviceChar = new String(szTemp, 3, 16);
                if (!verifiability.CheckPattern(1,
                                                                     iRandomValue,
                                                                     szVerifiabilityDeviceChar))
                {
					throw new PosControlException(
						"The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
                }
			}
		}

		/// <summary>
		/// Initializes a corresponding device.
		/// </summary>
		protected override void InitializeCommon()
		{
			// Acquire Device Information
			if (m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct) {
				// The port handler must be ready before the device information queries that
				// follow.
				CheckPortHandlerInitialized();
			}
			GetDeviceInformation();

			// When the device information query failed, a realtime query is tried as a fallback;
			// its errors are ignored so that initialization continues.
			if(m_bSuccessDeviceInformatino == false) {
				// Communication test command runs 
				try {
					GetRealtimeDeviceInformation();
				}catch(Exception) {
				}
			}

			// Initialize printer
			ResetPrinter();

			// Change realtime state : Automatic transmission->Acquisition by request
			try
			{
				// Automatic status sending is turned off during setup and on again at the end so
				// that unasked status does not mix with query replies.
				GetPrinterStatus(false);
			}
			catch (PosControlException ex)
			{
				throw ex;
			}

			// Check a printer device 
			try
			{
				CheckMIVOLIXDeviceForPCS();
			}
			catch (PosControlException ex)
			{
				throw ex;
			}

			// Check a printer function 
			try
			{
				CheckPrinterFunction();
			}
			catch (PosControlException ex)
			{
				throw ex;
			}
			
			// Get a printer setting
			try
			{
				CheckPrinterSetting();
			}
			catch (PosControlException ex)
			{
				throw ex;
			}

			// Update a printer setting
			try
			{
				UpdatePrinterSetting();
			}
			catch (PosControlException ex)
			{
				throw ex;
			}
			
			// Decide a printer setting
			try
			{
				DecidePrinterSetting();
			}
			catch (PosControlException ex)
			{
				throw ex;
			}

			// Change realtime state : Acquisition by request->Automatic transmission
			try
			{
				GetPrinterStatus(true);
			}
			catch (PosControlException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Obtains device information and reflects it in internal information.
		/// </summary>
		protected override void GetDeviceInformation()
		{
			// The reply ends with a NUL in UTF-16LE, so iOverHead is its length in bytes (2),
			// which is taken off each received length.
			string szOverHead = new System.Text.StringBuilder("\0").ToString();		// Final Terminating Character of NUL
			string strDeviceCode = null;
			strDeviceCode = "UTF-16LE";									// For Unicode

			int iOverHead = 1;

			try
			{
				iOverHead = System.Text.Encoding.GetEncoding(strDeviceCode).GetBytes(szOverHead).Length;
			}
			catch(Exception)
			{
			}

			// Once the manufacturer name has been read, later calls skip the queries; only
			// iOverHead is computed before this check.
			if(m_bFirstInitialized == true) {
				return;
			}

			// Get protocol information
			PortHandlerIOStruct phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_PROTOCOL, INFOHANDLE_PARAM_PROTOCOL, m_objPortControl);

			// Acquire language information
			String strCommand;
			try
			{
				strCommand = new String(System.Text.Encoding.GetEncoding(strDeviceCode).GetString(phIOStruct.GetRecvData()).ToCharArray(), 0, phIOStruct.GetRecvByte() - iOverHead);
				if(strCommand.Length >= 1)
				{
					AnalyzeLanguage(strCommand);
				}
			}
			catch(Exception )
			{
			}

			// Get receipt paper size
			phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_CUSTOM_3, INFOHANDLE_PARAM_CUSTERM_3, m_objPortControl);
			// Default is 80 mm; only a reply that starts with '2' selects 58 mm.
			this.m_iDeviceRecPaperSize = AbstractPrinterInitialization.PAPER_80MM;

			strCommand ="";
			try
			{
				strCommand = new String(System.Text.Encoding.GetEncoding(strDeviceCode).GetString(phIOStruct.GetRecvData()).ToCharArray(), 0, phIOStruct.GetRecvByte() - iOverHead);
			}
			catch(Exception )
			{
			}

			if(strCommand.Length >= 1) {
				if(strCommand[0] == '2') {
					this.m_iDeviceRecPaperSize = AbstractPrinterInitialization.PAPER_58MM;
				}
			} else {
				// Initialize again when it runs the initialization
				if( (m_objInitListener.Count > 0) 
					&& (( (System.Delegate) m_objInitListener[0]).Target.ToString().EndsWith("jp.co.mivolix.upos.H6000VI.pntr.H6000VIService")) )
				{
					// An empty paper width reply for the H6000VI service marks device information
					// as failed, so InitializeCommon falls back to the realtime query.
					m_bSuccessDeviceInformatino = false;
				}
			}

			// Get printer information for GET_PRINTERTYPE_INFO
			phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_PRINTER_TYPEINFO, INFOHANDLE_PARAM_PRINTER_TYPEINFO, m_objPortControl);

			int iRecieptCount = phIOStruct.GetRecvByte();
			byte[] abyRecieve = phIOStruct.GetRecvData();
			// The two low bytes are combined little-endian, e.g. 0x34,0x12 gives 0x1234.
			if(iRecieptCount > 2) {
				m_lTypeInfo = abyRecieve[0] | 
					(abyRecieve[1] << 8);

				CheckTypeInfo(m_lTypeInfo);
			}

			// Acquire printer information on real-time status
			phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_PRINTER_TYPE_ID, INFOHANDLE_PARAM_PRINTER_TYPE_ID, m_objPortControl);

			int iGetCount = phIOStruct.GetRecvByte();
			byte[] abyGet = phIOStruct.GetRecvData();
			// Only a reply of exactly the expected length is used; otherwise m_iTypeID keeps its
			// earlier value.
			if(iGetCount == AbstractPrinterInitialization.BUFSIZE_GET_PRINTERID_RESPONSE)
			{
				byte[] arrTmp = new byte[iGetCount];
				System.Array.Copy(abyGet, 0, arrTmp, 0, iGetCount);
				
				// Byte order of device
				m_iTypeID = arrTmp[0];
				m_iTypeID |= arrTmp[1] << 8;
				m_iTypeID |= arrTmp[2] << 16;
				m_iTypeID |= arrTmp[3] << 24;
			}

			// Get Manufacturer name
			phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_MANUFACTURER_NAME, INFOHANDLE_PARAM_MANUFACTURER_NAME, m_objPortControl);
			try
			{
				String strTmp = System.Text.Encoding.GetEncoding(strDeviceCode).GetString(phIOStruct.GetRecvData(), 0, phIOStruct.GetRecvByte() - iOverHead);
				if(strTmp.Length >= 1)
				{
					m_strManufacturerName = strTmp;
					// Only a non-empty manufacturer name marks device information as acquired, so
					// a failed read is retried on the next call.
					m_bFirstInitialized = true;
				}
			}
			catch(Exception )
			{
			}

			// Get device serial number
			phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_SERIAL_NO, INFOHANDLE_PARAM_SERIAL_NO, m_objPortControl);
			try
			{
				String strTmp = System.Text.Encoding.GetEncoding(strDeviceCode).GetString(phIOStruct.GetRecvData(), 0, phIOStruct.GetRecvByte() - iOverHead);
				if (strTmp.Length >= 1)
				{
					m_strSerialNo = strTmp;
				}
			}
			catch(Exception )
			{
			}

			// Rough detail information acquisition
			if(m_bCheckDetailInfo == false) {

				// Get firmware version
				phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_FIRM_VERSION, INFOHANDLE_PARAM_FIRM_VERSION, m_objPortControl);
				try
				{
					String strTmp = System.Text.Encoding.GetEncoding(strDeviceCode).GetString(phIOStruct.GetRecvData(), 0, phIOStruct.GetRecvByte() - iOverHead);
					if(strTmp.Length >= 1)
					{
						m_strFirmVersion = strTmp;
					}
				}
				catch(Exception )
				{
				}

				// Get model name
				phIOStruct = GetPHInfomation.GetDeviceInformation(INFO_MODEL_NAME, INFOHANDLE_PARAM_MODEL_NAME, m_objPortControl);
				try
				{
					String strTmp = System.Text.Encoding.GetEncoding(strDeviceCode).GetString(phIOStruct.GetRecvData(), 0, phIOStruct.GetRecvByte() - iOverHead);
					if(strTmp.Length >= 1)
					{
						m_strDeviceName = strTmp;
					}
				}
				catch(Exception )
				{
				}
			}
		}

		/// <summary>
		/// Set paper width value from getting string.
		/// </summary>
		/// 
		/// <param name="strPaperWidth">
		/// Paper width that get from real-time communication.</param>
		/// 
		protected override void SetRealtimePaperWidth(string strPaperWidth)
		{
			// Values other than 360 and 512 dots leave the size unchanged; a non-numeric string
			// throws FormatException.
			int iTemp = System.Int32.Parse(strPaperWidth);
			if(iTemp == 360) {
				m_iDeviceRecPaperSize = AbstractPrinterInitialization.PAPER_58MM;
			} else if(iTemp == 512) {
				m_iDeviceRecPaperSize = AbstractPrinterInitialization.PAPER_80MM;
			}

		}
	}
}
