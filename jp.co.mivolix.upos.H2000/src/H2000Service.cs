namespace jp.co.mivolix.upos.H2000.pntr
{
    using System;
    using System.Text;
    using System.Threading;
    using System.IO;
    using System.Drawing;
    using Microsoft.PointOfService;
    using Opos.PointOfService;
    using jp.co.mivolix.upos.core.v1_14_0001;
    using jp.co.mivolix.upos.core.v1_12_0002;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
    using jp.co.mivolix.upos.H2000.pntr.prop;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
    using jp.co.mivolix.upos.core.v1_12_0002.stat;
    using jp.co.mivolix.pos.comm.v4_0001;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
    using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;
    using static H2kServiceConst;

    [ServiceObject(DeviceType.PosPrinter, "TM-H2000", "MIVOLIX TM-H2000", 1, 14)]
    public partial class H2000Service : core.v1_12_0002.pntr.CommonPrinterService, BaseAccessToService
    {
        /// <summary>
        /// Error code used for general failures
        /// </summary>
        private const ErrorCode ERRORCODE_FAILURE = (ErrorCode)(-1);
        /// <summary>
        /// Extended error codes
        /// </summary>
        private const int EXT_NOT_SUPPORTED = 1003;
        private const int EXT_ILLEGAL_PARAMETER = 1004;
        private const int EXT_ILLEGAL_STATE = 1005;
        private const int EXT_ILLEGAL_RESPONSE = 1009;
        private const int EXT_FORM_DRAWN_OUT = 204;
        /// <summary>
        /// Error code of a resumable printer state
        /// </summary>
        private const int ERROR_RESUMABLE_STATE = 2004;

        /// <summary>
        /// Paper-out flag
        /// </summary>
        protected volatile bool m_bNoPaper;

        /// <summary>
        /// SlpPageModeArea setting value
        /// </summary>
        protected Size[] m_aobjSlpPageModeArea;
        /// <summary>
        /// SlpCurrentSelectPageMode setting value
        /// </summary>
        protected int m_iSlpCurrentSelectPageMode;
        /// <summary>
        /// SlpMaxLines setting value
        /// </summary>
        protected int m_iSlpMaxLines;
        /// <summary>
        /// Slip orientation
        /// 1: Backside
        /// 2: Top
        /// </summary>
        protected int m_iSlipSideState;

        /// <summary>
        /// Set character set information into a property.
        /// </summary>
        /// <param name="iKanjiType">Kanji type</param>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            int iInternationalCharacter = 997;
            PrinterCommonProperties objCommonProp = m_objProperties;
            if(iKanjiType == 1)
            {
                iInternationalCharacter = 997;
                objCommonProp.SetCharacterSetList(new int[] {
                    254,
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
                    998,
                    999,
                    1252
                });
                m_objPrinterSetting.SetCharacterSet(997);
            }
            if(!m_bXmlUsedInterCharacterSet)
            {
                int isetInternational = GetInternalCharConst(iInternationalCharacter);
                m_objPrinterSetting.SetInternationalCharacter(isetInternational);
            }
        }

        public override int SlpLineWidth
        {
            get
            {
                CheckOpenClaimEnable();
                int iSlipSelection = m_objPrinterSetting.GetSlipSelection();
                if(iSlipSelection != SLIP_NOT_SELECTED)
                {
                    return base.SlpLineWidth;
                }

                iSlipSelection = m_objProperties.GetSlipSelection();
                ConfirmStation(SLIP);
                int iLineWidth = m_objProperties.GetStnLineWidth(iSlipSelection);
                int iMapMode = m_objProperties.GetMapMode();
                if(iMapMode != Printer.MT_DOTS)
                {
                    iLineWidth = UnitConversion.ConvertDotToMap(iLineWidth, iMapMode, 127);
                }
                return iLineWidth;
            }
        }

        /// <summary>
        /// SetSlipEmphasis must always generate an exception (not supported).
        /// </summary>
        /// <param name="ivalue">SlipEmphasis value</param>
        protected virtual void SetSlipEmphasis(int[] ivalue)
        {
            CheckOpenClaimEnable();
            throw new PosControlException("Function is not supported.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public H2000Service()
        {
            // Memory Allocation
            this.m_aobjSlpPageModeArea = new Size[LINEMODE_SLP_MAX];
            this.m_iSlpMaxLines = DEFAULT_SLP_MAX_LINES;

            this.m_objProperties = new PrinterCommonProperties();
            this.m_objPrinterSetting = new UnicodePrinterSetting(REC);
            this.m_aobjStationSetting[REC] = new CommonStationSetting();
            this.m_aobjStationSetting[SLIP] = new CommonStationSetting();
            this.m_aobjStationSetting[EXTRA] = new H2kStationSetting();

            /* CommonProperties parameter initialization */
            this.CommonProperties.ServiceObjectDescription = "TM-H2000 Printer JavaPOS Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2010";
            this.CommonProperties.DeviceDescription = "MIVOLIX TM-H2000 Printer";
            this.m_objServiceHelper.m_iDevelopmentStart = 2010;	// Starting year of development
            m_bIsFunction_USBSerialCompatible = true;   // Whether to correspond to USB-POSPrinter |SerialCompatible|

            this.m_iCurrentSlipIndex = SLIP_SIDEWAYS;
            this.m_objProperties.SetSlipSelection(m_iCurrentSlipIndex);

            m_bEndorseFont = true;
        }
        protected override void DeviceStatusUpdate()
        {
            base.DeviceStatusUpdate();

            // Update property
            UpdateProperties();
        }

        /// <summary>
        /// Initialize the properties for Posprinter.(Common)
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            /* For minimum guarantees */
            this.m_objProperties = new PrinterCommonProperties();
            this.m_objPrinterSetting = new UnicodePrinterSetting(REC);
            this.m_aobjStationSetting[REC] = new CommonStationSetting();
            this.m_aobjStationSetting[SLIP] = new CommonStationSetting();
            this.m_aobjStationSetting[EXTRA] = new H2kStationSetting();
            PrinterCommonProperties objCommonProp = this.m_objProperties;

            /* Slip */
            this.m_iCurrentSlipIndex = SLIP_SIDEWAYS;
            this.m_objProperties.SetSlipSelection(m_iCurrentSlipIndex);

            /* Common(CommonProperties) */
            objCommonProp.SetCapPowerReporting(PWR_UNSUPPORTED);
            objCommonProp.SetCapStatisticsReporting(false);
            objCommonProp.SetCapUpdateStatistics(false);
            int iStatus = m_objPort.GetCapPowerStatus();
            //USB-POSPrinter |SerialCompatible|
            if(m_bUSBSerialCompatible)
            {
                iStatus = PWR_REPORT_ENABLED;
            }
            switch(iStatus)
            {
                case PWR_REPORT_ENABLED:
                    {
                        this.CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    }
                    break;
                case PWR_REPORT_HIGHEST:
                    {
                        this.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    }
                    break;
                default:
                    {
                        this.CommonProperties.CapPowerReporting = PowerReporting.None;
                    }
                    break;
            }

            /* Printer(Common) */
            objCommonProp.SetCapCharacterSet(CHARACTERSET_CP_USA_JAPAN_EXT);
            objCommonProp.SetCapConcurrentJrnRec(false);
            objCommonProp.SetCapConcurrentJrnSlp(false);
            objCommonProp.SetCapConcurrentRecSlp(false);
            objCommonProp.SetCapCoverSensor(true);
            objCommonProp.SetCapMapCharacterSet(true);
            objCommonProp.SetCapTransaction(true);
            objCommonProp.SetCheckHealthText("");
            objCommonProp.SetClaimed(false);
            objCommonProp.SetDeviceEnabled(false);
            objCommonProp.SetFreezeEvents(false);
            objCommonProp.SetOutputID(0);
            objCommonProp.SetPowerNotify(POWERNOTIFY_DISABLE);
            objCommonProp.SetState((int)ControlState.Idle);
            objCommonProp.SetAsyncMode(false);
            objCommonProp.SetCartridgeNotify(CARTRIDGE_NOTIFY_DISABLE);
            objCommonProp.SetCharacterSet(CHARACTERSET_CP_USA_JAPAN_EXT);    //998
            objCommonProp.SetCharacterSetList(new int[] {
                CHARACTERSET_CP_USA_JAPAN,	//437
                CHARACTERSET_CP_MULTILINGUAL,	//850
                CHARACTERSET_CP_EAST_EUROPE,	//852
                CHARACTERSET_CP_MULTILINGUAL_EURO,	//858
                CHARACTERSET_CP_PORTUGAL,	//860
                CHARACTERSET_CP_CANADA_FRENCH,	//863
                CHARACTERSET_CP_NORDIC,	//865
                CHARACTERSET_CP_RUSSIA,	//866
                CHARACTERSET_CP_LATIN_USA,	//998
                CHARACTERSET_CP_USA_JAPAN_EXT,	//999
                CHARACTERSET_CP_LATIN_2	//1252
            });
            objCommonProp.SetCoverOpen(false);
            objCommonProp.SetErrorLevel(HTypes.PTR_EL_NONE);
            objCommonProp.SetErrorStation(FPTR_S_RECEIPT);
            objCommonProp.SetErrorString("");
            objCommonProp.SetFlagWhenIdle(false);
            objCommonProp.SetFontTypefaceList(new string[] { "" });
            objCommonProp.SetMapCharacterSet(false);
            objCommonProp.SetMapMode(Printer.MT_DOTS);
            objCommonProp.SetRotateSpecial(HTypes.ROTATE_NORMAL);
            objCommonProp.SetPageModeStation(LINEMODE_NONE);

            int iISetdefaultcharacterFunc = 1;

            SetCharacterSetProperties(iISetdefaultcharacterFunc);
        }
        protected override void InitializeJournalProperties()
        {
            // Not Implemented
        }

        /// <summary>
        /// Initialize the properties for Posprinter.(RECEIPT)
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            PrinterCommonProperties objCommonProp = this.m_objProperties;
            int iStationIndex = REC;

            objCommonProp.SetCapStn2Color(false, iStationIndex);
            objCommonProp.SetCapStnBarCode(true, iStationIndex);
            objCommonProp.SetCapStnBitmap(true, iStationIndex);
            objCommonProp.SetCapStnBold(true, iStationIndex);
            objCommonProp.SetCapStnCartridgeSensor(0, iStationIndex);
            objCommonProp.SetCapStnColor(1, iStationIndex);
            objCommonProp.SetCapStnDhigh(true, iStationIndex);
            objCommonProp.SetCapStnDwide(true, iStationIndex);
            objCommonProp.SetCapStnDwideDhigh(true, iStationIndex);
            objCommonProp.SetCapStnEmptySensor(true, iStationIndex);
            objCommonProp.SetCapStnItalic(false, iStationIndex);
            objCommonProp.SetCapStnLeft90(true, iStationIndex);
            objCommonProp.SetCapRecMarkFeed(0);
            objCommonProp.SetCapStnNearEndSensor(true, iStationIndex);
            objCommonProp.SetCapRecPapercut(true);
            objCommonProp.SetCapStnPresent(true, iStationIndex);
            objCommonProp.SetCapStnRight90(true, iStationIndex);
            objCommonProp.SetCapStnRotate180(true, iStationIndex);
            objCommonProp.SetCapRecStamp(false);
            objCommonProp.SetCapStnUnderline(true, iStationIndex);
            objCommonProp.SetCapStnPageMode(true, iStationIndex);
            objCommonProp.SetStnBarCodeRotationList(new int[] {
                HTypes.BMP_ROTATE_NORMAL,
                HTypes.BMP_ROTATE_RIGHT90,
                HTypes.BMP_ROTATE_LEFT90,
                HTypes.BMP_ROTATE_BOTTOM
            }, iStationIndex);
            objCommonProp.SetStnBitmapRotationList(new int[] {
                HTypes.BMP_ROTATE_NORMAL,
                HTypes.BMP_ROTATE_RIGHT90,
                HTypes.BMP_ROTATE_LEFT90,
                HTypes.BMP_ROTATE_BOTTOM
            }, iStationIndex);
            objCommonProp.SetStnCartridgeState(0x10000000, iStationIndex);
            objCommonProp.SetStnCurrentCartridge(1, iStationIndex);
            objCommonProp.SetStnEmpty(false, iStationIndex);
            objCommonProp.SetStnLetterQuality(false, iStationIndex);	// font type is "font type A" as default
            objCommonProp.SetStnLineChars(HTypes.REC_CHARACTER_COUNT_FONTA, iStationIndex);
            objCommonProp.SetStnLineCharsList(new int[] {
                HTypes.REC_CHARACTER_COUNT_FONTA,//font type A
                HTypes.REC_CHARACTER_COUNT_FONTB //font type B
            }, iStationIndex);

            int iLineHeight = 24;
            objCommonProp.SetStnLineHeight(iLineHeight, iStationIndex);
            objCommonProp.SetStnLineSpacing(iLineHeight + 6, iStationIndex);
            objCommonProp.SetStnLineWidth(HTypes.REC_PAGEMODE_AREA_WIDHT_80, iStationIndex);

            objCommonProp.SetStnNearEnd(false, iStationIndex);
            objCommonProp.SetStnSidewaysMaxChars(138, iStationIndex);
            objCommonProp.SetStnSidewaysMaxLines(HTypes.REC_PAGELINE_SIDEWAYS_LENGTH_THERMAL, iStationIndex);
            Size szPageMoadArea = new Size(HTypes.REC_PAGEMODE_AREA_WIDHT_80, HTypes.REC_PAGEMODE_AREA_HEIGHT_DOTLINE);
            objCommonProp.SetPageModeArea(szPageMoadArea, iStationIndex);
            objCommonProp.SetPageModeDescriptor(15, iStationIndex);
            objCommonProp.SetPageModePrintDirection(1, iStationIndex);
            Rectangle rectPrintArea = new Rectangle(0, 0, 0, 0);
            objCommonProp.SetPageModePrintArea(rectPrintArea, iStationIndex);
            objCommonProp.SetPageModeHorizontalPosition(0, iStationIndex);
            objCommonProp.SetPageModeVerticalPosition(0, iStationIndex);

            //Exclusive with font B. --Start
            if (m_iXmlRecPaperSize == HTypes.PAPERSIZE_58)
            {
                objCommonProp.SetStnLineChars(HTypes.REC_CHARACTER_COUNT_FONTA_58, iStationIndex);
                objCommonProp.SetStnLineCharsList(new int[] {
                    HTypes.REC_CHARACTER_COUNT_FONTA_58,//font A
                    HTypes.REC_CHARACTER_COUNT_FONTB_58 //font B
                }, iStationIndex);
                objCommonProp.SetStnLineWidth(HTypes.REC_PAGEMODE_AREA_WIDHT_58, iStationIndex);
                objCommonProp.SetStnSidewaysMaxLines(HTypes.REC_PAGELINE_SIDEWAYS_LENGTH_58, iStationIndex);
                szPageMoadArea = new Size(HTypes.REC_PAGEMODE_AREA_WIDHT_58, HTypes.REC_PAGEMODE_AREA_HEIGHT_DOTLINE);
                objCommonProp.SetPageModeArea(szPageMoadArea, iStationIndex);
            }
            else
            {
                szPageMoadArea = new Size(HTypes.REC_PAGEMODE_AREA_WIDHT_80, HTypes.REC_PAGEMODE_AREA_HEIGHT_DOTLINE);
                objCommonProp.SetPageModeArea(szPageMoadArea, iStationIndex);
            }
            //Exclusive with font B. --End

            // not defined in UnifiedPOS
            objCommonProp.SetRecLinesToPaperCut(4);
            //StationSetting
            this.m_aobjStationSetting[iStationIndex].SetFontIndex(FONTTYPE_FONTA);
            this.m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
            this.m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
            this.m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
            this.m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            this.m_aobjStationSetting[iStationIndex].SetLetterQuality(0);	// font type is "font type A" as default
            this.m_aobjStationSetting[iStationIndex].SetLineHeight(24);
            this.m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            this.m_aobjStationSetting[iStationIndex].SetRotationMode(HTypes.BMP_ROTATE_NORMAL);
            SetPrinterSetting(iStationIndex);

            //initialize receipt's two color property
            if(this.m_bXmlTwoColor)
            {
                objCommonProp.SetCapStn2Color(true, iStationIndex);
                objCommonProp.SetCapStnColor(3, iStationIndex);
            }
            if(!m_strXmlRecCharactersPerLine.Equals(""))
            {
                int iCharsPerLine = Int32.Parse(m_strXmlRecCharactersPerLine);
                // Set information into a property
                objCommonProp.SetStnLineChars(iCharsPerLine, iStationIndex);
                try
                {
                    SetLineChars(iStationIndex, iCharsPerLine);
                }
                catch(PosControlException)
                {
                    // Not returning an exception.
                }
                switch(iCharsPerLine)
                {
                    case HTypes.REC_CHARACTER_COUNT_FONTA:
                    case HTypes.REC_CHARACTER_COUNT_FONTA_58:
                        m_iSelectRecFontAB = FONTTYPE_FONTA;
                        break;

                    case HTypes.REC_CHARACTER_COUNT_FONTB:
                    case HTypes.REC_CHARACTER_COUNT_FONTB_58:
                        m_iSelectRecFontAB = FONTTYPE_FONTB;
                        break;
                    default:
                        // Do Nothing
                        break;
                }
            }
            if(m_iXmlRecLineSpacing != -1)
            {
                int lineSpacing = m_iXmlRecLineSpacing;
                objCommonProp.SetStnLineSpacing(lineSpacing, iStationIndex);
                try
                {
                    SetLineSpacing(iStationIndex, lineSpacing, false);
                }
                catch(PosControlException)
                {
                    // Not returning an exception.
                }
            }
        }

        protected override void InitializeSlipProperties()
        {
            PrinterCommonProperties objCommonProp = this.m_objProperties;
            int iStationIndex = SLIP;

            /* Slip Station(SLIP = 1) */
            objCommonProp.SetCapStnPresent(true, iStationIndex);
            objCommonProp.SetCapSlpFullslip(true);

            InitializeSlipReverseProperties();
        }
        /// <summary>
        /// Initialization of properties for slip reverse printing
        /// </summary>
        protected virtual void InitializeSlipReverseProperties()
        {
            PrinterCommonProperties objCommonProp = this.m_objProperties;
            int iPageMode = SLIPSIDE_EXTRA;

            m_objCapStruct.SetDefaultCharHeight(7, iPageMode);
            m_objCapStruct.SetDefaultCharWidth(6, iPageMode);

            objCommonProp.SetCapStn2Color(false, iPageMode);
            objCommonProp.SetCapStnBarCode(false, iPageMode);
            objCommonProp.SetCapStnBitmap(true, iPageMode);
            objCommonProp.SetCapStnCartridgeSensor(0, iPageMode);
            objCommonProp.SetCapStnColor(1, iPageMode);
            objCommonProp.SetCapStnEmptySensor(true, iPageMode);
            objCommonProp.SetCapStnItalic(false, iPageMode);
            objCommonProp.SetCapStnLeft90(false, iPageMode);
            objCommonProp.SetCapStnNearEndSensor(true, iPageMode);
            objCommonProp.SetCapStnRight90(false, iPageMode);
            objCommonProp.SetCapStnRotate180(true, iPageMode);
            objCommonProp.SetCapStnPageMode(false, iPageMode);
            objCommonProp.SetCapStnPresent(true, iPageMode);

            objCommonProp.SetStnBarCodeRotationList(new int[0], iPageMode);
            objCommonProp.SetStnBitmapRotationList(
                  new int[] {
                        HTypes.BMP_ROTATE_NORMAL
                    , HTypes.BMP_ROTATE_BOTTOM
                  }, iPageMode);
            objCommonProp.SetStnCurrentCartridge(1, iPageMode);
            objCommonProp.SetStnLetterQuality(false, iPageMode);	// font type is "font A" as default
            objCommonProp.SetStnLineHeight(7, iPageMode);
            objCommonProp.SetStnLineWidth(240, iPageMode);
            objCommonProp.SetStnSidewaysMaxChars(0, iPageMode);
            objCommonProp.SetStnSidewaysMaxLines(0, iPageMode);

            // not defined in UnifiedPOS
            objCommonProp.SetCapStnBold(false, SLIPSIDE_EXTRA);
            objCommonProp.SetCapStnDhigh(false, SLIPSIDE_EXTRA);
            objCommonProp.SetCapStnDwide(false, SLIPSIDE_EXTRA);
            objCommonProp.SetCapStnDwideDhigh(false, SLIPSIDE_EXTRA);
            objCommonProp.SetCapStnUnderline(false, SLIPSIDE_EXTRA);
            objCommonProp.SetStnLineChars(40, iPageMode);
            objCommonProp.SetStnLineCharsList(new int[] { 40 }, iPageMode);
            objCommonProp.SetStnLineSpacing(10, iPageMode);
            //StationSetting
            this.m_aobjStationSetting[iPageMode].SetFontIndex(FONTTYPE_FONTA);
            this.m_aobjStationSetting[iPageMode].SetAlignment(-1);
            this.m_aobjStationSetting[iPageMode].SetCurrent2ByteCharHeight(0);
            this.m_aobjStationSetting[iPageMode].SetCurrent2ByteCharWidth(0);
            this.m_aobjStationSetting[iPageMode].SetCurrent2ByteCharAboveBaseLine(0);
            this.m_aobjStationSetting[iPageMode].SetCurrentCharHeight(7);
            this.m_aobjStationSetting[iPageMode].SetCurrentCharWidth(6);
            this.m_aobjStationSetting[iPageMode].SetCurrentCharAboveBaseLine(0);
            this.m_aobjStationSetting[iPageMode].SetLeftMargin(0);
            this.m_aobjStationSetting[iPageMode].SetLetterQuality(0);	// font type is "font type A" as default
            this.m_aobjStationSetting[iPageMode].SetLineHeight(7);
            this.m_aobjStationSetting[iPageMode].SetLineSpacing(10);
            this.m_aobjStationSetting[iPageMode].SetRotationMode(HTypes.BMP_ROTATE_NORMAL);
            Size szPageMoadArea = new Size(0, 0);
            objCommonProp.SetPageModeArea(szPageMoadArea, iPageMode);
            objCommonProp.SetPageModeDescriptor(0, iPageMode);
            objCommonProp.SetPageModePrintDirection(0, iPageMode);
            Rectangle rectPrintArea = new Rectangle(0, 0, 0, 0);
            objCommonProp.SetPageModePrintArea(rectPrintArea, iPageMode);
            objCommonProp.SetPageModeHorizontalPosition(0, iPageMode);
            objCommonProp.SetPageModeVerticalPosition(0, iPageMode);

            // The flag whether to regard the slip for the extra supporting of CPP as a ‘give the endorsement margin in the magnetic ink printing’ slip.
            if(m_bEndorseFont)
            {
                m_objCapStruct.SetDefaultCharHeight(9, iPageMode);
                m_objCapStruct.SetDefaultCharWidth(6, iPageMode);
                m_aobjStationSetting[iPageMode].SetCurrentCharHeight(9);
                m_aobjStationSetting[iPageMode].SetLineHeight(9);
                objCommonProp.SetStnLineHeight(9, iPageMode);
                objCommonProp.SetCapStnBold(true, iPageMode);
                objCommonProp.SetCapStnDhigh(true, iPageMode);
                objCommonProp.SetCapStnDwide(true, iPageMode);
                objCommonProp.SetCapStnDwideDhigh(true, iPageMode);
                objCommonProp.SetCapStnUnderline(true, iPageMode);
                objCommonProp.SetStnLineChars(25, iPageMode);
                objCommonProp.SetStnLineCharsList(new int[] {
                    25,
                    33
                }, iPageMode);
                // Even if the height (the vertical direction) becomes double, it is necessary to secure the big width of character sizing.
                // Therefore, 12 dots of the line spacing (the vertical direction) are secured, and it must not let the adjacent characters of double height overlap.
                objCommonProp.SetStnLineSpacing(12, iPageMode);
                // Positioning at the time of using endorse for magnetic ink printing is assumed.
                objCommonProp.SetStnLineWidth(150, iPageMode);
            }
            SetPrinterSetting(iPageMode);
            //initialize extra's characters per line
            if(!m_strXmlEndorseCharactersPerLine.Equals(""))
            {
                int iCharsPerLine = Int32.Parse(m_strXmlEndorseCharactersPerLine);
                objCommonProp.SetStnLineChars(iCharsPerLine, iPageMode);
                try
                {
                    SetLineChars(iPageMode, iCharsPerLine);
                }
                catch(PosControlException)
                {
                    // Not returning an exception.
                }
            }

            //initialize extra's line spacing
            if(m_iXmlEndorseLineSpacing != -1)
            {
                int iLineSpacing = m_iXmlEndorseLineSpacing;
                objCommonProp.SetStnLineSpacing(iLineSpacing, iPageMode);
                try
                {
                    SetLineSpacing(iPageMode, iLineSpacing, false);
                }
                catch(PosControlException)
                {
                    // Not returning an exception.
                }
            }
        }
        /// <summary>
        /// Update the properties for Posprinter after initialization or getting status.
        /// </summary>
        protected override void UpdateProperties()
        {
            PrinterCommonProperties objCommonProp = this.m_objProperties;
            int iPaper = REC;

            int iNrmAChars = HTypes.REC_CHARACTER_COUNT_FONTA;	//font A
            int iNrmBChars = HTypes.REC_CHARACTER_COUNT_FONTB;	//font B
            /* Printer(POSPrinter) */
            int iSettingInfo = (int)m_objPrinterInit.GetDeviceSetting(3);

            //Paper Size
            if(((iSettingInfo & 0xFFFF) / 100) == HTypes.PAPERSIZE_58)		//58mm
            {
                objCommonProp.SetStnLineChars(HTypes.REC_CHARACTER_COUNT_FONTA_58, iPaper);
                objCommonProp.SetStnLineCharsList(new int[] {
                    HTypes.REC_CHARACTER_COUNT_FONTA_58,//font A
                    HTypes.REC_CHARACTER_COUNT_FONTB_58 //font B
                }, iPaper);
                objCommonProp.SetStnLineWidth(HTypes.REC_PAGEMODE_AREA_WIDHT_58, iPaper);
                objCommonProp.SetStnSidewaysMaxLines(HTypes.REC_PAGELINE_SIDEWAYS_LENGTH_58, iPaper);
                Size szPageMoadArea = new Size(HTypes.REC_PAGEMODE_AREA_WIDHT_58, HTypes.REC_PAGEMODE_AREA_HEIGHT_DOTLINE);
                objCommonProp.SetPageModeArea(szPageMoadArea, iPaper);
                iNrmAChars = HTypes.REC_CHARACTER_COUNT_FONTA_58;
                iNrmBChars = HTypes.REC_CHARACTER_COUNT_FONTB_58;
            }
            else
            {	//80mm
                objCommonProp.SetStnLineChars(HTypes.REC_CHARACTER_COUNT_FONTA, iPaper);
                objCommonProp.SetStnLineCharsList(new int[] {
                    HTypes.REC_CHARACTER_COUNT_FONTA,//font A
                    HTypes.REC_CHARACTER_COUNT_FONTB //font B
                }, iPaper);

                objCommonProp.SetStnLineWidth(HTypes.REC_PAGEMODE_AREA_WIDHT_80, iPaper);
                objCommonProp.SetStnSidewaysMaxLines(HTypes.REC_PAGELINE_SIDEWAYS_LENGTH_THERMAL, iPaper);
                Size szPageMoadArea = new Size(HTypes.REC_PAGEMODE_AREA_WIDHT_80, HTypes.REC_PAGEMODE_AREA_HEIGHT_DOTLINE);
                objCommonProp.SetPageModeArea(szPageMoadArea, iPaper);
            }

            //Character/Line
            if(!m_strXmlRecCharactersPerLine.Equals(""))
            {
                int iCharsPerLine = Int32.Parse(m_strXmlRecCharactersPerLine);
                if(m_iSelectRecFontAB == FONTTYPE_FONTA)
                {
                    iCharsPerLine = iNrmAChars;
                }
                else
                {
                    iCharsPerLine = iNrmBChars;
                }
                // Set information into a property
                objCommonProp.SetStnLineChars(iCharsPerLine, iPaper);
                try
                {
                    SetLineChars(iPaper, iCharsPerLine);
                }
                catch(PosControlException)
                {
                    // Not returning an exception.
                }
            }
            //Line Spacing
            if(m_iXmlRecLineSpacing != -1)
            {
                int iLineSpacing = m_iXmlRecLineSpacing;
                objCommonProp.SetStnLineSpacing(iLineSpacing, iPaper);
                try
                {
                    SetLineSpacing(iPaper, iLineSpacing, false);
                }
                catch(PosControlException)
                {
                    // Not returning an exception.
                }
            }
            UpdateSidewaysMaxLines(iPaper);

            //CharacterSet
            int iCharSet = (int)m_objPrinterInit.GetDeviceSetting(HTypes.MULTIKANJI_PARAM);
            SetCharacterSetProperties(iCharSet);

            //Slip
            if((m_objPrinterInit.GetSlipFunction() & HTypes.F_SLIP_FULL_VALIDATION) != 0)
            {
                objCommonProp.SetCapSlpBothSidesPrint(false);
                InitializeSlipReverseProperties();
                objCommonProp.SetSlpPrintSide(0);
            }
            else
            {
                objCommonProp.SetCapSlpBothSidesPrint(false);
            }

            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName(string.Empty);
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetSlipSelection(SLIP_SIDEWAYS);
            m_objPrinterSetting.SetStation(REC);
            long statbit = 1408L;

            UpdateSidewaysMaxChars(iPaper);
            this.m_objPrinterSetting.SetIndependentProperties(statbit);
            // The printer setting is cloned to produce a duplicated printer setting for the ability to compare and produce the settings.
            this.m_objDeviceSetting = (BasePrinterSetting)this.m_objPrinterSetting.Clone();
            // The differing properties between the instance of the printer setting and the duplicate instance.
            this.m_objDeviceSetting.UpdateProperties(null);

            UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// Create an instance of the output class for this service object and keep created instances
        /// </summary>
        protected override void CreateCommandInstance()
        {
            if(m_astrXmlCmdSetClass[REC] == null && m_astrXmlCmdSetClass[SLIP] == null)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            if(m_astrXmlCmdSetClass[REC].Length == 0 && m_astrXmlCmdSetClass[SLIP].Length == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            try
            {
                m_aobjCommandSetter[REC] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[REC], m_astrXmlCmdSetClassAssem[REC]);
                m_aobjCommandSetter[SLIP] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[SLIP], m_astrXmlCmdSetClassAssem[SLIP]);
            }
            catch(Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            m_objCapStruct = new DeviceCapabilityStruct();
        }

        /// <summary>
        /// Initialize the company commands which need to be initially set.
        /// Executed for all the stations.
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            InitializeRecUsingCommand();
            InitializeSlipUsingCommand();
            InitializeSlipReverseUsingCommand();
        }

        /// <summary>
        /// Initial setting of commands (receipt station) peculiar to the company
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int iStationIndex = REC;
            m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
            m_objCapStruct.SetCapAlignment(true, iStationIndex);
            m_objCapStruct.SetBaseLineDots(21, iStationIndex);
            m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
            m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
            m_objCapStruct.SetCapShading(false, iStationIndex);
            m_objCapStruct.SetCutterType(32, iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(96, iStationIndex);
            m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
            m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            m_objCapStruct.SetHeadType(3, iStationIndex);
            m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            m_objCapStruct.SetLineSpacingMax(0xff, iStationIndex);
            m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
            m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
            m_objCapStruct.SetPrintDpiX(203, iStationIndex);
            m_objCapStruct.SetPrintDpiY(203, iStationIndex);
            m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
            m_objCapStruct.SetStationPresent(true, iStationIndex);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
            m_objCapStruct.SetStrikeThrough(true, iStationIndex);
            CharacterInformationStruct objInfoA = new CharacterInformationStruct();
            objInfoA.SetFontType(FONTTYPE_FONTA);
            objInfoA.SetWidth(12);
            objInfoA.SetHeight(24);
            objInfoA.SetUnit(FONTUNIT_NORMALUNIT);
            objInfoA.SetKanjiWidth(24);
            objInfoA.SetKanjiHeight(24);
            objInfoA.SetKanjiUnit(FONTUNIT_NORMALUNIT);
            CharacterInformationStruct objInfoB = (CharacterInformationStruct)objInfoA.Clone();
            objInfoB.SetFontType(FONTTYPE_FONTB);
            objInfoB.SetWidth(9);
            objInfoB.SetHeight(17);
            objInfoB.SetUnit(FONTUNIT_NORMALUNIT);
            m_objCapStruct.SetFontInfo(objInfoA, FONTTYPE_FONTA, iStationIndex);
            m_objCapStruct.SetFontInfo(objInfoB, FONTTYPE_FONTB, iStationIndex);

            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
            try
            {
                // Alignment(Left)
                this.m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                // EmBold
                this.m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                // Clear buffer
                this.m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
                // Clear error
                this.m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
                // Color specification(RED)
                this.m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\u00000");
                // Code Page specification
                this.m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                // Cutter
                this.m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                // Select charactor font
                this.m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                // Size of character
                this.m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
                // Font Size(Normal-Small)
                this.m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");
                // Get custom info
                this.m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
                // Get real time status
                this.m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                // Country code specification
                this.m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                // KanjiModeUnderline
                this.m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                // Left margin
                this.m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
                // Horizontal position
                this.m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001DT");
                // The instructions
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
                // Pagemode cancel
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
                // Pagemode print
                this.m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                // Mu sensor invalidation
                this.m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                // Indent
                this.m_aobjCommandSetter[iStationIndex].SetCommandPosition(HTypes.POSITION_INDENT, "\u001B$");
                // Take the left position
                this.m_aobjCommandSetter[iStationIndex].SetCommandPosition(HTypes.POSITION_LEFT, "\u001D$");
                // Bitmap flashed print
                this.m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("");
                // Printing and n line feeding of data included in the print buffer
                this.m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                // Quality specified (high-quality printing and high-speed printing)
                this.m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
                // Reset info
                this.m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
                // Reverse font
                this.m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
                // Selection station
                this.m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                // Selection station
                this.m_aobjCommandSetter[iStationIndex].SetCommandSelectPrintSheet("\u001Bc0");
                // Selection of setting sheet
                this.m_aobjCommandSetter[iStationIndex].SetCommandSelectSettingSheet("\u001Bc1");
                // Specification and spacing unit n
                this.m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                // Underline format
                this.m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                // Feeding pitch (standard only)
                this.m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                // Character gyrolopment
                this.m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
                // There is the pagemode for REC and SLIP, and default is LEFT_TO_RIGHT(Left to Right)
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\u001BL");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(1, "\u001CL");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
                // Bitmap flashed print(color specification)
                this.m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmapColor("");
            }
            catch(IllegalParameterException Description)
            {
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, 0, Description);
            }

            //For two color printing.
            if(this.m_bXmlTwoColor)
            {
                m_aobjCommandSetter[iStationIndex].SetDeviceCapability(this.m_objCapStruct);
            }

            m_objCapStruct.SetMaxPageHeight(HTypes.REC_PAGEMODE_AREA_HEIGHT_DOTLINE, iStationIndex);
        }

        /// <summary>
        /// Initial setting of commands (slip station) peculiar to the company
        /// </summary>
        protected virtual void InitializeSlipUsingCommand()
        {
            int iStationIndex = SLIP;

            this.m_aobjCommandSetter[iStationIndex].SetDeviceCapability(this.m_objCapStruct);

            try
            {
                // Alignment(Left)
                this.m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                // EmBold
                this.m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                // Clear buffer
                this.m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
                // Clear error
                this.m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
                // Code Page specification
                this.m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                // Color specification(RED)
                this.m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\u00000");
                // Select charactor font
                this.m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                // Size of character
                this.m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
                // Font Size(Normal-Small)
                this.m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");
                // Get custom info
                this.m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
                // Get real time status
                this.m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                // Country code specification
                this.m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                // KanjiModeUnderline
                this.m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                // Left margin
                this.m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
                // Horizontal position
                this.m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001DT");
                // The instructions
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
                // Pagemode cancel
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
                // Pagemode print
                this.m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                // Mu sensor invalidation
                this.m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                // Indent
                this.m_aobjCommandSetter[iStationIndex].SetCommandPosition(HTypes.POSITION_INDENT, "\u001B$");
                // Take the left position
                this.m_aobjCommandSetter[iStationIndex].SetCommandPosition(HTypes.POSITION_LEFT, "\u001D$");
                // Bitmap flashed print
                this.m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("");
                // Printing and n line feeding of data included in the print buffer
                this.m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                // Quality specified
                this.m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001BU");
                // Reset info
                this.m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
                // Line feeding for reverse (returning line feeding)
                this.m_aobjCommandSetter[iStationIndex].SetCommandReverseFeed("\u001Be");
                // Selection station
                this.m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                // Selection station
                this.m_aobjCommandSetter[iStationIndex].SetCommandSelectPrintSheet("\u001Bc0");
                // Selection of setting sheet
                this.m_aobjCommandSetter[iStationIndex].SetCommandSelectSettingSheet("\u001Bc1");
                // Specification and spacing unit n
                this.m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                // Start paper insertion when paper is not set (Cover open status, printing, cutter error, waiting)
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipCancelInsertion("");
                // Send when paper removal end or paper insertion is complete
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipEndInsertion("\u001Bc0");
                // Paper removal
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipRelease("\u001Bq");
                // Check the remains of paper
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipRemain("\u001DrP");
                // End of paper removal wait state
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipRemove("\u000C");
                // Specification of paper rotation direction
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipSide("\u001D(G\u0002\u00000");
                // Specification-specified OFFSET node
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipTOF("");
                // Underline format
                this.m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                // Feeding pitch (standard only)
                this.m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                // Reverse paper quantity
                this.m_aobjCommandSetter[iStationIndex].SetCommandUnitReverseFeed("\u001BK");
                // Character gyrolopment
                this.m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
                // Return roller discharge (unique H2000)
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipReverseEject("\u001BF");
                // Set slip clamp time (unique H2000)
                this.m_aobjCommandSetter[iStationIndex].SetCommandSlipClampTime("\u001Bf");
                // There is the pagemode for REC and SLIP, and default is LEFT_TO_RIGHT(Left to Right)
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\u001BL");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(1, "\u001CL");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
                this.m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
            }
            catch(IllegalParameterException Description)
            {
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, 0, Description);
            }
        }
        /// <summary>
        /// Initial setting of commands for slip reverse printing
        /// </summary>
        protected virtual void InitializeSlipReverseUsingCommand()
        {
            int iPageMode = SLIPSIDE_EXTRA;
            m_objCapStruct.SetDefaultCharHeight(9, iPageMode);
            m_objCapStruct.SetDefaultCharWidth(6, iPageMode);
            m_objCapStruct.SetCapAlignment(false, iPageMode);
            m_objCapStruct.SetBaseLineDots(9, iPageMode);
            m_objCapStruct.SetCapLeftMargin(true, iPageMode);
            m_objCapStruct.SetCapReverseVideo(false, iPageMode);
            m_objCapStruct.SetCapShading(false, iPageMode);
            m_objCapStruct.SetCutterType(0, iPageMode);
            m_objCapStruct.SetDistanceHeadToCutter(0, iPageMode);
            m_objCapStruct.SetDistanceStampToCutter(0, iPageMode);
            m_objCapStruct.SetFixedKanjiFont(0, iPageMode);
            m_objCapStruct.SetHeadType(1, iPageMode);
            m_objCapStruct.SetKanjiFontNumber(1, iPageMode);
            m_objCapStruct.SetMaxTimesFontHeight(1, iPageMode);
            m_objCapStruct.SetMaxTimesFontWidth(1, iPageMode);
            m_objCapStruct.SetPrintDpiX(64, iPageMode);
            m_objCapStruct.SetPrintDpiY(72, iPageMode);
            m_objCapStruct.SetReverseFeedMax(255, iPageMode);
            m_objCapStruct.SetStationPresent(true, iPageMode);
            m_objCapStruct.SetUnderLineThicknessMax(0, iPageMode);
            m_objCapStruct.SetMaxPageHeight(704, iPageMode);
            m_objCapStruct.SetStrikeThrough(true, iPageMode);
            CharacterInformationStruct objInfoA = new CharacterInformationStruct();
            objInfoA.SetFontType(FONTTYPE_FONTA);
            objInfoA.SetUnit(FONTUNIT_NORMALUNIT);
            objInfoA.SetKanjiUnit(FONTUNIT_MULTUNIT);
            CharacterInformationStruct objInfoC = null;

            m_objCapStruct.SetLineSpacingMax(10, iPageMode);
            m_objCapStruct.SetLineSpacingMin(10, iPageMode);
            objInfoA.SetWidth(6);
            objInfoA.SetHeight(7);
            objInfoA.SetKanjiWidth(0);
            objInfoA.SetKanjiHeight(0);
            m_objCapStruct.SetFontInfo(objInfoA, FONTTYPE_FONTA, iPageMode);

            // The flag whether to regard the slip for the extra supporting of CPP as a ‘give the endorsement margin in the magnetic ink printing’ slip.
            if(m_bEndorseFont)
            {
                m_objCapStruct.SetLineSpacingMax(255, iPageMode);
                m_objCapStruct.SetLineSpacingMin(0, iPageMode);
                // Height maximum enlargement length
                m_objCapStruct.SetMaxTimesFontHeight(2, iPageMode);
                // Maximum enlargement length of width
                m_objCapStruct.SetMaxTimesFontWidth(2, iPageMode);
                m_objCapStruct.SetUnderLineThicknessMax(1, iPageMode);
                m_objCapStruct.SetPrintDpiX(80, iPageMode);
                m_objCapStruct.SetPrintDpiY(72, iPageMode);
                m_objCapStruct.SetCapAlignment(true, iPageMode);
                objInfoA.SetWidth(6);
                objInfoA.SetHeight(9);
                objInfoA.SetKanjiWidth(18);
                objInfoA.SetKanjiHeight(16);
                m_objCapStruct.SetFontInfo(objInfoA, FONTTYPE_FONTA, iPageMode);

                objInfoC = (CharacterInformationStruct)objInfoA.Clone();
                objInfoC.SetFontType(FONTTYPE_FONTB);
                objInfoC.SetWidth(9);
                objInfoC.SetHeight(9);
                objInfoC.SetUnit(FONTUNIT_MULTUNIT);
                m_objCapStruct.SetFontInfo(objInfoC, FONTTYPE_FONTB, iPageMode);
            }

            m_aobjCommandSetter[REC].SetDeviceCapability(this.m_objCapStruct);
        }

        /// <summary>
        /// Update of the commands peculiar to the company which varies by the re-initialization or the two-color printing mode. 
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            int iStationIndex = REC;
            int iChrFont = (int)m_objPrinterInit.GetDeviceSetting(HTypes.MULTIKANJI_PARAM);
            SetCharacterSetProperties(iChrFont);

            if(this.m_objProperties.GetCapSlpBothSidesPrint())
            {
                iStationIndex = SLIPSIDE_EXTRA;

                m_objCapStruct.SetDefaultCharHeight(7, iStationIndex);
                m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);
                m_objCapStruct.SetCapAlignment(false, iStationIndex);
                m_objCapStruct.SetBaseLineDots(9, iStationIndex);
                m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
                m_objCapStruct.SetCapReverseVideo(false, iStationIndex);
                m_objCapStruct.SetCapShading(false, iStationIndex);
                m_objCapStruct.SetCutterType(0, iStationIndex);
                m_objCapStruct.SetDistanceHeadToCutter(0, iStationIndex);
                m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
                m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
                m_objCapStruct.SetHeadType(1, iStationIndex);
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
                m_objCapStruct.SetMaxTimesFontHeight(1, iStationIndex);
                m_objCapStruct.SetMaxTimesFontWidth(1, iStationIndex);
                m_objCapStruct.SetPrintDpiX(64, iStationIndex);
                m_objCapStruct.SetPrintDpiY(72, iStationIndex);
                m_objCapStruct.SetReverseFeedMax(255, iStationIndex);
                m_objCapStruct.SetStationPresent(true, iStationIndex);
                m_objCapStruct.SetUnderLineThicknessMax(0, iStationIndex);
                m_objCapStruct.SetMaxPageHeight(704, iStationIndex);
                CharacterInformationStruct objInfoA = new CharacterInformationStruct();
                objInfoA.SetFontType(FONTTYPE_FONTA);
                objInfoA.SetUnit(FONTUNIT_NORMALUNIT);
                objInfoA.SetKanjiUnit(FONTUNIT_MULTUNIT);
                CharacterInformationStruct objInfoC = null;

                m_objCapStruct.SetLineSpacingMax(10, iStationIndex);
                m_objCapStruct.SetLineSpacingMin(10, iStationIndex);
                objInfoA.SetWidth(6);
                objInfoA.SetHeight(7);
                objInfoA.SetKanjiWidth(0);
                objInfoA.SetKanjiHeight(0);
                m_objCapStruct.SetFontInfo(objInfoA, FONTTYPE_FONTA, iStationIndex);

                // The flag whether to regard the slip for the extra supporting of CPP as a ‘give the endorsement margin in the magnetic ink printing’ slip.
                if(m_bEndorseFont)
                {
                    m_objCapStruct.SetDefaultCharHeight(9, iStationIndex);
                    m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);
                    m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
                    m_objCapStruct.SetLineSpacingMin(0, iStationIndex);
                    m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndex);
                    m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndex);
                    m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndex);
                    m_objCapStruct.SetCapAlignment(true, iStationIndex);
                    m_objCapStruct.SetPrintDpiX(80, iStationIndex);
                    objInfoA.SetWidth(6);
                    objInfoA.SetHeight(9);
                    objInfoA.SetKanjiWidth(18);
                    objInfoA.SetKanjiHeight(16);
                    m_objCapStruct.SetFontInfo(objInfoA, FONTTYPE_FONTA, iStationIndex);

                    objInfoC = (CharacterInformationStruct)objInfoA.Clone();
                    objInfoC.SetFontType(FONTTYPE_FONTB);
                    objInfoC.SetWidth(9);
                    objInfoC.SetHeight(9);
                    objInfoC.SetUnit(FONTUNIT_MULTUNIT);
                    m_objCapStruct.SetFontInfo(objInfoC, FONTTYPE_FONTB, iStationIndex);
                }

                m_aobjCommandSetter[REC].SetDeviceCapability(this.m_objCapStruct);
                m_aobjCommandSetter[SLIP].SetDeviceCapability(this.m_objCapStruct);
            }
        }

        /// <summary>
        /// Set information of the initialization company peculiar to the company.
        /// </summary>
        protected override void SetInitInformation()
        {
            // Printer setting type
            int iMainType = 1;
            // Set two-color printing flag.
            if(this.m_bXmlTwoColor)
            {
                iMainType |= 2;	// two-color flag
            }
            this.m_objPrinterInit.SetDeviceSetting(1, iMainType);

            // Paper size
            //PaperSize	80 / 58
            int iPaperSize = m_iXmlRecPaperSize;
            if(0 < iPaperSize)
            {
                switch(iPaperSize)
                {
                    case HTypes.PAPERSIZE_58:
                        break;
                    case HTypes.PAPERSIZE_80:
                        break;
                    default:	//Set the wrong value
                        iPaperSize = HTypes.PAPERSIZE_80;
                        break;
                }
                iPaperSize *= 100;
            }
            int iSetsize = iPaperSize;
            this.m_objPrinterInit.SetDeviceSetting(3, iSetsize);

            // Added dedicated command
            byte[] MAGV2 = new byte[] {	// Effective print area of Endorse (special command)
                // STX Function Code
                0x1D, 0x28, 0x7A,	// Feature coded, 122: 0x7a
                // Parameters: pL + pH ( number of bytes after + per function = 0x0002)
                0x02, 0x00,
                // Function
                0x30,	// Function 48: Effective print area of Endorse Shifting
                0x00,
            };
            if(m_bEndorseFont)
            {
                MAGV2[6] = 0x30;	// endorse
            }
            else
            {
                MAGV2[6] = 0x31;	// no endorse
            }

            try
            {
                MemoryStream objBytes = new MemoryStream();
                if(m_abyInitializeCommand != null)
                {
                    byte[] command = m_abyInitializeCommand;
                    objBytes.Write(command, 0, command.Length);
                }

                // Execute the system Initial Setting
                byte[] data = MAGV2;
                objBytes.Write(data, 0, data.Length);
                m_abyInitializeCommand = objBytes.ToArray();
            }
            catch(IOException)
            {
                // Not returning an exception.
            }
            base.SetInitInformation();
        }

        /// <summary>
        /// Create a table of image binding information for bitmap storset/clearset/print setting.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            ImageCommandInfo[] stRec = new ImageCommandInfo[3];
            ImageCommandInfo[] stSlip = new ImageCommandInfo[3];

            int iArrayIndex = 0;
            if(m_objNVControl == null)
            {
                stRec = new ImageCommandInfo[2];
                stSlip = new ImageCommandInfo[2];
            }

            ImageCommandInfo objInfo = new ImageCommandInfo();
            ImageCommandStruct objStruct = new ImageCommandStruct();
            if(m_objNVControl != null)
            {
                objStruct.SetCommandType(802);
                objStruct.SetHeightScale(1);
                objStruct.SetWidthScale(1);

                objInfo.SetNormal(true);
                objInfo.SetSideway(true);
                objInfo.SetPrintBitmap(false);
                objInfo.SetSetBitmap(true);
                objInfo.SetImageCommandStruct(objStruct);
                stRec[iArrayIndex++] = objInfo;
            }

            objInfo = new ImageCommandInfo();
            objStruct = new ImageCommandStruct();
            objStruct.SetCommandType(257);
            objStruct.SetHeightScale(1);
            objStruct.SetWidthScale(1);
            objStruct.SetFunctionType(0);
            objInfo.SetNormal(true);
            objInfo.SetSideway(true);
            objInfo.SetPrintBitmap(false);
            objInfo.SetSetBitmap(true);
            objInfo.SetImageCommandStruct(objStruct);
            stRec[iArrayIndex++] = objInfo;

            objInfo = new ImageCommandInfo();
            objStruct = new ImageCommandStruct();
            objStruct.SetCommandType(34);
            objStruct.SetHeightScale(1);
            objStruct.SetWidthScale(1);
            objStruct.SetMaxCommandHeight(256);
            objInfo.SetNormal(true);
            objInfo.SetSideway(true);
            objInfo.SetPrintBitmap(true);
            objInfo.SetSetBitmap(true);
            objInfo.SetImageCommandStruct(objStruct);
            stRec[iArrayIndex++] = objInfo;

            iArrayIndex = 0;
            if(m_objNVControl != null)
            {
                objInfo = new ImageCommandInfo();
                objStruct = new ImageCommandStruct();
                objStruct.SetCommandType(802);
                objStruct.SetHeightScale(1);
                objStruct.SetWidthScale(1);
                objInfo.SetNormal(true);
                objInfo.SetSideway(true);
                objInfo.SetPrintBitmap(false);
                objInfo.SetSetBitmap(true);
                objInfo.SetImageCommandStruct(objStruct);
                stSlip[iArrayIndex++] = objInfo;
            }

            objInfo = new ImageCommandInfo();
            objStruct = new ImageCommandStruct();
            objStruct.SetCommandType(257);
            objStruct.SetHeightScale(1);
            objStruct.SetWidthScale(1);
            objStruct.SetFunctionType(1);
            objInfo.SetNormal(true);
            objInfo.SetSideway(true);
            objInfo.SetPrintBitmap(false);
            objInfo.SetSetBitmap(true);
            objInfo.SetImageCommandStruct(objStruct);
            stSlip[iArrayIndex++] = objInfo;

            objInfo = new ImageCommandInfo();
            objStruct = new ImageCommandStruct();
            objStruct.SetCommandType(1);
            objStruct.SetHeightScale(1);
            objStruct.SetWidthScale(1);
            objStruct.SetFunctionType(0);
            objStruct.SetLineFeedDots(8);
            objInfo.SetNormal(true);
            objInfo.SetSideway(true);
            objInfo.SetPrintBitmap(true);
            objInfo.SetSetBitmap(true);
            objInfo.SetImageCommandStruct(objStruct);
            stSlip[iArrayIndex++] = objInfo;

            this.m_objImageCommandControl.SetIndependedStation(true);
            //receipt
            this.m_objImageCommandControl.SetStationIndex(REC);
            this.m_objImageCommandControl.SetImageCommandInfo(stRec);
            //512 + 1024
            this.m_objImageCommandControl.SetDownloadMemorySize(1536);
            //slip
            this.m_objImageCommandControl.SetStationIndex(SLIP);
            this.m_objImageCommandControl.SetImageCommandInfo(stSlip);
            this.m_objImageCommandControl.SetDownloadMemorySize(512);
        }

        /// <summary>
        /// The check of the transmissible data size of the graph that downloads an instance.
        /// </summary>
        /// <param name="iWidth">Width of bitmap</param>
        /// <param name="iHeight">Height of bitmap</param>
        /// <param name="iColor">Number of colors</param>
        /// <param name="iDownloadFreeSize">Free area</param>
        /// <returns>
        /// TRUE
        /// FALSE
        /// </returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            //Calculation data size which go out by printing bit image
            //bitmap data + command(24) + color code(monochrome:0 two-color:1)
            int iPrintSize = (iHeight * ((iWidth + 8 - 1) / 8) * iColor) + 8 + 16;
            if(iColor == 2)
            {
                iPrintSize++;
            }
            if(iPrintSize > iDownloadFreeSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Line spacing of slip.
        /// </summary>
        public override int SlpLineSpacing
        {
            set
            {
                int lineSpacing = value;
                CheckOpenClaimEnable();
                int iSlipSelection = m_objProperties.GetSlipSelection();
                if(iSlipSelection != SLIP_NOT_SELECTED)
                {
                    base.SlpLineSpacing = lineSpacing;
                }
                int printerfunc = m_objPrinterInit.GetSlipFunction();
                //Either SLIP_FULL_SLIP or SLIP_VALIDATION is ON.
                if(iSlipSelection == SLIP_NOT_SELECTED && (printerfunc & HTypes.F_SLIP_FULL_VALIDATION) != 0)
                {
                    base.SlpLineSpacing = lineSpacing;
                }
            }
        }


        /// <summary>
        /// Updated by running UpdateStatistics method if the SCD feature (i.e. the statistic method) is supported.
        /// </summary>
        protected virtual void UpdateStatsProperties()
        {
            string statsSending = "false";

            int[] ipaperid = new int[] { 2011, 2012 };

            string[] strmethod = new string[] { "Retrieve", "Reset"
                                                 , "Update" };

            for(int idaper = 0; idaper < ipaperid.Length; idaper++)
            {
                for(int imethod = 0; imethod < strmethod.Length; imethod++)
                {
                    m_objServiceHelper.UpdateStatisticsProperty(ipaperid[idaper], strmethod[imethod], statsSending);
                }
            }
        }

        /// <summary>
        /// Resource clean-up.
        /// </summary>
        protected override void DeleteOutputInstance()
        {
            //Data queue deletion.
            if(m_objDataQueue != null)
            {
                m_objDataQueue.RemoveAll(true);
                m_objDataQueue = null;
            }

            //Async thread destruction processing
            if(m_objAsyncThread != null)
            {
                object objWait = new object();
                long spinStart = DateTime.Now.Ticks / 10000;
                lock(objWait)
                {
                    while(spinStart + m_lXmlTransmitTimeout * 2 >= DateTime.Now.Ticks / 10000)
                    {
                        if(this.m_objProperties.GetState() == (int)ControlState.Idle)
                        {
                            //Relation between Async and Sync in OPOS.
                            break;
                        }

                        try
                        {
                            Monitor.Wait(objWait, TimeSpan.FromMilliseconds(25));
                        }
                        catch(ThreadInterruptedException)
                        {
                            // Not returning an exception.
                        }
                    }
                }

                this.m_objAsyncThread.StopThread();
                // Discard
                this.m_objAsyncThread = null;
            }
            if(this.m_objOutputToPrinter != null)
            {
                this.m_objOutputToPrinter.DeleteService();
                OutputToPrinterFactory.DeleteInstance(m_objPort);
            }

            ClearWritingData(true);

        }

        /// <summary>
        /// Method for print control of a series of output (TransactionPrint)
        /// </summary>
        /// <param name="iStationIndex">Station index</param>
        /// <param name="iControl">Kind of executing ( normal or cancel )</param>
        /// <param name="bAsyncMode">Mode of asynchronous (TRUE/FALSE)</param>
        protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
        {
            switch(iControl)
            {
                case HTypes.CONTROL_TRANSACTION:
                    if(m_aobjRotatePrint[iStationIndex] != null)
                    {
                        if(m_aobjRotatePrint[iStationIndex].IsRotate90())
                        {
                            throw new PosControlException("Under rotation printing.", ErrorCode.Illegal, EXT_ILLEGAL_STATE);
                        }
                    }
                    m_aobjTransactionPrint[iStationIndex] = null;
                    try
                    {
                        m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)CreateInstance(m_astrXmlTransClass[iStationIndex],
                                                                                                      m_astrXmlTransClassAssem[iStationIndex]);
                        m_aobjTransactionPrint[iStationIndex].SetMode(HTypes.CONTROL_TRANSACTION);
                        m_aobjTransactionPrint[iStationIndex].SetStartSetting(this.m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                        m_aobjTransactionPrint[iStationIndex].SetPrintSetting(this.m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                    }
                    catch(PrinterCommandException Description)
                    {
                        throw new PosControlException(Description.Message, (ErrorCode)Description.GetErrorCode(), Description.GetErrorCodeExtended(), Description);
                    }
                    catch(IllegalParameterException Description)
                    {
                        throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                    }
                    catch(Exception Description)
                    {
                        throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                    }
                    break;
                case HTypes.CONTROL_NORMAL:
                    if(m_aobjTransactionPrint[iStationIndex] != null)
                    {
                        if(m_aobjRotatePrint[iStationIndex] != null)
                        {
                            if(m_aobjRotatePrint[iStationIndex].IsRotate90())
                            {
                                int iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                                ExecuteRotatePrint(iStationIndex, Printer.PTR_RP_NORMAL, bAsyncMode);
                                ExecuteRotatePrint(iStationIndex, iRotateMode, bAsyncMode);
                            }
                        }
                        if(m_bAppendLF)
                        {
                            m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { 0x0A });
                            m_bAppendLF = false;
                        }
                        byte[] abyData = m_aobjTransactionPrint[iStationIndex].GetData();
                        if(abyData != null && abyData.Length != 0)
                        {
                            BasePrinterSetting objStart = m_aobjTransactionPrint[iStationIndex].GetStartSetting();
                            BasePrinterSetting objEnd = m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
                            OutputDataStruct objOutData = new OutputDataStruct();
                            objOutData.SetDataInformation(abyData, objStart, objEnd, true);
                            try
                            {
                                m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
                                SendOutputData(objOutData, bAsyncMode, true, false);
                                SetPrintedData(m_objPrintStruct);
                            }
                            catch(PosControlException Description)
                            {
                                throw Description;
                            }
                            finally
                            {
                                m_objPrintStruct = null;
                            }
                        }

                        m_aobjTransactionPrint[iStationIndex].FlushData();
                        m_aobjTransactionPrint[iStationIndex] = null;
                    }
                    break;
                default: return;
            }
        }

        /// <summary>
        /// Sending method of data for output (overwriting flow control)
        /// </summary>
        /// <param name="outputData">Data structure for output</param>
        /// <param name="iTransmitType">Transmission classification</param>
        /// <param name="bAsync">Mode of asynchronous (TRUE/FALSE)</param>
        /// <param name="bFlow">Parameter whether Control can be performed (TRUE/FALSE) </param>
        /// <param name="bImmediate">Immediate transmission (TRUE/FALSE)</param>
        protected override void SendOutputData(OutputDataStruct outputData, int iTransmitType, bool bAsync, bool bFlow, bool bImmediate)
        {
            base.SendOutputData(outputData, iTransmitType, bAsync, bFlow, bImmediate);
        }

        /// <summary>
        /// Method to confirm various settings which need confirmation at the first time.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            m_bXMLDefalutICSMatchingUnicodeModule = true;
            base.InitializeServiceSetting();
            m_bSupportBuzzer = false;
            if(m_bXMLDefalutICSMatchingUnicodeModule)
            {
                ByteArray abyStream = null;
                if(m_abyInitializeCommand == null)
                {
                    abyStream = new ByteArray();
                }
                else
                {
                    abyStream = new ByteArray(m_abyInitializeCommand);
                }
                abyStream.Append(0x1B);
                abyStream.Append(0x52);
                abyStream.Append(0);
                m_abyInitializeCommand = abyStream.GetBytes();
            }
        }

        /// <summary>
        /// Verification of the argument of barcode
        /// </summary>
        /// <param name="iStationIndex">Station index</param>
        /// <param name="iHeight">Parameter height</param>
        /// <param name="iWidth">Width parameter</param>
        /// <param name="iAlignment">Alignment parameter</param>
        /// <param name="iRotateMode">Specifying RotateMode</param>
        protected override void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode)
        {
            // 1. The check of the lower limit value of height
            if(iHeight <= 0)
            {
                throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
            }

            // 2. The check of the lower limit value of width
            if(iWidth <= 0)
            {
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
            }

            // 3. The check of the alignment which can be specified
            if(iAlignment < 0 && iAlignment != -1
                && iAlignment != -2 && iAlignment != -3)
            {
                throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
            }

            // 4. Check the meaning of the height using by the print direction
            int iLineWidth = GetLineWidth(iStationIndex, true);
            int iPageMode = GetMaxPageHeight(iStationIndex, true);

            //The width and height of the logical viewpoint are changed when rotating to the left and right sides.
            if(iRotateMode == HTypes.BMP_ROTATE_RIGHT90 || iRotateMode == HTypes.BMP_ROTATE_LEFT90)
            {
                int itemp = iPageMode;
                iPageMode = iLineWidth;
                iLineWidth = itemp;
            }

            // Adjustment of the height limit with conversion to the symbology
            if(GetBarCodeType(m_iBarCodeSymbology) == 1)
            {
                int iOneDMaxHeight = 255;//one-dimensional barcode's height maximum 255
                int iMap = this.m_objProperties.GetMapMode();
                //Conversion from logical coordinates acquisition escape instruction and MapMode to [dot]
                if(iMap != Printer.MT_DOTS)
                {
                    int printerY = this.m_objCapStruct.GetPrintDpiY(iStationIndex); //Resolution of Y direction from the printer
                    iOneDMaxHeight = UnitConversion.ConvertDotToMap(iOneDMaxHeight, iMap, printerY);
                }

                //Handling when shifting by the switch of slip and slip
                if(this.m_objProperties.GetSlipSelection() == EXTRA)
                {
                    iOneDMaxHeight = GetMaxPageHeight(EXTRA, true);
                }

                if(iHeight > iOneDMaxHeight)
                {
                    //The specified height is exceeded.
                    throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }
            }

            // 5. Check against print area height
            if(iWidth > iLineWidth)
            {
                throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
            }

            if(iAlignment > 0)
            {
                if(iAlignment > iLineWidth)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }
                if(iWidth + iAlignment > iLineWidth)
                {
                    throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }
                // Alignment removal command acquisition confirmed
                if(m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }
            }
            else if(iAlignment == -2 || iAlignment == -3)
            {	//alignment
                if(m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
                {
                    throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }
            }
        }

        /// <summary>
        /// Output of a bar code
        /// </summary>
        /// <param name="station">STATION parameter</param>
        /// <param name="data">DATA parameter</param>
        /// <param name="symbology">SYMBOLOGY parameter</param>
        /// <param name="height">HEIGHT parameter</param>
        /// <param name="width">WIDTH parameter</param>
        /// <param name="alignment">ALIGNMENT parameter</param>
        /// <param name="textPosition">TEXT_POSITION parameter</param>
        protected override void PrintBarCode(Microsoft.PointOfService.PrinterStation station, string data, Microsoft.PointOfService.BarCodeSymbology symbology, int height, int width, Opos.PointOfService.BarCodeAlignment alignment, Microsoft.PointOfService.BarCodeTextPosition textPosition)
        {
            lock(this)
            {
                int iStation = (int)station;
                string strData = data;
                int iSymbology = (int)symbology;
                int iHeight = height;
                int iWidth = width;
                int iAlignment = (int)alignment;
                int iTextPosition = (int)textPosition;

                // 1. The check of the open state
                CheckOpenClaimEnable();
                // 2. The check of unyielding initialization
                if(core.v1_14_0001T1.CommonProperties.GetUposVersion().Equals("false"))
                {
                    CheckInitialized();
                }
                //changed to int from station index and DG448 by design
                int iStationIndex = GetStationIndex(iStation);
                //The check of the Station setting
                if(iStation == (int)Microsoft.PointOfService.PrinterStation.Journal)
                {
                    throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }
                //3. The check of has own commands
                if(!GetCapBarCode(iStationIndex))
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }
                //Check if current station supports barcode in PAGEMODE
                if(m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBarcode(iStationIndex))
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }

                // 4. The check of data
                int iOneDMaxHeight = iHeight;
                int iHeightAlignment = iWidth;
                int iWidthAlignment = iAlignment;
                CheckPrintBarCodeParameter(iStationIndex, strData, iSymbology, iOneDMaxHeight, iHeightAlignment, iWidthAlignment, iTextPosition);

                // 5. Conversion from logical coordinates acquisition escape instruction and MapMode to [dot]
                int iMap = this.m_objProperties.GetMapMode();
                if(iMap != Printer.MT_DOTS)
                {
                    // However, when height is not effective (negative)
                    if(iOneDMaxHeight > 0)
                    {
                        iOneDMaxHeight = UnitConversion.ConvertMapToDot(iHeight, iMap, this.m_objCapStruct.GetPrintDpiY(iStationIndex));
                    }
                    if(iHeightAlignment > 0)
                    {
                        iHeightAlignment = UnitConversion.ConvertMapToDot(iWidth, iMap, this.m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                    if(iWidthAlignment > 0)
                    {
                        iWidthAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMap, this.m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                }

                // Byte stream conversion
                byte[] abyData = null;
                try
                {
                    abyData = ConvertBarCodeData(strData, iSymbology);
                }
                catch(PosControlException)
                {
                    throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }

                if(m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    try
                    {
                        //Get BarCodeCommandCreator instance
                        BaseBarCodeCommandCreator objBarCodeCommandCreator = CreateBarCodeInstance(iStationIndex, iOneDMaxHeight, iHeightAlignment, 0, iTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));

                        //Add code for setting CPP information in GS1 barcode support for BC_DRIVER_01_01_01 driver
                        if(objBarCodeCommandCreator is BarCodeCommandCreator_GS1)
                        {
                            PrinterCommonProperties objCommonProp = m_objProperties;
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaX(objCommonProp.GetStnLineWidth(iStationIndex));
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));
                            if(iTextPosition != -11)
                            {
                                ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * strData.Length);
                                ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeY(objCommonProp.GetStnLineHeight(iStationIndex));
                            }
                            else
                            {
                                ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeX(0);
                                ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeY(0);
                            }
                        }

                        ExecutePageModePrintBarcode(iStationIndex, iSymbology, iWidthAlignment, abyData, objBarCodeCommandCreator);

                        return;
                    }
                    catch(IllegalParameterException e)
                    {
                        throw new PosControlException(e.Message, ERRORCODE_FAILURE, e);
                    }
                }

                int iCurrentRotateMode = Printer.PTR_RP_NORMAL;
                bool bSidewaysStation = false;		//whether print horizontal direction
                bool bNeedRotateCommand = false;	//whether create rotate command
                bool bTransactionPrint = false;		//whether output the data by transaction processing

                // Get current rotate mode
                iCurrentRotateMode = this.m_objProperties.GetRotateSpecial();
                if(m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
                {
                    iCurrentRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                    if(m_aobjRotatePrint[iStationIndex].IsRotate90())
                    {
                        bSidewaysStation = true;
                    }
                }
                //Check the current print direction
                iCurrentRotateMode = CheckRotatePrint(iStationIndex, iCurrentRotateMode, false, false, true);
                // In the case that it has no need, don't give the rotation order.
                if(!bSidewaysStation && iCurrentRotateMode != Printer.PTR_RP_NORMAL)
                {
                    bNeedRotateCommand = true;
                }
                // In transaction mode, it starts rotation immediately (transaction mode which the rotation printing execution is immediately).
                if(!bSidewaysStation && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bTransactionPrint = true;
                }

                BarCodeCommandStruct objBarCodeCommandStruct = null;

                try
                {
                    //Get BarCodeCommandCreator instance
                    BaseBarCodeCommandCreator objBarCodeCommandCreator = CreateBarCodeInstance(iStationIndex, iOneDMaxHeight, iHeightAlignment, iWidthAlignment, iTextPosition, iCurrentRotateMode);

                    //Add code for setting CPP information in GS1 barcode support for BC_DRIVER_01_01_01 driver
                    if(objBarCodeCommandCreator is BarCodeCommandCreator_GS1)
                    {
                        PrinterCommonProperties objCommonProp = m_objProperties;
                        ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
                        ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));
                        if(bSidewaysStation)
                        {
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaX(m_objCapStruct.GetMaxPageHeight(iStationIndex));
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaY(objCommonProp.GetStnLineWidth(iStationIndex));
                        }
                        else
                        {
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaX(objCommonProp.GetStnLineWidth(iStationIndex));
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));
                        }
                        if(iTextPosition != -11)
                        {
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * strData.Length);
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeY(objCommonProp.GetStnLineHeight(iStationIndex));
                        }
                        else
                        {
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeX(0);
                            ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeY(0);
                        }
                    }

                    // Acquire the barcode command.
                    objBarCodeCommandStruct = objBarCodeCommandCreator.CreateBarCodeCommand(iSymbology, abyData, bNeedRotateCommand);
                    // If it is being printed normally from the source, any subsequent rotation commands are unnecessary.
                    if(bNeedRotateCommand)
                    {
                        iCurrentRotateMode = Printer.PTR_RP_NORMAL;
                    }
                }
                catch(PrintBarCodeException Description)
                {
                    //The specified height is exceeded. (1-D bar code when RP_LEFT90 / RP_RIGHT90)
                    throw new PosControlException(Description.Message, ErrorCode.Illegal, Description.GetErrorCode(), Description);
                }
                catch(IllegalParameterException Description)
                {
                    throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                }

                // Output of a bar code
                if(bSidewaysStation)
                {

                    // Sideways print
                    PrintSidewayBarCode(iStationIndex, objBarCodeCommandStruct, iCurrentRotateMode);

                }
                else
                {
                    // Set character count information
                    m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                    m_objPrintStruct.SetCharPrintedCount(objBarCodeCommandStruct.GetHeight(),
                                                        objBarCodeCommandStruct.GetWidth(),
                                                        m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                                                        m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                                                        m_objPrinterSetting.GetLineSpacing());
                    m_objPrintStruct.SetBarCodePrintedCount(1);    //bar code print counter is supported.

                    // Normal barcode printing
                    try
                    {
                        PrintNormalBarCode(iStationIndex, objBarCodeCommandStruct.GetCommand(), iCurrentRotateMode, bTransactionPrint);
                        //Rotation processing is executed immediately at the transaction processing state.
                        if(!bTransactionPrint)
                        {
                            SetPrintedData(m_objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                        }
                    }
                    catch(PosControlException Description)
                    {
                        throw Description;
                    }
                    finally
                    {
                        m_objPrintStruct = null;
                    }
                }
            } //lock(this) end
        }

        /// <summary>
        /// Send extraction confirmation command
        /// </summary>
        protected virtual void SendLoadingCommand(int iSlipSelect)
        {
            byte[] abyData = new byte[] { };
            // Station tilt stamp staple tilt
            int iStationIndex = SLIP;

            switch(iSlipSelect)
            {
                /* Tilt */
                case 1111:
                    {
                        ByteArray objData = new ByteArray();
                        int iSlpside = m_objPrinterSetting.GetSlipSelection();
                        // Setting sheet selection
                        objData.Append(m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iSlpside));
                        //Set slplip clamp time
                        objData.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipClampTime(m_iXmlSlipClampTime));
                        // Issue slip feed standby command
                        objData.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipEndInsertion(iStationIndex));
                        // Paper rotation direction specification sent to the end of the OFFSET without the end of the OFFSET
                        objData.Append(m_aobjCommandSetter[SLIP].GetCommandSlipSide(2));
                        // OFFSET part finish command
                        objData.Append(m_aobjCommandSetter[SLIP].GetCommandSlipTOF());

                        abyData = objData.GetBytes();
                    }
                    break;

                /* Stamp */
                case 1124:
                    {
                        // OFFSET part finish command
                        abyData = m_aobjCommandSetter[iStationIndex].GetCommandSlipTOF();
                    }
                    break;

                default:
                    break;
            }

            if(abyData.Length != 0)
            {
                //Transmission of command data (synchronous, flow control valid and immediate transmission to data queue are effective)
                SendOutputCommand(abyData, 1, true, true, -1, true);
                //Printer state from "Output" to "None" state waiting
                try
                {
                    m_objConfirmState.SetSlipSelect(1112);
                }
                catch(Exception e)
                {
                    if(e.Message.Equals("An Error occured while transmitting data"))
                    {
                        throw new PosControlException(e.Message, ErrorCode.Failure, e);
                    }
                    throw new PosControlException(e.Message, ERRORCODE_FAILURE, e);
                }
            }
        }
        /// <summary>
        /// Set character font information to CommonProperties
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            PrinterCommonProperties objCommonProp = this.m_objProperties;
            int iStationIndex = REC;

            switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
            {
                /* Font type A */
                case FONTTYPE_FONTA:
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                    objCommonProp.SetStnLineHeight(24, iStationIndex);
                    break;

                /* Font type B */
                case FONTTYPE_FONTB:
                    objCommonProp.SetStnLineHeight(17, iStationIndex);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                    break;

                default:
                    break;
            }
            SetPrinterSetting(iStationIndex);
        }
        /// <summary>
        /// Set character font information to CommonProperties
        /// </summary>
        protected override void SetSlpCharcterFontInfo()
        {
            PrinterCommonProperties objCommonProp = this.m_objProperties;
            int iStationIndex = SLIP;

            switch(m_aobjStationSetting[iStationIndex].GetFontIndex())
            {
                /* Font type A */
                case FONTTYPE_FONTA:
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);
                    objCommonProp.SetStnLineHeight(9, iStationIndex);
                    break;

                /* Font type B */
                case FONTTYPE_FONTB:
                    objCommonProp.SetStnLineHeight(9, iStationIndex);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);
                    break;

                default:
                    break;
            }
            SetPrinterSetting(iStationIndex);
        }
        protected override void SetBarCodeList()
        {
            // For REC station
            int iStationIndex = REC;
            AddBarCodeList(iStationIndex, 101);
            AddBarCodeList(iStationIndex, 102);
            AddBarCodeList(iStationIndex, 103);
            AddBarCodeList(iStationIndex, 103);
            AddBarCodeList(iStationIndex, 104);
            AddBarCodeList(iStationIndex, 104);
            AddBarCodeList(iStationIndex, 120);
            AddBarCodeList(iStationIndex, 108);
            AddBarCodeList(iStationIndex, 106);
            AddBarCodeList(iStationIndex, 107);
            AddBarCodeList(iStationIndex, 109);
            AddBarCodeList(iStationIndex, 110);
            AddBarCodeList(iStationIndex, 123);
            AddBarCodeList(iStationIndex, 201);
            AddBarCodeList(iStationIndex, 204);
            AddBarCodeList(iStationIndex, 120);
            AddBarCodeList(iStationIndex, 131);
            AddBarCodeList(iStationIndex, 132);
            AddBarCodeList(iStationIndex, 133);
            AddBarCodeList(iStationIndex, 134);
            AddBarCodeList(iStationIndex, 506);
            AddBarCodeList(iStationIndex, 507);
            AddBarCodeList(iStationIndex, 508);
            AddBarCodeList(iStationIndex, 509);
            AddBarCodeList(iStationIndex, 510);
            AddBarCodeList(iStationIndex, 13172839);
            AddBarCodeList(iStationIndex, 13172840);
            AddBarCodeList(iStationIndex, 13172837);
            AddBarCodeList(iStationIndex, 13172838);
            AddBarCodeList(iStationIndex, 13172867);
            AddBarCodeList(iStationIndex, 13173242);
            AddBarCodeList(iStationIndex, 13173244);
            AddBarCodeList(iStationIndex, 13173245);
            AddBarCodeList(iStationIndex, 13172869);
            AddBarCodeList(iStationIndex, 13173243);
            AddBarCodeList(iStationIndex, 13172868);
            AddBarCodeList(iStationIndex, 13173246);
            AddBarCodeList(iStationIndex, 13172870);
            AddBarCodeList(iStationIndex, 13172856);
            AddBarCodeList(iStationIndex, 202);
            AddBarCodeList(iStationIndex, 501);
            AddBarCodeList(iStationIndex, 502);
            AddBarCodeList(iStationIndex, 503);
            AddBarCodeList(iStationIndex, 504);
            AddBarCodeList(iStationIndex, 505);

            // For SLIP station
            iStationIndex = SLIP;
            AddBarCodeList(iStationIndex, 101);
            AddBarCodeList(iStationIndex, 102);
            AddBarCodeList(iStationIndex, 103);
            AddBarCodeList(iStationIndex, 103);
            AddBarCodeList(iStationIndex, 104);
            AddBarCodeList(iStationIndex, 104);
            AddBarCodeList(iStationIndex, 108);
            AddBarCodeList(iStationIndex, 106);
            AddBarCodeList(iStationIndex, 107);
            AddBarCodeList(iStationIndex, 109);
            AddBarCodeList(iStationIndex, 110);
            AddBarCodeList(iStationIndex, 123);
            AddBarCodeList(iStationIndex, 120);
            AddBarCodeList(iStationIndex, 120);
            AddBarCodeList(iStationIndex, 131);
            AddBarCodeList(iStationIndex, 132);
            AddBarCodeList(iStationIndex, 506);
            AddBarCodeList(iStationIndex, 507);
        }

        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            ImageCommandStruct objStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

            if(objStruct != null)
            {
                if(iStationIndex == SLIP)
                {
                    //only one dot size
                    objStruct.SetHeightScale(1);
                    objStruct.SetWidthScale(1);
                    if(objStruct.GetCommandType() == 257)
                    {
                        //slip always used RAW_RE COMMAND for print to endorse area
                        objStruct.SetFunctionType(1);
                    }
                    else if(objStruct.GetCommandType() == 1)
                    {
                        objStruct.SetFunctionType(0);
                    }
                }
            }
            return objStruct;
        }

        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            bool isPrintSlip = (iRotateMode == Printer.PTR_RP_LEFT90 || iRotateMode == Printer.PTR_RP_RIGHT90);
            int icommandType = objCommandStruct.GetCommandType();

            if((icommandType & 32) == 32
                && (icommandType & 256) != 256)
            {
                if(!isPrintSlip && (m_iXmlPortType != 0))
                {
                    objDataStruct.SetAdjustingWithDMA(true);
                }
                //The print data for 1 line of IMAGE command (1D 76) becomes 512 bytes or less to fit in the download buffer. 
                else
                {
                    objCommandStruct.SetMaxCommandHeight((512 / objDataStruct.GetColor().Length));
                }
            }
        }

        /// <summary>
        /// Special processing image download in NV
        /// </summary>
        /// <param name="iBitmapNumber">Bitmap number</param>
        /// <param name="iStationIndex">Station index</param>
        /// <param name="strFileName">File name</param>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iAlignment">Alignment</param>
        /// <param name="objImageCommandStruct">Image command structure</param>
        /// <returns>
        /// TRUE
        /// FALSE
        /// </returns>
        protected override bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, ImageCommandStruct objImageCommandStruct)
        {
            bool bRet = base.SetNVRAMDownloadImage(iBitmapNumber, iStationIndex, strFileName, iWidth, iAlignment, objImageCommandStruct);

            //color print should be only once in page.
            if(bRet && iStationIndex == SLIP)
            {
                try
                {
                    byte[] bitimagecommand
                        = m_aobjSetBitmap[iStationIndex].GetSidewayPrintImageStruct(iBitmapNumber, Printer.PTR_RP_RIGHT90).GetPrintingCommand();
                    if(bitimagecommand != null && bitimagecommand.Length > 2)
                    {
                        bitimagecommand[bitimagecommand.Length - 2] = 2;
                    }
                }
                catch(Exception)
                {
                    // Not returning an exception.
                }
            }

            return bRet;
        }

        protected override void InitializeStatistics()
        {
            base.InitializeStatistics();
            if(m_bXmlSupportStats && (m_objPrinterInit.GetSlipFunction() & 2) != 0)
            {
                UpdateStatsProperties();
            }
        }

        public override void NotifyInitComplete(PrinterInitializeEvent objEvent)
        {
            base.NotifyInitComplete(objEvent);
            if(m_bXmlSupportStats && (m_objPrinterInit.GetSlipFunction() & 2) != 0)
            {
                UpdateStatsProperties();
            }
        }

        /// <summary>
        /// Sending method of the command of horizontal direction transmission/stamp tilt
        /// </summary>
        /// <param name="iChangeSide">SationState(sideways / stamp)</param>
        protected virtual void SendChangeSideCommand(int iChangeSide)
        {
            //Check exception storage instance
            PosControlException exResult = null;
            //For H2000, when slip which is different from the original settings is sent first, it becomes Error state
            //H2004:Cover is Open  or Paper Is Empty
            //H2008:Printer Is Used
            //In UDD, H2004 and H2008 are treated as a recoverable error state (retry) during paper output.

            /* Calculation of roll back command. */
            int iRollbackSlipSide = 1;
            if(iChangeSide != 2)
            {
                iRollbackSlipSide = 2;
            }
            bool bSendChangeSide = false;
            byte[] abySlipSide = m_aobjCommandSetter[SLIP].GetCommandSlipSide(iChangeSide);
            byte[] abySlipTOF = m_aobjCommandSetter[SLIP].GetCommandSlipTOF();

            /* check slip remain. */
            if(exResult == null)
            {
                try
                {
                    CheckSlipPosition(iChangeSide);
                }
                catch(PosControlException Description)
                {
                    exResult = Description;
                }
            }

            /* wait for slip to eliminate H2004/H2008 error. */
            if(exResult == null)
            {
                long waittime;

                waittime = DateTime.Now.Ticks / 10000 + m_objPortInitStruct.GetQueuingOfflineTimeout();

                do
                {
                    try
                    {
                        /* printer status confirm. */
                        exResult = null;
                        m_objConfirmState.ConfirmOffline();
                        break; /* normal state. */
                    }
                    catch(PrinterStateException Description)
                    {
                        // Convert into the exception of UPOS (distinguish non-recoverable state and resumable state)
                        exResult = m_objUPOSExceptionCreator.CreatePosControlException(Description, false);

                        if(Description.GetErrorCode() != ERROR_RESUMABLE_STATE)
                        {
                            throw exResult; //exception when unrecoverable state or timeout
                        }
                    }

                    /* recoverable state. */
                    //Monitoring interval (25 ms)
                    try
                    {
                        System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(25));
                    }
                    catch(Exception)
                    {
                        // Not returning an exception.
                    }

                }while(DateTime.Now.Ticks / 10000 < waittime);
                /* wait for confirm time. */

                //Update the state
                try
                {
                    m_objConfirmState.SetSlipSelect(1116);
                }
                catch(Exception e)
                {
                    if(e.Message.Equals("An Error occured while transmitting data"))
                    {
                        throw new PosControlException(e.Message, ErrorCode.Failure, e);
                    }
                    throw new PosControlException(e.Message, ERRORCODE_FAILURE, e);
                }

                /* send command. */
                try
                {
                    ByteArray objData = new ByteArray();
                    objData.Append(abySlipSide);
                    objData.Append(abySlipTOF);
                    SendOutputCommand(objData.GetBytes(), 1, true, true, -1, true);

                    //Set the state which sets slip state intentionally
                    bSendChangeSide = true;
                }
                catch(PosControlException e)
                {
                    exResult = e;
                }
            }

            /* If it failed to send Method it will go back the state. */
            if(exResult != null)
            {
                /* roll back command at failure. */
                if(bSendChangeSide)
                {
                    try
                    {
                        byte[] data = m_aobjCommandSetter[SLIP].GetCommandSlipSide(iRollbackSlipSide);
                        SendOutputCommand(data, 1, true, true, -1, true);
                    }
                    catch(PosControlException PosCtrlEx)
                    {
                        exResult = PosCtrlEx;
                    }
                }

                //Change error state if it is state which cancellable
                try
                {
                    if(m_objConfirmState.GetPrinterPropStruct().GetPaperState(SLIP) == 2)
                    {
                        CancelErrorCondition();
                    }
                }
                catch(IllegalParameterException)
                {
                    // Not returning an exception.
                }

                throw exResult;
            }
        }

        protected virtual void CheckSlipPosition(int iChangeSide)
        {
            //Form of OFFSET remaining amount confirmation
            ByteArray objData = new ByteArray();
            objData.Append(m_aobjCommandSetter[SLIP].GetCommandSlipRemain());
            object objWait = new object();
            m_abyResponseData = null;
            //Transmission of command data
            SendOutputCommand(objData.GetBytes(), 1, true, true);

            //Printer response wait (up to the transmit timeout), acquire the state
            long waittime = DateTime.Now.Ticks / 10000 + m_lXmlTransmitTimeout;
            lock(objWait)
            {
                while(m_abyResponseData == null && DateTime.Now.Ticks / 10000 < waittime)
                {
                    try
                    {
                        m_objConfirmState.ConfirmCondition(1);
                    }
                    catch(PrinterStateException Description)
                    {
                        //The exceptions other than resumption get out, and it continues if the control wait is resumption.
                        if(Description.GetErrorCode() != ERROR_RESUMABLE_STATE)
                        {
                            //Exception change propagate from UPOS
                            throw m_objUPOSExceptionCreator.CreatePosControlException(Description, false);
                        }
                    }
                    catch(IllegalParameterException Description)
                    {
                        //Never occurs.
                        throw new PosControlException(Description.Message, ERRORCODE_FAILURE, 0, Description);
                    }
                    //Response wait (50 ms)
                    try
                    {
                        System.Threading.Monitor.Wait(objWait, TimeSpan.FromMilliseconds(50));
                    }
                    catch(ThreadInterruptedException)
                    {
                        // Not returning an exception.
                    }
                }
            } //lock(Obj) End

            //Confirmation of no response and illegal response (when response is less than 4 byte)
            if(m_abyResponseData == null || m_abyResponseData.Length < 4)
            {
                throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, EXT_ILLEGAL_RESPONSE);
            }

            //Confirmation of illegal response
            if((m_abyResponseData[1] & 0x2b) != 0x2b)
            {
                throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, EXT_ILLEGAL_RESPONSE);
            }

            int iRemainCount = 0;
            for(int i = 2; i < (m_abyResponseData.Length - 1); i++)
            {
                int iData = m_abyResponseData[i] & 0xff;
                if(iData >= 0x30 && iData <= 0x39)
                {
                    iRemainCount = (iRemainCount * 10) + (iData - 0x30);
                }
                else
                {
                    throw new PosControlException("The response from the printer is illegal.", ErrorCode.Failure, EXT_ILLEGAL_RESPONSE);
                }
            }

            //Information confirmation when normal
            switch(iChangeSide)
            {
                /* Tilt */
                case 1://change sideways
                    int iPaperEndPosition = 0;
                    if(iRemainCount == iPaperEndPosition)
                    {
                        //Error when the original state
                        throw new PosControlException("The slip cannot be rewound under the current state.", ErrorCode.Illegal, EXT_ILLEGAL_STATE);
                    }
                    else if(iRemainCount <= 71)
                    {
                        //An error in the feed operation enabled position
                        throw new PosControlException("The slip cannot be rewound under the current state.", ErrorCode.Illegal, EXT_ILLEGAL_STATE);
                    }
                    break;

                /* Stamp */
                case 2://change stamp
                    if(iRemainCount <= 71)
                    {
                        //An error in the feed operation enabled position
                        throw new PosControlException("The slip cannot be rewound under the current state.", ErrorCode.Illegal, EXT_ILLEGAL_STATE);
                    }
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// In order to respond to the class unnecessary of PrinterCommand, respond with lump and execute printing the restoration.
        /// </summary>
        /// <param name="iState">Response kind</param>
        /// <param name="abyResponse">Received data</param>
        protected override void ConvertGSResponse(int iState, byte[] abyResponse)
        {
            switch(iState)
            {
                /* Characteristic open state */
                case 43:
                    //Sieving response storing
                    m_abyResponseData = abyResponse;

                    //Confirmation of ine from open state
                    int iNotReportLine = 0;
                    for(int i = 2; i < (m_abyResponseData.Length - 1); i++)
                    {
                        int iData = m_abyResponseData[i] & 0xff;
                        if(iData >= 0x30 && iData <= 0x39)
                        {
                            iNotReportLine = (iNotReportLine * 10) + (iData - 0x30);
                        }
                    }

                    //Hold command transmission when paper end printing stop
                    // (main body feed standby sent as a disappearance is different for the B model)
                    if(m_bNoPaper && (iNotReportLine == 0))
                    {
                        //Cancel the print stop
                        CancelErrorCondition();
                    }
                    //Printer's paper end disappearance state open tag release
                    m_bNoPaper = false;
                    break;

                /* OFFSET form extraction (stamp) confirmation */
                case 78:
                    //When the command transmission was held
                    if(m_bCancelSlip)
                    {
                        //Cancel the state which waits for the next Form Feeding
                        CancelErrorCondition();
                        //Printer's paper end disappearance state open tag release
                        m_bCancelSlip = false;
                    }
                    break;

                default:
                    // Output to [Message queue for event message (expectation)] on other response receiving
                    base.ConvertGSResponse(iState, abyResponse);
                    break;
            }
        }

        /// <summary>
        /// DeviceEnabled methods
        /// </summary>
        /// <exception cref="PosControlException">In the case of the device specified by DeviceEnabled, does not exist in port</exception>
        protected override void EnableDevice()
        {
            string strUposVersion = core.v1_14_0001T1.CommonProperties.GetUposVersion();
            if(!this.m_bStatusUpdateDone)
            {
                int iMask = StatusNotifyConst.PTR_SN_COVER | StatusNotifyConst.PTR_SN_RECEIPT | StatusNotifyConst.PTR_SN_JOURNAL;
                //power status notice
                if(HTypes.PWR_REPORT_ENABLED == this.m_objProperties.GetPowerNotify())
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_POWER;
                }
                //carridge sensor status notice
                if(HTypes.CARTRIDGE_NOTIFY_ENABLE == this.m_objProperties.GetCartridgeNotify())
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_CARTRIDGE;
                }
                //In the case of existing cutter, it is SN_Cutter address
                if((m_objPrinterInit.GetOtherFunction() & HTypes.F_OTHER_SUPPORT_CUTTER) == HTypes.F_OTHER_SUPPORT_CUTTER)
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_CUTTER;
                }
                if(GetCapPresent(SLIP))
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_SLIP;
                }
                if((m_objPrinterInit.GetSlipFunction() & HTypes.F_SLIP_VALIDATION) == HTypes.F_SLIP_VALIDATION)
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_VALIDATION;
                }
                if((m_objPrinterInit.GetSlipFunction() & HTypes.F_SLIP_STAMP) == HTypes.F_SLIP_STAMP)
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_STAMP;
                }
                if((m_objPrinterInit.GetSlipFunction() & HTypes.F_SLIP_REINSERTION) == HTypes.F_SLIP_REINSERTION)
                {
                    iMask = iMask | StatusNotifyConst.PTR_SN_REINSERTION;
                }

                try
                {
                    m_objConfirmState.AddStateListener(new UpdateState(UpdateState), iMask, true);
                }
                catch(IllegalParameterException Description)
                {
                    throw new PosControlException(Description.Message, ErrorCode.Failure, HTypes.CMD_FAILURE, Description);
                }
                // not to diplicate listener, call this method after AddListener method. by design
                FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());
                m_objConfirmState.NotifyStatusUpdate(new UpdateState(UpdateState));
                this.m_bInitNotifyStatusUpdate = true;
            }

            if(strUposVersion.Equals(Define.UPOS_VERSION_1_5_SHORT))
            {
                this.m_objAsyncThread.ResumeThread();

                if(!m_bInitialized)
                {
                    UpdateProperties();
                    UpdateUsingCommand();
                    InitializeImageSetting();
                    InitializeBarCodeSetting();
                    InitializeStatistics();
                }

            }
            else if(strUposVersion.Equals(Define.UPOS_VERSION_NORMAL))
            {

                this.m_objAsyncThread.ResumeThread();
            }
        }

        /// <summary>
        /// Printing of the bitmap
        /// </summary>
        /// <param name="station">PrintStation parameter</param>
        /// <param name="fileName">File name</param>
        /// <param name="width">Bitmap width</param>
        /// <param name="alignment">Bitmap alignment</param>
        protected override void PrintBitmap(Microsoft.PointOfService.PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock(this)
            {
                int iStation = (int)station;
                string strFileName = fileName;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                // 1. The check of the open state
                CheckOpenClaimEnable();
                int iSlipSelection = m_objPrinterSetting.GetSlipSelection();
                if(iStation != (int)Microsoft.PointOfService.PrinterStation.Slip
                    || iSlipSelection != SLIP_SIDEWAYS)
                {
                    base.PrintBitmap(station, fileName, width, alignment);
                    return;
                }

                //changed to int from station index and DG448 by design
                int iStationIndex = GetStationIndex(iStation);
                //are custom Station parameter confirmed
                iStation = iSlipSelection;
                if(iStation == (int)Microsoft.PointOfService.PrinterStation.Journal)
                {
                    throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }

                //The check of having own commands via CommonProperties
                if(!GetCapBitmap(iStationIndex))
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }
                //Check if current station supports graphics in PAGEMODE
                if(m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode() && !CheckPageModePrintBitmap(iStationIndex))
                {
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }

                //2 File Name check
                if(strFileName == null || strFileName.Length == 0)
                {	//null check
                    throw new PosControlException("The file type is different.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }

                // 3.Bitmap arguments check
                int iBitmapWidth = iWidth;
                int iBitmapAlignment = iAlignment;
                CheckBitmapParameter(iStationIndex, iBitmapWidth, iBitmapAlignment, false);

                //4.Conversion of the value make to [dot]
                int iMapMode = this.m_objProperties.GetMapMode();
                int iOneDotWidth = this.m_objCapStruct.GetPrintDpiX(iStation);
                if(m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotate90() && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                {
                    iOneDotWidth = this.m_objCapStruct.GetPrintDpiY(iStationIndex);
                }
                //Support to pagemode commands for H1_Thermalprinter driver
                bool bInPageMode = false;
                if(m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    bInPageMode = true;
                    int Direction = m_objProperties.GetPageModePrintDirection(iStationIndex);
                    if(Direction == 4 || Direction == 2)
                    {
                        iOneDotWidth = this.m_objCapStruct.GetPrintDpiY(iStationIndex);
                    }
                }
                if(iMapMode != Printer.MT_DOTS)
                {
                    if(iWidth > 0)
                    {
                        iBitmapWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, iOneDotWidth);
                    }
                    if(iAlignment > 0)
                    {
                        iBitmapAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, iOneDotWidth);
                    }
                }
                if(iMapMode != Printer.MT_DOTS && iBitmapWidth > 0)
                {
                    //when width is not effective (negative)
                    iBitmapWidth = UnitConversion.ConvertMapToDot(iWidth, iMapMode, this.m_objCapStruct.GetPrintDpiX(iStationIndex));
                }
                //Support to pagemode commands for H1_Thermalprinter driver
                if(bInPageMode)
                {
                    ExecutePageModePrintFileBitmap(iStationIndex, strFileName, iBitmapWidth, iBitmapAlignment);
                    return;
                }

                int iCurrentRotateMode = Printer.PTR_RP_NORMAL;
                bool bSidewaysStation = false;		//whether print horizontal direction
                bool bTransactionPrint = false;		//whether output the data by transaction processing

                //Left/right tilt printing specified
                if(m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBitmap())
                {
                    iCurrentRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
                    if(m_aobjRotatePrint[iStationIndex].IsRotate90())
                    {
                        bSidewaysStation = true;
                    }
                }
                //Check the current print direction
                iCurrentRotateMode = CheckRotatePrint(iStationIndex, iCurrentRotateMode, false, true, false);
                // In transaction mode, it starts rotation immediately (transaction mode which the rotation printing execution is immediately).
                if(!bSidewaysStation && m_aobjTransactionPrint[iStationIndex] != null)
                {
                    bTransactionPrint = true;
                }

                //Analysis implementing instances creation of the image (it uses as private because an instance variable is only used)
                BasePrintBitmap objPrinterBitmap = new ImageControlFactory().CreatePrintBitmap(this.m_objXMLDeviceInfo);

                //7. Image command acquisition
                byte[] abyData = GetPrintBitmapCommand(iStationIndex, ImageDataType.FileName, strFileName, null
                                      , 0, iBitmapWidth, iBitmapAlignment, objPrinterBitmap, iCurrentRotateMode);

                // Normal bit image printing
                // Output of a bit image
                if(bSidewaysStation)
                {
                    // Sideways print
                    PrintSidewayBitmap(iStationIndex, objPrinterBitmap, iCurrentRotateMode);
                }
                else
                {
                    try
                    {
                        PrintNormalBitmap(iStationIndex, abyData, iCurrentRotateMode, bTransactionPrint);
                        //Rotation processing is executed immediately at the transaction processing state.
                        if(!bTransactionPrint)
                        {
                            SetPrintedData(m_objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(m_objPrintStruct);
                        }
                    }
                    catch(PosControlException Description)
                    {
                        throw Description;
                    }
                    finally
                    {
                        m_objPrintStruct = null;
                    }
                }
            } //lock(this) end
        }

        /// <summary>
        /// Acquire the bit image printing command.
        /// </summary>
        /// <param name="iStationIndex">Station index</param>
        /// <param name="eImageDataType">Classification of image data acquisition</param>
        /// <param name="strFileName">File name</param>
        /// <param name="objBitmap">Bitmap</param>
        /// <param name="type">Print Bitmap Type</param>
        /// <param name="iWidth">Bitmap width</param>
        /// <param name="iAlignment">Bitmap alignment</param>
        /// <param name="objPrintBitmap">Instances of Image Analysis class</param>
        /// <param name="iRotateMode">Specifying RotateMode</param>
        /// <returns>Bit image printing command</returns>
        protected override byte[] GetPrintBitmapCommand(int iStationIndex, core.v1_12_0002.pntr.CommonPrinterService.ImageDataType eImageDataType,
                                                             string strFileName, Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth,
                                                             int iAlignment, BasePrintBitmap objPrintBitmap, int iRotateMode)
        {
            // Check current station selected
            int iStationSelected = m_objPrinterSetting.GetSlipSelection();

            // Treat normally when not landscape printing
            if(iStationIndex != SLIP || iStationSelected != SLIP_NOT_SELECTED)
            {
                return base.GetPrintBitmapCommand(iStationIndex, eImageDataType, strFileName, objBitmap, type, iWidth, iAlignment, objPrintBitmap, iRotateMode);
            }

            //When lateral printing
            byte[] abyData = null;
            try
            {
                //Acquire printing bit image
                //acquisition escape instruction setting
                m_objImageCommandControl.SetStationIndex(iStationIndex);
                //There is no bit image enrollment.
                m_objImageCommandControl.SetSetBitmap(false);

                //Quality of the print rastar one only has effect.
                if(m_bXMLHighQualityImagePrint)
                {
                    m_objImageCommandControl.SetLetterQuality(m_bXMLHighQualityImagePrint);
                }
                else
                {
                    m_objImageCommandControl.SetLetterQuality(GetLetterQuality(iStationIndex));
                }

                // Output when model is exception model
                ImageCommandStruct objCommandStruct = GetImageCommandStruct(iStationIndex, iRotateMode, -1);
                ImageDataStruct objDataStruct = GetImageDataStruct(iStationIndex, iRotateMode);
                AdjustImageStruct(iStationIndex, iRotateMode, objCommandStruct, objDataStruct);

                // In th case of rastar mode, the pixels between dot, dot is set.
                if(objCommandStruct.GetCommandType() == 1)
                {
                    int iVertDpi = 127;
                    if(this.m_bEndorseFont)
                    {
                        iVertDpi = this.m_objCapStruct.GetPrintDpiX(iStationSelected);
                    }
                    objDataStruct.SetDPIRatio(72f / iVertDpi);
                    objDataStruct.SetMaxPaperWidth(GetLineWidth(iStationIndex, false));
                }

                //Acquisition of the bit image printing command by the class inspected from the acquisition TYPE command
                if((strFileName != null) && !strFileName.Equals("") && (objBitmap == null))
                {
                    //File designation argument
                    abyData = objPrintBitmap.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, objDataStruct, objCommandStruct);
                }
                else
                {
                    //Data designation argument
                    abyData = objPrintBitmap.GetMemoryBitmapImageCommand(objBitmap, type, iWidth, iAlignment, iRotateMode, objDataStruct, objCommandStruct);
                }

                //Setting of printing size (character count)
                m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                m_objPrintStruct.SetCharPrintedCount(iWidth,
                                                    objDataStruct.GetOrgImageHeight(),
                                                    objDataStruct.GetOrgImageWidth(),
                                                    m_objCapStruct.GetDefaultCharHeight(iStationSelected),
                                                    m_objCapStruct.GetDefaultCharWidth(iStationSelected)
                                                     );
            }
            catch(PrinterImageException Description)
            {
                // Exception is generated with classification.
                throw new PosControlException(Description.Message, (ErrorCode)Description.GetErrorCode(), Description.GetErrorCodeExtended(), Description);
            }
            catch(IllegalParameterException Description)
            {
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
            }
            catch(Exception Description)
            {
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
            }
            //Buffer clearing of image data
            finally
            {
                objPrintBitmap.ClearImageData();
            }

            return abyData;
        }

        /// <summary>
        /// Creation instance of the output class (actually adding the processing)
        /// </summary>
        protected override void CreateOutputInstance()
        {
            try
            {
                if(m_objAsyncThread == null)
                {
                    //Generation of instances for the output being different for every process in port
                    //You get properties of this service object from the argument in order to get information which is needed by creating instance.
                    this.m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);
                    
                    if(m_objOutputToPrinter == null)
                    {
                        throw new PosControlException("Could not create an instance.", ERRORCODE_FAILURE);
                    }
                    m_objOutputToPrinter.SetSupportedBufferClear((m_objPrinterInit.GetOtherFunction() & 0x4000) == 0x4000);
                    this.m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);
                    this.m_objOutputToPrinter.SetCreateExceptionClass(this.m_objUPOSExceptionCreator);

                    this.m_objDataQueue = new AsyncDataQueue();
                    if(m_objDataQueue == null)
                    {
                        throw new PosControlException("Could not create an instance.", ERRORCODE_FAILURE);
                    }
                    m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);
                    this.m_objAsyncThread = (AsyncThread)CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
                    if(m_objAsyncThread == null)
                    {
                        throw new PosControlException("Could not create an instance.", ERRORCODE_FAILURE);
                    }
                    this.m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
                    this.m_objAsyncThread.Start();
                    this.m_objAsyncThread.SuspendThread();
                }
            }
            catch(Exception Description)
            {
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
            }
        }

        /// <summary>
        /// Process the common processing operation of each method
        /// </summary>
        /// <param name="command">Method-specific command</param>
        /// <param name="data">Reception storing (second) parameter</param>
        /// <param name="obj">Reception storing (third) parameter</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock(this)
            {
                int iCommand = command;
                int[] aiData = new int[] { data };

                //1. open state check
                CheckOpenClaimEnable();
                if(aiData == null)
                {
                    throw new PosControlException(PARAMETER_ILLEGAL_DATA, ErrorCode.Illegal, HTypes.CMD_NU_DATA);
                }
                if(obj == null)
                {
                    throw new PosControlException(PARAMETER_ILLEGAL_DIRECTIO, ErrorCode.Illegal, HTypes.CMD_NU_OBJECT);
                }

                // Process of each common instruction
                switch(iCommand)
                {
                    /* HardReset(121) */
                    case HTypes.DIO_CMD_HARDRESET:
                        ExecuteHardwareReset();
                        break;

                    case HTypes.DIO_CMD_STAMP:
                        PrintFranking();
                        break;

                    default:
                        base.DirectIO(iCommand, ref data, ref obj);
                        break;
                }
            }
        }

        /// <summary>
        /// Calculate a maximum number of rows in the page.
        /// </summary>
        protected virtual void UpdateSlpMaxLines()
        {
            int iLineSpacing = m_objProperties.GetStnLineSpacing(SLIP);
            int iCharHeight = m_aobjStationSetting[SLIP].GetCurrentCharHeight();
            int iMaxLines = 0;
            if(iLineSpacing != 0)
            {
                iMaxLines = (m_iSlpMaxLines - iCharHeight) / iLineSpacing + 1;
            }
            m_objProperties.SetSlpMaxLines(iMaxLines);
        }

        /// <summary>
        /// Hard reset processing
        /// </summary>
        protected virtual void ExecuteHardwareReset()
        {
            //1. The check of the open state
            CheckOpenClaimEnable();
            //Hardware reset is supported only for the specific port types
            if(m_iXmlPortType == 3 || m_iXmlPortType == 5 || m_iXmlPortType == 2)
            {
                //2. Hard reset
                try
                {
                    m_objPort.ResetPort();
                }
                catch(CommControlException Description)
                {
                    //Exception change propagate from UPOS
                    throw m_objUPOSExceptionCreator.CreatePosControlException(Description);
                }
            }
            else
            {
                //In the method when it has not the function, error is generated.
                throw new PosControlException("Function is not supported.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
            }
        }

        /// <summary>
        /// Processing at the time of the SelectPageMode execution
        /// </summary>
        /// <param name="aiData">Array of integers parameter</param>
        protected virtual void ExecuteSelectPageMode(int[] aiData)
        {
            // 1. Check on arguments.
            if(aiData == null || aiData.Length != 1)
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
            }
            int iDensitySetting = aiData[0];
            if(iDensitySetting != 0
                && iDensitySetting != 1)
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
            }
            PrinterCommonProperties objProperty = m_objProperties;
            int iStation = objProperty.GetPageModeStation();
            if(iStation == 0)
            {
                throw new PosControlException("Invalid value is set to the PageModeStation property.", ErrorCode.Illegal, EXT_ILLEGAL_STATE);
            }
            int iStationIndex = GetStationIndex(iStation);
            if(iStationIndex == SLIP)
            {
                iStationIndex = objProperty.GetSlipSelection();
            }
            if(iStationIndex != SLIP)
            {
                throw new PosControlException("Station that was specified with the PageModeStation property is not supporting this function.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
            }
            if(m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
            {
                throw new PosControlException("Under pagemode printing.", ErrorCode.Illegal, EXT_ILLEGAL_STATE);
            }

            // 2. When you've already been set up with the same value, do nothing.
            if(iDensitySetting == m_iSlpCurrentSelectPageMode)
            {
                return;
            }

            // 3. X/Y ratio acquisition Mode.
            m_iSlpCurrentSelectPageMode = iDensitySetting;

            // 4. Acquisition of the setting value by the X/Y ratio Mode.
            objProperty.SetPageModeArea(m_aobjSlpPageModeArea[m_iSlpCurrentSelectPageMode],
                                              iStationIndex);
            objProperty.SetPageModePrintDirection(1,
                                              iStationIndex);
            Rectangle rectPrintArea = new Rectangle(0, 0, 0, 0);
            objProperty.SetPageModePrintArea(rectPrintArea, iStationIndex);
            objProperty.SetPageModeHorizontalPosition(0,
                                              iStationIndex);
            objProperty.SetPageModeVerticalPosition(0,
                                              iStationIndex);
        }

        /// <summary>
        /// Existence of pagemode function is confirmed, and after that, it makes the assumption about PageMode processing execution.
        /// </summary>
        /// <param name="iStationIndex">Station index</param>
        protected override void InitializePageModeStation(int iStationIndex)
        {
            PrinterCommonProperties objProp = m_objProperties;
            if(objProp.GetCapStnPageMode(iStationIndex))
            {
                BasePageMode objPageMode = null;
                objPageMode = CreatePageModeInstance(
                                  m_astrXmlPageModeClass[iStationIndex],
                                  m_astrXmlPageModeClassAssem[iStationIndex]);
                try
                {
                    objPageMode.InitializePageModeInstance(iStationIndex, objProp);
                    objPageMode.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                    objPageMode.SetDeviceCapability(m_objCapStruct);
                    objPageMode.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
                    //for ESC/POS(1.14) support. currently it support only for GCP11 and GSD11.by design
                    if(objPageMode is UnicodePageModeManager)
                    {
                        ((UnicodePageModeManager)objPageMode).SetDeviceInfoFileName(GetDeviceInfoFileName());
                        ((UnicodePageModeManager)objPageMode).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                    }
                    try
                    {
                        objPageMode.SetPrinterService(this);
                    }
                    catch(IllegalParameterException)
                    {
                        // Not returning an exception.
                    }
                    if(iStationIndex == SLIP)
                    {
                        objPageMode.SetEmphasis(m_iSlipEmphasis);
                    }
                }
                catch(IllegalParameterException e)
                {
                    throw new PosControlException(e.Message, ERRORCODE_FAILURE, e);
                }

                //Set in data table of print instances
                m_aobjPageMode[iStationIndex] = objPageMode;
            }

            if(iStationIndex == SLIP)
            {
                try
                {
                    m_aobjPageMode[iStationIndex].SetDensity(m_iSlpCurrentSelectPageMode);
                }
                catch(PrinterCommandException e)
                {
                    throw new PosControlException(e.Message, ERRORCODE_FAILURE, e);
                }
            }
        }

        protected override void SetBitmap(int bitmapNumber, Microsoft.PointOfService.PrinterStation station, string fileName, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            lock(this)
            {
                Microsoft.PointOfService.PrinterStation iStation = station;
                //1. Check the open state
                CheckOpenClaimEnable();
                if(iStation == Microsoft.PointOfService.PrinterStation.Slip)
                {
                    throw new PosControlException("Function is not supported.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                }

                base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
            }//lock(this) end
        }

        /// <summary>
        /// Response processing from the printer
        /// </summary>
        /// <param name="objEvent">Response from printer information</param>
        public override void NotifyPrinterResponse(PrinterResponseEvent objEvent)
        {
            if(objEvent == null || !this.DeviceEnabled)
            {
                return;
            }

            //In the case of printer response (automatic transmission response)
            if(objEvent.GetResponseType() == 1)
            {
                //Printer's paper end disappearance temporary storage control flag is ON.
                if(m_bNoPaper)
                {
                    //The response in cover closing is received.
                    if((objEvent.GetResponseInt() & m_objPrinterInit.GetPrinterStateCapStruct().GetASB_PrintableSlip()) != 0)
                    {
                        //Cover closing confirmation flag release
                        m_bNoPaper = false;
                        //Stamp ready cancel waiting flag ON 
                        //(paper is wound back since roll printing stop processing execution time)
                        m_bCancelSlip = true;
                        //Other existing processing is executed.(response reception processing)
                        base.NotifyPrinterResponse(objEvent);
                        return;
                    }
                    else
                    {
                        //Confirmation
                        try
                        {
                            m_objConfirmState.ConfirmOffline();
                            //Is it state which reinsert?(Disappearance position/disappearance)
                            int iStationIndex = SLIP;
                            byte[] data = m_aobjCommandSetter[iStationIndex].GetCommandSlipRemain();
                            m_abyResponseData = null;
                            SendOutputCommand(data, 0, true, true);
                        }
                        //Open the end when paper end printing is stopped and recovered normally
                        catch(PrinterStateException)
                        {
                            m_bNoPaper = false;
                            return;
                        }
                        catch(PosControlException)
                        {
                            // Not returning an exception.
                        }
                    }
                }
                //Other existing processing is executed.(response reception processing)
                base.NotifyPrinterResponse(objEvent);
            }
            else
            {
                //Other existing processing is executed.(response reception processing)
                base.NotifyPrinterResponse(objEvent);
            }
        }

        /// <summary>
        /// Cause the update of each state to occur automatically.
        /// </summary>
        /// <param name="iState">Ocurreed state</param>
        protected override void UpdateSpecifics(int iState)
        {
            switch(iState)
            {
                /* Gate open */
                case 5:
                    //When a slip is sent and stopped, wind up later at release.
                    try
                    {
                        m_objConfirmState.SetSlipSelect(1114);
                        //Set Landscape property when cover is Opened
                        m_objProperties.SetSlpPrintSide(0);
                        m_bCancelSlip = true;
                    }
                    catch(Exception)
                    {
                        // Not returning an exception.
                    }
                    break;

                /* Of a slip presence state */
                case 4:
                    m_bNoPaper = true;
                    break;

                default:
                    base.UpdateSpecifics(iState);
                    break;
            }
        }

        /// <summary>
        /// Setting of character quality (the QualityMode property for the station specified by the argument is changed).
        /// </summary>
        /// <param name="iStationIndex">Station Index</param>
        /// <param name="bLetterQuality">LetterQuality parameter</param>
        protected override void SetLetterQuality(int iStationIndex, bool bLetterQuality)
        {
            // First of all, set the value into the common property.
            m_objProperties.SetStnLetterQuality(bLetterQuality, iStationIndex);
            if(iStationIndex == EXTRA || iStationIndex == SLIPSIDE_EXTRA)
            {
                m_objPrinterSetting.SetStation(SLIP);
            }
            else
            {
                m_objPrinterSetting.SetStation(iStationIndex);
            }

            int iFont = FONTTYPE_FONTA;
            if(bLetterQuality)
            {
                iFont = FONTTYPE_FONTB;
            }
            m_objPrinterSetting.SetLetterQuality(iFont);
        }

        /// <summary>
        /// The acquisition method of an instance from the class of the output character string creation which an service object inherits
        /// </summary>
        /// <param name="iStationIndex">Index of target station</param>
        /// <param name="objCommandSetter">BaseCommandSetter instance</param>
        /// <returns>Instance which has inherited BaseCommandCreator</returns>
        public virtual BaseCommandCreator GetCommandCreator(int iStationIndex, BaseCommandSetter objCommandSetter)
        {
            //If there is an instance, it is acquired by a normal method.
            if(m_aobjCommandSetter[iStationIndex] != null)
            {
                return GetCommandCreator(iStationIndex);
            }

            //Do not change with the state of m_objCapStruct and DeviceCapabilityStruct.
            DeviceCapabilityStruct objCapStruct = this.m_objCapStruct;
            this.m_objCapStruct = new DeviceCapabilityStruct();

            //Assumed to call instance because there is no instance.
            m_aobjCommandSetter[iStationIndex] = objCommandSetter;
            try
            {
                InitializeRecUsingCommand();
            }
            catch(PosControlException)
            {
                // Not returning an exception.
            }

            //Erase the pointer to the instance.
            m_aobjCommandSetter[iStationIndex] = null;

            //Duplicate the original m_objCapStruct storage
            this.m_objCapStruct = objCapStruct;

            return objCommandSetter;
        }

        protected override void PrintMemoryBitmap(Microsoft.PointOfService.PrinterStation station, byte[] data, Opos.PointOfService.PrintBitmapType type, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            base.PrintMemoryBitmap(station, data, type, width, alignment);
        }

        public override void PrintNormal(Microsoft.PointOfService.PrinterStation station, string strData)
        {
            lock(this)
            {
                base.PrintNormal(station, strData);
            }
        }

        public override void PrintImmediate(Microsoft.PointOfService.PrinterStation station, string strData)
        {
            lock(this)
            {
                base.PrintImmediate(station, strData);
            }
        }

        public override void PrintTwoNormal(Microsoft.PointOfService.PrinterStation station, string strData1, string strData2)
        {
            lock(this)
            {
                base.PrintTwoNormal(station, strData1, strData2);
            }
        }

        public override void RotatePrint(Microsoft.PointOfService.PrinterStation station, Microsoft.PointOfService.PrintRotation rotation)
        {
            lock(this)
            {
                base.RotatePrint(station, rotation);
            }
        }

        public override void TransactionPrint(Microsoft.PointOfService.PrinterStation station, Microsoft.PointOfService.PrinterTransactionControl control)
        {
            lock(this)
            {
                base.TransactionPrint(station, control);
            }
        }

        public override void PageModePrint(Microsoft.PointOfService.PageModePrintControl objControl)
        {
            base.PageModePrint(objControl);
        }

        protected override void RetrieveStatistics(ref string statistics)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                base.RetrieveStatistics(ref statistics);
            }
        }

        protected override void ResetStatistics(string strStatisticsBuffer)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                base.ResetStatistics(strStatisticsBuffer);
            }
        }

        protected override void UpdateStatistics(string strStatisticsBuffer)
        {
            lock(this)
            {
                CheckOpenClaimEnable();
                base.UpdateStatistics(strStatisticsBuffer);
            }
        }

        protected override void PrintNormalBarCode(int iStationIndex, byte[] abyData, int iRotateMode, bool bTransaction)
        {
            BasePrinterSetting objStartSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            objStartSetting.SetRotationMode(iRotateMode);
            objStartSetting.SetBuffer(true);

            BasePrinterSetting objEndSetting = (BasePrinterSetting)objStartSetting.Clone();
            objEndSetting.SetBuffer(false);

            //Data sending
            if(!bTransaction)
            {
                OutputDataStruct objOutData = new OutputDataStruct();
                objOutData.SetDataInformation(abyData, objStartSetting, objEndSetting, true);
                if(m_objPrintStruct != null)
                {
                    objOutData.SetStatisticsPrintStruct(m_objPrintStruct);
                }
                SendOutputData(objOutData, AsyncMode, true, false);
            }
            else
            {
                //Adding to transaction data
                AddTransactionData(iStationIndex, abyData, objStartSetting, objEndSetting);
            }
        }

        protected override byte[] CreateNormalData(int iStationIndex, string strData, BasePrinterSetting objStartSetting, BasePrinterSetting objEndSetting)
        {
            byte[] abyData = new byte[0];

            try
            {
                //Instance is created and acquired.
                string className = m_astrXmlNormalClass[iStationIndex];
                //For GCP11,GSD11
                if(strData.IndexOf("\u001B|cA") == -1 && strData.IndexOf("\u001B|rA") == -1 && className.IndexOf("_thermal") != -1)
                {
                    className = className.Substring(0, className.IndexOf("_thermal"));
                }
                BaseAnalyzeESCSequence objAnalyzeESCSequence
                     = (BaseAnalyzeESCSequence)CreateInstance(className, m_astrXmlNormalClassAssem[iStationIndex]);
                objAnalyzeESCSequence.SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                objAnalyzeESCSequence.SetDeviceCapability(m_objCapStruct);
                // Image manipulation class set up (if not present, exception happens)
                if(m_aobjSetBitmap[iStationIndex] != null)
                {
                    objAnalyzeESCSequence.SetImageInstance(m_aobjSetBitmap[iStationIndex]);
                }

                // UPOS printer class set up (if not present, exception happens)
                objAnalyzeESCSequence.SetPrinterService(this);
                if(objAnalyzeESCSequence is UnicodeAnalyzeESCSequence)
                {
                    ((UnicodeAnalyzeESCSequence)objAnalyzeESCSequence).SetDeviceInfoFileName(GetDeviceInfoFileName());
                    ((UnicodeAnalyzeESCSequence)objAnalyzeESCSequence).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                }
                //Support of ESC/POS(1.14)
                if(objAnalyzeESCSequence is UnicodeAnalyzeESCSequence_thermal)
                {
                    ((UnicodeAnalyzeESCSequence_thermal)objAnalyzeESCSequence).SetDeviceInfoFileName(GetDeviceInfoFileName());
                    ((UnicodeAnalyzeESCSequence_thermal)objAnalyzeESCSequence).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                }
                // At implementation processing, printing order string and setting are given.
                abyData = objAnalyzeESCSequence.CreatePrintCommand(strData, m_objProperties, objEndSetting);

                // The command character including ESC is confirmed. -> Conversation with a printer
                if(objAnalyzeESCSequence.GetESCCommandIncluded())
                {
                    m_bCreateResponseCommand = true;
                }

                // The confirmation and the setting whether the passing a line feed of the latter half are performed.
                objStartSetting.SetBuffer(objAnalyzeESCSequence.GetNeedFeed());

                //Acquiring the result of character statistics
                m_objPrintStruct = objAnalyzeESCSequence.GetStatisticsPrintStruct();
                m_objPrintStruct.SetLinePrintedCount(1);     //one counted by specification

            }
            catch(PrinterCommandException Description)
            {
                //Generation of exception class with information of exception result.
                throw new PosControlException(Description.Message, (ErrorCode)Description.GetErrorCode(), Description.GetErrorCodeExtended(), Description);
            }
            catch(IllegalParameterException Description)
            {
                //illegal parameter happens.
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
            }
            catch(Exception Description)
            {
                throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
            }
            return abyData;
        }

        protected override void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
        {
            int iRotateModeOrg = iRotateMode & ~0x3000;

            if(this.m_aobjRotatePrint[iStationIndex] != null)
            {
                if(this.m_aobjRotatePrint[iStationIndex].IsRotate90())
                {
                    //When rotated, reset
                    if(iStationIndex == SLIP && m_objProperties.GetSlpPrintSide() == 2)
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal, EXT_NOT_SUPPORTED);
                    }
                    if(m_aobjRotatePrint[iStationIndex].GetRotateData().Length != 0)
                    {
                        ByteArray objRotate = new ByteArray();
                        objRotate.Append(m_aobjRotatePrint[iStationIndex].GetRotateData());

                        BasePrinterSetting objStartSetting = m_aobjRotatePrint[iStationIndex].GetStartSetting();
                        BasePrinterSetting objEndSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                        objStartSetting.SetBuffer(true);
                        objEndSetting.SetBuffer(false);

                        //Creation of the command which does rotation cancel
                        long prop = m_objPrinterSetting.GetIndependentProperties();
                        prop |= m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(objEndSetting);
                        if(prop != 0)
                        {
                            objRotate.Append(
                                m_aobjCommandSetter[iStationIndex].GetAppendedCommand(
                                prop, objEndSetting));
                        }
                        m_objPrintStruct = m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();
                        if(this.m_aobjTransactionPrint[iStationIndex] != null)
                        {
                            AddTransactionData(iStationIndex, objRotate.GetBytes(), objStartSetting, objEndSetting);
                        }
                        else
                        {
                            OutputDataStruct objOutData = new OutputDataStruct();
                            objOutData.SetDataInformation(objRotate.GetBytes(), objStartSetting, objEndSetting, true);
                            if(m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded())
                            {
                                this.m_bCreateResponseCommand = true;
                            }
                            try
                            {
                                SendOutputData(objOutData, bAsyncMode, true, false);
                                SetPrintedData(m_objPrintStruct);
                            }
                            catch(PosControlException Description)
                            {
                                //If it fails, it turns back to normal printing.
                                m_aobjRotatePrint[iStationIndex].UndoRotateData();
                                throw Description;
                            }
                            finally
                            {
                                m_objPrintStruct = null;
                            }
                        }
                    }
                }

                this.m_aobjRotatePrint[iStationIndex].FlushRotateData();
                this.m_aobjRotatePrint[iStationIndex] = null;
            }

            //An instance is assumed when other than referring to normally
            if(iRotateModeOrg != Printer.PTR_RP_NORMAL)
            {
                try
                {
                    //Call a transmission reservation instance.
                    m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint)CreateInstance(
                        m_astrXmlRotateClass[iStationIndex], m_astrXmlRotateClassAssem[iStationIndex]);
                }
                catch(Exception Description)
                {
                    throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                }

                // UPOS printer class set up (if not present, exception happens)
                if(m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
                {
                    ((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(GetDeviceInfoFileName());
                    ((UnicodeRotatePrint)m_aobjRotatePrint[iStationIndex]).SetUnicodeCharacterControl(m_objUnicodeCharacterControl);
                }

                try
                {
                    // Setting of the pulse object corresponding to a printer
                    m_aobjRotatePrint[iStationIndex].SetCommandCreator(m_aobjCommandSetter[iStationIndex]);
                    m_aobjRotatePrint[iStationIndex].SetDeviceCapability(m_objCapStruct);
                    m_aobjRotatePrint[iStationIndex].SetImageInstance(m_aobjSetBitmap[iStationIndex]);
                    m_aobjRotatePrint[iStationIndex].SetPrinterService(this);
                }
                catch(IllegalParameterException Description)
                {
                    throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                }

                //Set the present state
                m_aobjRotatePrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                if(iStationIndex == SLIP)
                {
                    m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(m_iSlipEmphasis);
                }
            }

            //Set a rotation setup
            if(this.m_aobjRotatePrint[iStationIndex] != null)
            {
                m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
            }

            // Change of the rotation specification PRINTER_SETTING
            m_objPrinterSetting.SetRotationMode(iRotateModeOrg);
        }

        /// <summary>
        /// Impression of the stamp (stamp) of the slip station
        /// </summary>
        /// <exception cref="PosControlException">When it has not the SLIP ISSUE function</exception>
        protected virtual void PrintFranking()
        {
            string strUposVersion = core.v1_14_0001T1.CommonProperties.GetUposVersion();
            // 1. The check of the open state
            CheckOpenClaimEnable();

            if(strUposVersion.Equals("false"))
            {
                // 3. The check of unyielding initialization
                CheckInitialized();
            }

            // 2. The check of the station
            ConfirmStation(SLIP);
            int iSlipSelectOriginal = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
            CheckBeginRemovalFeasible(iSlipSelectOriginal);

            //By regard of the existence of a sequentialness in a slip output,an error is generated.
            if(m_objProperties.GetState() != (int)ControlState.Idle)
            {
                throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
            }

            // 3. New setting of sides
            ByteArray objPaper = new ByteArray();	//Command sending HD station
            //Select paper rotation direction PRINT FRONT
            objPaper.Append(m_aobjCommandSetter[SLIP].GetCommandSlipSide(1));
            //Return roller discharge
            objPaper.Append(new byte[] { 0x1b, 0x6f });
            //Select paper rotation direction Not print
            objPaper.Append(m_aobjCommandSetter[SLIP].GetCommandSlipSide(2));

            byte[] abyData = objPaper.GetBytes();

            // 4. Slip paper feed Mode = PTR_SFM_STAMPING_ONLY(offset tilt cannot be done in it)
            ((state.H2kPrinterStateForOfflineCommand)m_objConfirmState).SetFormControlMode(1116);

            // 5. Update of station selection (REQUEST state)
            try
            {
                m_objConfirmState.SetSlipSelect(1116);
            }
            catch(Exception e)
            {
                if(e.Message.Equals("An Error occured while transmitting data"))
                {
                    throw new PosControlException(e.Message, ErrorCode.Failure, e);
                }
                throw new PosControlException(e.Message, ERRORCODE_FAILURE, e);
            }

            // 6. The check of the state of the printer (necessary to make sure of All OK)
            try
            {
                m_objConfirmState.ConfirmOffline();
            }
            catch(PrinterStateException Description)
            {
                //Exception change propagate from UPOS
                throw m_objUPOSExceptionCreator.CreatePosControlException(Description, false);
            }

            // Transmission of command data (synchronous, flow control valid and immediate transmission to data queue are effective)
            SendOutputCommand(abyData, 1, true, true, -1, true);

            //When after the roller has been discharged, if paper does not appear, cancel the next Form Feeding.
            try
            {
                int iWaitTime = 10000 + this.m_iXmlSlipClampTime;
                WaitForPrintable(iSlipSelectOriginal, iWaitTime);
            }
            catch(PosControlException Description)
            {
                CancelInsertion();
                throw Description;
            }
            finally
            {
                //Form feeding mode (release "the feature which holds preliminary the current mode" (Hold Set Print Mode))
                ((state.H2kPrinterStateForOfflineCommand)m_objConfirmState).SetFormControlMode(-1);
            }
        }

        /// <summary>
        /// Waiting for completion of the device paper feeding and printing possible (cover close/wait/Printing)
        /// </summary>
        /// <param name="iSelect">Station(Of RECEIPT, SLIP, and JOURNAL) to confirm</param>
        /// <param name="iTimeout">Timeout time(ms)</param>
        /// <exception cref="PosControlException">Failed to become printing possible in designated time</exception>
        protected virtual void WaitForPrintable(int iSelect, int iTimeout)
        {
            object oWaitLock = new object();
            //The requested end determining time when it is usually finished by printing capability. 
            long waittime = DateTime.Now.Ticks / 10000 + iTimeout;
            int iStationIndex = SLIP;
            bool bSlipPrintable = false;

            bool bSlipPrintableBias = false;

            //Setting of the applicable judgment time of the skew adjustment
            long lbiastime = DateTime.Now.Ticks / 10000 + 2000;

            lock(oWaitLock)
            {
                do
                {
                    //The response to the command which acquires whether Form Feeding is possible is confirmed.
                    bSlipPrintable = ((state.H2kPrinterStateForOfflineCommand)m_objConfirmState).GetSlipPrintable();

                    //After the skew adjustment time, it passes if the slip is printable in the reverse direction.
                    if(lbiastime < DateTime.Now.Ticks / 10000 && bSlipPrintable && m_iSlipSideState == 2)
                    {
                        bSlipPrintableBias = true;
                        break;
                    }

                    //The printing data acquisition processing(on the base of Getstatus) which run on the period
                    try
                    {
                        m_objConfirmState.ConfirmCondition(iStationIndex);
                    }
                    catch(PrinterStateException Description)
                    {
                        //Exception change propagate from UPOS
                        throw m_objUPOSExceptionCreator.CreatePosControlException(Description, false);
                    }
                    catch(IllegalParameterException Description)
                    {
                        //Never occurs.
                        throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                    }

                    try
                    {
                        if(m_objConfirmState.GetPrinterPropStruct().GetPaperState(iStationIndex) == 2)
                        {
                            //Paper is drawn out at the time of designated end. "Station not ready" is requested. 
                            //(Paper is drawn out in this model so the other conditions are excluded)
                            throw new PosControlException("A form was drawn out.", ErrorCode.Extended, EXT_FORM_DRAWN_OUT);
                        }
                    }
                    catch(IllegalParameterException Description)
                    {
                        throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                    }

                    //Wait 50 ms
                    try
                    {
                        System.Threading.Monitor.Wait(oWaitLock, TimeSpan.FromMilliseconds(50));
                    }
                    catch(ThreadInterruptedException)
                    {
                        // Not returning an exception.
                    }
                }while(waittime >= DateTime.Now.Ticks / 10000);    //Make supervisory timeout.
            } //lock(oWaitLock) End

            if(!bSlipPrintableBias)
            {	// time out. exception.
                throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure);
            }
        }

        public override void BeginInsertion(int iTimeout)
        {
            lock(this)
            {
                // 1. Check events on the state of the object.
                CheckOpenClaimEnable();

                if(core.v1_14_0001T1.CommonProperties.GetUposVersion().Equals("false"))
                {
                    CheckInitialized();
                }

                // 2. Initialize the value confirmation of the argument(-1 and 0 or more are normal)
                if(iTimeout != -1 && iTimeout < 0)
                {
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, EXT_ILLEGAL_PARAMETER);
                }

                // 3. The general check (state)
                ConfirmStation(Printer.PTR_S_SLIP);
                int iSlipSelectOriginal = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
                //During insertion, no processing is executed.
                if(iSlipSelectOriginal == 1124)
                {
                    return;
                }
                CheckBeginInsertionFeasible(iSlipSelectOriginal);

                // 4. Slip catch command issue
                SendInsertionCommand(iSlipSelectOriginal);

                // 5. Slip opening confirmation
                WaitInsertion(iTimeout);

            }//lock(this) end
        }
        public override void EndInsertion()
        {
            lock(this)
            {
                string strUposVersion = core.v1_14_0001T1.CommonProperties.GetUposVersion();

                //1. The check of the open state
                CheckOpenClaimEnable();

                if(strUposVersion.Equals("false"))
                {
                    //2. The check of unyielding initialization
                    CheckInitialized();
                }

                //3. The check of station selection
                //Does not respond when ChangeSlip is done before sending EndInsertion.
                ConfirmStation(Printer.PTR_S_SLIP);
                int iSlipSelectOriginal = this.m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
                CheckEndInsertionFeasible(iSlipSelectOriginal);

                //4. Issue and return the paper feed command
                SendLoadingCommand(iSlipSelectOriginal);

                //5. The status confirmation
                try
                {
                    int iWaitTime = 10000 + this.m_iXmlSlipClampTime;
                    WaitLoading(iSlipSelectOriginal, iWaitTime);
                    m_objServiceHelper.CountData(2002, 1);
                }
                catch(PosControlException Description)
                {
                    CancelInsertion();
                    throw Description;
                }
            }//lock end
        }

        /// <summary>
        /// Waiting for completion of the slip feed 
        /// </summary>
        /// <param name="iSelect">Station (of RECEIPT, SLIP, or JOURNAL) to confirm</param>
        /// <param name="iTimeout">Timeout time (ms)</param>
        protected virtual void WaitLoading(int iSelect, int iTimeout)
        {
            object waitLock = new object();

            //timeout judgment time
            long waittime = DateTime.Now.Ticks / 10000 + iTimeout;
            int iStationIndex = SLIP;
            bool bCompletedState = false;

            lock(waitLock)
            {
                do
                {
                    //Current printer Station Selection State confirmation
                    if(m_objConfirmState.GetPrinterPropStruct().GetSlipSelect() == 1113)
                    {
                        //The slip status to be completed
                        bCompletedState = true;
                        break;
                    }

                    //Execution of the state monitoring in 0.05 seconds interval
                    try
                    {
                        m_objConfirmState.ConfirmOffline();
                    }
                    catch(PrinterStateException Description)
                    {
                        //Exception change propagate from UPOS
                        throw m_objUPOSExceptionCreator.CreatePosControlException(Description, false);
                    }

                    //paper disappeared for  axial printing state confirmation.
                    try
                    {
                        if(m_objConfirmState.GetPrinterPropStruct().GetPaperState(iStationIndex) == 2)
                        {	//Depending on Japan model, it gets into an error state immediately when the paper end has disappeared.
                            throw new PosControlException("A form was drawn out.", ErrorCode.Extended, EXT_FORM_DRAWN_OUT);
                        }
                    }
                    catch(IllegalParameterException Description)
                    {
                        throw new PosControlException(Description.Message, ERRORCODE_FAILURE, Description);
                    }

                    //Wait 50 ms
                    try
                    {
                        System.Threading.Monitor.Wait(waitLock, TimeSpan.FromMilliseconds(50));
                    }
                    catch(ThreadInterruptedException)
                    {
                        // Not returning an exception.
                    }
                }while(waittime >= DateTime.Now.Ticks / 10000);
            }

            // Fatal error when current Station does not become accepting
            if(!bCompletedState)
            {
                throw new PosControlException("Could not complete processing within the specified period.", ErrorCode.Failure);
            }
        }

        /// <summary>
        /// Renewal of the station-related information
        /// </summary>
        /// <param name="iSlipSide">Of SSState</param>
        protected override void UpdateSlipProperties(int iSlipSide)
        {
            this.m_iSlipSideState = iSlipSide;
            if(iSlipSide == 1)
            {
                m_objProperties.SetSlpPrintSide(1);
                iSlipSide = 2;
            }
            else if(iSlipSide == 2)
            {
                m_objProperties.SetSlpPrintSide(1);
                iSlipSide = 2;
            }
            else
            {
                m_objProperties.SetSlpPrintSide(iSlipSide);
            }

            //Calculation of Landscape confirmation/setting value
            int iCurrentSlipIndex = 1;
            int iStationIndex = SLIP;
            try
            {
                if(iSlipSide == 1)
                {
                    iCurrentSlipIndex = this.m_iCurrentSlipIndex;
                    iStationIndex = SLIP;
                    this.m_iLastSelectStation = SLIP;
                }
                else if(iSlipSide == 2)
                {
                    iCurrentSlipIndex = SLIPSIDE_EXTRA;
                    iStationIndex = SLIP;

                    this.m_iLastSelectStation = SLIP;
                }
                else
                {
                    iCurrentSlipIndex = this.m_iCurrentSlipIndex;
                    iStationIndex = REC;
                    ResetDefaultStation();
                }

                //In BarCode Printing, it is reset in the normal state.
                this.m_objDeviceSetting.SetStation(-1);

                //Acquisition of station index
                ((state.H2kPrinterStateForOfflineCommand)this.m_objConfirmState).SelectSlipInstance(iCurrentSlipIndex);
                //It is called from EventHandler so it can not confirmstation
                this.m_objPrinterSetting.SetSlipSelection(iCurrentSlipIndex);
                this.m_objProperties.SetSlipSelection(iCurrentSlipIndex);
                this.m_objPrinterSetting.SetStation(iStationIndex);
            }
            catch(Exception)
            {
                // Not returning an exception.
            }
        }
    }
}
