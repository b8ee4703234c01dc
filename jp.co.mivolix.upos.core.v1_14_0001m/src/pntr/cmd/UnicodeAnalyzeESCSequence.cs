/*
 * Turns a print-data string into a printer command byte array by walking it one character at a
 * time. Runs of ordinary text are collected and appended as single-byte or double-byte text. Line
 * feeds and carriage returns end lines, sequences introduced by ESC '|' are handed to CheckESC,
 * and characters registered with the character control object are replaced by their own commands.
 * While walking, the code tracks the width used so far to break lines that would overflow, feeds a
 * strike-through helper with each line's data, and counts characters and line feeds in a fresh
 * statistics structure. CreateBarCodeCommand validates embedded bar code attributes and signals
 * the end of the line back through m_bESC_LineFeed and m_iCursorPosition. The character table,
 * international character set and kanji mode left in the byte array at the end are written back to
 * the printer setting, which is where the next call reads its starting values.
 */
using System;
using System.Text;

using jp.co.mivolix.upos.core.v1_14_0001m;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using BarCodeCommandStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeCommandStruct;
using BaseBarCodeCommandCreator = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BaseBarCodeCommandCreator;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd
{
    /// <summary>
    /// Holds a device info file name and an optional character control object, set through the two
    /// setters before CreatePrintCommand runs; the other m_ fields used here (strike-through
    /// helper, cursors, attribute state) are inherited and are reset or advanced on each call.
    /// </summary>
    public class UnicodeAnalyzeESCSequence : CommonAnalyzeESCSequence
    {
        /// <summary>
        /// デバイス情報ファイル名
        /// </summary>
        private string m_strDeviceInfoFileName = "";

        /// <summary>
        /// ユニコードキャラクタ制御
        /// </summary>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl = null;

        /// <summary>
        /// デバイス情報ファイル名を設定します。 
        /// </summary>
        /// <param name="strDeviceInfoFileName"></param>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName)
        {
            // Stored as given; CreatePrintCommand hands it to every UnicodeByteArray it builds, so
            // a change takes effect on the next call.
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// ユニコードキャラクタ制御を設定します。 
        /// </summary>
        /// <param name="objUnicodeCharacterControl"></param>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
        {
            // A null value switches off the registered-character branch of CreatePrintCommand,
            // since that branch tests for null before asking IsRegistered.
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }

        /// <summary>
        /// 印字コマンドを作成します。
        /// このメソッドは、DeviceのBeginInsertion/BeginNormalメソッドで呼び出されます。
        /// </summary>
        /// <param name="strData">印字データ。</param>
        /// <param name="objPrinterProperties">プリンタの能力。</param>
        /// <param name="objPrinterSetting">プリンタの設定情報。</param>
        /// <returns>印字コマンド。</returns>
        public override byte[] CreatePrintCommand(string strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            // Returned unchanged, and so empty, on the early exits for an empty string or a
            // missing command creator.
            byte[] Command = new byte[0];

            // Picks the first entry of the printer's character set list that is 932, 936 or 950;
            // iKanjiSet stays 0 when none matches. For a list {437, 936, 932} the loop stops at
            // 936. This value selects the double-byte append path and the kanji mode below.
            int iKanjiSet = 0;
            bool bFind = false;
            int[] aiSet = objPrinterProperties.GetCharacterSetList();
            for (int i = 0; i < aiSet.Length; i++)
            {
                if (aiSet[i] == 932
                    || aiSet[i] == 936
                    || aiSet[i] == 950
                    )
                {
                    bFind = true;
                    iKanjiSet = aiSet[i];
                }
                if (bFind)
                    break;
            }

            // A null string is rejected, but an empty one is not an error: it only resets the
            // statistics structure for the current station and returns the empty array.
            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");
            }
            if (strData.Equals(""))
            {
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return Command;
            }
            if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }
            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            // Without a command creator no output is built, and the shared fields set below are
            // left as they were.
            if (m_objCommandCreator == null)
            {
                return Command;
            }

            // These fields are read by CreateBarCodeCommand and other members called from the
            // loop, so they must be set before the first character is processed.
            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;
            // iIndex is the start of the pending run of ordinary text, -1 when none is pending;
            // is2Byte says whether that run goes out through Append_Kanji or Append_Unicode;
            // isFirstConvert forces a mode decision on the first printable character.
            int iIndex = -1;
            bool isFirstConvert = true;
            bool is2Byte = false;
            // m_iNeedFeed starts at -1 and is set to 0 once any text or line break is produced;
            // this method gives it no other value.
            m_iNeedFeed = -1;
            int iStation = objPrinterSetting.GetStation();
            m_objPrintStruct = new StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();
            this.ResetCharacterAttribute();

            string strString = strData;
            int iLength = strString.Length;
            UnicodeByteArray objCommand = new UnicodeByteArray();
            // The code page comes from the flexible font for the current station and font index
            // when the capability structure offers one (anything but -1); otherwise it is the
            // printer's current character set.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                ExtentionFontDeviceCapabilityStruct objExtentionFontDeviceCapabilityStruct = (ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct;
                int flexibleFontCP = objExtentionFontDeviceCapabilityStruct.GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                if (flexibleFontCP != -1)
                {
                    objCommand.SetCodePage(flexibleFontCP);
                }
                else
                {
                    objCommand.SetCodePage(objPrinterProperties.GetCharacterSet());
                }
            }
            else
            {
                objCommand.SetCodePage(objPrinterProperties.GetCharacterSet());
            }
            // Starts from the table, international character set and kanji mode saved in the
            // setting by the previous call; the casts require the setting to be a
            // UnicodePrinterSetting.
            objCommand.SetCharacterTable(((UnicodePrinterSetting)m_objPrinterSetting).GetCharacterTableForUnicode());
            objCommand.SetInternationalCharset(((UnicodePrinterSetting)m_objPrinterSetting).GetInternationalCharForUnicode());
            // With no double-byte set available, kanji mode is forced to 0 regardless of what was
            // saved.
            if (iKanjiSet == 0)
            {
                objCommand.SetKanjiMode(0);
            }
            else
            {
                objCommand.SetKanjiMode(((UnicodePrinterSetting)m_objPrinterSetting).GetKanjiModeForUnicode());
            }
            objCommand.SetDeviceInfoName(m_strDeviceInfoFileName);
            objCommand.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            // The strike-through helper is primed with the whole input and the current code page
            // state, then seeded with the current attribute command so its first line starts with
            // the same attributes as the text.
            m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
            m_objESCStrikeThrough.Initialize(strData,
                                             m_objDeviceCapabilityStruct.GetHeadType(iStation),
                                             objCommand.GetCodePage(),
                                             objCommand.GetCharacterTable(),
                                             objCommand.GetInternationalCharset(),
                                             objCommand.GetKanjiMode(),
                                             iKanjiSet,
                                             m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
            // iPrintingWidth is the station line width that the width cursor is compared against
            // for automatic line breaks.
            string strValue = "";
            int iPrintingWidth = objPrinterProperties.GetStnLineWidth(iStation);
            m_bFirstData = false;

            // Each character falls into one branch: LF, CR, ESC followed by '|', a registered
            // character, a printable character above 0x1F, or another control character. Every
            // branch except the printable one first flushes the pending text run, so output order
            // follows input order.
            for (int i = 0; i < iLength; i++)
            {
                char cString = strString[i];

                // LF ends the line: flush the pending run, close the strike-through line, append a
                // newline, and reset both the width and character cursors.
                if (cString == (char)0x0a)
                {
                    if (iIndex != -1)
                    {
                        // When m_balignmentcheck is clear, the three bytes ESC 'a' 0 are inserted
                        // at the very front of the command built so far, not at the current
                        // position; the flag is cleared after the flush either way.
                        if(!m_balignmentcheck)
                        {
                            byte[] _LF = new byte[]{(byte)'\x1b',(byte)'a', 0x00};
                            objCommand.Insert(0,_LF);
                        }
                        strValue = ExtractStringData(strString, iIndex, i);
                        if (is2Byte)
                        {
                            objCommand.Append_Kanji(strValue, iKanjiSet);
                        }
                        else
                        {
                            objCommand.Append_Unicode(strValue);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                        iIndex = -1;
                        m_balignmentcheck = false;
                    }
                    // The strike-through command for the finished line is appended only when
                    // enabled, followed by the attribute command again; in both cases the helper
                    // is then reset and reseeded for the next line.
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        objCommand.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommand.GetCharacterTable()));
                        objCommand.Append(this.GetAttributeCommand());
                    }
                    m_objESCStrikeThrough.Initialize();
                    m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
                    objCommand.Append("\n");
                    m_iWidthCursor = 0;
                    m_iCursorPosition = 0;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // An LF directly followed by CR consumes the CR too, so LF CR gives a single
                    // line break and one line-feed count.
                    if (i < iLength - 1)
                    {
                        if (strString[i + 1] == 13)
                        {
                            i++;
                        }
                    }
                    m_objPrintStruct.SetLineFeedCount(1);
                }
                else if (cString == (char)0x0d)
                {
                    // CR flushes the pending run but breaks the line only when the cursor is not
                    // at line start and the CR is not followed by LF. CR LF therefore leaves the
                    // break to the LF branch, and a CR at line start does nothing more.
                    if (iIndex != -1)
                    {
                        strValue = ExtractStringData(strString, iIndex, i);
                        if (is2Byte)
                        {
                            objCommand.Append_Kanji(strValue, iKanjiSet);
                        }
                        else
                        {
                            objCommand.Append_Unicode(strValue);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                        iIndex = -1;
                    }
                    if ((m_iCursorPosition != 0)
                        && ((i >= (iLength - 1)) || (strString[i + 1] != 10)))
                    {
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            objCommand.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommand.GetCharacterTable()));
                            objCommand.Append(this.GetAttributeCommand());
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
                        m_iWidthCursor = 0;
                        // Both paths append a newline; they differ only in that the line-feed
                        // count is incremented when m_abCanCR is not set for the station.
                        if (this.m_abCanCR[iStation])
                        {
                            objCommand.Append("\n");
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        else
                        {
                            objCommand.Append("\n");
                            m_objPrintStruct.SetLineFeedCount(1);
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        m_iCursorPosition = 0;
                    }
                }
                else if (cString == (char)0x1b && i != iLength - 1 && strString[i + 1] == '|')
                {
                    // ESC '|' starts an embedded sequence. CheckESC parses it from the character
                    // after '|' and reports through iCutNo how many characters to skip;
                    // m_bESC_LineFeed is cleared first so a sequence that ends the line can be
                    // detected afterwards.
                    if (iIndex != -1)
                    {
                        strValue = ExtractStringData(strString, iIndex, i);
                        if (is2Byte)
                        {
                            objCommand.Append_Kanji(strValue, iKanjiSet);
                        }
                        else
                        {
                            objCommand.Append_Unicode(strValue);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                        iIndex = -1;
                    }
                    int[] iCutNo = new int[1];
                    try
                    {
                        m_bESC_LineFeed = false;
                        byte[] cESCCommand = this.CheckESC(strString, i + 2, iCutNo, false);
                        // A line-ending sequence closes the strike-through line before its bytes
                        // are appended, and its bytes are kept out of the strike-through data; any
                        // other sequence's bytes are fed to the helper along with the text.
                        if (m_bESC_LineFeed)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                objCommand.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommand.GetCharacterTable()));
                                objCommand.Append(this.GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
                            m_iWidthCursor = 0;
                        }
                        objCommand.Append(cESCCommand);
                        if (!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(cESCCommand);
                        }
                    }
                    catch
                    {
                    }
                    // A skip of more than one character marks the setting as containing an escape
                    // sequence. If CheckESC threw, iCutNo[0] may still be 0, and the loop's own
                    // increment then lands on the '|', which is processed as ordinary text.
                    if (iCutNo[0] > 1)
                    {
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }
                    i += iCutNo[0];
                    // A pending logo type makes InsertLogo rewrite the string from the next
                    // character on; iLength is refreshed so the loop runs over the rewritten text.
                    if (m_iLogoType != 0)
                    {
                        strString = InsertLogo(strString, i + 1, m_iLogoType);
                        iLength = strString.Length;
                    }

                }
                else if (m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(cString))
                {
                    // Registered characters bypass the text run: the pending run is flushed, and
                    // the character is replaced by the command its control object returns for the
                    // current set, table and kanji mode.
                    if (iIndex != -1)
                    {
                        strValue = ExtractStringData(strString, iIndex, i);
                        if (is2Byte)
                        {
                            objCommand.Append_Kanji(strValue, iKanjiSet);
                        }
                        else
                        {
                            objCommand.Append_Unicode(strValue);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                        iIndex = -1;
                    }
                    // Before the lookup, 65535 from the byte array's set or table info becomes 0,
                    // and a kanji mode of -1 becomes 2 when a double-byte set was found, else 0.
                    // For example, table info 65535 with iKanjiSet 932 and mode -1 gives
                    // GetCommand(c, set, 0, 2).
                    int iISetInfo = objCommand.GetISetInfo();
                    int iTableInfo = objCommand.GetTableInfo();
                    int iKanjiMode = objCommand.GetKanjiMode();
                    byte[] cCommand = new byte[0];

                    if (iISetInfo == 65535)
                    {
                        iISetInfo = 0;
                    }

                    if (iTableInfo == 65535)
                    {
                        iTableInfo = 0;
                    }

                    if (iKanjiMode == -1)
                    {
                        if (iKanjiSet != 0)
                        {
                            iKanjiMode = 2;
                        }
                        else
                        {
                            iKanjiMode = 0;
                        }
                    }
                    cCommand = m_objUnicodeCharacterControl.GetCommand(cString, iISetInfo, iTableInfo, iKanjiMode);
                    m_bFirstData = true;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    // Every registered character counts as one printed character; IsWordChar picks
                    // the double-byte width and sets is2Byte, which also decides how the next
                    // pending run is appended.
                    m_iCursorPosition++;
                    m_objPrintStruct.SetCharPrintedCount(1);
                    int iMagnification = m_aiFontSize[0];
                    int iPrint1CharWidth = objPrinterSetting.GetCurrentCharWidth();
                    if (!m_objUnicodeCharacterControl.IsWordChar(cString))
                    {
                        is2Byte = false;
                    }
                    else
                    {
                        is2Byte = true;
                        iPrint1CharWidth = objPrinterSetting.GetCurrent2ByteCharWidth();
                    }

                    // Width-based wrapping runs only while the strike-through helper reports
                    // processing enabled. If this character would push the width cursor past the
                    // line width, a newline is appended before it and the cursor restarts at 0.
                    if (this.m_objESCStrikeThrough.GetStrikeThroughProcessingEnable())
                    {
                        if ((m_iWidthCursor + (iPrint1CharWidth * iMagnification)) > iPrintingWidth)
                        {
                            if (iIndex != -1)
                            {
                                if(!m_balignmentcheck)
                                {
                                    byte[] _LF = new byte[]{(byte)'\x1b',(byte)'a', 0x00};
                                    objCommand.Insert(0,_LF);                                    
                                }
                                strValue = ExtractStringData(strString, iIndex, i);
                                if (is2Byte)
                                {
                                    objCommand.Append_Kanji(strValue, iKanjiSet);
                                }
                                else
                                {
                                    objCommand.Append_Unicode(strValue);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                                iIndex = -1;
                                m_balignmentcheck = false;
                            }
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                objCommand.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommand.GetCharacterTable()));
                                objCommand.Append(this.GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
                            objCommand.Append("\n");
                            m_iCursorPosition = 0;
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                            m_iWidthCursor = 0;
                        }
                        // The width times the magnification m_aiFontSize[0] is added after any
                        // wrap, so the character counts toward the new line.
                        m_iWidthCursor += (iPrint1CharWidth * iMagnification);
                    }

                    objCommand.Append(cCommand);
                    // The strike-through data gets a single space, flagged with is2Byte, in place
                    // of the command bytes.
                    m_objESCStrikeThrough.AddStrikeThroughData(' ', is2Byte);
                }
                else if (cString > 0x1f)
                {
                    // Printable character: marks that data was seen, advances the character
                    // cursor, and joins or starts the pending run.
                    m_bFirstData = true;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    m_iCursorPosition++;
                    // Only visible ASCII is counted here. Non-ASCII single-byte characters are
                    // counted in the else branch below, double-byte ones in the 2-byte branch, and
                    // a space never.
                    if (cString >= '!' && cString <= '~')
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    int iMagnification = m_aiFontSize[0];
                    int iPrint1CharWidth = objPrinterSetting.GetCurrentCharWidth();
                    // Check2ByteCharUnicode decides the character's mode. When the station
                    // supports kanji and the mode differs from the pending run's, or this is the
                    // first printable character, the run is flushed under its old mode before
                    // is2Byte changes, so on such stations a run does not mix modes. Without
                    // m_abKanji, is2Byte is left as it was, though the width still comes from the
                    // 2-byte setting.
                    if (this.Check2ByteCharUnicode(cString, iKanjiSet, objPrinterProperties.GetCharacterSet()))
                    {
                        if ((!is2Byte || isFirstConvert) && m_abKanji[iStation])
                        {
                            if (iIndex != -1)
                            {
                                strValue = ExtractStringData(strString, iIndex, i);
                                if (is2Byte)
                                {
                                    objCommand.Append_Kanji(strValue, iKanjiSet);
                                }
                                else
                                {
                                    objCommand.Append_Unicode(strValue);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                                iIndex = -1;
                            }
                            is2Byte = true;
                        }
                        iPrint1CharWidth = objPrinterSetting.GetCurrent2ByteCharWidth();
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        if ((is2Byte || isFirstConvert) && m_abKanji[iStation])
                        {
                            if (iIndex != -1)
                            {
                                strValue = ExtractStringData(strString, iIndex, i);
                                if (is2Byte)
                                {
                                    objCommand.Append_Kanji(strValue, iKanjiSet);
                                }
                                else
                                {
                                    objCommand.Append_Unicode(strValue);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                                iIndex = -1;
                            }
                            is2Byte = false;
                        }
                        if (cString > 0x7F)
                        {
                            m_objPrintStruct.SetCharPrintedCount(1);
                        }
                    }
                    isFirstConvert = false;

                    // Same wrap rule as for registered characters. Example: line width 48,
                    // character width 12, magnification 1: after four characters the cursor is 48;
                    // the fifth gives 48 + 12 = 60 > 48, so the run so far is flushed, a newline
                    // is appended, and the cursor is reset and then becomes 12.
                    if (this.m_objESCStrikeThrough.GetStrikeThroughProcessingEnable())
                    {
                        if ((m_iWidthCursor + (iPrint1CharWidth * iMagnification)) > iPrintingWidth)
                        {
                            if (iIndex != -1)
                            {
                                if(!m_balignmentcheck)
                                {
                                    byte[] _LF = new byte[]{(byte)'\x1b',(byte)'a', 0x00};
                                    objCommand.Insert(0,_LF);                                    
                                }
                                strValue = ExtractStringData(strString, iIndex, i);
                                if (is2Byte)
                                {
                                    objCommand.Append_Kanji(strValue, iKanjiSet);
                                }
                                else
                                {
                                    objCommand.Append_Unicode(strValue);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                                iIndex = -1;
                                m_balignmentcheck = false;
                            }
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                objCommand.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommand.GetCharacterTable()));
                                objCommand.Append(this.GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());
                            objCommand.Append("\n");
                            m_iCursorPosition = 0;
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                            m_iWidthCursor = 0;
                        }
                        m_iWidthCursor += (iPrint1CharWidth * iMagnification);
                    }

                    // The run starts at the first printable character after a flush; later ones
                    // only extend it until the next flush point.
                    if (iIndex == -1)
                    {
                        iIndex = i;
                    }
                }
                else
                {
                    // Other control characters that are not registered, including an ESC not
                    // followed by '|' or standing last, flush the run and are appended as they
                    // are.
                    if (iIndex != -1)
                    {
                        strValue = ExtractStringData(strString, iIndex, i);
                        if (is2Byte)
                        {
                            objCommand.Append_Kanji(strValue, iKanjiSet);
                        }
                        else
                        {
                            objCommand.Append_Unicode(strValue);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                        iIndex = -1;
                    }
                    objCommand.Append(cString);
                }
            }
            // Text still pending at the end is flushed up to the string's end, and the
            // strike-through command for the last line is appended without repeating the attribute
            // command.
            if (iIndex != -1)
            {
                strValue = ExtractStringData(strString, iIndex, strString.Length);
                if (is2Byte)
                {
                    objCommand.Append_Kanji(strValue, iKanjiSet);
                }
                else
                {
                    objCommand.Append_Unicode(strValue);
                }
                m_objESCStrikeThrough.AddStrikeThroughData(strValue, is2Byte);
                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    objCommand.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommand.GetCharacterTable()));
                }
                iIndex = -1;
            }
            // The normal command and the attribute reset close the output; SetBuffer records
            // whether the last line was left unfinished, that is, whether the cursor is not at 0.
            objCommand.Append(this.CreateNormalCommand());
            this.ResetCharacterAttribute();
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
            // The table, international set and kanji mode held by the byte array at this point are
            // saved to the setting; the start of the next call reads them back as its initial
            // state.
            Command = objCommand.GetBytes();
            objPrinterSetting.SetCharacterTableForUnicode(objCommand.GetCharacterTable());
            objPrinterSetting.SetInternationalCharForUnicode(objCommand.GetInternationalCharset());
            objPrinterSetting.SetKanjiModeForUnicode(objCommand.GetKanjiMode());
            return Command;
        }

        /// <summary>
        /// BCコマンドを作成する。
        /// </summary>
        /// <param name="iNumber">エスケープシーケンス内にある"BC"の位置。</param>
        /// <param name="strAttribute">Embedded Attributes 内に指定された文字列。</param>
        /// <param name="bThrowException">
        /// 例外を発生するか否か。
        /// true: PrinterCommonException を発生する。
        /// false: 処理を終了する。
        /// </param>
        /// <returns>BCコマンド文字列。</returns>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            // Station 1 is replaced by the slip selection, and that station is used for every
            // capability lookup below.
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // Each rejection follows the same rule: with bThrowException a PrinterCommandException
            // carrying the error code is thrown, otherwise an empty array is returned before any
            // statistics are recorded.
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation))
            {
                if (bThrowException)
                {
                    //  Not supported
                    throw new PrinterCommandException(
                        111
                        , "BC is not supported."
                        );
                }
                return new byte[0];
            }

            // Key letters that separate the fields of the attribute string; the string must start
            // with the first key and end with the last one, or it is rejected.
            string strKyeY = "s";
            string strKeyF = "h";
            string strKeyW = "w";
            string strKeyT = "a";
            string strKeyS = "t";
            string strKeyD = "d";
            string strKeyE = "e";

            int[] index = new int[1];
            index[0] = 0;
            if (!strAttribute.StartsWith(strKyeY) || !strAttribute.EndsWith(strKeyE))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106
                        , "Embedded attribute is invalid. It does not match the attribute specification."
                        );
                }
                return new byte[0];
            }

            // Each ParseBarCodeAttribute call reads the value between two consecutive keys and
            // moves index[0] on, so the calls must stay in this order; the final position marks
            // where the data begins.
            int iCode = ParseBarCodeAttribute(strAttribute, strKyeY, strKeyF, ref index[0]);
            int iHeight = ParseBarCodeAttribute(strAttribute, strKeyF, strKeyW, ref index[0]);
            int iWidth = ParseBarCodeAttribute(strAttribute, strKeyW, strKeyT, ref index[0]);
            int iAlignment = ParseBarCodeAttribute(strAttribute, strKeyT, strKeyS, ref index[0]);
            int iHRIPosition = ParseBarCodeAttribute(strAttribute, strKeyS, strKeyD, ref index[0]);
            int iIndex1 = index[0];
            // A negative code, a non-positive height or width, or a data position beyond the last
            // character is rejected.
            int iLength = strAttribute.Length - 1;
            if (iCode < 0 || iHeight <= 0 || iWidth <= 0
                || iIndex1 < 0 || iLength < 0 || iIndex1 > iLength)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106
                        , "Embedded attribute is invalid. It does not match the attribute specification."
                        );
                }
                return new byte[0];
            }
            // The data is everything after iIndex1 except the final key character. For a
            // 10-character attribute with iIndex1 = 3, iLength is 9, and Substring(4, 5) takes
            // positions 4 to 8.
            string strDData = strAttribute.Substring(iIndex1 + 1, iLength - (iIndex1 + 1));

            //  Rotation
            int iRotationMode = m_objPrinterSetting.GetRotationMode();
            // Modes 257 and 258 share one check and 259 has another: each needs the mode to appear
            // in the station's rotation list; any other mode is not checked here.
            int[] aiRotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);
            if ((iRotationMode == 258 || iRotationMode == 257))
            {
                bool bDiffrerent = false;
                for (int i = 0; i < aiRotationList.Length; i++)
                {
                    if (aiRotationList[i] == iRotationMode)
                    {
                        bDiffrerent = true;
                        break;
                    }
                }
                if (!bDiffrerent)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(
                            -1
                            , "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90"
                            );
                    }
                    return new byte[0];
                }
            }
            if (iRotationMode == 259)
            {
                bool bDiffrerent = false;
                for (int i = 0; i < aiRotationList.Length; i++)
                {
                    if (aiRotationList[i] == iRotationMode)
                    {
                        bDiffrerent = true;
                        break;
                    }
                }
                if (!bDiffrerent)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(
                            -1
                            , "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180"
                            );
                    }
                    return new byte[0];
                }
            }

            //  FR(カスタムレシートプリント)にバーコードは印字不可
            if (iStation == 4)
            {
                if (bThrowException)
                {
                    //  Not supported
                    throw new PrinterCommandException(
                        111
                        , "BC is not supported."
                        );
                }
                return new byte[0];
            }

            // A partly filled line is ended first so the bar code starts at the beginning of a
            // line.
            ByteArray objESC_BC = new ByteArray();
            if (m_iCursorPosition != 0)
            {
                objESC_BC.Append("\n");
            }

            // Any rotation mode other than 1 asks the creator to build the bar code with bMemory
            // set.
            bool bMemory = false;
            if (iRotationMode != 1)
            {
                bMemory = true;
            }

            byte[] cCommand = new byte[0];
            BaseBarCodeCommandCreator objBarcodeCreator = null;
            BarCodeCommandStruct objBarCodeCommandStruct = null;
            try
            {
                // The symbology must be set on the service before CreateBarCodeInstance, which
                // takes the remaining layout values; the creator is then given the station's
                // resolution and printable area.
                m_objCommonPrinterService.SetBarCodeSymbology(iCode);
                objBarcodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iHeight, iWidth, iAlignment, iHRIPosition, iRotationMode);

                PrinterCommonProperties objPrinterProperties = m_objPrinterCommonProperties;
                objBarcodeCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
                objBarcodeCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
                //  印字可能領域
                objBarcodeCreator.SetPrintAreaX(objPrinterProperties.GetStnLineWidth(iStation));
                objBarcodeCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));
                //  HRIフォントサイズ
                if (iHRIPosition != -11)
                {
                    // With HRI position -11 the HRI font size is zero; otherwise its width is the
                    // default character width times the data length, so width 12 and 8 characters
                    // give 96, and its height is the station line height.
                    objBarcodeCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * strDData.Length);
                    objBarcodeCreator.SetHRIFontSizeY(objPrinterProperties.GetStnLineHeight(iStation));
                }
                else
                {
                    objBarcodeCreator.SetHRIFontSizeX(0);
                    objBarcodeCreator.SetHRIFontSizeY(0);
                }
                // The data is converted for the symbology before the creator builds the command.
                byte[] cData = m_objCommonPrinterService.ConvertBarCodeData(strDData, iCode);
                objBarCodeCommandStruct = objBarcodeCreator.CreateBarCodeCommand(iCode, cData, bMemory);
                cCommand = objBarCodeCommandStruct.GetCommand();
            }
            catch (IllegalParameterException)
            {
                // Parameter and bar code errors map to code 106 and any other failure to -1, all
                // under the bThrowException rule.
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106
                        , "Embedded attribute is invalid. It does not match the attribute specification."
                        );
                }
                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106
                        , "Embedded attribute is invalid. It does not match the attribute specification."
                        );
                }
                return new byte[0];
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        -1
                        , "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand"
                        );
                }
                return new byte[0];
            }
            // Height and width of the bar code are recorded in the statistics before the
            // empty-command check, so a bar code that yields no bytes is still counted.
            m_objPrintStruct.SetCharPrintedCount(
                objBarCodeCommandStruct.GetHeight(),
                objBarCodeCommandStruct.GetWidth(),
                m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);

            if (cCommand.Length == 0)
            {
                return new byte[0];
            }

            //  Command upside down
            if (iRotationMode == 259)
            {
                // For mode 259 the bar code is wrapped between GetCommandUpsideDown(false) and
                // GetCommandUpsideDown(true).
                objESC_BC.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            //  alignment
            if (m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
            {
                // An alignment command is added only when an alignment has been set (not -1) and
                // the station supports it.
                objESC_BC.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
            }
            objESC_BC.Append(cCommand);

            //  Command upside down
            if (iRotationMode == 259)
            {
                objESC_BC.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            // The station is looked up again the same way, and station 4 yields an empty result
            // here too.
            iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            if (iStation == 4)
            {
                return new byte[0];
            }

            // m_bESC_LineFeed is the flag CreatePrintCommand reads after CheckESC to close the
            // strike-through line and reset its width cursor; the character cursor returns to line
            // start.
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;

            return objESC_BC.GetBytes();

        }

        /// <summary>
        /// The test applies only when the current character set is 997 or equals the double-byte
        /// set; otherwise the result is false. For 932 and 950 a character is double-byte when that
        /// code page's encoder gives exactly two bytes; 936 is delegated; any other set, including
        /// 0, gives false, as does an encoder exception.
        /// </summary>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {                    
            if ((iCurrentCharset != 997) && (iKanjiSet != iCurrentCharset))
            {
                return false;
            }
            bool rtn = false;
            switch (iKanjiSet)
            {
                case 932:
                    try
                    {
                        char[] chardata = new Char[1];
                        chardata[0] = cCharacter;
                        if (System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(chardata, 0, chardata.Length, false) == 2)
                        {
                            rtn = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case 950:
                    try
                    {
                        char[] chardata = new Char[1];
                        chardata[0] = cCharacter;
                        if (System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(chardata, 0, chardata.Length, false) == 2)
                        {
                            rtn = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case 936:
                    rtn = CheckSimplifiedChineseMultiByte(cCharacter);
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// A character is a candidate when it is one of the two listed code points or when column 1
        /// of the width table holds 3, 4 or 5. A candidate must then encode to more than one byte
        /// in GB18030, or in GBK when the device's two-byte character setting is 8. A failing
        /// encoder counts as 0 bytes and so gives false, while a 4-byte GB18030 character still
        /// gives true.
        /// </summary>
        protected virtual bool CheckSimplifiedChineseMultiByte(char cText)
        {
            bool rtn = false;
            int length = 0;

            if (cText == '\x01f9' || cText == '\x1e2f')
            {
                rtn = true;
            }
            else
            {
                long CharAttribute = EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[cText, 1];
                if ((2 < CharAttribute && CharAttribute <= 5))
                {
                    rtn = true;
                }
                else
                {
                    rtn = false;
                }
            }

            if (rtn)
            {

                int kanjiSet = 54936; // GB18030
                if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
                {
                    kanjiSet = 20936; // GBK
                }

                try
                {
                    char[] chardata = new Char[1];
                    chardata[0] = cText;
                    length = System.Text.Encoding.GetEncoding(kanjiSet).GetEncoder().GetByteCount(chardata, 0, chardata.Length, false);
                }
                catch (Exception)
                {
                    length = 0;
                }

                if (length <= 1)
                {
                    rtn = false;
                }
            }
            return rtn;
        }
    }
}
