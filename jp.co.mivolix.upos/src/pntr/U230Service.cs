/*
 * Sets up a point-of-service receipt printer driver by overriding CommonPrinterService hooks that
 * fill its property, capability, command-string and bitmap-command tables. Only station index 0,
 * the receipt, is configured; the journal, slip, bar code and update-by-command hooks are left
 * empty. The code page is chosen through SetCharacterSetProperties, first from the XML two-byte
 * character setting in InitializeCommonProperties and again from device setting 2 in
 * UpdateProperties. CreateCommandInstance has to run before InitializeUsingCommand, because the
 * latter writes into the command setter and capability struct that the former creates. DirectIO
 * handles command 500 itself and passes every other command to the base.
 */
namespace jp.co.mivolix.upos.pntr
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    using jp.co.mivolix.upos.pntr.cmd;
    using jp.co.mivolix.upos.pntr.image;
    using jp.co.mivolix.upos.pntr.prop;
    using Microsoft.PointOfService;
    // The unversioned core's CommonPrinterService is not in yet (see README): core v1_14_0001T1's, with the types its members take.
    using CommonPrinterService = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService;
    using ImageCommandStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct;
    using ImageCommandInfo = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.ImageCommandInfo;
    using BaseCommandSetter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandSetter;
    using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CharacterInformationStruct;
    using DeviceCapabilityStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.DeviceCapabilityStruct;
    using BasePrinterSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting;
    using CommonPrinterSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.CommonPrinterSetting;
    using CommonStationSetting = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.CommonStationSetting;
    using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties;

    /// <summary>
    /// Registers the class with POS for .NET as a PosPrinter service object, with the given name
    /// and description and version 1.14.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-U230", "MIVOLIX TM-U230", 1, 14)]
    public class U230Service : CommonPrinterService
    {
        #region ServiceObject

        /// <summary>
        /// base() runs first, so these three identity strings are written into CommonProperties
        /// after it and replace any value the base gave them.
        /// </summary>
        public U230Service() : base()
        {
            CommonProperties.ServiceObjectDescription = "TM-U230 Printer Service Driver, Copyright(c) Sample Devices Ltd. 2000-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-U230 Printer";
            CommonProperties.DeviceName = "TM-U230";
        }

        #endregion // ServiceObject

        #region Private Method

        // メソッド[SetCharacterSetProperties]
        // キャラクタセットに応じたプロパティ情報を設定する
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // Starts at CP_437 so that a kanji type with no matching case still has a code page
            // for the international character lookup at the end.
            int iKanjiLevel = (int)CommonConsts.CP_437;
            // Values 1, 2, 4 and 8 each pick one code page and set the list, the property and the
            // printer setting together. Value 3, and any value not listed, changes none of them.
            // For example, 2 selects CP_932 and reports CapCharacterSet 11.
            switch (iKanjiType)
            {
            // In the single-byte case the list stops at CP_865. Both the properties object and the
            // printer setting receive the same page, so the reported code page and the one used
            // for output stay equal.
            case 1:
                iKanjiLevel = (int)CommonConsts.CP_437;
                m_objProperties.SetCharacterSetList(new int[] {
                    254,
                    255,
                    (int)CommonConsts.CP_437,
                    (int)CommonConsts.CP_850,
                    (int)CommonConsts.CP_858,
                    (int)CommonConsts.CP_860,
                    (int)CommonConsts.CP_863,
                    (int)CommonConsts.CP_865
                });
                m_objProperties.SetCharacterSet(iKanjiLevel);
                // Only this case reports ASCII capability; cases 2, 4 and 8 report 11 instead.
                m_objProperties.SetCapCharacterSet((int)CommonConsts.PTR_CCS_ASCII);
                m_objPrinterSetting.SetCharacterSet(iKanjiLevel);
                break;

            case 2:
                iKanjiLevel = (int)CommonConsts.CP_932;
                m_objProperties.SetCharacterSetList(new int[] {
                    254,
                    255,
                    (int)CommonConsts.CP_437,
                    (int)CommonConsts.CP_850,
                    (int)CommonConsts.CP_858,
                    (int)CommonConsts.CP_860,
                    (int)CommonConsts.CP_863,
                    (int)CommonConsts.CP_865,
                    (int)CommonConsts.CP_932
                });
                m_objProperties.SetCharacterSet(iKanjiLevel);
                m_objProperties.SetCapCharacterSet(11);
                m_objPrinterSetting.SetCharacterSet(iKanjiLevel);
                break;

            case 4:
                iKanjiLevel = (int)CommonConsts.CP_950;
                m_objProperties.SetCharacterSetList(new int[] {
                    254,
                    255,
                    (int)CommonConsts.CP_437,
                    (int)CommonConsts.CP_850,
                    (int)CommonConsts.CP_858,
                    (int)CommonConsts.CP_860,
                    (int)CommonConsts.CP_863,
                    (int)CommonConsts.CP_865,
                    (int)CommonConsts.CP_950
                });
                m_objProperties.SetCharacterSet(iKanjiLevel);
                m_objProperties.SetCapCharacterSet(11);
                m_objPrinterSetting.SetCharacterSet(iKanjiLevel);
                break;

            case 8:
                iKanjiLevel = (int)CommonConsts.CP_936;
                m_objProperties.SetCharacterSetList(new int[] {
                    254,
                    255,
                    (int)CommonConsts.CP_437,
                    (int)CommonConsts.CP_850,
                    (int)CommonConsts.CP_858,
                    (int)CommonConsts.CP_860,
                    (int)CommonConsts.CP_863,
                    (int)CommonConsts.CP_865,
                    (int)CommonConsts.CP_936
                });
                m_objProperties.SetCharacterSet(iKanjiLevel);
                m_objProperties.SetCapCharacterSet(11);
                m_objPrinterSetting.SetCharacterSet(iKanjiLevel);
                break;

            case 3:
                break;
            }

            // The international character is derived from the chosen page only when XML did not
            // supply one. For case 3 or an unknown type, it is computed from the CP_437 default.
            if (m_bXmlUsedInterCharacterSet == false)
            {
                int val = GetInternalCharConst(iKanjiLevel);
                m_objPrinterSetting.SetInternationalCharacter(val);
            }
        }

        #endregion // Private Method

        #region Protected Method

        // メソッド[InitializeCommonProperties]
        // 共通プロパティを初期化する
        protected override void InitializeCommonProperties()
        {
            // プロパティ作成
            m_objProperties = new PrinterCommonProperties();
            // New objects are created on each call, so running this again discards the earlier
            // property and setting state; only station slot 0 is filled.
            m_objPrinterSetting = new CommonPrinterSetting(0);
            m_aobjStationSetting[0] = new CommonStationSetting();

            // A port value of 1 gives Standard and 2 gives Advanced; any other value, including 0,
            // gives None.
            int iCapPowerStatus = m_objPort.GetCapPowerStatus();
            if (iCapPowerStatus == 1)
            {
                CommonProperties.CapPowerReporting = PowerReporting.Standard;
            }
            else if (iCapPowerStatus == 2)
            {
                CommonProperties.CapPowerReporting = PowerReporting.Advanced;
            }
            else
            {
                CommonProperties.CapPowerReporting = PowerReporting.None;
            }

            // プロパティ設定
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);      // 実装規約上の必須プロパティ
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);         // 実装規約上の必須プロパティ

            m_objProperties.SetCapCharacterSet((int)CommonConsts.PTR_CCS_ASCII);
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
            m_objProperties.SetPowerNotify((int)CommonConsts.PN_DISABLED);
            m_objProperties.SetState(2);
            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify((int)CommonConsts.CN_DISABLED);

            // The starting page and list are the single-byte set. SetCharacterSetProperties at the
            // end of this method can replace the page, the list and CapCharacterSet.
            m_objProperties.SetCharacterSet((int)CommonConsts.CP_437);

            m_objProperties.SetCharacterSetList(new int[] {
                254,
                255,
                (int)CommonConsts.CP_437,
                (int)CommonConsts.CP_850,
                (int)CommonConsts.CP_858,
                (int)CommonConsts.CP_860,
                (int)CommonConsts.CP_863,
                (int)CommonConsts.CP_865 } );

            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel((int)CommonConsts.PTR_EL_NONE);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" } );
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode((int)CommonConsts.PTR_MM_DOTS);
            m_objProperties.SetRotateSpecial((int)CommonConsts.PTR_RP_NORMAL);
            m_objProperties.SetPageModeStation(0);

            int iInternationalChar;
            // Translates the XML value into the codes SetCharacterSetProperties switches on: 1
            // becomes 2 (CP_932), 2 becomes 8 (CP_936), 3 becomes 4 (CP_950), and anything else
            // becomes 1 (CP_437). XML value 3 therefore never reaches the empty case 3.
            switch (m_iXmlTwoByteCharacter)
            {
            case 1:
                iInternationalChar = 2;
                break;
            case 2:
                iInternationalChar = 8;
                break;
            case 3:
                iInternationalChar = 4;
                break;
            default:
                iInternationalChar = 1;
                break;
            }
            // Must stay after the defaults above, since it overwrites CharacterSet,
            // CharacterSetList and CapCharacterSet set there.
            SetCharacterSetProperties(iInternationalChar);

        }

        // メソッド[InitializeJournalProperties]
        // ジャーナルプロパティを初期化する
        protected override void InitializeJournalProperties()
        {
        }

        // メソッド[InitializeReceiptProperties]
        // レシートプロパティを初期化する
        protected override void InitializeReceiptProperties()
        {
            // The receipt is station 0, which is the only station slot created in
            // InitializeCommonProperties.
            const int iStationIndex = 0;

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
            m_objProperties.SetCapRecMarkFeed(0);
            m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);
            m_objProperties.SetCapRecPapercut(true);
            m_objProperties.SetCapStnPresent(true, iStationIndex);
            m_objProperties.SetCapStnRight90(false, iStationIndex);
            m_objProperties.SetCapStnRotate180(true, iStationIndex);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iStationIndex);
            m_objProperties.SetCapStnPageMode(false, iStationIndex);

            // Replaces the two-color and color values set a few lines above. True gives 2-color
            // support and CapStnColor 3; false restores false and 1.
            if (m_bXmlTwoColor)
            {
                m_objProperties.SetCapStn2Color(true, iStationIndex);
                m_objProperties.SetCapStnColor(3, iStationIndex);
            }
            else
            {
                m_objProperties.SetCapStn2Color(false, iStationIndex);
                m_objProperties.SetCapStnColor(1, iStationIndex);
            }
            m_objProperties.SetStnBarCodeRotationList(new int[0], iStationIndex);
            m_objProperties.SetStnBitmapRotationList(new int[] {
                1,
                259 }, iStationIndex);
            m_objProperties.SetStnCartridgeState((int)CommonConsts.PTR_CART_UNKNOWN, iStationIndex);
            m_objProperties.SetStnCurrentCartridge(1, iStationIndex);
            m_objProperties.SetStnEmpty(false, iStationIndex);
            m_objProperties.SetStnLetterQuality(false, iStationIndex);
            // The default is 33 characters per line, selectable from 33 or 40.
            m_objProperties.SetStnLineChars(33, iStationIndex);
            m_objProperties.SetStnLineCharsList(new int[] {
                33,
                40 }, iStationIndex);
            m_objProperties.SetStnLineHeight(9, iStationIndex);
            // The reported line spacing is 12, while the station setting below stores 12 * 2; that
            // is the same doubling SetLineSpacing applies later.
            m_objProperties.SetStnLineSpacing(12, iStationIndex);
            m_objProperties.SetStnLineWidth(200, iStationIndex);
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            m_objProperties.SetStnSidewaysMaxChars(0, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(0, iStationIndex);
            m_objProperties.SetPageModeArea(new Size(0, 0), iStationIndex);
            m_objProperties.SetPageModeDescriptor(0, iStationIndex);
            m_objProperties.SetPageModePrintDirection(0, iStationIndex);
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
            m_objProperties.SetRecLinesToPaperCut(8);

            // The station setting mirrors the capability defaults: single-byte characters 6 wide
            // and 9 high with baseline 9, and two-byte characters 8 wide and 16 high.
            // SetPrinterSetting is called last so that it sees all of these station values.
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(16);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(9);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(6);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            m_aobjStationSetting[iStationIndex].SetLineHeight(9);
            // Stores 24, the doubled form of the 12 reported as StnLineSpacing.
            m_aobjStationSetting[iStationIndex].SetLineSpacing(12 * 2);
            m_aobjStationSetting[iStationIndex].SetRotationMode((int)CommonConsts.PTR_RP_NORMAL);

            //印字設定
            SetPrinterSetting(iStationIndex);
        }

        // メソッド[InitializeSlipProperties]
        // スリッププロパティを初期化する
        protected override void InitializeSlipProperties()
        {
        }

        // メソッド[UpdateProperties]
        // 状態に応じてプロパティを変更する
        protected override void UpdateProperties()
        {
            // Re-reads the character set from device setting 2, which uses the same 1/2/4/8 codes.
            // Any other value leaves the code page and list as they were.
            int iInternationalChar = (int)m_objPrinterInit.GetDeviceSetting(2);
            SetCharacterSetProperties(iInternationalChar);

            // Each update resets buffering, font, escape-sequence inclusion and the current
            // station to 0.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(0);
            long lIndependentProperties;
            lIndependentProperties = 1280L;
            m_objPrinterSetting.SetIndependentProperties(lIndependentProperties);
            
            // The clone is taken after all the settings above, so the device copy starts from
            // them; UpdateProperties is then given null.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        // メソッド[CreateCommandInstance]
        // コマンドクラスのインスタンスを生成する
        protected override void CreateCommandInstance()
        {
            // XMLの情報が記述されていないという条件
            if (m_astrXmlCmdSetClass[0] == null)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // A null class name and an empty class name both fail with NoService before any load
            // is attempted.
            if (m_astrXmlCmdSetClass[0].Length == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            try
            {
                // Any exception from loading the class or from the cast to BaseCommandSetter is
                // turned into NoService. The original exception is not kept as the inner
                // exception.
                m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
            }
            //コマンド制御のインスタンス化に失敗した場合は
            //例外を発生させる。
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
            // Created only after the setter is created without error. InitializeRecUsingCommand
            // fills this struct and hands it to the setter.
            m_objCapStruct = new DeviceCapabilityStruct();
        }

        // メソッド[InitializeUsingCommand]
        // コマンドによって設定する初期化値を設定する
        protected override void InitializeUsingCommand()
        {
            // Only the receipt station has command-based setup.
            InitializeRecUsingCommand();
        }

        // メソッド[InitializeRecUsingCommand]
        // コマンドによって設定する初期化値を設定する
        protected virtual void InitializeRecUsingCommand()
        {
            const int iStationIndex = 0;

            // The 6 by 9 default character with baseline 9 matches the station settings made in
            // InitializeReceiptProperties.
            m_objCapStruct.SetDefaultCharHeight(9, iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(6, iStationIndex);
            m_objCapStruct.SetCapAlignment(true, iStationIndex);
            m_objCapStruct.SetBaseLineDots(9, iStationIndex);
            m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
            m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
            m_objCapStruct.SetCapShading(false, iStationIndex);
            m_objCapStruct.SetCutterType(32, iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(180, iStationIndex);
            m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
            m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            m_objCapStruct.SetHeadType(1, iStationIndex);
            m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            // Line spacing accepted by the command layer ranges from 0 to 127.
            m_objCapStruct.SetLineSpacingMax(127, iStationIndex);
            m_objCapStruct.SetLineSpacingMin(0, iStationIndex);
            m_objCapStruct.SetMaxTimesFontHeight(2, iStationIndex);
            m_objCapStruct.SetMaxTimesFontWidth(2, iStationIndex);
            m_objCapStruct.SetPrintDpiX(80, iStationIndex);
            m_objCapStruct.SetPrintDpiY(72, iStationIndex);
            m_objCapStruct.SetReverseFeedMax(2, iStationIndex);
            m_objCapStruct.SetStationPresent(true, iStationIndex);
            m_objCapStruct.SetUnderLineThicknessMax(1, iStationIndex);
            m_objCapStruct.SetMaxPageHeight(0, iStationIndex);

            // Font 0 is 12 by 9 with kanji 16 by 9. Font 1 is a clone changed to 10 by 9, so it
            // keeps font 0's kanji size and kanji unit.
            CharacterInformationStruct objFontInfo = new CharacterInformationStruct();
            objFontInfo.SetFontType(0);
            objFontInfo.SetWidth(4 * 3);
            objFontInfo.SetHeight(9);
            objFontInfo.SetUnit(1);
            objFontInfo.SetKanjiWidth(8 * 2);
            objFontInfo.SetKanjiHeight(4 * 2 + 1);
            objFontInfo.SetKanjiUnit(0);
            CharacterInformationStruct objFontInfo2 = (CharacterInformationStruct)objFontInfo.Clone();
            objFontInfo2.SetFontType(1);
            objFontInfo2.SetWidth(5 * 2);
            objFontInfo2.SetHeight(4 * 2 + 1);
            objFontInfo2.SetUnit(1);
            // Registered as fonts 0 and 1 of station 0.
            m_objCapStruct.SetFontInfo(objFontInfo, 0, iStationIndex);
            m_objCapStruct.SetFontInfo(objFontInfo2, 1, iStationIndex);

            // The capability struct is handed to the setter before any command string is
            // registered.
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);

            try
            {
                // Any of these setters can raise IllegalParameterException. The first failure
                // skips every registration after it.
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationIndex].SetCommandClearError(ESCAPE_COMMAND.CMDCLEARERROR);
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                // The color command is registered only for two-color setups, the same condition
                // that reports CapStnColor 3.
                if (m_bXmlTwoColor)
                {
                    m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001Br");
                }

                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001B!");
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001B!");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001Bd\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001BU");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseFeed("\u001Be");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
            }
            catch (IllegalParameterException objIpe)
            {
                // Rewrapped as a PosControlException with error code -1 and extended code 0,
                // keeping the original message and the inner exception.
                throw new PosControlException(objIpe.GetMessage(), (ErrorCode)(-1), 0, objIpe);
            }

        }

        // メソッド[UpdateUsingCommand]
        // コマンドによって設定するプロパティ値を設定する
        protected override void UpdateUsingCommand()
        {
        }

        // メソッド[CreateImageCommandStruct]
        // ビットマップコマンドの情報を生成し登録する
        protected override void CreateImageCommandStruct()
        {
            // Exactly one bitmap command entry is registered. It is allowed for normal and
            // sideways printing and for both printing and downloading.
            ImageCommandInfo[] aobjImageCommandInfo = new ImageCommandInfo[1];
            int ObjImageCommandInfoIndex = 0;

            ImageCommandInfo objImageCommandInfo = new ImageCommandInfo();
            ImageCommandStruct objSetBitmap = new ImageCommandStruct();

            objImageCommandInfo = new ImageCommandInfo();
            objSetBitmap = new ImageCommandStruct();
            // Stored as type 1 with both scales 1 and function 1. GetImageCommandStruct sets
            // function 0 on any type-1 struct it returns.
            objSetBitmap.SetCommandType(1);                 // コマンド種別 (DC1*)
            objSetBitmap.SetHeightScale(1);                 // 縦倍角
            objSetBitmap.SetWidthScale(1);                  // 横倍角
            objSetBitmap.SetFunctionType(1);                // 座標取得関数
            objSetBitmap.SetLineFeedDots(16);
            objImageCommandInfo.SetNormal(true);            // ビットマップ印刷可能判定（normalに対して）
            objImageCommandInfo.SetSideway(true);           // ビットマップ印刷可能判定（right90,left90に対して）
            objImageCommandInfo.SetPrintBitmap(true);       // 印刷コマンドを使用可能かの判定 (true: 可、false: 不可)
            objImageCommandInfo.SetSetBitmap(true);         // ダウンロードコマンドを使用可能かの判定 (true: 可、false: 不可)
            objImageCommandInfo.SetImageCommandStruct(objSetBitmap);
            aobjImageCommandInfo[ObjImageCommandInfoIndex++] = objImageCommandInfo;

            // Image commands are tied to station 0 alone, with a download memory size of 0.
            m_objImageCommandControl.SetIndependedStation(true);
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(aobjImageCommandInfo);
            m_objImageCommandControl.SetDownloadMemorySize(0);
        }

        // メソッド[SetBarCodeList]
        // バーコードリストを設定する
        protected override void SetBarCodeList()
        {
        }

        // メソッド[GetImageCommandStruct]
        // 使用する印刷コマンドの構造体を取得し、倍率と座標取得関数を設定する
        protected override ImageCommandStruct GetImageCommandStruct(int iStationIndex, int iRotateMode, int iKeyCode)
        {
            // If the base returns null, that null is passed straight back to the caller.
            ImageCommandStruct objCommandStruct = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);

            if (objCommandStruct != null)
            {
                // Both scales are forced to 1, whatever values were stored.
                objCommandStruct.SetHeightScale(1);
                objCommandStruct.SetWidthScale(1);

                // Type 257 gets function 1 and type 1 gets function 0; any other type keeps its
                // stored function.
                if (objCommandStruct.GetCommandType() == 257)
                {
                    objCommandStruct.SetFunctionType(1);
                }
                else if (objCommandStruct.GetCommandType() == 1)
                {
                    objCommandStruct.SetFunctionType(0);
                }

            }
            return objCommandStruct;
        }

        // メソッド[SetLineSpacing]
        // 改行間隔を設定する
        protected override void SetLineSpacing(int iStationIndex, int iLineSpacing)
        {
            // The base runs first, then the station value is overwritten with the doubled spacing;
            // for example, a request of 12 stores 24, matching the receipt default.
            // SetPrinterSetting then applies the result.
            base.SetLineSpacing(iStationIndex, iLineSpacing);

            // 改行間隔はx×2で設定する
            m_aobjStationSetting[iStationIndex].SetLineSpacing(iLineSpacing * 2);

            //印字設定
            SetPrinterSetting(iStationIndex);
        }

        // メソッド[DirectIO]
        // DirectIOメソッド
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // Locks on the instance so that concurrent DirectIO calls run one at a time, including
            // those forwarded to the base.
            lock (this)
            {
                // Open, claim and enable state are checked before any argument.
                CheckOpenClaimEnable();

                // obj must be non-null for every command, including 500, which does not read it.
                if (obj == null)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            1004); // データ不正
                }

                // Command 500 sends a fixed three-character prefix followed by data.
                if (command == 500)
                {
                    ByteArray byteArray = new ByteArray();
                    byteArray.Append("\u001DVb");
                    // The valid range is 0 to 255 inclusive. For example, data 256 or -1 throws
                    // Illegal with extended code 1004, and nothing is sent.
                    if (data >= 0 && data <= 255)
                    {
                        byteArray.Append(data);
                    }
                    else
                    {
                        throw new PosControlException("The 2nd parameter is illegal.",
                                                ErrorCode.Illegal,
                                                1004); // データ不正
                    }

                    // Sent on the station currently held in the printer setting. Statistic 2008 is
                    // counted up by one only if the send returns without throwing.
                    SendOutputCommand(m_objPrinterSetting.GetStation(), byteArray.GetBytes(), true, true);
                    m_objServiceHelper.CountData(2008, 1);
                }
                else
                {
                    // Every other command passes the obj null check above and then goes to the
                    // base implementation, still inside the lock.
                    base.DirectIO(command, ref data, ref obj);
                }
            }
        }

        #endregion // Protected Method

    }
}
