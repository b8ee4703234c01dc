/*
 * Converts a print string into the byte commands for a thermal or slip station. CreatePrintCommand
 * walks the string one character at a time and collects runs of printable text. Each run is
 * flushed into a UnicodeByteArray as kanji or as single-byte text, and line feeds, carriage
 * returns, control characters and ESC | sequences are emitted between runs. Line wrapping and
 * alignment depend on base-class fields for cursor position, accumulated string width, and current
 * and previous alignment, which FeedLine, UpdateAlignment and the ESC handling read and update as
 * the loop runs. CreateBarCodeCommand checks an embedded barcode attribute string and the
 * station's barcode and rotation support before building a barcode command. Check2ByteCharUnicode
 * and its helpers decide, per code page, whether a character is a double-width kanji by encoding
 * it and testing the resulting bytes.
 */
using System;
using System.Text;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using UPOSCommon = jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.stat;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    /// <summary>
    /// UnicodeAnalyzeESCSequenceCommandクラス
    /// サーマルプリンタ及びスリッププリンタでのデータ解析クラス
    /// </summary>
    public class UnicodeAnalyzeESCSequence_thermal : CommonAnalyzeESCSequence_thermal
    {
        #region Variable declaration

        /// <summary>
        /// Name of the DeviceInfo file that CreatePrintCommand passes to each new output buffer. It
        /// stays empty until SetDeviceInfoFileName is called.
        /// </summary>
        private string m_strDeviceInfoFileName = "";

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnicodeAnalyzeESCSequence_thermal()
            : base()
        {
        }

        #endregion

        #region Public method

        #region SetDeviceInfoFileName

        /// <summary>
        /// DeviceInfoファイルのファイル名をセットします。
        /// </summary>
        /// <param name="strDeviceInfoFileName">DeviceInfoファイルのファイル名</param>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName)
        {
            // The name is only stored here. It takes effect on the next CreatePrintCommand call,
            // when it is handed to the output buffer.
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        #endregion

        #region CreatePrintCommand
        
        /// <summary>
        /// 印字データの解析をし、プリンターへ送るデータを作成する。
        /// </summary>
        /// <param name="strData">印刷文字列</param>
        /// <param name="objPrinterProperties">プリンタ共通プロパティ</param>
        /// <param name="objPrinterSetting">印刷設定のインスタンス</param>
        /// <returns>エスケープシーケンスで構成されたデータ配列</returns>
        public override byte[] CreatePrintCommand(string strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            // This empty array is what the early exits return, for an empty string or for a
            // missing command creator.
            byte[] commandText = new byte[0];       // 送るコマンド配列
            int kanjiMode = 0;                      // プロパティと漢字集合が一致しない場合に、漢字集合を取得
            bool checkKanji = false;
            // The first of code pages 932, 936 or 950 found in the supported list becomes
            // kanjiMode. For example, the list {437, 936, 932} gives 936, because the loop stops
            // at the first match. If none of the three is listed, kanjiMode stays 0 and kanji
            // handling is off for the whole call.
            int[] charSet = objPrinterProperties.GetCharacterSetList();
            // 漢字集合チェック
            for (int i = 0; i < charSet.Length; i++)
            {
                switch (charSet[i])
                {
                    case 932:
                    case 936:
                    case 950:
                        checkKanji = true;
                        kanjiMode = charSet[i];
                        break;
                }
                if (checkKanji)
                {
                    break;
                }
            }

            // パラメータチェック
            if (strData == null)
            {
                // A null string is an error, but an empty string is not. The parameter checks run
                // only after the character set list has already been read from
                // objPrinterProperties.
                throw new IllegalParameterException(1004, "strData");
            }
            else if (strData.Equals(""))
            {
                // For an empty string the statistics for the station start fresh and no bytes are
                // produced.
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return commandText;
            }
            else if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }
            else if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            else if (m_objCommandCreator == null)
            {
                // With no command creator nothing is produced, and unlike the empty-string case
                // the statistics are not reset.
                return commandText;
            }

            // 初期設定
            m_objPrinterSetting = objPrinterSetting;
            // CreateBarCodeCommand and the width checks in the loop read these fields rather than
            // the parameters, so they must be set before any text is processed.
            m_objPrinterCommonProperties = objPrinterProperties;
            // nStart is the index where the pending text run begins, with -1 meaning no run is
            // open. bFirstFlg stays true until the first printable character. bKanji tells whether
            // the open run is kanji.
            int nStart = -1;
            bool bFirstFlg = true;
            bool bKanji = false;
            // -1 means nothing that needs a feed has been output yet. A feed, a carriage return
            // that is acted on, or any printable character changes it to 0.
            m_iNeedFeed = -1;
            int station = objPrinterSetting.GetStation();

            // 統計情報初期化
            m_objPrintStruct = new StatisticsPrintStruct(station);
            // Counters are cleared on the new statistics object before any character is counted.
            m_objPrintStruct.ResetCountData();

            // 文字属性初期化
            this.ResetCharacterAttribute();

            // 変換対象の文字列
            string buf = strData;
            int len = buf.Length;
            UPOSCommon.core.v1_14_0001.util.UnicodeByteArray dstBuffer = new UPOSCommon.core.v1_14_0001.util.UnicodeByteArray();
            // A flexible font code page for the current station and font index takes priority over
            // the CharacterSet property. A lookup result of -1 means none is defined. Devices
            // without extension font capability always use the property.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iCodepage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, objPrinterSetting.GetFontIndex());
                if (iCodepage != -1)
                {
                    dstBuffer.SetCodePage(iCodepage);
                }
                else
                {
                    dstBuffer.SetCodePage(objPrinterProperties.GetCharacterSet());
                }
            }
            else
            {
                dstBuffer.SetCodePage(objPrinterProperties.GetCharacterSet());
            }
            // The buffer starts from the character table and international charset that the
            // previous call saved in the setting at the end of this method.
            dstBuffer.SetCharacterTable(((UnicodePrinterSetting)m_objPrinterSetting).GetCharacterTableForUnicode());
            dstBuffer.SetInternationalCharset(((UnicodePrinterSetting)m_objPrinterSetting).GetInternationalCharForUnicode());
            dstBuffer.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            // When no kanji code page is supported, the buffer is forced out of kanji mode
            // whatever state was saved. Otherwise it resumes the saved kanji mode.
            if (kanjiMode == 0)
            {
                dstBuffer.SetKanjiMode(0);
            }
            else
            {
                dstBuffer.SetKanjiMode(((UnicodePrinterSetting)m_objPrinterSetting).GetKanjiModeForUnicode());
            }
            // The DeviceInfo name is empty unless SetDeviceInfoFileName was called earlier.
            dstBuffer.SetDeviceInfoName(m_strDeviceInfoFileName);

            // Alignment tracking restarts on every call. -1 means no alignment is set, and the
            // string width is the width of the characters placed since the last line start or
            // alignment update.
            m_iAlignment = -1;
            m_iAlignmentStringWidth = 0;
            m_iAlignmentCommandOffset = -1;
            m_iBeforAlignment = -1;
            // Inside the loop baseP can jump ahead, to skip a CR that follows an LF or the body of
            // an ESC sequence. buf and len can also change when a logo is inserted.
            for (int baseP = 0; baseP < len; baseP++)
            {
                char c = buf[baseP];                                // ヘッダ文字
                switch (c)
                {
                    case '\n':                                      // LF
                        // The pending text must be flushed before the feed so that the break lands
                        // after it. The same flush step comes before every non-text output below.
                        if (nStart != -1)
                        {
                            if (bKanji)
                            {
                                dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                            }
                            else
                            {
                                dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                            }
                            nStart = -1;
                        }

                        // FeedLine also resets the alignment width. The cursor reset that follows
                        // is done here, not in FeedLine.
                        this.FeedLine("\n", dstBuffer);
                        this.m_iCursorPosition = 0;
                        this.m_iAlignmentStringWidth = 0;
                        if (m_iNeedFeed == -1)
                        {
                            m_iNeedFeed = 0;
                        }
                        // For the pair \n\r the CR is consumed here, so the pair is counted as a
                        // single line feed.
                        if ((baseP < len - 1) && (buf[baseP + 1] == '\r'))
                        {
                            // CR LF の場合　LFの後のCRを無視する。
                            baseP++;
                        }
                        // Each LF adds one to the line feed statistic.
                        this.m_objPrintStruct.SetLineFeedCount(1);
                        break;

                    case '\r':                                      // CR
                        if (nStart != -1)
                        {
                            if (bKanji)
                            {
                                dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                            }
                            else
                            {
                                dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                            }
                            nStart = -1;
                        }
                        // A CR has an effect only when text sits on the current line and it is not
                        // the first half of a CR LF pair. A CR at column 0, or one followed by \n,
                        // is dropped and the LF then does the feed.
                        if (((m_iCursorPosition != 0) && ((baseP >= len - 1) || (buf[baseP + 1] != '\n'))))
                        {
                            // m_abCanCR is indexed by station. Stations that can return get a
                            // carriage return. The others get a line feed, which is also counted
                            // in the statistics.
                            if (m_abCanCR[station])
                            {
                                this.FeedLine("\r", dstBuffer);
                                if (m_iNeedFeed == -1)
                                {
                                    m_iNeedFeed = 0;
                                }
                            }
                            else
                            {
                                this.FeedLine("\n", dstBuffer);
                                m_objPrintStruct.SetLineFeedCount(1);
                                if (m_iNeedFeed == -1)
                                {
                                    m_iNeedFeed = 0;
                                }
                            }
                            this.m_iCursorPosition = 0;
                            this.m_iAlignmentStringWidth = 0;
                        }
                        break;

                    default:                                 // 印字データ
                        // Only ESC followed by '|' starts an embedded sequence. A bare ESC falls
                        // through to the control-character branch and is copied unchanged.
                        if ((c == (char)0x1b) && (buf.Length > baseP + 1) && (buf[baseP + 1] == '|'))       // ESC
                        {
                            if (nStart != -1)
                            {
                                if (bKanji)
                                {
                                    dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                                }
                                else
                                {
                                    dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                                }
                                nStart = -1;
                            }
                            int[] curPos = new int[1];
                            // Code reached through CheckESC, such as the barcode feed in
                            // CreateBarCodeCommand, writes into m_objTempCommandData. The live
                            // buffer is therefore published there before the call and read back
                            // after it.
                            this.m_objTempCommandData = dstBuffer;
                            try
                            {
                                // curPos[0] receives the length that baseP must skip for the
                                // sequence. Exceptions are swallowed, so a sequence that fails
                                // adds nothing, and whatever curPos[0] holds is still used to skip
                                // ahead.
                                dstBuffer.Append(CheckESC(buf, baseP + 2, curPos, false));
                            }
                            catch
                            {
                            }
                            dstBuffer = (UnicodeByteArray)m_objTempCommandData;
                            // If the sequence changed the alignment, the text already placed on
                            // the line is realigned. If the alignment is unchanged and the cursor
                            // is at line start with width recorded, the current alignment is
                            // recorded as the previous one and then applied.
                            if (this.m_iBeforAlignment != this.m_iAlignment)
                            {
                                if (this.m_iAlignmentStringWidth != 0)
                                {
                                    this.UpdateAlignment(dstBuffer);
                                    this.m_iAlignmentStringWidth = 0;
                                }
                            }
                            else if (this.m_iCursorPosition == 0)
                            {
                                if (this.m_iAlignmentStringWidth != 0)
                                {
                                    this.m_iBeforAlignment = this.m_iAlignment;
                                    this.UpdateAlignment(dstBuffer);
                                    this.m_iAlignmentStringWidth = 0;
                                }
                            }
                            // A sequence longer than one character marks the setting as containing
                            // escape sequences.
                            if (curPos[0] > 1)
                            {
                                this.m_objPrinterSetting.SetIncludeEscSequence(1);
                            }
                            // The loop's own baseP++ then moves one past this position. The next
                            // character read is the first one after the skipped span.
                            baseP = baseP + curPos[0];
                            // CheckESC -> DrawLogo で Bitmapデータをダウンロードし
                            // InsertLogo でそのダウンロード状況を再利用するため。
                            if (this.m_iLogoType != 0)
                            {
                                // The logo is spliced into the string after the sequence, so len
                                // must be refreshed before the loop condition is tested again.
                                buf = this.InsertLogo(buf, baseP + 1, this.m_iLogoType);
                                len = buf.Length;
                            }
                        }
                        else if (c <= 0x1f)
                        {
                            // 制御文字
                            if (nStart != -1)
                            {
                                if (bKanji)
                                {
                                    dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                                }
                                else
                                {
                                    dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                                }
                                nStart = -1;
                            }
                            // Any other control character is appended as a single char, outside
                            // the text-run encoding.
                            dstBuffer.Append(c);
                        }
                        else
                        {
                            // Font情報取得
                            CharacterInformationStruct fontIndexInfo =
                                m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());
                            // The first printable character sets the feed state to 0, the same as
                            // a feed does.
                            if (this.m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                            // The cursor counts characters, not width. Wrapping below depends on
                            // the width total instead.
                            this.m_iCursorPosition++;
                            // Visible ASCII adds one to the printed-character count here.
                            // Characters judged double-byte get one more added at the end of their
                            // branch.
                            if (c >= '!' && c <= '~')
                            {
                                this.m_objPrintStruct.SetCharPrintedCount(1);
                            }

                            // Double-byte characters are measured with the font's kanji width and
                            // others with the normal width, each multiplied by m_aiFontSize[0].
                            // For example, a kanji width of 24 with size 2 adds 48 to the line
                            // width.
                            if (Check2ByteCharUnicode(c, kanjiMode, objPrinterProperties.GetCharacterSet())) // 2バイト文字
                            {
                                int iFontWidth = fontIndexInfo.GetKanjiWidth() * m_aiFontSize[0];
                                // If this character would pass the station's line width, the open
                                // run is flushed and a line feed is forced. The cursor becomes 1
                                // because this character starts the new line.
                                if (m_iAlignmentStringWidth + iFontWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
                                {
                                    if (nStart != -1)
                                    {
                                        if (bKanji)
                                        {
                                            dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                                        }
                                        else
                                        {
                                            dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                                        }
                                        nStart = -1;
                                    }
                                    this.FeedLine("\n", dstBuffer);
                                    this.m_iCursorPosition = 1;
                                    this.m_iAlignmentStringWidth = 0;
                                }

                                // アラインメント設置
                                if (m_iAlignmentStringWidth == 0 && (m_iAlignment != -1 || (!bFirstFlg && m_iAlignment == -1)))
                                {
                                    this.UpdateAlignment(dstBuffer);
                                    dstBuffer.Append(this.CreateAlignmentCommand(-1, false));
                                    m_iAlignmentCommandOffset = dstBuffer.Length() - 4;
                                    this.m_iAlignmentStringWidth = 0;
                                }
                                // The width total now includes this character. It is compared with
                                // the line width for the next character.
                                this.m_iAlignmentStringWidth += iFontWidth;

                                // On a switch from single-byte to kanji, or at the very first
                                // character, the open run is closed so that each run is appended
                                // with one encoding. This happens only when the station supports
                                // kanji according to m_abKanji.
                                if (!bKanji || bFirstFlg)
                                {
                                    if (m_abKanji[station])
                                    {
                                        if (nStart != -1)
                                        {
                                            if (bKanji)
                                            {
                                                dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                                            }
                                            else
                                            {
                                                dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                                            }
                                            nStart = -1;
                                        }
                                        bKanji = true;
                                    }
                                }

                                // A double-byte character is counted once more in the statistics,
                                // so a visible ASCII character judged double-byte would count
                                // twice.
                                this.m_objPrintStruct.SetCharPrintedCount(1);
                            }
                            else
                            {
                                // Single-byte characters go through the same overflow and
                                // alignment steps using the normal font width.
                                int iFontWidth = fontIndexInfo.GetWidth() * m_aiFontSize[0];
                                if (m_iAlignmentStringWidth + iFontWidth > this.m_objPrinterCommonProperties.GetStnLineWidth(this.m_objPrinterSetting.GetStation()))
                                {
                                    if (nStart != -1)
                                    {
                                        if (bKanji)
                                        {
                                            dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                                        }
                                        else
                                        {
                                            dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                                        }
                                        nStart = -1;
                                    }
                                    this.FeedLine("\n", dstBuffer);
                                    this.m_iCursorPosition = 1;
                                    this.m_iAlignmentStringWidth = 0;
                                }

                                // アラインメント設置
                                if (m_iAlignmentStringWidth == 0 && (m_iAlignment != -1 || (!bFirstFlg && m_iAlignment == -1)))
                                {
                                    this.UpdateAlignment(dstBuffer);
                                    dstBuffer.Append(this.CreateAlignmentCommand(-1, false));
                                    m_iAlignmentCommandOffset = dstBuffer.Length() - 4;
                                    this.m_iAlignmentStringWidth = 0;
                                }
                                this.m_iAlignmentStringWidth += iFontWidth;

                                // Mirror of the kanji switch: a kanji run is closed before
                                // single-byte text starts, again only on kanji-capable stations.
                                if (bKanji || bFirstFlg)
                                {
                                    if (m_abKanji[station])
                                    {
                                        if (nStart != -1)
                                        {
                                            if (bKanji)
                                            {
                                                dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, baseP), kanjiMode);
                                            }
                                            else
                                            {
                                                dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, baseP));
                                            }
                                            nStart = -1;
                                        }
                                        bKanji = false;
                                    }
                                }
                            }
                            // 印字桁位置変更
                            bFirstFlg = false;

                            // A new run opens at this character only if none is open. Following
                            // characters of the same kind extend it until a flush.
                            if (nStart == -1)
                            {
                                nStart = baseP;
                            }
                        }
                        break;
                }
            }
            // Text still pending at the end of the string is flushed up to the string's end.
            if (nStart != -1)
            {
                if (bKanji)
                {
                    dstBuffer.Append_Kanji(ExtractStringData(buf, nStart, buf.Length), kanjiMode);
                }
                else
                {
                    dstBuffer.Append_Unicode(ExtractStringData(buf, nStart, buf.Length));
                }
                nStart = -1;
            }
            // An unfinished line that carries an alignment gets that alignment applied and a
            // closing alignment command appended.
            if (m_iCursorPosition != 0 && m_iAlignmentStringWidth != 0 && m_iAlignment != -1)
            {
                m_iBeforAlignment = m_iAlignment;
                this.UpdateAlignment(dstBuffer);

                this.m_iAlignmentStringWidth = 0;
                dstBuffer.Append(CreateAlignmentCommand(-1, false));
            }

            m_bAbsoluteAlign = false;

            // 文字属性を戻す処理
            dstBuffer.Append(this.CreateNormalAttributeCommand());
            this.ResetCharacterAttribute();

            // Tells the setting whether characters remain on an unfinished line.
            m_objPrinterSetting.SetBuffer(!(this.m_iCursorPosition == 0));
            commandText = dstBuffer.GetBytes();

            // The buffer's final character table, charset and kanji states are saved so that the
            // next call's buffer starts from them.
            objPrinterSetting.SetCharacterTableForUnicode(dstBuffer.GetCharacterTable());
            objPrinterSetting.SetInternationalCharForUnicode(dstBuffer.GetInternationalCharset());
            objPrinterSetting.SetKanjiModeForUnicode(dstBuffer.GetKanjiMode());

            // Per-call state is cleared only after the result and settings have been taken.
            this.ResetInstance();

            return commandText;
        }

       #endregion


        #endregion

        #region Protected / Internal method


        #region FeedLine

        /// <summary>
        /// Appends the feed text through the Unicode path. When an alignment is active, it records
        /// that alignment as the previous one and applies it. The width counter always restarts at
        /// 0, while the cursor position is left for the caller to reset.
        /// </summary>
        protected internal virtual void FeedLine(string feedCommand, jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray objCommandData)
        {
            objCommandData.Append_Unicode(feedCommand);
            if (this.m_iAlignment != -1)
            {
                this.m_iBeforAlignment = m_iAlignment;
                this.UpdateAlignment(objCommandData);
            }
            this.m_iAlignmentStringWidth = 0;
        }

        #endregion



        #region CreateBarCodeCommand

        /// <summary>
        /// バーコードのコマンド作成
        /// </summary>
        /// <param name="iNumber">JanTypeEnumバーコードType(?jn)の値</param>
        /// <param name="strAttribute">属性(?jsID )の値</param>
        /// <returns></returns>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            // Station 1 is resolved to the selected slip station so that the capability and
            // rotation checks use the actual station.
            int iPrn = m_objPrinterSetting.GetStation();
            if (iPrn == 1)
            {
                // スリップ
                iPrn = m_objPrinterSetting.GetSlipSelection();
            }

            //バーコードサポートチェック.
            bool bSupBarCode = m_objPrinterCommonProperties.GetCapStnBarCode(iPrn);
            if (!bSupBarCode)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                else
                {
                    return new byte[0];
                }
            }

            //属性のチェック開始/終了ID取得
            string strStartStr = "s";
            // The attribute string must begin with 's' and end with 'e'. Each
            // ParseBarCodeAttribute call reads the value between two markers (s to h, h to w, w to
            // a, a to t, t to d) and moves pCurPos forward.
            string strAttributeHeight = "h";
            string strAttributeWidth = "w";
            string strAttributeAlign = "a";
            string strAttributeHriPos = "t";
            string strAttributeFont = "d";
            string strEndStr = "e";

            int iEndPos = 0;
            // One-element array so that the position can be passed by ref and read back
            // afterwards.
            int[] pCurPos ={ 0 };
            // 属性文字列の開始が「s」で終了が「e」になっているかどうかチェック
            if (!strAttribute.StartsWith(strStartStr) || !strAttribute.EndsWith(strEndStr))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return new byte[0];
                }
            }

            int iSymbol = this.ParseBarCodeAttribute(strAttribute, strStartStr, strAttributeHeight, ref pCurPos[0]);
            int iHeight = this.ParseBarCodeAttribute(strAttribute, strAttributeHeight, strAttributeWidth, ref pCurPos[0]);
            int iWidth = this.ParseBarCodeAttribute(strAttribute, strAttributeWidth, strAttributeAlign, ref pCurPos[0]);
            int iAlign = this.ParseBarCodeAttribute(strAttribute, strAttributeAlign, strAttributeHriPos, ref pCurPos[0]);
            int iTabPos = this.ParseBarCodeAttribute(strAttribute, strAttributeHriPos, strAttributeFont, ref pCurPos[0]);

            iEndPos = pCurPos[0];
            int iTotalAttr = strAttribute.Length - 1;

            // The symbology must be non-negative, and the height and width must be positive. The
            // end position must not pass the index of the final character.
            if (iSymbol < 0 || iHeight <= 0 || iWidth <= 0 ||
                    iEndPos < 0 || iTotalAttr < 0 || iEndPos > iTotalAttr)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return new byte[0];
                }
            }


            // The barcode data lies between the parsed end position and the closing 'e'. For
            // example, with iEndPos 10 in a 15-character string, iTotalAttr is 14 and the data is
            // the three characters at indices 11 to 13.
            string strData = strAttribute.Substring(iEndPos + 1, iTotalAttr - (iEndPos + 1));

            // Values 257 and 258 are refused with the Rotate90 message, and 259 with the Rotate180
            // message, unless the station's barcode rotation list contains that exact value. Any
            // other value skips the check.
            int iAngle = m_objPrinterSetting.GetRotationMode();
            int[] iBarCodeRotationModes = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iPrn);

            if ((iAngle == 258)
                || (iAngle == 257))
            {
                bool supported = false;
                for (int i = 0; i < iBarCodeRotationModes.Length; i++)
                {
                    if (iBarCodeRotationModes[i] == iAngle)
                    {
                        supported = true;
                        break;
                    }
                }
                if (!supported)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    else
                    {
                        return new byte[0];
                    }
                }
            }

            if (iAngle == 259)
            {
                bool supported = false;
                for (int i = 0; i < iBarCodeRotationModes.Length; i++)
                {
                    if (iBarCodeRotationModes[i] == iAngle)
                    {
                        supported = true;
                        break;
                    }
                }
                if (!supported)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    else
                    {
                        return new byte[0];
                    }
                }
            }

            // Station 4 is refused for barcodes entirely, after the attribute and rotation checks.
            if (iPrn == 4)
            {
                //docは対応不可としておく。
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                else
                {
                    return new byte[0];
                }
            }

            ByteArray createCommand = new ByteArray();

            //バーコード印字前に改行を入れる・・・
            if (m_iCursorPosition != 0)
            {
                // A barcode starts on its own line. Text on the current line is ended by a feed
                // written into the shared buffer, not into the returned command.
                this.FeedLine("\n", this.m_objTempCommandData);
            }

            //回転フラグを制御
            bool bRotationFlg = false;
            // Any rotation value other than 1 makes the creator build a rotated barcode.
            if (iAngle != 1)
            {
                bRotationFlg = true;
            }

            byte[] barCodeCmd = new byte[0];
            BaseBarCodeCommandCreator barCodeCreator = null;
            BarCodeCommandStruct barCodeStruct = null;
            try
            {
                //バーコードの印刷桁設定
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbol);

                //バーコードインスタンス取得
                barCodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iPrn, iHeight, iWidth, iAlign, iTabPos, iAngle);

                // GS1 creators also need the print resolution, print area and HRI size. When
                // iTabPos is -11 the HRI size is 0. Otherwise it is the default character width
                // times the data length, by the station line height. For example, width 12 and ten
                // data characters give 120.
                if (barCodeCreator is BarCodeCommandCreator_GS1)
                {
                    PrinterCommonProperties objProp = m_objPrinterCommonProperties;
                    // GS1はdpiの設定が必要
                    ((BarCodeCommandCreator_GS1)barCodeCreator).SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iPrn));
                    ((BarCodeCommandCreator_GS1)barCodeCreator).SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iPrn));
                    ((BarCodeCommandCreator_GS1)barCodeCreator).SetPrintAreaX(objProp.GetStnLineWidth(iPrn));
                    ((BarCodeCommandCreator_GS1)barCodeCreator).SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iPrn));
                    if (iTabPos != -11)
                    {
                        ((BarCodeCommandCreator_GS1)barCodeCreator).SetHRIFontSizeX(
                            m_objDeviceCapabilityStruct.GetDefaultCharWidth(iPrn) * strData.Length);
                        ((BarCodeCommandCreator_GS1)barCodeCreator).SetHRIFontSizeY(objProp.GetStnLineHeight(iPrn));
                    }
                    else
                    {
                        ((BarCodeCommandCreator_GS1)barCodeCreator).SetHRIFontSizeX(0);
                        ((BarCodeCommandCreator_GS1)barCodeCreator).SetHRIFontSizeY(0);
                    }
                }

                //バーコードデータ変換
                byte[] convertData = m_objCommonPrinterService.ConvertBarCodeData(strData, iSymbol);

                //印字コマンド作成
                barCodeStruct = barCodeCreator.CreateBarCodeCommand(iSymbol, convertData, bRotationFlg);

                barCodeCmd = barCodeStruct.GetCommand();
            }
            catch (IllegalParameterException)
            {
                // Parameter and barcode errors become attribute error 106 and any other exception
                // becomes -1. When bThrowException is false, all three return an empty array.
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return new byte[0];
                }
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return new byte[0];
                }
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
                }
                else
                {
                    return new byte[0];
                }
            }
            // Statistics are updated from the created struct before the empty-command check, so
            // they are counted even when no bytes are returned.
            this.m_objPrintStruct.SetCharPrintedCount(barCodeStruct.GetHeight(), barCodeStruct.GetWidth(), this.m_objDeviceCapabilityStruct.GetDefaultCharHeight(iPrn), this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(iPrn), this.m_objPrinterSetting.GetLineSpacing());
            this.m_objPrintStruct.SetBarCodePrintedCount(1);
            //コマンドの取得に失敗した.
            if (barCodeCmd.Length == 0)
            {
                return new byte[0];

            }
            // For 259 the barcode is wrapped between GetCommandUpsideDown(false) before it and
            // GetCommandUpsideDown(true) after it.
            if (iAngle == 259)
            {
                createCommand.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            //アラインメントを変更した場合は設定する.
            if (m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iPrn))
            {
                // When an alignment is active and the station supports alignment, the alignment
                // command goes before the barcode bytes.
                createCommand.Append(m_objCommandCreator.GetCommandAlignment(-1, iPrn));
            }

            createCommand.Append(barCodeCmd);

            if (iAngle == 259)
            {
                createCommand.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            //印字
            iPrn = m_objPrinterSetting.GetStation();
            if (iPrn == 1)
            {
                // スリップの場合は取得する.
                iPrn = m_objPrinterSetting.GetSlipSelection();
            }
            if (iPrn == 4)
            {
                System.Diagnostics.Debug.Assert(false);
                return new byte[0];
            }

            //カーソルを印字したクライテリアは下に持っていく

            m_iCursorPosition = 0;

            // The cursor was set to 0 above, so the text that follows starts at line start.
            return createCommand.GetBytes();
        }

        #endregion

        #region Check2ByteCharUnicode

        /// <summary>
        /// 対象文字列が2バイト文字かどうかをチェックする。
        /// </summary>
        /// <param name="cCharacter">チェック文字</param>
        /// <param name="iKanjiSet">漢字集合</param>
        /// <param name="iCurrentCharset">現在の漢字設定</param>
        /// <returns>
        ///  true  :2バイト文字(漢字)
        ///  false :1バイト文字
        /// </returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            // Returns false at once unless the current charset equals the kanji set, with 997
            // exempt from that test. For example, kanji set 932 with current charset 437 never
            // gives a double-byte result.
            if (iCurrentCharset != 997 && iKanjiSet != iCurrentCharset)
            {
                return false;
            }

            bool bCheckFlg = false;
            System.Text.Encoding enc = null;
            System.Text.Encoder encoder = null;
            int iDataLength = 0;
            // For 932 and 950 a character is double-byte when that code page encodes it in exactly
            // two bytes. An exception leaves the result false, and a kanji set of 0 or any
            // unlisted value returns false.
            switch (iKanjiSet)
            {
                case 932:	// WindowsのShift-JISは2バイト文字
                    try
                    {
                        char[] cText ={ cCharacter };
                        enc = System.Text.Encoding.GetEncoding(iKanjiSet);
                        encoder = enc.GetEncoder();
                        // 文字データ解析
                        iDataLength = encoder.GetByteCount(cText, 0, cText.Length, false);
                        if (iDataLength == 2)
                        {
                            bCheckFlg = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                case 950:
                    try
                    {
                        char[] cText ={ cCharacter };
                        enc = System.Text.Encoding.GetEncoding(iKanjiSet);
                        encoder = enc.GetEncoder();
                        // 文字データ解析
                        iDataLength = encoder.GetByteCount(cText, 0, cText.Length, false);
                        if (iDataLength == 2)
                        {
                            bCheckFlg = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                case 936:
                    try
                    {
                        char[] cText ={ cCharacter };
                        // For 936 the character is encoded with GB18030 (54936), or with GB2312
                        // (20936) when the device's two-byte character type is 8. The resulting
                        // bytes are then checked by the 2-byte or 4-byte helper.
                        int encodeCP = 54936;
                        // 2004GB2312
                        if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
                        {
                            encodeCP = 20936;
                        }
                        enc = System.Text.Encoding.GetEncoding(encodeCP);
                        encoder = enc.GetEncoder();
                        // 文字データ解析
                        iDataLength = encoder.GetByteCount(cText, 0, cText.Length, false);
                        byte[] abyCharDataArray = new byte[iDataLength];
                        encoder.GetBytes(cText, 0, cText.Length, abyCharDataArray, 0, false);
                        // The helpers index the array directly, so they are only called with the
                        // exact byte count they expect. Any other length is not kanji.
                        if (iDataLength == 2)
                        {
                            bCheckFlg = this.Check2ByteChar(cText[0], abyCharDataArray);
                        }
                        else if (iDataLength == 4)
                        {
                            bCheckFlg = this.Check4ByteChar(cText[0], abyCharDataArray);
                        }
                        else
                        {
                            bCheckFlg = false;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
            }

            return bCheckFlg;
        }

        #endregion

        #region Check2ByteChar

        /// <summary>
        /// 対象文字列が漢字かどうかをチェックする。(2バイト文字)
        /// </summary>
        /// <param name="cText">チェック文字</param>
        /// <param name="abyText">対象文字列(byte列)</param>
        /// <returns>
        ///  true  : 漢字
        ///  false : 漢字以外
        /// </returns>
        protected virtual bool Check2ByteChar(char cText, byte[] abyText)
        {
            // Device type 8 selects the GB2312 table and all other types the GB18030 rules.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                //2004GB2312対応
                return this.Check2ByteCharGB2312(cText, abyText);
            }
            else
            {
                return this.Check2ByteCharForGB18030(cText, abyText);
            }
        }

        #endregion

        #region Check2ByteCharGB2312

        /// <summary>
        /// 対象文字列が漢字かどうかをチェックする。(2バイト文字_GB2312)
        /// </summary>
        /// <param name="cText">チェック文字</param>
        /// <param name="abyText">文字位置情報</param>
        /// <returns>
        ///  true  : 漢字
        ///  false : 漢字以外
        /// </returns>
        protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
        {
            // The lead byte must be from 0xA1 to 0xF7 and the trail byte from 0xA1 to 0xFE. After
            // that, specific ranges are excluded row by row.
            if (abyText[0] < 0xa1) return false;
            if (abyText[0] >= 0xf8) return false;
            if (abyText[1] < 0xa0) return false;
            if ((abyText[1] == 0xa0) || (abyText[1] == 0xff)) return false;

            // 特定外字
            if (abyText[0] == 0xa2)
            {
                if ((0xa0 <= abyText[1]) && (abyText[1] <= 0xb0)) return false;
                if ((abyText[1] == 0xe3) && (abyText[1] == 0xe4)) return false;
                if ((abyText[1] == 0xef) && (abyText[1] == 0xf0)) return false;
                if (abyText[1] >= 0xfd) return false;
            }
            // Rows 0xA4 to 0xA9 each reject their listed trail ranges, and rows 0xAA to 0xAF are
            // rejected whole. For example, bytes A4 F5 return false here, while B0 A1 passes every
            // test and returns true.
            if ((abyText[0] == 0xa4) && (abyText[1] >= 0xf4)) return false;
            if ((abyText[0] == 0xa5) && (abyText[1] >= 0xf7)) return false;
            if (abyText[0] == 0xa6)
            {
                if ((0xb9 <= abyText[1]) && (abyText[1] <= 0xc0)) return false;
                if (abyText[1] >= 0xd9) return false;
            }
            if (abyText[0] == 0xa7)
            {
                if ((0xc2 <= abyText[1]) && (abyText[1] <= 0xd0)) return false;
                if (abyText[1] >= 0xf2) return false;
            }
            if (abyText[0] == 0xa8)
            {
                if ((0xbb <= abyText[1]) && (abyText[1] <= 0xc0)) return false;
                if ((0xc1 <= abyText[1]) && (abyText[1] <= 0xc4)) return false;
                if (abyText[1] >= 0xea) return false;
            }
            if (abyText[0] == 0xa9)
            {
                if (abyText[1] <= 0xa3) return false;
                if (abyText[1] >= 0xf0) return false;
            }
            if ((0xAA <= abyText[0]) && (abyText[0] <= 0xaf))
            {
                return false;
            }

            return true;
        }

        #endregion
        #region Check2ByteCharForGB18030

        /// <summary>
        /// 対象文字列が漢字かどうかをチェックする。(2バイト文字_GB18030)
        /// </summary>
        /// <param name="cText">チェック文字</param>
        /// <param name="abyText">文字位置情報</param>
        /// <returns>
        ///  true  : 漢字
        ///  false : 漢字以外
        /// </returns>
        protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
        {
            // Characters whose UTF-16 value falls in any of these five ranges are rejected before
            // the encoded bytes are examined.
            if ((cText >= 59238) && (cText <= 59243)) return false;
            if ((cText >= 59245) && (cText <= 59276)) return false;
            if ((cText >= 59287) && (cText <= 59334)) return false;
            if ((cText >= 59337) && (cText <= 59366)) return false;
            if ((cText >= 59380) && (cText <= 59412)) return false;

            // Masking and casting keep each value in the range 0 to 255 for the range tests.
            int[] iHex = new int[2];
            iHex[0] = (byte)(abyText[0] & 0xff);
            iHex[1] = (byte)(abyText[1] & 0xff);

            // Pairs with lead byte 0xAA to 0xAF or 0xF8 to 0xFD and trail byte 0xA1 to 0xFE are
            // not kanji. Neither are lead 0xA1 to 0xA7 with trail 0x40 to 0x7E. All other pairs
            // count as kanji.
            if ((iHex[0] >= 0xaa) && (iHex[0] <= 0xaf) && (iHex[1] >= 0xa1) && (iHex[1] <= 0xfe))
            {
                return false;
            }

            if ((iHex[0] >= 0xF8) && (iHex[0] <= 0xfd) && (iHex[1] >= 0xa1) && (iHex[1] <= 0xfe))
            {
                return false;
            }

            if ((iHex[0] >= 0xa1) && (iHex[0] <= 0xa7) && (iHex[1] >= 0x40) && (iHex[1] <= 0x7E))
            {
                return false;
            }

            return true;
        }
        #endregion
        #region Check4ByteChar

        /// <summary>
        /// 対象文字列が漢字かどうかをチェックする。(4バイト文字_GB18030)
        /// </summary>
        /// <param name="cText">チェック文字</param>
        /// <param name="abyText">文字位置情報</param>
        /// <returns>
        ///  true  : 漢字
        ///  false : 漢字以外
        /// </returns>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            // Under the type-8 GB2312 setting, a four-byte encoding never counts as kanji.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                //2004GB2312対応
                return false;
            }

            return this.Check4ByteCharForGB18030(cText, abyText);
        }

        #endregion

        #region Check4ByteCharForGB18030

        /// <summary>
        /// 対象文字列が漢字かどうかをチェックする。(4バイト文字_GB18030)
        /// </summary>
        /// <param name="cText">チェック文字</param>
        /// <param name="abyText">文字位置情報</param>
        /// <returns>
        ///  true  : 漢字
        ///  false : 漢字以外
        /// </returns>
        protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
        {
            // Only four-byte sequences in the listed ranges count as kanji: exactly 81 39 EE 39;
            // 81 39, then EF to FE, then 30 to 39; or FE 30 or FE 39, then 81 to FE, then 30 to
            // 39. For example, FE 30 81 35 gives true and FE 31 81 35 gives false.
            int[] iHex = new int[4];
            iHex[0] = (byte)(abyText[0] & 0xff);
            iHex[1] = (byte)(abyText[1] & 0xff);
            iHex[2] = (byte)(abyText[2] & 0xff);
            iHex[3] = (byte)(abyText[3] & 0xff);

            if ((iHex[0] == 0x81) && (iHex[1] == 0x39) && (iHex[2] == 0xEE) && (iHex[3] == 0x39))
            {
                return true;
            }

            if ((iHex[0] == 0x81) && (iHex[1] == 0x39) && (iHex[2] >= 0xEF) && (iHex[2] <= 0xFE) && (iHex[3] >= 0x30) && (iHex[3] <= 0x39))
            {
                return true;
            }

            if ((iHex[0] == 0xFE) && (iHex[1] == 0x30) && (iHex[2] >= 0x81) && (iHex[2] <= 0xFE) && (iHex[3] >= 0x30) && (iHex[3] <= 0x39))
            {
                return true;
            }

            if ((iHex[0] == 0xFE) && (iHex[1] == 0x39) && (iHex[2] >= 0x81) && (iHex[2] <= 0xFE) && (iHex[3] >= 0x30) && (iHex[3] <= 0x39))
            {
                return true;
            }

            return false;
        }
        #endregion

        #endregion
    }
}
