/*
 * Implements a POS for .NET PosPrinter service object as overrides on m50Service, filling station
 * 0 with a 12×24 and a 9×17 font, or 10-wide variants when m_bColumnEmulation is set.
 * InitializeCommonProperties and InitializeRecUsingCommand build the capability, property and
 * command tables. UpdateProperties then turns the paper size the device reports into line width
 * and a characters-per-line list, and SetLineChars maps a requested line length to a font index
 * and line spacing. When the flexible-font helper reports a replaced font, those steps go to the
 * ...ByExtentionFont variants instead. m_objProperties and m_objPrinterSetting are kept on the
 * same character set, and print data passes through DeleteESCStrikeThrough before the base print
 * methods.
 */
using System;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;

namespace jp.co.mivolix.upos.m50.pntr
{
    /// <summary>
    /// <para>Ç±ÇÃÉNÉâÉXÇÕÅAPOSÇÃPosPrinterèÓïÒëÆê´ÅAAPIèÓïÒÇÇéùÇøÇ‹Ç∑ÅB</para>
    /// <para>í èÌÇÕÅAControl Object Class ÇÃàÍïîÇ∆åƒÇŒÇÍÇƒÇ¢ÇÐÇ∑ÅB</para>
    /// <para>Control Object Ç»Ç«ÇÃPOSÉAÉvÉäÉPÅ[ÉVÉáÉì >> Service Object >> <b>ControlObjectClass</b> >> Common Class</para>
    /// </summary>
    [ServiceObject("PosPrinter", "TM-m50_MltFont", "MIVOLIX TM-m50_MltFont", 1, 14)]
    public class m50_MltFontService : m50Service {

        // ---------------------------------------------------
        // ÉRÉìÉXÉgÉâÉNÉ^Ç∆É‰Å[ÉeÉBÉìÉO
        // ---------------------------------------------------
        /// <summary>
        /// <para>ÉRÉìÉXÉgÉâÉNÉ^Å[ÇÃèâä˙âªÇçsÇ¢Ç‹Ç∑ÅB</para>
        /// </summary>
        public m50_MltFontService()
            : base() {
            // ÉvÉçÉpÉeÉBÅ[ÇÃèâä˙âªÅiControl TestÇ≈ïKóv Åj
            m_objProperties = new PrinterCommonProperties();
            // Creates the property and setting objects at construction, so they exist before any
            // device is opened. Only station setting 0 is created here; InitializeCommonProperties
            // later creates both station settings again.
            m_objPrinterSetting = new UnicodePrinterSetting(0);
            m_aobjStationSetting[0] = new CommonStationSetting();

            // CommonPropertiesÇÃèâä˙âª
            // ÉfÉoÉCÉXÇÃClass Descriptionê›íË
            this.CommonProperties.DeviceDescription = "MIVOLIX TM-m50 Printer";

            this.m_objServiceHelper.m_iDevelopmentStart = 2020;
        }

        /// <summary>
        /// The getter passes straight to the base. The setter also pushes the value into
        /// m_objPrinterSetting, so the setting object used for output stays on the same character
        /// set as the reported property.
        /// </summary>
        public override int CharacterSet {
            get {
                return base.CharacterSet;
            }
            set {
                base.CharacterSet = value;
                // UnicodePrinterSettingÇÃçXêV
                m_objPrinterSetting.SetCharacterSet(value);
            }
        }

        /// <summary>
        /// The data is filtered by DeleteESCStrikeThrough before the base class sees it, so base
        /// printing never receives the spans that method removes. A null strData throws inside the
        /// filter when its Length is read.
        /// </summary>
        public override void PrintNormal(PrinterStation station, string strData) {

            //ESC|sttC, ESC|0sttC, ESC|1sttC åíê˘ÇçÌèúÇ∑ÇÈ
            strData = DeleteESCStrikeThrough(strData);
            base.PrintNormal(station, strData);
        }


        /// <summary>
        /// Applies the same DeleteESCStrikeThrough filtering as PrintNormal before printing
        /// immediately.
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string strData) {

            //ESC|sttC, ESC|0sttC, ESC|1sttC åíê˘ÇçÌèúÇ∑ÇÈ
            strData = DeleteESCStrikeThrough(strData);
           base.PrintImmediate(station, strData);
        }

        /// <summary>
        /// The base resolves the command class names first. When column emulation is on, this
        /// replaces only the station 0 rotate-print class and its assembly. It does so only when
        /// the base left that class non-empty, so a station without a rotate class keeps none.
        /// </summary>
        protected override void GetCommandClassName()
        {
        	base.GetCommandClassName();
            if (m_bColumnEmulation) {
                if (m_astrXmlRotateClass[0] != "") {
                    m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.m50.pntr.cmd.m50_MltFontColumnEmulateRotatePrint";
                    m_astrXmlRotateClassAssem[0] = "Mivolix.opos.tm.service.m50";
                }
            }
        }

        /// <summary>
        /// <para>ÉvÉçÉpÉeÉBÇÃèâä˙íl(ÉeÅ[ÉuÉãÇ‚ådólÇéQè∆ÅB)ÇÃê›íËÇçsÇ‡Ç‹Ç∑ÅB</para>
        /// </summary>
        protected override void InitializeCommonProperties() {
            // ÉvÉçÉpÉeÉBÉNÉâÉXÇ÷ÇÃÉLÉÖÅ[ÉLÉÉÉXÉg
            m_objProperties = new PrinterCommonProperties();
            // Replaces the property and setting objects with new instances and creates settings
            // for both station slots. Any values set on the previous objects are discarded.
            m_objPrinterSetting = new UnicodePrinterSetting(0);
            m_aobjStationSetting[0] = new CommonStationSetting();
            m_aobjStationSetting[1] = new CommonStationSetting();

            // É|Å[ÉgÇÃç\ê¨
            switch (m_objPort.GetCapPowerStatus()) {
                // Maps the port's power capability onto PowerReporting: 1 gives Standard, 2 gives
                // Advanced, and any other value, including 0 or negatives, gives None.
                case 1:
                    CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Standard;
                    break;
                case 2:
                    CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Advanced;
                    break;
                default:
                    CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.None;
                    break;
            }
            // Statistics reporting and updating are both advertised according to the single XML
            // flag m_bXmlSupportStats.
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
            m_objProperties.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
            m_objProperties.SetCapConcurrentJrnRec(false);
            m_objProperties.SetCapConcurrentJrnSlp(false);
            m_objProperties.SetCapConcurrentRecSlp(false);
            m_objProperties.SetCapCoverSensor(true);
            m_objProperties.SetCapMapCharacterSet(true);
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
            m_objProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);

