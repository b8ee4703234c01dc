using System;
using System.Drawing;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.T88V.pntr;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.T81II.pntr
{
	/// <summary>
	/// T81II Common Service Object
	/// </summary>
	[ServiceObjectAttribute(DeviceType.PosPrinter, "TM-T81II", "MIVOLIX TM-T81II", 1, 14)]
	public class T81IIService : T88IVService
	{
		/// <summary>
		/// Set the character-set related property values.
		/// </summary>
		/// <param name="iKanjiType">Kanji type(16:JIS 32:AMS1)</param>
		protected override void SetCharacterSetProperties(int iKanjiType)
		{
			int iPageIndex = 997;
			PrinterCommonProperties objPrtProp = this.m_objProperties;

			switch(iKanjiType)
			{
				case 16:
					iPageIndex = 936;
					objPrtProp.SetCharacterSetList(new int[]{255,437,850,852,858,860,863,865,866,936,997,998,999,1252});
					m_iSupportFunction = 0;
					m_objCapStruct.SetKanjiCodePage(iPageIndex);
					break;
				case 32:
					iPageIndex = 437;
					objPrtProp.SetCharacterSetList(new int[]{ 120,121,126,130,131,437,997 }
						);
					objPrtProp.SetCharacterSet(iPageIndex);
					m_iSupportFunction = 0;
					break;
			}

			objPrtProp.SetCapCharacterSet(997);

			if(m_iXmlDefaultCodePage != -1){

				bool bMatched = false;

				for(int cnt = 0; cnt < objPrtProp.GetCharacterSetList().Length; cnt++){

					if(m_iXmlDefaultCodePage == objPrtProp.GetCharacterSetList()[cnt]){
						bMatched = true;
						break;
					}
				}

				if(bMatched){
					objPrtProp.SetCharacterSet(m_iXmlDefaultCodePage);
				}else{
					objPrtProp.SetCharacterSet(997);
				}
			}
		}

		/// <summary>
		/// Get a device information file name.
		/// </summary>
		/// <returns>
		/// </returns>
		protected virtual string GetDeviceInfoFileName()
		{
			int	iKanjiType;                         // Kanji Type
			string	deviceInfoFileName;                 // Device information file

			if(m_objPrinterInit != null){
				iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
			}else if(m_iXmlTwoByteCharacter == 5){
				iKanjiType = 32;
			}else{
				iKanjiType = 16;
			}

			deviceInfoFileName = m_strPhysicalDeviceName;

			if(iKanjiType == 32){
				deviceInfoFileName += "_sa";
			}else{
				deviceInfoFileName += "_sc";
			}
			deviceInfoFileName += ".txt";

			return deviceInfoFileName;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public T81IIService()
		{
		    m_objProperties         = new PrinterCommonProperties();
			m_objPrinterSetting     = new UnicodePrinterSetting(0);
		    m_aobjStationSetting[0] = new CommonStationSetting();

		    CommonProperties.ServiceObjectDescription   = "TM-T81II Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2012";
		    CommonProperties.DeviceDescription          = "MIVOLIX TM-T81II Printer";
		    CommonProperties.DeviceName                 = "TM-T81II";

			//Development start year
			m_objServiceHelper.m_iDevelopmentStart = 2012;
		}

		/// <summary>
		/// Initialize from a ESC command.
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			InitializeRecUsingCommand();
		}

		/// <summary>
		/// Initialize the receipt station from a ESC command.
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			int iStationIndex = 0;		// Receipt station index

			//------------------------------------------------------------------
			m_objCapStruct.SetDefaultCharHeight(24,iStationIndex);				// Default height
			m_objCapStruct.SetDefaultCharWidth(12,iStationIndex);				// Default width

			m_objCapStruct.SetCapAlignment(true,iStationIndex);					// Alignment

			m_objCapStruct.SetBaseLineDots(21,iStationIndex);
			m_objCapStruct.SetCapLeftMargin(true,iStationIndex);				// Change of the left margin
			m_objCapStruct.SetCapReverseVideo(true,iStationIndex);				// Reverse printing
			m_objCapStruct.SetCapShading(false,iStationIndex);					// Apply part of shading
			m_objCapStruct.SetCutterType(32,iStationIndex);						// Paper cut mechanism
			m_objCapStruct.SetDistanceHeadToCutter(100,iStationIndex);	//The distance from printing position to roll paper cutter.

			m_objCapStruct.SetDistanceStampToCutter(0,iStationIndex);			// The distance from stamp position to roll paper cutter.
			m_objCapStruct.SetFixedKanjiFont(0,iStationIndex);					// Kanji standard  configuration
			m_objCapStruct.SetHeadType(3,iStationIndex);						// Print Mode
			m_objCapStruct.SetKanjiFontNumber(1,iStationIndex);					// Kanji number of font
			m_objCapStruct.SetLineSpacingMax(255,iStationIndex);				// The line spacing maximum value
			m_objCapStruct.SetLineSpacingMin(1,iStationIndex);					// The line spacing minimum value
			m_objCapStruct.SetMaxTimesFontHeight(8,iStationIndex);				// Maximum expansion degree (height)
			m_objCapStruct.SetMaxTimesFontWidth(8,iStationIndex);				// Maximum expansion degree (width)
			m_objCapStruct.SetPrintDpiX(203,iStationIndex);						// X-axis print direction resolution
			m_objCapStruct.SetPrintDpiY(203,iStationIndex);						// Y-axis print direction resolution
			m_objCapStruct.SetReverseFeedMax(0,iStationIndex);					// Maximum printing possible feed number
			m_objCapStruct.SetStationPresent(true,iStationIndex);				// The existence of station

			m_objCapStruct.SetUnderLineThicknessMax(2,iStationIndex);			// Maximum thickness of underline

			m_objCapStruct.SetARPInstall(1,iStationIndex);	// Auto Recovery installation information

			//When it is not described in device' specification.
			int iY = 1662;
			m_objCapStruct.SetMaxPageHeight(iY,iStationIndex);

			m_objCapStruct.SetStrikeThrough(true,iStationIndex);				// Possibility of strike through

			CharacterInformationStruct s0=
				new CharacterInformationStruct();
			s0.SetFontType(0);
			s0.SetWidth(12);
			s0.SetHeight(24);
			s0.SetUnit(0);
			s0.SetKanjiWidth(24);
			s0.SetKanjiHeight(24);
			s0.SetKanjiUnit(0);
			CharacterInformationStruct s0a=
				(CharacterInformationStruct)s0.Clone();
			s0a.SetFontType(1);
			s0a.SetWidth(9);
			s0a.SetHeight(17);
			s0a.SetUnit(0);
			s0a.SetKanjiWidth(24);
			s0a.SetKanjiHeight(24);
			s0a.SetKanjiUnit(0);
			m_objCapStruct.SetFontInfo(s0,0,iStationIndex);
			m_objCapStruct.SetFontInfo(s0a,1,iStationIndex);
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			//------------------------------------------------------------------
			try
			{
				//	Alignment
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");

				//	Double strike
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");

				//	Clear Buffers
				//    not support
				m_aobjCommandSetter[iStationIndex].SetCommandClearData(PrinterDefineEsc.CMD_TM_CLEAR_DATA);

				//	Clear Output
				//    not support
				m_aobjCommandSetter[iStationIndex].SetCommandClearError(PrinterDefineEsc.CMD_TM_CLEAR_ERROR);

				//	Codepage
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");

				//	Color settings
				m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\00");

				//	Paper Cut
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");

				//	Character font
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");

				//	Character size
				m_aobjCommandSetter[iStationIndex].SetCommandFontSize(

					"\u001D!");

				//	Character font
				m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");

				//	Get maintenance counter
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance(

					"\u001Dg2");

				//	Acquire status (real time)
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime(

					"\u0010\u0004");

				//	International character
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");

				//	Kanji underline
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");

				//	Left Margin
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");

				//	Line feed (the number of rows)
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");

				//	Page Mode start
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin(

					"\u001BL\u001BW");

				//	Page Mode cancellation
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");

				//	Page Mode printing
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");

				//	Panel Switch Control
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");

				//	Printing position setting
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(0,"\u001B$");
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(1,"\u001D$");

				//	Print Storage Graphic Data
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001Cp");

				//	Data print storage (Color)
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\u001D(L\u0006");

				//	Line feed (one line)
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");

				//	Quality specification of character font
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");

				//	Reset maintenance counter
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance(

					"\u001Dg0");

				//	Reverse Print
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");

				//	Process Selection
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");

				//	Line Spacing
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");

				//	Underline
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");

				//	Unit feed
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");

				//	Upside-down printing
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");

				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(

					iStationIndex,"\u001BL");					//	Page mode beginning

				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear(

					"\u0018");								//	Page mode cancellation

				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection(

					"\u001BT");					//	Page mode print direction

				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea(

					"\u001BW");						//	Page mode print area setting

				m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\u001B(A\u0003\0a");// Sounding a melody.
			}
			catch(IllegalParameterException e)
			{
				throw new PosControlException(e.Message,(ErrorCode)(-1),0,e);
			}

			// Melody that can be played at that time by specification of the buzzer.
			m_iMelodyParameter                   = new int[7][];
			m_iMelodyParameter[0]                = new int[]{1, 1, 1200};
			m_iMelodyParameter[1]                = new int[]{2, 2, 1200};
			m_iMelodyParameter[2]                = new int[]{3, 3, 1500};
			m_iMelodyParameter[3]                = new int[]{4, 4, 800};
			m_iMelodyParameter[4]                = new int[]{5, 5, 1200};
			m_iMelodyParameter[5]                = new int[]{100, 6, 600};
			m_iMelodyParameter[6]                = new int[]{101, 7, 600};
		}

		/// <summary>
		/// Initializes the property value for receipt.
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			PrinterCommonProperties objPrtProp = this.m_objProperties;
			int iStationIndex = 0;

			objPrtProp.SetCapStn2Color(false,iStationIndex);				// 2nd color
			objPrtProp.SetCapStnBarCode(true,iStationIndex);				// Print Bar Code
			objPrtProp.SetCapStnBitmap(true,iStationIndex);					// Print Bitmap
			objPrtProp.SetCapStnBold(true,iStationIndex);					// Bold property
			objPrtProp.SetCapStnCartridgeSensor(0,iStationIndex);			// Cartridge sensor
			objPrtProp.SetCapStnColor(1,iStationIndex);			// Change of print color
			objPrtProp.SetCapStnDhigh(true,iStationIndex);					// The double height printing property
			objPrtProp.SetCapStnDwide(true,iStationIndex);					// Double-wide character printing property
			objPrtProp.SetCapStnDwideDhigh(true,iStationIndex);				// Double character size printing property
			objPrtProp.SetCapStnEmptySensor(true,iStationIndex);			// Presence of a paper end sensor
			objPrtProp.SetCapStnItalic(false,iStationIndex);				// Italic property
			objPrtProp.SetCapStnLeft90(true,iStationIndex);					// Rotate print left 90 degrees
			objPrtProp.SetCapRecMarkFeed(0);				// RecMarkFeed
			objPrtProp.SetCapStnNearEndSensor(true,iStationIndex);			// Whether the near-end paper empty sensor has
			objPrtProp.SetCapRecPapercut(true);								// Paper cuts the power
			objPrtProp.SetCapStnPresent(true,iStationIndex);				// Does the judgment of a receipt station exist?
			objPrtProp.SetCapStnRight90(true,iStationIndex);				// Rotate to the right print 90 degrees, property
			objPrtProp.SetCapStnRotate180(true,iStationIndex);				// 180 degrees rotation, property
			objPrtProp.SetCapRecStamp(false);								// Stamp
			objPrtProp.SetCapStnUnderline(true,iStationIndex);				// Underline
			objPrtProp.SetCapStnPageMode(true,iStationIndex);				// Page mode

			objPrtProp.SetStnBarCodeRotationList(new int[]{					// BarCode of print direction
				 1,							// Normal direction
				 257,							// Right Rotate 90
				 258,		// Left Rotate 90
				 259		// Rotate 180
				},iStationIndex);

			objPrtProp.SetStnBitmapRotationList(new int[]{					// Bitmap of printing direction
				 1,							// Normal direction
				 257,
				 258,
				 259
				},iStationIndex);

			objPrtProp.SetStnCartridgeState(268435456,iStationIndex);			// Cartridge State
			objPrtProp.SetStnCurrentCartridge(1,iStationIndex);		// Cartridge Type
			objPrtProp.SetStnEmpty(false,iStationIndex);					// No Paper?
			objPrtProp.SetStnLetterQuality(false,iStationIndex);			// Letter Quality
			objPrtProp.SetStnLineChars(48,iStationIndex);					// Line chars
			objPrtProp.SetStnLineCharsList(new int[]{48,64},iStationIndex);	// Primary LineChars
			objPrtProp.SetStnLineHeight(24,iStationIndex);					// Character height
			objPrtProp.SetStnLineSpacing(24+6,iStationIndex);				// Line spacing
			objPrtProp.SetStnLineWidth(576,iStationIndex);					// Line width

			// near end?
			objPrtProp.SetStnNearEnd(false,iStationIndex);

			// Side way chars
			objPrtProp.SetStnSidewaysMaxChars(138,iStationIndex);

			// Side way lines
			objPrtProp.SetStnSidewaysMaxLines(19,iStationIndex);
			objPrtProp.SetPageModeDescriptor(15,iStationIndex);	// Page desired print station
			objPrtProp.SetPageModePrintDirection(1,iStationIndex);	// Direction setting page print
			Rectangle r = new Rectangle(0,0,0,0);
			objPrtProp.SetPageModePrintArea(r,iStationIndex);				// Page Mode Print Area
			objPrtProp.SetPageModeHorizontalPosition(0,iStationIndex);		// Beginning of the Page Mode printing start position
			objPrtProp.SetPageModeVerticalPosition(0,iStationIndex);		// Beginning of the Page Mode vertical printing start position
																			// From the current print location is the total of
																			// the printing height of the line buffered until
																			// the paper cutter,
																			// Be calculated as the total height of the printed rows
			objPrtProp.SetRecLinesToPaperCut(4);								// RecLinesToPaperCut

			int x = 576;
			int y = 1662;
			Size z = new System.Drawing.Size(x,y);
			objPrtProp.SetPageModeArea(z,iStationIndex);					// Printing area of the Page Mode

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
			m_aobjStationSetting[iStationIndex].SetLineSpacing(24 + 6);			// (over cutting amount)

			m_aobjStationSetting[iStationIndex].SetRotationMode(1);

			SetPrinterSetting(iStationIndex);

			if(!m_strXmlRecCharactersPerLine.Equals("")){
				int	iCharactersPerLine = int.Parse(m_strXmlRecCharactersPerLine);
                objPrtProp.SetStnLineChars(iCharactersPerLine,iStationIndex);
				try{

					SetLineChars(iStationIndex,iCharactersPerLine);
				}
				catch(PosControlException){
				}
				if(iCharactersPerLine == 64){
					m_aobjStationSetting[iStationIndex].SetFontIndex(1);
				}
			}

			if(m_iXmlRecLineSpacing != -1){
				int iLineSpacing = m_iXmlRecLineSpacing;
				objPrtProp.SetStnLineSpacing(iLineSpacing,iStationIndex);
				try{
					SetLineSpacing(iStationIndex,iLineSpacing,false);
				}
				catch(PosControlException){
				}
			}
		}

		/// <summary>
		/// Normal data creation.
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		/// <param name="strData">Print data</param>
		/// <param name="objStartSetting">The start status setting object</param>
		/// <param name="objEndSetting">Printer state after printing completion setting object</param>
		/// <returns>Created print data </returns>
		protected override byte[] CreateNormalData(int iStationIndex,string strData,

			BasePrinterSetting objStartSetting,BasePrinterSetting objEndSetting){

			byte[] abyTmpCreatedData = new byte[0];

			try{
				string classNormalAnalyzer = m_astrXmlNormalClass[iStationIndex];

				// Use the non-thermal analyzer unless the data contains ESC|cA or ESC|rA
				if(strData.IndexOf("\u001B|cA") == -1
					&& strData.IndexOf("\u001B|rA") == -1
					&& classNormalAnalyzer.IndexOf("_thermal") != -1){

					classNormalAnalyzer = classNormalAnalyzer.Substring(0,classNormalAnalyzer.IndexOf("_thermal"));
				}

				BaseAnalyzeESCSequence objAnalyzeESCSequence =
					(BaseAnalyzeESCSequence)this.CreateInstance(classNormalAnalyzer,m_astrXmlNormalClassAssem[iStationIndex]);

				objAnalyzeESCSequence.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
				objAnalyzeESCSequence.SetDeviceCapability(m_objCapStruct);
				if(m_aobjSetBitmap[iStationIndex] != null){
					objAnalyzeESCSequence.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
				}
				objAnalyzeESCSequence.SetPrinterService(this);

				if(objAnalyzeESCSequence is UnicodeAnalyzeESCSequence){
					((UnicodeAnalyzeESCSequence)objAnalyzeESCSequence).SetDeviceInfoFileName(GetDeviceInfoFileName());
					((UnicodeAnalyzeESCSequence)objAnalyzeESCSequence).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
				}
				if(objAnalyzeESCSequence is UnicodeAnalyzeESCSequence_thermal){
					((UnicodeAnalyzeESCSequence_thermal)objAnalyzeESCSequence).SetDeviceInfoFileName(GetDeviceInfoFileName());
					((UnicodeAnalyzeESCSequence_thermal)objAnalyzeESCSequence).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
				}

				abyTmpCreatedData = objAnalyzeESCSequence.CreatePrintCommand(strData,m_objProperties,objEndSetting);

				if(objAnalyzeESCSequence.GetESCCommandIncluded()){
					m_bCreateResponseCommand = true;
				}

				objStartSetting.SetBuffer(objAnalyzeESCSequence.GetNeedFeed());

				m_objPrintStruct = objAnalyzeESCSequence.GetStatisticsPrintStruct();
				m_objPrintStruct.SetLinePrintedCount(1);
			}catch(PrinterCommandException e){
				throw new PosControlException(e.Message,
					(ErrorCode)e.GetErrorCode(),
					e.GetErrorCodeExtended(),
					e);
			}
			catch(IllegalParameterException e){
				throw new PosControlException(e.Message,(ErrorCode)(-1),e);
			}
			catch(System.Exception e){
				throw new PosControlException(e.Message,(ErrorCode)(-1),e);
			}

			return abyTmpCreatedData;
		}

		/// <summary>
		/// Get execution result of statistics information getting and setting to byte.
		/// </summary>
		protected override void DeviceStatusUpdate()
		{
			base.DeviceStatusUpdate();

			UpdateProperties();
		}

		/// <summary>
		/// Rotates print in accordance with a command or the notice.
		/// </summary>
		/// <param name="iStationIndex">Station index</param>
		/// <param name="iRotateMode">Rotate</param>
		/// <param name="bAsyncMode">Asynchronous mode?</param>
		protected override void ExecuteRotatePrint(int iStationIndex,int iRotateMode,bool bAsyncMode){

			int mode = (iRotateMode & (~0x3000));

			if(m_aobjRotatePrint[iStationIndex] != null){
				if(m_aobjRotatePrint[iStationIndex].IsRotate90()){
					if(iStationIndex == 1 && m_objProperties.GetSlpPrintSide() == 2){	// Both sides print
						throw new PosControlException("Function is not supported.",ErrorCode.Illegal,1003);
					}

					if(m_aobjRotatePrint[iStationIndex].GetRotateData().Length != 0){
						ByteArray tmp = new ByteArray();
						tmp.Append(m_aobjRotatePrint[iStationIndex].GetRotateData());

						// The start status setting
						BasePrinterSetting objStartSetting = m_aobjRotatePrint[iStationIndex].GetStartSetting();
						// Printer state after printing completion setting
						BasePrinterSetting objEndSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
						objStartSetting.SetBuffer(true);
						objEndSetting.SetBuffer(false);

						long lIndependentProp = m_objPrinterSetting.GetIndependentProperties();
						lIndependentProp |= m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(objEndSetting);
						if(lIndependentProp != 0){
							tmp.Append(m_aobjCommandSetter[iStationIndex].GetAppendedCommand(lIndependentProp,objEndSetting));
						}

						m_objPrintStruct = m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();

						if(m_aobjTransactionPrint[iStationIndex] != null){
							AddTransactionData(iStationIndex,tmp.GetBytes(),objStartSetting,objEndSetting);
						}else{
							OutputDataStruct outputData = new OutputDataStruct();

							outputData.SetDataInformation(tmp.GetBytes(),objStartSetting,objEndSetting,true);

							if(m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded()){
								m_bCreateResponseCommand = true;
							}

							try{
								SendOutputData(outputData,bAsyncMode,true,false);

								SetPrintedData(m_objPrintStruct);
							}catch(PosControlException e){
								m_aobjRotatePrint[iStationIndex].UndoRotateData();
								throw e;
							}finally{
								m_objPrintStruct = null;
							}
						}
					}
				}
				m_aobjRotatePrint[iStationIndex].FlushRotateData();
				m_aobjRotatePrint[iStationIndex] = null;
			}

			if(mode != 1){
				try{
					m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint)this.CreateInstance(m_astrXmlRotateClass[iStationIndex],
						m_astrXmlRotateClassAssem[iStationIndex]);
				}catch(System.Exception e){
					throw new PosControlException(e.Message,(ErrorCode)(-1),e);
				}
				if(m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint){
					((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(GetDeviceInfoFileName());
					((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
				}
				try{
					m_aobjRotatePrint[iStationIndex].SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetDeviceCapability(m_objCapStruct);
					m_aobjRotatePrint[iStationIndex].SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					m_aobjRotatePrint[iStationIndex].SetPrinterService(this);
				}catch(IllegalParameterException e){
					throw new PosControlException(e.Message,(ErrorCode)(-1),e);
				}
				m_aobjRotatePrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
				if(iStationIndex == 1){
					m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(m_iSlipEmphasis);
				}
			}

			if(m_aobjRotatePrint[iStationIndex] != null){
				m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
			}

			m_objPrinterSetting.SetRotationMode(mode);
		}

		/// <summary>
		/// Initialize each page mode station.
		/// </summary>
		/// <param name="iStationIndex">Target station</param>
		protected override void InitializePageModeStation(int iStationIndex){
			PrinterCommonProperties objPrtProp = this.m_objProperties;

			if(objPrtProp.GetCapStnPageMode(iStationIndex)){
				BasePageMode objPageMode = null;
				objPageMode = CreatePageModeInstance(m_astrXmlPageModeClass[iStationIndex],m_astrXmlPageModeClassAssem[iStationIndex]);
				try{
					objPageMode.InitializePageModeInstance(iStationIndex,objPrtProp);
					objPageMode.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
					objPageMode.SetDeviceCapability(m_objCapStruct);
					objPageMode.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
					if(objPageMode is UnicodePageModeManager){
						((UnicodePageModeManager)objPageMode).SetDeviceInfoFileName(GetDeviceInfoFileName());
						((UnicodePageModeManager)objPageMode).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
					}
					try{
						objPageMode.SetPrinterService(this);
					}catch(IllegalParameterException){
					}
					if(iStationIndex == 1){
						objPageMode.SetEmphasis(m_iSlipEmphasis);
					}
				}catch(IllegalParameterException e){
					throw new PosControlException(e.Message,(ErrorCode)(-1),e);
				}
				m_aobjPageMode[iStationIndex] = objPageMode;
			}
		}

		/// <summary>
		/// Printer character type
		/// </summary>
		public override int CharacterSet
		{set{
			CheckOpenClaimEnable();

			// Is the current character set one of the ANSI character sets?
			bool bCheckCharSet = false;
			if(255 == m_objProperties.GetCharacterSet()
				|| 254 == m_objProperties.GetCharacterSet()){
				bCheckCharSet = true;
			}

			int[] iArray = CharacterSetList;
			bool bCheck = false;
			for(int i = 0 ; i < iArray.Length ; i++){
				if(iArray[i] == value){
					bCheck = true;
					break;
				}
			}
			if(!bCheck){
				throw new PosControlException("Parameter is illegal.",ErrorCode.Illegal,1004);
			}

			m_objProperties.SetCharacterSet(value);

			if(value == 255
				|| value == 254){
				m_objPrinterSetting.SetCharacterTableForUnicode(value);
				m_objPrinterSetting.SetKanjiModeForUnicode(-1);
			}else{
				if(bCheckCharSet){
					m_objPrinterSetting.SetCharacterTableForUnicode(65535);
				}
			}
		}}

		/// <summary>
		/// Register setting internal character.
		/// </summary>
		protected override void SetInternalCharList()
		{
			AddInternalCharList(936,15);
			AddInternalCharList(130,16);
			AddInternalCharList(131,16);
		}

		/// <summary>
		/// Update the property value from the printer state.
		/// </summary>
		protected override void UpdateProperties()
		{
			PrinterCommonProperties objPrtProp = this.m_objProperties;
			int iStationIndex = 0;			// Receipt station index

			//================================================================
			/* Set CharacterSetProperties */
			int	iKanjiType;                         // Kanji Type
			iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iKanjiType);

			//================================================================
			long lSetProp = 1280;
			m_objPrinterSetting.SetIndependentProperties(lSetProp);
			m_objPrinterSetting.SetBuffer(false);
			m_objPrinterSetting.SetFontTypeface(0);
			m_objPrinterSetting.SetFontTypefaceName("");
			m_objPrinterSetting.SetIncludeEscSequence(0);
			m_objPrinterSetting.SetStation(iStationIndex);
			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);

			//================================================================
			try{
				SetLineChars(iStationIndex,objPrtProp.GetStnLineChars(iStationIndex));
			}
			catch(System.Exception){
			}

			UpdateRecLinesToPaperCut();
		}
		
		/// <summary>
		/// Initializes the property value.
		/// </summary>
		protected override void InitializeCommonProperties()
		{
		    m_objProperties        = new PrinterCommonProperties();
			m_objPrinterSetting    = new UnicodePrinterSetting(0);
		    m_aobjStationSetting[0] = new CommonStationSetting();

		    m_objProperties.SetCapPowerReporting(1);
		    m_objProperties.SetCapStatisticsReporting(true);

		    m_objProperties.SetCapUpdateStatistics(true);
		    int capPowerStatus = m_objPort.GetCapPowerStatus();
		    switch (capPowerStatus) {
		    case 1:
		    	CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Standard;
		    	break;
		    case 2:
		    	CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Advanced;
		    	break;
		    default:
		    	// When not support.
		    	CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.None;
		    	break;
		    }

		    PrinterCommonProperties objPro = this.m_objProperties;
		    objPro.SetCapCharacterSet(997);				// CapCharacterSet
		    objPro.SetCapConcurrentJrnRec(false);			// CapConcurrentJrnRec
		    objPro.SetCapConcurrentJrnSlp(false);			// CapConcurrentJrnSlp
		    objPro.SetCapConcurrentRecSlp(false);			// CapConcurrentRecSlp
		    objPro.SetCapCoverSensor(true);				// CapCoverSensor
		    objPro.SetCapMapCharacterSet(true);			// CapMapCharacterSet
		    objPro.SetCapTransaction(true);				// CapTransaction

		    m_objProperties.SetCheckHealthText("");		// CheckHealthText
		    m_objProperties.SetClaimed(false);				// Claimed
		    m_objProperties.SetDeviceEnabled(false);		// DeviceEnabled
		    m_objProperties.SetFreezeEvents(false);		// FreezeEvents
		    m_objProperties.SetOutputID(0);				// OutputID
		    m_objProperties.SetPowerNotify(0);		// PowerNotify
		    m_objProperties.SetState(2);				// State

		    objPro.SetAsyncMode(false);					// AsyncMode
		    objPro.SetCartridgeNotify(0);			// CartridgeNotify
		    objPro.SetCharacterSet(936);					// CharacterSet
		    objPro.SetCharacterSetList(new int[]{			// CharacterSetList
		        255,437,850,852,858,860,863,865,866,936,997,998,999,1252});
		    objPro.SetCoverOpen(false);					// CoverOpen
		    objPro.SetErrorLevel(1);			// ErrorLevel
		    objPro.SetErrorStation(0);		// ErrorStation
		    objPro.SetErrorString("");					// ErrorString
		    objPro.SetFlagWhenIdle(false);				// FlagWhenIdle
		    objPro.SetFontTypefaceList(new string[]{""});	// FontTypefaceList
		    objPro.SetMapCharacterSet(false);				// MapCharacterSet
		    objPro.SetMapMode(1);					// MapMode
		    objPro.SetRotateSpecial(1);			// RotateSpecial
		    objPro.SetPageModeStation(0);			// PageModeStation

			// Do initialization in Kanji - SC.
			int	iKanjiType = 16;
			if(m_iXmlTwoByteCharacter == 5){
				iKanjiType = 32;
			}else{
				iKanjiType = 16;
			}
			SetCharacterSetProperties(iKanjiType);
			m_objProperties = objPro;
		}

		/// <summary>
		/// A device is directly controlled.
		/// </summary>
		/// <param name="command">The command</param>
		/// <param name="data">Data which are related in a command</param>
		/// <param name="obj">Data which are related in a command</param>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			lock (this) {				// Exclusive control
				CheckOpenClaimEnable();

				if(obj == null){
					// The 3rd parameter is illegal.
					throw new PosControlException("The 3rd parameter is illegal.",ErrorCode.Illegal,1004);
				}

				switch((int)command){
				case 201:				// Sound rolette
					// Function is not supported.
					throw new PosControlException("Function is not supported.",
						ErrorCode.Illegal,1003);
				case 1200:					// Melody ringtone
					SoundMeldy(data,obj);
					break;
				default:
					base.DirectIO(command, ref data, ref obj);
					break;
				}
			}
		}

		/// <summary>
		/// The service information which displays the setting content for debugging is generated.
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			m_bXMLDefalutICSMatchingUnicodeModule	= true;

			/* Setting display */
			base.InitializeServiceSetting();

			if(m_bXMLDefalutICSMatchingUnicodeModule){
				ByteArray tmpInit=null;
				if(m_abyInitializeCommand == null){
					tmpInit = new ByteArray();
				}else{
					tmpInit= new ByteArray(m_abyInitializeCommand);
				}
				tmpInit.Append(27);
				tmpInit.Append(82);
				tmpInit.Append(0);
				m_abyInitializeCommand = tmpInit.GetBytes();
			}
		}
	}
}
