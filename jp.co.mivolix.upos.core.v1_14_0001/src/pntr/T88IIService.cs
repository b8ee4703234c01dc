// Core v1_14_0001 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/T88IIService.cs), on core v1_14_0001T1's CommonPrinterService.
namespace jp.co.mivolix.upos.core.v1_14_0001.pntr
{

	using Microsoft.PointOfService;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
	using jp.co.mivolix.uposcommon;

	/// <summary>This class is an inherited class of CommonPrinterService class.
	/// This class is a service class having OPOS method for T88II.</summary>
	public class T88IIService:CommonPrinterService
	{
		// Control characters the TM-T88 services (019) build their command strings from.
		protected const char SOH = '\u0001';
		protected const char FF = '\u000c';
		protected const char CAN = '\u0018';
		protected const char ESC = '\u001b';
		protected const char FS = '\u001c';
		protected const char GS = '\u001d';

		//--------------------------------------------------------------------
		// Constructor
		//--------------------------------------------------------------------
		/// <summary>
		/// This constructor initializes TM-T88II's specific values.
		/// </summary>
		/// <seealso cref="ServiceObjectDescription"/>
		/// <seealso cref="DeviceDescription"/>
		/// <seealso cref="DeviceName"/>
		public T88IIService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T88II Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2011";
			// Set the sevice object description
			CommonProperties.DeviceDescription = "MIVOLIX TM-T88II Printer";
			// Set the device description
			CommonProperties.DeviceName = "TM-T88II";
			// Set the device name
		}										// T88IIService()

		/// <summary>This method sets the initial value related to font type into the property.</summary>
		/// <param name="iKanjiType">The attribute of Kanji character</param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			int iKanjiCharacterSet 	= CodePageType.PC_CP437;
					
			switch(iKanjiType)
			{
				case 1:
					iKanjiCharacterSet = CodePageType.PC_CP437;
					int[] asCharSetCode = {255, 437,  850,  858,  860,  863,  865 };
					m_objProperties.SetCharacterSetList(asCharSetCode);
					m_objProperties.SetCharacterSet(iKanjiCharacterSet);
					m_objProperties.SetCapCharacterSet(0x03e6);
					m_objPrinterSetting.SetCharacterSet(iKanjiCharacterSet);
					break;
				case 2:
					iKanjiCharacterSet = CodePageType.PC_SHIFT_JIS;
					int[] asCharSetCode1 = {255, 437,  850,  858,  860,  863,  865, 932 };
					m_objProperties.SetCharacterSetList(asCharSetCode1);
					m_objProperties.SetCharacterSet(iKanjiCharacterSet);
					m_objProperties.SetCapCharacterSet(0x0b);
					m_objPrinterSetting.SetCharacterSet(iKanjiCharacterSet);
					break;
				case 4:
					iKanjiCharacterSet = 950;
					int[] asCharSetCode2 = {255, 437,  850,  858,  860,  863,  865, 950 };
					m_objProperties.SetCharacterSetList(asCharSetCode2);
					m_objProperties.SetCharacterSet(iKanjiCharacterSet);
					m_objProperties.SetCapCharacterSet(0x0b);
					m_objPrinterSetting.SetCharacterSet(iKanjiCharacterSet);
					break;
				case 8:
					iKanjiCharacterSet = 936;
					int[] asCharSetCode3 = {255, 437,  850,  858,  860,  863,  865, 936 };
					m_objProperties.SetCharacterSetList(asCharSetCode3);
					m_objProperties.SetCharacterSet(iKanjiCharacterSet);
					m_objProperties.SetCapCharacterSet(0x0b);
					m_objPrinterSetting.SetCharacterSet(iKanjiCharacterSet);
					break;
				default:
					break;
			}											// switch
	
