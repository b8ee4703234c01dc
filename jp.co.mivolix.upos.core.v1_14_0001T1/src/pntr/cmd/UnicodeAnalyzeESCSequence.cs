/*
 * Turns a string of print data into one byte array of printer commands, covering Unicode text,
 * embedded ESC '|' sequences, registered special characters and bar codes. CreatePrintCommand
 * walks the string one character at a time. It holds runs of text of the same width class as
 * pending and flushes each run into a UnicodeByteArray when a line break, escape sequence,
 * registered character, class change or line wrap occurs, and a strike-through helper receives the
 * same pieces. CreateBarCodeCommand builds one bar code from its attribute text and sets
 * m_bESC_LineFeed, which the ESC branch clears before CheckESC and reads after it.
 * Check2ByteCharUnicode and CheckSimplifiedChineseMultiByte decide which characters take two-byte
 * width and the kanji output path.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// Adds Unicode output to the common ESC sequence analyzer. Text goes through UnicodeByteArray
    /// using the code page, character table, international charset and kanji mode taken from
    /// UnicodePrinterSetting. At the end of each call the last three values are written back to the
    /// setting, so the next call starts from the state the printer was left in.
    /// </summary>
    public class UnicodeAnalyzeESCSequence : CommonAnalyzeESCSequence
    {
        //--------------------------------------------
        //  メソッド
        //--------------------------------------------

        //--------------------------------------------
        //  local
        //--------------------------------------------

        //------------------------------
        //  local variable
        //------------------------------

        /** <summary>デバイス情報ファイル名を格納する変数</summary> */
        private string m_strDeviceInfoFileName = "";

        /** <summary>ユニコード制御変数を格納する変数</summary> */
        protected jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeCharacterControl
            m_objUnicodeCharacterControl = null;

        //--------------------------------------------
        //  public
        //--------------------------------------------

        //------------------------------
        //  public method
        //------------------------------

        /// <summary>
        /// <para>デバイス情報ファイル名を設定する</para>
        /// </summary>
        /// <param name="strDeviceInfoFileName">
        ///  <para>デバイス情報ファイル名</para>
        /// </param>
        /// <returns>
        ///  <para>なし</para>
        /// </returns>
        public virtual void SetDeviceInfoFileName(
            string strDeviceInfoFileName)
        {

            //--------------------------------------
            //  メンバ変数に設定
            //--------------------------------------
            m_strDeviceInfoFileName = strDeviceInfoFileName;

            // The stored name is read only when CreatePrintCommand passes it to
            // UnicodeByteArray.SetDeviceInfoName. A change therefore affects the next command that
            // is built, not one that was already returned.
            return;
        }

        /// <summary>
        /// <para>ユニコードを制御するクラスを保持する</para>
        /// </summary>
        /// <param name="objUnicodeCharacterControl">
        ///  <para>ユニコード制御クラスオブジェクト</para>
        /// </param>
        /// <returns>
        ///  <para>なし</para>
        /// </returns>
        public virtual void SetUnicodeCharacterControl(
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeCharacterControl
                objUnicodeCharacterControl)
        {
            //--------------------------------------
            //  メンバ変数に設定
            //--------------------------------------
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;

            // Passing null turns off the registered-character branch of CreatePrintCommand,
            // because that branch checks for null first. While a control is set, each character it
            // reports as registered is replaced by the bytes from its GetCommand and is not held
            // as text.
            return;
        }

        /// <summary>
        /// <para>印刷コマンドを作成する</para>
        /// </summary>
        /// <param name="objPrinterProperties">
        ///  <para>デバイスプロパティ情報クラスオブジェクト</para>
        /// </param>
        /// <returns>
        ///  <para>作成された印刷コマンド</para>
        /// </returns>
        public override byte[] CreatePrintCommand(string strData,
                                                  jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties
                                                    objPrinterProperties,
                                                  jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting
                                                    objPrinterSetting)
        {
            //--------------------------------------
            //  local変数宣言
            //--------------------------------------

            //  印刷コマンド
            byte[] abyCommand = new byte[0];

            // Stays 0 unless the loop below finds 932, 936 or 950 in the supported list. The value
            // 0 forces kanji mode 0, and it makes Check2ByteCharUnicode return false for every
            // character.
            int iCharacterSet = 0;

            bool bExist_DBCS = false;

            int[] iaCharacterSupportList =
                objPrinterProperties.GetCharacterSetList();

            // Only the first supported double-byte code page counts. Example: for a list {100,
            // 936, 932} the loop stops at index 1, so iCharacterSet becomes 936 and 932 is
            // ignored.
            for (int j = 0; j < iaCharacterSupportList.Length; j++)
            {
                switch (iaCharacterSupportList[j])
                {
                    //  日本語
                    case 932:
                    //  簡体中国語
                    case 936:
                    //  中国語(繁体字)
                    case 950:
                        bExist_DBCS = true;
                        iCharacterSet = iaCharacterSupportList[j];
                        break;
                    default:
                        break;
                }
                if (bExist_DBCS)
                {
                    break;
                }

            }

            //--------------------------------------
            //  印字データが空文字ならば何もせず終了
            //--------------------------------------
            if (null == strData)
            {
                // A null string raises an exception, while an empty string returns a zero-length
                // command below. Callers can therefore tell the two apart.
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(
                    1004, "strData");
            }

            // An empty string still replaces m_objPrintStruct with new statistics for the current
            // station, so counts from an earlier call are not kept for this one.
            if (strData.Equals(""))
            {
                //--------------------------------------
                //  統計情報を作成する
                //--------------------------------------
                m_objPrintStruct =
                    new jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct(
                        objPrinterSetting.GetStation());

                return abyCommand;
            }

            if (null == objPrinterProperties)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(
                    1004, "objPrinterProperties");
            }

            if (null == objPrinterSetting)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(
                    1004, "objPrinterSetting");
            }

            // With no command creator, non-empty input returns an empty array. None of the members
            // set below are touched: the setting, properties, feed amount and statistics all keep
            // their earlier values.
            if (null == m_objCommandCreator)
            {
                return abyCommand;
            }

            //--------------------------------------
            //  プリンタ設定を設定する
            //--------------------------------------
            m_objPrinterSetting = objPrinterSetting;

            //--------------------------------------
            //  プリンタプロパティを設定する
            //--------------------------------------
            m_objPrinterCommonProperties = objPrinterProperties;

            //--------------------------------------
            //  マルチ文字での検索開始位置を初期化する
            //--------------------------------------
            int iStart = -1;

            //--------------------------------------
            //  マルチ文字か否かの情報
            //--------------------------------------
            bool bPreKanji = true;

            // bKanji picks the output path for the pending run when it is flushed: Append_Kanji
            // with iCharacterSet when true, Append_Unicode when false. bPreKanji is true only
            // until the first printable character, so that character always sets the mode when the
            // station allows kanji. iStart is -1 whenever no run is pending.
            bool bKanji = false;

            //--------------------------------------
            //  改行後にフィードする量（-1 はフィードが必要でないことを示す）
            //--------------------------------------
            m_iNeedFeed = -1;

            //--------------------------------------
            //  現在のステーション を取得する
            //--------------------------------------
            int iCurrentStation = objPrinterSetting.GetStation();

            //--------------------------------------
            //  統計情報を作成する
            //--------------------------------------
            m_objPrintStruct =
                new jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct(
                    iCurrentStation);

            // The loop reports line feeds and printed characters to this fresh statistics object
            // one at a time.
            m_objPrintStruct.ResetCountData();

            //--------------------------------------
            //  文字属性関連変数を初期化する
            //--------------------------------------
            ResetCharacterAttribute();

            //--------------------------------------
            //  String型に変換する
            //--------------------------------------
            string strConvertData = strData;

            //--------------------------------------
            //  データの総バイト数を取得する
            //--------------------------------------
            int iMaxLength = strConvertData.Length;

            //--------------------------------------
            //  印刷コマンドを用意する
            //--------------------------------------
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray stPrintCmd =
                new jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray();

            //  コードページを設定する
            if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct )
            {
                // Extension-font devices may define their own code page for each station and font
                // index. A result of -1 means none is defined, and then the property character set
                // is used, the same value that other devices get.
                int iFlexibleFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iCurrentStation, objPrinterSetting.GetFontIndex());

                if (iFlexibleFontCodePage != -1)
                {
                    stPrintCmd.SetCodePage(
                        iFlexibleFontCodePage);
                }
                else
                {
                    stPrintCmd.SetCodePage(
                        objPrinterProperties.GetCharacterSet());
                }
            }
            else
            {
                stPrintCmd.SetCodePage(
                    objPrinterProperties.GetCharacterSet());
            }

            //--------------------------------------
            //  文字テーブル値を設定する
            //--------------------------------------
            stPrintCmd.SetCharacterTable(
               ((jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.UnicodePrinterSetting)
                   m_objPrinterSetting).GetCharacterTableForUnicode());

            //--------------------------------------
            //  国別文字セット値を設定する
            //--------------------------------------
            stPrintCmd.SetInternationalCharset(
               ((jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.UnicodePrinterSetting)
                    m_objPrinterSetting).GetInternationalCharForUnicode());

            // When no double-byte code page is supported, kanji mode is forced to 0, so a mode
            // saved in the setting from an earlier call cannot bring back double-byte output.
            // Otherwise the mode the previous call wrote back is used again.
            if (iCharacterSet == 0)
            {
                 stPrintCmd.SetKanjiMode(0);
            }
            else
            {
                //--------------------------------------
                //  漢字モード値を設定する
                //--------------------------------------
                stPrintCmd.SetKanjiMode(
                   ((jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.UnicodePrinterSetting)
                        m_objPrinterSetting).GetKanjiModeForUnicode());
            }

            // The name is empty until SetDeviceInfoFileName is called. It is set before any text
            // is appended, so every Append call in the loop sees it.
            stPrintCmd.SetDeviceInfoName(m_strDeviceInfoFileName);

            // The device's two-byte character value is given to the buffer here.
            // CheckSimplifiedChineseMultiByte reads the same value when it picks its code page.
            stPrintCmd.SetTwoByteCharacter(
                m_objDeviceCapabilityStruct.GetTwoByteCharacter());

            m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iCurrentStation));

            // The strike-through helper gets the same code page, table, international charset,
            // kanji mode and double-byte code page as the output buffer, so it renders the text it
            // receives the same way.
            m_objESCStrikeThrough.Initialize(
                strData,
                m_objDeviceCapabilityStruct.GetHeadType(iCurrentStation),
                stPrintCmd.GetCodePage(),
                stPrintCmd.GetCharacterTable(),
                stPrintCmd.GetInternationalCharset(),
                stPrintCmd.GetKanjiMode(),
                iCharacterSet,
                m_objDeviceCapabilityStruct.GetTwoByteCharacter()
                );

                // The helper is seeded with the current attribute command, so a strike-through
                // line begins with the attributes in force at the start of the call.
                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

            String strConvertDataForSection="";
            // The station's line width is the limit for the wrap checks. It is compared with
            // m_iWidthCursor, which grows by character width times m_aiFontSize[0] for each
            // character.
            int iStationLineWidth = objPrinterProperties.GetStnLineWidth(iCurrentStation);
            // Cleared here and set again by any printable or registered character. After the loop
            // it tells whether anything visible was processed.
            m_bFirstData = false;
            // i can advance by more than one per pass: a '\r' right after '\n' is skipped, and an
            // escape sequence skips its own length. iMaxLength is read again after a logo is
            // inserted, so the bound can grow during the loop.
            for (int i = 0; i < iMaxLength; i++)
            {
                Char cTarget = strConvertData[i];
                // Pending text is flushed before the newline so it prints on the line it belongs
                // to. The strike-through command and the attribute command are then appended
                // before the '\n' itself.
                if (cTarget == '\n')
                {
                    if (-1 != iStart)
                    {
                        if (false == m_balignmentcheck)
                        {
                            // When m_balignmentcheck is false, these three bytes go in at position
                            // 0 of the whole buffer, ahead of everything already emitted, not at
                            // the current end. The flag is cleared after the flush.
                            byte[] abyAlignment = new byte[] { 0x1b, 0x61, 0x00 };
                            stPrintCmd.Insert(0, abyAlignment);
                        }
                        // Flushes the pending run from iStart up to the current index through the
                        // path bKanji selects. The helper receives the same text so it can build
                        // its overlay for that text.
                        strConvertDataForSection = ExtractStringData(
                                                    strConvertData, iStart, i);
                        // [ＭＤＣ４６６５９]
                        if (bKanji)
                        {
                            stPrintCmd.Append_Kanji(
                                strConvertDataForSection, iCharacterSet);
                        }
                        else
                        {
                            stPrintCmd.Append_Unicode(strConvertDataForSection);
                        }

                        m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                        //--------------------------------------
                        //  マルチ文字の検索開始位置を初期化する
                        //--------------------------------------
                        iStart = -1;

                        m_balignmentcheck = false;
                    }

                    // When strike-through is active for the finished line, its command is built
                    // against the buffer's current character table and followed by
                    // GetAttributeCommand() again, before the newline is appended.
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        stPrintCmd.Append(
                            m_objESCStrikeThrough.GetStrikeThroughCommand(stPrintCmd.GetCharacterTable()));

                        stPrintCmd.Append(
                            GetAttributeCommand());
                    }

                    // Restarting the helper at every line end limits each strike-through to one
                    // printed line. Seeding it with the attribute command matches what was done
                    // before the loop.
                    m_objESCStrikeThrough.Initialize();

                    m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                    stPrintCmd.Append("\n");
                    // Both cursors go back to 0. m_iWidthCursor drives wrapping, while
                    // m_iCursorPosition tells the '\r' branch and the final SetBuffer call whether
                    // the current line holds any characters.
                    m_iWidthCursor = 0;
                    //--------------------------------------
                    //  カーソル位置を更新する
                    //--------------------------------------
                    m_iCursorPosition = 0;

                    //--------------------------------------
                    //  改行量を増やす
                    //--------------------------------------
                    if (m_iNeedFeed == -1)
                    {
                        // -1 means no feed is needed. Any line break or printed character moves it
                        // to 0, and nothing in this method sets it above 0.
                        m_iNeedFeed = 0;
                    }

                    // \r\nと続いた時に、改行の後に\rを検出してはならないため、ここでの処理としている
                    if (i < iMaxLength - 1 && strConvertData[i + 1] == '\r')
                    {
                        i++;
                    }
                    // One line feed is counted for each '\n'. A '\r' skipped after it is neither
                    // printed nor counted.
                    m_objPrintStruct.SetLineFeedCount(1);
                }
                else if (cTarget == '\r')
                {
                    // A '\r' flushes pending text in the same way as '\n'. It ends the line only
                    // when the line has content and the next character is not '\n'. Example: in
                    // "AB\rC" the cursor is 2 and the next character is 'C', so a newline is
                    // emitted. A '\r' at the start of a line, or one followed by '\n', emits
                    // nothing here.
                    if (-1 != iStart)
                    {
                        strConvertDataForSection = ExtractStringData(
                                                    strConvertData, iStart, i);
                        // [ＭＤＣ４６６５９]
                        if (bKanji)
                        {
                            stPrintCmd.Append_Kanji(
                                strConvertDataForSection, iCharacterSet);
                        }
                        else
                        {
                            stPrintCmd.Append_Unicode(strConvertDataForSection);
                        }
                            
                        // The flushed run goes to the strike-through helper, as in every other
                        // flush, even when no line break follows.
                        m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);
                        //--------------------------------------
                        //  マルチ文字の検索開始位置を初期化する
                        //--------------------------------------
                        iStart = -1;
                    }

                    //--------------------------------------
                    //  カーソル位置にデータ無しで
                    //  連続しているCRLF（CRCRLF）は、
                    //  片方を削除する
                    //--------------------------------------
                    if (0 != m_iCursorPosition &&
                        (i >= iMaxLength - 1 || strConvertData[i + 1] != '\n'))
                    {
                        // These steps match the '\n' branch: strike-through is closed and
                        // restarted, and the width cursor resets to 0 before the newline is
                        // chosen.
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            stPrintCmd.Append(
                                m_objESCStrikeThrough.GetStrikeThroughCommand(stPrintCmd.GetCharacterTable()));

                            stPrintCmd.Append(
                                GetAttributeCommand());
                        }

                        m_objESCStrikeThrough.Initialize();

                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                        m_iWidthCursor = 0;
                        // Both branches append "\n" and move the feed amount to 0. Only the branch
                        // taken when m_abCanCR is false for the station reports a line feed to the
                        // statistics.
                        if (m_abCanCR[iCurrentStation])
                        {
                            stPrintCmd.Append("\n");

                            //--------------------------------------
                            //  改行量を増やす
                            //--------------------------------------
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }
                        else
                        {
                            stPrintCmd.Append("\n");

                            //--------------------------------------
                            //  印字ページ数を更新する
                            //--------------------------------------
                            m_objPrintStruct.SetLineFeedCount(1);

                            //--------------------------------------
                            //  改行量を増やす
                            //--------------------------------------
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }

                        }

                        //--------------------------------------
                        //  カーソル位置を更新する
                        //--------------------------------------
                        m_iCursorPosition = 0;

                    }
                }
                else if ((iMaxLength - 1 > i) &&
                         (strConvertData[i + 1] == '|') &&
                         (cTarget == 0x1b))
                {
                    // An ESC followed by '|' starts an embedded sequence. The test i < iMaxLength
                    // - 1 keeps the read of strConvertData[i + 1] inside the string. Pending text
                    // is flushed first so its bytes come before the sequence's bytes.
                    if (-1 != iStart)
                    {
                        strConvertDataForSection = ExtractStringData(
                                                    strConvertData, iStart, i);
                        // [ＭＤＣ４６６５９]
                        if (bKanji)
                        {
                            stPrintCmd.Append_Kanji(
                                strConvertDataForSection, iCharacterSet);
                        }
                        else
                        {
                            stPrintCmd.Append_Unicode(strConvertDataForSection);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                        //--------------------------------------
                        //  マルチ文字の検索開始位置を初期化する
                        //--------------------------------------
                        iStart = -1;
                    }

                    // A one-element array that serves as an out value: CheckESC, which starts
                    // reading two characters past the ESC, stores there how many characters it
                    // consumed. If CheckESC throws, the empty catch skips all appends. Example: if
                    // it throws before writing, i stays on the ESC and the loop then moves on to
                    // the '|', which is treated as a printable character.
                    int[] iaSize = new int[1];
                    try
                    {
                        //  改行コマンドを出力するか
                        m_bESC_LineFeed = false;

                        // m_bESC_LineFeed is cleared just before this call, so a true value
                        // afterwards can come only from this sequence, for example from
                        // CreateBarCodeCommand, which sets it.
                        byte[] abyEscapeCommand = 
                            CheckESC(strConvertData, i + 2, iaSize, false);

                        // When the sequence broke the line, strike-through for the old line is
                        // closed and restarted and the width cursor resets, as for '\n'. The
                        // sequence bytes are appended after the strike-through bytes.
                        if (m_bESC_LineFeed)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                stPrintCmd.Append(
                                    m_objESCStrikeThrough.GetStrikeThroughCommand(stPrintCmd.GetCharacterTable()));

                                stPrintCmd.Append(
                                    GetAttributeCommand());
                            }

                            m_objESCStrikeThrough.Initialize();

                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            m_iWidthCursor = 0;
                        }

                        stPrintCmd.Append(abyEscapeCommand);
                        // Only sequences that stay on the line go to the strike-through helper.
                        // Bytes of a line-breaking sequence, such as a bar code, are not passed to
                        // it.
                        if (!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(abyEscapeCommand);
                        }
                    }
                    catch {}

                    //--------------------------------------
                    //  データサイズが２以上なら、
                    //  Escシーケンスが含まれていることを設定する
                    //--------------------------------------
                    if (iaSize[0] > 1)
                    {
                        // A consumed size above 1 marks the setting as containing an escape
                        // sequence. After this, i is moved forward by that size.
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }

                    //--------------------------------------
                    //  ループインデックスを加算する
                    //--------------------------------------
                    i = i + iaSize[0];

                    //--------------------------------------
                    //  ロゴ指定の有無を確認
                    //--------------------------------------
                    if (0 != m_iLogoType)
                    {
                        //--------------------------------------
                        //  ロゴ情報をコマンドに挿入する
                        //--------------------------------------
                        strConvertData = InsertLogo(
                                             strConvertData, (i + 1), m_iLogoType);
                        // A logo is inserted at i + 1, the next index the loop reads. iMaxLength
                        // is refreshed so the inserted characters are processed by the following
                        // passes.
                        iMaxLength = strConvertData.Length;
                    }
                }
                else if (null != m_objUnicodeCharacterControl &&
                    m_objUnicodeCharacterControl.IsRegistered(cTarget))
                {
                    //--------------------------------------------------
                    //  保持している文字列が存在しているかを確認する
                    //--------------------------------------------------
                    if (-1 != iStart)
                    {
                        // A registered character is never held as pending text. Any pending run is
                        // flushed, and the character's command bytes are appended directly further
                        // down.
                        strConvertDataForSection = ExtractStringData(
                                                    strConvertData, iStart, i);
                        // [ＭＤＣ４６６５９]
                        if (bKanji)
                        {
                            stPrintCmd.Append_Kanji(
                                strConvertDataForSection, iCharacterSet);
                        }
                        else
                        {
                            stPrintCmd.Append_Unicode(strConvertDataForSection);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                        //--------------------------------------
                        //  文字列の検索開始位置を初期化する
                        //--------------------------------------
                        iStart = -1;
                    }

                    //------------------------------------------
                    //  ディップスイッチ設定を取得する
                    //------------------------------------------
                    int iISetInfo = stPrintCmd.GetISetInfo( );
                    int iTableInfo = stPrintCmd.GetTableInfo( );
                    // The buffer's current character set, table and kanji mode are read at this
                    // point in the text. GetCommand receives them together with the character.
                    int iKanjiModeInfo = stPrintCmd.GetKanjiMode( );

                     byte[] abyCommand2 = new byte[0];

                     //------------------------------------
                     //  ユニコードコマンドを取得する
                     //------------------------------------
                    if (65535 == iISetInfo)
                    {
                        // 65535 is treated as unset for both the set and table values and passed
                        // as 0.
                        iISetInfo = 0;
                    }
                    if (65535 == iTableInfo)
                    {
                        iTableInfo = 0;
                    }
                    // A kanji mode of -1 becomes 2 when a double-byte code page was found and 0
                    // otherwise. Example: iCharacterSet 936 with mode -1 passes 2 to GetCommand.
                    if(-1 == iKanjiModeInfo)
                    {
                        if(iCharacterSet != 0)
                        {
                            iKanjiModeInfo = 2;
                        }
                        else
                        {
                            iKanjiModeInfo = 0;
                        }
                    }

                    abyCommand2 = m_objUnicodeCharacterControl.GetCommand(
                        cTarget, iISetInfo, iTableInfo, iKanjiModeInfo );

                    // A registered character counts as visible data, increases the text cursor and
                    // the printed-character count, and sets the feed amount to 0 if it was -1.
                    m_bFirstData = true;

                    //--------------------------------------
                    //  改行の量を増やす
                    //--------------------------------------
                    if (-1 == m_iNeedFeed)
                    {
                        m_iNeedFeed = 0;
                    }

                    //--------------------------------------
                    //  カーソル位置を更新する
                    //--------------------------------------
                    m_iCursorPosition = m_iCursorPosition + 1;

                    m_objPrintStruct.SetCharPrintedCount(1);

                    // The width step is the character width times m_aiFontSize[0]. Example: width
                    // 12 and factor 2 add 24 to m_iWidthCursor.
                    int iMagnificationHeightByText =
                        m_aiFontSize[0];

                    int iCharacterWidth =
                        objPrinterSetting.GetCurrentCharWidth();

                    // bKanji is updated even though no run is pending. It carries into the class
                    // comparison made for the next printable character. Word characters use the
                    // two-byte width.
                    if (!m_objUnicodeCharacterControl.IsWordChar(cTarget))
                    {
                        bKanji = false;
                    }
                    else
                    {
                        bKanji = true;
                        iCharacterWidth = objPrinterSetting.GetCurrent2ByteCharWidth();
                    }


                    //----------------------------------------
                    //  ストライクスルー印字するか否かを確認
                    //----------------------------------------
                    if(m_objESCStrikeThrough.GetStrikeThroughProcessingEnable())
                    { 
                        //--------------------------------------
                        //  印字幅（＋今から印字する文字の幅）が
                        //  プリンタの印字域よりも大きいか
                        //--------------------------------------
                        if (m_iWidthCursor +
                              iCharacterWidth * iMagnificationHeightByText > iStationLineWidth)
                        {
                            //--------------------------------------
                            //  保持している文字列が存在しているかどうかを確認する
                            //--------------------------------------
                            if (-1 != iStart)
                            {
                                if (false == m_balignmentcheck)
                                {
                                    byte[] abyAlignment = new byte[] { 0x1b, 0x61, 0x00 };
                                    stPrintCmd.Insert(0, abyAlignment);
                                }
                                strConvertDataForSection = ExtractStringData(
                                                            strConvertData, iStart, i);
                                // [ＭＤＣ４６６５９]
                                if (bKanji)
                                {
                                    stPrintCmd.Append_Kanji(
                                        strConvertDataForSection, iCharacterSet);
                                }
                                else
                                {
                                    stPrintCmd.Append_Unicode(strConvertDataForSection);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                                //--------------------------------------
                                //  文字列の検索開始位置を初期化する
                                //--------------------------------------
                                iStart = -1;

                                m_balignmentcheck = false;
                            }
                            // When the character would pass the line width, the line is closed as
                            // for '\n', but no line feed is counted. The width cursor then
                            // restarts and this character's width is added. Example: cursor 500
                            // plus 24 exceeds a width of 512, so a newline is appended and the
                            // cursor ends at 24.
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                stPrintCmd.Append(
                                    m_objESCStrikeThrough.GetStrikeThroughCommand(stPrintCmd.GetCharacterTable()));

                                stPrintCmd.Append(
                                    GetAttributeCommand());
                            }

                            m_objESCStrikeThrough.Initialize();

                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            // The wrap newline is appended before the character's command, so an
                            // overflowing registered character prints at the start of the next
                            // line.
                            stPrintCmd.Append("\n");


                            //--------------------------------------
                            //  カーソル位置を更新する
                            //--------------------------------------
                            m_iCursorPosition = 0;

                            //--------------------------------------
                            //  改行の量を増やす
                            //--------------------------------------
                            if (-1 == m_iNeedFeed)
                            {
                                m_iNeedFeed = 0;
                            }

                            m_iWidthCursor = 0;
                        }
                        //--------------------------------------
                        //  印字幅を更新する
                        //--------------------------------------
                        m_iWidthCursor += iCharacterWidth *
                            iMagnificationHeightByText;

                    }
                     // The command bytes go straight into the buffer. For this character the
                     // strike-through helper receives ' ' with the current bKanji flag.
                     stPrintCmd.Append(abyCommand2);

                    m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanji);
                }
                   
                    // スパコンの領域も通常文字として印字する
                else if ((cTarget > 0x1F))
                {
                    // Any character above 0x1F that did not match an earlier branch is held as
                    // text. It increases the cursor and sets the feed amount to 0 if it was -1.
                    m_bFirstData = true;
                    //--------------------------------------
                    //  改行の量を増やす
                    //--------------------------------------
                    if (-1 == m_iNeedFeed)
                    {
                        m_iNeedFeed = 0;
                    }

                    //--------------------------------------
                    //  カーソル位置を更新する
                    //--------------------------------------
                    m_iCursorPosition = m_iCursorPosition + 1;

                    // Only 0x21 to 0x7E are counted here, so spaces add nothing. Characters above
                    // 0x7F are counted in the single-byte branch below and two-byte characters in
                    // theirs. Example: "A B" adds 2.
                    if(cTarget>0x20 && cTarget < 0x7F)
                        m_objPrintStruct.SetCharPrintedCount(1);

                    int iMagnificationHeightByText =
                        m_aiFontSize[0];
                    
                    int iCharacterWidth =
                        objPrinterSetting.GetCurrentCharWidth();

                     // The pending run is flushed and switched to kanji only if the class differs
                     // from the run's class or this is the first printable character, and only if
                     // m_abKanji allows kanji on the station. Otherwise the character joins the
                     // pending run whatever its class. Example: with 932 as both code pages, "ab漢"
                     // flushes "ab" through Append_Unicode and starts a kanji run at the third
                     // character.
                     if (Check2ByteCharUnicode(cTarget, iCharacterSet,
                        objPrinterProperties.GetCharacterSet()))
                    {
                        //--------------------------------------------------
                        //  今から印字するデータの文字列の種類とそれまでの
                        //  文字列の種類とで文字列の種類が異なるか確認する
                        //--------------------------------------------------
                        if (((false == bKanji) || (bPreKanji)) && m_abKanji[iCurrentStation])
                        {
                            //--------------------------------------
                            //  保持している文字列が存在しているかを確認する
                            //--------------------------------------
                            if (-1 != iStart)
                            {
                                strConvertDataForSection = ExtractStringData(
                                                            strConvertData, iStart, i);
                                // [ＭＤＣ４６６５９]
                                if (bKanji)
                                {
                                    stPrintCmd.Append_Kanji(
                                        strConvertDataForSection, iCharacterSet);
                                }
                                else
                                {
                                    stPrintCmd.Append_Unicode(strConvertDataForSection);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                                //--------------------------------------
                                //  文字列の検索開始位置を初期化する
                                //--------------------------------------
                                iStart = -1;
                            }

                            //--------------------------------------
                            //  マルチ文字モードに変更する
                            //--------------------------------------
                            bKanji = true;

                        }

                        // A two-byte character always uses the two-byte width for wrapping, even
                        // when the station does not allow kanji and the run stays on the Unicode
                        // path.
                        iCharacterWidth = objPrinterSetting.GetCurrent2ByteCharWidth();

                        //--------------------------------------
                        //  印字ページ数を更新する
                        //--------------------------------------
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        //--------------------------------------------------
                        //  今から印字するデータの文字列の種類とそれまでの
                        //  文字列の種類とで文字列の種類が異なるか確認する
                        //--------------------------------------------------
                        if (((true == bKanji) || (bPreKanji)) && m_abKanji[iCurrentStation])
                        {
                            //--------------------------------------
                            //  保持している文字列が存在しているかを確認する
                            //--------------------------------------
                            if (-1 != iStart)
                            {
                                // Mirror of the two-byte case: a single-byte character after a
                                // kanji run, or the first printable character, flushes the run and
                                // switches to Unicode output, again only when the station allows
                                // kanji.
                                strConvertDataForSection = ExtractStringData(
                                                            strConvertData, iStart, i);
                                // [ＭＤＣ４６６５９]
                                if (bKanji)
                                {
                                    stPrintCmd.Append_Kanji(
                                        strConvertDataForSection, iCharacterSet);
                                }
                                else
                                {
                                    stPrintCmd.Append_Unicode(strConvertDataForSection);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                                //--------------------------------------
                                //  文字列の検索開始位置を初期化する
                                //--------------------------------------
                                iStart = -1;
                            }

                            //--------------------------------------
                            //  1バイトモードに変更する
                            //--------------------------------------
                            bKanji = false;
                        }
                        if (cTarget > 0x7F)
                            m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    // From here on, only a real change of character class causes a switch of mode.
                    bPreKanji = false; 
                    
                    //----------------------------------------
                    //  ストライクスルー印字するか否かを確認
                    //----------------------------------------
                    if(m_objESCStrikeThrough.GetStrikeThroughProcessingEnable())
                    { 
                        //--------------------------------------
                        //  印字幅（＋今から印字する文字の幅）が
                        //  プリンタの印字域よりも大きいか
                        //--------------------------------------
                        if (m_iWidthCursor +
                            iCharacterWidth * iMagnificationHeightByText >
                            iStationLineWidth)
                        {
                            //--------------------------------------
                            //  保持している文字列が存在しているかどうかを確認する
                            //--------------------------------------
                            if (-1 != iStart)
                            {
                                // Unlike in the registered branch, a run may be pending here. It
                                // is flushed up to but not including the current character.
                                // Because iStart is then -1, the character starts a new run after
                                // the wrap newline.
                                if (false == m_balignmentcheck)
                                {
                                    byte[] abyAlignment = new byte[] { 0x1b, 0x61, 0x00 };
                                    // The same insert at position 0 as in the '\n' branch, done
                                    // only when no alignment was recorded and only when a run was
                                    // pending.
                                    stPrintCmd.Insert(0, abyAlignment);
                                }
                                strConvertDataForSection = ExtractStringData(
                                                            strConvertData, iStart, i);
                                // [ＭＤＣ４６６５９]
                                if (bKanji)
                                {
                                    stPrintCmd.Append_Kanji(
                                        strConvertDataForSection, iCharacterSet);
                                }
                                else
                                {
                                    stPrintCmd.Append_Unicode(strConvertDataForSection);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                                //--------------------------------------
                                //  文字列の検索開始位置を初期化する
                                //--------------------------------------
                                iStart = -1;

                                m_balignmentcheck = false;
                            }
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                stPrintCmd.Append(
                                    m_objESCStrikeThrough.GetStrikeThroughCommand(stPrintCmd.GetCharacterTable()));

                                stPrintCmd.Append(
                                    GetAttributeCommand());
                            }

                            m_objESCStrikeThrough.Initialize();

                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            stPrintCmd.Append("\n");

                            //--------------------------------------
                            //  カーソル位置を更新する
                            //--------------------------------------
                            m_iCursorPosition = 0;

                            //--------------------------------------
                            //  改行の量を増やす
                            //--------------------------------------
                            if (-1 == m_iNeedFeed)
                            {
                                m_iNeedFeed = 0;
                            }

                            // The width cursor resets to 0 and then takes this character's width
                            // below, so the new line starts with the wrapped character already
                            // counted.
                            m_iWidthCursor = 0;
                        }
                        //--------------------------------------
                        //  印字幅を更新する
                        //--------------------------------------
                        m_iWidthCursor += iCharacterWidth *
                            iMagnificationHeightByText;
                    }
                    //--------------------------------------
                    //  マルチ文字の開始位置を更新する
                    //--------------------------------------
                    if (-1 == iStart)
                    {
                        // iStart is set only when no run is pending, so consecutive characters of
                        // one class extend the same run until something flushes it.
                        iStart = i;
                    }

                }
                else
                {
                    //--------------------------------------
                    //  保持している文字列が存在しているかを確認する
                    //--------------------------------------
                    if (-1 != iStart)
                    {
                        // Control characters not handled above, including an ESC that is not
                        // followed by '|', end the pending run. They are appended as they are,
                        // without moving either cursor.
                        strConvertDataForSection = ExtractStringData(
                                                    strConvertData, iStart, i);
                        // [ＭＤＣ４６６５９]
                        if (bKanji)
                        {
                            stPrintCmd.Append_Kanji(
                                strConvertDataForSection, iCharacterSet);
                        }
                        else
                        {
                            stPrintCmd.Append_Unicode(strConvertDataForSection);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                        //--------------------------------------
                        //  保持している文字列を初期化する
                        //--------------------------------------
                        iStart = -1;
                    }


                    stPrintCmd.Append(cTarget);
                }
            }

            //--------------------------------------
            //  保持している文字列が存在しているかを確認する
            //--------------------------------------
            if (-1 != iStart)
            {
                // Text still pending at the end is flushed through strConvertData.Length.
                // Strike-through for this last line is appended only when a run was pending, with
                // no attribute command or newline after it.
                strConvertDataForSection = ExtractStringData(
                                            strConvertData, iStart, strConvertData.Length);
                // [ＭＤＣ４６６５９]
                if (bKanji)
                {
                    stPrintCmd.Append_Kanji(
                        strConvertDataForSection, iCharacterSet);
                }
                else
                {
                    stPrintCmd.Append_Unicode(strConvertDataForSection);
                }
                m_objESCStrikeThrough.AddStrikeThroughData(strConvertDataForSection, bKanji);

                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    stPrintCmd.Append(
                        m_objESCStrikeThrough.GetStrikeThroughCommand(stPrintCmd.GetCharacterTable()));
                }

                //--------------------------------------
                //  保持している文字列を初期化する
                //--------------------------------------
                iStart = -1;
            }

            // CreateNormalCommand is appended after all text, and attributes are reset so the next
            // call starts from the defaults.
            stPrintCmd.Append(CreateNormalCommand());

            //--------------------------------------
            //  文字属性関連変数を初期化する
            //--------------------------------------
            ResetCharacterAttribute();

            // SetBuffer is told whether the last line holds characters without a line end. A
            // cursor of 0 after a newline, a line break from a sequence, or no text at all means
            // it does not.
            m_objPrinterSetting.SetBuffer(0 != m_iCursorPosition);

            //--------------------------------------
            //  印刷コマンドを取得する
            //--------------------------------------
            abyCommand = stPrintCmd.GetBytes();
            
            //--------------------------------------
            //  文字テーブル値を取得する
            //--------------------------------------
            objPrinterSetting.SetCharacterTableForUnicode(
                stPrintCmd.GetCharacterTable()
            );

            //--------------------------------------
            //  国別文字セット値を取得する
            //--------------------------------------
            objPrinterSetting.SetInternationalCharForUnicode(
                stPrintCmd.GetInternationalCharset()
            );

            //--------------------------------------
            //  漢字モード値を取得する
            //--------------------------------------
            objPrinterSetting.SetKanjiModeForUnicode(
                stPrintCmd.GetKanjiMode()
            );
            // The code page is not written back, so each call chooses it again from the font or
            // the properties. Character table, international charset and kanji mode carry over to
            // the next call through the setting.
            return abyCommand;
        }

        /// <summary>
        /// <para>バーコードのESCシーケンスから
        /// 印刷コマンドを作成する</para>
        /// </summary>
        /// <param name="iNumber">
        ///  <para>予備領域</para>
        /// </param>
        /// <param name="strAttribute">
        ///  <para>バーコードのESCシーケンス</para>
        /// </param>
        /// <returns>
        ///  <para>作成された印刷コマンド</para>
        /// </returns>
        protected override byte[] CreateBarCodeCommand(
            int iNumber,
            string strAttribute, Boolean bThrowException)
        {
            //------------------------------
            //  local変数宣言
            //------------------------------
            int station = m_objPrinterSetting.GetStation();

            // Station 1 is replaced by the setting's slip selection before any lookup, so every
            // check below uses the selected station. Example: station 1 with slip selection 4 ends
            // at the station 4 check.
            if(station == 1 )
                station = m_objPrinterSetting.GetSlipSelection();


            // ステーションがバーコードをサポートしてるかを確認
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(station))
            {
                // For each rejection before the bar code is built, bThrowException chooses between
                // a PrinterCommandException and an empty array. Callers that pass false get zero
                // bytes and no other signal.
                if(bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        111, "BC is not supported.");
                }
                return new byte[0] ;
            }

            //  ディメンジョンシンボル 開始文字
            string strSectionStart = "s";
            //  ディメンジョンシンボル サイズ区切り文字
            string strSectionHigh = "h";
            //  ディメンジョンシンボル サイズ区切り文字
            string strSectionWidth = "w";
            //  ディメンジョンシンボル アライメント区切り文字
            string strSectionAlignment = "a";
            //  ディメンジョンシンボル 文字種区切り文字
            string strSectionType = "t";
            //  ディメンジョンシンボル 誤り訂正レベル区切り文字
            string strSectionDifDegree = "d";
            //  ディメンジョンシンボル 終端文字
            string strSectionEnd = "e";

            // インデックスを初期化する
            int[] iaOldIndex = new int[1]; iaOldIndex[0] = 0;

            // 属性の開始文字の確認
            if (!strAttribute.StartsWith(strSectionStart)
             || !strAttribute.EndsWith(strSectionEnd))
            {
                // The attribute must start with 's' and end with 'e'. The fields are then read in
                // the fixed order s, h, w, a, t, and each parse continues from the index that the
                // previous one left in iaOldIndex[0].
                if(bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            // ディメンジョンタイプ を取得
            int iSymbology = ParseBarCodeAttribute(strAttribute,
                                 strSectionStart, strSectionHigh, ref iaOldIndex[0]);

            // サイズ(高さ) を取得
            int iHeight = ParseBarCodeAttribute(strAttribute,
                                 strSectionHigh, strSectionWidth, ref iaOldIndex[0]);

            // サイズ(幅) を取得
            int iWidth = ParseBarCodeAttribute(strAttribute,
                                 strSectionWidth, strSectionAlignment, ref iaOldIndex[0]);

            // アライメントを取得
            int iBarCodeAlignment = ParseBarCodeAttribute(strAttribute,
                                 strSectionAlignment, strSectionType, ref iaOldIndex[0]);

            // 文字種を取得
            int iDataType = ParseBarCodeAttribute(strAttribute,
                                 strSectionType, strSectionDifDegree, ref iaOldIndex[0]);

            // 印字データの開始位置と終端位置を取得
            int iDataStart = iaOldIndex[0];
            // The last character is the 'e' checked above, so it is left out of the data.
            int iDataEnd = strAttribute.Length - 1;

            // A negative symbology, a height or width of 0 or less, or a data start beyond the end
            // rejects the attribute. Otherwise the text runs from one past iDataStart to just
            // before 'e'. Example: a 20-character attribute with iDataStart 10 gives Substring(11,
            // 8), which is indices 11 to 18.
            if (iSymbology < 0 ||
                iHeight <= 0 || iWidth <= 0 ||
                iDataStart<0 ||
                iDataEnd<0   ||
                iDataStart>iDataEnd)
            {
                if (bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            //セクション：印字文字の抽出
            string strText = strAttribute.Substring(iDataStart + 1, iDataEnd - (iDataStart + 1));

            // 回転印字指定を確認
            int iRotation = m_objPrinterSetting.GetRotationMode();

            // ステーション毎のバーコードの回転印字情報を取得
            int[] iaBarCodeRotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(station);

            // 90°、270°回転印字の場合は回転印字が出来るかを確認する
            if (iRotation == jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CommandConst.PTR_RP_RIGHT90 ||
                iRotation == jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CommandConst.PTR_RP_LEFT90)
            {
                // A 90-degree rotation in either direction is accepted only if that exact rotation
                // value appears in the station's bar code rotation list.
                bool bRotate = false;
                for (int i = 0; i < iaBarCodeRotationList.Length; i++ )
                {
                    if (iaBarCodeRotationList[i] == iRotation)
                    {
                        bRotate = true;
                        break;
                    }
                }
                //--------------------------------------
                //  対応していなければ
                //  IllegalException
                //--------------------------------------
                if (bRotate == false)
                {
                    if (bThrowException)
                    {
                        throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                            -1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    return new byte[0];
                }
            }

            // 180°回転印字の場合は回転印字が出来るかを確認する
            if (iRotation == jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CommandConst.PTR_RP_ROTATE180)
            {
                // 180 degrees is checked the same way, and a missing entry has its own message.
                bool bRotate = false;
                for (int i = 0; i < iaBarCodeRotationList.Length; i++)
                {
                    if (iaBarCodeRotationList[i] == iRotation)
                    {
                        bRotate = true;
                        break;
                    }
                }
                if (bRotate == false)
                {
                    if (bThrowException)
                    {
                        throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                            -1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    return new byte[0];
                }
            }

            // Station 4 never produces a bar code from this method, whether or not it reports bar
            // code capability.
            if( station == 4 )
            {
                //--------------------------------------
                //  IllegalException
                //--------------------------------------
                if (bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        111, "BC is not supported.");
                }
                return new byte[0];
            }

            //--------------------------------------
            //  バーコード印刷データを用意
            //--------------------------------------
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objPrintCommand =
                new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();

            // A bar code always starts on its own line: a newline is put in front when the text
            // cursor is not at column 0.
            if (0 != m_iCursorPosition)
            {
                objPrintCommand.Append("\n");
            }

            //--------------------------------------
            //バーコード 回転印字設定
            //--------------------------------------
            //　270°、180°、90°回転の場合
            bool bUpsideDown = false;
            // Any rotation other than normal, 180 included, asks the creator for upside-down
            // output. For 180 the bar code is also wrapped in upside-down off and on commands
            // further down.
            if (iRotation != jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CommandConst.PTR_RP_NORMAL)
            {
                bUpsideDown = true;
            }

            //--------------------------------------
            // arfter process of set HRI position
            //--------------------------------------
            byte[] abyCommand = new byte[0];
            jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BaseBarCodeCommandCreator objBarCodeCommandCreator = null;
            jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeCommandStruct stBarCodeStruct = null;
            // The creator is built from the parsed height, width, alignment, text type and
            // rotation. It then gets the station's dots per inch, line width and maximum page
            // height before the text is converted and the command is made.
            try
            {
                //change font type for HRI
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
                // Create creator
                objBarCodeCommandCreator =
                    m_objCommonPrinterService.CreateBarCodeInstance(
                    station,
                    iHeight, iWidth, iBarCodeAlignment, iDataType, iRotation);

                //  プリンタプロパティ情報クラスを取得する
                jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties
                    objProperty = m_objPrinterCommonProperties;

                objBarCodeCommandCreator.SetPrintDpiX(
                    m_objDeviceCapabilityStruct.GetPrintDpiX(station));

                objBarCodeCommandCreator.SetPrintDpiY(
                    m_objDeviceCapabilityStruct.GetPrintDpiY(station));

                objBarCodeCommandCreator.SetPrintAreaX(
                    objProperty.GetStnLineWidth(station));

                objBarCodeCommandCreator.SetPrintAreaY(
                    m_objDeviceCapabilityStruct.GetMaxPageHeight(station));

                // With human-readable text, its area is the default character width times the text
                // length, by the line height. Example: width 12 and 10 characters give 120. With
                // PTR_BC_TEXT_NONE both sizes are 0.
                if (iDataType != Constants.PTR_BC_TEXT_NONE)
                {
                    objBarCodeCommandCreator.SetHRIFontSizeX(
                        m_objDeviceCapabilityStruct.GetDefaultCharWidth(station) * strText.Length);
                    objBarCodeCommandCreator.SetHRIFontSizeY(
                        objProperty.GetStnLineHeight(station));
                }
                else
                {
                    objBarCodeCommandCreator.SetHRIFontSizeX(0);
                    objBarCodeCommandCreator.SetHRIFontSizeY(0);
                }

                // The text is converted to bytes for the symbology before CreateBarCodeCommand
                // runs, so conversion errors fall into the same catches below.
                byte[] abyPrintData = 
                    m_objCommonPrinterService.ConvertBarCodeData(
                        strText, iSymbology);
                stBarCodeStruct = objBarCodeCommandCreator.CreateBarCodeCommand(iSymbology, abyPrintData, bUpsideDown);
                abyCommand = stBarCodeStruct.GetCommand();
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
                // Parameter and bar code errors map to code 106 with the attribute message. Any
                // other exception maps to -1.
                if (bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (System.Exception)
            {
                if (bThrowException)
                {
                    throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException(
                        -1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
                }
                return new byte[0];
            }
            
            //CharacterPotisionでの印字のために追加する
            
            m_objPrintStruct.SetCharPrintedCount(stBarCodeStruct.GetHeight(),
                stBarCodeStruct.GetWidth(), 
                m_objDeviceCapabilityStruct.GetDefaultCharHeight(station),
                m_objDeviceCapabilityStruct.GetDefaultCharWidth(station), 
                m_objPrinterSetting.GetLineSpacing());
            
            // Statistics are updated from the bar code's height and width, the default character
            // size and the line spacing before the empty-command check. A bar code that yields no
            // bytes is therefore still counted.
            m_objPrintStruct.SetBarCodePrintedCount(1);

            //--------------------------------------
            //  戻り値なしなら終了
            //--------------------------------------
            if (0 == abyCommand.Length)
            {
                return new byte[0];
            }

            //--------------------------------------
            //バーコード 上下反転印字設定
            //--------------------------------------
            //　180°回転の場合は上下反転を解除
            if (iRotation == jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CommandConst.PTR_RP_ROTATE180)
            {
                // Upside-down printing is turned off before the bar code and on again after it, so
                // only the bar code bytes sit between the two commands.
                objPrintCommand.Append(
                    m_objCommandCreator.GetCommandUpsideDown(false));
            }

            //--------------------------------------
            //  アライメント情報をコマンドに変換する
            //--------------------------------------
            if (-1 != m_iAlignment &&
                m_objDeviceCapabilityStruct.GetCapAlignment(
                    station))
            {

                // The alignment command is added only when an alignment was set (not -1) and the
                // station supports alignment. It is called with -1 and the station.
                objPrintCommand.Append(
                    m_objCommandCreator.GetCommandAlignment(-1, station));
            }

            //--------------------------------------
            //  印刷コマンドを格納する
            //--------------------------------------
            objPrintCommand.Append(abyCommand);

            //------------------------------------
            //  バーコード 上下反転印字設定
            //------------------------------------
            //　180°回転の場合の上下反転を設定
            if (iRotation == jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CommandConst.PTR_RP_ROTATE180)
            {
                objPrintCommand.Append(
                    m_objCommandCreator.GetCommandUpsideDown(true));
            }

            // The station is read again with the same slip substitution. Station 4 here returns an
            // empty array without the bThrowException choice.
            station = m_objPrinterSetting.GetStation();

            if(station == 1 )
                station = m_objPrinterSetting.GetSlipSelection();


            if (station == 4)
            {
                return new byte[0];
            }

            // This is the flag the ESC branch of CreatePrintCommand tests after CheckESC. True
            // closes strike-through and resets the width cursor there, while the text cursor is
            // reset here.
            m_bESC_LineFeed = true;

            //--------------------------------------
            //  カーソル位置を更新する(0に設定)
            //--------------------------------------
            m_iCursorPosition = 0;

            //--------------------------------------
            //  印刷コマンドを返却する
            //--------------------------------------
            return objPrintCommand.GetBytes();
        }

        /// <summary>
        /// <para>バッファされた印字データの文字列の種類と
        /// 印字する文字の文字列の種類とで異なるか確認する</para>
        /// <para>また、印字する文字がマルチ文字を印字する文字かを確認する</para>
        /// </summary>
        /// <param name="cCharacter">
        ///  <para>印字する文字を格納している変数</para>
        /// </param>
        /// <param name="iKanjiSet">
        ///  <para>漢字文字セット情報</para>
        /// </param>
        /// <param name="iCurrentCharset">
        ///  <para>キャラクタセット情報</para>
        /// </param>
        /// <returns>
        ///  <para>true：マルチ文字 false：マルチ文字意外</para>
        /// </returns>
        protected virtual bool Check2ByteCharUnicode(
            char cCharacter,
            int iKanjiSet,
            int iCurrentCharset)
        {
            //--------------------------------------
            //  キャラクタセットが指定の無い場合は、
            //  漢字コードのみで判定を行う
            //--------------------------------------
            if (997 != iCurrentCharset)
            {
                //--------------------------------------
                //  文字コードが一致しているかを
                //  確認
                //--------------------------------------
                if (iKanjiSet != iCurrentCharset)
                {
                    // Unless the current charset is 997, the kanji code page must equal it.
                    // Example: iKanjiSet 932 with any other current charset returns false without
                    // encoding anything.
                    return false;
                }
            }

            //--------------------------------------
            //  ローカル変数宣言
            //--------------------------------------
            bool bChange = false;

            // An iKanjiSet of 0, which is what CreatePrintCommand passes when no double-byte code
            // page was found, reaches the default case and returns false.
            switch (iKanjiSet)
            {
                //--------------------------------------
                //  漢字が日本語の場合
                //--------------------------------------
                case 932:
                {
                    //--------------------------------------
                    //  マルチ文字か否かを確認する
                    //--------------------------------------
                    try
                    {
                        // A character is two-byte when the encoder for the code page needs exactly
                        // 2 bytes for it alone. If the encoding cannot be obtained, the exception
                        // is discarded and the result stays false.
                        if (System.Text.Encoding.GetEncoding(iKanjiSet).
                            GetEncoder().GetByteCount(new char[] { cCharacter },
                            0, 1, false) == 2)
                        {
                            //--------------------------------------
                            //  trueを設定する
                            //--------------------------------------
                            bChange = true;
                        }
                    }
                    catch (System.Exception) {}

                    //------- break文ここまで -------

                    break;
                }

                //--------------------------------------
                //  漢字が中国語(繁体字)の場合
                //--------------------------------------
                case 950:
                {
                    //--------------------------------------
                    //  マルチ文字か否かを確認する
                    //--------------------------------------
                    try
                    {
                        // Same encoder test for 950: exactly 2 bytes means two-byte, and any
                        // exception leaves false.
                        if (System.Text.Encoding.GetEncoding(iKanjiSet).
                            GetEncoder().GetByteCount(new char[] { cCharacter },
                            0, 1, false) == 2)
                        {
                            //--------------------------------------
                            //  trueを設定する
                            //--------------------------------------
                            bChange = true;
                        }
                    }
                    catch (System.Exception) {}

                    //------- break文ここまで -------

                    break;
                }
                //--------------------------------------
                //  漢字が簡体字中国語の場合
                //--------------------------------------
                case 936:
                    {
                        //--------------------------------------
                        //  マルチ文字か否かを確認する
                        //--------------------------------------
                        bChange = CheckSimplifiedChineseMultiByte(cCharacter);
                        //------- break文ここまで -------
                        break;
                    }
                    
                    default:
                      break;
     
            }

            // Only the three listed code pages can return true; any other value of iKanjiSet
            // returns false.
            return bChange;
        }

        /// <summary>
        /// Uses two stages. The width table must give 3 to 5 for the character, or the character
        /// must be one of the two listed code points. Then the chosen code page's encoder must need
        /// more than 1 byte for it. Failing either stage returns false.
        /// </summary>
        protected virtual bool CheckSimplifiedChineseMultiByte(
            char cText)
        {
            bool bChange = false;
            // The code page passed to Encoding.GetEncoding. It is replaced by 20936 when the
            // device's GetTwoByteCharacter returns 8.
            int GBK = 54936;

            int iUTF16ByteCount = 0;

            //[QATEST][#130]ここから
            //■‐Ｚ、■‐Ａなどベンダー使用領域が２バイトと判定されない。
            //UTF-16のドキュメント外だが、使用領域に登録されているので、２バイト文字とする。
            if (cText == 0x01F9 || cText == 0x1E3F)
            {
                // These two code points skip the table lookup, but they still have to pass the
                // encoder check below.
                bChange = true;
            }
            else
            {
                //--------------------------------------
                //  マルチ文字か否かを確認する
                //--------------------------------------
                long ret = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[cText, 1];

                // Column 1 of the width table row for the character's value decides the candidate.
                // Example: a value of 4 passes, a value of 2 does not.
                if (ret >= 3 && ret <= 5)
                {
                    bChange = true;
                }
                else
                {
                    bChange = false;
                }
            }
            //[QATEST][#130]ここまで

            if (bChange)
            {
                if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
                {
                    GBK = 20936;
                }

                //--------------------------------------
                //  １バイト文字か２バイト文字かを確認する
                //--------------------------------------
                try
                {
                    char[] cUTF16 = new char[1];
                    cUTF16[0] = cText;

                    // The character is encoded on its own. A failure to get the encoding leaves a
                    // count of 0, which the check below turns into false.
                    iUTF16ByteCount =
                        System.Text.Encoding.GetEncoding(GBK).
                        GetEncoder().
                        GetByteCount(cUTF16, 0, cUTF16.Length, false);
                }
                catch (System.Exception)
                {
                    iUTF16ByteCount = 0;
                }


                // A character the code page encodes in one byte is single-byte even if the table
                // marked it wide. Example: a count of 1 gives false, a count of 2 keeps true.
                if (iUTF16ByteCount <= 1)
                {
                    bChange = false;
                }
            }
            return bChange;
        }

    }

}
