/*
 * Defines two POS for .NET printer service objects that derive from T81IIService and replace its
 * receipt-station setup with their own numbers. T81IIIService runs the base receipt initialization
 * first. It then overwrites the column counts, line width, sideways lines and page-mode area
 * according to the configured paper width, and its UpdateProperties later derives the same values
 * from the device's DIP setting and the current font. T81IIM42CService sets the whole receipt
 * capability set itself, fixes 42 or 60 columns at 546 dots and registers its command strings and
 * font metrics. It also overrides SetLineChars so a requested column count rounds up to a
 * supported one. In both classes UpdateProperties runs in the same order: character set, line and
 * page geometry, sideways limits, a printer setting cloned into the device setting, then line
 * characters and lines-to-paper-cut.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using static jp.co.mivolix.upos.T81II.pntr.T81IIIDefine;
using DeviceCommonStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.DeviceCapabilityStruct;
namespace jp.co.mivolix.upos.T81II.pntr {
    #region T81III Print Service for POS for .NET

    /// <summary>
    /// Registers the class with POS for .NET as a PosPrinter service object under the device name
    /// that the constructor also stores, for service object version 1.14.
    /// </summary>
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-T81III", "MIVOLIX TM-T81III", 1, 14)]
    public class T81IIIService : T81IIService {
        #region Constructor
        /// <summary>
        /// Only identity values are set here: description, device name and the helper's
        /// development-start value. All capability and geometry setup happens later in the
        /// overridden initialize and update methods.
        /// </summary>
        public T81IIIService() {
            // Description
            base.CommonProperties.DeviceDescription = "TM-T81III Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2019";
            // Kept equal to the name given in the ServiceObject attribute, so the reported device
            // name matches the registered one.
            base.CommonProperties.DeviceName = "TM-T81III";

            // Scheduled development date
            m_objServiceHelper.m_iDevelopmentStart = 2019;
        }
        #endregion
        #region Protected Member Methods
        /// <summary>
        ///  Initialize the reception printing capacity and property
        /// </summary>
        protected override void InitializeReceiptProperties() {
            // Specify information/property that you should overwrite in the first station the receipt by the device of T81III.
            base.InitializeReceiptProperties();

            // Alias of the shared property store. Every setter below writes into the same receipt
            // properties the base initialization has just filled, so only the values that differ
            // need to be set again.
            PrinterCommonProperties prop = m_objProperties;
            // All values in this method go to the receipt station only.
            int iStationIndex = PrinterStation.posPrinterStationReceipt;

            // Replaces the value set by the base initialization: this service reports no near-end
            // sensor on the receipt station.
            prop.SetCapStnNearEndSensor(false, iStationIndex); // Paper-end near sensor

            // Defaults for the page-mode area. Both branches below replace the width, while the
            // height stays 1662 dots for either paper width.
            int iWidthDotsForPageMode = 576;
            int iHeightDotsForPageMode = 1662;
            // Here the paper width comes from the XML configuration. UpdateProperties takes it
            // from the device's DIP setting instead.
            if (m_iXmlRecPaperSize == DeviceWidth.W58mm) {
                // Narrow paper: 35 columns by default on a 420-dot line, with 46 as the
                // alternative. The 46 entry is the one paired with Font10Cpi further down.
                prop.SetStnLineChars(35, iStationIndex);
                prop.SetStnLineCharsList(new int[] { 35, 46 }, iStationIndex);
                prop.SetStnLineWidth(420, iStationIndex);
                prop.SetStnSidewaysMaxLines(14, iStationIndex);
                iWidthDotsForPageMode = 420;
            }
            else {
                // Wide paper: 48 columns by default on a 576-dot line, with 64 as the alternative
                // that pairs with Font10Cpi.
                prop.SetStnLineChars(48, iStationIndex);
                prop.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
                prop.SetStnLineWidth(576, iStationIndex);
                prop.SetStnSidewaysMaxLines(17, iStationIndex);
                iWidthDotsForPageMode = 576;
            }
            // The area is width by height in dots, for example 420 × 1662 on narrow paper or 576 ×
            // 1662 otherwise.
            prop.SetPageModeArea(new System.Drawing.Size(iWidthDotsForPageMode, iHeightDotsForPageMode), iStationIndex);

            // An empty string means no column count was configured, so the paper-width defaults
            // above stand.
            if (!m_strXmlRecCharactersPerLine.Equals("")) {
                // The configured count is first written straight into the property, then passed to
                // SetLineChars so the font and dependent settings can follow it.
                int lineChars = int.Parse(m_strXmlRecCharactersPerLine);

                //Set recLineChars.
                prop.SetStnLineChars(lineChars, iStationIndex);
                // Any exception from SetLineChars is discarded, so an unsupported configured count
                // does not stop initialization, and the value written just above remains.
                try {
                    SetLineChars(iStationIndex, lineChars);
                }
                catch (Exception) {
                }

                //Change Font B
                if (lineChars == 46 || lineChars == 64) {
                    // This runs after SetLineChars, so for 46 or 64 columns the station ends up on
                    // Font10Cpi whatever SetLineChars chose.
                    m_aobjStationSetting[iStationIndex].SetFontIndex(DefaultFont.Font10Cpi);
                }
            }
        }
        /// <summary>
        ///  Update property which changed due to change of this device printer setting
        /// </summary>
        protected override void UpdateProperties() {
            // Recomputes receipt geometry from what the device reports through m_objPrinterInit,
            // rather than from the XML configuration used at initialization.
            PrinterCommonProperties prop = m_objProperties;
            int iStationIndex = PrinterStation.posPrinterStationReceipt;

            // Current character set
            int iCharacterSetProperty = (int)m_objPrinterInit.GetDeviceSetting(
                SettingIndex.CharacterSet);

            // Sets the character set.
            SetCharacterSetProperties(iCharacterSetProperty);

            // The DIP setting holds the paper-width field among other bits.
            int iPrinterSetting = (int)m_objPrinterInit.GetDeviceSetting(SettingIndex.DIP);

            int iHeightDotsForPageMode = 1662;
            int iWidthDotsForPageMode = 576;
            // Masks out the width field and divides by DeviceWidthMagnifyingPower to bring it down
            // to a plain DeviceWidth value before comparing it with W58mm.
            if ((iPrinterSetting & DeviceWidthMask) / DeviceWidthMagnifyingPower ==
                DeviceWidth.W58mm) {
                // On narrow paper the column count follows the current font: Font10Cpi gives 46,
                // any other font 35.
                if (m_aobjStationSetting[iStationIndex].GetFontIndex() == DefaultFont.Font10Cpi) {
                    prop.SetStnLineChars(46, iStationIndex);
                }
                else {
                    prop.SetStnLineChars(35, iStationIndex);
                }
                prop.SetStnLineCharsList(new int[] { 35, 46 }, iStationIndex);
                prop.SetStnLineWidth(420, iStationIndex);
                prop.SetStnSidewaysMaxLines(14, iStationIndex);
                iWidthDotsForPageMode = 420;
            }
            else {
                // Same rule on wide paper: 64 for Font10Cpi and 48 otherwise. Sideways max lines
                // is set to 19 in this branch.
                if (m_aobjStationSetting[iStationIndex].GetFontIndex() == DefaultFont.Font10Cpi) {
                    prop.SetStnLineChars(64, iStationIndex);
                }
                else {
                    prop.SetStnLineChars(48, iStationIndex);
                }
                prop.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
                prop.SetStnLineWidth(576, iStationIndex);
                prop.SetStnSidewaysMaxLines(19, iStationIndex);
                iWidthDotsForPageMode = 576;
            }
            // Width is 420 or 576 dots and height stays 1662, the same sizes as at initialization.
            prop.SetPageModeArea(new System.Drawing.Size(iWidthDotsForPageMode, iHeightDotsForPageMode), iStationIndex);

            // Recomputes the sideways maximums for the receipt station after its line width, line
            // count and page-mode area have been replaced above.
            this.UpdateSidewaysMaxLines(iStationIndex);
            this.UpdateSidewaysMaxChars(iStationIndex);

            // make the ObjectSetting of printer
            long alItemValue = PrinterSettingItem.ALL_ITEM;
            // Prepares the printer setting object with all setting items, no buffering, no
            // escape-sequence inclusion, an empty typeface name and the receipt station.
            m_objPrinterSetting.SetIndependentProperties(alItemValue);             //Specified item.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(FontTypeface.Hiragino);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(POS_IG.PTR_ES_NONE);
            m_objPrinterSetting.SetStation(iStationIndex);

            // The device setting is replaced by a clone taken only after the printer setting is
            // fully configured, then updated with a null argument.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);

            // Set the line character
            try {
                // Re-applies the column count chosen above through SetLineChars so the font and
                // related settings match it. A failure is ignored and the property keeps the value
                // set above.
                SetLineChars(PrinterStation.posPrinterStationReceipt, prop.GetStnLineChars(iStationIndex));
            }
            catch (System.Exception) {
            }

            // Lines-to-paper-cut is recomputed last, after the column count and font are final.
            UpdateRecLinesToPaperCut();
        }
        #endregion
    }

    #endregion

    #region T81IIM 42 Column Mode driver for POS for .NET

    /// <summary>
    /// Registers a second PosPrinter service object with its own device name, also for service
    /// object version 1.14.
    /// </summary>
    [Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-T81II-42C", "MIVOLIX TM-T81II 42 Column Mode", 1, 14)]
    public class T81IIM42CService : T81IIService {
        #region Constructor
        /// <summary>
        /// As in the other class, only the description, device name and the helper's
        /// development-start value are set here.
        /// </summary>
        public T81IIM42CService() {
            // Description
            base.CommonProperties.DeviceDescription = "MIVOLIX TM-T81II Printer 42 Column Mode";
            base.CommonProperties.DeviceName = "TM-T81II-42C";
            // Scheduled development date
            m_objServiceHelper.m_iDevelopmentStart = 2017;
        }
        #endregion
        #region Protected Member Methods
        /// <summary>
        ///  Update property which changed due to change of this device printer setting
        /// </summary>
        protected override void UpdateProperties() {
            PrinterCommonProperties prop = m_objProperties;
            // Alias of m_objCapStruct. Its maximum page height is updated below together with the
            // page-mode area.
            DeviceCommonStruct devCap = m_objCapStruct;
            int iStationIndex = PrinterStation.posPrinterStationReceipt;
            
            // Current character set
            int iCharacterSetProperty = (int)m_objPrinterInit.GetDeviceSetting(
                SettingIndex.CharacterSet);
            // Sets the character set.
            SetCharacterSetProperties(iCharacterSetProperty);

            // The setting read under SerialReceiveErrorStatus is tested only for the
            // StationConnection.Red bit, which switches the station between two-color and
            // black-only.
            int SerialReceiveErrorStatus = (int)m_objPrinterInit.GetDeviceSetting(SettingIndex.SerialReceiveErrorStatus);

            int iHeightDotsForPageMode = 1662;
            int iWidthDotsForPageMode = 546;
            // With the bit set, the page-mode height drops to 831 dots, half of 1662, and the
            // station reports two colors. Otherwise it is black only with 1662 dots.
            if ((SerialReceiveErrorStatus & StationConnection.Red) == StationConnection.Red) {
                iHeightDotsForPageMode = 831;
                prop.SetCapStn2Color(true, iStationIndex);
                prop.SetCapStnColor(Color.all, iStationIndex);
            }
            else {
                prop.SetCapStn2Color(false, iStationIndex);
                prop.SetCapStnColor(Color.black, iStationIndex);
                iHeightDotsForPageMode = 1662;
            }
            // The same height goes into the capability structure here and into the page-mode area
            // below, for example 546 × 831 in two-color mode.
            devCap.SetMaxPageHeight(iHeightDotsForPageMode, iStationIndex);
            // Font10Cpi gives 60 columns and any other font 42. Both values are in the list set on
            // the next line.
            if (m_aobjStationSetting[iStationIndex].GetFontIndex() == DefaultFont.Font10Cpi) {
                prop.SetStnLineChars(60, iStationIndex);
            }
            else {
                prop.SetStnLineChars(42, iStationIndex);
            }
            prop.SetStnLineCharsList(new int[] { 42, 60 }, iStationIndex);
            prop.SetStnLineWidth(546, iStationIndex);
            prop.SetStnSidewaysMaxLines(18, iStationIndex);
            // The width does not depend on color or font: it is always 546 dots for this service.
            iWidthDotsForPageMode = 546;
            prop.SetPageModeArea(new System.Drawing.Size(iWidthDotsForPageMode, iHeightDotsForPageMode), iStationIndex);

            // Sideways maximums are refreshed for the receipt station after its width, line count
            // and page area are stored.
            this.UpdateSidewaysMaxLines(iStationIndex);
            this.UpdateSidewaysMaxChars(iStationIndex);

            // make the ObjectSetting of printer
            long alItemValue = PrinterSettingItem.ALL_ITEM;
            // Prepares the printer setting the same way as the other class before it is cloned
            // into the device setting.
            m_objPrinterSetting.SetIndependentProperties(alItemValue);             //Specified item.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(FontTypeface.Hiragino);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(POS_IG.PTR_ES_NONE);
            m_objPrinterSetting.SetStation(iStationIndex);

            // The clone is taken after the printer setting is configured, then updated with a null
            // argument.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);

            // Set the line character
            try {
                // SetLineChars here is the override in this class. It rounds to a listed value and
                // sets the font index to that value's position.
                SetLineChars(PrinterStation.posPrinterStationReceipt, prop.GetStnLineChars(iStationIndex));
            }
            catch (System.Exception) {
            }

            // Recomputed after the column count and font index are final.
            UpdateRecLinesToPaperCut();
        }
        /// <summary>
        /// Initialize command to use.
        /// </summary>
        protected override void InitializeRecUsingCommand() {
            // Builds the receipt capability structure once at setup, hands it to the command
            // setter, then registers the command strings that the setter uses. Finally it fills
            // the melody table.
            CommandStruct defCmd;                                      // Command information
            int iStationIndex = PrinterStation.posPrinterStationReceipt;
            DeviceCommonStruct devCap = m_objCapStruct;
            int iHeightDotsForPageMode = 0;

            // The narrow-font structure is cloned from a fresh normal-font one before any field is
            // set, and every field of both is then set explicitly below.
            CharacterInformationStruct charStructNor = new CharacterInformationStruct();

            // Copies the normal character.
            CharacterInformationStruct charStructNrw = (CharacterInformationStruct)charStructNor.Clone();

            // Initializes the device capability.
            devCap.SetDefaultCharHeight(24, iStationIndex);
            // Default character cell is 13 × 24 with the baseline at 21, on a head reported as 203
            // × 203 dpi.
            devCap.SetDefaultCharWidth(13, iStationIndex);
            devCap.SetCapAlignment(true, iStationIndex);
            devCap.SetBaseLineDots(21, iStationIndex);
            devCap.SetCapLeftMargin(true, iStationIndex);
            devCap.SetCapReverseVideo(true, iStationIndex);
            devCap.SetCapShading(false, iStationIndex);
            // A full cutter is reported, 100 dots from the head, with no stamp offset and no
            // reverse feed.
            devCap.SetCutterType(Cutter.FullCutter, iStationIndex);
            devCap.SetDistanceHeadToCutter(0x64, iStationIndex);                //100 dots
            devCap.SetDistanceStampToCutter(0, iStationIndex);                  //0 dots
            devCap.SetFixedKanjiFont(FixedKanjiFont.UnFixed, iStationIndex);
            devCap.SetHeadType(HeadType.ThermalFinished, iStationIndex);
            devCap.SetKanjiFontNumber(posStaffFontList.Font1, iStationIndex);
            // Line spacing is bounded to 1 through 255, and fonts may be scaled up to 8 times in
            // each direction.
            devCap.SetLineSpacingMax(255, iStationIndex);
            devCap.SetLineSpacingMin(1, iStationIndex);
            devCap.SetMaxTimesFontHeight(8, iStationIndex);
            devCap.SetMaxTimesFontWidth(8, iStationIndex);
            devCap.SetPrintDpiX(203, iStationIndex);
            devCap.SetPrintDpiY(203, iStationIndex);
            devCap.SetReverseFeedMax(0, iStationIndex);
            devCap.SetStationPresent(true, iStationIndex);
            devCap.SetUnderLineThicknessMax(2, iStationIndex);
            devCap.SetARPInstall(ARPSetting.Installed, iStationIndex);
            devCap.SetStrikeThrough(true, iStationIndex);

            // The page height comes from the XML two-color flag here, whereas UpdateProperties
            // later chooses it from the device setting.
            if (m_bXmlTwoColor) {
                iHeightDotsForPageMode = 831;
            }
            else {
                iHeightDotsForPageMode = 1662;
            }
            devCap.SetMaxPageHeight(iHeightDotsForPageMode, iStationIndex);

            // Font A uses a 13 × 24 single-byte cell. Font B below uses 9 × 17. Both share a 26 ×
            // 24 double-byte cell.
            charStructNor.SetFontType(posCharacterTypeValues.PS_FONTTYPE_A);
            charStructNor.SetWidth(13);
            charStructNor.SetHeight(24);
            charStructNor.SetUnit(0);
            charStructNor.SetKanjiWidth(26);
            charStructNor.SetKanjiHeight(24);
            charStructNor.SetKanjiUnit(0);

            charStructNrw.SetFontType(posCharacterTypeValues.PS_FONTTYPE_B);
            charStructNrw.SetWidth(9);
            charStructNrw.SetHeight(17);
            charStructNrw.SetUnit(0);
            charStructNrw.SetKanjiWidth(26);
            charStructNrw.SetKanjiHeight(24);
            charStructNrw.SetKanjiUnit(0);

            // Both fonts are stored under their type before the structure is handed to the command
            // setter.
            devCap.SetFontInfo(charStructNor, posCharacterTypeValues.PS_FONTTYPE_A, iStationIndex);
            devCap.SetFontInfo(charStructNrw, posCharacterTypeValues.PS_FONTTYPE_B, iStationIndex);

            // The capability structure is given to the setter before any command string is
            // registered.
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(devCap);

            // Initializes the command to use.
            try {
                // The command strings are fixed byte sequences for this device. Any setter may
                // reject its value with IllegalParameterException, which is rewrapped below.
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationIndex].SetCommandClearData(Command.PS_XO);
                m_aobjCommandSetter[iStationIndex].SetCommandClearError(Command.PS_H_);
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\00");
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStationIndex].SetCommandFontType("\u001BM");
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(posPrinterStation.posPrinterStationReceipt, "\u001B$");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(posPrinterStation.posPrinterStationSlip, "\u001D$");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\u001Cp");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\u001D(L\u0006");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(posPrinterStation.posPrinterStationReceipt, "\u001BL");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
                m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\u001B(A\u0003\0a");
            }
            catch (IllegalParameterException e) {
                // Rethrown as a PosControlException that keeps the original message and the
                // original exception as inner exception, with error code -1 cast to ErrorCode.
                throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)(-1), e);
            }

            // Calculates and sets SidewaysMaxChars.
            UpdateSidewaysMaxChars(iStationIndex);

            // Melody table of seven rows with three integers each. The first column runs 1 to 5
            // and then 100 and 101, and the second column runs 1 to 7.
            m_iMelodyParameter = new int[7][];
            m_iMelodyParameter[0] = new int[] { 1, 1, 1200 };
            m_iMelodyParameter[1] = new int[] { 2, 2, 1200 };
            m_iMelodyParameter[2] = new int[] { 3, 3, 1500 };
            m_iMelodyParameter[3] = new int[] { 4, 4, 800 };
            m_iMelodyParameter[4] = new int[] { 5, 5, 1200 };
            m_iMelodyParameter[5] = new int[] { 100, 6, 600 };
            m_iMelodyParameter[6] = new int[] { 101, 7, 600 };
        }
        /// <summary>
        /// Set line char.
        /// </summary>
        /// <param name="iStationIndex">Station index.</param>
        /// <param name="iLineChars">line char.</param>
        protected override void SetLineChars(int iStationIndex, int iLineChars) {
            //Check whether it is possible to set it in LineChars.
            int[] iLineCharsList = GetLineCharsList(iStationIndex);
            // Rounds the requested column count up to the nearest entry of the station's
            // LineCharsList and selects the font whose index is that entry's position. With {42,
            // 60}, a request of 50 becomes 60 with font index 1, and 42 stays 42 with font index
            // 0.
            int recDefault = 0;
            int recSet = 0;

            // Each difference is the list entry minus the request. A non-negative value marks an
            // entry that is wide enough.
            int[] recLineChars = new int[iLineCharsList.Length];
            for (int i = 0; i <= iLineCharsList.Length - 1; i++) {
                recLineChars[i] = iLineCharsList[i] - iLineChars;
            }
            // First pass: finds the largest entry that is at least the request. If no entry is
            // wide enough, index 0 remains.
            for (int i = 0; i <= recLineChars.Length - 1; i++) {
                if ((recLineChars[i] >= 0) && (iLineCharsList[recDefault] < iLineCharsList[i])) {
                    recDefault = i;
                }
            }

            // Rejects zero, negatives and anything wider than that entry. For 61 with {42, 60},
            // the differences are {-19, -1}, the index stays 0, 61 > 42, and an Illegal error with
            // posPrinterIllegalParameter is thrown.
            if (iLineChars <= 0 || iLineChars > iLineCharsList[recDefault]) {
                Microsoft.PointOfService.PosControlException ex = new Microsoft.PointOfService.PosControlException("Parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    PosPrinterErrorCode.posPrinterIllegalParameter);
                throw ex;
            }
            // The current line spacing is captured before the font change and written back
            // afterwards to both the property and the station setting, so changing columns keeps
            // the spacing.
            int orgLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);
            // Second pass picks the smallest non-negative difference, the narrowest entry that
            // still fits. For 50 with {42, 60}, the differences are {-8, 10}, so index 0 is
            // skipped as negative and index 1 wins.
            recDefault = 0;
            for (int i = 0; i <= recLineChars.Length - 1; i++) {
                if (recLineChars[i] >= 0) {
                    if (recLineChars[recDefault] < 0) {
                        recDefault = i;
                    }
                    if (recLineChars[recDefault] > recLineChars[i]) {
                        recDefault = i;
                    }
                }
            }
            iLineChars = iLineCharsList[recDefault];
            // The font index is the position in the list, so the LineCharsList order must match
            // the font order.
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(recDefault);
            m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
            m_objProperties.SetStnLineSpacing(orgLineSpacing, iStationIndex);
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(orgLineSpacing);
            // Font metrics and lines-to-paper-cut are refreshed only after the new column count
            // and the restored spacing are stored.
            SetCharcterFontInfo(iStationIndex);
            UpdateRecLinesToPaperCut();
        }
        /// <summary>
        ///  Initialize the reception printing capacity and property
        /// </summary>
        protected override void InitializeReceiptProperties() {
            // Does not call the base initialization, so every receipt capability and property this
            // service reports is set in this method.
            PrinterCommonProperties prop = m_objProperties;
            int iStationIndex = PrinterStation.posPrinterStationReceipt;

            prop.SetCapStn2Color(false, iStationIndex);          // 2 colors printing
            prop.SetCapStnBarCode(true, iStationIndex);         // Bar code drawing
            prop.SetCapStnBitmap(true, iStationIndex);      // Bit map printing
            prop.SetCapStnBold(true, iStationIndex);        // "Emphasis (bold typeface) depending on PrintingMode is possible.
            prop.SetCapStnCartridgeSensor(0, iStationIndex);                                // Ribbon cartridge state acquisition
            prop.SetCapStnColor(Color.black, iStationIndex);                  // Color can be specified.
            prop.SetCapStnDhigh(true, iStationIndex);                       // "dh" can be specified in FontName.
            prop.SetCapStnDwide(true, iStationIndex);                       // "dw" can be specified in FontName.
            prop.SetCapStnDwideDhigh(true, iStationIndex);                  // "wh" can be specified in FontName.
            prop.SetCapStnEmptySensor(true, iStationIndex);                 // Paper-out sensor
            prop.SetCapStnItalic(false, iStationIndex);            // "It" can be specified in FontName.
            prop.SetCapStnLeft90(true, iStationIndex);                  // Rotating print(Left 90 degree)
            prop.SetCapRecMarkFeed(0);                  // Ticket stamp printing
            prop.SetCapStnNearEndSensor(true, iStationIndex);           // Paper-end near sensor
            prop.SetCapRecPapercut(true);                // Paper cut.
            prop.SetCapStnPresent(true, iStationIndex);                 // Acquisition of the state of existence
            prop.SetCapStnRight90(true, iStationIndex);                 // Rotating print(Right 90 degree)
            prop.SetCapStnRotate180(true, iStationIndex);               // Rotating print(180 degree rotating)
            prop.SetCapRecStamp(false);                 // Cap for ticket stamp processing
            prop.SetCapStnUnderline(true, iStationIndex);                   // Underline Printing
            prop.SetCapStnPageMode(true, iStationIndex);                    // Page mode
            // Bar codes and bitmaps may both be printed normal, rotated left or right by 90
            // degrees, or turned by 180 degrees.
            prop.SetStnBarCodeRotationList(new int[] {
                POS_IG.PTR_BC_ROTATE_NORMAL,
                POS_IG.PTR_BC_ROTATE_LEFT90,
                POS_IG.PTR_BC_ROTATE_RIGHT90,
                POS_IG.PTR_BC_ROTATE_180 }, iStationIndex);
            prop.SetStnBitmapRotationList(new int[] {
                POS_IG.PTR_BM_ROTATE_NORMAL,
                POS_IG.PTR_BM_ROTATE_LEFT90,
                POS_IG.PTR_BM_ROTATE_RIGHT90,
                POS_IG.PTR_BM_ROTATE_180 }, iStationIndex);
            prop.SetStnCartridgeState(posPrinterCartridgeSensors.posPrinterCartridgeOk,
                iStationIndex);                // Ribbon cartridge state
            prop.SetStnCurrentCartridge(posPrinterCartridge.posPrinterCartridgeThermal,
                iStationIndex);                     // Current ribbon cartridge
            prop.SetStnEmpty(false, iStationIndex);                                 // Paper-out sensor
            prop.SetStnLetterQuality(false, iStationIndex);                         // main
            // Defaults are 42 columns with 60 as the alternative, a 546-dot line, line height 24
            // and line spacing 30.
            prop.SetStnLineChars(42, iStationIndex);
            prop.SetStnLineCharsList(new int[] { 42, 60 }, iStationIndex);
            prop.SetStnLineHeight(24, iStationIndex);
            prop.SetStnLineSpacing(30, iStationIndex);
            prop.SetStnLineWidth(546, iStationIndex);
            prop.SetStnNearEnd(false, iStationIndex);
            // Sideways max chars starts at 127 and is replaced further down by 69 or 138,
            // depending on the two-color flag.
            prop.SetStnSidewaysMaxChars(127, iStationIndex);
            prop.SetStnSidewaysMaxLines(18, iStationIndex);
            // The descriptor is the sum of the Left, Right, Horizontal and Down values.
            prop.SetPageModeDescriptor(T81IIIDefine.PageModeDescriptor.Left + T81IIIDefine.PageModeDescriptor.Right +
                T81IIIDefine.PageModeDescriptor.Horizontal + T81IIIDefine.PageModeDescriptor.Down, iStationIndex);
            prop.SetPageModePrintDirection(PageModeDirection.Horizontal, iStationIndex);// Horizontal.
            // The page-mode print area starts empty at the origin.
            prop.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iStationIndex);
            prop.SetPageModeHorizontalPosition(0, iStationIndex);                   // Horizontal direction "0" dot.
            prop.SetPageModeVerticalPosition(0, iStationIndex);                     // Vertical direction "0" dot.
            prop.SetRecLinesToPaperCut(4);                  // 4 lines.

            int iWidthDotsForPageMode = 546;
            int iHeightDotsForPageMode = 1662;

            prop.SetStnLineChars(42, iStationIndex);
            prop.SetStnLineCharsList(new int[] { 42, 60 }, iStationIndex);
            prop.SetStnLineWidth(546, iStationIndex);
            prop.SetStnSidewaysMaxLines(18, iStationIndex);
            prop.SetStnSidewaysMaxChars(127, iStationIndex);
            iWidthDotsForPageMode = 546;
            // The XML two-color flag sets sideways max chars to 69, reports two colors with red
            // and black, and uses an 831-dot page height. Otherwise the values are 138 characters
            // and 1662 dots.
            if (m_bXmlTwoColor) {
                prop.SetStnSidewaysMaxChars(69, iStationIndex);
                prop.SetCapStn2Color(true, iStationIndex);
                prop.SetCapStnColor(Color.red | Color.black, iStationIndex);
                iHeightDotsForPageMode = 831;
            }
            else {
                prop.SetStnSidewaysMaxChars(138, iStationIndex);
                iHeightDotsForPageMode = 1662;
            }
            // The area is 546 × 831 in two-color mode and 546 × 1662 otherwise.
            prop.SetPageModeArea(new System.Drawing.Size(iWidthDotsForPageMode,
                iHeightDotsForPageMode), iStationIndex);
            prop.SetRecLinesToPaperCut(4);

            // The station setting matches the font A metrics registered in
            // InitializeRecUsingCommand: a 13 × 24 cell, baseline 21 and a 26-dot double-byte
            // width.
            m_aobjStationSetting[iStationIndex].SetFontIndex(DefaultFont.Font12Cpi); // Standard font(12x24)
            m_aobjStationSetting[iStationIndex].SetAlignment(posAlignment.Left);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(26);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);        // main.
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);          // Estimated 24 dots.
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);

            m_aobjStationSetting[iStationIndex].SetRotationMode(posRotationMode.Normal);

            // Pushes the station setting into the printer setting before any configured overrides
            // are applied.
            SetPrinterSetting(iStationIndex);

            // An empty string means no configured column count, so 42 stays.
            if (!m_strXmlRecCharactersPerLine.Equals("")) {
                int lineChars = int.Parse(m_strXmlRecCharactersPerLine);

                //Set recLineChars.
                prop.SetStnLineChars(lineChars, iStationIndex);
                try {
                    // The override above rounds, for example, 50 up to 60. If it throws for 0, a
                    // negative value or anything above 60, the exception is ignored and the raw
                    // value from the previous property write remains.
                    SetLineChars(iStationIndex, lineChars);
                }
                catch (Exception) {
                }
                // A configured 60 also selects Font10Cpi, matching the position of 60 in the list.
                if (lineChars == 60) {
                    m_aobjStationSetting[iStationIndex].SetFontIndex(DefaultFont.Font10Cpi);
                }
            }
                // -1 means no line spacing was configured. A configured value is written to the
                // property and then applied, with any exception from SetLineSpacing ignored.
                if (m_iXmlRecLineSpacing != -1) {
                    int lineSpacing = m_iXmlRecLineSpacing;

                    prop.SetStnLineSpacing(lineSpacing, iStationIndex);
                    try {
                        SetLineSpacing(iStationIndex, lineSpacing, false);
                    }
                    catch (Exception) {
                    }
                }
        }

        /// <summary>
        /// Update command information to use when drawing process starts.
        /// </summary>
        protected override void UpdateUsingCommand() {
            // Re-applies the same capability values and font metrics as InitializeRecUsingCommand
            // before drawing starts. It registers no command strings and no strike-through or ARP
            // setting.
            int recDefaultIndex = 0;

            DeviceCommonStruct devCap = m_objCapStruct;
            // Both the capability index and the index passed to UpdateSidewaysMaxChars are the
            // literal 0.
            int iStationIndex = 0;

            CharacterInformationStruct charStructNor = new CharacterInformationStruct();

            // Copies the normal character.
            CharacterInformationStruct charStructNrw = (CharacterInformationStruct)charStructNor.Clone();

            // Initializes the device capability.
            devCap.SetDefaultCharHeight(24, iStationIndex);
            devCap.SetDefaultCharWidth(13, iStationIndex);
            devCap.SetCapAlignment(true, iStationIndex);
            devCap.SetBaseLineDots(21, iStationIndex);
            devCap.SetCapLeftMargin(true, iStationIndex);
            devCap.SetCapReverseVideo(true, iStationIndex);
            devCap.SetCapShading(false, iStationIndex);
            devCap.SetCutterType(Cutter.FullCutter, iStationIndex);
            devCap.SetDistanceHeadToCutter(0x64, iStationIndex);      // 100 dots
            devCap.SetDistanceStampToCutter(0, iStationIndex);        // non-existence
            devCap.SetFixedKanjiFont(FixedKanjiFont.UnFixed, iStationIndex);
            devCap.SetHeadType(HeadType.ThermalFinished, iStationIndex);
            devCap.SetKanjiFontNumber(posStaffFontList.Font1, iStationIndex);
            devCap.SetLineSpacingMax(255, iStationIndex);
            devCap.SetLineSpacingMin(1, iStationIndex);
            devCap.SetMaxTimesFontHeight(8, iStationIndex);
            devCap.SetMaxTimesFontWidth(8, iStationIndex);
            devCap.SetPrintDpiX(203, iStationIndex);
            devCap.SetPrintDpiY(203, iStationIndex);
            devCap.SetReverseFeedMax(0, iStationIndex);     // 0 dots
            devCap.SetStationPresent(true, iStationIndex);
            devCap.SetUnderLineThicknessMax(2, iStationIndex);

            // The page height again follows the XML two-color flag: 831 or 1662.
            int iMaxPageHeight = 0;
            if (m_bXmlTwoColor) {
                iMaxPageHeight = 831;
            }
            else {
                iMaxPageHeight = 1662;
            }
            devCap.SetMaxPageHeight(iMaxPageHeight, iStationIndex);

            // Font A is 13 × 24 and font B is 9 × 17, both with a 26 × 24 double-byte cell, the
            // same as at setup.
            charStructNor.SetFontType(posCharacterTypeValues.PS_FONTTYPE_A);
            charStructNor.SetWidth(13);
            charStructNor.SetHeight(24);
            charStructNor.SetUnit(0);
            charStructNor.SetKanjiWidth(26);
            charStructNor.SetKanjiHeight(24);
            charStructNor.SetKanjiUnit(0);

            charStructNrw.SetFontType(posCharacterTypeValues.PS_FONTTYPE_B);
            charStructNrw.SetWidth(9);
            charStructNrw.SetHeight(17);
            charStructNrw.SetUnit(0);
            charStructNrw.SetKanjiWidth(26);
            charStructNrw.SetKanjiHeight(24);
            charStructNrw.SetKanjiUnit(0);

            devCap.SetFontInfo(charStructNor, posCharacterTypeValues.PS_FONTTYPE_A, iStationIndex);
            devCap.SetFontInfo(charStructNrw, posCharacterTypeValues.PS_FONTTYPE_B, iStationIndex);

            // Calculates and sets SidewaysMaxChars.
            UpdateSidewaysMaxChars(recDefaultIndex);
        }
        /// <summary>
        /// Get parameter information file name in accordance with the selection of the DIP switch.
        /// </summary>
        /// <returns >parameter information file name</returns>
        protected override string GetDeviceInfoFileName() {
            // Starts from SINGLE_BYTE, but every path below replaces it.
            int iSetting = posCharacterTypeValues.SINGLE_BYTE;

            // The device's character-set setting is used whenever m_objPrinterInit exists. The XML
            // two-byte setting is used only when it is null.
            if (m_objPrinterInit != null) {
                // Check if DipSw is being Read
                iSetting = (int)m_objPrinterInit.GetDeviceSetting(SettingIndex.CharacterSet);
            }
            else {
                // Check what value has been set to XmlTwoByteCharacter property
                switch (m_iXmlTwoByteCharacter) {
                    // Maps XML ids to character-type values. Anything other than SHIFT_JIS or JIS
                    // falls back to Shift JIS.
                    case CharSetID.SHIFT_JIS:
                        iSetting = posCharacterTypeValues.KANJI_SHIFTJIS;
                        break;
                    case CharSetID.JIS:
                        iSetting = posCharacterTypeValues.KANJI_JIS;
                        break;
                    default:    // The default mode is Shift Jis.
                        iSetting = posCharacterTypeValues.KANJI_SHIFTJIS;
                        break;
                }
            }

            // The file name is a fixed base plus a suffix, then .txt. KANJI_JIS gives the _sa
            // variant, and any other value, including a single-byte set read from the device,
            // gives the _sc variant.
            string fileName = "TM-T81II";

            switch (iSetting) {
                // Select file name in accordance with character set setting by dip switch.
                case posCharacterTypeValues.KANJI_SHIFTJIS:
                    fileName += "_sc";
                    break;
                case posCharacterTypeValues.KANJI_JIS:
                    fileName += "_sa";
                    break;
                default:
                    fileName += "_sc";
                    break;
            }

            fileName += ".txt";

            return fileName;
        }
        /// <summary>
        /// Set the font information of the currently OperatingModel.
        /// </summary>
        protected override void SetRecCharcterFontInfo() {
            // The base method sets the general font information first. The cases below then
            // override the metrics for the two known font indexes, and any other index keeps the
            // base values.
            base.SetRecCharcterFontInfo();
            int iIndex = PrinterStation.posPrinterStationReceipt;
            switch (m_aobjStationSetting[iIndex].GetFontIndex()) {
                // Font12Cpi: line height 24, a 13 × 24 cell with the baseline at 21.
                case DefaultFont.Font12Cpi:
                    m_objProperties.SetStnLineHeight(24, iIndex);
                    m_aobjStationSetting[iIndex].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iIndex].SetCurrentCharWidth(13);
                    m_aobjStationSetting[iIndex].SetCurrent2ByteCharWidth(26);
                    m_aobjStationSetting[iIndex].SetCurrentCharAboveBaseLine(21);
                    break;
                // Font10Cpi: line height 17, a 9 × 17 cell with the baseline at 16. The
                // double-byte width stays 26 for both fonts.
                case DefaultFont.Font10Cpi:
                    m_objProperties.SetStnLineHeight(17, iIndex);
                    m_aobjStationSetting[iIndex].SetCurrentCharHeight(17);
                    m_aobjStationSetting[iIndex].SetCurrentCharWidth(9);
                    m_aobjStationSetting[iIndex].SetCurrent2ByteCharWidth(26);
                    m_aobjStationSetting[iIndex].SetCurrentCharAboveBaseLine(16);
                    break;
            }
            // Pushes the updated station metrics into the printer setting.
            SetPrinterSetting(iIndex);
        }
        #endregion
    }
    #endregion
}
