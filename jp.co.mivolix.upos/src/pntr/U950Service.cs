/*
 * Implements a POS for .NET printer service object for a printer with three stations. The stations
 * are addressed throughout by index 0, 1 and 2, the indices used by the receipt, slip and journal
 * initializers respectively, on top of the core CommonPrinterService. The Initialize* overrides
 * fill the shared property table m_objProperties, the per-station settings m_aobjStationSetting
 * and the capability struct m_objCapStruct with fixed values. The Update* overrides then adjust
 * them from what m_objPrinterInit reports: kanji type, firmware ID and slip function bits.
 * CreateCommandInstance instantiates the per-station command setters that InitializeUsingCommand
 * later fills with escape command strings, and the stamp flag read in InitializeServiceSetting
 * affects only the property and command methods that run after it. PrintTwoNormal,
 * CancelErrorCondition and SendLoadingCommand turn text or slip actions into byte arrays and push
 * them through the base class send methods.
 */
namespace jp.co.mivolix.upos.pntr
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using jp.co.mivolix.upos;
    using jp.co.mivolix.upos.pntr;
    using jp.co.mivolix.upos.pntr.cmd;
    using jp.co.mivolix.upos.pntr.image;
    using jp.co.mivolix.upos.pntr.io;
    using jp.co.mivolix.upos.pntr.prop;
    using jp.co.mivolix.upos.stat;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    using Microsoft.PointOfService;
    // The unversioned core's CommonPrinterService is not in yet (see README): core v1_12_0002's, which holds the slip
    // hooks this service overrides, with the types its members take.
    using CommonPrinterService = jp.co.mivolix.upos.core.v1_12_0002.pntr.CommonPrinterService;
    using ImageCommandStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct;
    using ImageCommandInfo = jp.co.mivolix.upos.core.v1_12_0002.pntr.ImageCommandInfo;
    using BaseCommandSetter = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseCommandSetter;
    using BaseAnalyzeESCSequence = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.BaseAnalyzeESCSequence;
    using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.CharacterInformationStruct;
    using PrinterCommandException = jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.PrinterCommandException;
    using BasePrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting;
    using OutputDataStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.io.OutputDataStruct;
    using StatisticsPrintStruct = jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct;

    /// <summary>
    /// Registers the class with the POS for .NET runtime as a service object of device type
    /// PosPrinter; the runtime discovers service objects through this attribute, and the name
    /// string is the service object name it reports.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-U950", "MIVOLIX TM-U950", 1, 0x0e)]
    public class U950Service : CommonPrinterService
    {
        /// <summary>
        /// Stamp support read from the "Stamp" configuration entry. Only the value 1 enables the
        /// receipt stamp capability for two-byte character types and registers the receipt stamp
        /// command. Any other value, including the 0 a fresh instance keeps when the entry cannot
        /// be read, leaves both off.
        /// </summary>
        protected int m_iXmlStampSupport;

        /// <summary>
        /// Fills only the descriptive name properties; all station, character set and capability
        /// state is set afterwards by the Initialize* and Update* overrides.
        /// </summary>
        public U950Service()
        {
            base.CommonProperties.ServiceObjectDescription = "TM-U950 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
            base.CommonProperties.DeviceDescription = "MIVOLIX TM-U950 Printer";
            base.CommonProperties.DeviceName = "TM-U950";
        }

        /// <summary>
        /// Applies one of four two-byte character types, given as 1, 2, 4 or 8, to both the public
        /// properties and the printer setting. Each case writes the same things: the selectable
        /// character set list, which is a common base list with one extra set for types 2, 4 and 8,
        /// the current character set, CapCharacterSet and CapRecStamp. Any other value skips the
        /// switch, leaving those properties untouched, but still sets the international character
        /// from the default set below.
        /// </summary>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // Default used when iKanjiType matches no case; it then only feeds the international
            // character step after the switch.
            int characterSet = 0x1b5;
            switch (iKanjiType)
            {
                // Single-byte type: CapCharacterSet is set to 0x3e6, the same value
                // InitializeCommonProperties starts with, and stamping is switched off whatever
                // the configuration says.
                case 1:
                    characterSet = 0x1b5;
                    m_objProperties.SetCharacterSetList(new int[] { 0xfe, 0xff, 0x1b5, 850, 0x35a, 860, 0x35f, 0x361 });
                    m_objProperties.SetCharacterSet(characterSet);
                    m_objProperties.SetCapCharacterSet(0x3e6);
                    m_objPrinterSetting.SetCharacterSet(characterSet);
                    m_objProperties.SetCapRecStamp(false);
                    break;

                // Types 2, 4 and 8 differ only in the extra set appended to the list and made
                // current; all three report CapCharacterSet 11 and allow the receipt stamp when
                // m_iXmlStampSupport is 1.
                case 2:
                    characterSet = 0x3a4;
                    m_objProperties.SetCharacterSetList(new int[] { 0xfe, 0xff, 0x1b5, 850, 0x35a, 860, 0x35f, 0x361, 0x3a4 });
                    m_objProperties.SetCharacterSet(characterSet);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(characterSet);
                    // Example: with Stamp configured as 1, type 2 sets CapRecStamp true; with
                    // Stamp 0 or an unreadable entry it is false.
                    m_objProperties.SetCapRecStamp(1 == this.m_iXmlStampSupport);
                    break;

                case 4:
                    characterSet = 950;
                    m_objProperties.SetCharacterSetList(new int[] { 0xfe, 0xff, 0x1b5, 850, 0x35a, 860, 0x35f, 0x361, 950 });
                    m_objProperties.SetCharacterSet(characterSet);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(characterSet);
                    m_objProperties.SetCapRecStamp(1 == this.m_iXmlStampSupport);
                    break;

                case 8:
                    characterSet = 0x3a8;
                    m_objProperties.SetCharacterSetList(new int[] { 0xfe, 0xff, 0x1b5, 850, 0x35a, 860, 0x35f, 0x361, 0x3a8 });
                    m_objProperties.SetCharacterSet(characterSet);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(characterSet);
                    m_objProperties.SetCapRecStamp(1 == this.m_iXmlStampSupport);
                    break;
            }
            // When configuration has not fixed the international character, it is derived from the
            // character set just chosen. Changing the selected set therefore also changes the
            // international character stored in the printer setting.
            if (!this.m_bXmlUsedInterCharacterSet)
            {
                int iChar = this.GetInternalCharConst(characterSet);
                m_objPrinterSetting.SetInternationalCharacter(iChar);
            }
        }

        /// <summary>
        /// Runs the base setup first, then reads the "Stamp" entry from m_objEntry. A missing or
        /// unreadable entry throws inside the try and is ignored, so m_iXmlStampSupport keeps its
        /// previous value, 0 on a fresh instance, and stamping stays disabled.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            base.InitializeServiceSetting();
            try
            {
                this.m_iXmlStampSupport = this.m_objEntry.GetIntValue("Stamp");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the core property object, the printer setting and the three station setting
        /// objects, replacing any earlier ones, then loads device-wide defaults. The per-station
        /// initializers write into the objects created here through indices 0, 1 and 2.
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            m_objProperties = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties();
            m_objPrinterSetting = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonPrinterSetting(0);
            // Slot 2 is created first, but all three slots 0, 1 and 2 are filled, matching the
            // indices used by the journal, receipt and slip initializers.
            m_aobjStationSetting[2] = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting();
            m_aobjStationSetting[0] = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting();
            m_aobjStationSetting[1] = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting();
            // Maps the port's power capability: 1 gives Standard, 2 gives Advanced, and any other
            // value, including 0 or an unknown code, gives None.
            int iPowerStatus = this.m_objPort.GetCapPowerStatus();
            if (iPowerStatus == 1)
            {
                base.CommonProperties.CapPowerReporting = PowerReporting.Standard;
            }
            else if (iPowerStatus == 2)
            {
                base.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
            }
            else
            {
                base.CommonProperties.CapPowerReporting = PowerReporting.None;
            }
            // Both statistics capabilities follow the same XML flag m_bXmlSupportStats, so
            // reporting and updating support are always on or off together.
            m_objProperties.SetCapStatisticsReporting(this.m_bXmlSupportStats);
            m_objProperties.SetCapUpdateStatistics(this.m_bXmlSupportStats);
            // This starting CapCharacterSet is overwritten by SetCharacterSetProperties at the end
            // of this method: types 2, 4 and 8 change it to 11, and type 1 writes the same value
            // again.
            m_objProperties.SetCapCharacterSet(0x3e6);
            m_objProperties.SetCapConcurrentJrnRec(true);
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
            // These starting character set values are likewise replaced by the call at the end of
            // the method, which always receives a recognized type and writes a shorter list of 8
            // or 9 entries.
            m_objProperties.SetCharacterSet(0x1b5);
            m_objProperties.SetCharacterSetList(new int[] { 0xfe, 0xff, 0x1b5, 850, 0x354, 0x35a, 860, 0x35f, 0x361, 0x362, 0x3e7, 0x4e4 });
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(1);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode(1);
            m_objProperties.SetRotateSpecial(1);
            m_objProperties.SetPageModeStation(0);
            // Translates the configured two-byte character option into the type codes
            // SetCharacterSetProperties expects. An option of 1 becomes 2, 2 becomes 8, 3 becomes
            // 4, and anything else, including 0 or out-of-range values, becomes 1. Example: an
            // option of 3 ends with character set 950 made current.
            int iCharacterType = 1;
            switch (this.m_iXmlTwoByteCharacter)
            {
                case 1:
                    iCharacterType = 2;
                    break;

                case 2:
                    iCharacterType = 8;
                    break;

                case 3:
                    iCharacterType = 4;
                    break;

                default:
                    iCharacterType = 1;
                    break;
            }
            // Because the switch always yields 1, 2, 4 or 8, this call always hits a case and
            // rewrites the character set list, the current set, CapCharacterSet and CapRecStamp.
            this.SetCharacterSetProperties(iCharacterType);
        }

        /// <summary>
        /// Journal station defaults on index 2: no bitmap, bar code or rotation support, 30
        /// characters per line by default with 40 selectable, and text metrics for a 6 by 9 dot
        /// character. Values go both to m_objProperties and to the station's own setting object,
        /// and the method ends with SetPrinterSetting for this index, as the receipt and slip
        /// initializers do for theirs.
        /// </summary>
        protected override void InitializeJournalProperties()
        {
            int iIndexPrinter = 2;
            m_objProperties.SetCapStn2Color(false, iIndexPrinter);
            m_objProperties.SetCapStnBarCode(false, iIndexPrinter);
            m_objProperties.SetCapStnBitmap(false, iIndexPrinter);
            m_objProperties.SetCapStnBold(true, iIndexPrinter);
            m_objProperties.SetCapStnCartridgeSensor(0, iIndexPrinter);
            m_objProperties.SetCapStnColor(1, iIndexPrinter);
            m_objProperties.SetCapStnDhigh(true, iIndexPrinter);
            m_objProperties.SetCapStnDwide(true, iIndexPrinter);
            m_objProperties.SetCapStnDwideDhigh(true, iIndexPrinter);
            m_objProperties.SetCapStnEmptySensor(true, iIndexPrinter);
            m_objProperties.SetCapStnItalic(false, iIndexPrinter);
            m_objProperties.SetCapStnLeft90(false, iIndexPrinter);
            // CapRecMarkFeed, CapRecPapercut and CapRecStamp take no station index, so these calls
            // write the same properties InitializeReceiptProperties writes; whichever of the two
            // runs last decides their values.
            m_objProperties.SetCapRecMarkFeed(0);
            m_objProperties.SetCapStnNearEndSensor(true, iIndexPrinter);
            m_objProperties.SetCapRecPapercut(false);
            m_objProperties.SetCapStnPresent(true, iIndexPrinter);
            m_objProperties.SetCapStnRight90(false, iIndexPrinter);
            m_objProperties.SetCapStnRotate180(false, iIndexPrinter);
            // Resets CapRecStamp to false, undoing what SetCharacterSetProperties may have set;
            // InitializeReceiptProperties is the place where it can be turned back on.
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iIndexPrinter);
            m_objProperties.SetStnBarCodeRotationList(new int[0], iIndexPrinter);
            m_objProperties.SetStnBitmapRotationList(new int[0], iIndexPrinter);
            m_objProperties.SetStnCartridgeState(0x10000000, iIndexPrinter);
            m_objProperties.SetStnCurrentCartridge(1, iIndexPrinter);
            m_objProperties.SetStnEmpty(false, iIndexPrinter);
            m_objProperties.SetStnLetterQuality(false, iIndexPrinter);
            m_objProperties.SetStnLineChars(30, iIndexPrinter);
            m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iIndexPrinter);
            m_objProperties.SetStnLineHeight(9, iIndexPrinter);
            m_objProperties.SetStnLineSpacing(12, iIndexPrinter);
            // A line width of 180 with the character width of 6 below gives the default 30
            // characters: 30 × 6 = 180.
            m_objProperties.SetStnLineWidth(180, iIndexPrinter);
            m_objProperties.SetStnNearEnd(false, iIndexPrinter);
            m_objProperties.SetStnSidewaysMaxChars(0, iIndexPrinter);
            m_objProperties.SetStnSidewaysMaxLines(0, iIndexPrinter);
            m_aobjStationSetting[iIndexPrinter].SetFontIndex(0);
            m_aobjStationSetting[iIndexPrinter].SetAlignment(-1);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharHeight(0x10);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharAboveBaseLine(0x10);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharHeight(9);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharWidth(6);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iIndexPrinter].SetLeftMargin(0);
            m_aobjStationSetting[iIndexPrinter].SetLetterQuality(0);
            m_aobjStationSetting[iIndexPrinter].SetLineHeight(9);
            m_aobjStationSetting[iIndexPrinter].SetLineSpacing(12);
            m_aobjStationSetting[iIndexPrinter].SetRotationMode(1);
            this.SetPrinterSetting(iIndexPrinter);
        }

        /// <summary>
        /// Receipt station defaults on index 0. Text metrics and line layout are the same as the
        /// journal's, with bitmap printing, 180-degree rotation, a paper cutter with
        /// RecLinesToPaperCut of 10, and zeroed page mode values while page mode itself is reported
        /// as unsupported.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            int iIndexPrinter = 0;
            m_objProperties.SetCapStn2Color(false, iIndexPrinter);
            m_objProperties.SetCapStnBarCode(false, iIndexPrinter);
            m_objProperties.SetCapStnBitmap(true, iIndexPrinter);
            m_objProperties.SetCapStnBold(true, iIndexPrinter);
            m_objProperties.SetCapStnCartridgeSensor(0, iIndexPrinter);
            m_objProperties.SetCapStnColor(1, iIndexPrinter);
            m_objProperties.SetCapStnDhigh(true, iIndexPrinter);
            m_objProperties.SetCapStnDwide(true, iIndexPrinter);
            m_objProperties.SetCapStnDwideDhigh(true, iIndexPrinter);
            m_objProperties.SetCapStnEmptySensor(true, iIndexPrinter);
            m_objProperties.SetCapStnItalic(false, iIndexPrinter);
            m_objProperties.SetCapStnLeft90(false, iIndexPrinter);
            m_objProperties.SetCapRecMarkFeed(0);
            m_objProperties.SetCapStnNearEndSensor(true, iIndexPrinter);
            m_objProperties.SetCapRecPapercut(true);
            m_objProperties.SetCapStnPresent(true, iIndexPrinter);
            m_objProperties.SetCapStnRight90(false, iIndexPrinter);
            m_objProperties.SetCapStnRotate180(true, iIndexPrinter);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iIndexPrinter);
            m_objProperties.SetCapStnPageMode(false, iIndexPrinter);
            m_objProperties.SetStnBarCodeRotationList(new int[0], iIndexPrinter);
            // The bitmap rotation list holds 1 and 0x103 while the bar code rotation list stays
            // empty, consistent with CapStnBarCode false.
            m_objProperties.SetStnBitmapRotationList(new int[] { 1, 0x103 }, iIndexPrinter);
            m_objProperties.SetStnCartridgeState(0x10000000, iIndexPrinter);
            m_objProperties.SetStnCurrentCartridge(1, iIndexPrinter);
            m_objProperties.SetStnEmpty(false, iIndexPrinter);
            m_objProperties.SetStnLetterQuality(false, iIndexPrinter);
            m_objProperties.SetStnLineChars(30, iIndexPrinter);
            m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iIndexPrinter);
            m_objProperties.SetStnLineHeight(9, iIndexPrinter);
            m_objProperties.SetStnLineSpacing(12, iIndexPrinter);
            m_objProperties.SetStnLineWidth(180, iIndexPrinter);
            m_objProperties.SetStnNearEnd(false, iIndexPrinter);
            m_objProperties.SetStnSidewaysMaxChars(0, iIndexPrinter);
            m_objProperties.SetStnSidewaysMaxLines(0, iIndexPrinter);
            m_objProperties.SetPageModeArea(new Size(0, 0), iIndexPrinter);
            m_objProperties.SetPageModeDescriptor(0, iIndexPrinter);
            m_objProperties.SetPageModePrintDirection(0, iIndexPrinter);
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iIndexPrinter);
            m_objProperties.SetPageModeHorizontalPosition(0, iIndexPrinter);
            m_objProperties.SetPageModeVerticalPosition(0, iIndexPrinter);
            m_objProperties.SetRecLinesToPaperCut(10);
            // Stamp capability needs two conditions: the configured Stamp value is 1 and
            // CapCharacterSet is not 0x3e6. CapCharacterSet has already been set by
            // SetCharacterSetProperties, so type 1 (0x3e6) keeps stamping off even when
            // configured, while types 2, 4 and 8 (11) allow it. Example: Stamp 1 with two-byte
            // option 1 gives type 2, CapCharacterSet 11 and CapRecStamp true.
            if ((1 == this.m_iXmlStampSupport) && (this.m_objProperties.GetCapCharacterSet() != 0x3e6))
            {
                m_objProperties.SetCapRecStamp(true);
            }
            m_aobjStationSetting[iIndexPrinter].SetFontIndex(0);
            m_aobjStationSetting[iIndexPrinter].SetAlignment(-1);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharHeight(0x10);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharAboveBaseLine(0x10);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharHeight(9);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharWidth(6);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iIndexPrinter].SetLeftMargin(0);
            m_aobjStationSetting[iIndexPrinter].SetLetterQuality(0);
            m_aobjStationSetting[iIndexPrinter].SetLineHeight(9);
            m_aobjStationSetting[iIndexPrinter].SetLineSpacing(12);
            m_aobjStationSetting[iIndexPrinter].SetRotationMode(1);
            this.SetPrinterSetting(iIndexPrinter);
        }

        /// <summary>
        /// Slip station defaults on index 1. Bitmap printing and 180-degree rotation match the
        /// receipt, but the slip has a 400-dot line with 66 characters by default and 88
        /// selectable. It supports full slips but not two-sided printing, and StnEmpty starts true,
        /// unlike the receipt and journal.
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            int iIndexPrinter = 1;
            m_objProperties.SetCapStn2Color(false, iIndexPrinter);
            m_objProperties.SetCapStnBarCode(false, iIndexPrinter);
            m_objProperties.SetCapStnBitmap(true, iIndexPrinter);
            m_objProperties.SetCapStnBold(true, iIndexPrinter);
            m_objProperties.SetCapStnCartridgeSensor(0, iIndexPrinter);
            m_objProperties.SetCapStnColor(1, iIndexPrinter);
            m_objProperties.SetCapStnDhigh(true, iIndexPrinter);
            m_objProperties.SetCapStnDwide(true, iIndexPrinter);
            m_objProperties.SetCapStnDwideDhigh(true, iIndexPrinter);
            m_objProperties.SetCapStnEmptySensor(true, iIndexPrinter);
            m_objProperties.SetCapStnItalic(false, iIndexPrinter);
            m_objProperties.SetCapStnLeft90(false, iIndexPrinter);
            m_objProperties.SetCapStnNearEndSensor(true, iIndexPrinter);
            m_objProperties.SetCapStnPresent(true, iIndexPrinter);
            m_objProperties.SetCapStnRight90(false, iIndexPrinter);
            m_objProperties.SetCapStnRotate180(true, iIndexPrinter);
            m_objProperties.SetCapStnUnderline(true, iIndexPrinter);
            m_objProperties.SetCapStnPageMode(false, iIndexPrinter);
            m_objProperties.SetStnBarCodeRotationList(new int[0], iIndexPrinter);
            m_objProperties.SetStnBitmapRotationList(new int[] { 1, 0x103 }, iIndexPrinter);
            m_objProperties.SetStnCartridgeState(0x10000000, iIndexPrinter);
            m_objProperties.SetStnCurrentCartridge(1, iIndexPrinter);
            m_objProperties.SetStnEmpty(true, iIndexPrinter);
            m_objProperties.SetStnLetterQuality(false, iIndexPrinter);
            // 0x42 is 66 and 0x58 is 88 characters; 66 × 6 = 396 dots fits within the 400-dot line
            // width set below.
            m_objProperties.SetStnLineChars(0x42, iIndexPrinter);
            m_objProperties.SetStnLineCharsList(new int[] { 0x42, 0x58 }, iIndexPrinter);
            m_objProperties.SetStnLineHeight(9, iIndexPrinter);
            m_objProperties.SetStnLineSpacing(12, iIndexPrinter);
            m_objProperties.SetStnLineWidth(400, iIndexPrinter);
            m_objProperties.SetStnNearEnd(false, iIndexPrinter);
            m_objProperties.SetStnSidewaysMaxChars(0, iIndexPrinter);
            m_objProperties.SetStnSidewaysMaxLines(0, iIndexPrinter);
            m_objProperties.SetPageModeArea(new Size(0, 0), iIndexPrinter);
            m_objProperties.SetPageModeDescriptor(0, iIndexPrinter);
            m_objProperties.SetPageModePrintDirection(0, iIndexPrinter);
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iIndexPrinter);
            m_objProperties.SetPageModeHorizontalPosition(0, iIndexPrinter);
            m_objProperties.SetPageModeVerticalPosition(0, iIndexPrinter);
            // Slip-only values: SlpMaxLines and SlpLinesNearEndToEnd start at 0, and the print
            // side starts at 0.
            m_objProperties.SetCapSlpBothSidesPrint(false);
            m_objProperties.SetCapSlpFullslip(true);
            m_objProperties.SetSlpLinesNearEndToEnd(0);
            m_objProperties.SetSlpMaxLines(0);
            m_objProperties.SetSlpPrintSide(0);
            m_aobjStationSetting[iIndexPrinter].SetFontIndex(0);
            m_aobjStationSetting[iIndexPrinter].SetAlignment(-1);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharHeight(0x10);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[iIndexPrinter].SetCurrent2ByteCharAboveBaseLine(0x10);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharHeight(9);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharWidth(6);
            m_aobjStationSetting[iIndexPrinter].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iIndexPrinter].SetLeftMargin(0);
            m_aobjStationSetting[iIndexPrinter].SetLetterQuality(0);
            m_aobjStationSetting[iIndexPrinter].SetLineHeight(9);
            m_aobjStationSetting[iIndexPrinter].SetLineSpacing(12);
            m_aobjStationSetting[iIndexPrinter].SetRotationMode(1);
            this.SetPrinterSetting(iIndexPrinter);
        }

        /// <summary>
        /// Uses values from m_objPrinterInit in four steps. It re-applies the character set for the
        /// reported kanji type, drops one character set for older firmware, and resets printer-wide
        /// defaults. It then takes a cloned snapshot of the printer setting as m_objDeviceSetting.
        /// </summary>
        protected override void UpdateProperties()
        {
            bool bResult = false;
            // Device setting 2 is taken as the kanji type and passed on unchanged; if it is not 1,
            // 2, 4 or 8, SetCharacterSetProperties leaves the properties from initialization in
            // place.
            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
            SetCharacterSetProperties(iKanjiType);
            int iFirmId = m_objPrinterInit.GetFirmID();
            int iSlipFunction = m_objPrinterInit.GetSlipFunction();
            // The removal applies when slip function bit 8 is set and the firmware ID is below 8,
            // or when the bit is clear and the ID is below 7. Example: ID 7 removes the set only
            // if bit 8 is set; ID 6 always removes it; ID 8 or higher never does.
            if ((((iFirmId < 8) && ((iSlipFunction & 8) != 0)) || ((iFirmId < 7) && ((iSlipFunction & 8) == 0))))
            {
                int[] document = m_objProperties.GetCharacterSetList();
                int iDeleteIndex;
                // Linear search for 0x35a: bResult records that it was found, and iDeleteIndex
                // keeps its position because the loop breaks there. If the value is absent, the
                // list is left unchanged.
                for (iDeleteIndex = 0; iDeleteIndex < document.Length; iDeleteIndex++)
                {
                    if (document[iDeleteIndex] == 0x35a)
                    {
                        bResult = true;
                        break;
                    }
                }
                if (bResult)
                {
                    // Builds a list one entry shorter by copying the entries before and after the
                    // found index. Example: a 9-entry list with 0x35a at index 4 gives an 8-entry
                    // list. Entries 0–3 are copied first, then source entries 5–8 land at 4–7, a
                    // count of 8 − 4 = 4.
                    int[] objArray1 = new int[(document.Length - 1)];
                    Array.Copy(document, 0, objArray1, 0, iDeleteIndex);
                    Array.Copy(document, iDeleteIndex + 1, objArray1, iDeleteIndex, objArray1.Length - iDeleteIndex);
                    m_objProperties.SetCharacterSetList(objArray1);
                }
            }
            // Printer-wide defaults are reset whichever firmware branch ran: buffer flag false,
            // typeface 0 with an empty name, no escape sequence inclusion, slip selection 1 and
            // station 0.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetSlipSelection(1);
            m_objPrinterSetting.SetStation(0);
            long iProperties = 0x580L;
            m_objPrinterSetting.SetIndependentProperties(iProperties);
            // The snapshot is a separate object obtained from Clone after all the settings above.
            // CancelErrorCondition later calls UpdateProperties(null) on it again, as done here.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// Instantiates one command setter per station from the XML class and assembly names, then
        /// creates the capability struct that the Initialize*UsingCommand methods fill.
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // The service fails with NoService when all three class names are null, or when all
            // three are empty; other combinations go on to CreateInstance.
            if ((((base.m_astrXmlCmdSetClass[2] == null) && (base.m_astrXmlCmdSetClass[0] == null)) && (base.m_astrXmlCmdSetClass[1] == null)) || (((base.m_astrXmlCmdSetClass[2].Length == 0) && (base.m_astrXmlCmdSetClass[0].Length == 0)) && (base.m_astrXmlCmdSetClass[1].Length == 0)))
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            try
            {
                // A failure creating or casting any of the three setters, tried in the order
                // journal, receipt, slip, is reported as the same NoService error without the
                // original exception.
                base.m_aobjCommandSetter[2] = (BaseCommandSetter)base.CreateInstance(base.m_astrXmlCmdSetClass[2], base.m_astrXmlCmdSetClassAssem[2]);
                base.m_aobjCommandSetter[0] = (BaseCommandSetter)base.CreateInstance(base.m_astrXmlCmdSetClass[0], base.m_astrXmlCmdSetClassAssem[0]);
                base.m_aobjCommandSetter[1] = (BaseCommandSetter)base.CreateInstance(base.m_astrXmlCmdSetClass[1], base.m_astrXmlCmdSetClassAssem[1]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
            // Created after the setters and shared by all three stations; each station's values
            // are stored in it under that station's index.
            base.m_objCapStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.DeviceCapabilityStruct();
        }

        /// <summary>
        /// Runs in a fixed order: journal, receipt, slip. Each step writes its station's values
        /// into the shared m_objCapStruct before handing that struct to its own setter.
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            this.InitializeJrnUsingCommand();
            this.InitializeRecUsingCommand();
            this.InitializeSlpUsingCommand();
        }

        /// <summary>
        /// Journal (index 2) setup: fills this station's entries in m_objCapStruct, describes fonts
        /// 0 and 1, hands the struct to the index-2 setter, then registers each command string with
        /// that setter. It has no cutter and zero cutter distances, and adds none of the stamp or
        /// slip commands the other two stations register.
        /// </summary>
        protected virtual void InitializeJrnUsingCommand()
        {
            int iIndexPrinter = 2;
            m_objCapStruct.SetDefaultCharHeight(9, iIndexPrinter);
            m_objCapStruct.SetDefaultCharWidth(6, iIndexPrinter);
            m_objCapStruct.SetCapAlignment(true, iIndexPrinter);
            m_objCapStruct.SetBaseLineDots(9, iIndexPrinter);
            m_objCapStruct.SetCapLeftMargin(true, iIndexPrinter);
            m_objCapStruct.SetCapReverseVideo(false, iIndexPrinter);
            m_objCapStruct.SetCapShading(false, iIndexPrinter);
            m_objCapStruct.SetCutterType(0, iIndexPrinter);
            m_objCapStruct.SetDistanceHeadToCutter(0, iIndexPrinter);
            m_objCapStruct.SetDistanceStampToCutter(0, iIndexPrinter);
            m_objCapStruct.SetFixedKanjiFont(0, iIndexPrinter);
            m_objCapStruct.SetHeadType(1, iIndexPrinter);
            m_objCapStruct.SetKanjiFontNumber(1, iIndexPrinter);
            m_objCapStruct.SetLineSpacingMax(0xff, iIndexPrinter);
            m_objCapStruct.SetLineSpacingMin(0, iIndexPrinter);
            m_objCapStruct.SetMaxTimesFontHeight(2, iIndexPrinter);
            m_objCapStruct.SetMaxTimesFontWidth(2, iIndexPrinter);
            m_objCapStruct.SetPrintDpiX(0x4b, iIndexPrinter);
            m_objCapStruct.SetPrintDpiY(0x48, iIndexPrinter);
            m_objCapStruct.SetReverseFeedMax(0xff, iIndexPrinter);
            m_objCapStruct.SetStationPresent(true, iIndexPrinter);
            m_objCapStruct.SetUnderLineThicknessMax(1, iIndexPrinter);
            m_objCapStruct.SetMaxPageHeight(0, iIndexPrinter);
            // Font 0 is 12 by 9 with two-byte characters 18 (0x12) by 9. Font 1 is cloned from it
            // and changes only its type and single-byte width, to 9, so it keeps the same two-byte
            // size.
            CharacterInformationStruct fontAInfo = new CharacterInformationStruct();
            fontAInfo.SetFontType(0);
            fontAInfo.SetWidth(12);
            fontAInfo.SetHeight(9);
            fontAInfo.SetUnit(1);
            fontAInfo.SetKanjiWidth(0x12);
            fontAInfo.SetKanjiHeight(9);
            fontAInfo.SetKanjiUnit(1);
            CharacterInformationStruct fontBInfo = (CharacterInformationStruct)fontAInfo.Clone();
            fontBInfo.SetFontType(1);
            fontBInfo.SetWidth(9);
            fontBInfo.SetHeight(9);
            fontBInfo.SetUnit(1);
            m_objCapStruct.SetFontInfo(fontAInfo, 0, iIndexPrinter);
            m_objCapStruct.SetFontInfo(fontBInfo, 1, iIndexPrinter);
            // The setter receives the shared struct, which at this point also holds the values
            // written for any station set up earlier.
            m_aobjCommandSetter[iIndexPrinter].SetDeviceCapability(m_objCapStruct);
            try
            {
                m_aobjCommandSetter[iIndexPrinter].SetCommandAlignment("\x001ba");
                m_aobjCommandSetter[iIndexPrinter].SetCommandBold("\x001bE");
                m_aobjCommandSetter[iIndexPrinter].SetCommandClearError("");
                m_aobjCommandSetter[iIndexPrinter].SetCommandCodepage("\x001bt");
                m_aobjCommandSetter[iIndexPrinter].SetCommandFont("\x001b!");
                m_aobjCommandSetter[iIndexPrinter].SetCommandFontSize("\x001b!");
                m_aobjCommandSetter[iIndexPrinter].SetCommandGetStatusRealTime("\x0010\x0004");
                m_aobjCommandSetter[iIndexPrinter].SetCommandInternationalChar("\x001bR");
                m_aobjCommandSetter[iIndexPrinter].SetCommandKanjiUnderline("\x001c-");
                m_aobjCommandSetter[iIndexPrinter].SetCommandLineHead("\x001bd\x0001");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPagePrint("\f");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPanelSwitch("\x001bc5");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPosition(0, "\x001b$");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPrintLF("\x001bd");
                m_aobjCommandSetter[iIndexPrinter].SetCommandQuality("\x001bU");
                m_aobjCommandSetter[iIndexPrinter].SetCommandReverseFeed("\x001be");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectPrinter("\x001b=\x0001");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectPrintSheet("\x001bc0");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectSettingSheet("\x001bc1");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSetLF("\x001b3");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnderline("\x001b-");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnitFeed("\x001bJ");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnitReverseFeed("\x001bK");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUpsideDown("\x001b{");
            }
            catch (IllegalParameterException exception)
            {
                // A command string the setter rejects surfaces as a PosControlException with error
                // code −1 and extended code 0, carrying the setter's message and the original
                // exception; the receipt and slip methods do the same.
                throw new PosControlException(exception.GetMessage(), (ErrorCode)(-1), 0, exception);
            }
        }

        /// <summary>
        /// Receipt (index 0) version of the journal setup, with the same fonts and command strings.
        /// It adds a cutter of type 0x60 with head-to-cutter distance 0x7b and stamp-to-cutter
        /// distance 0x8f, a cutter command and, only when Stamp is 1, a stamp command.
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int iIndexPrinter = 0;
            m_objCapStruct.SetDefaultCharHeight(9, iIndexPrinter);
            m_objCapStruct.SetDefaultCharWidth(6, iIndexPrinter);
            m_objCapStruct.SetCapAlignment(true, iIndexPrinter);
            m_objCapStruct.SetBaseLineDots(9, iIndexPrinter);
            m_objCapStruct.SetCapLeftMargin(true, iIndexPrinter);
            m_objCapStruct.SetCapReverseVideo(false, iIndexPrinter);
            m_objCapStruct.SetCapShading(false, iIndexPrinter);
            m_objCapStruct.SetCutterType(0x60, iIndexPrinter);
            m_objCapStruct.SetDistanceHeadToCutter(0x7b, iIndexPrinter);
            m_objCapStruct.SetDistanceStampToCutter(0x8f, iIndexPrinter);
            m_objCapStruct.SetFixedKanjiFont(0, iIndexPrinter);
            m_objCapStruct.SetHeadType(1, iIndexPrinter);
            m_objCapStruct.SetKanjiFontNumber(1, iIndexPrinter);
            m_objCapStruct.SetLineSpacingMax(0xff, iIndexPrinter);
            m_objCapStruct.SetLineSpacingMin(0, iIndexPrinter);
            m_objCapStruct.SetMaxTimesFontHeight(2, iIndexPrinter);
            m_objCapStruct.SetMaxTimesFontWidth(2, iIndexPrinter);
            m_objCapStruct.SetPrintDpiX(0x4b, iIndexPrinter);
            m_objCapStruct.SetPrintDpiY(0x48, iIndexPrinter);
            m_objCapStruct.SetReverseFeedMax(0xff, iIndexPrinter);
            m_objCapStruct.SetStationPresent(true, iIndexPrinter);
            m_objCapStruct.SetUnderLineThicknessMax(1, iIndexPrinter);
            m_objCapStruct.SetMaxPageHeight(0, iIndexPrinter);
            CharacterInformationStruct fontAInfo = new CharacterInformationStruct();
            fontAInfo.SetFontType(0);
            fontAInfo.SetWidth(12);
            fontAInfo.SetHeight(9);
            fontAInfo.SetUnit(1);
            fontAInfo.SetKanjiWidth(0x12);
            fontAInfo.SetKanjiHeight(9);
            fontAInfo.SetKanjiUnit(1);
            CharacterInformationStruct fontBInfo = (CharacterInformationStruct)fontAInfo.Clone();
            fontBInfo.SetFontType(1);
            fontBInfo.SetWidth(9);
            fontBInfo.SetHeight(9);
            fontBInfo.SetUnit(1);
            m_objCapStruct.SetFontInfo(fontAInfo, 0, iIndexPrinter);
            m_objCapStruct.SetFontInfo(fontBInfo, 1, iIndexPrinter);
            m_aobjCommandSetter[iIndexPrinter].SetDeviceCapability(m_objCapStruct);
            try
            {
                m_aobjCommandSetter[iIndexPrinter].SetCommandAlignment("\x001ba");
                m_aobjCommandSetter[iIndexPrinter].SetCommandBold("\x001bE");
                m_aobjCommandSetter[iIndexPrinter].SetCommandClearError("");
                m_aobjCommandSetter[iIndexPrinter].SetCommandCodepage("\x001bt");
                m_aobjCommandSetter[iIndexPrinter].SetCommandCutter("\x001b");
                m_aobjCommandSetter[iIndexPrinter].SetCommandFont("\x001b!");
                m_aobjCommandSetter[iIndexPrinter].SetCommandFontSize("\x001b!");
                m_aobjCommandSetter[iIndexPrinter].SetCommandGetStatusRealTime("\x0010\x0004");
                m_aobjCommandSetter[iIndexPrinter].SetCommandInternationalChar("\x001bR");
                m_aobjCommandSetter[iIndexPrinter].SetCommandKanjiUnderline("\x001c-");
                m_aobjCommandSetter[iIndexPrinter].SetCommandLineHead("\x001bd\x0001");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPagePrint("\f");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPanelSwitch("\x001bc5");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPosition(0, "\x001b$");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPrintLF("\x001bd");
                m_aobjCommandSetter[iIndexPrinter].SetCommandQuality("\x001bU");
                m_aobjCommandSetter[iIndexPrinter].SetCommandReverseFeed("\x001be");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectPrinter("\x001b=\x0001");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectPrintSheet("\x001bc0");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectSettingSheet("\x001bc1");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSetLF("\x001b3");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnderline("\x001b-");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnitFeed("\x001bJ");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnitReverseFeed("\x001bK");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUpsideDown("\x001b{");
                // The stamp command is registered only when Stamp is configured as 1; unlike
                // CapRecStamp in InitializeReceiptProperties, no character set check is made here.
                if (1 == this.m_iXmlStampSupport)
                {
                    m_aobjCommandSetter[iIndexPrinter].SetCommandStamp("\x001bo");
                }
            }
            catch (IllegalParameterException exception)
            {
                throw new PosControlException(exception.GetMessage(), (ErrorCode)(-1), 0, exception);
            }
        }

        /// <summary>
        /// Slip (index 1) version of the setup, with the same capabilities and fonts as the
        /// journal. It adds the SlipCancelInsertion, SlipEndInsertion, SlipRemain, SlipRemove and
        /// SlipClampTime commands, which CancelErrorCondition and SendLoadingCommand later fetch
        /// from this setter.
        /// </summary>
        protected virtual void InitializeSlpUsingCommand()
        {
            int iIndexPrinter = 1;
            m_objCapStruct.SetDefaultCharHeight(9, iIndexPrinter);
            m_objCapStruct.SetDefaultCharWidth(6, iIndexPrinter);
            m_objCapStruct.SetCapAlignment(true, iIndexPrinter);
            m_objCapStruct.SetBaseLineDots(9, iIndexPrinter);
            m_objCapStruct.SetCapLeftMargin(true, iIndexPrinter);
            m_objCapStruct.SetCapReverseVideo(false, iIndexPrinter);
            m_objCapStruct.SetCapShading(false, iIndexPrinter);
            m_objCapStruct.SetCutterType(0, iIndexPrinter);
            m_objCapStruct.SetDistanceHeadToCutter(0, iIndexPrinter);
            m_objCapStruct.SetDistanceStampToCutter(0, iIndexPrinter);
            m_objCapStruct.SetFixedKanjiFont(0, iIndexPrinter);
            m_objCapStruct.SetHeadType(1, iIndexPrinter);
            m_objCapStruct.SetKanjiFontNumber(1, iIndexPrinter);
            m_objCapStruct.SetLineSpacingMax(0xff, iIndexPrinter);
            m_objCapStruct.SetLineSpacingMin(0, iIndexPrinter);
            m_objCapStruct.SetMaxTimesFontHeight(2, iIndexPrinter);
            m_objCapStruct.SetMaxTimesFontWidth(2, iIndexPrinter);
            m_objCapStruct.SetPrintDpiX(0x4b, iIndexPrinter);
            m_objCapStruct.SetPrintDpiY(0x48, iIndexPrinter);
            m_objCapStruct.SetReverseFeedMax(0xff, iIndexPrinter);
            m_objCapStruct.SetStationPresent(true, iIndexPrinter);
            m_objCapStruct.SetUnderLineThicknessMax(1, iIndexPrinter);
            m_objCapStruct.SetMaxPageHeight(0, iIndexPrinter);
            CharacterInformationStruct fontAInfo = new CharacterInformationStruct();
            fontAInfo.SetFontType(0);
            fontAInfo.SetWidth(12);
            fontAInfo.SetHeight(9);
            fontAInfo.SetUnit(1);
            fontAInfo.SetKanjiWidth(0x12);
            fontAInfo.SetKanjiHeight(9);
            fontAInfo.SetKanjiUnit(1);
            CharacterInformationStruct fontBInfo = (CharacterInformationStruct)fontAInfo.Clone();
            fontBInfo.SetFontType(1);
            fontBInfo.SetWidth(9);
            fontBInfo.SetHeight(9);
            fontBInfo.SetUnit(1);
            m_objCapStruct.SetFontInfo(fontAInfo, 0, iIndexPrinter);
            m_objCapStruct.SetFontInfo(fontBInfo, 1, iIndexPrinter);
            m_aobjCommandSetter[iIndexPrinter].SetDeviceCapability(m_objCapStruct);
            try
            {
                m_aobjCommandSetter[iIndexPrinter].SetCommandAlignment("\x001ba");
                m_aobjCommandSetter[iIndexPrinter].SetCommandBold("\x001bE");
                m_aobjCommandSetter[iIndexPrinter].SetCommandClearError("");
                m_aobjCommandSetter[iIndexPrinter].SetCommandCodepage("\x001bt");
                m_aobjCommandSetter[iIndexPrinter].SetCommandFont("\x001b!");
                m_aobjCommandSetter[iIndexPrinter].SetCommandFontSize("\x001b!");
                m_aobjCommandSetter[iIndexPrinter].SetCommandGetStatusRealTime("\x0010\x0004");
                m_aobjCommandSetter[iIndexPrinter].SetCommandInternationalChar("\x001bR");
                m_aobjCommandSetter[iIndexPrinter].SetCommandKanjiUnderline("\x001c-");
                m_aobjCommandSetter[iIndexPrinter].SetCommandLineHead("\x001bd\x0001");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPagePrint("\f");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPanelSwitch("\x001bc5");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPosition(0, "\x001b$");
                m_aobjCommandSetter[iIndexPrinter].SetCommandPrintLF("\x001bd");
                m_aobjCommandSetter[iIndexPrinter].SetCommandQuality("\x001bU");
                m_aobjCommandSetter[iIndexPrinter].SetCommandReverseFeed("\x001be");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectPrinter("\x001b=\x0001");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectPrintSheet("\x001bc0");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSelectSettingSheet("\x001bc1");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSetLF("\x001b3");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSlipCancelInsertion("");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSlipEndInsertion("\x001bc0");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSlipRemain("\x001dr\x0003");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSlipRemove("\f");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnderline("\x001b-");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnitFeed("\x001bJ");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUnitReverseFeed("\x001bK");
                m_aobjCommandSetter[iIndexPrinter].SetCommandUpsideDown("\x001b{");
                m_aobjCommandSetter[iIndexPrinter].SetCommandSlipClampTime("\x001bf");
            }
            catch (IllegalParameterException exception)
            {
                throw new PosControlException(exception.GetMessage(), (ErrorCode)(-1), 0, exception);
            }
        }

        /// <summary>
        /// Reads device setting 2, the value UpdateProperties treats as the kanji type. Every
        /// station's kanji font number becomes 1 when it equals 2 and 0 otherwise, replacing the 1
        /// written by the Initialize*UsingCommand methods. Example: a reported type of 4 or 8 sets
        /// all three stations to 0.
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            int iKanjiFntNb = 0;
            if (((int)m_objPrinterInit.GetDeviceSetting(2)) == 2)
            {
                iKanjiFntNb = 1;
            }
            m_objCapStruct.SetKanjiFontNumber(iKanjiFntNb, 2);
            m_objCapStruct.SetKanjiFontNumber(iKanjiFntNb, 0);
            m_objCapStruct.SetKanjiFontNumber(iKanjiFntNb, 1);
        }

        /// <summary>
        /// Builds two image command tables, assigned to station index 0 and station index 1, each
        /// with 0x9b as its download memory size. Both tables hold the same two entries: a normal
        /// one with command type 0x101 and a sideways one with command type 1. Each entry uses
        /// scale 1, function type 1 and 8 line feed dots. objJrnSetting is the table that goes to
        /// index 1.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            ImageCommandInfo[] objPrinterSetting = new ImageCommandInfo[2];
            ImageCommandInfo[] objJrnSetting = new ImageCommandInfo[2];
            int i = 0;
            ImageCommandInfo info = new ImageCommandInfo();
            ImageCommandStruct imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(0x101);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(1);
            imageCommandStruct.SetLineFeedDots(8);
            info.SetNormal(true);
            info.SetSideway(false);
            info.SetPrintBitmap(true);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            objPrinterSetting[i++] = info;
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(1);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(1);
            imageCommandStruct.SetLineFeedDots(8);
            info.SetNormal(true);
            info.SetSideway(true);
            info.SetPrintBitmap(true);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            objPrinterSetting[i++] = info;
            // Restarts the fill position for the second array; each array holds exactly two
            // entries, so i reaches 2 in both.
            i = 0;
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(0x101);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(1);
            imageCommandStruct.SetLineFeedDots(8);
            info.SetNormal(true);
            info.SetSideway(false);
            info.SetPrintBitmap(true);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            objJrnSetting[i++] = info;
            info = new ImageCommandInfo();
            imageCommandStruct = new ImageCommandStruct();
            imageCommandStruct.SetCommandType(1);
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(1);
            imageCommandStruct.SetLineFeedDots(8);
            info.SetNormal(true);
            info.SetSideway(true);
            info.SetPrintBitmap(true);
            info.SetSetBitmap(true);
            info.SetImageCommandStruct(imageCommandStruct);
            objJrnSetting[i++] = info;
            // Independent-station mode is turned off first. Each SetImageCommandInfo and
            // SetDownloadMemorySize pair follows the SetStationIndex call for its station, index 0
            // then index 1.
            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(objPrinterSetting);
            m_objImageCommandControl.SetDownloadMemorySize(0x9b);
            m_objImageCommandControl.SetStationIndex(1);
            m_objImageCommandControl.SetImageCommandInfo(objJrnSetting);
            m_objImageCommandControl.SetDownloadMemorySize(0x9b);
        }

        /// <summary>
        /// Left empty, so no bar code list is built, consistent with every station reporting
        /// CapStnBarCode false.
        /// </summary>
        protected override void SetBarCodeList()
        {
        }

        /// <summary>
        /// Maps a two-station code, with bit 0x8000 already cleared by PrintTwoNormal, to the
        /// station indices that the first and second data strings go to. A code of 3 gives indices
        /// 0 then 2, 5 gives 1 then 2, and 6 gives 0 then 1. Any other code returns −1 in both
        /// entries.
        /// </summary>
        protected virtual int[] ParseStationIndex(int iStations)
        {
            int[] document = new int[2];
            switch (iStations)
            {
                case 3:
                    document[0] = 0;
                    document[1] = 2;
                    return document;

                case 5:
                    document[0] = 1;
                    document[1] = 2;
                    return document;

                case 6:
                    document[0] = 0;
                    document[1] = 1;
                    return document;
            }
            document[0] = -1;
            document[1] = -1;
            return document;
        }

        /// <summary>
        /// Returns a new two-element array whose entries come from
        /// m_objPrinterSetting.GetPrinterSetting for each index in turn; only the first two entries
        /// of aiStationIndex are read.
        /// </summary>
        protected virtual BasePrinterSetting[] CreatePrinterSettingArray(int[] aiStationIndex)
        {
            BasePrinterSetting[] objArray = new BasePrinterSetting[2];
            for (int i = 0; i < objArray.Length; i++)
            {
                objArray[i] = m_objPrinterSetting.GetPrinterSetting(aiStationIndex[i]);
            }
            return objArray;
        }

        /// <summary>
        /// Takes the base lookup and, when one is found, sets scale 1 by 1 and function type 0, not
        /// the function type 1 stored by CreateImageCommandStruct; a null from the base is passed
        /// through unchanged.
        /// </summary>
        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            ImageCommandStruct imageCommandStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
            if (imageCommandStruct == null)
            {
                return imageCommandStruct;
            }
            imageCommandStruct.SetHeightScale(1);
            imageCommandStruct.SetWidthScale(1);
            imageCommandStruct.SetFunctionType(0);
            return imageCommandStruct;
        }

        /// <summary>
        /// Clears a slip error by sending the slip remove command followed by the slip
        /// cancel-insertion command to spool index 1 as a single output block. The confirm state's
        /// clear flag is raised only around this work. A PosControlException from the send or from
        /// the refresh below is caught here and not passed to the caller.
        /// </summary>
        protected override void CancelErrorCondition()
        {
            int iSpoolIndex = 1;
            ByteArray array = new ByteArray();
            byte[] bCommand = m_aobjCommandSetter[iSpoolIndex].GetCommandSlipRemove();
            array.Append(bCommand);
            byte[] cancelInsertionCommand = m_aobjCommandSetter[iSpoolIndex].GetCommandSlipCancelInsertion();
            array.Append(cancelInsertionCommand);
            OutputDataStruct outputDataStruct = new OutputDataStruct();
            outputDataStruct.SetDataInformation(array.GetBytes(), null, null, true);
            try
            {
                // Raised before sending and lowered in finally, so the flag does not stay set
                // after an exception.
                m_objConfirmState.SetClear(true);
                this.SendOutputData(outputDataStruct, 1, false, false, true);
                try
                {
                    // Resetting the slip selection to −1 is attempted, but any exception from it
                    // is ignored so the device setting refresh below still runs.
                    m_objConfirmState.SetSlipSelect(-1);
                }
                catch (Exception)
                {
                }
                // Calls UpdateProperties(null) on the m_objDeviceSetting snapshot taken in
                // UpdateProperties; this step is skipped when the send throws, because control
                // jumps to the catch.
                m_objDeviceSetting.UpdateProperties(null);
            }
            catch (PosControlException)
            {
            }
            finally
            {
                m_objConfirmState.SetClear(false);
            }
        }

        /// <summary>
        /// Prints two strings on two stations in one operation, under the instance lock. The base
        /// method runs first, then the data is checked and converted for the current character set.
        /// An analyzer class named in XML turns each string into a command byte array for its
        /// station, and both arrays are sent in one OutputDataStruct. Each station's statistics
        /// then record one printed line.
        /// </summary>
        public override void PrintTwoNormal(PrinterStation stations, string strData1, string strData2)
        {
            lock (this)
            {
                PrinterStation stationOriginal = stations;
                // Called with the unmodified station value before any of the checks below.
                base.PrintTwoNormal(stations, strData1, strData2);
                int iStations = (int)stationOriginal;
                string firstData = strData1;
                string secondData = strData2;
                // −32769 is ~0x8000, so only bit 0x8000 is cleared. Example: 0x8003 becomes 3,
                // which ParseStationIndex maps to indices 0 and 2.
                iStations &= -32769;
                // A null first string fails with Illegal and extended code 0x3ec; an empty first
                // string is accepted.
                if (firstData == null)
                {
                    throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3ec);
                }
                // A null or empty second string is replaced by the first, so both stations print
                // the same text.
                if ((secondData == null) || (secondData.Length == 0))
                {
                    secondData = firstData;
                }
                int[] iStationIndex_Two = this.ParseStationIndex(iStations);
                for (int i = 0; i < iStationIndex_Two.Length; i++)
                {
                    // If either target station has a transaction print in progress, the call fails
                    // with Illegal and extended code 0x3ed before any command is built.
                    if (m_aobjTransactionPrint[iStationIndex_Two[i]] != null)
                    {
                        throw new PosControlException("Under transaction printing.", ErrorCode.Illegal, 0x3ed);
                    }
                }
                string[] astrData = new string[] { firstData, secondData };
                // For character sets 0xfe and 0xff, the text is converted to bytes using
                // m_iBinaryConversion, then widened back into a string with one char per byte,
                // each holding 0–255. Example: bytes 0x41 0xC8 become chars U+0041 and U+00C8. A
                // conversion failure becomes the same 0x3ec error as a null first string.
                if ((base.CharacterSet == 0xfe) || (base.CharacterSet == 0xff))
                {
                    for (int i = 0; i < astrData.Length; i++)
                    {
                        byte[] data = null;
                        try
                        {
                            data = this.ConvertStringToBytes(astrData[i], m_iBinaryConversion);
                        }
                        catch (PosControlException)
                        {
                            throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 0x3ec);
                        }
                        char[] chArray = new char[data.Length];
                        for (int j = 0; j < chArray.Length; j++)
                        {
                            chArray[j] = (char)(data[j] & 0xff);
                        }
                        astrData[i] = new string(chArray);
                    }
                }
                // Built by two separate calls. The last settings are handed to each analyzer as
                // its starting state, and the current settings receive the analyzer's need-feed
                // flag; both arrays then travel in the output struct.
                BasePrinterSetting[] objCurrentPrinterSetting = this.CreatePrinterSettingArray(iStationIndex_Two);
                BasePrinterSetting[] objLastPrinterSetting = this.CreatePrinterSettingArray(iStationIndex_Two);
                BaseAnalyzeESCSequence[] objEsc_Two = new BaseAnalyzeESCSequence[2];
                byte[][] bCommand = new byte[2][];
                for (int i = 0; i < iStationIndex_Two.Length; i++)
                {
                    try
                    {
                        // A new analyzer is created for each station from that station's XML class
                        // and assembly names. It is then wired to the station's command setter and
                        // to the shared capability struct.
                        objEsc_Two[i] = (BaseAnalyzeESCSequence)base.CreateInstance(base.m_astrXmlNormalClass[iStationIndex_Two[i]], base.m_astrXmlNormalClassAssem[iStationIndex_Two[i]]);
                        try
                        {
                            objEsc_Two[i].SetCommandCreator(m_aobjCommandSetter[iStationIndex_Two[i]]);
                            objEsc_Two[i].SetDeviceCapability(m_objCapStruct);
                            try
                            {
                                // Each string is analyzed separately: astrData[i] is turned into
                                // commands for station iStationIndex_Two[i].
                                bCommand[i] = objEsc_Two[i].CreatePrintCommand(astrData[i], m_objProperties, objLastPrinterSetting[i]);
                                objCurrentPrinterSetting[i].SetBuffer(objEsc_Two[i].GetNeedFeed());
                            }
                            catch (PrinterCommandException exception)
                            {
                                // Failures are translated in layers. A PrinterCommandException
                                // keeps its own error code and extended code, and an
                                // IllegalParameterException becomes code −1. A PosControlException
                                // produced here passes through unchanged, and any other exception
                                // becomes code −1 with its message.
                                throw new PosControlException(exception.GetMessage(), (ErrorCode)exception.GetErrorCode(), exception.GetErrorCodeExtended(), exception);
                            }
                        }
                        catch (IllegalParameterException exception2)
                        {
                            throw new PosControlException(exception2.GetMessage(), (ErrorCode)(-1), exception2);
                        }
                    }
                    catch (PosControlException)
                    {
                        throw;
                    }
                    catch (Exception exception3)
                    {
                        throw new PosControlException(exception3.Message, (ErrorCode)(-1), exception3);
                    }
                }
                OutputDataStruct outputDataStruct = new OutputDataStruct();
                outputDataStruct.SetDataInformation(bCommand, objCurrentPrinterSetting, objLastPrinterSetting, true);
                // Both stations' bytes go out in one call using the current AsyncMode; statistics
                // are updated only if this returns without throwing.
                this.SendOutputData(outputDataStruct, base.AsyncMode, true, false);
                StatisticsPrintStruct[] analyzeResult = new StatisticsPrintStruct[2];
                // Every station gets a line printed count of 1 in the statistics taken from its
                // analyzer, whatever the data contained.
                for (int i = 0; i < iStationIndex_Two.Length; i++)
                {
                    analyzeResult[i] = objEsc_Two[i].GetStatisticsPrintStruct();
                    analyzeResult[i].SetLinePrintedCount(1);
                    m_objServiceHelper.SetPrintData(analyzeResult[i]);
                }
            }
        }

        /// <summary>
        /// Handles slip loading for a selection code. For 0x457 it sends the clamp time command
        /// (from m_iXmlSlipClampTime) and the end-insertion command for the current slip selection,
        /// then sets the confirm state to 0x458. For 0x464 it sets the state to 0x458 without
        /// sending anything, and any other code does nothing.
        /// </summary>
        protected override void SendLoadingCommand(int iSlipSelect)
        {
            byte[] now = new byte[0];
            int iSpoolIndex = 1;
            // Both commands come from the slip setter at index 1 and are joined into one byte
            // array, so they go out in a single send.
            if (iSlipSelect == 0x457)
            {
                ByteArray array = new ByteArray();
                array.Append(m_aobjCommandSetter[iSpoolIndex].GetCommandSlipClampTime(m_iXmlSlipClampTime));
                array.Append(m_aobjCommandSetter[iSpoolIndex].GetCommandSlipEndInsertion(m_objPrinterSetting.GetSlipSelection()));
                now = array.GetBytes();
            }
            else if (iSlipSelect == 0x464)
            {
                try
                {
                    m_objConfirmState.SetSlipSelect(0x458);
                }
                catch (Exception exception)
                {
                    // Errors from SetSlipSelect are matched on their exact message text: the
                    // transmit-failure message becomes ErrorCode.Failure, and anything else
                    // becomes code −1, with the original exception attached in both cases.
                    if ("An Error occured while transmitting data" == exception.Message)
                    {
                        throw new PosControlException(exception.Message, ErrorCode.Failure, exception);
                    }
                    throw new PosControlException(exception.Message, (ErrorCode)(-1), exception);
                }
            }
            // Only the 0x457 branch fills the array, so only that code sends data here; for 0x464
            // the array stays empty and the state is not set a second time.
            if (now.Length != 0)
            {
                // The slip selection state moves to 0x458 only after this send returns; if the
                // send throws, the state is left as it was.
                this.SendOutputCommand(now, 1, true, true, -1, true);
                try
                {
                    m_objConfirmState.SetSlipSelect(0x458);
                }
                catch (Exception exception2)
                {
                    if ("An Error occured while transmitting data" == exception2.Message)
                    {
                        // Same message-based mapping as in the 0x464 branch: the transmit-failure
                        // text gives Failure, anything else −1.
                        throw new PosControlException(exception2.Message, ErrorCode.Failure, exception2);
                    }
                    throw new PosControlException(exception2.Message, (ErrorCode)(-1), exception2);
                }
            }
        }
    }
}
