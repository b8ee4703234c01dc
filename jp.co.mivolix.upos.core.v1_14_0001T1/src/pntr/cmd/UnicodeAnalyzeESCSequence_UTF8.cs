/*
 * Turns text that contains embedded ESC | sequences into printer command bytes for a station whose
 * text is sent as UTF-8, and adds helpers for barcodes and Chinese byte checks. CreatePrintCommand
 * walks the text one UTF-16 unit at a time and collects ordinary characters into a pending run. It
 * writes that run in one UTF-8 append whenever a line end, escape sequence, registered user
 * character, width-class change, control code or line wrap interrupts it. Alongside the bytes it
 * keeps a strike-through helper, print statistics and cursor fields in step, and writes the
 * buffer's encoding state back into the printer setting at the end. SetDeviceInfoFileName and
 * SetUnicodeCharacterControl store state that CreatePrintCommand reads, so they take effect from
 * the next call. CreateBarCodeCommand parses an embedded barcode attribute, checks station and
 * rotation support, returns the barcode bytes and marks the line as ended; the GB2312 and GB18030
 * checks classify byte sequences by fixed ranges.
 */
using System;
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
using PrinterStation = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterStationConst;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// Specializes the common escape-sequence analyzer so that printable text is emitted as UTF-8
    /// runs, while line ends, escape sequences, user characters and barcodes are handled one by one
    /// and kept in step with the strike-through helper and the statistics.
    /// </summary>
    public class UnicodeAnalyzeESCSequence_UTF8 : CommonAnalyzeESCSequence
    {
        /// <summary>
        /// Optional table of user-registered characters. When it is set, each character it reports
        /// as registered is replaced by the command bytes it returns, instead of being sent as
        /// UTF-8 text.
        /// </summary>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl;
        /// <summary>
        /// Passed to the output buffer's SetDeviceInfoName on every CreatePrintCommand call; it
        /// stays empty until SetDeviceInfoFileName is called.
        /// </summary>
        private String m_strDeviceInfoFileName = "";

        /// <summary>
        /// <para>Set up the device power book name.</para>
        /// </summary>
        /// <param name="strDeviceInfoFileName">Device power book name.</param>
        public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
        {
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }
        /// <summary>
        /// <para>Sets a conversion date for a user character.</para>
        /// </summary>
        /// <param name="objUnicodeCharacterControl">UnicodeCharacterControl class for a conversion date for a user character.</param>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
        {
            // Null is allowed; CreatePrintCommand then skips the user-character branch and treats
            // such characters as ordinary text.
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }
        /// <summary>
        /// Decides the width class of a character from PrinterCommandConst.uconv_index_tm. Codes
        /// 0x20 through 0x7F are always half width. For any other code the entry at that code is
        /// compared with the entry just below it: a greater value gives half width, an equal or
        /// smaller value gives full width. For example, entries 7 then 8 give half width, and
        /// entries 7 then 7 give full width.
        /// </summary>
        protected virtual bool IsFullWidthChar(char cData)
        {
            bool blRetCode = false;

            // Masking with 0xFFFF keeps the UTF-16 code unit non-negative so it can index the
            // table directly.
            long dData = cData & 0xffff;
            if (dData >= 0x0020 && dData <= 0x7F)
            {
                blRetCode = false;
            }
            else
            {
                int iKeepWidth = PrinterCommandConst.uconv_index_tm[dData - 1];
                if (PrinterCommandConst.uconv_index_tm[dData] > iKeepWidth)
                {
                    blRetCode = false;
                }
                else
                {
                    blRetCode = true;
                }
            }
            return blRetCode;
        }
        /// <summary>
        /// <para>Generate the printing command.</para>
        /// <para>Analyzes the received text data, converts it into a printer language which the unit supports, and returns the results.</para>
        /// </summary>
        /// <param name="strData">Text to convert. The Escape sequence is also included.</param>
        /// <param name="objPrinterProperties">PrinterCommonProperties.</param>
        /// <param name="objPrinterSetting">BasePrinterSetting.</param>
        /// <returns>Generated printing command.</returns>
        /// <exception cref="IllegalParameterException"></exception>
        public override byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            // Returned unchanged for empty text and when no command creator is set, so both cases
            // produce an empty command.
            byte[] byteTmp = new byte[0];
            int i = 0;
            // Start index in strTarget of the run of ordinary characters not yet written; -1 means
            // no run is open. Every branch that must write something else flushes the run first,
            // which keeps the output in input order.
            int iIndex = -1;
            // Byte offset in the output where the current printed line begins; the left-alignment
            // command is inserted here when a line is flushed.
            int iLineStart = 0;
            // True until the first printable character is seen, so the first one always sets the
            // width class of the run, whatever bIsTwoByteChar held.
            bool bFlag = true;
            // Width class of the open run; it is also passed to the strike-through helper with
            // each flushed run so that helper can measure the text.
            bool bIsTwoByteChar = false;
            int iPos = 0;
                        
            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");                
            }
            // Empty text is not an error: the statistics are reset for the station and an empty
            // command is returned, and the other two arguments are not checked in this case.
            if (strData.Equals(""))
            {
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return byteTmp;
            }
            if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }
            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            // Without a command creator no output can be built, so an empty command is returned
            // before any member state is touched.
            if (m_objCommandCreator == null)
            {
                return byteTmp;
            }

            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;

            // -1 means nothing has been output yet in this call; each printed character or line
            // end sets it to 0.
            m_iNeedFeed = -1;
            int iStation = objPrinterSetting.GetStation();
            // Statistics are rebuilt for every call, so counts never carry over from earlier text.
            m_objPrintStruct = new StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();
            ResetCharacterAttribute();

            String strTarget = strData;
            int iLength = strTarget.Length;

            UnicodeByteArray tbyteOut = new UnicodeByteArray();

            // A device with flexible fonts may register a code page for the station's current
            // font, and that code page takes precedence; -1 from GetFlexibleFontCodePage means
            // none is registered, and then the character set property is used as for any other
            // device.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                // Flexible font support
                int iDefaultFontCodepage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                
                if (iDefaultFontCodepage != -1)
                {
                    tbyteOut.SetCodePage(iDefaultFontCodepage);
                }
                else
                {
                    tbyteOut.SetCodePage(objPrinterProperties.GetCharacterSet());
                }
            }
            else
            {
                tbyteOut.SetCodePage(objPrinterProperties.GetCharacterSet());
            }
            // The casts require the setting to be a UnicodePrinterSetting, or they throw. The
            // table, charset and kanji mode left in the buffer at the end are written back to the
            // setting, so this state carries from one call to the next.
            tbyteOut.SetCharacterTable(((UnicodePrinterSetting)m_objPrinterSetting).GetCharacterTableForUnicode());
            tbyteOut.SetInternationalCharset(((UnicodePrinterSetting)m_objPrinterSetting).GetInternationalCharForUnicode());
            
            if (iPos == 0)
            {
                tbyteOut.SetKanjiMode(0);
            }
            else
            {
                tbyteOut.SetKanjiMode(((UnicodePrinterSetting)m_objPrinterSetting).GetKanjiModeForUnicode());
            }
            tbyteOut.SetDeviceInfoName(m_strDeviceInfoFileName);
            tbyteOut.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            
            // The strike-through helper receives the same encoding state as the output buffer and
            // the current attribute command, so that for each line it can later produce an
            // overstrike pass in the same encoding.
            m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
            m_objESCStrikeThrough.Initialize(strData, m_objDeviceCapabilityStruct.GetHeadType(iStation),
                tbyteOut.GetCodePage(), tbyteOut.GetCharacterTable(), tbyteOut.GetInternationalCharset(), 
                tbyteOut.GetKanjiMode(), iPos, m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

            String sTemp = "";
            // Line width that m_iWidthCursor is compared with when wrapping; the cursor grows by
            // character width times height per printed character.
            int iStationLineWidth = objPrinterProperties.GetStnLineWidth(iStation);
            m_bFirstData = false;

            // Each iteration classifies one UTF-16 unit as a line feed, a carriage return, an ESC
            // | sequence, a registered user character, a printable character or another control
            // code. Only printable characters extend the open run; every other branch flushes it
            // first.
            for (i = 0; i < iLength; i++)
            {
                char cData = strTarget[i];
                int iSurrogatedLength = 0;
                // For the first half of a surrogate pair, iSurrogatedLength makes the loop skip
                // the second half at the end of this iteration, so the pair is handled as one
                // character and stays inside one run.
                if (char.IsSurrogate(cData))
                {
                    if (i + 1 >= cData)	//To avoid buffer over flow
                    {
                        break;
                    }
                    iSurrogatedLength = 1;
                }
                
                // It corresponds to different object UnicodeCharacterControl.
                if (cData == '\n')
                {
                    // A line feed flushes the open run, emits the strike-through pass for the
                    // finished line, writes the feed and resets both cursors. m_balignmentcheck is
                    // cleared after the flush, so the next flushed line gets its alignment command
                    // again.
                    if (iIndex != -1)
                    {
                        if (m_balignmentcheck == false)
                        {
                            // ESC a 0, left alignment, is put at the start of this line. This
                            // happens only once until m_balignmentcheck is cleared again after
                            // the flush.
                            byte[] tnarrayalignment = { 0x1b, 0x61, 0x00 };
                            tbyteOut.Insert(iLineStart, tnarrayalignment);
                        }
                        sTemp = ExtractStringData(strTarget, iIndex, i);
                        tbyteOut.Append_Unicode_UTF8(sTemp);
                        m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                        iIndex = -1;
                        m_balignmentcheck = false;
                    }                    
                    // When strike-through is on, the helper's command for the finished line is
                    // appended, followed by the attribute command so the character attributes are
                    // set again. The helper is then reset and given the attribute command to start
                    // the next line.
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        tbyteOut.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(tbyteOut.GetCharacterTable()));
                        tbyteOut.Append(GetAttributeCommand());
                    }
                    m_objESCStrikeThrough.Initialize();
                    m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                    
                    tbyteOut.Append("\n");
                    // Taken after the feed is written, so an alignment insert lands at the start
                    // of the next line and not before the feed.
                    iLineStart = tbyteOut.Length();
                    m_iWidthCursor = 0;
                    m_iCursorPosition = 0;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    // A carriage return directly after the line feed is consumed here, so LF CR
                    // counts as a single line end.
                    if ((i < (iLength - 1)) && (strTarget[i + 1] == '\r'))
                    {
                        i++;

                    }
                    // Every line feed adds one line to the statistics, whether or not text was on
                    // the line.
                    m_objPrintStruct.SetLineFeedCount(1);
                }
                else if (cData == '\r')
                {
                    // A carriage return flushes the open run. It ends the line only when something
                    // was printed on it and the next character is not a line feed; with CR LF, the
                    // LF branch ends the line on the next iteration, so the pair gives one feed.
                    if (iIndex != -1)
                    {
                        sTemp = ExtractStringData(strTarget, iIndex, i);
                        tbyteOut.Append_Unicode_UTF8(sTemp);
                        m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                        iIndex = -1;
                    }
                    if ((m_iCursorPosition != 0) && ((i >= (iLength - 1)) || (strTarget[i + 1] != '\n')))
                    {
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            tbyteOut.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(tbyteOut.GetCharacterTable()));
                            tbyteOut.Append(GetAttributeCommand());
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        m_iWidthCursor = 0;
                        // Both branches write a line feed; only when the station cannot do a
                        // carriage return is that feed counted as a line in the statistics.
                        if (m_abCanCR[iStation] == true)
                        {
                            tbyteOut.Append("\n");
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        else
                        {
                            tbyteOut.Append("\n");
                            m_objPrintStruct.SetLineFeedCount(1);
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        // Like the line-feed branch, the line start and character cursor restart
                        // after the feed.
                        iLineStart = tbyteOut.Length();
                        m_iCursorPosition = 0;
                    }
                }
                else if ((cData == 0x1B) && (i != (iLength - 1)) && (strTarget[i + 1] == '|'))
                {
                    // ESC followed by '|' starts an embedded escape sequence, which CheckESC
                    // parses from the character after the bar; the open run is flushed first so
                    // text before the sequence is written before its command.
                    if (iIndex != -1)
                    {
                        sTemp = ExtractStringData(strTarget, iIndex, i);
                        tbyteOut.Append_Unicode_UTF8(sTemp);
                        m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                        iIndex = -1;
                    }
                    // CheckESC stores in aiSize[0] the count that is added to i to skip past the
                    // sequence; the array starts at 0, so a failure before CheckESC stores
                    // anything skips nothing beyond the loop step.
                    int[] aiSize = new int[1];
                    try
                    {
                        // The flag is cleared before CheckESC, which can set it when the sequence
                        // ends the line (CreateBarCodeCommand below sets it). When set, the
                        // strike-through pass for the finished line is emitted before the sequence
                        // bytes; otherwise the sequence bytes are given to the helper as part of
                        // the current line.
                        m_bESC_LineFeed = false;
                        byte[] abyESC = CheckESC(strTarget, i + 2, aiSize, false);
                        if (m_bESC_LineFeed == true)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                tbyteOut.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(tbyteOut.GetCharacterTable()));
                                tbyteOut.Append(GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                            m_iWidthCursor = 0;
                        }
                        tbyteOut.Append(abyESC);                        
                        if (m_bESC_LineFeed == false)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(abyESC);
                        }
                    }
                    catch
                    {
                    }
                    // A sequence longer than one character marks the printer setting as holding
                    // escape sequences.
                    if (aiSize[0] > 1)
                    {
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }

                    i += aiSize[0];

                    // When the sequence selected a logo, InsertLogo rewrites the text after the
                    // sequence, and iLength is refreshed so the loop also covers the inserted
                    // characters.
                    if (m_iLogoType != 0)
                    {
                        strTarget = InsertLogo(strTarget, i + 1, m_iLogoType);
                        iLength = strTarget.Length;
                    }
                }

                // Conversion date for the user character.
                else if ((m_objUnicodeCharacterControl!=null) && (m_objUnicodeCharacterControl.IsRegistered(cData)))
                {
                    // A registered user character flushes the open run and is replaced by the
                    // command from UnicodeCharacterControl.GetCommand, built for the buffer's
                    // current code table, international setting and kanji mode.
                    if (iIndex != -1)
                    {
                        sTemp = ExtractStringData(strTarget, iIndex, i);
                        tbyteOut.Append_Unicode_UTF8(sTemp);
                        m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                        iIndex = -1;
                    }
                    int iInitCode = tbyteOut.GetISetInfo();
                    int iCodeTable = tbyteOut.GetTableInfo();
                    int iKanjiMode = tbyteOut.GetKanjiMode();
                    // 0xFFFF from the buffer means no value has been set yet, so 0 is passed
                    // instead; a kanji mode of -1 is replaced the same way, with 2 or 0 chosen by
                    // iPos.
                    if (iInitCode == 0xFFFF)
                    {
                        iInitCode = 0;
                    }
                    if (iCodeTable == 0xFFFF)
                    {
                        iCodeTable = 0;
                    }
                    if (iKanjiMode == -1)
                    {
                        if (iPos != 0)
                        {
                            iKanjiMode = 2;
                        }
                        else
                        {
                            iKanjiMode = 0;
                        }
                    }

                    byte[] byteTmpBuf = new byte[0];
                    byteTmpBuf = m_objUnicodeCharacterControl.GetCommand(cData, iInitCode, iCodeTable, iKanjiMode);
                    // A user character counts as printed output: it marks data as present, moves
                    // the character cursor and adds one to the printed-character count.
                    m_bFirstData = true;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    m_iCursorPosition++;
                    m_objPrintStruct.SetCharPrintedCount(1);
                    
                    // Only m_aiFontSize[0] is used as the height factor. The width is the current
                    // 2-byte width when the control reports a word character, and the normal width
                    // otherwise.
                    int iCharHeight = m_aiFontSize[0];

                    int iCharWidth = objPrinterSetting.GetCurrentCharWidth();
                    if (m_objUnicodeCharacterControl.IsWordChar(cData) == false)
                    {
                        bIsTwoByteChar = false;
                    }
                    else
                    {
                        bIsTwoByteChar = true;
                        iCharWidth = objPrinterSetting.GetCurrent2ByteCharWidth();
                    }
                    // Wrapping is done here only while strike-through processing is enabled. If
                    // the character would pass the station line width, the line is ended as on a
                    // line feed before the character is placed. Example: width 576, cursor 560,
                    // character width 12 and height 2 give 560 + 24 = 584 > 576, so a feed is
                    // written and the cursor restarts at 24.
                    if (m_objESCStrikeThrough.GetStrikeThroughProcessingEnable())
                    {
                        if (((m_iWidthCursor + iCharWidth * iCharHeight) > iStationLineWidth))
                        {
                            if (iIndex != -1)
                            {
                                if (m_balignmentcheck == false)
                                {
                                    byte[] tnarrayalignment = { 0x1b, 0x61, 0x00 };
                                    tbyteOut.Insert(iLineStart, tnarrayalignment);
                                }
                                sTemp = ExtractStringData(strTarget, iIndex, i);
                                tbyteOut.Append_Unicode_UTF8(sTemp);
                                m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                                iIndex = -1;
                                m_balignmentcheck = false;
                            }
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                tbyteOut.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(tbyteOut.GetCharacterTable()));
                                tbyteOut.Append(GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                            tbyteOut.Append("\n");
                            iLineStart = tbyteOut.Length();
                            m_iCursorPosition = 0;
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                            m_iWidthCursor = 0;
                        }
                        m_iWidthCursor += (iCharWidth * iCharHeight);
                    }

                    tbyteOut.Append(byteTmpBuf);
                    // The helper receives a space in place of the user character, with the width
                    // class chosen above, so the overstrike pass keeps the same spacing.
                    m_objESCStrikeThrough.AddStrikeThroughData(' ', bIsTwoByteChar);
                }
                else if (cData > 0x1F)
                {
                    // Any other character above 0x1F is printable. It is counted, its width class
                    // is decided, and it is added to the open run instead of being written at
                    // once.
                    m_bFirstData = true;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    m_iCursorPosition++;
                    // Counts only visible ASCII here. Full-width and other half-width characters
                    // are counted in the branches below, and a space never.
                    if ((cData >= 0x21) && (cData <= 0x7e))
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    int iCharHeight = m_aiFontSize[0];

                    int iCharWidth = objPrinterSetting.GetCurrentCharWidth();

                    // On stations where m_abKanji is set, a change of width class closes the open
                    // run, so each run passed to Append_Unicode_UTF8 holds only full-width or only
                    // half-width characters. Check2ByteCharUnicode decides the class through
                    // IsFullWidthChar.
                    if (Check2ByteCharUnicode(cData, iPos, objPrinterProperties.GetCharacterSet()))
                    {
                        if ((!(bIsTwoByteChar) || bFlag) && m_abKanji[iStation])
                        {
                            if (iIndex != -1)
                            {
                                sTemp = ExtractStringData(strTarget, iIndex, i);
                                tbyteOut.Append_Unicode_UTF8(sTemp);
                                m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                                iIndex = -1;
                            }
                            bIsTwoByteChar = true;
                        }
                        iCharWidth = objPrinterSetting.GetCurrent2ByteCharWidth();


                        // Full-width characters are always counted, including those in the range
                        // that the ASCII check above leaves out.
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        if ((bIsTwoByteChar || bFlag) && m_abKanji[iStation])
                        {
                            if (iIndex != -1)
                            {
                                // The run ends before the new character, so a surrogate pair
                                // stays whole in the run that starts at i.
                                sTemp = ExtractStringData(strTarget, iIndex, i);
                                tbyteOut.Append_Unicode_UTF8(sTemp);
                                m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                                iIndex = -1;
                            }
                            bIsTwoByteChar = false;
                        }
                        // Half-width characters above 0x7F are counted here; visible ASCII was
                        // counted above, and a space is not counted.
                        if (cData > 0x7F)
                        {
                            m_objPrintStruct.SetCharPrintedCount(1);
                        }
                    }

                    // Cleared after the first printable character, so later ones close a run only
                    // when the width class really changes.
                    bFlag = false;
                    // Same wrap as in the user-character branch, except that the open run is
                    // flushed up to but not including this character, so the character starts the
                    // new line. m_balignmentcheck decides whether ESC a 0 is inserted at the line
                    // start first.
                    if (m_objESCStrikeThrough.GetStrikeThroughProcessingEnable())
                    {
                        if (((m_iWidthCursor + iCharWidth * iCharHeight) > iStationLineWidth))
                        {
                            if (iIndex != -1)
                            {
                                if (m_balignmentcheck == false)
                                {
                                    byte[] tnarrayalignment = { 0x1b, 0x61, 0x00 };
                                    tbyteOut.Insert(iLineStart, tnarrayalignment);
                                }
                                sTemp = ExtractStringData(strTarget, iIndex, i);
                                tbyteOut.Append_Unicode_UTF8(sTemp);
                                m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                                iIndex = -1;
                                m_balignmentcheck = false;
                            }
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                tbyteOut.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(tbyteOut.GetCharacterTable()));
                                tbyteOut.Append(GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            tbyteOut.Append("\n");
                            iLineStart = tbyteOut.Length();

                            m_iCursorPosition = 0;
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                            m_iWidthCursor = 0;
                        }
                        m_iWidthCursor += (iCharWidth * iCharHeight);
                    }
                    // A new run starts at the first printable character after a flush; later
                    // characters only extend it, because flushing works on indexes into strTarget.
                    if (iIndex == -1)
                    {
                        iIndex = i;
                    }
                }
                else
                {
                    // Remaining control codes below 0x20 close the open run and are appended on
                    // their own, after the text before them.
                    if (iIndex != -1)
                    {
                        sTemp = ExtractStringData(strTarget, iIndex, i);
                        tbyteOut.Append_Unicode_UTF8(sTemp);
                        m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                        iIndex = -1;
                    }
                    tbyteOut.Append(cData);
                }
                
                // Skips the second half of a surrogate pair, which stays inside the run that
                // started at or before its first half.
                if( iSurrogatedLength == 1 ){
                    i++;
                }
                
            }// End of for

            // A run still open at the end is flushed up to the end of the text and its
            // strike-through pass is emitted. No attribute command follows it, because
            // CreateNormalCommand is appended next.
            if (iIndex != -1)
            {
                sTemp = ExtractStringData(strTarget, iIndex, strTarget.Length);
                tbyteOut.Append_Unicode_UTF8(sTemp);
                m_objESCStrikeThrough.AddStrikeThroughData(sTemp, bIsTwoByteChar);
                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    tbyteOut.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(tbyteOut.GetCharacterTable()));
                }
                iIndex = -1;
            }

            // Every command ends with character attributes set back to normal, and the member
            // attribute state is reset to match.
            tbyteOut.Append(CreateNormalCommand());
            ResetCharacterAttribute();

            // Records whether the last line was left unfinished, that is, whether characters were
            // printed after the last line end.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
            byteTmp = tbyteOut.GetBytes();
            // The buffer's final code table, international charset and kanji mode are written
            // back, so the next call starts from the state this one ended with.
            objPrinterSetting.SetCharacterTableForUnicode(tbyteOut.GetCharacterTable());
            objPrinterSetting.SetInternationalCharForUnicode(tbyteOut.GetInternationalCharset());
            objPrinterSetting.SetKanjiModeForUnicode(tbyteOut.GetKanjiMode());

            return byteTmp;
        }

        /// <summary>
        /// Builds the command for an embedded barcode attribute that must start with 's' and end
        /// with 'e', with fields read by ParseBarCodeAttribute between the letters s, h, w, a, t
        /// and d. Each failure throws PrinterCommandException when bThrowException is set, and
        /// returns an empty array otherwise. On success the barcode starts on a fresh line and the
        /// line is marked as ended for CreatePrintCommand.
        /// </summary>
        protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
        {
            // For the receipt station, the slip selection value is used instead as the station in
            // every check below.
            int iStation = this.m_objPrinterSetting.GetStation();
            if (iStation == PrinterStation.PTR_TP_RECEIPT)
            {
                iStation = this.m_objPrinterSetting.GetSlipSelection();
            }
            
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                return new byte[0];
            }

            // Attribute parameter
            String ATTRIBUTE_START = "s";
            String PARAM_BARCODE = "s";                                 // Barcode type or code type
            String PARAM_HEIGHT = "h";                                  // Barcode height
            String PARAM_WIDTH = "w";                                   // Barcode width level
            String PARAM_ALIGN = "a";                                   // alignment
            String PARAM_HRI_POS = "t";                                 // Barcode HRI format position
            String ATTRIBUTE_DATA = "d";                                // Barcode data
            String ATTRIBUTE_END = "e";                                 // Embedded attribute end statement
            // A one-element array holds the scan position that each ParseBarCodeAttribute call
            // advances by ref, so the fields must be parsed in this order; after the last call it
            // points at the data marker.
            int[] iStartPosData = new int[1];

            iStartPosData[0] = 0;

            // Starting statement, end statement check
            if (!(strAttribute.StartsWith(ATTRIBUTE_START) && strAttribute.EndsWith(ATTRIBUTE_END)))
            {
                if (bThrowException) throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                return new byte[0];
            }

            // Barcode type
            int iBarcode = this.ParseBarCodeAttribute(strAttribute, PARAM_BARCODE, PARAM_HEIGHT, ref iStartPosData[0]);

            // Barcode height
            int iHeight = ParseBarCodeAttribute(strAttribute, PARAM_HEIGHT, PARAM_WIDTH, ref iStartPosData[0]);

            // Barcode width level
            int iWidth = ParseBarCodeAttribute(strAttribute, PARAM_WIDTH, PARAM_ALIGN, ref iStartPosData[0]);

            // alignment
            int iAlignment = ParseBarCodeAttribute(strAttribute, PARAM_ALIGN, PARAM_HRI_POS, ref iStartPosData[0]);

            // Barcode HRI format position
            int iLocation = ParseBarCodeAttribute(strAttribute, PARAM_HRI_POS, ATTRIBUTE_DATA, ref iStartPosData[0]);

            // Barcode data start position.
            int iDataStartPos = iStartPosData[0];

            // End of input data
            int iDataEndPos = (strAttribute.Length - 1);

            // The type may be 0, but height and width must be positive, and the data start must
            // lie before the final 'e'.
            if ((iBarcode < 0) || (iHeight <= 0) || (iWidth <= 0) || (iDataStartPos < 0) || (iDataEndPos < 0) || (iDataStartPos > iDataEndPos))
            {
                if (bThrowException) throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                return new byte[0];
            }

            // Check the rotation angle of the bar code 
            String strData = strAttribute.Substring(iDataStartPos + 1, (iDataEndPos) - (iDataStartPos + 1));
            // strData, taken just above, is the text between the data marker and the trailing 'e'.
            // Example: with iDataStartPos 10 and an attribute of length 20 (last index 19),
            // Substring(11, 8) covers indexes 11 to 18.
            int iRotationMode = m_objPrinterSetting.GetRotationMode();
            int[] rotation_list = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);

            // A 90-degree or 180-degree rotation is accepted only if the station's barcode
            // rotation list contains that exact mode.
            if (iRotationMode == PrinterStation.PTR_RP_RIGHT90 || iRotationMode == PrinterStation.PTR_RP_LEFT90)
            {
                bool flg = false;
                for (int i = 0; i < rotation_list.Length; i++)
                {
                    if (rotation_list[i] == iRotationMode)
                    {
                        flg = true; break;
                    }
                }
                if (!flg)
                {
                    if (bThrowException) throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    return new byte[0];
                }
            }
            if (iRotationMode == PrinterStation.PTR_RP_ROTATE180)
            {
                bool flg = false;
                for (int i = 0; i < rotation_list.Length; i++)
                {
                    if (rotation_list[i] == iRotationMode)
                    {
                        flg = true; break;
                    }
                }
                if (!flg)
                {
                    if (bThrowException) throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    return new byte[0];
                }
            }

            // The transaction station is rejected after parsing, and checked again before the
            // command is returned.
            if (iStation == PrinterStation.PTR_TP_TRANSACTION)
            {
                if (bThrowException) throw new PrinterCommandException(111, "BC is not supported.");
                return new byte[0];
            }

            ByteArray objTmp = new ByteArray();
            // If characters are already on the current line, a line feed comes first so the
            // barcode starts on a new line.
            if (this.m_iCursorPosition != 0)
            {
                objTmp.Append("\n");
            }

            // Any mode other than normal is passed to the creator as rotated.
            bool isRotation = false;
            if (iRotationMode != PrinterRecRotationProp.PTR_RP_NORMAL)
            {
                isRotation = true;
            }

            byte[] abyBarCode = new byte[0];

            BaseBarCodeCommandCreator objBarCodeCommandCreator = null;
            BarCodeCommandStruct objCommandStruct = null;
            try
            {
                this.m_objCommonPrinterService.SetBarCodeSymbology(iBarcode);

                // Generate object of the barcode creation class according to printer type.
                objBarCodeCommandCreator = this.m_objCommonPrinterService.CreateBarCodeInstance(iStation, iHeight, iWidth, iAlignment, iLocation, iRotationMode);

                PrinterCommonProperties objPrinterCommonProps = m_objPrinterCommonProperties;

                // Decide print area.
                objBarCodeCommandCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
                // The creator is given the station's resolution, line width and maximum page
                // height as the printable area.
                objBarCodeCommandCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
                objBarCodeCommandCreator.SetPrintAreaX(objPrinterCommonProps.GetStnLineWidth(iStation));
                objBarCodeCommandCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));

                // Account printing area of HRI character.
                if (iLocation != -11)
                {
                    // When HRI text is printed, its area is the default character width times the
                    // data length by the line height; for example, 10 characters at width 12 take
                    // 120. With iLocation -11 the HRI area is zero.
                    objBarCodeCommandCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * strData.Length);
                    objBarCodeCommandCreator.SetHRIFontSizeY(objPrinterCommonProps.GetStnLineHeight(iStation));
                }
                else
                {
                    // There is no HRI character.
                    objBarCodeCommandCreator.SetHRIFontSizeX(0);
                    objBarCodeCommandCreator.SetHRIFontSizeY(0);
                }

                // The barcode data is converted by the printer service for the chosen symbology
                // before the creator builds the command.
                byte[] byteBarData = this.m_objCommonPrinterService.ConvertBarCodeData(strData, iBarcode);
                
                objCommandStruct = objBarCodeCommandCreator.CreateBarCodeCommand(
                    iBarcode, byteBarData, isRotation);

                abyBarCode = objCommandStruct.GetCommand();
            }
            catch (IllegalParameterException)
            {
                // Parameter and barcode errors are reported with code 106, like a malformed
                // attribute; any other exception is reported with code -1.
                if (bThrowException) throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException) throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                return new byte[0];
            }
            catch (Exception)
            {
                if (bThrowException) throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
                return new byte[0];
            }

            // Statistics are updated from the generated barcode's size before the check for an
            // empty command, so they count even an empty result.
            this.m_objPrintStruct.SetCharPrintedCount(
                objCommandStruct.GetHeight(),
                objCommandStruct.GetWidth(),
                m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                this.m_objPrinterSetting.GetLineSpacing());
            this.m_objPrintStruct.SetBarCodePrintedCount(1);

            if (abyBarCode.Length == 0)
            {
                return new byte[0];
            }

            // For a 180-degree rotation the barcode is enclosed in upside-down on and off
            // commands; alignment is written only when m_iAlignment is set and the device supports
            // alignment.
            if (iRotationMode == PrinterRecRotationProp.PTR_RP_ROTATE180)
            {
                objTmp.Append(this.m_objCommandCreator.GetCommandUpsideDown(false));
            }            
            if (m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
            {
                objTmp.Append(this.m_objCommandCreator.GetCommandAlignment(-1, iStation));
            }
            objTmp.Append(abyBarCode);

            if (iRotationMode == PrinterRecRotationProp.PTR_RP_ROTATE180)
            {
                objTmp.Append(this.m_objCommandCreator.GetCommandUpsideDown(true));
            }
            iStation = this.m_objPrinterSetting.GetStation();
            if (iStation == PrinterStation.PTR_TP_RECEIPT)
            {
                iStation = this.m_objPrinterSetting.GetSlipSelection();
            }
            if (iStation == PrinterStation.PTR_TP_TRANSACTION)
            {
                return new byte[0];
            }

            // Tells CreatePrintCommand that the line has ended, so it emits the strike-through
            // pass and resets its width cursor; the character cursor restarts at zero.
            this.m_bESC_LineFeed = true;
            this.m_iCursorPosition = 0;

            return objTmp.GetBytes();
        }
        
        /// <summary>
        /// Ignores the kanji set and the character set and decides by IsFullWidthChar alone.
        /// </summary>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            return IsFullWidthChar(cCharacter);
        }

        /// <summary>
        /// Chooses the GB2312 byte check when the device's two-byte character setting is GB2312,
        /// and the GB18030 check for any other setting.
        /// </summary>
        protected virtual bool Check2ByteChar(char cText, byte[] abyText)
        {
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == PrinterTwoByteCharacter.PTR_GB_2312)
            {
                return Check2ByteCharGB2312(cText, abyText);
            }
            return Check2ByteCharForGB18030(cText, abyText);
        }

        /// <summary>
        /// Four-byte sequences are accepted only under GB18030, so a GB2312 device always gets
        /// false.
        /// </summary>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == PrinterTwoByteCharacter.PTR_GB_2312)
            {
                return false;
            }
            return Check4ByteCharForGB18030(cText, abyText);
        }

        /// <summary>
        /// Accepts a byte pair only inside the GB2312 ranges: lead byte 0xA1 to 0xF7 and trail byte
        /// 0xA1 to 0xFE, minus the gaps rejected row by row below, with leads 0xAA to 0xAF rejected
        /// entirely. Example: A2 A5 gives false because A5 lies in A0 to B0 on row A2, while B0 A1
        /// passes every check and gives true.
        /// </summary>
        protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
        {
            if (abyText[0] < 0xA1) return false;

            // Type 1
            if (abyText[0] >= 0xF8 ) return false;
            if (abyText[1] < 0xA0) return false;
            if ((abyText[1] == 0xA0) || ((abyText[1] == 0xFF))) return false;
            
            // Type 3
            if( ( abyText[0] == 0xA2 ) ){
                if( ( abyText[1] >= 0xA0 ) && ( abyText[1] <= 0xB0 ) ) return false;
                if( ( abyText[1] == 0xE3 ) && ( abyText[1] == 0xE4 ) ) return false;
                if( ( abyText[1] == 0xEF ) && ( abyText[1] == 0xF0 ) ) return false;
                if( abyText[1] >= 0xFD) return false;
            }
            // Type 4
            if( ( abyText[0] == 0xA4 ) && ( abyText[1] >= 0xF4 ) ) return false;
            // Type 5
            if( ( abyText[0] == 0xA5 ) && ( abyText[1] >= 0xF7 ) ) return false;
            // Type 6
            if( abyText[0] == 0xA6 ){
                if( ( abyText[1] >= 0xB9 ) && ( abyText[1] <= 0xC0 ) ) return false;
                if( abyText[1] >= 0xD9 ) return false;
            }
            // Type 7
            if( abyText[0] == 0xA7 ){
                if( ( abyText[1] >= 0xC2 ) && ( abyText[1] <= 0xD0 ) ) return false;
                if( abyText[1] >= 0xF2 ) return false;
            }
            // Type 8
            if( abyText[0] == 0xA8 ){
                if( ( abyText[1] >= 0xBB ) && ( abyText[1] <= 0xC0 ) ) return false;
                if( ( abyText[1] >= 0xC1 ) && ( abyText[1] <= 0xC4 ) ) return false;
                if( abyText[1] >= 0xEA ) return false;
            }
            // Type 9
            if( abyText[0] == 0xA9 ){
                if( abyText[1] <= 0xA3 ) return false;
                if( abyText[1] >= 0xF0 ) return false;
            }
            // Type 10
            if( ( abyText[0] >= 0xAA ) && ( abyText[0] <= 0xAF ) ) return false;

            return true;
        }


        protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
        {
            // Characters in five private-use ranges are rejected before the bytes are looked at.
            if (cText >= 0xE766 && cText <= 0xE76B) return false;		// 59238 ~ 59243
            if (cText >= 0xE76D && cText <= 0xE78C) return false;		// 59245 ~ 59276
            if (cText >= 0xE797 && cText <= 0xE7C6) return false;		// 59287 ~ 59334
            if (cText >= 0xE7C9 && cText <= 0xE7E6) return false;		// 59337 ~ 59366
            if (cText >= 0xE7F4 && cText <= 0xE814) return false;		// 59380 ~ 59412

            int[] iText = new int[2];
            // The cast to byte keeps each value in 0 to 255 before the range tests.
            iText[0] = (byte)(abyText[0] & 0xff);
            iText[1] = (byte)(abyText[1] & 0xff);

            // Type 1
            if (iText[0] >= 0xAA && iText[0] <= 0xAF && iText[1] >= 0xA1 && iText[1] <= 0xFE) return false;
            // Type 2
            if (iText[0] >= 0xF8 && iText[0] <= 0xFD && iText[1] >= 0xA1 && iText[1] <= 0xFE) return false;
            // Type 3
            if (iText[0] >= 0xA1 && iText[0] <= 0xA7 && iText[1] >= 0x40 && iText[1] <= 0x7E) return false;

            return true;
        }

        /// <summary>
        /// Accepts four-byte sequences in four patterns: 81 39 EE 39; 81 39 with third byte EF to
        /// FE and fourth 30 to 39; and FE 30 or FE 39 with third byte 81 to FE and fourth 30 to 39.
        /// Example: 81 39 F0 35 matches the second pattern, while 81 39 EE 38 matches none and
        /// gives false.
        /// </summary>
        protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
        {
            int[] iText = new int[4];

            iText[0] = (byte)(abyText[0] & 0xff);
            iText[1] = (byte)(abyText[1] & 0xff);
            iText[2] = (byte)(abyText[2] & 0xff);
            iText[3] = (byte)(abyText[3] & 0xff);

            if (iText[0] == 0x81 && iText[1] == 0x39 && iText[2] == 0xEE && iText[3] == 0x39)
            {
                return true;
            }
            if (iText[0] == 0x81 && iText[1] == 0x39 && ( iText[2] >= 0xEF && iText[2] <= 0xFE ) && ( iText[3] >= 0x30 && iText[3] <= 0x39 ))
            {
                return true;
            }
            if (iText[0] == 0xFE && iText[1] == 0x30 && ( iText[2] >= 0x81 && iText[2] <= 0xFE ) && ( iText[3] >= 0x30 && iText[3] <= 0x39 ))
            {
                return true;
            }
            if (iText[0] == 0xFE && iText[1] == 0x39 && ( iText[2] >= 0x81 && iText[2] <= 0xFE ) && ( iText[3] >= 0x30 && iText[3] <= 0x39 ))
            {
                return true;
            }
            return false;
        }
    }
}
