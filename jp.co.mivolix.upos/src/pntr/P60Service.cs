/*
 * Configures a receipt-only printer service object on top of CommonPrinterService. It fills the
 * shared property, printer-setting, station-setting and capability objects with fixed device
 * values and with values read from XML configuration. It installs printer command strings into
 * command setter 0 and handles a few device-specific image, DirectIO and status-response cases.
 * InitializeCommonProperties creates m_objProperties, m_objPrinterSetting and station setting 0,
 * and the other hooks here write into those objects. The kanji type decides the character set
 * list, the CapCharacterSet value and the kanji font command: at initialization it comes from the
 * XML two-byte setting, and later UpdateProperties and UpdateUsingCommand read it from device
 * setting 2 of m_objPrinterInit. The journal and slip initializers are empty, so only station
 * index 0 is configured.
 */
using System.Drawing;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.cmd;
using Microsoft.PointOfService;
using System;
using jp.co.mivolix.upos.pntr.image;

namespace jp.co.mivolix.upos.pntr
{
    // The unversioned core's CommonPrinterService is not in yet (see README): core v1_14_0001T1's, with the types its members take.
    using CommonPrinterService = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService;
    using ImageCommandStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct;
    using ImageDataStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageDataStruct;
    using ImageCommandInfo = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.ImageCommandInfo;
    using BaseCommandSetter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandSetter;
    using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CharacterInformationStruct;
    using DeviceCapabilityStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.DeviceCapabilityStruct;
    using BasePrinterSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting;
    using CommonPrinterSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.CommonPrinterSetting;
    using CommonStationSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.CommonStationSetting;
    using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties;

    /// <summary>
    /// Registers the class with Microsoft.PointOfService as a PosPrinter service object; the last
    /// two arguments are the major and minor version numbers it reports.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-P60", "MIVOLIX TM-P60", 1, 12)]
    public class P60Service : CommonPrinterService
    {
        /// <summary>
        /// Auto power-off value. It keeps 60 unless InitializeServiceSetting reads an
        /// "AutoPowerOff" entry, and SetInitInformation passes it to the device as device setting
        /// 6.
        /// </summary>
        protected int m_iXmlAutoPowerOff = 60;

        /// <summary>
        /// Only fills the descriptive strings of the base CommonProperties; all device state is
        /// built later by the overridden initialization hooks.
        /// </summary>
        public P60Service()
            : base()
        {
            base.CommonProperties.ServiceObjectDescription = "TM-P60 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2004-2017";
            base.CommonProperties.DeviceDescription = "MIVOLIX TM-P60 Printer";
            base.CommonProperties.DeviceName = "TM-P60";
        }

        /// <summary>
        /// Maps a kanji type code (1, 2, 4, 8 or 16) to a current character set, a supported
        /// character set list and a CapCharacterSet value, and writes the character set into both
        /// the properties and the printer setting. Each kanji case (2, 4, 8, 16) adds its own value
        /// to the common list and reports CapCharacterSet 11, which InitializeRecUsingCommand and
        /// UpdateUsingCommand test before installing the kanji font command. Case 1 and any unknown
        /// code fall back to 437 with CapCharacterSet 998. Example: kanji type 4 selects 950 and a
        /// twelve-entry list.
        /// </summary>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // Starts at 437 so that the default branch, which never assigns iCharacter, still
            // passes 437 to the properties and to GetInternalCharConst.
            int iCharacter = 437;
            int iInternationalCharacter;

            switch (iKanjiType)
            {
                case 1:
                    iCharacter = 437;
                    m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                                    852, 858, 860,
                                                                    863, 865, 866,
                                                                    999, 1252});
                    m_objProperties.SetCharacterSet(iCharacter);
                    m_objProperties.SetCapCharacterSet(998);//(set) ANK XML is Non Kanji.
                    m_objPrinterSetting.SetCharacterSet(iCharacter);
                    break;

                case 2:
                    iCharacter = 932;

