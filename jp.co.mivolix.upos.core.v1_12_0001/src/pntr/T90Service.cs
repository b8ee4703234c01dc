/*
 * Provides a POS for .NET printer service object with only a receipt station, and sets
 * model-specific values on top of the shared printer service base class. XML-derived fields
 * (two-byte character type, paper size, two-colour flag, port type, default code page) choose the
 * initial property, font and capability tables. The same branches recur in
 * InitializeReceiptProperties and InitializeRecUsingCommand, so page heights, widths and DPI stay
 * consistent. SetInitInformation writes the XML colour and paper choices into device settings 1
 * and 3. UpdateProperties, UpdateUsingCommand and SetRecCharcterFontInfo read device settings 1
 * and 2 to refresh colour capability, character sets, DPI and font metrics. CreateCommandInstance
 * creates the command setter and capability struct that InitializeRecUsingCommand then fills with
 * metrics and command strings.
 */
using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0001;
using jp.co.mivolix.upos.core.v1_12_0001.pntr.image;
using ImageDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageDataStruct;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr
{
    /// <summary>
    /// TM-T90 Class
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-T90", "MIVOLIX TM-T90", 1, 12)]
    public class T90Service : CommonPrinterService
    {
        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public T90Service()
            : base()
        {
            // Identity strings reported through the common properties object available once the
            // base constructor has run.
            CommonProperties.ServiceObjectDescription = "TM-T90 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2001-2017";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T90 Printer";
            CommonProperties.DeviceName = "TM-T90";
        }

        #endregion

        #region Property of Initialization

        /// <summary>
        /// Set Character Set Properties
        /// </summary>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // CharacterSet value
            // CharacterSetList value

            PrinterCommonProperties objCommonProperties =
                m_objProperties;

            // Only codes 1, 2, 4 and 8 replace the list. Each of those lists holds the same
            // single-byte pages plus at most one two-byte page: none for 1, CS_932 for 2, CS_950
            // for 4 and CS_936 for 8. Code 3 and any other value leave the list that was set
            // before, such as the default list from InitializeCommonProperties.
            switch (iKanjiType)
            {
                // Unuse Kanji code
                case 1:
                    // No two-byte page here, so a configured CS_932, CS_950 or CS_936 default
                    // cannot be found in this list and falls back to CS_UNICODE below.
                    m_objProperties.SetCharacterSetList(
                        new int[]{
                                     255,
                                     PrinterCommonProperties.CS_437,
                                     PrinterCommonProperties.CS_850,
                                     PrinterCommonProperties.CS_852,
                                     PrinterCommonProperties.CS_858,
                                     PrinterCommonProperties.CS_860,
                                     PrinterCommonProperties.CS_863,
                                     PrinterCommonProperties.CS_865,
                                     PrinterCommonProperties.CS_866,
                                     PrinterCommonProperties.CS_UNICODE,
                                     PrinterCommonProperties.CS_999,
                                     PrinterCommonProperties.CS_1252
                                 });
                    break;

                // Shift JIS
                case 2:
                    m_objProperties.SetCharacterSetList(
                        new int[]{
                                     255,
                                     PrinterCommonProperties.CS_437,
                                     PrinterCommonProperties.CS_850,
                                     PrinterCommonProperties.CS_852,
                                     PrinterCommonProperties.CS_858,
                                     PrinterCommonProperties.CS_860,
                                     PrinterCommonProperties.CS_863,
                                     PrinterCommonProperties.CS_865,
                                     PrinterCommonProperties.CS_866,
                                     PrinterCommonProperties.CS_932,
                                     PrinterCommonProperties.CS_UNICODE,
                                     PrinterCommonProperties.CS_999,
                                     PrinterCommonProperties.CS_1252
                                 });
                    break;

                // Big5
                case 4:
                    // Same entries as the Shift JIS list, with CS_950 in the two-byte slot instead
                    // of CS_932.
                    m_objProperties.SetCharacterSetList(
                        new int[]{
                                     255,
                                     PrinterCommonProperties.CS_437,
                                     PrinterCommonProperties.CS_850,
                                     PrinterCommonProperties.CS_852,
                                     PrinterCommonProperties.CS_858,
                                     PrinterCommonProperties.CS_860,
                                     PrinterCommonProperties.CS_863,
                                     PrinterCommonProperties.CS_865,
                                     PrinterCommonProperties.CS_866,
                                     PrinterCommonProperties.CS_950,
                                     PrinterCommonProperties.CS_UNICODE,
                                     PrinterCommonProperties.CS_999,
                                     PrinterCommonProperties.CS_1252
                                 });
                    break;

                // GB18030
                case 8:
                    // Same layout again, with CS_936 as the only two-byte page.
                    m_objProperties.SetCharacterSetList(
                        new int[]{
                                     255,
                                     PrinterCommonProperties.CS_437,
                                     PrinterCommonProperties.CS_850,
                                     PrinterCommonProperties.CS_852,
                                     PrinterCommonProperties.CS_858,
                                     PrinterCommonProperties.CS_860,
                                     PrinterCommonProperties.CS_863,
                                     PrinterCommonProperties.CS_865,
                                     PrinterCommonProperties.CS_866,
                                     PrinterCommonProperties.CS_936,
                                     PrinterCommonProperties.CS_UNICODE,
                                     PrinterCommonProperties.CS_999,
                                     PrinterCommonProperties.CS_1252
                                 });
                    break;

                // Unicode
                case 3:
                    // do not set CharacterSetList
                    break;
            }

            // is specification?
            if (-1 != m_iXmlDefaultCodePage)
            {
                // exist inside? 
                bool bIsInside = false;
                // Linear search of the list now in effect: the one just set, or the one left in
                // place for code 3 and unknown codes. objCommonProperties refers to the same
                // object as m_objProperties, so it sees the new list. Example: with code 2 and
                // m_iXmlDefaultCodePage equal to CS_932, the loop finds it. With CS_950 configured
                // instead, the loop misses and CS_UNICODE is selected. When m_iXmlDefaultCodePage
                // is -1, none of this runs and CharacterSet keeps its earlier value.
                for (int i = 0;
                    i < objCommonProperties.GetCharacterSetList().Length;
                    i++)
                {
                    if (m_iXmlDefaultCodePage ==
                        objCommonProperties.GetCharacterSetList()[i])
                    {
                        bIsInside = true;
                        break;
                    }
                }

                if (true == bIsInside)
                {
                    // The configured page is accepted only when it appears in the current list.
                    objCommonProperties.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else
                {
                    // Fallback used for any configured page the list does not offer.
                    objCommonProperties.SetCharacterSet(PrinterCommonProperties.CS_UNICODE);
                }
            }
        }

        /// <summary>
        /// Initialize Common Property
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // Creates fresh property and printer setting objects that the other methods in this
            // class write into.
            m_objProperties = new PrinterCommonProperties();
            // The receipt station is the only station index that gets setting objects here.
            m_objPrinterSetting = new UnicodePrinterSetting(CommonPrinterSetting.RECEIPT_STATION);
            m_aobjStationSetting[CommonPrinterSetting.RECEIPT_STATION] = new CommonStationSetting();

            // Maps the port's power capability: 2 gives Advanced, 1 gives Standard, and any other
            // value, including 0 or negative, gives None.
            int iPowerStatus = m_objPort.GetCapPowerStatus();
            switch (iPowerStatus)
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
            // Reporting and updating statistics are both driven by the same XML flag, so they are
            // always switched together.
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
            // CapCharacterSet is Unicode, independent of the CharacterSet and list chosen later.
            m_objProperties.SetCapCharacterSet(PrinterCommonProperties.CS_UNICODE);
            m_objProperties.SetCapConcurrentJrnRec(false);
            m_objProperties.SetCapConcurrentJrnSlp(false);
            m_objProperties.SetCapConcurrentRecSlp(false);
            m_objProperties.SetCapCoverSensor(true);
            m_objProperties.SetCapMapCharacterSet(true);
            m_objProperties.SetCapTransaction(true);
            m_objProperties.SetCheckHealthText("");
            // Runtime state starts closed: unclaimed, disabled, events not frozen, output ID 0 and
            // control state Idle.
            m_objProperties.SetClaimed(false);
            m_objProperties.SetDeviceEnabled(false);
            m_objProperties.SetFreezeEvents(false);
            m_objProperties.SetOutputID(0);
            m_objProperties.SetPowerNotify(PrinterCommonProperties.PN_DISABLED);
            m_objProperties.SetState((int)ControlState.Idle);
            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify(PrinterCommonProperties.CN_DISABLED);
            // CS_437 and this eleven-entry list are only defaults. SetCharacterSetProperties, at
            // the end of this method, replaces the list and may replace CharacterSet from
            // m_iXmlDefaultCodePage.
            m_objProperties.SetCharacterSet(PrinterCommonProperties.CS_437);
            m_objProperties.SetCharacterSetList(
                new int[] { 255,
                            PrinterCommonProperties.CS_437,
                            PrinterCommonProperties.CS_850,
                            PrinterCommonProperties.CS_852,
                            PrinterCommonProperties.CS_858,
                            PrinterCommonProperties.CS_860,
                            PrinterCommonProperties.CS_863,
                            PrinterCommonProperties.CS_865,
                            PrinterCommonProperties.CS_866,
                            PrinterCommonProperties.CS_999,
                            PrinterCommonProperties.CS_1252});
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(PrinterCommonProperties.EL_NONE);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetMapCharacterSet(false);
            // Map mode starts at MM_DOTS, the unit in which the receipt widths such as 512 and
            // page heights such as 1662 are given.
            m_objProperties.SetMapMode(PrinterCommonProperties.MM_DOTS);
            m_objProperties.SetRotateSpecial(JposConst.JPOS_RP_RP_NORMAL);
            m_objProperties.SetPageModeStation(0);

            // CharacterSetList value
            int iKanjiType;
            // Translates the XML two-byte setting into the code SetCharacterSetProperties expects.
            // 1 becomes 2 (CS_932 list), 2 becomes 8 (CS_936), 3 becomes 4 (CS_950), and anything
            // else becomes 1 (no two-byte page). Code 3 is never produced, so at initialization
            // the list is always replaced.
            switch (m_iXmlTwoByteCharacter)
            {
                // Shift JIS
                case 1:
                    iKanjiType = 2;
                    break;

                // GB18030
                case 2:
                    iKanjiType = 8;
                    break;

                // Big5
                case 3:
                    iKanjiType = 4;
                    break;

                // Unuse Kanji code
                default:
                    iKanjiType = 1;
                    break;
            }

            // Runs last, so the list and default code page are chosen after every default above
            // and override CharacterSet and CharacterSetList set earlier.
            SetCharacterSetProperties(iKanjiType);
        }

        /// <summary>
        /// Initialize Journal Station Property
        /// </summary>
        protected override void InitializeJournalProperties()
        {
            // not support
        }

        /// <summary>
        /// Initialize Receipt Station Property
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // Every station property below is written for the receipt index only; mark feed,
            // papercut, stamp and lines-to-cut use receipt-level setters without an index.
            int iStationIndex = CommonPrinterSetting.RECEIPT_STATION;

            // Starts as single-colour; the two-colour branches further down switch CapStn2Color
            // and CapStnColor on when m_bXmlTwoColor is set.
            m_objProperties.SetCapStn2Color(false, iStationIndex);

            m_objProperties.SetCapStnBarCode(true, iStationIndex);
            m_objProperties.SetCapStnBitmap(true, iStationIndex);
            m_objProperties.SetCapStnBold(true, iStationIndex);
            m_objProperties.SetCapStnCartridgeSensor(PrinterCommonProperties.CSS_NONE, iStationIndex);
            m_objProperties.SetCapStnColor(PrinterCommonProperties.CA_COLOR1, iStationIndex);

            // Double Wide
            m_objProperties.SetCapStnDhigh(true, iStationIndex);
            m_objProperties.SetCapStnDwide(true, iStationIndex);
            m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);

            m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
            m_objProperties.SetCapStnItalic(false, iStationIndex);
            m_objProperties.SetCapStnLeft90(true, iStationIndex);
            m_objProperties.SetCapRecMarkFeed(CommonPrinterSetting.MARK_NONE);
            m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);

            m_objProperties.SetCapRecPapercut(true);
            m_objProperties.SetCapStnPresent(true, iStationIndex);
            m_objProperties.SetCapStnRight90(true, iStationIndex);

            m_objProperties.SetCapStnRotate180(true, iStationIndex);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iStationIndex);

            //PageModeSupport
            m_objProperties.SetCapStnPageMode(true, iStationIndex);

            // Barcodes and bitmaps accept the same four rotations, in line with the Left90,
            // Right90 and Rotate180 capabilities set above.
            m_objProperties.SetStnBarCodeRotationList(new int[]{JposConst.JPOS_RP_RP_NORMAL,
                                                                    JposConst.JPOS_RP_RP_RIGHT90,
                                                                    JposConst.JPOS_RP_RP_LEFT90,
                                                                    JposConst.JPOS_RP_RP_ROTATE180},
                                                      iStationIndex);
            m_objProperties.SetStnBitmapRotationList(new int[]{JposConst.JPOS_RP_RP_NORMAL,
                                                                   JposConst.JPOS_RP_RP_RIGHT90,
                                                                   JposConst.JPOS_RP_RP_LEFT90,
                                                                   JposConst.JPOS_RP_RP_ROTATE180},
                                                     iStationIndex);

            // Unknown always
            m_objProperties.SetStnCartridgeState(PrinterCommonProperties.CART_UNKNOWN, iStationIndex);

            // Single ink
            m_objProperties.SetStnCurrentCartridge(PrinterCommonProperties.CART_SINGLE, iStationIndex);
            m_objProperties.SetStnEmpty(false, iStationIndex);

            // LQ
            m_objProperties.SetStnLetterQuality(false, iStationIndex);
            // Any Number Of Digits
            m_objProperties.SetStnLineChars(42, iStationIndex);
            // The values 42, 42/56, 512, 17 and 69 equal the default case of the non-Shift JIS
            // branch below. Both branches of the following if rewrite line chars, the list, the
            // width, the sideways max lines and the sideways max chars, so these act only as
            // initial values.
            m_objProperties.SetStnLineCharsList(new int[]{42, 56}, iStationIndex);
            // Line height 24 equals the ROMAN character height, and spacing 30 equals the station
            // LineSpacing set further down.
            m_objProperties.SetStnLineHeight(24, iStationIndex);
            m_objProperties.SetStnLineSpacing(30, iStationIndex);
            m_objProperties.SetStnLineWidth(512, iStationIndex);
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            m_objProperties.SetStnSidewaysMaxChars(69, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);

            // Page Mode Property
            m_objProperties.SetPageModeDescriptor(15, iStationIndex);
            m_objProperties.SetPageModePrintDirection(JposConst.JPOS_RP_PD_LEFT_TO_RIGHT, iStationIndex);
            // Page-mode print area starts empty at the origin, with both positions at zero.
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);

            m_objProperties.SetRecLinesToPaperCut(5);

            // Page Mode Initialize Property
            int iPageAreaWidth = 512;
            // Initial values only: each switch default assigns the width and each if/else assigns
            // the height before SetPageModeArea uses them.
            int iPageAreaHeight = 1662;

            // m_iXmlTwoByteCharacter equal to 1 is the Shift JIS setting (see
            // InitializeCommonProperties). That setting gets wider dot widths and a three-entry
            // LineCharsList, and InitializeRecUsingCommand uses 203 DPI for the same condition
            // versus 180 otherwise. Each list entry is the line width divided by a font's
            // character width. For example, 512/12 = 42 and 512/9 = 56 here, using the ROMAN and
            // FONT_1B widths.
            if (m_iXmlTwoByteCharacter != 1)
            {
                // Paper sizes other than the 58 and 60 constants, including the 80 constant and
                // unset values, fall through to the default widths.
                switch (m_iXmlRecPaperSize)
                {
                    case CS_XML_PAPERSIZE_58:
                        // 360/12 = 30 and 360/9 = 40 give the list for this width.
                        m_objProperties.SetStnLineChars(30, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(360, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
                        iPageAreaWidth = 360;
                        break;

                    case CS_XML_PAPERSIZE_60:
                        // 384/12 = 32 and 384/9 = 42 give the list for this width.
                        m_objProperties.SetStnLineChars(32, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 32, 42 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(384, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(13, iStationIndex);
                        iPageAreaWidth = 384;
                        break;

                    default:
                        m_objProperties.SetStnLineChars(42, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(512, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
                        iPageAreaWidth = 512;
                        break;
                }

                // Two-colour halves the page-mode height (1662 to 831). SidewaysMaxChars equals
                // the page height divided by the 12-dot character width, rounded down: 831/12 = 69
                // and 1662/12 = 138.
                if (m_bXmlTwoColor)
                {
                    // two colour
                    m_objProperties.SetStnSidewaysMaxChars(69, iStationIndex);
                    m_objProperties.SetCapStn2Color(true, iStationIndex);
                    m_objProperties.SetCapStnColor(PrinterCommonProperties.CA_COLOR1 |
                                                    PrinterCommonProperties.CA_COLOR2, iStationIndex);
                    iPageAreaHeight = 831;
                }
                else
                {
                    // colour
                    m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
                    iPageAreaHeight = 1662;
                }

            }
            else
            {
                // Shift JIS widths divide by the ROMAN 12, FONT_1B 10 and FONT_1C 8 character
                // widths, e.g. 576/12 = 48, 576/10 = 57 and 576/8 = 72 in the default case.
                switch (m_iXmlRecPaperSize)
                {
                    case CS_XML_PAPERSIZE_58:
                        // 420/12 = 35, 420/10 = 42 and 420/8 = 52.
                        m_objProperties.SetStnLineChars(35, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 35, 42, 52 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(420, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
                        iPageAreaWidth = 420;
                        break;

                    case CS_XML_PAPERSIZE_60:
                        // 436/12 = 36, 436/10 = 43 and 436/8 = 54.
                        m_objProperties.SetStnLineChars(36, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 36, 43, 54 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(436, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(13, iStationIndex);
                        iPageAreaWidth = 436;
                        break;

                    default:
                        m_objProperties.SetStnLineChars(48, iStationIndex);
                        m_objProperties.SetStnLineCharsList(new int[] { 48, 57, 72 }, iStationIndex);
                        m_objProperties.SetStnLineWidth(576, iStationIndex);
                        m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
                        iPageAreaWidth = 576;
                        break;
                }

                // Same halving rule as above: 1476 becomes 738, and 738/12 = 61 and 1476/12 = 123
                // give the sideways character limits.
                if (m_bXmlTwoColor)
                {
                    // two colour
                    m_objProperties.SetStnSidewaysMaxChars(61, iStationIndex);
                    m_objProperties.SetCapStn2Color(true, iStationIndex);
                    m_objProperties.SetCapStnColor(PrinterCommonProperties.CA_COLOR1 |
                                                    PrinterCommonProperties.CA_COLOR2, iStationIndex);
                    iPageAreaHeight = 738;
                }
                else
                {
                    // colour
                    m_objProperties.SetStnSidewaysMaxChars(123, iStationIndex);
                    iPageAreaHeight = 1476;
                }
            }

            // The heights chosen here are the same values InitializeRecUsingCommand passes as
            // MaxPageHeight for the same XML settings; change both together.
            m_objProperties.SetPageModeArea(new Size(iPageAreaWidth, iPageAreaHeight), iStationIndex);

            // Font setting initialization
            // Standard width
            // Standard height
            // User Font
            // Letter Quality
            // Line Height, Px
            // Line Space
            // Default Rotation
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            // Station defaults use ROMAN metrics: 12x24 single-byte cells, 24x24 two-byte cells
            // and 21 dots above the baseline. These are the same numbers as the ROMAN
            // CharacterInformationStruct and capability defaults in InitializeRecUsingCommand.
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            // LineHeight 24 and LineSpacing 30 repeat the StnLineHeight and StnLineSpacing values
            // set above and are expected to stay in step with them.
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            m_aobjStationSetting[iStationIndex].SetRotationMode(JposConst.JPOS_RP_RP_NORMAL);

            // Called after every station value is set; SetRecCharcterFontInfo makes the same call
            // after it changes font metrics.
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// Initialize Slip Station Property
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            // not support
        }

        #endregion

        #region DeviceCapability of Initialization

        /// <summary>
        /// Update Common Property
        /// </summary>
        /// This property can change after "Open" method.
        protected override void UpdateProperties()
        {
            // Device setting 2 drives the character set list below and device setting 1 the colour
            // capability.
            int iStationIndex = CommonPrinterSetting.RECEIPT_STATION;
            int iPaperSize = (int)m_objPrinterInit.GetDeviceSetting(3);
            int iTransType = (int)m_objPrinterInit.GetDeviceSetting(2);

            UpdateSidewaysMaxChars(iStationIndex);
            UpdateSidewaysMaxLines(iStationIndex);

            // two colour setting
            int iColor = (int)m_objPrinterInit.GetDeviceSetting(1);

            // two colour
            if ((iColor & 2) == 2)
            {
                // mix mode
                m_objProperties.SetCapStn2Color(true, iStationIndex);
                // Bit value 2 of device setting 1 marks two-colour. SetInitInformation stores 1 or
                // 3 there, so 3 & 2 = 2 enables both colours and 1 & 2 = 0 leaves colour 1 only.
                // This replaces whatever InitializeReceiptProperties chose from m_bXmlTwoColor.
                m_objProperties.SetCapStnColor(PrinterCommonProperties.CA_COLOR1 |
                                                PrinterCommonProperties.CA_COLOR2,
                                                iStationIndex);
            }
            else
            {
                m_objProperties.SetCapStn2Color(false, iStationIndex);
                m_objProperties.SetCapStnColor(PrinterCommonProperties.CA_COLOR1,
                                                iStationIndex);
            }

            // Device setting 2 is passed straight through, without the mapping
            // InitializeCommonProperties applies to the XML value. Only 1, 2, 4 or 8 pick a new
            // list; other values keep the current one, though the default code page check still
            // runs.
            SetCharacterSetProperties(iTransType);


            // PrinterSetting New Setting
            // Buffer setting
            m_objPrinterSetting.SetBuffer(false);

            // Font typeface setting
            m_objPrinterSetting.SetFontTypeface(CommonPrinterSetting.ROMAN);
            m_objPrinterSetting.SetFontTypefaceName("");

            // ESC/POS setting
            m_objPrinterSetting.SetIncludeEscSequence(CommonPrinterSetting.NONE);

            // Station setting
            m_objPrinterSetting.SetStation(CommonPrinterSetting.RECEIPT_STATION);

            // IndependentProperties setting
            // ALIGNMENTMASK + ASPECTRATIOMASK = 0x0400 + 0x0100 = 0x0500
            long lIndependentProperties =
                (uint)CommonPrinterSetting.ALIGNMENTMASK |
                CommonPrinterSetting.ASPECTRATIOMASK;
            m_objPrinterSetting.SetIndependentProperties(lIndependentProperties);
            
            // Device Setting
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            // Cloned only after all the printer setting changes above, so the device setting
            // starts from those final values; UpdateProperties(null) then runs on the clone.
            m_objDeviceSetting.UpdateProperties(null);
        }

        #endregion

        #region Command of Initialization

        /// <summary>
        /// Create Command Instance
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // Null and empty class names both fail with NoService. The null test comes first so
            // the Length check never sees null.
            if (m_astrXmlCmdSetClass[TMService.RECEIPT_COMMAND_PARSER] == null)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            if (m_astrXmlCmdSetClass[TMService.RECEIPT_COMMAND_PARSER].Length == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            try
            {
                // Any exception from creating the instance or from the cast to BaseCommandSetter
                // is reported as NoService with this message; the caught exception is not
                // attached.
                m_aobjCommandSetter[TMService.RECEIPT_COMMAND_PARSER] = 
                    (BaseCommandSetter)CreateInstance(
                    m_astrXmlCmdSetClass[TMService.RECEIPT_COMMAND_PARSER], 
                    m_astrXmlCmdSetClassAssem[TMService.RECEIPT_COMMAND_PARSER]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            // A new capability struct is created on each call. InitializeRecUsingCommand and
            // UpdateUsingCommand both write into it and give it to the command setter created
            // above, so they rely on this method having run.
            m_objCapStruct = new DeviceCapabilityStruct();
            m_objCapStruct.SetTwoByteCharacter(8);
        }

        /// <summary>
        /// Initialize Command
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            // Only the receipt station has command data.
            InitializeRecUsingCommand();
        }

        /// <summary>
        /// Initialize Command
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int iStationIndex = CommonPrinterSetting.RECEIPT_STATION;

            // Capability defaults repeat the ROMAN station metrics: 12x24 cells with 21 dots above
            // the baseline.
            m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
            m_objCapStruct.SetCapAlignment(true, iStationIndex);
            m_objCapStruct.SetBaseLineDots(21, iStationIndex);
            m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
            m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
            m_objCapStruct.SetCapShading(false, iStationIndex);
            m_objCapStruct.SetCutterType(32, iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(153, iStationIndex);

            m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
            m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            m_objCapStruct.SetHeadType(3, iStationIndex);
            m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            // Line spacing is bounded to 1..255.
            m_objCapStruct.SetLineSpacingMax(0xFF, iStationIndex);
            m_objCapStruct.SetLineSpacingMin(0x01, iStationIndex);
            // Character scaling is limited to 8 times in each direction.
            m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
            m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
            m_objCapStruct.SetStationPresent(true, iStationIndex);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);

            m_objCapStruct.SetStrikeThrough(true, iStationIndex);

            // Starts from the non-Shift JIS, single-colour values. The branch below changes the
            // height for two-colour and, for Shift JIS, both the height and the DPI. The heights
            // match the page-mode heights in InitializeReceiptProperties (1662/831 or 1476/738).
            int iDpiMode = 180;
            int iPrintWidth = 512;
            int iPrintHeight = 1662;

            // dot advance setting
            if (m_iXmlTwoByteCharacter != 1)
            {
                if (m_bXmlTwoColor)
                {
                    iPrintHeight = 831;
                }
                else
                {
                    iPrintHeight = 1662;
                }
            }
            else
            {
                if (m_bXmlTwoColor)
                {
                    iPrintHeight = 738;
                }
                else
                {
                    iPrintHeight = 1476;
                }

                // 203 DPI goes with the wider 576-dot line of the Shift JIS branch: 576/203 and
                // 512/180 both come to about 2.84.
                iDpiMode = 203;
            }

            // X and Y use the same DPI. UpdateUsingCommand later rewrites both from device setting
            // 2 rather than from the XML value.
            m_objCapStruct.SetPrintDpiX(iDpiMode, iStationIndex);
            m_objCapStruct.SetPrintDpiY(iDpiMode, iStationIndex);
            m_objCapStruct.SetMaxPageHeight(iPrintHeight, iStationIndex);
            
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            // Font information setting
            CharacterInformationStruct objFontInfo = new CharacterInformationStruct();
            // ROMAN font: 12x24 single-byte and 24x24 two-byte cells, with unit 0 for both.
            objFontInfo.SetFontType(CommonPrinterSetting.ROMAN);
            objFontInfo.SetWidth(12);
            objFontInfo.SetHeight(24);
            objFontInfo.SetUnit(0);
            objFontInfo.SetKanjiWidth(24);
            objFontInfo.SetKanjiHeight(24);
            objFontInfo.SetKanjiUnit(0);
            m_objCapStruct.SetFontInfo(objFontInfo, CommonPrinterSetting.ROMAN, iStationIndex);

            // For non-Shift JIS, FONT_1B at 9x17 is cloned from ROMAN, so its two-byte sizes stay
            // 24x24. For Shift JIS, FONT_1B (10x24, two-byte 20x24) and FONT_1C (8x16, two-byte
            // 16x16) are built from scratch. These widths are the divisors behind the
            // LineCharsList entries, and SetRecCharcterFontInfo applies the same sizes.
            if (m_iXmlTwoByteCharacter != 1)
            {
                CharacterInformationStruct objFontInfo1b = (CharacterInformationStruct)objFontInfo.Clone();
                objFontInfo1b.SetFontType(CommonPrinterSetting.FONT_1B);
                objFontInfo1b.SetWidth(9);
                objFontInfo1b.SetHeight(17);
                objFontInfo1b.SetUnit(0);
                m_objCapStruct.SetFontInfo(objFontInfo1b, CommonPrinterSetting.FONT_1B, iStationIndex);
            }
            else
            {
                CharacterInformationStruct objFontInfoB = new CharacterInformationStruct();
                objFontInfoB.SetFontType(CommonPrinterSetting.FONT_1B);
                objFontInfoB.SetWidth(10);
                objFontInfoB.SetHeight(24);
                objFontInfoB.SetUnit(0);
                objFontInfoB.SetKanjiWidth(20);
                objFontInfoB.SetKanjiHeight(24);
                objFontInfoB.SetKanjiUnit(0);

                CharacterInformationStruct objFontInfoC = new CharacterInformationStruct();
                objFontInfoC.SetFontType(CommonPrinterSetting.FONT_1C);
                objFontInfoC.SetWidth(8);
                objFontInfoC.SetHeight(16);
                objFontInfoC.SetUnit(0);
                objFontInfoC.SetKanjiWidth(16);
                objFontInfoC.SetKanjiHeight(16);
                objFontInfoC.SetKanjiUnit(0);

                m_objCapStruct.SetFontInfo(objFontInfoB, CommonPrinterSetting.FONT_1B, iStationIndex);
                m_objCapStruct.SetFontInfo(objFontInfoC, CommonPrinterSetting.FONT_1C, iStationIndex);
            }
            

            // Command information
            try
            {
                // Print position setting command
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\x1B\x61");

                // Emphasis--Bold setting command
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\x1B\x45");

                // Clearing Data in Buffer (terminator characters)
                m_aobjCommandSetter[iStationIndex].SetCommandClearData("");

                // Clearing Error (automatic status back)
                m_aobjCommandSetter[iStationIndex].SetCommandClearError("");

                // Code page setting command
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\x1B\x74");

                // Coler setting command
                m_aobjCommandSetter[iStationIndex].SetCommandColor("\x1d\x28\x4e" + '\u0002' + '\u0000' + '0');

                // Paper cut command which feeds to cutter closed and cuts it.
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\x1d\x56");

                // Font command
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\x1B\x4D");

                // Font size setting command
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\x1D\x21");

                // Get Maintenanse Counter command
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\x1D\x67\x32");

                // Get Status Transmission (real time) command
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\x10\x04");

                // International character command
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\x1B\x52");

                // Kanji character command
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\x1C\x28\x41" + '\u0002' + '\u0000' + '0');

                // Kanji character underline command
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\x1C\x2D");

                // Left margin setting command
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\x1D\x4C");

                // Line feed amount setting command
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\x1D\x54");

                // Page start command
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\x1B\x4C\x1B\x57");

                // Cancellation of data in print area command
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\x18");

                // Print Start command
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\x0C");

                // Panel Switch setting command
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\x1B\x63\x35");

                // Absolute character string position setting command
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\x1B\x24");

                // Absolute vertical print position setting command
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\x1D\x24");

                // Printing and paper feed command
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\x1B\x64");

                // Text print mode selection command
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\x1D\x62");

                // Reset Maintenanse Counter command
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\x1D\x67\x30");

                // Reverse printing
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\x1D\x42");

                // Peripheral unit selection command
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\x1B\x3D\x01");

                // Setting line space for entire printer
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\x1B\x33");

                // Underline setting command
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\x1B\x2D");

                // Feed up to amount of dot setting command
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\x1B\x4A");

                // 180°rotation setting command
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\x1B\x7B");

                // PageMode-Start command
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\x1B\x4C");

                // Page mode cancellation command
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\x18");

                // Page mode print direction and start position setting command
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\x1B\x54");

                // Page mode print area setting command
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\x1B\x57");
            }
            catch (IllegalParameterException e)
            {
                // Any IllegalParameterException from the command setters above is rethrown as
                // PosControlException carrying its message, error code -1 cast to ErrorCode and
                // the original exception, so callers see one exception type.
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }

        /// <summary>
        /// Update Command
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            // Device setting 2 equal to 2 selects 203 DPI and Kanji font number 3; every other
            // value gives 180 DPI and font number 1. The value 2 is also the code that gives the
            // CS_932 list in SetCharacterSetProperties. The struct is then handed to the command
            // setter again.
            int iStationIndex = CommonPrinterSetting.RECEIPT_STATION;
            int iDpiMode = 180;
            int iUseFontIndex = 1;
            int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(2);

            if (iDeviceSetting == 2)
            {
                iUseFontIndex = 3;
                iDpiMode = 203;
            }

            m_objCapStruct.SetPrintDpiX(iDpiMode, iStationIndex);
            m_objCapStruct.SetPrintDpiY(iDpiMode, iStationIndex);
            m_objCapStruct.SetKanjiFontNumber(iUseFontIndex, iStationIndex);
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
        }

        /// <summary>
        /// Set Initialize-Information
        /// </summary>
        protected override void SetInitInformation()
        {
            // colour setting
            int iColorSetting = 1;

            // two colour
            if (m_bXmlTwoColor)
            {
                // mix mode
                iColorSetting |= 2;
            }
            
            // Device setting 1 ends up as 1 for single colour, or 1 | 2 = 3 for two-colour;
            // UpdateProperties tests bit value 2 of it.
            m_objPrinterInit.SetDeviceSetting(1, iColorSetting);

            // A paper size of zero or below passes through unchanged, so 0 stays 0. Positive
            // values other than the three known constants are replaced by the 80 constant before
            // the scaling below.
            int iPaperSize = m_iXmlRecPaperSize;
            if (iPaperSize > 0)
            {
                switch (iPaperSize)
                {
                    case CS_XML_PAPERSIZE_58:
                    case CS_XML_PAPERSIZE_60:
                    case CS_XML_PAPERSIZE_80:
                        break;
                    default:
                        iPaperSize = CS_XML_PAPERSIZE_80;
                        break;
                }
                iPaperSize *= 100;    // [mm] to [0.01mm]
            }

            // Setting Paper Size (in XML, paper size means the length in paper roll cut direction)
            int iPaperLength = iPaperSize;

            // Setting Paper Width
            m_objPrinterInit.SetDeviceSetting(3, iPaperLength);

            // The base implementation runs only after settings 1 and 3 are stored.
            base.SetInitInformation();
        }

        /// <summary>
        /// Create Create Image Command Struct
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // Holds three entries when NV control exists, otherwise two. i fills slots in order,
            // so the NV entry (if present) comes first, then RAM download, then raster print, and
            // every slot is used.
            ImageCommandInfo[] objImageCommandInfo = new ImageCommandInfo[3];
            int i = 0;
            if(m_objNVControl == null){
                objImageCommandInfo = new ImageCommandInfo[2];
            }

            // NV Graphic Download
            ImageCommandInfo objCommandInfo = new ImageCommandInfo();
            if(m_objNVControl != null){
                ImageCommandStruct objCommandStruct = new ImageCommandStruct();
                // NV entry, created only with NV control: it can set a bitmap but not print one
                // directly.
                objCommandStruct.SetCommandType(0x322);
                objCommandStruct.SetHeightScale(CommonPrinterSetting.IMAGE_NORMAL);
                objCommandStruct.SetWidthScale(CommonPrinterSetting.IMAGE_NORMAL);

                // satisfied
                objCommandInfo.SetNormal(true);
                objCommandInfo.SetSideway(true);
                objCommandInfo.SetPrintBitmap(false);
                objCommandInfo.SetSetBitmap(true);

                // CommandStruct
                objCommandInfo.SetImageCommandStruct(objCommandStruct);
                objImageCommandInfo[i++] = objCommandInfo;
            }

            // RAM Graphic Download
            objCommandInfo = new ImageCommandInfo();
            // RAM download entry, with the same flags as the NV entry and function type 0.
            ImageCommandStruct objCommandStruct2 = new ImageCommandStruct();
            objCommandStruct2.SetCommandType(0x101);

            objCommandStruct2.SetHeightScale(CommonPrinterSetting.IMAGE_NORMAL);
            objCommandStruct2.SetWidthScale(CommonPrinterSetting.IMAGE_NORMAL);
            objCommandStruct2.SetFunctionType(0);

            // satisfied
            objCommandInfo.SetNormal(true);
            objCommandInfo.SetSideway(true);
            objCommandInfo.SetPrintBitmap(false);
            objCommandInfo.SetSetBitmap(true);

            // CommandStruct
            objCommandInfo.SetImageCommandStruct(objCommandStruct2);

            objImageCommandInfo[i++] = objCommandInfo;

            // Raster Print
            objCommandInfo = new ImageCommandInfo();
            // The raster entry is the only one that allows PrintBitmap. Its max command height of
            // 128 is a starting value; AdjustImageStruct sets a new limit for command types that
            // match 0x22's bits.
            ImageCommandStruct objCommandStruct3 = new ImageCommandStruct();
            objCommandStruct3.SetCommandType(0x22);

            objCommandStruct3.SetHeightScale(CommonPrinterSetting.IMAGE_NORMAL);
            objCommandStruct3.SetWidthScale(CommonPrinterSetting.IMAGE_NORMAL);
            objCommandStruct3.SetMaxCommandHeight(128);

            // satisfied
            objCommandInfo.SetNormal(true);
            objCommandInfo.SetSideway(true);
            objCommandInfo.SetPrintBitmap(true);
            objCommandInfo.SetSetBitmap(true);

            // CommandStruct
            objCommandInfo.SetImageCommandStruct(objCommandStruct3);
            objImageCommandInfo[i++] = objCommandInfo;

            // ImageCommandInfo
            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(CommonPrinterSetting.RECEIPT_STATION);
            // All entries are registered for the receipt station only, not as independent
            // stations.
            m_objImageCommandControl.SetImageCommandInfo(objImageCommandInfo);
            m_objImageCommandControl.SetDownloadMemorySize(0x600);
        }

        /// <summary>
        /// Set Receipt Font Information 
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            int iStationIndex = CommonPrinterSetting.RECEIPT_STATION;

            // Device setting 2 equal to 2 selects the wide table, the same test that picks 203 DPI
            // in UpdateUsingCommand; any other value uses the standard table.
            int iFlat = (int)m_objPrinterInit.GetDeviceSetting(2);

            if (2 != iFlat)
            {
                // standard
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    // The standard table knows ROMAN (12x24) and FONT_1B (9x17). Any other font
                    // index, FONT_1C included, leaves line height and character sizes as they
                    // were, and two-byte sizes are not touched in this branch.
                    case CommonPrinterSetting.ROMAN:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        break;

                    case CommonPrinterSetting.FONT_1B:
                        m_objProperties.SetStnLineHeight(17, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                        break;
                }
            }
            else
            {
                // wide
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    // The wide table also sets two-byte sizes and handles FONT_1C. Its numbers
                    // match the Shift JIS CharacterInformationStruct values from
                    // InitializeRecUsingCommand, e.g. FONT_1B 10x24 with two-byte 20x24.
                    case CommonPrinterSetting.ROMAN:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;

                    case CommonPrinterSetting.FONT_1B:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;

                    case CommonPrinterSetting.FONT_1C:
                        m_objProperties.SetStnLineHeight(16, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(16);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(8);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(15);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(15);
                        break;
                }
            }

            // Runs for every font index, even when no case matched, so the printer setting is
            // refreshed from the current station values.
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// Setting Barcode Information 
        /// </summary>
        protected override void SetBarCodeList()
        {
            int iStationIndex = CommonPrinterSetting.RECEIPT_STATION;

            // Symbologies for the receipt station only: UPC, JAN and EAN use named constants, and
            // the rest use numeric codes annotated at each call.
            AddBarCodeList(iStationIndex, PrinterSetting.CB_UPCA);
            AddBarCodeList(iStationIndex, PrinterSetting.CB_UPCE);

            AddBarCodeList(iStationIndex, PrinterSetting.CB_JAN8);
            AddBarCodeList(iStationIndex, PrinterSetting.CB_EAN8);

            AddBarCodeList(iStationIndex, PrinterSetting.CB_JAN13);
            AddBarCodeList(iStationIndex, PrinterSetting.CB_EAN13);

            AddBarCodeList(iStationIndex, 108);    // Code39
            AddBarCodeList(iStationIndex, 106);    // ITF
            AddBarCodeList(iStationIndex, 107);    // Codabar
            AddBarCodeList(iStationIndex, 109);    // Code93
            AddBarCodeList(iStationIndex, 110);    // Code128
            AddBarCodeList(iStationIndex, 123);    // Code128 parsed
            AddBarCodeList(iStationIndex, 201);    // PDF417
        }

        /// <summary>
        /// Adjust Image structure
        /// </summary>
        /// <param name="iStationIndex">Station Index</param>
        /// <param name="iRotateMode">Station Rotate Mode</param>
        /// <param name="objCommandStruct">Image Command Structure</param>
        /// <param name="objDataStruct">Image Data Structure</param>
        protected override void AdjustImageStruct(int iStationIndex,
                                                  int iRotateMode,
                                                  ImageCommandStruct objCommandStruct,
                                                  ImageDataStruct objDataStruct)
        {
            // Only left and right 90 count as sideways; normal and 180 rotation do not.
            bool bIsSideway = (iRotateMode == JposConst.JPOS_RP_RP_LEFT90 ||
                               iRotateMode == JposConst.JPOS_RP_RP_RIGHT90);

            // Raster Print
            int iCommandType = objCommandStruct.GetCommandType();
            // Applies to command types with bit 0x20 set and bit 0x100 clear. 0x22 (raster)
            // passes, 0x101 fails the first test and 0x322 fails the second, so both download
            // entries keep their settings.
            if (((iCommandType & 0x20) == 0x20) &&
                ((iCommandType & 0x100) != 0x100))
            {
                // The area of 128 lines limit of the size is not the amount of bitmap data, but printing 
                // width.

                // Default size
                int iMaxHeight = 512;

                // Sideway corresponding?
                if ((false == bIsSideway) &&
                    (0 != m_iXmlPortType))
                {
                    // adjust for DMA transfer
                    objDataStruct.SetAdjustingWithDMA(true);

                    // Non-sideways output on a nonzero port type is flagged for DMA adjustment and
                    // gets a smaller limit chosen by X DPI: exactly 180 gives 454, and any other
                    // value gives 492. Sideways output, or port type 0, keeps 512.
                    int iDpmMode = m_objCapStruct.GetPrintDpiX(iStationIndex);
                    if (180 == iDpmMode)
                    {
                        // DPM 180
                        iMaxHeight = 454;
                    }
                    else
                    {
                        // DPM 203
                        iMaxHeight = 492;
                    }
                }

                // The limit is split across colours with integer division: 512/1 = 512 for one
                // colour, 454/2 = 227 and 492/2 = 246 for two.
                objCommandStruct.SetMaxCommandHeight(iMaxHeight / (objDataStruct.GetColor().Length));
            }
        }

        /// <summary>
        /// Graph Download Size Check
        /// </summary>
        /// <param name="iWidth">Graph width</param>
        /// <param name="iHeight">Graph height</param>
        /// <param name="iColor">Graph color</param>
        /// <param name="iDownloadFreeSize">Download free size height</param>
        /// <returns>boolean</returns>
        protected override bool CheckGraphDownloadSize(int iWidth,
                                                       int iHeight,
                                                       int iColor,
                                                       int iDownloadFreeSize)
        {
            // Overhead is 18 bytes plus one more for each colour beyond the first; each row needs
            // (iWidth + 7) / 8 bytes per colour. Example: iWidth 100, iHeight 50 and iColor 2 give
            // overhead 19, 13 bytes per row per colour, and 50 * 26 + 19 = 1319 in total.
            int iMallocSize = 18;
            if (iColor != 1)
            {
                iMallocSize += (iColor - 1);
            }

            // DOT== iHeight * ((iWidth+7)/8) * iColor + 18 (object code +(2byte * 2 color number) Command + space)

            // Print width
            int iCommandSize = iHeight * (((iWidth + 7) / 8) * iColor) + iMallocSize;

            // Size search by command
            if (iCommandSize > iDownloadFreeSize)
            {
                // Only a strictly larger command is rejected; a size equal to iDownloadFreeSize
                // still fits.
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Sets the flag before the base call. Once the base returns, and only if the flag is still
        /// true, three bytes are appended to whatever initialize command is present, or to a new
        /// array when there is none.
        /// </summary>
        protected override void InitializeServiceSetting(){
            //Only TM-T90 set initialize command with "ESC R 0"
            m_bXMLDefalutICSMatchingUnicodeModule = true;

            base.InitializeServiceSetting();

            if(m_bXMLDefalutICSMatchingUnicodeModule){
                ByteArray objArray;

                if(m_abyInitializeCommand==null){
                    objArray = new ByteArray();
                }else{
                    objArray = new ByteArray(m_abyInitializeCommand);
                }

                objArray.Append(0x1B);
                objArray.Append(0x52);
                objArray.Append(0x00);//International:none

                // The combined bytes replace m_abyInitializeCommand, so the three appended bytes
                // follow any bytes that were already there.
                m_abyInitializeCommand = objArray.GetBytes();
            }
        }
    }
}
