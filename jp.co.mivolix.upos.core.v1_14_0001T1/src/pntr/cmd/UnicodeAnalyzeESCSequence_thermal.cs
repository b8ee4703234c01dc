/*
 * Turns a print string into the byte stream sent to a thermal printer, using a UnicodeByteArray
 * that encodes each run of text as either double-byte or single-byte text. CreatePrintCommand
 * walks the string once. It collects runs of printable text and flushes a run whenever the width
 * class changes, a line must wrap, or it meets a line break, an ESC | sequence, a character
 * registered in the UnicodeCharacterControl or another control character. CreateBarCodeCommand
 * uses m_objTempCommandData, which CreatePrintCommand points at its working buffer just before
 * calling CheckESC. It also sets m_bESC_LineFeed, which CreatePrintCommand reads once CheckESC
 * returns. SetUnicodeCharacterControl and SetDeviceInfoFileName only take effect if they are
 * called before CreatePrintCommand, because their values are read there.
 */
using System;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// <para>Analyzes ESC and control character in the character string for printing. </para>
    /// </summary>
    public class UnicodeAnalyzeESCSequence_thermal : CommonAnalyzeESCSequence_thermal
    {
        #region Private members
        /// <summary>
        /// Maps registered characters to printer commands. While it is null, CreatePrintCommand
        /// never takes the registered-character branch, and such characters are handled as ordinary
        /// printable or control characters.
        /// </summary>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl;
        /// <summary>
        /// Handed unchanged to each UnicodeByteArray that CreatePrintCommand creates. It stays an
        /// empty string until SetDeviceInfoFileName is called.
        /// </summary>
        private String m_strDeviceInfoFileName = "";
        #endregion

        #region Constructor

        /// <summary>
        /// <para>Constructor</para>
        /// </summary>
        public UnicodeAnalyzeESCSequence_thermal()
        {

        }

        #endregion

        #region Public method

        /// <summary>
        /// Stores the name passed on to the command buffer through SetDeviceInfoName. It takes
        /// effect from the next CreatePrintCommand call.
        /// </summary>
        public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
        {
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// <para>Strong the Unicode character control.</para>
        /// </summary>
        /// <param name="objUnicodeCharacterControl">Unicode character control object.</param>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
        {
            // Passing null turns off the registered-character branch of CreatePrintCommand.
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }

        /// <summary>
        /// <para>Creates the data that is transmitted to the printer from character data.</para>
        /// <para>Analyzes the data string for printing and communicates to the printer to generate transmission data.</para>
        /// </summary>
        /// <param name="strData">The data string for printing.</param>
        /// <param name="objPrinterProperties">Object for managing printer property.</param>
        /// <param name="objPrinterSetting">Object for management the printer setting.</param>
        /// <returns>The array of the data that is transmitted to the printer.</returns>
        /// <exception cref="IllegalParameterException">Rose in due to illegal parameter.</exception>
        public override byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties
                                                    , BasePrinterSetting objPrinterSetting)
        {
            // Builds the result in one left-to-right pass over the string. Printable characters
            // are not appended one at a time. iTemp holds the start index of a pending run, and
            // the run is flushed into objCommandData, as double-byte text through Append_Kanji or
            // as single-byte text through Append_Unicode. A flush happens when a line wraps, the
            // width class changes, or a line break, ESC | sequence, registered character or other
            // control character arrives. The empty array is returned for an empty string or when
            // no command creator is set.
            byte[] abRetBuf = { };
            // s2bChar ends up as the first of 932, 936 or 950 found in the printer's character set
            // list, or 0 when none is listed. A value of 0 later forces kanji mode 0 and makes
            // Check2ByteCharUnicode report every character as single-byte.
            int s2bChar = 0x0;
            bool isSet2byteChar = false;

            int[] characterList = objPrinterProperties.GetCharacterSetList();

            for (int i = 0; i < characterList.Length; i++)
            {
                // Example: a list of {437, 936, 932} stops at 936, so only the first double-byte
                // code page in the list is used.
                switch (characterList[i])
                {
                    case 932:
                    case 936:
                    case 950:
                        isSet2byteChar = true;
                        s2bChar = characterList[i];
                        break;
                }
                if (isSet2byteChar)
                {
                    break;
                }
            }

            // The null check on strData comes before the empty-string test. Null raises
            // IllegalParameterException, while an empty string returns an empty array.
            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");
            }
            if (strData.Equals(""))
            {
                // An empty string still replaces m_objPrintStruct with fresh statistics for the
                // current station, so counts from an earlier call are not carried over, and no
                // bytes are produced.
                m_objPrintStruct = new jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct(objPrinterSetting.GetStation());
                return (abRetBuf);
            }
            if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }
            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            // Without a command creator nothing is produced, and the shared fields assigned below
            // are left as they were.
            if (m_objCommandCreator == null)
            {
                return (abRetBuf);
            }

            // Stored so that CreateBarCodeCommand, and any inherited helper that reads these
            // fields during this call, works with the same setting and properties.
            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;

            // iTemp is the start index of the pending text run, or -1 when there is none.
            // bIsKanjiMode stays true only until the first character has been laid out. bEscKanji
            // tells whether the pending run is double-byte text.
            int iTemp = -1;
            bool bIsKanjiMode = true;
            bool bEscKanji = false;
            // m_iNeedFeed starts at -1 and is set to 0 as soon as any character or line break is
            // handled, so -1 shows that nothing has been laid out yet in this call.
            m_iNeedFeed = -1;
            int iStation = objPrinterSetting.GetStation();

            // Statistics restart for each call. The loop adds printed-character and line-feed
            // counts to this object.
            m_objPrintStruct = new jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();

            ResetCharacterAttribute();
            String strTemp = strData;
            int printLength = strTemp.Length;
            // One UnicodeByteArray collects all the output. It also tracks the encoding state
            // (code page, character table, international character set, kanji mode), which is read
            // back at the end and stored in the printer setting.
            UnicodeByteArray objCommandData = new UnicodeByteArray();

            // If the capability structure supports flexible fonts and reports a code page for this
            // station and font index, that code page is used. If GetFlexibleFontCodePage returns
            // -1, or the capability structure is of another type, the printer's current character
            // set is used instead.
            if (m_objDeviceCapabilityStruct as ExtentionFontDeviceCapabilityStruct != null)
            {
                Int32 codepage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct)
                    .GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                if (codepage != -1)
                {
                    objCommandData.SetCodePage(codepage);
                }
                else
                {
                    objCommandData.SetCodePage(objPrinterProperties.GetCharacterSet());
                }
            }
            else
            {
                objCommandData.SetCodePage(objPrinterProperties.GetCharacterSet());
            }
            // Table, international set and kanji mode are restored from the values the previous
            // call stored in the setting at its end, so an encoding switch made during one print
            // call carries into the next.
            objCommandData.SetCharacterTable(((UnicodePrinterSetting)m_objPrinterSetting).GetCharacterTableForUnicode());
            objCommandData.SetInternationalCharset(((UnicodePrinterSetting)m_objPrinterSetting).GetInternationalCharForUnicode());
            objCommandData.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());

            // With no double-byte code page in the list, kanji mode is forced to 0 whatever the
            // stored value is. Otherwise the stored value is used.
            if (s2bChar == 0)
            {
                objCommandData.SetKanjiMode(0);
            }
            else
            {
                objCommandData.SetKanjiMode(((UnicodePrinterSetting)m_objPrinterSetting).GetKanjiModeForUnicode());
            }
            objCommandData.SetDeviceInfoName(m_strDeviceInfoFileName);

            // The strike-through helper starts with the same encoding state as objCommandData. The
            // loop then feeds it each text run and command appended to the current line, so that
            // at every line end GetStrikeThroughCommand can be asked for the command written after
            // that line's text.
            m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
            m_objESCStrikeThrough.Initialize(strData
                                                , m_objDeviceCapabilityStruct.GetHeadType(iStation)
                                                , objCommandData.GetCodePage()
                                                , objCommandData.GetCharacterTable()
                                                , objCommandData.GetInternationalCharset()
                                                , objCommandData.GetKanjiMode()
                                                , s2bChar
                                                , m_objDeviceCapabilityStruct.GetTwoByteCharacter());

            // The current attribute command is recorded first, so the helper's data for the first
            // line begins with the attributes in force.
            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());


            String printString = "";
            // -1 means no alignment is active. m_iAlignmentStringWidth is the width used on the
            // current line, in the same units as GetStnLineWidth, and it drives the wrapping tests
            // below.
            m_iAlignment = -1;
            m_iAlignmentStringWidth = 0;
            m_iAlignmentCommandOffset = -1;
            m_iBeforAlignment = -1;

            bool isCanFeed = false;                     // When the value is true, the space command is appended after the control data has been appended to CommandData
            byte[] spaceCommand = { };                  // Store Space command

            // The body can also advance i: past a '\r' that follows '\n' and past an ESC |
            // sequence. printLength is recomputed when a logo is inserted into strTemp.
            for (int i = 0; i < printLength; i++)
            {
                // The registered character met on the previous iteration is laid out here, before
                // character i is examined. Its width is added, the line wraps if needed, and then
                // its command bytes, held in spaceCommand, are appended.
                if (isCanFeed)
                {
                    #region isCanFeed

                    CharacterInformationStruct characterInfomationStruct
                                                    = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(),
                                                        m_objPrinterSetting.GetStation());

                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // The registered character takes one cursor position, like any printed
                    // character.
                    m_iCursorPosition++;

                    if (!bEscKanji)
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    // A registered character that IsWordChar marked as a word character uses the
                    // double-byte width. Any other uses the single-byte width.
                    if (bEscKanji)
                    {
                        // The width is the font's double-byte width times the horizontal size
                        // factor m_aiFontSize[0]. For example, a width of 24 at factor 2 takes 48
                        // units of the line.
                        int iKanji = characterInfomationStruct.GetKanjiWidth() * m_aiFontSize[0];

                        // Wrap test example: with 560 units already used, 48 more and a line width
                        // of 576, 608 > 576. Any pending run and the strike-through data are
                        // closed, and a feed is emitted before the character is placed.
                        if ((m_iAlignmentStringWidth + iKanji) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, (iTemp + 1), i);
                                objCommandData.Append(spaceCommand);
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                                isCanFeed = false;

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                // The offset was measured inside the strike-through helper's
                                // command data. Adding the buffer length at the point where that
                                // data is appended gives its position in objCommandData.
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            // After the line's strike-through command is written, the helper
                            // restarts with the attribute command in force, so its data for the
                            // next line begins with the same attributes.
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            FeedLine("\n", objCommandData);
                            // The cursor becomes 1, not 0, because the character being placed is
                            // the first one on the new line; the count was already incremented
                            // above.
                            m_iCursorPosition = 1;
                            m_iAlignmentStringWidth = 0;
                        }

                        // At a line start, an alignment command is inserted when an alignment is
                        // active or once the string's first character has been laid out. The
                        // condition (m_iAlignment != -1) || (!bIsKanjiMode && m_iAlignment == -1)
                        // reduces to m_iAlignment != -1 || !bIsKanjiMode.
                        if (m_iAlignmentStringWidth == 0)
                        {
                            if ((m_iAlignment != -1) || ((!bIsKanjiMode) && (m_iAlignment == -1)))
                            {
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                // m_iAlignmentCommandOffset marks the position four bytes before
                                // the end of the buffer, right after CreateAlignmentCommand(-1,
                                // false) has been appended. The strike-through offset is taken the
                                // same way from the helper's data.
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }

                        m_iAlignmentStringWidth += iKanji;

                        // When kanji support is on for the station, entering double-byte text ends
                        // any pending single-byte run, so each run is encoded one way only.
                        // bIsKanjiMode makes the very first character take this path as well.
                        if ((!bEscKanji || bIsKanjiMode) && m_abKanji[iStation])
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, (iTemp + 1), i);
                                objCommandData.Append(spaceCommand);
                                isCanFeed = false;
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            bEscKanji = true;
                        }

                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        // The single-byte path mirrors the double-byte one, using GetWidth instead
                        // of GetKanjiWidth.
                        int iWidth = characterInfomationStruct.GetWidth() * m_aiFontSize[0];
                        if ((m_iAlignmentStringWidth + iWidth) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, iTemp + 1, i);
                                objCommandData.Append(spaceCommand);
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                                isCanFeed = false;

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            FeedLine("\n", objCommandData);
                            m_iCursorPosition = 1;
                            m_iAlignmentStringWidth = 0;
                        }

                        if (m_iAlignmentStringWidth == 0)
                        {
                            if ((m_iAlignment != -1) || ((!bIsKanjiMode) && (m_iAlignment == -1)))
                            {
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }

                        m_iAlignmentStringWidth += iWidth;

                        // Leaving double-byte text, or laying out the first character, flushes the
                        // pending run and switches bEscKanji back to single-byte.
                        if ((bEscKanji || bIsKanjiMode) && m_abKanji[iStation])
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, iTemp + 1, i);
                                objCommandData.Append(spaceCommand);
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                                isCanFeed = false;

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }

                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            bEscKanji = false;
                        }
                    }

                    // From here on, the alignment test at each line start inserts an alignment
                    // command even when no alignment is active.
                    bIsKanjiMode = false;

                    // Character i opens the next pending run, because the dispatch below still
                    // handles it after this block.
                    if (iTemp == -1)
                    {
                        iTemp = i;
                    }
                    m_objPrintStruct.SetCharPrintedCount(1);

                    // isCanFeed is still true unless a flush above has already appended
                    // spaceCommand, so the command is written exactly once. The strike-through
                    // helper records a space in its place.
                    if (isCanFeed)
                    {
                        objCommandData.Append(spaceCommand);
                        m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                    }
                    // Clearing spaceCommand and isCanFeed ends the deferred handling for this
                    // registered character.
                    spaceCommand = new byte[0];
                    isCanFeed = false;

                    #endregion
                }

                // Character i is dispatched in this order: line feed, carriage return, ESC
                // followed by '|', a character registered in m_objUnicodeCharacterControl, a
                // character above 0x1F, and finally any other control character.
                char cCanTargetText = strTemp[i];

                if (cCanTargetText == '\n')
                {
                    #region Check \n
                    // The pending run is flushed up to, but not including, the '\n'.
                    if (iTemp != -1)
                    {
                        printString = this.ExtractStringData(strTemp, iTemp, i);

                        if (bEscKanji)
                        {
                            objCommandData.Append_Kanji(printString, s2bChar);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(printString);
                        }

                        m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                        iTemp = -1;
                    }
                    // Each line end closes the strike-through segment. When it is enabled, its
                    // command and the current attribute command are appended after the text; when
                    // disabled, the offset is marked -1. The helper then restarts for the next
                    // line.
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                        objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                        objCommandData.Append(GetAttributeCommand());
                    }
                    else
                    {
                        m_iStrikeThroughAlignmentCommandOffset = -1;
                    }
                    m_objESCStrikeThrough.Initialize();
                    m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                    // FeedLine appends the line break and settles the alignment of the finished
                    // line. Cursor and width then restart at 0 for the new, empty line.
                    FeedLine("\n", objCommandData);
                    m_iWidthCursor = 0;
                    m_iCursorPosition = 0;
                    m_iAlignmentStringWidth = 0;

                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // A '\r' directly after '\n' is consumed here, so "\n\r" produces one feed and
                    // one counted line feed.
                    if (i < printLength - 1 && strTemp[i + 1] == '\r')
                        i++;

                    m_objPrintStruct.SetLineFeedCount(1);
                    #endregion
                }
                else if (cCanTargetText == '\r')
                {
                    #region Check \r
                    // The pending run is flushed whether or not the carriage return emits
                    // anything.
                    if (iTemp != -1)
                    {
                        printString = this.ExtractStringData(strTemp, iTemp, i);

                        if (bEscKanji)
                        {
                            objCommandData.Append_Kanji(printString, s2bChar);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(printString);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                        iTemp = -1;
                    }
                    // A carriage return only emits output when the line holds text and the '\r' is
                    // not directly followed by '\n'. In "AB\r\n" the '\r' adds nothing and the
                    // '\n' ends the line. A '\r' on an empty line is ignored too.
                    if (m_iCursorPosition != 0 && (i >= printLength - 1 || strTemp[i + 1] != '\n'))
                    {
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                            objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                            objCommandData.Append(GetAttributeCommand());
                        }
                        else
                        {
                            m_iStrikeThroughAlignmentCommandOffset = -1;
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                         m_iWidthCursor = 0;
                        // Stations flagged in m_abCanCR get a real carriage return, which is not
                        // counted as a line feed. Other stations get a line feed instead, which is
                        // counted.
                        if (m_abCanCR[iStation] == true)
                        {
                            FeedLine("\r", objCommandData);

                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        else
                        {
                            FeedLine("\n", objCommandData);
                            m_objPrintStruct.SetLineFeedCount(1);

                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }

                        m_iCursorPosition = 0;
                        m_iAlignmentStringWidth = 0;
                    }
                    #endregion
                }
                else if (cCanTargetText == 27 && i != (printLength - 1) && (strTemp[i + 1] == ('|')))
                {
                    #region Check ESC |
                    // This branch needs the ESC to be followed by '|'. An ESC at the last position
                    // falls through to the later branches. The pending run is flushed first, so
                    // its text comes before the sequence's commands.
                    if (iTemp != -1)
                    {
                        printString = this.ExtractStringData(strTemp, iTemp, i);

                        if (bEscKanji == true)
                        {
                            objCommandData.Append_Kanji(printString, s2bChar);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(printString);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                        iTemp = -1;
                    }

                    // CheckESC reports through this one-element array how many characters it
                    // consumed.
                    int[] iAnalyedLength = new int[1];
                    // m_objTempCommandData is pointed at the working buffer before parsing.
                    // CreateBarCodeCommand writes a feed into it, and the buffer is read back from
                    // it afterwards, so a replacement made during parsing is kept.
                    m_objTempCommandData = objCommandData;
                    try
                    {
                        // m_bESC_LineFeed is cleared before parsing, and CreateBarCodeCommand sets
                        // it. When it is set, the strike-through segment is closed before the
                        // returned command is appended, and that command is not added to the
                        // helper's data.
                        m_bESC_LineFeed = false;
                        // Parsing starts at i + 2, just after the ESC and the '|'.
                        byte[] tempCommand = CheckESC(strTemp, i + 2, iAnalyedLength, false);

                        if (m_bESC_LineFeed)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        }
                        objCommandData.Append(tempCommand);
                        if (!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(tempCommand);
                        }
                    }
                    catch
                    {
                    }
                    // Any exception from parsing is dropped, so a sequence that fails yields no
                    // command. iAnalyedLength then holds whatever was set before the failure, or 0
                    // if nothing was set.
                    objCommandData = (UnicodeByteArray)m_objTempCommandData;

                    // If the sequence changed the alignment while the line already has width
                    // counted, that width is settled under the alignment and counting restarts.
                    if (m_iBeforAlignment != m_iAlignment
                        && m_iAlignmentStringWidth != 0)
                    {
                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;
                    }

                    // If the sequence left the cursor at 0 (CreateBarCodeCommand, for one, resets
                    // it) while width is still counted for the line, that width is settled under
                    // the current alignment.
                    if (m_iCursorPosition == 0 && m_iAlignmentStringWidth != 0)
                    {
                        m_iBeforAlignment = m_iAlignment;
                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;

                    }

                    // Consuming more than one character marks the printer setting as containing an
                    // escape sequence.
                    if (iAnalyedLength[0] > 1)
                    {
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }
                    // Together with the loop's own increment, this moves the index past the
                    // characters the sequence consumed.
                    i = i + iAnalyedLength[0];

                    // A non-zero logo type left by parsing makes InsertLogo return a new strTemp
                    // built around position i + 1. printLength is refreshed so the loop continues
                    // over the new string.
                    if (m_iLogoType != 0)
                    {
                        strTemp = InsertLogo(strTemp, i + 1, m_iLogoType);
                        printLength = strTemp.Length;
                    }
                    #endregion
                }
                else if (m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(cCanTargetText))
                {
                    // Registered characters also end the pending run, since their bytes come from
                    // m_objUnicodeCharacterControl and not from the text encoder.
                    if (iTemp != -1)
                    {
                        printString = this.ExtractStringData(strTemp, iTemp, i);

                        if (bEscKanji == true)
                        {
                            objCommandData.Append_Kanji(printString, s2bChar);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(printString);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                        iTemp = -1;
                    }
                    // The command is chosen for the encoding state in force at this point of the
                    // buffer. A code set or table of 65535 is passed on as 0. An unset kanji mode
                    // (-1) becomes 2 when a double-byte code page is listed, and 0 otherwise.
                    int codeSet = objCommandData.GetISetInfo();
                    int charTable = objCommandData.GetTableInfo();
                    int kanjimode = objCommandData.GetKanjiMode();

                    if (codeSet == 65535)
                    {
                        codeSet = 0;
                    }
                    if (charTable == 65535)
                    {
                        charTable = 0;
                    }
                    if (kanjimode == -1)
                    {
                        if (s2bChar != 0)
                        {
                            kanjimode = 2;
                        }
                        else
                        {
                            kanjimode = 0;
                        }
                    }

                    // The bytes are only stored here. They are appended by the isCanFeed block on
                    // the next iteration, or after the loop, once width and wrapping are settled.
                    spaceCommand = m_objUnicodeCharacterControl.GetCommand(cCanTargetText, codeSet, charTable, kanjimode);

                    m_bFirstData = true;
                    // IsWordChar decides whether the deferred layout uses the double-byte or the
                    // single-byte width for this character.
                    if (!m_objUnicodeCharacterControl.IsWordChar(cCanTargetText))
                    {
                        bEscKanji = false;
                    }
                    else
                    {
                        bEscKanji = true;
                    }
                    isCanFeed = true;
                }
                else if (cCanTargetText > 0x1F)
                {
                    // Printable characters above 0x1F are not appended here. After the width and
                    // wrapping checks, they extend or start the pending run.
                    CharacterInformationStruct characterInfomationStruct
                                                        = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex()
                                                        , m_objPrinterSetting.GetStation());

                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    m_iCursorPosition++;

                    // Only 0x21 to 0x7E are counted at this point, so a space is not counted.
                    // Double-byte characters are counted further down.
                    if (cCanTargetText >= 0x21 && cCanTargetText <= 0x7E)
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    // Check2ByteCharUnicode picks the width class from the listed double-byte code
                    // page and the printer's current character set. With s2bChar at 0, every
                    // character takes the single-byte path.
                    if (this.Check2ByteCharUnicode(cCanTargetText, s2bChar, objPrinterProperties.GetCharacterSet()))
                    {
                        int iKanji = characterInfomationStruct.GetKanjiWidth() * m_aiFontSize[0];

                        if ((m_iAlignmentStringWidth + iKanji) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                        {
                            if (iTemp != -1)
                            {
                                // Here the run is cut at i, so character i is not part of the
                                // flushed text and will start the next run.
                                printString = this.ExtractStringData(strTemp, iTemp, i);

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            FeedLine("\n", objCommandData);
                            // The cursor restarts at 1 because character i is the first on the new
                            // line.
                            m_iCursorPosition = 1;
                            m_iAlignmentStringWidth = 0;
                        }

                        if (m_iAlignmentStringWidth == 0)
                        {
                            if ((m_iAlignment != -1) || ((!bIsKanjiMode) && (m_iAlignment == -1)))
                            {
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }

                        m_iAlignmentStringWidth += iKanji;

                        if ((!bEscKanji || bIsKanjiMode) && m_abKanji[iStation])
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, iTemp, i);

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            bEscKanji = true;
                        }

                        // Double-byte characters are counted here, since the 0x21 to 0x7E check
                        // above does not cover them.
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        // The single-byte path mirrors the double-byte one, using GetWidth. For
                        // example, with width 12 at factor 1, a 576-wide line holds 48 characters:
                        // after 48 the total is exactly 576, which is not over, and the 49th makes
                        // 588 and wraps.
                        int iWidth = characterInfomationStruct.GetWidth() * m_aiFontSize[0];

                        if ((m_iAlignmentStringWidth + iWidth) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, iTemp, i);

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            FeedLine("\n", objCommandData);
                            m_iCursorPosition = 1;
                            m_iAlignmentStringWidth = 0;
                        }

                        if (m_iAlignmentStringWidth == 0)
                        {
                            if ((m_iAlignment != -1) || ((!bIsKanjiMode) && (m_iAlignment == -1)))
                            {
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }

                        m_iAlignmentStringWidth += iWidth;

                        // When kanji support is on, a single-byte character after double-byte
                        // text, or as the first character, flushes the pending run and switches
                        // bEscKanji to single-byte.
                        if ((bEscKanji || bIsKanjiMode) && m_abKanji[iStation])
                        {
                            if (iTemp != -1)
                            {
                                printString = this.ExtractStringData(strTemp, iTemp, i);

                                if (bEscKanji)
                                {
                                    objCommandData.Append_Kanji(printString, s2bChar);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(printString);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                                iTemp = -1;
                            }

                            bEscKanji = false;
                        }
                    }

                    // bIsKanjiMode is cleared after the first printable character, so the
                    // first-character cases above apply only once per call.
                    bIsKanjiMode = false;

                    // A new run starts at i only when none is pending. Otherwise i extends the
                    // current run.
                    if (iTemp == -1)
                    {
                        iTemp = i;
                    }
                }
                else
                {
                    if (iTemp != -1)
                    {
                        // The flush runs up to i, so the pending text is appended before the
                        // control character and iTemp is cleared.
                        printString = this.ExtractStringData(strTemp, iTemp, i);

                        if (bEscKanji)
                        {
                            objCommandData.Append_Kanji(printString, s2bChar);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(printString);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                        iTemp = -1;
                    }

                    // Any other character below 0x20 is appended to the buffer as it is, without
                    // changing width, cursor or statistics.
                    objCommandData.Append(cCanTargetText);
                }
            }
            // A registered character that was the last character of the string is laid out here,
            // with the same steps as the block at the top of the loop. Any pending run is cut at
            // the end of the string instead of at i.
            if (isCanFeed)
            {
                #region isCanFeed

                CharacterInformationStruct characterInfomationStruct
                                                = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(),
                                                    m_objPrinterSetting.GetStation());

                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }

                m_iCursorPosition++;

                if (!bEscKanji)
                {
                    m_objPrintStruct.SetCharPrintedCount(1);
                }

                if (bEscKanji)
                {
                    int iKanji = characterInfomationStruct.GetKanjiWidth() * m_aiFontSize[0];

                    if ((m_iAlignmentStringWidth + iKanji) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                    {
                        if (iTemp != -1)
                        {
                            printString = this.ExtractStringData(strTemp, (iTemp + 1), strTemp.Length);
                            objCommandData.Append(spaceCommand);
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                            isCanFeed = false;

                            if (bEscKanji)
                            {
                                objCommandData.Append_Kanji(printString, s2bChar);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(printString);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                            iTemp = -1;
                        }

                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                            objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                            objCommandData.Append(GetAttributeCommand());
                        }
                        else
                        {
                            m_iStrikeThroughAlignmentCommandOffset = -1;
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        FeedLine("\n", objCommandData);
                        m_iCursorPosition = 1;
                        m_iAlignmentStringWidth = 0;
                    }

                    if (m_iAlignmentStringWidth == 0)
                    {
                        if ((m_iAlignment != -1) || ((!bIsKanjiMode) && (m_iAlignment == -1)))
                        {
                            UpdateAlignment(objCommandData);
                            objCommandData.Append(CreateAlignmentCommand(-1, false));
                            m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                            m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                            m_iAlignmentStringWidth = 0;
                            m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                        }
                    }

                    m_iAlignmentStringWidth += iKanji;

                    if ((!bEscKanji || bIsKanjiMode) && m_abKanji[iStation])
                    {
                        if (iTemp != -1)
                        {
                            printString = this.ExtractStringData(strTemp, (iTemp + 1), strTemp.Length);
                            objCommandData.Append(spaceCommand);
                            isCanFeed = false;
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                            if (bEscKanji)
                            {
                                objCommandData.Append_Kanji(printString, s2bChar);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(printString);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                            iTemp = -1;
                        }

                        bEscKanji = true;
                    }

                    m_objPrintStruct.SetCharPrintedCount(1);
                }
                else
                {
                    int iWidth = characterInfomationStruct.GetWidth() * m_aiFontSize[0];
                    if ((m_iAlignmentStringWidth + iWidth) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                    {
                        if (iTemp != -1)
                        {
                            printString = this.ExtractStringData(strTemp, (iTemp + 1), strTemp.Length);
                            objCommandData.Append(spaceCommand);
                            isCanFeed = false;
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                            if (bEscKanji)
                            {
                                objCommandData.Append_Kanji(printString, s2bChar);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(printString);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                            iTemp = -1;
                        }

                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                            objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                            objCommandData.Append(GetAttributeCommand());
                        }
                        else
                        {
                            m_iStrikeThroughAlignmentCommandOffset = -1;
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                        FeedLine("\n", objCommandData);
                        m_iCursorPosition = 1;
                        m_iAlignmentStringWidth = 0;
                    }

                    if (m_iAlignmentStringWidth == 0)
                    {
                        if ((m_iAlignment != -1) || ((!bIsKanjiMode) && (m_iAlignment == -1)))
                        {
                            UpdateAlignment(objCommandData);
                            objCommandData.Append(CreateAlignmentCommand(-1, false));
                            m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                            m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                            m_iAlignmentStringWidth = 0;
                            m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                        }
                    }

                    m_iAlignmentStringWidth += iWidth;

                    if ((bEscKanji || bIsKanjiMode) && m_abKanji[iStation])
                    {
                        if (iTemp != -1)
                        {
                            printString = this.ExtractStringData(strTemp, (iTemp + 1), strTemp.Length);
                            objCommandData.Append(spaceCommand);
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                            isCanFeed = false;

                            if (bEscKanji)
                            {
                                objCommandData.Append_Kanji(printString, s2bChar);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(printString);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                            iTemp = -1;
                        }

                        bEscKanji = false;
                    }
                }
                bIsKanjiMode = false;
                m_objPrintStruct.SetCharPrintedCount(1);
                // As in the loop, spaceCommand is appended here only if no flush above has already
                // written it.
                if (isCanFeed)
                {
                    objCommandData.Append(spaceCommand);
                    m_objESCStrikeThrough.AddStrikeThroughData(' ', bEscKanji);
                }
                spaceCommand = new byte[0];
                isCanFeed = false;

                // No character follows, so iTemp is cleared instead of starting a new run.
                iTemp = -1;
                #endregion
            }

            // Text still pending at the end of the string is flushed. When strike-through is
            // enabled, its closing command and the attribute command follow the text.
            if (iTemp != -1)
            {
                printString = this.ExtractStringData(strTemp, iTemp, strTemp.Length);

                if (bEscKanji)
                {
                    objCommandData.Append_Kanji(printString, s2bChar);
                }
                else
                {
                    objCommandData.Append_Unicode(printString);
                }
                m_objESCStrikeThrough.AddStrikeThroughData(printString, bEscKanji);
                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                    objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                    objCommandData.Append(GetAttributeCommand());
                }
                iTemp = -1;
            }

            // A final line with no trailing break, with width counted and an alignment active, has
            // its alignment settled and a closing CreateAlignmentCommand(-1, false) appended.
            if (m_iCursorPosition != 0 && m_iAlignmentStringWidth != 0 && m_iAlignment != -1)
            {
        
                    m_iBeforAlignment = m_iAlignment;

                    UpdateAlignment(objCommandData);

                    m_iAlignmentStringWidth = 0;
                    objCommandData.Append(CreateAlignmentCommand(-1, false));

            }

            m_bAbsoluteAlign = false;
            // Attributes return to normal at the end of every print command, and the attribute
            // state held by the class is reset to match.
            objCommandData.Append(CreateNormalAttributeCommand());
            ResetCharacterAttribute();

            // SetBuffer records whether the cursor ended away from a line start, that is, whether
            // characters follow the last line break.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
            abRetBuf = objCommandData.GetBytes();
            // The encoding state reached at the end is written back to the setting, where the next
            // CreatePrintCommand call picks it up at its start.
            objPrinterSetting.SetCharacterTableForUnicode(objCommandData.GetCharacterTable());
            objPrinterSetting.SetInternationalCharForUnicode(objCommandData.GetInternationalCharset());
            objPrinterSetting.SetKanjiModeForUnicode(objCommandData.GetKanjiMode());

            ResetInstance();
            return (abRetBuf);
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Appends a line-break string, "\n" or "\r" in this class, encoded as single-byte text.
        /// When an alignment is active, it stores that alignment in m_iBeforAlignment and calls
        /// UpdateAlignment on the buffer for the line just ended. The line width is always reset to
        /// 0; callers reset m_iCursorPosition themselves.
        /// </summary>
        protected internal virtual void FeedLine(String feedCommand, UnicodeByteArray objCommandData)
        {
            objCommandData.Append_Unicode(feedCommand);
            if (m_iAlignment != -1)
            {
                m_iBeforAlignment = m_iAlignment;

                UpdateAlignment(objCommandData);
            }

            m_iAlignmentStringWidth = 0;
        }

        /// <summary>
        /// <para>Create barcode command.</para>
        /// </summary>
        /// <param name="iNumber">Number of barcode.(This value is FF, it appears at the end of the barcodedata)</param>
        /// <param name="strAttribute">The attribute in a setup of barcode.</param>
        /// <param name="bThrowException">Output an exception and the trigger that is not output.</param>
        /// <returns>Command.</returns>
        protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
        {
            // Builds the command for an embedded barcode from an attribute string of the form
            // s…h…w…a…t…d…e, after checking station support, the attribute format and the
            // rotation. Each failed check throws PrinterCommandException when bThrowException is
            // true, and otherwise returns an empty array. On success the open line is fed first,
            // statistics are updated, and m_bESC_LineFeed and m_iCursorPosition tell
            // CreatePrintCommand that the line was ended.
            byte[] retCommand = { };

            // A station value of 1 is replaced by the slip selection, so the capability checks use
            // the selected station.
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                else
                {
                    return retCommand;
                }
            }

            // The attribute string is a series of tagged values. Each tag letter marks where its
            // value starts, and the next tag marks where it ends; the data follows "d", and the
            // footer "e" must be the last character.
            String defStart = "s";           // Symbology
            String defheight = "h";          // Height
            String defwidth = "w";           // Width
            String defalign = "a";           // Alignment
            String defattr = "t";            // HRI position
            String defData = "d";            // Data
            String defFoot = "e";            // footer tag

            int[] iPositionAttribute = new int[1];
            iPositionAttribute[0] = 0;

            // attribute check 
            if (!strAttribute.StartsWith(defStart) || !strAttribute.EndsWith(defFoot))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return retCommand;
                }
            }

            // attribute analyze
            int iSymbologyType = ParseBarCodeAttribute(strAttribute, defStart, defheight, ref iPositionAttribute[0]);
            // ParseBarCodeAttribute is called in tag order, each call continuing from the position
            // the previous one left in the ref argument, so these calls assume the tags appear as
            // s, h, w, a, t, d.
            int iHeight = ParseBarCodeAttribute(strAttribute, defheight, defwidth, ref iPositionAttribute[0]);
            int iWidth = ParseBarCodeAttribute(strAttribute, defwidth, defalign, ref iPositionAttribute[0]);
            int iAlignment = ParseBarCodeAttribute(strAttribute, defalign, defattr, ref iPositionAttribute[0]);
            int iHRIPos = ParseBarCodeAttribute(strAttribute, defattr, defData, ref iPositionAttribute[0]);

            // The position left after the last parse is used as the start of the data, and the end
            // is the index of the trailing "e". If the position sits on the "d" of "...dABCe", the
            // substring taken below is "ABC".
            int iDataStartPosition = iPositionAttribute[0];
            int iDataEndPosition = strAttribute.Length - 1;

            //PosAttribute check
            if ((iSymbologyType < 0) || (iHeight <= 0) || (iWidth <= 0) || iDataStartPosition < 0 || iDataEndPosition < 0 || iDataStartPosition > iDataEndPosition)
            {
                // Reached when the symbology is negative, height or width is not positive, or the
                // data position is negative or lies beyond the trailing "e"; alignment and HRI
                // position are not checked here.
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return retCommand;
                }
            }

            // datacheck
            String strData = strAttribute.Substring(iDataStartPosition + 1, (iDataEndPosition - (iDataStartPosition + 1)));

            // Rotate
            int iRotation = m_objPrinterSetting.GetRotationMode();
            // Rotations 257 and 258 must appear in the station's barcode rotation list, and so
            // must 259. Any other value, such as 1, passes without a list check.
            int[] rotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);
            if (iRotation == 258 || iRotation == 257)
            {
                bool isSupport = false;
                for (int i = 0; i < rotationList.Length; i++)
                {
                    if (rotationList[i] == iRotation)
                    {
                        isSupport = true;
                        break;
                    }
                }
                if (!isSupport)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    else
                    {
                        return retCommand;
                    }
                }
            }

            if (iRotation == 259)
            {
                bool isSupport = false;
                for (int i = 0; i < rotationList.Length; i++)
                {
                    if (rotationList[i] == iRotation)
                    {
                        isSupport = true;
                        break;
                    }
                }
                if (!isSupport)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    else
                    {
                        return retCommand;
                    }
                }
            }

            // Station 4 is rejected even when the capability check above passed.
            if (iStation == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "BC is not supported.");
                }
                else
                {
                    return retCommand;
                }
            }

            ByteArray commandData = new ByteArray();

            // If the cursor is not at a line start, a line feed is written into
            // m_objTempCommandData, the buffer CreatePrintCommand sets before calling CheckESC, so
            // the feed lands ahead of the barcode's bytes in the output.
            if(m_iCursorPosition != 0)
            {
                FeedLine("\n", m_objTempCommandData);
            }

            // Create barcode command
            bool isSetLF = false;
            // isSetLF is passed to the barcode creator as true for every rotation value other than
            // 1.
            if (iRotation != 1)
            {
                isSetLF = true;
            }

            byte[] readCommand = {};
            BaseBarCodeCommandCreator barCodeCommandCreator = null;
            BarCodeCommandStruct cBarCodeCommandCreatorStruct = null;
            try
            {
                // The symbology is set on the service before the creator instance is obtained.
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbologyType);
                barCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation
                                                                                        , iHeight
                                                                                        , iWidth
                                                                                        , iAlignment
                                                                                        , iHRIPos
                                                                                        , iRotation);
                PrinterCommonProperties props = m_objPrinterCommonProperties;
                barCodeCommandCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
                barCodeCommandCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
                barCodeCommandCreator.SetPrintAreaX(props.GetStnLineWidth(iStation));
                barCodeCommandCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));
                // Unless iHRIPos is -11, the HRI area is sized as the default character width
                // times the number of data characters, by one line height. For example, width 12
                // with 8 data characters gives 96. For -11 both sizes are 0.
                if (iHRIPos != -11)
                {
                    barCodeCommandCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * strData.Length);
                    barCodeCommandCreator.SetHRIFontSizeY(props.GetStnLineHeight(iStation));
                }
                else
                {
                    barCodeCommandCreator.SetHRIFontSizeX(0);
                    barCodeCommandCreator.SetHRIFontSizeY(0);
                }
                byte[] convertedText = m_objCommonPrinterService.ConvertBarCodeData(strData, iSymbologyType);
                cBarCodeCommandCreatorStruct = barCodeCommandCreator.CreateBarCodeCommand(iSymbologyType,
                                                                            convertedText,
                                                                            isSetLF);
                readCommand = cBarCodeCommandCreatorStruct.GetCommand();
            }
            catch (IllegalParameterException)
            {
                // Parameter and barcode errors raised while the command is built are reported as
                // invalid attributes (106), and any other exception with code -1. Without
                // bThrowException, each returns the empty array.
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return retCommand;
            }
            catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return retCommand;
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
                }
                else
                {
                    return retCommand;
                }
            }

            // Statistics are updated from the barcode's height and width before the empty-command
            // check, so they are recorded even when no bytes are returned.
            m_objPrintStruct.SetCharPrintedCount(cBarCodeCommandCreatorStruct.GetHeight(),
                                                 cBarCodeCommandCreatorStruct.GetWidth(),
                                                 m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                                                 m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                                                 m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);

            if (readCommand.Length == 0)
            {
                return retCommand;
            }

            // With rotation 259, the barcode is placed between GetCommandUpsideDown(false) and
            // GetCommandUpsideDown(true).
            if (iRotation == 259)
            {
                commandData.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            // An alignment command is placed before the barcode only when an alignment is active
            // and the station supports alignment.
            if (m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
            {
                commandData.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
            }

            commandData.Append(readCommand);

            if (iRotation == 259)
            {
                commandData.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            // The station is resolved again the same way as at the start, with 1 replaced by the
            // slip selection.
            iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            if (iStation == 4)
            {
                return new byte[0];
            }
            // m_bESC_LineFeed tells CreatePrintCommand to close the strike-through segment before
            // this command and not to add the command to the helper's data. The cursor is set to
            // 0, so the position after the barcode is treated as a line start.
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;
            return commandData.GetBytes();
        }

        /// <summary>
        /// <para>Is a double-byte character; it decides.</para>
        /// </summary>
        /// <param name="cCharacter">Character decision();.</param>
        /// <param name="iKanjiSet">Character set.</param>
        /// <param name="iCurrentCharset">Current character set.</param>
        /// <returns>If true, the character is 2-bytes character.</returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            // Returns false at once when the current character set is neither 997 nor the listed
            // double-byte code page. For 932 and 950, the character is encoded on its own and
            // counts as double-byte when it takes exactly 2 bytes. 936 goes to
            // CheckSimplifiedChineseMultiByte, and any other value, including 0, gives false.
            if ((iCurrentCharset != 997) && (iKanjiSet != iCurrentCharset))
            {
                return false;
            }

            bool rIsTwoBCI = false;

            switch (iKanjiSet)
            {
                case 932:
                    try
                    {
                        Char[] c = new Char[1];
                        c[0] = cCharacter;
                        // If GetEncoding or the encoder throws, for example because the code page
                        // is not available, the exception is caught and the result stays false.
                        if (System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(c, 0, c.Length, false) == 2)
                        {
                            rIsTwoBCI = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                case 950:
                    try
                    {
                        Char[] c = new Char[1];
                        c[0] = cCharacter;
                        if (System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(c, 0, c.Length, false) == 2)
                        {
                            rIsTwoBCI = true;
                        }
                    }
                    catch(System.Exception)
                    {
                    }
                    break;
                case 936:
                    rIsTwoBCI = CheckSimplifiedChineseMultiByte(cCharacter);
                    break;
            }

            return (rIsTwoBCI);
        }

        /// <summary>
        ///  It corresponds to the Simplified Chinese.
        /// </summary>
        /// <param name="cText">Data string.</param>
        /// <returns>True : mutibyte False : halfbyte</returns>
        protected virtual bool CheckSimplifiedChineseMultiByte(char cText)
        {
            // Decides in two steps: a screen, then an encoding check. U+01F9 and U+1E3F pass the
            // screen directly. Any other character passes when its value in column 1 of
            // EAST_ASIAN_WIDTH_TABLE is 3, 4 or 5. A character that passes must also encode to
            // more than one byte in code page 54936, or 20936 when GetTwoByteCharacter returns 8;
            // an encoding failure counts as 0 bytes.
            bool isMultiByte = false;
            int byteCount = 0;
            if (cText == 0x1F9 || cText == 0x1E3F)
            {
                isMultiByte = true;
            }
            else
            {
                long widthProperty = EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[cText, 1];

                // The test holds for 3, 4 and 5 only. For 4, 4 > 2 and 1 <= 2; for 6, 3 <= 2
                // fails; for 2, 2 > 2 fails.
                if (widthProperty > 2 && (widthProperty - 3) <= 2)
                {
                    isMultiByte = true;
                }
                else
                {
                    isMultiByte = false;
                }
            }
            if (isMultiByte)
            {
                // 54936 is used by default. A two-byte character setting of 8 switches the check
                // to code page 20936.
                int gb18030EnCode = 54936;
                if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
                {
                    gb18030EnCode = 20936;
                }
                

                    try
                    {
                        Char[] c = new Char[1];
                        c[0] = cText;
                        byteCount = System.Text.Encoding.GetEncoding(gb18030EnCode).GetEncoder().GetByteCount(c, 0, c.Length, false);
                    }
                    catch(System.Exception)
                    {
                        byteCount = 0;
                    }

                    // A count of one byte, or 0 after a failure, overrules the table, and the
                    // character is reported as single-byte.
                    if (byteCount <= 1)
                {
                    isMultiByte = false;
                }
            }
            return isMultiByte;
        }
        #endregion
    }

}