                    m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                                    852, 858, 860,
                                                                    863, 865, 866,
                                                                    932, 999, 1252});
                    m_objProperties.SetCharacterSet(iCharacter);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacter);
                    break;

                case 4:
                    iCharacter = 950;

                    m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                                    852, 858, 860,
                                                                    863, 865, 866,
                                                                    950, 999, 1252});
                    m_objProperties.SetCharacterSet(iCharacter);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacter);
                    break;

                case 8:
                    iCharacter = 936;

                    m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                                    852, 858, 860,
                                                                    863, 865, 866,
                                                                    936, 999, 1252});
                    m_objProperties.SetCharacterSet(iCharacter);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacter);
                    break;

                // Uses the same character set and list as case 8; the only difference is the extra
                // support-function bit set below.
                case 16:
                    iCharacter = 936;

                    m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                                    852, 858, 860,
                                                                    863, 865, 866,
                                                                    936, 999, 1252});
                    m_objProperties.SetCharacterSet(iCharacter);
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(iCharacter);
                    // Adds bit 16 to m_iSupportFunction without clearing other bits, so a later
                    // call with a different kanji type does not remove it.
                    m_iSupportFunction |= 16;
                    break;

                default:
                    m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                                    852, 858, 860,
                                                                    863, 865, 866,
                                                                    999, 1252});
                    m_objProperties.SetCharacterSet(iCharacter);
                    m_objProperties.SetCapCharacterSet(998);//(set) ANK XML is Non Kanji.
                    m_objPrinterSetting.SetCharacterSet(iCharacter);
                    break;
            }

            // The international character is derived from the chosen character set only when the
            // XML configuration does not supply it; otherwise the printer setting keeps whatever
            // was set before.
            if (m_bXmlUsedInterCharacterSet == false)
            {
                // GetInternalCharConst turns the character set chosen above into the value
                // SetInternationalCharacter takes.
                iInternationalCharacter = GetInternalCharConst(iCharacter);
                m_objPrinterSetting.SetInternationalCharacter(iInternationalCharacter);
            }
        }
        /// <summary>
        /// Runs the base service setting load first and then reads the auto power-off entry.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            base.InitializeServiceSetting();
            try
            {
                // Any exception from the entry lookup is swallowed, so a missing or unreadable
                // "AutoPowerOff" entry leaves m_iXmlAutoPowerOff at its current value, 60 by
                // default.
                m_iXmlAutoPowerOff = m_objEntry.GetIntValue("AutoPowerOff");

            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Creates fresh property, printer-setting and station-setting objects and fills them with
        /// defaults. It ends by choosing a kanji type from the XML two-byte setting and applying it
        /// through SetCharacterSetProperties, which overrides the CapCharacterSet, CharacterSet and
        /// CharacterSetList values set further up.
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            int iStatus;

            // These three objects replace any existing instances, so any values written to them
            // before this call are lost.
            m_objProperties = new PrinterCommonProperties();
            m_objPrinterSetting = new CommonPrinterSetting(0);
            m_aobjStationSetting[0] = new CommonStationSetting();


            // Maps the port's power capability onto the POS power reporting level: 2 gives
            // Advanced, 1 gives Standard, and any other value gives None.
            iStatus = m_objPort.GetCapPowerStatus();
            switch (iStatus)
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

            // 基本的な情報の設定
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);              //(set) from XML
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);                 //(set) from XML
            m_objProperties.SetCapCharacterSet(998);                                    // 最大の文字
            m_objProperties.SetCapConcurrentJrnRec(false);                              //並行機能を設定します。
            m_objProperties.SetCapConcurrentJrnSlp(false);                              //並行機能を設定します。
            m_objProperties.SetCapConcurrentRecSlp(false);                              //並行機能を設定します。
            m_objProperties.SetCapCoverSensor(true);                                    //Cover Sensor 
            m_objProperties.SetCapMapCharacterSet(false);                               //(set) 
            m_objProperties.SetCapTransaction(true);                                    //(set)
            m_objProperties.SetCheckHealthText("");                                     
            m_objProperties.SetClaimed(false);
            m_objProperties.SetDeviceEnabled(false);
            m_objProperties.SetFreezeEvents(false);
            m_objProperties.SetOutputID(0);
            m_objProperties.SetPowerNotify(0);
            // The initial state, error level, map mode and rotate-special values are plain codes
            // passed through to the properties object.
            m_objProperties.SetState(2);
            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify(0);                                      // Cartridge management not supported.
            m_objProperties.SetCharacterSet(437);
            // Default list for the non-kanji case; SetCharacterSetProperties below replaces it
            // with the list for the selected kanji type.
            m_objProperties.SetCharacterSetList(new int[]{255, 437, 850,
                                                            852, 858, 860,
                                                            863, 865, 866,
                                                            999, 1252});
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(1);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            // The typeface list holds one empty name rather than being empty.
            m_objProperties.SetFontTypefaceList(new String[] { "", });                  // 現在は、非対応です。
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode(1);
            m_objProperties.SetRotateSpecial(1);
            m_objProperties.SetPageModeStation(0);


            // Translates the XML two-byte setting into a kanji type code: 1 gives 2, 2 gives 8, 3
            // gives 4, 4 gives 16, and anything else gives 1. For example, an XML value of 3
            // becomes kanji type 4, which selects character set 950 in SetCharacterSetProperties.
            int iKanjiType = 1;
            switch (m_iXmlTwoByteCharacter)
            {
                case 1:
                    iKanjiType = 2;
                    break;
                case 2:
                    iKanjiType = 8;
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

            SetCharacterSetProperties(iKanjiType);
        }

        /// <summary>
        /// Left empty because the device has no journal station.
        /// </summary>
        protected override void InitializeJournalProperties()
        {

        }

        /// <summary>
        /// Fills station index 0 with receipt capabilities, line metrics, page-mode defaults and
        /// station settings, then pushes them into the printer setting through SetPrinterSetting.
        /// It writes into the objects created by InitializeCommonProperties.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            int i = 0;

            //Station Information
            m_objProperties.SetCapStn2Color(false, i);                          //2色設定
            m_objProperties.SetCapStnBarCode(true, i);                          //BarCode
            m_objProperties.SetCapStnBitmap(true, i);                           //Bitmap
            m_objProperties.SetCapStnBold(true, i);                             //太文字設定
            m_objProperties.SetCapStnCartridgeSensor(0, i);                     // Cartridge Sensor 設定(機能無し)
            m_objProperties.SetCapStnColor(1, i);                               // Color設定
            m_objProperties.SetCapStnDhigh(true, i);                            //倍高
            m_objProperties.SetCapStnDwide(true, i);                            //倍幅
            m_objProperties.SetCapStnDwideDhigh(true, i);                       //倍幅倍高設定
            m_objProperties.SetCapStnEmptySensor(true, i);                      //紙切れ検知設定
            m_objProperties.SetCapStnItalic(false, i);                          //イタリック設定
            m_objProperties.SetCapStnLeft90(true, i);                           //左回転
            m_objProperties.SetCapRecMarkFeed(0);
            m_objProperties.SetCapStnNearEndSensor(false, i);                   // Near End Sensor
            m_objProperties.SetCapRecPapercut(true);                            // カット設定
            m_objProperties.SetCapStnPresent(true, i);                          // ステーション情報の設定
            m_objProperties.SetCapStnRight90(true, i);                          //右回転
            m_objProperties.SetCapStnRotate180(true, i);                        //180度回転
            m_objProperties.SetCapRecStamp(false);                              //スタンプ（機能無し）
            m_objProperties.SetCapStnUnderline(true, i);                        //下線設定
            m_objProperties.SetCapStnPageMode(true, i);                         // ページモード対応
            // Both rotation lists hold the same four codes, so bar codes and bitmaps accept the
            // same rotations.
            m_objProperties.SetStnBarCodeRotationList(new int[]{1, 257,
                258, 259}, i);
            m_objProperties.SetStnBitmapRotationList(new int[]{1, 257,
                    258, 259}, i);
            // The cartridge state and current cartridge values are fixed codes; cartridge
            // notification is disabled in InitializeCommonProperties.
            m_objProperties.SetStnCartridgeState(268435456, i);                 //Cartridge State
            m_objProperties.SetStnCurrentCartridge(1, i);                       //現在のCartridge設定
            m_objProperties.SetStnEmpty(false, i);                              // 紙切れ検知
            m_objProperties.SetStnLetterQuality(false, i);                      //レターモード（機能無し）
            m_objProperties.SetStnLineChars(42, i);                             //1行の文字数
            m_objProperties.SetStnLineCharsList(new int[]{35, 42, 52}, i);
            m_objProperties.SetStnLineHeight(24, i);                            //文字の高さ
            m_objProperties.SetStnLineSpacing(30, i);                           //行の間隔
            m_objProperties.SetStnLineWidth((420), i);                          //プリントの幅
            m_objProperties.SetStnNearEnd(false, i);                            //Near end対応（機能無し）
            m_objProperties.SetStnSidewaysMaxChars(120, i);                     //SidewayMaxCharsの値を設定
            m_objProperties.SetStnSidewaysMaxLines(14, i);                      //SidewayMaxLineの値を設定

            //ページモード
            m_objProperties.SetPageModeDescriptor(15, i);
            m_objProperties.SetPageModePrintDirection(1, i);
            // The page-mode print area starts empty; only the page-mode area set in the switch
            // below has a size.
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), i);
            m_objProperties.SetPageModeHorizontalPosition(0, i);
            m_objProperties.SetPageModeVerticalPosition(0, i);

            // The paper size setting picks the final line metrics and overwrites the values
            // written above. 58 keeps 42 characters over 420 dots with a 420 by 1200 page area.
            // Any other value, including 0 or 60, gives 43 characters over 432 dots with a 432 by
            // 1200 page area.
            int iPaperSize = m_iXmlRecPaperSize;
            switch (iPaperSize)
            {
                case 58://58mmロール紙を使用
                    m_objProperties.SetStnLineChars(42, i);
                    m_objProperties.SetStnLineCharsList(new int[]{35, 42, 52}, i);
                    m_objProperties.SetStnLineWidth((420), i);
                    m_objProperties.SetPageModeArea(new Size(420, 1200), i);
                    break;
                default:
                    m_objProperties.SetStnLineChars(43, i);
                    m_objProperties.SetStnLineCharsList(new int[]{36, 43, 54}, i);
                    m_objProperties.SetStnLineWidth((432), i);
                    m_objProperties.SetPageModeArea(new Size(432, 1200), i);
                    break;
            }

            //PrinterProp
            m_objProperties.SetRecLinesToPaperCut(3);

            //Station Setting
            m_aobjStationSetting[i].SetFontIndex(1);                                    //文字のフォント指定
            // The font index 1 chosen here matches the 10 by 24 single-byte and 20 by 24 two-byte
            // sizes set just below, the same values SetRecCharcterFontInfo uses for index 1.
            m_aobjStationSetting[i].SetAlignment(-1);                                   //アライメント
            m_aobjStationSetting[i].SetCurrent2ByteCharHeight(24);                      //現在の2バイト文字の高さ
            m_aobjStationSetting[i].SetCurrent2ByteCharWidth(20);                       //現在の2バイト文字の幅
            m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(21);               //2バイト文字のベースラインの位置
            m_aobjStationSetting[i].SetCurrentCharHeight(24);                           //現在の文字の高さ
            m_aobjStationSetting[i].SetCurrentCharWidth(10);                            //現在の文字の幅
            m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(21);                    //文字のベースラインの位置
            m_aobjStationSetting[i].SetLeftMargin(0);                                   //左マージン
            m_aobjStationSetting[i].SetLetterQuality(0);                                //レターモード
            m_aobjStationSetting[i].SetLineHeight(24);                                  //行の高さ
            m_aobjStationSetting[i].SetLineSpacing(30);                                 //行の間隔
            m_aobjStationSetting[i].SetRotationMode(1); 
            // Adds the page mode bit to m_iSupportFunction, next to any bit set by
            // SetCharacterSetProperties.
            m_iSupportFunction |= 64;                                                   // Page Mode対応


            // Copies the station values just set into the printer setting. It must come after all
            // the station setters above, or the printer setting would see stale values.
            SetPrinterSetting(i);

        }
        /// <summary>
        /// Left empty because the device has no slip station.
        /// </summary>
        protected override void InitializeSlipProperties()
        {
        }
        /// <summary>
        /// Re-applies the character set for the kanji type currently held in device setting 2 and
        /// refreshes the sideways limits. It then resets the printer setting fields and stores a
        /// clone of it as m_objDeviceSetting, so the clone reflects the printer setting as it
        /// stands at the end of this method.
        /// </summary>
        protected override void UpdateProperties()
        {
            int iStation = 0;
            // Device setting 2 uses the same kanji type codes as SetCharacterSetProperties (1, 2,
            // 4, 8, 16); unknown values fall to that method's default branch.
            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);

            SetCharacterSetProperties(iKanjiType);

            // Sidewayのサイズの更新
            UpdateSidewaysMaxLines(iStation);

            // PrinterSettingの初期化
            long lFlagAlwaysSendSetEnvironment = 1280L;

            // The flag value is passed through unchanged to SetIndependentProperties.
            m_objPrinterSetting.SetIndependentProperties(lFlagAlwaysSendSetEnvironment);
            m_objPrinterSetting.SetBuffer(false);                                            // true, Bufferして送る
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(0);
            // The clone is taken only after every printer-setting change above, so a change added
            // after this line would not reach m_objDeviceSetting.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// Builds command setter 0 from the class and assembly names read from XML, and creates an
        /// empty capability structure that InitializeRecUsingCommand fills.
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // A null or empty class name both end in the same NoService error, before any instance
            // creation is attempted.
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

                // Any failure here, including a failed cast to BaseCommandSetter, is rethrown as a
                // NoService error without the original exception attached.
                m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            // InitializeRecUsingCommand and UpdateUsingCommand use this structure; in the code
            // shown it is created only here.
            m_objCapStruct = new DeviceCapabilityStruct();

        }
        /// <summary>
        /// Only the receipt station has commands, so this just forwards to
        /// InitializeRecUsingCommand.
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            InitializeRecUsingCommand();
        }
        /// <summary>
        /// Fills the capability structure for station 0, including three font entries, hands it to
        /// command setter 0 and then registers the printer command strings. It relies on
        /// m_objCapStruct and command setter 0 from CreateCommandInstance and on the
        /// CapCharacterSet value from SetCharacterSetProperties.
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int iStation = 0;

            //Construct Device Capability Structure

            m_objCapStruct.SetDefaultCharHeight(24, iStation);
            m_objCapStruct.SetDefaultCharWidth(10, iStation);
            m_objCapStruct.SetCapAlignment(true, iStation);
            m_objCapStruct.SetBaseLineDots(21, iStation);
            m_objCapStruct.SetCapLeftMargin(true, iStation);
            m_objCapStruct.SetCapReverseVideo(true, iStation);
            m_objCapStruct.SetCapShading(false, iStation);                      //シェーディング機能無し
            m_objCapStruct.SetCutterType(32, iStation);
            m_objCapStruct.SetDistanceHeadToCutter(72, iStation);
            m_objCapStruct.SetDistanceStampToCutter(0, iStation);
            m_objCapStruct.SetFixedKanjiFont(0, iStation);
            m_objCapStruct.SetHeadType(3, iStation);
            m_objCapStruct.SetKanjiFontNumber(1, iStation);
            m_objCapStruct.SetLineSpacingMax(255, iStation);
            m_objCapStruct.SetLineSpacingMin(1, iStation);
            m_objCapStruct.SetMaxTimesFontHeight(8, iStation);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStation);
            m_objCapStruct.SetPrintDpiX(203, iStation);         //ビットイメージの幅
            m_objCapStruct.SetPrintDpiY(203, iStation);
            m_objCapStruct.SetReverseFeedMax(0, iStation);        //FeedUp機能が無いので0を設定
            m_objCapStruct.SetStationPresent(true, iStation);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStation);
            m_objCapStruct.SetMaxPageHeight(1200, iStation);

            // Font A is built first and the other fonts start as clones of it, so any field they
            // do not set (such as the kanji unit) keeps font A's value.
            CharacterInformationStruct objcs = new CharacterInformationStruct();
            objcs.SetFontType(0);
            objcs.SetWidth(12);
            objcs.SetHeight(24);
            objcs.SetUnit(0);
            objcs.SetKanjiWidth(24);
            objcs.SetKanjiHeight(24);
            objcs.SetKanjiUnit(0);

            // Font B is 10 by 24. Because it is cloned from font A, it also starts with A's 24 by
            // 24 kanji size unless the kanji branch below changes it.
            CharacterInformationStruct objcs_b = (CharacterInformationStruct)objcs.Clone();
            objcs_b.SetFontType(1);
            objcs_b.SetWidth(10);
            objcs_b.SetHeight(24);
            objcs_b.SetUnit(0);

            // Font C is 8 by 16 and, like font B, starts with font A's 24 by 24 kanji size.
            CharacterInformationStruct objcs_c = (CharacterInformationStruct)objcs.Clone();
            objcs_c.SetFontType(2);
            objcs_c.SetWidth(8);
            objcs_c.SetHeight(16);
            objcs_c.SetUnit(0);

            // An XML two-byte setting of 1 is the one InitializeCommonProperties maps to kanji
            // type 2; only then do fonts B and C get their own kanji sizes of 20 by 24 and 16 by
            // 16. UpdateUsingCommand makes the same choice by testing kanji type 2.
            if (1 == m_iXmlTwoByteCharacter)
            {
                objcs_b.SetKanjiWidth(20);
                objcs_b.SetKanjiHeight(24);
                objcs_c.SetKanjiWidth(16);
                objcs_c.SetKanjiHeight(16);
            }

            m_objCapStruct.SetFontInfo(objcs, 0, iStation);            //フォントA
            m_objCapStruct.SetFontInfo(objcs_b, 1, iStation);          //フォントB
            m_objCapStruct.SetFontInfo(objcs_c, 2, iStation);          //フォントC

            // Handing over the capability structure before the command strings are set keeps font
            // and dot information available to the setter.
            m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

            //Construct Command Setter Information
            try
            {
                m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStation].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStation].SetCommandClearData(COMMAND.COMMAND_CLEAR_DATA);
                m_aobjCommandSetter[iStation].SetCommandClearError(COMMAND.COMMAND_CLEAR_ERROR);
                m_aobjCommandSetter[iStation].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStation].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStation].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStation].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStation].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001BR");
                // The kanji font command is installed only when SetCharacterSetProperties reported
                // CapCharacterSet 11, which happens for kanji types 2, 4, 8 and 16.
                if (11 == m_objProperties.GetCapCharacterSet())
                {
                    m_aobjCommandSetter[iStation].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }
                m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStation].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStation].SetCommandLineHead("\u001DT");
                // The page-begin string is the page-mode-begin string followed by the print-area
                // string registered below.
                m_aobjCommandSetter[iStation].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStation].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001Bc5");
                // Two position commands are registered under indices 0 and 1.
                m_aobjCommandSetter[iStation].SetCommandPosition(0, "\u001B$");
                m_aobjCommandSetter[iStation].SetCommandPosition(1, "\u001D$");
                m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStation].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStation].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStation].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStation].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStation].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001B{");

                //RecPageMode
                m_aobjCommandSetter[iStation].SetCommandPageModeBegin(0, "\u001BL");
                m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");

            }
            catch (IllegalParameterException e)
            {
                // A rejected command string from the setter is turned into a PosControlException
                // with error code -1 cast to ErrorCode, keeping the original exception as the
                // inner one.
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }

        /// <summary>
        /// Brings command setter 0 in line with the kanji type in device setting 2 after
        /// initialization. It clears or installs the kanji font command, sets the kanji font number
        /// and rebuilds the three font entries the same way InitializeRecUsingCommand does.
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            try
            {
                // When CapCharacterSet is not 11, the kanji font command is cleared to an empty
                // string, so a switch away from a kanji type removes it. Any exception from the
                // setter is ignored and the method goes on.
                if (11 != m_objProperties.GetCapCharacterSet())
                {
                    m_aobjCommandSetter[0].SetCommandKanjiFont("");
                }
                else
                {
                    m_aobjCommandSetter[0].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }
            }
            catch (Exception) { }

            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
            int iKanjiFont = 0;

            // Kanji type 1 gives font number 0, 2 gives 3, and 4, 8 or 16 give 1. Any other value
            // keeps the initial 0.
            switch (iKanjiType)
            {
                case 1:
                    iKanjiFont = 0;
                    break;
                case 2:
                    iKanjiFont = 3;
                    break;
                case 4:
                case 8:
                case 16:
                    iKanjiFont = 1;
                    break;
                default:
                    break;
            }

            int i = 0;

            m_objCapStruct.SetKanjiFontNumber(iKanjiFont, i);

            // Font情報を更新「漢字フォント」
            CharacterInformationStruct objcs = new CharacterInformationStruct();
            objcs.SetFontType(0);
            objcs.SetWidth(12);
            objcs.SetHeight(24);
            objcs.SetUnit(0);
            objcs.SetKanjiWidth(24);
            objcs.SetKanjiHeight(24);
            objcs.SetKanjiUnit(0);

            CharacterInformationStruct objcs_b = (CharacterInformationStruct)objcs.Clone();
            objcs_b.SetFontType(1);
            objcs_b.SetWidth(10);
            objcs_b.SetHeight(24);
            objcs_b.SetUnit(0);

            CharacterInformationStruct objcs_c = (CharacterInformationStruct)objcs.Clone();
            objcs_c.SetFontType(2);
            objcs_c.SetWidth(8);
            objcs_c.SetHeight(16);
            objcs_c.SetUnit(0);

            // Kanji type 2 matches the XML two-byte setting of 1 used in
            // InitializeRecUsingCommand; other types leave fonts B and C with font A's 24 by 24
            // kanji size from the clone.
            if (2 == iKanjiType)
            {
                objcs_b.SetKanjiWidth(20);
                objcs_b.SetKanjiHeight(24);
                objcs_c.SetKanjiWidth(16);
                objcs_c.SetKanjiHeight(16);
            }

            m_objCapStruct.SetFontInfo(objcs, 0, i);            //フォントA
            m_objCapStruct.SetFontInfo(objcs_b, 1, i);          //フォントB
            m_objCapStruct.SetFontInfo(objcs_c, 2, i);          //フォントC

            // Passes the updated structure to the setter again so the new kanji font number and
            // font entries take effect.
            m_aobjCommandSetter[i].SetDeviceCapability(m_objCapStruct);
        }

        /// <summary>
        /// Sends the paper size and auto power-off values to the device settings and then runs the
        /// base initialization. The paper size is first normalized and scaled by 100.
        /// </summary>
        protected override void SetInitInformation()
        {
            int iPaperSize = m_iXmlRecPaperSize;
            // Positive sizes other than 58 and 60 become 58 before scaling, so 60 gives 6000 and
            // 80 gives 5800. A size of zero or below is passed on unscaled.
            if (0 < iPaperSize)
            {
                switch (iPaperSize)
                {
                    case 58:
                    case 60:
                        break;
                    default:
                        iPaperSize = 58;
                        break;
                }

                iPaperSize *= 100;
            }
            int i;
            i = iPaperSize;
            m_objPrinterInit.SetDeviceSetting(3, i);

            int iAutoPowerOff = m_iXmlAutoPowerOff;
            m_objPrinterInit.SetDeviceSetting(6, iAutoPowerOff);

            // The base call runs after both device settings are stored.
            base.SetInitInformation();
        }

        /// <summary>
        /// ビットイメージ関連の定義です。
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // Builds the list of bitmap command descriptions for station 0. When NV control is
            // available, an extra entry with command type 802 comes first; the entry with command
            // type 34 is always present and lands at index 1 or 0. AdjustImageStruct later checks
            // these command type bits.
            ImageCommandInfo[] aobjImageCommandInfo;
            int iImageCommandInfoCount;

            if (m_objNVControl != null)
            {
                // The array size follows the same null test as the fill below, so every slot is
                // filled: two entries with NV control, one without.
                iImageCommandInfoCount = 2;
            }
            else
            {
                iImageCommandInfoCount = 1;
            }
            aobjImageCommandInfo = new ImageCommandInfo[iImageCommandInfoCount];

            int i = 0;
            //Nv Graphics　Command info
            ImageCommandInfo objImageCommandInfo = new ImageCommandInfo();
            var objImageCommandStruct = new ImageCommandStruct();
            if (m_objNVControl != null)
            {
                objImageCommandStruct.SetCommandType(802);
                objImageCommandStruct.SetHeightScale(1);
                objImageCommandStruct.SetWidthScale(1);
                // The NV entry is flagged for set-bitmap only, not for print-bitmap.
                objImageCommandStruct.SetFunctionType(323);
                objImageCommandInfo.SetNormal(true);
                objImageCommandInfo.SetSideway(true);
                objImageCommandInfo.SetPrintBitmap(false);
                objImageCommandInfo.SetSetBitmap(true);
                objImageCommandInfo.SetImageCommandStruct(objImageCommandStruct);
                aobjImageCommandInfo[i++] = objImageCommandInfo;
            }

            objImageCommandInfo = new ImageCommandInfo();
            objImageCommandStruct = new ImageCommandStruct();
            objImageCommandStruct.SetCommandType(34);
            objImageCommandStruct.SetFunctionType(368);
            objImageCommandStruct.SetHeightScale(1);
            objImageCommandStruct.SetWidthScale(1);
            // This maximum command height of 1200 may later be replaced by GetImageCommandStruct
            // (600) or AdjustImageStruct (400).
            objImageCommandStruct.SetMaxCommandHeight(1200);

            objImageCommandInfo.SetNormal(true);
            objImageCommandInfo.SetSideway(true);
            objImageCommandInfo.SetPrintBitmap(true);
            objImageCommandInfo.SetSetBitmap(true);
            objImageCommandInfo.SetImageCommandStruct(objImageCommandStruct);
            aobjImageCommandInfo[i++] = objImageCommandInfo;

            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(aobjImageCommandInfo);
            // The download memory size is set to zero.
            m_objImageCommandControl.SetDownloadMemorySize(0);
        }
        /// <summary>
        /// Updates the receipt line height and the current single-byte and two-byte character sizes
        /// to match the station's font index, then pushes them into the printer setting. Index 0
        /// gives 12 by 24, index 1 gives 10 by 24, and index 2 gives 8 by 16 with baseline 15. Any
        /// other index leaves the sizes unchanged.
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            int i = 0;
            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(2);
            int iFontIndex = m_aobjStationSetting[i].GetFontIndex();
            switch (iFontIndex)
            {
                case 0:
                    m_objProperties.SetStnLineHeight(24, i);
                    m_aobjStationSetting[i].SetCurrentCharHeight(24);
                    m_aobjStationSetting[i].SetCurrentCharWidth(12);
                    m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[i].SetCurrent2ByteCharHeight(24);
                    m_aobjStationSetting[i].SetCurrent2ByteCharWidth(24);
                    m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(21);
                    break;
                case 1:
                    m_objProperties.SetStnLineHeight(24, i);
                    m_aobjStationSetting[i].SetCurrentCharHeight(24);
                    m_aobjStationSetting[i].SetCurrentCharWidth(10);
                    m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[i].SetCurrent2ByteCharHeight(24);
                    m_aobjStationSetting[i].SetCurrent2ByteCharWidth(20);
                    m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(21);
                    break;
                case 2:
                    m_objProperties.SetStnLineHeight(16, i);
                    m_aobjStationSetting[i].SetCurrentCharHeight(16);
                    m_aobjStationSetting[i].SetCurrentCharWidth(8);
                    m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(15);
                    m_aobjStationSetting[i].SetCurrent2ByteCharHeight(16);
                    m_aobjStationSetting[i].SetCurrent2ByteCharWidth(16);
                    m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(15);
                    break;
            }

            // For kanji type 2 the two-byte sizes and line height are written again per font
            // index, with the same values as the switch above.
            if (2 == iKanjiType)
            {
                switch (m_aobjStationSetting[i].GetFontIndex())
                {
                    case 0:
                        m_objProperties.SetStnLineHeight(24, i);
                        m_aobjStationSetting[i].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[i].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                    case 1:
                        m_objProperties.SetStnLineHeight(24, i);
                        m_aobjStationSetting[i].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[i].SetCurrent2ByteCharWidth(20);
                        m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                    case 2:
                        m_objProperties.SetStnLineHeight(16, i);
                        m_aobjStationSetting[i].SetCurrent2ByteCharHeight(16);
                        m_aobjStationSetting[i].SetCurrent2ByteCharWidth(16);
                        m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(15);
                        break;
                }
            }
            // Copies the updated station values into the printer setting, as at the end of
            // InitializeReceiptProperties.
            SetPrinterSetting(i);
        }

        /// <summary>
        /// Registers the supported bar code symbology codes for station 0 by passing each one to
        /// AddBarCodeList.
        /// </summary>
        protected override void SetBarCodeList()
        {
            int iStation = 0;

            AddBarCodeList(iStation, 101);
            AddBarCodeList(iStation, 102);
            AddBarCodeList(iStation, 103);
            AddBarCodeList(iStation, 103);
            AddBarCodeList(iStation, 104);
            AddBarCodeList(iStation, 104);
            AddBarCodeList(iStation, 108);
            AddBarCodeList(iStation, 106);
            AddBarCodeList(iStation, 107);
            AddBarCodeList(iStation, 109);
            AddBarCodeList(iStation, 110);
            AddBarCodeList(iStation, 123);
        }

        /// <summary>
        /// Adjusts a bitmap command only when its command type has bit 32 set and bit 256 clear,
        /// the rotation is not 257 or 258, and the XML port type is nonzero. In that case the data
        /// is flagged for adjustment and the command height is capped at 400. Example: type 34 (32
        /// + 2) qualifies, while the NV type 802 (512 + 256 + 32 + 2) has bit 256 set and is left
        /// alone.
        /// </summary>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode,
                                        ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            bool bDotsShift = ((iRotateMode == 257) || (iRotateMode == 258));
            int iCommectTypeBitMap = objCommandStruct.GetCommandType();

            if (((iCommectTypeBitMap & 32) == 32) &&
                ((iCommectTypeBitMap & 256) != 256) &&
                (bDotsShift == false) && (m_iXmlPortType != 0))
            {
                //DMAを行っていないので、補正をお願いしていた、maxCommandHeightも変更
                objDataStruct.SetAdjustingWithDMA(true);
                objCommandStruct.SetMaxCommandHeight(400);
            }
        }
        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            // The base lookup may return null; in that case it is returned unchanged.
            ImageCommandStruct objImageCmdStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
            if (objImageCmdStruct != null)
            {
                // When letter quality is off for the station, the maximum command height is set to
                // 600, replacing the value stored in the structure.
                if (GetLetterQuality(iStationIndex) == false)
                {
                    objImageCmdStruct.SetMaxCommandHeight(600);
                }
            }
            return objImageCmdStruct;
        }
        /// <summary>
        /// Estimates the bytes a graphic download needs as one bit per dot, with rows rounded up to
        /// whole bytes, times the color count, plus 16. Example: 100 by 50 dots in one color gives
        /// ((100 + 7) / 8) = 13 bytes per row, so 50 × 13 + 16 = 666 bytes. The graphic fits only
        /// if that is no more than iDownloadFreeSize.
        /// </summary>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            int iBufferSize = (iHeight) * ((iWidth + 7) / 8) * iColor + 16;
            if (iBufferSize > iDownloadFreeSize)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles two device-specific DirectIO commands and passes every other command to the base
        /// class. Each call is serialized on this instance, must pass the open, claim and enable
        /// check, and must supply a non-null obj even though neither local command reads it.
        /// </summary>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                CheckOpenClaimEnable();

                if (obj == null)
                {
                    throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                byte[] abyCommand = null;
                switch (command)
                {
                    // Command 600 accepts data only from 48 to 58 inclusive. The value is written
                    // into byte index 6 of the fixed command bytes, which are sent to the current
                    // printer-setting station.
                    case 600:
                        if ((data < 48) || (data > 58))
                        {
                            throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal,
                                1004);
                        }
                        abyCommand = new byte[] { 27, 40, 65, 4, 0,
					        									48, 0, 1, 10 };
                        abyCommand[6] = (byte)data;
                        SendOutputCommand(this.m_objPrinterSetting.GetStation(), abyCommand, 1, true, false);
                        break;
                    // 電池情報取得（P60固有機能）
                    case 610:
                        var status = m_objConfirmState.GetPrinterPropStruct().GetBatteryState();
                        int out_data = 0;
                        switch (status)
                        {
                            case 0:
                                out_data |= 16;
                                break;

                            case 1017:
                                out_data |= 8;
                                break;

                            case 1018:
                                out_data |= 4;
                                break;

                            case 1019:
                                out_data |= 2;
                                break;

                            case 1020:
                                out_data |= 1;
                                break;

                            default:
                                break;
                        }

                        var source = m_objConfirmState.GetPrinterPropStruct().GetPowerSupplyState();
                        switch (source)
                        {
                            case 1015:
                                out_data |= 256;
                                break;

                            case 1016:
                                out_data |= 512;
                                break;

                            default:
                                break;
                        }
                        // The mask replaces the caller's data value and is not combined with it.
                        data = out_data;
                        break;

                    default:
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }
        
        /// <summary>
        /// Ignores responses in state 35 and hands all other states to the base conversion.
        /// </summary>
        protected override void ConvertGSResponse(int iState, byte[] abyResponse)
        {
            switch (iState)
            {
                case 35:
                    break;

                default:
                    base.ConvertGSResponse(iState, abyResponse);
                    break;
            }
        }
    }
}
