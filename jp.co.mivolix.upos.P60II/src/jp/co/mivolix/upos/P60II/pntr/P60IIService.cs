/*
 * Configures a POS for .NET receipt printer service object on top of CommonPrinterService, whose
 * initialization overrides the base class calls while the device is opened and initialized. Values
 * read from the XML configuration entry feed the property initializers. These include port type,
 * paper size, two-byte language, default code page, line spacing, characters per line and auto
 * power-off time. UpdateProperties then reconciles those properties with the settings the printer
 * reports through m_objPrinterInit. Every station index written here is RECEIPT, and the journal
 * and slip initializers are empty. When the extension font helper reports replaced flexible fonts,
 * font metrics and column counts come from that helper instead of the fixed font A/B/C tables. The
 * class also registers the control sequences and image command descriptors used for printing,
 * lists the supported barcodes, adds two DirectIO commands, and reinitializes the printer when it
 * reports coming back online.
 */
namespace jp.co.mivolix.upos.P60II.pntr
{
    using System;
    using System.Drawing;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
    using jp.co.mivolix.upos.core.v1_14_0001T1;
    using Microsoft.PointOfService;
    using static jp.co.mivolix.upos.P60II.pntr.P60IIDefine;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

    /// <summary>
    /// P60IIServiceクラス
    /// </summary>
    /// <remarks>
    /// P60IIDetailsのサービスオブジェクトクラスです
    /// </remarks>
    [ServiceObject(DeviceType.PosPrinter, "TM-P60II", "MIVOLIX TM-P60II", 1, 14)]
    public class P60IIService : CommonPrinterService
    {
        #region フィールド

        // Auto Power Off時間
        protected int m_iXmlAutoPowerOff;  

        #endregion

        #region コンストラクタ/デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public P60IIService()
            : base()
        {
            // 設定ファイルの値
            m_iXmlAutoPowerOff = 60;

            // The property, printer-setting and receipt station-setting objects are created before
            // any initializer runs, so the overrides below can write into them.
            // InitializeCommonProperties replaces the printer setting and the receipt station
            // setting again with new instances.
            m_objProperties = new PrinterCommonProperties();
            m_objPrinterSetting = new UnicodePrinterSetting(0);
            m_aobjStationSetting[STATION.RECEIPT] = new CommonStationSetting();

            // プロパティの初期化
            CommonProperties.ServiceObjectDescription = "TM-P60II Printer Service Driver, Copyright(c) Example Devices Ltd. 2012";
            // These descriptive strings are the values reported to applications through the common
            // properties. No other member in this class reads them.
            CommonProperties.DeviceDescription = "MIVOLIX TM-P60II Printer";
            CommonProperties.DeviceName = "TM-P60II";

            // デバック用営業日
            m_objServiceHelper.m_iDevelopmentStart = 2012;
        }
        #endregion

        #region サービスオブジェクトの初期化処理

        #region InitializeServiceSetting

        /// <summary>
        /// サービスオブジェクトの設定初期化処理
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // 基底クラスのメソッド呼出し
            base.InitializeServiceSetting();

            try
            {
                // If GetIntValue throws for any reason, such as the entry having no AutoPowerOff
                // value, the exception is swallowed and the constructor default of 60 stays.
                // SetInitInformation later copies whatever value is held here into the printer
                // initialization data.
                m_iXmlAutoPowerOff = m_objEntry.GetIntValue("AutoPowerOff");
            }
            catch (Exception)
            {
                // なにもしない
            }

            // Font情報をXMLファイルより取得
            InitializeSettingExtentionFont();
        }

        #endregion

        #region InitializeCommonProperties

        /// <summary>
        /// 共通プロパティ初期化処理
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // Receives the common property store that every Set call below writes into. The later
            // initializers and UpdateProperties read these values back, so the order in which the
            // base class calls them matters.
            PrinterCommonProperties objProp = m_objProperties;

            // New printer and receipt station settings are created here, so this initializer
            // always starts from new setting objects rather than ones changed by an earlier pass.
            // InitializeReceiptProperties then fills the new station setting.
            m_objPrinterSetting = new UnicodePrinterSetting(0);
            m_aobjStationSetting[STATION.RECEIPT] = new CommonStationSetting();

            // Standard is set first through the property store. The switch below assigns
            // CapPowerReporting directly: Advanced for LAN, BT and Ethernet, Standard for USB,
            // None for COM. Port types not listed receive no assignment from the switch.
            m_objProperties.SetCapPowerReporting((int)PowerReporting.Standard);
            m_objProperties.SetCapStatisticsReporting(true);
            m_objProperties.SetCapUpdateStatistics(true);

            // 給電可否
            switch(m_iXmlPortType)
            {

                    // LAN,BT,EthernetはCAP_PR_ADVANCED
                case TM_COMMON_PORTTYPE.TMLAN:
                case TM_COMMON_PORTTYPE.TMBT:
                case TM_COMMON_PORTTYPE.TMETHERNET:
                    CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Advanced;
                    break;

                    // USBはCAP_PR_STANDARD
                case TM_COMMON_PORTTYPE.USB:
                    CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.Standard;
                    break;

                    // COMはCAP_PR_NONE
                case TM_COMMON_PORTTYPE.COM:
                    CommonProperties.CapPowerReporting = Microsoft.PointOfService.PowerReporting.None;
                    break;
            }

            // The capability and the current character set both start at CS_997. The list that
            // follows is the single-byte set, which SetCharacterSetProperties replaces at the end
            // of this method.
            objProp.SetCapCharacterSet(CHARACTER_SET.CS_997);
            objProp.SetCapConcurrentJrnRec(false);
            objProp.SetCapConcurrentJrnSlp(false);
            objProp.SetCapConcurrentRecSlp(false);
            objProp.SetCapCoverSensor(true);
            objProp.SetCapMapCharacterSet(true);
            objProp.SetCapTransaction(true);

            m_objProperties.SetCheckHealthText("");       // テキストチェックリストの文字入り
            m_objProperties.SetClaimed(false);            // STATE_CLOSED(プロパティにより管理しない)
            m_objProperties.SetDeviceEnabled(false);      // STATE_CLOSED(プロパティにより管理しない)
            m_objProperties.SetFreezeEvents(false);       // STATE_CLOSED(プロパティにより管理しない)
            m_objProperties.SetOutputID(0);               // STATE_CLOSED(プロパティにより管理しない)
            m_objProperties.SetPowerNotify((int)Microsoft.PointOfService.PowerNotification.Disabled);
            m_objProperties.SetState((int)ControlState.Idle);
            objProp.SetAsyncMode(false);                  // 常にfalse
            objProp.SetCartridgeNotify((int)Microsoft.PointOfService.CartridgeNotification.Disabled);
            objProp.SetCharacterSet(CHARACTER_SET.CS_997);
            // Every mode that SetCharacterSetProperties handles overwrites this list with its own.
            // KOREAN_MODE has no case there, so with a Korean XML setting this list stays as the
            // final one.
            objProp.SetCharacterSetList(new int[] { CHARACTER_SET.CS_120, CHARACTER_SET.CS_121, CHARACTER_SET.CS_126, CHARACTER_SET.CS_130,
                                                    CHARACTER_SET.CS_131, CHARACTER_SET.CS_150, CHARACTER_SET.CS_151, CHARACTER_SET.CS_152, CHARACTER_SET.CS_153,
                                                    CHARACTER_SET.CS_154, CHARACTER_SET.CS_155, CHARACTER_SET.CS_255, CHARACTER_SET.CS_437, CHARACTER_SET.CS_720,
                                                    CHARACTER_SET.CS_737, CHARACTER_SET.CS_775, CHARACTER_SET.CS_850, CHARACTER_SET.CS_851, CHARACTER_SET.CS_852,
                                                    CHARACTER_SET.CS_853, CHARACTER_SET.CS_855, CHARACTER_SET.CS_857, CHARACTER_SET.CS_858, CHARACTER_SET.CS_860,
                                                    CHARACTER_SET.CS_861, CHARACTER_SET.CS_862, CHARACTER_SET.CS_863, CHARACTER_SET.CS_864, CHARACTER_SET.CS_865,
                                                    CHARACTER_SET.CS_866, CHARACTER_SET.CS_869, CHARACTER_SET.CS_997, CHARACTER_SET.CS_998, CHARACTER_SET.CS_999,
                                                    CHARACTER_SET.CS_1098, CHARACTER_SET.CS_1125, CHARACTER_SET.CS_1250, CHARACTER_SET.CS_1251, CHARACTER_SET.CS_1252,
                                                    CHARACTER_SET.CS_1253, CHARACTER_SET.CS_1254, CHARACTER_SET.CS_1255, CHARACTER_SET.CS_1256, CHARACTER_SET.CS_1257,
                                                    CHARACTER_SET.CS_1258 });
            objProp.SetCoverOpen(false);                  // オープンでない
            objProp.SetErrorLevel((int)PrinterErrorLevel.None);
            objProp.SetErrorStation(STATION.RECEIPT);  // STATE_CLOSED(プロパティにより管理しない)
            objProp.SetErrorString("");                   // STATE_CLOSED(プロパティにより管理しない)
            objProp.SetFlagWhenIdle(false);               // 電源OFF停止しない
            // The typeface list holds one empty string rather than being empty, so callers always
            // see an array with a single element.
            objProp.SetFontTypefaceList(new string[] { "" }); //標準フォントなし
            objProp.SetMapCharacterSet(false);            // 文字セットマッピングしない
            objProp.SetMapMode((int)MapMode.Dots);
            objProp.SetRotateSpecial((int)PrintRotation.Normal);
            objProp.SetPageModeStation(STATION.RECEIPT);

