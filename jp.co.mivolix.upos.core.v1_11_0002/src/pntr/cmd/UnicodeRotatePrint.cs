/*
 * Turns Unicode text into rotated page-mode print data. AppendPrintData walks the text one
 * character at a time and moves width and height cursors in dots. It converts each run of
 * single-byte or double-byte characters through AppendActualStringData, and closes each line with
 * CRLF, which pushes the current UnicodeByteArray and a RotateLineFeedInfo onto m_listRotateData.
 * GetRotateData later wraps that list in page-mode commands, placing each line with feeds derived
 * from the stored baseline and height figures. AppendPrintData saves a snapshot first and calls
 * UndoRotateData on a PrinterCommandException, so a failed append leaves the earlier data intact.
 * Check2ByteCharUnicode and its GB helpers decide per character whether the double-byte path is
 * used.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;

using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    /// <summary>
    /// Creates rotated (90 degree) print data for Unicode and double-byte character sets.
    /// </summary>
    public class UnicodeRotatePrint : CommonRotatePrint
    {
        /// <summary>
        /// Code page of the double-byte character set in use (0 when none).
        /// </summary>
        private int m_iKanjiSet;

        /// <summary>
        /// True while double-byte characters are being collected.
        /// </summary>
        private bool m_bKanjiMode;

        /// <summary>
        /// Name of the device information file.
        /// </summary>
        private string m_strDeviceInfoFileName = "";

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public UnicodeRotatePrint()
        {
            // Every buffer this class creates is a UnicodeByteArray; the casts to UnicodeByteArray
            // in AppendPrintData, CRLF, UndoRotateData and AppendActualStringData depend on that.
            m_objBufferData = new UnicodeByteArray();
        }

        /// <summary>
        /// Sets the name of the device information file.
        /// </summary>
        /// <param name="strDeviceInfoFileName">Name of the device information file</param>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName)
        {
            // AppendPrintData, CRLF and UndoRotateData hand the stored name to the current or new
            // buffer through SetDeviceInfoName, so a change here takes effect from the next of
            // those calls.
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// Appends print data to the rotated print buffer.
        /// </summary>
        /// <param name="strData">Print data</param>
        /// <param name="objPrinterSetting">Printer setting</param>
        /// <param name="objPrinterCommonProperties">Printer common properties</param>
        /// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.PrinterCommandException">Not in rotate 90 mode, or the data exceeds the print area</exception>
        /// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">An argument is null</exception>
        public override void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {
            int i;
            int[] iCharacterSetList;
            int iCharSet;
            int iSlipSelection;
            int iBufStart;
            int iLineSpacing;
            int iCharPrintedCount;
            int iLineFeedCount;
            int iData;
            int iDataMaxLen;
            int iFlexibleFontCodePage;
            // Set when a double-byte code page is found in the character set list, so the scan
            // stops at the first match.
            bool bstr = false;

            // The null checks run before the rotate-mode check, so a null argument raises
            // IllegalParameterException even when rotation is off.
            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");
            }
            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterCommonProperties");
            }

            // Picks the first of 932, 936 or 950 in the supported list as m_iKanjiSet; a list such
            // as {437, 936, 932} yields 936. When none is listed, m_iKanjiSet keeps its earlier
            // value, which is 0 on a new instance.
            iCharacterSetList = objPrinterCommonProperties.GetCharacterSetList();
            for (i = 0; i < iCharacterSetList.Length; i++)
            {
                iCharSet = iCharacterSetList[i];
                switch (iCharSet)
                {
                    case 932:
                    case 936:
                    case 950:
                        {
                            bstr = true;
                            m_iKanjiSet = iCharacterSetList[i];
                            break;
                        }
                }
                if (bstr)
                {
                    break;
                }
            }

            // The double-byte set is chosen before this check, so it is updated even when this
            // call then throws.
            if (!IsRotate90())
            {
                throw new PrinterCommandException(-1, "AppendPrintData not in Rotate 90 mode");
            }

            // Empty text returns here without touching the buffers, the cursors or the printer
            // setting.
            if (strData.Equals(""))
            {
                return;
            }

            // Runs before the station, line spacing and character metrics are read from
            // m_objCurrentPrinterSetting below.
            SetPrintSetting(objPrinterSetting);

            // Station 1 is resolved further through the slip selection; the result indexes every
            // capability, line-width and font lookup for the rest of the call.
            iSlipSelection = m_objCurrentPrinterSetting.GetStation();
            if (iSlipSelection == 1)
            {
                iSlipSelection = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            m_objPrinterCommonProperties = objPrinterCommonProperties;

            // Axes are swapped for rotated printing: characters advance along the page height
            // limit, and lines stack across the station line width. With a 576-dot line width,
            // m_iHeightCursor may not pass 576.
            m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iSlipSelection);
            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iSlipSelection);

            // -1 means no text run is pending; otherwise it holds the index where the pending, not
            // yet converted run of plain characters starts.
            iBufStart = -1;
            // Used both as the minimum height of each character cell and as the feed for an empty
            // line.
            iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();
            iCharPrintedCount = 0;
            iLineFeedCount = 0;

            try
            {
                // Snapshot of list, buffer and cursors, so the catch below can roll back the whole
                // call; the finally drops the snapshot on success and failure alike.
                SaveRotateData();
                // Code page selection: a flexible-font code page for this station and font when
                // the device supports one and it is not -1, otherwise the common character set.
                // The same choice is repeated after the loop, in CRLF and in UndoRotateData.
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iSlipSelection, objPrinterSetting.GetFontIndex());
                    if (iFlexibleFontCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iFlexibleFontCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                }

                // The device info name and two-byte character type are set on the buffer here
                // because earlier code paths create buffers without them.
                UnicodeByteArray unicodeByteArrayData = (UnicodeByteArray)m_objBufferData;
                unicodeByteArrayData.SetDeviceInfoName(m_strDeviceInfoFileName);
                unicodeByteArrayData.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());

                // Without a double-byte set the buffer's kanji mode is forced to 0; otherwise it
                // comes from the caller's printer setting.
                if (m_iKanjiSet == 0)
                {
                    unicodeByteArrayData.SetKanjiMode(0);
                }
                else
                {
                    unicodeByteArrayData.SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
                }

                ResetCharacterAttributes();

                // A local copy, since logo insertion below can replace the string; iDataMaxLen is
                // refreshed whenever that happens.
                String strPrint = strData;
                iDataMaxLen = strPrint.Length;

                // Every control branch first flushes the pending run, so converted text and
                // control bytes reach the buffer in the order they appear in the input.
                for (iData = 0; iData < iDataMaxLen; iData++)
                {
                    char chrCharacter = strPrint[iData];

                    //LF
                    if (chrCharacter == 0x0a)
                    {
                        // An LF on an empty line (width cursor 0) still uses a line of height,
                        // checked against the limit first: with the cursor at 560, spacing 30 and
                        // a 576-dot limit, this throws.
                        iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                        if( 0 == m_iWidthCursor )
                        {
                            if( m_iHeightCursor + iLineSpacing > m_iPageModeMaxHeight )
                            {
                                throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                            }
                            m_iHeightCursor += iLineSpacing;
                        }
                        // CRLF closes the line with the standard spacing whether or not the line
                        // held characters.
                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                        // An LF followed by CR is consumed as one break, so "\n\r" feeds once.
                        if (iData < iDataMaxLen - 1 && strPrint[iData + 1] == '\r')
                        {
                            iData++;
                        }
                        // Counted for the print structure filled after the loop.
                        iLineFeedCount++;

                        continue;
                    }
                    //CR
                    else if (chrCharacter == '\r')
                    {
                        // A CR breaks the line only when the line holds characters and the next
                        // character is not LF, so "\r\n" feeds once through the LF branch. The
                        // break has no feed and is not counted when the device's minimum line
                        // spacing is 0.
                        iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                        if (m_iWidthCursor != 0 && ((iData >= iDataMaxLen - 1) || (strPrint[iData + 1] != '\n')))
                        {
                            if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iSlipSelection) == 0)
                            {
                                CRLF(0);
                            }
                            else
                            {
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                iLineFeedCount++;
                            }
                        }

                        continue;
                    }
                    // Escape sequence
                    else if (strPrint.Substring(iData).StartsWith("\u001B|"))
                    {
                        iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                        int[] icont = new int[1];

                        m_objBufferData.Append(CheckESC(strPrint, iData + 2, icont));
                        iData += icont[0];

                        // When the sequence selected a logo, InsertLogo rewrites the text from the
                        // next character on and the length is refreshed so the loop also covers
                        // the inserted content.
                        if( m_iLogoType != 0 )
                        {
                            strPrint = InsertLogo( strPrint, iData + 1, m_iLogoType );
                            iDataMaxLen = strPrint.Length;
                        }
                        // Only sequences that consumed more than one character mark the setting as
                        // containing an escape sequence.
                        if (icont[0] > 1)
                        {
                            m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
                        }
                        continue;
                    }
                    // Other control characters
                    else if (chrCharacter < 0x20)
                    {
                        iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                        m_objBufferData.Append(chrCharacter);
                        continue;
                    }
                    else
                    {
                        // Only 0x21 to 0x7E are counted here and double-byte characters at their
                        // own branch, so spaces and other single-byte characters move the cursors
                        // without being counted.
                        if (chrCharacter >= 0x21 && chrCharacter <= 0x7E)
                        {
                            iCharPrintedCount++;
                        }

                        int iCharSizeDotHeight = 0;
                        int iFontWidthScale = m_aiFontSize[0];
                        int iFontHeightScale = m_aiFontSize[1];
                        int iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                        int iRemainder = 0;
                        // For the first character of the page, when the device baseline lies below
                        // this character's above-baseline height, the height cursor starts at the
                        // difference: baseline 24 and above-baseline 18 give 6, and iRemainder
                        // marks that this happened.
                        if (m_iHeightCursor == 0 && m_iWidthCursor == 0 && m_objDeviceCapabilityStruct.GetBaseLineDots(iSlipSelection) > iAboveBaseLineDots)
                        {
                            iRemainder = m_objDeviceCapabilityStruct.GetBaseLineDots(iSlipSelection) - iAboveBaseLineDots;
                            m_iHeightCursor = iRemainder;
                        }
                        int iCharSizeWidth = m_objCurrentPrinterSetting.GetCurrentCharWidth();
                        int iCharSizeHeight = m_objCurrentPrinterSetting.GetCurrentCharHeight();

                        // Decides which metrics apply and which conversion path the character's
                        // run takes.
                        bool bIsCharKanjiForUnicode = Check2ByteCharUnicode(chrCharacter, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet());

                        // Double-byte character
                        if (bIsCharKanjiForUnicode)
                        {
                            // Without a double-byte font on the station the character moves no
                            // cursor and is not counted.
                            if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iSlipSelection) <= 0)
                            {
                                continue;
                            }
                            iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                            iCharSizeWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                            iCharSizeHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
                            // Double-byte metrics of 0 mean no usable double-byte font setting, so
                            // the character is skipped the same way.
                            if (iAboveBaseLineDots == 0 || iCharSizeWidth == 0 || iCharSizeHeight == 0)
                            {
                                continue;
                            }
                            iCharPrintedCount++;

                            // Switching from single-byte to double-byte flushes the pending run
                            // first, because AppendActualStringData picks its conversion from
                            // m_bKanjiMode at flush time; the flag must therefore change only
                            // after the flush.
                            if (!m_bKanjiMode)
                            {
                                iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                            }
                            m_bKanjiMode = true;
                        }
                        else  // Single-byte character
                        {
                            // The reverse switch flushes the double-byte run while m_bKanjiMode is
                            // still true.
                            if (m_bKanjiMode)
                            {
                                iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                            }
                            m_bKanjiMode = false;
                        }

                        // The width limit doubles for stations 1 and 3 when the slip rotate font
                        // of type 1 is on and the mode direction is 257 or 258; a 1000-dot limit
                        // becomes 2000.
                        int iSlipSizeOffset = 1;
                        if (iSlipSelection == 1 || iSlipSelection == 3)
                        {
                            if ((m_bSlipRotateFont == true) &&
                              (m_iSlipRotateFontType == 1))
                            {
                                if (GetModeDirection() == 258 || GetModeDirection() == 257)
                                {
                                    iSlipSizeOffset = 2;
                                }
                            }
                        }

                        // Wrap to the next line when the character does not fit
                        if (m_iWidthCursor + iCharSizeWidth * iFontWidthScale > m_iPageModeMaxWidth * iSlipSizeOffset)
                        {
                            // Wraps before the character that would overflow: with the width
                            // cursor at 990, a 12-dot character at scale 1 gives 1002 > 1000, so
                            // the pending run is flushed and a new line begins with this
                            // character.
                            iBufStart = AppendActualStringData(strPrint, iBufStart, iData);
                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                            m_iWidthCursor = 0;
                        }
                        // Counts characters placed; it is cleared by FlushRotateData and restored
                        // by UndoRotateData.
                        m_iWidthCharCursor++;
                        // At the start of a line other than the page's first, the above-baseline
                        // height restarts from this character instead of carrying over.
                        if (m_iWidthCursor == 0 && m_iHeightCursor != 0)
                        {
                            m_iAboveBaseLineDots = iAboveBaseLineDots;
                        }
                        // Width advances by the scaled character width; the line's above-baseline
                        // and maximum heights keep the largest scaled values, which CRLF stores
                        // for GetRotateData.
                        m_iWidthCursor += iCharSizeWidth * iFontWidthScale;
                        iCharSizeDotHeight = iCharSizeHeight * iFontHeightScale;
                        m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iAboveBaseLineDots * iFontHeightScale);
                        m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iCharSizeDotHeight);
                        // The first printable character after a flush starts a new pending run.
                        if (iBufStart == -1)
                        {
                            iBufStart = iData;
                        }

                        int iCharHeight = iCharSizeDotHeight;
                        int iLineSpacingRest = 0;
                        // An underline reserves thickness plus one dot below the characters:
                        // thickness 2 adds 3 dots to the cell height.
                        if (m_iUnderLineThickness > 0)
                        {
                            m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
                            iCharHeight += m_iUnderLineDots;
                        }

                        // The cell is at least one line spacing tall, and the padding is kept: a
                        // 24-dot character with 30-dot spacing gives a 30-dot cell and 6 dots of
                        // padding.
                        if (iCharHeight < iLineSpacing)
                        {
                            iLineSpacingRest = iLineSpacing - iCharHeight;
                            iCharHeight = iLineSpacing;
                        }

                        // m_iFeedValue is the height already reserved for this line, so only the
                        // growth is added: reserved 24, new cell 30, cursor advances by 6.
                        if (m_iFeedValue < iCharHeight)
                        {
                            bool bPrintRequiresBeforeExecinitLine = false;
                            int iRequiredHeight = 0;

                            // Out of the printable area
                            if (m_iHeightCursor + iCharHeight > m_iPageModeMaxHeight)
                            {
                                if (iLineSpacingRest != 0)
                                {
                                    iRequiredHeight = iCharHeight;
                                    bPrintRequiresBeforeExecinitLine = true;

                                    // With the cursor at 550, a 30-dot cell with 6 dots of
                                    // padding, nothing reserved and a 576 limit: 550 + 24 = 574
                                    // fits, so the cell shrinks to 24, the check below passes, and
                                    // the cursor is pinned at 576 with 30 reserved. At 560, 560 +
                                    // 24 = 584 and the call throws.
                                    if (m_iHeightCursor + (iCharHeight - iLineSpacingRest - m_iFeedValue) <= m_iPageModeMaxHeight)
                                    {
                                        iCharHeight -= iLineSpacingRest;
                                    }
                                }
                                if (m_iHeightCursor + (iCharHeight - m_iFeedValue) > m_iPageModeMaxHeight)
                                {
                                    throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                                }
                            }
                            if (!bPrintRequiresBeforeExecinitLine)
                            {
                                // When this character triggered the baseline preload, the cursor
                                // advances by the above-baseline height rather than by the cell
                                // height.
                                if (iRemainder != 0)
                                {
                                    m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                                }
                                else
                                {
                                    m_iHeightCursor += iCharHeight - m_iFeedValue;
                                }
                                m_iFeedValue = iCharHeight;
                            }
                            else
                            {
                                // After a trimmed fit the line fills the page to its limit and the
                                // full padded height is recorded as reserved.
                                m_iHeightCursor = m_iPageModeMaxHeight;
                                m_iFeedValue = iRequiredHeight;
                            }
                        }
                    }
                }

                // Flushes the run that is still pending when the text ends.
                iBufStart = AppendActualStringData(strPrint, iBufStart, iDataMaxLen);

                // Closes the appended data with the normal command before the buffer is judged
                // empty or not.
                m_objBufferData.Append(CreateNormalCommand());
                ResetCharacterAttributes();

                // A non-empty buffer is pushed as a segment without a line record, and a fresh
                // buffer takes its place; GetRotateData emits such segments with the next line or
                // at the end.
                int iCount = m_objBufferData.GetBytes().Length;
                if (iCount != 0)
                {
                    m_listRotateData.Add(m_objBufferData);

                    m_objBufferData = new UnicodeByteArray();

                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iSlipSelection, objPrinterSetting.GetFontIndex());
                        if (iFlexibleFontCodePage != -1)
                        {
                            m_objBufferData.SetCodePage(iFlexibleFontCodePage);
                        }
                        else
                        {
                            m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }

                    // The new buffer's kanji mode is only forced to 0 when no double-byte set is
                    // in use.
                    if (m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                    }

                    // Records this call's counts; the line count is set to 1 regardless of how
                    // many lines were produced.
                    m_objPrintStruct.SetCharPrintedCount(iCharPrintedCount);
                    m_objPrintStruct.SetLineFeedCount(iLineFeedCount);
                    m_objPrintStruct.SetLinePrintedCount(1);
                }

                // Copies the current buffer's table and international character information back
                // into the caller's setting.
                objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
                objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
            }
            catch (PrinterCommandException pce)
            {
                // Only PrinterCommandException restores the snapshot before rethrowing; other
                // exceptions leave the partly built data in place.
                UndoRotateData();
                throw pce;
            }
            finally
            {
                // Runs on success and failure, so the snapshot never outlives this call.
                FlushSavedRotateData();
            }
        }

        /// <summary>
        /// Clears all rotated print data.
        /// </summary>
        public override void FlushRotateData()
        {
            // Clears cursors, buffers, the line list, the print structure and both barcode
            // margins, and drops any saved snapshot.
            m_iWidthCursor = 0;
            m_iWidthCharCursor = 0;
            m_iHeightCursor = 0;

            m_objBufferData = null;
            m_objBufferData = new UnicodeByteArray();
            m_listRotateData.Clear();
            m_listRotateData = new ArrayList();
            m_objPrintStruct = null;
            m_iBarCodeLeftMarginDots = 0;
            m_iBarCodeRightMarginDots = 0;

            FlushSavedRotateData();
        }

        /// <summary>
        /// Ends the current line and starts a new buffer.
        /// </summary>
        /// <param name="iLineFeedDots">Line feed amount in dots</param>
        protected override void CRLF(int iLineFeedDots)
        {
            // Works out how much of the underline falls outside the gap between the tallest
            // character and the line spacing. Spacing 30, height 24, underline 3: gap 6, nothing
            // added. Height 28: gap 2, 1 dot added. Height 30: gap 0, all 3 dots added.
            int iAddedBelowBaseLineDots = 0;
            int iAddSize;

            if (m_iUnderLineDots != 0)
            {
                iAddSize = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;

                if (iAddSize <= 0)
                {
                    iAddedBelowBaseLineDots = m_iUnderLineDots;
                }
                else if (iAddSize < m_iUnderLineDots)
                {
                    iAddedBelowBaseLineDots = m_iUnderLineDots - iAddSize;
                }
                else
                {
                    iAddedBelowBaseLineDots = 0;
                }
            }

            // The record keeps what GetRotateData needs to place this line: feed, tallest
            // character, extra underline, line width and above-baseline height.
            RotateLineFeedInfo objRotateLineFeedInfo = new RotateLineFeedInfo();
            objRotateLineFeedInfo.SetLineFeedDots(iLineFeedDots);
            objRotateLineFeedInfo.SetMaxCharHeightDots(m_iMaxCharHeightDots);
            objRotateLineFeedInfo.SetAddedBelowBaseLineDots(iAddedBelowBaseLineDots);
            objRotateLineFeedInfo.SetWidthCursor(m_iWidthCursor);
            objRotateLineFeedInfo.SetAboveBaseLineDots(m_iAboveBaseLineDots);

            // Uses the station value directly to look up the device baseline that GetRotateData
            // falls back to.
            objRotateLineFeedInfo.SetInitialBaseLineDots( m_objDeviceCapabilityStruct.GetBaseLineDots(m_objCurrentPrinterSetting.GetStation()) );

            // The page width follows the widest line, and GetRotateData sizes the page area from
            // it.
            if (m_iWidthCursor > m_iPageModeWidth)
            {
                m_iPageModeWidth = m_iWidthCursor;
            }

            // The line's buffer and its record are added as a pair in this order; GetRotateData
            // emits the collected text when it meets the record.
            m_listRotateData.Add(m_objBufferData);
            m_listRotateData.Add(objRotateLineFeedInfo);

            m_objBufferData = new UnicodeByteArray();

            // The new buffer gets the same code page choice as in AppendPrintData.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iSlipSelection = m_objCurrentPrinterSetting.GetStation();
                if( iSlipSelection == 1 )
                {
                    iSlipSelection = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iSlipSelection, m_objCurrentPrinterSetting.GetFontIndex());
                if (iFlexibleFontCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iFlexibleFontCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }

            UnicodeByteArray unicodeByteArrayData = (UnicodeByteArray)m_objBufferData;
            unicodeByteArrayData.SetDeviceInfoName(m_strDeviceInfoFileName);

            if (m_iKanjiSet == 0)
            {
                unicodeByteArrayData.SetKanjiMode(0);
            }

            // Per-line state restarts; the above-baseline height restarts at the current character
            // setting and no height is reserved.
            m_iWidthCursor = 0;
            m_iMaxCharHeightDots = 0;
            m_iUnderLineDots = 0;
            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
            m_iFeedValue = 0;
        }

        /// <summary>
        /// Restores the rotated print data saved before the last append.
        /// </summary>
        public override void UndoRotateData()
        {
            // Replaces the list with a shallow clone of the saved one, so the saved buffers and
            // records are shared, not duplicated.
            m_listRotateData.Clear();
            m_listRotateData = null;
            m_listRotateData = (ArrayList)m_ListCopyRotateData.Clone();

            // The buffer is rebuilt from the saved bytes and then given a code page, since the
            // byte copy alone does not carry one.
            m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());

            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iSlipSelection = m_objCurrentPrinterSetting.GetStation();
                if( iSlipSelection == 1 )
                {
                    iSlipSelection = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iSlipSelection, m_objCurrentPrinterSetting.GetFontIndex());
                if (iFlexibleFontCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iFlexibleFontCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
            }

            UnicodeByteArray unicodeByteArrayData = (UnicodeByteArray)m_objBufferData;
            unicodeByteArrayData.SetDeviceInfoName(m_strDeviceInfoFileName);

            // The counts of the failed call are cleared on the print structure.
            m_objPrintStruct.ResetCountData();

            // Each cursor and height field returns to its saved value; the page height limit is
            // restored from the saved page height.
            m_iFeedValue = m_iCopyFeedValue;
            m_iPageModeMaxHeight = m_iCopyPageModeHeight;
            m_iPageModeWidth = m_iCopyPageModeWidth;
            m_iWidthCursor = m_iCopyWidthCursor;
            m_iWidthCharCursor = m_iCopyCursorPosition;
            m_iHeightCursor = m_iCopyHeightCursor;
            m_iUnderLineDots = m_iCopyUnderLineDots;
            m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
            m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

            // The snapshot is discarded once restored, so a second undo needs a new SaveRotateData
            // first.
            FlushSavedRotateData();
        }

        /// <summary>
        /// Appends the collected part of the print data to the buffer.
        /// </summary>
        /// <param name="strData">Print data</param>
        /// <param name="iOffset">Start offset (-1 when nothing is collected)</param>
        /// <param name="iEnd">End offset</param>
        /// <returns>Always -1</returns>
        protected override int AppendActualStringData(String strData, int iOffset, int iEnd)
        {
            // Converts strData from iOffset up to but not including iEnd: offset 3 and end 7 give
            // the four characters at 3 to 6. The double-byte or Unicode path follows m_bKanjiMode
            // at the time of the call, and -1 is returned so callers can clear iBufStart in the
            // same statement.
            if (iOffset != -1)
            {
                try
                {
                    if (m_bKanjiMode)
                    {
                        ((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset, iEnd - iOffset), m_iKanjiSet );
                    }
                    else
                    {
                        ((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset, iEnd - iOffset));
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        /// <summary>
        /// Creates the barcode from an embedded barcode attribute and appends it to the print data.
        /// </summary>
        /// <param name="iNumber">Number</param>
        /// <param name="strAttribute">Embedded barcode attribute</param>
        /// <param name="bThrowException">true to throw on error</param>
        /// <returns>Empty array</returns>
        /// <exception cref="jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.PrinterCommandException">Barcode not supported or attribute invalid</exception>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            // Station 1 is resolved through the slip selection before the barcode capability is
            // checked.
            int iStationType = m_objCurrentPrinterSetting.GetStation();
            if (iStationType == 1)
            {
                iStationType = m_objCurrentPrinterSetting.GetSlipSelection();
            }
            bool bCapBarCode = m_objPrinterCommonProperties.GetCapStnBarCode(iStationType);

            // With bThrowException false, every failure in this method returns an empty array
            // instead of throwing.
            if(!bCapBarCode)
            {
                if(bThrowException)
                {
                    throw new PrinterCommandException(111, "BC not supported.");
                }
                return new byte[0];
            }

            String strAttributePrefixSymbology = "s";
            String strAttributePrefixHeight = "h";
            String strAttributePrefixWidth = "w";
            String strAttributePrefixAlignment = "a";
            String strAttributePrefixTextPosition = "t";
            String strAttributePrefixData = "d";
            String strAttributeSuffixEnd = "e";

            int[] iEndIndex = new int[1];
            iEndIndex[0] = 0;

            // The attribute must begin with the symbology marker and end with the end marker.
            if (!(strAttribute.StartsWith(strAttributePrefixSymbology) && strAttribute.EndsWith(strAttributeSuffixEnd)))
            {
                if(bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            // Each ParseBarCodeAttribute call reads the value between two markers and advances
            // iEndIndex, so the fields must appear in the order s, h, w, a, t, d.
            int iBarCodeSymbology = ParseBarCodeAttribute(strAttribute, strAttributePrefixSymbology, strAttributePrefixHeight, ref iEndIndex[0]);
            int iHeight = ParseBarCodeAttribute(strAttribute, strAttributePrefixHeight, strAttributePrefixWidth, ref iEndIndex[0]);
            int iWidth = ParseBarCodeAttribute(strAttribute, strAttributePrefixWidth, strAttributePrefixAlignment, ref iEndIndex[0]);
            int iAlignment = ParseBarCodeAttribute(strAttribute, strAttributePrefixAlignment, strAttributePrefixTextPosition, ref iEndIndex[0]);
            int iTextPosition = ParseBarCodeAttribute(strAttribute, strAttributePrefixTextPosition, strAttributePrefixData, ref iEndIndex[0]);
            // The data lies after iStartData and before the final character: for a 20-character
            // attribute with iStartData 14, the data is the 4 characters at 15 to 18.
            int iStartData = iEndIndex[0];
            int iEndData = strAttribute.Length - 1;

            // A negative symbology, a non-positive height or width, or a data position outside the
            // attribute is rejected.
            if (iBarCodeSymbology < 0 || iHeight <= 0 || iWidth <= 0 || iStartData < 0 || iEndData < 0 || iStartData > iEndData)
            {
                if(bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            String strBarCode = strAttribute.Substring(iStartData + 1, iEndData - (iStartData + 1));

            // The barcode creator receives the current rotation mode so its output matches the
            // rotated page.
            int rotationMode = m_objCurrentPrinterSetting.GetRotationMode();
            BaseBarCodeCommandCreator objBarCodeCommandCreator = null;
            BarCodeCommandStruct objBarCodeCommandStruct = null;

            try
            {
                // The symbology is set on the service before the creator instance is requested.
                m_objCommonPrinterService.SetBarCodeSymbology(iBarCodeSymbology);

                objBarCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStationType, iHeight, iWidth, iAlignment, iTextPosition, rotationMode);
                // A GS1 creator also needs the dot density and the print area, with the line width
                // as X and the maximum page height as Y. Unless the text position is -11, its HRI
                // size is the default character width times the data length by the line height;
                // with -11 both are 0.
                if (objBarCodeCommandCreator is BarCodeCommandCreator_GS1)
                {
                    PrinterCommonProperties commonProperties = m_objPrinterCommonProperties;
                    ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStationType));
                    ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStationType));
                    ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaX(commonProperties.GetStnLineWidth(iStationType));
                    ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStationType));
                    if (iTextPosition != -11)
                    {
                        ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationType) * strBarCode.Length);
                        ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeY(commonProperties.GetStnLineHeight(iStationType));
                    }
                    else
                    {
                        ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeX(0);
                        ((BarCodeCommandCreator_GS1)objBarCodeCommandCreator).SetHRIFontSizeY(0);
                    }
                }

                // The data string is converted for the symbology, then the command structure is
                // built from it.
                byte[] abyConvertedBarCodeData = m_objCommonPrinterService.ConvertBarCodeData(strBarCode, iBarCodeSymbology);

                objBarCodeCommandStruct = objBarCodeCommandCreator.CreateBarCodeCommand(iBarCodeSymbology, abyConvertedBarCodeData, false);

                // The command goes into the rotated data through AppendBarcodeData, which is why
                // every path of this method returns an empty array.
                AppendBarcodeData(objBarCodeCommandStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
            }
            catch (IllegalParameterException)
            {
                if(bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if(bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch(Exception)
            {
                if(bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonRotatePrint.CreateBarCodeCommand.GetCommand");
                }
                return new byte[0];
            }

            return new byte[0];
        }

        /// <summary>
        /// Checks whether the character is printed as a double-byte character.
        /// </summary>
        /// <param name="cCharacter">Character to check</param>
        /// <param name="iKanjiSet">Double-byte character set</param>
        /// <param name="iCurrentCharset">Current character set</param>
        /// <returns>true for a double-byte character</returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            // Returns false unless the current character set is Unicode or equal to the
            // double-byte set.
            if ((iCurrentCharset != PrinterConst.PTR_CS_UNICODE ) &&
                (iKanjiSet != iCurrentCharset))
            {
                return false;
            }

            bool bCharIsKanji = false;

            System.Text.Encoding targetEncoding = null;
            System.Text.Encoder encoder = null;
            int iEncodingBytesCount = 0;

            switch (iKanjiSet)
            {
                // For 932 and 950 the character is encoded in that code page, and a 2-byte result
                // means double-byte: an ASCII letter encodes to 1 byte and returns false. Any
                // encoding error leaves the result false.
                case 932:
                case 950:
                    try
                    {
                        char[] s = new char[1];
                        s[0] = cCharacter;
                        targetEncoding = Encoding.GetEncoding(iKanjiSet);
                        encoder = targetEncoding.GetEncoder();
                        iEncodingBytesCount = encoder.GetByteCount(s, 0, s.Length, false);
                        if (iEncodingBytesCount == 2)
                        {
                            bCharIsKanji = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;

                // For 936 the encoder is GB18030 (54936), or GB2312 (20936) when the device's
                // two-byte character type is 8. A 2-byte result is checked by Check2ByteChar, a
                // 4-byte one by Check4ByteChar, and any other length is single-byte.
                case 936:
                    try
                    {
                        char[] s = new char[1];
                        s[0] = cCharacter;
                        int iCodePage = 54936;
                        if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
                        {
                            iCodePage = 20936;
                        }
                        targetEncoding = Encoding.GetEncoding(iCodePage);
                        encoder = targetEncoding.GetEncoder();
                        iEncodingBytesCount = encoder.GetByteCount(s, 0, s.Length, false);
                        byte[] abyEncoded = new byte[iEncodingBytesCount];
                        encoder.GetBytes(s, 0, s.Length, abyEncoded, 0, false);
                        if (iEncodingBytesCount == 2)
                        {
                            bCharIsKanji = Check2ByteChar(s[0], abyEncoded);
                        }
                        else if (iEncodingBytesCount == 4)
                        {
                            bCharIsKanji = Check4ByteChar(s[0], abyEncoded);
                        }
                        else
                        {
                            bCharIsKanji = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }

            // Any other double-byte set, including 0, gives false.
            return bCharIsKanji;
        }

        /// <summary>
        /// Creates the page mode print command from the collected rotated print data.
        /// </summary>
        /// <returns>Print command</returns>
        public override byte[] GetRotateData()
        {
            // With nothing collected, returns an empty array without touching the list or the
            // cursors.
            if (m_listRotateData.Count == 0)
            {
                return new byte[0];
            }

            jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray OutputPrint = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray OutputBodyPrint = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();

            int iAboveBaseLineDots = 0;
            bool checkFirstLine = true;

            int iStation = m_objCurrentPrinterSetting.GetStation();

            // CRLF below closes the pending line so its buffer gets a line record; each call
            // therefore adds one more buffer and record pair to the list.
            SaveRotateData();

            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

            int iBarCodeLeftMarginDots = m_iBarCodeLeftMarginDots;
            int iBarCodeRightMarginDots = m_iBarCodeRightMarginDots;
            // For mode direction 258 the left and right barcode margins swap sides.
            if( GetModeDirection() == 258 )
            {
                iBarCodeLeftMarginDots = m_iBarCodeRightMarginDots;
                iBarCodeRightMarginDots = m_iBarCodeLeftMarginDots;
            }

            // The left margin feed is emitted before the page area is set up.
            if (iBarCodeLeftMarginDots != 0)
            {
                OutputPrint.Append(m_objCommandCreator.GetCommandUnitFeed(iBarCodeLeftMarginDots));
            }

            // For station 1 with the slip rotate font of type 1, the page is set to half the
            // collected width, rounded up: 301 dots gives 151.
            if (iStation == 1 &&
                m_bSlipRotateFont &&
                m_iSlipRotateFontType == 1)
            {
                int iTemp = m_iPageModeWidth;

                iTemp = iTemp / 2;
                if (m_iPageModeWidth % 2 != 0) iTemp++;

                OutputPrint.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, iTemp, 0, 1));
                OutputPrint.Append(m_objCommandCreator.GetCommandPageModeBegin(1));
                // Direction-specific command bytes are written before the print area for mode
                // directions 258 and 257.
                if (GetModeDirection() == 258 )
                {
                    OutputPrint.Append ( new byte[] { 27, 84, 49 });
                }
                else if (GetModeDirection() == 257)
                {
                    OutputPrint.Append(new byte[] { 27, 84, 51 });
                }

                OutputPrint.Append(m_objCommandCreator.GetCommandPageModePrintArea(new Rectangle(0, 0, m_iPageModeMaxHeight, iTemp)));
            }
            else
            {
                // Otherwise the page area and begin command use the full collected width and the
                // page height limit.
                OutputPrint.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, 0, 1));
                OutputPrint.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));
            }

            // Buffers collect into the body until a line record arrives; the record decides the
            // feed placed before the collected text.
            for (int i = 0; i < m_listRotateData.Count; i++)
            {
                var objRotateData = m_listRotateData[i];

                if (objRotateData is ByteArray)
                {
                    OutputBodyPrint.Append(((ByteArray)objRotateData).GetBytes());

                    // Each Unicode buffer also sets the printer setting's character table,
                    // international character set and kanji mode, so the setting ends with the
                    // last buffer's values.
                    if (objRotateData is UnicodeByteArray)
                    {
                        m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)objRotateData).GetCharacterTable());
                        m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)objRotateData).GetInternationalCharset());
                        m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)objRotateData).GetKanjiMode());
                    }
                }
                else if (objRotateData is RotateLineFeedInfo)
                {
                    RotateLineFeedInfo objRotateLineFeedInfo = (RotateLineFeedInfo)objRotateData;
                    // A line without characters adds its whole feed to the feed carried to the
                    // next printed line.
                    if (objRotateLineFeedInfo.GetWidthCursor() == 0)
                    {
                        iAboveBaseLineDots += objRotateLineFeedInfo.GetLineFeedDots();
                    }
                    else
                    {
                        // The first printed line moves only by how far its above-baseline height
                        // exceeds the device baseline, at least 0; later lines move by the carried
                        // feed plus their above-baseline height.
                        if (checkFirstLine == true)
                        {
                            int iFirstLineDots = objRotateLineFeedInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
                            if( iFirstLineDots < 0 )
                            {
                                iFirstLineDots = 0;
                            }
                            iAboveBaseLineDots += iFirstLineDots;
                        }
                        else
                        {
                            iAboveBaseLineDots += objRotateLineFeedInfo.GetAboveBaseLineDots();
                        }

                        // The feed goes out before the line's text, and the body restarts empty
                        // for the next line.
                        OutputPrint.Append(m_objCommandCreator.GetCommandUnitFeed(iAboveBaseLineDots));
                        OutputPrint.Append(OutputBodyPrint.GetBytes());
                        OutputBodyPrint = new ByteArray();

                        // Below-baseline carry: a line with above-baseline 24, tallest 24 and feed
                        // 30 carries 30 - 24 = 6, so a next line with above-baseline 24 is fed 6 +
                        // 24 = 30. When the characters are taller than the feed, the carry is the
                        // part of the tallest character below its baseline.
                        if (objRotateLineFeedInfo.GetMaxCharHeightDots() > objRotateLineFeedInfo.GetLineFeedDots())
                        {
                            if (objRotateLineFeedInfo.GetMaxCharHeightDots() != objRotateLineFeedInfo.GetAboveBaseLineDots())
                            {
                                iAboveBaseLineDots = objRotateLineFeedInfo.GetMaxCharHeightDots() - objRotateLineFeedInfo.GetAboveBaseLineDots();
                            }
                            else
                            {
                                iAboveBaseLineDots = objRotateLineFeedInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
                            }
                        }
                        else
                        {
                            iAboveBaseLineDots = objRotateLineFeedInfo.GetLineFeedDots() - objRotateLineFeedInfo.GetAboveBaseLineDots();
                        }

                        // A negative carry falls back to the device's initial baseline for the
                        // station.
                        if (iAboveBaseLineDots < 0)
                        {
                            iAboveBaseLineDots = objRotateLineFeedInfo.GetInitialBaseLineDots();
                        }

                        // Underline dots that did not fit in the line gap are added to the carry.
                        iAboveBaseLineDots += objRotateLineFeedInfo.GetAddedBelowBaseLineDots();
                        checkFirstLine = false;
                    }
                }
            }

            // Buffers after the last line record are emitted without a preceding feed.
            if (OutputBodyPrint.GetBytes().Length != 0)
            {
                OutputPrint.Append(OutputBodyPrint.GetBytes());
            }

            // Emphasis brackets the page print command: bold on before it and off after it.
            if (GetSlipEmphasis())
            {
                int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                OutputPrint.Append(m_objCommandCreator.GetCommandBold(fontIndex, true, 0, 0, 0, iStation));
            }

            OutputPrint.Append(m_objCommandCreator.GetCommandPagePrint());

            if (GetSlipEmphasis())
            {
                int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                OutputPrint.Append(m_objCommandCreator.GetCommandBold(fontIndex, false, 0, 0, 0, iStation));
            }

            // The right margin feed follows the page print.
            if (iBarCodeRightMarginDots != 0)
            {
                OutputPrint.Append(m_objCommandCreator.GetCommandUnitFeed(iBarCodeRightMarginDots));
            }

            return OutputPrint.GetBytes();
        }

        /// <summary>
        /// Checks a 2-byte simplified Chinese character.
        /// </summary>
        /// <param name="cText">Character</param>
        /// <param name="abyText">Encoded bytes</param>
        /// <returns>true when printable as a double-byte character</returns>
        protected virtual bool Check2ByteChar(char cText, byte[] abyText)
        {
            // Two-byte character type 8 selects the GB2312 rules, any other value the GB18030
            // rules.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                return Check2ByteCharGB2312(cText, abyText);
            }
            else
            {
                return Check2ByteCharForGB18030(cText, abyText);
            }
        }

        /// <summary>
        /// Checks a 4-byte GB18030 character.
        /// </summary>
        /// <param name="cText">Character</param>
        /// <param name="abyText">Encoded bytes</param>
        /// <returns>true when printable as a double-byte character</returns>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            // Under type 8 every 4-byte result counts as single-byte.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                // GB2312 has no 4-byte characters
                return false;
            }
            else
            {
                return Check4ByteCharForGB18030(cText, abyText);
            }
        }

        /// <summary>
        /// Checks a GB2312 character.
        /// </summary>
        /// <param name="cText">Character</param>
        /// <param name="abyText">Encoded bytes</param>
        /// <returns>true when printable</returns>
        protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
        {
            // Rejects the listed lead and trail byte ranges and accepts every other pair: 0xB0
            // 0xA1 passes every check and returns true, while 0xAB 0xA1 hits the lead-byte block
            // 0xAA to 0xAF and returns false.
            if (abyText[0] < 0xA1)
            {
                return false;
            }
            if (abyText[0] >= 0xF8)
            {
                return false;
            }
            if (abyText[1] < 0xA0)
            {
                return false;
            }
            if ((abyText[1] == 0xA0) ||
                (abyText[1] == 0xFF))
            {
                return false;
            }

            // Lead bytes 0xA2 and 0xA4 to 0xA9 each carry their own excluded trail ranges, tested
            // after the general bounds.
            if (abyText[0] == 0xA2)
            {
                if ((abyText[1] >= 0xA0) && (abyText[1] <= 0xB0))
                {
                    return false;
                }
                if ((abyText[1] == 0xE3) || (abyText[1] == 0xE4))
                {
                    return false;
                }
                if ((abyText[1] == 0xEF) || (abyText[1] == 0xF0))
                {
                    return false;
                }
                if (abyText[1] >= 0xFD)
                {
                    return false;
                }
            }
            if ((abyText[0] == 0xA4) && (abyText[1] >= 0xF4))
            {
                return false;
            }
            if ((abyText[0] == 0xA5) && (abyText[1] >= 0xF7))
            {
                return false;
            }
            if (abyText[0] == 0xA6)
            {
                if ((abyText[1] >= 0xB9) &&
                    (abyText[1] <= 0xC0))
                {
                    return false;
                }
                if (abyText[1] >= 0xD9)
                {
                    return false;
                }
            }
            if (abyText[0] == 0xA7)
            {
                if ((abyText[1] >= 0xC2) &&
                    (abyText[1] <= 0xD0))
                {
                    return false;
                }
                if (abyText[1] >= 0xF2)
                {
                    return false;
                }
            }
            if (abyText[0] == 0xA8)
            {
                if ((abyText[1] >= 0xBB) &&
                    (abyText[1] <= 0xC0))
                {
                    return false;
                }
                if ((abyText[1] >= 0xC1) &&
                    (abyText[1] <= 0xC4))
                {
                    return false;
                }
                if (abyText[1] >= 0xEA)
                {
                    return false;
                }
            }
            if (abyText[0] == 0xA9)
            {
                if (abyText[1] <= 0xA3)
                {
                    return false;
                }
                if (abyText[1] >= 0xF0)
                {
                    return false;
                }
            }
            if ((abyText[0] >= 0xAA) &&
                (abyText[0] <= 0xAF))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks a 2-byte GB18030 character.
        /// </summary>
        /// <param name="cText">Character</param>
        /// <param name="abyText">Encoded bytes</param>
        /// <returns>true when printable</returns>
        protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
        {
            // These UTF-16 code ranges are rejected on the character value itself, before the
            // encoded bytes are looked at.
            if( cText >= 59238 && cText <= 59243 ) return false;
            if( cText >= 59245 && cText <= 59276 ) return false;
            if( cText >= 59287 && cText <= 59334 ) return false;
            if( cText >= 59337 && cText <= 59366 ) return false;
            if( cText >= 59380 && cText <= 59412 ) return false;

            // The bytes are widened to int before the range tests.
            int[] int1 = new int[2];
            int1[0] = abyText[0] & 0xff;
            int1[1] = abyText[1] & 0xff;

            // Three lead and trail byte blocks are rejected; every other 2-byte result is
            // accepted.
            if (int1[0] >= 0xAA && int1[0] <= 0xAF && int1[1] >= 0xA1 && int1[1] <= 0xFE)
            {
                return false;
            }
            else if (int1[0] >= 0xF8 && int1[0] <= 0xFD && int1[1] >= 0xA1 && int1[1] <= 0xFE)
            {
                return false;
            }
            else if (int1[0] >= 0xA1 && int1[0] <= 0xA7 && int1[1] >= 0x40 && int1[1] <= 0x7E)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks a 4-byte GB18030 character.
        /// </summary>
        /// <param name="cText">Character</param>
        /// <param name="abyText">Encoded bytes</param>
        /// <returns>true when printable</returns>
        protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
        {
            int[] int1 = new int[4];
            int1[0] = abyText[0] & 0xff;
            int1[1] = abyText[1] & 0xff;
            int1[2] = abyText[2] & 0xff;
            int1[3] = abyText[3] & 0xff;

            // Only the listed four-byte sequences count as double-byte: 0xFE 0x30 0x81 0x30
            // matches the second range and returns true, and any sequence with another lead byte
            // returns false.
            if (int1[0] == 0x81 && int1[1] == 0x39 && int1[2] == 0xEE && int1[3] == 0x39) return (true);

            if (int1[0] == 0x81 && int1[1] == 0x39 && int1[2] >= 0xEF && int1[2] <= 0xFE && int1[3] >= 0x30 && int1[3] <= 0x39) return (true);
            if (int1[0] == 0xFE && int1[1] == 0x30 && int1[2] >= 0x81 && int1[2] <= 0xFE && int1[3] >= 0x30 && int1[3] <= 0x39) return (true);
            if (int1[0] == 0xFE && int1[1] == 0x39 && int1[2] >= 0x81 && int1[2] <= 0xFE && int1[3] >= 0x30 && int1[3] <= 0x39) return (true);

            return false;
        }
    }
}
