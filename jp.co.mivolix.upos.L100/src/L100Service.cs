using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Drawing;

using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.upos.L100.pntr.cmd;


namespace jp.co.mivolix.upos.L100.pntr
{
    /// <summary>
    /// 製品クラス
    /// </summary>
    /// <remarks>
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [ServiceObject(DeviceType.PosPrinter, "TM-L100", "MIVOLIX TM-L100", 1, 14)]
    public class L100Service : CommonPrinterService
    {
        // 未定義のエラーコード
        private const ErrorCode UNDEFINED_ERROR_CODE = (ErrorCode)(-1);

        // 42カラムモードフラグ
        protected bool m_bXml42ColumnMode = false;
        // XMLの用紙サイズ及び42カラムモードフラグによって決定されるカラムモードを管理
        protected bool m_bColumunMode = false;
        // オンラインチェック位置応答保存領域
        protected byte[] m_abyPositionResponse = null;
        // レイアウト計測応答保存領域
        protected byte[] m_abyPaperLayoutCheckResponse = null;
        // レイアウト情報保存先
        protected PaperLayoutStruct m_objLayoutSetting = null;

        #region コンストラクタ

        /// <summary>
        /// L100Serviceクラスの新しいインスタンスを初期化します。
        /// </summary>
        public L100Service()
        {
            //製品名、Version で使用する製品名。
            base.CommonProperties.ServiceObjectDescription = "TM-L100 Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2021-2023";
            // Sets the descriptive strings reported through CommonProperties; the printed name and
            // description are fixed here and not read from the XML entry.
            base.CommonProperties.DeviceDescription = "MIVOLIX TM-L100 Printer";
            base.CommonProperties.DeviceName = "TM-L100";

            // Stores a fixed start value on the service helper; nothing else in this class reads
            // it.
            m_objServiceHelper.m_iDevelopmentStart = 2021;
        }
        #endregion

        #region 文字コード制御クラスプロパティ
        /// <summary>
        /// 現在の文字列セットを取得、設定します。
        /// </summary>
        /// <value>int [ ワイド文字]</value>
        /// <returns></returns>
        /// <seealso cref="Microsoft.PointOfService.PosPrinter"/>
        /// <since>1.4</since>
        public override int CharacterSet
        {
            get
            {
                // The getter adds nothing to the base value; only the setter has extra steps.
                return base.CharacterSet;
            }
            set
            {
                // The base setter runs first, so if it rejects the value with an exception the
                // capability and printer-setting updates below are skipped and stay in line with
                // the old character set.
                base.CharacterSet = value;

                int iStationIndex = 0;
                // Only code pages 932 and 949 set the second kanji font count of 2; every other
                // value, including 936 and 950, sets 1, matching the choice made for the XML code
                // page in InitializeRecUsingCommand.
                if (value == 932 || value == 949)
                {
                    m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);    // 漢字2表示可能
                }
                else
                {
                    m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);    // 漢字2表示不可
                }