            // Maps the XML two-byte language to an OL_TWO_BYTE mode. For example,
            // TWO_BYTE_CHARACTER.JAPANESE gives KANJI_MODE, which makes SetCharacterSetProperties
            // add CS_932 to the list and record the kanji code page. Any unrecognized value falls
            // back to JAPAN_ONLY, which has no two-byte set.
            int iLang = OL_TWO_BYTE.JAPAN_ONLY;
            switch(m_iXmlTwoByteCharacter)
            {
                // 日本語
                case TWO_BYTE_CHARACTER.JAPANESE:
                    iLang = OL_TWO_BYTE.KANJI_MODE;
                    break;
                // 繁体字中国語
                case TWO_BYTE_CHARACTER.TRADITONAL_CHINESE:
                    iLang = OL_TWO_BYTE.TRADITIONAL_CHINESE_MODE;
                    break;
                // 簡体字中国語
                case TWO_BYTE_CHARACTER.SIMPLIFIED_CHINESE:
                    iLang = OL_TWO_BYTE.SIMPLIFIED_CHINESE_MODE;
                    break;
                // 韓国語
                case TWO_BYTE_CHARACTER.KOREAN:
                    iLang = OL_TWO_BYTE.KOREAN_MODE;
                    break;
                default:
                    iLang = OL_TWO_BYTE.JAPAN_ONLY;
                    break;
            }
            SetCharacterSetProperties(iLang);

        }
        #endregion

        #region InitializeCommonPropertiesByExtentionFont

        /// <summary>
        /// 共通プロパティ初期化処理(ExtentionFont系)
        /// </summary>
        protected override void InitializeCommonPropertiesByExtentionFont()
        {
            // The helper is built from the raw XML extension font strings plus the character set
            // list left by InitializeCommonProperties. It therefore filters whatever list that
            // method produced, so a change to the list there changes the printable set here.
            PrinterCommonProperties commonProp = m_objProperties;

            // ExtentionFontの初期化
            m_objExFontHelper = new ExtentionFontHelper();
            m_objExFontHelper.InitInstance(m_strXMLExFontCount, m_strXMLExFontHeight, m_strXMLExFontWidht, m_strXMLExFontBaseLine,
                                            m_strXMLExFontLineFeed, m_strXMLExFontCodePage, m_strXMLExFontRegistered, m_strXMLExFontStation,
                                            m_objProperties.GetCharacterSetList());
            // The list is replaced with the helper's printable set only when an extended code
            // page, or a replaced or extended flexible font, is available for the receipt station.
            // Otherwise the list from InitializeCommonProperties stays unchanged.
            if (m_objExFontHelper.IsExtendCodepageAvailable() || m_objExFontHelper.IsFlexibleFontAvailableReplaced(STATION.RECEIPT)
                                                                 || m_objExFontHelper.IsFlexibleFontAvailableExtended(STATION.RECEIPT))
            {
                commonProp.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
            }
        }
        #endregion

        #region InitializeJournalProperties
        /// <summary>
        /// ジャーナル印刷のプロパティの初期化
        /// </summary>
        /// <remarks>P60IIはジャーナルをサポートしていない</remarks>
        protected override void InitializeJournalProperties()
        {

        }

        #endregion

        #region InitilaizeReceiptProperties
        /// <summary>
        /// レシート印刷のプロパティの初期化
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            // Sets the receipt capabilities and the starting geometry, all in dots.
            // InitializePrintingProperties and UpdateProperties later adjust line chars, widths
            // and fonts based on the XML and on device settings.
            PrinterCommonProperties objProp = m_objProperties;
            int iStation = STATION.RECEIPT;

            // プロパティの初期化
            objProp.SetCapStn2Color(false, iStation);                                      // 2 色印刷
            objProp.SetCapStnBarCode(true, iStation);                                      // バーコード印刷
            objProp.SetCapStnBitmap(true, iStation);                                       // ビットマップ印刷
            objProp.SetCapStnBold(true, iStation);                                              // 強調印刷
            objProp.SetCapStnCartridgeSensor(CART_SENSORS.CART_UNKNOWN, iStation);          // カートリッジセンサ
            objProp.SetCapStnColor(COLORS.COLOR_PRIMARY, iStation);                          // 印刷色
            objProp.SetCapStnDhigh(true, iStation);                                             // 二重および四重高倍角
            objProp.SetCapStnDwide(true, iStation);                                             // 二重および四重幅角
            objProp.SetCapStnDwideDhigh(true, iStation);                                       // 四重角(幅角、高倍角)印刷
            objProp.SetCapStnEmptySensor(true, iStation);                                       // ペーパーエンドセンサ
            objProp.SetCapStnItalic(false, iStation);                                          // 斜体印刷
            objProp.SetCapStnLeft90(true, iStation);                                           // 反復左90 度回転
            objProp.SetCapRecMarkFeed(CAP_MARK_FEED.CAP_MF_UNSUPPORTED);              // 紙幅検知ペーパーカット
            objProp.SetCapStnNearEndSensor(false, iStation);                                   // ニアエンドセンサ
            objProp.SetCapRecPapercut(true);                                             // ペーパーカット
            objProp.SetCapStnPresent(true, iStation);                                          // レシート紙の存在
            objProp.SetCapStnRight90(true, iStation);                                          // 反復右90 度回転
            objProp.SetCapStnRotate180(true, iStation);                                        // 反復180 度回転
            objProp.SetCapRecStamp(false);                                                // スタンプ機能
            objProp.SetCapStnUnderline(true, iStation);                                        // 下線印刷
            objProp.SetCapStnPageMode(true, iStation);                                         // ページモード印刷サポート

            objProp.SetStnBarCodeRotationList(new int[] { (int)PrintRotation.Normal, (int)PrintRotation.Right90, (int)PrintRotation.Left90,
                                                                (int)PrintRotation.Rotate180}, iStation);       // バーコード印刷の回転方向

            objProp.SetStnBitmapRotationList(new int[] { (int)PrintRotation.Normal, (int)PrintRotation.Right90,
                                                            (int)PrintRotation.Left90, (int)PrintRotation.Rotate180}, iStation);  // ビットマップ印刷の回転方向
            objProp.SetStnCartridgeState(CART_STATES.CART_ERROR, iStation); // カートリッジstate(エラー状態からカートリッジセンサ有)
            objProp.SetStnCurrentCartridge(COLORS.COLOR_PRIMARY, iStation);    // 現在利用カートリッジの色
            objProp.SetStnEmpty(false, iStation);                                     // 給紙無し
            objProp.SetStnLetterQuality(false, iStation);                             // 明瞭高品質印刷 
            // These line values are two-inch defaults. The paper-size branch below writes line
            // chars, the list and the line width again, and adds the page mode area. Any change to
            // the width values therefore has to be made in that branch as well.
            objProp.SetStnLineChars(42, iStation);      // 1 行当たりの文字数(プリンタ紙幅検知の初期値)
            objProp.SetStnLineCharsList(new int[] { 35, 42, 52 }, iStation);   // 用紙が 58mm の場合のみ
            objProp.SetStnLineHeight(24, iStation);     // 行の高さ
            objProp.SetStnLineSpacing(30, iStation);   // 文字の行間隔
            objProp.SetStnLineWidth(420, iStation);     // 文字の行幅(印刷域幅)
            objProp.SetStnNearEnd(false, iStation);                                   // 給紙間近無し
            // 162 sideways characters matches the font B value that InitializePrintingProperties
            // uses for 42 or 43 columns. 14 sideways lines is only a starting value until
            // UpdateSidewaysMaxLines recomputes it.
            objProp.SetStnSidewaysMaxChars(162, iStation);      // 90 度回転時 1 行当たりの最大文字数
            objProp.SetStnSidewaysMaxLines(14, iStation);       // 90 度回転時 1 行の印刷行数
            objProp.SetPageModeDescriptor(15, iStation);          // ページモードで有効な属性
            objProp.SetPageModePrintDirection((int)PageModePrintDirection.LeftToRight, iStation); // ページモードでの印刷方向
            // The page mode print area starts as an empty rectangle at the origin. Nothing in this
            // file sets a non-empty area.
            objProp.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);    // ページモードでの印刷領域
            objProp.SetPageModeHorizontalPosition(0, iStation);     // ページモードで有効絶対水平位置
            objProp.SetPageModeVerticalPosition(0, iStation);       // ページモードで有効絶対垂時位置

            // 紙幅によって幅を切り替える
            if (m_iXmlRecPaperSize == RECPAPERSIZE.PAPER_TWO_INCH)
            {
                // Two-inch paper uses a 420-dot line with 42 columns by default and 35/42/52
                // selectable. Every other XML paper size uses 432 dots with 43 columns and
                // 36/43/54 selectable. The column counts pair with fonts A/B/C in
                // InitializePrintingProperties, and both branches use a page mode height of 1624.
                objProp.SetStnLineChars(42, iStation);       // 1 行当たりの文字数
                objProp.SetStnLineCharsList(new int[] { 35, 42, 52 }, iStation);   // 用紙が 58mm の場合のみ
                objProp.SetStnLineWidth(420, iStation);      // 文字の行幅(印刷域幅)
                objProp.SetPageModeArea(new Size(420, 1624), iStation);  // 用紙が 58mm の場合のみ
            }
            else
            {
                objProp.SetStnLineChars(43, iStation);      // 1 行当たりの文字数
                objProp.SetStnLineCharsList(new int[] { 36, 43, 54 }, iStation);   // 用紙が 72mm の場合のみ
                objProp.SetStnLineWidth(432, iStation);      // 文字の行幅(印刷域幅)
                objProp.SetPageModeArea(new Size(432, 1624), iStation);  // 用紙が 72mm の場合のみ
            }

            // 紙幅検知から給紙口までの距離
            objProp.SetRecLinesToPaperCut(3);   // RecLinesToPaperCut

            // ステーション設定の初期化
            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_B);       // 文字フォント
            // The station starts with font B and a baseline offset of 21 for both single-byte and
            // two-byte characters, matching the font B default that InitializeRecUsingCommand
            // writes into the capability struct.
            m_aobjStationSetting[iStation].SetAlignment(ALIGNMENT.ALIGNMENT_UNKNOWN); // 文字の水平配置
            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_B.KANJI_HEIGHT);// 漢字文字高さ
            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_B.KANJI_WIDTH);// 漢字文字幅
            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);        // 漢字文字ベースラインの上部オフセット
            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_B.NORMAL_HEIGHT);          // 文字高さ
            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_B.NORMAL_WIDTH);          // 文字幅
            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);    // 文字ベースラインの上部オフセット
            m_aobjStationSetting[iStation].SetLeftMargin(0);   // 印字領域の左端からの距離
            m_aobjStationSetting[iStation].SetLetterQuality(0);                       // 明瞭／高品質印刷
            m_aobjStationSetting[iStation].SetLineHeight(24); 
            m_aobjStationSetting[iStation].SetLineSpacing(30);
            m_aobjStationSetting[iStation].SetRotationMode(ROTATION.ROTATE_NORMAL); 

            // Bit 64 is OR-ed into the support-function flags, so bits set elsewhere are kept. Bit
            // 16 from the simplified Chinese path in SetCharacterSetProperties is one example.
            // SetPrinterSetting then builds the printer setting from this station's values.
            m_iSupportFunction |= 64;

            // プリンタの設定情報を作成
            this.SetPrinterSetting(iStation);
        }
        #endregion

        #region InitiliazePrintingProperties
        /// <summary>
        /// 印刷(共通)のプロパティの初期化
        /// </summary>
        protected override void InitializePrintingProperties()
        {
            // Applies XML overrides on top of the receipt defaults. It reads the current line
            // width to decide which font table applies, so InitializeReceiptProperties must
            // already have run.
            PrinterCommonProperties objProp = m_objProperties;
            int iStation = STATION.RECEIPT;

            // XMLより取得したMapceCharacterSet
            if (m_iXmlDefaultCodePage != -1)
            {
                // A value of -1 means no default code page was configured. A configured value is
                // used only if it appears in the current list; otherwise CS_997 is used. For
                // example, CS_932 configured while the list is the JAPAN_ONLY single-byte set
                // falls back to CS_997.
                bool bSucceed = false;
                for (int i = 0; i < objProp.GetCharacterSetList().Length; i++)
                {
                    if (m_iXmlDefaultCodePage == objProp.GetCharacterSetList()[i])
                    {
                        bSucceed = true;
                        break;
                    }
                }
                if (bSucceed)
                {
                    objProp.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else
                {
                    objProp.SetCharacterSet(CHARACTER_SET.CS_997);
                }
            }
            // XMLより取得した1行当たりの最大文字数
            if (!m_strXmlRecCharactersPerLine.Equals(FILE_NOUSED))
            {
                // Int32.Parse throws FormatException or OverflowException for a non-numeric or
                // out-of-range XML value, and nothing here catches it. The parsed count is stored
                // even if it is not one of the listed column counts.
                int iCharactersPerLine = Int32.Parse(m_strXmlRecCharactersPerLine);
                objProp.SetStnLineChars(iCharactersPerLine, iStation);
                // 90度回転時の印刷文字数
                int i90LinesPerPage = 0;
                int iTempLineChars = objProp.GetStnLineChars(iStation);

                // 用紙 58mmの場合のみ
                if (objProp.GetStnLineWidth(iStation) == 420)
                {
                    // A 420-dot width pairs 35/42/52 columns with fonts A/B/C, and a 432-dot width
                    // pairs 36/43/54. For example, width 432 with 54 columns chooses font C,
                    // baseline 15 and 203 sideways chars. A count not in the table leaves the
                    // fonts unchanged and stores 0 as SidewaysMaxChars.
                    switch (iTempLineChars)
                    {
                        case 35:
                            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_A);
                            objProp.SetStnLineHeight(CHARACTER_FONT_A.NORMAL_HEIGHT, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_A.NORMAL_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_A.NORMAL_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_A.KANJI_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_A.KANJI_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                            i90LinesPerPage = 135;
                            break;
                        case 42:          // Receipt line chars
                            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_B);
                            objProp.SetStnLineHeight(CHARACTER_FONT_B.NORMAL_HEIGHT, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_B.NORMAL_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_B.NORMAL_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_B.KANJI_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_B.KANJI_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                            i90LinesPerPage = 162;
                            break;
                        case 52:
                            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_C);
                            objProp.SetStnLineHeight(CHARACTER_FONT_C.NORMAL_HEIGHT, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_C.NORMAL_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_C.NORMAL_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(15);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_C.KANJI_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_C.KANJI_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(15);
                            i90LinesPerPage = 203;
                            break;
                    }
                }

                // 用紙 72mmの場合のみ
                if (objProp.GetStnLineWidth(iStation) == 432)
                {
                    switch (iTempLineChars)
                    {
                        case 36:
                            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_A);
                            objProp.SetStnLineHeight(CHARACTER_FONT_A.NORMAL_HEIGHT, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_A.NORMAL_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_A.NORMAL_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_A.KANJI_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_A.KANJI_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                            i90LinesPerPage = 135;
                            break;
                        case 43:          // Receipt line chars
                            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_B);
                            objProp.SetStnLineHeight(CHARACTER_FONT_B.NORMAL_HEIGHT, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_B.NORMAL_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_B.NORMAL_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_B.KANJI_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_B.KANJI_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                            i90LinesPerPage = 162;
                            break;
                        case 54:
                            m_aobjStationSetting[iStation].SetFontIndex(FONT.FONT_C);
                            objProp.SetStnLineHeight(CHARACTER_FONT_C.NORMAL_HEIGHT, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_C.NORMAL_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_C.NORMAL_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(15);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_C.KANJI_HEIGHT);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_C.KANJI_WIDTH);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(15);
                            i90LinesPerPage = 203;
                            break;
                    }
                }

                // The same column count is stored again, then the sideways character count chosen
                // by the switch is recorded. A font-changing case above also changes the line
                // height property through SetStnLineHeight.
                objProp.SetStnLineChars(iTempLineChars, iStation);
                // プロパティによるフォント状態設定
                objProp.SetStnSidewaysMaxChars(i90LinesPerPage, iStation);

            }

            // XMLより取得したレシート行間隔
            if (m_iXmlRecLineSpacing != -1)
            {
                // A value of -1 means the line spacing is unset. A set value is stored as the
                // property and sent to the printer, and UpdateSidewaysMaxLines then recomputes the
                // sideways lines and page area. A PosControlException from either call is ignored,
                // and the stored property remains.
                int iDefaultLineSpacingXML = m_iXmlRecLineSpacing;
                objProp.SetStnLineSpacing(iDefaultLineSpacingXML, iStation);
                try
                {
                    // プリンタに対して行間隔を設定する
                    this.SetLineSpacing(iStation, iDefaultLineSpacingXML, false);

                    // プロパティ:ページモードでの印刷領域,90度回転プロパティ印字最大行数の更新
                    this.UpdateSidewaysMaxLines(iStation);
                }
                catch (PosControlException)
                {
                    // 初期値の設定が明らかに失敗しないため、何もしない
                }
            }
            // Both overrides are optional. When neither XML value is set, the method leaves the
            // receipt defaults untouched.
            return;
        }
        #endregion

        #region InitilaizeSlipProperties
        /// <summary>
        /// スリップのプロパティの初期化
        /// </summary>
        protected override void InitializeSlipProperties()
        {
           
        }
        #endregion
        #endregion

        #region デバイスオープン処理

        #region UpdateProperties

        /// <summary>
        /// プロパティ更新処理
        /// </summary>
        protected override void UpdateProperties()
        {
            // With replaced flexible fonts, the whole update is delegated to
            // UpdatePropertiesByExtentionFont. Past this return the replaced-font test below is
            // always false, so only IsExtendCodepageAvailable chooses between the two character
            // set setters.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(STATION.RECEIPT))
            {
                UpdatePropertiesByExtentionFont();
                return;
            }

            PrinterCommonProperties objProp = m_objProperties;
            int iStation = STATION.RECEIPT;
            // KanjiType
            int iDeviceSettingKanji = (int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.KANJI);
            // The kanji type comes from the device's reported setting, not from the XML, so after
            // opening, the character set list reflects the printer's configuration.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(STATION.RECEIPT) || m_objExFontHelper.IsExtendCodepageAvailable())
            {
                SetCharacterSetPropertiesByExtentionFont(iDeviceSettingKanji);
            }
            else
            {
                SetCharacterSetProperties(iDeviceSettingKanji);
            }
            // 紙幅
            int paperWidth = (int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.ROLL_PAPER);
            int iRecLineWidth = objProp.GetStnLineWidth(iStation);  // 初期値設定
            int iRecLineBack = 1624; // デフォルト:72mm
            // The low 16 bits of the roll paper setting are divided by 100. With the 0.01 mm units
            // that SetInitInformation writes, low bits of 5800 give 58. Only when this differs
            // from the XML paper size are line chars, list and width redone for the device's
            // paper, followed by the sideways lines and a page area 1624 dots high.
            int iPaperNarrow = (paperWidth & 0xFFFF) / 100;
            // 設定ファイルと同じでない場合
            if (iPaperNarrow != m_iXmlRecPaperSize)
            {
                // 紙幅が58mmの場合
                if (iPaperNarrow == RECPAPERSIZE.PAPER_TWO_INCH)     // プリンタのレシート紙幅のGET値
                {
                    objProp.SetStnLineChars(42, iStation);
                    objProp.SetStnLineCharsList(new int[] { 35, 42, 52 }, iStation);
                    objProp.SetStnLineWidth(420, iStation);
                }
                else
                {
                    objProp.SetStnLineChars(43, iStation);
                    objProp.SetStnLineCharsList(new int[] { 36, 43, 54 }, iStation);
                    objProp.SetStnLineWidth(432, iStation);
                }

                // プロパティ:ページモードでの印刷領域,90度回転プロパティ印字最大行数の更新
                UpdateSidewaysMaxLines(iStation);

                iRecLineWidth = objProp.GetStnLineWidth(iStation);
                objProp.SetPageModeArea(new Size(iRecLineWidth, iRecLineBack), iStation);
            }

            // xml
            long lAvailableValue = 1280L;
            // The printer setting is filled with fixed values and then cloned into
            // m_objDeviceSetting, and UpdateProperties(null) is called on that clone.
            // NotifyPowerEvent later calls UpdateProperties on the same m_objDeviceSetting object
            // when the printer comes back online.
            m_objPrinterSetting.SetIndependentProperties(lAvailableValue);
            m_objPrinterSetting.SetBuffer(false);                                   // プロパティでのみ更新したもの
            m_objPrinterSetting.SetFontTypeface(FONT_TYPEFACE_DATA.TYPEFACE_42_COLUMNS);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(INCLUDE_ESC_SEQUENCE_DATA.EMBED_ESC);
            m_objPrinterSetting.SetStation(iStation);

            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }
        #endregion

        #region UpdatePropertiesByExtentionFont

        /// <summary>
        /// プロパティ更新処理
        /// </summary>
        protected virtual void UpdatePropertiesByExtentionFont()
        {
            // Runs instead of the main UpdateProperties body when replaced flexible fonts are
            // active. Here the line width always follows the device paper setting, whatever the
            // XML says, and columns are derived from the helper's default font.
            PrinterCommonProperties objProp = m_objProperties;
            int iStation = STATION.RECEIPT;

            int iDeviceSettingKanji = (int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.KANJI);

            // KanjiType
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(STATION.RECEIPT) || m_objExFontHelper.IsExtendCodepageAvailable())
            {
                SetCharacterSetPropertiesByExtentionFont(iDeviceSettingKanji);
            }
            else
            {
                SetCharacterSetProperties(iDeviceSettingKanji);
            }
            // 紙幅
            int paperWidth = (int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.ROLL_PAPER);
            int iRecLineWidth = objProp.GetStnLineWidth(iStation);  // 初期値設定
            int iRecLineBack = 1624; // デフォルト:72mm
            // The same low-16-bit, divide-by-100 paper calculation as in UpdateProperties. Here
            // the result is applied unconditionally: two-inch gives 420 dots, and any other value
            // gives 432.
            int iPaperNarrow = (paperWidth & 0xFFFF) / 100;

            if (iPaperNarrow == RECPAPERSIZE.PAPER_TWO_INCH)
            {
                objProp.SetStnLineWidth(420, iStation);
                iRecLineWidth = 420;
            }
            // 紙幅が72mmの場合
            else
            {
                objProp.SetStnLineWidth(432, iStation);
                iRecLineWidth = 432;
            }

            // The helper's default font value at index 1 is used as the per-character width
            // divisor, and the value at index 2 as the line feed and line height. For example,
            // width 432 with a value of 12 gives 36 columns, and integer division drops any
            // remainder.
            int fontType = m_objExFontHelper.GetDefaultFontValue(iStation, 1);
            int fontLineFeed = m_objExFontHelper.GetDefaultFontValue(iStation, 2);   // 改行の値

            // プロパティの更新
            objProp.SetStnLineChars(iRecLineWidth / fontType, iStation);
            // The selectable column list also comes from the helper for the chosen width, not from
            // the fixed 35/42/52 or 36/43/54 tables.
            objProp.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStation, iRecLineWidth), iStation);
            objProp.SetStnLineHeight(fontLineFeed, iStation);

            // プロパティ:ページモードでの印刷領域,90度回転プロパティ印字最大行数の更新
            UpdateSidewaysMaxLines(iStation);

            objProp.SetPageModeArea(new Size(iRecLineWidth, iRecLineBack), iStation);

            // xml
            long lAvailableValue = 1280L;
            m_objPrinterSetting.SetIndependentProperties(lAvailableValue);
            m_objPrinterSetting.SetBuffer(false);                                   // プロパティでのみ更新したもの
            m_objPrinterSetting.SetFontTypeface(FONT_TYPEFACE_DATA.TYPEFACE_42_COLUMNS);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(INCLUDE_ESC_SEQUENCE_DATA.EMBED_ESC);
            m_objPrinterSetting.SetStation(iStation);

            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);

            // The computed column count is also sent to the printer. Any exception from
            // SetLineChars is swallowed, and the property set above keeps its value.
            try
            {
                // プリンタに対して桁数を設定する
                SetLineChars(iStation, iRecLineWidth / fontType);
            }
            catch (Exception)
            {
                // 初期値の設定が明らかに失敗しないため、何もしない
            }

            // Recalculated last, after line width, height and columns have been settled.
            UpdateRecLinesToPaperCut();
        }
        #endregion

        #region SetCharacterSetProperties
        /// <summary>
        /// 文字コードのプロパティ各値を取得します
        /// </summary>
        /// <param name="iKanjiType">漢字のタイプ</param>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // Each handled mode replaces the whole list with the single-byte sets plus its one
            // two-byte set: 932, 950 or 936. JAPAN_ONLY never calls SetKanjiCodePage, so the
            // struct keeps its previous kanji code page. Modes without a case, such as
            // KOREAN_MODE, change nothing. The two-byte modes need m_objCapStruct to exist.
            int codePage = CODE_PAGE.KANJI_CODEPAGE_437;    // 漢字のコードページ
            PrinterCommonProperties objProp = m_objProperties;

            switch (iKanjiType)
            {
                // 漢字なし(ANK)
                case OL_TWO_BYTE.JAPAN_ONLY:
                    codePage = CODE_PAGE.KANJI_CODEPAGE_437;

                    objProp.SetCharacterSetList(new int[] { CHARACTER_SET.CS_120, CHARACTER_SET.CS_121, CHARACTER_SET.CS_126, CHARACTER_SET.CS_130,
                                                            CHARACTER_SET.CS_131, CHARACTER_SET.CS_150, CHARACTER_SET.CS_151, CHARACTER_SET.CS_152, CHARACTER_SET.CS_153,
                                                            CHARACTER_SET.CS_154, CHARACTER_SET.CS_155, CHARACTER_SET.CS_255, CHARACTER_SET.CS_437, CHARACTER_SET.CS_720,
                                                            CHARACTER_SET.CS_737, CHARACTER_SET.CS_775, CHARACTER_SET.CS_850, CHARACTER_SET.CS_851, CHARACTER_SET.CS_852,
                                                            CHARACTER_SET.CS_853, CHARACTER_SET.CS_855, CHARACTER_SET.CS_857, CHARACTER_SET.CS_858, CHARACTER_SET.CS_860,
                                                            CHARACTER_SET.CS_861, CHARACTER_SET.CS_862, CHARACTER_SET.CS_863, CHARACTER_SET.CS_864, CHARACTER_SET.CS_865,
                                                            CHARACTER_SET.CS_866, CHARACTER_SET.CS_869, CHARACTER_SET.CS_997, CHARACTER_SET.CS_998,
                                                            CHARACTER_SET.CS_999, CHARACTER_SET.CS_1098, CHARACTER_SET.CS_1125, CHARACTER_SET.CS_1250,
                                                            CHARACTER_SET.CS_1251, CHARACTER_SET.CS_1252, CHARACTER_SET.CS_1253, CHARACTER_SET.CS_1254,
                                                            CHARACTER_SET.CS_1255, CHARACTER_SET.CS_1256, CHARACTER_SET.CS_1257, CHARACTER_SET.CS_1258 });
                    break;

                // 日本語シフトJIS
                case OL_TWO_BYTE.KANJI_MODE:
                    codePage = CODE_PAGE.KANJI_CODEPAGE_932;

                    objProp.SetCharacterSetList(new int[] { CHARACTER_SET.CS_120, CHARACTER_SET.CS_121, CHARACTER_SET.CS_126, CHARACTER_SET.CS_130,
                                                            CHARACTER_SET.CS_131, CHARACTER_SET.CS_150, CHARACTER_SET.CS_151, CHARACTER_SET.CS_152, CHARACTER_SET.CS_153,
                                                            CHARACTER_SET.CS_154, CHARACTER_SET.CS_155, CHARACTER_SET.CS_255, CHARACTER_SET.CS_437, CHARACTER_SET.CS_720,
                                                            CHARACTER_SET.CS_737, CHARACTER_SET.CS_775, CHARACTER_SET.CS_850, CHARACTER_SET.CS_851, CHARACTER_SET.CS_852,
                                                            CHARACTER_SET.CS_853, CHARACTER_SET.CS_855, CHARACTER_SET.CS_857, CHARACTER_SET.CS_858, CHARACTER_SET.CS_860,
                                                            CHARACTER_SET.CS_861, CHARACTER_SET.CS_862, CHARACTER_SET.CS_863, CHARACTER_SET.CS_864, CHARACTER_SET.CS_865,
                                                            CHARACTER_SET.CS_866, CHARACTER_SET.CS_869, CHARACTER_SET.CS_932, CHARACTER_SET.CS_997, CHARACTER_SET.CS_998,
                                                            CHARACTER_SET.CS_999, CHARACTER_SET.CS_1098, CHARACTER_SET.CS_1125, CHARACTER_SET.CS_1250, CHARACTER_SET.CS_1251,
                                                            CHARACTER_SET.CS_1252, CHARACTER_SET.CS_1253, CHARACTER_SET.CS_1254, CHARACTER_SET.CS_1255, CHARACTER_SET.CS_1256,
                                                            CHARACTER_SET.CS_1257, CHARACTER_SET.CS_1258 });
                    m_objCapStruct.SetKanjiCodePage(codePage);
                    break;

                // 繁体字中国語
                case OL_TWO_BYTE.TRADITIONAL_CHINESE_MODE:
                    codePage = CODE_PAGE.KANJI_CODEPAGE_950;

                    objProp.SetCharacterSetList(new int[] { CHARACTER_SET.CS_120, CHARACTER_SET.CS_121, CHARACTER_SET.CS_126, CHARACTER_SET.CS_130,
                                                            CHARACTER_SET.CS_131, CHARACTER_SET.CS_150, CHARACTER_SET.CS_151, CHARACTER_SET.CS_152, CHARACTER_SET.CS_153,
                                                            CHARACTER_SET.CS_154, CHARACTER_SET.CS_155, CHARACTER_SET.CS_255, CHARACTER_SET.CS_437, CHARACTER_SET.CS_720,
                                                            CHARACTER_SET.CS_737, CHARACTER_SET.CS_775, CHARACTER_SET.CS_850, CHARACTER_SET.CS_851, CHARACTER_SET.CS_852,
                                                            CHARACTER_SET.CS_853, CHARACTER_SET.CS_855, CHARACTER_SET.CS_857, CHARACTER_SET.CS_858, CHARACTER_SET.CS_860,
                                                            CHARACTER_SET.CS_861, CHARACTER_SET.CS_862, CHARACTER_SET.CS_863, CHARACTER_SET.CS_864, CHARACTER_SET.CS_865,
                                                            CHARACTER_SET.CS_866, CHARACTER_SET.CS_869, CHARACTER_SET.CS_950, CHARACTER_SET.CS_997, CHARACTER_SET.CS_998,
                                                            CHARACTER_SET.CS_999, CHARACTER_SET.CS_1098, CHARACTER_SET.CS_1125, CHARACTER_SET.CS_1250, CHARACTER_SET.CS_1251,
                                                            CHARACTER_SET.CS_1252, CHARACTER_SET.CS_1253, CHARACTER_SET.CS_1254, CHARACTER_SET.CS_1255, CHARACTER_SET.CS_1256,
                                                            CHARACTER_SET.CS_1257, CHARACTER_SET.CS_1258 });
                    m_objCapStruct.SetKanjiCodePage(codePage);
                    break;

                // 簡体字中国語
                case OL_TWO_BYTE.SIMPLIFIED_CHINESE_MODE:
                    codePage = CODE_PAGE.KANJI_CODEPAGE_936;

                    objProp.SetCharacterSetList(new int[] { CHARACTER_SET.CS_120, CHARACTER_SET.CS_121, CHARACTER_SET.CS_126, CHARACTER_SET.CS_130,
                                                            CHARACTER_SET.CS_131, CHARACTER_SET.CS_150, CHARACTER_SET.CS_151, CHARACTER_SET.CS_152, CHARACTER_SET.CS_153,
                                                            CHARACTER_SET.CS_154, CHARACTER_SET.CS_155, CHARACTER_SET.CS_255, CHARACTER_SET.CS_437, CHARACTER_SET.CS_720,
                                                            CHARACTER_SET.CS_737, CHARACTER_SET.CS_775, CHARACTER_SET.CS_850, CHARACTER_SET.CS_851, CHARACTER_SET.CS_852,
                                                            CHARACTER_SET.CS_853, CHARACTER_SET.CS_855, CHARACTER_SET.CS_857, CHARACTER_SET.CS_858, CHARACTER_SET.CS_860,
                                                            CHARACTER_SET.CS_861, CHARACTER_SET.CS_862, CHARACTER_SET.CS_863, CHARACTER_SET.CS_864, CHARACTER_SET.CS_865,
                                                            CHARACTER_SET.CS_866, CHARACTER_SET.CS_869, CHARACTER_SET.CS_936, CHARACTER_SET.CS_997, CHARACTER_SET.CS_998,
                                                            CHARACTER_SET.CS_999, CHARACTER_SET.CS_1098, CHARACTER_SET.CS_1125, CHARACTER_SET.CS_1250, CHARACTER_SET.CS_1251,
                                                            CHARACTER_SET.CS_1252, CHARACTER_SET.CS_1253, CHARACTER_SET.CS_1254, CHARACTER_SET.CS_1255, CHARACTER_SET.CS_1256,
                                                            CHARACTER_SET.CS_1257, CHARACTER_SET.CS_1258 });

                    // Only the simplified Chinese mode OR-s bit 16 into the support-function
                    // flags. Switching to another mode later does not clear it.
                    m_iSupportFunction |= 16;

                    m_objCapStruct.SetKanjiCodePage(codePage);
                    break;
            }
        }
        #endregion

        #region SetCharacterSetPropertiesByExtentionFont

        /// <summary>
        /// 文字コードのプロパティ各値を取得します
        /// </summary>
        /// <param name="iKanjiType">漢字のタイプ</param>
        protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
        {
            // Builds the base list first, then lets the helper filter it when any extension
            // feature is on. Unlike InitializePrintingProperties, a configured default code page
            // missing from the filtered list is not replaced by CS_997; CharacterSet keeps its
            // previous value.
            SetCharacterSetProperties(iKanjiType);

            PrinterCommonProperties objProp = m_objProperties;
            int[] aiCharacterList = objProp.GetCharacterSetList();

            if (m_objExFontHelper.IsExtendCodepageAvailable() || m_objExFontHelper.IsFlexibleFontAvailableExtended(STATION.RECEIPT) ||
                m_objExFontHelper.IsFlexibleFontAvailableReplaced(STATION.RECEIPT))
            {
                m_objExFontHelper.SetCharacterSetList(aiCharacterList);
                aiCharacterList = m_objExFontHelper.GetPrintableCharacterSet();
                objProp.SetCharacterSetList(aiCharacterList);
            }

            // XMLより取得したDefalutMapceCharacterSet
            if (m_iXmlDefaultCodePage != -1)
            {
                for (int i = 0; i < aiCharacterList.Length; i++)
                {
                    if (aiCharacterList[i] == m_iXmlDefaultCodePage)
                    {
                        objProp.SetCharacterSet(m_iXmlDefaultCodePage);
                        break;
                    }
                }
            }
        }
        #endregion

        #region CreateCommandInstance

        /// <summary>
        /// 制御コントロール の作成
        /// </summary>
        protected override void CreateCommandInstance()
        {

            // まずはXMLファイルに"XmlCmdSetClass"要素の記述があるか確認する
            if (m_astrXmlCmdSetClass[STATION.RECEIPT] == null)
            {
                // A missing or empty command-setter class name in the XML stops the open with
                // NoService. Any exception from CreateInstance also becomes NoService without
                // keeping the original exception. A new DeviceCapabilityStruct is created only
                // after the setter exists, and the later initializers write into it.
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // 次にXMLファイルに"XmlCmdSetClass"が存在するか確認する
            if (m_astrXmlCmdSetClass[STATION.RECEIPT].Length == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // CmdSetinstanceの作成
            try
            {
                m_aobjCommandSetter[STATION.RECEIPT] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[STATION.RECEIPT],
                                                                                                    m_astrXmlCmdSetClassAssem[STATION.RECEIPT]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            //DeviceCapability情報の初期化
            m_objCapStruct = new DeviceCapabilityStruct();
        }

        #endregion   
     
        #region InitilaizeUsingCommand

        /// <summary>
        /// コマンド設定前のデバイス制御コマンドコントロールの 設定、 ファイル読み込み処理
        /// </summary>
        protected override void InitializeUsingCommand()
        {
            // The receipt is the only station prepared with commands.
            InitializeRecUsingCommand();
        }

        #region InitializeRecUsingCommand

        /// <summary>
        /// レシート印刷コマンド設定前のデバイス制御コマンドコントロールの設定、 ファイル読み込み処理
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            // Fills the capability struct with fixed receipt values in dots. The default character
            // size and the kanji font follow font B, which matches the station font chosen in
            // InitializeReceiptProperties; baseline 21 matches the font A/B offset used there.
            int iStation = STATION.RECEIPT; // 印刷先ステーション

            m_objCapStruct.SetDefaultCharHeight(CHARACTER_FONT_B.NORMAL_HEIGHT, iStation);          // 印字領域の初期値(高さ)デフォルトは文字幅とあわせる
            m_objCapStruct.SetDefaultCharWidth(CHARACTER_FONT_B.NORMAL_WIDTH, iStation);          // 印字領域の初期値(幅)デフォルトはB
            m_objCapStruct.SetCapAlignment(true, iStation);                                             // センタリング機能サポート
            m_objCapStruct.SetBaseLineDots(21, iStation);                                    // ベースラインから上方まで
            m_objCapStruct.SetCapLeftMargin(true, iStation);                                             // 左マージン設定サポート
            m_objCapStruct.SetCapReverseVideo(true, iStation);                                           // 反転印刷サポート
            m_objCapStruct.SetCapShading(false, iStation);                                               // 網掛け機能はサポートしない
            m_objCapStruct.SetCutterType(CUTTER_TYPE.PARTIAL_CUTTER, iStation);                 // カッターの種類
            m_objCapStruct.SetDistanceHeadToCutter(POSITION_Y.POSY_FROM_HEAD_TO_CUTTER, iStation); // サーマルヘッドからカッターへの距離
            m_objCapStruct.SetDistanceStampToCutter(POSITION_Y.POSY_FROM_STAMP_TO_CUTTER, iStation);// スタンプからカッターへの距離
            m_objCapStruct.SetFixedKanjiFont(FONT_TYPE.FONT_A, iStation); // 漢字
            m_objCapStruct.SetHeadType(HEAD_TYPE.THERMAL, iStation);                             // サーマルヘッドの種類
            m_objCapStruct.SetKanjiFontNumber(FONT_TYPE.FONT_B, iStation);                       //漢字フォント
            m_objCapStruct.SetLineSpacingMax(DEFAULT_LINE_SPACING_LIMIT.MAX_VALUE, iStation);   // 最大改行量
            m_objCapStruct.SetLineSpacingMin(DEFAULT_LINE_SPACING_LIMIT.MIN_VALUE, iStation);   // 最小改行量
            m_objCapStruct.SetMaxTimesFontHeight(SIZE_MULTI_RANGE.HEIGHT_MAX_INDEX, iStation);   // 文字の高さの最大倍率
            m_objCapStruct.SetMaxTimesFontWidth(SIZE_MULTI_RANGE.WIDTH_MAX_INDEX, iStation);    // 文字の幅の最大倍率
            m_objCapStruct.SetPrintDpiX(PRINT_DPI.DPI_203, iStation);                            // サーマルヘッドの横印字密度
            m_objCapStruct.SetPrintDpiY(PRINT_DPI.DPI_203, iStation);                            // サーマルヘッドの縦印字密度
            m_objCapStruct.SetReverseFeedMax(REVERSE_FEED.REVERSE_FEED_MAX, iStation);           // 最大のリバースフィード
            m_objCapStruct.SetStationPresent(true, iStation);                                          // ステーション毎のレシート紙の存在
            m_objCapStruct.SetUnderLineThicknessMax(2, iStation);                                       //下線の最大幅
            m_objCapStruct.SetMaxPageHeight(PAGE_HEIGHT.MAX_PAGE_HEIGHT, iStation);              //１ページの最大高さ

            // ページモード印字方式保存
            m_objCapStruct.SetARPInstall(ARPINSTALL_TYPE.RECEIPT_AND_JOURNAL, iStation);

            m_objCapStruct.SetStrikeThrough(true, iStation);

            //フォント情報（ディフォ）中央揃え時に必要な逆算情報
            CharacterInformationStruct objNormalfont = new CharacterInformationStruct();

            // フォントA情報
            objNormalfont.SetFontType(FONT_TYPE.FONT_A);//文字のフォント種類
            objNormalfont.SetWidth(CHARACTER_FONT_A.NORMAL_WIDTH);//英数文字の通常サイズ時の文字幅
            objNormalfont.SetHeight(CHARACTER_FONT_A.NORMAL_HEIGHT);//英数文字の通常サイズ時の文字高さ
            objNormalfont.SetUnit(FONT_UNIT.UNIT_1_DIVISION);//文字高さ文字幅単位
            objNormalfont.SetKanjiWidth(CHARACTER_FONT_A.KANJI_WIDTH);//文字の通常サイズ時の漢字文字幅
            objNormalfont.SetKanjiHeight(CHARACTER_FONT_A.KANJI_HEIGHT);//文字の通常サイズ時の漢字高さ
            objNormalfont.SetKanjiUnit(FONT_UNIT.UNIT_1_DIVISION);//文字の漢字高さ漢字文字幅単位

            // Fonts B and C are cloned from the font A struct and then given their own type,
            // width, height and unit. Their kanji sizes are set below only when the XML language
            // is JAPANESE; otherwise they keep whatever the clone of font A holds.
            CharacterInformationStruct objFontB = (CharacterInformationStruct)objNormalfont.Clone();
            // フォントB情報
            objFontB.SetFontType(FONT_TYPE.FONT_B);//文字のフォント種類
            objFontB.SetWidth(CHARACTER_FONT_B.NORMAL_WIDTH);//英数文字の通常サイズ時の文字幅
            objFontB.SetHeight(CHARACTER_FONT_B.NORMAL_HEIGHT);//英数文字の通常サイズ時の文字高さ
            objFontB.SetUnit(FONT_UNIT.UNIT_1_DIVISION);//文字高さ文字幅単位

            CharacterInformationStruct objFontC = (CharacterInformationStruct)objNormalfont.Clone();
            // フォントC情報
            objFontC.SetFontType(FONT_TYPE.FONT_C);//文字のフォント種類
            objFontC.SetWidth(CHARACTER_FONT_C.NORMAL_WIDTH);//英数文字の通常サイズ時の文字幅
            objFontC.SetHeight(CHARACTER_FONT_C.NORMAL_HEIGHT);//英数文字の通常サイズ時の文字高さ
            objFontC.SetUnit(FONT_UNIT.UNIT_1_DIVISION);//文字高さ文字幅単位

            if (TWO_BYTE_CHARACTER.JAPANESE == m_iXmlTwoByteCharacter)
            {
                objFontB.SetKanjiWidth(CHARACTER_FONT_B.KANJI_WIDTH);
                objFontB.SetKanjiHeight(CHARACTER_FONT_B.KANJI_HEIGHT);
                objFontC.SetKanjiWidth(CHARACTER_FONT_C.KANJI_WIDTH);
                objFontC.SetKanjiHeight(CHARACTER_FONT_C.KANJI_HEIGHT);
            }
            
            // デバイス能力構造体へ設定
            m_objCapStruct.SetFontInfo(objNormalfont, FONT.FONT_A, iStation);
            m_objCapStruct.SetFontInfo(objFontB, FONT.FONT_B, iStation);
            // The command setter is given the struct before the extension font update below.
            // m_objCapStruct may then be replaced by the helper's result, and UpdateUsingCommand
            // later passes m_objCapStruct to the setter again.
            m_objCapStruct.SetFontInfo(objFontC, FONT.FONT_C, iStation);

            // デバイス能力構造体をSet
            m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);

            // 拡張フォントチェック
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStation))
            {
                //フォント情報の取得
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }

            // 制御コマンドの設定
            try
            {
                // Each call stores the raw control sequence that the command setter emits for one
                // function. The kanji font sequence is registered only when CapCharacterSet equals
                // Kanji, and UpdateUsingCommand re-evaluates that choice. An
                // IllegalParameterException from any call is rewrapped as a PosControlException
                // with code -1, keeping the cause.
                m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStation].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStation].SetCommandClearData(CMD_CLEAR_DATA);
                m_aobjCommandSetter[iStation].SetCommandClearError(CMD_CLEAR_ERROR);
                m_aobjCommandSetter[iStation].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStation].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStation].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStation].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStation].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001BR");
                if ((int)(CharacterSetCapability.Kanji) == m_objProperties.GetCapCharacterSet())
                {
                    m_aobjCommandSetter[iStation].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }
                m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStation].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStation].SetCommandLineHead("\u001DT");
                m_aobjCommandSetter[iStation].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStation].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStation].SetCommandPosition(OL_POSITION_INFO.HORIZONTAL, "\u001B$");
                m_aobjCommandSetter[iStation].SetCommandPosition(OL_POSITION_INFO.VERTICAL, "\u001D$");
                m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStation].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStation].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStation].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStation].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStation].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001B{");
                m_aobjCommandSetter[iStation].SetCommandPageModeBegin(iStation, "\u001BL");
                m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");
                m_aobjCommandSetter[iStation].SetCommandPrintFlashBitmap2("\u001D(L\u0006");
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
            // フォント文字コード設定
            int iDefViewCp = 1;                  // 文字コードテーブル
            // Uses the same mapping from XML language to OL_TWO_BYTE mode as
            // InitializeCommonProperties. The initial value of 1 is never used, because the
            // default branch always assigns JAPAN_ONLY.
            switch(m_iXmlTwoByteCharacter)
            {
                case TWO_BYTE_CHARACTER.JAPANESE:
                    iDefViewCp = OL_TWO_BYTE.KANJI_MODE;
                    break;

                case TWO_BYTE_CHARACTER.TRADITONAL_CHINESE:
                    iDefViewCp = OL_TWO_BYTE.TRADITIONAL_CHINESE_MODE;
                    break;

                case TWO_BYTE_CHARACTER.SIMPLIFIED_CHINESE:
                    iDefViewCp = OL_TWO_BYTE.SIMPLIFIED_CHINESE_MODE;
                    break;

                case TWO_BYTE_CHARACTER.KOREAN:
                    iDefViewCp = OL_TWO_BYTE.KOREAN_MODE;
                    break;

                default :
                    iDefViewCp = OL_TWO_BYTE.JAPAN_ONLY;
                    break;
            }
            SetCharacterSetPropertiesByExtentionFont(iDefViewCp);

        }

        #endregion

        #endregion

        #endregion

        #region UpdateコマンドによるI/F生成

        #region UpdateUsingCommand

        /// <summary>
        /// コマンド設定後のデバイス制御コマンドコントロールの設定、 ファイル読み込み処理
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            // 漢字モードの場合
            try
            {
                // Removes the kanji font sequence when the capability is not Kanji and restores it
                // otherwise, so the setter matches the capability after properties have been
                // updated. Any exception here is ignored.
                if ((int)(CharacterSetCapability.Kanji) != m_objProperties.GetCapCharacterSet())
                {

                    m_aobjCommandSetter[STATION.RECEIPT].SetCommandKanjiFont("");
                }
                else
                {
                    m_aobjCommandSetter[STATION.RECEIPT].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                }
            }
            catch (Exception)
            {
                // なにもしない
            }            
            // 設定状態により、英数のフォントを変更
            int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.KANJI);
            // Font number 0 is stored if the device reports a kanji type not listed. JAPAN_ONLY
            // gives FONT_KANJI_B, traditional and simplified Chinese and Korean share the 8x16
            // half-width / 16x16 full-width font, and Japanese uses the normal kanji font.
            int iFontType = 0;
            switch(iDeviceSetting) 
            {
                // ANK選択時は、フォントB
                case OL_TWO_BYTE.JAPAN_ONLY:
                    iFontType = FONT_KANJI.FONT_KANJI_B;
                    break;
                // 日本語以外の2バイト文字
                case OL_TWO_BYTE.TRADITIONAL_CHINESE_MODE:
                case OL_TWO_BYTE.KOREAN_MODE:
                case OL_TWO_BYTE.SIMPLIFIED_CHINESE_MODE:                    
                    iFontType = FONT_KANJI.FONT_KANJI_8C_16C;      // 半角：8×16   全角：16×16
                    break;
                // 日本語の場合
                case OL_TWO_BYTE.KANJI_MODE:
                    iFontType = FONT_KANJI.FONT_KANJI_NORMAL;
                    break;
            }
             
            int iStation = STATION.RECEIPT;
            // 漢字フォント
            m_objCapStruct.SetKanjiFontNumber(iFontType, iStation);

            // デバイスの設定を更新
            m_aobjCommandSetter[STATION.RECEIPT].SetDeviceCapability(m_objCapStruct);

            // 拡張フォントのコードページを反映する
            int[] aiKanjiCodepage = m_objExFontHelper.GetFlexibleOnlyCodepage(STATION.RECEIPT);
            int[] aiTemCodepage;
            if (aiKanjiCodepage != null)
            {
                // The flexible-only code pages are copied, with one extra slot for CS_255. For
                // example, {a, b} becomes {a, b, CS_255}, and a null result from the helper gives
                // just {CS_255}.
                aiTemCodepage = new int[aiKanjiCodepage.Length + 1];
                for (int i = 0; i < aiKanjiCodepage.Length; i++)
                {
                    aiTemCodepage[i] = aiKanjiCodepage[i];
                }
            }
            else
            {
                aiTemCodepage = new int[1];
            }
            aiTemCodepage[aiTemCodepage.Length - 1] = CHARACTER_SET.CS_255;

            // Enables the Unicode conversion module with the device info file, the helper's
            // extended blank set and the code page array built above.
            UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), aiTemCodepage);
        }
        #endregion

        #endregion

        #region プリンタ初期化情報関係

        #region SetInitInformation

        /// <summary>
        /// 初期化のための情報の設定
        /// </summary>
        protected override void SetInitInformation()
        {
            // 紙幅情報の取得
            int paperWidth = m_iXmlRecPaperSize;
            // 異常値が設定されている場合は
            if (paperWidth > PAPER_WIDTH.INVALID)
            {
                // Only values above PAPER_WIDTH.INVALID are checked: 58 mm and 60 mm are kept, and
                // any other value becomes 58 mm before being multiplied into 0.01 mm units. A
                // value at or below INVALID is passed on unscaled and unchanged.
                switch (paperWidth)
                {
                    case PAPER_WIDTH.PAPER_58MM:
                    case PAPER_WIDTH.PAPER_60MM:
                        break;

                    // プリンタに合わせた紙幅設定
                    default:
                        paperWidth = PAPER_WIDTH.PAPER_58MM;
                        break;
                }

                // プリンタ初期化時は単位を0.01mmに変更
                paperWidth *= PAPER_WIDTH.RELATIONAL_COEFFICIENT_OF_MM_AND_UNIT;
            }
            // The roll paper width, then the XML auto power-off time, are written into the
            // initialization data before base.SetInitInformation runs. UpdateProperties later
            // reads the roll paper setting back from m_objPrinterInit.
            int iValue = paperWidth;

            // 紙幅設定をプリンタ初期化情報に反映
            m_objPrinterInit.SetDeviceSetting(DEVICE_SETTING.ROLL_PAPER, iValue);

            // 自動電源オフ時間
            iValue = m_iXmlAutoPowerOff;

            // 自動電源オフ時間をプリンタ初期化情報に反映
            m_objPrinterInit.SetDeviceSetting(DEVICE_SETTING.AUTO_DRAWER_CLOSE_TIME, iValue);

            //基底クラスのメソッド呼出し
            base.SetInitInformation();
        }
        #endregion

        #endregion

        #region 印刷関係処理

        #region CreateImageCommandStruct

        /// <summary>
        /// イメージ出力制御コマンドコントロールの生成
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // The array is sized for every image kind when an NV control exists. Without one, a
            // single-slot array holds only the bitmap entry. Entries are filled from index
            // SETDOWNLOAD upward in a fixed order: the NV image entry if present, then the bitmap
            // entry.
            ImageCommandInfo[] aobjCommandInfoTemp = new ImageCommandInfo[IMAGE.DATA_INDEX.MAX_KIND_SET];

            if (m_objNVControl == null)
            {
                aobjCommandInfoTemp = null;
                aobjCommandInfoTemp = new ImageCommandInfo[1];
            }

            int iCommandInfoIndex = IMAGE.DATA_INDEX.SETDOWNLOAD;
            //NVイメージ
            ImageCommandInfo objCommandInfoTemp = new ImageCommandInfo();
            ImageCommandStruct objCommandStruct = new ImageCommandStruct();
            if (m_objNVControl != null)
            {
                // The NV image entry is used for setting images and is marked as not printing
                // bitmaps. It is scaled 1x in both directions and allowed for normal and sideways
                // printing.
                objCommandStruct.SetCommandType(CMD_TYPE.DEL_ALL_CPI | CMD_TYPE.SET_CPI | CMD_TYPE.NV_PRINT_EX);
                objCommandStruct.SetHeightScale(M_STEP.STEP_X1);
                objCommandStruct.SetWidthScale(M_STEP.STEP_X1);
                objCommandStruct.SetFunctionType(NV_IMAGE_FUNCTION_TYPE.NVprintBitModeFlag | NV_IMAGE_FUNCTION_TYPE.NVprintAspectModeFlag |
                                NV_IMAGE_FUNCTION_TYPE.NVprintSizeModeFlag);

                objCommandInfoTemp.SetNormal(true);
                objCommandInfoTemp.SetSideway(true);
                objCommandInfoTemp.SetPrintBitmap(false);
                objCommandInfoTemp.SetSetBitmap(true);
                objCommandInfoTemp.SetImageCommandStruct(objCommandStruct);
                aobjCommandInfoTemp[iCommandInfoIndex++] = objCommandInfoTemp;
            }
            //ビットマップ
            objCommandInfoTemp = new ImageCommandInfo();
            objCommandStruct = new ImageCommandStruct();
            // The bitmap entry both sets and prints dot images, normal or sideways. Monochrome
            // conversion is done by software threshold, and each command is limited to the maximum
            // page height unless AdjustImageStruct lowers it.
            objCommandStruct.SetCommandType(CMD_TYPE.SET_CPI | CMD_TYPE.DOT_IMAGE);
            objCommandStruct.SetFunctionType(ERR_HANDLING_DOT_IMAGE.RECOVER_ERROR_FOR_IMAGE |
                                                        CONVERT_TO_MONOCHROME.THRESHOLD_BY_SOFTWEAR |
                                                        PRINT_COMMAND_TYPE.MSL |
                                                        PRINT_MODE.IMAGE_NORMAL |
                                                        PRINT_MODE.IMAGE_SIDEWAYS);
            objCommandStruct.SetHeightScale(M_STEP.STEP_X1);
            objCommandStruct.SetWidthScale(M_STEP.STEP_X1);
            objCommandStruct.SetMaxCommandHeight(PAGE_HEIGHT.MAX_PAGE_HEIGHT);

            objCommandInfoTemp.SetNormal(true);
            objCommandInfoTemp.SetSideway(true);
            objCommandInfoTemp.SetPrintBitmap(true);
            objCommandInfoTemp.SetSetBitmap(true);
            objCommandInfoTemp.SetImageCommandStruct(objCommandStruct);
            aobjCommandInfoTemp[iCommandInfoIndex++] = objCommandInfoTemp;

            //イメージ出力制御コマンドコントロールの 各プロパティを設定する
            m_objImageCommandControl.SetIndependedStation(false);
            // Image commands are not per-station, always target the receipt, and report zero
            // download memory.
            m_objImageCommandControl.SetStationIndex(STATION.RECEIPT);
            m_objImageCommandControl.SetImageCommandInfo(aobjCommandInfoTemp);
            m_objImageCommandControl.SetDownloadMemorySize(0);
        }
        #endregion

        #region SetRecCharcterFontInfo

        /// <summary>
        /// レシートに出力する文字のフォント情報設定処理
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {

            // When the helper exists and replaces flexible fonts, metrics come from the capability
            // struct instead of these tables. Otherwise the station's font index picks fixed
            // metrics: A and B use baseline 21, C uses 15. An index outside A to C leaves all
            // values unchanged.
            if ((null != m_objExFontHelper) && m_objExFontHelper.IsFlexibleFontAvailableReplaced(STATION.RECEIPT))
            {
                SetRecCharcterFontInfoByExtentionFont();
                return;

            }
            PrinterCommonProperties objProp = m_objProperties;
            int iStation = STATION.RECEIPT;

            // 文字高さ(レシート)
            // プリンタ設定値から文字高さ、文字幅を取得
            int iKanjiType = (int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.KANJI);

            switch (m_aobjStationSetting[STATION.RECEIPT].GetFontIndex())
            {
                //フォントA
                case FONT.FONT_A:
                    objProp.SetStnLineHeight(CHARACTER_FONT_A.NORMAL_HEIGHT, iStation);
                    m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_A.NORMAL_HEIGHT);
                    m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_A.NORMAL_WIDTH);
                    m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);

                    m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_A.KANJI_HEIGHT);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_A.KANJI_WIDTH);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                    break;

                //フォントB
                case FONT.FONT_B:
                    objProp.SetStnLineHeight(CHARACTER_FONT_B.NORMAL_HEIGHT, iStation);
                    m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_B.NORMAL_HEIGHT);
                    m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_B.NORMAL_WIDTH);
                    m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_B.KANJI_HEIGHT);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_B.KANJI_WIDTH);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                    break;

                //フォントC
                case FONT.FONT_C:
                    objProp.SetStnLineHeight(CHARACTER_FONT_C.NORMAL_HEIGHT, iStation);
                    m_aobjStationSetting[iStation].SetCurrentCharHeight(CHARACTER_FONT_C.NORMAL_HEIGHT);
                    m_aobjStationSetting[iStation].SetCurrentCharWidth(CHARACTER_FONT_C.NORMAL_WIDTH);
                    m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(15);

                    m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_C.KANJI_HEIGHT);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_C.KANJI_WIDTH);
                    m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(15);
                    break;
            }

            // 設定状態により、高さや漢字情報の取得を
            if (OL_TWO_BYTE.KANJI_MODE == iKanjiType)
            {
                // In KANJI_MODE, the line height and two-byte metrics are written again for the
                // current font, with the same values as the switch above. SetPrinterSetting then
                // rebuilds the printer setting from the station values.
                switch (m_aobjStationSetting[STATION.RECEIPT].GetFontIndex())
                {
                    //フォントA
                    case FONT.FONT_A:
                        objProp.SetStnLineHeight(CHARACTER_FONT_A.NORMAL_HEIGHT, iStation);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_A.KANJI_HEIGHT);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_A.KANJI_WIDTH);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                        break;

                    //フォントB
                    case FONT.FONT_B:
                        objProp.SetStnLineHeight(CHARACTER_FONT_B.NORMAL_HEIGHT, iStation);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_B.KANJI_HEIGHT);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_B.KANJI_WIDTH);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(21);
                        break;

                    //フォントC
                    case FONT.FONT_C:
                        objProp.SetStnLineHeight(CHARACTER_FONT_C.NORMAL_HEIGHT, iStation);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(CHARACTER_FONT_C.KANJI_HEIGHT);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(CHARACTER_FONT_C.KANJI_WIDTH);
                        m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(15);
                        break;
                }
            }

            this.SetPrinterSetting(iStation);
        }

        /// <summary>
        /// レシートに出力する文字のフォント情報設定処理
        /// </summary>
        protected virtual void SetRecCharcterFontInfoByExtentionFont()
        {
            PrinterCommonProperties objProp = m_objProperties;
            int iStation = STATION.RECEIPT;

            // フォント情報の取得
            int iFontValue = m_aobjStationSetting[iStation].GetFontIndex();
            // Metrics come from the capability struct entry for the current font index, which
            // InitializeRecUsingCommand may have replaced through the helper. A null entry skips
            // every update here but still rebuilds the printer setting.
            ExtentionCharacterStruct objCharacterStruct = (ExtentionCharacterStruct)m_objCapStruct.GetFontInfo(iFontValue, iStation);
            // フォント設定されている場合
            if (null != objCharacterStruct)
            {
                objProp.SetStnLineHeight(objCharacterStruct.GetHeight(), iStation);
                m_aobjStationSetting[iStation].SetCurrentCharHeight(objCharacterStruct.GetHeight());
                m_aobjStationSetting[iStation].SetCurrentCharWidth(objCharacterStruct.GetWidth());

                // スタンダードのベースライン
                if (objCharacterStruct.GetBaseLine() != 0) 
                {
                    // A nonzero baseline from the struct is used as given. A zero baseline falls
                    // to the height test: font C's normal height gets 15, font B's gets 21, and
                    // any other height leaves the previous baseline.
                    m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(objCharacterStruct.GetBaseLine());
                }
                else
                {
                    // 該当のフォントによるベースラインの設定
                    switch (objCharacterStruct.GetHeight())
                    {
                        case CHARACTER_FONT_C.NORMAL_HEIGHT:
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(15);
                            break;

                        case CHARACTER_FONT_B.NORMAL_HEIGHT:
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(21);
                            break;
                    }
                }
                // 改行量
                if (objCharacterStruct.GetLineFeed() == 0)
                {
                    // A zero line feed in the struct means none was given, so the XML receipt line
                    // spacing is used instead. A nonzero line feed becomes the station line
                    // spacing directly.
                    m_aobjStationSetting[iStation].SetLineSpacing(m_iXmlRecLineSpacing);
                }
                else
                {
                    // DeviceCapabilityでセットされている値
                    m_aobjStationSetting[iStation].SetLineSpacing(objCharacterStruct.GetLineFeed());
                }
              
            }
            // プリンタの設定情報を作成
            SetPrinterSetting(iStation);
        }
        #endregion

        #region SetBarCodeList
        /// <summary>
        /// プリンタが印刷出来るバーコードの種類をリストに追加
        /// </summary>
        protected override void SetBarCodeList()
        {
            int iStation = STATION.RECEIPT;
            // iExtended offsets stand for symbologies without their own name in the TM_BARCODE
            // set. Composite variants add iComposite to the base symbology value, as in iComposite
            // + TM_BARCODE.EAN13. Entries are added in the order of these calls.
            int iComposite = 13172736;                      // 合成シンボルの加算値
            int iExtended = (int)BarCodeSymbology.Other;    // 拡張バーコード種別の基準値

            // 対応バーコード種別
            AddBarCodeList(iStation, TM_BARCODE.UPCA);
            AddBarCodeList(iStation, TM_BARCODE.UPCE);
            AddBarCodeList(iStation, TM_BARCODE.JAN8);
            AddBarCodeList(iStation, TM_BARCODE.EAN8);
            AddBarCodeList(iStation, TM_BARCODE.JAN13);
            AddBarCodeList(iStation, TM_BARCODE.EAN13);
            AddBarCodeList(iStation, TM_BARCODE.CODE39);
            AddBarCodeList(iStation, TM_BARCODE.ITF);
            AddBarCodeList(iStation, TM_BARCODE.CODABAR);
            AddBarCodeList(iStation, TM_BARCODE.CODE93);
            AddBarCodeList(iStation, TM_BARCODE.CODE128);
            AddBarCodeList(iStation, TM_BARCODE.GSI128);
            AddBarCodeList(iStation, TM_BARCODE.PDF417);
            AddBarCodeList(iStation, iExtended + 3);
            AddBarCodeList(iStation, iExtended + 4);
            AddBarCodeList(iStation, TM_BARCODE.QRCODE);
            AddBarCodeList(iStation, TM_BARCODE.EAN128);
            AddBarCodeList(iStation, TM_BARCODE.RSS14);
            AddBarCodeList(iStation, TM_BARCODE.RSS_EXPANDED);
            AddBarCodeList(iStation, TM_BARCODE.GS1_DATABAR_STACKED_OMNIDIRECTIONAL);
            AddBarCodeList(iStation, TM_BARCODE.GS1_DATABAR_EXPANDED_STACKED);
            AddBarCodeList(iStation, iExtended + 5);
            AddBarCodeList(iStation, iExtended + 6);
            AddBarCodeList(iStation, iExtended + 7);
            AddBarCodeList(iStation, iExtended + 8);
            AddBarCodeList(iStation, iExtended + 9);

            // 合成シンボル
            AddBarCodeList(iStation, iComposite + TM_BARCODE.EAN8);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.EAN13);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.UPCA);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.UPCE);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.RSS14);
            AddBarCodeList(iStation, iComposite + iExtended + 5);
            AddBarCodeList(iStation, iComposite + iExtended + 7);
            AddBarCodeList(iStation, iComposite + iExtended + 8);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.GS1_DATABAR_STACKED_OMNIDIRECTIONAL);
            AddBarCodeList(iStation, iComposite + iExtended + 6);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.RSS_EXPANDED);
            AddBarCodeList(iStation, iComposite + iExtended + 9);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.GS1_DATABAR_EXPANDED_STACKED);
            AddBarCodeList(iStation, iComposite + TM_BARCODE.EAN128);

            AddBarCodeList(iStation, TM_BARCODE.MAXICODE);
            AddBarCodeList(iStation, iExtended);
            AddBarCodeList(iStation, iExtended + 1);
            AddBarCodeList(iStation, iExtended + 2);
            AddBarCodeList(iStation, iExtended + 1);
            AddBarCodeList(iStation, iExtended + 2);
            AddBarCodeList(iStation, TM_BARCODE.AZTEC);
            AddBarCodeList(iStation, TM_BARCODE.DATAMATRIX);
        }                    
        #endregion

        #region AdjustImageStruct
        /// <summary>
        /// 印刷するドットイメージコマンドの構造体のサイズ調整
        /// </summary>
        /// <param name="iStationIndex">印刷するステーション</param>
        /// <param name="iRotateMode">印刷回転モード</param>
        /// <param name="objCommandStruct">コマンド構造体</param>
        /// <param name="objDataStruct">イメージコマンドデータ</param>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // Only Right90 and Left90 count as sideways, so Rotate180 is treated like normal
            // orientation.
            bool bSideway = (iRotateMode == (int)(PrintRotation.Right90) || iRotateMode == (int)(PrintRotation.Left90));
            int iCommandType = objCommandStruct.GetCommandType();
            // Only dot-image commands without the MONO bit are adjusted; every other command
            // passes through untouched.
            if ((iCommandType & CMD_TYPE.DOT_IMAGE) == CMD_TYPE.DOT_IMAGE &&
                (iCommandType & CMD_TYPE.MONO) != CMD_TYPE.MONO)
            {
                // 出力領域の高さ(75mmモデル)
                int iPrintH = PAPER_REC_SIZE.PRINT_REGIONS_HEIGHT;
                // DMA印刷は左右余白が出ない画像サイズにする
                if (!bSideway && m_iXmlPortType != TM_COMMON_PORTTYPE.USB && m_iXmlPortType != TM_COMMON_PORTTYPE.BT) 
                {
                    // DMA-adjusted sizing is requested only for non-sideways printing on ports
                    // other than USB and BT.
                    objDataStruct.SetAdjustingWithDMA(true);
                }
                // ダウンロード画像幅制限に合わせる
                objCommandStruct.SetMaxCommandHeight(iPrintH / objDataStruct.GetColor().Length);
            }
        }
        #endregion

        #region CheckGraphDownloadSize
        /// <summary>
        /// グラフィックをイメージストアにダウンロード可能なサイズかチェックする処理
        /// </summary>
        /// <param name="iWidth">グラフィックの幅</param>
        /// <param name="iHeight">グラフィックの高さ</param>
        /// <param name="iColor">グラフィックの色数</param>
        /// <param name="iDownloadFreeSize">イメージストアに空きサイズ</param>
        /// <returns>可能かどうか</returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Rows are padded to whole bytes. For example, width 100, height 50 and 1 color give
            // 50 × ((100 + 7) / 8) × 1 = 50 × 13 = 650 bytes. Download is allowed only if that
            // payload plus the fixed command overhead fits within the free size; an exact fit
            // returns true.
            int payload = iHeight * ((iWidth + 7) / 8) * iColor;	//ビットマップのサイズを計算したもの

			if ( payload + IMAGE.GRAPH_DOWNLOAD_INCLUDE_COMMDATA_LEN.INCLUDE_COMMDATA_LEN > iDownloadFreeSize)
			{
				return false;
			}
			else
			{
				return true;
			}
        }
        #endregion
        #endregion

        #region デバイスの直接IO
        /// <summary>
        /// デバイスの拡張機能を実行する
        /// </summary>
        /// <param name="command">第1マジック番号</param>
        /// <param name="data">第2マジック番号(OUT兼用)</param>
        /// <param name="obj">第3マジック番号(OUT兼用)</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // The whole command runs inside a lock on this instance, and the open/claim/enable
            // check runs before any command is built.
            lock (this)
            {
                CheckOpenClaimEnable();

                byte[] aabyCommand = null;

                // 拡張機能(フォント種類切替)
                switch (command)
                {
                    case CmdNo.ChangeFont:

                        // The font value must be in the range 48 to 58 inclusive, otherwise
                        // Illegal with extended code 1004. The value is written into byte index 6
                        // of the fixed sequence, which is sent to the printer setting's current
                        // station.
                        if (data < 48 || data > 58)
                        {
                            throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
                        }
                        aabyCommand = new byte[] { 0x1B, 0x28, 0x41, 0x04, 0x00, 0x30, 0x00, 0x01, 0x0A }; 
                        aabyCommand[6] = (byte)data;
                        this.SendOutputCommand(m_objPrinterSetting.GetStation(), aabyCommand, 1,
                                                    true, false);
                        break;

                    // 拡張機能(電源情報取得)
                    case CmdNo.GetBattery:

                        // The battery state and the power supply state are OR-ed together into one
                        // value returned through data, so their bits must not overlap for both to
                        // be read back.
                        int iData = 0;

                        iData |= m_objConfirmState.GetPrinterPropStruct().GetBatteryState();
                        iData |= m_objConfirmState.GetPrinterPropStruct().GetPowerSupplyState();

                        data = iData;

                        break;

                    default:
                        // Any other command number goes to the base implementation unchanged.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }
        #endregion

        #region 通知処理

        #region NotifyPowerEvent

        /// <summary>
        /// 給電状態に応じてイベント通知処理
        /// </summary>
        /// <param name="objEvent">印刷応答イベント</param>
        protected override void NotifyPowerEvent(PrinterResponseEvent objEvent)
        {
            // Only the POWER_ONLINE response is handled here; every other response goes to the
            // base class.
            string strSpecVersion = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            if (objEvent.GetResponseInt() == POWER_STATE.POWER_ONLINE)
            {
                // 出力キャッシュのクリア
                ClearWritingData(true);
                m_bMelodyStop = true;

                if (null != m_objPrinterInit)
                {
                    if (null != m_objDeviceSetting)
                    {
                        m_objDeviceSetting.UpdateProperties(null);
                        if (null != m_objPrinterSetting)
                        {
                            // Japanese selects the Japan international character set. Traditional
                            // and simplified Chinese select USA or China depending on the XML
                            // matching flag. Every other type selects USA. All cases clear the
                            // Unicode kanji mode to INVALID.
                            switch ((int)m_objPrinterInit.GetDeviceSetting(DEVICE_SETTING.KANJI))
                                {
                                    //日本語選択の場合
                                    case OL_TWO_BYTE.KANJI_MODE:
                                        m_objPrinterSetting.SetInternationalCharForUnicode(INTERNATIONAL_CHAR.JAPAN);
                                        m_objPrinterSetting.SetKanjiModeForUnicode(DEFINE_VALUE.INVALID);
                                        break;

                                    //中国語の場合
                                    case OL_TWO_BYTE.TRADITIONAL_CHINESE_MODE:
                                    case OL_TWO_BYTE.SIMPLIFIED_CHINESE_MODE:
                                        if (m_bXMLDefalutICSMatchingUnicodeModule)
                                        {
                                            m_objPrinterSetting.SetInternationalCharForUnicode(INTERNATIONAL_CHAR.USA);
                                        }
                                        else
                                        {
                                            m_objPrinterSetting.SetInternationalCharForUnicode(INTERNATIONAL_CHAR.CHINA);
                                        }
                                        
                                        m_objPrinterSetting.SetKanjiModeForUnicode(DEFINE_VALUE.INVALID);
                                        break;
                                    // 初期動作
                                    default:
                                        m_objPrinterSetting.SetInternationalCharForUnicode(INTERNATIONAL_CHAR.USA);
                                        m_objPrinterSetting.SetKanjiModeForUnicode(DEFINE_VALUE.INVALID);
                                        break;
                            }
                        }
                    }

                    // リセットインカウント更新
                    m_iResetCounter = objEvent.GetResetCounter();
                    // 初期化時に必要なデータを、各々のプロパティから設定する
                    SetInitInformation();

                    // The sequence is: store the event's reset counter, rebuild the initialization
                    // data, refresh the device setting again, and start recovery initialization
                    // with that counter.
                    if (null != m_objDeviceSetting)
                    {
                        m_objDeviceSetting.UpdateProperties(null);
                    }

                    m_objPrinterInit.InitializeDeviceFromRecovery(m_iResetCounter);

                    // Unless initialization progress for this counter is CANCEL, the
                    // initialization notification is sent and state confirmation is started with
                    // the same counter.
                    if (null != m_objPrinterInit &&
                         (m_objPrinterInit.CheckInitializeProgress(m_iResetCounter)) != INITIALIZE_PROGRESS.CANCEL)
                    {
                        if (strSpecVersion.Equals("false"))
                        {
                            // Enable通知を行うために、非Enable状態へ遷移します。
                            m_bInitialized = false;
                        }

                        m_objServiceHelper.NotifyInitialization(true, m_iResetCounter);
                        m_objConfirmState.StartInitialize(m_iResetCounter);
                    }
                }
            }
            else
            {
                    // Any response other than online is passed to the base class's power event
                    // handling.
                    base.NotifyPowerEvent(objEvent);
            }
        }
        #endregion

        #endregion
    }
}
