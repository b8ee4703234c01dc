/*
 * Builds page-mode print data from a text string and keeps it as a list of finished line buffers
 * in m_listPageModeData, with text written through Append_Unicode_UTF8. AppendPrintData walks the
 * string one character at a time. It measures each printable character against the page area and
 * writes runs of plain text through AppendActualStringData. CRLF closes each line by wrapping the
 * working buffer in position and feed commands and starting a new buffer. SavePageModeData
 * snapshots the list, buffer and cursors before an append, UndoPageModeData puts them back, and
 * FlushSavedPageModeData drops the snapshot. GetPageModeData later joins the queued lines behind a
 * print-area command, and the GB2312/GB18030 helpers classify multi-byte codes.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using System;
using System.Text;
using System.Drawing;
using jp.co.mivolix.uposcommon;
using System.Collections;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// 内部文字コード＝UTF-8 の印刷データにするためのコマンドを生成するクラスです。
    /// </summary>
    public class UnicodePageModeArea_UTF8 : CommonPageModeArea
    {
        /// <summary>
        /// ページモード印刷データの印刷に使用された漢字書体
        /// 0＝JIS第1、1＝JIS第2
        /// </summary>
        private int  m_iKanjiSet;
        /// <summary>
        /// 現在の漢字書体が漢字書体かを判断する状態です。
        /// </summary>
        private bool m_bKanjiMode;
        /// <summary>
        /// 特殊文字情報
        /// </summary>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl;

        /// <summary>
        /// デバイス情報ファイル名
        /// </summary>
        private string m_strDeviceInfoFileName = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnicodePageModeArea_UTF8()
        {
            // Both the working buffer and its backup are UnicodeByteArray instances, because much
            // of this class casts m_objBufferData to UnicodeByteArray to reach its
            // Unicode-specific methods.
            m_objBufferData     = new UnicodeByteArray();
            m_objCopyBufferData = new UnicodeByteArray();
        }

        /// <summary>
        /// デバイス情報ファイル名を設定します。
        /// </summary>
        /// <param name="strDeviceInfoFileName">デバイス情報ファイル名</param>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName)
        {
            // The name is handed to the line buffers that later methods create through
            // SetDeviceInfoName, so it only affects buffers created after this call.
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// 特殊文字情報を設定します。
        /// </summary>
        /// <param name="objUnicodeCharacterControl">特殊文字情報</param>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
        {
            // While this stays null, AppendPrintData never takes its special-character branch, and
            // every character goes through the ordinary paths.
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }
        
        /// <summary>
        /// 指定されたコードが全角かどうかを判定します。
        /// </summary>
        /// <param name="cData">判定する文字コード</param>
        /// <returns>
        /// true＝全角、false＝半角
        /// </returns>
        protected virtual bool IsFullWidthChar(char cData)
        {
            // Printable ASCII from 0x20 to 0x7F is half-width outright. Any other code is judged
            // by comparing its uconv_index_tm entry with the entry of the code just below it: a
            // rise means half-width, an equal or smaller value means full-width. For example,
            // values 500 at code-1 and 501 at code give false, while 501 at both gives true.
            // Inside this class the method is reached only for characters above 31, so iCharCode -
            // 1 is never negative there.
            bool bRet = false;
            long iCharCode = (cData & 0xFFFF);
            if ((iCharCode >= 0x0020) &&
                (iCharCode <= 0x007F))
            {
                // 0x0020 - 0x7F 半角
                bRet = false;
            }
            else
            {
                int iIndex = PrinterCommandConst.uconv_index_tm[iCharCode - 1];
                if (PrinterCommandConst.uconv_index_tm[iCharCode] > iIndex)
                {
                    bRet = false;
                }
                else
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// 印刷データを追加します。
        /// </summary>
        /// <param name="strData">
        /// 追加する印刷データ
        /// </param>
        /// <param name="objPrinterSetting">
        /// 現在の印刷設定
        /// </param>
        /// <param name="objPrinterCommonProperties">
        /// プリンタプロパティ
        /// </param>
        /// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
        /// 引数 strData が null です。
        /// 引数 objPrinterSetting が null です。
        /// 引数 objPrinterCommonProperties が null です。
        /// </exception>
        public override void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
        {
            // m_iKanjiSet is set to 0 at the start of every call, before the argument checks, so
            // the tests on it later in this call all see 0.
            m_iKanjiSet = 0;    //JIS第1の漢字を印刷する

            // Each null argument throws code 1004 naming that parameter. After that, an empty
            // string returns before any cursor, buffer or backup is touched.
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

            if (strData.Equals(""))
            {
                return;
            }

            SetPrintSetting(objPrinterSetting);
            // A station value of 1 is replaced by the slip selection, and the resulting index is
            // used for the capability, font and command lookups below.
            int iStationIndex = m_objCurrentPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
            }
            InitializePositionSetting();
            InitializeLineSetting();

            m_objPrinterCommonProperties = objPrinterCommonProperties;
            // The running baseline starts at the device's baseline dots for the station and is
            // later shifted by the vertical position. With 24 baseline dots and a vertical
            // position of 100, the first line's baseline is 124.
            m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStationIndex);
            int iPrintAreaWidth = 0;
            int iPrintAreaHeight = 0;
            // Width and height are taken in the frame of the print direction. Directions 1 and 3
            // use the page area as given, directions 2 and 4 swap width and height, and any other
            // value leaves both at 0.
            if ((m_iDirection == 1) ||
                (m_iDirection == 3))
            {
                iPrintAreaWidth = m_iPageModePrintAreaWidth;
                iPrintAreaHeight = m_iPageModePrintAreaHeight;
            }
            else if ((m_iDirection == 2) ||
                     (m_iDirection == 4))
            {
                iPrintAreaWidth = m_iPageModePrintAreaHeight;
                iPrintAreaHeight = m_iPageModePrintAreaWidth;
            }

            // iWordEnd holds the index of the first character of the pending plain-text run, or -1
            // when nothing is pending. Each AppendActualStringData call writes the run up to the
            // index it is given and returns -1, which resets this marker.
            int iWordEnd = -1;

            // This spacing value is read once for the height checks, while the CRLF calls below
            // read the setting's line spacing again each time.
            int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();

            int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
            // The station's entry for the current font gives two sets of metrics: width, height
            // and unit for single-byte characters, and the kanji width, height and unit for
            // full-width ones.
            CharacterInformationStruct objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStationIndex);
            int iWidth = objFontInfo.GetWidth();
            int iHeight = objFontInfo.GetHeight();
            int iUnit = objFontInfo.GetUnit();
            int iKanjiFontWidth = objFontInfo.GetKanjiWidth();
            int iKanjiFontHeight = objFontInfo.GetKanjiHeight();
            int iKanjiFontUnit = objFontInfo.GetKanjiUnit();

            // Alignment -1, the value ResetCharacterAttributes sets, starts the text at the stored
            // horizontal position; any other alignment keeps the width cursor where it was.
            if (m_iAlignment == -1)
            {
                m_iWidthCursor = m_iHorizontalPosition;
            }

            m_iHeightCursor = m_iVerticalPosition;
            m_iCurrentBaseLine += m_iVerticalPosition;

            // Density 1 doubles the horizontal measures so that the width cursor, the area width
            // and the character widths stay on one scale. A font width is doubled only when its
            // unit value is 0, so a 12-dot font with unit 0 counts as 24 dots, while a font with
            // another unit keeps its width.
            if (m_iDensity == 1)
            {
                iPrintAreaWidth *= 2;
                m_iWidthCursor *= 2;

                if (iUnit == 0)
                {
                    iWidth *= 2;
                }
                if (iKanjiFontUnit == 0)
                {
                    iKanjiFontWidth *= 2;
                }
            }
                
            // m_bFirstLine makes the first CRLF emit the direction and absolute vertical position.
            // The two local counters are stored in m_objPrintStruct once the data is queued.
            m_bFirstLine = true;
            m_iCurrentFontWidth = 0;
            m_iCurrentFontHeight = 0;
            m_iCurrentFontUnit = 0;

            int iPrintedCharCounts = 0;
            int iPrintedLineFeedCounts = 0;

            try
            {
                // The snapshot is taken before any buffer changes so that UndoPageModeData can
                // return to this point. The finally block discards it when the method ends,
                // whatever the outcome.
                SavePageModeData();
                //拡張フォントの場合
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iCodePage;
                    iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());
                    if (iCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                //通常フォントの場合
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }

                ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                //漢字モードを前フォントから引き継ぐ
                ((UnicodeByteArray)m_objBufferData).SetTwoByteCharacter(this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());
                // With m_iKanjiSet at 0 the buffer starts in kanji mode 0; the other branch would
                // carry over the kanji mode stored in the printer setting.
                if (m_iKanjiSet == 0)
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                }
                else
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
                }

                // Attributes are reset before the loop. The loop runs over the string returned by
                // AppendLogo, while the strike-through helper below is initialised with the
                // original strData.
                ResetCharacterAttributes();
                string strAppendLogo = AppendLogo(strData);
                int iLength = strAppendLogo.Length;
                // The strike-through helper is given a copy of everything written to the buffer:
                // text, attribute commands and filler spaces. GetStrikeThroughCommand later builds
                // the struck-through output from that record, so the helper must receive the same
                // content, in the same order, as the buffer.
                m_objESCStrikeThrough.SetStrikeThroughSupported(
                    m_objDeviceCapabilityStruct.GetStrikeThrough(iStationIndex));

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

                // abyControlCommand receives the command for a registered special character. At
                // the top of the next iteration it moves into abyReplaceCommand. The next
                // AppendActualStringData call then writes it in place of the first character of
                // the run, which is that special character.
                byte[] abyReplaceCommand = new byte[0];
                byte[] abyControlCommand = new byte[0];
                for (int iData = 0; iData < iLength; ++iData)
                {
                    char cData = strAppendLogo[iData];
                    int iSurrogateIndex = 0;
                    //サロゲートペア対応
                    if (char.IsSurrogate(cData))
                    {
                        if (iData + 1 >= iLength)
                        {
                            break;
                        }
                        iSurrogateIndex = 1;
                    }
                    
                    //特殊文字
                    if (abyControlCommand.Length != 0)
                    {
                        abyReplaceCommand = new byte[abyControlCommand.Length];
                        System.Array.Copy(
                            abyControlCommand, 0, abyReplaceCommand, 0,
                            abyControlCommand.Length);
                        abyControlCommand = new byte[0];
                    }

                    // A line feed first writes the pending run. A feed is counted only when one
                    // more line spacing still fits in the area. The height cursor grows here only
                    // on an empty line, because a line with characters reserved its height when
                    // its first character was measured. A '\r' directly after the '\n' is
                    // consumed, so "\n\r" breaks the line once.
                    if (cData == '\n')
                    {
                        iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                        abyReplaceCommand = new byte[0];
                        //2002/2/19 物理高さリミット
                        if (this.m_iHeightCursor + iLineSpacing <= iPrintAreaHeight)
                        {
                            if (this.m_iWidthCursor == 0)
                            {
                                this.m_iHeightCursor += iLineSpacing;
                            }
                            ++iPrintedLineFeedCounts;
                        }

                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                        if ((iData < iLength - 1) &&
                            (strAppendLogo[iData + 1] == '\r'))
                        {
                            ++iData;
                        }
                    }
                    else if (cData == '\r')
                    {
                        // A carriage return writes the pending run. It breaks the line only when
                        // the line holds characters and no '\n' follows; a '\r' before '\n' leaves
                        // the break to the '\n' branch, giving one break for "\r\n". A device
                        // whose minimum line spacing is 0 gets CRLF(0). Otherwise a spaced break
                        // happens only if another line spacing fits strictly inside the area, and
                        // nothing happens when it does not fit.
                        iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                        abyReplaceCommand = new byte[0];
                        if ((m_iWidthCursor != 0) && ((iData >= iLength - 1) || (strAppendLogo[iData + 1] != '\n')))
                        {
                            if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStationIndex) == 0)
                            {
                                CRLF(0);
                            }
                            else if (m_iHeightCursor + iLineSpacing < iPrintAreaHeight)
                            {
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                this.m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
                                ++iPrintedLineFeedCounts;
                            }
                        }
                    }
                    else if (cData == '\t')
                    {
                        // Tab stops fall every eight default-width characters. With a default
                        // width of 12 the stops are 96 dots apart. A cursor at 100 gives ((100 +
                        // 96) / 96) * 96 = 192, and a cursor already on 96 also moves on to 192.
                        // With density 1 the default width is doubled first.
                        int iDefaultCharWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex);
                        int iDefaultCharHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationIndex);

                        if (m_iDensity == 1)
                        {
                            iDefaultCharWidth *= 2;
                        }

                        int iTabWidth = iDefaultCharWidth * 8;
                        int iInterval = ((m_iWidthCursor + iTabWidth) / iTabWidth) * iTabWidth;

                        // A stop beyond the area ends the line. The cursor is pinned to the area
                        // width, the run is written and CRLF starts a new line. The tab character
                        // itself is not written.
                        if (iInterval > iPrintAreaWidth)
                        {
                            m_iWidthCursor = iPrintAreaWidth;
                            iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                            abyReplaceCommand = new byte[0];
                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                        }
                        else if (m_iAlignment == -1)
                        {
                            // With alignment -1 the tab character is written into the buffer as it
                            // is, in kanji or Unicode form according to the current mode. The
                            // width cursor is not advanced here.
                            iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                            abyReplaceCommand = new byte[0];

                            if (m_bKanjiMode)
                                ((UnicodeByteArray)m_objBufferData).Append_Kanji(cData.ToString(), m_iKanjiSet);
                            else
                                ((UnicodeByteArray)m_objBufferData).Append_Unicode(cData);
                            m_objESCStrikeThrough.AddStrikeThroughData(cData, m_bKanjiMode);
                        }
                        else
                        {
                            // Any other alignment fills the gap with spaces. objSpaceData collects
                            // the filler separately and is added to the buffer only after the
                            // pending run is written, so the spaces come after the run's text.
                            ByteArray objSpaceData = new UnicodeByteArray();
                            //拡張フォントの場合
                            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                            {
                                int iCodePage;
                                iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());
                                if (iCodePage != -1)
                                {
                                    objSpaceData.SetCodePage(iCodePage);
                                }
                                else
                                {
                                    objSpaceData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                }
                            }
                            //通常フォントの場合
                            else
                            {
                                objSpaceData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                            }

                            // The space count uses integer division: (192 - 100) / 12 = 7 spaces
                            // for the example above.
                            int iNumber = (iInterval - m_iWidthCursor) / iDefaultCharWidth;
                            int iFontIndex2 = 0;
                            CharacterInformationStruct objDefaultCharInfo = default(CharacterInformationStruct);

                            // The spaces are printed in the first font whose size matches the
                            // station's default character size. The scan moves through the font
                            // indexes until GetFontInfo returns null; if no font matches, the call
                            // fails with code -1.
                            do
                            {
                                objDefaultCharInfo = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex2, iStationIndex);

                                if ((objDefaultCharInfo != null) && (m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex) == objDefaultCharInfo.GetWidth()) &&
                                    (iDefaultCharHeight == objDefaultCharInfo.GetHeight()))
                                {
                                    break;
                                }

                                ++iFontIndex2;

                            } while (objDefaultCharInfo != null);

                            if (objDefaultCharInfo == null)
                            {
                                throw new IllegalParameterException(-1, "Default font index was not found.");
                            }

                            //文字コードページを取得
                            int iCodePage2 = m_objCurrentPrinterSetting.GetCharacterSet();
                            // The spaces use the matched font with bold off, no underline and size
                            // 1x1. After them, the original font, bold, underline and size are
                            // selected again. When reverse video is active,
                            // CreateReverseVideoCommand is called with false before the spaces and
                            // with true after them.
                            objSpaceData.Append(m_objCommandCreator.GetCommandFont(
                                                  iFontIndex2, // 標準フォント
                                                  false,       // ボールド
                                                  0,           // 下線
                                                  1,           // 文字幅
                                                  1,            // 文字高さ
                                                  iCodePage2,  // 文字コードページ
                                                  iStationIndex)); // vstation");
                            bool reverse = this.m_bReverseVideo;

                            if (reverse)
                            {
                                objSpaceData.Append(CreateReverseVideoCommand(false, true));
                            }

                            int jj = 0;
                            for (jj = 0; jj < iNumber; ++jj)
                            {
                                objSpaceData.Append(0x20);	// 半角スペース
                            }

                            objSpaceData.Append(m_objCommandCreator.GetCommandFont(
                                                  iFontIndex, // 標準フォント
                                                  m_bBold,     // ボールド
                                                  m_iUnderLineThickness, // 下線
                                                  m_aiFontSize[1],     // 文字幅
                                                  m_aiFontSize[0],      // 文字高さ
                                                  iCodePage2,  // 文字コードページ
                                                  iStationIndex)); // vstation");
                            if (reverse)
                            {
                                objSpaceData.Append(CreateReverseVideoCommand(true, true));
                            }

                            iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                            abyReplaceCommand = new byte[0];

                            m_objBufferData.Append(objSpaceData.GetBytes());
                            // The cursor jumps to the stop itself, not to the width of the spaces:
                            // in the example it becomes 192, although 7 spaces cover only 84 dots.
                            // The filler bytes are also added to the strike-through record.
                            m_iWidthCursor = iInterval;
                            m_objESCStrikeThrough.AddStrikeThroughData(objSpaceData.GetBytes());
                        }
                    }
                    else if (strAppendLogo.Substring(iData).StartsWith("\u001B|") == true)
                    {
                        // An ESC '|' sequence writes the pending run and passes the text after the
                        // two-character prefix to CheckESC. CheckESC returns the command bytes and
                        // puts the consumed length in iByteCount[0]. The next character examined
                        // is iData + iByteCount[0] + 1, because the loop adds its own increment.
                        iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                        abyReplaceCommand = new byte[0];
                        int[] iByteCount = new int[1];
                        m_bESC_LineFeed = false;
                        byte[] abyCommand = CheckESC(strAppendLogo, iData + 2, iByteCount);

                        //ESC ! n 時改行用文字処理
                        if (m_bESC_LineFeed == true)
                        {
                            //取り消し線が設定されていれば前データを取り消し線印刷データに変換する
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable() == true)
                            {
                                m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                                m_objBufferData.Append(GetAttributeCommand());
                            }

                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        }
                        m_objBufferData.Append(abyCommand);
                        if (m_bESC_LineFeed == false)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(abyCommand);
                        }
                        iData = iData + iByteCount[0];

                        // 使用したデータサイズ = 1 の場合は改行用文字処理で
                        // Feed 量に空白を追加するのでサイズチェックを行い調整する
                        if (iByteCount[0] > 1)
                        {
                            // A consumed length above 1 marks the current setting as containing an
                            // escape sequence.
                            m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
                        }
                    }
                    // 特殊文字対応
                    else if ((m_objUnicodeCharacterControl != null) &&
                             (m_objUnicodeCharacterControl.IsRegistered(cData)))
                    {
                        // A character registered with m_objUnicodeCharacterControl is looked up
                        // using the buffer's current international set, table and kanji mode. A
                        // value of 0xFFFF for the set or table becomes 0, and a kanji mode of -1
                        // becomes 2 or 0 depending on m_iKanjiSet. The command that comes back is
                        // held until the pending run is next written, where it stands in for the
                        // character.
                        iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                        abyReplaceCommand = new byte[0];

                        int iISetInfo = ((UnicodeByteArray)m_objBufferData).GetISetInfo();
                        int iTableInfo = ((UnicodeByteArray)m_objBufferData).GetTableInfo();
                        int iKanjiMode = ((UnicodeByteArray)m_objBufferData).GetKanjiMode();
                        if (iISetInfo == 0xFFFF)
                        {
                            iISetInfo = 0;
                        }
                        if (iTableInfo == 0xFFFF)
                        {
                            iTableInfo = 0;
                        }
                        if (iKanjiMode == -1)
                        {
                            if (m_iKanjiSet != 0)
                            {
                                iKanjiMode = 2;
                            }
                            else
                            {
                                iKanjiMode = 0;
                            }
                        }
                        abyControlCommand = m_objUnicodeCharacterControl.GetCommand(cData, iISetInfo, iTableInfo, iKanjiMode);

                        // In this branch, full-width status comes from IsWordChar rather than from
                        // Check2ByteCharUnicode. The measuring steps that follow match those of
                        // the ordinary-character branch.
                        bool bWord = false;
                        if (!m_objUnicodeCharacterControl.IsWordChar(cData))
                        {
                            bWord = false;
                        }
                        else
                        {
                            bWord = true;
                        }

                        //空白かどうか
                        if (cData > 31)
                        {
                            int iCurrentCharMaxCharHeight = 0;
                            int[] iSize = new int[2];
                            iSize[0] = m_aiFontSize[0];
                            iSize[1] = m_aiFontSize[1];
                            int iCurrentCharAboveDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                            int iCurrentCharBelowDots = 0;
                            int iCurrentCharWidth = iWidth;
                            int iCurrentCharHeight = iHeight;
                            m_iCurrentFontWidth = iWidth;
                            m_iCurrentFontHeight = iHeight;
                            m_iCurrentFontUnit = iUnit;

                            if (iCurrentCharHeight > iCurrentCharAboveDots)
                            {
                                iCurrentCharBelowDots = iCurrentCharHeight - iCurrentCharAboveDots;
                            }
                            // On a station with no kanji font, a full-width character is passed
                            // over by continue, so it is neither measured nor counted.
                            if (bWord)
                            {
                                if (!(m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex) > 0))
                                    continue;
                            }

                            // Full-width characters take their above-baseline height, width and
                            // height from the setting's 2-byte values, which overwrite the kanji
                            // font values assigned just before. Only the m_iCurrentFont* fields
                            // keep the font's own kanji metrics. A zero in any of the three passes
                            // the character over.
                            if (bWord)
                            {
                                iCurrentCharAboveDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                                iCurrentCharWidth = iKanjiFontWidth;
                                iCurrentCharHeight = iKanjiFontHeight;
                                iCurrentCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                                iCurrentCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
                                m_iCurrentFontWidth = iKanjiFontWidth;
                                m_iCurrentFontHeight = iKanjiFontHeight;
                                m_iCurrentFontUnit = iKanjiFontUnit;

                                if (iCurrentCharHeight > iCurrentCharAboveDots)
                                {
                                    iCurrentCharBelowDots = iCurrentCharHeight - iCurrentCharAboveDots;
                                }
                                if (iCurrentCharAboveDots == 0 ||
                                    iCurrentCharWidth == 0 ||
                                    iCurrentCharHeight == 0)
                                {
                                    continue;
                                }
                                // Switching between full-width and half-width writes the pending
                                // run first. The run then reaches the strike-through record tagged
                                // with the m_bKanjiMode value that applied to all of its
                                // characters.
                                if (!m_bKanjiMode)
                                {
                                    iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                                    abyReplaceCommand = new byte[0];
                                }

                                m_bKanjiMode = true;
                            }
                            else
                            {
                                if (m_bKanjiMode)
                                {
                                    iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                                    abyReplaceCommand = new byte[0];
                                }

                                m_bKanjiMode = false;
                            }

                            // A character that would pass the right edge breaks the line before
                            // it. The run up to that character is written, CRLF emits the line,
                            // and the character opens the next line. With an area of 576, a cursor
                            // at 560 and a 12-dot character at width scale 2, 560 + 24 = 584 > 576
                            // triggers the break. The explicit cursor reset also covers CRLF's
                            // early return, which leaves the cursor as it was.
                            if (m_iWidthCursor + (iCurrentCharWidth * iSize[0]) > iPrintAreaWidth)
                            {
                                iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                                abyReplaceCommand = new byte[0];
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                m_iWidthCursor = 0;
                            }

                            // The first character of a line sets the split between the parts above
                            // and below the baseline; later characters can only raise it, scaled
                            // by the height multiplier iSize[1]. For example, an above-baseline
                            // height of 18 and a character height of 24 leave 6 below; at
                            // multiplier 2 these become 36 and 12 unless the values already held
                            // are larger.
                            if (m_iWidthCursor == 0)
                            {
                                m_iAboveBaseLineDots = iCurrentCharAboveDots;
                                m_iBelowBaseLineDots = iCurrentCharBelowDots;
                            }

                            iCurrentCharMaxCharHeight = iCurrentCharHeight * iSize[1];
                            m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iCurrentCharAboveDots * iSize[1]);
                            m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, iCurrentCharBelowDots * iSize[1]);
                            m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iCurrentCharMaxCharHeight);

                            // A taller character in the middle of a line enlarges the reserved
                            // height by the difference. With 30 dots already fed and a new maximum
                            // of 48, both the height cursor and m_iFeedValue grow by 18. If that
                            // passes the area height, PrinterCommandException 106/1004 is thrown.
                            if ((m_iWidthCursor != 0) && (m_iMaxCharHeightDots > m_iFeedValue))
                            {
                                int iDots = m_iMaxCharHeightDots - m_iFeedValue;

                                if (m_iHeightCursor + iDots > iPrintAreaHeight)
                                {
                                    throw new PrinterCommandException(
                                        106,
                                        1004,
                                        "The print data is sticking out of the valid print area.");
                                }
                                else
                                {
                                    m_iHeightCursor += iDots;
                                    m_iFeedValue += iDots;
                                }
                            }

                            // At the start of a line the reserved height is the larger of two
                            // values: the character height plus underline dots, or the line
                            // spacing. With an area of 400, spacing 30, a character of 24 and no
                            // underline, a cursor at 360 reserves 30 (reaching 390). At 372 the
                            // spacing no longer fits, so only 24 is reserved (reaching 396). At
                            // 380 even 24 overflows (404), and the exception is thrown.
                            if (m_iWidthCursor == 0)
                            {
                                if (m_iUnderLineThickness > 0)
                                {
                                    // An active underline needs its thickness plus one dot, so a
                                    // thickness of 2 reserves 3 dots.
                                    m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
                                }

                                int iDots = iCurrentCharMaxCharHeight + m_iUnderLineDots;

                                if (iLineSpacing > iDots)
                                {
                                    iDots = iLineSpacing;
                                }

                                if (m_iHeightCursor + (iCurrentCharMaxCharHeight + m_iUnderLineDots) > iPrintAreaHeight)
                                {
                                    throw new PrinterCommandException(
                                        106,
                                        1004,
                                        "The print data is sticking out of the valid print area.");
                                }
                                else if (m_iHeightCursor + iDots > iPrintAreaHeight)
                                {
                                    m_iHeightCursor += (iCurrentCharMaxCharHeight + m_iUnderLineDots);
                                    m_iFeedValue = (iCurrentCharMaxCharHeight + m_iUnderLineDots);
                                }
                                else
                                {
                                    m_iHeightCursor += iDots;
                                    m_iFeedValue = iDots;
                                }
                            }

                            // The width cursor moves by the scaled width and the character counter
                            // by one. Only codes 33 and above, or full-width characters, count as
                            // printed, so a space adds width but no count.
                            m_iWidthCursor += (iCurrentCharWidth * iSize[0]);
                            ++m_iWidthCharCursor;
                            if (cData >= 33)
                            {
                                ++iPrintedCharCounts;
                            }
                            else if (bWord)
                            {
                                ++iPrintedCharCounts;
                            }
                            // A character that starts a new pending run records its own index, and
                            // the run then grows until the next write.
                            if (iWordEnd == -1)
                            {
                                iWordEnd = iData;
                            }
                        }
                    }
                    else if (cData > 31)
                    {
                        // Ordinary printable characters go through the same measuring steps as
                        // registered special characters; only the full-width test and the command
                        // handling differ.
                        int iCurrentCharMaxCharHeight = 0;
                        int[] iSize = new int[2];
                        iSize[0] = m_aiFontSize[0];
                        iSize[1] = m_aiFontSize[1];
                        int iCurrentCharAboveDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                        int iCurrentCharBelowDots = 0;
                        int iCurrentCharWidth = iWidth;
                        int iCurrentCharHeight = iHeight;
                        m_iCurrentFontWidth = iWidth;
                        m_iCurrentFontHeight = iHeight;
                        m_iCurrentFontUnit = iUnit;

                        if (iCurrentCharHeight > iCurrentCharAboveDots)
                        {
                            iCurrentCharBelowDots = iCurrentCharHeight - iCurrentCharAboveDots;
                        }

                        // Full-width status comes from Check2ByteCharUnicode, whose result in this
                        // class depends only on the character.
                        bool bIsKanji = Check2ByteCharUnicode(cData, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet());
                        if (bIsKanji)
                        {
                            if (!(m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex) > 0))
                                continue;
                        }

                        if (bIsKanji)
                        {

                            iCurrentCharAboveDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                            iCurrentCharWidth = iKanjiFontWidth;
                            iCurrentCharHeight = iKanjiFontHeight;
                            // The setting's 2-byte width and height replace the kanji font values
                            // assigned on the two lines above; the font's own kanji metrics
                            // survive only in the m_iCurrentFont* fields.
                            iCurrentCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                            iCurrentCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
                            m_iCurrentFontWidth = iKanjiFontWidth;
                            m_iCurrentFontHeight = iKanjiFontHeight;
                            m_iCurrentFontUnit = iKanjiFontUnit;

                            if (iCurrentCharHeight > iCurrentCharAboveDots)
                            {
                                iCurrentCharBelowDots = iCurrentCharHeight - iCurrentCharAboveDots;
                            }
                            if (iCurrentCharAboveDots == 0 ||
                                iCurrentCharWidth == 0 ||
                                iCurrentCharHeight == 0)
                            {
                                continue;
                            }
                            // A switch from half-width to full-width writes the pending run before
                            // m_bKanjiMode changes, because AppendActualStringData tags the run's
                            // text with the mode that applies at the time of the write.
                            if (!m_bKanjiMode)
                            {
                                iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                                abyReplaceCommand = new byte[0];
                            }

                            m_bKanjiMode = true;
                        }
                        else
                        {
                            if (m_bKanjiMode)
                            {
                                iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                                abyReplaceCommand = new byte[0];
                            }

                            m_bKanjiMode = false;
                        }

                        // Wrapping works one character at a time, not by word: the break falls
                        // right before the character that does not fit.
                        if (m_iWidthCursor + (iCurrentCharWidth * iSize[0]) > iPrintAreaWidth)
                        {
                            iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData, abyReplaceCommand);
                            abyReplaceCommand = new byte[0];
                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                            m_iWidthCursor = 0;
                        }

                        if (m_iWidthCursor == 0)
                        {
                            m_iAboveBaseLineDots = iCurrentCharAboveDots;
                            m_iBelowBaseLineDots = iCurrentCharBelowDots;
                        }

                        iCurrentCharMaxCharHeight = iCurrentCharHeight * iSize[1];
                        m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iCurrentCharAboveDots * iSize[1]);
                        m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, iCurrentCharBelowDots * iSize[1]);
                        m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iCurrentCharMaxCharHeight);

                        // The same mid-line growth rule as in the special-character branch
                        // applies: only the height beyond what has already been fed is added, and
                        // an overflow throws.
                        if ((m_iWidthCursor != 0) && (m_iMaxCharHeightDots > m_iFeedValue))
                        {
                            int iDots = m_iMaxCharHeightDots - m_iFeedValue;

                            if (m_iHeightCursor + iDots > iPrintAreaHeight)
                            {
                                throw new PrinterCommandException(
                                    106,
                                    1004,
                                    "The print data is sticking out of the valid print area.");
                            }
                            else
                            {
                                m_iHeightCursor += iDots;
                                m_iFeedValue += iDots;
                            }
                        }

                        if (m_iWidthCursor == 0)
                        {
                            if (m_iUnderLineThickness > 0)
                            {
                                m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
                            }

                            int iDots = iCurrentCharMaxCharHeight + m_iUnderLineDots;

                            if (iLineSpacing > iDots)
                            {
                                iDots = iLineSpacing;
                            }

                            // Overflowing the area with the bare character height plus underline
                            // throws; overflowing only with the line spacing reserves the smaller
                            // amount instead.
                            if (m_iHeightCursor + (iCurrentCharMaxCharHeight + m_iUnderLineDots) > iPrintAreaHeight)
                            {
                                throw new PrinterCommandException(
                                    106,
                                    1004,
                                    "The print data is sticking out of the valid print area.");
                            }
                            else if (m_iHeightCursor + iDots > iPrintAreaHeight)
                            {
                                m_iHeightCursor += (iCurrentCharMaxCharHeight + m_iUnderLineDots);
                                m_iFeedValue = (iCurrentCharMaxCharHeight + m_iUnderLineDots);
                            }
                            else
                            {
                                m_iHeightCursor += iDots;
                                m_iFeedValue = iDots;
                            }
                        }

                        m_iWidthCursor += (iCurrentCharWidth * iSize[0]);
                        // m_iWidthCharCursor counts the characters measured on the page;
                        // CreateBarCodeCommand checks whether it is zero.
                        ++m_iWidthCharCursor;
                        // For 0x20 IsFullWidthChar returns false, so in this class spaces add
                        // width but never count as printed characters.
                        if (cData >= 33)
                        {
                            ++iPrintedCharCounts;
                        }
                        else if (Check2ByteCharUnicode(cData, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet()))
                        {
                            ++iPrintedCharCounts;
                        }
                        if (iWordEnd == -1)
                        {
                            iWordEnd = iData;
                        }
                    }
                    else
                    {
                        // Control codes below 32 other than '\n', '\r' and '\t' (including an ESC
                        // not followed by '|') end the pending run. They are written straight into
                        // the buffer in the current mode, without moving any cursor.
                        iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iData + iSurrogateIndex, abyReplaceCommand);
                        abyReplaceCommand = new byte[0];
                        if (this.m_bKanjiMode)
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(cData.ToString(), m_iKanjiSet);
                        else
                            ((UnicodeByteArray)m_objBufferData).Append_Unicode(cData);
                        m_objESCStrikeThrough.AddStrikeThroughData(cData, m_bKanjiMode);
                    }

                    //サロゲートペア
                    if (iSurrogateIndex == 1)
                    {
                        // The low surrogate is skipped here. It still belongs to the pending run
                        // started by the high unit, so both units are written together.
                        iData++;
                    }
                }

                // 制御コードが見つかった場合、置換データを印刷データの最後に付与
                if (abyControlCommand.Length != 0)
                {
                    // A special-character command found on the last character never reached the
                    // move at the top of the loop, so it is moved here before the final flush
                    // writes the rest of the run.
                    abyReplaceCommand = new byte[abyControlCommand.Length];
                    System.Array.Copy(
                        abyControlCommand, 0, abyReplaceCommand, 0,
                        abyControlCommand.Length);
                    abyControlCommand = new byte[0];
                }
                
                iWordEnd = AppendActualStringData(strAppendLogo, iWordEnd, iLength, abyReplaceCommand);
                abyReplaceCommand = new byte[0];

                // If the working buffer holds bytes, CRLF closes the last line and the print
                // struct records one printed line. CRLF replaces the working buffer, so the length
                // test below sees only the normal-mode command bytes added next.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                    m_objPrintStruct.SetLinePrintedCount(1);
                }

                byte[] abyNormalCommand = CreateNormalCommand();
                m_objBufferData.Append(abyNormalCommand);
                m_objESCStrikeThrough.AddStrikeThroughData(abyNormalCommand);
                ResetCharacterAttributes();

                // When those bytes exist, pending strike-through output is added, the buffer is
                // queued in m_listPageModeData and replaced by a new one, and the character and
                // feed counts are stored in m_objPrintStruct.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    //取り消し線が設定されていれば前データを取り消し線印刷データに変換する
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable() == true)
                    {
                        m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                    }

                    m_objESCStrikeThrough.Initialize();

                    m_listPageModeData.Add(m_objBufferData);

                    m_objBufferData = new UnicodeByteArray();
                    //拡張フォントの場合
                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int iCodePage;
                        iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());
                        if (iCodePage != -1)
                        {
                            m_objBufferData.SetCodePage(iCodePage);
                        }
                        else
                        {
                            m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    //通常フォントの場合
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }

                    ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                    if (m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                    }

                    m_objPrintStruct.SetCharPrintedCount(iPrintedCharCounts);
                    m_objPrintStruct.SetLineFeedCount(iPrintedLineFeedCounts);
                }

                // The table and international set of the buffer held at this point are written
                // back to the caller's setting object.
                objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
                objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
            }
            catch
            {
                // Any exception from the block above arrives here. The data produced before it is
                // closed much as on success: CRLF, the normal command, the queued buffer and the
                // counters, but without strike-through output. The block ends without rethrowing,
                // so the method returns normally.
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
                    //拡張フォントの場合
                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int iCodePage;
                        iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, objPrinterSetting.GetFontIndex());
                        if (iCodePage != -1)
                        {
                            m_objBufferData.SetCodePage(iCodePage);
                        }
                        else
                        {
                            m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    //通常フォントの場合
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }

                    ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                    if (m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                    }

                    m_objPrintStruct.SetCharPrintedCount(iPrintedCharCounts);
                    m_objPrintStruct.SetLineFeedCount(iPrintedLineFeedCounts);
                }
            }
            finally
            {
                // The backup is discarded whether the append succeeded or not.
                FlushSavedPageModeData();
            }
        }

        /// <summary>
        /// ページモードデータをクリアします。
        /// </summary>
        public override void FlushPageModeData()
        {
            // Discards all page-mode content and puts the cursors back to 0. The new buffer gets a
            // code page only once printer properties are known, because the fallback reads them.
            // The strike-through record and the line list are emptied and the backup is cleared.
            m_iWidthCursor = 0;
            m_iWidthCharCursor = 0;
            m_iHeightCursor = 0;

            m_objBufferData = null;
            m_objBufferData = new UnicodeByteArray();
            if (m_objPrinterCommonProperties != null)
            {
                //拡張フォントの場合
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iStationIndex = m_objCurrentPrinterSetting.GetStation();
                    if (iStationIndex == 1)
                    {
                        iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                    }
                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                    if (iCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                //通常フォントの場合
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }

            m_objESCStrikeThrough.FlushStrikeThroughData();

            m_listPageModeData.Clear();
            m_listPageModeData = new ArrayList();

            // With the print struct null, GetPageModeData treats the page as having no printed
            // characters and adds its trailing space sequence.
            m_objPrintStruct = null;

            FlushSavedPageModeData();
        }

        /// <summary>
        /// 改行処理を行います。
        /// </summary>
        /// <param name="iLineFeedDots">
        /// 改行後の印刷領域の高さ
        /// 単位＝ドット
        /// </param>
        protected override void CRLF(int iLineFeedDots)
        {
            // Builds one finished line in a separate buffer. It holds the direction and vertical
            // position on the first line, a unit feed for the part above the device baseline, a
            // horizontal position, the text bytes and a feed below. That line is queued, a new
            // working buffer starts and the per-line measurements are reset.
            ByteArray objBufferData = new UnicodeByteArray();
            int iAboveBaseLineDots = 0;
            int iBelowBaseLineDots = 0;
            // iCurrentBaseLine is the device's fixed baseline for the station, while
            // m_iCurrentBaseLine is the running position down the page; both are used below.
            int iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(this.m_iStationIndex);
            int iHorizontalPosition = 0;
            int iPrintAreaHeight = 0;
            int iAddValue = 0;
            // Only the area height matters here; for directions 2 and 4 it is taken from the area
            // width.
            if ((m_iDirection == 1) ||
                (m_iDirection == 3))
            {
                iPrintAreaHeight = m_iPageModePrintAreaHeight;
            }
            else if ((m_iDirection == 2) ||
                     (m_iDirection == 4))
            {
                iPrintAreaHeight = m_iPageModePrintAreaWidth;
            }


            // Only the part of the tallest ascent above the device baseline needs an extra feed,
            // so an ascent of 30 over a baseline of 24 gives 6 dots.
            if (m_iAboveBaseLineDots > iCurrentBaseLine)
            {
                iAboveBaseLineDots = m_iAboveBaseLineDots - iCurrentBaseLine;
            }

            // If the line would begin past the bottom of the area, the running baseline is clamped
            // to the area height and the line's text is discarded. The buffer is replaced and the
            // strike-through record restarts. The method returns without queueing anything or
            // resetting the cursors.
            if ((m_iCurrentBaseLine + iAboveBaseLineDots) > iPrintAreaHeight)
            {
                m_iCurrentBaseLine = iPrintAreaHeight;
                m_objBufferData = null;
                m_objBufferData = new UnicodeByteArray();
                //拡張フォントの場合
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iStationIndex = m_objCurrentPrinterSetting.GetStation();
                    if (iStationIndex == 1)
                    {
                        iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                    }
                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                    if (iCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                //通常フォントの場合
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

            //取り消し線が設定されていれば前データを取り消し線印刷データに変換する
            if (m_objESCStrikeThrough.GetStrikeThroughEnable() == true)
            {
                // The line's strike-through output is added to the text buffer before it is
                // wrapped, followed by the attribute command again.
                m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                m_objBufferData.Append(GetAttributeCommand());
            }

            //取り消し線初期化
            m_objESCStrikeThrough.Initialize();
            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

            // The feed below the baseline is at least the requested feed and at least the deepest
            // descent seen on the line.
            iBelowBaseLineDots = iLineFeedDots;
            if (m_iBelowBaseLineDots > iBelowBaseLineDots)
            {
                iBelowBaseLineDots = m_iBelowBaseLineDots;
            }

            // Room for the underline comes from the gap between the line spacing and the tallest
            // character. Spacing 30 with height 24 leaves 6 dots, so a 3-dot underline adds
            // nothing and an 8-dot one adds 2. With no gap, meaning spacing 24 or less, the full
            // underline dots are added.
            iAddValue = 0;
            if (m_iUnderLineDots != 0)
            {
                int iRestLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
                if (iRestLineSpacing <= 0)
                {
                    iAddValue = m_iUnderLineDots;
                }
                else
                {
                    if (iRestLineSpacing < m_iUnderLineDots)
                    {
                        iAddValue = m_iUnderLineDots - iRestLineSpacing;
                    }
                    else
                    {
                        iAddValue = 0;
                    }
                }
            }
            iBelowBaseLineDots += iAddValue;

            // The horizontal position applies only to the first line when alignment is -1; later
            // lines and aligned text start at 0.
            if ((m_iAlignment == -1) && (m_bFirstLine == true))
            {
                iHorizontalPosition = m_iHorizontalPosition;
            }

            // Only the first line carries the print direction and the absolute vertical position,
            // which is the vertical position plus the device baseline; later lines rely on
            // relative unit feeds.
            if (m_bFirstLine)
            {
                objBufferData.Append(CreatePrintDirectionCommand(true));
                objBufferData.Append(CreateVerticalPositionCommand(m_iVerticalPosition + iCurrentBaseLine, true));
            }
            if (iAboveBaseLineDots != 0)
            {
                objBufferData.Append(m_objCommandCreator.GetCommandUnitFeed(iAboveBaseLineDots));
            }
            objBufferData.Append(CreateHorizontalPositionCommand(iHorizontalPosition, true));
            objBufferData.Append(m_objBufferData.GetBytes());
            objBufferData.Append(m_objCommandCreator.GetCommandUnitFeed(iBelowBaseLineDots));

            // The running baseline advances by both feeds, for example 124 + 6 + 30 = 160.
            m_iCurrentBaseLine = iAboveBaseLineDots + m_iCurrentBaseLine + iBelowBaseLineDots;

            // The wrapped line is queued, not the working buffer, which is replaced right after.
            m_listPageModeData.Add(objBufferData);

            m_objBufferData = new UnicodeByteArray();
            //拡張フォントの場合
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex = m_objCurrentPrinterSetting.GetStation();
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            //通常フォントの場合
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }

            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            // The per-line measurements restart. The above-baseline height starts from the current
            // setting's value, and m_bFirstLine becomes false so later lines skip absolute
            // positioning.
            m_iWidthCursor = 0;
            m_iMaxCharHeightDots = 0;
            m_iUnderLineDots = 0;
            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
            m_iBelowBaseLineDots = 0;
            m_iFeedValue = 0;
            m_bFirstLine = false;
        }

        /// <summary>
        /// 印刷データ追加キャンセル処理を行います。
        /// </summary>
        protected override void UndoPageModeData()
        {
            // Restores the state saved by SavePageModeData. The line list comes back as a shallow
            // clone, because ArrayList.Clone copies only references, so its ByteArray entries are
            // shared. The working buffer is rebuilt from the saved bytes, and the strike-through
            // record and cursor values are put back. The print counts are reset and the backup is
            // then discarded.
            m_listPageModeData.Clear();
            m_listPageModeData = null;
            m_listPageModeData = (ArrayList)m_listCopyPageModeData.Clone();

            m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());
            //拡張フォントの場合
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex = m_objCurrentPrinterSetting.GetStation();
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            //通常フォントの場合
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            // The strike-through record is rolled back together with the buffer, so the two stay
            // in step for later strike-through output.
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
        /// 印刷データをリストに追加します。
        /// </summary>
        protected override void AddDataBufferToList()
        {
            // Queues the working buffer as it is and replaces it with a new buffer set up with the
            // same code page rule and device info name. Unlike CRLF, it adds no position or feed
            // commands.
            m_listPageModeData.Add(m_objBufferData);

            m_objBufferData = new UnicodeByteArray();
            //拡張フォントの場合
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex = m_objCurrentPrinterSetting.GetStation();
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            //通常フォントの場合
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }

            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
        }

        /// <summary>
        /// データを m_objBufferData に追加します。
        /// </summary>
        /// <param name="strData">
        /// 追加するデータ
        /// </param>
        /// <param name="iOffset">
        /// strData における追加するデータの開始位置
        /// </param>
        /// <param name="iEnd">
        /// strData における追加するデータの終了位置
        /// </param>
        /// <returns>
        /// 常に -1 を返します。
        /// </returns>
        protected override int AppendActualStringData(string strData, int iOffset, int iEnd)
        {
            // Writes strData from iOffset up to, but not including, iEnd through
            // Append_Unicode_UTF8, and copies the same text into the strike-through record with
            // the current kanji mode. For "abcde" with offset 1 and end 4, "bcd" is written. With
            // iOffset -1 nothing is pending, so nothing is written. The method returns -1 so that
            // callers reset their pending-run index through the assignment.
            if (iOffset != -1)
            {
                try
                {
                    ((UnicodeByteArray)m_objBufferData).Append_Unicode_UTF8(strData.Substring(iOffset, iEnd - iOffset));
                    m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd - iOffset), m_bKanjiMode);
                }
                catch
                {
                }
            }

            return -1;
        }

        /// <summary>
        /// データを m_objBufferData にコマンド制御用データ付きで追加します。
        /// </summary>
        /// <param name="strData">
        /// 追加するデータ
        /// </param>
        /// <param name="iOffset">
        /// strData における追加するデータの開始位置
        /// </param>
        /// <param name="iEnd">
        /// strData における追加するデータの終了位置
        /// </param>
        /// <param name="abyReplaceCommand">
        /// 制御用データ
        /// </param>
        /// <returns>
        /// 常に -1 を返します。
        /// </returns>
        protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd, byte[] abyReplaceCommand)
        {
            // Without replacement bytes this is the plain write. Otherwise the bytes stand in for
            // the run's first character: they are appended, one space is recorded for it in the
            // strike-through record, and the text from iOffset + 1 to iEnd follows. With a special
            // character at index 5 and an end of 9, the command bytes are written, followed by
            // characters 6 to 8.
            if (abyReplaceCommand == null || abyReplaceCommand.Length == 0)
            {
                return AppendActualStringData(strData, iOffset, iEnd);
            }
            if (iOffset != -1)
            {
                try
                {
                    m_objBufferData.Append(abyReplaceCommand);
                    m_objESCStrikeThrough.AddStrikeThroughData(' ', m_bKanjiMode);
                    ((UnicodeByteArray)m_objBufferData).Append_Unicode_UTF8(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)));
                    m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_bKanjiMode);
                }
                catch
                {
                }
            }

            return -1;
        }

        /// <summary>
        /// バーコード印刷用のコマンドを生成します。
        /// </summary>
        /// <param name="iNumber">
        /// 生成コマンドの反映先を表す数値
        /// 0: 印刷データ追加
        /// 1: ダイレクトI/O
        /// </param>
        /// <param name="strAttribute">
        /// バーコード印刷用のコマンドを作るための埋め込みの設定値文字列
        /// </param>
        /// <param name="bThrowException">
        /// 例外を投げるかどうかを表す真理値
        /// </param>
        /// <returns>
        /// バーコード印刷用のコマンドの配列
        /// bThrowException = false かつ
        /// バーコード印刷用のコマンドを生成できない場合、
        /// 要素数 0 の配列を返します
        /// </returns>
        /// <exception cref="PrinterCommandException">
        /// 埋め込みの設定値文字列が不正です。
        /// バーコード印刷をサポートしていません。
        /// </exception>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            // Turns an embedded barcode attribute into commands that AppendBarcodeData adds to the
            // page data. The returned array is empty on every path: either the barcode could not
            // be built, or its bytes already went through AppendBarcodeData.
            int iStationIndex = m_objCurrentPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            // Both barcode capabilities of the station must be true (the & evaluates both).
            // Otherwise nothing is produced, even when bThrowException is set.
            if (((m_objPrinterCommonProperties.GetCapStnBarCode(iStationIndex) &
                 m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStationIndex)) == false))
            {
                return new byte[0];
            }

            int iPrintArea = 0;

            // Directions outside 1 to 4 produce nothing; station 4 is also rejected a few lines
            // below.
            switch (GetPrintDirection())
            {
                case 1:
                case 3:
                    iPrintArea = m_iPageModePrintAreaWidth;
                    break;

                case 2:
                case 4:
                    iPrintArea = m_iPageModePrintAreaHeight;
                    break;

                default:
                    return new byte[0];
            }

            if (iStationIndex == 4)
            {
                return new byte[0];
            }

            ByteArray objData = new UnicodeByteArray();

            if ((m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct))
            {
                int iCodePage;
                iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    objData.SetCodePage(iCodePage);
                }
                else
                {
                    objData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                objData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }

            if (m_iWidthCharCursor != 0)
            {
                objData.Append("\n");
            }

            string sAttrStart = "s";
            string sAttrSymbology = "h";
            string sAttrHeight = "w";
            string sAttrWidth = "a";
            string sAttrHri = "t";
            string sAttrData = "d";
            string sAttrEnd = "e";

            int[] iEqualPos = new int[1];
            iEqualPos[0] = 0;

            // The attribute must start with "s" and end with "e"; otherwise it is reported as
            // invalid, or yields nothing when no exception is wanted.
            if ((strAttribute.StartsWith(sAttrStart) == false) ||
                (strAttribute.EndsWith(sAttrEnd) == false))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }

                return new byte[0];
            }

            // Each ParseBarCodeAttribute call gets the previous marker and the next one, in the
            // order s, h, w, a, t, d. All the calls share iEqualPos[0] by reference, and the
            // position it holds after the last call is used to find the data.
            int iSymbology = ParseBarCodeAttribute(strAttribute, sAttrStart, sAttrSymbology, ref iEqualPos[0]);
            int iHeight = ParseBarCodeAttribute(strAttribute, sAttrSymbology, sAttrHeight, ref iEqualPos[0]);
            int iWidth = ParseBarCodeAttribute(strAttribute, sAttrHeight, sAttrWidth, ref iEqualPos[0]);
            int iHri = ParseBarCodeAttribute(strAttribute, sAttrWidth, sAttrHri, ref iEqualPos[0]);
            int iFont = ParseBarCodeAttribute(strAttribute, sAttrHri, sAttrData, ref iEqualPos[0]);

            int iEqualPos1 = iEqualPos[0];
            // The data runs from just after that position to just before the trailing "e". With
            // the position at 20 and a 30-character attribute, Substring(21, 8) takes characters
            // 21 to 28.
            int iDataEndPos = strAttribute.Length - 1;

            // A negative symbology or position, a height or width of 0 or less, or a position
            // beyond the last character is reported as unsupported.
            if (iSymbology < 0 ||
                iHeight <= 0 ||
                iWidth <= 0 ||
                iEqualPos1 < 0 ||
                iDataEndPos < 0 ||
                iEqualPos1 > iDataEndPos)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106,
                        "Barcode print is not supported.");
                }

                return new byte[0];
            }

            string strPrintData = strAttribute.Substring(iEqualPos1 + 1, iDataEndPos - (iEqualPos1 + 1));

            // The creator comes from the printer service for the station, sizes, HRI value, font
            // and rotation. It is then given the station's resolution, with the line width and
            // maximum page height as its area.
            int iRotation = m_objCurrentPrinterSetting.GetRotationMode();
            BaseBarCodeCommandCreator m_objBarCodeCommandCreator = null;
            BarCodeCommandStruct objBarCodeCommandStruct = null;

            try
            {
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);

                m_objBarCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStationIndex, iWidth, iHeight, iHri, iFont, iRotation);

                PrinterCommonProperties objPrnCmnProps = m_objPrinterCommonProperties;

                m_objBarCodeCommandCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStationIndex));
                m_objBarCodeCommandCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStationIndex));
                m_objBarCodeCommandCreator.SetPrintAreaX(objPrnCmnProps.GetStnLineWidth(iStationIndex));
                m_objBarCodeCommandCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStationIndex));

                // An HRI font value of -11 sets a zero HRI size. Any other value sets the HRI
                // width to the default character width times the data length, for example 12 dots
                // times 13 characters gives 156, and the height to the station line height.
                if (iFont != -11)
                {
                    m_objBarCodeCommandCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex) * strPrintData.Length);
                    m_objBarCodeCommandCreator.SetHRIFontSizeY(objPrnCmnProps.GetStnLineHeight(iStationIndex));
                }
                else
                {
                    m_objBarCodeCommandCreator.SetHRIFontSizeX(0);
                    m_objBarCodeCommandCreator.SetHRIFontSizeY(0);
                }

                // The data is converted for the symbology before the command is built, and
                // AppendBarcodeData then adds the result using the current setting and properties.
                byte[] abyByteData = m_objCommonPrinterService.ConvertBarCodeData(strPrintData, iSymbology);

                objBarCodeCommandStruct = m_objBarCodeCommandCreator.CreateBarCodeCommand(iSymbology, abyByteData, false);
                AppendBarcodeData(objBarCodeCommandStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
            }
            catch (IllegalParameterException)
            {
                // Parameter and barcode errors become PrinterCommandException 106 only when
                // bThrowException is true; otherwise an empty array is returned. A
                // PrinterCommandException passes through, and other exceptions fall through to the
                // final empty return.
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }

                return new byte[0];
            }
            catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }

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
        /// 追加する前に印刷データをバックアップします。
        /// </summary>
        protected override void SavePageModeData()
        {
            // Takes a snapshot of everything UndoPageModeData restores: a shallow clone of the
            // line list, a copy built from the working buffer's bytes, the strike-through record,
            // and the cursor, feed and height values. The print direction is stored as well.
            m_listCopyPageModeData.Clear();
            m_listCopyPageModeData = null;
            m_listCopyPageModeData = (ArrayList)m_listPageModeData.Clone();

            m_objCopyBufferData = new UnicodeByteArray(m_objBufferData.GetBytes());
            //拡張フォントの場合
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStationIndex = m_objCurrentPrinterSetting.GetStation();
                if (iStationIndex == 1)
                {
                    iStationIndex = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStationIndex, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            //通常フォントの場合
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            ((UnicodeByteArray)m_objCopyBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            // The strike-through helper keeps its own backup, which UndoPageModeData and
            // FlushSavedPageModeData act on along with this one.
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
        /// 印刷データバックアップを解除します。
        /// </summary>
        protected override void FlushSavedPageModeData()
        {
            // Empties the backup. This leaves an empty list and a zero-length copy buffer with
            // code page -1 and an empty device name, drops the strike-through backup and sets the
            // saved cursor and height values to 0.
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
        /// 全角文字かどうか判別する。
        /// </summary>
        /// <returns>
        /// false=半角文字、true=全角文字 
        /// </returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            // The result depends only on the character, through IsFullWidthChar.
            return IsFullWidthChar(cCharacter);
        }

        /// <summary>
        /// 文字属性を初期化します。
        /// </summary>
        protected override void ResetCharacterAttributes()
        {
            // Restores the defaults: no bold, underline, italic or reverse video, colour 1, size
            // 1x1, alignment -1 (start at the stored horizontal position) and half-width mode.
            m_bBold = false;
            m_iUnderLineThickness = 0;
            m_bItalic = false;
            m_iColor = 1;
            m_bReverseVideo = false;
            m_aiFontSize[0] = 1;
            m_aiFontSize[1] = 1;
            m_iAlignment = -1;
            m_bKanjiMode = false;
        }

        /// <summary>
        /// 現在の印刷設定と印刷データを基にプリンタ制御コマンド文字列を返します。
        /// </summary>
        /// <returns>プリンタ制御コマンド文字列</returns>
        public override byte[] GetPageModeData()
        {
            // Assembles the final command stream. It starts with the page-mode print area, adds
            // bold when emphasis is on, then appends each queued ByteArray entry in order; entries
            // of other types are skipped.
            ByteArray objTemporaryBuffer = new ByteArray();

            int iStationIndex = m_iStationIndex;

            Rectangle objPageModeArea = default(Rectangle);
            objPageModeArea.X = m_iPageModePrintAreaX;
            objPageModeArea.Y = m_iPageModePrintAreaY;
            objPageModeArea.Width = m_iPageModePrintAreaWidth;
            objPageModeArea.Height = m_iPageModePrintAreaHeight;
            objTemporaryBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objPageModeArea));

            if (m_bEmphasis == true)
            {
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                objTemporaryBuffer.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iStationIndex));
            }

            if (m_listPageModeData.Count != 0)
            {
                for (int iData = 0; iData < m_listPageModeData.Count; ++iData)
                {
                    object objPrintData = (m_listPageModeData[iData]);

                    if (objPrintData is ByteArray)
                    {
                        objTemporaryBuffer.Append(((ByteArray)objPrintData).GetBytes());

                        if (objPrintData is UnicodeByteArray)
                        {
                            // Each Unicode entry writes its table, international set and kanji
                            // mode into the current setting, so after the loop the setting holds
                            // the values of the last Unicode entry.
                            m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)objPrintData).GetCharacterTable());
                            m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)objPrintData).GetInternationalCharset());
                            m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)objPrintData).GetKanjiMode());
                        }
                    }
                }
            }

            // When nothing printable was counted, or the print struct was cleared, the
            // default-size font is searched as in the tab handling. If it is found, a direction 2
            // command, one space and a direction 1 command are appended; if not, nothing is added.
            if ((m_objPrintStruct == null) || (m_objPrintStruct.GetCharPrintedCount() == 0))
            {
                int iDefaultFontNumber = 0;
                int iDefaultCharWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex);
                int iDefaultCharHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationIndex);
                CharacterInformationStruct objFontInfo;
                bool bDefaultFontIndex = false;

                do
                {
                    objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iDefaultFontNumber, iStationIndex);

                    if (objFontInfo != null && objFontInfo.GetWidth() == iDefaultCharWidth &&
                        objFontInfo.GetHeight() == iDefaultCharHeight)
                    {
                        bDefaultFontIndex = true;
                        break;
                    }

                    ++iDefaultFontNumber;
                } while (objFontInfo != null);

                if (bDefaultFontIndex == true)
                {
                    ByteArray objSpace = new ByteArray();

                    objSpace.Append(m_objCommandCreator.GetCommandPageModePrintDirection(2));
                    objSpace.Append(0x20);

                    objSpace.Append(m_objCommandCreator.GetCommandPageModePrintDirection(1));
                    objTemporaryBuffer.Append(objSpace.GetBytes());
                }
            }

            return objTemporaryBuffer.GetBytes();
        }

        /// <summary>
        /// 2byte文字かどうか判別する。
        /// 2byte判定詳細の条件を満たしている場合、それ以外の文字（0x80付近）の判定を行う。
        /// </summary>
        /// <returns>
        /// 0=半角文字、1=全角文字 
        /// </returns>
        protected virtual bool Check2ByteChar(char cText, byte[] abyText)
        {
            // The multi-byte rule set is chosen by GetTwoByteCharacter: 8 selects the GB2312 check
            // and any other value the GB18030 check. Both checks may read abyText[0] and
            // abyText[1].
            bool bReturn = false;

            //GB2312判定
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                bReturn = Check2ByteCharGB2312(cText, abyText);
            }
            //GB18030判定
            else
            {
                bReturn = Check2ByteCharForGB18030(cText, abyText);
            }
            return bReturn;
        }

        /// <summary>
        /// 4byte文字かどうか判定する。
        /// </summary>
        /// <returns>
        /// 0=半角文字、1=全角文字 
        /// </returns>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            // Four-byte forms are checked only under the GB18030 rules; when the two-byte type is
            // 8 the answer is false.
            bool bReturn = false;
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                return false;
            }
            else
            {
                bReturn = Check4ByteCharForGB18030(cText, abyText);
            }
            return bReturn;
        }

        /// <summary>
        /// GB2312の全角文字かどうか判別する。
        /// </summary>
        /// <returns>
        /// 0=半角文字、1=全角文字 
        /// </returns>
        protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
        {
            // Accepts a lead byte from 0xA1 to 0xF7 and a trail byte from 0xA1 to 0xFE, then
            // rejects the listed gaps for particular lead bytes and the whole lead range 0xAA to
            // 0xAF. For example, A1 A1 passes every test and is full-width, A4 F4 is rejected by
            // the 0xA4 rule, and B0 A0 is rejected by the trail check.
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

            if (abyText[1] == 0xA0 ||
                abyText[1] == 0xFF)
            {
                return false;
            }

            // For lead byte 0xA2, trail bytes 0xA0 to 0xB0 and 0xFD or above are rejected.
            if (abyText[0] == 0xA2)
            {
                if (abyText[1] >= 0xA0 && abyText[1] <= 0xB0)
                {
                    return false;
                }

                if (abyText[1] == 0xE3 && abyText[1] == 0xE4)
                {
                    return false;
                }

                if (abyText[1] == 0xEF && abyText[1] == 0xF0)
                {
                    return false;
                }

                if (abyText[1] >= 0xFD)
                {
                    return false;
                }
            }

            if (abyText[0] == 0xA4 && abyText[1] >= 0xF4)
            {
                return false;
            }
            if (abyText[0] == 0xA5 && abyText[1] >= 0xF7)
            {
                return false;
            }
            // For lead bytes 0xA6 to 0xA9, each range tested below marks a trail byte as
            // half-width, for example A6 BA and A9 A2.
            if (abyText[0] == 0xA6)
            {
                if (abyText[1] >= 0xB9 && abyText[1] <= 0xC0)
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
                if (abyText[1] >= 0xC2 && abyText[1] <= 0xD0)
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
                if (abyText[1] >= 0xBB && abyText[1] <= 0xC0)
                {
                    return false;
                }

                if (abyText[1] >= 0xC1 && abyText[1] <= 0xC4)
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

            // 使用を禁止する区間
            if (abyText[0] >= 0xAA && abyText[0] <= 0xAF)
            {
                return false;
            }

            //全角のチェック条件を満たした場合、全角と判定する。
            return true;
        }

        /// <summary>
        /// GB18030の全角文字かどうか判別する。
        /// </summary>
        /// <returns>
        /// 0=半角文字、1=全角文字 
        /// </returns>
        protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
        {
            // Code values in the listed ranges between 0xE766 and 0xE814 are rejected before the
            // bytes are read. After that, two byte pairs are half-width: a lead of 0xAA to 0xAF or
            // 0xF8 to 0xFD with a trail of 0xA1 to 0xFE, and a lead of 0xA1 to 0xA7 with a trail
            // of 0x40 to 0x7E. Anything else counts as full-width: B0 A1 gives true, while AB C0
            // and A3 50 give false.
            if (cText >= 0xE766 && cText <= 0xE76B)
            {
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

            int[] ai = new int[2];
            ai[0] = (abyText[0] & 0xFF);
            ai[1] = (abyText[1] & 0xFF);

            if (ai[0] >= 0xAA && ai[0] <= 0xAF && ai[1] >= 0xA1 && ai[1] <= 0xFE)
            {
                return false;
            }

            if (ai[0] >= 0xF8 && ai[0] <= 0xFD && ai[1] >= 0xA1 && ai[1] <= 0xFE)
            {
                return false;
            }

            if (ai[0] >= 0xA1 && ai[0] <= 0xA7 && ai[1] >= 0x40 && ai[1] <= 0x7E)
            {
                return false;
            }

            //全角のチェック条件を満たした場合、全角と判定する。
            return true;
        }

        /// <summary>
        /// GB18030の四バイト全角文字かどうか判別する。
        /// </summary>
        /// <returns>
        /// 0=半角文字、1=全角文字 
        /// </returns>
        protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
        {
            // Only these byte patterns are full-width: 81 39 EE 39; 81 39 with a third byte of EF
            // to FE and a last byte of 30 to 39; and FE 30 or FE 39 with a third byte of 81 to FE
            // and a last byte of 30 to 39. For example, 81 39 EF 30 gives true and 81 39 EE 38
            // gives false.
            int[] ai = new int[4];
            ai[0] = (abyText[0] & 0xFF);
            ai[1] = (abyText[1] & 0xFF);
            ai[2] = (abyText[2] & 0xFF);
            ai[3] = (abyText[3] & 0xFF);

            if (ai[0] == 0x81 && ai[1] == 0x39 && ai[2] == 0xEE && ai[3] == 0x39)
            {
                //全角CHECK
                return true;
            }

            if (ai[0] == 0x81 && ai[1] == 0x39 && ai[2] >= 0xEF && ai[2] <= 0xFE && ai[3] >= 0x30 && ai[3] <= 0x39)
            {
                //全角CHECK
                return true;
            }

            if (ai[0] == 0xFE && ai[1] == 0x30 && ai[2] >= 0x81 && ai[2] <= 0xFE && ai[3] >= 0x30 && ai[3] <= 0x39)
            {
                //全角CHECK
                return true;
            }

            if (ai[0] == 0xFE && ai[1] == 0x39 && ai[2] >= 0x81 && ai[2] <= 0xFE && ai[3] >= 0x30 && ai[3] <= 0x39)
            {
                //全角CHECK
                return true;
            }

            return false;
        }
    }
}