			if ( ! m_bXmlUsedInterCharacterSet)
			{
				int iInternationalCharacter = GetInternalCharConst(iKanjiCharacterSet);
				m_objPrinterSetting.SetInternationalCharacter(iInternationalCharacter);
			}
		}							// setCharacterSetProperties()

		// Common properties
		/// <summary>This method initializes common attribute of printer.</summary>
		protected override void InitializeCommonProperties()
		{
			//
			// Create an instance of property.
			//
			m_objProperties        = new PrinterCommonProperties();
			m_objPrinterSetting    = new CommonPrinterSetting(0);
			m_aobjStationSetting[StationIndex.OPOS_S_RECEIPT] = new CommonStationSetting();
			
			//
			// Obtains the power notice has been supported situation. 
			//
			int iPowerStatus = m_objPort.GetCapPowerStatus();
			switch(iPowerStatus)
			{
				case CapType.ON_OFF:
					CommonProperties.CapPowerReporting = PowerReporting.Advanced;
					break;
				case CapType.ON_ONLY:
					CommonProperties.CapPowerReporting = PowerReporting.Standard;
					break;
				default:
					CommonProperties.CapPowerReporting = PowerReporting.None;
					break;
			}
			//
			// Set property.
			//
			m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
			m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
			m_objProperties.SetCapCharacterSet(998);
			m_objProperties.SetCapConcurrentJrnRec(false);
			m_objProperties.SetCapConcurrentJrnSlp(false);
			m_objProperties.SetCapConcurrentRecSlp(false);
			m_objProperties.SetCapCoverSensor(true);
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
			m_objProperties.SetCharacterSet(CodePageType.PC_CP437);
			int[] asCharacterSetCode = {255, 437,  850,  858,  860,  863,  865 };
			m_objProperties.SetCharacterSetList(asCharacterSetCode);
			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(Station.OPOS_S_RECEIPT);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);
			string[] asFontTypefaceList = { "" };
			m_objProperties.SetFontTypefaceList(asFontTypefaceList);
			m_objProperties.SetMapCharacterSet(false);
			m_objProperties.SetMapMode(1);
			m_objProperties.SetRotateSpecial(1);
			m_objProperties.SetPageModeStation(Station.OPOS_S_RECEIPT);
			
			int iKanji = 0x01;
			switch (m_iXmlTwoByteCharacter)
			{
				case 1:  iKanji = 0x02;  break;
				case 2:  iKanji = 0x08;  break;
				case 3:  iKanji = 0x04;  break;
				case 4:  iKanji = 0x10;  break;
				default: iKanji = 0x01;  break;
			}
			SetCharacterSetProperties(iKanji);
		}           // InitializeCommonProperties

		// journal properties
		/// <summary>This method is sets the initial value of journal property.
		/// T88II doesn't have any station.
		/// </summary>
		protected override void InitializeJournalProperties()
		{																			// InitializeJournalProperties()
		}											// InitializeJournalProperties()

		/// <summary>This method is sets the initial value of receipt property.
		/// Before executing, set the initial value of journal and receipt property.
		/// </summary>
		protected override void InitializeReceiptProperties()
		{																			// InitializeReceiptProperties()
			// T88II 
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
		
			//
			// Set station properties.
			//
			m_objProperties.SetCapStn2Color(false, iStationIndex);
			m_objProperties.SetCapStnBarCode(true, iStationIndex);
			m_objProperties.SetCapStnBitmap(true, iStationIndex);
			m_objProperties.SetCapStnBold(true, iStationIndex);
			m_objProperties.SetCapStnCartridgeSensor(CartridgeSensor.NONE, iStationIndex);
			m_objProperties.SetCapStnColor(ColorType.PRIMARY, iStationIndex);
			m_objProperties.SetCapStnDhigh(true, iStationIndex);
			m_objProperties.SetCapStnDwide(true, iStationIndex);
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);
			m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
			m_objProperties.SetCapStnItalic(false, iStationIndex);
			m_objProperties.SetCapStnLeft90(true, iStationIndex);
			m_objProperties.SetCapRecMarkFeed(0);
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);
			m_objProperties.SetCapRecPapercut(true);
			m_objProperties.SetCapStnPresent(true, iStationIndex);
			m_objProperties.SetCapStnRight90(true, iStationIndex);
			m_objProperties.SetCapStnRotate180(true, iStationIndex);
			m_objProperties.SetCapRecStamp(false);
			m_objProperties.SetCapStnUnderline(true, iStationIndex);
			m_objProperties.SetCapStnPageMode(true, iStationIndex);
			
			int[] aiStationStnBarCodeRotationList = { 1, 
				257, 258, 
				259 };
			m_objProperties.SetStnBarCodeRotationList(aiStationStnBarCodeRotationList, 
										iStationIndex);
			int[] aiStationStnBitmapRotationList = { 1, 
				257, 258, 
				259 };
			m_objProperties.SetStnBitmapRotationList(aiStationStnBitmapRotationList, 
										iStationIndex);
			
			m_objProperties.SetStnCartridgeState(268435456, 
										iStationIndex);
			m_objProperties.SetStnCurrentCartridge(ColorType.PRIMARY, 
										iStationIndex);
			m_objProperties.SetStnEmpty(false, iStationIndex);
			m_objProperties.SetStnLetterQuality(false, iStationIndex);
			m_objProperties.SetStnLineChars(42, iStationIndex);
			int[] aiStationStnLineCharsList = {42, 56};
			m_objProperties.SetStnLineCharsList(aiStationStnLineCharsList, 
										iStationIndex);
			int iLineHeight = iStationIndex == 0 ? 24 : 30;
			int iLineWidth = iStationIndex == 0 ? 512 : 576;
			m_objProperties.SetStnLineHeight(iLineHeight, iStationIndex);
			m_objProperties.SetStnLineSpacing(iLineHeight+6, iStationIndex);
			m_objProperties.SetStnLineWidth(iLineWidth, iStationIndex);
			m_objProperties.SetStnNearEnd(false, iStationIndex);
			m_objProperties.SetStnSidewaysMaxChars(69, iStationIndex);
			m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
			
			m_objProperties.SetPageModeArea(new System.Drawing.Size(512, 831), iStationIndex);
			m_objProperties.SetPageModeDescriptor(15, iStationIndex);
			m_objProperties.SetPageModePrintDirection(1, iStationIndex);
			m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0,0,0,0), iStationIndex);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
			
			//////////////////
			// [Ver1.32]  Not to perform setting by machine judgment.
			//            Perform the setting by XML information.
			//////////////////
				int iPrintMode = m_iXmlRecPaperSize;
				switch(iPrintMode)
				{
					case 58:	
						m_objProperties.SetStnLineChars(30, iStationIndex);
						int[] aiStationStnLineCharsList2 = {30, 40};
						m_objProperties.SetStnLineCharsList(aiStationStnLineCharsList2, 
													iStationIndex);
						m_objProperties.SetStnLineWidth(360, iStationIndex);
						m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
						m_objProperties.SetPageModeArea(new System.Drawing.Size(360, 831), iStationIndex);
						break;
					default:
						break;
				}						// switch
			
			// From [Ver1.5],the layout is variable by XML.
			m_objProperties.SetRecLinesToPaperCut(5);
			
			m_aobjStationSetting[iStationIndex].SetFontIndex(0);
			m_aobjStationSetting[iStationIndex].SetAlignment(-1);
			
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
			
			m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
			
			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
			
			m_aobjStationSetting[iStationIndex].SetLineHeight(24);
			m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);
			
			SetPrinterSetting(iStationIndex);
		}											// InitializeReceiptProperties()

		/// <summary>This method is sets the initial value of slip property.
		/// T88II doesn't have any station.
		/// </summary>
		protected override void InitializeSlipProperties()
		{																			// InitializeSlipProperties()
		}											// InitializeSlipProperties()

		/// <summary>This method updates common attribute of printer that is got from
		/// device.</summary>
		protected override void UpdateProperties()
		{
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			
			int iDeviceSetting   = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iDeviceSetting);
			
			m_objPrinterInit.GetDeviceSetting(3);
			UpdateSidewaysMaxLines(iStationIndex);
			
			//
			// Update common attribute.
			//
			long lIndependentFlag = 1280;
			m_objPrinterSetting.SetIndependentProperties(lIndependentFlag);

			if (m_objPrinterInit.GetFirmID() < 48)
			{
				//
				// Reflect combination value in [Ver1.41 Fix] Printer of for M-188 
				//
				bool bCharSetFlag = false;
				int[] asCharSetList = m_objProperties.GetCharacterSetList();
				int i;
				for (i=0; i < asCharSetList.Length; ++i)
				{
					if (asCharSetList[i] == 858)
					{
						bCharSetFlag = true;
						break;
					}
				}
				if ( bCharSetFlag )
				{
					int[] asCharSetListNow = new int[asCharSetList.Length - 1];
					System.Array.Copy(asCharSetList, 0, asCharSetListNow, 0, i);
					System.Array.Copy(asCharSetList, i + 1, asCharSetListNow, i, asCharSetListNow.Length - i);
					m_objProperties.SetCharacterSetList(asCharSetListNow);
				}
				
				//
				// If Firmware version is 4.2 or earlier, sets the layout of TM-T88III.
				//
				if(m_objPrinterInit.GetFirmID() < 43)
				{
					int iStationLineChars = iStationIndex == 0 ? 42 : 56;
					int iStationLineWidth = iStationIndex == 0 ? 512 : 576;
					m_objProperties.SetStnLineChars(iStationLineChars, iStationIndex);
					int[] aiStationStnLineCharsList = {42, 56};
					m_objProperties.SetStnLineCharsList(aiStationStnLineCharsList, 
												iStationIndex);
					m_objProperties.SetStnLineWidth(iStationLineWidth, iStationIndex);
					m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
				}
				
			}
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(StationIndex.OPOS_S_RECEIPT);
			
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}            // UpdateProperties

		/// <summary>This method creates instance of command.</summary>
		protected override void CreateCommandInstance()
		{													// CreateCommandInstance()
			if(m_astrXmlCmdSetClass[StationIndex.OPOS_S_RECEIPT]==null)
			{
				throw new PosControlException("The information is not described in XML."
                              			, ErrorCode.NoService);
			}
			
			if(m_astrXmlCmdSetClass[StationIndex.OPOS_S_RECEIPT].Length==0)
			{
				throw new PosControlException("The information is not described in XML."
                              			, ErrorCode.NoService);
			}
			try
			{
				m_aobjCommandSetter[StationIndex.OPOS_S_RECEIPT] 
				                         = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[StationIndex.OPOS_S_RECEIPT]
				                         				, m_astrXmlCmdSetClassAssem[StationIndex.OPOS_S_RECEIPT]);
			}
			catch(System.Exception)
			{
				throw new PosControlException("Could not create an instance."
               	              				, ErrorCode.NoService);
			}
			
			m_objCapStruct						     = new DeviceCapabilityStruct();
		}													// CreateCommandInstance()

		/// <summary>This method is sets the report of DeviceCapabilityStruct with
		/// command instance.
		/// </summary>
		protected override void InitializeUsingCommand()
		{													// InitializeUsingCommand()
			InitializeRecUsingCommand();
		}													// InitializeUsingCommand()

		/// <summary>This method is sets the report of DeviceCapabilityStruct of receipt with
		/// command instance.
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{													// InitializeRecUsingCommand()
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			
			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
			m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
			m_objCapStruct.SetCapAlignment(true, iStationIndex);
			m_objCapStruct.SetBaseLineDots(21, iStationIndex);
			m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
			m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
			m_objCapStruct.SetCapShading(false, iStationIndex);
			m_objCapStruct.SetCutterType(32, iStationIndex);
			m_objCapStruct.SetDistanceHeadToCutter(145, iStationIndex);
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
			m_objCapStruct.SetHeadType(3, iStationIndex);
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
			m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
			m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
			m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
			m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
			m_objCapStruct.SetPrintDpiX(180, iStationIndex);
			m_objCapStruct.SetPrintDpiY(180, iStationIndex);
			m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
			m_objCapStruct.SetStationPresent(true, iStationIndex);
			m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
			m_objCapStruct.SetMaxPageHeight(831, iStationIndex);
			
			//
			// Create instance of CharacterInformationStruct.
			//
			CharacterInformationStruct objFontInfo0 = new CharacterInformationStruct();
			objFontInfo0.SetFontType(0);
			objFontInfo0.SetWidth(12);
			objFontInfo0.SetHeight(24);
			objFontInfo0.SetUnit(0);
			
			objFontInfo0.SetKanjiWidth(24);
			objFontInfo0.SetKanjiHeight(24);
			objFontInfo0.SetKanjiUnit(0);
			
			CharacterInformationStruct objFontInfo1 = (CharacterInformationStruct)objFontInfo0.Clone();
			objFontInfo1.SetFontType(1);
			objFontInfo1.SetWidth(9);
			objFontInfo1.SetHeight(17);
			objFontInfo1.SetUnit(0);
			
			m_objCapStruct.SetFontInfo(objFontInfo0, 
								0, iStationIndex);
			m_objCapStruct.SetFontInfo(objFontInfo1, 
								1, iStationIndex);
			
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
			//
			// Set the command corresponding to T88II.
			//
			try
			{
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001ba");
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001bE");
				m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
				m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001bt");
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001dV");
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001b!");
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001d!");
				m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001bM");
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001dg2");
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001bR");
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001c-");
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001dL");
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001bd\u0001");
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001bL\u001bW");
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000c");
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001bc5");
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, 
										"\u001b$");
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, 
										"\u001d$");
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001cp");
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001bd");
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001db");
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001dg0");
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001dB");
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001b=\u0001");
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001b3");
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001b-");
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001bJ");
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001b{");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, 
										"\u001bL");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001bT");
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001bW");
			}
			catch(IllegalParameterException objException)
			{
				throw new PosControlException(objException.GetMessage(),
					(ErrorCode)(-1), 0, objException);
			}
		}													// InitializeRecUsingCommand()

		/// <summary>This method is sets the report of DeviceCapabilityStruct of journal
		/// or slip with command instance.
		/// T88II doesn't have any station.
		/// </summary>
		protected override void UpdateUsingCommand()
		{													// UpdateUsingCommand()
		}													// UpdateUsingCommand()

		/// <summary>This method created structure for image command.
		/// </summary>
		protected override void CreateImageCommandStruct()
		{														// CreateImageCommandStruct
			ImageCommandInfo[] objImageCommandInfo = new ImageCommandInfo[3];
			
			// Set the command for T88II.
			int iIndex = 0;
			ImageCommandInfo objCommandInfo = new ImageCommandInfo();
			ImageCommandStruct objCommandStruct = new ImageCommandStruct();
			objCommandStruct.SetCommandType(CommandType.RAM);
			objCommandStruct.SetHeightScale(1);
			objCommandStruct.SetWidthScale(1);
			objCommandStruct.SetFunctionType(RAMFunctionType.ZERO);
			objCommandInfo.SetNormal(true);
			objCommandInfo.SetSideway(true);
			objCommandInfo.SetPrintBitmap(false);
			objCommandInfo.SetSetBitmap(true);
			objCommandInfo.SetImageCommandStruct(objCommandStruct);
			objImageCommandInfo[iIndex++] = objCommandInfo;
			objCommandInfo = new ImageCommandInfo();
			objCommandStruct = new ImageCommandStruct();
			objCommandStruct.SetCommandType(2);
			objCommandStruct.SetHeightScale(1);
			objCommandStruct.SetWidthScale(1);
			objCommandStruct.SetFunctionType(0);
			objCommandInfo.SetNormal(true);
			objCommandInfo.SetSideway(false);
			objCommandInfo.SetPrintBitmap(true);
			objCommandInfo.SetSetBitmap(true);
			objCommandInfo.SetImageCommandStruct(objCommandStruct);
			objImageCommandInfo[iIndex++] = objCommandInfo;
			objCommandInfo = new ImageCommandInfo();
			objCommandStruct = new ImageCommandStruct();
			objCommandStruct.SetCommandType(1);
			objCommandStruct.SetHeightScale(1);
			objCommandStruct.SetWidthScale(1);
			objCommandStruct.SetFunctionType(0x21);
			objCommandStruct.SetLineFeedDots(24);
			objCommandInfo.SetNormal(false);
			objCommandInfo.SetSideway(true);
			objCommandInfo.SetPrintBitmap(true);
			objCommandInfo.SetSetBitmap(true);
			objCommandInfo.SetImageCommandStruct(objCommandStruct);
			objImageCommandInfo[iIndex++] = objCommandInfo;
			
			m_objImageCommandControl.SetIndependedStation(true);
			m_objImageCommandControl.SetStationIndex(StationIndex.OPOS_S_RECEIPT);
			m_objImageCommandControl.SetImageCommandInfo(objImageCommandInfo);
			m_objImageCommandControl.SetDownloadMemorySize(0x0600);
		}														// CreateImageCommandStruct

		/// <summary>This method acquires font information from device status and store
		/// the information to printer service.
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{									// SetRecCharcterFontInfo
			
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			
			switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
			{
				case 0:
					m_objProperties.SetStnLineHeight(24, iStationIndex);
					m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
					m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
					break;
				case 1:
					m_objProperties.SetStnLineHeight(17, iStationIndex);
					m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
					m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
					break;

				default:
					break;
			}
			
			SetPrinterSetting(iStationIndex);
		}									// SetRecCharcterFontInfo
		
		/// <summary>This method sets the value in BarCodeList property.
		/// </summary>
		protected override void SetBarCodeList()
		{																			// SetBarCodeList
			int iStationIndex = StationIndex.OPOS_S_RECEIPT;
			
			AddBarCodeList(iStationIndex, 0x65);
			AddBarCodeList(iStationIndex, 0x66);
			AddBarCodeList(iStationIndex, 0x67);
			AddBarCodeList(iStationIndex, 0x67);
			AddBarCodeList(iStationIndex, 0x68);
			AddBarCodeList(iStationIndex, 0x68);
			AddBarCodeList(iStationIndex, 0x6c);
			AddBarCodeList(iStationIndex, 0x6a);
			AddBarCodeList(iStationIndex, 0x6b);
			AddBarCodeList(iStationIndex, 0x6d);
			AddBarCodeList(iStationIndex, 0x6e);
			AddBarCodeList(iStationIndex, 0x7b);
		}																			// SetBarCodeList
		
		/// <summary>Retrieves the corresponding Structure related to Image Command.
		/// </summary>
		/// <param name="iStationIndex">The Station index that will print image</param>
		/// <param name="iRotateMode">The rotate mode for printing</param>
		/// <param name="iKeyCode">The mode for printing image</param>
		/// <returns>The image command structure corresponding to image command</returns>
		protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex,
				         int iRotateMode, int iKeyCode)
		{													// GetImageCommandStruct()
			ImageCommandStruct objCommandStruct = base.GetImageCommandStruct(iStationIndex, 
														iRotateMode, iKeyCode);
			
			//
			// Set corresponding to m_bLetterQuality
			//
			if ((objCommandStruct != null) 
				&& (objCommandStruct.GetCommandType() == 1)
				&& (GetLetterQuality(iStationIndex) == false))
			{						// if
				objCommandStruct.SetHeightScale(3);
				objCommandStruct.SetWidthScale(2);
			}
			return objCommandStruct;
		}													// GetImageCommandStruct()

		/// <summary>Adjust size of image and color to print image on printing device.
		/// </summary>
		/// <param name="iStationIndex">The Station index that will print image</param>
		/// <param name="iRotateMode">The rotate mode for printing</param>
		/// <param name="objCommandStruct">The structure related to image command</param>
		/// <param name="objDataStruct">The structure which has information by processing image</param>
		protected override void AdjustImageStruct(int iStationIndex, int iRotateMode,
				  ImageCommandStruct objCommandStruct, 
						          ImageDataStruct objDataStruct)    
		{													// AdjustImageStruct()			
			objCommandStruct.GetCommandType();
		}													// AdjustImageStruct()			
	}													// class
}														// package
