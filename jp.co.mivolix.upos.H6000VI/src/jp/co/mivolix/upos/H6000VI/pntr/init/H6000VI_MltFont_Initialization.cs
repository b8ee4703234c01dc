using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using System;

//MIVOLIX command initialization library for printer device
namespace jp.co.mivolix.upos.H6000VI.pntr.init
{
	/// <summary>
	/// Multi-font variant: replaces the whole InitializeObject without calling the base, so no slip
	/// or endorse functions, only the bare ASB enable and a single setting command, and also sends
	/// the UTF-8 enable command.
	/// </summary>
	public class H6000VI_MltFont_Initialization : H6000VI_Initialization
	{
		/// <summary>
		/// UTF-8 enable command (FS ( C), as m30II_MltFont's start-up holds it
		/// </summary>
		protected byte[] m_abyUTF8EnabeldCommand;

        ////////////////////////////////////////////////////////////////////////////////////

        #region PROTECTED FUNCTION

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

			// Receipt Paper Size
			m_iDeviceRecPaperSize = 0;

			// ASB command (05H or DLE EOT)
			m_abyASBCommand = new byte[] {		0x1d, 0x61, 0xff};		//ASB enabled
			// Device information
			m_abyGSISupportFunction = new byte[]{0x01, 0x03, 0x21, 0x45};

			// Receipt Paper Size
			m_abyCustmizeValueCommand = new byte[] {
													0x1d, 0x28, 0x45,			// GS  (   E 
													0x02, 0x00,					// Data byte 
													0x06, 0x00 };				// Parameter 
			m_abyCustmizeValueSupportFunction = new byte[] {0x0c};

			// Realtime Status
			m_abyDLEEOTSupportFunction = new byte[][]{CMD_ST_PAPER_SENSOR,			// (00H, DLE EOT 01H)
													  CMD_ST_DRAWER_1,			// (01H, DLE EOT 01H)
													  CMD_ST_DRAWER_2,			// (02H, DLE EOT 01H)
													  CMD_ST_PRINTER,			// (03H, DLE EOT 01H)
													  CMD_ST_OFF_LINE,			// (04H, DLE EOT 01H)
													  CMD_NONE,					// (05H, DLE EOT 01H)
													  CMD_NONE,					// (06H, DLE EOT 01H)
													  CMD_NONE};				// (08H, DLE EOT 02H)

			// Get Memory Switch
			m_abyGetMemSWCommand = new byte[] {0x1d, 0x28, 0x45,			// GS  (   E 
												0x02, 0x00,					// Data byte 
												0x04, 0x00 };				// Parameter 
			m_abyMemSWSupportNo = new byte[]{0x01, 0x08};

			// Initialize Memory Switch Command
			m_abyMemorySwitch[0][7] = 0x31;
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
			m_abySettingCommand = new byte[][]{new byte[] {	0x1d, 0x50, 0xB4, 0xB4,							// Buzzer Callback Sequence (GS P ' ')
															0x1b, 0x63, 0x33, 0x00,							// Paper sensor signal (ESC c 3 NUL)
															0x1b, 0x63, 0x34, 0x20}};				// Ink low signal (ESC c 4 SP)

			// Realtime Status setting command
			switch (iPortType)
			{
				case AbstractPrinterInitialization.PORT_TYPE_USB:
				case AbstractPrinterInitialization.PORT_TYPE_ETHERNET:
				case AbstractPrinterInitialization.PORT_TYPE_BLUETOOTH:
					// When USB, Ethernet or Bluetooth is used, Offline response is not defined.
					// Offline response after release the access restriction is set.
					m_abyOfflineResponseSetting = new byte[] {0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,			// Offline response return setting(FuncNum49 */
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x00,			// Clear offline response 1
																0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x00};			// Clear offline response 2
					// Reset flag to disable these functions
					m_iOtherFunction &= ~SUPPORT_RECEIPT_OFFLINE;
					m_iOtherFunction &= ~SUPPORT_SLIP_OFFLINE;
					break;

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

			// UTF-8 command
			m_abyUTF8EnabeldCommand = new byte[]{0x1C, 0x28, 0x43, 0x02, 0x00, 0x30, 0x02};

		}

		/// <summary>
		/// Check Type info
		/// </summary>
		/// 
		/// <param name="lTypeInfo">
		/// Type info of printer</param>
		/// 
		protected override void CheckTypeInfo(long lTypeInfo)
		{
			// A clear English bit selects the CODE89 language type; the multiple-language bit adds
			// UTF-8 support.
			if((lTypeInfo & TYPE_INFO_ENGLISH) == 0) {
				// English only
				m_iDeviceLanguageType = AbstractPrinterInitialization.LANGUAGE_TYPE_CODE89;
			}

			if((lTypeInfo & TYPE_INFO_MULTIPLELANGUAGE) != 0) {
				// UTF-8
				m_iOtherFunction |= AbstractPrinterInitialization.SUPPORT_MULTIPLE_LANGUAGE;
			}
		}

		/// <summary>
		/// Check Type ID
		/// </summary>
		/// 
		/// <param name="iTypeID">
		/// Type ID of printer</param>
		/// 
		protected override void CheckTypeID(int iTypeID)
		{
			// Same rules as CheckTypeInfo, applied to the type ID.
			if((iTypeID & TYPE_INFO_ENGLISH) == 0) {
				// English only
				m_iDeviceLanguageType = AbstractPrinterInitialization.LANGUAGE_TYPE_CODE89;
			}

			if((iTypeID & TYPE_INFO_MULTIPLELANGUAGE) != 0) {
				// UTF-8
				m_iOtherFunction |= AbstractPrinterInitialization.SUPPORT_MULTIPLE_LANGUAGE;
			}

		}

		#endregion
	}
}