            // Sets the initial code page list. SetCharacterSetProperties, called at the end of
            // this method, writes the same list again.
            m_objProperties.SetCharacterSetList(new int[]
            {
                120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155,
                437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
                860, 861, 862, 863, 864, 865, 866, 869,
                932, 936, 949, 950, 997, 998, 999, 1098, 1125,
                1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
            });

            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(1);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetMapCharacterSet(true);
            m_objProperties.SetMapMode(1);
            m_objProperties.SetRotateSpecial(1);
            m_objProperties.SetPageModeStation(0);
            // Runs last, so a default code page from the XML settings can replace the Unicode
            // character set set above. It is used if it appears in the list; otherwise the value
            // falls back to Unicode.
            SetCharacterSetProperties(64);
        }

        /// <summary>
        /// Fills the capability struct and command table for station 0 only. The order matters:
        /// font info goes into m_objCapStruct, the flexible-font helper may rewrite that struct,
        /// and only then is it handed to the command setter by SetDeviceCapability.
        /// </summary>
        protected override void InitializeRecUsingCommand() {		
            int iStationIndex;

            ///////////////////////////////
            // m_objCapStructÇÃê›íË      //
            ///////////////////////////////
            iStationIndex = 0;
            // The default character cell is 24 dots high and 12 wide. Column emulation narrows it
            // to 10 wide, and the font info below follows the same widths.
            m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
            if (m_bColumnEmulation) {
                // ÉJÉâÉÄÉGÉ~ÉÖÉåÅ[ÉVÉáÉìópê›íË
                m_objCapStruct.SetDefaultCharWidth(10, iStationIndex);
            }
            m_objCapStruct.SetCapAlignment(true, iStationIndex);
            m_objCapStruct.SetBaseLineDots(21, iStationIndex);
            m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
            m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
            m_objCapStruct.SetCapShading(false, iStationIndex);
            m_objCapStruct.SetCutterType(32, iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(116, iStationIndex);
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
            m_objCapStruct.SetARPInstall(1, iStationIndex);

            // TM-m50ÇÕâ°éÌÇ≈åàÇﬂë≈Çø
            int iMaxPageHeight = 2400;
            // The maximum page height is fixed at 2400 dots rather than read from the device.
            // UpdateProperties sets the same value again.
            m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStationIndex);
            m_objCapStruct.SetStrikeThrough(true, iStationIndex);

            // Font 0 is 12×24 for single-byte and 24×24 for double-byte characters. Font 1 is a
            // copy of it changed to 9×17 single-byte. Index 0 and 1 here are the font indexes that
            // SetLineChars and SetRecCharcterFontInfo later select.
            CharacterInformationStruct infoChankFont = new CharacterInformationStruct();
            // ESC|sttCãÊä‘ì‡Ç≈ÇÃForamtÇAãémodel..
            infoChankFont.SetFontType(0);
            infoChankFont.SetWidth(12);
            infoChankFont.SetHeight(24);
            infoChankFont.SetUnit(0);
            infoChankFont.SetKanjiWidth(24);
            infoChankFont.SetKanjiHeight(24);
            infoChankFont.SetKanjiUnit(0);
            // Font 1 is cloned from font 0, so any field that is not set again below keeps font
            // 0's value.
            CharacterInformationStruct infoSlimFont = (CharacterInformationStruct)infoChankFont.Clone();
            infoSlimFont.SetFontType(1);
            infoSlimFont.SetWidth(9);
            infoSlimFont.SetHeight(17);
            infoSlimFont.SetUnit(0);
            infoSlimFont.SetKanjiWidth(24);
            infoSlimFont.SetKanjiHeight(24);
            infoSlimFont.SetKanjiUnit(0);

            // With column emulation both fonts are rebuilt: font 0 becomes 10×24 with 20-wide
            // double-byte characters. For default code pages 936, 949 and 950 the double-byte
            // width is raised back to 24, while 932 keeps 20.
            if (m_bColumnEmulation) {
                // ÉJÉâÉÄÉGÉ~ÉÖÉåÅ[ÉVÉáÉìópê›íË
                infoChankFont = new CharacterInformationStruct();
                // ESC|sttCãÊä‘ì‡Ç≈ÇÃForamtÇAãémodel..
                infoChankFont.SetFontType(0);
                infoChankFont.SetWidth(10);
                infoChankFont.SetHeight(24);
                infoChankFont.SetUnit(0);
                infoChankFont.SetKanjiWidth(20);
                infoChankFont.SetKanjiHeight(24);
                infoChankFont.SetKanjiUnit(0);
                infoSlimFont = (CharacterInformationStruct)(infoChankFont.Clone());
                infoSlimFont.SetFontType(1);
                infoSlimFont.SetWidth(9);
                infoSlimFont.SetHeight(17);
                infoSlimFont.SetUnit(0);
                infoSlimFont.SetKanjiWidth(20);
                infoSlimFont.SetKanjiHeight(24);
                infoSlimFont.SetKanjiUnit(0);
                if (m_iXmlDefaultCodePage == 936 ||
                    m_iXmlDefaultCodePage == 949 ||
                    m_iXmlDefaultCodePage == 950) {
                    infoChankFont.SetKanjiWidth(24);
                    infoSlimFont.SetKanjiWidth(24);
                }
            }

            // For the four double-byte code pages this sets the kanji font number to 1, which is
            // the same value set earlier.
            if (m_iXmlDefaultCodePage == 932 ||
                m_iXmlDefaultCodePage == 936 ||
                m_iXmlDefaultCodePage == 949 ||
                m_iXmlDefaultCodePage == 950) {
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            }

            // Stores the two fonts at font indexes 0 and 1 of station 0, overwriting whatever the
            // capability struct held in those slots.
            m_objCapStruct.SetFontInfo(infoChankFont, 0, iStationIndex);
            m_objCapStruct.SetFontInfo(infoSlimFont, 1, iStationIndex);

            // çLì˙ÉtÉHÉìÉgäÓîÕÇ™óLå¯èÛë‘Ç‘ÇÃÇ≈
            // ÉÅÉCÉìÇ∆ÇµÇƒàµÇ§ÉtÉHÉìÉgÇÕÉRÉsÅ[ÇµÇƒê›íË
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex)) {
                //FlexibleFontHelperÇÃå„épópÇèÓïÒÇçXêV
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }
            // Just before this call, when the flexible-font helper reports a replaced font, it
            // returns an updated capability struct that replaces m_objCapStruct. The command
            // setter therefore receives the helper's version in that case.
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            // Each setter stores the byte sequence for one printer function. Passing an empty
            // string, as for ClearData and ClearError, leaves that function with no command.
            try {
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\x001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\x001BE");
                // ÇPÇQÇOÇÕClearData Disable
                m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
                // ÇPÇQÇOÇÕClearError Disable
                m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\x001Bt");
                // A color command is registered only when the XML settings enable two-color
                // printing; otherwise the color command stays empty.
                if (m_bXmlTwoColor) {
                    m_aobjCommandSetter[iStationIndex].SetCommandColor("\x001D(N\x0002\00");
                } else {
                    m_aobjCommandSetter[iStationIndex].SetCommandColor("");
                }
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\x001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\x001BM");
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\x001D!");
                m_aobjCommandSetter[iStationIndex].SetCommandFontType("\x001BM");
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\x001Dg2");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\x0010\x0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\x001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\x001C-");
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\x001DL");
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\x001Bd\x01");
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\x001BL\x001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\x0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\x000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\x001Bc5");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\x001B$");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\x001D$");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap("\x001Cp");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintFlashBitmap2("\x001D(L\x0006");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\x001Bd");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\x001Db");
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\x001Dg0");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\x001DB");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\x001B=\x0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\x001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\x001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\x001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\x001B{");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\x001BL");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\x0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\x001BT");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\x001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\x001C(A\x0002\00");
                m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\x001B(A\x0003\0a");
            }
            catch (IllegalParameterException e) {
                // Rethrows any setter's IllegalParameterException as a PosControlException with
                // error code −1. The original exception is kept as the inner exception.
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }

            //åªç›ÇÃextFontÇÃê›íËÇæÇØÇÕç∑ÇµïœÇ¶ÇèÓïÒçXêVÇµÇ‹Ç∑
            SetCharacterSetPropertiesByExtentionFont(64);

            // ÉÅÉçÉfÉBÉpÉâÉÅÅ[É^ÇÃèâä˙âª
            m_iMelodyParameter = new int[7][];
            // Builds the melody table with seven rows of three integers each. The rows are indexed
            // 0 to 6 and are read elsewhere through m_iMelodyParameter.
            m_iMelodyParameter[0] = new int[] { 1, 1, 1200 };
            m_iMelodyParameter[1] = new int[] { 2, 2, 1200 };
            m_iMelodyParameter[2] = new int[] { 3, 3, 1500 };
            m_iMelodyParameter[3] = new int[] { 4, 4, 800 };
            m_iMelodyParameter[4] = new int[] { 5, 5, 1200 };
            m_iMelodyParameter[5] = new int[] { 100, 6, 600 };
            m_iMelodyParameter[6] = new int[] { 101, 7, 600 };
        }
        /// <summary>
        /// <para>å÷åﬂÇ¶ÉwÉìÉèâºëŒâûópStrikeThroughçRêÇåíÇÃÅuÇ∑Å[Çæãê¯ñ_ÅvçÌèúópä÷êî</para>
        /// </summary>
        protected virtual String DeleteESCStrikeThrough(String strData){
            // Scans strData from its end toward the start. For each "stC" found, it looks for the
            // nearest ESC followed by '|' before it and takes the text between the two as a
            // parameter. The whole span from the ESC up to and including "stC" is removed when
            // that parameter is empty, "0", "1" or "!". Positions come from the unchanged strData
            // while the edits go into sbBuffer.
            int iPos = strData.Length;
            // Edits go into a copy of the input. Because matches are handled from right to left,
            // each removal lies to the right of every later position, so offsets taken from
            // strData still hold in sbBuffer.
            StringBuilder sbBuffer = new StringBuilder(strData);

            // An empty input skips the loop and is returned unchanged.
            while(iPos > 0)
            {
                int iSttCPos = -1;
                int iParamPos = -1;

                // 1ï∂éöñ⁄éwÇµÇƒESCÅ|sttCå¸ÇØåüçıÇ∑ÇÈ
                iSttCPos = strData.LastIndexOf("stC", iPos);

                // With no further "stC" to the left, the scan ends.
                if(iSttCPos == -1){
                    break;
                }

                //gCÇ™å©Ç¬Ç©Ç¡ÇΩÇÁãtå¸Ç´Ç…ESCÇ™å©Ç¬Ç©ÇÈÇ©åüçıÇ∑ÇÈ
                iParamPos = strData.LastIndexOf("\x001B|", iSttCPos);

                // A "stC" with no ESC '|' before it ends the whole scan, not just this match.
                if(iParamPos == -1){
                    break;
                }

                // Takes the text between the two characters after ESC ("\x1B|") and "stC".
                // Example: in "A\x1B|1stC", the ESC is at index 1, "stC" at index 4, and the
                // parameter is the single character at index 3, "1".
                String sParam = strData.Substring(iParamPos + 2, iSttCPos - (iParamPos+2));
                
                // Removes from the ESC through the end of "stC", which is iSttCPos + 3 − iParamPos
                // characters. In the example above that is 4 + 3 − 1 = 6 characters, leaving "A".
                // Any other parameter leaves the span in place.
                if(sParam.Length == 0){
                    // ESC|sttCÇ…î€Ç¡ÇƒÇÈÇÃÅuÇ∑Å[Åvê¸ÇÇ±Ç±Ç≈èúãéÇ∑ÇÈ
                    sbBuffer.Remove(iParamPos, iSttCPos + 3 - iParamPos);
                }
                else if(sParam == "0" ||
                        sParam == "1" ||
                        sParam == "!"){
                    // ìríÜÇ≈ãêëÓÇ…î€Ç¡ÇƒÇÈÇÃÅuÇ∑Å[Åvê¸ÇÇ±Ç±Ç≈èúãéÇ∑ÇÈ
                    sbBuffer.Remove(iParamPos, iSttCPos + 3 - iParamPos);
                }
                // Moves the search position to the match just handled so the next LastIndexOf
                // looks further left.
                iPos = iSttCPos;
            }

            // The result is the buffer with all qualifying spans removed. Text without matches
            // comes back equal to the input.
            return (sbBuffer.ToString());
        }

        /// <summary>
        /// <para>éÊìæÇ∑ÇÈDeviceInfoÉtÉ@ÉCÉãÇèëÇ¢ÇƒÇ¢ÇÈÉtÉ@ÉCÉãñºÇäÆê¨ÇµÇ‹Ç∑ÅB</para>
        /// <para> >> getDeviceInfoFileNameä÷êî</para>
        /// </summary>
        /// <returns>
        /// (String) DeviceInfoFileñº
        /// </returns>
        protected override String GetDeviceInfoFileName() {
            // Builds the device-info file name from a two-byte-character value. That value comes
            // from the initialized printer when it exists, or else from the XML setting translated
            // to the same value space. Example: with no printer init and m_iXmlTwoByteCharacter 3,
            // the value becomes 4 and the name is "TM-m50_tc.txt".
            int iTwoByteCharacter = 1;
            if (m_objPrinterInit != null) {
                iTwoByteCharacter = (int)m_objPrinterInit.GetDeviceSetting(2);
            }
            else {
                // Translates the XML setting: 1→2, 2→8, 3→4, 4→16, anything else→1.
                switch (m_iXmlTwoByteCharacter) {
                    case 1: iTwoByteCharacter = 2; break;
                    case 2: iTwoByteCharacter = 8; break;
                    case 3: iTwoByteCharacter = 4; break;
                    case 4: iTwoByteCharacter = 16; break;
                    default: iTwoByteCharacter = 1; break;
                }
            }

            String sFileName = "TM-m50";
            // Only 2, 4 and 16 pick a language suffix; 1, 8 and any other value produce "_ank".
            switch (iTwoByteCharacter) {
                case 1: sFileName += "_ank"; break;
                case 2: sFileName += "_jpn"; break;
                case 4: sFileName += "_tc"; break;
                case 16: sFileName += "_sc"; break;
                default: sFileName += "_ank"; break;
            }
            sFileName += ".txt";
            return sFileName;
        }

        /// <summary>
        /// <para>InitializeÇ≈î≠ê∂ÇµÇΩÉCÉxÉìÉgÇèàóùÇ∑ÇÈÉÅÉ\ÉbÉhÇ≈Ç∑ÅB</para>
        /// <para>> Initializeä÷êîÇ‚ConfirmStateä÷åWÇÃÉNÉâÉXÇ©ÇÁÇÃÉRÅ[ÉãÉoÉbÉNÇçsÇ§ÅB</para>
        /// </summary>
        /// <param name="event_Renamed">
        /// (PrinterInitializeEvent) ÉvÉäÉìÉ^Å[èâä˙âªÉCÉxÉìÉgÉRÉìÉeÉìÉc
        /// </param>
        public override void NotifyInitComplete(PrinterInitializeEvent event_Renamed) {
            // OPOSÇÃÇ∆Ç´Ç…DeviceEnableÇªÇÒÇ»Ç¢Ç…å¥Ç…å˙Ç¢É|Å[ÉgÇ™Ç°ÇƒÇ‡ÇÃ
            // Initialize
            // èâä˙âªÇ™èIÇÌÇ¡ÇƒÇ©ÇÁDeviceë§ÇÃEnableÇèÛë‘ìWäJÇ∑ÇÈÅB
            // ÇªÇÃÇ∆Ç´ÇÕñ{ëÃÇÃEnableÇÃÇ›ÇégópÇ∑ÇÈÅB
            if (!m_bCompatibleMode) {   // âºëŒâûÇ≥ÇÍÇƒÇ¢Ç»Ç¢èÍçá
                // Runs only outside compatible mode. If a DeviceEnabled request was deferred
                // during initialization, enabling is performed now and the flag is cleared so it
                // does not repeat. m_bInitialized is then set.
                if (m_bDuringDeviceEnabled) {   // DeviceEnableÇ™íÜífÇ≥ÇÍÇƒÇ®ÇËÅACompatiblr_iModeÇ™éLå¯è¨èÍ
                    this.EnableDevice(); // DeviceEnableÇçƒím
                    m_bDuringDeviceEnabled = false;
                }
                m_bInitialized = true;
            }

            // Statistics are refreshed only when they are supported and the event's reset count
            // differs from the count recorded at claim. Data is saved before any instance is
            // replaced. m_objPrinterInit is dereferenced here and below without a null check, so
            // it must be set when this callback runs.
            if (m_bXmlSupportStats && event_Renamed.GetResetCount() != m_iClaimResetCounter) {
                m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());
                m_objServiceHelper.SaveStatisticsData(false);
                // ÉvÉäÉìÉ^Ç™àŸÇ»ÇÈèÍçáÅAçÌèúÇµÇƒçƒìxçÏÇË
                if (m_objPrinterInit.GetSerialNo() != null &&
                    m_objPrinterInit.GetSerialNo().Length != 0 &&
                    m_objServiceHelper.GetDeviceSerialNumber() != null &&
                    m_objServiceHelper.GetDeviceSerialNumber().Length != 0 &&
                    !m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo())) {
                    // When both serial numbers are non-empty and differ, the connected printer is
                    // a different unit. The statistics instance is then deleted and rebuilt from
                    // the new unit's serial number, firmware version, port type and device name,
                    // and attached to the port again.
                    m_objServiceHelper.DeleteStatisticsInstance();
                    m_objServiceHelper.CreateDataStruct(
                        m_strXmlStatisticsClass,
                        m_strXmlStatisticsClassAssem,
                        m_objPrinterInit.GetSerialNo(),
                        m_objPrinterInit.GetFirmVersion(),
                        m_objPortInitStruct.GetPortType(),
                        m_strPhysicalDeviceName);
                    m_objServiceHelper.CreateStatisticsInstance(m_objPort);
                }
            }

            // A reset count above m_iResetCounter also reapplies the device setting's properties.
            // In both branches the Unicode international-character value returns to 0 and the
            // kanji mode to −1, but only when both setting objects exist.
            if (event_Renamed.GetResetCount() > m_iResetCounter) {
                if (m_objDeviceSetting != null) {
                    m_objDeviceSetting.UpdateProperties(null);
                    // UnicodePrinterSettingÇÃçXêV
                    if (m_objPrinterSetting != null) {
                        m_objPrinterSetting.SetInternationalCharForUnicode(0);
                        m_objPrinterSetting.SetKanjiModeForUnicode(-1);   // ÉäÉZÉbÉgÇ™ãNÇ±Ç¡ÇΩèÍçáÇÕÉäÉZÉbÉgÇ‹Ç≈ÇÕó]íDÇ™Ç†ÇÈ
                    }
                }
            } else {
                if (m_objDeviceSetting != null) {
                    if (m_objPrinterSetting != null) {
                        // UnicodePrinterSettingÇÃçXêV
                        m_objPrinterSetting.SetInternationalCharForUnicode(0);
                        m_objPrinterSetting.SetKanjiModeForUnicode(-1);
                    }
                }
            }

            // Copies the printer's offline-command capability into this service and into the
            // service helper, so the two read the same value.
            PrinterStateCapStruct prinerStruct = m_objPrinterInit.GetPrinterStateCapStruct();
            m_bOfflineCommandExecute = prinerStruct.GetOfflineCommandExecuteFunction();
            m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

            // Ends the confirm-state initialization with the event's reset count, after all the
            // settings above have been updated.
            m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
        }

        /// <summary>
        /// Recomputes station 0 layout from the device. It reads the paper size, chooses print
        /// width and characters-per-line list per font index, fills page-mode area and sideways
        /// limits, and rebuilds m_objDeviceSetting as a clone of m_objPrinterSetting. It then
        /// applies the line characters through SetLineChars. When a flexible font is reported as
        /// replaced, the whole job goes to UpdatePropertiesByExtentionFont.
        /// </summary>
        protected override void UpdateProperties() {
            if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)) {
                UpdatePropertiesByExtentionFont();
                return;
            }

            // At this point the replaced-font check in the condition below is false, since that
            // case returned above. So only IsExtendCodepageAvailable can select the extension-font
            // character-set routine.
            PrinterCommonProperties objPCP = m_objProperties;
            int iStationIndex = 0;
            int iKanjiType = 64;

            // char setÇÃèàóù
            if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || this.m_objExFontHelper.IsExtendCodepageAvailable()) {
                SetCharacterSetPropertiesByExtentionFont(iKanjiType);
            } else {
                SetCharacterSetProperties(iKanjiType);
            }

            // íEéÆóÒç≈ëÂâ°
            int iDeviceSetting = (int)(m_objPrinterInit.GetDeviceSetting(3));
            // The page height is fixed at 2400 dots and is used both as the capability maximum and
            // as the page-mode area height below.
            int iMaxHeight = 2400; // TM-m50
            m_objCapStruct.SetMaxPageHeight(iMaxHeight, iStationIndex);

            // Paper size comes from the low 16 bits of device setting 3 divided by 100. Example:
            // 5800 gives 58 and 8000 gives 80, while any other value falls to the default case.
            int iPaperSize = (iDeviceSetting & 65535) / 100;
            int iPrintAreaWidth = 512;
            // Each width matches the font widths. At 360 dots, 360/12 = 30 and 360/9 = 40; at 512
            // dots, 512/12 = 42 and 512/9 = 56. The characters-per-line list is therefore ordered
            // so that its position equals the font index.
            switch (iPaperSize) {
                // 58
                case 58:
                    iPrintAreaWidth = 360;
                    // When the reported paper size differs from the XML-configured one, the font
                    // index is reset to 0 before the line length is chosen, so a paper change
                    // starts from the wider font.
                    if (m_iXmlRecPaperSize != iPaperSize) {
                        m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                    }
                    if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 0) {
                        objPCP.SetStnLineChars(30, iStationIndex);
                    } else {
                        objPCP.SetStnLineChars(40, iStationIndex); // TM-m50
                    }
                    objPCP.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex); // TM-m50
                    objPCP.SetStnSidewaysMaxLines(12, iStationIndex);
                    break;
                // 80
                case 80:
                    iPrintAreaWidth = 512;
                    if (m_iXmlRecPaperSize != iPaperSize) {
                        m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                    }
                    if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1) {
                        objPCP.SetStnLineChars(56, iStationIndex); // TM-m50
                    } else {
                        objPCP.SetStnLineChars(42, iStationIndex); // TM-m50
                    }
                    objPCP.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex); // TM-m50
                    objPCP.SetStnSidewaysMaxLines(17, iStationIndex);
                    break;
                // For an unrecognized paper size the XML paper size decides: 58 uses the
                // narrow-paper values and anything else the 80 values. The print width stays at
                // its initial 512 in this case.
                default:
                    // âºèàóù
                    if (m_iXmlRecPaperSize == 58) {
                        if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1) {
                            objPCP.SetStnLineChars(40, iStationIndex); // TM-m50
                        } else {
                            objPCP.SetStnLineChars(30, iStationIndex); // TM-m50
                        }
                        objPCP.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex); // TM-m50
                        objPCP.SetStnSidewaysMaxLines(12, iStationIndex);
                    } else {
                        if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1) {
                            objPCP.SetStnLineChars(56, iStationIndex); // TM-m50
                        } else {
                            objPCP.SetStnLineChars(42, iStationIndex); // TM-m50
                        }
                        objPCP.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
                        objPCP.SetStnSidewaysMaxLines(17, iStationIndex);
                    }
                    break;
            }

            // Column emulation reruns the choice with 10-dot font 0. At 360 dots, 360/10 = 36 and
            // 360/9 = 40. The 80 case uses a 480-dot width, where 480/10 = 48 and 480/9 = 53. The
            // unrecognized-size branch keeps print width 512 as set above.
            if (m_bColumnEmulation) {
                // ÉJÉâÉÄÉGÉ~ÉÖÉåÅ[ÉVÉáÉìópê›íË
                switch (iPaperSize) {
                    // 58
                    case 58:
                        iPrintAreaWidth = 360;
                        if (m_iXmlRecPaperSize != iPaperSize) {
                            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                        }
                        if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 0) {
                            objPCP.SetStnLineChars(36, iStationIndex); // TM-m50
                        } else {
                            objPCP.SetStnLineChars(40, iStationIndex); // TM-m50
                        }
                        objPCP.SetStnLineCharsList(new int[] { 36, 40 }, iStationIndex);  // TM-m50
                        objPCP.SetStnSidewaysMaxLines(12, iStationIndex);
                        break;
                    // 80
                    case 80:
                        iPrintAreaWidth = 480;
                        if (m_iXmlRecPaperSize != iPaperSize) {
                            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                        }
                        if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1) {
                            objPCP.SetStnLineChars(53, iStationIndex); // TM-m50
                        } else {
                            objPCP.SetStnLineChars(42, iStationIndex); // TM-m50
                        }
                        objPCP.SetStnLineCharsList(new int[] { 48, 53 }, iStationIndex); // TM-m50
                        objPCP.SetStnSidewaysMaxLines(17, iStationIndex);
                        break;
                    default:
                        // âºèàóù
                        if (m_iXmlRecPaperSize == 58) {
                            if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1) {
                                objPCP.SetStnLineChars(40, iStationIndex); // TM-m50
                            } else {
                                objPCP.SetStnLineChars(36, iStationIndex); // TM-m50
                            }
                            objPCP.SetStnLineCharsList(new int[] { 36, 40 }, iStationIndex); // TM-m50
                            objPCP.SetStnSidewaysMaxLines(12, iStationIndex);
                        } else {
                            if (m_aobjStationSetting[iStationIndex].GetFontIndex() == 1) {
                                objPCP.SetStnLineChars(53, iStationIndex); // TM-m50
                            } else {
                                objPCP.SetStnLineChars(48, iStationIndex); // TM-m50
                            }
                            objPCP.SetStnLineCharsList(new int[] { 48, 53 }, iStationIndex);
                            objPCP.SetStnSidewaysMaxLines(17, iStationIndex);
                        }
                        break;
                }
            }

            // Line width and page-mode area use the chosen print width. The sideways limits are
            // then derived from the updated values.
            objPCP.SetStnLineWidth(iPrintAreaWidth, iStationIndex);
            objPCP.SetPageModeArea(new System.Drawing.Size(iPrintAreaWidth, iMaxHeight), iStationIndex);
            UpdateSidewaysMaxLines(iStationIndex);
            UpdateSidewaysMaxChars(iStationIndex);

            // m_objDeviceSetting is rebuilt as a clone only after all printer-setting fields are
            // written, so it carries the values set here.
            long iIndependent = 1280L;
            m_objPrinterSetting.SetIndependentProperties(iIndependent);
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(iStationIndex);
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);

            // The line characters are applied through SetLineChars, which also picks the font
            // index and line spacing. Any exception from it is caught and ignored, so the
            // properties set above stay in effect.
            try {
                // Line CharsÇåˆíËÇ∑ÇÈ
                SetLineChars(0, objPCP.GetStnLineChars(iStationIndex));
            }
            catch (Exception) {
                // Ç±Ç±Ç≈Exceptionì¸ÇÌÇÍÇƒÇÈÇÃíöâì
            }

            // recLinesToPaperCutê›íË
            UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// <para>extFontÇÃì‡óeÇ…çáÇÌÇπÇƒÉvÉçÉpÉeÉBÇÃê›íËÇçsÇ§Ç‡ÇÃÇ≈Ç∑ÅB</para>
        /// </summary>
        protected override void UpdatePropertiesByExtentionFont() {
            // Lays out station 0 from the extension-font helper instead of fixed tables. Print
            // width is 360 dots for 58 paper and 512 otherwise, and line characters are width
            // divided by the helper's default font width. Example: 512 with a 12-dot default font
            // gives 42. A default width of 0 makes the division throw, outside the try block.
            PrinterCommonProperties objPCP = m_objProperties;
            int iStationIndex = 0;
            int iKanjiType = 64;

            // char setÇÃèàóù
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex) || m_objExFontHelper.IsExtendCodepageAvailable()) {
                // Selects the character-set routine the same way as UpdateProperties: the
                // extension-font variant when a font is replaced or an extended code page is
                // available.
                SetCharacterSetPropertiesByExtentionFont(iKanjiType);
            } else {
                SetCharacterSetProperties(iKanjiType);
            }
            // íEéÆóÒç≈ëÂâ°
            int iDeviceSetting = (int)(m_objPrinterInit.GetDeviceSetting(3));
            int iMaxHeight = 2400;
            m_objCapStruct.SetMaxPageHeight(iMaxHeight, iStationIndex);
            int iPaperSize = (iDeviceSetting & 65535) / 100;
            int iPrintAreaWidth = 512;

            // Case 80 falls through to default, so every size except 58 gets 512 dots.
            switch (iPaperSize) {
                // 58
                case 58:
                    iPrintAreaWidth = 360;
                    break;
                // 80
                case 80:
                default:
                    iPrintAreaWidth = 512;
                    break;
            }

            // Queries the helper for the default font's width (argument 1) and height (argument
            // 2). The height becomes the station line height.
            int iDefaultFontWidth = m_objExFontHelper.GetDefaultFontValue(iStationIndex, 1);
            int iDefaultFontHeight = m_objExFontHelper.GetDefaultFontValue(iStationIndex, 2);

            objPCP.SetStnLineWidth(iPrintAreaWidth, iStationIndex);
            // Line characters and the line-characters list both come from the same print width:
            // the list from the helper, the current value by integer division.
            objPCP.SetStnLineChars(iPrintAreaWidth / iDefaultFontWidth, iStationIndex);
            objPCP.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationIndex, iPrintAreaWidth), iStationIndex);
            objPCP.SetStnLineHeight(iDefaultFontHeight, iStationIndex);
            UpdateSidewaysMaxLines(iStationIndex);
            objPCP.SetPageModeArea(new System.Drawing.Size(iPrintAreaWidth, iMaxHeight), iStationIndex);

            // Writes the same printer-setting fields as UpdateProperties before cloning them into
            // m_objDeviceSetting.
            long iIndependent = 1280L;
            m_objPrinterSetting.SetIndependentProperties(iIndependent);
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(iStationIndex);
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
            // Applies the computed line characters through SetLineChars. As in UpdateProperties, a
            // failure there is ignored.
            try {
                // Line CharsÇåˆíËÇ∑ÇÈ
                SetLineChars(0, (iPrintAreaWidth / iDefaultFontWidth));
            }
            catch (Exception) {
                // Ç±Ç±Ç≈Exceptionì¸ÇÌÇÍÇƒÇÈÇÃíöâì
            }

            // recLinesToPaperCutê›íË
            UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// <para>ESC|1CTÉRÅ[ÉhÇ…ÇÊÇÈï∂éöÉZÉbÉgÇÃê›íËÇçsÇ§ÅB</para>
        /// </summary>
        /// <param name="iKanjiType">
        /// (int) kanji type
        /// </param>
        protected override void SetCharacterSetProperties(int iKanjiType) {
            // Replaces the code page list with a fixed set and selects the character set from it.
            // An XML default code page in the list is used; one absent from the list gives
            // Unicode. With −1 the current character set is kept. The result is always copied into
            // m_objPrinterSetting.
            PrinterCommonProperties objPCP = m_objProperties;
            objPCP.SetCharacterSetList(new int[]
            {
                120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155,
                437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
                860, 861, 862, 863, 864, 865, 866, 869,
                932,     // Shift JIS
                936,     // GBK
                949,     // WanSung
                950,     // Big-5
                997, 998, 999, 1098, 1125,
                1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
			});

            // ã≠êßìIÇ…èâä˙âªÇ∑ÇÈÇÃÇ≈ÅAÉRÉìÉXÉgÉâÉNÉ^Ç≈ê›íËÇ≥ÇÍÇΩÇ∆Ç±ÇÎÇ™ç≈óDêÊ
            if (m_iXmlDefaultCodePage != -1) {
                // Example: an XML default of 932 is found in the list and selected, while 1200 is
                // not in the list and gives Unicode.
                bool bSetDefaultCp = false;
                for (int i = 0; i < objPCP.GetCharacterSetList().Length; i++) {
                    if (m_iXmlDefaultCodePage == objPCP.GetCharacterSetList()[i]) {
                        bSetDefaultCp = true;
                        break;
                    }
                }
                if (bSetDefaultCp) {
                    objPCP.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else {
                    objPCP.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
                }
            }

            m_objPrinterSetting.SetCharacterSet(objPCP.GetCharacterSet());
        }

        /// <summary>
        /// <para>ESC|1CTÉRÅ[ÉhÇ…ÇÊÇÈï∂éöÉZÉbÉgÇÃê›íËÇçsÇ§ÅB (ExtentionFontÉoÅ[ÉWÉáÉìópÇ≈Ç∑)</para>
        /// </summary>
        /// <param name="iKanjiType">
        /// (int) kanji type
        /// </param>
        protected override void SetCharacterSetPropertiesByExtentionFont(int iKanjiType) {
            // Builds the same code page list, then lets the extension-font helper reduce it to the
            // sets it can print when any extended code page or flexible font is active. Unlike
            // SetCharacterSetProperties, a default code page absent from the list leaves the
            // current character set unchanged, and m_objPrinterSetting is not updated here.
            PrinterCommonProperties objPCP = m_objProperties;

            objPCP.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);
            objPCP.SetCharacterSetList(new int[]
            {
                120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155,
                437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858,
                860, 861, 862, 863, 864, 865, 866, 869,
                932,     // Shift JIS
                936,     // GBK
                949,     // WanSung
                950,     // Big-5
                997, 998, 999, 1098, 1125,
                1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258
            });

            objPCP.SetCapCharacterSet(PrinterConst.PTR_CCS_UNICODE);

            // The helper receives the full list first and then supplies the printable list.
            // Without any of the three conditions the fixed list stays as is.
            if (this.m_objExFontHelper.IsExtendCodepageAvailable() ||
                this.m_objExFontHelper.IsFlexibleFontAvailableExtended(0) ||
                this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)) {
                m_objExFontHelper.SetCharacterSetList(objPCP.GetCharacterSetList());
                objPCP.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
            }

            // ã≠êßìIÇ…èâä˙âªÇ∑ÇÈÇÃÇ≈ÅAÉRÉìÉXÉgÉâÉNÉ^Ç≈ê›íËÇ≥ÇÍÇΩÇ∆Ç±ÇÎÇ™ç≈óDêÊ
            if (m_iXmlDefaultCodePage != -1) {
                // The XML default code page is applied only if it is present in the list that may
                // have been reduced above.
                for (int i = 0; i < objPCP.GetCharacterSetList().Length; i++) {
                    if (objPCP.GetCharacterSetList()[i] == m_iXmlDefaultCodePage) {
                        objPCP.SetCharacterSet(m_iXmlDefaultCodePage);
                        break;
                    }
                }
            }

            objPCP.SetCharacterSet(objPCP.GetCharacterSet());
        }

        /// <summary>
        /// <para>Receipt character information and line height settings.</para>
        /// </summary>
        protected override void SetRecCharcterFontInfo() {
            // Sets station 0 line height and current character sizes from the font index after the
            // base has done its part. The flexible-font case is handled separately and returns.
            // Font 0 uses 24 high, 12 wide with baseline 21; font 1 uses 17 high, 9 wide with
            // baseline 16. Any other font index leaves the base values untouched.
            if (this.m_objExFontHelper != null && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0)) {
                SetRecCharcterFontInfoByExtentionFont();
                return;
            }
            // The base runs first, so the values below override whatever it set for fonts 0 and 1.
            base.SetRecCharcterFontInfo();
            PrinterCommonProperties objPCP = m_objProperties;
            int iStationIndex = 0;
            // For the four double-byte code pages the double-byte character size is also set:
            // 24×24 with baseline 21 for both fonts.
            if (m_objProperties.GetCharacterSet() == 932 ||
                m_objProperties.GetCharacterSet() == 936 ||
                m_objProperties.GetCharacterSet() == 949 ||
                m_objProperties.GetCharacterSet() == 950) {
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
                    case 0:
                        objPCP.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                    case 1:
                        objPCP.SetStnLineHeight(17, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                }
            } else {
                // Single-byte character sets update only the single-byte sizes and leave the
                // double-byte values as they were.
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
                    case 0:
                        objPCP.SetStnLineHeight(24, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        break;
                    case 1:
                        objPCP.SetStnLineHeight(17, iStationIndex);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                        break;
                }
            }
            // Column emulation overrides the values above again: font 0 becomes 10 wide. The
            // double-byte width is 20 for 932 and 24 for 936, 949 and 950, matching the font info
            // built in InitializeRecUsingCommand.
            if (m_bColumnEmulation) {
                // ÉJÉâÉÄÉGÉ~ÉÖÉåÅ[ÉVÉáÉìópê›íË
                if (m_objProperties.GetCharacterSet() == 932) {
                    switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
                        case 0:
                            objPCP.SetStnLineHeight(24, iStationIndex);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                        case 1:
                            objPCP.SetStnLineHeight(17, iStationIndex);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                    }
                } else if (m_objProperties.GetCharacterSet() == 936 ||
                    m_objProperties.GetCharacterSet() == 949 ||
                    m_objProperties.GetCharacterSet() == 950) {
                    switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
                        case 0:
                            objPCP.SetStnLineHeight(24, iStationIndex);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                        case 1:
                            objPCP.SetStnLineHeight(17, iStationIndex);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                    }
                } else {
                    switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
                        case 0:
                            objPCP.SetStnLineHeight(24, iStationIndex);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                            break;
                        case 1:
                            objPCP.SetStnLineHeight(17, iStationIndex);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
            }

            // settingÇÃçXêV
            SetPrinterSetting(iStationIndex);

        }

        /// <summary>
        /// Turns a requested characters-per-line value into a font index, actual line length and
        /// line spacing. It then refreshes the font info, the printable character set and the
        /// lines-to-cut value. The request must be from 1 up to the last entry of the station's
        /// list; otherwise it throws PosControlException with ErrorCode.Illegal and extended code
        /// 1004.
        /// </summary>
        protected override void SetLineChars(int iStationIndex, int iLineChars) {
            int[] aiLineCharsList = GetLineCharsList(iStationIndex);
            int iIndex = 0;
            int iAdditionalLineSpacing = 0;

            // The last list entry is treated as the maximum, so the check relies on the list being
            // in ascending order, as the lists built in UpdateProperties are.
            if (iLineChars <= 0 || iLineChars > aiLineCharsList[aiLineCharsList.Length - 1]) {
                // Illegal Parameter Value
                throw new PosControlException("Parameter is illegal.",
                    ErrorCode.Illegal,
                    1004);
            }

            // âºëŒâûëŒçÙ
            if (this.m_objExFontHelper != null && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex)) {
                // For a replaced flexible font, the capability struct's font infos are walked
                // until one is null. For each extension font, line width divided by its width
                // gives its characters per line. An exact match takes that font's print command as
                // the index and its line feed as the spacing.
                bool bReturnValCorrectly = false;
                int iActualLineChar = 0;
                int iActualLineCharLineFeed = 0;
                iIndex = 0;
                for (; ; iIndex++) {
                    CharacterInformationStruct infoCommon = this.m_objCapStruct.GetFontInfo(iIndex, iStationIndex);
                    if (infoCommon == null) break;
                    // Font infos that are not ExtentionCharacterStruct are skipped without
                    // affecting the search.
                    if (infoCommon is ExtentionCharacterStruct) {
                        ExtentionCharacterStruct iFNCharInfo = (ExtentionCharacterStruct)infoCommon;
                        int iNewLineChars = this.m_objProperties.GetStnLineWidth(iStationIndex) / iFNCharInfo.GetWidth();
                        // Records the font that gives the most characters per line so far, along
                        // with its line feed. This becomes the fallback when nothing matches
                        // exactly.
                        if (iNewLineChars > iActualLineChar) {
                            iIndex = 0;
                            iActualLineChar = iNewLineChars;
                            iActualLineCharLineFeed = iFNCharInfo.GetLineFeed();
                        }
                        if (iLineChars == iNewLineChars) {
                            iIndex = iFNCharInfo.GetPrintCommand();
                            iAdditionalLineSpacing = iFNCharInfo.GetLineFeed();
                            bReturnValCorrectly = true;
                            break;
                        }
                    }
                }
                // Without an exact match the widest line found is used with index 0 and that
                // font's line feed.
                if (bReturnValCorrectly == false) {
                    iIndex = 0;
                    iLineChars = iActualLineChar;
                    iAdditionalLineSpacing = iActualLineCharLineFeed;
                }
                // line spacingÇ™0Ç¢Ç§ÇÍÇ»Ç¢ÇÊÇ§Ç…èàóùÅB
                if (iAdditionalLineSpacing == 0) {
                    // A line feed of 0 is replaced by the XML receipt line spacing, so the spacing
                    // set below is never left at 0 in this branch.
                    iAdditionalLineSpacing = m_iXmlRecLineSpacing;
                }
            } else {
                // Keeps the current line spacing and picks the first list entry at least as large
                // as the request, with its position as font index. Example: with list {42, 56}, a
                // request of 50 becomes 56 with index 1, and 30 becomes 42 with index 0.
                iAdditionalLineSpacing = m_objProperties.GetStnLineSpacing(iStationIndex);
                // äYìñÇ∑ÇÈÇ‡ÇÃÇï‘Ç∑
                for (iIndex = 0; iIndex < aiLineCharsList.Length; iIndex++) {
                    if (iLineChars <= aiLineCharsList[iIndex]) {
                        iLineChars = aiLineCharsList[iIndex];
                        break;
                    }
                }
            }

            // The font index, line characters and line spacing are written before
            // SetCharcterFontInfo runs, so it reads the new font index.
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iIndex);
            m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
            m_objProperties.SetStnLineSpacing(iAdditionalLineSpacing, iStationIndex);
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(iAdditionalLineSpacing);
            // FontInfoÇ©ÇÁFontTypeÇ‚height, widthÇìÆìIç\ë¢åÃÇ…ì¸ÇÍÇÈ
            SetCharcterFontInfo(iStationIndex);

            // SetCharcterFontInfoÇ≈ì˙ñ{åÍÇÃï∂éöåÏÇ™Ç«Ç§Ç»Ç¡ÇΩÇ©Ç©ÇÁÇ»Ç¢ÇÃÇ≈çƒégópÇ∑ÇÈÅI
            if (this.m_objExFontHelper != null) {
                // After the font info changes, the helper is asked for the printable character set
                // of the current font. The property's character set is then copied into
                // m_objPrinterSetting again.
                this.m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, m_aobjStationSetting[iStationIndex].GetFontIndex());
                this.m_objPrinterSetting.SetCharacterSet(this.m_objProperties.GetCharacterSet());
            }

            // recLinesToPaperCutê›íË
            UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// Only character set 936 is treated differently; every other set uses the base conversion.
        /// </summary>
        protected override byte[] ConvertStringToBytes(String strData, int iBinaryConversion){
        	if (CharacterSet != 936) {
				return base.ConvertStringToBytes(strData, iBinaryConversion);
			}
			byte[] buffer = null;
			// With code page 936 and binary conversion 1 or 2, the base conversion is still used.
			if (iBinaryConversion == 1 ||
					iBinaryConversion == 2) {
				buffer = base.ConvertStringToBytes(strData, iBinaryConversion);
			}
			else {
				// Any other conversion mode encodes the text as UTF-8, code page 65001. If that
				// throws, the system default encoding is used instead.
				Encoding utf = Encoding.GetEncoding(65001);
				try {
					buffer = utf.GetBytes(strData);
				}
				catch (Exception) {
					buffer = Encoding.Default.GetBytes(strData);
				}
			}
			// A null strData in the UTF-8 branch throws inside the catch as well, so it leaves the
			// method as an exception rather than returning null.
			return buffer;
		}
    }
}