                // Copies the new character set into the printer setting object as well, so later
                // command output uses it and not only the published property.
                m_objPrinterSetting.SetCharacterSet(value);
            }
        }
        #endregion

        #region 印刷系メソッド
        /// <summary>
        /// 通常印刷のオーバーライドメソッド
        /// </summary>
        /// <param name="station">印刷先（レシート）を表すPrinterStation 列挙型の値の 1 つ。</param>
        /// <param name="strData">印刷対象となる文字列が格納されている System.String。</param>
        /// <seealso cref="CommonPrinterService.PrintNormal"/>
        public override void PrintNormal(PrinterStation station, string strData)
        {
            // Strike-through escapes are removed before the base class parses the text, so the
            // base never sees the removed sequences; strData must not be null because
            // DeleteESCStrikeThrough reads its Length.
            strData = DeleteESCStrikeThrough(strData);

            base.PrintNormal(station, strData);
        }

        /// <summary>
        /// 即時印刷のオーバーライドメソッド
        /// </summary>
        /// <param name="station">印刷先（レシート）を表すPrinterStation 列挙型の値の 1 つ。</param>
        /// <param name="strData">印刷対象となる文字列が格納されている System.String。</param>
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            // Same stripping as PrintNormal, so immediate printing treats these escape sequences
            // the same way as normal printing.
            strData = DeleteESCStrikeThrough(strData);

            base.PrintImmediate(station, strData);
        }

        /// <summary>
        /// ESC文字内部のstC解除処理
        /// </summary>
        protected string DeleteESCStrikeThrough(string strData)
        {
            // Scans from the end of the string towards the start, so each removal in sbResult lies
            // at a higher index than every position still to be checked, and the indexes taken
            // from the unchanged strData stay valid for sbResult.
            int iRemainIndex = strData.Length;
            // strData is only searched, never changed; all deletions go into this builder, whose
            // text is returned.
            StringBuilder sbResult = new StringBuilder(strData);
            // Each pass handles one "stC" occurrence; the loop ends when no "stC" or no preceding
            // ESC| is found, because iRemainIndex then becomes -1, or when the ESC| lies at index
            // 0.
            while (iRemainIndex > 0)
            {
                // Both indexes start at -1 so a pass that finds nothing leaves iRemainIndex at -1
                // and stops the loop.
                int stCIndex = -1;
                int ESCIndex = -1;

                //ESC文字内のstCを検索するために、末尾の文字からstCを検索し、
                //検索した位置からESC文字の位置を検索
                stCIndex = strData.LastIndexOf("stC", iRemainIndex);

                // The ESC| taken is the last one before the found "stC", so text between them can
                // belong to another sequence; the checks below then leave it in place.
                if (stCIndex != -1)
                {
                    // Searches backwards from the "stC" position for the two-character ESC|
                    // prefix; strDataInEsc below is the text between that prefix and "stC".
                    ESCIndex = strData.LastIndexOf("\x001B|", stCIndex);

                    // Example: "A\x1B|1stCB" gives ESCIndex 1 and stCIndex 4, so strDataInEsc is
                    // "1" and the five characters from index 1 to 5 are removed, leaving "AB".
                    if (ESCIndex != -1)
                    {
                        // ESC文字内にstCがある場合
                        string strDataInEsc = strData.Substring(ESCIndex + 2, stCIndex - (ESCIndex + 2));

                        // An empty middle (ESC|stC) and the middles "0", "1" and "!" are removed
                        // with the whole sequence; any other middle such as "2" or "bC" leaves the
                        // text untouched.
                        if (strDataInEsc.Length == 0)
                        {
                            // ESC文字内に記述する文字がない場合
                            sbResult.Remove(ESCIndex, (stCIndex + 3) - ESCIndex);
                        }
                        else if (strDataInEsc == "0" || strDataInEsc == "1" || strDataInEsc == "!") // "0,1,!"
                        {
                            // ESC文字内の文字が有効なものの場合
                            sbResult.Remove(ESCIndex, (stCIndex + 3) - ESCIndex);
                        }
                    }
                }
                // 次の検索は、ESC文字内かstC(未検出)より前の位置から探す
                iRemainIndex = ESCIndex;
            }
            // Returns the input text with the matched sequences deleted and every other character,
            // including other escape sequences, kept in order.
            return sbResult.ToString();
        }
        #endregion

        #region 初期化処理メソッド
        /// <summary>
        /// Service Object固有設定値の初期化メソッド
        /// </summary>
        /// <seealso cref="CommonPrinterService.InitializeServiceSetting"/>
        protected override void InitializeServiceSetting()
        {
            // The flag is set before the base initialization runs, and the block further down that
            // extends the initialize command tests this same flag.
            m_bXMLDefalutICSMatchingUnicodeModule = true;
            // The base reads the common XML settings first; the paper size below is read
            // afterwards with the same entry object.
            base.InitializeServiceSetting();

            // XMLから用紙サイズを取得
            try
            {
                // Any failure in this block, whether a missing key, a value shorter than two
                // characters or a non-numeric prefix, ends up as a PosControlException with
                // NoService, so Open cannot go on without a paper size.
                string restorationCommand = m_objEntry.GetStringValue("RecPaperSize");
                // Only the first two characters give the width: "80(42,55)" and "80" both give 80,
                // "58..." gives 58.
                m_iXmlRecPaperSize = int.Parse(restorationCommand.Substring(0, 2));
                // The 42-column mode needs the exact text "80(42,55)"; any other 80 mm value, such
                // as "80(48,64)", leaves 48-column mode.
                if (restorationCommand.Equals("80(42,55)"))
                {
                    m_bXml42ColumnMode = true;
                }
                else
                {
                    m_bXml42ColumnMode = false;
                }
            }
            catch (Exception)
            {
                // キーが見つからない場合
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            #region ロジックモジュールモードで使用するG0セットコマンドの設定
            // The three bytes are added after any existing initialize command, so the base command
            // is kept and this G0 setting is sent last.
            if (m_bXMLDefalutICSMatchingUnicodeModule)
            {
                // ICSマッチングUNICODEモードでデフォルトのG0にASCIIをセットする為、初期化コマンドを修正
                ByteArray objInitCmd = null;

                // A missing base command starts an empty array, so the result always contains at
                // least the three added bytes.
                if (m_abyInitializeCommand == null)
                {
                    objInitCmd = new ByteArray();
                }
                else
                {
                    objInitCmd = new ByteArray(m_abyInitializeCommand);
                }
                // The appended bytes follow the command setter's international-character prefix
                // defined in InitializeRecUsingCommand, with parameter 0.
                objInitCmd.Append(0x1B);  //ESC
                objInitCmd.Append(0x52);  //R
                objInitCmd.Append(0x00);
                // Replaces the stored initialize command with the extended byte array.
                m_abyInitializeCommand = objInitCmd.GetBytes();
            }
            #endregion

            // Marks the buzzer as supported; melody playback reaches SoundMeldy through DirectIO
            // command 1200.
            m_bSupportBuzzer = true;
        }

        /// <summary>
        /// プロパティの初期化メソッド
        /// </summary>
        /// <seealso cref="CommonPrinterService.InitializeCommonProperties"/>
        protected override void InitializeCommonProperties()
        {
            // A new properties object is created each time, so every value published before this
            // call is replaced by the defaults set below.
            m_objProperties = new PrinterCommonProperties();
            //機器固有プロダクトプロパティを初期化
            m_objPrinterSetting = new UnicodePrinterSetting(0);  //Unicodeプロトコル型
            m_aobjStationSetting[0] = new CommonStationSetting();
            // Maps the port's reported power capability: 1 gives Standard, 2 gives Advanced, any
            // other value including 0 or an error code gives None.
            switch (m_objPort.GetCapPowerStatus())
            {
                case 1:
                    base.CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;
                case 2:
                    base.CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    break;
                default:
                    base.CommonProperties.CapPowerReporting = PowerReporting.None;
                    break;
            }
            // Statistics capabilities follow the XML statistics flag, so both report the same
            // value.
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);  //CapStatisticsReporting
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);     //CapUpdateStatistics

            // 997 is both the capability and the starting CharacterSet value; it also serves as
            // the fallback in SetCharacterSetProperties when the XML code page is not in the list.
            m_objProperties.SetCapCharacterSet(997);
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
            // State 2 is the starting state value stored before the device is opened; the later
            // life-cycle code changes it.
            m_objProperties.SetState(2);
            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify(0);
            m_objProperties.SetCharacterSet(997);
            // This list is set again by SetCharacterSetProperties; the XML code page is accepted
            // only when it appears here.
            m_objProperties.SetCharacterSetList(new int[] { 120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 932, 936, 949, 950, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258 });
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(1);
            m_objProperties.SetErrorStation(0);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode(1);
            m_objProperties.SetRotateSpecial(1);
            // ページモード関連
            m_objProperties.SetPageModeStation(0);

            // Runs after CharacterSet was set to 997, so a valid XML code page replaces 997 and an
            // invalid one leaves 997.
            SetCharacterSetProperties(64);
        }

        /// <summary>
        /// レシート系プロパティの初期化メソッド
        /// </summary>
        /// <seealso cref="CommonPrinterService.InitializeReceiptProperties"/>
        protected override void InitializeReceiptProperties()
        {
            // Every property below is written for station index 0, the receipt station.
            int iStationIndex = 0;

            m_objProperties.SetCapStn2Color(false, iStationIndex);
            m_objProperties.SetCapStnBarCode(true, iStationIndex);
            m_objProperties.SetCapStnBitmap(true, iStationIndex);
            m_objProperties.SetCapStnBold(true, iStationIndex);
            m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);
            m_objProperties.SetCapStnColor(1, iStationIndex);
            m_objProperties.SetCapStnDhigh(true, iStationIndex);
            m_objProperties.SetCapStnDwide(true, iStationIndex);
            m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);
            m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
            m_objProperties.SetCapStnItalic(false, iStationIndex);
            m_objProperties.SetCapStnLeft90(true, iStationIndex);
            m_objProperties.SetCapStnNearEndSensor(false, iStationIndex);
            m_objProperties.SetCapStnPresent(true, iStationIndex);
            m_objProperties.SetCapStnRight90(true, iStationIndex);
            m_objProperties.SetCapStnRotate180(true, iStationIndex);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iStationIndex);
            // ページモード関連
            m_objProperties.SetCapStnPageMode(true, iStationIndex);
            // バーコード回転関連
            m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);
            // 回転印刷のビットマップ回転対応配列
            m_objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, iStationIndex);

            // Cartridge state and current cartridge are fixed numbers with no sensor behind them
            // (cartridge sensor capability is 0 above).
            m_objProperties.SetStnCartridgeState(268435456, iStationIndex);
            m_objProperties.SetStnCurrentCartridge(1, iStationIndex);  //アクティブなプリンタカートリッジ
            m_objProperties.SetStnEmpty(false, iStationIndex);
            m_objProperties.SetStnLetterQuality(false, iStationIndex);
            // These 48-column values apply only when the paper size matches none of the branches
            // below; no page mode area is set in that case.
            m_objProperties.SetStnLineChars(48, iStationIndex);     // 印字可能一行文字数(現在のフォント)
            m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);  //印字可能一行文字数(フォントタイプ別)
            m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
            m_objProperties.SetStnLineSpacing(30, iStationIndex);  // 行送り量（現在値）
            m_objProperties.SetStnLineWidth(576, iStationIndex);    // 実印刷幅（水平位置の最大物理単位）
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            m_objProperties.SetStnSidewaysMaxChars(123, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
            //ページモード関連
            m_objProperties.SetPageModeDescriptor(15, iStationIndex);
            m_objProperties.SetPageModePrintDirection(1, iStationIndex);
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);

            // Paper cut is reported as available here; UpdateUsingCommand later changes the cutter
            // command and distances according to the device's function bits.
            m_objProperties.SetCapRecPapercut(true);

            // Each width branch sets line width in dots, line-character counts for fonts A and B,
            // sideways limits and page mode area; heights of 2400 match the maximum page height
            // used elsewhere.
            if (m_iXmlRecPaperSize == 80)
            {
                // Chooses between the 42-column (552 dot) and 48-column (576 dot) layouts of 80 mm
                // paper using the XML flag.
                if (m_bXml42ColumnMode)
                {
                    // This call picks the 42- or 48-column font table from m_bColumunMode, which
                    // this class assigns only in UpdateProperties, not from the XML flag tested
                    // just above.
                    SetRecColumunMode_FontProperty(m_iXmlRecPaperSize);
                    m_objProperties.SetStnLineWidth(552, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(552, 2400), iStationIndex);
                    m_objProperties.SetStnLineChars(42, iStationIndex);     // 印字可能一行文字数(現在のフォント)
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 55 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxChars(184, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(18, iStationIndex);
                }
                else
                {
                    SetRecColumunMode_FontProperty(m_iXmlRecPaperSize);
                    m_objProperties.SetStnLineWidth(576, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(576, 2400), iStationIndex);
                    m_objProperties.SetStnLineChars(48, iStationIndex);     // 印字可能一行文字数(現在のフォント)
                    m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxChars(200, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
                }
            }
            else if (m_iXmlRecPaperSize == 58)
            {
                // 58 mm paper uses 420 dots and 35/46 characters per line with fonts A/B.
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize);
                m_objProperties.SetStnLineWidth(420, iStationIndex);
                m_objProperties.SetStnLineChars(35, iStationIndex);     // 印字可能一行文字数(現在のフォント)
                m_objProperties.SetStnLineCharsList(new int[] { 35, 46 }, iStationIndex);
                m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                m_objProperties.SetStnLineSpacing(30, iStationIndex);
                m_objProperties.SetStnSidewaysMaxChars(200, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(14, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(420, 2400), iStationIndex);
            }
            else if (m_iXmlRecPaperSize == 40)
            {
                // 40 mm paper uses 280 dots and 23/31 characters per line with fonts A/B.
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize);
                m_objProperties.SetStnLineWidth(280, iStationIndex);
                m_objProperties.SetStnLineChars(23, iStationIndex);     // 印字可能一行文字数(現在のフォント)
                m_objProperties.SetStnLineCharsList(new int[] { 23, 31 }, iStationIndex);
                m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                m_objProperties.SetStnLineSpacing(30, iStationIndex);
                m_objProperties.SetStnSidewaysMaxChars(200, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(9, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(280, 2400), iStationIndex);
            }

            // Station settings start with font A (index 0), 12x24 single-byte and 24x24
            // double-byte characters and 30-dot line spacing; SetPrinterSetting then takes these
            // values.
            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            m_aobjStationSetting[iStationIndex].SetRotationMode(1);

            // Pushes the station settings into the printer setting before the XML overrides below,
            // so those overrides start from the defaults just written.
            SetPrinterSetting(iStationIndex);

            //XMLに1行辺りの文字数の記述が存在している場合
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                // int.Parse sits outside the try block, so only a PosControlException from
                // SetLineChars is caught and ignored.
                int iCharcter = int.Parse(m_strXmlRecCharactersPerLine);

                // The property is written before SetLineChars, so it keeps the XML value even when
                // SetLineChars fails and is ignored.
                m_objProperties.SetStnLineChars(iCharcter, iStationIndex);
                // A rejected character count is ignored; printing continues with the station
                // setting left by SetPrinterSetting.
                try
                {
                    // Applies the XML characters-per-line to the station setting through the
                    // shared line-character logic.
                    SetLineChars(iStationIndex, iCharcter);
                }
                catch (PosControlException)
                {
                    // None
                }
            }
            //XMLに行間の記述が存在している場合
            if (m_iXmlRecLineSpacing != -1)
            {
                // -1 means no line spacing from XML; InitializeRecUsingCommand also sets it to -1
                // when the value lies outside 1..255.
                int iLineSpacing = m_iXmlRecLineSpacing;

                // As with line chars, the property gets the XML spacing before the station setting
                // is tried.
                m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
                try
                {
                    // A failure to apply the spacing is ignored, so the property can hold a value
                    // the station setting did not take.
                    SetLineSpacing(iStationIndex, iLineSpacing, false);
                }
                catch (PosControlException)
                {
                    // None
                }
            }
        }

        /// <summary>
        /// プロパティをハードの状態にあわせて更新するメソッド
        /// </summary>
        /// <seealso cref="CommonPrinterService.UpdateProperties"/>
        protected override void UpdateProperties()
        {
            // Refreshes station 0 from what the device reports, falling back to the XML values
            // where it reports nothing.
            int iStationIndex = 0;
            // Setting index 3 holds the paper width in its low 16 bits, in hundredths of a
            // millimetre as the division by 100 shows: 8000 gives 80 and 5800 gives 58.
            int iDeviceSetting = (int)m_objPrinterInit.GetDeviceSetting(3);
            // The kanji type passed in is always 64, the same value passed in
            // InitializeCommonProperties.
            int iKanjiType = 64;

            // 漢字等文字コード関係のプロパティをアップデート
            SetCharacterSetProperties(iKanjiType);

            // 用紙幅を判断する。
            int iPaperSize = (iDeviceSetting & 65535) / 100;

            // The other-function bits are read once here; bit 512 decides the mark feed capability
            // below.
            int iOtherFunction = m_objPrinterInit.GetOtherFunction();

            // 値が取得出来なかった場合
            if (iDeviceSetting == -1 || iDeviceSetting == int.MinValue)
            {
                // XMLの用紙サイズを使用する
                iPaperSize = m_iXmlRecPaperSize;
            }

            //マークフィード
            if ((iOtherFunction & 512) != 512)
            {
                // With bit 512 clear no mark feed is reported (0); with it set the value is 2, the
                // same value UpdateCapRecMarkFeed uses for layout type 51.
                m_objProperties.SetCapRecMarkFeed(0);
            }
            else
            {
                // The mark feed capability set here can be replaced later by UpdateCapRecMarkFeed
                // after a layout query or setting.
                m_objProperties.SetCapRecMarkFeed(2);
            }

            // Copies the XML 42-column flag into the run-time column mode that
            // SetRecCharcterFontInfo and SetRecColumunMode_FontProperty read.
            m_bColumunMode = m_bXml42ColumnMode;

            // The maximum page height stays 2400 dots for every paper width, matching the page
            // mode area heights set below.
            m_objCapStruct.SetMaxPageHeight(2400, iStationIndex);

            // 取得出来た用紙サイズによってカラム数の更新
            if (iPaperSize == 80)
            {
                // 42カラム
                if (m_bColumunMode)
                {
                    // 42-column values for 80 mm: font A is 13 dots wide, so 42 characters fill
                    // 546 of the 552 dots.
                    m_objProperties.SetStnLineChars(42, iStationIndex);     //印字可能文字数
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 55 }, iStationIndex);  //フォント別印字可能文字数
                    m_objProperties.SetStnLineWidth(552, iStationIndex);    //印刷範囲幅
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);  //横モード最大一行数
                    m_objProperties.SetPageModeArea(new Size(552, 2400), iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationIndex].SetFontIndex(0);

                    //XMLにフォントBの記述が存在している場合
                    if (!m_strXmlRecCharactersPerLine.Equals("") && int.Parse(m_strXmlRecCharactersPerLine) == 55)
                    {
                        // Switches to font B only when the XML characters-per-line equals 55, the
                        // font B count of this layout; any other XML value keeps font A.
                        m_objProperties.SetStnLineChars(55, iStationIndex);         // 印字可能一行文字数(現在のフォント)
                        m_objProperties.SetStnLineHeight(17, iStationIndex);        // 行高さ（物理単位）
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
                        m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                    }

                    // フォントサイズの設定
                    SetRecColumunMode_FontProperty(iPaperSize);
                    // Line spacing defaults to 30 dots unless the XML gave one inside 1..255.
                    int iLineSpacingValue = 30;
                    //XMLに行間の記述が存在している場合
                    if (m_iXmlRecLineSpacing != -1)
                    {
                        iLineSpacingValue = m_iXmlRecLineSpacing;
                    }

                    // A rejected spacing is ignored, so the rest of the property refresh still
                    // completes.
                    try
                    {
                        // Applies the spacing without the flag passed as false; the property value
                        // already set keeps its earlier value if this fails.
                        SetLineSpacing(iStationIndex, iLineSpacingValue, false);
                    }
                    catch (PosControlException)
                    {
                        // lineSpacingの初期化失敗はそのまま処理を続行する
                    }
                }
                else
                {
                    // 48-column values for 80 mm: 48 characters of 12 dots fill the full 576 dots.
                    m_objProperties.SetStnLineChars(48, iStationIndex);     //印字可能文字数
                    m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);  //フォント別印字可能文字数
                    m_objProperties.SetStnLineWidth(576, iStationIndex);    //印刷範囲幅
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);  //横モード最大一行数
                    m_objProperties.SetPageModeArea(new Size(576, 2400), iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationIndex].SetFontIndex(0);

                    //XMLにフォントBの記述が存在している場合
                    if (!m_strXmlRecCharactersPerLine.Equals("") && int.Parse(m_strXmlRecCharactersPerLine) == 64)
                    {
                        // Font B here needs an XML count of exactly 64; font B is 9 dots wide, so
                        // 64 characters fill 576 dots.
                        m_objProperties.SetStnLineChars(64, iStationIndex);         // 印字可能一行文字数(現在のフォント)
                        m_objProperties.SetStnLineHeight(17, iStationIndex);        // 行高さ（物理単位）
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                    }

                    // フォントサイズの設定
                    SetRecColumunMode_FontProperty(iPaperSize);
                    int iLineSpacingValue = 30;
                    //XMLに行間の記述が存在している場合
                    if (m_iXmlRecLineSpacing != -1)
                    {
                        iLineSpacingValue = m_iXmlRecLineSpacing;
                    }

                    try
                    {
                        SetLineSpacing(iStationIndex, iLineSpacingValue, false);
                    }
                    catch (PosControlException)
                    {
                        // lineSpacingの初期化失敗はそのまま処理を続行する
                    }
                }
            }
            else if (iPaperSize == 58)
            {
                // 58 mm values: 35 characters of 12 dots fill the 420-dot line.
                m_objProperties.SetStnLineChars(35, iStationIndex);     // 印字可能一行文字数(現在のフォント)
                m_objProperties.SetStnLineCharsList(new int[] { 35, 46 }, iStationIndex);
                m_objProperties.SetStnLineWidth(420, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(14, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(420, 2400), iStationIndex);
                m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                //XMLにフォントBの記述が存在している場合
                if (!m_strXmlRecCharactersPerLine.Equals("") && int.Parse(m_strXmlRecCharactersPerLine) == 46)
                {
                    // Font B for 58 mm is chosen only when the XML count is 46.
                    m_objProperties.SetStnLineChars(46, iStationIndex);         // 印字可能一行文字数(現在のフォント)
                    m_objProperties.SetStnLineHeight(17, iStationIndex);        // 行高さ（物理単位）
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                    m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                }

                // フォントサイズの設定
                SetRecColumunMode_FontProperty(iPaperSize);
                // Same 30-dot default and XML override as the 80 mm branches.
                int iLineSpacingValue = 30;
                //XMLに行間の記述が存在している場合
                if (m_iXmlRecLineSpacing != -1)
                {
                    iLineSpacingValue = m_iXmlRecLineSpacing;
                }

                try
                {
                    SetLineSpacing(iStationIndex, iLineSpacingValue, false);
                }
                catch (PosControlException)
                {
                    // lineSpacingの初期化失敗はそのまま処理を続行する
                }
            }
            else if (iPaperSize == 40)
            {
                // 40 mm values: 23 characters of 12 dots fill 276 of the 280 dots.
                m_objProperties.SetStnLineChars(23, iStationIndex);     // 印字可能一行文字数(現在のフォント)
                m_objProperties.SetStnLineCharsList(new int[] { 23, 31 }, iStationIndex);
                m_objProperties.SetStnLineWidth(280, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(9, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(280, 2400), iStationIndex);
                m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                m_aobjStationSetting[iStationIndex].SetFontIndex(0);
                //XMLにフォントBの記述が存在している場合
                if (!m_strXmlRecCharactersPerLine.Equals("") && int.Parse(m_strXmlRecCharactersPerLine) == 31)
                {
                    // Font B for 40 mm is chosen only when the XML count is 31.
                    m_objProperties.SetStnLineChars(31, iStationIndex);         // 印字可能一行文字数(現在のフォント)
                    m_objProperties.SetStnLineHeight(17, iStationIndex);        // 行高さ（物理単位）
                    m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                    m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                    m_aobjStationSetting[iStationIndex].SetFontIndex(1);
                }

                // フォントサイズの設定
                SetRecColumunMode_FontProperty(iPaperSize);
                int iLineSpacingValue = 30;
                //XMLに行間の記述が存在している場合
                if (m_iXmlRecLineSpacing != -1)
                {
                    iLineSpacingValue = m_iXmlRecLineSpacing;
                }

                try
                {
                    SetLineSpacing(iStationIndex, iLineSpacingValue, false);
                }
                catch (PosControlException)
                {
                    // lineSpacingの初期化失敗はそのまま処理を続行する
                }
            }

            // 横モード最大一行数のアップデート
            UpdateSidewaysMaxChars(iStationIndex);
            // 横モードについて最大一行のアップデート
            UpdateSidewaysMaxLines(iStationIndex);
            // カット位置までの行数を更新
            UpdateRecLinesToPaperCut();
            // 漢字等文字コード関係のプロパティをアップデート
            SetCharacterSetProperties(iKanjiType);

            // The printer setting fields below are fixed for every paper width before the device
            // setting is copied from it.
            m_objPrinterSetting.SetBuffer(false);                   //バッファリング：false=非バッファリング
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(0);
            // A fixed value handed to the printer setting; it is not derived from any property.
            long lIndependentProperties = 1280L;
            m_objPrinterSetting.SetIndependentProperties(lIndependentProperties);
            // The device setting is a clone taken after every update above, so it reflects the
            // final property state; NotifyInitComplete later refreshes this clone.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            // Brings the cloned device setting in line with the values it was cloned from.
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// 漢字等文字コード関係のプロパティをアップデートするメソッド
        /// </summary>
        /// <param name="iKanjiType">漢字種別</param>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // objProps is the same object as m_objProperties; both names are used below.
            PrinterCommonProperties objProps = m_objProperties;

            // The list is rewritten on each call, so the validation below always runs against this
            // fixed list.
            m_objProperties.SetCharacterSetList(new int[] { 120, 121, 126, 130, 131, 150, 151, 152, 153, 154, 155, 437, 720, 737, 775, 850, 851, 852, 853, 855, 857, 858, 860, 861, 862, 863, 864, 865, 866, 869, 932, 936, 949, 950, 997, 998, 999, 1098, 1125, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258 });
            // XMLにコードページが設定されているか？
            if (m_iXmlDefaultCodePage != -1)
            {
                // 入力された値は有効か。
                bool bIsValid = false;

                // Linear search of the list; on a match the loop stops early.
                for (int iCount = 0; iCount < objProps.GetCharacterSetList().Length; iCount++)
                {
                    if (m_iXmlDefaultCodePage == objProps.GetCharacterSetList()[iCount])
                    {
                        bIsValid = true;
                        break;
                    }
                }

                // 入力された値が有効な値であるか？
                if (bIsValid)
                {
                    // Example: XML code page 932 is in the list and becomes CharacterSet; 1000 is
                    // not and gives 997.
                    objProps.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else
                {
                    // 無効な値の場合はデフォルト値を設定。
                    objProps.SetCharacterSet(997);
                }

                // The printer setting gets the character set only when XML names a code page; with
                // -1 both the property and the printer setting keep their values.
                m_objPrinterSetting.SetCharacterSet(objProps.GetCharacterSet());
            }
        }
        #endregion

        #region コマンド生成初期化メソッド
        /// <summary>
        /// コマンドクラスインスタンス生成メソッド
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // A missing command setter class name in XML stops initialization with NoService.
            if (m_astrXmlCmdSetClass[0] == null)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            // An empty name is treated the same as a missing one.
            if (m_astrXmlCmdSetClass[0].Length == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            // Every failure of CreateInstance or of the cast to BaseCommandSetter becomes the same
            // NoService error, so the original exception type is not passed on.
            try
            {
                // The class and assembly come from the XML entry for station 0; every later
                // command-string call uses this instance.
                m_aobjCommandSetter[0] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[0], m_astrXmlCmdSetClassAssem[0]);
            }
            catch (Exception)
            {
                // The caught exception is not attached, so its detail is not passed on with this
                // error.
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            // デバイス能力情報
            m_objCapStruct = new DeviceCapabilityStruct();
            // 漢字デバイス（有効）に設定
            m_objCapStruct.SetTwoByteCharacter(64);
        }
        #endregion

        #region デバイス能力の初期化メソッド
        /// <summary>
        /// ジャーナル系関連プロパティの初期化
        /// </summary>
        /// <seealso cref="CommonPrinterService.InitializeJournalProperties"/>
        protected override void InitializeJournalProperties()
        {
            // 対象外
        }

        /// <summary>
        /// スリップ系プロパティの初期化
        /// </summary>
        /// <seealso cref="CommonPrinterService.InitializeSlipProperties"/>
        protected override void InitializeSlipProperties()
        {
            // 対象外
        }

        /// <summary>
        /// 使用デバイスに対するデバイスコマンドを初期化する。
        /// </summary>
        /// <seealso cref="CommonPrinterService.InitializeUsingCommand"/>
        protected override void InitializeUsingCommand()
        {
            // Receipt/Slip設定
            InitializeRecUsingCommand();
        }

        /// <summary>
        /// 使用デバイスに対するデバイスコマンドを初期化する。(Receipt/Slip設定)
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            // Fills the capability struct created in CreateCommandInstance and then sets the
            // command strings on the command setter, so both must exist before this runs.
            int iStationIndex = 0;

            // Default character cell is 12x24 dots with the baseline at dot 21, the same font A
            // values used for station settings.
            m_objCapStruct.SetDefaultCharHeight(24, iStationIndex);
            m_objCapStruct.SetDefaultCharWidth(12, iStationIndex);
            m_objCapStruct.SetCapAlignment(true, iStationIndex);
            m_objCapStruct.SetBaseLineDots(21, iStationIndex);
            m_objCapStruct.SetCapLeftMargin(true, iStationIndex);
            m_objCapStruct.SetCapReverseVideo(true, iStationIndex);
            m_objCapStruct.SetCapShading(false, iStationIndex);
            // Cutter type 32 and 153 dots head-to-cutter are the values UpdateUsingCommand
            // restores when the cutter function bit is set.
            m_objCapStruct.SetCutterType(32, iStationIndex);
            m_objCapStruct.SetDistanceHeadToCutter(153, iStationIndex);
            m_objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
            m_objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            m_objCapStruct.SetHeadType(3, iStationIndex);
            m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            // Line spacing limits 1..255 are read back below to validate the XML line spacing.
            m_objCapStruct.SetLineSpacingMax(255, iStationIndex);
            m_objCapStruct.SetLineSpacingMin(1, iStationIndex);
            m_objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
            m_objCapStruct.SetPrintDpiX(203, iStationIndex);
            m_objCapStruct.SetPrintDpiY(203, iStationIndex);
            m_objCapStruct.SetReverseFeedMax(0, iStationIndex);
            m_objCapStruct.SetStationPresent(true, iStationIndex);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);
            // Maximum page height 2400 dots; it is set again after the font call below, with the
            // same value.
            m_objCapStruct.SetMaxPageHeight(2400, iStationIndex);
            //ページモード関連
            m_objCapStruct.SetARPInstall(1, iStationIndex);
            // キャラクタ装飾関連
            m_objCapStruct.SetStrikeThrough(true, iStationIndex);
            // フォントパターン関連
            SetRecColumunMode_FontProperty(m_iXmlRecPaperSize);

            // ページモード関連
            m_objCapStruct.SetMaxPageHeight(2400, iStationIndex);

            // Font A starts as 12x24 with 24x24 kanji; all units are 0, so sizes are given in
            // dots.
            CharacterInformationStruct objFontA = new CharacterInformationStruct();
            objFontA.SetFontType(0);
            objFontA.SetWidth(12);
            objFontA.SetHeight(24);
            objFontA.SetUnit(0);
            objFontA.SetKanjiWidth(24);
            objFontA.SetKanjiHeight(24);
            objFontA.SetKanjiUnit(0);

            // Font B is a clone so its setters below do not change font A.
            CharacterInformationStruct objFontB = (CharacterInformationStruct)objFontA.Clone();
            objFontB.SetFontType(1);
            objFontB.SetWidth(9);
            objFontB.SetHeight(17);
            objFontB.SetUnit(0);
            objFontB.SetKanjiWidth(24);
            objFontB.SetKanjiHeight(24);
            objFontB.SetKanjiUnit(0);


            // 42-column mode widens font A to 13 dots and font B to 10 dots, matching the 42 and
            // 55 characters per line in UpdateProperties.
            if (m_bXml42ColumnMode == true)
            {
                // 42カラムモードのとき
                objFontA.SetWidth(13);
                objFontA.SetHeight(24);
                objFontB.SetWidth(10);
                objFontB.SetHeight(17);
            }

            // 漢字サイズ
            if (m_bXml42ColumnMode == true)
            {
                // In 42-column mode font A kanji are 26 dots wide; otherwise 24.
                objFontA.SetKanjiWidth(26);
                objFontA.SetKanjiHeight(24);
                objFontA.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
            }
            else
            {
                objFontA.SetKanjiWidth(24);
                objFontA.SetKanjiHeight(24);
                objFontA.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
            }

            // XMLのコードページによって漢字サイズを切り替える
            if (m_iXmlDefaultCodePage == 932)
            {
                // Code page 932 makes font B kanji 20x24 and enables the second kanji font; 949
                // uses 16x16; every other page keeps 24x24 with one kanji font.
                m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);   // 漢字2表示可能
                // 漢字幅を変更
                objFontB.SetKanjiWidth(20);
                objFontB.SetKanjiHeight(24);
                objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
            }
            else if (m_iXmlDefaultCodePage == 949)
            {
                m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);   // 漢字2表示可能
                // 漢字幅を変更
                objFontB.SetKanjiWidth(16);
                objFontB.SetKanjiHeight(16);
                objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
            }
            else
            {
                m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);   // 漢字2表示不可
                objFontB.SetKanjiWidth(24);
                objFontB.SetKanjiHeight(24);
                objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
            }

            // These two calls replace the font slots written by SetRecColumunMode_FontProperty
            // above, so the values built here are the ones left in the struct.
            m_objCapStruct.SetFontInfo(objFontA, 0, iStationIndex);
            m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);

            // Any value outside 1..255 becomes -1, which every later check reads as no XML line
            // spacing; -1 itself also lies outside and stays -1.
            if (m_iXmlRecLineSpacing < m_objCapStruct.GetLineSpacingMin(iStationIndex) ||
                m_iXmlRecLineSpacing > m_objCapStruct.GetLineSpacingMax(iStationIndex))
            {
                // XMLに行間の記述が存在している場合でも、行間の最大最小の範囲内にない場合はパラメータを有効としない
                m_iXmlRecLineSpacing = -1;
            }

            //コマンドクラスの設定
            m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
            // The command setter receives the capability struct first, then the command strings;
            // an IllegalParameterException from any setter aborts the rest.
            try
            {
                // The strings are fixed ESC/POS-style byte sequences; empty strings for clear data
                // and clear error mean no command is sent for those.
                m_aobjCommandSetter[iStationIndex].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationIndex].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationIndex].SetCommandClearData("");
                m_aobjCommandSetter[iStationIndex].SetCommandClearError("");
                m_aobjCommandSetter[iStationIndex].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStationIndex].SetCommandColor("\u001D(N\u0002\u00000");
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationIndex].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStationIndex].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStationIndex].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationIndex].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                m_aobjCommandSetter[iStationIndex].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStationIndex].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStationIndex].SetCommandLineHead("\u001DT");
                m_aobjCommandSetter[iStationIndex].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStationIndex].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationIndex].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(0, "\u001B$");
                m_aobjCommandSetter[iStationIndex].SetCommandPosition(1, "\u001D$");
                m_aobjCommandSetter[iStationIndex].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStationIndex].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStationIndex].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStationIndex].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStationIndex].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationIndex].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationIndex].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationIndex].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationIndex].SetCommandUpsideDown("\u001B{");
                //ページモード関連
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeBegin(0, "\u001BL");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStationIndex].SetCommandPageModePrintArea("\u001BW");
                // 演奏コマンド設定
                m_aobjCommandSetter[iStationIndex].SetSoundMelodyCommand("\u001B(A\u0003\u0000a");
                // マークフィードコマンド
                m_aobjCommandSetter[iStationIndex].SetCommandMarkFeed("\u001C(L\u0002\u0000");
            }
            catch (IllegalParameterException ill)
            {
                // Wraps the setter's error with the error code -1 (UNDEFINED_ERROR_CODE) and keeps
                // the original as the inner exception.
                throw new PosControlException(ill.GetMessage(), UNDEFINED_ERROR_CODE, 0, ill);
            }

            //演奏フォーマット
            m_iMelodyParameter = new int[7][];
            // Seven melody rows of three integers each, passed to the melody output code reached
            // through SoundMeldy.
            m_iMelodyParameter[0] = new int[] { 1, 1, 1200 };
            m_iMelodyParameter[1] = new int[] { 2, 2, 1200 };
            m_iMelodyParameter[2] = new int[] { 3, 3, 1500 };
            m_iMelodyParameter[3] = new int[] { 4, 4, 800 };
            m_iMelodyParameter[4] = new int[] { 5, 5, 1200 };
            m_iMelodyParameter[5] = new int[] { 100, 6, 600 };
            m_iMelodyParameter[6] = new int[] { 101, 7, 600 };
        }

        /// <summary>
        /// 使用デバイスに対するデバイスコマンドを初期化後に、プロパティ情報などに応じて
        /// デバイスコマンドを再設定。
        /// </summary>
        /// <seealso cref="CommonPrinterService.UpdateUsingCommand"/>
        protected override void UpdateUsingCommand()
        {
            // Re-applies the cutter settings after the device's function bits are known.
            int iStationIndex = 0;

            // Bit 4096 clear means no cutter: the cut command becomes empty, and the distance and
            // type change to 200 and 0.
            if ((m_objPrinterInit.GetOtherFunction() & 4096) == 0)
            {
                // A rejected empty command is ignored; the distance and type below are still
                // changed.
                try
                {
                    // カットの印字命令を無効とする
                    m_aobjCommandSetter[iStationIndex].SetCommandCutter("");
                }
                catch (IllegalParameterException)
                {
                    // コマンドの設定失敗は無視する
                }
                // ヘッドから紙カッタまでの距離
                m_objCapStruct.SetDistanceHeadToCutter(200, iStationIndex);
                // Cutter type 0 marks the absence of a cutter for the rest of the service.
                m_objCapStruct.SetCutterType(0, iStationIndex);
            }
            else
            {
                // カット命令を設定する
                m_aobjCommandSetter[iStationIndex].SetCommandCutter("\u001DV");
                // ヘッドから紙カッタまでの距離
                m_objCapStruct.SetDistanceHeadToCutter(153, iStationIndex);
                // With the bit set the original cut command, 153-dot distance and type 32 from
                // InitializeRecUsingCommand are restored; here the command call has no try block.
                m_objCapStruct.SetCutterType(32, iStationIndex);
            }

            // カット位置までの行数を更新
            UpdateRecLinesToPaperCut();
        }
        #endregion

        #region 初期化系 画像出力に関するデバイス能力の初期化メソッド
        /// <summary>
        /// 印刷コマンド指定に関するデバイス能力の初期化。
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // Three entries are prepared when NV memory control exists, two otherwise, so the
            // array never has an empty slot.
            ImageCommandInfo[] objCommandInfo = new ImageCommandInfo[3];
            // iIndex advances after each filled slot, so the entries stay in the order extended
            // (802), conventional (257), standard (34).
            int iIndex = 0;

            // NVメモリ制御がない場合
            if (m_objNVControl == null)
            {
                // Without NV memory control the 802 entry is skipped, and two slots hold the 257
                // and 34 entries.
                objCommandInfo = new ImageCommandInfo[2];
            }

            // 拡張系画像出力
            ImageCommandInfo objExpansionCmdInfo;
            ImageCommandStruct objExpansionStruct;
            // The 802 entry can only set (store) a bitmap, not print it directly, because
            // print-bitmap is false.
            if (m_objNVControl != null)
            {
                objExpansionCmdInfo = new ImageCommandInfo();
                objExpansionStruct = new ImageCommandStruct();
                // Scale factors of 1 in both directions keep images at their original dot size.
                objExpansionStruct.SetCommandType(802);
                objExpansionStruct.SetHeightScale(1);
                objExpansionStruct.SetWidthScale(1);
                objExpansionCmdInfo.SetNormal(true);
                objExpansionCmdInfo.SetSideway(true);
                objExpansionCmdInfo.SetPrintBitmap(false);
                objExpansionCmdInfo.SetSetBitmap(true);
                objExpansionCmdInfo.SetImageCommandStruct(objExpansionStruct);
                // Stored in the first slot when present.
                objCommandInfo[iIndex++] = objExpansionCmdInfo;
            }

            // 従来系の画像出力指定
            ImageCommandStruct objExpansionImageCmd;
            // The same variable is reused for the 257 entry; the 802 entry already stored in the
            // array keeps its own object.
            objExpansionCmdInfo = new ImageCommandInfo();
            objExpansionImageCmd = new ImageCommandStruct();
            // Type 257 also cannot print a bitmap directly, only store it.
            objExpansionImageCmd.SetCommandType(257);
            objExpansionImageCmd.SetHeightScale(1);
            objExpansionImageCmd.SetWidthScale(1);
            objExpansionImageCmd.SetFunctionType(0);
            objExpansionCmdInfo.SetNormal(true);
            objExpansionCmdInfo.SetSideway(true);
            objExpansionCmdInfo.SetPrintBitmap(false);
            objExpansionCmdInfo.SetSetBitmap(true);
            objExpansionCmdInfo.SetImageCommandStruct(objExpansionImageCmd);
            // Second slot with NV control, first without.
            objCommandInfo[iIndex++] = objExpansionCmdInfo;

            // 標準系画像データ出力
            ImageCommandInfo objImageDataCmdInfo;
            objImageDataCmdInfo = new ImageCommandInfo();

            ImageCommandStruct objImageDataCmd;
            objImageDataCmd = new ImageCommandStruct();

            // Type 34 is the only entry that allows direct bitmap printing; AdjustImageStruct
            // later recomputes its maximum height.
            objImageDataCmd.SetCommandType(34);
            objImageDataCmd.SetHeightScale(1);
            objImageDataCmd.SetWidthScale(1);
            // 128 is the starting maximum strip height; AdjustImageStruct replaces it from the
            // color count.
            objImageDataCmd.SetMaxCommandHeight(128);
            objImageDataCmdInfo.SetNormal(true);
            objImageDataCmdInfo.SetSideway(true);
            objImageDataCmdInfo.SetPrintBitmap(true);
            objImageDataCmdInfo.SetSetBitmap(true);
            objImageDataCmdInfo.SetImageCommandStruct(objImageDataCmd);
            // Last slot in either layout.
            objCommandInfo[iIndex++] = objImageDataCmdInfo;

            // Image commands are not treated as independent per station and always target station
            // 0.
            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(objCommandInfo);
            // Download memory size 1536 is the free-size limit that CheckGraphDownloadSize
            // compares against when it is passed in as iDownloadFreeSize.
            m_objImageCommandControl.SetDownloadMemorySize(1536);
        }

        /// <summary>
        /// 印刷データ特性に関するデバイス能力の初期化。
        /// </summary>
        protected override void CreateImageDataStruct()
        {
            // The base sets up the data structs first; the extra step below only adds a page
            // height limit.
            base.CreateImageDataStruct();

            // AdjustingWithDMAが有効な場合
            if ((m_objPrinterInit.GetOtherFunction() & 256) == 256)
            {
                // Bit 256 of the other-function value enables the extra step; without it the base
                // values stay.
                int iStationIndex = 0;
                // DataStructに最大ページ高さを設定
                int iPaperWidth = m_objCapStruct.GetMaxPageHeight(iStationIndex);
                // The variable named iPaperWidth holds the maximum page height, 2400 dots as set
                // in InitializeRecUsingCommand.
                m_aobjImageDataStruct[iStationIndex].SetMaxPaperHeight(iPaperWidth);
            }
        }
        #endregion

        #region 印刷系 文字・バーコード・ビットマップに関するメソッド
        /// <summary>
        /// 受信したフォントナンバーに対して、文字の大きさをデバイスから取得してきたものに合わせ込む。
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            // Re-applies character and line sizes for the current font index and paper width after
            // a font change.
            int iStationIndex = 0;
            // Defaults to 80 mm when no printer init object exists yet.
            int iPaperSize = 80;
            // Without a printer init object the 80 mm tables below are used.
            if (m_objPrinterInit != null)
            {
                // If the device setting reads as -1, (-1 & 65535) / 100 gives 655, which matches
                // no branch, so only the code page step below changes anything.
                iPaperSize = ((int)m_objPrinterInit.GetDeviceSetting(3) & 65535) / 100;
            }

            //フォントタイプ毎にサイズの変更
            if (iPaperSize == 80)
            {
                // 42-column mode only affects 80 mm paper; it widens font A to 13 and font B to 10
                // dots.
                if (m_bColumunMode)
                {
                    // Font indexes other than 0 and 1 match no case and leave the sizes unchanged.
                    switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                    {
                        // Font A: 24-dot line height, baseline 21, 24x24 double-byte characters.
                        case 0:
                            m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(13);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                        // Font B: 17-dot line height, baseline 16, double-byte characters 20 wide
                        // and 24 high.
                        case 1:
                            m_objProperties.SetStnLineHeight(17, iStationIndex);    // 行高さ（物理単位）
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                    }
                }
                else
                {
                    switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                    {
                        case 0:
                            m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                        case 1:
                            m_objProperties.SetStnLineHeight(17, iStationIndex);    // 行高さ（物理単位）
                            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                            break;
                    }
                }
            }
            else if (iPaperSize == 58)
            {
                // 58 mm uses the same font A and B sizes as 48-column 80 mm.
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                    case 1:
                        m_objProperties.SetStnLineHeight(17, iStationIndex);    // 行高さ（物理単位）
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                }
            }
            else if (iPaperSize == 40)
            {
                // 40 mm uses those same sizes.
                switch (m_aobjStationSetting[iStationIndex].GetFontIndex())
                {
                    case 0:
                        m_objProperties.SetStnLineHeight(24, iStationIndex);    // 行高さ（物理単位）
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                    case 1:
                        m_objProperties.SetStnLineHeight(17, iStationIndex);    // 行高さ（物理単位）
                        m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
                        m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
                        break;
                }
            }
            // Code pages 936 and 950 force double-byte width back to 24 for every font and paper;
            // 949 uses 16x16; others keep the values chosen above.
            if (m_objProperties.GetCharacterSet() == 936 || m_objProperties.GetCharacterSet() == 950)
            {
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
            }
            else if (m_objProperties.GetCharacterSet() == 949)
            {
                // The 16x16 size matches the 949 font B kanji size set in
                // InitializeRecUsingCommand.
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(16);
                m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(16);
            }

            // Pushes the updated station sizes into the printer setting so later output uses them.
            SetPrinterSetting(iStationIndex);
        }

        /// <summary>
        /// バーコードのリストを作成し、バーコードの対応状況を取得するメソッド。
        /// </summary>
        protected override void SetBarCodeList()
        {
            // Registers each symbology value with AddBarCodeList for station 0, in this order.
            int iStationIndex = 0;

            // Values in the 100s, 200s and 500s are ordinary BarCodeSymbology values; the
            // eight-digit values are passed the same way.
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
            AddBarCodeList(iStationIndex, 204);
            AddBarCodeList(iStationIndex, 201);
            AddBarCodeList(iStationIndex, 202);
            AddBarCodeList(iStationIndex, 501);
            AddBarCodeList(iStationIndex, 502);
            AddBarCodeList(iStationIndex, 503);
            AddBarCodeList(iStationIndex, 504);
            AddBarCodeList(iStationIndex, 505);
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
            AddBarCodeList(iStationIndex, 201);
            AddBarCodeList(iStationIndex, 504);
            AddBarCodeList(iStationIndex, 505);
            AddBarCodeList(iStationIndex, 206);
            AddBarCodeList(iStationIndex, 203);
        }

        /// <summary>
        /// バーコードのデータを解析した上で、コマンドを送信するメソッド。
        /// </summary>
        /// <param name="station">印刷先（レシート）を表すPrinterStation 列挙型の値の 1 つ。</param>
        /// <param name="data">バーコードにして印刷する文字列</param>
        /// <param name="symbology">BarCodeSymbology 列挙型の値の 1 つ</param>
        /// <param name="height">バーコードの高さを物理単位で表します。</param>
        /// <param name="width">バーコードの幅を物理単位で表します。</param>
        /// <param name="alignment">バーコードの配置</param>
        /// <param name="textPosition">BarCodeTextPosition 列挙型の値の 1 つ</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology,
            int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
        {
            // Locks on this instance, the same lock DirectIO and MarkFeed take, so these calls
            // cannot interleave.
            lock (this)
            {
                // A null image struct means the barcode is printed; a non-null one means it is
                // drawn into that struct and nothing is sent for it.
                if (m_BarCodeImageStruct == null)
                {
                    #region バーコード通常印刷
                    // Enum values are converted to ints because the helper methods below take
                    // ints.
                    int tmpStation = (int)station;
                    int tmpSymbology = (int)symbology;
                    int tmpAlignment = (int)alignment;
                    int tmpTextPosition = (int)textPosition;

                    // Open, claim and enable are checked first; the initialization check is
                    // skipped in compatible mode.
                    CheckOpenClaimEnable();
                    // Outside compatible mode printing waits for init completion:
                    // NotifyInitComplete sets m_bInitialized.
                    if (m_bCompatibleMode == false)
                    {
                        CheckInitialized();
                    }

                    // The index comes from the station value before the Journal test, so an index
                    // is worked out even for Journal.
                    int iStationIndex = GetStationIndex(tmpStation);
                    // Only the receipt station is served; Journal is refused with extended code
                    // 1004.
                    if (station == PrinterStation.Journal)
                    {
                        throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
                    }

                    // A station without barcode capability is refused with extended code 1003.
                    if (!GetCapBarCode(iStationIndex))
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }

                    // ページモード中で、かつ、印刷対象エリア外の場合はエラー
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        // In page mode a barcode outside the print area is refused before
                        // parameters are checked or converted.
                        if (!CheckPageModePrintBarcode(iStationIndex))
                        {
                            throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                        }
                    }

                    // Working copies are converted; the originals stay for the conversion calls,
                    // which read height and width directly.
                    int tmpheight = height;
                    int tmpwidth = width;
                    int tmpalignment = tmpAlignment;

                    // Parameters are validated in the caller's units, before conversion to dots.
                    CheckPrintBarCodeParameter(iStationIndex, data, tmpSymbology, tmpheight, tmpwidth, tmpalignment, tmpTextPosition);

                    // Map mode decides whether height, width and alignment need conversion.
                    int iMapMode = m_objProperties.GetMapMode();

                    //MapModeがドット以外ならドットに変換
                    if (iMapMode != (int)MapMode.Dots)
                    {
                        // Only positive values are converted, so 0 and negative alignment codes
                        // pass unchanged; height uses Y dpi, width and alignment use X dpi.
                        if (tmpheight > 0)
                        {
                            tmpheight = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                        }
                        if (tmpwidth > 0)
                        {
                            tmpwidth = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                        if (tmpalignment > 0)
                        {
                            tmpalignment = UnitConversion.ConvertMapToDot(tmpAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                    }

                    // バーコードデータの変換
                    byte[] byteCommand = null;
                    // The data is encoded once and reused by every path below.
                    try
                    {
                        byteCommand = ConvertBarCodeData(data, tmpSymbology);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
                    }

                    // ページモードの印刷処理
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        // Page mode passes alignment 0 to the creator and the real alignment to
                        // ExecutePageModePrintBarcode; rotation follows the page mode print
                        // direction.
                        BaseBarCodeCommandCreator objPageModeBarcode = CreateBarCodeInstance(iStationIndex,
                                                                                    tmpheight,
                                                                                    tmpwidth,
                                                                                    0,
                                                                                    tmpTextPosition,
                                                                                    GetRotateModeFromPageModeDirection(iStationIndex));
                        // A null creator is passed on to ExecutePageModePrintBarcode without
                        // setup.
                        if (objPageModeBarcode != null)
                        {
                            PrinterCommonProperties objProps = m_objProperties;

                            objPageModeBarcode.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
                            objPageModeBarcode.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));
                            objPageModeBarcode.SetPrintAreaX(objProps.GetStnLineWidth(iStationIndex));
                            objPageModeBarcode.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));

                            if (textPosition != BarCodeTextPosition.None)
                            {
                                // The text area width is the default character width times the
                                // data length: 13 characters at 12 dots give 156 dots.
                                objPageModeBarcode.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * data.Length);
                                objPageModeBarcode.SetHRIFontSizeY(objProps.GetStnLineHeight(iStationIndex));
                            }
                            else
                            {
                                objPageModeBarcode.SetHRIFontSizeX(0);
                                objPageModeBarcode.SetHRIFontSizeY(0);
                            }
                        }
                        // Page mode barcodes go into the page buffer; the rotated and normal paths
                        // below are skipped.
                        ExecutePageModePrintBarcode(iStationIndex, tmpSymbology, tmpalignment, byteCommand, objPageModeBarcode);

                        // Returns without statistics counting; that happens only on the normal
                        // path below.
                        return;
                    }

                    // バーコードの回転モード事前設定
                    int iRotate = 1;
                    // 回転印刷制御クラスフラグ
                    bool bRotatePrintFlag = false;
                    // バーコード画像連結フラグ
                    bool bConnectBitmapSw = false;
                    // 取引印刷制御クラスフラグ
                    bool bTransactionPrintFlag = false;

                    // 回転モードを取得
                    iRotate = m_objProperties.GetRotateSpecial();

                    // 回転印刷指定用クラスが生成済みなら
                    // 回転印刷の設定パラメータをもとに回転印刷を行う。
                    if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
                    {
                        // When rotate print applies to barcodes, its mode replaces RotateSpecial;
                        // only a 90-degree rotation uses the sideways path.
                        iRotate = m_aobjRotatePrint[iStationIndex].GetMode();

                        // 90-degree rotation sets the flag that swaps the print area and sends
                        // through PrintSidewayBarCode.
                        if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                        {
                            bRotatePrintFlag = true;
                        }
                    }

                    // CheckRotatePrint may change the mode; the result chooses between bitmap
                    // joining and plain printing.
                    iRotate = CheckRotatePrint(iStationIndex, iRotate, false, false, true);

                    // Any non-normal rotation that is not 90 degrees (iRotate != 1) makes the
                    // creator join the barcode image, and the rotation is then reset to 1.
                    if (!bRotatePrintFlag && iRotate != 1)
                    {
                        // バーコード画像の連結データを制御
                        bConnectBitmapSw = true;
                    }

                    // Transaction printing is used only off the sideways path; the sideways call
                    // below ignores this flag.
                    if (!bRotatePrintFlag && m_aobjTransactionPrint[iStationIndex] != null)
                    {
                        bTransactionPrintFlag = true;
                    }

                    // Stays null if the creator throws; both catch blocks below rethrow, so it is
                    // set before use.
                    BarCodeCommandStruct objCommand = null;
                    // バーコードの種類に合った文字列を作成する。
                    try
                    {
                        // The creator gets converted dots and the rotation chosen above.
                        BaseBarCodeCommandCreator objBarCodeInstance = CreateBarCodeInstance(iStationIndex,
                                                                                    tmpheight,
                                                                                    tmpwidth,
                                                                                    tmpalignment,
                                                                                    tmpTextPosition,
                                                                                    iRotate);
                        // Dpi, print area and text size are set only on a non-null creator.
                        if (objBarCodeInstance != null)
                        {
                            PrinterCommonProperties objProps = m_objProperties;

                            objBarCodeInstance.SetPrintDpiX(m_objCapStruct.GetPrintDpiX(iStationIndex));
                            objBarCodeInstance.SetPrintDpiY(m_objCapStruct.GetPrintDpiY(iStationIndex));

                            // For 90-degree output the printable X extent is the page height and Y
                            // is the line width.
                            if (bRotatePrintFlag)
                            {
                                // Example: with 576-dot paper, X becomes 2400 and Y 576.
                                objBarCodeInstance.SetPrintAreaX(m_objCapStruct.GetMaxPageHeight(iStationIndex));
                                objBarCodeInstance.SetPrintAreaY(objProps.GetStnLineWidth(iStationIndex));
                            }
                            else
                            {
                                objBarCodeInstance.SetPrintAreaX(objProps.GetStnLineWidth(iStationIndex));
                                objBarCodeInstance.SetPrintAreaY(m_objCapStruct.GetMaxPageHeight(iStationIndex));
                            }

                            if (textPosition != BarCodeTextPosition.None)
                            {
                                // Text area sized as in page mode: default character width times
                                // data length, one line high.
                                objBarCodeInstance.SetHRIFontSizeX(m_objCapStruct.GetDefaultCharWidth(iStationIndex) * data.Length);
                                objBarCodeInstance.SetHRIFontSizeY(objProps.GetStnLineHeight(iStationIndex));
                            }
                            else
                            {
                                objBarCodeInstance.SetHRIFontSizeX(0);
                                objBarCodeInstance.SetHRIFontSizeY(0);
                            }
                        }

                        // When bConnectBitmapSw is true the creator returns an image-joined
                        // command.
                        objCommand = objBarCodeInstance.CreateBarCodeCommand(tmpSymbology, byteCommand, bConnectBitmapSw);

                        // 画像を連結した場合は回転印刷しない
                        if (bConnectBitmapSw)
                        {
                            // The joined image already carries the rotation, so printing must not
                            // rotate again.
                            iRotate = 1;
                        }
                    }
                    catch (PrintBarCodeException eac)
                    {
                        // Barcode errors keep their extended code and become Illegal errors.
                        throw new PosControlException(eac.GetMessage(), ErrorCode.Illegal, eac.GetErrorCode(), eac);
                    }
                    catch (IllegalParameterException ilp)
                    {
                        // Parameter errors get error code -1 (UNDEFINED_ERROR_CODE).
                        throw new PosControlException(ilp.GetMessage(), UNDEFINED_ERROR_CODE, ilp);
                    }

                    // コマンドの送信
                    if (bRotatePrintFlag)
                    {
                        // 90度回転印刷時
                        PrintSidewayBarCode(iStationIndex, objCommand, iRotate);
                    }
                    else
                    {
                        // Statistics cover the printed area and count one barcode; default
                        // character sizes and current line spacing convert the size to character
                        // counts.
                        StatisticsPrintStruct objPrintStat = new StatisticsPrintStruct(iStationIndex);
                        // Character count is derived from barcode height and width against default
                        // character size and line spacing.
                        objPrintStat.SetCharPrintedCount(objCommand.GetHeight(),
                                                         objCommand.GetWidth(),
                                                         m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                                                         m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                                                         m_objPrinterSetting.GetLineSpacing());
                        // One barcode per call.
                        objPrintStat.SetBarCodePrintedCount(1);

                        // レシートのみコマンド送信前に統計レポート用データを格納
                        m_objPrintStruct = (StatisticsPrintStruct)objPrintStat.Clone();

                        // The clone in m_objPrintStruct is stored before sending, so the data is
                        // already in place when the send runs.
                        PrintNormalBarCode(iStationIndex, objCommand.GetCommand(), iRotate, bTransactionPrintFlag);

                        // Outside a transaction the statistics go to the helper right away;
                        // inside, they are held with the transaction.
                        if (bTransactionPrintFlag == false)
                        {
                            // 非取引印刷時のみ統計レポート用データのインクリメント
                            m_objServiceHelper.SetPrintData(objPrintStat);
                        }
                        else
                        {
                            // Transaction data counts are stored for that transaction.
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objPrintStat);
                        }
                    }
                    #endregion
                }
                else
                {
                    #region バーコードレシート
                    // Image path: same checks as printing except CheckInitialized, so images can
                    // be built before init completes.
                    int tmpStation = (int)station;
                    int tmpSymbology = (int)symbology;
                    int tmpAlignment = (int)alignment;
                    int tmpTextPosition = (int)textPosition;

                    // Only open, claim and enable are checked here.
                    CheckOpenClaimEnable();

                    // Same Journal, capability and page mode checks as the print path.
                    int iStationIndex = GetStationIndex(tmpStation);
                    if (station == PrinterStation.Journal)
                    {
                        throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
                    }

                    if (!GetCapBarCode(iStationIndex))
                    {
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }

                    // ページモード中で、かつ、印刷対象エリア外の場合はエラー
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        if (!CheckPageModePrintBarcode(iStationIndex))
                        {
                            throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                        }
                    }

                    // Same unit conversion as the print path.
                    int tmpheight = height;
                    int tmpwidth = width;
                    int tmpalignment = tmpAlignment;

                    CheckPrintBarCodeParameter(iStationIndex, data, tmpSymbology, tmpheight, tmpwidth, tmpalignment, tmpTextPosition);

                    int iMapMode = m_objProperties.GetMapMode();

                    //MapModeがドット以外ならドットに変換
                    if (iMapMode != (int)MapMode.Dots)
                    {
                        if (tmpheight > 0)
                        {
                            tmpheight = UnitConversion.ConvertMapToDot(height, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                        }
                        if (tmpwidth > 0)
                        {
                            tmpwidth = UnitConversion.ConvertMapToDot(width, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                        if (tmpalignment > 0)
                        {
                            tmpalignment = UnitConversion.ConvertMapToDot(tmpAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                    }

                    // バーコードデータの変換
                    byte[] byteCommand = null;
                    try
                    {
                        byteCommand = ConvertBarCodeData(data, tmpSymbology);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
                    }

                    // ページモードの印刷処理
                    if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        // In page mode this path also prints into the page buffer, without setting
                        // dpi, area or text size on the creator.
                        BaseBarCodeCommandCreator objPageModeBarcode = CreateBarCodeInstance(iStationIndex,
                                                                                             tmpheight,
                                                                                             tmpwidth,
                                                                                             0,
                                                                                             tmpTextPosition,
                                                                                             GetRotateModeFromPageModeDirection(iStationIndex));

                        // Returns here, so the image struct is not filled in page mode.
                        ExecutePageModePrintBarcode(iStationIndex, tmpSymbology, tmpalignment, byteCommand, objPageModeBarcode);

                        return;
                    }

                    // objCommand is only set when the creator succeeds; both catch blocks rethrow.
                    BarCodeCommandStruct objCommand = null;
                    // レシート作成時は回転印刷不可
                    int iRotate = 1;
                    // No joining and no rotation in the image path.
                    bool bConnectBitmapSw = false;
                    // バーコードの種類に合った文字列を作成する。
                    try
                    {
                        // The creator is used at once, without the dpi, area and text-size setup
                        // done on the print path.
                        objCommand = CreateBarCodeInstance(iStationIndex,
                                                           tmpheight,
                                                           tmpwidth,
                                                           tmpalignment,
                                                           tmpTextPosition,
                                                           iRotate).CreateBarCodeCommand(tmpSymbology, byteCommand, bConnectBitmapSw);
                    }
                    catch (PrintBarCodeException eac)
                    {
                        throw new PosControlException(eac.Message, ErrorCode.Illegal, eac.GetErrorCode(), eac);
                    }
                    catch (IllegalParameterException ilp)
                    {
                        throw new PosControlException(ilp.Message, UNDEFINED_ERROR_CODE, ilp);
                    }

                    // バーコード画像の作成
                    m_BarCodeImageStruct.SetAlignment(objCommand.GetAlignment());
                    m_BarCodeImageStruct.SetWidth(objCommand.GetWidth());
                    m_BarCodeImageStruct.SetHeight(objCommand.GetHeight());

                    // Transparent images get no quiet zone; otherwise the command's right margin
                    // is used.
                    if (!m_BarCodeImageStruct.GetTransparent())
                    {
                        // Uses the right margin only as the quiet zone width.
                        m_BarCodeImageStruct.SetQuietZone(objCommand.GetRightMargin());
                    }

                    // The image creator fills m_BarCodeImageStruct using the encoded data and
                    // symbology.
                    BarCodeQRImageCreator objBarCodeImageCreator = new BarCodeQRImageCreator();
                    objBarCodeImageCreator.SetBarCodeImageStruct(m_BarCodeImageStruct);
                    // Nothing is sent to the printer on this path.
                    objBarCodeImageCreator.CreateBarCodeImage(byteCommand, tmpSymbology);
                    #endregion
                }
            }
        }
        #endregion

        #region デバイスオブジェクトメソッド
        /// <summary>
        /// 画像出力用コマンド構造体の調整を行うメソッド
        /// </summary>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // 横向き印刷かどうか
            bool blsSideways = (iRotateMode == 257 || iRotateMode == 258);
            // 257 and 258 count as sideways rotation, 1 and 259 do not.
            int iCommand = objCommandStruct.GetCommandType();
            // 画像
            if ((iCommand & 0x20) == 32 && (iCommand & 0x100) != 0x100)
            {
                // Only types with bit 0x20 set and bit 0x100 clear are adjusted: 34 (0x22) is, 257
                // (0x101) and 802 (0x322) are not.
                int iDefaultMaxHeight = 512;
                // Non-sideways output on a non-zero port type turns on DMA adjustment and lowers
                // the height limit to 492.
                if (!blsSideways && m_iXmlPortType != 0)
                {
                    // DMA adjustment is enabled only on this path.
                    objDataStruct.SetAdjustingWithDMA(true);
                    // The limit is split by color count: 512 with one color stays 512, with two it
                    // becomes 256; 492 with two becomes 246.
                    iDefaultMaxHeight = 492;
                }

                // 色数に応じてコマンドの最大高さを設定
                objCommandStruct.SetMaxCommandHeight(iDefaultMaxHeight / objDataStruct.GetColor().Length);
            }
        }

        /// <summary>
        /// ダウンロード可能量の確認を行う
        /// </summary>
        /// <returns>
        /// 現在のダウンロードメモリに対して、イメージデータ量が超えた場合:  false
        ///                          超えていない場合 true
        /// </returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Header is 18 bytes plus one per extra color: 2 colors give 19.
            int iPatHeaderLen = 18;

            // One color adds nothing; each further color adds one header byte.
            if (iColor != 1)
            {
                // Example: 3 colors give 20 header bytes.
                iPatHeaderLen += (iColor - 1);
            }

            // Each row takes whole bytes, (width + 7) / 8: 100x100, 1 color gives 100 * 13 + 18 =
            // 1318, which fits in 1536; 576x100 needs 7218 and does not.
            if (iHeight * ((iWidth + 7) / 8)
                 * iColor + iPatHeaderLen > iDownloadFreeSize)
            {
                // false means the image does not fit in the download memory left.
                return false;
            }
            return true;
        }
        #endregion

        #region XMLファイルから読み込んだ用紙サイズによってカラム数を切り替えるメソッド
        /// <summary>
        /// XMLファイルから読み込んだ用紙サイズによってカラム数を切り替えるメソッド
        /// </summary>
        /// <param name="iPaperSize">用紙幅情報</param>
        protected virtual void SetRecColumunMode_FontProperty(int iPaperSize)
        {
            // Writes font A into slot 0 and font B into slot 1 of the capability struct for
            // station 0.
            int iStationIndex = 0;

            // Font A starts from a fresh struct.
            CharacterInformationStruct objFontA = new CharacterInformationStruct();
            // Font B is cloned before any setter runs, so it starts with no values from font A's
            // setters.
            CharacterInformationStruct objFontB = (CharacterInformationStruct)objFontA.Clone();


            // Paper sizes other than 80, 58 and 40 write no font info, and the existing slots
            // stay.
            if (iPaperSize == 80)
            {
                // 42カラムモードの時
                if (m_bColumunMode)
                {
                    // 42-column font A is 13x24 with 24x24 kanji, matching 42 characters on 552
                    // dots.
                    objFontA.SetFontType(0);
                    objFontA.SetWidth(13);
                    objFontA.SetHeight(24);
                    objFontA.SetUnit(0);  // フォントの文字サイズをドット番号で指定
                    objFontA.SetKanjiWidth(24);
                    objFontA.SetKanjiHeight(24);
                    objFontA.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
                    m_objCapStruct.SetFontInfo(objFontA, 0, iStationIndex);

                    objFontB.SetFontType(1);
                    objFontB.SetWidth(10);
                    objFontB.SetHeight(17);
                    objFontB.SetUnit(0);  // フォントの文字サイズをドット番号で指定
                    objFontB.SetKanjiWidth(20);
                    objFontB.SetKanjiHeight(24);
                    objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定

                    // 42-column font B is 10x17 with 20x24 kanji.
                    m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);
                }
                else
                {
                    // 48カラムの時
                    objFontA.SetFontType(0);
                    // 48-column 80 mm uses the base 12x24 font A and 9x17 font B.
                    objFontA.SetWidth(12);
                    objFontA.SetHeight(24);
                    objFontA.SetUnit(0);  // フォントの文字サイズをドット番号で指定
                    objFontA.SetKanjiWidth(24);
                    objFontA.SetKanjiHeight(24);
                    objFontA.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
                    m_objCapStruct.SetFontInfo(objFontA, 0, iStationIndex);

                    objFontB.SetFontType(1);
                    objFontB.SetWidth(9);
                    objFontB.SetHeight(17);
                    objFontB.SetUnit(0);  // フォントの文字サイズをドット番号で指定
                    objFontB.SetKanjiWidth(20);
                    objFontB.SetKanjiHeight(24);
                    objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定
                    m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);
                }
            }
            else if (iPaperSize == 58)
            {
                // 58mm幅の時
                objFontA.SetFontType(0);
                objFontA.SetWidth(12);
                objFontA.SetHeight(24);
                objFontA.SetUnit(0);  // フォントの文字サイズをドット番号で指定
                objFontA.SetKanjiWidth(24);
                objFontA.SetKanjiHeight(24);
                objFontA.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定

                // 58 mm uses the same sizes as 48-column 80 mm.
                m_objCapStruct.SetFontInfo(objFontA, 0, iStationIndex);

                objFontB.SetFontType(1);
                objFontB.SetWidth(9);
                objFontB.SetHeight(17);
                objFontB.SetUnit(0);  // フォントの文字サイズをドット番号で指定

                objFontB.SetKanjiWidth(20);
                objFontB.SetKanjiHeight(24);
                objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定

                m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);
            }
            else if (iPaperSize == 40)
            {
                // 40mm幅の時
                objFontA.SetFontType(0);
                // 40 mm uses those same sizes.
                objFontA.SetWidth(12);
                objFontA.SetHeight(24);
                objFontA.SetUnit(0);  // フォントの文字サイズをドット番号で指定

                objFontA.SetKanjiWidth(24);
                objFontA.SetKanjiHeight(24);
                objFontA.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定

                m_objCapStruct.SetFontInfo(objFontA, 0, iStationIndex);

                objFontB.SetFontType(1);
                objFontB.SetWidth(9);
                objFontB.SetHeight(17);
                objFontB.SetUnit(0);  // フォントの文字サイズをドット番号で指定

                objFontB.SetKanjiWidth(20);
                objFontB.SetKanjiHeight(24);
                objFontB.SetKanjiUnit(0);  // 漢字の文字サイズをドット番号で指定

                m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);
            }
        }

        /// <summary>
        /// Does nothing here; a subclass can override it to react to a new line width.
        /// </summary>
        protected virtual void UpdatePropertiesByLineWidth(int iNewLineWidth, int iStationIndex)
        {
            // 対象外
        }
        #endregion

        #region 独自メソッド
        /// <summary>
        /// 各値が領域単位に適合しているかの確認を行うメソッド。
        /// </summary>
        /// <param name="objStruct">レイアウト情報</param>
        /// <returns>適合している: true
        /// 適合していない: false</returns>
        protected virtual bool IsValidPaperLayout(PaperLayoutStruct objStruct)
        {
            // A null layout is invalid.
            if (objStruct == null)
            {
                return false;
            }
            // Only types 48 and 51 pass; 49, 50 and others fail even though AnalyzeLayoutData can
            // produce 49 and 50.
            switch (objStruct.GetPaperType())
            {
                // Type 48 has no range checks.
                case 48:
                    break;
                // Type 51 checks only Sa; other fields are not limited here.
                case 51:
                    // Saの範囲を検査する(254～2540)
                    if (objStruct.GetLabelSa() != 0)
                    {
                        // Sa 0 is accepted; a non-zero Sa must be 254..2540 in the 0.1 mm units
                        // ExecuteSetPaperLayout produces: 100 fails, 300 passes.
                        if (objStruct.GetLabelSa() < 254 ||
                            objStruct.GetLabelSa() > 2540)
                        {
                            return false;
                        }
                    }
                    break;
                // Any other type fails.
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// マークフィードのキャパシティを更新する。
        /// </summary>
        protected virtual void UpdateCapRecMarkFeed()
        {
            // With no stored layout, type 48 is assumed, giving no mark feed.
            int iMarkType = 48;
            // A null layout comes from a failed analysis or no query yet.
            if (m_objLayoutSetting != null)
            {
                iMarkType = m_objLayoutSetting.GetPaperType();
            }
            // 48, 49 and 50 give 0; 51 gives 2; other values leave the capability unchanged.
            switch (iMarkType)
            {
                case 48:
                case 49:
                case 50:
                    m_objProperties.SetCapRecMarkFeed(0);
                    break;
                // 2 is the same value UpdateProperties sets when function bit 512 is on.
                case 51:
                    m_objProperties.SetCapRecMarkFeed(2);
                    break;
            }
        }

        /// <summary>
        /// レイアウト認識コマンドの応答データをチェックする。
        /// </summary>
        /// <returns>適合している: true
        /// 適合していない: false</returns>
        protected virtual bool CheckLayoutResponse(byte[] abyData)
        {
            // At least six bytes are needed for bytes 0 to 5.
            if (abyData == null || abyData.Length < 6)
            {
                return false;
            }
            // Bytes 0 and 1 must match fixed values.
            if (abyData[0] != 55)
            {
                return false;
            }
            if (abyData[1] != 75)
            {
                return false;
            }
            // Bytes 2 and 3 must form one of two pairs; AnalyzeLayoutData reads the first pair as
            // the dot reply.
            if ((abyData[2] == 56
                && abyData[3] == 48)
             || (abyData[2] == 54
                && abyData[3] == 52))
            {
                // Byte 4 is 31, the same 0x1F separator AnalyzeLayoutData splits the fields on.
                if (abyData[4] == 31)
                {
                    // Byte 5 is the first data byte and is limited to 48..51.
                    if (abyData[5] >= 48
                     && abyData[5] <= 51)
                    {
                        return true;
                    }
                }
            }
            // Anything else is not a layout reply, so NotifyPrinterResponse passes it to the base.
            return false;
        }

        /// <summary>
        /// レイアウト計測応答情報を解析し、レイアウト文字列を生成する
        /// </summary>
        /// <param name="baLayoutCheckCommand">レイアウト計測応答データ</param>
        /// <param name="bDot">true:Dotコマンド応答可</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected virtual string AnalyzeLayoutData(byte[] baLayoutCheckCommand, bool bDot)
        {
            // Turns a layout reply into a comma list of type and six lengths and stores it in
            // m_objLayoutSetting; every failure clears the stored layout and returns an empty
            // string.
            bDot = false;
            // Empty result means no valid layout.
            string stsResult = "";

            // データがないもしくは応答が不正な場合
            if (baLayoutCheckCommand == null || !CheckLayoutResponse(baLayoutCheckCommand))
            {
                // レイアウト情報を保存する領域をクリア
                m_objLayoutSetting = null;
                // An invalid reply leaves no layout stored, so UpdateCapRecMarkFeed then reports
                // no mark feed.
                return stsResult;
            }

            // ドット応答で返ってきているか確認
            if ((baLayoutCheckCommand[2] == 56 &&
                            baLayoutCheckCommand[3] == 48))
            {
                bDot = true;
            }
            else
            {
                bDot = false;
            }

            // Any parse or index error below clears the layout and returns an empty string.
            try
            {
                // 用紙情報末尾からデータ長分切り出し
                string strData = new string(Encoding.GetEncoding("UTF-8").GetString(baLayoutCheckCommand).ToCharArray(),
                                            5, baLayoutCheckCommand.Length - 6);
                // 要素分解
                String[] strRawData = strData.Split(new char[] { '\u001F' });
                // One int per field; fields missing from the reply stay absent, so fewer than
                // seven fields make the Label setters below throw, and the catch returns empty.
                int[] iData = new int[strRawData.Length];
                // Lengths are converted into the current map mode.
                int iMapMode = m_objProperties.GetMapMode();
                // Y dpi is used for all length conversions.
                int iDefaultDpi = m_objCapStruct.GetPrintDpiY(0);

                // Field 0 is the paper kind; fields 1 onward are lengths.
                for (int iIndex = 0; iIndex < strRawData.Length; iIndex++)
                {
                    int iValue = 0;
                    // An empty field counts as 0.
                    if (strRawData[iIndex].Length == 0)
                    {
                        iData[iIndex] = 0;
                    }
                    else
                    {
                        // A non-numeric field throws and is caught below.
                        iValue = Int32.Parse(strRawData[iIndex]);

                        // INDEX(0)は用紙種類のため変更無し
                        // INDEX(1～)は用紙の長さのため、単位を変換する
                        if (iIndex > 0)
                        {
                            //METRIC
                            if (iMapMode == (int)MapMode.Metric)
                            {
                                // In Metric mode each value is multiplied by 10: 300 becomes 3000.
                                iValue = iValue * 10;
                            }
                            else
                            {
                                // Other modes go through dots: value * 10 in Metric, then to dots,
                                // then to the current map mode.
                                int dotsLength = UnitConversion.ConvertMapToDot(iValue * 10, (int)MapMode.Metric, iDefaultDpi);
                                // Rounding in these two conversions can move the value by one
                                // unit.
                                iValue = UnitConversion.ConvertDotToMap(dotsLength, iMapMode, iDefaultDpi);
                            }
                        }
                        iData[iIndex] = iValue;
                    }
                }
                // 読み取った情報をプロパティへ変換
                m_objLayoutSetting = new PaperLayoutStruct();
                // Paper kind 0..3 maps to 48..51; any other kind clears the layout.
                int iBarCodePaperType = 0;
                // Example: field 0 = 3 gives type 51.
                switch (iData[0])
                {
                    case 0:
                        iBarCodePaperType = 48;
                        break;
                    case 1:
                        iBarCodePaperType = 49;
                        break;
                    case 2:
                        iBarCodePaperType = 50;
                        break;
                    case 3:
                        iBarCodePaperType = 51;
                        break;
                    // An unknown kind returns an empty result and clears the layout.
                    default:
                        m_objLayoutSetting = null;
                        return stsResult;
                }
                // Type, six lengths and the current line width are stored together for later
                // setting or mark feed use.
                m_objLayoutSetting.SetPaperType(iBarCodePaperType);
                m_objLayoutSetting.SetLabelSa(iData[1]);
                m_objLayoutSetting.SetLabelSb(iData[2]);
                m_objLayoutSetting.SetLabelSc(iData[3]);
                m_objLayoutSetting.SetLabelSd(iData[4]);
                m_objLayoutSetting.SetLabelSe(iData[5]);
                m_objLayoutSetting.SetLabelSf(iData[6]);
                // Line width comes from station 0 at the time of the query.
                m_objLayoutSetting.SetLineWidth(m_objProperties.GetStnLineWidth(0));

                // 返信としてのストリングを作成
                StringBuilder sb = new StringBuilder();
                // The list starts with the mapped type (48..51), not the raw kind.
                sb.Append(iBarCodePaperType);
                // Example: type 51 and lengths 3000, 0, 0, 0, 0, 0 give "51,3000,0,0,0,0,0".
                for (int iCount = 1; iCount < iData.Length; iCount++)
                {
                    sb.Append(",");
                    sb.Append(iData[iCount]);
                }
                stsResult = sb.ToString();

            }
            catch (Exception)
            {
                // レイアウト情報を保存する領域をクリア
                m_objLayoutSetting = null;
                // Any exception returns empty and clears the layout.
                return "";
            }
            return stsResult;
        }

        /// <summary>
        /// レイアウト計測コマンドを返す
        /// </summary>
        /// <param name="bDot">true:Dotコマンドを使用</param>
        /// <returns></returns>
        protected virtual byte[] GetLayoutCheckCommand(bool bDot)
        {
            // Builds the fixed layout query; only the last byte differs.
            ByteArray command = new ByteArray();
            // Six fixed bytes, then a selector byte.
            command.Append(new byte[] { 28, 40, 76, 2, 0, 34 });
            // bDot true adds 80, false adds 64; ExecuteGetPaperLayout always passes false.
            if (bDot)
            {
                // ドット計測
                command.Append(80);
            }
            else
            {
                // 従来レスポンス
                command.Append(64);
            }
            // Always seven bytes.
            return command.GetBytes();
        }

        /// <summary>
        /// レイアウト情報設定コマンドを受け、設定用データを返却する。
        /// </summary>
        /// <param name="objStruct">設定するレイアウト情報</param>
        /// <returns>設定用コマンドデータ</returns>
        protected virtual byte[] GetLayoutSettingCommand(PaperLayoutStruct objStruct)
        {
            // A null layout gives an empty command.
            if (objStruct == null)
            {
                return new byte[0];
            }
            // レイアウト情報設定コマンド
            ByteArray layoutSetting = new ByteArray();
            // Header whose pL byte is patched below from the data length.
            layoutSetting.Append(new byte[] {
                    28,     //FS
                    40,     //(
                    76,     //L
                    0,      //pL
                    0,      //pH
                    33      //fn
                    });
            //Layoutデータ
            ByteArray layoutData = new ByteArray();
            // Paper type goes first.
            layoutData.Append((char)objStruct.GetPaperType());

            // Each length is followed by ';', including the last.
            char next = ';';
            layoutData.Append(Encoding.Default.GetBytes(objStruct.GetLabelSa().ToString()));
            layoutData.Append(next);
            layoutData.Append(Encoding.Default.GetBytes(objStruct.GetLabelSb().ToString()));
            layoutData.Append(next);
            layoutData.Append(Encoding.Default.GetBytes(objStruct.GetLabelSc().ToString()));
            layoutData.Append(next);
            layoutData.Append(Encoding.Default.GetBytes(objStruct.GetLabelSd().ToString()));
            layoutData.Append(next);
            layoutData.Append(Encoding.Default.GetBytes(objStruct.GetLabelSe().ToString()));
            layoutData.Append(next);
            layoutData.Append(Encoding.Default.GetBytes(objStruct.GetLabelSf().ToString()));
            layoutData.Append(next);

            // pL is the data length plus one; pH stays 0, so the length must fit in one byte.
            layoutSetting.SetAt(3, (byte)(layoutData.Length() + 1));      //pL
            // Data follows the header.
            layoutSetting.Append(layoutData.GetBytes());

            // 用紙幅情報のコマンド生成と、その設定。
            ByteArray paperSetting = new ByteArray();
            // 用紙幅設定コマンド
            paperSetting.Append(new byte[]{
                    29,     //GS
                    87,     //W
                    0,      //nL
                    0,      //nH
                                        });
            // 用紙幅に設定する値。
            paperSetting.SetAt(2, (byte)(objStruct.GetLineWidth() % 256));
            // Line width in two bytes, low then high: 576 gives 64 and 2.
            paperSetting.SetAt(3, (byte)(objStruct.GetLineWidth() / 256));

            // The width command follows the layout command in the same array.
            layoutSetting.Append(paperSetting.GetBytes());
            return layoutSetting.GetBytes();
        }

        /// <summary>
        /// ロール紙情報の認識命令を実行する
        /// </summary>
        /// <param name="objParam">入出力データ</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual void ExecuteGetPaperLayout(Object objParam)
        {
            // Parameter must be a one-element string array that receives the result.
            if (!(objParam is string[]))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // Any other length is refused with 1004.
            if (((string[])objParam).Length != 1)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // Async mode is refused because this method waits for a reply.
            if (m_objProperties.GetAsyncMode())
            {
                throw new PosControlException("Under asynchronous output.", ErrorCode.Illegal, 1005);
            }

            // A local lock object: no other code can pulse it, so each wait below simply times out
            // after 50 ms.
            Object objThisLock = new Object();

            // Cleared before sending, so only a reply that arrives after this point ends the loop.
            m_abyPaperLayoutCheckResponse = null;
            // レイアウト計測コマンドを取得
            byte[] abyLayoutCheck = null;
            // Always the conventional reply form.
            abyLayoutCheck = GetLayoutCheckCommand(false);

            // プリンタ状態の確認
            try
            {
                // If offline command execution is supported, the state check uses -1 instead of 0.
                if (!m_bOfflineCommandExecute)
                {
                    m_objConfirmState.ConfirmCondition(0);
                }
                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (IllegalParameterException ilp)
            {
                // State-check parameter errors get error code -1.
                throw new PosControlException(ilp.GetMessage(), UNDEFINED_ERROR_CODE, 0, ilp);
            }
            catch (PrinterStateException pse)
            {
                // Printer state errors are turned into UPOS errors.
                throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
            }

            //レイアウト計測コマンド送信
            SendOutputCommand(abyLayoutCheck, 1, true, true);

            // Polls until NotifyPrinterResponse stores a layout reply or the state check throws.
            lock (objThisLock)
            {
                // レシートのステータスが異常になるか応答を取得するまで以下のループ
                while (m_abyPaperLayoutCheckResponse == null)
                {
                    // Each pass re-checks printer state so a fault ends the wait.
                    try
                    {
                        if (!m_bOfflineCommandExecute)
                        {
                            m_objConfirmState.ConfirmCondition(0);
                        }
                        else
                        {
                            m_objConfirmState.ConfirmCondition(-1);
                        }
                    }
                    catch (PrinterStateException pse)
                    {
                        // Error 2004 is ignored and waiting continues; any other state error ends
                        // the wait.
                        if (pse.GetErrorCode() != 2004)
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
                        }
                    }
                    catch (IllegalParameterException ilp)
                    {
                        throw new PosControlException(ilp.GetMessage(), UNDEFINED_ERROR_CODE, 0, ilp);
                    }
                    // 応答するまで待つ
                    try
                    {
                        // Waits 50 ms, then the loop tests the field again; the reply is then
                        // analysed into objParam[0] and the mark feed capability updated.
                        Monitor.Wait(objThisLock, TimeSpan.FromMilliseconds(50d));
                    }
                    catch (ThreadInterruptedException)
                    {
                        // 何も処理せず、続行する
                    }
                }
            }

            // 応答データから用紙設定を取得
            ((string[])objParam)[0] = AnalyzeLayoutData(m_abyPaperLayoutCheckResponse, false);

            // マークフィードのキャパシティを更新
            UpdateCapRecMarkFeed();
        }

        /// <summary>
        /// レイアウト情報設定命令を実行する
        /// </summary>
        /// <param name="objParam">入出力データ</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected virtual void ExecuteSetPaperLayout(Object objParam)
        {
            // Parameter must be a comma list of seven integers: type and Sa..Sf.
            if (!(objParam is string))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // Split on commas; spaces are kept and then fail int.Parse.
            string[] strParam = ((string)objParam).Split(new char[] { ',' });

            // Eight slots; the eighth stays 0 and is converted too, but not used.
            int[] iParam = new int[8];
            // Exactly seven fields are required.
            if (strParam.Length != 7)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // Any non-numeric field is refused with 1004.
            try
            {
                for (int iCount = 0; iCount < strParam.Length; iCount++)
                {
                    iParam[iCount] = Int32.Parse(strParam[iCount]);
                }
            }
            catch (Exception)
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // プロパティの設定単位を取得
            int iMapMode = m_objProperties.GetMapMode();
            // Station 0 is used for dpi and line width.
            int iStationIndex = 0;

            // SA～SFを0.1mm単位に合わせる
            PaperLayoutStruct objInput = new PaperLayoutStruct();
            // Lengths are brought to 0.1 mm; Metric values are 0.01 mm.
            if (iMapMode == (int)MapMode.Metric)
            {
                // 0.01mm単位→0.1mm単位
                for (int count = 1; count < iParam.Length; count++)
                {
                    // Positive values round up: 2541 gives 255, 2540 gives 254; values below 1
                    // round away from zero: -15 gives -2, 0 stays 0.
                    iParam[count] = (iParam[count] < 1) ? (iParam[count] - 9) / 10 : (iParam[count] + 9) / 10;
                }
            }
            else
            {
                // それ以外→ドット経由で0.1mm単位
                for (int count = 1; count < iParam.Length; count++)
                {
                    // Non-metric values go to dots, then to Metric, then to 0.1 mm.
                    iParam[count] = UnitConversion.ConvertMapToDot(iParam[count],
                                                                   iMapMode,
                                                                   m_objCapStruct.GetPrintDpiY(iStationIndex));
                    iParam[count] = UnitConversion.ConvertDotToMap(iParam[count],
                                                                   (int)MapMode.Metric,
                                                                   m_objCapStruct.GetPrintDpiY(iStationIndex));
                    // Rounds up to 0.1 mm.
                    iParam[count] = (iParam[count] + 9) / 10;
                }
            }
            // Type is not converted.
            objInput.SetPaperType(iParam[0]);
            objInput.SetLabelSa(iParam[1]);
            objInput.SetLabelSb(iParam[2]);
            objInput.SetLabelSc(iParam[3]);
            objInput.SetLabelSd(iParam[4]);
            objInput.SetLabelSe(iParam[5]);
            objInput.SetLabelSf(iParam[6]);

            // 入力データの値適切値の確認
            if (!IsValidPaperLayout(objInput))
            {
                throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // Pageモード中はエラー
            if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
            {
                throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
            }

            // Current line width is taken at setting time and sent with the layout.
            objInput.SetLineWidth(m_objProperties.GetStnLineWidth(iStationIndex));
            // レイアウト情報設定コマンドを取得
            byte[] abyLayoutCheck = null;
            // Built before the state check, but sent only after it passes.
            abyLayoutCheck = GetLayoutSettingCommand(objInput);

            // プリンタ状態の確認
            try
            {
                // Same offline-dependent state check as the layout query.
                if (!m_bOfflineCommandExecute)
                {
                    m_objConfirmState.ConfirmCondition(0);
                }
                else
                {
                    m_objConfirmState.ConfirmCondition(-1);
                }
            }
            catch (IllegalParameterException ilp)
            {
                throw new PosControlException(ilp.GetMessage(), UNDEFINED_ERROR_CODE, 0, ilp);
            }
            catch (PrinterStateException pse)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
            }
            //設定は応答が帰ってこないため、送信完了と判断
            SendOutputCommand(abyLayoutCheck, 1, true, true);
            // Stored only after sending, so a state error leaves the earlier layout in place.
            m_objLayoutSetting = (PaperLayoutStruct)objInput.Clone();

            // マークフィードのキャパシティを更新
            UpdateCapRecMarkFeed();
        }
        #endregion
        #region DirectIO
        /// <summary>
        /// デバイス固有直接IO命令
        /// </summary>
        /// <seealso cref="CommonPrinterService.DirectIO"/>
        protected override void DirectIO(
                                         int command,
                                         ref int data,
                                         ref object obj)
        {
            // Same instance lock as PrintBarCode and MarkFeed.
            lock (this)
            {
                // Open, claim and enable are checked for every command, including the ones passed
                // to the base.
                CheckOpenClaimEnable();
                switch (command)
                {
                    // 1200 plays a melody using data and obj.
                    case 1200:
                        SoundMeldy(data, obj);
                        break;
                    default:
                        // Every other command goes to the base class.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }
        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// マークフィードに必要なコマンドを返すメソッド。
        /// </summary>
        /// <param name="iType">機能</param>
        /// <returns>印刷コマンド</returns>
        protected virtual byte[] GetMarkFeedCommand(int iType)
        {
            // Command comes from the command setter for station 0, built from the mark feed prefix
            // set in InitializeRecUsingCommand.
            int iStationIndex = 0;
            return m_aobjCommandSetter[iStationIndex].GetCommandMarkFeed(iType);
        }

        /// <summary>
        /// 応答データを要求するコマンドを返すメソッド。
        /// </summary>
        /// <returns>応答データを要求するコマンド</returns>
        protected virtual byte[] GetPositionResponseCommand()
        {
            // Builds the fixed position query command as a new array on each call.
            ByteArray abyCommand = new ByteArray();
            abyCommand.Append("\u001C(L\u0002\u000000");
            return (abyCommand.GetBytes());
        }

        /// <summary>
        /// オンライン位置チェックメソッド。
        /// </summary>
        /// <param name="iType">位置補正タイプ</param>
        protected virtual void CheckLabelPosition(int iType)
        {
            // カッター位置への送りはチェックしない
            if (iType == 2)
            {
                // Type 2 (cutter position) is not checked.
                return;
            }

            // Async output or an open transaction also skip the check, because this method waits
            // for a reply.
            if (AsyncMode ||
                (m_aobjTransactionPrint[0] != null))
            {
                return;
            }

            // Cleared before sending so only a new reply ends the wait.
            m_abyPositionResponse = null;
            // Local lock: nothing pulses it, so each wait just times out.
            Object objThisLock = new Object();

            // Query built before the state check.
            byte[] abyLabelPositionCommand = GetPositionResponseCommand();

            // Always state-check mode 0, regardless of offline support.
            try
            {
                m_objConfirmState.ConfirmCondition(0);
            }
            catch (IllegalParameterException ilp)
            {
                throw new PosControlException(ilp.GetMessage(), UNDEFINED_ERROR_CODE, 0, ilp);
            }
            catch (PrinterStateException pse)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
            }

            // Sent before polling.
            SendOutputCommand(abyLabelPositionCommand, 1, true, true);

            // 応答データを取得するまで以下のループ
            lock (objThisLock)
            {
                // Polls until NotifyPrinterResponse stores a position reply.
                while (m_abyPositionResponse == null)
                {
                    // レシートのステータスが異常になるか応答を取得するまで
                    try
                    {
                        // Re-checks state on each pass.
                        m_objConfirmState.ConfirmCondition(0);
                    }
                    catch (PrinterStateException pse)
                    {
                        // Error 2004 is ignored; others end the wait.
                        if (pse.GetErrorCode() != 2004)
                        {
                            throw m_objUPOSExceptionCreator.CreatePosControlException(pse, false);
                        }
                    }
                    catch (IllegalParameterException ilp)
                    {
                        throw new PosControlException(ilp.GetMessage(), UNDEFINED_ERROR_CODE, 0, ilp);
                    }

                    // 応答するまで待つ
                    try
                    {
                        // 500000 ticks of 100 ns each is 50 ms.
                        Monitor.Wait(objThisLock, new TimeSpan(500000));
                    }
                    catch (ThreadInterruptedException)
                    {
                        // 何も処理せず、続行する
                    }
                }
            }
            // 位置取得応答の確認
            bool isValid = false;
            // Each type checks one status bit, which must be clear.
            switch (iType)
            {
                // Type 1 checks bit 0 of byte 2.
                case 1:
                    if ((m_abyPositionResponse[2] & 0x01) == 0)
                    {
                        isValid = true;
                    }
                    break;
                // Type 4 checks bit 0 of byte 3.
                case 4:
                    if ((m_abyPositionResponse[3] & 0x01) == 0)
                    {
                        isValid = true;
                    }
                    break;
                // Type 8 checks bit 1 of byte 3.
                case 8:
                    if ((m_abyPositionResponse[3] & 0x02) == 0)
                    {
                        isValid = true;
                    }
                    break;
                // Any other type counts as invalid and is refused below.
                default:
                    isValid = false;
                    break;
            }

            // 応答データ領域をクリアする。
            m_abyPositionResponse = null;

            // The reply is cleared first, so a failed check still leaves no stale data.
            if (!isValid)
            {
                // ラベル位置異常。
                throw new PosControlException("The position of the label form illegal.", ErrorCode.Illegal, 1005);
            }
        }

        /// <summary>
        /// ラベル・ブラックマークの位置決めを行うメソッド。
        /// </summary>
        /// <param name="type">位置補正タイプ</param>
        /// <exception cref="PosControlException"> このメソッドが試みた操作を実行できないとき</exception>
        /// <seealso cref="Microsoft.PointOfService.PosPrinter.MarkFeed"/>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            // Serializes mark feed with barcode printing and DirectIO.
            lock (this)
            {
                int tmpType = (int)type;
                // The base call runs first, before the function bits are tested.
                base.MarkFeed(type);

                // Bits 256 and 512 (768) enable mark feed.
                int iSwitch = m_objPrinterInit.GetOtherFunction();

                // Both bits clear means mark feed is unsupported.
                if ((iSwitch & 768) == 0)
                {
                    // マークフィード機能が無効な場合はエラー
                    throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
                }

                // Station 0 only.
                int iStationIndex = 0;

                //位置補正実施の確認
                CheckLabelPosition(tmpType);

                //印字データを作成する。
                byte[] byteMarkFeed = GetMarkFeedCommand(tmpType);
                //プリンタの設定値を、対象のSTATIONProperty にセットする。
                BasePrinterSetting objPSTmp = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
                // Two settings: the current one buffered, a clone unbuffered.
                BasePrinterSetting objPSTmp1 = (BasePrinterSetting)objPSTmp.Clone();
                // Marks the current setting buffered and the clone unbuffered; both go with the
                // command.
                objPSTmp.SetBuffer(true);
                objPSTmp1.SetBuffer(false);

                // Without a transaction the command is sent now, otherwise it is queued.
                if (m_aobjTransactionPrint[iStationIndex] == null)
                {
                    // Sent with async mode as set.
                    OutputDataStruct objOutputData = new OutputDataStruct();
                    objOutputData.SetDataInformation(byteMarkFeed, objPSTmp, objPSTmp1, true);
                    SendOutputData(objOutputData, AsyncMode, true, true);
                }
                else
                {
                    // Queued in the transaction with both settings.
                    AddTransactionData(iStationIndex, byteMarkFeed, objPSTmp, objPSTmp1);
                }
            }
        }

        /// <summary>
        /// 位置補正応答データかどうかをチェックする。
        /// </summary>
        /// <param name="abyData">応答データ</param>
        [SuppressMessage("Microsoft.Design", "CA1811:AvoidUncalledPrivateCode")]
        protected virtual bool CheckPositionResponse(byte[] abyData)
        {
            // Position replies are exactly five bytes; layout replies need at least six, so a
            // reply never matches both checks.
            if (abyData.Length != 5)
            {
                return false;
            }
            // Byte 0 is not checked; byte 1 must be 56.
            if (abyData[1] != 56)
            {
                return false;
            }
            // Byte 2 must be 64..71.
            if (abyData[2] < 64
                || abyData[2] > 71)
            {
                return false;
            }
            // Byte 3 must be 64..67.
            if (abyData[3] < 64
                || abyData[3] > 67)
            {
                return false;
            }
            // Byte 4 must be 0.
            if (abyData[4] != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// PrinterInitializeクラスの初期化終了の通知メソッド。
        /// </summary>
        /// <param name="event_Renamed">プリンタの状態が通知される</param>
        public override void NotifyInitComplete(PrinterInitializeEvent event_Renamed)
        {
            // Outside compatible mode a pending enable is completed and init is marked done.
            if (m_bCompatibleMode == false)
            {
                // A pending enable is done now and then cleared.
                if (m_bDuringDeviceEnabled)
                {
                    EnableDevice();
                    m_bDuringDeviceEnabled = false;
                }

                // Lets PrintBarCode pass CheckInitialized.
                m_bInitialized = true;
            }
            // リセット回数がクレーム時と異なる場合
            if (m_bXmlSupportStats && event_Renamed.GetResetCount() != m_iClaimResetCounter)
            {
                // 初期化通知を行い、そのうえで、統計データ更新処理
                m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());
                // Statistics are saved after the new reset count is reported.
                m_objServiceHelper.SaveStatisticsData(false);

                // 統計データ格納用クラスのシリアル番号が設定機と異なる場合
                string strSerialNo = m_objPrinterInit.GetSerialNo();
                // The device serial decides whether statistics belong to this device.
                if (strSerialNo != null && strSerialNo.Length > 0)
                {
                    // Both serials must be non-empty to compare.
                    string strStatSerialNo = m_objServiceHelper.GetDeviceSerialNumber();
                    if (strStatSerialNo != null && strStatSerialNo.Length > 0)
                    {
                        // 一致しなければ新規インスタンス登録
                        if (!strStatSerialNo.Equals(strSerialNo))
                        {
                            // A different serial replaces the statistics instance for this device.
                            m_objServiceHelper.DeleteStatisticsInstance();
                            m_objServiceHelper.CreateDataStruct(
                                m_strXmlStatisticsClass,
                                m_strXmlStatisticsClassAssem,
                                strSerialNo,
                                m_objPrinterInit.GetFirmVersion(),
                                m_objPortInitStruct.GetPortType(),
                                m_strPhysicalDeviceName);
                            m_objServiceHelper.CreateStatisticsInstance(m_objPort);
                        }
                    }
                }
            }

            // A higher reset count refreshes the device setting and resets Unicode modes.
            if (event_Renamed.GetResetCount() > m_iResetCounter)
            {
                // プリンタ設定クラスのアップデートメソッドをコール。
                if (m_objDeviceSetting != null)
                {
                    // プロパティとの整合性を保つ
                    m_objDeviceSetting.UpdateProperties(null);
                    // Resets international char to 0 and kanji mode to -1 so commands after
                    // reconnect start from known values.
                    if (m_objPrinterSetting != null)
                    {
                        // 再接続後にコマンド出力が失敗することを防ぐ
                        m_objPrinterSetting.SetInternationalCharForUnicode(0);   // 国別文字コード設定
                        m_objPrinterSetting.SetKanjiModeForUnicode(-1);    // 漢字モード選択
                    }
                }
            }
            else
            {
                // 念のため同様に国別文字コード設定・漢字モード設定をつねに行う
                if (m_objDeviceSetting != null && m_objPrinterSetting != null)
                {
                    // Same reset without the device setting refresh.
                    m_objPrinterSetting.SetInternationalCharForUnicode(0);   // 国別文字コード設定
                    m_objPrinterSetting.SetKanjiModeForUnicode(-1);    // 漢字モード選択
                }
            }

            // プリンタステート操作関連のキャパシティ取得
            PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
            // Offline command support is read from the device and used by later state checks.
            m_bOfflineCommandExecute = objCapStruct.GetOfflineCommandExecuteFunction();
            // The helper gets the same flag.
            m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

            // ステータス操作用クラスの初期化終了通知
            m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
        }

        /// <summary>
        /// 応答を受信したとき、データをチェックし必要に応じて通知を行う。(位置補正等応答の有無チェック)
        /// </summary>
        /// <param name="event_Renamed">応答データの詳細情報</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void NotifyPrinterResponse(PrinterResponseEvent event_Renamed)
        {
            // Null events or a disabled device are ignored.
            if (event_Renamed == null || !base.DeviceEnabled)
            {
                return;
            }
            // Only type 64 replies are checked for position or layout data.
            if (event_Renamed.GetResponseType() == 64)
            {
                // The checks below read this array directly.
                byte[] abyResBuffer = event_Renamed.GetResponseByteArray();

                // 位置補正等応答
                if (CheckPositionResponse(abyResBuffer))
                {
                    // Copied into a new array; this is the field CheckLabelPosition polls.
                    m_abyPositionResponse = new byte[abyResBuffer.Length];
                    // 応答データをメンバー変数にコピー。
                    Array.Copy(abyResBuffer, 0, m_abyPositionResponse, 0, abyResBuffer.Length);
                }
                else if (CheckLayoutResponse(abyResBuffer))
                {
                    // Copied into the field ExecuteGetPaperLayout polls.
                    m_abyPaperLayoutCheckResponse = new byte[abyResBuffer.Length];

                    // 応答データをメンバー変数にコピー。
                    Array.Copy(abyResBuffer, 0, m_abyPaperLayoutCheckResponse, 0, abyResBuffer.Length);
                }
                else
                {
                    // Other type-64 replies go to the base.
                    base.NotifyPrinterResponse(event_Renamed);
                }
            }
            else
            {
                // Other types go to the base.
                base.NotifyPrinterResponse(event_Renamed);
            }
        }

        /// <summary>
        /// 文字列を byte[]に変換。
        /// </summary>
        /// <returns>対応する文字コードで変換した値</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
        {
            // 現在の文字コードを参照し、変換方法を指定する。
            if (CharacterSet != 936)
            {
                // Only code page 936 is handled here; all others use the base.
                return base.ConvertStringToBytes(strData, iBinaryConversion);
            }
            // Set by every branch below.
            byte[] byteConvertedData = null;
            // Binary conversion 1 and 2 use the base even for 936.
            switch (iBinaryConversion)
            {
                // Both go to the base.
                case 1:
                case 2:
                    byteConvertedData = base.ConvertStringToBytes(strData, iBinaryConversion);
                    break;
                // Every other mode converts to UTF-8.
                default:
                    // 文字列データをUTF-8形式に変換する
                    Encoding objUTF8 = Encoding.GetEncoding(65001);

                    try
                    {
                        // 65001 is UTF-8.
                        byteConvertedData = objUTF8.GetBytes(strData);
                    }
                    catch (Exception)
                    {
                        // If UTF-8 throws, the system default encoding is used.
                        byteConvertedData = Encoding.Default.GetBytes(strData);
                    }
                    break;
            }
            return byteConvertedData;
        }
        #endregion

        #region 省略状態対策
        /// <summary>
        /// CheckHealth(外部テスト)のオーバーライドメソッド
        /// （カットのエスケープシーケンスを追加）
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public override void DoCheckHealthExternal()
        {
            // Feeds RecLinesToPaperCut lines before the cut.
            int iRecLinesToPaperCut = m_objProperties.GetRecLinesToPaperCut();
            // With 5 lines this gives ESC|5lF.
            String strEscapeSequence = "\u001B|" + iRecLinesToPaperCut.ToString() + "lF";

            // Test text: name, version, device name, then feed and cut; a station of -1 is reset
            // first.
            String cTestStr = "External HCheck !!" + "\n" +
                "MIVOLIX UPOS ADK" + "\n" +
                "ServiceVersion = " + CommonProperties.ServiceObjectVersion + "\n" +
                "DeviceName = " + m_strPhysicalDeviceName + "\n" +
                strEscapeSequence + "\u001B|fP";

            //CheckHealthに有効な値がセットされていなければ強制的にReceiptに印字させる
            if (m_iLastSelectStation == -1)
            {
                // リセット
                ResetDefaultStation();
            }
            // 印刷
            ExecuteNormalPrint(m_iLastSelectStation, cTestStr);
        }

        /// <summary>
        /// CheckHealth(対話テスト)のオーバーライドメソッド
        /// （カットのエスケープシーケンスを追加）
        /// </summary>
        /// <param name="dlg">ChekHealth用のダイアログ</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public override void DoCheckHealthInteractive(BaseCheckHealth dlg)
        {
            // Same feed count as the external test.
            int iRecLinesToPaperCut = m_objProperties.GetRecLinesToPaperCut();
            // Same escape format as the external test.
            String strEscapeSequence = "\u001B|" + iRecLinesToPaperCut.ToString() + "lF";

            // Same text as external, only the first line differs.
            String cTestStr = "Interactive HCheck !!" + "\n" +
                "MIVOLIX UPOS ADK" + "\n" +
                "ServiceVersion = " + CommonProperties.ServiceObjectVersion + "\n" +
                "DeviceName = " + m_strPhysicalDeviceName + "\n" +
                strEscapeSequence + "\u001B|fP";

            //CheckHealthに有効な値がセットされていなければ強制的にReceiptに印字させる
            if (m_iLastSelectStation == -1)
            {
                // リセット
                ResetDefaultStation();
            }
            // 印刷
            ExecuteNormalPrint(m_iLastSelectStation, cTestStr);
        }
        #endregion
    }
}
