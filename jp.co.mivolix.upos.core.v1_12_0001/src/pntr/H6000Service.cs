using System;
using System.Drawing;
using System.Threading;

using Microsoft.PointOfService;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0001.stat;
using jp.co.mivolix.uposcommon;
using ImageDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageDataStruct;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{    
	/// <summary>
	/// This class is a printer service which provides the function of TM-H6000 printer.<br>
	/// </summary>
	public class H6000Service : CommonPrinterService
	{
        #region variable

        /// <summary>No paper detect flag.</summary>
        protected volatile bool m_bNoPaper;

        /// <summary>Current select page mode.</summary>
        /// 0 : TOF to TOF、1 : TOF to BM 
        protected int m_iSlpCurrentSelectPageMode;

        /// <summary>Error code used when no specific error code applies.</summary>
        private const ErrorCode UNDEFINED_ERROR_CODE = (ErrorCode)(-1);

        #endregion

        public override int SlpLineSpacing 
		{
			get { return base.SlpLineSpacing; }
			set 
			{
				//Send command
				CheckOpenClaimEnable();

				//Validate station.
				int iSlpSelection = m_objProperties.GetSlipSelection();
				if (iSlpSelection == 4)
				{
					return;
				}

				base.SlpLineSpacing = value;
			}
		}

		/// <summary>Page Mode Print Area(SLIP Station).</summary>
		protected Size[] m_aobjSlpPageModeArea = 
		{
			new Size(0, 0),  // TOF to TOF
			new Size(0, 0)   // TOF to BM 
		};

        #region H6000Serviceのプロパティの初期化

        /// <summary>Constructor.</summary>
        public H6000Service() 
		{
			base.CommonProperties.ServiceObjectDescription =
				"TM-H6000 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
			base.CommonProperties.DeviceDescription = "MIVOLIX TM-H6000 Printer";
			base.CommonProperties.DeviceName = "TM-H6000";
		}
		
		/// <summary>
		/// Conducts initialization of the character set properties.<br>
		/// </summary>
		/// <param name="iKanjiType">It is the value of krtype of the parameter information for printer constructor.<br></param>
		protected virtual void SetCharacterSetProperties(int iKanjiType)
		{
			PrinterCommonProperties objProp = m_objProperties;

			switch (iKanjiType) 
			{
				case 1:
					m_objProperties.SetCharacterSetList(new int[]{
						255, 
						437,
						850,
						852,
						858,
						860,
						863,
						865,
						866,
						997,
						999, 1252});
					break;
				case 2:
					m_objProperties.SetCharacterSetList(new int[]{
						255, 
						437,
						850,
						852,
						858,
						860,
						863,
						865,
						866,
						932,
						997,
						999,
						1252});
					break;
				case 4:
					m_objProperties.SetCharacterSetList(new int[]{
						255, 
						437,
						850,
						852,
						858,
						860,
						863,
						865,
						866,
						950,
						997,
						999, 1252});
					break;
				case 8:
					m_objProperties.SetCharacterSetList(new int[]{
						255, 
						437,
						850,
						852,
						858,
						860,
						863,
						865,
						866,
						936,
						997,
						999, 1252});
					break;
				case 3:
				default:
					break;
			}

			if(m_iXmlDefaultCodePage != -1)
			{
				bool bIsInList = false;
				for(int i = 0; i < objProp.GetCharacterSetList().Length; i++)
				{
					if(m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[i])
					{
						bIsInList = true;
						break;
					}
				}
				if(bIsInList == true)
				{
					objProp.SetCharacterSet(m_iXmlDefaultCodePage);
				}
				else
				{
					objProp.SetCharacterSet(997);
				}
			}

		}

		/// <summary>
		/// Conducts initialization of the common properties.<br>
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			m_objProperties = new PrinterCommonProperties();
			//Setting class
			m_objPrinterSetting = new UnicodePrinterSetting(0);
			//Station setting class(Receipt)
			m_aobjStationSetting[0] = new CommonStationSetting();
			//Station setting class(Slip)
			m_aobjStationSetting[1] = new CommonStationSetting();

			//Power status
			int iPortStatus = m_objPort.GetCapPowerStatus();
			switch ( iPortStatus )
			{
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
			m_objProperties.SetCharacterSet(437);
			m_objProperties.SetCharacterSetList(new Int32[]{
				255, 437,
				850,
				852,
				858,
				860,
				863,
				865,
				866,
				999, 1252});
			//CorverSensor at Close
			m_objProperties.SetCoverOpen(false);
			m_objProperties.SetErrorLevel(1);
			m_objProperties.SetErrorStation(0);
			m_objProperties.SetErrorString("");
			m_objProperties.SetFlagWhenIdle(false);

			PrinterCommonProperties cb = m_objProperties;
			cb.SetFontTypefaceList(new String[1] {""});

			m_objProperties.SetMapCharacterSet(false);
			m_objProperties.SetMapMode(1);

			m_objProperties.SetRotateSpecial(1);
			m_objProperties.SetPageModeStation(0);

			//Character set value corresponding to model
			int sCharSet = 1;
			switch ( m_iXmlTwoByteCharacter )
			{
			case 1:
				sCharSet = 2;
				break;
			case 2:
				sCharSet = 8;
				break;
			case 3:
				sCharSet = 4;
				break;
            default:
                sCharSet = 1;
                break;
			}
			SetCharacterSetProperties(sCharSet);
        }
        #endregion

        /// <summary>
        /// Conducts initialization of the journal station properties.<br>
        /// </summary>
        protected override void InitializeJournalProperties() {}
		/// <summary>
		/// Conducts initialization of the receipt station properties.<br>
		/// </summary>
        protected override void InitializeReceiptProperties()
		{
            #region Station determination Receipt

            int iStationIndex = 0;
            #region Receipt STATION PROPERTIES SET
            m_objProperties.SetCapStn2Color(false, iStationIndex);        //Supports bicolor or not.
			m_objProperties.SetCapStnBarCode(true, iStationIndex);     //Supports barcode or not.
            m_objProperties.SetCapStnBitmap(true, iStationIndex);      //Supports bitmap or not.
            m_objProperties.SetCapStnBold(true, iStationIndex);        //Supports boldface or not.
			m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);  //No support cartridge sensor
            m_objProperties.SetCapStnColor(1, iStationIndex);      //supports black color

			m_objProperties.SetCapStnDhigh(true, iStationIndex);       //Supports double-high character or not.
			m_objProperties.SetCapStnDwide(true, iStationIndex);       //Supports double-wide character or not.
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);  //Supports double(-high and -wide) print or not.
			m_objProperties.SetCapStnEmptySensor(true, iStationIndex); //Supports supports the sensor for recognizing the presence or absence of paper.
			m_objProperties.SetCapStnItalic(false, iStationIndex);     //No support Italic
			m_objProperties.SetCapStnLeft90(true, iStationIndex);      //Supports left 90 degrees turn printing
			m_objProperties.SetCapRecMarkFeed(0);       //No support Print ok mark after printing
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);          //Supports the sensor for recognizing the volume of paper.
			m_objProperties.SetCapRecPapercut(true);                              //Supports paper cutter
			m_objProperties.SetCapStnPresent(true, iStationIndex);     //Supports the sensor for recognzing the presence of paper on a platen.
			m_objProperties.SetCapStnRight90(true, iStationIndex);     //Supports right 90 degrees turn printing
			m_objProperties.SetCapStnRotate180(true, iStationIndex);   //Supports 180 degrees turn printing
			m_objProperties.SetCapRecStamp(false);                     //No support Stamp
			m_objProperties.SetCapStnUnderline(true, iStationIndex);   //Supports underline print.
			m_objProperties.SetCapStnPageMode(true, iStationIndex);    //Supports print at page mode.
			m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 
					257, 
					258, 
					259 }, 
					iStationIndex); //Sets a list which can be specified to StnBarCodeRotationList.
			m_objProperties.SetStnBitmapRotationList(new int[] { 1, 
					257, 
					258, 
					259 }, 
					iStationIndex); //Sets a list which can be specified to StnBitmapRotationList.
			m_objProperties.SetStnCartridgeState(0x10000000,
					iStationIndex);

			m_objProperties.SetStnCurrentCartridge(1, iStationIndex);             //1 of Receipt is only 1 cartridge.
			m_objProperties.SetStnEmpty(false, iStationIndex);         //No empty
			m_objProperties.SetStnLetterQuality(false, iStationIndex); //High speed print
			m_objProperties.SetStnLineChars(42, iStationIndex);        //42 columns is current
			m_objProperties.SetStnLineCharsList(                       //Initialize LineCharsList
				new int[]{42, 56}, iStationIndex);                      //42 columns, 56 columns
			m_objProperties.SetStnLineHeight(24, iStationIndex);       //24 dots is current
			m_objProperties.SetStnLineSpacing(30, iStationIndex);      //30 dots is current
			m_objProperties.SetStnLineWidth(512, iStationIndex);  //512 dots is current
			m_objProperties.SetStnNearEnd(false, iStationIndex);       //No near paper end
			m_objProperties.SetStnSidewaysMaxChars(69, iStationIndex); //RotatePrint Max Chars
			m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex); //RotatePrint Max Line
			m_objProperties.SetPageModeArea(new Size(512, 831), iStationIndex);  //PageModeArea The Initial 0 of Receipt sets 512 × 831.
			m_objProperties.SetPageModeDescriptor(15, iStationIndex); //PageModeDescriptor
			m_objProperties.SetPageModePrintDirection(1, iStationIndex);   //PageModePrintDirection
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);            //PageModePrintArea
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);               //PageModeHorizontalPosition
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);                 //PageModeVerticalPosition
            #endregion

            #region receipt station paper width 58mm setting
            // When this model sets 58mm to receipt station
            int iReceiptStation = m_iXmlRecPaperSize;         //receipt station paper width
			if (iReceiptStation == 58) 
			{
				m_objProperties.SetStnLineChars(30, iStationIndex);
				PrinterCommonProperties cb = m_objProperties;
				cb.SetStnLineCharsList(new int[]{30, 40}, iStationIndex);    //Character string number List
				m_objProperties.SetStnLineWidth(360, iStationIndex);         //StnLineWidth.
				m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);   //RotatePrint Max Line
				m_objProperties.SetPageModeArea(new Size(360, 831), iStationIndex);  //PageModeArea
			}
            #endregion

            //RecLinesToPaperCut property = print head position + cutter position(includes set value value)
            m_objProperties.SetRecLinesToPaperCut(4);   //Cutter present

            #region Station information Receipt
            //Receipt station information
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);                              //Format type normal
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);                                   //Alignment.
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24); //Always double-byte character
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);   //Character height
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);    //Character width
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);  //Character height - 3
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);                             //Left margin
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);                          //High speed print
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);   //Character height.
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);            //Line space amount
            m_aobjStationSetting[iStationIndex].SetRotationMode(1);                               //RotationMode.

            //Printer setting
            SetPrinterSetting(iStationIndex);
			#endregion

			#endregion
        }
		/// <summary>
		/// Conducts initialization of the slip station properties.<br>
		/// </summary>
		protected override void InitializeSlipProperties()
		{
			#region Slip station(Front side)
			int iStationIndex = 1;

            #region FRONTside STATION PROPERTI SET
            // Sets is the Front
			m_objProperties.SetCapStn2Color(false, iStationIndex);        //Supports bicolor or not.
			m_objProperties.SetCapStnBarCode(true, iStationIndex);     //Supports barcode or not.
			m_objProperties.SetCapStnBitmap(true, iStationIndex);      //Supports bitmap or not.
			m_objProperties.SetCapStnBold(true, iStationIndex);        //Supports boldface or not.
			m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);  //No support cartridge sensor
			m_objProperties.SetCapStnColor(1, iStationIndex);      //supports black color

			m_objProperties.SetCapStnDhigh(true, iStationIndex);       //Supports double-high character or not.
			m_objProperties.SetCapStnDwide(true, iStationIndex);       //Supports double-wide character or not.
			m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);  //Supports double(-high and -wide) print or not.
			m_objProperties.SetCapStnEmptySensor(true, iStationIndex); //Supports supports the sensor for recognizing the presence or absence of paper.
			m_objProperties.SetCapStnItalic(false, iStationIndex);     //No support Italic
			m_objProperties.SetCapStnLeft90(true, iStationIndex);      //Supports left 90 degrees turn printing
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);  //Supports the sensor for recognizing the volume of paper.
			m_objProperties.SetCapStnPresent(true, iStationIndex);     //Supports the sensor for recognzing the presence of paper on a platen.
			m_objProperties.SetCapStnRight90(true, iStationIndex);     //Supports right 90 degrees turn printing
			m_objProperties.SetCapStnRotate180(true, iStationIndex);   //Supports 180 degrees turn printing
			m_objProperties.SetCapStnUnderline(true, iStationIndex);   //Supports underline print.
			m_objProperties.SetCapStnPageMode(true, iStationIndex);    //Supports print at page mode.
			m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 
					259 }, 
					iStationIndex);    //Sets a list which can be specified to StnBarCodeRotationList.
			m_objProperties.SetStnBitmapRotationList(new int[] { 1, 
					257,
					258,
					259 }, 
					iStationIndex); //Sets a list which can be specified to StnBitmapRotationList.
			m_objProperties.SetStnCartridgeState(0x10000000,
					iStationIndex);

			m_objProperties.SetStnCurrentCartridge(1, iStationIndex);                 //Only 1 cartridge.
			m_objProperties.SetStnEmpty(true, iStationIndex);          //Empty
			m_objProperties.SetStnLetterQuality(false, iStationIndex); //High speed print
			m_objProperties.SetStnLineChars(45, iStationIndex);        //45 columns is current
			m_objProperties.SetStnLineCharsList(                       //Initialize LineCharsList
					new int[]{45, 60}, iStationIndex);                      //45 columns, 60 columns
			m_objProperties.SetStnLineHeight(9, iStationIndex);        //9 dots is current
			m_objProperties.SetStnLineSpacing(12, iStationIndex);      //12 dots is current

            m_objProperties.SetStnLineWidth(270, iStationIndex);  //270 dots is current

            m_objProperties.SetStnNearEnd(false, iStationIndex);       //No near paper end
			m_objProperties.SetStnSidewaysMaxChars(117, iStationIndex); //Vertical rotating print for character string number
			m_objProperties.SetStnSidewaysMaxLines(22, iStationIndex); //Vertical rotating print for number of lines

            m_objProperties.SetSlpLinesNearEndToEnd(0);                //LinesNearEndToEnd initial value

            m_objProperties.SetSlpMaxLines(0);                         //MaxLines initial value
			m_objProperties.SetSlpPrintSide(0);                         //PrintSide Set initial value Sheets Front
			m_aobjSlpPageModeArea[0] = new Size(270, 704);             // Heads TOF position under TOF to TOF
			m_aobjSlpPageModeArea[1] = new Size(270, 352);             // Heads TOF position TOF to BM
			m_objProperties.SetPageModeArea(m_aobjSlpPageModeArea[m_iSlpCurrentSelectPageMode], iStationIndex);     //PageModeArea
			m_objProperties.SetPageModeDescriptor(5, iStationIndex);      //PageModeDescriptor
			m_objProperties.SetPageModePrintDirection(1, iStationIndex);   //PageModePrintDirection
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);            //PageModePrintArea
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);               //PageModeHorizontalPosition
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);                 //PageModeVerticalPosition

			//Both sides printing or not.The Slip station(Front side) is not supports it.
			m_objProperties.SetCapSlpBothSidesPrint(false);
			m_objProperties.SetCapSlpFullslip(true);
            #endregion

            #region  Slip station information(Front side)
            //Slip station information(Slip station(Front side))
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);           //Format type normal
			m_aobjStationSetting[iStationIndex].SetAlignment(-1);                //Alignment.

            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(9);                                                            //Always double-byte character
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(18);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(9);

            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);                 //Character height
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);                  //Character width
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);         //Height above base line
			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);          //Left margin
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);       //High speed print
			m_aobjStationSetting[iStationIndex].SetLineHeight(9);                        //Character height.
			m_aobjStationSetting[iStationIndex].SetLineSpacing(12);                      //Line space amount
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);            //RotationMode.

            //Printer setting
            SetPrinterSetting(iStationIndex);
			#endregion
			#endregion
		}
		/// <summary>
		/// Conducts initialization of the slip reverse station properties.<br>
		/// </summary>
		protected virtual void InitializeSlipReverseProperties()
		{
			#region Slipstation(Back side)
			//Change information in synchronization with side switching
			//It is necessary to group all properties of the Slip station (back) 
			//if it is changed at the time of side switching

			m_aobjStationSetting[4] = new CommonStationSetting();

			int iStationIndex = 4;
			m_objCapStruct.SetDefaultCharHeight(7, iStationIndex);   //Character height
			m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);     //Characterwidth

			m_objProperties.SetCapStn2Color(false, iStationIndex);        //Supports bicolor or not.
			m_objProperties.SetCapStnBarCode(false, iStationIndex);    //No support barcode
			m_objProperties.SetCapStnBitmap(true, iStationIndex);      //Supports bitmap or not.
			m_objProperties.SetCapStnBold(false, iStationIndex);       //No support boldface
			m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);  //No support cartridge sensor
			m_objProperties.SetCapStnColor(1, iStationIndex);      //supports black color
			m_objProperties.SetCapStnDhigh(false, iStationIndex);      //No support double-high character
			m_objProperties.SetCapStnDwide(false, iStationIndex);      //No support double-wide character
			m_objProperties.SetCapStnDwideDhigh(false, iStationIndex); //No support double(-high and -wide) print
			m_objProperties.SetCapStnEmptySensor(true, iStationIndex); //Supports supports the sensor for recognizing the presence or absence of paper.
			m_objProperties.SetCapStnItalic(false, iStationIndex);     //No support Italic
			m_objProperties.SetCapStnLeft90(false, iStationIndex);     //No support left 90 degrees turn printing
			m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);  //Supports the sensor for recognizing the volume of paper.
			m_objProperties.SetCapStnRight90(false, iStationIndex);    //No support right 90 degrees turn printing
			m_objProperties.SetCapStnRotate180(true, iStationIndex);   //Supports 180 degrees turn printing
			m_objProperties.SetCapStnUnderline(false, iStationIndex);  //No support underline print.
			m_objProperties.SetCapStnPageMode(false, iStationIndex);   //No support print at pagemode.
			m_objProperties.SetStnBarCodeRotationList(new int[0], iStationIndex);//Sets a list which can be specified to StnBarCodeRotationList.
			m_objProperties.SetStnBitmapRotationList(new int[]{ 1,                //Sets a list which can be specified to StnBitmapRotationList.
																259}, 
																iStationIndex);                                   
			m_objProperties.SetStnCurrentCartridge(1, iStationIndex);                 //Only 1 cartridge.
			m_objProperties.SetStnLetterQuality(false, iStationIndex); //High speed print
			m_objProperties.SetStnLineChars(40, iStationIndex);        //40 columns is current
			m_objProperties.SetStnLineCharsList(                       //Character string number List
				new int[]{40},                                          //40 columns
				iStationIndex);
			m_objProperties.SetStnLineHeight(7, iStationIndex);        //7 dots is current
			m_objProperties.SetStnLineSpacing(10, iStationIndex);      //10 dots is current
			m_objProperties.SetStnLineWidth(                           //240 dots is current
                240, 
				iStationIndex);
			m_objProperties.SetStnSidewaysMaxChars(0, iStationIndex);  //SidewaysMaxChars
			m_objProperties.SetStnSidewaysMaxLines(0, iStationIndex);  //SidewaysMaxLines

			//Station information
			m_aobjStationSetting[iStationIndex].SetFontIndex(0);                              //Format type normal
			m_aobjStationSetting[iStationIndex].SetAlignment(-1);                                   //Alignment.

			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(0); //No double-byte character
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(0);
			m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(0);

			m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(7);   //Character height
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);     //Characterwidth
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(0);  //Height above base line
			m_aobjStationSetting[iStationIndex].SetLeftMargin(0);                             //Left margin
			m_aobjStationSetting[iStationIndex].SetLetterQuality(0);                          //High speed print
			m_aobjStationSetting[iStationIndex].SetLineHeight(7);   //Character height.
			m_aobjStationSetting[iStationIndex].SetLineSpacing(10); //Line space amount
			m_aobjStationSetting[iStationIndex].SetRotationMode(1);                               //RotationMode.

			//PageModeInformation.
			//These information are not support by this model.
			m_objProperties.SetPageModeArea(new Size(0, 0), iStationIndex);
			m_objProperties.SetPageModeDescriptor(0, iStationIndex);
			m_objProperties.SetPageModePrintDirection(0, iStationIndex);
			m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
			m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
			m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);

            //Printer setting
            SetPrinterSetting(iStationIndex);
			#endregion
		}
		/// <summary>
		/// Updates the common properties.<br>
		/// </summary>
		protected override void UpdateProperties() 
		{
			int stationIndex = 0;

			UpdateSidewaysMaxLines(stationIndex);		//Vertical rotating print for number of lines

			//Setting of character set based on the start information
			int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iKanjiType);

			//Slip function setting
			int iSlpFunction = m_objPrinterInit.GetSlipFunction();

            //Reverse side printing possible or not
            if ((iSlpFunction & 4) != 0)
			{
				m_objProperties.SetCapSlpBothSidesPrint(true);

				//Reverse Station set for property generation
				InitializeSlipReverseProperties();
				m_objProperties.SetSlpPrintSide(0);
			}
			else
			{
				m_objProperties.SetCapSlpBothSidesPrint(false);
			}
            //Error detection setting
            m_objPrinterSetting.SetBuffer(false);        //No buffer
			m_objPrinterSetting.SetFontTypeface(0); //Format type
			m_objPrinterSetting.SetFontTypefaceName(""); //fontname
			m_objPrinterSetting.SetIncludeEscSequence(0);  //ESC sequence except-sending setting
			m_objPrinterSetting.SetSlipSelection(1);      //Front is set at the start up.
            m_objPrinterSetting.SetStation(0);               //For Initial None station
            long defaultSetting = 1408L;

			m_objPrinterSetting.SetIndependentProperties(defaultSetting);

			m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
			m_objDeviceSetting.UpdateProperties(null);
		}
		/// <summary>
		/// Creates the instance of Command setting class.<br>
		/// </summary>
		protected override void CreateCommandInstance()
		{
			if(m_astrXmlCmdSetClass[0] == null 
				&& m_astrXmlCmdSetClass[1] == null)
			{
				throw new PosControlException("The information is not described in XML.", 
					ErrorCode.NoService);
			}
			if(m_astrXmlCmdSetClass[0].Length == 0 
				&& m_astrXmlCmdSetClass[1].Length == 0)
			{
				throw new PosControlException("The information is not described in XML.", 
					ErrorCode.NoService);
			}

			//Command object
			try
			{
				m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(
					m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
				m_aobjCommandSetter[1] = (BaseCommandSetter)CreateInstance(
					m_astrXmlCmdSetClass[1], m_astrXmlCmdSetClassAssem[1]);
			}
			catch(Exception)
			{
				throw new PosControlException("Could not create an instance.", 
					ErrorCode.NoService);
			}
			
			//DeviceCapabilityStructure object generation
			m_objCapStruct = new DeviceCapabilityStruct();
			m_objCapStruct.SetTwoByteCharacter(8);
		}
		/// <summary>
		/// Conducts initialization of the common command setting class.<br>
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			//Receipt
			InitializeRecUsingCommand();
			//Slip
			InitializeSlpUsingCommand();
		}

		/// <summary>
		/// Conducts initialization of the common command setting class (Receipt).
		/// </summary>
		protected virtual void InitializeRecUsingCommand()
		{
            #region Receipt
            //Set the value which depends only on model except the value acquired from XML to DeviceCapabilityStructure

            int iStationIndex = 0;          //Index 0 Receipt station
			m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);    //Character height
			m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);    //Character width
			m_objCapStruct.SetCapAlignment(true, iStationIndex);       //ESC a support or not
			m_objCapStruct.SetBaseLineDots(21, iStationIndex);               //Base line dots
			m_objCapStruct.SetCapLeftMargin(true, iStationIndex);      //ESC L support or not
			m_objCapStruct.SetCapReverseVideo(true, iStationIndex);    //ESC B support or not
			m_objCapStruct.SetCapShading(false, iStationIndex);        //No shading
			m_objCapStruct.SetCutterType(32, iStationIndex);              //Full cut
            m_objCapStruct.SetDistanceHeadToCutter(109, iStationIndex);  // Paper Cut Position=Head + Cutter position (including a set value without fix)
				                                                                    //This value and +1 becomes the paper cut position from the TOF in the OPOS 
				                                                                    //of the upper layer.
						                                                            //Do not change this value absolutely
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);   //no effect
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);          //KanjiFontNumber is only 1
			m_objCapStruct.SetHeadType(3, iStationIndex);                        //high speed printer
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);        //KanjiFontNumber is only 1
			m_objCapStruct.SetLineSpacingMax(255, iStationIndex);          //ESC 3 possibility maximum value
			m_objCapStruct.SetLineSpacingMin(1, iStationIndex);          //ESC 3 possible minimum value
			m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);            //Maximum height magnification
			m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);              //Maximum width magnification
			m_objCapStruct.SetPrintDpiX(180, iStationIndex);                  //180dpi
			m_objCapStruct.SetPrintDpiY(180, iStationIndex);                  //180dpi
			m_objCapStruct.SetReverseFeedMax(0, iStationIndex);          //Command reverse feed not possibility
			m_objCapStruct.SetStationPresent(true, iStationIndex);     //Printer head is located in the station
			m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);       //2Dots

			m_objCapStruct.SetMaxPageHeight(831, iStationIndex); //Maximum value of page-mode height

			//Font infomation character setting
			//Character 1
			CharacterInformationStruct objInfo = new CharacterInformationStruct();
			objInfo.SetFontType(0);
			objInfo.SetWidth(12);
			objInfo.SetHeight(24);
			objInfo.SetUnit(0);
			objInfo.SetKanjiWidth(24);
			objInfo.SetKanjiHeight(24);
			objInfo.SetKanjiUnit(0);

			//Character 2
			CharacterInformationStruct objInfo2 = (CharacterInformationStruct)objInfo.Clone();
			objInfo2.SetFontType(1);
			objInfo2.SetWidth(9);
			objInfo2.SetHeight(17);
			objInfo2.SetUnit(0);

			m_objCapStruct.SetFontInfo(objInfo, 0, iStationIndex);   //font list1
			m_objCapStruct.SetFontInfo(objInfo2, 1, iStationIndex);     //font list2


			// Command structure acquisition and storage
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			try
			{
				//Alignment
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
				//Bold
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
				//Data clear
				m_aobjCommandSetter[iStationIndex].SetCommandClearData(CommonPrinterConst.PRINTER_COMMAND_CLEARDATA);
				//Error clear
				m_aobjCommandSetter[iStationIndex].SetCommandClearError(CommonPrinterConst.PRINTER_COMMAND_CLEARERROR);
				//Color specification
				m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\00");
				//Code page specification
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
				//Paper cut
				m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
				//Format type specification
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                //Character size specification
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
				//Format type specification
				m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");
				//Get maintenance counter
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
				//Get status in real time
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
				//Internationalization characters set
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
				//Kanji underline specification
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
				//Left margin though setting
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
				//Head the line
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001DT");
				//Page-mode, page start command
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
				// Page-mode, Cancel command
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
				// Page-mode, print commands
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
				//Panel switch
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
				//Position specification
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(
					0, 
					"\u001B$");
				//Position specification
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(
					1, 
					"\u001D$");
				//Printing
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001Cp");
				//Printing and one line row
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
				//Print quality through
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
				//Maintenance counter resetting
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
				//Reverse print specification
				m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
				//Printer selection specification
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
				//Panel switch off
				//Because receipt station is command which is not usually used
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrintSheet("\u001Bc0");
				//Panel switch on
				//Because receipt station is command which is not usually used
				m_aobjCommandSetter[iStationIndex].SetCommandSelectSettingSheet("\u001Bc1");
				//Line space specification
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
				//Underline specification
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
				//Unit feed specification
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
				//Sling specification
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
				
				//Page-mode, Horizontal-printing position specification(X )
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(
					0,
					"\u001BL");
				//Page-mode, Vertical-printing position specification(Y )
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(
					1,
					"\u001CL");
				//Page-mode, Clear command
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
				//Page-mode, Print-directions setting command
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
				//Page-mode, Print-Area setting command
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
			}
			catch(IllegalParameterException objException)
			{
				throw new PosControlException(objException.GetMessage(), UNDEFINED_ERROR_CODE, 
					0, objException);
			}

            #endregion
        }
		/// <summary>
		/// Conducts initialization of the slip-command setting class.<br>
		/// </summary>
		protected virtual void InitializeSlpUsingCommand()
		{
            #region Slip
            int iStationIndex = 1;
			m_objCapStruct.SetDefaultCharHeight(9, iStationIndex);    //Character height
			m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);    //Character width
			m_objCapStruct.SetCapAlignment(true, iStationIndex);       //ESC a support or not
			m_objCapStruct.SetBaseLineDots(9, iStationIndex);               //Base-line, Height of the putting characters on the basis
			m_objCapStruct.SetCapLeftMargin(true, iStationIndex);      //ESC L support or not
			m_objCapStruct.SetCapReverseVideo(false, iStationIndex);   //ESC B support or not
			m_objCapStruct.SetCapShading(false, iStationIndex);        //No shading
			m_objCapStruct.SetCutterType(0, iStationIndex);
			m_objCapStruct.SetDistanceHeadToCutter(0, iStationIndex);  // Paper cut position = Head-Cutter position
			m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);  //There is no effect, since there is no CapRecStamp.
			m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);          //KanjiFontNumber is only 1
			m_objCapStruct.SetHeadType(1, iStationIndex);      //,Type of head: Normal speed
			m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);        //KanjiFontNumber is only 1
			m_objCapStruct.SetLineSpacingMax(255, iStationIndex);             //ESC 3 possibility maximum value
			m_objCapStruct.SetLineSpacingMin(0, iStationIndex);             //ESC 3 possible minimum value
			m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndex);               //Maximum height magnification
			m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndex);                 //Maximum width magnification
			m_objCapStruct.SetPrintDpiX(80, iStationIndex);                     //x-direction resolution 80dpi
			m_objCapStruct.SetPrintDpiY(72, iStationIndex);                     //Dpi in the direction of y-coordinate 72dpi
			m_objCapStruct.SetReverseFeedMax(255, iStationIndex);                 //Maximum amount of reverse 255Dot(ESC e n setting)
			m_objCapStruct.SetStationPresent(true, iStationIndex);     //Printer head is located in the station
			m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndex);         //1Dot

			m_objCapStruct.SetMaxPageHeight(704, iStationIndex); //Maximum value of page-mode height

			//Font information setting
			//Character 1
			CharacterInformationStruct objInfo = new CharacterInformationStruct();
			objInfo.SetFontType(0);
			objInfo.SetWidth(6);
			objInfo.SetHeight(9);
			objInfo.SetUnit(0);
			objInfo.SetKanjiWidth(18);
			objInfo.SetKanjiHeight(16);
			objInfo.SetKanjiUnit(1);

			//Character 2
			CharacterInformationStruct objInfo2 = (CharacterInformationStruct)objInfo.Clone();
			objInfo2.SetFontType(1);
			objInfo2.SetWidth(9);
			objInfo2.SetHeight(9);
			objInfo2.SetUnit(1);

			m_objCapStruct.SetFontInfo(objInfo, 0, iStationIndex);   //font list1
			m_objCapStruct.SetFontInfo(objInfo2, 1, iStationIndex);     //font list2


			// Command structure acquisition and storage
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

			try
			{
				//Alignment
				m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
				//Bold
				m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
				//Data clear
				m_aobjCommandSetter[iStationIndex].SetCommandClearData(CommonPrinterConst.PRINTER_COMMAND_CLEARDATA);
				//Error clear
				m_aobjCommandSetter[iStationIndex].SetCommandClearError(CommonPrinterConst.PRINTER_COMMAND_CLEARERROR);
				//Code page specification
				m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
				//Color specification
				m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\00");
				//Format type specification
				m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                //Character size specification
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
				//Format type specification
				m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");
				//Get maintenance counter
				m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
				//Get status in real time
				m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
				//Internationalization characters set
				m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
				//Kanji underline specification
				m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
				//Left margin though setting
				m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
				//Head the line
				m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001DT");
				//Page-mode, page start command
				m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
				//Page-mode, Cancel command
				m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
				//Page-mode, print commands
				m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
				//Panel switch
				m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
				//Position specification
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(
					0, 
					"\u001B$");
				//Position specification
				m_aobjCommandSetter[iStationIndex].SetCommandPosition(
					1, 
					"\u001D$");
				//Printing
				m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001Cp");
				//Printing and one line row
				m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
				//Print quality through
				m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001BU");
				//Maintenance counter resetting
				m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
				//Slip reverse feed
				m_aobjCommandSetter[iStationIndex].SetCommandReverseFeed("\u001Be");
				//Printer selection specification
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
				//Panel switch off
				m_aobjCommandSetter[iStationIndex].SetCommandSelectPrintSheet("\u001Bc0");
				//Panel switch on
				m_aobjCommandSetter[iStationIndex].SetCommandSelectSettingSheet("\u001Bc1");
				//Line space specification
				m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
				//Clear the slip command or not
				m_aobjCommandSetter[iStationIndex].SetCommandSlipCancelInsertion(CommonPrinterConst.PRINTER_COMMAND_DUMMY);
				//End of valid range
				m_aobjCommandSetter[iStationIndex].SetCommandSlipEndInsertion("\u001Bc0");
				//Slip release command
				m_aobjCommandSetter[iStationIndex].SetCommandSlipRelease("\u001Bq");
				//Slip remain sensor command
				m_aobjCommandSetter[iStationIndex].SetCommandSlipRemain("\u001DrP");
				//Home Position Slip remove command
				m_aobjCommandSetter[iStationIndex].SetCommandSlipRemove("\u000C");
				//Slip front back switch
				m_aobjCommandSetter[iStationIndex].SetCommandSlipSide("\u001D(G\u0002\00");
                //Wait for a TOF command and execute a command and is lead
                //If TOF of the current slip station is being installed -end of phase,
                //It will end it does not feed the new slip.
				m_aobjCommandSetter[iStationIndex].SetCommandSlipTOF(CommonPrinterConst.PRINTER_COMMAND_DUMMY);
				//Underline specification
				m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
				//Unit feed specification
				m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
				//Amount of reverse specification
				m_aobjCommandSetter[iStationIndex].SetCommandUnitReverseFeed("\u001BK");
				//Sling specification
				m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
				//ReverseEject
				m_aobjCommandSetter[iStationIndex].SetCommandSlipReverseEject("\u001BF");
				//SlipClampTime
				m_aobjCommandSetter[iStationIndex].SetCommandSlipClampTime("\u001Bf");

				//Page-mode, Horizontal-printing position specification
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(
					0,
					"\u001BL");
				//Page-mode, Vertical-printing position specification
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(
					1,
					"\u001CL");
				//Page-mode, Clear command
				m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
				//Page-mode, Print-directions setting command
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
				//Page-mode, Print-Area setting command
				m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
			}
			catch(IllegalParameterException objException)
			{
				throw new PosControlException(objException.GetMessage(), UNDEFINED_ERROR_CODE, 
					0, objException);
			}

            #endregion
        }

        /// <summary>
        /// 特定プロパティの更新を行います。<br>
        /// Updates the specialization properties.
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="jp.co.mivolix.upos.core.v1_12_0001.pntr.H6000Service.UpdateProperties()"/>
        /// </remarks>
        protected override void UpdateUsingCommand()
		{
            //The setting of character set based on the start information
            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
			SetCharacterSetProperties(iKanjiType);
			//Slip reverse state: the properties that depend on the side of the slip
			//are altered when switching side of sheet station, so set the reverse station
			//information in DeviceCapabilityStructure once more.
			if(m_objProperties.GetCapSlpBothSidesPrint())
			{
				m_objCapStruct.SetCapAlignment(false, 4);
				m_objCapStruct.SetCapLeftMargin(true, 4);
				m_objCapStruct.SetCapReverseVideo(false, 4);
				m_objCapStruct.SetCapShading(false, 4);
				m_objCapStruct.SetCutterType(0, 4);
				m_objCapStruct.SetDistanceHeadToCutter(0, 4);
				m_objCapStruct.SetDistanceStampToCutter(0, 4);
				m_objCapStruct.SetFixedKanjiFont(0, 4);
				m_objCapStruct.SetHeadType(1, 4);
				m_objCapStruct.SetKanjiFontNumber(1, 4);
				m_objCapStruct.SetLineSpacingMax(10, 4);
				m_objCapStruct.SetLineSpacingMin(10, 4);
				m_objCapStruct.SetMaxTimesFontHeight(1, 4);
				m_objCapStruct.SetMaxTimesFontWidth(1, 4);
				m_objCapStruct.SetPrintDpiX(80, 4);
				m_objCapStruct.SetPrintDpiY(72, 4);
				m_objCapStruct.SetReverseFeedMax(255, 4);
				m_objCapStruct.SetStationPresent(true, 4);
				m_objCapStruct.SetUnderLineThicknessMax(0, 4);
				m_objCapStruct.SetMaxPageHeight(704, 4); //Maximum value of page-mode height

				//Font information after clear setting
				//Character 1
				CharacterInformationStruct objInfo = new CharacterInformationStruct();
				objInfo.SetFontType(0);
				objInfo.SetWidth(6);
				objInfo.SetHeight(7);
				objInfo.SetUnit(0);
				objInfo.SetKanjiWidth(0);
				objInfo.SetKanjiHeight(0);
				objInfo.SetKanjiUnit(0);

				m_objCapStruct.SetFontInfo(objInfo, 0, 4);   //font list1

				// obtaining and storing the command structure
				m_aobjCommandSetter[0].SetDeviceCapability(m_objCapStruct);
				m_aobjCommandSetter[1].SetDeviceCapability(m_objCapStruct);
			}

        }
        /// <summary>
        /// セットアップごとのスタートアップ情報を設定する
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="CommonPrinterService.UpdateProperties()"/>
        /// </remarks>
        protected override void SetInitInformation()
		{
			// receipt station paper width
			int receiptStationSize = m_iXmlRecPaperSize;  //Receipt paper width
			if (0 < receiptStationSize)
			{
				switch(receiptStationSize)
				{
					case 58:
						break;
					case 80:
						break;
					default:
						receiptStationSize = 80;
						break;
				}
				receiptStationSize = receiptStationSize * 100;
			}
			// DeviceSetting(Receipt station paper width)
			int iDeviceSetting3 = receiptStationSize;
			m_objPrinterInit.SetDeviceSetting(3, iDeviceSetting3);

			//Printer setting for POS printer
			base.SetInitInformation();
		}
		/// <summary>
		/// Generates a command structure for image-command control.<br>
		/// </summary>
		protected override void CreateImageCommandStruct()
		{
			//Command structure
			ImageCommandInfo[] aobjReceiptCommandStruct = new ImageCommandInfo[2];

			ImageCommandInfo[] aobjSlipCommandStruct = new ImageCommandInfo[2];

			ImageCommandInfo objInfo = new ImageCommandInfo();

			//Receipt
			//normal mode
			ImageCommandStruct objComStruct = new ImageCommandStruct();
			objComStruct.SetCommandType(257);
			objComStruct.SetHeightScale(1);
			objComStruct.SetWidthScale(1);
			objComStruct.SetFunctionType(0);

			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(false);
			objInfo.SetSetBitmap(true);

			objInfo.SetImageCommandStruct(objComStruct);
			aobjReceiptCommandStruct[0] = objInfo;

			//Setbitmap || DMA mode
			objInfo = new ImageCommandInfo();
			objComStruct = new ImageCommandStruct();
			objComStruct.SetCommandType(2);
			objComStruct.SetHeightScale(1);
			objComStruct.SetWidthScale(1);
			objComStruct.SetFunctionType(0);

			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(true);
			objInfo.SetSetBitmap(true);

			objInfo.SetImageCommandStruct(objComStruct);
			aobjReceiptCommandStruct[1] = objInfo;
			
			//Slip
			//normal mode
			objInfo = new ImageCommandInfo();
			objComStruct = new ImageCommandStruct();
			objComStruct.SetCommandType(257);
			objComStruct.SetHeightScale(1);
			objComStruct.SetWidthScale(1);
			objComStruct.SetFunctionType(1);

			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(false);
			objInfo.SetSetBitmap(true);

			objInfo.SetImageCommandStruct(objComStruct);
			aobjSlipCommandStruct[0] = objInfo;

			//DMA mode
			objInfo = new ImageCommandInfo();
			objComStruct = new ImageCommandStruct();
			objComStruct.SetCommandType(1);
			objComStruct.SetHeightScale(1);
			objComStruct.SetWidthScale(1);
			objComStruct.SetFunctionType(0);
			objComStruct.SetLineFeedDots(8);

			objInfo.SetNormal(true);
			objInfo.SetSideway(true);
			objInfo.SetPrintBitmap(true);
			objInfo.SetSetBitmap(true);

			objInfo.SetImageCommandStruct(objComStruct);
			aobjSlipCommandStruct[1] = objInfo;

			m_objImageCommandControl.SetIndependedStation(true);
			m_objImageCommandControl.SetStationIndex(0);                  //Receipt station
			m_objImageCommandControl.SetImageCommandInfo(aobjReceiptCommandStruct);
			m_objImageCommandControl.SetDownloadMemorySize(1536);

			m_objImageCommandControl.SetStationIndex(1);                    //Slip station
			m_objImageCommandControl.SetImageCommandInfo(aobjSlipCommandStruct);
			m_objImageCommandControl.SetDownloadMemorySize(512); //Downloaded storage capacity for this model
		}
		/// <summary>
		/// Sets the character's font information of the receipt station.<br>
		/// In TM-H6000, set 17 as a character height if character type is Font B.<br>
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			//Receipt station
			int iStationIndex = 0;
			switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
			{
				case 0:
					//Character type A
					//Character height
					m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
					m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
					//Base point of the height
					//Height - 3
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
					//Line height 
					m_objProperties.SetStnLineHeight(24, iStationIndex);
					break;

				case 1:
					//Character type B
					//Small character size
					//Character height
					m_objProperties.SetStnLineHeight(17, iStationIndex);
					m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
					//Character width
					m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
					// Height part
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
					break;
			}
			SetPrinterSetting(iStationIndex);
		}
		/// <summary>
		/// Sets barcode list.<br>
		/// </summary>
		protected override void SetBarCodeList()
		{
			int iDeviceSetting1 = (int)m_objPrinterInit.GetDeviceSetting(2);
			
            //Receipt
			int iIndex = 0;
			//UPC-A
			AddBarCodeList(iIndex, 101);
			//UPC-E
			AddBarCodeList(iIndex, 102);
			//JAN8(EAN8)
			AddBarCodeList(iIndex, 103);
			AddBarCodeList(iIndex, 103);
			//JAN13(EAN13)
			AddBarCodeList(iIndex, 104);
			AddBarCodeList(iIndex, 104);
			//Code39
			AddBarCodeList(iIndex, 108);
			//ITF
			AddBarCodeList(iIndex, 106);
			//Codebar(NW-7)
			AddBarCodeList(iIndex, 107);
			//Code93
			AddBarCodeList(iIndex, 109);
			//Code128
			AddBarCodeList(iIndex, 110);
			//Code128 (parsed)
			AddBarCodeList(iIndex, 123);
			//PDF417
			if (iDeviceSetting1 == 1) 
			{
				//Support only the single-byte model.
				AddBarCodeList(iIndex, 201);
			}

			//Setting of Slip station.
			iIndex = 1;
			//UPC-A
			AddBarCodeList(iIndex, 101);
			//UPC-E
			AddBarCodeList(iIndex, 102);
			//JAN8(EAN8)
			AddBarCodeList(iIndex, 103);
			AddBarCodeList(iIndex, 103);
			//JAN13(EAN13)
			AddBarCodeList(iIndex, 104);
			AddBarCodeList(iIndex, 104);
			//Code39
			AddBarCodeList(iIndex, 108);
			//ITF
			AddBarCodeList(iIndex, 106);
			//Codebar(NW-7)
			AddBarCodeList(iIndex, 107);
			//Code93
			AddBarCodeList(iIndex, 109);
			//Code128
			AddBarCodeList(iIndex, 110);
			//Code128 (parsed)
			AddBarCodeList(iIndex, 123);
		}

		/// <summary>
		/// Returns the image command structure; for the slip station the scale is fixed to 1
		/// and the function type is chosen by the command type.<br>
		/// </summary>
		protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
		{
			ImageCommandStruct objComStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
			if (objComStruct != null && iStationIndex == 1)
			{
				objComStruct.SetHeightScale(1);
				objComStruct.SetWidthScale(1);
				if (objComStruct.GetCommandType() == 257)
				{
					objComStruct.SetFunctionType(1);
				}
				else if (objComStruct.GetCommandType() == 1)
				{
					objComStruct.SetFunctionType(0);
				}
			}
			return objComStruct;
		}

		/// <summary>
		/// Adjusts the image structures for DMA printing.<br>
		/// </summary>
		protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
		{
			bool bRotate90 = iRotateMode == 257 || iRotateMode == 258;
			int iCommandType = objCommandStruct.GetCommandType();
			if ((iCommandType & 2) == 2 && !bRotate90 && m_iXmlPortType != 0)
			{
				objDataStruct.SetAdjustingWithDMA(true);
				if (!GetLetterQuality(iStationIndex) && !m_bXMLHighQualityImagePrint)
				{
					objCommandStruct.SetFunctionType(0);
				}
			}
		}

        /// <summary>
        /// 印刷に用いるイメージコマンドを生成し、返却します。<br>
        /// Generates and returns an image command to use printing.<BR>
        /// <BR>
        /// 引数の内容により、以下のイメージコマンドを生成し、返却します。<br>
        /// Generates and returns the following image commands      depending on the content of the arguments.
        /// </summary>
        /// 
        /// <param name="iStationIndex">
        /// ステーションのインデックス番号<br>
        /// The index number of station
        /// </param>
        /// <param name="eImageDataType">
        /// Imageデータのタイプを表す列挙型<br>
        /// Enumeration that represents the type of Image data
        /// </param>
        /// <param name="strFileName">
        /// Imageデータが格納されているファイル名<br>
        /// File name that contains Image data
        /// </param>
        /// <param name="objBitmap">
        /// Imageデータが格納されているBitmap<br>
        /// Bitmap that contains Image data
        /// </param>
        /// <param name="type">
        /// Bitmap印刷指定<br>
        /// Bitmap print designation
        /// </param>
        /// <param name="iWidth">
        /// 横幅指定<br>
        /// Wide width specification
        /// </param>
        /// <param name="iAlignment">
        /// X座標の指定<br>
        /// X-coordinate designation
        /// </param>
        /// <param name="objPrintBitmap">
        /// イメージコマンド生成クラス<br>
        /// Image command generation class
        /// </param>
        /// <param name="iRotateMode">
        /// 印字の向き<br>
        /// The direction of type
        /// </param>
        /// <returns>
        /// 印刷に用いるイメージコマンド<br>
        /// Image Command for Printing
        /// </returns>
        protected override byte[] GetPrintBitmapCommand(int iStationIndex, ImageDataType eImageDataType, 
			string strFileName, Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, 
			int iWidth, int iAlignment, BasePrintBitmap objPrintBitmap, int iRotateMode)
		{
			int iGetSlpSelection = m_objPrinterSetting.GetSlipSelection();
			if (iStationIndex != 1
				|| iGetSlpSelection != 4)
			{
				return base.GetPrintBitmapCommand(iStationIndex, eImageDataType, strFileName, 
					objBitmap, type, iWidth, iAlignment, objPrintBitmap, iRotateMode);
			}
	
			byte[] abyBitmap = null;

			try
			{
				m_objImageCommandControl.SetStationIndex(iStationIndex);
				//Bit map operation cancellation
				m_objImageCommandControl.SetSetBitmap(false);
				bool bLetterQuality = GetLetterQuality(iStationIndex);
				m_objImageCommandControl.SetLetterQuality(bLetterQuality);

				ImageCommandStruct objComStruct = GetImageCommandStruct(iStationIndex, iRotateMode, -1);
				ImageDataStruct objImageStruct = GetImageDataStruct(iStationIndex, iRotateMode);
				AdjustImageStruct(iStationIndex, iRotateMode, objComStruct, objImageStruct);

				if (objComStruct.GetCommandType() == 1)
				{
					objImageStruct.SetDPIRatio(0.56692916f);
					objImageStruct.SetMaxPaperWidth(GetLineWidth(iStationIndex, false));
				}

				switch (eImageDataType)
				{
					case ImageDataType.FileName:
						abyBitmap = objPrintBitmap.GetImageCommand(strFileName, iWidth, 
							iAlignment, iRotateMode, objImageStruct, objComStruct);
						break;
					case ImageDataType.BitmapObject:
						abyBitmap = objPrintBitmap.GetMemoryBitmapImageCommand(objBitmap, type,
							iWidth, iAlignment, iRotateMode, objImageStruct, objComStruct);
						break;
				}

				//Statistics information
				m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
				m_objPrintStruct.SetCharPrintedCount(iWidth, objImageStruct.GetOrgImageHeight(), 
					objImageStruct.GetOrgImageWidth(), 
					m_objCapStruct.GetDefaultCharHeight(iStationIndex), 
					m_objCapStruct.GetDefaultCharWidth(iStationIndex));
			}
			catch (PrinterImageException objException)
			{
				throw new PosControlException(objException.Message, (ErrorCode)objException.GetErrorCode(),
					objException.GetErrorCodeExtended(), objException);
			}
			catch (IllegalParameterException objExcepttion)
			{
				throw new PosControlException(objExcepttion.Message, UNDEFINED_ERROR_CODE, objExcepttion);
			}
			catch (PosControlException objException)
			{
				throw objException;
			}
			catch( Exception objException )
			{
				throw new PosControlException(objException.Message, UNDEFINED_ERROR_CODE, objException);
			}
			finally 
			{
				// Initialize the Imagepath information
				objPrintBitmap.ClearImageData();
			}
			
			return abyBitmap;
		}

        /// <summary>
        /// Conducts initializing the service setting.<br>
        /// </summary>
        protected override void InitializeServiceSetting()
		{
            m_bXMLDefalutICSMatchingUnicodeModule = true;

			//initialization processing from the common part
			base.InitializeServiceSetting();

            if (m_bXMLDefalutICSMatchingUnicodeModule)
			{
				ByteArray objInitCode = null;

				//Initialization instruction
				if (m_abyInitializeCommand == null)
				{
					objInitCode = new ByteArray();
				}
				else
				{
					objInitCode = new ByteArray(m_abyInitializeCommand);
				}

				//ESC R n n=0
				objInitCode.Append(27);
				objInitCode.Append(82);
				objInitCode.Append(0);

				m_abyInitializeCommand = objInitCode.GetBytes();
			}
        }
        /// <summary>
        /// H6000の拡張機能を使用するための処理を行います。<br>
        /// Performs the process to use the extended functions of H6000.
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="CommonPrinterService.DirectIO(int, ref int, ref Object)"/>
        /// </remarks>
        protected override void DirectIO(int command, ref int data, ref Object obj)
		{
			//Exclusive control
			lock (this)
			{
				//No claim, Disable
				CheckOpenClaimEnable();

				//null insertions
				if (obj == null)
				{
					throw new PosControlException("The 3rd parameter is illegal.", 
						ErrorCode.Illegal, 1004);
				}

				switch (command)
				{
					case 121:
						//Reset printer hardware
						ExecuteHardwareReset();
						break;
					case 700:
						//Slip page mode change
						ExecuteSelectPageMode(data);
						break;
					default:
						base.DirectIO(command, ref data, ref obj);
						break;
				}
			}
        }

		/// <summary>
		/// Sets bitmap. Not allowed for the slip station while the slip selection is 4.<br>
		/// </summary>
		protected override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				if (station == PrinterStation.Slip && m_objProperties.GetSlipSelection() == 4)
				{
					throw new PosControlException("The printer state is illegal.", 
						ErrorCode.Illegal, 1005);
				}

				base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
			}
		}

		/// <summary>
		/// Executes page mode print, keeping the font index of the slip station in TOF to TOF mode.<br>
		/// </summary>
		public override void PageModePrint(PageModePrintControl objControl)
		{
			int iStnIdx = GetStationIndex(m_objProperties.GetPageModeStation());
			if (iStnIdx != 1 || m_iSlpCurrentSelectPageMode != 0)
			{
				base.PageModePrint(objControl);
				return;
			}

			int iFontIndex = 0;
			if (m_aobjPageMode[iStnIdx] != null)
			{
				iFontIndex = m_aobjPageMode[iStnIdx].GetStartSetting().GetFontIndex();
			}

			base.PageModePrint(objControl);

			if (m_aobjPageMode[iStnIdx] != null && m_aobjPageMode[iStnIdx].IsPageMode())
			{
				m_objPrinterSetting.GetStationSettingObject(iStnIdx).SetFontIndex(0);
				return;
			}
			m_objPrinterSetting.GetStationSettingObject(iStnIdx).SetFontIndex(iFontIndex);
		}

        /// <summary>
        /// Resets the printer hardware.<br>
        /// </summary>
        protected virtual void ExecuteHardwareReset()
		{
			if(m_iXmlPortType != 0)
			{
				try
				{
					//Printer hardware reset
					m_objPort.ResetPort();
				}
				catch (CommControlException objException) 
				{
					throw m_objUPOSExceptionCreator.CreatePosControlException(objException);
				}

				try
				{
					m_objConfirmState.SetSlipSelect(-1);
				}
				catch(Exception)
				{
					//Ignore the situation by which the setting is not possible.
				}

				//Default setting is set to the station property.
				m_objDeviceSetting.UpdateProperties(null);

				//When the station of the printer is slip,
				//Since power On event is not occurred,
				//generate the power event.
				if (m_iXmlPortType == 1 &&
					m_objPrinterSetting.GetStation() == 1)
				{
					m_objResponseAnalyzer.FirePowerEvent(
						new NotifyPrinterResponse(NotifyPrinterResponse));
				}
			}
			else
			{
				throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
			}
		}
        /// <summary>
        /// Switches the page mode area of the slip station.<br>
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="CommonPrinterService.DirectIO(int, ref int, ref Object)"/>
        /// </remarks>
        protected virtual void ExecuteSelectPageMode(int iData)
		{
			int iSlpPrintSide = iData;
			if (iSlpPrintSide != 0 &&
				iSlpPrintSide != 1)
			{
				throw new PosControlException("The 2nd parameter is illegal.", 
					ErrorCode.Illegal, 1004);
			}

			PrinterCommonProperties objProp = m_objProperties;

			//PageModeStation
			int iPageModeStation = objProp.GetPageModeStation();
			if (iPageModeStation == 0)
			{
				throw new PosControlException("Invalid value is set to the PageModeStation property.",
					ErrorCode.Illegal, 1005);
			}

			//PageModeStation Conversion
			int iChgStnIndex = GetStationIndex(iPageModeStation);

			if (iChgStnIndex == 1)
			{
				iChgStnIndex = objProp.GetSlipSelection();
			}

			//Execution is impossible except the Slip front station.
			if (iChgStnIndex != 1)
			{
				throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.", 
					ErrorCode.Illegal, 1003);
			}

			//At the pagemode
			if (m_aobjPageMode[iChgStnIndex] != null && 
				m_aobjPageMode[iChgStnIndex].IsPageMode())
			{
				throw new PosControlException("Under pagemode printing.", 
					ErrorCode.Illegal, 1005);
			}
		
			//When it is not changed
			if (iSlpPrintSide == m_iSlpCurrentSelectPageMode)
			{
				return;
			}

			//Save of situation
			m_iSlpCurrentSelectPageMode = iSlpPrintSide;

			//Maximum value of page-mode
			objProp.SetPageModeArea(m_aobjSlpPageModeArea[m_iSlpCurrentSelectPageMode], 
				iChgStnIndex);     //PageModeArea 

			//Restore
			objProp.SetPageModePrintDirection(1, 
                iChgStnIndex);   //PageModePrintDirection
			objProp.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), 
				iChgStnIndex);            //PageModePrintArea
			objProp.SetPageModeHorizontalPosition(0, iChgStnIndex);               //PageModeHorizontalPosition
			objProp.SetPageModeVerticalPosition(0, iChgStnIndex);                 //PageModeVerticalPosition
		}

        /// <summary>
        /// Conducts initializing the station of page mode.<br>
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="CommonPrinterService.InitializePageModeStation(int)"/>
        /// </remarks>
        protected override void InitializePageModeStation(int iStationIndex)
		{
			//Base process
			base.InitializePageModeStation(iStationIndex);

			if (iStationIndex == 1)
			{
				try
				{
					m_aobjPageMode[iStationIndex].SetDensity(m_iSlpCurrentSelectPageMode);
				}
				catch (PrinterCommandException objException)
				{
					throw new PosControlException(objException.GetMessage(), 
						UNDEFINED_ERROR_CODE, objException);
				}
			}
		}

        /// <summary>
        /// 印字データ送信コマンドに対する応答データを受け取り、通知するイベントを発行します。<br>
        /// Receives printer response data to a print data transmission command and issues a event to notify it.
        /// </summary>
        /// 
        /// <remarks>
        /// 指定されたパラメータの応答が発生した際に本メソッドが呼び出されます。<br>
        /// This method is called when the printer responses to a specified parameter.<br>
        /// </remarks>
        /// 
        /// <param name="objEvent">
        /// <para>プリンターからの応答のデータを格納しているPrinterResponseEvent<br></para>
        /// <para>PrinterResponseEvent that stores response data from the printer</para>
        /// </param>
        public override void NotifyPrinterResponse(PrinterResponseEvent objEvent)
		{
			if (objEvent == null || !base.DeviceEnabled)
				return;

			if (objEvent.GetResponseType() == 1 && m_bNoPaper)
			{
				if ((objEvent.GetResponseInt() &
					m_objPrinterInit.GetPrinterStateCapStruct().GetASB_PrintableSlip()) != 0)
				{
					//No paper detect flag(End)
					m_bNoPaper = false;
					//Resetting CancelErrorCondition
					m_bCancelSlip = true;
					base.NotifyPrinterResponse( objEvent );
					return;
				}

				try
				{
					//Status of confirmation (Online or not)
					m_objConfirmState.ConfirmOffline();

					//Slip station
					int iStnIdx = 1;
					//Get remains sensor
					byte[] abyOutputCommand = 
						m_aobjCommandSetter[iStnIdx].GetCommandSlipRemain();

					//Clear response data		
					m_abyResponseData = null;

					//Send of Command
					SendOutputCommand(abyOutputCommand, 
						0, 
						true,    //Error check
						true);
				}
				catch(PrinterStateException)
				{
					//No error with printer in offline status
					m_bNoPaper = false;
				}
				catch(PosControlException)
				{
					//The response is not watched, so it is not judged that it can be cleared.
				}
			}

			base.NotifyPrinterResponse( objEvent );
		}
        /// <summary>
        /// 特定処理を行います。<br>
        /// Performs the specialization process.
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="CommonPrinterService.UpdateSpecifics(int)"/>
        /// </remarks>
        protected override void UpdateSpecifics(int iState)
		{
			switch (iState)
			{
				case 4:
					m_bNoPaper = true;
					break;

				default:
			        base.UpdateSpecifics(iState);
			        break;
			}
		}
		/// <summary>
		/// Sets the Letter-quality for the station.<br>
		/// </summary>
		/// <param name="iStationIndex">Index of the station that  letter-quality is wishd to change.</param>
		/// <param name="bLetterQuality">True if letter-quality, false otherwise.</param>
		protected override void SetLetterQuality(int iStationIndex, bool bLetterQuality)
		{
			//Setting of property
			m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);
			if (iStationIndex == 3 || 
				iStationIndex == 4)
			{
                //print side
				m_objPrinterSetting.SetStation(1);
			}
			else
			{
				m_objPrinterSetting.SetStation(iStationIndex);
			}

			int iLetterQuality = 0;
			if(bLetterQuality)
			{
				iLetterQuality = 1;
			}
			m_objPrinterSetting.SetLetterQuality(iLetterQuality);
		}

        /// <summary>
        /// Prints bitmap.<br>
        /// </summary>
        /// <param name="station">Print station specification.</param>
        /// <param name="strFileName">File Name which user specifies.</param>
        /// <param name="width">Width of the bitmap.</param>
		/// <param name="alignment">The adjustment of print start point.</param>
        protected override void PrintBitmap(PrinterStation station, string strFileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
		{
			lock (this)
			{
				int iStation = (int)station;
				int iWidth = (int)width;
				int iAlignment = (int)alignment;

				int iSlpSelection = m_objPrinterSetting.GetSlipSelection();

				if (iStation != 4
					|| iSlpSelection != 4)
				{
					base.PrintBitmap(station, strFileName, width, alignment);
				}
				else
				{
					//Print process
					//No claim, Disable
					CheckOpenClaimEnable();

					//Station conversion
					int iStnIdx = GetStationIndex(iStation);

					//Printable judgment
					if (!GetCapBitmap(iStnIdx))
					{
						// No service
						throw new PosControlException("There is no function.", 
							ErrorCode.Illegal, 1003);
					}
					//  At the pagemode, whether the print designation is possible
					if (m_aobjPageMode[iStnIdx] != null &&
						m_aobjPageMode[iStnIdx].IsPageMode() &&
						!CheckPageModePrintBitmap(iStnIdx))
					{
						//No service
						throw new PosControlException("There is no function.", 
							ErrorCode.Illegal, 1003);
					}
					//File name validity judgment
					if (strFileName == null || strFileName.Length == 0) 
					{
						throw new PosControlException("The file type is different.", 
							ErrorCode.Illegal, 1004);
					}

					int iReviseWidth = iWidth;
					int iReviseAlignment = iAlignment;

					//Bitmap parameter check
					CheckBitmapParameter(iStnIdx, iReviseWidth, iReviseAlignment, false);

					//Unit conversion
					int iMapMode = m_objProperties.GetMapMode();

					//Dpi used when map mode is not dots.
					int iExceptAuxiliaryAxisSize = 127;

					//Tilting when "SetBitmap" is executed.
					if (m_aobjRotatePrint[iStnIdx] != null &&
						m_aobjRotatePrint[iStnIdx].IsRotate90() &&
						m_aobjRotatePrint[iStnIdx].IsRotateBitmap())
					{
						iExceptAuxiliaryAxisSize = m_objCapStruct.GetPrintDpiY(iStnIdx);
					}

					//Print during pagemode
					bool bPageMode = false;
					if (m_aobjPageMode[iStnIdx] != null &&
						m_aobjPageMode[iStnIdx].IsPageMode())
					{
						bPageMode = true;

						//If the print direction is top to bottom or bottom to top, use the Y dpi.
						int iPageModePrintDirecion = 
							m_objProperties.GetPageModePrintDirection(iStnIdx);
						if (iPageModePrintDirecion == 4 ||
							iPageModePrintDirecion == 2)
						{
							iExceptAuxiliaryAxisSize = m_objCapStruct.GetPrintDpiY(iStnIdx);
						}
					}

					if (iMapMode != 1)
					{
						//Conversion of width specification
						if (iReviseWidth > 0)
						{
							iReviseWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, iExceptAuxiliaryAxisSize);
						}
						//Conversion of alignment specification
						if (iReviseAlignment > 0)
						{
							iReviseAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, iExceptAuxiliaryAxisSize);
						}
					}

					if (iMapMode != 1)
					{
						//Conversion of width specification
						if (iReviseWidth > 0)
						{
							iReviseWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, 127);

						}
					}

					//At the pagemode
					if (bPageMode)
					{
						ExecutePageModePrintFileBitmap(iStnIdx, strFileName, iReviseWidth, iReviseAlignment);
					} 
					else //Standard mode
					{
						//Parameter setting of print
						int iRotateMode = 1;
						bool bSidewayBitmap = false;
						bool bTransactionPrint = false;

						if (m_aobjRotatePrint[iStnIdx] != null &&
							m_aobjRotatePrint[iStnIdx].IsRotateBitmap())
						{
							iRotateMode = m_aobjRotatePrint[iStnIdx].GetMode();
							if (m_aobjRotatePrint[iStnIdx].IsRotate90())
							{
								bSidewayBitmap = true;
							}
						}

						//Validity judgment of rotatePrint
						iRotateMode = CheckRotatePrint(iStnIdx, iRotateMode, false, true, false);

						//For "SetBitmap()" and validity judging the transaction print.
						if (!bSidewayBitmap && 
							m_aobjTransactionPrint[iStnIdx] != null)
						{
							bTransactionPrint = true;
						}

						ImageControlFactory objFactory = new ImageControlFactory();
						BasePrintBitmap objPrintBitmap = objFactory.CreatePrintBitmap(m_objXMLDeviceInfo);

						//Command creation for Bitmap Print
						byte[] abyPrintBitmapCommand = GetPrintBitmapCommand(iStnIdx, ImageDataType.FileName, strFileName, null, 
							Opos.PointOfService.PrintBitmapType.Undefined, iReviseWidth, iReviseAlignment, objPrintBitmap, iRotateMode);

						//At the time of slanting bitmap printing
						if (bSidewayBitmap)
						{
							PrintSidewayBitmap(iStnIdx, objPrintBitmap, iRotateMode);
						}
						//The normal bitmap
						else
						{
							try
							{
								//Command transmission processing
								PrintNormalBitmap(iStnIdx, abyPrintBitmapCommand, iRotateMode, bTransactionPrint);

								//Statistics information			
								if (!bTransactionPrint)
								{
									SetPrintedData(m_objPrintStruct);
								}
								//At the time of transaction
								else
								{
									//The statistics information is set when the transaction ends.
									m_aobjTransactionPrint[iStnIdx].IncrementPrintData(m_objPrintStruct);
								}
							}
							catch(PosControlException socpe)
							{
								throw socpe;
							}
							finally
							{
								//Statistics information initialize
								m_objPrintStruct = null;
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// スリップの表裏を切り替えに適切なパラメーターか確認します。<br>
        /// Checks whether the parameter is appropriate for the switching of the front and back of slip.
        /// </summary>
        /// 
        /// <remarks>
        /// <para>Confirms the supply position again.</para>
        /// <para>
        /// If the slip cannot be rewound under the current state, this method issues
        /// PosControlException.<br/>
        /// </para>
        /// </remarks>
        /// 
        /// <param name="iChangeSide">
        /// <para>
        /// The side of the destination slip<br/>
        /// 1: front<br/>
        /// 2: back
        /// </para>
        /// </param>
        /// 
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        /// <para>ErrorCode.Failure: The response from the printer is illegal.</para>
        /// <para>ErrorCode.Illegal: The slip cannot be rewound under the current state.</para>
        /// </exception>
        protected override void CheckSlipPosition(int iChangeSide)
		{
			//Validate slip position.
			ByteArray objByteArray = new ByteArray();
			//Obtain the slip supply condition.
			objByteArray.Append(m_aobjCommandSetter[1].GetCommandSlipRemain());
			//Initialize
			m_abyResponseData = null;
			//Set synchronized object
			Object objSync = new Object();

			//Send
			SendOutputCommand(objByteArray.GetBytes(), 
				1, 
				true, //Error check
				true);

			//Wait up to the transmit timeout
			long lWaitEnd = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + m_lXmlTransmitTimeout;
			lock (objSync)
			{
				//When the response data is nullity,
				while (m_abyResponseData == null && DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond < lWaitEnd)
				{
					//During the error, wait
					try
					{
						m_objConfirmState.ConfirmCondition(1);
					}
					catch(PrinterStateException prnStateException)
					{
						//For no response, decline the exception

						int iErrorCode = prnStateException.GetErrorCode();
						if (iErrorCode != 2004)
						{
							//overwriting for PosException
							throw m_objUPOSExceptionCreator.CreatePosControlException(prnStateException, false);
						}
					}
					catch(IllegalParameterException objException)
					{
						//This exception cannot be thrown truly.
						//However, for precaution, an exception generates. 
						throw new PosControlException(objException.GetMessage(), 
							UNDEFINED_ERROR_CODE, 0, objException);
					}

					//Wait the printer response.
					try 
					{
						System.Threading.Monitor.Wait(objSync, new TimeSpan(500000));
					}
					catch (ThreadInterruptedException) 
					{
						//Ignore the interruption.
					}
				}
			}

			if (m_abyResponseData == null || m_abyResponseData.Length < 4)
			{
				//If response data is zero(no data), or if it's fewer than 4 bytes
				throw new PosControlException("The response from the printer is illegal.", 
					ErrorCode.Failure, 1009);
			}

			if ((m_abyResponseData[1] & (0x01 | 0x02 | 0x08 | 0x20)) != (0x01 | 0x02 | 0x08 | 0x20))
			{
				//2nd response data
				throw new PosControlException("The response from the printer is illegal.", 
					ErrorCode.Failure, 1009);              //Same processing is executed.
			}

			//While byte
			int iMovedPaper = 0;
			for (int cnt = 2; cnt < m_abyResponseData.Length - 1; cnt++)  //Response data  3rd byte -NUL[0x00]
			{
				int iCode = m_abyResponseData[cnt];
				if ((iCode >= 0x30) && (iCode <= 0x39))
				{
					iMovedPaper = (iMovedPaper * 10) + (iCode - 0x30);
				}
				else
				{
					//Illegal response data While byte
					throw new PosControlException("The response from the printer is illegal.", 
						ErrorCode.Failure, 1009);
				}
			}

			switch (iChangeSide)
			{
				case 1:
					if (iMovedPaper == 0)
					{
						//The slip doesn't move. 
						throw new PosControlException("The slip cannot be rewound under the current state.",
							ErrorCode.Illegal, 1005);
					}
					else if (iMovedPaper <= 71)
					{
						//It's located under the designated position(71dot).
						throw new PosControlException("The slip cannot be rewound under the current state.",
							ErrorCode.Illegal, 1005);
					}
					else if (iMovedPaper == 9999)
					{
						//In the paper remaining notice state
						return;
					}
					break;
				case 2:
					if (iMovedPaper <= 71)
					{
						//Under the designated position(71 dot)
						throw new PosControlException("The slip cannot be rewound under the current state.",
							ErrorCode.Illegal, 1005);
					}
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Slip remaining indication response information conversion.<br>
        /// </summary>
        /// 
        /// <param name="iState">
        /// Response state.
        /// </param>
        /// <param name="abyResponse">
        /// Slip remaining indication response data.
        /// </param>
        protected override void ConvertGSResponse(int iState, byte[] abyResponse)
		{
			int iTempMove;
			int iCode;

			switch(iState)
			{
				case 43:
					m_abyResponseData = abyResponse;

					//Calculate the number of rows to move to response data of slip remaining notice.
					iTempMove = 0;

					for (int cnt = 2; cnt < m_abyResponseData.Length - 1; cnt++)  //Response data  3rd byte -NUL[0x00]
					{
						iCode = m_abyResponseData[cnt];
						if ((iCode >= 0x30) && (iCode <= 0x39))
						{
							iTempMove = (iTempMove * 10) + (iCode - 0x30);
						}
					}

					//When no paper was detected and the slip does not move,
					//clear the error condition.
					if (m_bNoPaper && iTempMove == 0)
					{
						CancelErrorCondition();
					}

					//No paper detect flag(End)
					m_bNoPaper = false;
					
					break;
					
				default:
					base.ConvertGSResponse(iState, abyResponse);
					break;
			}

		}

        /// <summary>
        /// Changes the Slip front(back) print side, and returns the print start position.<br>
        /// </summary>
        /// <remarks>
        /// 詳細は、以下を参照してください。<br>
        /// <see cref="CommonPrinterService.SendChangeSideCommand(int)"/>
        /// </remarks>
        protected override void SendChangeSideCommand(int iChangeSide)
		{
		    #region printer  send command
		    PosControlException posException = null;

			//Because it's for returning.
			int iTurnSide = 1;
			if (iChangeSide != 2)
			{
				iTurnSide = 2;
			}

			//Command is sent in flag.
			bool bSendCommand = false;
			//Create the command.
			byte[] abySlipSideCommand = m_aobjCommandSetter[1].GetCommandSlipSide(iChangeSide);
			byte[] abyTOFCommand = m_aobjCommandSetter[1].GetCommandSlipTOF();

			if (posException == null)
			{
				try
				{
					CheckSlipPosition(iChangeSide);
				}
				catch (PosControlException checkException)
				{
					posException = checkException;
				}
			}

			if (posException == null)
			{
				DateTime dt = DateTime.Now;
				long lTimeStart = dt.Ticks / 10000;
				long lTimeStop = lTimeStart + m_objPortInitStruct.GetQueuingOfflineTimeout();
				do
				{
					posException = null;
					try
					{
						m_objConfirmState.ConfirmOffline();
						//Online, so there is no need to wait.
						break;
					}
					catch (PrinterStateException e)
					{
						//A timeout is converted Exception.
						posException = m_objUPOSExceptionCreator.CreatePosControlException(e, false);
						if (e.GetErrorCode() != 2004)
						{
							throw posException;
						}
					}
					try
					{
                        System.Threading.Thread.Sleep(25);
					}
					catch (Exception)
					{
						//If Sleep interruption occurs, ignore the situation. 
					}
					if (posException == null)
					{
						break;
					}
					DateTime dtm = DateTime.Now;
					if (dtm.Ticks / 10000 >= lTimeStop)
					{
						break;
					}
				}
				while (true);

				try
				{
					m_objConfirmState.SetSlipSelect(1116);
				}
				catch (PrinterStateException e)
				{
					if (e.Message == "An Error occured while transmitting data")
					{
						throw new PosControlException(e.Message, ErrorCode.Failure,
							e);

					}
					else
					{
						//Generation of pos exception without conversion
						throw new PosControlException(e.GetMessage(), UNDEFINED_ERROR_CODE, e);
					}
				}

				try
				{
					ByteArray objByteArray = new ByteArray();
					//Slip front back switch
					objByteArray.Append(abySlipSideCommand);
					//Send the TOF command.
					objByteArray.Append(abyTOFCommand);

					//Sent.
					SendOutputCommand(objByteArray.GetBytes(), 1, 
						true, true, -1, true);
					//Accept a command with flag.
					bSendCommand = true;
				}
				catch (PosControlException e)
				{
					//Hold the exception and rethrow it at return.
					posException = e;
				}
			}
			#endregion

            #region Error occurs and detect an error
            //If an error occurs.
            if (posException != null)
			{
				if (bSendCommand)
				{
					try
					{
						//The final position is adjusted by the command which sends the slip back
						//to the returning side.
						byte[] abySlipTurnSideCommand = m_aobjCommandSetter[1].GetCommandSlipSide(iTurnSide);
						SendOutputCommand(abySlipTurnSideCommand, 1, true, true, -1, true);
					}
					catch (PosControlException exception)
					{
						posException = exception;
					}
				}
				//For the error on the Station side.
				if (m_objConfirmState.GetPrinterPropStruct().GetPaperState(1) == 2)
				{
					//Clear the station side.
					CancelErrorCondition();
				}

				throw posException;
			}
			#endregion
		}
    }
}
