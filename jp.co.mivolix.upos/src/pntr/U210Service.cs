using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.prop;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.pntr
{
	// The unversioned core's CommonPrinterService is not in yet (see README): core v1_14_0001T1's, with the types its members take.
	using CommonPrinterService = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService;
	using ImageCommandStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct;
	using ImageCommandInfo = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.ImageCommandInfo;
	using BaseCommandSetter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandSetter;
	using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CharacterInformationStruct;
	using DeviceCapabilityStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.DeviceCapabilityStruct;
	using BasePrinterSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting;
	using CommonPrinterSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.CommonPrinterSetting;
	using CommonStationSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.CommonStationSetting;
	using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties;

	public abstract class U210Service : CommonPrinterService
	{
		// KPMigrate.jar version:13.00
		//----------------------------------------------------------------
		// Member Field
		//----------------------------------------------------------------
		/// <summary>
		/// Member variable
		/// <para>Near-end detection sensor valid / invalid value setting information</para>
		/// </summary>
		protected int m_iXmlRecNearEndSensor;

		//----------------------------------------------------------------
		// Public method
		//----------------------------------------------------------------
		/// <summary>
		/// Default constructor
		/// </summary>
		public U210Service() : base()
		{
		}

		//----------------------------------------------------------------
		// Protected method
		//----------------------------------------------------------------
		/// <summary>
		/// This method sets up the properties of character set.
		/// </summary>
		/// <param name="iKanjiType">Kanji character code set</param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			int iSetVal = 437;
			switch (iKanjiType)
			{
				case 1:
					iSetVal = 437;
					m_objProperties.SetCharacterSetList(new int[] { 254, 255, 437, 850, 858, 860, 863, 865 });
					m_objProperties.SetCharacterSet(iSetVal);
					m_objProperties.SetCapCharacterSet(998);
					m_objPrinterSetting.SetCharacterSet(iSetVal);
					break;

				case 2:
					iSetVal = 932;
					m_objProperties.SetCharacterSetList(new int[] { 254, 255, 437, 850, 858, 860, 863, 865, 932 });
					m_objProperties.SetCharacterSet(iSetVal);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iSetVal);
					break;

				case 8:
					iSetVal = 936;
					m_objProperties.SetCharacterSetList(new int[] { 254, 255, 437, 850, 858, 860, 863, 865, 936 });
					m_objProperties.SetCharacterSet(iSetVal);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iSetVal);
					break;

				case 4:
					iSetVal = 950;
					m_objProperties.SetCharacterSetList(new int[] { 254, 255, 437, 850, 858, 860, 863, 865, 950 });
					m_objProperties.SetCharacterSet(iSetVal);
					m_objProperties.SetCapCharacterSet(11);
					m_objPrinterSetting.SetCharacterSet(iSetVal);
					break;

				case 3:

					//TB-U305 is handled only ASCII.
					break;

				default:
					break;
			}
			if (!m_bXmlUsedInterCharacterSet)
			{
				int iInternationalCharacter = GetInternalCharConst(iSetVal);

				m_objPrinterSetting.SetInternationalCharacter(iInternationalCharacter);
			}

		}


		/// <summary>
		/// This method initializes the information of service Settings.
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			base.InitializeServiceSetting();

			try
			{
				// Get XML token
				m_iXmlRecNearEndSensor = m_objEntry.GetIntValue("RecNearEndSensor");
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// This method initializes the property shared among devices.
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			m_objProperties = new PrinterCommonProperties();
			m_objPrinterSetting = new CommonPrinterSetting(0);

			m_aobjStationSetting[0] = new CommonStationSetting();

			PrinterCommonProperties prop = m_objProperties;

			int iPwsts = m_objPort.GetCapPowerStatus();
			switch (iPwsts)
			{
				case 2:
					CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				case 1:
					CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				default:
					CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}
			prop.SetCapStatisticsReporting(m_bXmlSupportStats);
			prop.SetCapUpdateStatistics(m_bXmlSupportStats);
			prop.SetCapCharacterSet(998);

			//Fixed setting
			prop.SetCapConcurrentJrnRec(false);
			prop.SetCapConcurrentJrnSlp(false);
			prop.SetCapConcurrentRecSlp(false);
			prop.SetCapCoverSensor(false);
			prop.SetCapMapCharacterSet(false);
			prop.SetCapTransaction(true);
			prop.SetCheckHealthText("");
			prop.SetClaimed(false);
			prop.SetDeviceEnabled(false);
			prop.SetFreezeEvents(false);
			prop.SetOutputID(0);
			prop.SetPowerNotify(0);
			prop.SetState(2);
			prop.SetAsyncMode(false);
			prop.SetCartridgeNotify(0);
			prop.SetCharacterSet(437);
			prop.SetCharacterSetList(new int[] { 254, 255, 437, 850, 858, 860, 863, 865 });
			prop.SetCoverOpen(false);
			prop.SetErrorLevel(1);
			prop.SetErrorStation(0);
			prop.SetErrorString("");
			prop.SetFlagWhenIdle(false);
			prop.SetFontTypefaceList(new System.String[] { "" });
			prop.SetMapCharacterSet(false);
			prop.SetMapMode(1);
			prop.SetRotateSpecial(1);
			prop.SetPageModeStation(0);

			int iKanjitype = 1;
			switch (m_iXmlTwoByteCharacter)
			{
				case 0:
					iKanjitype = 1;
					break;

				case 1:
					iKanjitype = 2;
					break;

				case 2:
					iKanjitype = 8;
					break;

				case 3:
					iKanjitype = 4;
					break;

				case 4:
					iKanjitype = 16;
					break;

				default:
					iKanjitype = 1;
					break;
			}
			SetCharacterSetProperties(iKanjitype);
		}

		/// <summary>
		/// This method initializes the property of journal.
		/// </summary>
		protected override void InitializeJournalProperties()
		{
			//Device without journal station
		}

		/// <summary>
		/// This method initializes the property of receipt.
		/// </summary>
		/// <remarks>
		/// Specified with XML token
		/// </remarks>
		protected override void InitializeReceiptProperties()
		{
			int iStationIndex = 0;
			PrinterCommonProperties prop;
			prop = m_objProperties;

			//payment status
			prop.SetCapStn2Color(false, iStationIndex);					//2color printing:No
			prop.SetCapStnBarCode(false, iStationIndex);				//barcode printing:No
			prop.SetCapStnBitmap(true, iStationIndex);					//bitmap printing:Yes
			prop.SetCapStnBold(true, iStationIndex);					//emphasized printing:Yes
			prop.SetCapStnCartridgeSensor(0, iStationIndex);	//ink cartridge sensor:No
			prop.SetCapStnColor(1, iStationIndex);						//color printing
			prop.SetCapStnDhigh(true, iStationIndex);					//double height printing:Yes
			prop.SetCapStnDwide(true, iStationIndex);					//double width printing:yes
			prop.SetCapStnDwideDhigh(true, iStationIndex);				//double size printing:Yes
			prop.SetCapStnEmptySensor(true, iStationIndex);				//paper end detection sensor:Yes
			prop.SetCapStnItalic(false, iStationIndex);					//Italic printing:No
			prop.SetCapStnLeft90(false, iStationIndex);					//specify the direction of rotation 
			prop.SetCapRecMarkFeed(0);		//MarkFeed:No
			prop.SetCapStnNearEndSensor(false, iStationIndex);			//near-end detection sensor:No
			prop.SetCapRecPapercut(true);								//paper cutter:yes
			prop.SetCapStnPresent(true, iStationIndex);					//paper detection sensor:yes
			prop.SetCapStnRight90(false, iStationIndex);				//specify the direction of rotation
			prop.SetCapStnRotate180(true, iStationIndex);				//180 degree rotation printing:yes
			prop.SetCapRecStamp(false);									//stamping:no
			prop.SetCapStnUnderline(true, iStationIndex);				//underline printing:yes
			prop.SetCapStnPageMode(false, iStationIndex);				//page mode:no
			if (1 == m_iXmlRecNearEndSensor)
			{
				prop.SetCapStnNearEndSensor(true, iStationIndex);		//drop the near-end sensor:yes
			}
			if (m_bXmlTwoColor)
			{
				prop.SetCapStn2Color(true, iStationIndex);				//2color printing:yes
				prop.SetCapStnColor(3, iStationIndex);
			}
			else
			{
				prop.SetCapStn2Color(false, iStationIndex);				//2color printing:No
				prop.SetCapStnColor(1, iStationIndex);
			}
			prop.SetStnBarCodeRotationList(new int[0], iStationIndex);	//Allow rotation of barcode print	
			prop.SetStnBitmapRotationList(new int[] { 1, 259 }, iStationIndex);
																		//Rotating the specified bit map

			//device status
			prop.SetStnCartridgeState(268435456, iStationIndex);
			prop.SetStnCurrentCartridge(1, iStationIndex);
			prop.SetStnEmpty(false, iStationIndex);							//paper end
			prop.SetStnLetterQuality(false, iStationIndex);					//Letter Quality
			prop.SetStnLineChars(33, iStationIndex);						//RuledLineCharacters
			prop.SetStnLineCharsList(new int[] { 33, 40 }, iStationIndex);	//RuledLineLineCharactersList
			prop.SetStnLineHeight(9, iStationIndex);						//RuledLineLineHeight
			prop.SetStnLineSpacing(12, iStationIndex);						//RuledLineLineSpacing
			prop.SetStnLineWidth(200, iStationIndex);						//RuledLineLineWidth
			prop.SetStnNearEnd(false, iStationIndex);						//Near-end
			prop.SetStnSidewaysMaxChars(0, iStationIndex);					//SidewaysMaxChars
			prop.SetStnSidewaysMaxLines(0, iStationIndex);					//SidewaysMaxLines
			
			prop.SetPageModeArea(new System.Drawing.Size(), iStationIndex);
			prop.SetPageModeDescriptor(0, iStationIndex);
			prop.SetPageModePrintDirection(0, iStationIndex);
			prop.SetPageModePrintArea(new System.Drawing.Rectangle(), iStationIndex);
			prop.SetPageModeHorizontalPosition(0, iStationIndex);
			prop.SetPageModeVerticalPosition(0, iStationIndex);

			m_objProperties.SetRecLinesToPaperCut(8);

			//settings
			m_aobjStationSetting[iStationIndex].SetFontIndex(0);							//font index
			m_aobjStationSetting[iStationIndex].SetAlignment(-1);//alignment
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);				//height of the current 2byteCharacter
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(8);				//width of the  current 2byteCharacter
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(16);		//everything above the  current 2byteCharacter 
			m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);					//	current Character height
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);						//current Character width
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);				//The current Character everything above
			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);							//left margin 
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);						//letterquality
			m_aobjStationSetting[iStationIndex].SetLineHeight(9);							//Line Height
			m_aobjStationSetting[iStationIndex].SetLineSpacing(24);							//Line spacing
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);

			SetPrinterSetting(iStationIndex);								//appoints the  type of printer interface data 
		}

		/// <summary>
		/// This method is SlipProperty initialize.
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			//Device without slip station
		}

		/// <summary>
		/// This method is Propertyupdate.
		/// </summary>
		protected override void UpdateProperties()
		{
			int iStationIndex = 0;
			System.String strUPOSVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			int iKanjitype = (int)m_objPrinterInit.GetDeviceSetting(2);

			SetCharacterSetProperties(iKanjitype);

			//OtherFunction
			if ((m_objPrinterInit.GetOtherFunction() & 4096) != 4096)
			{
				m_objProperties.SetCapRecPapercut(false);							//paper cutter:No
				m_objCapStruct.SetCutterType(0, iStationIndex);	//Automatic Cutter
			}
			else
			{
				if (strUPOSVersion == "false")
				{
					//UPOS1.12 or more
					m_objProperties.SetCapRecPapercut(true);							//paper cutter:yes
					m_objCapStruct.SetCutterType(32, iStationIndex);//Automatic cutter with take-up gear
				}
			}

			//IndependentProperties
			m_objPrinterSetting.SetBuffer(false);					//ohead mount:no
			m_objPrinterSetting.SetFontTypeface(0);	//Font
			m_objPrinterSetting.SetFontTypefaceName("");			//Font name:no specified
			m_objPrinterSetting.SetIncludeEscSequence(0);			//Do not discard Esc sequences for graphic index
			m_objPrinterSetting.SetStation(0);		//printing station:receipt station
			
			long ltmp = 1280L;
			m_objPrinterSetting.SetIndependentProperties(ltmp);

			//CharacterSetList
			if (m_objPrinterInit.GetFirmID() < 11)
			{
				/* If (858 == 850) is true, 858 is eliminated*/
				bool bCheck = false;
				int[] aiCharacterSetList = m_objProperties.GetCharacterSetList();
				int i;
				for (i = 0; i < aiCharacterSetList.Length; i++)
				{
					/* If (858 == 850) is true, 858 is eliminated*/
					if (aiCharacterSetList[i] == 858)
					{
						bCheck = true;
						break;
					}
				}
				if (bCheck)
				{
					int[] aiTemp = new int[aiCharacterSetList.Length - 1];
					//Array copy
					System.Array.Copy(aiCharacterSetList, 0, aiTemp, 0, i);
					System.Array.Copy(aiCharacterSetList, i + 1, aiTemp, i, aiTemp.Length - i);
					m_objProperties.SetCharacterSetList(aiTemp);
				}
			}

			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}

		/// <summary>
		/// This method is CommandInterface Generate.
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if (m_astrXmlCmdSetClass[0] == null)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}
			if (m_astrXmlCmdSetClass[0].Length == 0)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			try
			{
				m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
			}
			catch (System.Exception)
			{
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
			}

			//Generate the device capability structure
			m_objCapStruct = new DeviceCapabilityStruct();
		}

		/// <summary>
		/// The initialization process
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// This method initializes the commands which use receipt.
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
			int iStationIndex = 0;

			//Device capability information
			m_objCapStruct.SetDefaultCharHeight(9, iStationIndex);			//The character height by default (in unit of dot)
			m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);				//The width by default (in unit of dot)
			m_objCapStruct.SetCapAlignment(true, iStationIndex);					//Whether or not the command of alignment is available
			m_objCapStruct.SetBaseLineDots(9, iStationIndex);				//The height of character base line (in unit of dot)
			m_objCapStruct.SetCapLeftMargin(false, iStationIndex);					//Whether or not the command of left margin is available
			m_objCapStruct.SetCapReverseVideo(false, iStationIndex);				//Whether or not the command of reverse video is available
			m_objCapStruct.SetCapShading(false, iStationIndex);						//Whether or not the command of shading is available
			m_objCapStruct.SetCutterType(32, iStationIndex);				//The position of cutter
			m_objCapStruct.SetDistanceHeadToCutter(180, iStationIndex);		//The distance from head to cutter
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);		//The distance from stamper to cutter
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);				//Whether or not the font of kanji character is fixed
			m_objCapStruct.SetHeadType(1, iStationIndex);					//The speed of printing
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);				//The number of fonts for kanji characters
			m_objCapStruct.SetLineSpacingMax(127, iStationIndex);			//Maximum line space (unit of dot)
			m_objCapStruct.SetLineSpacingMin(0, iStationIndex);			//Minimum line space (unit of dot)
			m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndex);				//The maximum magnification factor of the character height (n times)
			m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndex);				//The maximum magnification factor of the character width (n times)
			m_objCapStruct.SetPrintDpiX(80, iStationIndex);							//The horizontal resolution (dpi)
			m_objCapStruct.SetPrintDpiY(72, iStationIndex);							//The vertical resolution (dpi)
			m_objCapStruct.SetReverseFeedMax(2, iStationIndex);			//Maximum reverse (unit of dot)
			m_objCapStruct.SetStationPresent(true, iStationIndex);					//Whether or not the device has a station
			m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndex);		//The maximum size of Thickness underline (unit of dot)
			m_objCapStruct.SetMaxPageHeight(0, iStationIndex);
			
			CharacterInformationStruct charInfo1 = new CharacterInformationStruct();
			charInfo1.SetFontType(0);
			charInfo1.SetWidth(12);
			charInfo1.SetHeight(9);
			charInfo1.SetUnit(1);
			charInfo1.SetKanjiWidth(16);
			charInfo1.SetKanjiHeight(9);
			charInfo1.SetKanjiUnit(0);

			CharacterInformationStruct charInfo2 = (CharacterInformationStruct)charInfo1.Clone();
			charInfo2.SetFontType(1);
			charInfo2.SetWidth(10);
			charInfo2.SetHeight(9);
			charInfo2.SetUnit(1);
			//Procedure simplified
			m_objCapStruct.SetFontInfo(charInfo1, 0, iStationIndex);
			m_objCapStruct.SetFontInfo(charInfo2, 1, iStationIndex);

			//Set the device capability information
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			try
			{
				//Command Set
				//Set the command (alignment)
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
				//Set the command (Bold)
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
				//Set the command (ClearError)	
				m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
				//Set the command (CP_Change)
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
				//modified version(^Ver1.7.0.0^)start
				if (m_bXmlTwoColor)
				{
					//Set the command (Red_Color)	
					m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001Br");
				}
				//modified version(^Ver1.7.0.0^)end
				//Set the command (Cut)
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
				//Set the command (FontChange)
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
				//Set the command (FontSize_Change)
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001B!");
				//Set the command (GetStatus_RealTime)
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
				//Set the command (KanjiUnderline)
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
				//Set the command (LineHead)
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
				//Set the command (Print&MoveFeed)
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
				//Set the command (PanelSW_On/Off) 
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
				//Set the command (Print&LineFeed)
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001BU");
				m_aobjCommandSetter[iStationIndex].SetCommandReverseFeed("\u001Be");
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
				
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException ie)
			{
				throw new PosControlException(ie.GetMessage(), (ErrorCode)(-1), 0, ie);
			}
		}

		/// <summary>
		/// This method is command setting up again.
		/// </summary>
		protected override void UpdateUsingCommand()
		{
		}

		/// <summary>
		///This method is ImageCommand Generate. 
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			ImageCommandInfo[] aImageCommandInfo = new ImageCommandInfo[1];	//Generate image command information
			int index = 0;
			ImageCommandInfo imageCommandInfo = new ImageCommandInfo();				//Generate image command information
			ImageCommandStruct imageCommandStruct = new ImageCommandStruct();	//Generate image command structure

			//180 degree rotation
			imageCommandInfo = new ImageCommandInfo();
			imageCommandStruct = new ImageCommandStruct();
			imageCommandStruct.SetCommandType(1);								//Stretch graphic mode = 24-point mode of 8-bit vertical direction + 8-bit horizontal direction
			imageCommandStruct.SetHeightScale(1);							//Default value of vertical magnification factor
			imageCommandStruct.SetWidthScale(1);								//Default value of horizontal magnification factor
			imageCommandStruct.SetFunctionType(1);							//Default value of Functions
			imageCommandStruct.SetLineFeedDots(16);						//Line feed amount during graphic printing
			imageCommandInfo.SetNormal(true);										//Normal Direction of allowable value of the print -->True:Yes
			imageCommandInfo.SetSideway(true);										//Allowable value of the Sideway
			imageCommandInfo.SetPrintBitmap(true);									//Graphic print possible/impossible value of-->True:Yes
			imageCommandInfo.SetSetBitmap(true);									//Saved graphics available/not available
			imageCommandInfo.SetImageCommandStruct(imageCommandStruct);				//Assigns the image command information
			aImageCommandInfo[index++] = imageCommandInfo;

			m_objImageCommandControl.SetIndependedStation(true);					//Image station/BM type is an independent
			m_objImageCommandControl.SetStationIndex(0);							//Image type
			m_objImageCommandControl.SetImageCommandInfo(aImageCommandInfo);		//Storing information image command
			m_objImageCommandControl.SetDownloadMemorySize(0);			//Memory size of the image to be stored
		}

		/// <summary>
		/// Barcode list settings
		/// </summary>
		/// <remarks>
		/// A method to specify nothing within the barcode list
		/// </remarks>
		protected override void SetBarCodeList()
		{
			//There is no particular barcode specification.
		}

		/// <summary>
		/// A method to generate an image command structure
		/// </summary>
		/// <param name="iStationIndex">Station method</param>
		/// <param name="iRotateMode">Rotation flag</param>
		/// <param name="iKeyCode">key cord</param>
		/// <returns>Image command structure of the object name</returns>
		protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
		{
			ImageCommandStruct imgCommandStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

			if (imgCommandStruct != null)
			{
				imgCommandStruct.SetHeightScale(1);				//Set the default value
				imgCommandStruct.SetWidthScale(1);				//Set the default value
				if (imgCommandStruct.GetCommandType() == 257)
				{
					//Cut stretch
					imgCommandStruct.SetFunctionType(1);
				}
				else if (imgCommandStruct.GetCommandType() == 1)
				{
					//Check the quality
					imgCommandStruct.SetFunctionType(0);
				}
			}
			return imgCommandStruct;
		}

		/// <summary>
		/// Line space configuration
		/// </summary>
		/// <param name="iStationIndex">Station identification value (StationIndex)</param>
		/// <param name="iLineSpacing">Line space value</param>
		protected override void SetLineSpacing(int iStationIndex, int iLineSpacing)
		{
			base.SetLineSpacing(iStationIndex, iLineSpacing);
			
			m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing * 2);			//Saving the line spacing
			SetPrinterSetting(iStationIndex);			//Application of the printer setting
		}
	}//end of U210Service
}
