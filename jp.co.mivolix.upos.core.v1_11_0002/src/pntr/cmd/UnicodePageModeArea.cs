/*
 * Lays out one string at a time for page-mode printing and stores the result as a list of encoded
 * byte chunks, with code-page-aware UnicodeByteArray buffers doing the encoding. AppendPrintData
 * walks the string and keeps width and height cursors inside the page area. It gathers runs of
 * printable characters and writes them out through AppendActualStringData, and at each line break
 * it calls CRLF, which wraps the buffered line in positioning and feed commands and adds it to
 * m_listPageModeData. GetPageModeData later joins the print-area command and every stored chunk
 * into one byte stream. AppendPrintData first calls SavePageModeData to snapshot the list, buffer
 * and cursors, and its finally block always calls FlushSavedPageModeData; UndoPageModeData
 * restores that snapshot. Bar code attributes found in the text are parsed in CreateBarCodeCommand
 * and handed to AppendBarcodeData.
 */
using System;
using System.Text;
using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
using BaseBarCodeCommandCreator = jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.BaseBarCodeCommandCreator;
using BarCodeCommandCreator_GS1 = jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.BarCodeCommandCreator_GS1;
using BarCodeCommandStruct = jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.BarCodeCommandStruct;
using BasePrinterSetting = jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting;
using PrintBarCodeException = jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.PrintBarCodeException;
using PrinterCommandException = jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd.PrinterCommandException;
using PrinterCommonProperties = jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
using UnicodeByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray;
using Rectangle = System.Drawing.Rectangle;
using ArrayList = System.Collections.ArrayList;
using Encoding = System.Text.Encoding;
using Math = System.Math;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    /// <summary>
    /// Page-mode area that encodes text with UnicodeByteArray buffers. It also handles the
    /// double-byte code pages 932, 936 and 950 when the printer's character set list contains one
    /// of them.
    /// </summary>
    public class UnicodePageModeArea : CommonPageModeArea
    {
        /// <summary>
        /// Double-byte code page that AppendPrintData took from the printer's character set list.
        /// The field keeps its last value when the list has no match, so it stays 0 until a match
        /// is found. While it is 0, Check2ByteCharUnicode returns false for nearly every character,
        /// and new buffers get Kanji mode 0.
        /// </summary>
        private int m_iKanjiSet;

        /// <summary>
        /// True while the pending run is being treated as double-byte text. AppendActualStringData
        /// reads it to choose Append_Kanji or Append_Unicode, and a change of this flag flushes the
        /// pending run first. ResetCharacterAttributes clears it.
        /// </summary>
        private bool m_bKanjiMode;

        /// <summary>
        /// Name handed to each UnicodeByteArray that this class prepares through SetDeviceInfoName.
        /// </summary>
        private string m_strDeviceInfoFileName = "";

        /// <summary>
        /// Replaces the base buffers with UnicodeByteArray instances, because the casts to
        /// UnicodeByteArray made throughout this class need them.
        /// </summary>
        public UnicodePageModeArea()
        {
            this.m_objBufferData = new UnicodeByteArray();
            this.m_objCopyBufferData = new UnicodeByteArray();
        }

        /// <summary>
        /// AppendPrintData, CRLF and the other buffer-creating methods read this value whenever
        /// they prepare a buffer, so a new name takes effect from the next buffer they create.
        /// </summary>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName)
        {
            this.m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// Lays out strData on the page. Each printable character moves the width cursor, and the
        /// height cursor is advanced once per line when the first character of that line is placed.
        /// Runs of characters are kept as a start index and are encoded only when something
        /// interrupts them: a control character, an escape sequence, a wrap or a change of Kanji
        /// mode. At the end the last line is closed, a normal-attribute command is appended, and
        /// the buffer is moved into m_listPageModeData together with the printed-character and
        /// line-feed counts.
        /// </summary>
        public override void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {
            // The first entry in the character set list that is 932, 936 or 950 becomes
            // m_iKanjiSet, and the loop stops there.
            bool found = false;
            int[] characterSetList = objPrinterCommonProperties.GetCharacterSetList();
            for (int i = 0; i < characterSetList.Length; i++)
            {
                switch (characterSetList[i])
                {
                    case 932:
                    case 936:
                    case 950:
                        found = true;
                        this.m_iKanjiSet = characterSetList[i];
                        break;
                }
                if (found)
                {
                    break;
                }
            }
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
            // An empty string returns here, before any cursor or buffer has been touched.
            if (strData.Equals(""))
            {
                return;
            }
            base.SetPrintSetting(objPrinterSetting);
            // Station 1 is redirected to the slip selection, and the resulting index is used for
            // every font and baseline lookup below.
            int station;
            if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
            {
                station = this.m_objCurrentPrinterSetting.GetSlipSelection();
            }
            this.InitializePositionSetting();
            this.InitializeLineSetting();
            this.m_objPrinterCommonProperties = objPrinterCommonProperties;
            this.m_iCurrentBaseLine = this.m_objDeviceCapabilityStruct.GetBaseLineDots(station);
            int areaWidth = 0;
            int areaHeight = 0;
            // After this switch, areaWidth is the extent along a text line and areaHeight is the
            // extent across lines. Directions 2 and 4 swap the two values: for example, an area
            // 400 wide and 200 high gives areaWidth 200 and areaHeight 400. Any other direction
            // leaves both values at 0.
            switch (this.m_iDirection)
            {
                case 1:
                case 3:
                    areaWidth = this.m_iPageModePrintAreaWidth;
                    areaHeight = this.m_iPageModePrintAreaHeight;
                    break;
                case 2:
                case 4:
                    areaWidth = this.m_iPageModePrintAreaHeight;
                    areaHeight = this.m_iPageModePrintAreaWidth;
                    break;
            }
            // Index in text of the first character of the pending run, or -1 when no run is
            // pending. AppendActualStringData returns -1 after it writes the run, so each call
            // that flushes the run also resets this index.
            int stringArea_FirstLetterPosition = -1;
            int lineSpacing = this.m_objCurrentPrinterSetting.GetLineSpacing();
            int fontIndex = this.m_objCurrentPrinterSetting.GetFontIndex();
            CharacterInformationStruct fontInfo = this.m_objDeviceCapabilityStruct.GetFontInfo(fontIndex, station);
            int width = fontInfo.GetWidth();
            int height = fontInfo.GetHeight();
            int unit = fontInfo.GetUnit();
            int kanjiWidth = fontInfo.GetKanjiWidth();
            int kanjiHeight = fontInfo.GetKanjiHeight();
            int kanjiUnit = fontInfo.GetKanjiUnit();
            // With alignment -1 the line starts at the horizontal position; with any other
            // alignment the width cursor keeps its current value.
            if (this.m_iAlignment == -1)
            {
                this.m_iWidthCursor = this.m_iHorizontalPosition;
            }
            this.m_iHeightCursor = this.m_iVerticalPosition;
            this.m_iCurrentBaseLine += this.m_iVerticalPosition;
            // Density 1 doubles every horizontal measure together: the area width, the cursor, and
            // the character widths whose unit is 0. For example, width 12 becomes 24 and an area
            // of 576 becomes 1152, so the wrap tests below compare values on the same scale.
            if (this.m_iDensity == 1)
            {
                areaWidth *= 2;
                this.m_iWidthCursor *= 2;
                if (unit == 0)
                {
                    width *= 2;
                }
                if (kanjiUnit == 0)
                {
                    kanjiWidth *= 2;
                }
            }
            // m_bFirstLine makes the first CRLF emit the direction and vertical position commands.
            // The zeroed font fields are filled as characters are measured.
            this.m_bFirstLine = true;
            this.m_iCurrentFontWidth = 0;
            this.m_iCurrentFontHeight = 0;
            this.m_iCurrentFontUnit = 0;
            int charPrintedCount = 0;
            int lineFeedCount = 0;
            try
            {
                // Snapshot taken before anything is changed; the finally block at the end discards
                // it on both the normal and the exception path.
                this.SavePageModeData();
                // A code page is chosen the same way wherever a buffer is prepared: the flexible
                // font code page for this station and font when the device struct is an
                // ExtentionFontDeviceCapabilityStruct and does not return -1, and the properties'
                // character set otherwise.
                if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, objPrinterSetting.GetFontIndex());
                    if (flexibleFontCodePage != -1)
                    {
                        this.m_objBufferData.SetCodePage(flexibleFontCodePage);
                    }
                    else
                    {
                        this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
                ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
                ((UnicodeByteArray)this.m_objBufferData).SetTwoByteCharacter(this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());
                // With no double-byte set the buffer is forced to Kanji mode 0; otherwise it
                // starts in the mode stored in the printer setting.
                if (this.m_iKanjiSet == 0)
                {
                    ((UnicodeByteArray)this.m_objBufferData).SetKanjiMode(0);
                }
                else
                {
                    ((UnicodeByteArray)this.m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
                }
                // Attributes are reset before the loop, so escape sequences in this string are
                // applied on top of the defaults.
                this.ResetCharacterAttributes();
                // The loop runs over the text returned by AppendLogo, not over strData itself.
                string text = this.AppendLogo(strData);
                int length = text.Length;
                for (int i = 0; i < length; i++)
                {
                    char c = text[i];
                    switch (c)
                    {
                        // Line feed: the pending run is flushed, and a feed is counted only when a
                        // full line spacing still fits. The height cursor moves here only on an
                        // empty line, because a line with characters already reserved its height
                        // when its first character was placed. For example, with cursor 180,
                        // spacing 30 and area 200, the sum 210 exceeds 200, so nothing is counted,
                        // but CRLF still closes the line.
                        case '\n':
                            {
                                stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                if (this.m_iHeightCursor + lineSpacing <= areaHeight)
                                {
                                    if (this.m_iWidthCursor == 0)
                                    {
                                        this.m_iHeightCursor += lineSpacing;
                                    }
                                    lineFeedCount++;
                                }
                                this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                                // A '\r' directly after '\n' is consumed here, so "\n\r" produces
                                // one line break.
                                if (i < length - 1 && text[i + 1] == '\r')
                                {
                                    i++;
                                }
                                break;
                            }
                        // Carriage return breaks the line only when the line has content and the
                        // next character is not '\n'; in "\r\n" the '\n' does the break. If the
                        // station's minimum line spacing is 0, the line is closed with a feed of
                        // 0, which CRLF still raises to the below-baseline depth. Otherwise the
                        // break happens only when the spacing fits strictly inside the area, and
                        // if it does not fit, the following text stays on the same line.
                        case '\r':
                            {
                                stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                if (this.m_iWidthCursor != 0 && (i >= length - 1 || text[i + 1] != '\n'))
                                {
                                    if (this.m_objDeviceCapabilityStruct.GetLineSpacingMin(station) == 0)
                                    {
                                        this.CRLF(0);
                                    }
                                    else if (this.m_iHeightCursor + lineSpacing < areaHeight)
                                    {
                                        this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                                        this.m_iHeightCursor += this.m_objCurrentPrinterSetting.GetLineSpacing();
                                        lineFeedCount++;
                                    }
                                }
                                break;
                            }
                        // Tab stops lie every eight default-width characters, and the cursor
                        // always moves to the next stop, even when it already sits on one. For
                        // example, with a default width of 12 the tab width is 96: cursor 100 goes
                        // to 196/96*96 = 192, and cursor 96 also goes to 192.
                        case '\t':
                            {
                                int defaultCharWidth = this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(station);
                                int defaultCharHeight = this.m_objDeviceCapabilityStruct.GetDefaultCharHeight(station);
                                if (this.m_iDensity == 1)
                                {
                                    defaultCharWidth *= 2;
                                }
                                int tabWidth = defaultCharWidth * 8;
                                int nextTabPosition = (this.m_iWidthCursor + tabWidth) / tabWidth * tabWidth;
                                // A stop beyond the area ends the line: the cursor is put at the
                                // edge, the run is flushed and CRLF is called, and the tab itself
                                // is not emitted.
                                if (nextTabPosition > areaWidth)
                                {
                                    this.m_iWidthCursor = areaWidth;
                                    stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                    this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                                }
                                else if (this.m_iAlignment == -1)
                                {
                                    stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                    if (this.m_bKanjiMode)
                                    {
                                        ((UnicodeByteArray)this.m_objBufferData).Append_Kanji(c.ToString(), this.m_iKanjiSet);
                                    }
                                    else
                                    {
                                        ((UnicodeByteArray)this.m_objBufferData).Append_Unicode(c);
                                    }
                                }
                                else
                                {
                                    // Any other alignment replaces the tab with spaces. They are
                                    // built in a separate buffer that uses the same code page rule
                                    // as the main buffer.
                                    UnicodeByteArray unicodeByteArray = new UnicodeByteArray();
                                    if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                                    {
                                        int flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, objPrinterSetting.GetFontIndex());
                                        if (flexibleFontCodePage != -1)
                                        {
                                            unicodeByteArray.SetCodePage(flexibleFontCodePage);
                                        }
                                        else
                                        {
                                            unicodeByteArray.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                        }
                                    }
                                    else
                                    {
                                        unicodeByteArray.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                    }
                                    // Number of spaces up to the stop, rounded down. For example,
                                    // (192 - 100) / 12 = 7.
                                    int spaceCount = (nextTabPosition - this.m_iWidthCursor) / defaultCharWidth;
                                    int defaultFontIndex = 0;
                                    CharacterInformationStruct characterInformationStruct;
                                    // Searches for the first font whose width and height equal the
                                    // station defaults. The width is read again from the device
                                    // here, so the doubled value from density 1 is not used in
                                    // this comparison. The search throws when GetFontInfo returns
                                    // null before a match is found.
                                    while ((characterInformationStruct = this.m_objDeviceCapabilityStruct.GetFontInfo(defaultFontIndex, station)) != null && (this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(station) != characterInformationStruct.GetWidth() || defaultCharHeight != characterInformationStruct.GetHeight()))
                                    {
                                        defaultFontIndex++;
                                    }
                                    if (characterInformationStruct == null)
                                    {
                                        throw new IllegalParameterException(-1, "Default font index was not found.");
                                    }
                                    // Spaces are written in the default font with no bold, no
                                    // underline and scale 1x1. When reverse video is on, they are
                                    // bracketed by reverse-video commands, and afterwards the
                                    // current font, bold, underline and size are restored.
                                    unicodeByteArray.Append(this.m_objCommandCreator.GetCommandFont(defaultFontIndex, false, 0, 1, 1, station));
                                    bool reverseVideo = this.m_bReverseVideo;
                                    if (reverseVideo)
                                    {
                                        unicodeByteArray.Append(this.CreateReverseVideoCommand(false, true));
                                    }
                                    for (int j = 0; j < spaceCount; j++)
                                    {
                                        unicodeByteArray.Append(32);
                                    }
                                    unicodeByteArray.Append(this.m_objCommandCreator.GetCommandFont(fontIndex, this.m_bBold, this.m_iUnderLineThickness, this.m_aiFontSize[1], this.m_aiFontSize[0], station));
                                    if (reverseVideo)
                                    {
                                        unicodeByteArray.Append(this.CreateReverseVideoCommand(true, true));
                                    }
                                    // The pending run is flushed before the space block is
                                    // appended, so the buffer keeps the order of the text; the
                                    // cursor is then set to the tab stop.
                                    stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                    this.m_objBufferData.Append(unicodeByteArray.GetBytes());
                                    this.m_iWidthCursor = nextTabPosition;
                                }
                                break;
                            }
                        default:
                            {
                                // An escape sequence starts with ESC followed by '|'. CheckESC
                                // parses it from the index after those two characters and writes
                                // into array[0] how many characters to skip. Adding array[0] to i,
                                // together with the loop's own increment, moves the loop past the
                                // sequence.
                                if (text.Substring(i).StartsWith("\u001B|"))
                                {
                                    stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                    int[] array = new int[1];
                                    this.m_objBufferData.Append(this.CheckESC(text, i + 2, array));
                                    i += array[0];
                                    if (array[0] > 1)
                                    {
                                        this.m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
                                    }
                                }
                                else if (c > '\u001f')
                                {
                                    int feedValue = 0;
                                    int fontScaleX = this.m_aiFontSize[0];
                                    int fontScaleY = this.m_aiFontSize[1];
                                    int currentCharAboveBaseLine = this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                                    int belowBaseLine = 0;
                                    int charWidth = width;
                                    int charHeight = height;
                                    this.m_iCurrentFontWidth = width;
                                    this.m_iCurrentFontHeight = height;
                                    this.m_iCurrentFontUnit = unit;
                                    if (charHeight > currentCharAboveBaseLine)
                                    {
                                        belowBaseLine = charHeight - currentCharAboveBaseLine;
                                    }
                                    // A double-byte character takes its width, height and
                                    // above-baseline value from the printer setting's current
                                    // 2-byte values, while the current font fields record the
                                    // font's kanji metrics.
                                    if (this.Check2ByteCharUnicode(c, this.m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet()))
                                    {
                                        if (this.m_objDeviceCapabilityStruct.GetKanjiFontNumber(station) <= 0)
                                        {
                                            // With no kanji font on the station, the character
                                            // skips measurement and does not start a run. If a run
                                            // is already pending, the character still lies inside
                                            // the substring that AppendActualStringData writes out
                                            // later.
                                            continue;
                                        }
                                        currentCharAboveBaseLine = this.m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                                        charWidth = kanjiWidth;
                                        charHeight = kanjiHeight;
                                        charWidth = this.m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                                        charHeight = this.m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
                                        this.m_iCurrentFontWidth = kanjiWidth;
                                        this.m_iCurrentFontHeight = kanjiHeight;
                                        this.m_iCurrentFontUnit = kanjiUnit;
                                        if (charHeight > currentCharAboveBaseLine)
                                        {
                                            belowBaseLine = charHeight - currentCharAboveBaseLine;
                                        }
                                        // A zero 2-byte metric skips the character in the same way
                                        // as the missing kanji font above.
                                        if (currentCharAboveBaseLine == 0 || charWidth == 0 || charHeight == 0)
                                        {
                                            continue;
                                        }
                                        // The run is flushed when the character changes from
                                        // single-byte to double-byte or back, so every run is
                                        // encoded in one mode.
                                        if (!this.m_bKanjiMode)
                                        {
                                            stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                        }
                                        this.m_bKanjiMode = true;
                                    }
                                    else
                                    {
                                        if (this.m_bKanjiMode)
                                        {
                                            stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                        }
                                        this.m_bKanjiMode = false;
                                    }
                                    // Wraps before the character is placed. For example, cursor
                                    // 560 plus width 24 at scale 1 exceeds 576, so the run is
                                    // flushed, the line is closed, and the character opens the
                                    // next line.
                                    if (this.m_iWidthCursor + charWidth * fontScaleX > areaWidth)
                                    {
                                        stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                        this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                                        this.m_iWidthCursor = 0;
                                    }
                                    // The first character of a line sets the baseline metrics.
                                    // Later characters can only raise them, through the Max calls
                                    // with values scaled by fontScaleY.
                                    if (this.m_iWidthCursor == 0)
                                    {
                                        this.m_iAboveBaseLineDots = currentCharAboveBaseLine;
                                        this.m_iBelowBaseLineDots = belowBaseLine;
                                    }
                                    feedValue = charHeight * fontScaleY;
                                    this.m_iAboveBaseLineDots = Math.Max(this.m_iAboveBaseLineDots, currentCharAboveBaseLine * fontScaleY);
                                    this.m_iBelowBaseLineDots = Math.Max(this.m_iBelowBaseLineDots, belowBaseLine * fontScaleY);
                                    this.m_iMaxCharHeightDots = Math.Max(this.m_iMaxCharHeightDots, feedValue);
                                    // A taller character in the middle of a line raises the whole
                                    // line by the difference. For example, a feed of 30 and a
                                    // maximum height of 48 add 18 dots to both the cursor and the
                                    // feed value, and the code throws if those 18 dots would cross
                                    // the area height.
                                    if (this.m_iWidthCursor != 0 && this.m_iMaxCharHeightDots > this.m_iFeedValue)
                                    {
                                        int extraHeight = this.m_iMaxCharHeightDots - this.m_iFeedValue;
                                        if (this.m_iHeightCursor + extraHeight > areaHeight)
                                        {
                                            throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                                        }
                                        this.m_iHeightCursor += extraHeight;
                                        this.m_iFeedValue += extraHeight;
                                    }
                                    // The first character on a line reserves the line height. That
                                    // height is the character height plus the underline dots,
                                    // raised to the line spacing when the spacing is larger.
                                    if (this.m_iWidthCursor == 0)
                                    {
                                        if (this.m_iUnderLineThickness > 0)
                                        {
                                            // An underline needs one dot more than its thickness.
                                            this.m_iUnderLineDots = Math.Max(this.m_iUnderLineDots, this.m_iUnderLineThickness + 1);
                                        }
                                        int lineHeight = feedValue + this.m_iUnderLineDots;
                                        if (lineSpacing > lineHeight)
                                        {
                                            lineHeight = lineSpacing;
                                        }
                                        // Throws only when the character itself does not fit. When
                                        // only the full line spacing would overflow, the code
                                        // reserves just the character height instead. For example,
                                        // with area 200, feed 24 and spacing 30: cursor 170
                                        // reserves 30, because 200 is not above 200, while cursor
                                        // 175 reserves only 24, because 205 is above 200.
                                        if (this.m_iHeightCursor + (feedValue + this.m_iUnderLineDots) > areaHeight)
                                        {
                                            throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
                                        }
                                        if (this.m_iHeightCursor + lineHeight > areaHeight)
                                        {
                                            this.m_iHeightCursor += feedValue + this.m_iUnderLineDots;
                                            this.m_iFeedValue = feedValue + this.m_iUnderLineDots;
                                        }
                                        else
                                        {
                                            this.m_iHeightCursor += lineHeight;
                                            this.m_iFeedValue = lineHeight;
                                        }
                                    }
                                    // The cursor moves by the scaled width, and the character
                                    // cursor by one.
                                    this.m_iWidthCursor += charWidth * fontScaleX;
                                    this.m_iWidthCharCursor++;
                                    // Characters from '!' upward are counted. A space, which is
                                    // the only code that reaches the else branch, is counted only
                                    // when it is reported as double-byte.
                                    if (c >= '!')
                                    {
                                        charPrintedCount++;
                                    }
                                    else if (this.Check2ByteCharUnicode(c, this.m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet()))
                                    {
                                        charPrintedCount++;
                                    }
                                    // A run starts at the first printable character after a flush.
                                    if (stringArea_FirstLetterPosition == -1)
                                    {
                                        stringArea_FirstLetterPosition = i;
                                    }
                                }
                                else
                                {
                                    // Other control characters below 0x20 are written one at a
                                    // time in the current mode and do not move any cursor.
                                    stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, i);
                                    if (this.m_bKanjiMode)
                                    {
                                        ((UnicodeByteArray)this.m_objBufferData).Append_Kanji(c.ToString(), this.m_iKanjiSet);
                                    }
                                    else
                                    {
                                        ((UnicodeByteArray)this.m_objBufferData).Append_Unicode(c);
                                    }
                                }
                                break;
                            }
                    }
                }
                // Writes the run that was still pending when the text ended.
                stringArea_FirstLetterPosition = this.AppendActualStringData(text, stringArea_FirstLetterPosition, length);
                // A non-empty buffer means the last line is still open, so it is closed here and
                // one printed line is recorded.
                if (this.m_objBufferData.GetBytes().Length != 0)
                {
                    this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                    this.m_objPrintStruct.SetLinePrintedCount(1);
                }
                this.m_objBufferData.Append(this.CreateNormalCommand());
                this.ResetCharacterAttributes();
                // The buffer is moved into the list only when it holds bytes. The counts are
                // updated only in this branch.
                if (this.m_objBufferData.GetBytes().Length != 0)
                {
                    this.m_listPageModeData.Add(this.m_objBufferData);
                    this.m_objBufferData = new UnicodeByteArray();
                    if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int flexibleFontCodePage2 = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, objPrinterSetting.GetFontIndex());
                        if (flexibleFontCodePage2 != -1)
                        {
                            this.m_objBufferData.SetCodePage(flexibleFontCodePage2);
                        }
                        else
                        {
                            this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    else
                    {
                        this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                    }
                    ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
                    if (this.m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)this.m_objBufferData).SetKanjiMode(0);
                    }
                    this.m_objPrintStruct.SetCharPrintedCount(charPrintedCount);
                    this.m_objPrintStruct.SetLineFeedCount(lineFeedCount);
                }
                // Table and international-character information is read back into
                // objPrinterSetting from the fresh buffer that is left in place.
                objPrinterSetting.SetCharacterSet(((UnicodeByteArray)this.m_objBufferData).GetTableInfo());
                objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)this.m_objBufferData).GetISetInfo());
            }
            catch
            {
                // Any exception raised during layout, including the print-area overflow, lands
                // here. The block finishes the buffer the same way as the success path and
                // contains no throw of its own.
                if (this.m_objBufferData.GetBytes().Length != 0)
                {
                    this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                    this.m_objPrintStruct.SetLinePrintedCount(1);
                }
                this.m_objBufferData.Append(this.CreateNormalCommand());
                this.ResetCharacterAttributes();
                if (this.m_objBufferData.GetBytes().Length != 0)
                {
                    this.m_listPageModeData.Add(this.m_objBufferData);
                    this.m_objBufferData = new UnicodeByteArray();
                    if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int flexibleFontCodePage2 = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, objPrinterSetting.GetFontIndex());
                        if (flexibleFontCodePage2 != -1)
                        {
                            this.m_objBufferData.SetCodePage(flexibleFontCodePage2);
                        }
                        else
                        {
                            this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    else
                    {
                        this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                    }
                    ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
                    if (this.m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)this.m_objBufferData).SetKanjiMode(0);
                    }
                    this.m_objPrintStruct.SetCharPrintedCount(charPrintedCount);
                    this.m_objPrintStruct.SetLineFeedCount(lineFeedCount);
                }
            }
            finally
            {
                // Discards the snapshot on both paths, so UndoPageModeData has nothing to restore
                // after this method returns.
                this.FlushSavedPageModeData();
            }
        }

        /// <summary>
        /// Clears cursors, chunks, snapshot and print statistics. The new buffer gets a code page
        /// only when printer properties have already been set by AppendPrintData.
        /// </summary>
        public override void FlushPageModeData()
        {
            this.m_iWidthCursor = 0;
            this.m_iWidthCharCursor = 0;
            this.m_iHeightCursor = 0;
            this.m_objBufferData = null;
            this.m_objBufferData = new UnicodeByteArray();
            if (this.m_objPrinterCommonProperties != null)
            {
                if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int station;
                    if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
                    {
                        station = this.m_objCurrentPrinterSetting.GetSlipSelection();
                    }
                    int flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, this.m_objCurrentPrinterSetting.GetFontIndex());
                    if (flexibleFontCodePage != -1)
                    {
                        this.m_objBufferData.SetCodePage(flexibleFontCodePage);
                    }
                    else
                    {
                        this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            this.m_listPageModeData.Clear();
            this.m_listPageModeData = new ArrayList();
            this.m_objPrintStruct = null;
            this.FlushSavedPageModeData();
        }

        /// <summary>
        /// Closes the current line. When the line fits, the chunk added to the list holds, in this
        /// order: on the first line the direction and vertical position commands, an upward unit
        /// feed for the excess above the baseline, a horizontal position, the buffered bytes, and a
        /// unit feed past the line. Line metrics are then reset for the next line.
        /// </summary>
        protected override void CRLF(int iLineFeedDots)
        {
            UnicodeByteArray unicodeByteArray = new UnicodeByteArray();
            int aboveOffset = 0;
            int feedDots = 0;
            int baseLineDots = this.m_objDeviceCapabilityStruct.GetBaseLineDots(this.m_iStationIndex);
            int horizontalPosition = 0;
            int areaLength = 0;
            // Length of the page along the feed direction, measured the same way as areaHeight in
            // AppendPrintData.
            switch (this.m_iDirection)
            {
                case 1:
                case 3:
                    areaLength = this.m_iPageModePrintAreaHeight;
                    break;
                case 2:
                case 4:
                    areaLength = this.m_iPageModePrintAreaWidth;
                    break;
            }
            // Extra dots above the device baseline. For example, 30 dots above the baseline
            // against a device baseline of 24 gives an offset of 6.
            if (this.m_iAboveBaseLineDots > baseLineDots)
            {
                aboveOffset = this.m_iAboveBaseLineDots - baseLineDots;
            }
            int station;
            int characterSet;
            // A line whose baseline would pass the page length is dropped: the baseline is clamped
            // to the length, the buffer is replaced without being added to the list, and the line
            // metrics are not reset.
            if (this.m_iCurrentBaseLine + aboveOffset > areaLength)
            {
                this.m_iCurrentBaseLine = areaLength;
                this.m_objBufferData = null;
                this.m_objBufferData = new UnicodeByteArray();
                if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
                    {
                        station = this.m_objCurrentPrinterSetting.GetSlipSelection();
                    }
                    if ((characterSet = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, this.m_objCurrentPrinterSetting.GetFontIndex())) != -1)
                    {
                        this.m_objBufferData.SetCodePage(characterSet);
                    }
                    else
                    {
                        this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
                ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
                if (this.m_iKanjiSet == 0)
                {
                    ((UnicodeByteArray)this.m_objBufferData).SetKanjiMode(0);
                }
            }
            else
            {
                // The feed is the larger of the requested dots and the below-baseline depth, plus
                // any underline that does not fit in the spacing below the characters.
                feedDots = iLineFeedDots;
                if (this.m_iBelowBaseLineDots > feedDots)
                {
                    feedDots = this.m_iBelowBaseLineDots;
                }
                int underLineFeed;
                if (this.m_iUnderLineDots != 0)
                {
                    // For example, spacing 30 and character height 24 leave 6 dots. An underline
                    // of 3 then adds nothing, an underline of 8 adds 2, and a gap of 0 or less
                    // adds the whole underline.
                    int spaceBelow = this.m_objCurrentPrinterSetting.GetLineSpacing() - this.m_iMaxCharHeightDots;
                    if (spaceBelow <= 0)
                    {
                        underLineFeed = this.m_iUnderLineDots;
                    }
                    else if (spaceBelow < this.m_iUnderLineDots)
                    {
                        underLineFeed = this.m_iUnderLineDots - spaceBelow;
                    }
                    else
                    {
                        underLineFeed = 0;
                    }
                }
                else
                {
                    underLineFeed = 0;
                }
                feedDots += underLineFeed;
                // The horizontal position is applied only on the first line with alignment -1;
                // every other line starts at 0.
                if (this.m_iAlignment == -1 && this.m_bFirstLine)
                {
                    horizontalPosition = this.m_iHorizontalPosition;
                }
                if (this.m_bFirstLine)
                {
                    unicodeByteArray.Append(this.CreatePrintDirectionCommand(true));
                    unicodeByteArray.Append(this.CreateVerticalPositionCommand(this.m_iVerticalPosition + baseLineDots, true));
                }
                if (aboveOffset != 0)
                {
                    unicodeByteArray.Append(this.m_objCommandCreator.GetCommandUnitFeed(aboveOffset));
                }
                unicodeByteArray.Append(this.CreateHorizontalPositionCommand(horizontalPosition, true));
                unicodeByteArray.Append(this.m_objBufferData.GetBytes());
                unicodeByteArray.Append(this.m_objCommandCreator.GetCommandUnitFeed(feedDots));
                // The baseline advances by the upward offset plus the feed, matching the two unit
                // feeds written into this chunk.
                this.m_iCurrentBaseLine = aboveOffset + this.m_iCurrentBaseLine + feedDots;
                this.m_listPageModeData.Add(unicodeByteArray);
                this.m_objBufferData = new UnicodeByteArray();
                if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
                    {
                        station = this.m_objCurrentPrinterSetting.GetSlipSelection();
                    }
                    if ((characterSet = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, this.m_objCurrentPrinterSetting.GetFontIndex())) != -1)
                    {
                        this.m_objBufferData.SetCodePage(characterSet);
                    }
                    else
                    {
                        this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
                ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
                this.m_iWidthCursor = 0;
                this.m_iMaxCharHeightDots = 0;
                this.m_iUnderLineDots = 0;
                // The above-baseline value restarts at the setting's current value rather than at
                // 0, so the Max calls in AppendPrintData never go below it.
                this.m_iAboveBaseLineDots = this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                this.m_iBelowBaseLineDots = 0;
                this.m_iFeedValue = 0;
                this.m_bFirstLine = false;
            }
        }

        /// <summary>
        /// Restores the state saved by SavePageModeData. ArrayList.Clone is shallow, so the
        /// restored list shares its chunk objects with the snapshot, while the buffer is rebuilt
        /// from copied bytes. Print counts are reset, and the snapshot is then flushed, so one save
        /// supports one undo.
        /// </summary>
        protected override void UndoPageModeData()
        {
            this.m_listPageModeData.Clear();
            this.m_listPageModeData = null;
            this.m_listPageModeData = (ArrayList)this.m_listCopyPageModeData.Clone();
            this.m_objBufferData = new UnicodeByteArray(this.m_objCopyBufferData.GetBytes());
            if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int station;
                if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
                {
                    station = this.m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int flexibleFontCodePage;
                if ((flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, this.m_objCurrentPrinterSetting.GetFontIndex())) != -1)
                {
                    this.m_objBufferData.SetCodePage(flexibleFontCodePage);
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
            }
            ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
            this.m_objPrintStruct.ResetCountData();
            this.m_iFeedValue = this.m_iCopyFeedValue;
            this.m_iPageModeHeight = this.m_iCopyPageModeHeight;
            this.m_iPageModeWidth = this.m_iCopyPageModeWidth;
            this.m_iWidthCursor = this.m_iCopyWidthCursor;
            this.m_iWidthCharCursor = this.m_iCopyCursorPosition;
            this.m_iHeightCursor = this.m_iCopyHeightCursor;
            this.m_iUnderLineDots = this.m_iCopyUnderLineDots;
            this.m_iMaxCharHeightDots = this.m_iCopyMaxCharHeightDots;
            this.m_iAboveBaseLineDots = this.m_iCopyAboveBaseLineDots;
            this.FlushSavedPageModeData();
        }

        /// <summary>
        /// Moves the current buffer into the list and prepares an empty one with the same code page
        /// rule. Kanji mode is not set on the new buffer here.
        /// </summary>
        protected override void AddDataBufferToList()
        {
            this.m_listPageModeData.Add(this.m_objBufferData);
            this.m_objBufferData = new UnicodeByteArray();
            if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int station;
                if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
                {
                    station = this.m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, this.m_objCurrentPrinterSetting.GetFontIndex());
                if (flexibleFontCodePage != -1)
                {
                    this.m_objBufferData.SetCodePage(flexibleFontCodePage);
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
            }
            ((UnicodeByteArray)this.m_objBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
        }

        /// <summary>
        /// Writes strData[iOffset, iEnd) into the buffer, as Kanji in Kanji mode and as Unicode
        /// otherwise. For example, offset 3 and end 7 write four characters. An offset of -1 writes
        /// nothing. The method returns -1 in every case, so callers use its result to mark that no
        /// run is pending.
        /// </summary>
        protected override int AppendActualStringData(string strData, int iOffset, int iEnd)
        {
            if (iOffset != -1)
            {
                // An exception from the encoding is discarded, and the run's text is then missing
                // from the buffer.
                try
                {
                    if (this.m_bKanjiMode)
                    {
                        // Station 1 at density 0 in Kanji mode writes one '?' for each character
                        // of the run instead of the text itself.
                        if (this.m_objCurrentPrinterSetting.GetStation() == 1 && this.m_iDensity == 0)
                        {
                            string text = strData.Substring(iOffset, iEnd - iOffset);
                            text = new string('?', text.Length);
                            ((UnicodeByteArray)this.m_objBufferData).Append_Kanji(text, this.m_iKanjiSet);
                        }
                        else
                        {
                            ((UnicodeByteArray)this.m_objBufferData).Append_Kanji(strData.Substring(iOffset, iEnd - iOffset), this.m_iKanjiSet);
                        }
                    }
                    else
                    {
                        ((UnicodeByteArray)this.m_objBufferData).Append_Unicode(strData.Substring(iOffset, iEnd - iOffset));
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        /// <summary>
        /// Parses an embedded bar code attribute of the form s…h…w…a…t…d…e and passes the resulting
        /// command to AppendBarcodeData, which puts the bar code into the page data. Every path
        /// returns an empty array or throws, so the caller's return value carries no bar code
        /// bytes.
        /// </summary>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            var iStation = m_objCurrentPrinterSetting.GetStation();
            if (iStation == 1)
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();

            // Bar codes are produced only when the station supports both bar codes and page-mode
            // bar codes; the non-short-circuit & evaluates both calls.
            var printerGSCommands = this.m_objPrinterCommonProperties.GetCapStnBarCode(iStation) & this.m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStation);
            if (!printerGSCommands)
                return new byte[0];

            var print_directory = this.GetPrintDirection();

            // Only print directions 1 to 4 continue, and station 4 returns immediately below.
            switch (print_directory)
            {
                case 1:
                case 3:
                case 2:
                case 4:
                    break;
                default:
                    return new byte[0];
            }

            switch (iStation)
            {
                case 4:
                    return new byte[0];
            }

            ByteArray barcodeCommand = new UnicodeByteArray();
            if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int fontIndex = this.m_objCurrentPrinterSetting.GetFontIndex();
                int flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, fontIndex);
                if (flexibleFontCodePage != -1)
                {
                    barcodeCommand.SetCodePage(flexibleFontCodePage);
                }
                else
                {
                    barcodeCommand.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                barcodeCommand.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
            }

            if (this.m_iWidthCharCursor != 0)
            {
                barcodeCommand.Append("\n");
            }

            string symbologyPrefix = "s";
            string heightPrefix = "h";
            string widthPrefix = "w";
            string alignmentPrefix = "a";
            string textPositionPrefix = "t";
            string datasPrefix = "d";
            string endTag = "e";

            int endIndexOfBarcodeAttribute = 0;
            // The attribute must begin with the symbology prefix and end with the end tag;
            // otherwise either an exception is thrown or an empty result is returned, depending on
            // bThrowException.
            if (!strAttribute.StartsWith(symbologyPrefix) || !strAttribute.EndsWith(endTag))
            {
                if (bThrowException)
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");

                return new byte[0];
            }

            // The same ref index passes through the five calls, and its final value is taken as
            // the position just before the data.
            int symbology = this.ParseBarCodeAttribute(strAttribute, symbologyPrefix, heightPrefix, ref endIndexOfBarcodeAttribute);
            int height = this.ParseBarCodeAttribute(strAttribute, heightPrefix, widthPrefix, ref endIndexOfBarcodeAttribute);
            int width = this.ParseBarCodeAttribute(strAttribute, widthPrefix, alignmentPrefix, ref endIndexOfBarcodeAttribute);
            int alignment = this.ParseBarCodeAttribute(strAttribute, alignmentPrefix, textPositionPrefix, ref endIndexOfBarcodeAttribute);
            int textPosition = this.ParseBarCodeAttribute(strAttribute, textPositionPrefix, datasPrefix, ref endIndexOfBarcodeAttribute);
            int startIndexOfData = endIndexOfBarcodeAttribute;
            int endIndexOfData = strAttribute.Length - 1;

            // The attribute is rejected unless the symbology is at least 0, height and width are
            // positive, and the data indexes are in order.
            bool returnSucceeded = symbology >= 0 && height > 0 && width > 0 && startIndexOfData >= 0 && endIndexOfData >= 0 && startIndexOfData <= endIndexOfData;
            if (!returnSucceeded)
            {
                if (bThrowException)
                    throw new PrinterCommandException(106, "Barcode print is not supported.");

                return new byte[0];
            }

            // The data is every character strictly between startIndexOfData and the final end tag.
            // For example, with the start at 17 and a length of 24, the call is Substring(18, 5).
            var barcodeData = strAttribute.Substring(startIndexOfData + 1, endIndexOfData - (startIndexOfData + 1));
            var iRotation = this.m_objCurrentPrinterSetting.GetRotationMode();

            try
            {
                // The symbology is set on the service before CreateBarCodeInstance is called.
                this.m_objCommonPrinterService.SetBarCodeSymbology(symbology);

                BaseBarCodeCommandCreator barCodeCommandCreator = this.m_objCommonPrinterService.CreateBarCodeInstance(iStation, height, width, alignment, textPosition, iRotation);

                // A GS1 creator also needs the resolution, the print area and the HRI text size. A
                // text position of -11 sets the HRI size to 0; otherwise the HRI width is the
                // default character width times the data length, for example 12 × 10 = 120.
                BarCodeCommandCreator_GS1 barCodeCommandCreator_GS1 = barCodeCommandCreator as BarCodeCommandCreator_GS1;

                if (barCodeCommandCreator_GS1 != null)
                {
                    PrinterCommonProperties printerCommonProperties = this.m_objPrinterCommonProperties;
                    barCodeCommandCreator_GS1.SetPrintDpiX(this.m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
                    barCodeCommandCreator_GS1.SetPrintDpiY(this.m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
                    barCodeCommandCreator_GS1.SetPrintAreaX(printerCommonProperties.GetStnLineWidth(iStation));
                    barCodeCommandCreator_GS1.SetPrintAreaY(this.m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));
                    if (textPosition != -11)
                    {
                        barCodeCommandCreator_GS1.SetHRIFontSizeX(this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * barcodeData.Length);
                        barCodeCommandCreator_GS1.SetHRIFontSizeY(printerCommonProperties.GetStnLineHeight(iStation));
                    }
                    else
                    {
                        barCodeCommandCreator_GS1.SetHRIFontSizeX(0);
                        barCodeCommandCreator_GS1.SetHRIFontSizeY(0);
                    }
                }
                byte[] barCodeDataBytes = this.m_objCommonPrinterService.ConvertBarCodeData(barcodeData, symbology);
                BarCodeCommandStruct barcodeCommandStruct = barCodeCommandCreator.CreateBarCodeCommand(symbology, barCodeDataBytes, false);
                {
                    BasePrinterSetting printerSetting = this.m_objCurrentPrinterSetting;
                    this.AppendBarcodeData(barcodeCommandStruct, printerSetting, this.m_objPrinterCommonProperties);
                }
            }
            catch (IllegalParameterException)
            {
                if (bThrowException)
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");

                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");

                return new byte[0];
            }
            catch (PrinterCommandException e)
            {
                throw e;
            }
            catch (Exception)
            {
            }

            return new byte[0];
        }

        /// <summary>
        /// Snapshot used by UndoPageModeData. The chunk list is cloned shallowly, the buffer bytes
        /// are copied, and the cursors, line metrics and direction are stored in the copy fields.
        /// The code page rule is applied to the live buffer, while the device info name is set on
        /// the copy.
        /// </summary>
        protected override void SavePageModeData()
        {
            this.m_listCopyPageModeData.Clear();
            this.m_listCopyPageModeData = null;
            this.m_listCopyPageModeData = (ArrayList)this.m_listPageModeData.Clone();
            this.m_objCopyBufferData = new UnicodeByteArray(this.m_objBufferData.GetBytes());
            if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int station;
                if ((station = this.m_objCurrentPrinterSetting.GetStation()) == 1)
                {
                    station = this.m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int flexibleFontCodePage;
                if ((flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)this.m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(station, this.m_objCurrentPrinterSetting.GetFontIndex())) != -1)
                {
                    this.m_objBufferData.SetCodePage(flexibleFontCodePage);
                }
                else
                {
                    this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                this.m_objBufferData.SetCodePage(this.m_objPrinterCommonProperties.GetCharacterSet());
            }
            ((UnicodeByteArray)this.m_objCopyBufferData).SetDeviceInfoName(this.m_strDeviceInfoFileName);
            this.m_iCopyFeedValue = this.m_iFeedValue;
            this.m_iCopyPageModeHeight = this.m_iPageModeHeight;
            this.m_iCopyPageModeWidth = this.m_iPageModeWidth;
            this.m_iCopyPrintDirection = this.m_iDirection;
            this.m_iCopyWidthCursor = this.m_iWidthCursor;
            this.m_iCopyCursorPosition = this.m_iWidthCharCursor;
            this.m_iCopyHeightCursor = this.m_iHeightCursor;
            this.m_iCopyAboveBaseLineDots = this.m_iAboveBaseLineDots;
            this.m_iCopyMaxCharHeightDots = this.m_iMaxCharHeightDots;
            this.m_iCopyUnderLineDots = this.m_iUnderLineDots;
        }

        /// <summary>
        /// Empties the snapshot: a new list, an empty copy buffer with code page -1 and an empty
        /// device name, and zero in every copy field.
        /// </summary>
        protected override void FlushSavedPageModeData()
        {
            this.m_listCopyPageModeData.Clear();
            this.m_listCopyPageModeData = null;
            this.m_listCopyPageModeData = new ArrayList();
            this.m_objCopyBufferData = null;
            this.m_objCopyBufferData = new UnicodeByteArray(0);
            this.m_objCopyBufferData.SetCodePage(-1);
            ((UnicodeByteArray)this.m_objCopyBufferData).SetDeviceInfoName("");
            this.m_iCopyFeedValue = 0;
            this.m_iCopyPageModeHeight = 0;
            this.m_iCopyPageModeWidth = 0;
            this.m_iCopyWidthCursor = 0;
            this.m_iCopyCursorPosition = 0;
            this.m_iCopyHeightCursor = 0;
            this.m_iCopyAboveBaseLineDots = 0;
            this.m_iCopyMaxCharHeightDots = 0;
            this.m_iCopyUnderLineDots = 0;
        }

        /// <summary>
        /// Reports whether a character is handled as double-byte in iKanjiSet. It returns false at
        /// once unless the current character set is 997 or equals iKanjiSet. For 932 and 950 the
        /// result is true only when the encoder produces exactly two bytes. For 936 the encoder
        /// output is checked further by Check2ByteChar or Check4ByteChar. Any encoding exception
        /// leaves the result false.
        /// </summary>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            if (iCurrentCharset != 997 && iKanjiSet != iCurrentCharset)
            {
                return false;
            }
            bool result = false;
            Encoding encoding = null;
            System.Text.Encoder encoder = null;
            int byteCount = 0;
            int kanjiSet = iKanjiSet;
            switch (kanjiSet)
            {
                case 932:
                    try
                    {
                        char[] chars = new char[] { cCharacter };
                        encoding = Encoding.GetEncoding(iKanjiSet);
                        encoder = encoding.GetEncoder();
                        byteCount = encoder.GetByteCount(chars, 0, chars.Length, false);
                        if (byteCount == 2)
                        {
                            result = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case 950:
                    try
                    {
                        char[] chars = new char[] { cCharacter };
                        encoding = Encoding.GetEncoding(iKanjiSet);
                        encoder = encoding.GetEncoder();
                        byteCount = encoder.GetByteCount(chars, 0, chars.Length, false);
                        if (byteCount == 2)
                        {
                            result = true;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    break;
                case 936:
                    try
                    {
                        char[] chars = new char[] { cCharacter };
                        // Code page 54936 is used unless the device's two-byte character type is
                        // 8, in which case 20936 is used; type 8 also selects the GB2312 checks
                        // below.
                        int codePage = 54936;
                        if (this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
                        {
                            codePage = 20936;
                        }
                        encoding = Encoding.GetEncoding(codePage);
                        encoder = encoding.GetEncoder();
                        byteCount = encoder.GetByteCount(chars, 0, chars.Length, false);
                        // The bytes are produced in full because the checks that follow examine
                        // individual byte values, not just the count.
                        byte[] bytes = new byte[byteCount];
                        encoder.GetBytes(chars, 0, chars.Length, bytes, 0, false);
                        if (byteCount == 2)
                        {
                            result = this.Check2ByteChar(chars[0], bytes);
                        }
                        else if (byteCount == 4)
                        {
                            result = this.Check4ByteChar(chars[0], bytes);
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Restores every attribute that escape sequences can change, and ends Kanji mode so the
        /// next run starts as single-byte.
        /// </summary>
        protected override void ResetCharacterAttributes()
        {
            this.m_bBold = false;
            this.m_iUnderLineThickness = 0;
            this.m_bItalic = false;
            this.m_iColor = 1;
            this.m_bReverseVideo = false;
            this.m_aiFontSize[0] = 1;
            this.m_aiFontSize[1] = 1;
            this.m_iAlignment = -1;
            this.m_bKanjiMode = false;
        }

        /// <summary>
        /// Builds the final stream: the page-mode print area from the stored X, Y, width and
        /// height, a bold command when emphasis is on, and then each ByteArray chunk in list order.
        /// Each UnicodeByteArray chunk also copies its table, international character set and Kanji
        /// mode into the current setting, so the last such chunk decides the values that remain.
        /// </summary>
        public override byte[] GetPageModeData()
        {
            ByteArray byteArray = new ByteArray();
            int iStationIndex = this.m_iStationIndex;
            Rectangle printArea = default(Rectangle);
            printArea.X = this.m_iPageModePrintAreaX;
            printArea.Y = this.m_iPageModePrintAreaY;
            printArea.Width = this.m_iPageModePrintAreaWidth;
            printArea.Height = this.m_iPageModePrintAreaHeight;
            byteArray.Append(this.m_objCommandCreator.GetCommandPageModePrintArea(printArea));
            if (this.m_bEmphasis)
            {
                int fontIndex = this.m_objCurrentPrinterSetting.GetFontIndex();
                byteArray.Append(this.m_objCommandCreator.GetCommandBold(fontIndex, true, 0, 0, 0, iStationIndex));
            }
            if (this.m_listPageModeData.Count != 0)
            {
                for (int i = 0; i < this.m_listPageModeData.Count; i++)
                {
                    object obj = this.m_listPageModeData[i];
                    if (obj is ByteArray)
                    {
                        byteArray.Append(((ByteArray)obj).GetBytes());
                        if (obj is UnicodeByteArray)
                        {
                            this.m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)obj).GetCharacterTable());
                            this.m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)obj).GetInternationalCharset());
                            this.m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)obj).GetKanjiMode());
                        }
                    }
                }
            }
            // When no character was printed, or no print statistics exist, and a font with the
            // default metrics is found, a space is added between print-direction commands 2 and 1.
            if (this.m_objPrintStruct == null || this.m_objPrintStruct.GetCharPrintedCount() == 0)
            {
                int fontNumber = 0;
                int defaultCharWidth = this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex);
                int defaultCharHeight = this.m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationIndex);
                CharacterInformationStruct characterInformationStruct;
                bool found = false;
                while ((characterInformationStruct = this.m_objDeviceCapabilityStruct.GetFontInfo(fontNumber, iStationIndex)) != null)
                {
                    if (characterInformationStruct.GetWidth() == defaultCharWidth && characterInformationStruct.GetHeight() == defaultCharHeight)
                    {
                        found = true;
                        break;
                    }
                    fontNumber++;
                }
                if (found)
                {
                    ByteArray byteArray2 = new ByteArray();
                    byteArray2.Append(this.m_objCommandCreator.GetCommandPageModePrintDirection(2));
                    byteArray2.Append(32);
                    byteArray2.Append(this.m_objCommandCreator.GetCommandPageModePrintDirection(1));
                    byteArray.Append(byteArray2.GetBytes());
                }
            }
            return byteArray.GetBytes();
        }

        /// <summary>
        /// Type 8 selects the GB2312 check; every other type uses the GB18030 check.
        /// </summary>
        protected virtual bool Check2ByteChar(char cText, byte[] abyText)
        {
            if (this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                return this.Check2ByteCharGB2312(cText, abyText);
            }
            return this.Check2ByteCharForGB18030(cText, abyText);
        }

        /// <summary>
        /// Type 8 rejects every four-byte sequence.
        /// </summary>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            if (this.m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                return false;
            }
            return this.Check4ByteCharForGB18030(cText, abyText);
        }

        /// <summary>
        /// Accepts a byte pair only when the lead byte is in 161..247 and the trail byte is in
        /// 161..254. It then rejects the listed trail-byte ranges under lead bytes 162 and 164 to
        /// 169, and finally rejects lead bytes 170 to 175. For example, the pair {176, 161} passes
        /// every test and returns true.
        /// </summary>
        protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
        {
            if (abyText[0] < 161)
            {
                return false;
            }
            if (abyText[0] >= 248)
            {
                return false;
            }
            if (abyText[1] < 160)
            {
                return false;
            }
            if (abyText[1] == 160 || abyText[1] == 255)
            {
                return false;
            }
            if (abyText[0] == 162)
            {
                if (abyText[1] >= 160 && abyText[1] <= 176)
                {
                    return false;
                }
                if (abyText[1] == 227 || abyText[1] == 228)
                {
                    return false;
                }
                if (abyText[1] == 239 || abyText[1] == 240)
                {
                    return false;
                }
                if (abyText[1] >= 253)
                {
                    return false;
                }
            }
            if (abyText[0] == 164 && abyText[1] >= 244)
            {
                return false;
            }
            if (abyText[0] == 165 && abyText[1] >= 247)
            {
                return false;
            }
            if (abyText[0] == 166)
            {
                if (abyText[1] >= 185 && abyText[1] <= 192)
                {
                    return false;
                }
                if (abyText[1] >= 217)
                {
                    return false;
                }
            }
            if (abyText[0] == 167)
            {
                if (abyText[1] >= 194 && abyText[1] <= 208)
                {
                    return false;
                }
                if (abyText[1] >= 242)
                {
                    return false;
                }
            }
            if (abyText[0] == 168)
            {
                if (abyText[1] >= 187 && abyText[1] <= 192)
                {
                    return false;
                }
                if (abyText[1] >= 193 && abyText[1] <= 196)
                {
                    return false;
                }
                if (abyText[1] >= 234)
                {
                    return false;
                }
            }
            if (abyText[0] == 169)
            {
                if (abyText[1] <= 163)
                {
                    return false;
                }
                if (abyText[1] >= 240)
                {
                    return false;
                }
            }
            return abyText[0] < 170 || abyText[0] > 175;
        }

        /// <summary>
        /// Rejects five ranges of UTF-16 code units between U+E766 and U+E814. It also rejects byte
        /// pairs with lead 170..175 or 248..253 and trail 161..254, and lead 161..167 with trail
        /// 64..126. Every other pair is accepted.
        /// </summary>
        protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
        {
            if (cText >= '\ue766' && cText <= '\ue76b')
            {
                return false;
            }
            if (cText >= '\ue76d' && cText <= '\ue78c')
            {
                return false;
            }
            if (cText >= '\ue797' && cText <= '\ue7c6')
            {
                return false;
            }
            if (cText >= '\ue7c9' && cText <= '\ue7e6')
            {
                return false;
            }
            if (cText >= '\ue7f4' && cText <= '\ue814')
            {
                return false;
            }
            int[] ints = new int[2];
            ints[0] = (byte)(abyText[0] & 255);
            ints[1] = (byte)(abyText[1] & 255);
            if (ints[0] >= 170 && ints[0] <= 175 && ints[1] >= 161 && ints[1] <= 254)
            {
                return false;
            }
            if (ints[0] >= 248 && ints[0] <= 253 && ints[1] >= 161 && ints[1] <= 254)
            {
                return false;
            }
            if (ints[0] >= 161 && ints[0] <= 167 && ints[1] >= 64 && ints[1] <= 126)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts only four byte patterns. For example, {129, 57, 239, 48} matches the second
        /// pattern and returns true, while {129, 57, 238, 48} matches none of them and returns
        /// false.
        /// </summary>
        protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
        {
            int[] ints = new int[4];
            ints[0] = (byte)(abyText[0] & 255);
            ints[1] = (byte)(abyText[1] & 255);
            ints[2] = (byte)(abyText[2] & 255);
            ints[3] = (byte)(abyText[3] & 255);
            return (ints[0] == 129 && ints[1] == 57 && ints[2] == 238 && ints[3] == 57)
                || (ints[0] == 129 && ints[1] == 57 && ints[2] >= 239 && ints[2] <= 254 && ints[3] >= 48 && ints[3] <= 57)
                || (ints[0] == 254 && ints[1] == 48 && ints[2] >= 129 && ints[2] <= 254 && ints[3] >= 48 && ints[3] <= 57)
                || (ints[0] == 254 && ints[1] == 57 && ints[2] >= 129 && ints[2] <= 254 && ints[3] >= 48 && ints[3] <= 57);
        }
    }
}
