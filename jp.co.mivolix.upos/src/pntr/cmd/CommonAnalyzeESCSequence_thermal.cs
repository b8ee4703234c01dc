/*
 * Turns a print string into printer command bytes by scanning it one character at a time. Each
 * character is treated as part of a plain text run, a line break, a raw control character, or a
 * sequence that starts with ESC followed by '|'. CreatePrintCommand drives the scan and hands each
 * escape sequence to CheckESC. CheckESC parses an optional decimal argument, dispatches on the
 * command letters to builders for attributes, cuts, feeds, bitmaps, embedded data and barcodes,
 * and reports how many characters it consumed. Alignment works by appending a four-byte
 * placeholder at the start of each line segment, summing the dot width of the text that follows,
 * and later patching the placeholder's last two bytes in UpdateAlignment. The cursor position,
 * print statistics and the two read-once flags are updated along the way, and ResetInstance clears
 * the per-call references and attribute state after the bytes are produced.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.barcode;

namespace jp.co.mivolix.upos.pntr.cmd
{
    /// <summary>
    /// <para>Command analysis of Printer Service.</para>
    /// </summary>
    public class CommonAnalyzeESCSequence_thermal : CommonAnalyzeESCSequence, BaseAnalyzeESCSequence
    {
        /// <summary>
        /// Read-once flag that returns true only when m_iNeedFeed is 1. CheckESC sets it to 1 when
        /// a cut, bitmap, barcode or typeface change produced bytes before any text or feed.
        /// Reading the property resets the field to 0, so a second read returns false until a later
        /// print call sets it again.
        /// </summary>
        public virtual bool NeedFeed
        {
            get
            {
                int retValue = m_iNeedFeed;
                m_iNeedFeed = 0;
                return retValue == 1;
            }
        }
        /// <summary>
        /// Read-once flag that is true after an E sequence in CheckESC appended embedded bytes; the
        /// getter clears the field, so each occurrence is reported once.
        /// </summary>
        public virtual bool ESCCommandIncluded
        {
            get
            {
                bool retValue = m_bESCCommandIncluded;
                m_bESCCommandIncluded = false;
                return retValue;
            }
        }
        /// <summary>
        /// Summed dot width of the characters written since the current alignment placeholder.
        /// UpdateAlignment uses it to compute the offset, and it is zeroed on each line feed and
        /// after each patch.
        /// </summary>
        protected internal int m_iAlignmentStringWidth;
        /// <summary>
        /// Byte index inside the command buffer of the most recently appended alignment
        /// placeholder, or -1 when there is nothing to patch. It is taken as the buffer length
        /// minus 4 right after the placeholder is appended.
        /// </summary>
        protected internal int m_iAlignmentCommandOffset = -1;
        /// <summary>
        /// Alignment that UpdateAlignment applies when patching: -1 left, -2 center, -3 right,
        /// matching the values lA, cA and rA store in m_iAlignment. Alignment commands copy the old
        /// m_iAlignment here before changing it, so text already written is patched with the
        /// alignment that was in force when it was written.
        /// </summary>
        protected internal int m_iBeforAlignment;
        /// <summary>
        /// Set by cA, rA or lA. UpdateAlignment patches placeholders only while it is true, and
        /// CreatePrintCommand clears it at the end of each call.
        /// </summary>
        protected internal bool m_bAbsoluteAlign;
        /// <summary>
        /// Shares the caller's command buffer with CheckESC and the barcode and bitmap builders, so
        /// they can append a line feed to the main output ahead of the bytes they return.
        /// CreatePrintCommand sets it before each CheckESC call and reads it back afterwards.
        /// </summary>
        protected ByteArray m_objTempCommandData;

        /// <summary>
        /// Puts the alignment-to-apply into its left (-1) state before any print call.
        /// </summary>
        private void InitBlock()
        {
            m_iBeforAlignment = - 1;

        }

        /// <summary>
        /// Starts with every station's kanji flag and carriage-return flag set to false.
        /// </summary>
        public CommonAnalyzeESCSequence_thermal()
        {
            InitBlock();
            Array.Clear(m_abKanji, 0, m_abKanji.Length);
            Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
        }

        /// <summary>
        /// Converts one print string into command bytes. A null string, properties object or
        /// setting throws IllegalParameterException 1004, and an empty string returns an empty
        /// array. A null command creator also returns an empty array, before any state is touched.
        /// ResetInstance nulls m_objCommandCreator at the end, so the creator and the other
        /// per-call references must be assigned again before each call, or the next call returns an
        /// empty array.
        /// </summary>
        public override byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            byte[] command = new byte[0];
            
            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");
            }
            else
            {
                // Empty input gets only a fresh statistics object for the station; no commands are
                // produced and no state is reset.
                if (strData.Equals(""))
                {
                    m_objPrintStruct = new jp.co.mivolix.upos.stat.StatisticsPrintStruct(objPrinterSetting.GetStation());
                    return command;
                }
            }
            if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }
            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            if (m_objCommandCreator == null)
            {
                return command;
            }
            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;
            // -1 means no text run is pending. Otherwise this is the index where the current run
            // of printable characters starts. The run is flushed through ExtractStringData, with
            // an exclusive end index, whenever something else must be emitted first.
            int iStartStringOffset = - 1;
            // True until the first printable character is seen. Both the placeholder rule and the
            // kanji run splitting treat that first character specially.
            bool bTopStringFlag = true;
            // True while the current run is full-width. On stations with the kanji flag, a change
            // between full-width and single-byte characters flushes the run, so each
            // ExtractStringData call receives only one kind.
            bool bStringPointFlag = false;
            // -1 means nothing has been output yet. Text, feeds or a feed-cut move it to 0. A cut,
            // bitmap, barcode or typeface change that produces bytes while it is still -1 moves it
            // to 1, which NeedFeed reports.
            m_iNeedFeed = -1;
            int iStation = objPrinterSetting.GetStation();
            // Statistics restart on every call, for the current station.
            m_objPrintStruct = new jp.co.mivolix.upos.stat.StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();
            // Attribute tracking starts from its defaults before any sequence is parsed.
            ResetCharacterAttribute();
            String aStrData = strData;
            int iStrLen = aStrData.Length;
            ByteArray objCommandData = new ByteArray();
            // The buffer converts text with the code page that matches the setting's character
            // set.
            objCommandData.SetCodePage(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet()));
            // Initialize the alignment information.
            m_iAlignment = - 1;
            m_iAlignmentStringWidth = 0;
            m_iAlignmentCommandOffset = - 1;
            m_iBeforAlignment = - 1;
            /* Analyze the print data. */
            for (int iId = 0; iId < iStrLen; iId++)
            {
                // Each character takes one of five branches: line feed, carriage return, ESC '|'
                // sequence, printable character above 31, or any other control character, which is
                // copied as is.
                char cCrLf = aStrData[iId];
                if (cCrLf == '\n')
                {
                    // Pending text is flushed before the feed so that output keeps the input
                    // order.
                    if (iStartStringOffset != - 1)
                    {
                        objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                        iStartStringOffset = - 1;
                    }
                    FeedLine("\n", objCommandData);
                    m_iCursorPosition = 0;
                    m_iAlignmentStringWidth = 0;
                    if (m_iNeedFeed == - 1)
                    {
                        m_iNeedFeed = 0;
                    }
                    // A '\r' right after '\n' is consumed here, so "\n\r" yields one feed.
                    if (iId < iStrLen - 1 && aStrData[iId + 1] == '\r')
                    {
                        iId++;
                    }
                    // One line feed is counted per '\n', including a pair with a trailing '\r'.
                    m_objPrintStruct.SetLineFeedCount(1);
                }
                else if (cCrLf == '\r')
                {
                    if (iStartStringOffset != - 1)
                    {
                        objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                        iStartStringOffset = - 1;
                    }
                    // A '\r' does nothing at the start of a line or when a '\n' follows it; in
                    // "\r\n" the '\n' does the feed. Otherwise stations whose carriage-return flag
                    // is set get "\r". Other stations get "\n", which is also counted as a line
                    // feed.
                    if (m_iCursorPosition != 0 && (iId >= iStrLen - 1 || aStrData[iId + 1] != '\n'))
                    {
                        if (m_abCanCR[iStation])
                        {
                            FeedLine("\r", objCommandData);
                            if (m_iNeedFeed == - 1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        else
                        {
                            FeedLine("\n", objCommandData);
                            m_objPrintStruct.SetLineFeedCount(1);
                            if (m_iNeedFeed == - 1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        m_iCursorPosition = 0;
                        m_iAlignmentStringWidth = 0;
                    }
                }
                else if (aStrData.Substring(iId).StartsWith("\u001B" + "|"))
                {
                    // The sequence's command text begins at iId + 2, just past ESC and '|'.
                    if (iStartStringOffset != - 1)
                    {
                        objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                        iStartStringOffset = - 1;
                    }
                    // CheckESC reports in aiIncrement how many characters past the ESC it
                    // consumed.
                    int[] aiIncrement = new int[1];
                    // Exposes the buffer so a barcode or bitmap builder can add a line feed to it
                    // before CheckESC's own bytes are appended.
                    m_objTempCommandData = objCommandData;
                    try
                    {
                        // Called without exception requests. If a PrinterCommandException still
                        // escapes, aiIncrement stays 0 and scanning resumes at the '|', which is
                        // then printed as text.
                        objCommandData.Append(CheckESC(aStrData, iId + 2, aiIncrement, false));
                    }
                    catch (PrinterCommandException)
                    {
                    }
                    objCommandData = m_objTempCommandData;
                    
                    // An alignment command changed the alignment while text was pending. The old
                    // segment's placeholder is patched with the previous alignment, which the
                    // command saved in m_iBeforAlignment.
                    if (m_iBeforAlignment != m_iAlignment && m_iAlignmentStringWidth != 0)
                    {
                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;
                    }

                    // After a sequence that left the cursor at line start, for example a barcode
                    // or bitmap, any recorded width is closed by patching the pending placeholder
                    // with the current alignment.
                    if (m_iCursorPosition == 0 && m_iAlignmentStringWidth != 0)
                    {
                        m_iBeforAlignment = m_iAlignment;

                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;
                    }
                       
                    // A value above 1 means at least one character after '|' was consumed. A value
                    // of exactly 1 skips only the ESC and the '|'.
                    if (aiIncrement[0] > 1)
                    {
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }
                    iId += aiIncrement[0];
                    // tL and bL set m_iLogoType. InsertLogo returns a new string built around
                    // position iId + 1, and the length is refreshed so the loop continues over the
                    // returned string.
                    if (m_iLogoType != 0)
                    {
                        aStrData = InsertLogo(aStrData, iId + 1, m_iLogoType);
                        iStrLen = aStrData.Length;
                    }
                }
                else if (cCrLf > 31)
                {
                    // m_aiFontSize[0] is the horizontal multiplier, since hC changes it and vC
                    // keeps it. A character's dot width is therefore the font width times that
                    // multiplier.
                    CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), this.m_objPrinterSetting.GetStation());
                    if (m_iNeedFeed == - 1)
                    {
                        m_iNeedFeed = 0;
                    }
                    m_iCursorPosition++;
                    // Only graphic ASCII characters and full-width characters add to the printed
                    // character count; a space does not.
                    if ('!' <= cCrLf && cCrLf <= '~')
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    if (Check2ByteChar(cCrLf))
                    {
                        // Processings of a full-width character.
                        int iCharWidth = fontInfo.GetKanjiWidth() * m_aiFontSize[0];
                        // Example: line width 576, 560 dots already used and a 24-dot character.
                        // 584 exceeds 576, so the pending run is flushed. Unless alignment is
                        // left, a line feed then starts a new segment, with the cursor at 1 for
                        // this character.
                        if (this.m_iAlignmentStringWidth + iCharWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                        {
                            if (iStartStringOffset != - 1)
                            {
                                objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                                iStartStringOffset = - 1;
                            }
                            if (m_iAlignment != - 1)
                            {
                                FeedLine("\n", objCommandData);
                                m_iCursorPosition = 1;
                                m_iAlignmentStringWidth = 0;
                            }
                        }
                        // At the start of a segment, a non-left alignment, or any segment after
                        // the first character, gets a new placeholder. UpdateAlignment first
                        // closes the previous placeholder, then the four-byte placeholder is
                        // appended and its start index recorded.
                        if (m_iAlignmentStringWidth == 0)
                        {
                            if (m_iAlignment != - 1 || !bTopStringFlag && m_iAlignment == - 1)
                            {
                                UpdateAlignment(objCommandData);

                                objCommandData.Append(CreateAlignmentCommand(- 1, false));
                                // The placeholder starts four bytes before the end, which is the
                                // length of what CreateAlignmentCommand returns.
                                m_iAlignmentCommandOffset = (objCommandData.Length() - 4);
                                m_iAlignmentStringWidth = 0;
                            }
                        }
                        this.m_iAlignmentStringWidth += iCharWidth;
                        // On kanji stations, the first character, or the first full-width
                        // character after single-byte ones, flushes the run so that full-width
                        // text starts its own ExtractStringData call.
                        if ((!bStringPointFlag || bTopStringFlag) && m_abKanji[iStation])
                        {
                            if (iStartStringOffset != - 1)
                            {
                                objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                                iStartStringOffset = - 1;
                            }
                            bStringPointFlag = true;
                        }
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        // Uses the same line-width and placeholder rules as the full-width branch,
                        // but with the single-byte font width.
                        int iCharWidth = fontInfo.GetWidth() * m_aiFontSize[0];
                        // Processings of the character of 1 byte.
                        if (m_iAlignmentStringWidth + iCharWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                        {
                            if (iStartStringOffset != - 1)
                            {
                                objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                                iStartStringOffset = - 1;
                            }
                            if (m_iAlignment != - 1)
                            {
                                FeedLine("\n", objCommandData);
                                // The wrapped character becomes the first on the new line, so the
                                // cursor is 1, not 0.
                                m_iCursorPosition = 1;
                                m_iAlignmentStringWidth = 0;
                            }
                        }
                        if (m_iAlignmentStringWidth == 0)
                        {
                            if (m_iAlignment != - 1 || !bTopStringFlag && m_iAlignment == - 1)
                            {
                                objCommandData.Append(CreateAlignmentCommand(- 1, false));
                                m_iAlignmentCommandOffset = (objCommandData.Length() - 4);
                                m_iAlignmentStringWidth = 0;
                            }
                        }
                        this.m_iAlignmentStringWidth += iCharWidth;
                        // On kanji stations, a single-byte character that follows a full-width
                        // run, or that is the first character, flushes the run.
                        if ((bStringPointFlag || bTopStringFlag) && m_abKanji[iStation])
                        {
                            if (iStartStringOffset != - 1)
                            {
                                objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                                iStartStringOffset = - 1;
                            }
                            bStringPointFlag = false;
                        }
                    }
                    // A new pending run begins at the first printable character after a flush.
                    bTopStringFlag = false;
                    if (iStartStringOffset == - 1)
                    {
                        iStartStringOffset = iId;
                    }
                }
                else
                {
                    if (iStartStringOffset != - 1)
                    {
                        objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, iId));
                        iStartStringOffset = - 1;
                    }
                    // Control characters below 32 other than line feed and carriage return are
                    // copied unchanged. This includes an ESC that is not followed by '|'.
                    objCommandData.Append(cCrLf);
                }
            }
            
            // The trailing run is flushed up to the end of the string.
            if (iStartStringOffset != - 1)
            {
                objCommandData.Append(ExtractStringData(aStrData, iStartStringOffset, aStrData.Length));
                iStartStringOffset = - 1;
            }
            // A non-left-aligned line that is still open at the end gets its placeholder patched,
            // followed by a fresh zero-offset placeholder.
            if (m_iCursorPosition != 0 && m_iAlignmentStringWidth != 0 && m_iAlignment != - 1)
            {
                m_iBeforAlignment = m_iAlignment;
                UpdateAlignment(objCommandData);
                m_iAlignmentStringWidth = 0;
                objCommandData.Append(CreateAlignmentCommand(- 1, false));
            }
            // Alignment patching applies only within one call.
            m_bAbsoluteAlign = false;
            // Attributes still set, such as bold, size or color, are cancelled in the output, and
            // then the tracking fields are reset.
            objCommandData.Append(CreateNormalAttributeCommand());
            ResetCharacterAttribute();
            // Tells the setting whether the output ends mid-line, meaning the cursor is not at 0.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
            command = objCommandData.GetBytes();
            // Drops the per-call references and resets the attribute fields; see ResetInstance.
            ResetInstance();
            return command;
        }

        /// <summary>
        /// Parses one escape sequence that starts at iOffset, the character after '|', and returns
        /// its command bytes. aiNextOffset[0] receives 1 plus the number of characters consumed
        /// after '|', and the caller adds it to the ESC index. Null data, an offset past the end or
        /// a null result array return empty bytes without setting aiNextOffset. An unrecognised
        /// sequence without digits consumes nothing past '|'. It returns empty bytes, or throws
        /// PrinterCommandException 106 when bThrowException is true.
        /// </summary>
        protected override byte[] CheckESC(String strData, int iOffset, int[] aiNextOffset, bool bThrowException)
        {
            int iLen = 0;
            ByteArray result = new ByteArray();
            // Cleared on every call and set only by tL or bL, so the caller sees a logo request
            // only for the sequence just parsed.
            m_iLogoType = 0;
            if (strData == null)
            {
                return result.GetBytes();
            }
            if (iOffset > strData.Length - 1)
            {
                return result.GetBytes();
            }
            if (aiNextOffset == null)
            {
                return result.GetBytes();
            }
            // Set by every recognised command. If it is still false at the end and exceptions are
            // requested, error 106 is thrown.
            bool bFindCommand = false;
            int iNumber = 0;
            bool bHaveNumber = false;
            // Starts at 1 to account for the '|' itself; every consumed character adds to it.
            int iOldOffset = 1;
            // Stays true while the sequence may take a numeric argument. A matched attribute
            // command or an overflowing number sets it false, which skips the argument-taking
            // commands below.
            bool bNoCommand = true;
            String targetStr = strData.Substring(iOffset);
            /* Acquisition of the number used as an argument. */
            if (Char.IsDigit(strData[iOffset]))
            {
                int jOffset = iOffset;
                long iContainer = 0;
                try
                {
                    while (Char.IsDigit(strData[jOffset]))
                    {
                        iLen++;
                        iContainer = iContainer * 10 + (int)Char.GetNumericValue(strData[jOffset]);
                        if (iContainer > System.Int32.MaxValue)
                        {
                            bNoCommand = false;
                            if (iContainer < 922337203685477580L)
                            {
                                jOffset++;
                                continue;
                            }
                            break;
                        }
                        iNumber = (int)iContainer;
                        jOffset++;
                    }
                }
                catch (Exception)
                {
                    // Reached when the digits run to the end of the string and indexing past the
                    // end throws. Nothing is produced, and only the '|' counts as consumed.
                    aiNextOffset[0] = 1;
                    return result.GetBytes();
                }
                // iOldOffset now also counts the digits. iOffset and targetStr move to the first
                // character after them.
                iOldOffset += jOffset - iOffset;

                iOffset = jOffset;
                targetStr = strData.Substring(iOffset);
                bHaveNumber = true;
            }
            else if (targetStr.StartsWith("tL") ||
                    targetStr.StartsWith("bL") ||
                    targetStr.StartsWith("sL") ||
                    targetStr.StartsWith("bC") ||
                    targetStr.StartsWith("iC") ||
                    targetStr.StartsWith("rvC") ||
                    targetStr.StartsWith("tbC") ||
                    targetStr.StartsWith("tpC") ||
                    targetStr.StartsWith("cA") ||
                    targetStr.StartsWith("rA") ||
                    targetStr.StartsWith("lA") ||
                    targetStr.StartsWith("N") ||
                    targetStr.StartsWith(ESC_BOLD_CANCEL) ||
                    /* /bC */
                    targetStr.StartsWith(ESC_ITALIC_CANCEL) ||
                    /* /iC */
                    targetStr.StartsWith(ESC_REVERSE_VIDEO_CANCEL) ||
                    /* /rvC */
                    targetStr.StartsWith(ESC_SUBSCRIPT_CANCEL) ||
                    /* /tbC */
                    targetStr.StartsWith(ESC_SUPERSCRIPT_CANCEL))

            /* /tpC */
            {
                /* Uses the commands only with iNx or fx. */
                if (targetStr.StartsWith("tL"))
                {
                    /* tL */
                    iOldOffset += 2;
                    bNoCommand = false;
                    bFindCommand = true;
                    // Logo requests produce no bytes here. m_iLogoType is 1 for tL and 2 for bL,
                    // and the caller acts on it through InsertLogo.
                    m_iLogoType = 1;
                }
                else if (targetStr.StartsWith("bL"))
                {
                    /* bL */
                    iOldOffset += 2;
                    bNoCommand = false;
                    bFindCommand = true;
                    m_iLogoType = 2;
                }
                else if (targetStr.StartsWith("sL"))
                {
                    /* sL */
                    iOldOffset += 2;
                    // The stamp command takes no argument.
                    result.Append(CreateStampCommand(bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("bC"))
                {
                    /* bC */
                    iOldOffset += 2;
                    // The enable forms of bold, italic, reverse video, subscript and superscript
                    // pass true. The cancel forms further down pass false to the same builders.
                    result.Append(CreateBoldCommand(true, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("iC"))
                {
                    /* iC */
                    iOldOffset += 2;
                    result.Append(CreateItalicCommand(true, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("rvC"))
                {
                    /* rvC */
                    iOldOffset += 3;
                    result.Append(CreateReverseVideoCommand(true, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("tbC"))
                {
                    /* tbC */
                    iOldOffset += 3;
                    result.Append(CreateSubScriptCommand(true, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("tpC"))
                {
                    /* tpC */
                    iOldOffset += 3;
                    result.Append(CreateSuperScriptCommand(true, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("cA"))
                {
                    /* cA */
                    iOldOffset += 2;
                    m_bAbsoluteAlign = true;
                    if (m_iAlignment != - 2)
                    {
                        m_iBeforAlignment = m_iAlignment;
                        m_iAlignment = - 2;
                        bNoCommand = false;
                        bFindCommand = true;
                    }
                    else
                    {
                        m_iBeforAlignment = m_iAlignment;
                    }
                }
                else if (targetStr.StartsWith("rA"))
                {
                    /* rA */
                    iOldOffset += 2;
                    m_bAbsoluteAlign = true;
                    if (m_iAlignment != - 3)
                    {
                        m_iBeforAlignment = m_iAlignment;
                        m_iAlignment = - 3;
                        bNoCommand = false;
                        bFindCommand = true;
                    }
                    else
                    {
                        m_iBeforAlignment = m_iAlignment;
                    }
                }
                else if (targetStr.StartsWith("lA"))
                {
                    /* lA */
                    iOldOffset += 2;
                    m_bAbsoluteAlign = true;
                    if (m_iAlignment != - 1)
                    {
                        m_iBeforAlignment = m_iAlignment;
                        m_iAlignment = - 1;
                        bNoCommand = false;
                        bFindCommand = true;
                    }
                    else
                    {
                        m_iBeforAlignment = m_iAlignment;
                        bNoCommand = false;
                        bFindCommand = true;
                    }
                }
                else if (targetStr.StartsWith("N"))
                {
                    /* N */
                    iOldOffset++;
                    // N resets alignment to left and emits cancel commands for any active
                    // attributes, then clears the attribute fields.
                    if (m_iAlignment != - 1)
                    {
                        m_iBeforAlignment = m_iAlignment;
                        m_iAlignment = - 1;
                    }
                    result.Append(CreateNormalAttributeCommand());
                    ResetCharacterAttribute();
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith(ESC_BOLD_CANCEL))
                {
                    /* /bC */
                    iOldOffset += ESC_BOLD_CANCEL.Length;
                    result.Append(CreateBoldCommand(false, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith(ESC_ITALIC_CANCEL))
                {
                    /* /iC */
                    iOldOffset += ESC_ITALIC_CANCEL.Length;
                    result.Append(CreateItalicCommand(false, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith(ESC_REVERSE_VIDEO_CANCEL))
                {
                    /* /rvC */
                    iOldOffset += ESC_REVERSE_VIDEO_CANCEL.Length;
                    result.Append(CreateReverseVideoCommand(false, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith(ESC_SUBSCRIPT_CANCEL))
                {
                    /* /tbC */
                    iOldOffset += ESC_SUBSCRIPT_CANCEL.Length;
                    result.Append(CreateSubScriptCommand(false, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith(ESC_SUPERSCRIPT_CANCEL))
                {
                    /* /tpC */
                    iOldOffset += ESC_SUPERSCRIPT_CANCEL.Length;
                    result.Append(CreateSuperScriptCommand(false, bThrowException));
                    bNoCommand = false;
                    bFindCommand = true;
                }
            } // End of printer command
            else if (bThrowException)
            {
                // Runs only when exceptions are requested. It looks ahead for 'R', then 's', 'h',
                // 'w', 'a', 't', 'd' and 'e' in order, with each search starting where the
                // previous match was found. A failed search returns -1, and the next IndexOf with
                // a start of -1 throws ArgumentOutOfRangeException. The empty catch absorbs that,
                // leaving the remaining offsets at -1.
                int intOffsetR = - 1;
                int intOffsetS = - 1;
                int intOffsetH = - 1;
                int intOffsetW = - 1;
                int intOffsetA = - 1;
                int intOffsetT = - 1;
                int intOffsetD = - 1;
                int intOffsetE = - 1;
                try
                {
                    intOffsetR = strData.IndexOf('R', (iOffset + 1));
                    intOffsetS = strData.IndexOf('s', intOffsetR);
                    intOffsetH = strData.IndexOf('h', intOffsetS);
                    intOffsetW = strData.IndexOf('w', intOffsetH);
                    intOffsetA = strData.IndexOf('a', intOffsetW);
                    intOffsetT = strData.IndexOf('t', intOffsetA);
                    intOffsetD = strData.IndexOf('d', intOffsetT);
                    intOffsetE = strData.IndexOf('e', intOffsetD);
                }
                catch
                {
                }
                // guess ESP Position Information
                if (((intOffsetR - iOffset) < 10) && (0 <= intOffsetR && intOffsetR < intOffsetS) && (intOffsetS < intOffsetH) && (intOffsetH < intOffsetW) && (intOffsetW < intOffsetA) && (intOffsetA < intOffsetT))
                {
                    // When an 'R' lies within ten characters of iOffset and the letters through
                    // 't' follow in order, the sequence is rewritten as a length-prefixed barcode.
                    // The new text is everything before iOffset, then the count of characters
                    // after 'R', then 'R' and the rest; characters between iOffset and the 'R' are
                    // dropped. Example: with 19 characters after 'R', "19" is inserted, iOldOffset
                    // grows by 2, and iOffset lands on the 'R', so the R branch below handles it.
                    String esc_pp_command = strData.Substring(0, iOffset);
                    String esc_pp_information = strData.Substring(intOffsetR, strData.Length-intOffsetR);

                    iNumber = esc_pp_information.Length - 1;
                    strData = esc_pp_command + iNumber + esc_pp_information;
                    iOldOffset += (iNumber.ToString()).Length;
                    iOffset = esc_pp_command.Length + iOldOffset - 1;
                    targetStr = strData.Substring(iOffset);
                    bNoCommand = true;

                }
            }

            // Commands that take an argument. bHaveNumber tells each builder whether a number was
            // given, and iNumber is 0 when it was not.
            if (bNoCommand)
            {
                if (targetStr.StartsWith("P"))
                {
                    /* P */
                    iOldOffset++;
                    // A cut that produces bytes before any text or feed raises the NeedFeed flag.
                    // Every P counts as one receipt cut, even when no bytes come back.
                    byte[] command = CreatePaperCutCommand(bHaveNumber, iNumber, bThrowException);
                    if (m_iNeedFeed == - 1 && command.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    result.Append(command);
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("fP"))
                {
                    /* fP */
                    iOldOffset += 2;
                    // fP produces a unit feed plus a cut through CreateFeedCutCommand, which also
                    // moves the cursor to 0.
                    result.Append(CreateFeedCutCommand(bHaveNumber, iNumber, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("sP"))
                {
                    /* sP */
                    iOldOffset += 2;
                    result.Append(CreateStampCutCommand(bHaveNumber, iNumber, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("B"))
                {
                    /* B */
                    iOldOffset++;
                    // The bitmap number comes from the argument, and the emitted bytes are added
                    // to the transmitted image size.
                    byte[] command = CreateBitmapCommand(iNumber, bThrowException);
                    if (m_iNeedFeed == - 1 && command.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    result.Append(command);
                    m_objPrinterSetting.IncrementTransmitImageSize(command.Length);
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("lF"))
                {
                    /* lF */
                    iOldOffset += 2;
                    result.Append(CreateFeedLinesCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;
                    // The line-feed count adds iNumber, which is 0 when no number was given.
                    m_objPrintStruct.SetLineFeedCount(iNumber);
                }
                else if (targetStr.StartsWith("uF"))
                {
                    /* uF */
                    iOldOffset += 2;
                    result.Append(CreateFeedUnitsCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("rF"))
                {
                    /* rF */
                    iOldOffset += 2;
                    result.Append(CreateFeedReverseCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("E"))
                {
                    /* E */
                    if (!bHaveNumber)
                    {
                        iNumber = 1;
                    }
                    else if (iNumber > 999)
                    {
                        iNumber = 999;
                    }
                    // If fewer characters follow the 'E' than requested, error 106 is thrown, or
                    // the count shrinks to what remains after the 'E'.
                    if (strData.Length <= iOffset + iNumber)
                    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                        }
                        else
                        {
                            iNumber = strData.Length - 1 - iOffset;
                        }
                    }
                    iOldOffset += iNumber + 1;
                    if (iNumber > 0)
                    {
                        int uIndex = iOffset + 1;
                        byte[] cBTmp = null;
                        int[] cBmulti = new int[1];
                        // The data are encoded with the code page for the properties' character
                        // set. If that fails with any exception, the system default encoding is
                        // used instead.
                        int index = m_objPrinterCommonProperties.GetCharacterSet();
                        char[] strU = strData.ToCharArray(uIndex, iNumber);
                        try
                        {
                            cBmulti[0] = ByteArray.GetCodePageIndex(index);
                            System.Text.Encoder uEnc = System.Text.Encoding.GetEncoding(ByteArray.GetCodePageString(cBmulti[0])).GetEncoder();
                            cBTmp = new byte[uEnc.GetByteCount(strU, 0, strU.Length, false)];
                            uEnc.GetBytes(strU, 0, strU.Length, cBTmp, 0, false);
                        }
                        catch (Exception)
                        {
                            var defEnc = System.Text.Encoding.Default.GetEncoder();
                            cBTmp = new byte[defEnc.GetByteCount(strU, 0, strU.Length, false)];
                            defEnc.GetBytes(strU, 0, strU.Length, cBTmp, 0, false);
                        }
                        result.Append(cBTmp);
                        // Raises the read-once ESCCommandIncluded flag.
                        m_bESCCommandIncluded = true;
                    }
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("fT"))
                {
                    /* fT */
                    if (!bHaveNumber)
                    {
                        // Without a number, fT selects typeface 0, unless exceptions are
                        // requested, in which case it throws 111.
                        if (!bThrowException)
                        {
                            iNumber = 0;
                        }
                        else
                        {
                            throw new PrinterCommandException(111, "Font set is not supported.");
                        }
                    }
                    iOldOffset += 2;
                    // NeedFeed is raised only if the typeface actually changes, bytes were
                    // produced, and nothing was output before.
                    bool bFontTypefaceChange = iNumber != m_objPrinterSetting.GetFontTypeface();
                    byte[] command = CreateFontTypefaceCommand(iNumber, bThrowException);
                    if (bFontTypefaceChange && m_iNeedFeed == - 1 && command.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    result.Append(command);
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("uC"))
                {
                    /* uC */
                    iOldOffset += 2;
                    result.Append(CreateUnderlineCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("rC"))
                {
                    /* rC */
                    iOldOffset += 2;
                    result.Append(CreateColorCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("sC"))
                {
                    /* sC */
                    iOldOffset += 2;
                    result.Append(CreateShadingCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("C"))
                {
                    /* C */
                    iOldOffset++;
                    // C maps its argument to multipliers: 1 normal, 2 double width, 3 double
                    // height, 4 both. Anything else, including a missing number (0), consumes only
                    // the '|' and returns empty bytes, or throws 106 when requested.
                    int iWidth = 1;
                    int iHeight = 1;
                    switch (iNumber)
                    {
                        default:
                            aiNextOffset[0] = 1;
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "It is not escape sequence.");
                            }
                            return result.GetBytes();

                        case 2: 
                            iWidth = 2;
                            break;
                        case 3:
                            iHeight = 2;
                            break;

                        case 4: 
                            iWidth = 2;
                            iHeight = 2;
                            break;

                        case 1: 
                            break;

                    } // End of switch

                    byte[] command = new byte[0];
                    try
                    {
                        // An error 106 from the size builder is rethrown as 111, and other codes
                        // pass through; this happens even when bThrowException is false.
                        command = CreateFontSizeCommand(iHeight, iWidth , bThrowException);
                    }
                    catch (PrinterCommandException ex)
                    {
                        if (ex.GetErrorCode() == 106)
                        {
                            throw new PrinterCommandException(111, ex.Message);
                        }
                        else
                        {
                            throw ex;
                        }
                    }
                    result.Append(command);
                    bFindCommand = true;

                } // End "C"
                else if (targetStr.StartsWith("hC"))
                {
                    /* hC */
                    iOldOffset += 2;
                    // hC sets the width to the argument (default 1) and keeps the current height
                    // m_aiFontSize[1]. vC below does the reverse.
                    if (!bHaveNumber)
                    {
                        iNumber = 1;
                    }
                    result.Append(CreateFontSizeCommand(m_aiFontSize[1], iNumber, bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("vC"))
                {
                    /* vC */
                    iOldOffset += 2;
                    if (!bHaveNumber)
                    {
                        iNumber = 1;
                    }
                    result.Append(CreateFontSizeCommand(iNumber, m_aiFontSize[0], bThrowException));
                    bFindCommand = true;
                }
                else if (targetStr.StartsWith("fC"))
                {
                    /* fC */
                    iOldOffset += 2;
                    // fC builds an RGB color command from the argument.
                    result.Append(CreateRGBColorCommand(bHaveNumber, iNumber, bThrowException));
                    bFindCommand = true;

                }
                else if (targetStr.StartsWith("R"))
                {
                    /* R */
                    iOldOffset ++;
                    // A length above 999999999 or longer than nine digits is rejected by consuming
                    // nothing past the '|'.
                    if (iNumber > 999999999 || iLen > 9)
                    {
                        iOldOffset = 1;
                    }
                    else
                    {
                        // R takes iNumber characters of barcode attribute text after the 'R'. An
                        // empty rest, a zero length or too little text throws 106 when requested.
                        // Otherwise a zero length consumes just the digits and 'R' and returns no
                        // bytes, while a short text uses everything that is left.
                        String strRestData = strData.Substring(iOffset + 1);
                        // String with 00 in iNumber is possible.
                        if ((strRestData == "" || iNumber == 0) || strRestData.Length < iNumber)
                        {
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                            }
                            else
                            {
                                if (iNumber == 0)
                                {
                                    aiNextOffset[0] = iOldOffset;
                                    return (new byte[0]);
                                }
                                else
                                {
                                    iNumber = strRestData.Length;
                                }
                            }
                        }
                        // Characters beyond the stated length stay in the string for the caller to
                        // scan as ordinary input.
                        if (strRestData.Length > iNumber)
                        {
                            strRestData = strRestData.Substring(0, (0 + iNumber) - 0);
                        }
                        byte[] command = CreateBarCodeCommand(iNumber, strRestData, bThrowException);
                        if (m_iNeedFeed == - 1 && command.Length != 0)
                        {
                            m_iNeedFeed = 1;
                        }
                        result.Append(command);
                        bFindCommand = true;
                        // The attribute text counts toward the consumed characters, so the caller
                        // skips it.
                        iOldOffset += iNumber;
                    }
                } // End of command check
            }
            else if (targetStr.StartsWith("R"))
            {
                // An R whose number overflowed consumes nothing past the '|'.
                iOldOffset = 1;
            }
            aiNextOffset[0] = iOldOffset;
            // Unrecognised or rejected sequences throw only when exceptions are requested;
            // otherwise the bytes gathered so far are returned.
            if (!bFindCommand && bThrowException)
            {
                throw new PrinterCommandException(106, "It is not escape sequence.");
            }
            return result.GetBytes();
        }

        /// <summary>
        /// Ignores both arguments and returns a four-byte placeholder: ESC, '$' and two zero bytes.
        /// UpdateAlignment later overwrites bytes 2 and 3 with the computed offset, low byte first,
        /// at the index saved in m_iAlignmentCommandOffset.
        /// </summary>
        protected override byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
        {
            ByteArray objCommand = new ByteArray("\u001B$\0\0");
            return objCommand.GetBytes();
        }

        /// <summary>
        /// Builds a reset sequence in this order: first a carriage return when a non-left-aligned
        /// line is open and the station allows it; then the default font, only for typeface 0; then
        /// a cancel for each active attribute; then an RGB color command with 0 and, when m_iColor
        /// is not 1, a color command for 1; then a zero-offset alignment placeholder and left
        /// margin 0. A PrinterCommandException stops the sequence early, but the bytes already
        /// appended are kept.
        /// </summary>
        protected override byte[] CreateNormalCommand()
        {
            ByteArray command = new ByteArray();
            int iStation = m_objPrinterSetting.GetStation();
            if ((m_iAlignment != - 1) && (m_iCursorPosition != 0) && m_abCanCR[iStation])
            {
                command.Append("\r");
                m_iCursorPosition = 0;
            }
            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                command.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStation));
            }
            try
            {
                if (m_bBold)
                {
                    command.Append(CreateBoldCommand(false, false));
                }
                if (m_iUnderLineThickness != 0)
                {
                    command.Append(CreateUnderlineCommand(true, 0, false));
                }
                if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                {
                    command.Append(CreateFontSizeCommand(1, 1, false));
                }
                if (m_bItalic)
                {
                    command.Append(CreateItalicCommand(false, false));
                }
                command.Append(CreateRGBColorCommand(true, 0, false));
                if (m_iColor != 1)
                {
                    command.Append(CreateColorCommand(true, 1, false));
                }
                if (m_bReverseVideo)
                {
                    command.Append(CreateReverseVideoCommand(false, false));
                }

                command.Append(CreateAlignmentCommand(- 1, false));

                command.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
            }
            catch (PrinterCommandException)
            {

            }
            return command.GetBytes();
        }

        /// <summary>
        /// Builds a barcode from attribute text that begins with 's' and ends with 'e'.
        /// ParseBarCodeAttribute is given each consecutive marker pair in turn (s/h, h/w, w/a, a/t,
        /// t/d), yielding type, height, width, text position and font, and it advances a shared
        /// offset. Each failed check returns empty bytes, or throws when exceptions are requested.
        /// </summary>
        protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
        {
            // Station 1 is replaced by the slip selection before the capability lookups.
            int iStationPrinter = m_objPrinterSetting.GetStation();
            if (iStationPrinter == 1)
            {
                iStationPrinter = m_objPrinterSetting.GetSlipSelection();
            }
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStationPrinter))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                return (new byte[0]);
            }
            String setHeight = "s";
            String setWidth = "h";
            String setAlignment = "w";
            String setTextPosition = "a";
            String setFontType = "t";
            String setHRIChar = "d";
            String setEnd = "e";
            int[] foffset = new int[1];
            foffset[0] = 0;
            // The shape test on the first and last character comes before any parsing.
            if (!((strAttribute.StartsWith(setHeight)) && (strAttribute.EndsWith(setEnd))))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return (new byte[0]);
            }
            int iBarCodeType = ParseBarCodeAttribute(strAttribute, setHeight, setWidth, ref foffset[0]);
            int iHeight = ParseBarCodeAttribute(strAttribute, setWidth, setAlignment, ref foffset[0]);
            int iWidth = ParseBarCodeAttribute(strAttribute, setAlignment, setTextPosition, ref foffset[0]);
            int iHRIPosition = ParseBarCodeAttribute(strAttribute, setTextPosition, setFontType, ref foffset[0]);
            int iHRIFont = ParseBarCodeAttribute(strAttribute, setFontType, setHRIChar, ref foffset[0]);
            int iOffset = foffset[0];
            // Index of the trailing 'e'. A type below 0, a non-positive height or width, or an
            // offset outside 0..iEnd is rejected.
            int iEnd = strAttribute.Length - 1;
            
            if (iBarCodeType < 0 || iHeight <= 0 || iWidth <= 0 || iOffset < 0 || iEnd < 0 || iOffset > iEnd)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return (new byte[0]);
            }
            // The data start one past the offset left by the last parse and stop just before the
            // trailing 'e'.
            String strBarCodeData = strAttribute.Substring(iOffset + 1, (iEnd - (iOffset + 1)));
            int iRotationMode = m_objPrinterSetting.GetRotationMode();
            int[] iKinds = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStationPrinter);
            // Rotation modes 257, 258 and 259 are accepted only if they appear in the station's
            // barcode rotation list.
            if (iRotationMode == 258 || iRotationMode == 257)
            {
                bool bSupportFlag = false;
                for (int i = 0; i < iKinds.Length; i++)
                {
                    if (iKinds[i] == iRotationMode)
                    {
                        bSupportFlag = true;
                        break;
                    }
                }
                if (!bSupportFlag)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    return (new byte[0]);
                }
            }
            if (iRotationMode == 259)
            {
                bool bSupportFlag = false;
                for (int i = 0; i < iKinds.Length; i++)
                {
                    if (iKinds[i] == iRotationMode)
                    {
                        bSupportFlag = true;
                        break;
                    }
                }
                if (!bSupportFlag)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    return (new byte[0]);
                }
            }
            // Station 4 is refused a barcode.
            if (iStationPrinter == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                return (new byte[0]);
            }
            ByteArray command = new ByteArray();
            // A partly written line is ended in the caller's buffer first, so the barcode starts
            // on its own line. This feed stays even if barcode creation fails below.
            if (m_iCursorPosition != 0)
            {
                FeedLine("\n", m_objTempCommandData);
            }
            // The flag passed to the barcode creator is true for every rotation mode except 1.
            bool bImmediateUpsideDown = false;
            if (iRotationMode != 1)
            {
                bImmediateUpsideDown = true;
            }
            byte[] retCommand = new byte[0];
            BarCodeCommandStruct objBarCode = null;
            try
            {
                // IllegalParameterException and PrintBarCodeException both become error 106, and
                // any other exception becomes -1.
                BaseBarCodeCommandCreator barCodeInstance = m_objCommonPrinterService.CreateBarCodeInstance(iStationPrinter, iHeight, iWidth, iHRIPosition, iHRIFont, iRotationMode);
                byte[] baBarCodeData = m_objCommonPrinterService.ConvertBarCodeData(strBarCodeData, iBarCodeType);
                objBarCode = barCodeInstance.CreateBarCodeCommand(iBarCodeType, baBarCodeData, bImmediateUpsideDown);
                retCommand = objBarCode.GetCommand();
            }
            catch (IllegalParameterException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return (new byte[0]);
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return (new byte[0]);
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
                }
                return (new byte[0]);
            }
            // Statistics are recorded before the empty-command check, so a barcode that yields no
            // bytes is still counted.
            m_objPrintStruct.SetCharPrintedCount(objBarCode.GetHeight(), objBarCode.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationPrinter), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationPrinter), m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);

            if (retCommand.Length == 0)
            {
                return (new byte[0]);
            }
            // For rotation 259, the barcode bytes are wrapped between GetCommandUpsideDown(false)
            // and GetCommandUpsideDown(true).
            if (iRotationMode == 259)
            {
                command.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            // With non-left alignment and the station's alignment capability, alignment -1 is sent
            // before the barcode.
            if ((m_iAlignment != - 1) && m_objDeviceCapabilityStruct.GetCapAlignment(iStationPrinter))
            {
                command.Append(m_objCommandCreator.GetCommandAlignment(- 1, iStationPrinter));
            }
            command.Append(retCommand);
            if (iRotationMode == 259)
            {
                command.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }
            iStationPrinter = m_objPrinterSetting.GetStation();
            if (iStationPrinter == 1)
            {
                iStationPrinter = m_objPrinterSetting.GetSlipSelection();
            }
            if (iStationPrinter == 4)
            {
                return (new byte[0]);
            }
            // A returned barcode leaves the cursor at line start.
            m_iCursorPosition = 0;
            return command.GetBytes();
        }

        /// <summary>
        /// Builds a stored-bitmap command for numbers 1 to 20 on stations with bitmap capability.
        /// For rotation 257 or 258 it returns empty bytes, and throws only when the mode is missing
        /// from the station's list. For 259 it checks the list, uses print style 259 and may wrap
        /// the image in upside-down commands. Any other mode uses print style 1.
        /// </summary>
        protected override byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
        {
            int iStationPrinter = m_objPrinterSetting.GetStation();
            if (iStationPrinter == 1)
            {
                iStationPrinter = m_objPrinterSetting.GetSlipSelection();
            }
            if (!m_objPrinterCommonProperties.GetCapStnBitmap(iStationPrinter))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap print is not supported.");
                }
                return (new byte[0]);
            }
            // Bitmap numbers outside 1..20 are rejected with 111, or with empty bytes.
            if (iNumber < 1 || iNumber > 20)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap number is not supported.");
                }
                return (new byte[0]);
            }
            int iRotationMode = m_objPrinterSetting.GetRotationMode();
            int[] iKinds = m_objPrinterCommonProperties.GetStnBitmapRotationList(iStationPrinter);
            int iPrintStyle;
            if (iRotationMode == 258 || iRotationMode == 257)
            {
                bool bSupportFlag = false;
                for (int i = 0; i < iKinds.Length; i++)
                {
                    if (iKinds[i] == iRotationMode)
                    {
                        bSupportFlag = true;
                        break;
                    }
                }
                if (!bSupportFlag)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate90");
                    }
                }
                return (new byte[0]);
            }
            else
            {
                iPrintStyle = 1;
            }
            if (iRotationMode == 259)
            {
                bool bSupportFlag = false;
                for (int i = 0; i < iKinds.Length; i++)
                {
                    if (iKinds[i] == iRotationMode)
                    {
                        bSupportFlag = true;
                        break;
                    }
                }
                if (!bSupportFlag)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate180");
                    }
                    return (new byte[0]);
                }
                // The print style passed to the bitmap store is 259 for this rotation and 1
                // otherwise.
                iPrintStyle = 259;
            }
            if (iStationPrinter == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap print is not supported.");
                }
                else
                {
                    return (new byte[0]);
                }
            }
            ByteArray comamnd = new ByteArray();
            // As with barcodes, a partly written line is ended in the caller's buffer so the image
            // starts on a new line.
            if (m_iCursorPosition != 0)
            {
                FeedLine("\n", m_objTempCommandData);
            }
            byte[] bitpic = new byte[0];
            try
            {
                // Any failure fetching the stored image leaves bitpic empty, which returns empty
                // bytes just below.
                bitpic = m_objSetBitmap.GetPrintingCommand(iNumber, iPrintStyle);
            }
            catch (Exception)
            {
            }
            if (bitpic.Length == 0)
            {
                return (new byte[0]);
            }
            bool bImmediateUpsideDown = true;
            // For 259, the upside-down wrapping is skipped if bit 256 is set in the command type
            // of the image's sideways information. A failure reading that information keeps the
            // wrapping.
            if (iRotationMode == 259)
            {
                try
                {
                    SidewayPrintImageStruct sidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                    if (sidewayPrintImageStruct != null)
                    {
                        int commandType = sidewayPrintImageStruct.GetCommandType();
                        if ((commandType & 256) == 256 || (commandType & 768) == 768)
                        {
                            bImmediateUpsideDown = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            if (((iRotationMode == 259) && bImmediateUpsideDown))
            {
                comamnd.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            if ((m_iAlignment != - 1) && m_objDeviceCapabilityStruct.GetCapAlignment(iStationPrinter))
            {
                comamnd.Append(m_objCommandCreator.GetCommandAlignment(- 1, iStationPrinter));
            }
            comamnd.Append(bitpic);
            if (((iRotationMode == 259) && bImmediateUpsideDown))
            {
                comamnd.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }
            // The image leaves the cursor at line start.
            m_iCursorPosition = 0;
            SidewayPrintImageStruct stAspectInfo = null;
            try
            {
                // Aspect data for statistics are read with mode 258 whatever rotation is in use.
                // PrinterImageException and IllegalParameterException only skip the count.
                stAspectInfo = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                m_objPrintStruct.SetCharPrintedCount(stAspectInfo.GetDotHeight(), stAspectInfo.GetDotHeight(), stAspectInfo.GetDotWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationPrinter), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationPrinter), m_objPrinterSetting.GetLineSpacing());
            }
            catch (PrinterImageException)
            {
                /* Failed in the acquisition of the aspect ratio which even so when printing was not important,
                   even if had been warned the reconciliation would not break down. */
            }
            catch (IllegalParameterException)
            {
                /* see above */
            }
            return comamnd.GetBytes();
        }

        /// <summary>
        /// Same reset as CreateNormalCommand but without the alignment placeholder and left margin.
        /// CreatePrintCommand uses it at the end of each call, and CheckESC uses it for N.
        /// </summary>
        protected virtual byte[] CreateNormalAttributeCommand()
        {
            ByteArray command = new ByteArray();
            int iStation = m_objPrinterSetting.GetStation();
            if (m_iAlignment != - 1 && m_iCursorPosition != 0 && m_abCanCR[iStation])
            {
                command.Append("\r");
                m_iCursorPosition = 0;
            }
            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                command.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStation));
            }
            try
            {
                if (m_bBold)
                {
                    command.Append(CreateBoldCommand(false, false));
                }
                if (m_iUnderLineThickness != 0)
                {
                    command.Append(CreateUnderlineCommand(true, 0, false));
                }
                if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                {
                    command.Append(CreateFontSizeCommand(1, 1, false));
                }
                if (m_bItalic)
                {
                    command.Append(CreateItalicCommand(false, false));
                }
                command.Append(CreateRGBColorCommand(true, 0, false));
                if (m_iColor != 1)
                {
                    command.Append(CreateColorCommand(true, 1, false));
                }
                if (m_bReverseVideo)
                {
                    command.Append(CreateReverseVideoCommand(false, false));
                }
            }
            catch (PrinterCommandException)
            {

            }
            return command.GetBytes();
        }

        /// <summary>
        /// Patches the latest placeholder only while an explicit alignment is active and a
        /// placeholder index is recorded. The offset comes from m_iBeforAlignment: right is line
        /// width minus text width, center is half of that, and left or any other value is 0.
        /// Example: width 512 and text 100 give right 412, written as 0x9C then 0x01, and center
        /// 206, written as 0xCE then 0x00. Afterwards the index, width and alignment-to-apply are
        /// reset regardless, so each placeholder is patched at most once.
        /// </summary>
        protected virtual void UpdateAlignment(ByteArray objCommandData)
        {
            if (m_bAbsoluteAlign && (m_iAlignmentCommandOffset != - 1))
            {
                int iOffset = 0;
                int iLineWidth = m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation());
                if (m_iBeforAlignment == - 3)
                {
                    iOffset = iLineWidth - m_iAlignmentStringWidth;
                }
                else if (m_iBeforAlignment == - 2)
                {
                    iOffset = (iLineWidth - m_iAlignmentStringWidth) / 2;
                }
                else if (m_iBeforAlignment == - 1)
                {
                    iOffset = 0;
                }
                // The offset is stored little-endian in bytes 2 and 3 of the placeholder, and bits
                // above 16 are dropped.
                objCommandData.SetAt(m_iAlignmentCommandOffset + 2, iOffset & 0xFF);
                objCommandData.SetAt(m_iAlignmentCommandOffset + 3, (iOffset & 0xFF00) >> 8);
            }
            m_iAlignmentCommandOffset = - 1;
            m_iAlignmentStringWidth = 0;
            m_iBeforAlignment = m_iAlignment;
        }
        
        /// <summary>
        /// Builds the cut first, then places a unit feed of the head-to-cutter distance in front of
        /// it, so the feed bytes come first. The cursor goes to 0, and NeedFeed moves from -1 to 0
        /// when anything was produced.
        /// </summary>
        protected override byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray command = new ByteArray();
            command.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));
            ByteArray retCommand = new ByteArray();
            m_iBeforAlignment = m_iAlignment;
            int iStation = m_objPrinterSetting.GetStation();
            int iLength = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStation);
            retCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iLength));
            retCommand.Append(command.GetBytes());
            m_iCursorPosition = 0;
            if (retCommand.Length() != 0 && m_iNeedFeed == - 1)
            {
                m_iNeedFeed = 0;
            }
            return retCommand.GetBytes();
        }

        /// <summary>
        /// Appends the feed text. For non-left alignment, it then patches the open placeholder with
        /// the current alignment. The segment width is cleared either way.
        /// </summary>
        protected virtual void FeedLine(String feedCommand, ByteArray objCommandData)
        {
            objCommandData.Append(feedCommand);
            if (m_iAlignment != - 1)
            {
                m_iBeforAlignment = m_iAlignment;
                UpdateAlignment(objCommandData);
            }
            m_iAlignmentStringWidth = 0;
        }

        /// <summary>
        /// Clears per-call state. The settings, properties, creator, bitmap store and capability
        /// references become null, and the station flags become new three-element arrays of false.
        /// Attributes return to their defaults: color 1, size 1×1, left alignment, no logo.
        /// Placeholder tracking is cleared only for non-left alignment, and CreatePrintCommand
        /// reinitialises it at the start of every call.
        /// </summary>
        protected virtual void ResetInstance()
        {
            if (m_iAlignment != - 1)
            {
                m_iAlignmentStringWidth = 0;
                m_iAlignmentCommandOffset = - 1;
            }
            m_objDeviceCapabilityStruct = null;
            m_objPrinterSetting = null;
            m_objSetBitmap = null;
            m_objCommandCreator = null;
            m_objPrinterCommonProperties = null;
            m_iCursorPosition = 0;
            m_abKanji = new bool[3];
            m_abCanCR = new bool[3];
            m_bBold = false;
            m_iUnderLineThickness = 0;
            m_bItalic = false;
            m_iColor = 1;
            m_bReverseVideo = false;
            m_aiFontSize = new int[]{1,1};
            m_iAlignment = - 1;
            m_iLogoType = 0;
        }
    }
}
