/*
 * Configures and drives a receipt-only POS printer service on top of CommonPrinterService, with
 * all work done for station index 0. InitializeServiceSetting reads XML values into the m_iXml and
 * m_bXml fields. InitializeCommonProperties and InitializeReceiptProperties then turn those values
 * into properties, and UpdateProperties later overrides the character set, cutter and two-way
 * print state from the device settings held in m_objPrinterInit. CreateCommandInstance creates the
 * command setter and m_objCapStruct that InitializeRecUsingCommand, UpdateUsingCommand and
 * MarkFeed then use. At run time, the CharacterSet setter and ConvertStringToBytes cooperate on
 * code page 936, MarkFeed sends or queues the mark feed command, and DirectIO handles command 1200
 * locally. The concrete subclass at the end supplies the service object registration and the
 * device description strings.
 */
using Microsoft.PointOfService;
using System;
using System.IO;
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.U220II.pntr
{
    /// <summary>
    /// Abstract device layer that overrides the base initialization hooks; one of the hooks,
    /// InitializeSlipProperties, is empty. Only receipt station 0 is configured, and the concrete
    /// subclass adds only descriptions and the ServiceObject attribute.
    /// </summary>
    public abstract class U220IIService : CommonPrinterService
    {
        /// <summary>
        /// Validity of the sensor to detect near end. (XML set value)
        /// </summary>
        protected int m_iXmlRecNearEndSensor;

        /// <summary>
        /// RecPaperType (XML set value)
        /// 2:Black Mark
        /// </summary>
        protected int m_iXmlPaperType;

        /// <summary>
        /// Support kanji double-byte Two-way printing. (XML set value)
        /// </summary>
        protected bool m_bXmlKanjiTwoWaysPrint;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public U220IIService()
        {
        }

        /// <summary>
        /// Set the character set of the properties.
        /// </summary>
        /// <param name="iKanjiType">Kanji sign of double-byte character font font. 
        /// (1:ANK 2:JIS 4:codepage950 16:codepage936)</param>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // objProp refers to the same object as m_objProperties, so the list written in the
            // switch is the one searched below.
            PrinterCommonProperties objProp = m_objProperties;

            // Each case starts from the same 13-entry base list and inserts one double-byte code
            // page. Type 2 adds 932, type 4 adds 950 and type 16 adds 936. Type 1 and any unlisted
            // value, such as 0 or 8, get the base list only.
            switch (iKanjiType)
            {
                case 1:
                    m_objProperties.SetCharacterSetList(
                        new int[] {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866,
                            997, 999, 1252
                        });
                    break;
                case 2:
                    m_objProperties.SetCharacterSetList(
                        new int[] { 
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866,
                            932, 997, 999, 1252
                        });
                    break;
                case 4:
                    m_objProperties.SetCharacterSetList(
                        new int[] { 
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866,
                            950, 997, 999, 1252
                        });
                    break;
                case 16:
                    m_objProperties.SetCharacterSetList(
                        new int[] {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866,
                            936, 997, 999, 1252
                        });
                    // Bit 16 of m_iSupportFunction is set only in this case and is never cleared
                    // here. Once an earlier call has passed 16, the bit stays set even if a later
                    // call passes another type.
                    m_iSupportFunction |= 16;
                    break;
                default:
                    m_objProperties.SetCharacterSetList(
                        new int[] {
                            254, 255, 437, 850, 852, 858, 860, 863, 865, 866,
                            997, 999, 1252
                        });
                    break;
            }

            // -1 means no default code page is configured, and then the current CharacterSet is
            // kept. Otherwise the configured page is accepted only if the list just written
            // contains it. For example, 932 with kanji type 1 is not in the list, so CP997 is used
            // instead.
            if (m_iXmlDefaultCodePage != -1)
            {
                bool flag = false;

                for (int i = 0; i < objProp.GetCharacterSetList().Length; i++)
                {
                    if (m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[i])
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    objProp.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else
                {
                    objProp.SetCharacterSet(DEF.SPC_COMMON_CP997);
                }
            }
        }

        /// <summary>
        /// Set the XML values.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // Overwrite XML settings. U220 cannot be set to unicode, or ICU module
            m_bXMLDefalutICSMatchingUnicodeModule = true;

            // The flag is forced true before the base call, and the check below reads it again
            // after the base call. Whether the ESC R 0 sequence is appended therefore depends on
            // the value the flag holds once the base settings are loaded.
            base.InitializeServiceSetting();

            // Validity of the sensor to detect near end.
            try { m_iXmlRecNearEndSensor = m_objEntry.GetIntValue("RecNearEndSensor"); }
            catch (Exception) { }

            // Overwrites configured using XML settings. Change the default to ICU module. 
            if (m_bXMLDefalutICSMatchingUnicodeModule)
            {
                ByteArray objCommand = null;

                // Any initialization bytes already configured are kept, and the three bytes are
                // added after them. For example, 4 existing bytes become 7, so the ESC R 0
                // sequence runs last.
                if (m_abyInitializeCommand == null)
                {                    
                    objCommand = new ByteArray();
                }
                else
                {
                    objCommand = new ByteArray(m_abyInitializeCommand);
                }
                
                objCommand.Append(0x1B);// ESC
                objCommand.Append(0x52);// "R"
                objCommand.Append(0x00);

                // Each run of this method appends the sequence again to whatever
                // m_abyInitializeCommand already holds.
                m_abyInitializeCommand = objCommand.GetBytes();
            }

            // Setting XML Tags
            try
            {
                // Both values are read in one try block. If RecPaperType throws, KanjiTwoWaysPrint
                // is never read and keeps its earlier value, which is false unless it was set
                // before.
                m_iXmlPaperType             = m_objEntry.GetIntValue("RecPaperType");
                m_bXmlKanjiTwoWaysPrint     = m_objEntry.GetBooleanValue("KanjiTwoWaysPrint");
            }
            catch (Exception) { }

            // Buzzer support is enabled unconditionally, whatever the XML contains; it is the
            // capability behind the melody path in DirectIO.
            m_bSupportBuzzer = true;
        }

        /// <summary>
        /// Initializes the common properties.
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // This creates fresh property, printer setting and station 0 setting objects,
            // replacing any earlier ones. Every later initialization step writes into these
            // instances.
            m_objProperties = new PrinterCommonProperties();
            m_objPrinterSetting = new UnicodePrinterSetting(0);
            m_aobjStationSetting[0] = new CommonStationSetting();

            // PrinterCommonPropertiesのデフォルトをセットしてから、プロパティ情報を初期化
            switch (m_objPort.GetCapPowerStatus())
            {
                // Port power capability 1 maps to Standard and 2 maps to Advanced. Any other
                // value, including 0, reports None.
                case 1:
                    CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;
                case 2:
                    CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    break;
                default:
                    CommonProperties.CapPowerReporting = PowerReporting.None;
                    break;
            }

            // Statistics reporting and statistics updating are both tied to the single XML flag
            // m_bXmlSupportStats.
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
            m_objProperties.SetCapCharacterSet(DEF.SPC_COMMON_CP997);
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
            m_objProperties.SetState((int)ControlState.Idle);
            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify(0);
            // This code page and the eight-entry list below are not final.
            // SetCharacterSetProperties at the end of this method replaces the list, and it also
            // replaces the code page when an XML default is configured.
            m_objProperties.SetCharacterSet(DEF.CPID_WPC437);

            m_objProperties.SetCharacterSetList(
                new int[] {
                    254, 255, 437, 850, 858, 860, 863, 865
                });

            // Where a capability is set twice in this method, the later call is the one that
            // holds. The cover sensor and character set mapping capabilities therefore end up
            // true.
            m_objProperties.SetCapCoverSensor(true);
            m_objProperties.SetErrorLevel(DEF.OPOS_EL_NONE);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetCapMapCharacterSet(true);
            m_objProperties.SetMapMode(DEF.OPOS_MM_DOTS);
            m_objProperties.SetRotateSpecial(1);
            m_objProperties.SetPageModeStation(0);

            int iKanjiType = 1;

            // XML TwoByteCharacter values 0, 1, 3 and 4 map to kanji types 1, 2, 4 and 16. The
            // value 2 and anything else fall back to 1. GetDeviceInfoFileName repeats this
            // mapping, so both must change together.
            switch (m_iXmlTwoByteCharacter)
            {
                case 0:
                    iKanjiType = 1;
                    break;
                case 1:
                    iKanjiType = 2;
                    break;
                case 3:
                    iKanjiType = 4;
                    break;
                case 4:
                    iKanjiType = 16;
                    break;
                default:
                    iKanjiType = 1;
                    break;
            }

            //Change the character set property. 
            SetCharacterSetProperties(iKanjiType);
        }

        /// <summary>
        /// Initializes the commands used when the printer is initialized.
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            // Only the receipt station's commands and capability are initialized.
            InitializeRecUsingCommand();
        }

        /// <summary>
        /// Initializes the device capability.
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            // Station 0 is the receipt station, the only one this printer configures.
            int station = 0;

            // Initializing device capability
            m_objCapStruct.SetDefaultCharHeight(DEF.H_9DOTFONT, station);
            // These writes go into the m_objCapStruct created by CreateCommandInstance, so that
            // method must already have run when this one is called.
            m_objCapStruct.SetDefaultCharWidth(DEF.W_6DOTFONT, station);
            m_objCapStruct.SetCapAlignment(true, station);
            m_objCapStruct.SetBaseLineDots(9, station);
            m_objCapStruct.SetCapLeftMargin(false, station);
            m_objCapStruct.SetCapReverseVideo(false, station);
            m_objCapStruct.SetCapShading(false, station);
            m_objCapStruct.SetStrikeThrough(true, station);
            // The cutter type starts at 32. UpdateProperties later sets it to 0 when the device
            // reports no cut function.
            m_objCapStruct.SetCutterType(32, station);
            m_objCapStruct.SetDistanceHeadToCutter(180, station);
            m_objCapStruct.SetDistanceStampToCutter(0, station);
            m_objCapStruct.SetFixedKanjiFont(0, station);
            m_objCapStruct.SetHeadType(1, station);
            m_objCapStruct.SetKanjiFontNumber(1, station);
            // Line spacing supported by the device ranges from 0 to 127.
            m_objCapStruct.SetLineSpacingMax(127, station);
            m_objCapStruct.SetLineSpacingMin(0, station);
            m_objCapStruct.SetMaxTimesFontHeight(2, station);
            m_objCapStruct.SetMaxTimesFontWidth(2, station);
            m_objCapStruct.SetPrintDpiX(80, station);
            m_objCapStruct.SetPrintDpiY(72, station);
            m_objCapStruct.SetReverseFeedMax(2, station);
            m_objCapStruct.SetStationPresent(true, station);
            m_objCapStruct.SetUnderLineThicknessMax(1, station);
            m_objCapStruct.SetMaxPageHeight(0, station);
            m_objCapStruct.SetARPInstall(1, station);

            // Font 0 information
            CharacterInformationStruct fontA = new CharacterInformationStruct();
            // Font 0 has single-byte cells 12 wide and 9 high, and double-byte cells 16 wide and 9
            // high.
            fontA.SetFontType(0);
            fontA.SetWidth(12);
            fontA.SetHeight(9);
            fontA.SetUnit(1);
            fontA.SetKanjiWidth(16);
            fontA.SetKanjiHeight(9);
            fontA.SetKanjiUnit(0);

            // Font 1 information
            CharacterInformationStruct fontB = (CharacterInformationStruct)fontA.Clone();
            fontB.SetFontType(1);
            fontB.SetWidth(10);
            fontB.SetHeight(9);
            fontB.SetUnit(1);

            m_objCapStruct.SetFontInfo(fontA, 0, station);
            m_objCapStruct.SetFontInfo(fontB, 1, station);

            // The capability is handed to the command setter only after both font entries have
            // been stored in it.
            m_aobjCommandSetter[station].SetDeviceCapability(m_objCapStruct);

            // Any setter below may throw IllegalParameterException. The first failure stops the
            // block, so the commands after it are not set, and the exception is rethrown as a
            // PosControlException with error code -1.
            try
            {
                // Command for justfication set up
                m_aobjCommandSetter[station].SetCommandAlignment("\u001Ba");

                // Command for font bold settings 
                m_aobjCommandSetter[station].SetCommandBold("\u001BE");

                // Command for clearing printer buffer settings
                m_aobjCommandSetter[station].SetCommandClearData("");
                
                // Command for clearing printer errors settings
                m_aobjCommandSetter[station].SetCommandClearError("");

                // Command for codepage settings
                m_aobjCommandSetter[station].SetCommandCodepage("\u001Bt");

                // Command for setting a color
                // Use this command only if the printer supports two colors
                if (m_bXmlTwoColor)
                {
                    // The color command is configured only for two-color printers. Otherwise the
                    // setter keeps whatever color command it already had.
                    m_aobjCommandSetter[station].SetCommandColor("\u001Br");
                }

                // Command for paper cutter settings
                m_aobjCommandSetter[station].SetCommandCutter("\u001DV");

                // Command for font settings
                m_aobjCommandSetter[station].SetCommandFont("\u001B!");

                // Command for character size settings
                m_aobjCommandSetter[station].SetCommandFontSize("\u001B!");

                // Command for acquiring real time status
                m_aobjCommandSetter[station].SetCommandGetStatusRealTime("\u0010\u0004");

                // Command for international characeter set.
                m_aobjCommandSetter[station].SetCommandInternationalChar("\u001BR");

                // Command for double-byte character underline
                m_aobjCommandSetter[station].SetCommandKanjiUnderline("\u001C-");

                // Command for line feed with specified number of lines
                m_aobjCommandSetter[station].SetCommandLineHead("\u001Bd\u0001");

                // Command for forced page printing
                m_aobjCommandSetter[station].SetCommandPagePrint("\u000C");

                // Command for enable/disable panel buttons
                m_aobjCommandSetter[station].SetCommandPanelSwitch("\u001Bc5");

                // Command for print and n lines feed
                m_aobjCommandSetter[station].SetCommandPrintLF("\u001Bd");

                // Command for print density settings  
                m_aobjCommandSetter[station].SetCommandQuality("\u001BU");

                // Command for reverse feed n printing lines
                m_aobjCommandSetter[station].SetCommandReverseFeed("\u001Be");

                // Command for printer selection
                m_aobjCommandSetter[station].SetCommandSelectPrinter("\u001B=\u0001");

                // Command setting line spacing
                m_aobjCommandSetter[station].SetCommandSetLF("\u001B3");

                // Command for underline settings
                m_aobjCommandSetter[station].SetCommandUnderline("\u001B-");

                // Command for scanning-line feed
                m_aobjCommandSetter[station].SetCommandUnitFeed("\u001BJ");

                // Command for topsy-turvy print settings
                m_aobjCommandSetter[station].SetCommandUpsideDown("\u001B{");

                //	For sound melody
                m_aobjCommandSetter[station].SetSoundMelodyCommand("\u001B(A\u0003\0a");
            }
            catch (IllegalParameterException e)
            {
                // The original exception is passed along as the inner exception, and its message
                // becomes the new message.
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }

            // Set the sound melody parameter. 
            m_iMelodyParameter = new int[][] { 
                new int[] { 1,1,1200 },
				new int[] { 2,2,1200 },
				new int[] { 3,3,1500 }, 
				new int[] { 4,4,800 }, 
				new int[] { 5,5,1200 }, 
				new int[] { 100,6,600 }, 
				new int[] { 101,7,600 } 
            };
        }

        /// <summary>
        /// Initializes the additional information of the TransactionPrint method.
        /// </summary>
        protected override void InitializeJournalProperties()
        {
        }

        /// <summary>
        /// Initializes the specific for receipt properties.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // All receipt capabilities and properties are written for station index 0.
            int iStationIndex = 0;

            m_objProperties.SetCapStn2Color(false, iStationIndex);
            m_objProperties.SetCapStnBarCode(false, iStationIndex);
            m_objProperties.SetCapStnBitmap(true, iStationIndex);
            m_objProperties.SetCapStnBold(true, iStationIndex);
            m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);
            m_objProperties.SetCapStnColor(1, iStationIndex);
            m_objProperties.SetCapStnDhigh(true, iStationIndex);
            m_objProperties.SetCapStnDwide(true, iStationIndex);
            m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);
            m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
            m_objProperties.SetCapStnItalic(false, iStationIndex);
            m_objProperties.SetCapStnLeft90(false, iStationIndex);
            // Mark feed capability starts at 0. It becomes 2 further down when the XML paper type
            // is 2.
            m_objProperties.SetCapRecMarkFeed(0);
            // This default is overridden by the XML near-end sensor value just below.
            m_objProperties.SetCapStnNearEndSensor(false, iStationIndex);
            m_objProperties.SetCapRecPapercut(true);
            m_objProperties.SetCapStnPresent(true, iStationIndex);
            m_objProperties.SetCapStnRight90(false, iStationIndex);
            m_objProperties.SetCapStnRotate180(true, iStationIndex);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iStationIndex);
            m_objProperties.SetCapStnPageMode(false, iStationIndex);

            // Validity of the sensor to detect near end.
            if (1 == m_iXmlRecNearEndSensor)
            {
                // Only the exact value 1 enables the sensor; 0 and any other value leave it off.
                m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);
            }

            // The valid settings in receipt
            if (m_bXmlTwoColor)
            {
                // Two-color mode reports color capability 3, and single-color mode reports 1. Both
                // branches write the 2Color flag explicitly, so the outcome does not depend on the
                // defaults above.
                m_objProperties.SetCapStn2Color(true, iStationIndex);
                m_objProperties.SetCapStnColor(3, iStationIndex);
            }
            else
            {
                m_objProperties.SetCapStn2Color(false, iStationIndex);
                m_objProperties.SetCapStnColor(1, iStationIndex);
            }

            // The barcode rotation list is empty, in line with CapStnBarCode being false and
            // SetBarCodeList adding nothing.
            m_objProperties.SetStnBarCodeRotationList(new int[] { }, iStationIndex);
            m_objProperties.SetStnBitmapRotationList(new int[] { 1, 259 }, iStationIndex);
            m_objProperties.SetStnCartridgeState(0x10000000, iStationIndex);
            m_objProperties.SetStnCurrentCartridge(1, iStationIndex);
            m_objProperties.SetStnEmpty(false, iStationIndex);
            m_objProperties.SetStnLetterQuality(false, iStationIndex);
            // These line character and line width values are replaced by the KanjiTwoWaysPrint
            // block at the end of this method.
            m_objProperties.SetStnLineChars(DEF.FSP_33LINECHAR, iStationIndex);
            m_objProperties.SetStnLineCharsList(new int[] { DEF.FSP_33LINECHAR, DEF.FSP_40LINECHAR }, iStationIndex);
            m_objProperties.SetStnLineHeight(DEF.H_9DOTFONT, iStationIndex);
            // The property value is 12, while the station setting below stores 24. The factor of 2
            // matches the doubling done in SetLineSpacing.
            m_objProperties.SetStnLineSpacing(12, iStationIndex);
            m_objProperties.SetStnLineWidth(200, iStationIndex);
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            m_objProperties.SetStnSidewaysMaxChars(0, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(0, iStationIndex);
            m_objProperties.SetPageModeArea(new System.Drawing.Size(0, 0), iStationIndex);
            m_objProperties.SetPageModeDescriptor(0, iStationIndex);
            m_objProperties.SetPageModePrintDirection(0, iStationIndex);
            m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
            m_objProperties.SetRecLinesToPaperCut(8);

            // Set the station setting object.
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            // The station starts with alignment -1, font index 0 and 9-dot single-byte metrics.
            // Double-byte cells start 16 high and 8 wide, with 16 dots above the baseline.
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            ((CommonStationSetting)m_aobjStationSetting[iStationIndex]).SetCurrent2ByteCharHeight(DEF.H_16DOTFONT);
            ((CommonStationSetting)m_aobjStationSetting[iStationIndex]).SetCurrent2ByteCharWidth(DEF.W_8DOTFONT);
            ((CommonStationSetting)m_aobjStationSetting[iStationIndex]).SetCurrent2ByteCharAboveBaseLine(16);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(DEF.H_9DOTFONT);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(DEF.W_6DOTFONT);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            m_aobjStationSetting[iStationIndex].SetLineHeight(DEF.H_9DOTFONT);
            m_aobjStationSetting[iStationIndex].SetLineSpacing(24);	
            ((CommonStationSetting)m_aobjStationSetting[iStationIndex]).SetRotationMode(1);

            // This pushes the station 0 setting edits above into the printer setting, so it must
            // come after them.
            SetPrinterSetting(iStationIndex);

            // Use the black mark.
            if (m_iXmlPaperType == 2)
            {
                // Black mark paper enables mark feed capability 2 and sets bit 8 of
                // m_iSupportFunction. Without black mark paper the bit is left untouched.
                m_objProperties.SetCapRecMarkFeed(2);
                m_iSupportFunction |= 8;
            }

            // Only ANK is 40 characters. 
            if (m_bXmlKanjiTwoWaysPrint)
            {
                // With two-way kanji printing, the line offers 30 or 36 characters at width 180.
                // Without it, the line offers 33 or 40 characters at width 200.
                // UpdateKanjiTwoWaysPrint applies the same pairs later.
                m_objProperties.SetStnLineChars(DEF.FSP_30LINECHAR, iStationIndex);
                m_objProperties.SetStnLineCharsList(new int[] { DEF.FSP_30LINECHAR, DEF.FSP_36LINECHAR }, iStationIndex);
                m_objProperties.SetStnLineWidth(180, iStationIndex);
            }
            else
            {
                m_objProperties.SetStnLineChars(DEF.FSP_33LINECHAR, iStationIndex);
                m_objProperties.SetStnLineCharsList(new int[] { DEF.FSP_33LINECHAR, DEF.FSP_40LINECHAR }, iStationIndex);
                m_objProperties.SetStnLineWidth(200, iStationIndex);
            }
        }

        /// <summary>
        /// Initializes the specific for slip properties.
        /// </summary>
        protected override void InitializeSlipProperties()
        {
            // No slip station exists, so no slip properties are set.
            return;
        }

        /// <summary>
        /// Updating the property.
        /// </summary>
        protected override void UpdateProperties()
        {
            int iStationIndex = 0;
            // The cut capability is restored to true only when this version string equals "false".
            // With any other string, the earlier value from InitializeReceiptProperties is kept.
            string sUposVer = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // If a printer open was executed on the diagnostic tool, set it. 
            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(UNIFIEDPOS_CONSTANTS.PIDX_FontKind);
            // The character set list is rebuilt from the font kind that m_objPrinterInit reports.
            // The setting must be a boxed int, or the cast throws InvalidCastException.
            SetCharacterSetProperties(iKanjiType);

            // When bit 4096 of the other-function flags is clear, both the paper cut capability
            // and the cutter type are turned off.
            if ((m_objPrinterInit.GetOtherFunction() & 4096) != 4096)
            {
                // Paper cut is not available.
                m_objProperties.SetCapRecPapercut(false);
                m_objCapStruct.SetCutterType(0, iStationIndex);
            }
            else
            {
                if (sUposVer == "false")
                {
                    // Paper cut is available.
                    m_objProperties.SetCapRecPapercut(true);
                    m_objCapStruct.SetCutterType(32, iStationIndex);
                }
            }

            // Setting the characteristics of the character
            // Setting whether to all of the overall buffer or not the device.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(0);
           
            // This constant is passed unchanged as the independent-properties value.
            long lIndepended = 1280L;

            m_objPrinterSetting.SetIndependentProperties(lIndepended);

            // Determine the settings to the device 
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            // The device setting is a clone of the printer setting, so updating the clone leaves
            // m_objPrinterSetting as it is.
            m_objDeviceSetting.UpdateProperties(null);

            // If a printer open was executed on the diagnostic tool, set it. 
			object objTwoWaysPrint = m_objPrinterInit.GetDeviceSetting(12);

            // The setting may arrive as a boxed int or a boxed bool. A boxed 1 or 0 is matched
            // directly, and anything else is cast to bool. A boxed int other than 0 or 1 therefore
            // throws InvalidCastException.
            if (objTwoWaysPrint.Equals(1))
			{
				m_bXmlKanjiTwoWaysPrint = true;
			}
			else if (objTwoWaysPrint.Equals(0))
			{
				m_bXmlKanjiTwoWaysPrint = false;
			}
			else
			{
				m_bXmlKanjiTwoWaysPrint = (bool)(m_objPrinterInit.GetDeviceSetting(12));
			}

            // This runs after the flag is updated, so the line character list and width follow the
            // device setting instead of the XML value.
            UpdateKanjiTwoWaysPrint();

            iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(UNIFIEDPOS_CONSTANTS.PIDX_FontKind);

            // Only font kind 16 selects two-byte character mode 16; every other kind selects 1.
            if (iKanjiType == 16)
            {
                m_objCapStruct.SetTwoByteCharacter(16);
            }
            else
            {
                m_objCapStruct.SetTwoByteCharacter(1);
            }
        }

        /// <summary>
        /// Update "KanjiTwoWaysPrint" settings.
        /// </summary>
        protected virtual void UpdateKanjiTwoWaysPrint()
        {
            int iStnLineChars = 0;
            int station = 0;

            // Only ANK is 40 characters.
            if (m_bXmlKanjiTwoWaysPrint)
            {
                // The current line character count is kept if it belongs to the new pair;
                // otherwise it resets to the first entry. For example, switching two-way printing
                // on while the count is 33 changes it to 30.
                iStnLineChars = m_objProperties.GetStnLineChars(station);

                switch (iStnLineChars)
                {
                    case DEF.FSP_30LINECHAR:    //30Chars
                    case DEF.FSP_36LINECHAR:    //36Chars
                        break;
                    default:
                        m_objProperties.SetStnLineChars(DEF.FSP_30LINECHAR, station);
                        break;
                }
                // The list and width are rewritten on every call, whether or not the count was
                // reset.
                m_objProperties.SetStnLineCharsList(new int[] { DEF.FSP_30LINECHAR, DEF.FSP_36LINECHAR }, station);
                m_objProperties.SetStnLineWidth(180, station);
            }
            else
            {
                // If the current count is 30 or 36 when two-way printing is off, it is reset to
                // 33. A count of 33 or 40 is kept.
                iStnLineChars = m_objProperties.GetStnLineChars(station);

                switch (iStnLineChars)
                {
                    case DEF.FSP_33LINECHAR:    //33Chars
                    case DEF.FSP_40LINECHAR:    //40Chars
                        break;
                    default:
                        m_objProperties.SetStnLineChars(DEF.FSP_33LINECHAR, station);
                        break;
                }
                m_objProperties.SetStnLineCharsList(new int[] { DEF.FSP_33LINECHAR, DEF.FSP_40LINECHAR }, station);
                m_objProperties.SetStnLineWidth(200, station);
            }
        }

        /// <summary>
        /// Update Printer initialization using command.
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            int iStationIndex = 0;

            // Black mark
            if (m_iXmlPaperType == 2)
            {
                // The mark feed command is set only for black mark paper, type 2. The command is
                // the byte 0x1C, the text "(L" and the bytes 0x02 and 0x00. An
                // IllegalParameterException is swallowed, so the setter then keeps no mark feed
                // command from this method.
                try
                {
                    // Command for Black transport settings
                    m_aobjCommandSetter[iStationIndex].SetCommandMarkFeed(Convert.ToString((char)0x1C) + "(L" + Convert.ToChar((byte)0x02) + Convert.ToChar((byte)0x00));
                }
                catch (IllegalParameterException)
                { 
                }
            }
        }

        /// <summary>
        /// Create a command setter instance.
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // A null receipt command setter class name and an empty one are both rejected with
            // NoService, before any instance is attempted. Any exception from CreateInstance is
            // also reported as NoService, with a fixed message.
            if (m_astrXmlCmdSetClass[0] == null)
            {
                // The information is not described in XML.
                throw new PosControlException
                    ("The information is not described in XML.", ErrorCode.NoService);
            }

            // The empty-string check is separate from the null check, so an entry that is present
            // but blank still fails before instantiation.
            if (m_astrXmlCmdSetClass[0].Length == 0)
            {
                // The information is not described in XML.
                throw new PosControlException
                    ("The information is not described in XML.", ErrorCode.NoService);
            }

            // Generation of command setting object
            try
            {
                // Receipt command setter
                m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0],
                    m_astrXmlCmdSetClassAssem[0]);
            }
            catch (Exception)
            {
                // Cannot be instantiated.
                throw new PosControlException
                    ("Could not create an instance.", ErrorCode.NoService);
            }

            // Generate device information
            m_objCapStruct = new DeviceCapabilityStruct();
        }

        /// <summary>
        ///Convert respective on-the-fly character string to byte array. 
        /// </summary> 
        /// <param name=" strData">Data conversion of text strings</param>
        /// <param name=" iBinaryConversion">binary conversion</param> 
        /// <returns>[out] byte[]  Conversion byte array.</returns>
        protected override Byte[] ConvertStringToBytes(String strData, int iBinaryConversion)
        {
            //Set the 936(GBK) code page.
            if (this.CharacterSet == DEF.SPC_COMMON_CP936)
            {
                // Only code page 936 takes this path; every other character set uses the base
                // conversion at the bottom.
                byte[] abyConversion = null;
                // Nibble or decimal conversion
                if (iBinaryConversion == 1 || iBinaryConversion == 2)
                {
                    // Conversion modes 1 and 2 are handled by the base class even under 936.
                    abyConversion = base.ConvertStringToBytes(strData, iBinaryConversion);
                }
                else
                {
                    //Use Encoding class.
                    Encoding enc = Encoding.GetEncoding(
                        ByteArray.GetCodePageString(
                        ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet())));

                    // The encoding is looked up from m_objPrinterSetting's character set rather
                    // than from the value 936. The CharacterSet setter may have stored
                    // SPC_COMMON_GB18030 there, so the bytes follow whichever code page that
                    // setter chose. If GetBytes throws, Encoding.Default is used instead.
                    try
                    {
                        abyConversion = enc.GetBytes(strData);
                    }
                    catch (Exception)
                    {
                        abyConversion = Encoding.Default.GetBytes(strData);
                    }

                }
                return abyConversion;
            }
            else
            {
                byte[] str = base.ConvertStringToBytes(strData, iBinaryConversion);
                return str;
            }
        }

        /// <summary>
        /// Acquires information file name.
        /// </summary>
        /// <returns>File Name</returns>
        protected override String GetDeviceInfoFileName()
        {
            // Font style 1 is the fallback, used when the mapping below has no match.
            int iSupprotFontStyle = 1;

            // The font kind from the device initializer wins whenever that object exists.
            // Otherwise the XML TwoByteCharacter value is mapped exactly as in
            // InitializeCommonProperties.
            if (m_objPrinterInit != null)
            {
                iSupprotFontStyle = (int)(m_objPrinterInit.GetDeviceSetting(UNIFIEDPOS_CONSTANTS.PIDX_FontKind));
            }
            else
            {
                switch (m_iXmlTwoByteCharacter)
                {
                    case 0:
                        iSupprotFontStyle = 1;
                        break;
                    case 1:
                        iSupprotFontStyle = 2;
                        break;
                    case 3:
                        iSupprotFontStyle = 4;
                        break;
                    case 4:
                        iSupprotFontStyle = 16;
                        break;
                    default:
                        iSupprotFontStyle = 1;
                        break;
                }
            }

            string sFileName = "TM-U220II";

            // The suffix depends on the font style. For example, style 4 gives "_tc", so the
            // returned name ends in "_tc.txt". Style 16 gives "_sc", and 1 or any unlisted style
            // gives "_ank".
            switch (iSupprotFontStyle)
            {
                case 1:
                    sFileName += "_ank";
                    break;
                case 2:
                    sFileName += "_jpn";
                    break;
                case 4:
                    sFileName += "_tc";
                    break;
                case 16:
                    sFileName += "_sc";
                    break;
                default:
                    sFileName += "_ank";
                    break;
            }

            sFileName += ".txt";

            return sFileName;
        }

        /// <summary>
        /// Create an image command structure. 
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // The array holds exactly one entry, the receipt's image command info. After the store
            // below the index is 1.
            ImageCommandInfo[] aobjCommandInfo = new ImageCommandInfo[1]; 
            int iCommandInfoObjIdx = 0;
            ImageCommandInfo objImgCmdInfo = new ImageCommandInfo();
            ImageCommandStruct objImgCmdStruct = new ImageCommandStruct();

            // The list of commands used in print receipt. 
            objImgCmdInfo = new ImageCommandInfo();
            objImgCmdStruct = new ImageCommandStruct();

            // Use image commands receipts.
            objImgCmdStruct.SetCommandType(
                (int)ImageCommandStruct.COMMANDTYPE.OPOS_PTR_IMAGE_GRAPHICS_V_GS_PARAM);
            // Width and height scale are fixed at 1, and each image band advances 16 dots.
            objImgCmdStruct.SetHeightScale(1);
            objImgCmdStruct.SetWidthScale(1);
            objImgCmdStruct.SetFunctionType(
                (int)ImageCommandStruct.FUNCTIONTYPE.OPOS_PTR_IMAGE_GS_PCN);
            objImgCmdStruct.SetLineFeedDots(16);
            // The single entry is enabled for normal and sideways printing, and for both bitmap
            // printing and bitmap setting.
            objImgCmdInfo.SetNormal(true);
            objImgCmdInfo.SetSideway(true);
            objImgCmdInfo.SetPrintBitmap(true);
            objImgCmdInfo.SetSetBitmap(true);
            objImgCmdInfo.SetImageCommandStruct(objImgCmdStruct);
            aobjCommandInfo[iCommandInfoObjIdx++] = objImgCmdInfo;

            // Set Image CommandInfo to PrintImageControl class.
            m_objImageCommandControl.SetIndependedStation(true);
            // The image commands are bound to station index 0, and download memory size 0 is
            // reported.
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(aobjCommandInfo);
            m_objImageCommandControl.SetDownloadMemorySize(0);
        }

        /// <summary>
        /// Set the barcode list supported by your printer. 
        /// </summary>
        protected override void SetBarCodeList()
        {
        }

        /// <summary>
        /// Get the instance of ImageCommandStruct.
        /// </summary>
        /// <param name="iStationIndex">Station to print</param>
        /// <param name="iRotateMode">Rotation mode</param>
        /// <param name="iKeyCode">Key code</param>
        /// <returns>ImageCommandStruct's instance</returns>
        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            // The base lookup picks the struct; this override then adjusts it.
            ImageCommandStruct objImgCmdStruct =
                base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

            // U220Variable depend upon performing the operation in the state of the character string's width zoomed. 
            if (objImgCmdStruct != null)
            {
                // Scales are forced to 1 on every returned struct, whatever the base lookup
                // selected.
                objImgCmdStruct.SetHeightScale(1);
                objImgCmdStruct.SetWidthScale(1);

                // Special setting of image command structure per model
                if (objImgCmdStruct.GetCommandType() ==
                    (int)ImageCommandStruct.COMMANDTYPE.OPOS_PTR_IMAGE_GRAPHICS_H_GS_PARAM)
                {
                    // A horizontal GS command type gets function type PCN, and a vertical one gets
                    // VP. A vertical struct built with PCN in CreateImageCommandStruct therefore
                    // comes back as VP whenever the base returns it through this method.
                    objImgCmdStruct.SetFunctionType(
                        (int)ImageCommandStruct.FUNCTIONTYPE.OPOS_PTR_IMAGE_GS_PCN);
                }
                else if (objImgCmdStruct.GetCommandType() ==
                    (int)ImageCommandStruct.COMMANDTYPE.OPOS_PTR_IMAGE_GRAPHICS_V_GS_PARAM)
                {
                    objImgCmdStruct.SetFunctionType(
                        (int)ImageCommandStruct.FUNCTIONTYPE.OPOS_PTR_IMAGE_GS_VP);
                }
            }

            // When the base returns null, null is passed through unchanged.
            return objImgCmdStruct;
        }

        /// <summary>
        /// Set line spacing. 
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iLineSpacing">Line spacing</param>
        protected override void SetLineSpacing(int iStationIndex, int iLineSpacing)
        {
            // The base call runs first, and then this override overwrites the station's line
            // spacing with a doubled value. For example, a requested 12 is stored as 24, which
            // matches the initial receipt values.
            base.SetLineSpacing(iStationIndex, iLineSpacing);

          m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing * 2);

            // Re-applying the station setting is needed so the doubled spacing reaches the printer
            // setting.
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// Special processing of DirectIO method.
        /// </summary>
        /// <param name="command">Designated command format</param>
        /// <param name="data">1st parameter</param>
        /// <param name="obj">2nd parameter</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // DirectIO locks the same object that MarkFeed locks, so the two never run at the same
            // time on one service.
            lock (this)
            {
                //Check status (enabled/claimed/open) of the service 
                CheckOpenClaimEnable();

                // A null obj is rejected for every command, including those that would go to the
                // base class. The rejection uses error code Illegal and extended code 1004, after
                // the open, claim and enable check.
                if (obj == null)
                {
                    // The 3rd parameter is illegal.
                    throw new PosControlException
                        ("The 3rd parameter is illegal.",
                        ErrorCode.Illegal,
                        1004);
                }

                //Processing the sound melody
                if (command == 1200)
                {
                    // Command 1200 plays a sound melody through SoundMeldy and returns without
                    // calling the base DirectIO.
                    SoundMeldy(data, obj);

                    return;

                }

                base.DirectIO(command, ref data, ref obj);
            }
        }

        /// <summary>
        /// Feed the paper to the black mark position. 
        /// To use this method, the device context must be opened and in the enabled state. 
        /// </summary>
        /// <param name="type">Mark feed type</param>
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            lock (this)
            {
                int markFeeds = (int)type;

                // The base MarkFeed runs first. If it throws, no command is built or sent.
                base.MarkFeed(type);

                int iStationIndex = 0;
                
                // The command bytes come from the setter's mark feed command, which
                // UpdateUsingCommand sets only for black mark paper.
                byte[] abyCommand = m_aobjCommandSetter[iStationIndex].GetCommandMarkFeed(
                    markFeeds);

                BasePrinterSetting objPrintSetting1 =
                    m_objPrinterSetting.GetPrinterSetting(iStationIndex);

                // The clone gives separate before and after settings, so the buffer flags set
                // below apply to different objects.
                BasePrinterSetting objPrintSetting2 =
                    ((BasePrinterSetting)objPrintSetting1.Clone());
                
                // The setting before the data has buffering on, and the setting after it has
                // buffering off.
                objPrintSetting1.SetBuffer(true);
                objPrintSetting2.SetBuffer(false);

                // With no active transaction on station 0, the command is sent at once using the
                // current AsyncMode. Otherwise it is queued into that transaction.
                if (m_aobjTransactionPrint[iStationIndex] == null)
                {
                    // Data set
                    OutputDataStruct objOutputData = new OutputDataStruct();

                    objOutputData.SetDataInformation(
                        abyCommand,
                        objPrintSetting1,
                        objPrintSetting2,
                        true);

                    // Data to be printed output to the device. 
                    SendOutputData(
                            objOutputData,
                            AsyncMode,
                            true,	//isPrintInstruction
                            false); //over300dot=false
                }
                else
                {
                    AddTransactionData(iStationIndex, abyCommand, objPrintSetting1, objPrintSetting2);
                }
            }
        }

        /// <summary>
        /// Character set. [Unit: alphabetic value(integer representation)] 
        /// </summary>
        public override int CharacterSet
        {
            // The base class stores the value first. Only code page 936 adds anything here, so
            // other values leave m_objPrinterSetting as the base class left it.
            set
            {
                // Set the value to the base class
                base.CharacterSet = value;

                // value to be set in 936
                if (value == DEF.SPC_COMMON_CP936)
                {
                    // The printer setting receives 936 by default. It receives SPC_COMMON_GB18030
                    // when the device reports font kind 16, or, if there is no device initializer,
                    // when the XML TwoByteCharacter value is 4.
                    int iCommand = value;

                    // The device initializer takes precedence over the XML value, the same rule
                    // GetDeviceInfoFileName follows.
                    if (m_objPrinterInit != null)
                    {
                        // With the GB18030 font, use GB18030
                        if ((int)m_objPrinterInit.GetDeviceSetting(UNIFIEDPOS_CONSTANTS.PIDX_FontKind)
                           == 16)
                        {
                            iCommand = DEF.SPC_COMMON_GB18030;
                        }
                    }
                    else
                    {
                        if (m_iXmlTwoByteCharacter == 4)
                        {
                            iCommand = DEF.SPC_COMMON_GB18030;
                        }
                    }

                    // Set to PrinterSetting class.
                    m_objPrinterSetting.SetCharacterSet(iCommand);
                }
            }
        }
    }

    /// <summary>
    /// TM-U220IIA
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-U220IIA", "MIVOLIX TM-U220IIA", 1, 14)]
    public class U220IIAService : U220IIService
    {
        /// <summary>
        /// The ServiceObject attribute registers this class as a PosPrinter service. The
        /// constructor sets only the description and name strings; all device behavior comes from
        /// U220IIService.
        /// </summary>
        public U220IIAService()
        {
            CommonProperties.ServiceObjectDescription
                = "TM-U220IIA Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2003-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-U220IIA Printer";
            CommonProperties.DeviceName = "TM-U220IIA";
        }
    }
}
