/*
 * Lays out Unicode text, tabs, embedded escape sequences, registered special characters and
 * barcodes as page-mode printer commands, tracking width and height cursors and a base line in
 * dots against the page-mode print area. AppendPrintData walks the string one character at a time
 * and writes each run of printable characters through AppendActualStringData when a line break,
 * mode switch, tab, escape or special character ends it. CRLF wraps the buffered bytes in position
 * and feed commands and moves them into the page-mode list, which GetPageModeData later
 * concatenates. SavePageModeData snapshots state before each append so UndoPageModeData can roll
 * back a failed call.
 */
using System;
using System.Collections;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using UnicodeCharacterControl = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnicodeCharacterControl;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
    /// <summary>
    /// 系統言語がUnicode系を使用した場合に使用するクラスです。
    /// </summary>
    public class UnicodePageModeArea : CommonPageModeArea
    {
        /// <summary>
        /// デバイス情報ファイル名
        /// </summary>
        private string m_strDeviceInfoFileName = string.Empty;

        /// <summary>
        /// Code page of the first entry in the printer's supported character-set list that is 932,
        /// 936 or 950, picked at the start of AppendPrintData; 0 means none has been found. It
        /// selects the kanji path: Append_Kanji receives it, Check2ByteCharUnicode only reports
        /// double-byte characters when it equals the current character set (or that set is 997),
        /// and fresh buffers are forced to kanji mode 0 while it is 0.
        /// </summary>
        private int m_iKanjiSet = 0;
        /// <summary>
        /// True while the current run of characters is written with Append_Kanji rather than
        /// Append_Unicode. The measuring code sets it per character from the double-byte test and
        /// writes the open run whenever it flips, so each written substring goes through a single
        /// encoding path; ResetCharacterAttributes clears it.
        /// </summary>
        private bool m_bKanjiMode = false;

        /// <summary>
        /// 特殊文字印字設定情報
        /// </summary>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl = null;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnicodePageModeArea()
            : base()
        {
            // Both working buffers are created as UnicodeByteArray because the methods below cast
            // m_objBufferData and m_objCopyBufferData to that type to reach its kanji, Unicode and
            // device-info members.
            m_objBufferData = new UnicodeByteArray();
            m_objCopyBufferData = new UnicodeByteArray();
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// デバイス情報ファイル名を設定します。
        /// </summary>
        /// <param name="strDeviceInfoFileName">デバイス情報ファイル名</param>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName)
        {
            // The name is not used here directly; it is handed to each UnicodeByteArray created
            // later through SetDeviceInfoName, so a change only reaches buffers created after this
            // call.
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// 特殊文字印字設定情報を設定します。
        /// </summary>
        /// <param name="objUnicodeCharacterControl">特殊文字印字設定情報</param>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
        {
            // A null value turns special-character handling off: AppendPrintData only consults
            // this object when it is non-null, and then replaces each character it reports as
            // registered with the command bytes from GetCommand.
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }

        /// <summary>
        /// 印字データを追加します。
        /// </summary>
        /// <param name="strData">印字データ</param>
        /// <param name="objPrinterSetting">プリンタ設定</param>
        /// <param name="objPrinterCommonProperties">プリンタ共通情報</param>
        /// <remarks>追加された印字データは <see cref="AppendPrintData"/> によって印字データを追加するまで保管されます。</remarks>
        /// <exception cref="PrinterCommandException">
        /// プリンタ電文の生成で例外が発生した場合にスローされます。
        /// </exception>
        /// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
        /// strData が null の場合にスローされます。
        /// objPrinterSetting が null の場合にスローされます。
        /// objPrinterCommonProperties が null の場合にスローされます。
        /// </exception>
        public override void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {
            // Picks the kanji set: the loop stops at the first supported character set that is one
            // of the three CJK code pages and stores it in m_iKanjiSet. Example: a list of 1252,
            // 936, 932 gives 936.
            bool bCheckCharacterSet = false;
            int[] iSupportedCharacter = objPrinterCommonProperties.GetCharacterSetList();
            for (int iLoop = 0; iLoop < iSupportedCharacter.Length; iLoop++)
            {
                switch (iSupportedCharacter[iLoop])
                {
                    case ControlPCCommand.CODEPAGE_932:
                    case ControlPCCommand.CODEPAGE_936:
                    case ControlPCCommand.CODEPAGE_950:
                        bCheckCharacterSet = true;
                        m_iKanjiSet = iSupportedCharacter[iLoop];
                        break;
                }
                if (bCheckCharacterSet)
                {
                    break;
                }
            }

            // Each null argument throws IllegalParameterException naming that argument; an empty
            // string returns below before any cursor, snapshot or buffer is changed.
            if (strData == null)
            {
                throw new IllegalParameterException(ResultCodeConstants.UPOS_E_ILLEGAL, "strData");
            }

            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(ResultCodeConstants.UPOS_E_ILLEGAL, "objPrinterSetting");
            }

            if (objPrinterCommonProperties == null)
            {
                throw new IllegalParameterException(ResultCodeConstants.UPOS_E_ILLEGAL, "objPrinterCommonProperties");
            }

            if (strData.Equals(""))
            {
                return;
            }

            //objPrinterSetting の内容をパラメータとして保持しておく
            SetPrintSetting(objPrinterSetting);
            // A slip request is narrowed to the concrete slip selection so that base-line, font
            // and capability lookups use the station that actually prints.
            int iStationIndex = m_objCurrentPrinterSetting.GetStation();
            if (iStationIndex == PrinterConst.PTR_S_SLIP)
            {
                iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            InitializePositionSetting();
            InitializeLineSetting();

            char cLF = '\n';
            char cCR = '\r';
            char cHT = '\t';

            m_objPrinterCommonProperties = objPrinterCommonProperties;

            // The base line starts at the device base-line offset of the station and is shifted by
            // the vertical position further down; CRLF then moves it by each line's feeds above
            // and below.
            m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStationIndex);

            //ページモード印字可能サイズを算出
            int iPageModeCharAreaWidthPage = 0;
            // Width and height of the text area follow the print direction: for the two rotated
            // directions the page-mode width and height are swapped, so all wrapping below
            // compares against the axis the text runs along. For any other direction value both
            // stay 0.
            int iPageModeCharAreaHeightPage = 0;

            if (m_iDirection == PrinterConst.PTR_DP_LEFT_TO_RIGHT ||
                m_iDirection == PrinterConst.PTR_DP_OPPOSITE_RIGHT_TO_LEFT)
            {
                iPageModeCharAreaWidthPage = m_iPageModePrintAreaWidth;
                iPageModeCharAreaHeightPage = m_iPageModePrintAreaHeight;
            }
            else if (m_iDirection == PrinterConst.PTR_DP_BOTTOM_TO_TOP ||
                    m_iDirection == PrinterConst.PTR_DP_OPPOSITE_TOP_TO_BOTTOM)
            {
                iPageModeCharAreaWidthPage = m_iPageModePrintAreaHeight;
                iPageModeCharAreaHeightPage = m_iPageModePrintAreaWidth;
            }

            // Start index in strFunction of the run of printable characters not yet written, or -1
            // when no run is open. Each AppendActualStringData call writes the run and returns -1,
            // and the next measured printable character sets it again.
            int iActualStartOffset = -1;

            int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();                                                   //User's line spacing
            int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();

            // Width and height of text depending on font type
            int fontWidth;
            int fontHeight;
            int fontUnit;
            // Width and height of text with Japanese script
            int kanjiFontWidth;
            int kanjiFontHeight;
            int kanjiFontUnit;

            //1文字分の横の長さがFontに入っているなら使う
            //なければProperty上のCharHeightとCharWidthを使う
            //+ 自動改行判定用にフォントから該当する幅を得ておく
            CharacterInformationStruct cis = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStationIndex);

            // Single-byte and kanji glyph sizes come from the selected font of this station; their
            // unit values decide below whether double-wide density doubles the widths.
            fontWidth = cis.GetWidth();
            fontHeight = cis.GetHeight();
            // Font size unit
            fontUnit = cis.GetUnit();

            kanjiFontWidth = cis.GetKanjiWidth();
            kanjiFontHeight = cis.GetKanjiHeight();
            kanjiFontUnit = cis.GetKanjiUnit();

            // Only left alignment forces the width cursor to the absolute horizontal position; for
            // other alignments it keeps its previous value.
            if (m_iAlignment == PrinterConst.PTR_A_LEFT)
            {
                //LEFT指定なら必ず絶対位置に送りに行く
                m_iWidthCursor = m_iHorizontalPosition;
            }
            m_iHeightCursor = m_iVerticalPosition;
            m_iCurrentBaseLine += m_iVerticalPosition;
            // Double-wide density doubles the area width and the cursor, and doubles a glyph width
            // only when its unit is 0. Example: area 576 and font width 12 with unit 0 become 1152
            // and 24, so the same 48 characters still fit on a line.
            if (m_iDensity == PrinterConst.MIVOLIX_PTR_DENSITY_DOUBLE_WIDE)
            {
                iPageModeCharAreaWidthPage *= 2;
                m_iWidthCursor *= 2;
                if (fontUnit == 0)
                {
                    fontWidth *= 2;
                }
                if (kanjiFontUnit == 0)
                {
                    kanjiFontWidth *= 2;
                }
            }
            // The first CRLF after this point prefixes its line with the print-direction and
            // vertical-position commands and then clears the flag.
            m_bFirstLine = true;

            m_iCurrentFontWidth = 0;
            m_iCurrentFontHeight = 0;
            m_iCurrentFontUnit = 0;

            // Both counters are local to this call and are only stored in m_objPrintStruct when
            // the final buffer holds data.
            int iCountPrintedChar = 0;
            int iCountLineFeed = 0;
            // 入力された文字列を1文字ごとにswitch文で確認し、
            // 処理を実行する
            try
            {
                // Snapshots list, buffer, strike-through data and cursors before anything is
                // appended, so the catch block can restore them through UndoPageModeData; the
                // finally block discards the snapshot in both outcomes.
                SavePageModeData();

                // The buffer's code page comes from the flexible font of this station and font
                // when the capability struct supports flexible fonts and reports one (not -1),
                // otherwise from the common character set; the same choice is repeated wherever a
                // fresh buffer is created.
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());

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

                ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
                ((UnicodeByteArray)m_objBufferData).SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());
                
                // Without a kanji set the buffer is forced to kanji mode 0; otherwise the kanji
                // mode stored in the printer setting is carried over.
                if (m_iKanjiSet == 0)
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                }
                else
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
                }

                // 印字データに影響するフラグ等の初期化
                ResetCharacterAttributes();
                
                // AppendLogo returns the string the loop walks, and strDataLength is that string's
                // length rather than the length of strData.
                string strFunction = AppendLogo(strData);
                int strDataLength = strFunction.Length;
                m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStationIndex));

                // Strike-through state is seeded with the buffer's code page, table, international
                // set and kanji settings and then with the current attribute command, so later
                // strike-through commands can replay those attributes.
                m_objESCStrikeThrough.Initialize(
                                              strData,
                                              m_objDeviceCapabilityStruct.GetHeadType(iStationIndex),
                                              m_objBufferData.GetCodePage(),
                                              ((UnicodeByteArray)m_objBufferData).GetCharacterTable(),
                                              ((UnicodeByteArray)m_objBufferData).GetInternationalCharset(),
                                              ((UnicodeByteArray)m_objBufferData).GetKanjiMode(),
                                              m_iKanjiSet,
                                              m_objDeviceCapabilityStruct.GetTwoByteCharacter());

                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                // arrbyReplaceCommand holds a special character's command bytes from the iteration
                // that met it; arrbyCommand receives them at the start of the next iteration and
                // is passed to the next AppendActualStringData, which writes them in place of the
                // run's first character.
                byte[] arrbyCommand = new byte[0];
                byte[] arrbyReplaceCommand = new byte[0];
                for (int iOffset = 0; iOffset < strDataLength; iOffset++)
                {
                    char cCharacter = strFunction[iOffset];

                    // The bytes move one iteration late because the run beginning with the special
                    // character is only written by a later flush; until that flush arrbyCommand
                    // keeps them, and each flush empties it.
                    if (arrbyReplaceCommand.Length != 0)
                    {
                        arrbyCommand = new byte[arrbyReplaceCommand.Length];
                        Array.Copy(arrbyReplaceCommand, 0, arrbyCommand, 0, arrbyReplaceCommand.Length);
                        arrbyReplaceCommand = new byte[0];
                    }

                    // Line feed: the open run is written, a line feed is counted when one more
                    // line spacing still fits in the area height, and on an empty line (width
                    // cursor 0) the height cursor also advances by the spacing, since no character
                    // has advanced it. CRLF runs even when the spacing no longer fits.
                    if (cCharacter == cLF)
                    {
                        //LF
                        iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                        arrbyCommand = new byte[0];

                        if ((m_iHeightCursor + iLineSpacing) <= iPageModeCharAreaHeightPage)
                        {
                            if (m_iWidthCursor == 0)
                            {
                                m_iHeightCursor += iLineSpacing;
                            }
                            iCountLineFeed++;
                        }
                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                        //LFの直後にCRがある場合は、CRを読み飛ばす
                        if ((iOffset < (strDataLength - 1)))
                        {
                            if (strFunction[iOffset + 1] == cCR)
                            {
                                iOffset++;
                            }
                        }
                    }
                    else if (cCharacter == cCR)
                    {
                        // CR
                        iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                        arrbyCommand = new byte[0];

                        // A carriage return at the start of a line, or directly before an LF, does
                        // nothing beyond writing the run. Otherwise it ends the line: with a zero
                        // minimum line spacing the line is closed with no extra feed, else a full
                        // spacing feed is done only if it fits strictly inside the area height,
                        // and then the height cursor advances by the spacing too.
                        if (m_iWidthCursor != 0)
                        {
                            //次にCR/LFがあるなら、余計なことしない
                            if ((!(iOffset < (strDataLength - 1))) || (!(strFunction[iOffset + 1] == cLF)))
                            {
                                if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStationIndex) == 0)
                                {
                                    CRLF(0);
                                }
                                else
                                {
                                    if ((m_iHeightCursor + iLineSpacing) < iPageModeCharAreaHeightPage)
                                    {
                                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                        m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();

                                        iCountLineFeed++;
                                    }
                                }
                            }
                        }
                    }
                    else if (cCharacter == cHT)
                    {
                        // Tab stops sit every eight default half-width characters. Example: half
                        // width 12 gives tabSize 96; a cursor at 100 moves to ((100+96)/96)*96 =
                        // 192, and a cursor exactly on 96 also moves on to 192 instead of staying.
                        int halfWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex);
                        int halfHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationIndex);

                        if (m_iDensity == PrinterConst.MIVOLIX_PTR_DENSITY_DOUBLE_WIDE)
                        {
                            halfWidth *= 2;
                        }

                        int tabSize = halfWidth * 8;
                        int nextWidthPos = ((m_iWidthCursor + tabSize) / tabSize) * tabSize;

                        // A stop past the area width ends the line instead: the cursor is set to
                        // the width, the run is written and CRLF starts the next line.
                        if (nextWidthPos > iPageModeCharAreaWidthPage)
                        {
                            m_iWidthCursor = iPageModeCharAreaWidthPage;
                            iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                            arrbyCommand = new byte[0];

                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                        }
                        else
                        {
                            //左寄せなら書き込みをする
                            if (m_iAlignment == PrinterConst.PTR_A_LEFT)
                            {
                                // With left alignment the tab character itself is written into the
                                // buffer after the run before it, and the width cursor is not
                                // moved here.
                                iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                arrbyCommand = new byte[0];

                                if (m_bKanjiMode)
                                {
                                    ((UnicodeByteArray)m_objBufferData).Append_Kanji(cCharacter.ToString(), m_iKanjiSet);
                                }
                                else
                                {
                                    ((UnicodeByteArray)m_objBufferData).Append_Unicode(cCharacter);
                                }

                                m_objESCStrikeThrough.AddStrikeThroughData(cCharacter, m_bKanjiMode);
                            }
                            else
                            {
                                // For other alignments the tab is expanded into spaces in a
                                // separate buffer with its own code page, chosen by the same
                                // flexible-font rule as the main buffer.
                                UnicodeByteArray arrbyTabCommand = new UnicodeByteArray();
                                int flexibleFontCodePage = -1;

                                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                                {
                                    flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());

                                    if (flexibleFontCodePage != -1)
                                    {
                                        arrbyTabCommand.SetCodePage(flexibleFontCodePage);
                                    }
                                    else
                                    {
                                        arrbyTabCommand.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                    }
                                }
                                else
                                {
                                    arrbyTabCommand.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                }

                                //注意：ページモードでは「TAB」は半角スペースで代用
                                int tabCharSize = (nextWidthPos - m_iWidthCursor) / halfWidth;
                                // tabCharSize is the gap to the stop in default half-width
                                // characters, rounded down; e.g. cursor 30, stop 96 and width 12
                                // give (96-30)/12 = 5 spaces. The loop scans font indices from 0
                                // until GetFontInfo returns null, looking for the font whose width
                                // and height equal the default character size; if none matches,
                                // IllegalParameterException is thrown.
                                int i = 0;
                                CharacterInformationStruct struHalfFontInfo = null;

                                do
                                {
                                    struHalfFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(i, iStationIndex);

                                    if ((struHalfFontInfo != null) &&
                                                        (halfWidth == struHalfFontInfo.GetWidth()) &&
                                                        (halfHeight == struHalfFontInfo.GetHeight()))
                                    {
                                        break;
                                    }
                                    i++;
                                }
                                while (struHalfFontInfo != null);

                                if (struHalfFontInfo == null)
                                {
                                    throw new IllegalParameterException(-1, "Default font index was not found.");
                                }

                                // The spaces are printed in that default font at size 1 by 1
                                // without bold or underline, between reverse-video commands when
                                // reverse is on, and the current font with its bold, underline and
                                // size settings is selected again afterwards so the following text
                                // keeps its attributes.
                                arrbyTabCommand.Append(m_objCommandCreator.GetCommandFont(i, false, 0, 1, 1, iStationIndex));

                                //リバース指定がある場合は追加します
                                bool bReverse = m_bReverseVideo;

                                if (bReverse)
                                {
                                    arrbyTabCommand.Append(CreateReverseVideoCommand(false, true));
                                }

                                for (i = 0; i < tabCharSize; i++)
                                {
                                    arrbyTabCommand.Append((byte)' ');
                                }

                                arrbyTabCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStationIndex));

                                //リバース指定がある場合は追加します
                                if (bReverse)
                                {
                                    arrbyTabCommand.Append(CreateReverseVideoCommand(true, true));
                                }

                                // The open run is written before the space bytes so output stays
                                // in string order; the cursor then jumps to the tab stop and the
                                // same bytes go to the strike-through data.
                                iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                arrbyCommand = new byte[0];
                                m_objBufferData.Append(arrbyTabCommand.GetBytes());

                                m_iWidthCursor = nextWidthPos;
                                m_objESCStrikeThrough.AddStrikeThroughData(arrbyTabCommand.GetBytes());
                            }
                        }
                    }
                    else if (strFunction.Substring(iOffset).StartsWith("\u001B|"))
                    {
                        // ESC followed by '|' starts an embedded escape sequence: the open run is
                        // written, then CheckESC parses from the character after the '|', returns
                        // the command bytes, stores the consumed length in iLength[0] and may set
                        // m_bESC_LineFeed.
                        iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                        arrbyCommand = new byte[0];

                        int[] iLength = new int[1];
                        m_bESC_LineFeed = false;
                        byte[] abyText = CheckESC(strFunction, iOffset + 2, iLength);
                        // When the sequence feeds a line, an active strike-through is closed and
                        // the attribute command re-sent, then the strike-through state restarts
                        // from the current attributes; the sequence bytes are then kept out of the
                        // strike-through data.
                        if (m_bESC_LineFeed)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                                m_objBufferData.Append(GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        }
                        m_objBufferData.Append(abyText);
                        if (!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(abyText);
                        }

                        // Skips the characters CheckESC consumed; the loop increment then moves
                        // one further.
                        iOffset += iLength[0];

                        // A consumed length above 1 marks the printer setting as containing an
                        // escape sequence.
                        if (iLength[0] > 1)
                        {
                            m_objCurrentPrinterSetting.SetIncludeEscSequence(PrinterConst.MIVOLIX_PTR_ESC_INCLUDE);
                        }
                    }
                    else if ((m_objUnicodeCharacterControl != null) &&
                             (m_objUnicodeCharacterControl.IsRegistered(cCharacter)))
                    {
                        // 特殊文字
                        iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                        arrbyCommand = new byte[0];

                        // The current international set, table and kanji mode select the command
                        // GetCommand returns; a value of 65535 from the buffer is passed as 0, and
                        // kanji mode NONE becomes KANJI when a kanji set exists and TEXT
                        // otherwise.
                        int iISet = ((UnicodeByteArray)m_objBufferData).GetISetInfo();
                        int iTable = ((UnicodeByteArray)m_objBufferData).GetTableInfo();
                        int iKanjiMode = ((UnicodeByteArray)m_objBufferData).GetKanjiMode();
                        if (iISet == 65535)
                        {
                            iISet = 0;
                        }

                        if (iTable == 65535)
                        {
                            iTable = 0;
                        }

                        if (iKanjiMode == PrinterConst.MIVOLIX_PTR_KANJI_MODE_NONE)
                        {
                            if(m_iKanjiSet != 0)
                            {
                                iKanjiMode = PrinterConst.MIVOLIX_PTR_KANJI_MODE_KANJI;
                            }
                            else
                            {
                                iKanjiMode = PrinterConst.MIVOLIX_PTR_KANJI_MODE_TEXT;
                            }
                        }

                        // The bytes are not written now; they wait in arrbyReplaceCommand and
                        // replace this character when its run is written, while the character is
                        // still measured below for width, wrapping and counting.
                        arrbyReplaceCommand = m_objUnicodeCharacterControl.GetCommand(cCharacter, iISet, iTable, iKanjiMode);

                        bool bDoubleByteCharacter = false;

                        // IsWordChar decides whether the special character is measured with the
                        // two-byte (kanji) metrics or with the single-byte ones.
                        if (!m_objUnicodeCharacterControl.IsWordChar(cCharacter))
                        {
                            bDoubleByteCharacter = false;
                        }
                        else
                        {
                            bDoubleByteCharacter = true;
                        }

                        // Characters at or below 0x1F are not measured here; such a special
                        // character only leaves its pending command bytes.
                        if (cCharacter > 0x1f)
                        {
                            // Measurement mirrors the ordinary-character branch below: size
                            // multipliers from m_aiFontSize, single-byte metrics by default, and
                            // the glyph height split into dots above and below the base line.
                            int currentCharAreaSize = 0;
                            int currentCharWidth = m_aiFontSize[0];
                            int currentCharHeight = m_aiFontSize[1];
                            int charAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                            int charBelowBaseLine = 0;

                            int currentCharWidthDot = fontWidth;
                            int currentCharHeightDot = fontHeight;

                            m_iCurrentFontWidth = fontWidth;
                            m_iCurrentFontHeight = fontHeight;
                            m_iCurrentFontUnit = fontUnit;

                            if (currentCharHeightDot > charAboveBaseLine)
                            {
                                charBelowBaseLine = currentCharHeightDot - charAboveBaseLine;
                            }

                            // A double-byte character is skipped by continue when the device has
                            // no kanji font or the two-byte metrics contain a zero; it is then not
                            // measured, counted or used to open a run.
                            if (bDoubleByteCharacter)
                            {
                                if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex) <= 0)
                                {
                                    continue;
                                }

                                // Get the base line information for Kanji characters
                                charAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                                currentCharWidthDot = kanjiFontWidth;
                                currentCharHeightDot = kanjiFontHeight;
                                currentCharWidthDot = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                                currentCharHeightDot = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();

                                m_iCurrentFontWidth = kanjiFontWidth;
                                m_iCurrentFontHeight = kanjiFontHeight;
                                m_iCurrentFontUnit = kanjiFontUnit;

                                if (currentCharHeightDot > charAboveBaseLine)
                                    charBelowBaseLine = currentCharHeightDot - charAboveBaseLine;

                                // check character information
                                if (charAboveBaseLine == 0 || currentCharWidthDot == 0 || currentCharHeightDot == 0)
                                {
                                    continue;
                                }

                                // Character Writing
                                if (!m_bKanjiMode)
                                {
                                    // Switching from single-byte to double-byte text writes the
                                    // open run first, so each run handed to AppendActualStringData
                                    // goes through one encoding path.
                                    iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                    arrbyCommand = new byte[0];
                                }

                                m_bKanjiMode = true;
                            }
                            else
                            {
                                // Half-width character
                                if (m_bKanjiMode)
                                {
                                    // The reverse switch, from kanji to single-byte, also writes
                                    // the run before m_bKanjiMode changes.
                                    iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                    arrbyCommand = new byte[0];
                                }

                                m_bKanjiMode = false;
                            }

                            // 印字可能エリアを超えた場合は改行
                            if ((m_iWidthCursor + currentCharWidthDot * currentCharWidth) > iPageModeCharAreaWidthPage)
                            {
                                // Wrapping happens before the character is placed: the run so far
                                // is written, CRLF closes the line and this character becomes the
                                // first of the next line.
                                iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                arrbyCommand = new byte[0];

                                //改行数だけ改行する
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                                m_iWidthCursor = 0;
                            }

                            // 改行直後の場合は、現在の下線ドット数、最大文字ドット数は０なので、文字の高さを比較し、大きい方を取る
                            if (m_iWidthCursor == 0)
                            {
                                // At the start of a line the base-line split is taken from this
                                // character, replacing the defaults CRLF left behind.
                                m_iAboveBaseLineDots = charAboveBaseLine;
                                m_iBelowBaseLineDots = charBelowBaseLine;
                            }

                            //文字エリアのサイズを得る
                            currentCharAreaSize = currentCharHeightDot * currentCharHeight;

                            //文字のある行でベースラインより上にくるドット数を保存
                            m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, charAboveBaseLine * currentCharHeight);

                            //文字のある行でベースラインより下にくるドット数を保存
                            m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, charBelowBaseLine * currentCharHeight);

                            //文字のある行の文字エリア高さの値の最大値
                            m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, currentCharAreaSize);

                            //2種類以上の文字のある行の場合
                            if (m_iWidthCursor != 0 && m_iMaxCharHeightDots > m_iFeedValue)
                            {
                                //マキシマムの増分だけ送る
                                int increase = m_iMaxCharHeightDots - m_iFeedValue;

                                //マークがはみ出すなら例外
                                if (m_iHeightCursor + increase > iPageModeCharAreaHeightPage)
                                {
                                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, ResultCodeConstants.UPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                                }
                                m_iHeightCursor += increase;
                                m_iFeedValue += increase;
                            }

                            //初回改行は先にみておく
                            if (m_iWidthCursor == 0)
                            {
                                if (m_iUnderLineThickness > 0)
                                {
                                    // An underline needs one dot more than its thickness; the
                                    // largest such value on the line is kept for the line's feed.
                                    m_iUnderLineDots = Math.Max(m_iUnderLineDots, (m_iUnderLineThickness + 1));
                                }

                                //デフォルトの改行量も得ておく
                                int tempLineFeed = currentCharAreaSize + m_iUnderLineDots;

                                if (iLineSpacing > tempLineFeed)
                                {
                                    tempLineFeed = iLineSpacing;
                                }

                                // 高さを超えた場合
                                //文字と下線
                                if (m_iHeightCursor + (currentCharAreaSize + m_iUnderLineDots) > iPageModeCharAreaHeightPage)
                                {
                                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, ResultCodeConstants.UPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                                }
                                if (m_iHeightCursor + tempLineFeed > iPageModeCharAreaHeightPage)
                                {
                                    m_iHeightCursor += currentCharAreaSize + m_iUnderLineDots;
                                    m_iFeedValue = currentCharAreaSize + m_iUnderLineDots;
                                }
                                else
                                {
                                    m_iHeightCursor += tempLineFeed;
                                    m_iFeedValue = tempLineFeed;
                                }
                            }

                            //位置をすすめる
                            m_iWidthCursor += currentCharWidthDot * currentCharWidth;
                            // m_iWidthCharCursor counts placed characters; CreateBarCodeCommand
                            // reads it to tell whether the current line is empty.
                            m_iWidthCharCursor++;

                            if (cCharacter >= 33)
                            {
                                iCountPrintedChar++;
                            }
                            else if (bDoubleByteCharacter)
                            {
                                iCountPrintedChar++;
                            }

                            //これが最初の1文字かどうか
                            if (iActualStartOffset == -1)
                            {
                                iActualStartOffset = iOffset;
                            }

                        }
                    }
                    else
                    {
                        //制御コード以外の場合
                        if (cCharacter > 0x1f)
                        {
                            //文字コードも含めたサイズを算出しなければならない
                            int currentCharAreaSize = 0;
                            // currentCharWidth and currentCharHeight are size multipliers that
                            // scale the dot sizes below. Example: a 12 by 24 dot glyph at
                            // multipliers 2 by 2 advances the cursor by 24 and takes an area 48
                            // dots high.
                            int currentCharWidth = m_aiFontSize[0];//width
                            int currentCharHeight = m_aiFontSize[1];//Height
                            int charAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                            int charBelowBaseLine = 0;
                            int currentCharWidthDot = fontWidth;
                            int currentCharHeightDot = fontHeight;

                            m_iCurrentFontWidth = fontWidth;
                            m_iCurrentFontHeight = fontHeight;
                            m_iCurrentFontUnit = fontUnit;

                            // Dots below the base line are the glyph height minus the dots above
                            // it, or 0 when the glyph does not reach below. Example: height 24
                            // with 20 above gives 4 below.
                            if (currentCharHeightDot > charAboveBaseLine)
                            {
                                charBelowBaseLine = currentCharHeightDot - charAboveBaseLine;
                            }

                            // Classification goes through the encoders in Check2ByteCharUnicode
                            // with the current character set, so the same character can be
                            // double-byte under one code page and single-byte under another.
                            bool check2BytesCharacter = Check2ByteCharUnicode(cCharacter, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet());

                            if (check2BytesCharacter)
                            {
                                if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex) <= 0)
                                {
                                    continue;
                                }

                                // Get the base line information for Kanji characters
                                charAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                                // Double-byte characters are laid out with the two-byte width,
                                // height and above-base-line dots of the current printer setting,
                                // while the kanji font sizes are recorded as the current font
                                // size.
                                currentCharWidthDot = kanjiFontWidth;
                                currentCharHeightDot = kanjiFontHeight;
                                currentCharWidthDot = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                                currentCharHeightDot = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();

                                m_iCurrentFontWidth = kanjiFontWidth;
                                m_iCurrentFontHeight = kanjiFontHeight;
                                m_iCurrentFontUnit = kanjiFontUnit;

                                if (currentCharHeightDot > charAboveBaseLine)
                                    charBelowBaseLine = currentCharHeightDot - charAboveBaseLine;

                                // check character information
                                if (charAboveBaseLine == 0 || currentCharWidthDot == 0 || currentCharHeightDot == 0)
                                {
                                    continue;
                                }

                                // Character Writing
                                if (!m_bKanjiMode)
                                {
                                    iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                    arrbyCommand = new byte[0];
                                }

                                m_bKanjiMode = true;
                            }
                            else
                            {
                                // Half-width character
                                if (m_bKanjiMode)
                                {
                                    // The same rule as the special-character branch: any change of
                                    // mode writes the open run before m_bKanjiMode is updated.
                                    iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                    arrbyCommand = new byte[0];
                                }

                                m_bKanjiMode = false;
                            }

                            // 印字可能エリアを超えた場合は改行
                            if ((m_iWidthCursor + currentCharWidthDot * currentCharWidth) > iPageModeCharAreaWidthPage)
                            {
                                // Example of the wrap test: area width 576, cursor 560 and a
                                // 12-dot glyph at multiplier 2 give 560 + 24 = 584 > 576, so the
                                // line is closed and the glyph starts the next line at cursor 0.
                                iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                                arrbyCommand = new byte[0];

                                //改行数だけ改行する
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                                m_iWidthCursor = 0;
                            }

                            // 改行直後の場合は、現在の下線ドット数、最大文字ドット数は０なので、文字の高さを比較し、大きい方を取る
                            if (m_iWidthCursor == 0)
                            {
                                // Starting a line from this character's own split keeps values
                                // from the previous line out of the maxima taken next.
                                m_iAboveBaseLineDots = charAboveBaseLine;
                                m_iBelowBaseLineDots = charBelowBaseLine;
                            }

                            //文字エリアのサイズを得る
                            currentCharAreaSize = currentCharHeightDot * currentCharHeight;

                            //文字のある行でベースラインより上にくるドット数を保存
                            m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, charAboveBaseLine * currentCharHeight);

                            //文字のある行でベースラインより下にくるドット数を保存
                            m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, charBelowBaseLine * currentCharHeight);

                            //文字のある行の文字エリア高さの値の最大値
                            m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, currentCharAreaSize);

                            //2種類以上の文字のある行の場合
                            if (m_iWidthCursor != 0 && m_iMaxCharHeightDots > m_iFeedValue)
                            {
                                //マキシマムの増分だけ送る
                                int increase = m_iMaxCharHeightDots - m_iFeedValue;

                                //マークがはみ出すなら例外
                                if (m_iHeightCursor + increase > iPageModeCharAreaHeightPage)
                                {
                                    // Mid-line, a character taller than everything fed so far
                                    // raises the line by the difference. Example: a line fed 30
                                    // dots for its first character meets a character area of 48,
                                    // so the height cursor and feed value grow by 18; if that
                                    // would pass the area height, PrinterCommandException is
                                    // thrown and the catch block rolls the call back.
                                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, ResultCodeConstants.UPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                                }
                                m_iHeightCursor += increase;
                                m_iFeedValue += increase;
                            }

                            //初回改行は先にみておく
                            if (m_iWidthCursor == 0)
                            {
                                // The first character of a line reserves the line's height up
                                // front: the larger of character area plus underline dots and the
                                // user line spacing.
                                if (m_iUnderLineThickness > 0)
                                {
                                    m_iUnderLineDots = Math.Max(m_iUnderLineDots, (m_iUnderLineThickness + 1));
                                }

                                //デフォルトの改行量も得ておく
                                int tempLineFeed = currentCharAreaSize + m_iUnderLineDots;

                                if (iLineSpacing > tempLineFeed)
                                {
                                    tempLineFeed = iLineSpacing;
                                }

                                // 高さを超えた場合
                                //文字と下線
                                if (m_iHeightCursor + (currentCharAreaSize + m_iUnderLineDots) > iPageModeCharAreaHeightPage)
                                {
                                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, ResultCodeConstants.UPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                                }
                                // Example: area height 450, height cursor 400, character area 48
                                // plus underline 2 gives 50, which fits exactly; with line spacing
                                // 60 the full spacing would reach 460, so only 50 is reserved and
                                // recorded as the feed value. A character area that cannot fit at
                                // all has already thrown above.
                                if (m_iHeightCursor + tempLineFeed > iPageModeCharAreaHeightPage)
                                {
                                    m_iHeightCursor += currentCharAreaSize + m_iUnderLineDots;
                                    m_iFeedValue = currentCharAreaSize + m_iUnderLineDots;
                                }
                                else
                                {
                                    m_iHeightCursor += tempLineFeed;
                                    m_iFeedValue = tempLineFeed;
                                }
                            }

                            //位置をすすめる
                            m_iWidthCursor += currentCharWidthDot * currentCharWidth;
                            m_iWidthCharCursor++;

                            // Only visible characters are counted: codes from 33 upward, plus
                            // double-byte characters below that, so a space (32) is measured but
                            // not counted. GetPageModeData adds a fallback space when the count
                            // stays 0.
                            if (cCharacter >= 33)
                            {
                                iCountPrintedChar++;
                            }
                            else if (check2BytesCharacter)
                            {
                                iCountPrintedChar++;
                            }

                            //これが最初の1文字かどうか
                            if (iActualStartOffset == -1)
                            {
                                // The first measured character opens the run; later characters
                                // stay in the same run until something writes it.
                                iActualStartOffset = iOffset;
                            }
                        }
                        else
                        {
                            //制御文字の場合
                            iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, iOffset, arrbyCommand);
                            arrbyCommand = new byte[0];

                            //コマンドそのままAppend
                            if (m_bKanjiMode)
                            {
                                ((UnicodeByteArray)m_objBufferData).Append_Kanji(cCharacter.ToString(), m_iKanjiSet);
                            }
                            else
                            {
                                ((UnicodeByteArray)m_objBufferData).Append_Unicode(cCharacter);
                            }

                            //取り消し線データ
                            m_objESCStrikeThrough.AddStrikeThroughData(cCharacter, m_bKanjiMode);
                        }
                    }
                }
                // After the loop any pending special-character bytes are moved and the last run,
                // up to the end of the string, is written.
                if (arrbyReplaceCommand.Length != 0)
                {
                    arrbyCommand = new byte[arrbyReplaceCommand.Length];
                    Array.Copy(arrbyReplaceCommand, 0, arrbyCommand, 0, arrbyReplaceCommand.Length);
                    arrbyReplaceCommand = new byte[0];
                }

                iActualStartOffset = AppendActualStringData(strFunction, iActualStartOffset, strDataLength, arrbyCommand);
                arrbyCommand = new byte[0];
                // Bytes left in the buffer mean the string did not end with a line break, so the
                // last line is closed here and the print structure records one printed line.
                if(m_objBufferData.GetBytes().Length != 0)
                {
                    CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                    m_objPrintStruct.SetLinePrintedCount(1);
                }


                // 取り消し線
                byte[] bytes = CreateNormalCommand();
                // The normal command follows the last line and is also added to the strike-through
                // data, so attributes return to normal after this call's text.
                m_objBufferData.Append(bytes);
                m_objESCStrikeThrough.AddStrikeThroughData(bytes);

                // 印字データに影響するフラグ等の初期化
                // 今回のAppendStringによる設定値はリストに格納できないため
                // RunModeData の先頭で再設定するようにします。したがって
                // この項目は終了時にキャンセルして構いません。
                ResetCharacterAttributes();

                //ただし、取り消し線で使ったESC命令をAppendしておきます
                //これも、印字したデータではないのですが、命令としてアペンドしておけば
                //EndPage時点で取り消し線を解除できますんで

                if (m_objBufferData.GetBytes().Length != 0)
                {
                    // When the buffer holds anything, such as the normal command, an active
                    // strike-through is closed and the buffer becomes its own list entry without
                    // position or feed commands; a fresh buffer with the usual code page replaces
                    // it and this call's counts are stored.
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                    }
                    // 取り消し線情報を使い終わったのでデータをキャンセル
                    m_objESCStrikeThrough.Initialize();

                    m_listPageModeData.Add(m_objBufferData);
                    m_objBufferData = new UnicodeByteArray();

                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());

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

                    ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
                    // Kanji mode is only forced when there is no kanji set; otherwise SetKanjiMode
                    // is not called on the new buffer.
                    if (m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                    }

                    m_objPrintStruct.SetCharPrintedCount(iCountPrintedChar);
                    m_objPrintStruct.SetLineFeedCount(iCountLineFeed);
                }
                // The printer setting receives the character table and international set of the
                // buffer now current, so the next call starts from them.
                objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
                objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
            }
            catch
            {
                // On any failure the partial line is closed and attributes are returned to normal
                // in the same order as the normal path, then UndoPageModeData replaces the list,
                // buffer, strike-through data and cursors with the snapshot and the exception is
                // rethrown unchanged.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                    m_objPrintStruct.SetLinePrintedCount(1);
                }

                m_objBufferData.Append(CreateNormalCommand());

                ResetCharacterAttributes();

                if (m_objBufferData.GetBytes().Length != 0)
                {
                    m_listPageModeData.Add(m_objBufferData);
                    m_objBufferData = new UnicodeByteArray();

                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());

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

                    ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
                    if (m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                    }

                    m_objPrintStruct.SetCharPrintedCount(iCountPrintedChar);
                    m_objPrintStruct.SetLineFeedCount(iCountLineFeed);
                }

                UndoPageModeData();
                throw;
            }
            finally
            {
                // Runs on success and on failure, so no snapshot outlives the call.
                FlushSavedPageModeData();
            }
        }

        /// <summary>
        /// 印字データリストをクリアします。
        /// </summary>
        public override void FlushPageModeData()
        {
            // Returns the area to an empty page: cursors at 0, a fresh buffer, cleared
            // strike-through data and list, no print structure and no snapshot.
            m_iWidthCursor = 0;
            m_iWidthCharCursor = 0;
            m_iHeightCursor = 0;
            m_objBufferData = null;
            m_objBufferData = new UnicodeByteArray();

            // The code page is only set while common properties are known, since both branches
            // read them.
            if (m_objPrinterCommonProperties != null)
            {
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iStationIndex = m_objCurrentPrinterSetting.GetStation();

                    if (iStationIndex == PrinterConst.PTR_S_SLIP)
                    {
                        iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                    }

                    int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());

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
            }

            m_objESCStrikeThrough.FlushStrikeThroughData();
            m_listPageModeData.Clear();
            m_listPageModeData = new ArrayList();
            // With the print structure null, GetPageModeData treats the page as having no printed
            // characters.
            m_objPrintStruct = null;

            FlushSavedPageModeData();
        }
        #endregion

        #region protected / private

        /// <summary>
        /// 改行を処理します。
        /// </summary>
        /// <param name="iLineFeedDots">改行量</param>
        protected override void CRLF(int iLineFeedDots)
        {
            // objBufferData is the local line being built; the characters gathered in
            // m_objBufferData are copied into it between the position and feed commands.
            UnicodeByteArray objBufferData = new UnicodeByteArray();
            int iAboveDots = 0;
            int iBelowDots = 0;
            // iStationIndex here holds the base-line dots returned by GetBaseLineDots, not a
            // station number, and is used as that offset below.
            int iStationIndex = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);

            int iPageModeCharAreaHeightPage = 0;

            // As in AppendPrintData, the usable height is the page-mode height, or the width for
            // the rotated directions; other direction values leave it 0.
            if (m_iDirection == PrinterConst.PTR_DP_LEFT_TO_RIGHT ||
                m_iDirection == PrinterConst.PTR_DP_OPPOSITE_RIGHT_TO_LEFT)
            {
                iPageModeCharAreaHeightPage = m_iPageModePrintAreaHeight;
            }
            else if (m_iDirection == PrinterConst.PTR_DP_BOTTOM_TO_TOP ||
                    m_iDirection == PrinterConst.PTR_DP_OPPOSITE_TOP_TO_BOTTOM)
            {
                iPageModeCharAreaHeightPage = m_iPageModePrintAreaWidth;
            }

            // 最大文字高さよりベースラインの上の高さが大きい場合
            if (m_iAboveBaseLineDots > iStationIndex)
            {
                // Dots above the base line beyond the device base-line offset are fed before the
                // line. Example: offset 18 and a double-height character reaching 36 dots above
                // the base line give iAboveDots = 18.
                iAboveDots = m_iAboveBaseLineDots - iStationIndex;
            }

            // ベースラインが上下要素を足した長さより小さい場合
            if (m_iCurrentBaseLine + iAboveDots > iPageModeCharAreaHeightPage)
            {
                // ベースラインの位置を
                // ページモード印字開始位置のベースライン最大位置に合わせる
                m_iCurrentBaseLine = iPageModeCharAreaHeightPage;

                // 印刷データをクリア
                m_objBufferData = null;
                // When the line would pass the area height, the base line is pinned to that height
                // and the buffered characters are dropped into a fresh buffer; nothing is added to
                // the list, the strike-through restarts from the current attributes and the
                // cursors are left as they are.
                m_objBufferData = new UnicodeByteArray();
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iStationIndex2 = m_objCurrentPrinterSetting.GetStation();

                    if (iStationIndex2 == PrinterConst.PTR_S_SLIP)
                    {
                        iStationIndex2 = m_objCurrentPrinterSetting.GetSlipSelection();
                    }

                    int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex2, m_objCurrentPrinterSetting.GetFontIndex());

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
                ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
                if (m_iKanjiSet == 0)
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                }
                m_objESCStrikeThrough.Initialize();
                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                return;
            }

            // 取り消し線
            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
            {
                // Before the line moves to the list, an active strike-through is closed and the
                // attributes re-sent, and the strike-through state restarts for the next line.
                m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                m_objBufferData.Append(GetAttributeCommand());
            }

            // 取り消し線情報を使い終わったのでデータをキャンセル
            m_objESCStrikeThrough.Initialize();
            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

            // 改行量は
            // ベースラインから下の最大の文字の高さかスペース値の大きい方
            iBelowDots = iLineFeedDots;

            // The feed after the line is the larger of the requested feed and the deepest descent
            // on the line, plus any underline room the spacing does not already cover.
            if (m_iBelowBaseLineDots > iBelowDots)
            {
                iBelowDots = m_iBelowBaseLineDots;
            }

            // 指定された改行ドット数、文字データの高さ、下線の高さを足した値を改行量 ( 下線分をスペース値に含める )
            int spaceDotsForUnderLine = 0;
            if (m_iUnderLineDots != 0)
            {
                // Underline room: with spacing 30, tallest character 24 and 3 underline dots, the
                // 6-dot gap covers the underline and adds 0; with spacing 25 the gap is 1 and 2
                // dots are added; a gap of 0 or less adds all 3.
                int offsetSpaceDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;

                if (offsetSpaceDots <= 0)
                {
                    spaceDotsForUnderLine = m_iUnderLineDots;
                }
                else if (offsetSpaceDots < m_iUnderLineDots)
                {
                    spaceDotsForUnderLine = m_iUnderLineDots - offsetSpaceDots;
                }
                else
                {
                    spaceDotsForUnderLine = 0;
                }
            }

            iBelowDots += spaceDotsForUnderLine;

            int horizontalPosition = 0;

            // Only the first line of a left-aligned append starts at the horizontal position,
            // later lines at 0; the first line also gets a print-direction command and a vertical
            // position of m_iVerticalPosition plus the base-line offset.
            if (m_iAlignment == PrinterConst.PTR_A_LEFT && m_bFirstLine == true)
            {
                horizontalPosition = m_iHorizontalPosition;
            }

            //先頭行は印字方向を横にする
            if (m_bFirstLine)
            {
                //印字方向を設定（常に横）
                objBufferData.Append(CreatePrintDirectionCommand(true));

                //基準点を設定
                // setpagemodeverticalposition コマンド
                objBufferData.Append(CreateVerticalPositionCommand(m_iVerticalPosition + iStationIndex, true));
            }

            // The line is built in this order: optional first-line prefix, feed for extra height
            // above the base line, horizontal position, the line's character bytes, then the feed
            // below; the base line moves by both feeds.
            if (iAboveDots != 0)
            {
                objBufferData.Append(m_objCommandCreator.GetCommandUnitFeed(iAboveDots));
            }

            objBufferData.Append(CreateHorizontalPositionCommand(horizontalPosition, true));
            objBufferData.Append(m_objBufferData.GetBytes());
            objBufferData.Append(m_objCommandCreator.GetCommandUnitFeed(iBelowDots));
            m_iCurrentBaseLine = iAboveDots + m_iCurrentBaseLine + iBelowDots;

            // 保管に移す
            m_listPageModeData.Add(objBufferData);
            // The finished line becomes one list entry, and a fresh buffer with the usual code
            // page and device-info name takes its place.
            m_objBufferData = new UnicodeByteArray();

            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex2 = m_objCurrentPrinterSetting.GetStation();

                if (iStationIndex2 == PrinterConst.PTR_S_SLIP)
                {
                    iStationIndex2 = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex2, m_objCurrentPrinterSetting.GetFontIndex());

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

            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            // Per-line metrics restart for the next line: above-base-line dots at the setting's
            // current value and the rest at 0; clearing m_bFirstLine keeps the prefix off later
            // lines.
            m_iWidthCursor = 0;
            m_iMaxCharHeightDots = 0;
            m_iUnderLineDots = 0;
            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
            m_iBelowBaseLineDots = 0;
            m_iFeedValue = 0;
            m_bFirstLine = false;
        }

        /// <summary>
        /// 印字データリストを元に戻します。
        /// </summary>
        protected override void UndoPageModeData()
        {
            // Restores the state saved by SavePageModeData: the list becomes a clone of the saved
            // list, the buffer is rebuilt from the saved bytes under the current code-page rule,
            // and strike-through data and cursor fields are taken back from their copies. The
            // print structure's counts are reset and the snapshot is discarded at the end.
            m_listPageModeData.Clear();
            m_listPageModeData = null;
            m_listPageModeData = (ArrayList)m_listCopyPageModeData.Clone();

            m_objBufferData = null;
            m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex2 = m_objCurrentPrinterSetting.GetStation();

                if (iStationIndex2 == PrinterConst.PTR_S_SLIP)
                {
                    iStationIndex2 = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex2, m_objCurrentPrinterSetting.GetFontIndex());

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
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            m_objESCStrikeThrough.UndoStrikeThroughData();
            m_objPrintStruct.ResetCountData();

            m_iFeedValue = m_iCopyFeedValue;
            m_iPageModeHeight = m_iCopyPageModeHeight;
            m_iPageModeWidth = m_iCopyPageModeWidth;
            m_iWidthCursor = m_iCopyWidthCursor;
            m_iWidthCharCursor = m_iCopyCursorPosition;
            m_iHeightCursor = m_iCopyHeightCursor;
            m_iUnderLineDots = m_iCopyUnderLineDots;
            m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
            m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

            FlushSavedPageModeData();
        }

        /// <summary>
        /// 印字データバッファを印字データリストに追加します。
        /// </summary>
        protected override void AddDataBufferToList()
        {
            // Moves the current buffer into the list as it is, without position or feed commands,
            // and starts a fresh buffer with the usual code page and device-info name.
            m_listPageModeData.Add(m_objBufferData);
            m_objBufferData = new UnicodeByteArray();
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex = m_objCurrentPrinterSetting.GetStation();

                if (iStationIndex == PrinterConst.PTR_S_SLIP)
                {
                    iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());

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
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
        }

        /// <summary>
        /// 印字データを仕様に則って追加します。引用符、タブ文字を変換して印字データバッファーに書き込みます。
        /// </summary>
        /// <param name="strData">文字列</param>
        /// <param name="iOffset">印字開始位置</param>
        /// <param name="iEnd">終了位置</param>
        /// <returns>-1 を返します。</returns>
        protected override int AppendActualStringData(string strData, int iOffset, int iEnd)
        {
            // A start of -1 means no open run, so nothing is written. Otherwise strData[iOffset,
            // iEnd) is written through Append_Kanji with the kanji set in kanji mode or
            // Append_Unicode otherwise, and the same text goes to the strike-through data.
            // Exceptions are swallowed; the result is always -1, which callers store to close the
            // run.
            if (iOffset != -1)
            {
                try
                {
                    //Textを指定
                    if (m_bKanjiMode)
                    {
                        //右寄せの領域を1バイトのスペースで代用すると、2バイトのスペースに強制してしまうので1バイトのスペースになるよう対策
                        if (m_objCurrentPrinterSetting.GetStation() == PrinterConst.PTR_S_SLIP && m_iDensity == PrinterConst.MIVOLIX_PTR_DENSITY_NORMAL)
                        {
                            // On the slip station at normal density in kanji mode the run is
                            // replaced by the same number of '?' characters before it is written,
                            // so only its length carries over.
                            string strDummySpace = strData.Substring(iOffset, iEnd - iOffset);
                            int iLength = strDummySpace.Length;
                            strDummySpace = "";
                            for (int iLoop = 0; iLoop < iLength; iLoop++)
                            {
                                strDummySpace += "?";
                            }

                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(strDummySpace, m_iKanjiSet);
                            m_objESCStrikeThrough.AddStrikeThroughData(strDummySpace, m_bKanjiMode);
                        }
                        else
                        {
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset, iEnd - iOffset), m_iKanjiSet);
                            m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd - iOffset), m_bKanjiMode);
                        }
                    }
                    else
                    {
                        ((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset, iEnd - iOffset));
                        m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd - iOffset), m_bKanjiMode);
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        /// <summary>
        /// 印字データを仕様に則って追加します。引用符、タブ文字を変換して印字データバッファーに書き込みます。
        /// ただし、テキストに置き換えコードを挿入します。
        /// もし、置き換えコード長さが0場合は、<see cref="AppendActualStringData"/> を実行します。
        /// </summary>
        /// <param name="strData">文字列</param>
        /// <param name="iOffset">印字開始位置</param>
        /// <param name="iEnd">終了位置</param>
        /// <param name="abyReplaceCommand">置き換えコード</param>
        /// <returns>-1 を返します。</returns>
        protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd, byte[] abyReplaceCommand)
        {
            // Without replacement bytes this defers to the plain overload. Otherwise the run
            // begins with the special character: its command bytes are written in its place, with
            // one space standing for it in the strike-through data, followed by strData[iOffset+1,
            // iEnd). Example: a run from 10 to 13 writes the bytes, then characters 11 and 12.
            if (abyReplaceCommand == null || abyReplaceCommand.Length == 0)
            {
                return AppendActualStringData(strData, iOffset, iEnd);
            }

            if (iOffset != -1)
            {
                try
                {
                    //Textを指定
                    if (m_bKanjiMode)
                    {
                        //右寄せの領域を1バイトのスペースで代用すると、2バイトのスペースに強制してしまうので1バイトのスペースになるよう対策
                        if (m_objCurrentPrinterSetting.GetStation() == PrinterConst.PTR_S_SLIP && m_iDensity == PrinterConst.MIVOLIX_PTR_DENSITY_NORMAL)
                        {
                            // The slip normal-density case writes '?' characters for the whole
                            // run, special character included, and the replacement bytes are not
                            // written.
                            string strDummySpace = strData.Substring(iOffset, iEnd - iOffset);
                            int iLength = strDummySpace.Length;
                            strDummySpace = "";
                            for (int iLoop = 0; iLoop < iLength; iLoop++)
                            {
                                strDummySpace += "?";
                            }
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(strDummySpace, m_iKanjiSet);
                            m_objESCStrikeThrough.AddStrikeThroughData(strDummySpace, m_bKanjiMode);
                        }
                        else
                        {
                            m_objBufferData.Append(abyReplaceCommand);
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', m_bKanjiMode);

                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_iKanjiSet);
                            m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_bKanjiMode);
                        }
                    }
                    else
                    {
                        m_objBufferData.Append(abyReplaceCommand);
                        m_objESCStrikeThrough.AddStrikeThroughData(' ', m_bKanjiMode);

                        ((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)));
                        m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_bKanjiMode);
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        /// <summary>
        /// バーコード印字コマンドを作成します。
        /// </summary>
        /// <param name="iNumber">バーコード識別子に対応する 数値コード</param>
        /// <param name="strAttribute">バーコード印字データ</param>
        /// <param name="bThrowException">Trueの場合、例外をスローする。Falseの場合、例外をスローしない。</param>
        /// <returns>バーコード印字コマンド</returns>
        /// <exception cref="PrinterCommandException">バーコードの印字が無効か文字列パターン解析が失敗した場合にスローされます。</exception>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            //位置と画像の印刷方向の算出
            int iStationIndex = m_objCurrentPrinterSetting.GetStation();
            if (iStationIndex == PrinterConst.PTR_S_SLIP)
            {
                iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            // A barcode is only built when the station supports both barcodes and barcodes in page
            // mode; otherwise, and for an unknown print direction or the magnetics station, an
            // empty array comes back without error even when bThrowException is true.
            bool bCheckResult = m_objPrinterCommonProperties.GetCapStnBarCode(iStationIndex) & m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStationIndex);
            if (!bCheckResult)
            {
                return new byte[0];
            }

            // The two direction groups only pass through; any other direction value returns empty.
            int iPrintDirection = GetPrintDirection();
            if ((iPrintDirection == PrinterConst.PTR_DP_LEFT_TO_RIGHT) ||
                (iPrintDirection == PrinterConst.PTR_DP_OPPOSITE_RIGHT_TO_LEFT))
            {
            }
            else if ((iPrintDirection == PrinterConst.PTR_DP_BOTTOM_TO_TOP) ||
                     (iPrintDirection == PrinterConst.PTR_DP_OPPOSITE_TOP_TO_BOTTOM))
            {
            }
            else
            {
                return new byte[0];
            }

            if (iStationIndex == PrinterConst.MIVOLIX_PTR_PS_MAGNETICS)
            {
                return new byte[0];
            }

            ByteArray barcodeCommand = new UnicodeByteArray();
            int flexibleFontCodePage = -1;

            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                flexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());

                if (flexibleFontCodePage != -1)
                {
                    barcodeCommand.SetCodePage(flexibleFontCodePage);
                }
                else
                {
                    barcodeCommand.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                barcodeCommand.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }

            if (m_iWidthCharCursor != 0)
            {
                barcodeCommand.Append("\n");
            }

            // The attribute string must start with 's' and end with 'e'; the markers s, h, w, a, t
            // and d split it, and each ParseBarCodeAttribute call reads the value between one
            // marker and the next while advancing the shared position in
            // iBarcodeDataStartPosition[0].
            string strSymbologyAttribute = "s";
            string strHeightAttribute = "h";
            string strWidthAttribute = "w";
            string strAlignmentAttribute = "a";
            string strTextPositionAttribute = "t";
            string strTextAttribute = "d";
            string strEndOfAttribute = "e";

            int[] iBarcodeDataStartPosition = new int[1] { 0 };// 参照渡し

            // 属性文字列のパターンチェック
            if (!(strAttribute.StartsWith(strSymbologyAttribute) && strAttribute.EndsWith(strEndOfAttribute)))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, "Embedded attribute is invalid. It does not match the attribute specification.");
                }

                return new byte[0];
            }

            int iSymbologyType = ParseBarCodeAttribute(strAttribute, strSymbologyAttribute, strHeightAttribute, ref iBarcodeDataStartPosition[0]);
            int iBarcodeHeight = ParseBarCodeAttribute(strAttribute, strHeightAttribute, strWidthAttribute, ref iBarcodeDataStartPosition[0]);
            int iBarcodeWidth = ParseBarCodeAttribute(strAttribute, strWidthAttribute, strAlignmentAttribute, ref iBarcodeDataStartPosition[0]);
            int iAlignment = ParseBarCodeAttribute(strAttribute, strAlignmentAttribute, strTextPositionAttribute, ref iBarcodeDataStartPosition[0]);
            int iTextPosition = ParseBarCodeAttribute(strAttribute, strTextPositionAttribute, strTextAttribute, ref iBarcodeDataStartPosition[0]);
            int iBarcodeDataStart = iBarcodeDataStartPosition[0];
            int iBarcodeDataEnd = strAttribute.Length - 1;

            // パラメータチェック１
            if ((iSymbologyType < 0) ||
                (iBarcodeHeight <= 0) ||
                (iBarcodeWidth <= 0) ||
                (iBarcodeDataStart < 0) ||
                (iBarcodeDataEnd < 0) ||
                (iBarcodeDataStart > iBarcodeDataEnd))
            {
                // A negative symbology, a height or width of 0 or less, or a data start outside
                // the string is rejected, with an exception only when bThrowException is true.
                if (bThrowException)
                {
                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, "Barcode print is not supported.");
                }

                return new byte[0];
            }

            // The data is the text strictly between the parsed position and the trailing 'e'.
            // Example: position 20 in a 26-character attribute gives Substring(21, 4), characters
            // 21 to 24.
            string strData = strAttribute.Substring(iBarcodeDataStart + 1, iBarcodeDataEnd - (iBarcodeDataStart + 1));

            int rotation = m_objCurrentPrinterSetting.GetRotationMode();

            BaseBarCodeCommandCreator objBaseBarCodeCommandCreator = null;
            BarCodeCommandStruct objBarCodeCommandStruct = null;

            try
            {
                // The service creates the command creator for the symbology; it is then given the
                // station's dots per inch, line width and maximum page height before the data is
                // converted and encoded.
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbologyType);

                objBaseBarCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(
                    iStationIndex, iBarcodeHeight, iBarcodeWidth, 
                    iAlignment, iTextPosition, 
                    rotation);

                PrinterCommonProperties objPrinterCommonProperties = m_objPrinterCommonProperties;
                objBaseBarCodeCommandCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStationIndex));
                objBaseBarCodeCommandCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStationIndex));
                objBaseBarCodeCommandCreator.SetPrintAreaX(objPrinterCommonProperties.GetStnLineWidth(iStationIndex));
                objBaseBarCodeCommandCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStationIndex));

                // Human-readable text gets a width of the default character width times the data
                // length and the station line height; with no text both sizes are 0.
                if (iTextPosition != PrinterBarcodeTextTypeConst.PTR_BC_TEXT_NONE)
                {
                    objBaseBarCodeCommandCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex) * strData.Length);
                    objBaseBarCodeCommandCreator.SetHRIFontSizeY(objPrinterCommonProperties.GetStnLineHeight(iStationIndex));
                }
                else
                {
                    objBaseBarCodeCommandCreator.SetHRIFontSizeX(0);
                    objBaseBarCodeCommandCreator.SetHRIFontSizeY(0);
                }

                byte[] abyBarCodeData = m_objCommonPrinterService.ConvertBarCodeData(strData, iSymbologyType);

                objBarCodeCommandStruct = objBaseBarCodeCommandCreator.CreateBarCodeCommand(iSymbologyType, abyBarCodeData, false);
                // The barcode reaches the page through AppendBarcodeData with the current setting
                // and properties; each path of this method returns an empty array.
                AppendBarcodeData(objBarCodeCommandStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
            }
            catch (IllegalParameterException)
            {
                // Parameter and barcode errors become PrinterCommandException only when
                // bThrowException is true; PrinterCommandException always propagates, and any
                // other exception is ignored.
                if (bThrowException)
                {
                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, "Embedded attribute is invalid. It does not match the attribute specification.");
                }

                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(PrinterConst.PTR_E_FAILURE, "Embedded attribute is invalid. It does not match the attribute specification.");
                }

                return new byte[0];
            }
            catch (PrinterCommandException ex)
            {
                throw ex;
            }
            catch (System.Exception)
            {
            }

            return new byte[0];
        }

        /// <summary>
        /// 現在の印字データの情報を保持します。
        /// </summary>
        protected override void SavePageModeData()
        {
            // ArrayList.Clone makes a shallow copy: the saved list holds the same entry objects,
            // so a rollback restores entries exactly only if they are not changed in place
            // afterwards.
            m_listCopyPageModeData.Clear();
            m_listCopyPageModeData = null;
            m_listCopyPageModeData = (ArrayList)m_listPageModeData.Clone();

            m_objCopyBufferData = null;
            // The buffer is copied by its bytes into a new UnicodeByteArray that gets the current
            // device-info name; strike-through data and cursor fields are saved alongside for
            // UndoPageModeData.
            m_objCopyBufferData = new UnicodeByteArray(m_objBufferData.GetBytes());
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex = m_objCurrentPrinterSetting.GetStation();

                if (iStationIndex == PrinterConst.PTR_S_SLIP)
                {
                    iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());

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
            ((UnicodeByteArray)m_objCopyBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            m_objESCStrikeThrough.SaveStrikeThroughData();
            m_iCopyFeedValue = m_iFeedValue;
            m_iCopyPageModeHeight = m_iPageModeHeight;
            m_iCopyPageModeWidth = m_iPageModeWidth;
            m_iCopyPrintDirection = m_iDirection;
            m_iCopyWidthCursor = m_iWidthCursor;
            m_iCopyCursorPosition = m_iWidthCharCursor;
            m_iCopyHeightCursor = m_iHeightCursor;
            m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;
            m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;
            m_iCopyUnderLineDots = m_iUnderLineDots;
        }

        /// <summary>
        /// 保持している印字データ情報を破棄します。
        /// </summary>
        protected override void FlushSavedPageModeData()
        {
            // Empties each snapshot field: a new list, an empty copy buffer with code page -1 and
            // an empty device-info name, and zeroed cursor copies; it runs after every
            // AppendPrintData and after each rollback.
            m_listCopyPageModeData.Clear();
            m_listCopyPageModeData = null;
            m_listCopyPageModeData = new ArrayList();

            m_objCopyBufferData = null;
            m_objCopyBufferData = new UnicodeByteArray(0);
            m_objCopyBufferData.SetCodePage(-1);
            ((UnicodeByteArray)m_objCopyBufferData).SetDeviceInfoName("");

            m_objESCStrikeThrough.FlushSavedStrikeThroughData();
            m_iCopyFeedValue = 0;
            m_iCopyPageModeHeight = 0;
            m_iCopyPageModeWidth = 0;
            m_iCopyWidthCursor = 0;
            m_iCopyCursorPosition = 0;
            m_iCopyHeightCursor = 0;
            m_iCopyAboveBaseLineDots = 0;
            m_iCopyMaxCharHeightDots = 0;
            m_iCopyUnderLineDots = 0;
        }

        /// <summary>
        /// 指定した文字が2バイト文字かどうか判定します。
        /// </summary>
        /// <param name="cCharacter">印字対象</param>
        /// <param name="iKanjiSet">現在の漢字セット対象</param>
        /// <param name="iCurrentCharset">現在の言語セット対象</param>
        /// <returns>2バイト文字なら true を、そうでないなら false を返します。</returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            // Unless the current character set is 997, a character can only be double-byte when
            // the kanji set is the current character set; e.g. kanji set 932 with current set 1252
            // returns false without encoding anything.
            if (iCurrentCharset != ControlPCCommand.CODEPAGE_997)
            {
                if (iKanjiSet != iCurrentCharset)
                {
                    return false;
                }
            }

            bool bCheckResult = false;
            System.Text.Encoding objEncoding = null;
            System.Text.Encoder objEncoder = null;
            int iLength = 0;

            // For 932 and 950, double-byte means the character encodes to two bytes in that code
            // page; 'A' under 932 gives one byte, so the result is false. Encoder failures leave
            // false, and any other kanji set, 0 included, is never double-byte.
            switch (iKanjiSet)
            {
                case ControlPCCommand.CODEPAGE_932:
                    try
                    {
                        char[] ch = new char[1];
                        ch[0] = cCharacter;

                        objEncoding = System.Text.Encoding.GetEncoding(iKanjiSet);
                        objEncoder = objEncoding.GetEncoder();
                        iLength = objEncoder.GetByteCount(ch, 0, ch.Length, false);

                        if (iLength == 2)
                        {
                            bCheckResult = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case ControlPCCommand.CODEPAGE_950:
                    try
                    {
                        char[] ch = new char[1];
                        ch[0] = cCharacter;

                        objEncoding = System.Text.Encoding.GetEncoding(iKanjiSet);
                        objEncoder = objEncoding.GetEncoder();
                        iLength = objEncoder.GetByteCount(ch, 0, ch.Length, false);

                        if (iLength == 2)
                        {
                            bCheckResult = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case ControlPCCommand.CODEPAGE_936:
                    try
                    {
                        char[] ch = new char[1];
                        ch[0] = cCharacter;

                        // For 936 the device's two-byte setting picks GB2312 (20936) or GB18030
                        // (54936); GB18030 output may be 4 bytes, so 2-byte results go to
                        // Check2ByteChar, 4-byte results to Check4ByteChar, and other lengths
                        // count as single-byte.
                        int iCodePage = 54936; // CodePage GB18030
                        if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == PrinterConst.MIVOLIX_TWO_BYTE_GB2312)
                        {
                            iCodePage = 20936; // CodePage GB2312, SC
                        }

                        objEncoding = System.Text.Encoding.GetEncoding(iCodePage);
                        objEncoder = objEncoding.GetEncoder();
                        iLength = objEncoder.GetByteCount(ch, 0, ch.Length, false);

                        byte[] abyText = new byte[iLength];
                        objEncoder.GetBytes(ch, 0, ch.Length, abyText, 0, false);

                        if (iLength == 2)
                        {
                            bCheckResult = Check2ByteChar(ch[0], abyText);
                        }
                        else if (iLength == 4)
                        {
                            bCheckResult = Check4ByteChar(ch[0], abyText);
                        }
                        else
                        {
                            bCheckResult = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                default:
                    break;
            }

            return bCheckResult;
        }

        /// <summary>
        /// 文字属性を初期化します。
        /// </summary>
        protected override void ResetCharacterAttributes()
        {
            //PG間でデータが影響しないようにフラグをクリアしている
            //プリンタ設定から漢字ではないことがわかっているので、クリア

            do
            {
                // The body runs once; it returns bold, underline, italic, colour, reverse video,
                // size multipliers and alignment to defaults and ends kanji mode, at the start and
                // end of each AppendPrintData and on its failure path.
                m_bBold = false;
                m_iUnderLineThickness = 0;
                m_bItalic = false;
                m_iColor = PrinterConst.MIVOLIX_PTR_COLOR_BLACK;
                m_bReverseVideo = false;
                m_aiFontSize[0] = 1;
                m_aiFontSize[1] = 1;
                m_iAlignment = PrinterConst.PTR_A_LEFT;
                m_bKanjiMode = false;
            } while (false);
        }

        /// <summary>
        /// プリンタ用の印字データを取得します。
        /// </summary>
        /// <returns>プリンタ用印字データを返します。</returns>
        public override byte[] GetPageModeData()
        {
            // Builds the data for the whole page: a print-area command from the page-mode X, Y,
            // width and height, a bold command when m_bEmphasis is set, then each ByteArray entry
            // of the list in order; entries of other types are skipped.
            ByteArray printData = new ByteArray();
            int stationIndex = m_iStationIndex;

            //印字エリアを設定
            System.Drawing.Rectangle rectangle;
            rectangle = new System.Drawing.Rectangle(
                m_iPageModePrintAreaX,
                m_iPageModePrintAreaY,
                m_iPageModePrintAreaWidth,
                m_iPageModePrintAreaHeight);

            printData.Append(m_objCommandCreator.GetCommandPageModePrintArea(rectangle));

            if (m_bEmphasis)
            {
                int iNowFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                printData.Append(m_objCommandCreator.GetCommandBold(iNowFontIndex, true, 0, 0, 0, stationIndex));
            }

            //次にSAVEで保持しておいたコマンドを入れる
            if (m_listPageModeData.Count != 0)
            {
                for (int iLoop = 0; iLoop < m_listPageModeData.Count; iLoop++)
                {
                    //ByteArrayまたはClassの取り出し
                    object objData = m_listPageModeData[iLoop];
                    if (objData is ByteArray)
                    {
                        printData.Append(((ByteArray)objData).GetBytes());

                        //書くコマンドの出力の際に、現在の設定をキープしておく
                        if (objData is UnicodeByteArray)
                        {
                            // Each Unicode entry overwrites the printer setting's table,
                            // international set and kanji mode, so after the loop the setting
                            // reflects the last such entry.
                            m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)objData).GetCharacterTable());
                            m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)objData).GetInternationalCharset());
                            m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)objData).GetKanjiMode());
                        }
                    }
                }
            }

            // When nothing visible was counted, a space byte is appended between commands setting
            // the page-mode direction right and then down, provided a font matching the default
            // character size exists; without one nothing is added.
            if (m_objPrintStruct == null || (m_objPrintStruct != null && m_objPrintStruct.GetCharPrintedCount() == 0))
            {
                //文字列認識をさせるために、印字する文字を入れないと、
                //見えない文字が途中で引っかかるので

                int i = 0;
                int halfWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(stationIndex);
                int halfHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(stationIndex);
                CharacterInformationStruct struHalfFontInfo = null;
                bool findHalf = false;

                do
                {
                    struHalfFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(i, stationIndex);

                    if (struHalfFontInfo != null &&
                        struHalfFontInfo.GetWidth() == halfWidth &&
                        struHalfFontInfo.GetHeight() == halfHeight)
                    {
                        findHalf = true;
                        break;
                    }
                    i++;
                }
                while (struHalfFontInfo != null);

                if (findHalf)
                {
                    ByteArray bufferData = new ByteArray();
                    bufferData.Append(m_objCommandCreator.GetCommandPageModePrintDirection(PrinterConst.MIVOLIX_PTR_POINT_PAGE_MODE_RIGHT));
                    bufferData.Append((byte)' ');
                    bufferData.Append(m_objCommandCreator.GetCommandPageModePrintDirection(PrinterConst.MIVOLIX_PTR_POINT_PAGE_MODE_DOWN));
                    printData.Append(bufferData.GetBytes());
                }
            }

            return printData.GetBytes();
        }

        /// <summary>
        /// 指定した1バイトが2バイト文字かどうか判定します。
        /// </summary>
        /// <param name="cText">印字対象</param>
        /// <param name="abyText">文字データ</param>
        /// <returns>2バイト文字なら true を、そうでないなら false を返します。</returns>
        protected virtual bool Check2ByteChar(char cText, byte[] abyText)
        {
            // Sends a 2-byte result to the GB2312 or GB18030 rules according to the device's
            // two-byte setting.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == PrinterConst.MIVOLIX_TWO_BYTE_GB2312)
            {
                return Check2ByteCharGB2312(cText, abyText);
            }
            return Check2ByteCharForGB18030(cText, abyText);
        }

        /// <summary>
        /// 指定した文字が4バイト文字かどうか判定します。
        /// </summary>
        /// <param name="cText">印字対象</param>
        /// <param name="abyText">文字データ</param>
        /// <returns>4バイト文字なら true を、それ以外なら false を返します。</returns>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            // Under GB2312 no 4-byte sequence counts; otherwise the GB18030 4-byte ranges decide.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == PrinterConst.MIVOLIX_TWO_BYTE_GB2312)
            {
                return false;
            }
            return Check4ByteCharForGB18030(cText, abyText);
        }

        /// <summary>
        /// GB2312の2バイト文字かどうか判定します。
        /// </summary>
        /// <param name="cText">印字対象</param>
        /// <param name="abyText">文字データ</param>
        /// <returns>GB2312 の２バイト文字なら True を、それ以外なら false を返します。</returns>
        protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
        {
            // The pair is accepted unless a rule below rejects it: lead bytes under 0xA1 or from
            // 0xF8, trail bytes up to 0xA0 or equal to 0xFF, listed trail ranges for lead bytes
            // 0xA2 and 0xA4 to 0xA9, and lead bytes 0xAA to 0xAF. Example: A1 A1 passes every rule
            // and returns true.
            if (abyText[0] < 0xa1)
            {
                return false;
            }

            if (abyText[0] >= 0xf8)
            {
                return false;
            }

            if (abyText[1] < 0xa0)
            {
                return false;
            }

            if (abyText[1] == 0xa0 || abyText[1] == 0xff)
            {
                return false;
            }

            if (abyText[0] == 0xa2)
            {
                if (abyText[1] >= 0xa0 && abyText[1] <= 0xb0)
                {
                    return false;
                }

                if (abyText[1] == 0xe3 && abyText[1] == 0xe4)
                {
                    return false;
                }

                if (abyText[1] == 0xef && abyText[1] == 0xf0)
                {
                    return false;
                }

                if (abyText[1] >= 0xfd)
                {
                    return false;
                }
            }

            // For lead bytes 0xA4 and 0xA5 only trail bytes from 0xF4 and from 0xF7 respectively
            // are rejected.
            if (abyText[0] == 0xa4 && abyText[1] >= 0xf4)
            {
                return false;
            }

            if (abyText[0] == 0xa5 && abyText[1] >= 0xf7)
            {
                return false;
            }

            if (abyText[0] == 0xa6)
            {
                if (abyText[1] >= 0xb9 && abyText[1] <= 0xc0)
                {
                    return false;
                }

                if (abyText[1] >= 0xd9)
                {
                    return false;
                }
            }

            if (abyText[0] == 0xa7)
            {
                if (abyText[1] >= 0xc2 && abyText[1] <= 0xd0)
                {
                    return false;
                }

                if (abyText[1] >= 0xf2)
                {
                    return false;
                }
            }

            if (abyText[0] == 0xa8)
            {
                if (abyText[1] >= 0xbb && abyText[1] <= 0xc4)
                {
                    return false;
                }

                if (abyText[1] >= 0xea)
                {
                    return false;
                }
            }

            if (abyText[0] == 0xa9)
            {
                if (abyText[1] <= 0xa3)
                {
                    return false;
                }

                if (abyText[1] >= 0xf0)
                {
                    return false;
                }
            }

            if (abyText[0] >= 0xaa && abyText[0] <= 0xaf)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// GB18030の2バイト文字かどうか判定します。
        /// </summary>
        /// <param name="cText">印字対象</param>
        /// <param name="abyText">文字データ</param>
        /// <returns>GB18030 の２バイト文字なら True を、それ以外なら false を返します。</returns>
        protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
        {
            //GB2312文字コードへの変換エラー
            if (cText >= 0xE766 && cText <= 0xE76B)
            {
                // Characters in five ranges of the Unicode private use area, between U+E766 and
                // U+E814 with gaps, are rejected before the bytes are looked at.
                return false;
            }
            if (cText >= 0xE76D && cText <= 0xE78C)
            {
                return false;
            }
            if (cText >= 0xE797 && cText <= 0xE7C6)
            {
                return false;
            }
            if (cText >= 0xE7C9 && cText <= 0xE7E6)
            {
                return false;
            }
            if (cText >= 0xE7F4 && cText <= 0xE814)
            {
                return false;
            }

            // The byte checks reject lead 0xAA–0xAF and 0xF8–0xFD with trail 0xA1–0xFE, and lead
            // 0xA1–0xA7 with trail 0x40–0x7E; every other pair counts as double-byte. Example: B0
            // A1 falls outside all three and returns true.
            int[] iText = new int[2];
            iText[0] = (byte)(abyText[0] & 0xff);
            iText[1] = (byte)(abyText[1] & 0xff);
            //製造不可
            if (iText[0] >= 0xaa && iText[0] <= 0xaf &&
                iText[1] >= 0xa1 && iText[1] <= 0xfe)
            {
                return false;
            }
            //未使用領域
            if (iText[0] >= 0xf8 && iText[0] <= 0xfd &&
                iText[1] >= 0xa1 && iText[1] <= 0xfe)
            {
                return false;
            }
            //文字に変換できない
            if (iText[0] >= 0xa1 && iText[0] <= 0xa7 &&
                iText[1] >= 0x40 && iText[1] <= 0x7e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// GB18030の4バイト文字かどうか判定します。
        /// </summary>
        /// <param name="cText">印字対象</param>
        /// <param name="abyText">文字データ</param>
        /// <returns>GB18030 の４バイト文字なら True を、それ以外なら false を返します。</returns>
        protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
        {
            // Accepts only 81 39 EE 39, 81 39 EF 30 through 81 39 FE 39, and the FE 30 and FE 39
            // blocks with a third byte of 0x81–0xFE and a fourth of 0x30–0x39; e.g. FE 30 81 35
            // returns true and 81 30 81 30 returns false.
            int[] iText = new int[4];
            iText[0] = (byte)(abyText[0] & 0xff);
            iText[1] = (byte)(abyText[1] & 0xff);
            iText[2] = (byte)(abyText[2] & 0xff);
            iText[3] = (byte)(abyText[3] & 0xff);

            if (iText[0] == 0x81 && iText[1] == 0x39 && iText[2] == 0xee && iText[3] == 0x39)
            {
                return true;
            }
            else if (iText[0] == 0x81 && iText[1] == 0x39 && iText[2] >= 0xef && iText[2] <= 0xfe &&
                     iText[3] >= 0x30 && iText[3] <= 0x39)
            {
                //0x 81 39 ef 30　～　0x 81 39 fe 39
                return true;
            }
            else if (iText[0] == 0xfe && iText[1] == 0x30 && iText[2] >= 0x81 && iText[2] <= 0xfe &&
                     iText[3] >= 0x30 && iText[3] <= 0x39)
            {
                //0x fe 30 81 30　～　0x fe 30 fe 39
                return true;
            }
            else if (iText[0] == 0xfe && iText[1] == 0x39 && iText[2] >= 0x81 && iText[2] <= 0xfe &&
                     iText[3] >= 0x30 && iText[3] <= 0x39)
            {
                //0x fe 39 81 30　～　0x fe 39 fe 39
                return true;
            }
            return false;
        }

        #endregion
    }
}
