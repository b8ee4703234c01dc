using System;
using System.Collections;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using Service.jp.co.mivolix.upos;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Implementation of the printer service to be inherited by descendant class.
	/// </summary>
	/// <remarks>Created:2007/09/01</remarks>
	/// <remarks>Updated:2008/12/16 for 1.9.0002</remarks>
	/// <remarks>Updated:2008/12/23 for 1.9.0003</remarks>
	/// <remarks>Updated:2008/12/24 for 1.9.0004</remarks>
	/// <remarks>Updated:2009/06/02 for 1.10.0002</remarks>
	/// <remarks>Updated:2010/01/01 for 1.11.0002</remarks>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, jp.co.mivolix.upos.core.v1_11_0002.pntr.io.BaseAccessToServiceForOfflineCommand, jp.co.mivolix.upos.core.v1_11_0002.pntr.io.BaseAccessToService, CheckHealthCallback, jp.co.mivolix.uposcommon.util.BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
	{
		#region Member Variables

		#region OPOS Instance Member Variables

		/// <summary>
		/// Logical name of the printer.
		/// </summary>
		protected string m_strLogicalName = "";

		/// <summary>
		/// Model name of the printer.
		/// </summary>
		protected string m_strPhysicalDeviceName = "";

		/// <summary>
		/// Manages the settings of each station for the printer.
		/// </summary>
		protected BaseStationSetting[] m_aobjStationSetting = new BaseStationSetting[5];

		/// <summary>
		/// Manages the commands set by the printer function.
		/// </summary>
		protected BaseCommandSetter[] m_aobjCommandSetter = new BaseCommandSetter[3];

		/// <summary>
		/// Executes the transaction print command on the printer.
		/// </summary>
		protected BaseTransactionPrint[] m_aobjTransactionPrint = new BaseTransactionPrint[3];

		/// <summary>
		/// Executes the transaction print character rotation command on the printer.
		/// </summary>
		protected BaseRotatePrint[] m_aobjRotatePrint = new BaseRotatePrint[3];

		/// <summary>
		/// Executes the page mode command on the printer.
		/// </summary>
		protected BasePageMode[] m_aobjPageMode = new BasePageMode[3];

		/// <summary>
		/// Stores the success status of printer image data acquisition.
		/// </summary>
		protected ImageDataStruct[] m_aobjImageDataStruct = new ImageDataStruct[3];
		
		/// <summary>
		/// Executes the image-related functions in serial interface.
		/// </summary>
		protected ImageCommandControl m_objImageCommandControl = new ImageCommandControl();

		/// <summary>
		/// Provides the method that obtains the image data from files and screens by using the Bitmap class in .NET Framework.
		/// </summary>
		protected BaseSetBitmap[] m_aobjSetBitmap = new BaseSetBitmap[3];
		
		#endregion

		#region Service-shared Member Variables

		/// <summary>
		/// Stores the list of barcode symbols supported by printer.
		/// </summary>
		protected Hashtable[] m_aMapBarCodeType = new Hashtable[3];

		/// <summary>
		/// Provides the information required to suppress the dot impact of one-dot in the process of clipping a barcode and bitmap image.
		/// </summary>
		protected int[] m_aiBarcodeMinimumModuleElement = new int[3];

		/// <summary>
		/// <para>Represents a lock object of error response waiting thread.</para>
		/// </summary>
		protected Object m_objWaitErrorResponse = new Object();

		/// <summary>
		/// Indicates what error status code is received from printer.
		/// </summary>
		protected int m_iErrorResponse = -1;


		/// <summary>
		/// Indicates what slip emphasis status is specified.
		/// </summary>
		protected int m_iSlipEmphasis = -1;

		/// <summary>
		/// Indicates what currently is selected slip station.
		/// </summary>
		protected int m_iCurrentSlipIndex = 1;

        /// <summary>
        /// XMLDirectIO event waiting time.
        /// </summary>
        protected long m_iXMLDirectIOEventTimeout = 5000L;

        /// <summary>
        /// Determines that firmware recovery performs a standard process, only when run & when configuration file is loaded
        /// </summary>
        protected bool m_bFirstInitializeFirmwareRecovery = true;

		/// <summary>
		/// Stores the value of the last station selected by internal control.
		/// </summary>
		protected int m_iLastSelectStation = -1;

		#endregion

		#region XML Setting File Values

		#region Receive values from XML setting file

		/// <summary>
		/// <para>The interval of initialization monitoring thread.</para>
		/// <para>It becomes effective only when a firmware is not initialized because of some problems when services are generated.</para>
		/// </summary>
		protected int m_iXmlInitThreadTime = 1000;

		/// <summary>
		///  Stores a option file name.
		/// </summary>
		protected string m_strXmlConfigFile = "";

		/// <summary>
		/// <para>Specify initialize response waiting time.</para>
		/// </summary>
		protected int m_iXmlInitializeResponseTimeout = 1000;


		#region Receive values from XML setting file regarding service control

		/// <summary>
		/// Output completed event firing type.
		/// </summary>
		protected int m_iXmlOutputCompleteType = 2;

		/// <summary>
		/// Asynchronous print count processed by service.
		/// </summary>
		protected int m_iXmlAsyncProcessingSize = 2;

		/// <summary>
		/// <para>Length of line when "PAPER_ROLL" specified is selected for receipt station.</para>
		/// <para>Line length can be defined in a option file as millimeters.</para>
		/// <para>If line length value is 0, specified target / personality is returned in a capability.</para>
		/// </summary>
		protected int m_iXmlRecPaperSize = 80;

		/// <summary>
		/// NVRAM write level.
		/// </summary>
		protected int m_iXmlNVRAMLevel = 1;

		/// <summary>
		/// Serialization transmission timeout.
		/// </summary>
		protected long m_lXmlTransmitTimeout = 30000L;

		/// <summary>
		/// Backup maximum size of image data when output buffer turns fully, or print response timeout has occurred.
		/// </summary>
		protected int m_iXmlOutputBufferSize = 62;

		#endregion

		#region Character per line definition value to switch character size in XML setting file

		/// <summary>
		/// Character per line definition in receipt station.
		/// </summary>
		protected string m_strXmlRecCharactersPerLine = "";

		/// <summary>
		/// Character per line definition in slip station.
		/// </summary>
		protected string m_strXmlSlipCharactersPerLine = "";

		#endregion

		#region Line spacing value in XML file

		/// <summary>
		/// Line spacing value in receipt station.
		/// </summary>
		protected int m_iXmlRecLineSpacing = -1;

		/// <summary>
		/// Line spacing value in slip station.
		/// </summary>
		protected int m_iXmlSlipLineSpacing = -1;

		#endregion


		#region Information of class to generate each controller in receipt station.

		/// <summary>
		/// Installation assembly name of control strings for controlling the TM specification.
		/// </summary>
		protected string[] m_astrXmlCmdSetClass = new string[3];

		/// <summary>
		/// Installation class name of control strings for printing TM specification.
		/// </summary>
		protected string[] m_astrXmlNormalClass = new string[3];

		/// <summary>
		/// Installation class name of control strings for printing TM specification.
		/// </summary>
		protected string[] m_astrXmlTransClass = new string[3];

		/// <summary>
		/// Installation class name of control strings for controlling the TM specification.
		/// </summary>
		protected string[] m_astrXmlRotateClass = new string[3];

		/// <summary>
		/// Installation class name of control strings for page mode printing on TM specification.
		/// </summary>
		protected string[] m_astrXmlPageModeClass = new string[3];


		/// <summary>
		/// Installation assembly name of control strings for controlling the TM specification.
		/// </summary>
		protected string[] m_astrXmlCmdSetClassAssem = new string[3];

		/// <summary>
		/// Installation assembly name of control strings for printing TM specification.
		/// </summary>
		protected string[] m_astrXmlNormalClassAssem = new string[3];

		/// <summary>
		/// Installation assembly name of control strings for printing TM specification.
		/// </summary>
		protected string[] m_astrXmlTransClassAssem = new string[3];

		/// <summary>
		/// Installation assembly name of control strings for controlling the TM specification.
		/// </summary>
		protected string[] m_astrXmlRotateClassAssem = new string[3];

		/// <summary>
		/// Installation assembly name of control strings for page mode printing on TM specification.
		/// </summary>
		protected string[] m_astrXmlPageModeClassAssem = new string[3];

		/// <summary>
		/// Delay time when transaction print command is sent.
		/// </summary>
		protected long m_lDelayTime = -1;

		/// <summary>
		/// Serial number of service.
		/// </summary>
		protected string m_strSerialNumber = "";

		/// <summary>
		/// Default coding page.
		/// </summary>
		protected int m_iXmlDefaultCodePage = -1;

		#endregion

		#region Information of class to generate each controller in slip station.

		/// <summary>
		/// Character per line definition in slip station.
		/// </summary>
		protected string m_strXmlEndorseCharactersPerLine = "";

		/// <summary>
		/// Line spacing value in slip station.
		/// </summary>
		protected int m_iXmlEndorseLineSpacing = -1;

		#endregion

		/// <summary>
		/// Kind of type slip paper whether "SLIPHIGH-HEAT" or "SLIPLOW-HEAT".
		/// </summary>
		protected int m_iSlipPaperType = 2;

		#endregion

		#endregion

		#region Property Methods

		#region Get / Set of capability method

		/// <summary>
		/// Checks  whether or not use 2 color printing function in each station. 
		/// </summary>
		protected virtual bool GetCap2Color(int iStationIndex)
		{
			return m_objProperties.GetCapStn2Color(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use barcode printing function in each station. 
		/// </summary>
		protected virtual bool GetCapBarCode(int iStationIndex)
		{
			return m_objProperties.GetCapStnBarCode(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use bitmap printing function in each station. 
		/// </summary>
		protected virtual bool GetCapBitmap(int iStationIndex)
		{
			return m_objProperties.GetCapStnBitmap(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use bold face printing function in each station. 
		/// </summary>
		protected virtual bool GetCapBold(int iStationIndex)
		{
			return m_objProperties.GetCapStnBold(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use sensor for detecting cartridge position of ink ribbon. 
		/// </summary>
		protected virtual int GetCapCartridgeSensor(int iStationIndex)
		{
			return m_objProperties.GetCapStnCartridgeSensor(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not printer support colorful printing function in each station. 
		/// </summary>
		protected virtual int GetCapColor(int iStationIndex)
		{
			return m_objProperties.GetCapStnColor(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use full one-dot printing function in height direction in each station. 
		/// </summary>
		protected virtual bool GetCapDHigh(int iStationIndex)
		{
			return m_objProperties.GetCapStnDhigh(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use double-width printing function in each station. 
		/// </summary>
		protected virtual bool GetCapDWide(int iStationIndex)
		{
			return m_objProperties.GetCapStnDwide(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use double-width and double-height printing function in each station. 
		/// </summary>
		protected virtual bool GetCapDWideDHigh(int iStationIndex)
		{
			return m_objProperties.GetCapStnDwideDhigh(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not paper check function is supported in each station. 
		/// </summary>
		protected virtual bool GetCapEmptySensor(int iStationIndex)
		{
			return m_objProperties.GetCapStnEmptySensor(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use italic face printing function in each station. 
		/// </summary>
		protected virtual bool GetCapItalic(int iStationIndex)
		{
			return m_objProperties.GetCapStnItalic(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use left 90 degree rotated printing function in each station. 
		/// </summary>
		protected virtual bool GetCapLeft90(int iStationIndex)
		{
			return m_objProperties.GetCapStnLeft90(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not paper near-end sensor is supported in each station. 
		/// </summary>
		protected virtual bool GetCapNearEndSensor(int iStationIndex)
		{
			return m_objProperties.GetCapStnNearEndSensor(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not printer support existing paper checking function in each station. 
		/// </summary>
		protected virtual bool GetCapPresent(int iStationIndex)
		{
			return m_objProperties.GetCapStnPresent(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use right 90 degree rotated printing function in each station. 
		/// </summary>
		protected virtual bool GetCapRight90(int iStationIndex)
		{
			return m_objProperties.GetCapStnRight90(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use 180 degree rotated printing function in each station. 
		/// </summary>
		protected virtual bool GetCapRotate180(int iStationIndex)
		{
			return m_objProperties.GetCapStnRotate180(iStationIndex);
		}

		/// <summary>
		/// Checks  whether or not use underline printing function in each station. 
		/// </summary>
		protected virtual bool GetCapUnderline(int iStationIndex)
		{
			return m_objProperties.GetCapStnUnderline(iStationIndex);
		}

		#region Barcode/Bitmap Rotation

		/// <summary>
		/// Obtains information of each station barcode direction that printer supports.
		/// </summary>
		protected virtual int[] GetBarCodeRotationList(int iStationIndex)
		{
			return m_objProperties.GetStnBarCodeRotationList(iStationIndex);
		}

		/// <summary>
		/// Obtains information of each station bitmap direction that printer supports.
		/// </summary>
		protected virtual int[] GetBitmapRotationList(int iStationIndex)
		{
			return m_objProperties.GetStnBitmapRotationList(iStationIndex);
		}

		#endregion

		/// <summary>
		/// Set the value of notification in exchanging ink cartridge each station. 
		/// </summary>
		protected virtual int GetCartridgeState(int iStationIndex)
		{
			try
			{
				// Reports 0x10000000 instead of the stored state while notification is disabled or
				// the device is not enabled. The stored value may be stale in those cases.
				if (this.CartridgeNotify == PrinterCartridgeNotify.Disabled || this.DeviceEnabled == false)
				{
					return 0x10000000;
				}
			}
			catch (PosControlException)
			{
				return 0x10000000;
			}


			return m_objProperties.GetStnCartridgeState(iStationIndex);
		}

		/// <summary>
		/// Get selected an ink cartridge color in each station on printer. 
		/// </summary>
		protected virtual int GetCurrentCartridge(int iStationIndex)
		{
			return m_objProperties.GetStnCurrentCartridge(iStationIndex);
		}

		/// <summary>
		/// Set selected an ink cartridge color in each station on printer. 
		/// </summary>
		protected virtual void SetCurrentCartridge(int iStationIndex, int iCartridge)
		{
			bool bError = false;
			int iCap = GetCapColor(iStationIndex);
			// The high bit of the color capability marks a full-color printer, so the cartridge
			// must be Primary, Cyan, Magenta or Yellow. Otherwise the capability is a bit mask of
			// the custom cartridges actually fitted.
			if (int.MinValue == (int.MinValue & iCap)) 
			{
				switch (iCartridge)
				{
					case (int)PrinterColors.Primary:
					case (int)PrinterColors.Cyan:
					case (int)PrinterColors.Magenta:
					case (int)PrinterColors.Yellow:
						break;
					default:
						bError = true;
						break;
				}
			}
			else
			{
				switch (iCartridge)
				{
					case (int)PrinterColors.Primary:
					case (int)PrinterColors.Custom1:
					case (int)PrinterColors.Custom2:
					case (int)PrinterColors.Custom3:
					case (int)PrinterColors.Custom4:
					case (int)PrinterColors.Custom5:
					case (int)PrinterColors.Custom6:
						// A custom or primary cartridge is accepted only if its bit is present in
						// the capability mask. For example, a mask of Primary|Custom1 rejects
						// Custom2 even though Custom2 is a known value.
						if ((iCap & iCartridge) == 0)
						{
							bError = true;
						}
						break;
					default:
						bError = true;
						break;
				}
			}
			// Validation finishes before any state changes, so an illegal cartridge leaves both
			// the cartridge state and the current cartridge as they were.
			if (bError == true)
			{
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
			}

			// The cartridge state is refreshed from the printer's ink status only while cartridge
			// notification is enabled. With notification disabled, the stored state is left
			// untouched.
			if (m_objProperties.GetCartridgeNotify() == (int)PrinterCartridgeNotify.Enabled)
			{
				BasePrinterState objState = m_objConfirmState;
				PrinterStateInkStruct objInkState = objState.GetPrinterInkStruct();
				
				// Ink slot 1 is read only for Custom1. Every other accepted cartridge, including
				// Primary, reads slot 0.
				int iColor = 0;
				if (iCartridge == (int)PrinterColors.Custom1)
				{
					iColor = 1;
				}
				try
				{
					int iCartridgeState = objInkState.GetInkCartridgeState(iColor);
					// Translates the printer's ink status code into the cartridge state bits
					// stored for the station. 0 stays 0, and each listed status maps to a single
					// bit (4, 2, 1 or 8). Any unlisted status becomes 0x10000000, the same value
					// GetCartridgeState reports when the state cannot be given.
					switch (iCartridgeState)
					{
						case 0:
							iCartridgeState = 0;
							break;
						case 1011:
							iCartridgeState = 4;
							break;
						case 1013:
							iCartridgeState = 2;
							break;
						case 1014:
							iCartridgeState = 1;
							break;
						case 1012:
							iCartridgeState = 8;
							break;
						default:
							iCartridgeState = 0x10000000;
							break;
					}

					m_objProperties.SetStnCartridgeState(iCartridgeState, iStationIndex);
				}
				catch (IllegalParameterException)
				{
					// Not execute processing
				}
			}

			// Runs last, so the current cartridge changes only after validation has passed and any
			// state refresh has been attempted.
			m_objProperties.SetStnCurrentCartridge(iCartridge, iStationIndex);
		}


		/// <summary>
		/// Gets the flag to receipt paper doesn't exist.
		/// </summary>
		/// <returns>TRUE : Paper doesn't exist,　FALSE : Paper exist</returns>
		protected virtual bool GetEmpty(int iStationIndex)
		{
			return m_objProperties.GetStnEmpty(iStationIndex);
		}

		/// <summary>
		/// Set/check  whether or not use letter quality printing function in each station. 
		/// </summary>
		protected virtual bool GetLetterQuality(int iStationIndex)
		{
			return m_objProperties.GetStnLetterQuality(iStationIndex);
		}

		/// <summary>
		/// Set/check  whether or not use letter quality printing function in each station. 
		/// </summary>
		protected virtual void SetLetterQuality(int iStationIndex, bool bLetterQuality)
		{
			m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);

			// The station must be selected on the printer setting first, because SetLetterQuality
			// applies to whichever station is currently selected.
			m_objPrinterSetting.SetStation(iStationIndex);

			// The printer setting takes 1 for letter quality and 0 for normal quality, not a bool.
			int iSpecification = 0;

			if (bLetterQuality == true)
			{
				iSpecification = 1;
			}

			m_objPrinterSetting.SetLetterQuality(iSpecification);
		}

		/// <summary>
		/// Obtains the setting value of maximum number of characters for one line in each station. 
		/// </summary>
		protected virtual int GetLineChars(int iStationIndex)
		{
			return m_objProperties.GetStnLineChars(iStationIndex);
		}

		/// <summary>
		/// Set the maximum number of characters for one line in each station. 
		/// </summary>
		protected virtual void SetLineChars(int iStationIndex, int iLineChars)
		{
			int[] iLineCharsList = GetLineCharsList(iStationIndex);
			// The list is treated as ascending, with its last entry as the largest width. Zero,
			// negative values and anything above that largest entry are rejected before any
			// setting changes.
			if ((0 >= iLineChars) || (iLineChars > iLineCharsList[iLineCharsList.Length - 1]))
			{
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			
			// Searches font index from setting value of character Width"
			int i = 0;

			int iSetLineChars = iLineChars;
			// Picks the first, smallest list entry that is at least the requested width, and its
			// position becomes the font index. For example, with a list of {42, 56}, a request of
			// 50 stores 56 with font index 1, while a request of 42 stores 42 with font index 0.
			for (i = 0; i < iLineCharsList.Length; i++)
			{
				if ((iLineCharsList[i] >= iLineChars))
				{
					iSetLineChars = iLineCharsList[i];
					break;
				}
			}

			// The font index must be set before the line chars are stored and before the character
			// font info is rebuilt, because that rebuild reads the station's current font index.
			m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(i);

			// Set the maximum number of characters for one line
			m_objProperties.SetStnLineChars(iSetLineChars, iStationIndex);
			SetCharcterFontInfo(iStationIndex);
		}

		/// <summary>
		/// Obtains the setting value of maximum number of characters list for one line in each station.
		/// </summary>
		protected virtual int[] GetLineCharsList(int iStationIndex)
		{
			// Returns a copy, so a caller that changes the returned array cannot alter the
			// station's stored list.
			return (int[])m_objProperties.GetStnLineCharsList(iStationIndex).Clone();
		}

		/// <summary>
		/// Obtains the setting value of line height in each station. 
		/// </summary>
		protected virtual int GetLineHeight(int iStationIndex)
		{
			return m_objProperties.GetStnLineHeight(iStationIndex);
		}

		#endregion
		#endregion

		#endregion

		#region OPOS Properties

		/// <summary>
		/// Setting letter quality printing in slip station
		/// </summary>
		public override bool SlpLetterQuality
		{
			get
			{
				this.CheckOpenClaimEnable();

				// The slip properties act on the currently selected slip index, which can differ
				// from STATION_SLIP_INDEX. ConfirmStation still checks the fixed slip station,
				// while reads and writes use the selected index.
				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				return this.GetLetterQuality(iStationIndex);
			}
			set
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				this.SetLetterQuality(iStationIndex, value);
			}
		}


		/// <summary>
		/// Maximum number of character in journal station
		/// </summary>
		public override int JrnLineChars
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_JOURNAL_INDEX);

				return this.GetLineChars(STATION_JOURNAL_INDEX);
			}
			set
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_JOURNAL_INDEX);

				this.SetLineChars(STATION_JOURNAL_INDEX, value);
			}
		}

		/// <summary>
		/// Maximum number of character in receipt station
		/// </summary>
		public override int RecLineChars
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				return this.GetLineChars(STATION_RECEIPT_INDEX);
			}
			set
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				// Changing the line width changes how many characters and lines fit when printing
				// sideways, so both sideways limits are recalculated straight after.
				this.SetLineChars(STATION_RECEIPT_INDEX, value);

				//SidewaysMaxChars Update.
				this.UpdateSidewaysMaxChars(STATION_RECEIPT_INDEX);

				//SidewaysMaxLines Update.
				this.UpdateSidewaysMaxLines(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Maximum number of character for one line in slip station
		/// </summary>
		public override int SlpLineChars
		{
			get
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				return this.GetLineChars(iStationIndex);
			}
			set
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				// Same recalculation as for the receipt station, applied to the selected slip
				// index.
				this.SetLineChars(iStationIndex, value);

				//SidewaysMaxChars Update.
				this.UpdateSidewaysMaxChars(iStationIndex);

				//SidewaysMaxLines Update.
				this.UpdateSidewaysMaxLines(iStationIndex);
			}
		}

		/// <summary>
		/// Valid number of character list for one line in journal station
		/// </summary>
		public override int[] JrnLineCharsList
		{
			get
			{
				this.CheckOpen();
				this.ConfirmStation(STATION_JOURNAL_INDEX);

				return this.GetLineCharsList(STATION_JOURNAL_INDEX);
			}
		}

		/// <summary>
		/// Valid number of character list for one line in receipt station
		/// </summary>
		public override int[] RecLineCharsList
		{
			get
			{
				this.CheckOpen();
				this.ConfirmStation(STATION_RECEIPT_INDEX);

				return this.GetLineCharsList(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Valid number of character list for one line in slip station
		/// </summary>
		public override int[] SlpLineCharsList
		{
			get
			{
				this.CheckOpen();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				return this.GetLineCharsList(iStationIndex);
			}
		}

		/// <summary>
		/// Height of one line in journal station
		/// </summary>
		public override int JrnLineHeight
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_JOURNAL_INDEX);

				int Value = this.GetLineHeight(STATION_JOURNAL_INDEX);
				// Line height is stored in dots. It is converted to the current map mode using the
				// station's vertical DPI, so the value returned depends on MapMode at the time of
				// the read.
				Value = UnitConversion.ConvertDotToMap(Value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_JOURNAL_INDEX));
				// Returns the Height of lines measured in the current unit of measure. 
				return Value;
			}
			set
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_JOURNAL_INDEX);

				// Specifies the Height of lines measured in the current unit of measure. 
				int Height = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_JOURNAL_INDEX));
				this.SetLineHeight(STATION_JOURNAL_INDEX, Height);
			}
		}

		/// <summary>
		/// Height of one line in receipt station
		/// </summary>
		public override int RecLineHeight
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				int Value = this.GetLineHeight(STATION_RECEIPT_INDEX);
				Value = UnitConversion.ConvertDotToMap(Value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_RECEIPT_INDEX));
				// Returns the Height of lines measured in the current unit of measure. 
				return Value;
			}
			set
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				// Specifies the Height of lines measured in the current unit of measure. 
				int Height = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_RECEIPT_INDEX));
				this.SetLineHeight(STATION_RECEIPT_INDEX, Height);
			}
		}

		/// <summary>
		/// Height of one line in slip station
		/// </summary>
		public override int SlpLineHeight
		{
			get
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				int value = this.GetLineHeight(iStationIndex);
				value = UnitConversion.ConvertDotToMap(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				// Returns the Height of lines measured in the current unit of measure. 
				return value;
			}
			set
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				// Specifies the Height of lines measured in the current unit of measure. 
				int Height = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				this.SetLineHeight(iStationIndex, Height);
			}
		}

		/// <summary>
		/// Line-feed amount inside journal station
		/// </summary>
		public override int JrnLineSpacing
		{
			get
			{
				this.CheckOpenClaimEnable();
				this.ConfirmStation(STATION_JOURNAL_INDEX);

				int value = this.GetLineSpacing(STATION_JOURNAL_INDEX);
				value = UnitConversion.ConvertDotToMap(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_JOURNAL_INDEX));
				// Returns the number of dots between lines measured in the current unit of measure.
				return value;
			}
			set
			{
				this.CheckOpenClaimEnable();
				this.ConfirmStation(STATION_JOURNAL_INDEX);

				// Specifies the number of dots between lines measured in the current unit of measure.
				int iLinespace = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_JOURNAL_INDEX));
				this.SetLineSpacing(STATION_JOURNAL_INDEX, iLinespace);
			}
		}

		/// <summary>
		/// Line-feed amount inside receipt station
		/// </summary>
		public override int RecLineSpacing
		{
			get
			{
				this.CheckOpenClaimEnable();
				this.ConfirmStation(STATION_RECEIPT_INDEX);

				int value = this.GetLineSpacing(STATION_RECEIPT_INDEX);
				value = UnitConversion.ConvertDotToMap(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_RECEIPT_INDEX));
				// Returns the number of dots between lines measured in the current unit of measure.
				return value;
			}
			set
			{
				this.CheckOpenClaimEnable();
				this.ConfirmStation(STATION_RECEIPT_INDEX);

				// Specifies the number of dots between lines measured in the current unit of measure.
				int iLinespace = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(STATION_RECEIPT_INDEX));
				// Receipt line spacing sets how far the paper moves per line, so the lines-to-cut
				// count and the sideways line limit are recalculated after the spacing is stored.
				this.SetLineSpacing(STATION_RECEIPT_INDEX, iLinespace);

				//RecLinesToPaperCut Update.
				this.UpdateRecLinesToPaperCut();

				//SidewaysMaxLines Update.
				this.UpdateSidewaysMaxLines(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Line-feed amount inside slip station
		/// </summary>
		public override int SlpLineSpacing
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_SLIP_INDEX);

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				int value = this.GetLineSpacing(iStationIndex);
				value = UnitConversion.ConvertDotToMap(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				// Returns the number of dots between lines measured in the current unit of measure.
				return value;
			}
			set
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				// Specifies the number of dots between lines measured in the current unit of measure.
				int iLinespace = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				// Only the sideways line limit depends on slip spacing. There is no cutter
				// recalculation for the slip station.
				this.SetLineSpacing(iStationIndex, iLinespace);

				//SidewaysMaxLines Update.
				this.UpdateSidewaysMaxLines(iStationIndex);
			}
		}

		/// <summary>
		/// Width of line in journal station
		/// </summary>
		public override int JrnLineWidth
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_JOURNAL_INDEX);

				// GetLineWidth is called with true so that it returns the width already converted
				// to the current map mode, not in dots.
				int value = this.GetLineWidth(STATION_JOURNAL_INDEX, true);
				// Returns the Width of lines measured in the current unit of measure.
				return value;
			}
		}

		/// <summary>
		/// Width of line in receipt station
		/// </summary>
		public override int RecLineWidth
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				int value = this.GetLineWidth(STATION_RECEIPT_INDEX, true);
				// Returns the Width of lines measured in the current unit of measure.
				return value;
			}
		}

		/// <summary>
		/// Width of line in slip station
		/// </summary>
		public override int SlpLineWidth
		{
			get
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				int value = this.GetLineWidth(iStationIndex, true);
				// Returns the Width of lines measured in the current unit of measure.
				return value;
			}
		}

		/// <summary>
		/// Journal station close to the end of the paper or not
		/// </summary>
		public override bool JrnNearEnd
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_JOURNAL_INDEX);

				return this.GetNearEnd(STATION_JOURNAL_INDEX);
			}
		}

		/// <summary>
		/// Receipt station close to the end of the paper or not
		/// </summary>
		public override bool RecNearEnd
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				return this.GetNearEnd(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Slip station close to the end of the paper or not
		/// </summary>
		public override bool SlpNearEnd
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_SLIP_INDEX);

				return this.GetNearEnd(STATION_SLIP_INDEX);
			}
		}

		/// <summary>
		/// Maximum value for line number in receipt station
		/// </summary>
		public override int RecSidewaysMaxChars
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				return this.GetSidewaysMaxChars(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Maximum value for line number in slip station
		/// </summary>
		public override int SlpSidewaysMaxChars
		{
			get
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				return this.GetSidewaysMaxChars(iStationIndex);
			}
		}

		/// <summary>
		/// Maximum number of lines in receipt station
		/// </summary>
		public override int RecSidewaysMaxLines
		{
			get
			{
				this.CheckOpenClaimEnable();

				this.ConfirmStation(STATION_RECEIPT_INDEX);

				return this.GetSidewaysMaxLines(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Maximum number of lines in slip station
		/// </summary>
		public override int SlpSidewaysMaxLines
		{
			get
			{
				this.CheckOpenClaimEnable();

				int iStationIndex = m_objProperties.GetSlipSelection();
				this.ConfirmStation(STATION_SLIP_INDEX);

				return this.GetSidewaysMaxLines(iStationIndex);
			}
		}

		/// <summary>
		/// Checks  whether or not use concurrent page mode. 
		/// </summary>
		public override bool CapConcurrentPageMode
		{
			get
			{
				this.CheckOpen();

				return m_objProperties.GetCapConcurrentPageMode();
			}
		}

		/// <summary>
		/// Checks  whether or not use page mode in receipt station. 
		/// </summary>
		public override bool CapRecPageMode
		{
			get
			{
				this.CheckOpen();

				return m_objProperties.GetCapStnPageMode(STATION_RECEIPT_INDEX);
			}
		}

		/// <summary>
		/// Checks  whether or not use page mode in slip station. 
		/// </summary>
		public override bool CapSlpPageMode
		{
			get
			{
				this.CheckOpen();

				return m_objProperties.GetCapStnPageMode(STATION_SLIP_INDEX);
			}
		}

		/// <summary>
		/// Specifies the printable area (width and height). 
		/// </summary>
		public override System.Drawing.Point PageModeArea
		{
			get
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				// A PageModeStation of 0 means no page-mode station is chosen. The getters then
				// return neutral values (zero or None), while the setters throw error 1005.
				if (iStation == 0)
				{
					return new System.Drawing.Point(0, 0);
				}

				int iStationIndex = GetStationIndex(iStation);

				System.Drawing.Size value = m_objProperties.GetPageModeArea(iStationIndex);
				int iWidth = value.Width;
				int iHeight = value.Height;

				// Page-mode data is stored under the fixed slip index, but the DPI used for
				// conversion comes from the selected slip index. The two indices are deliberately
				// kept separate.
				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}
				// Width uses the horizontal DPI and height the vertical DPI, because a station's
				// DPI can differ between the two axes.
				iWidth = UnitConversion.ConvertDotToMap(iWidth, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				iHeight = UnitConversion.ConvertDotToMap(iHeight, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));

				// Returns value clipped from float to int 
				return new System.Drawing.Point(iWidth, iHeight);
			}
		}

		/// <summary>
		/// Specifies the data sent to the printer. 
		/// </summary>
		public override PageModeDescriptors PageModeDescriptor
		{
			get
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					return PageModeDescriptors.None;
				}

				int iStationIndex = GetStationIndex(iStation);

				int value = m_objProperties.GetPageModeDescriptor(iStationIndex);

				// Returns the PageModeDescriptors 
				return (PageModeDescriptors)value;
			}
		}

		/// <summary>
		/// Specifies the left edge position of the printable area. 
		/// </summary>
		public override int PageModeHorizontalPosition
		{
			get
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					return 0;
				}

				int iStationIndex = GetStationIndex(iStation);

				int value = m_objProperties.GetPageModeHorizontalPosition(iStationIndex);
				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}
				value = UnitConversion.ConvertDotToMap(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				// Returns horizontal position of page mode printing area clipped from float to int 
				return value;
			}
			set
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal, 1005);
				}

				// A negative position is rejected in caller units, before conversion. This way a
				// small negative value cannot round to 0 dots and slip through.
				if (0 > value)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				int iStationIndex = GetStationIndex(iStation);
				// iIndex keeps the fixed station index used as the storage key, while
				// iStationIndex is repointed at the selected slip for the DPI lookup.
				int iIndex = iStationIndex;

				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}
				int iHorizontalPosition = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));

				m_objProperties.SetPageModeHorizontalPosition(iHorizontalPosition, iIndex);
			}
		}

		/// <summary>
		/// Specifies the print area and offset from the upper left. 
		/// </summary>
		public override System.Drawing.Rectangle PageModePrintArea
		{
			get
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					return new System.Drawing.Rectangle(0, 0, 0, 0);
				}

				int iStationIndex = GetStationIndex(iStation);

				System.Drawing.Rectangle value = m_objProperties.GetPageModePrintArea(iStationIndex);
				int iLeft = value.X;
				int iTop = value.Y;
				int iWidth = value.Width;
				int iHeight = value.Height;

				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}
				iLeft = UnitConversion.ConvertDotToMap(iLeft, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				iTop = UnitConversion.ConvertDotToMap(iTop, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				iWidth = UnitConversion.ConvertDotToMap(iWidth, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				iHeight = UnitConversion.ConvertDotToMap(iHeight, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));

				// Returns the offset and size clipped from float to int if required 
				return new System.Drawing.Rectangle(iLeft, iTop, iWidth, iHeight);
			}
			set
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal, 1005);
				}

				int iStationIndex = GetStationIndex(iStation);
				int iIndex = iStationIndex;

				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}

				System.Drawing.Size printableArea = m_objProperties.GetPageModeArea(iIndex);
				int iPrintableAreaWidth = UnitConversion.ConvertDotToMap(printableArea.Width, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				int iPrintableAreaHeight = UnitConversion.ConvertDotToMap(printableArea.Height, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));

				// First bounds check, done in caller units against the printable area converted
				// from dots. It rejects print areas that clearly extend beyond the page.
				if (iPrintableAreaWidth < (value.X + value.Width) || iPrintableAreaHeight < (value.Y + value.Height))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				int iLeft = UnitConversion.ConvertMapToDot(value.X, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				int iTop = UnitConversion.ConvertMapToDot(value.Y, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				int iWidth = UnitConversion.ConvertMapToDot(value.Width, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiX(iStationIndex));
				int iHeight = UnitConversion.ConvertMapToDot(value.Height, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));

				// A check in dots catches negative offsets or sizes that the unit comparison above
				// let through.
				if (0 > iLeft || 0 > iTop || 0 > iWidth || 0 > iHeight)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				// Converting each edge separately can round the right or bottom edge up to 1 or 2
				// dots past the printable area, even when the unit check passed. An overshoot of 1
				// trims the size. An overshoot of 2 trims the size and shifts the offset back by
				// one. For example, with a width of 512 dots, left 100 and width 414 ends at 514,
				// so the result is left 99 and width 413, which ends at 512.
				if (printableArea.Width < (iLeft + iWidth) || printableArea.Height < (iTop + iHeight))
				{
					if (1 == (iLeft + iWidth - printableArea.Width))
					{
						iWidth--;
					}
					// This test uses iWidth after the previous adjustment. The two branches
					// therefore cannot both apply to the same edge, and only an overshoot of
					// exactly 1 or 2 dots is corrected.
					if (2 == (iLeft + iWidth - printableArea.Width))
					{
						iWidth--;
						iLeft--;
					}
					if (1 == (iTop + iHeight - printableArea.Height))
					{
						iHeight--;
					}
					if (2 == (iTop + iHeight - printableArea.Height))
					{
						iHeight--;
						iTop--;
					}
				}

				// The print area is stored in dots under the fixed station index. Larger
				// overshoots are stored without correction.
				m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(iLeft, iTop, iWidth, iHeight), iIndex);
			}
		}

		/// <summary>
		/// Specifies the direction and starting corner. 
		/// </summary>
		public override PageModePrintDirection PageModePrintDirection
		{
			get
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					return PageModePrintDirection.None;
				}

				int iStationIndex = GetStationIndex(iStation);

				int value = m_objProperties.GetPageModePrintDirection(iStationIndex);
				return (PageModePrintDirection)value;
			}
			set
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal, 1005);
				}

				int iPageModePrintDirection = (int)value;
				// Only the four real directions are accepted. None and any other value raise error
				// 1004.
				switch (iPageModePrintDirection)
				{
					case (int)PageModePrintDirection.LeftToRight:
					case (int)PageModePrintDirection.BottomToTop:
					case (int)PageModePrintDirection.RightToLeft:
					case (int)PageModePrintDirection.TopToBottom:
						int iStationIndex = GetStationIndex(iStation);

						m_objProperties.SetPageModePrintDirection(iPageModePrintDirection, iStationIndex);

						break;
					default:
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}
		}

		/// <summary>
		/// Specifies the printing station for page modes. 
		/// </summary>
		public override PrinterStation PageModeStation
		{
			get
			{
				this.CheckOpen();

				return (PrinterStation)m_objProperties.GetPageModeStation();
			}
			set
			{
				this.CheckOpen();

				int iStationIndex = 0;
				// Only the receipt and slip stations can hold page mode. Journal and unknown
				// values are rejected before the capability is checked.
				switch ((int)value)
				{
					case (int)PrinterStation.Receipt:
						iStationIndex = STATION_RECEIPT_INDEX;
						break;
					case (int)PrinterStation.Slip:
						iStationIndex = STATION_SLIP_INDEX;
						break;
					default:
						throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				// A known station that lacks page-mode capability is reported with error 1003,
				// which is separate from error 1004 for an invalid parameter.
				bool bPageMode = m_objProperties.GetCapStnPageMode(iStationIndex);
				if (!bPageMode)
				{
					throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.", ErrorCode.Illegal, 1003);
				}

				// The station constant itself is stored, not the index. The page-mode getters map
				// it back to an index through GetStationIndex.
				m_objProperties.SetPageModeStation((int)value);
			}
		}

		/// <summary>
		/// Specifies the top edge position of the printable area. 
		/// </summary>
		public override int PageModeVerticalPosition
		{
			get
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					return 0;
				}

				int iStationIndex = GetStationIndex(iStation);

				int value = m_objProperties.GetPageModeVerticalPosition(iStationIndex);
				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}
				value = UnitConversion.ConvertDotToMap(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));
				// Returns vertical position of page mode printing area clipped from float to int 
				return value;
			}
			set
			{
				this.CheckOpen();

				int iStation = m_objProperties.GetPageModeStation();
				if (iStation == 0)
				{
					throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal, 1005);
				}

				// As with the horizontal position, a negative value is rejected before conversion
				// to dots, so rounding cannot turn it into 0.
				if (0 > value)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				int iStationIndex = GetStationIndex(iStation);
				int iIndex = iStationIndex;

				if (iStationIndex == STATION_SLIP_INDEX)
				{
					iStationIndex = m_objProperties.GetSlipSelection();
				}

				int iVerticalPosition = UnitConversion.ConvertMapToDot(value, m_objProperties.GetMapMode(), m_objCapStruct.GetPrintDpiY(iStationIndex));

				m_objProperties.SetPageModeVerticalPosition(iVerticalPosition, iIndex);
			}
		}

		#endregion

		#region Constructor

		static CommonPrinterService()
		{
			// Loads the native firmware access module once per process, before any instance
			// exists. Every instance depends on it, so a failure here fails construction of the
			// type.
			global::opos.process.NativeInitializer.InitializeNativeModule("jp_co_mivolix_upos_firm_FirmNativeAccess_1_11_9.dll");
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CommonPrinterService()
			: base()
		{
			// The helper is built from CommonProperties after the base constructor has run, so the
			// base class must not rely on this helper during its own construction.
			m_objServiceHelper = new CommonServiceHelper(CommonProperties);
		}
		#endregion
	}
}
