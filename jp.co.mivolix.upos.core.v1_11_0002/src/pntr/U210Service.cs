using System;
using System.Drawing;
using System.Drawing.Printing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// Common features of U210
	/// </summary>
	public abstract class U210Service : CommonPrinterService
	{
		/// <summary>
		/// Near-end sensor available/unavailable flag
		/// </summary>
		protected int				m_iXmlRecNearEndSensor;

		/// <summary>
		///Constructor
		/// </summary>
		public U210Service()
		{}

		protected virtual void	SetCharacterSetProperties(int iKanjiType)
		{
			int	iSetCodePage = 437;

			switch (iKanjiType ){
			case 1:		// ANK
				iSetCodePage	= 437;
				m_objProperties.SetCharacterSetList(new int[]{ 254, 255, 437, 850, 858, 860, 863, 865});
				m_objProperties.SetCharacterSet(iSetCodePage);
				m_objProperties.SetCapCharacterSet(998);
				m_objPrinterSetting.SetCharacterSet(iSetCodePage);
				break;
			case 2:		// Japanese
				iSetCodePage	= 932;
				m_objProperties.SetCharacterSetList(new int[]{ 254, 255, 437, 850, 858, 860, 863, 865, 932});
				m_objProperties.SetCharacterSet(iSetCodePage);
				m_objProperties.SetCapCharacterSet(11);
				m_objPrinterSetting.SetCharacterSet(iSetCodePage);
				break;
			case 4:		// Traditional Chinese
				iSetCodePage	= 950;
				m_objProperties.SetCharacterSetList(new int[]{ 254, 255, 437, 850, 858, 860, 863, 865, 950});
				m_objProperties.SetCharacterSet(iSetCodePage);
				m_objProperties.SetCapCharacterSet(11);
				m_objPrinterSetting.SetCharacterSet(iSetCodePage);
				break;
			case 8:		// Simplified Chinese
				iSetCodePage	= 936;
				m_objProperties.SetCharacterSetList(new int[]{ 254, 255, 437, 850, 858, 860, 863, 865, 936});
				m_objProperties.SetCharacterSet(iSetCodePage);
				m_objProperties.SetCapCharacterSet(11);
				m_objPrinterSetting.SetCharacterSet(iSetCodePage);
				break;
			case 3:
				break;
			default:
				break;
			}
			// International character unused as needed to set the default value of "international character specified: Use this parameter.
			if (!m_bXmlUsedInterCharacterSet)
			{
				int iDefaultInterChar = GetInternalCharConst(iSetCodePage);
				m_objPrinterSetting.SetInternationalCharacter(iDefaultInterChar);
			}
		}
							   
		/// <summary>
		/// Service startup settings
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			base.InitializeServiceSetting();

			//Near end sensor-enabled setting
			try{
				m_iXmlRecNearEndSensor = m_objEntry.GetIntValue("RecNearEndSensor");
			}catch{}
		}
							   
		/// <summary>
		/// Set a common property
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			// instance
			m_objProperties		= new PrinterCommonProperties();
			m_objPrinterSetting	= new CommonPrinterSetting(0);

			//station
			m_aobjStationSetting[0] = new CommonStationSetting();

			#region Common Properties
			int	iGetPC;
			iGetPC			= m_objPort.GetCapPowerStatus();

			switch (iGetPC){
				case 2:
					base.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				case 1:
					base.CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				default:
					base.CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
			m_objProperties.SetCapCharacterSet(998);
			m_objProperties.SetCapConcurrentJrnRec(false);
			m_objProperties.SetCapConcurrentJrnSlp(false);
			m_objProperties.SetCapConcurrentRecSlp(false);
			m_objProperties.SetCapCoverSensor(false);
			m_objProperties.SetCapMapCharacterSet(false);
			m_objProperties.SetCapTransaction(true);
			m_objProperties.SetCheckHealthText("");
			m_objProperties.SetClaimed(false);
			m_objProperties.SetDeviceEnabled(false);
			m_objProperties.SetFreezeEvents(false);
			m_objProperties.SetOutputID(0);
			m_objProperties.SetPowerNotify(0);
			m_objProperties.SetState(2);
			m_objProperties.SetAsyncMode(false);
			m_objProperties.SetCartridgeNotify(0);
			m_objProperties.SetCharacterSet(437);
			m_objProperties.SetCharacterSetList(new int[]{ 254, 255, 437, 850, 858, 860, 863, 865});
			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(0);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			m_objProperties.SetFontTypefaceList(new string[]{""});
			m_objProperties.SetMapCharacterSet(false);
			m_objProperties.SetMapMode(1);
			m_objProperties.SetRotateSpecial(1);
			m_objProperties.SetPageModeStation(0);
			#endregion

			//Code table type of the device according to the two-byte character setting
			int iDeviceKanjyiType = 1;
			switch (m_iXmlTwoByteCharacter)
			{
				case 0:
					iDeviceKanjyiType = 1;
					break;
				case 1:
					iDeviceKanjyiType = 2;
					break;
				case 2:
					iDeviceKanjyiType = 8;
					break;
				case 3:
					iDeviceKanjyiType = 4;
					break;
				case 4:
					iDeviceKanjyiType = 16;
					break;
				default:
					iDeviceKanjyiType = 1;
					break;
			}
			//Code Table setting
			SetCharacterSetProperties(iDeviceKanjyiType);
		}
		
		/// <summary>
		/// Initialize the unique property of the journal
		/// </summary>
		protected override void InitializeJournalProperties()
		{
			//This printer does not have a JOURNAL station
		}
		
		/// <summary>
		/// Initialize the unique property of the receipt
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			//Because the station that displays the array is zero, please set 0
			int iDevice = 0;

			#region Receipt Bitmap properties

			m_objProperties.SetCapStn2Color(false, iDevice);
			m_objProperties.SetCapStnBarCode(false, iDevice);
			m_objProperties.SetCapStnBitmap(true, iDevice);
			m_objProperties.SetCapStnBold(true, iDevice);
			m_objProperties.SetCapStnCartridgeSensor(0, iDevice);
			m_objProperties.SetCapStnColor(1, iDevice);
			m_objProperties.SetCapStnDhigh(true, iDevice);
			m_objProperties.SetCapStnDwide(true, iDevice);
			m_objProperties.SetCapStnDwideDhigh(true, iDevice);
			m_objProperties.SetCapStnEmptySensor(true, iDevice);
			m_objProperties.SetCapStnItalic(false, iDevice);
			m_objProperties.SetCapStnLeft90(false, iDevice);
			m_objProperties.SetCapRecMarkFeed(0);//If unsupported, 0
			m_objProperties.SetCapStnNearEndSensor(false, iDevice);	// Initial value
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iDevice);
			m_objProperties.SetCapStnRight90(false, iDevice);
			m_objProperties.SetCapStnRotate180(true, iDevice);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iDevice);
			m_objProperties.SetCapStnPageMode(false, iDevice);

			//Near end sensor available/unavailable confirmation
			if (1 == m_iXmlRecNearEndSensor)
			{
				m_objProperties.SetCapStnNearEndSensor(true, iDevice);
			}

			// 2-color print support confirmation
			//Default setting (black and white printing)
			if (m_bXmlTwoColor)
			{
				m_objProperties.SetCapStn2Color(true, iDevice);
				m_objProperties.SetCapStnColor(3, iDevice);
			}
			else
			{
				m_objProperties.SetCapStn2Color(false, iDevice);
				m_objProperties.SetCapStnColor(1, iDevice);
			}

			m_objProperties.SetStnBarCodeRotationList(new int[]{}, iDevice);
			m_objProperties.SetStnBitmapRotationList(new int[]{1, 259}, iDevice);
			m_objProperties.SetStnCartridgeState(0x10000000, iDevice);
			m_objProperties.SetStnCurrentCartridge(1, iDevice);
			m_objProperties.SetStnEmpty(false, iDevice);
			m_objProperties.SetStnLetterQuality(false, iDevice);
			m_objProperties.SetStnLineChars(33, iDevice);//Default ANK 12 * 24 font in the equivalent of a line
			m_objProperties.SetStnLineCharsList(new int[]{33, 40}, iDevice);// ANK12 * 24 Font, Kanji 16 * 24 font Equivalent to one line
			m_objProperties.SetStnLineHeight(9, iDevice);
			m_objProperties.SetStnLineSpacing(12, iDevice);//0.125mm 1 unit
			m_objProperties.SetStnLineWidth(200, iDevice);
			m_objProperties.SetStnNearEnd(false, iDevice);
			m_objProperties.SetStnSidewaysMaxChars(0, iDevice);
			m_objProperties.SetStnSidewaysMaxLines(0, iDevice);
			#endregion
			
			#region Page Mode Bitmap
			m_objProperties.SetPageModeArea(new Size(0,0), iDevice);
			m_objProperties.SetPageModeDescriptor(0, iDevice);
			m_objProperties.SetPageModePrintDirection(0, iDevice);
			m_objProperties.SetPageModePrintArea(new Rectangle(0,0,0,0), iDevice);
			m_objProperties.SetPageModeHorizontalPosition(0, iDevice);
			m_objProperties.SetPageModeVerticalPosition(0, iDevice);
			#endregion
			
			m_objProperties.SetRecLinesToPaperCut(8);	// cut paper line count

			#region The various station information initialization(Receipt)
			m_aobjStationSetting[iDevice].SetFontIndex(0);
			m_aobjStationSetting[iDevice].SetAlignment(-1);
			m_aobjStationSetting[iDevice].SetCurrent2ByteCharHeight(16);
			m_aobjStationSetting[iDevice].SetCurrent2ByteCharWidth(8);
			m_aobjStationSetting[iDevice].SetCurrent2ByteCharAboveBaseLine(16);
			m_aobjStationSetting[iDevice].SetCurrentCharHeight(9);
			m_aobjStationSetting[iDevice].SetCurrentCharWidth(6);
			m_aobjStationSetting[iDevice].SetCurrentCharAboveBaseLine(9);
			m_aobjStationSetting[iDevice].SetLeftMargin(0);
			m_aobjStationSetting[iDevice].SetLetterQuality(0);
			m_aobjStationSetting[iDevice].SetLineHeight(9);
			m_aobjStationSetting[iDevice].SetLineSpacing(24);
			m_aobjStationSetting[iDevice].SetRotationMode(1);
			#endregion
			
			SetPrinterSetting(iDevice);
		}

		/// <summary>
		/// Initialize the unique property of the slip
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			//There is no slip function
		}
		
		/// <summary>
		/// Update the property of Printer
		/// </summary>
		protected override void UpdateProperties()
		{
			int	iDevice = 0;

			string	strUposVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

			//Code Table setting confirmation
			int	iDeviceKanjyiType = (int)m_objPrinterInit.GetDeviceSetting(2); 
			SetCharacterSetProperties(iDeviceKanjyiType);

			//Paper cutter availability confirmation
			long	iGetOtherFunction = m_objPrinterInit.GetOtherFunction();
			if ((iGetOtherFunction & 4096) != 4096)
			{
				//If the cutter is not present, unsupported
				m_objProperties.SetCapRecPapercut(false);
				m_objCapStruct.SetCutterType(0, iDevice);
			}else if(strUposVersion == "false"){
				m_objProperties.SetCapRecPapercut(true);
				m_objCapStruct.SetCutterType(32, iDevice);
					
			}
			//The printer setup
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(0);
			long	iIndependentProperties = 1280L;
			m_objPrinterSetting.SetIndependentProperties(iIndependentProperties);

			//With a firmware ID below 11, the code page 858 is removed from the character set list
			if(m_objPrinterInit.GetFirmID() < 11)
			{
				// List of the character set of the attribute of 858
				bool		bFindCP858 = false;
				int[]		iaCharList;
				//Character set list of the property acquisition
				iaCharList	= m_objProperties.GetCharacterSetList();
				int iCnt=0;
				for (iCnt = 0; iCnt < iaCharList.Length;iCnt++)
				{
					if(iaCharList[iCnt] == 858)
					{
						bFindCP858 = true;//Clear if present and that you existed
						break;
					}
				}
		
				if (bFindCP858)
				{
					//858 If present, Create a duplicate of the list one fewer element to be removed during copy
					int[]	aiNewCharList = new int[iaCharList.Length - 1];
					//Data after removal of copy to the newly created list
					Array.Copy(iaCharList, 0, aiNewCharList, 0, iCnt);
					Array.Copy(iaCharList, iCnt+1, aiNewCharList, iCnt, aiNewCharList.Length-iCnt);

					//Set the list without 858
					m_objProperties.SetCharacterSetList(aiNewCharList);
				}
			}

			// Set the device property object member clone PrinterSetting
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();

			// Determining Printer Setting (Device Transfer default values)
			m_objDeviceSetting.UpdateProperties(null);
		}
		
		/// <summary>
		///Create a command execution degree of value and instance.
		/// </summary>
		protected override void CreateCommandInstance()
		{
			//Check whether it is null.
			if(m_astrXmlCmdSetClass[0] == null)
			{
				throw  new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			//Check there is no information of blank.
			if(m_astrXmlCmdSetClass[0].Length == 0)
			{
				throw  new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			//Command instances of the transmission.
			try
			{
				m_aobjCommandSetter[0] = (BaseCommandSetter)
					CreateInstance(m_astrXmlCmdSetClass[0],
					m_astrXmlCmdSetClassAssem[0]);
			}
			catch (Exception)
			{
				throw  new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// Send the command to use in the printer to the printer class
		/// </summary>
		/// <returns>None</returns>
		protected override void InitializeUsingCommand()
		{
			// Company use command Set
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// Send the command to use in the Receipt station to Printer Class
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			int	iDevice = 0;

			// optional command processing capacity declaration object setting 
			m_objCapStruct.SetDefaultCharHeight(9, iDevice); 					// The default ANK defines the font(Font A) height
			m_objCapStruct.SetDefaultCharWidth(6, iDevice);						// The default ANK defines the font(Font A) width
			m_objCapStruct.SetCapAlignment(true, iDevice); 						// Is an alignment command supported
			m_objCapStruct.SetBaseLineDots(9, iDevice); 						// Base line dots
			m_objCapStruct.SetCapLeftMargin(false, iDevice); 					//Whether the left Margin Setting Command supported 
			m_objCapStruct.SetCapReverseVideo(false, iDevice);					//To support white-on-black printing Command
			m_objCapStruct.SetCapShading(false, iDevice);						// Shadow print command supported
			m_objCapStruct.SetCutterType(32, iDevice); // Cutter type
			m_objCapStruct.SetDistanceHeadToCutter(180, iDevice);	//Head-to-device in the distance to the cutter
			m_objCapStruct.SetDistanceStampToCutter(0, iDevice);				// The distance to the head of the device from the stamping device
			m_objCapStruct.SetFixedKanjiFont(0, iDevice); 	// 2 standard byte character font definition
			m_objCapStruct.SetHeadType(1, iDevice);				// Printing head type
			m_objCapStruct.SetKanjiFontNumber(1, iDevice);//  2-byte character number
			m_objCapStruct.SetLineSpacingMax(127, iDevice); 	// The line spacing value of the upper limit
			m_objCapStruct.SetLineSpacingMin(0 , iDevice); 				// Lower limit of the line spacing value
			m_objCapStruct.SetMaxTimesFontHeight(2,
				iDevice);						// The multiplier value in the vertical direction of the maximum
			m_objCapStruct.SetMaxTimesFontWidth(2,
				iDevice); 						// The multiplier value in the horizontal direction of the maximum
			m_objCapStruct.SetPrintDpiX(80, iDevice); 	// Effective number of printable dots horizontal
			m_objCapStruct.SetPrintDpiY(72, iDevice); 	// Print dot spacing vertical
			m_objCapStruct.SetReverseFeedMax(2, iDevice);	// Number of dots that can be reversing Feed
			m_objCapStruct.SetStationPresent(true, iDevice); 					// Receipt set in the presence of the station
			m_objCapStruct.SetUnderLineThicknessMax(1, iDevice); // Maximum underline thickness
			m_objCapStruct.SetMaxPageHeight(0, iDevice); // Print the maximum page mode

			//Each character information for font setting
			CharacterInformationStruct fontA = new CharacterInformationStruct();
			fontA.SetFontType(0);
			fontA.SetWidth(12);
			fontA.SetHeight(9);
			fontA.SetUnit(1);
			fontA.SetKanjiWidth(16);
			fontA.SetKanjiHeight(9);
			fontA.SetKanjiUnit(0);
			CharacterInformationStruct fontB = (CharacterInformationStruct)fontA.Clone();

			fontB.SetFontType(1);
			fontB.SetWidth(10);
			fontB.SetHeight(9);
			fontB.SetUnit(1);

			m_objCapStruct.SetFontInfo(fontA, 0, iDevice);
			m_objCapStruct.SetFontInfo(fontB, 1, iDevice);
			
			//The report value of the device property set to the command class
			m_aobjCommandSetter[iDevice].SetDeviceCapability(m_objCapStruct);

			// Set the usage command TM-U210 was use instance command instance
			try
			{
				m_aobjCommandSetter[iDevice].SetCommandAlignment("\u001Ba");
				m_aobjCommandSetter[iDevice].SetCommandBold("\u001BE");
				m_aobjCommandSetter[iDevice].SetCommandClearError(CommonPrinterConst.PS_COMMAND_CLEARERRORR_PNTR);
				m_aobjCommandSetter[iDevice].SetCommandCodepage("\u001Bt");
				if (m_bXmlTwoColor)
				{
					m_aobjCommandSetter[iDevice].SetCommandColor("\u001Br");
				}
				m_aobjCommandSetter[iDevice].SetCommandCutter("\u001DV");
				m_aobjCommandSetter[iDevice].SetCommandFont("\u001B!");
				m_aobjCommandSetter[iDevice].SetCommandFontSize("\u001B!");
				m_aobjCommandSetter[iDevice].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iDevice].SetCommandInternationalChar("\u001BR");
				m_aobjCommandSetter[iDevice].SetCommandKanjiUnderline("\u001C-");
				m_aobjCommandSetter[iDevice].SetCommandLineHead("\u001Bd\u0001");
				m_aobjCommandSetter[iDevice].SetCommandPagePrint("\u000C");
				m_aobjCommandSetter[iDevice].SetCommandPanelSwitch("\u001Bc5");
				m_aobjCommandSetter[iDevice].SetCommandPrintLF("\u001Bd");
				m_aobjCommandSetter[iDevice].SetCommandQuality("\u001BU");
				m_aobjCommandSetter[iDevice].SetCommandReverseFeed("\u001Be");
				m_aobjCommandSetter[iDevice].SetCommandSelectPrinter("\u001B=\u0001");
				m_aobjCommandSetter[iDevice].SetCommandSetLF("\u001B3");
				m_aobjCommandSetter[iDevice].SetCommandUnderline("\u001B-");
				m_aobjCommandSetter[iDevice].SetCommandUnitFeed("\u001BJ");
				m_aobjCommandSetter[iDevice].SetCommandUpsideDown("\u001B{");
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException cie)
			{
				throw new PosControlException(cie.GetMessage(), (ErrorCode)(-1), 0, cie);
			}
		}
		
		/// <summary>
		/// We update the value of the command that has been acquired from the printer
		/// </summary>
		protected override void UpdateUsingCommand()
		{
		}

		/// <summary>
		/// Image creation command structure information setting
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			//Command information of the station that supports the image printing
			ImageCommandInfo[]	commandinfo = new ImageCommandInfo[1];
			//Command increments according to how many processing for the format
			int	iCounter = 0;

			//Command information instance
			ImageCommandInfo	info = new ImageCommandInfo();
			//Instances of Image Command Structure
			ImageCommandStruct	objImageCommandStruct = new ImageCommandStruct();

			//Receipt stations
			info = new ImageCommandInfo();
			objImageCommandStruct = new ImageCommandStruct();
			//The printing command of the Raster Format
			objImageCommandStruct.SetCommandType(1);
			//The height of the image data
			objImageCommandStruct.SetHeightScale(1);
			//The width of the image data
			objImageCommandStruct.SetWidthScale(1);
			//The function type of the bitmap
			objImageCommandStruct.SetFunctionType(1);
			//Line feed amount specified value
			objImageCommandStruct.SetLineFeedDots(16);
			//Normal, sideways, (Logo)download possible and printing possible commands
			info.SetNormal(true);
			info.SetSideway(true);
			info.SetPrintBitmap(true);
			info.SetSetBitmap(true);
			//Set the command structure of each
			info.SetImageCommandStruct(objImageCommandStruct);
			//Set the command structure of the transfer information
			commandinfo[iCounter++] = info;

			m_objImageCommandControl.SetIndependedStation(true);//When multiple stations are implemented
			//Index of the station that supports to send a command
			m_objImageCommandControl.SetStationIndex(0);
			//Command transmitting and receiving station of the correspondence
			m_objImageCommandControl.SetImageCommandInfo(commandinfo);
			//No download memory area
			m_objImageCommandControl.SetDownloadMemorySize(0);
		}

		/// <summary>
		/// Set Barcode list
		/// </summary>
		protected override void SetBarCodeList()
		{
		}

		/// <summary>
		/// Obtain the image command structure
		/// </summary>
		/// <param name="iStationIndex">Printing station</param>
		/// <param name="iRotateMode">Rotate a setting</param>
		/// <param name="iKeyCode">Search key</param>
		/// <returns>Image command structure</returns>
		protected override jp.co.mivolix.upos.core.v1_11_0002.pntr.image.ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
		{
			jp.co.mivolix.upos.core.v1_11_0002.pntr.image.ImageCommandStruct objStruct;

			objStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

			if (objStruct != null)
			{
				//Scale is always one time
				objStruct.SetHeightScale(1);
				objStruct.SetWidthScale(1);

				if (objStruct.GetCommandType() == 257)
				{
					objStruct.SetFunctionType(1);// CmTM34IrccLine(1)
				}
				else if(objStruct.GetCommandType() == 1)// CmTM20RasterDot(1)
				{
					objStruct.SetFunctionType(0);// CmTM34IrccNone(0)
				}
			}

			return objStruct;
		}

		/// <summary>
		/// Place value feeding setting.
		/// </summary>
		/// <param name="iStationIndex">Printing station</param>
		/// <param name="iLineSpacing">About placing amount of feeding</param>
		protected override void SetLineSpacing(int iStationIndex, int iLineSpacing)
		{
			// Call the base class method
			base.SetLineSpacing(iStationIndex, iLineSpacing);

			// Line feed amount of the back value updating 
			m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing * 2);	// 0.0625mm Line Spacing unit is transparent with 1 multi amount offset
			SetPrinterSetting(iStationIndex); 
		}
	}
}
