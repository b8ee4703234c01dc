/*
 * Turns a print string that mixes plain text, line breaks and "ESC |" escape sequences into the
 * byte stream sent to the printer, and checks such strings in advance. CreatePrintCommand walks
 * the string one character at a time and collects runs of printable text. It hands each escape
 * sequence to CheckESC, which picks a Create*Command helper; the helpers check the device
 * capability, the common properties and the current setting, then ask the command creator for
 * bytes. The per-call state lives in fields: character attributes, cursor column, the need-feed
 * marker and statistics. ValidateData runs the same parser with exceptions switched on, so
 * unsupported sequences surface as PrinterCommandException. The setters must run first: without a
 * command creator no bytes come out, and the station flags are filled only by SetDeviceCapability.
 */
using System;
using System.Collections.Generic;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    /// <summary>
    /// 共通処理クラス
    /// </summary>
    public class CommonAnalyzeESCSequence : BaseAnalyzeESCSequence
    {
        /// <summary>
        /// 太字解除ESC文字
        /// </summary>
        protected const string ESC_BOLD_CANCEL = "!bC";
        /// <summary>
        /// 斜体解除ESC文字
        /// </summary>
        protected const string ESC_ITALIC_CANCEL = "!iC";
        /// <summary>
        /// 反転解除ESC文字
        /// </summary>
        protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";
        /// <summary>
        /// 下付文字解除ESC文字
        /// </summary>
        protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";
        /// <summary>
        /// 上付文字解除ESC文字
        /// </summary>
        protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";
        /// <summary>
        /// 印字データが出現したかどうかを示すフラグ
        /// </summary>
        protected bool m_bFirstData = false;
        /// <summary>
        /// 部口情報格納クラス
        /// </summary>
        protected DeviceCapabilityStruct m_objDeviceCapabilityStruct = null;
        /// <summary>
        /// 印刷情報格納クラス
        /// </summary>
        protected BasePrinterSetting m_objPrinterSetting = null;
        /// <summary>
        /// イメージ変換クラス
        /// </summary>
        protected BaseSetBitmap m_objSetBitmap = null;
        /// <summary>
        /// プリンタ制御クラス
        /// </summary>
        protected CommonPrinterService m_objCommonPrinterService = null;
        /// <summary>
        /// 印刷情報格納クラス一時振分け用
        /// </summary>
        private BasePrinterSetting objPrinterSettingTemp = null;

        /// <summary>
        /// 一回のストリングでのGetNeedFeedの結果を保持する
        /// </summary>
        protected int m_iNeedFeed = -1;
        /// <summary>
        /// 文字コマンド生成クラス
        /// </summary>
        protected BaseCommandCreator m_objCommandCreator = null;
        /// <summary>
        /// プリンタ可変クラス
        /// </summary>
        protected PrinterCommonProperties m_objPrinterCommonProperties = null;
        /// <summary>
        /// 統計情報格納クラス
        /// </summary>
        protected StatisticsPrintStruct m_objPrintStruct = null;

        /// <summary>
        /// Printable characters emitted since the last line break. It is set to 0 by LF, CR, feeds,
        /// cuts, barcodes and bitmaps, and CreatePrintCommand does not reset it at the start, so it
        /// carries over between calls. It starts at -1, so the first printable character of the
        /// first call brings it to 0.
        /// </summary>
        protected int m_iCursorPosition = -1;
        /// <summary>
        /// One flag per station index 0 to 2, true when the device reports at least one kanji font
        /// for that station. CreatePrintCommand uses it to split single-byte and double-byte text
        /// into separate runs.
        /// </summary>
        protected bool[] m_abKanji = {false, false, false};
        /// <summary>
        /// One flag per station index 0 to 2, true when that station's minimum line spacing is 0.
        /// When it is false, a bare CR is turned into LF, and the optional CRs before alignment and
        /// cut commands are left out or replaced.
        /// </summary>
        protected bool[] m_abCanCR = { false, false, false };
        /// <summary>
        /// Current bold state, passed to the command creator with underline and font size.
        /// CreateNormalCommand clears it at the end of each string.
        /// </summary>
        protected bool m_bBold = false;
        /// <summary>
        /// Set when a center or right alignment sequence (cA or rA) is processed, but not by lA. At
        /// LF, if this is still false and text is pending, a left-alignment command is inserted at
        /// the start of the line. ResetCharacterAttribute does not touch it.
        /// </summary>
        protected bool m_balignmentcheck = false;
        /// <summary>
        /// Current underline thickness in the device's units. 0 means no underline;
        /// CreateUnderlineCommand stores it and CreateNormalCommand sets it back to 0.
        /// </summary>
        protected int m_iUnderLineThickness = 0;
        /// <summary>
        /// Recorded by CreateItalicCommand only; no italic bytes are produced in this class.
        /// </summary>
        protected bool m_bItalic = false;
        protected bool m_bReverseVideo = false;
        /// <summary>
        /// Current color number, where 1 is the default. CreateNormalCommand sends color 1 again
        /// only when this differs from 1.
        /// </summary>
        protected int m_iColor = 1;
        /// <summary>
        /// Element 0 is the width multiplier and element 1 the height multiplier, as
        /// CreateFontSizeCommand stores them. Both are 1 when the size is normal.
        /// </summary>
        protected int[] m_aiFontSize = {1, 1};
        /// <summary>
        /// Current alignment as CheckESC passes it: -1 for lA, -2 for cA, -3 for rA. The reset
        /// value -1 is the same as left.
        /// </summary>
        protected int m_iAlignment = -1;
        /// <summary>
        /// Set true once an E sequence embeds at least one byte. Nothing shown here sets it back to
        /// false.
        /// </summary>
        protected bool m_bESCCommandIncluded = false;
        /// <summary>
        /// Written by each CheckESC call: 0 for none, 1 after tL, 2 after bL. Both callers then
        /// insert the matching logo text just after the consumed sequence.
        /// </summary>
        protected int m_iLogoType = 0;

        /// <summary>
        /// 共通処理クラス(コンストラクタ)。
        /// </summary>
        public CommonAnalyzeESCSequence()
        {
            // Both station flag arrays stay all false until SetDeviceCapability fills them from
            // the device.
            Array.Clear(m_abKanji, 0, m_abKanji.Length);
            Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
        }
        
        /// <summary>
        ///　SetBitmapImageインスタンスセット
        /// </summary>
        /// <param name="objSetBitmapImage">BaseSetBitmapクラスのインスタンスを取得する</param>
        public virtual void SetImageInstance(BaseSetBitmap objSetBitmapImage)
        {
            //パラメータチェック
            if (objSetBitmapImage == null)
            {
                // A null converter is rejected with error 1004 naming the parameter, so
                // m_objSetBitmap is never replaced by null through this method.
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objSetBitmapImage");
                
                throw e;
            }

            // Used only by CreateBitmapCommand, which gets the image bytes and image metadata from
            // it.
            m_objSetBitmap = objSetBitmapImage;
        }

        /// <summary>
        ///　CommonPrinterServiceインスタンスセット
        /// </summary>
        /// <param name="objCommonPrinterService">CommonPrinterServiceクラスのインスタンスを取得する</param>
        public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
        {
            // パラメータチェック
            if (objCommonPrinterService == null)
            {
                // The printer service is required later by CreateBarCodeCommand to set the
                // symbology, build the barcode creator and convert barcode data.
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objCommonPrinterService");
                throw e;
            }

            // If this is never called, the field stays null, and the barcode path's general catch
            // turns the resulting exception into error -1 or an empty result.
            m_objCommonPrinterService = objCommonPrinterService;
        }

        /// <summary>
        /// BasePrinterSettingインスタンスセット
        /// </summary>
        /// <param name="objPrinterSetting1">BasePrinterSettingクラスのインスタンスを取得する</param>
        public virtual void SetDevicePrintersetting(BasePrinterSetting objPrinterSetting1)
        {
            // Stored without a null check in a separate field read only by CreateStampCommand for
            // its station number. If nothing is set here, that station is taken as 0.
            this.objPrinterSettingTemp = objPrinterSetting1;
        }

        /// <summary>
        ///　DeviceCapabilityStructインスタンスセット
        /// </summary>
        /// <param name="objDeviceCapability">DeviceCapabilityStructクラスのインスタンスを取得する</param>
        public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
        {
            // パラメータチェック
            if (objDeviceCapability == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objDeviceCapability");
                throw e;
            }

            // The capability object is also queried directly by the reverse video, alignment, cut,
            // feed, underline, font size and shading helpers.
            m_objDeviceCapabilityStruct = objDeviceCapability;

            // Only indexes 0 to 2 exist in the flag arrays, so only those stations get flags.
            // Later lookups index the arrays with the raw GetStation value.
            for (int i = 0; i <= 2; i++)
            {
                // The kanji flag is true for a positive font count; a count of 0 keeps double-byte
                // runs merged with single-byte text.
                m_abKanji[i] = (m_objDeviceCapabilityStruct.GetKanjiFontNumber(i) > 0);
                // CR can be sent as-is only when the station's minimum line spacing is exactly 0.
                m_abCanCR[i] = (m_objDeviceCapabilityStruct.GetLineSpacingMin(i) == 0);
            }
        }

        /// <summary>
        /// コマンドクリエーターセット
        /// </summary>
        /// <param name="objCommandCreator">BaseCommandCreatorクラスのインスタンスを取得する</param>
        public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
        {
            // パラメータチェック
            if (objCommandCreator == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objCommandCreator");
                throw e;
            }

            // Without this, CreatePrintCommand returns an empty array and every helper that calls
            // the creator would fail.
            m_objCommandCreator = objCommandCreator;
        }

        /// <summary>
        ///　BasePrinterSettingオブジェクトへの参照を返す
        /// </summary>
        /// <returns>BasePrinterSettingクラスのオブジェクトへの参照を取得する</returns>
        public virtual BasePrinterSetting GetPrintSetting()
        {
            // Returns the setting last passed to CreatePrintCommand, or the clone that
            // ValidateData made, whichever ran last. It is null before either runs.
            return m_objPrinterSetting;
        }

        /// <summary>
        ///　改行が必須かどうか
        /// </summary>
        /// <returns>改行の例外判断</returns>
        public virtual bool GetNeedFeed()
        {
            // True only when the first event in the last string to produce output was a paper cut,
            // bitmap, barcode or a typeface change that emitted bytes. Text, LF, CR and feeds set
            // the marker to 0 first, and once set it does not change for the rest of the string.
            return (m_iNeedFeed == 1);
        }        

        /// <summary>
        /// 印刷情報格納クラス取得
        /// </summary>
        /// <returns>StatisticsPrintStructクラスのオブジェクトへの参照を取得する</returns>
        public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
        {
            // m_objPrintStruct starts null, so a CreatePrintCommand or ValidateData call must come
            // first.
            StatisticsPrintStruct objTempStatisticsPrintStruct = 
                (StatisticsPrintStruct)m_objPrintStruct.Clone();
            // The counters are zeroed after the copy is taken. A second call with no printing in
            // between therefore returns zero counts.
            m_objPrintStruct.ResetCountData();
            return objTempStatisticsPrintStruct;
        }

        /// <summary>
        /// 印刷アトリビュートEscape関数シーケンス、あるいはL関数シーケンスを
        /// 含んでいるかを示す値を取得
        /// </summary>
        /// <returns>含んでいる:true 含んでいない:false</returns>
        public virtual bool GetESCCommandIncluded()
        {
            // Only E sequences that embed at least one byte set this flag.
            return m_bESCCommandIncluded;
        }
        /// <summary>
        ///　印刷コマンド作成
        /// </summary>
        /// <param name="strData">印刷データ</param>
        /// <param name="objPrinterProperties">BasePrinterPropertiesクラスのインスタンスを取得する</param>
        /// <param name="objPrinterSetting">BasePrinterSettingクラスのインスタンスを取得する</param>
        /// <returns>プリンタに送信するコマンド</returns>
        public virtual byte[] CreatePrintCommand(string strData,
            PrinterCommonProperties objPrinterProperties,
            BasePrinterSetting objPrinterSetting)
        {
            // Returned unchanged for an empty string and when no command creator has been set.
            byte[] objByteValue = new byte[0];

            // パラメータチェック
            if (strData == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "strData");
                throw e;
            }

            // An empty string produces no bytes but still replaces the statistics with a fresh
            // zeroed struct for the setting's station.
            if (strData.Equals(""))
            {
                // 0文字を印字する場合
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return objByteValue;
            }

            if (objPrinterProperties == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objPrinterProperties");
                throw e;
            }

            if (objPrinterSetting == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objPrinterSetting");
                throw e;
            }

            // Without a command creator the method returns an empty array instead of throwing.
            if (m_objCommandCreator == null)
            {
                return objByteValue;
            }

            // Saved in fields because CheckESC and every Create*Command helper read the setting
            // and properties from here, not from parameters.
            this.m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;

            // Index in strTemp where the pending run of plain text begins, or -1 when no run is
            // pending. A run is emitted as one substring when a control character, an escape
            // sequence, a kanji or non-kanji switch, or the end of the string cuts it off.
            int beginOfText = -1;
            // Forces the kanji-mode check on the first printable character, whatever iskanji
            // holds.
            bool isFirstChar = true;
            // Whether the current text run is made of double-byte characters. It only changes when
            // the station supports kanji.
            bool iskanji = false;
            // Byte offset in objCommand where the current output line begins. The left-alignment
            // command is inserted there at LF, ahead of any bytes already emitted for that line.
            int iLineStart = 0;

            // -1 means nothing has produced output yet. The first text or feed sets it to 0, and
            // the first cut, bitmap, barcode or typeface change sets it to 1.
            m_iNeedFeed = -1;
            int iStation = objPrinterSetting.GetStation();
            m_objPrintStruct = new StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();
            // Each string starts from default attributes. The printer is put back to the same
            // defaults by CreateNormalCommand at the end.
            ResetCharacterAttribute();
            // Works on a copy because logo insertion swaps in a longer string. iStrLength is then
            // updated so the loop also covers the inserted logo text.
            string strTemp = strData;
            int iStrLength = strTemp.Length;
            ByteArray objCommand = new ByteArray();
            // The output buffer gets its code page index from the setting's character set before
            // any text is appended to it.
            objCommand.SetCodePage(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet()));
            // Stays false until the first printable character. CreateAlignmentCommand uses it to
            // decide whether a CR is still needed before an alignment change.
            m_bFirstData = false;
            // The index also moves inside the loop body: past a CR that follows an LF, and past
            // every character an escape sequence consumed.
            for (int i = 0; i < iStrLength; i += 1)
            {
                char c = strTemp[i];
                switch (c)
                {
                    case '\n':
                        {
                            // Pending text is flushed when the line ends. If neither cA nor rA
                            // appeared on this line, a left-alignment command is inserted at the
                            // start of this line.
                            if (beginOfText != -1)
                            {
                                if (!m_balignmentcheck)
                                {
                                    // Three-byte left-alignment command inserted for lines on
                                    // which no cA or rA appeared.
                                    byte[] ProlutionCommand = { 0x1B, (byte)'a', 0x00 };
                                    // The command is inserted only when text is still pending at
                                    // the LF. A line whose text was already flushed by a later
                                    // escape sequence gets no insertion and keeps
                                    // m_balignmentcheck as it was.
                                    objCommand.Insert(iLineStart, ProlutionCommand);
                                }
                                objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                beginOfText = -1;
                                m_balignmentcheck = false;
                            }
                            // The line break itself is always emitted, even on an empty line.
                            objCommand.Append("\n");
                            // The next line starts after the LF just appended, so a later
                            // insertion lands after it.
                            iLineStart = objCommand.Length();
                            m_iCursorPosition = 0;
                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                            // An LF followed by CR counts as one break. The CR is skipped here so
                            // it cannot produce a second break; for "A\n\rB" only one LF is
                            // emitted.
                            if (i < (iStrLength - 1))
                            {
                                if (strTemp[i + 1] == '\r')
                                {
                                    i++;
                                }
                            }
                            // Each LF, including one paired with a skipped CR, adds one to the
                            // line feed statistic.
                            m_objPrintStruct.SetLineFeedCount(1);
                            break;
                        }
                    case '\r':
                        {
                            // Pending text is flushed before the CR so it is placed ahead of the
                            // break.
                            if (beginOfText != -1)
                            {
                                objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                beginOfText = -1;
                            }

                            // A CR at column 0, or one directly followed by LF, is dropped. For
                            // "AB\r\n" the CR adds nothing and the LF supplies the break.
                            if (m_iCursorPosition != 0)
                            {
                                if ((i >= (iStrLength - 1)) || (strTemp[i + 1] != '\n'))
                                {
                                    // Stations whose minimum line spacing is not 0 get an LF and a
                                    // counted line feed instead of the bare CR.
                                    if (m_abCanCR[iStation])
                                    {
                                        objCommand.Append("\r");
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
                                    // After a CR or its LF replacement, the next text starts at
                                    // column 0 again.
                                    m_iCursorPosition = 0;
                                }
                            }
                            break;
                        }
                    case '\x1b':
                        {
                            // Only ESC followed by '|' starts a sequence; a lone ESC goes to the
                            // else branch below.
                            if (strTemp.Substring(i).StartsWith("\u001B|"))
                            {
                                if (beginOfText != -1)
                                {
                                    objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                    beginOfText = -1;
                                }
                                // The array stays 0 if CheckESC returns early or throws. The index
                                // then moves only by the loop step, onto the '|', which is printed
                                // as ordinary text: a trailing "ESC|" prints "|".
                                int[] aiNextPos = new int[1];
                                try
                                {
                                    // Parsing starts just after the '|'. With exceptions switched
                                    // off, most helpers return empty arrays for unsupported
                                    // features; any PrinterCommandException that still escapes is
                                    // dropped here.
                                    objCommand.Append(CheckESC(strTemp, i + 2, aiNextPos, false));
                                }
                                catch (PrinterCommandException)
                                {
                                }
                                // The count includes the '|', so a value above 1 means at least
                                // one character of the command was consumed. For an unknown
                                // "ESC|zz" the count is 1: ESC and '|' are dropped and "zz" is
                                // printed as text.
                                if (aiNextPos[0] > 1)
                                {
                                    m_objPrinterSetting.SetIncludeEscSequence(1);
                                }
                                // After adding the count, i points at the last consumed character.
                                // For "ESC|bC" the count is 3, landing on 'C', and the loop step
                                // moves to the next character.
                                i += aiNextPos[0];
                                if (m_iLogoType != 0)
                                {
                                    // The logo text goes right after the sequence, so the
                                    // following iterations print it like ordinary input.
                                    strTemp = InsertLogo(strTemp, i + 1, m_iLogoType);
                                    iStrLength = strTemp.Length;
                                }
                            }
                            else
                            {
                                if (beginOfText != -1)
                                {
                                    objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                    beginOfText = -1;
                                }
                                // A lone ESC flushes pending text and is then appended as a raw
                                // character.
                                objCommand.Append(c);
                            }
                            break;
                        }
                    default:
                        {
                            // Only characters above 0x1F are text. Every one of them advances the
                            // cursor, while the character statistic counts 0x21 to 0x7E here and
                            // double-byte characters below, so spaces are not counted.
                            if (c > 0x1F)
                            {
                                m_bFirstData = true;
                                if (m_iNeedFeed == -1)
                                {
                                    m_iNeedFeed = 0;
                                }
                                m_iCursorPosition += 1;
                                if (c >= 0x21 && c <= 0x7e)
                                {
                                    m_objPrintStruct.SetCharPrintedCount(1);
                                }

                                // Check2ByteChar returns true only for code page indexes 6, 7, 8
                                // and 14. For other character sets every character is treated as
                                // single-byte.
                                if (Check2ByteChar(c))
                                {
                                    // On a kanji station, switching between single-byte and
                                    // double-byte text flushes the pending run so each kind goes
                                    // out separately. For "ab漢", "ab" is flushed when 漢 arrives
                                    // and a new run starts at index 2.
                                    if (!iskanji || isFirstChar)
                                    {
                                        if (m_abKanji[iStation])
                                        {
                                            if (beginOfText != -1)
                                            {
                                                objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                                beginOfText = -1;
                                            }
                                            iskanji = true;
                                        }
                                    }
                                    // Each double-byte character adds one to the character
                                    // statistic.
                                    m_objPrintStruct.SetCharPrintedCount(1);
                                }
                                else
                                {
                                    if (iskanji || isFirstChar)
                                    {
                                        if (m_abKanji[iStation])
                                        {
                                            if (beginOfText != -1)
                                            {
                                                objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                                beginOfText = -1;
                                            }
                                            iskanji = false;
                                        }
                                    }
                                }
                                // From here on, the kanji check only runs when the character kind
                                // changes.
                                isFirstChar = false;

                                if (beginOfText == -1)
                                {
                                    // A run begins at the first printable character after a flush,
                                    // or at the very first one.
                                    beginOfText = i;
                                }
                            }
                            else
                            {
                                // Other control characters below 0x20 flush pending text and are
                                // copied through as single raw characters.
                                if (beginOfText != -1)
                                {
                                    objCommand.Append(ExtractStringData(strTemp, beginOfText, i));
                                    beginOfText = -1;
                                }
                                objCommand.Append(c);
                            }
                            break;
                        }
                }
            }
            if (beginOfText != -1)
            {
                // Text still pending when the string ends is flushed up to its full length,
                // including any inserted logo text.
                objCommand.Append(ExtractStringData(strTemp, beginOfText, strTemp.Length));
                beginOfText = -1;
            }

            // Every non-empty string ends with commands that restore default attributes, alignment
            // and left margin on the printer. The fields are then reset to match.
            objCommand.Append(CreateNormalCommand());
            ResetCharacterAttribute();

            // The setting is told whether the string ended mid-line, meaning the cursor is not at
            // 0.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);

            objByteValue = objCommand.GetBytes();

            return objByteValue;
        }

        /// <summary>
        ///　テキスト文字列中のEscape関数シーケンス、あるいはL関数
        /// シーケンスが正しい書式になっているかを判定
        /// </summary>
        /// <param name="strData">印刷データ</param>
        /// <param name="objPrinterProperties">PrinterPropertiesクラスのインスタンスを取得する</param>
        /// <param name="objPrinterSetting">PrinterSettingクラスのインスタンスを取得する</param>
        public virtual void ValidateData(string strData,
            PrinterCommonProperties objPrinterProperties,
            BasePrinterSetting objPrinterSetting)
        {
            // パラメータチェック
            if (objPrinterProperties == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objPrinterProperties");
                throw e;
            }

            if (objPrinterSetting == null)
            {
                IllegalParameterException e = new IllegalParameterException(
                            1004, "objPrinterSetting");
                throw e;
            }

            // The helpers read and write m_objPrinterSetting, which here is the result of Clone
            // rather than the argument passed in. Attribute fields changed during validation stay
            // as they are until the next CreatePrintCommand resets them.
            m_objPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();
            m_objPrinterCommonProperties = objPrinterProperties;
            // The raw station selects the CR flag below; the helpers map station 1 through the
            // slip selection on their own.
            int iStation = objPrinterSetting.GetStation();

            // Validation rebuilds the statistics struct, so counts from an earlier
            // CreatePrintCommand are lost unless they were fetched first.
            m_objPrintStruct = new StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();

            // True right after an LF. A CR is accepted only on a station that allows CR, or
            // directly after an LF: "\n\r" passes, while "A\r" and even "A\r\n" throw error 111 on
            // a station without CR.
            bool lineFeed = false;
            for (int i = 0; i < strData.Length; i++)
            {
                char c = strData[i];
                switch (c)
                {
                    case '\n':
                        {
                            lineFeed = true;
                            break;
                        }
                    case '\r':
                        {
                            if (!m_abCanCR[iStation] && !lineFeed)
                            {
                                throw new PrinterCommandException(111, "CR is not supported.");
                            }
                            lineFeed = false;
                            break;
                        }
                    default:
                        {
                            // Every other character clears the flag, including the ESC that starts
                            // a sequence.
                            lineFeed = false;
                            if (strData.Substring(i).StartsWith("\u001B|"))
                            {
                                int[] aiNextPos = new int[1];
                                aiNextPos[0] = 0;
                                try
                                {
                                    // Runs with exceptions on, so an unknown, unsupported or
                                    // out-of-range sequence throws out of ValidateData. The catch
                                    // passes the same exception on unchanged.
                                    CheckESC(strData, i + 2, aiNextPos, true);
                                }
                                catch (PrinterCommandException e)
                                {
                                    throw e;
                                }
                                // Skips the consumed characters the same way CreatePrintCommand
                                // does. For "ESC|bC" i lands on 'C'.
                                i += aiNextPos[0];

                                if (m_iLogoType != 0)
                                {
                                    // The logo text is inserted into the string being checked, and
                                    // the loop bound is read again on each pass, so the logo
                                    // characters are validated too.
                                    strData = InsertLogo(strData, i + 1, m_iLogoType);
                                }
                            }
                            break;
                        }
                    }
            }
        }

        /// <summary>
        /// 文字属性リセット
        /// </summary>
        protected virtual void ResetCharacterAttribute()
        {
            // Only character attributes and alignment are reset. The cursor, the need-feed marker
            // and m_balignmentcheck keep their values.
            m_bBold = false;
            m_iUnderLineThickness = 0;
            m_bItalic = false;
            m_iColor = 1;
            m_bReverseVideo = false;
            m_aiFontSize[0] = 1;
            m_aiFontSize[1] = 1;
            m_iAlignment = -1;
        }

        /// <summary>
        /// ロゴエスケープシーケンスをロゴ文字列に変換します
        /// </summary>
        /// <param name="strPrintData">印字文字列</param>
        /// <returns>変換後の文字列</returns>
        protected virtual string CheckLogo(string strPrintData)
        {
            // These two search strings match the tL and bL logo sequences, which CheckESC marks as
            // logo types 1 and 2.
            string strEscTL = "\u001B|tL";
            string strEscBL = "\u001B|bL";
            int iTemp = 0;

            // ロゴエスケープシーケンスをロゴ文字列に変換します
            StringBuilder sb = new StringBuilder(strPrintData);
            // Each pass searches the whole rebuilt string again and replaces the first occurrence
            // with the logo 1 text. The count expression comes down to the sequence length, 4, so
            // only that occurrence is replaced.
            while ((iTemp = sb.ToString().IndexOf(strEscTL)) != -1) {
                sb.Replace(sb.ToString(iTemp, iTemp+strEscTL.Length-iTemp), m_objCommandCreator.GetLogo(1),
                                  iTemp, iTemp+strEscTL.Length-iTemp);
            }
            iTemp = 0;
            // The same replacement for the bL sequence with the logo 2 text, done after every tL
            // has been handled.
            while ((iTemp = sb.ToString().IndexOf(strEscBL)) != -1) {
                sb.Replace(sb.ToString(iTemp, iTemp+strEscBL.Length-iTemp), m_objCommandCreator.GetLogo(2),
                                  iTemp, iTemp + strEscBL.Length-iTemp);
            }

            return sb.ToString();
        }

        /// <summary>
        /// ロゴを挿入します
        /// </summary>
        /// <param name="strSource">送信データ</param>
        /// <param name="iOffset">データに対するオフセット値</param>
        /// <param name="iLogoType">予約済みロゴ文字の種類</param>
        /// <returns>挿入後のバッファ</returns>
        protected virtual string InsertLogo(string strSource, int iOffset, int iLogoType)
        {
            // Logo types other than 1 and 2 return the source unchanged.
            string strBuff = strSource;
            switch (iLogoType)
            {
                case 1:
                    strBuff = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
                    break;
                case 2:
                    strBuff = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
                    break;
                default:
                    break;

            }
            return strBuff;
        }

        /// <summary>
        /// 文字列を挿入します
        /// </summary>
        /// <param name="strSource">送信データ</param>
        /// <param name="iOffset">データに対するオフセット値</param>
        /// <param name="strValue">データ</param>
        /// <returns>挿入後のバッファ</returns>
        protected virtual string InsertString(string strSource, int iOffset, string strValue)
        {
            // Builds a new array of the combined length: characters before iOffset, then the
            // value, then the rest. For "ab" with offset 1 and "XY" the result is "aXYb". iOffset
            // must lie between 0 and the source length, otherwise Array.Copy throws.
            char[] caBuffer1 = strSource.ToCharArray();
            char[] caBuffer2 = strValue.ToCharArray();

            char[] caBufferCopy = new char[caBuffer1.Length + caBuffer2.Length];
            Array.Copy(caBuffer1, 0, caBufferCopy, 0, iOffset);
            Array.Copy(caBuffer2, 0, caBufferCopy, iOffset, caBuffer2.Length);
            Array.Copy(caBuffer1, iOffset, caBufferCopy, iOffset + caBuffer2.Length, caBuffer1.Length - iOffset);

            return new string(caBufferCopy);
        }

        /// <summary>
        /// 文字列を抜き出します
        /// </summary>
        /// <param name="strOriginalStringData">送信データ</param>
        /// <param name="iStartIndex">開始オフセット値</param>
        /// <param name="iEndIndex">終了オフセット値</param>
        /// <returns>指定位置の文字列</returns>
        protected virtual string ExtractStringData(string strOriginalStringData, int iStartIndex, int iEndIndex)
        {
            // Returns the characters from iStartIndex up to but not including iEndIndex. A
            // negative span throws on the array allocation, before the try. A failed copy is
            // swallowed and leaves an array of '\0' characters of the requested length.
            char[] chArrayBuffer = new char[iEndIndex - iStartIndex];
            
            try
            {
                strOriginalStringData.CopyTo(iStartIndex, chArrayBuffer, 0, iEndIndex - iStartIndex);
            }
            catch (Exception)
            {
                //ここにくるということは、何かしらのパラメータエラーがあるということ。
            }

            return new string(chArrayBuffer);
        }

        /// <summary>
        /// 対象文字が、2バイト文字にするかどうか確認する。
        /// </summary>
        /// <param name="cCharacter">対象のUnicodeの文字。</param>
        /// <returns>ture:変換結果が2バイトになるもの</returns>
        protected virtual bool Check2ByteChar(char cCharacter)
        {
            bool blnResult = false;
            // The setting's character set serves both as the code page number for the encoding and
            // as the key for ByteArray's code page index.
            int iCodePage = m_objPrinterSetting.GetCharacterSet();
            Encoding objEncoding = null;
            Encoder objEncoder = null;
            int iCharCount = 0;
            int iCharPageOffset = ByteArray.GetCodePageIndex(iCodePage);

            // Only code page indexes 6, 7, 8 and 14 are checked; every other character set reports
            // single-byte.
            switch (iCharPageOffset)
            {
                case 6:
                case 7:
                case 8:
                    {
                        try
                        {
                            // Unicodeの文字をUnicodeから設定文字コードに変換した際に、
                            // 文字コードがハーフ文字から全角となる文字を検索する為
                            // 文字数をカウントし、2文字になっていた場合は2バイト文字とような処理を作成する
                            char[] chBuffer = { cCharacter };
                            // Encodes just this one character with the configured code page and
                            // counts the bytes. Exactly 2 counts as double-byte, so 1 or any other
                            // count does not.
                            objEncoding = Encoding.GetEncoding(iCodePage);
                            objEncoder = objEncoding.GetEncoder();
                            // flush=false is passed, so the encoder may hold back part of an
                            // incomplete character and count fewer bytes.
                            iCharCount = objEncoder.GetByteCount(chBuffer, 0, chBuffer.Length, false);
                            if (iCharCount == 2)
                            {
                                blnResult = true;
                            }
                        }
                        //エンコードされない場合は、Exceptionになる。この場合はSkipするだけ
                        catch (Exception)
                        {
                        }

                        break;
                    }
                case 14:
                    {
                        try
                        {
                            // Unicodeの文字をUnicodeから設定文字コードに変換した際に、
                            // 文字コードがハーフ文字から全角となる文字を検索する為
                            // 文字数をカウントし、2文字になっていた場合は2バイト文字とような処理を作成する
                            char[] chBuffer = { cCharacter };
                            // Index 14 always uses code page 54936, whatever the setting's own
                            // number is.
                            objEncoding = Encoding.GetEncoding(54936);
                            objEncoder = objEncoding.GetEncoder();
                            iCharCount = objEncoder.GetByteCount(chBuffer, 0, chBuffer.Length, false);
                            // For this code page any count of two or more bytes counts as
                            // double-byte.
                            if (iCharCount >= 2)
                            {
                                blnResult = true;
                            }
                        }
                        //エンコードされない場合は、Exceptionになる。この場合はSkipするだけ
                        catch (Exception)
                        {
                        }

                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return blnResult;
        }

        /// <summary>
        /// ESC文字を判定
        /// </summary>
        /// <param name="strData">判定文字</param>
        /// <param name="iOffset">オフセット(開始位置)</param>
        /// <param name="aiNextOffset">次処理するオフセット位置</param>
        /// <param name="bThrowException">不正値がきた場合、例外を返す(true)、返さない(false)</param>
        /// <returns>取得したバイト配列がある場合、バイトデータ(要無い場合は0)</returns>
        protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset, bool bThrowException)
        {
            // Number of digits read in the numeric prefix. The R branch rejects prefixes longer
            // than 9 digits.
            int iLength = 0;
            ByteArray objBizCommand = new ByteArray();
            // Cleared on every call so a logo from an earlier sequence is not inserted again.
            m_iLogoType = 0;

            // These guards return before aiNextOffset is written, so the caller's value stays 0
            // and only the '|' is stepped onto.
            if (strData == null)
            {
                return objBizCommand.GetBytes();
            }
            if (iOffset > strData.Length - 1)
            {
                return objBizCommand.GetBytes();
            }
            if (aiNextOffset == null)
            {
                return objBizCommand.GetBytes();
            }

            // Whether any command matched. An unmatched sequence throws error 106 in validation
            // and, when printing, silently consumes only what iNextOffset counted.
            bool blnIsCommand = false;
            int iNumber = 0;
            // True when digits preceded the command letters. Several helpers use it to choose
            // their default value.
            bool blnNumFlag = false;
            // Starts at 1 to count the '|' before iOffset, so the caller's index lands on the last
            // consumed character.
            int iNextOffset = 1;
            // True while the sequence may still be a numeric-argument command handled in the
            // second dispatch below. Every first-tier match and a numeric overflow set it to
            // false.
            bool blnIsReback = true;

            // 最大のコマンド引数桁数を文字配列を取得するためのカウント値に加算
            int iCharArrayCount = 10;
            char[] aCommand;
            // 文字列終端までにコマンドの引数位置が収まっているかどうかをチェックする
            if (iCharArrayCount < (strData.Length - iOffset))
            {
                // 文字列取得、キャスト
                aCommand = strData.ToCharArray(iOffset, iCharArrayCount);
            }
            else
            {
                aCommand = new char[iCharArrayCount];
                Array.Clear(aCommand, 0, aCommand.Length);
                // 全体文字数分取得
                char[] aCommand2 = strData.ToCharArray(iOffset, (strData.Length - iOffset));

                // 文字配列にコピーする
                aCommand2.CopyTo(aCommand, 0);
            }

            // A leading digit means a numeric argument. The first-tier commands are skipped for it
            // entirely, so "ESC|2bC" is not treated as bold.
            if (char.IsDigit(strData[iOffset]))
            {
                int i;
                long lValue = 0;
                try
                {
                    // char.IsDigit accepts any Unicode decimal digit, and GetNumericValue gives
                    // its value. Reading past the end of the string throws into the catch below.
                    for (i = iOffset; char.IsDigit(strData[i]); i++)
                    {
                        iLength++;
                        lValue = lValue * 10 + (int)char.GetNumericValue(strData[i]);
                        // Once the value passes int.MaxValue, the numeric commands are disabled.
                        // Digits keep being consumed while the long value stays below
                        // long.MaxValue / 10, and iNumber keeps the last value that fit.
                        if (lValue > int.MaxValue)
                        {
                            blnIsReback = false;
                            if (lValue < long.MaxValue / 10)
                            {
                                continue;
                            }
                            break;
                        }
                        iNumber = (int)lValue;
                    }
                }
                catch (Exception)
                {
                    // Digits that run to the end of the string consume only the '|'. "ESC|12" at
                    // the end therefore prints "12".
                    aiNextOffset[0] = 1;
                    return objBizCommand.GetBytes();
                }
                // The digits are added to the consumed count, and iOffset moves to the first
                // command letter after them.
                iNextOffset += i - iOffset;
                iOffset = i;
                blnNumFlag = true;

                // 文字列終端までにコマンドの引数位置が収まっているかどうかをチェックする
                if (iCharArrayCount < (strData.Length - iOffset))
                {
                    // 文字列取得、キャスト
                    aCommand = strData.ToCharArray(iOffset, iCharArrayCount);
                }
                else
                {
                    aCommand = new char[iCharArrayCount];
                    Array.Clear(aCommand, 0, aCommand.Length);
                    // 全体文字数分取得
                    char[] aCommand2 = strData.ToCharArray(iOffset, (strData.Length - iOffset));

                    // 文字配列にコピーする
                    aCommand2.CopyTo(aCommand, 0);
                }

            }
            else if (aCommand[0] == 't' && aCommand[1] == 'L')
            {
                // tL and bL only record the logo type; no bytes come from here, and the caller
                // inserts the logo text.
                iNextOffset += 2;
                blnIsReback = false;
                blnIsCommand = true;
                m_iLogoType = 1;
            }
            else if (aCommand[0] == 'b' && aCommand[1] == 'L')
            {
                iNextOffset += 2;
                blnIsReback = false;
                blnIsCommand = true;
                m_iLogoType = 2;
            }
            else if (aCommand[0] == 's' && aCommand[1] == 'L')
            {
                // スタンプ印字
                iNextOffset += 2;
                // The stamp station comes from the separate setting given by
                // SetDevicePrintersetting, not from m_objPrinterSetting.
                objBizCommand.Append(CreateStampCommand(bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == 'b' && aCommand[1] == 'C')
            {
                iNextOffset += 2;
                // bC, iC, rvC, tbC and tpC all switch their attribute on and take no number. Only
                // two or three letters are compared, so any characters after them are left for the
                // caller.
                objBizCommand.Append(CreateBoldCommand(true, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == 'i' && aCommand[1] == 'C')
            {
                iNextOffset += 2;
                objBizCommand.Append(CreateItalicCommand(true, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == 'r' && aCommand[1] == 'v' && aCommand[2] == 'C')
            {
                iNextOffset += 3;
                objBizCommand.Append(CreateReverseVideoCommand(true, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == 't' && aCommand[1] == 'b' && aCommand[2] == 'C')
            {
                iNextOffset += 3;
                objBizCommand.Append(CreateSubScriptCommand(true, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == 't' && aCommand[1] == 'p' && aCommand[2] == 'C')
            {
                iNextOffset += 3;
                objBizCommand.Append(CreateSuperScriptCommand(true, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == 'c' && aCommand[1] == 'A')
            {
                // 中央印字
                iNextOffset += 2;
                // cA and rA also set m_balignmentcheck, which stops the automatic left-alignment
                // command on this line.
                objBizCommand.Append(CreateAlignmentCommand(-2, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
                m_balignmentcheck = true;
            }
            else if (aCommand[0] == 'r' && aCommand[1] == 'A')
            {
                // 右寄せ印字
                iNextOffset += 2;
                objBizCommand.Append(CreateAlignmentCommand(-3, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
                m_balignmentcheck = true;
            }
            else if (aCommand[0] == 'l' && aCommand[1] == 'A')
            {
                // 左寄せ印字
                iNextOffset += 2;
                // lA sends left alignment but leaves m_balignmentcheck alone, so an LF after text
                // on that line still inserts the extra left-alignment command.
                objBizCommand.Append(CreateAlignmentCommand(-1, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }

            else if (aCommand[0] == 'N')
            {
                //属性を解除する
                iNextOffset += 1;
                // N restores every attribute on the printer first and then resets the fields,
                // because CreateNormalCommand decides what to undo from the current fields.
                objBizCommand.Append(CreateNormalCommand());
                ResetCharacterAttribute();
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == ESC_BOLD_CANCEL[0] && aCommand[1] == ESC_BOLD_CANCEL[1] && aCommand[2] == ESC_BOLD_CANCEL[2])
            {
                //太字解除
                iNextOffset += ESC_BOLD_CANCEL.Length;
                objBizCommand.Append(CreateBoldCommand(false, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == ESC_ITALIC_CANCEL[0] && aCommand[1] == ESC_ITALIC_CANCEL[1] && aCommand[2] == ESC_ITALIC_CANCEL[2])
            {
                // 斜体解除
                iNextOffset += ESC_ITALIC_CANCEL.Length;
                objBizCommand.Append(CreateItalicCommand(false, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == ESC_REVERSE_VIDEO_CANCEL[0] && aCommand[1] == ESC_REVERSE_VIDEO_CANCEL[1]
                && aCommand[2] == ESC_REVERSE_VIDEO_CANCEL[2] && aCommand[3] == ESC_REVERSE_VIDEO_CANCEL[3])
            {
                // 反転解除
                iNextOffset += ESC_REVERSE_VIDEO_CANCEL.Length;
                objBizCommand.Append(CreateReverseVideoCommand(false, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == ESC_SUBSCRIPT_CANCEL[0] && aCommand[1] == ESC_SUBSCRIPT_CANCEL[1]
                && aCommand[2] == ESC_SUBSCRIPT_CANCEL[2] && aCommand[3] == ESC_SUBSCRIPT_CANCEL[3])
            {
                //下付文字解除
                iNextOffset += ESC_SUBSCRIPT_CANCEL.Length;
                objBizCommand.Append(CreateSubScriptCommand(false, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (aCommand[0] == ESC_SUPERSCRIPT_CANCEL[0] && aCommand[1] == ESC_SUPERSCRIPT_CANCEL[1]
                && aCommand[2] == ESC_SUPERSCRIPT_CANCEL[2] && aCommand[3] == ESC_SUPERSCRIPT_CANCEL[3])
            {
                //上付文字解除
                iNextOffset += ESC_SUPERSCRIPT_CANCEL.Length;
                objBizCommand.Append(CreateSuperScriptCommand(false, bThrowException));
                blnIsReback = false;
                blnIsCommand = true;
            }
            else if (bThrowException)
            {
                // Runs only in validation, when no first-tier command matched and no digits were
                // given. It tries to find a barcode attribute laid out as R, s, h, w, a, t, d, e
                // in that order.
                int iBarCodeIndex = -1;
                int iBarStart = -1;
                int iBarHeight = -1;
                int iBarWidth = -1;
                int iBarSymbol = -1;
                int iBarPrintHRI = -1;
                int iBarIndex = -1;
                
                try
                {
                    // The search for 'R' starts one character after the command start. A missing
                    // marker leaves -1, the next IndexOf throws on that -1, and the catch leaves
                    // the remaining positions at -1.
                    iBarCodeIndex = strData.IndexOf('R', iOffset + 1);
                    iBarStart = strData.IndexOf('s', iBarCodeIndex);
                    iBarHeight = strData.IndexOf('h', iBarStart);
                    iBarWidth = strData.IndexOf('w', iBarHeight);
                    iBarSymbol = strData.IndexOf('a', iBarWidth);
                    iBarPrintHRI = strData.IndexOf('t', iBarSymbol);
                    iBarIndex = strData.IndexOf('d', iBarPrintHRI);
                    // Only the possible exception matters here; the position of 'e' itself is not
                    // kept.
                    strData.IndexOf('e', iBarIndex);
                }
                catch
                {
                }

                // なぜバーコードが別処理でExceptionかというと、Exception
                // 文がオフセットに近い場合にバーコードは本処理を通ってしまうので(GetCommand)、
                // それ防ぐため。
                if (iBarCodeIndex - iOffset < 10 && 0 <= iBarCodeIndex
                    && iBarCodeIndex < iBarStart
                    && iBarStart < iBarHeight
                    && iBarHeight < iBarWidth
                    && iBarWidth < iBarSymbol
                    && iBarSymbol < iBarPrintHRI)
                {
                    // Builds a local copy in which the length of the text after 'R' is written as
                    // digits in front of 'R'. Characters between the command start and 'R' are
                    // dropped from the copy.
                    string strTemp1 = strData.Substring(0, iOffset);
                    string strBarCode = strData.Substring(iBarCodeIndex, strData.Length - iBarCodeIndex);
                    iNumber = strBarCode.Length - 1;
                    strData = strTemp1 + iNumber + strBarCode;
                    // iOffset is moved onto 'R' in the rebuilt copy. The window aCommand is not
                    // read again, so the dispatch below still looks at the characters from the
                    // original offset.
                    iNextOffset += iNumber.ToString().Length;
                    iOffset = strTemp1.Length + iNextOffset - 1;
                    blnIsReback = true;
                }
            }

            // Second tier: commands that may take a numeric argument. It is reached when no
            // first-tier command matched, including every sequence that had digits, unless the
            // number overflowed.
            if (blnIsReback)
            {
                if (aCommand[0] == 'P')
                {
                    iNextOffset += 1;
                    // With no number the cut helper uses 100.
                    byte[] commandPaperCut = CreatePaperCutCommand(blnNumFlag, iNumber, bThrowException);
                    // A cut marks the string as needing a feed only when it is the first event to
                    // produce output and it produced bytes.
                    if (m_iNeedFeed == -1 && commandPaperCut.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    objBizCommand.Append(commandPaperCut);
                    // The cut statistic is incremented even when the cut command came out empty.
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'f' && aCommand[1] == 'P')
                {
                    iNextOffset += 2;
                    // fP feeds from the print head to the cutter before cutting.
                    objBizCommand.Append(CreateFeedCutCommand(blnNumFlag, iNumber, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 's' && aCommand[1] == 'P')
                {
                    iNextOffset += 2;
                    // sP stamps, feeds from the stamp to the cutter and then cuts.
                    objBizCommand.Append(CreateStampCutCommand(blnNumFlag, iNumber, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'B')
                {
                    iNextOffset += 1;
                    // With no digits iNumber is 0, which the bitmap helper rejects, since only
                    // numbers 1 to 20 are accepted.
                    byte[] commandBitmap = CreateBitmapCommand(iNumber, bThrowException);
                    if (m_iNeedFeed == -1 && commandBitmap.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    objBizCommand.Append(commandBitmap);
                    // Every bitmap byte produced, including any leading LF and the alignment
                    // bytes, is added to the setting's transmitted image size.
                    m_objPrinterSetting.IncrementTransmitImageSize(commandBitmap.Length);
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'l' && aCommand[1] == 'F')
                {
                    iNextOffset += 2;
                    // lF feeds one line when no number is given.
                    objBizCommand.Append(CreateFeedLinesCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                    m_objPrintStruct.SetLineFeedCount(iNumber);
                }
                else if (aCommand[0] == 'u' && aCommand[1] == 'F')
                {
                    iNextOffset += 2;
                    objBizCommand.Append(CreateFeedUnitsCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'r' && aCommand[1] == 'F')
                {
                    iNextOffset += 2;
                    objBizCommand.Append(CreateFeedReverseCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'E')
                {
                    // 生ES/Cの埋め込み(Escape関数シーケンス、あるいはL関数シーケンス自体の印刷)
                    if (!blnNumFlag)
                    {
                        iNumber = 1;
                    }
                    else if (iNumber > 999)
                    {
                        iNumber = 999;
                    }

                    // Fewer than iNumber characters after 'E' throws error 106 in validation. When
                    // printing, the count is cut to what remains: "ESC|5Eab" at the end embeds
                    // only "ab".
                    if (strData.Length <= (iOffset + iNumber))
                    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106,
                                "Embedded data length is shorter than specified length.");
                        }
                        iNumber = (strData.Length - 1) - iOffset;
                    }

                    // The count plus the 'E' is consumed. For "ESC|3Eabcd" the total is 6, so
                    // "abc" is embedded and "d" is printed as text.
                    iNextOffset += iNumber + 1;

                    if (iNumber > 0)
                    {
                        int iTempOffset = iOffset + 1;
                        // 取り出す値の初期化
                        byte[] bTempArray = null;
                        
                        // The encoding comes from the properties' character set, mapped to a code
                        // page index and then to a code page name. Any failure falls back to
                        // Encoding.Default.
                        int iCharacterSet = m_objPrinterCommonProperties.GetCharacterSet();
                        char[] cTempStr = strData.ToCharArray(iTempOffset, iNumber);
                        Encoding encoding = null;
                        Encoder encoder = null;
                        int iWriteByte = 0;

                        try
                        {
                            encoding = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(
                                        iCharacterSet)));
                            encoder = encoding.GetEncoder();
                            iWriteByte = encoder.GetByteCount(cTempStr, 0, cTempStr.Length, false);
                            bTempArray = new byte[iWriteByte];
                            encoder.GetBytes(cTempStr, 0, cTempStr.Length, bTempArray, 0, false);
                        }
                        catch (Exception)
                        {
                            encoding = Encoding.Default;
                            encoder = encoding.GetEncoder();
                                                    
                            iWriteByte = encoder.GetByteCount(cTempStr, 0, cTempStr.Length, false);
                            bTempArray = new byte[iWriteByte];
                            encoder.GetBytes(cTempStr, 0, cTempStr.Length, bTempArray, 0, false);
                        }
                        objBizCommand.Append(bTempArray);
                        m_bESCCommandIncluded = true;
                    }
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'f' && aCommand[1] == 'T')
                {
                    // fT without a number means typeface 0 when printing. In validation it throws
                    // error 111.
                    if (!blnNumFlag)
                    {
                        if (!bThrowException)
                        {
                            iNumber = 0;
                        }
                        else
                        {
                            throw new PrinterCommandException(111,
                                "Font set is not supported.");
                        }
                    }
                    iNextOffset += 2;
                    // Compared before the call, because CreateFontTypefaceCommand stores the new
                    // typeface in the setting.
                    bool isReset = iNumber != m_objPrinterSetting.GetFontTypeface();
                    byte[] commandFontTypeface = CreateFontTypefaceCommand(iNumber, bThrowException);
                    // Only a real typeface change that emits bytes can mark the string as needing
                    // a feed.
                    if (isReset && m_iNeedFeed == -1
                        && commandFontTypeface.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    objBizCommand.Append(commandFontTypeface);
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'u' && aCommand[1] == 'C')
                {
                    iNextOffset += 2;
                    objBizCommand.Append(CreateUnderlineCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'r' && aCommand[1] == 'C')
                {
                    iNextOffset += 2;
                    // rC without a number uses color 2, as CreateColorCommand sets it.
                    objBizCommand.Append(CreateColorCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 's' && aCommand[1] == 'C')
                {
                    iNextOffset += 2;
                    objBizCommand.Append(CreateShadingCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'C')
                {
                    iNextOffset += 1;
                    // The number picks the character size: 1 is normal, 2 doubles the width, 3
                    // doubles the height and 4 doubles both.
                    int iTempwidth = 1;
                    int iTempheight = 1;
                    switch (iNumber)
                    {
                        case 1:
                            break;
                        case 2:
                            iTempwidth = 2;
                            break;
                        case 3:
                            iTempheight = 2;
                            break;
                        case 4:
                            iTempwidth = 2;
                            iTempheight = 2;
                            break;
                        default:
                            // Any other number, including 0 when no digits were given, consumes
                            // only the '|'. When printing, "ESC|5C" therefore prints "5C".
                            aiNextOffset[0] = 1;
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106,
                                    "It is not escape sequence.");
                            }
                            return objBizCommand.GetBytes();
                    }
                    byte[] fontSize = new byte[0];
                    try
                    {
                        fontSize = CreateFontSizeCommand(iTempheight, iTempwidth, bThrowException);
                    }
                    catch (PrinterCommandException ex)
                    {
                        // A size refusal (106) from the size helper is passed on as error 111.
                        // Other errors are passed on unchanged.
                        if (ex.GetErrorCode() == 106)
                        {
                            throw new PrinterCommandException(111,
                                ex.GetMessage());
                        }
                        throw ex;
                    }
                    objBizCommand.Append(fontSize);
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'h' && aCommand[1] == 'C')
                {
                    iNextOffset += 2;
                    if (!(blnNumFlag))
                    {
                        iNumber = 1;
                    }
                    // hC keeps the current height multiplier and passes the number as the width
                    // argument of CreateFontSizeCommand. With no number it passes 1.
                    objBizCommand.Append(CreateFontSizeCommand(m_aiFontSize[1], iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'v' && aCommand[1] == 'C')
                {
                    iNextOffset += 2;
                    if (!(blnNumFlag))
                    {
                        iNumber = 1;
                    }
                    // vC passes the number as the height argument and keeps the current width
                    // multiplier.
                    objBizCommand.Append(CreateFontSizeCommand(iNumber, m_aiFontSize[0], bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'f' && aCommand[1] == 'C')
                {
                    iNextOffset += 2;
                    objBizCommand.Append(CreateRGBColorCommand(blnNumFlag, iNumber, bThrowException));
                    blnIsCommand = true;
                }
                else if (aCommand[0] == 'R')
                {
                    // バーコードのビットマップ印刷
                    iNextOffset += 1;

                    // A length above 9 digits or above 999999999 consumes only the '|'. When
                    // printing, the remaining text is then printed as ordinary characters.
                    if (iNumber > 999999999 || iLength > 9)
                    {
                        iNextOffset = 1;
                    }
                    else
                    {
                        // The number is the length of the barcode attribute that follows 'R'.
                        string strBarcodeAttribute = strData.Substring(iOffset + 1);
                        // An empty attribute, a zero length or a length longer than the remaining
                        // text throws error 106 in validation. When printing, a zero length
                        // consumes just the number and 'R', and a length that is too long is cut
                        // to what remains.
                        if (strBarcodeAttribute == "" || iNumber == 0 ||
                            strBarcodeAttribute.Length < iNumber)
                        {
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(
                                    106,
                                    "Embedded data length is shorter than specified length.");
                            }
                            if (iNumber == 0)
                            {
                                aiNextOffset[0] = iNextOffset;
                                return new byte[0];
                            }
                            iNumber = strBarcodeAttribute.Length;
                        }
                        if (strBarcodeAttribute.Length > iNumber)
                        {
                            // Only the declared number of characters is passed on; anything after
                            // them is printed as text by the caller.
                            strBarcodeAttribute = strBarcodeAttribute.Substring(0, iNumber);
                        }
                        byte[] commandBarCode = 
                            CreateBarCodeCommand(iNumber, strBarcodeAttribute, bThrowException);
                        if (m_iNeedFeed == -1 && commandBarCode.Length != 0)
                        {
                            m_iNeedFeed = 1;
                        }
                        objBizCommand.Append(commandBarCode);
                        blnIsCommand = true;
                        // The attribute characters are consumed along with 'R'. For a 16-character
                        // attribute the total is 1 for '|', the digits, 1 for 'R' and 16.
                        iNextOffset += iNumber;

                    }

                }
            }
            else if (aCommand[0] == 'R')
            {
                // An R sequence whose number overflowed consumes only the '|'.
                iNextOffset = 1;
            }

            // Set on every path that reaches here, whether or not a command matched.
            aiNextOffset[0] = iNextOffset;

            if (!(blnIsCommand))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                        "It is not escape sequence.");
                }
            }
            return objBizCommand.GetBytes();
        }

        /// <summary>
        /// スタンプ印字コマンド作成
        /// </summary>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateStampCommand(bool bThrowException)
        {
            int iStation = 0;
            bool capStamp = false;
            // The station comes from the setting given to SetDevicePrintersetting, and is 0 when
            // none was given.
            if(objPrinterSettingTemp != null){
                iStation = objPrinterSettingTemp.GetStation();
            }
            capStamp = m_objPrinterCommonProperties.GetCapRecStamp();
            // A stamp needs the stamp capability and is refused for stations 1 and 2.
            if (!capStamp
                || iStation == 1
                || iStation == 2)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                       "Stamp is not supported.");
                }
                return new byte[0];
            }

            // The stamp counter goes up only when a stamp command is returned.
            m_objPrintStruct.SetStampFireCount(1);

            return m_objCommandCreator.GetCommandStamp();
        }

        /// <summary>
        /// 太字コマンド作成
        /// </summary>
        /// <param name="bBold">太字にするの？しないの？</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
        {
            // Station 1 is replaced by the slip selection value before capabilities are looked up.
            // Most helpers below follow the same pattern.
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            bool blnCapStnBold = m_objPrinterCommonProperties.GetCapStnBold(iStation);
            if (!blnCapStnBold)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Bold is not supported.");
                }
                return new byte[0];
            }

            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            // While the OCR-B typeface is selected, turning bold on gives no bytes and leaves
            // m_bBold unchanged. Turning it off still goes through.
            if (m_objPrinterSetting.GetFontTypeface() != 0 &&
                    m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (bBold)
                {
                    return new byte[0];
                }
            }

            m_bBold = bBold;
            // Current underline and font size are passed along, so the creator gets the full
            // character style together with the bold change.
            return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness,
              m_aiFontSize[1], m_aiFontSize[0], iStation);
        }

        /// <summary>
        /// 斜体コマンド作成
        /// </summary>
        /// <param name="bItalic">ItalicCanselの場合はfalse</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            bool blnCapStnItalic = m_objPrinterCommonProperties.GetCapStnItalic(iStation);
            if (!blnCapStnItalic)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Italic is not supported.");
                }
                return new byte[0];
            }

            // The italic state is recorded, but no bytes are produced whether italic is switched
            // on or off.
            m_bItalic = bItalic;
            return new byte[0];
        }

        /// <summary>
        /// 反転印刷コマンド作成
        /// </summary>
        /// <param name="bReverseVideo">反転印刷ならtrue</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            // Reverse video capability comes from the device capability struct, unlike bold and
            // italic, which read the common properties.
            bool blnCapReverseVideo = m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation);
            if (!blnCapReverseVideo)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Reverse video is not supported.");
                }
                return new byte[0];
            }

            // With OCR-B selected, switching reverse video on is ignored, just as bold is.
            if (m_objPrinterSetting.GetFontTypeface() != 0 &&
                    m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (bReverseVideo)
                {
                    return new byte[0];
                }
            }

            m_bReverseVideo = bReverseVideo;

            return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
        }

        /// <summary>
        /// 下付文字コマンド作成
        /// </summary>
        /// <param name="bSubScript">下付文字のコマンド作成なら（true）、下付文字の解除コマンド作成なら（false）</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
        {
            // Subscript is unsupported in every case: it throws in validation and returns nothing
            // when printing, whatever the argument is.
            if (bThrowException)
            {
                throw new PrinterCommandException(111, "Subscript is not supported.");
            }
            return new byte[0];
        }

        /// <summary>
        /// 上付文字コマンド作成
        /// </summary>
        /// <param name="bSuperScript">上付文字のコマンド作成なら（true）、上付文字の解除コマンド作成なら（false）</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
        {
            // Superscript is handled exactly like subscript.
            if (bThrowException)
            {
                throw new PrinterCommandException(111, "Superscript is not supported.");
            }
            return new byte[0];
        }

        /// <summary>
        /// アライメントコマンド作成
        /// </summary>
        /// <param name="iAlignment">アライメント情報</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            bool blnCapAlignment = m_objDeviceCapabilityStruct.GetCapAlignment(iStation);
           
            // キャラクタ･セットにAlignmentのサポートがあるかをチェック
            if (!blnCapAlignment)
            {
                if (bThrowException)
                {
                    string strAlign = "";
                    // The error message depends on the requested alignment. Any other value would
                    // throw with an empty message.
                    switch (iAlignment)
                    {
                        case -2:
                            strAlign = "Center is not supported.";
                            break;
                        case -3:
                            strAlign = "Right is not supported.";
                            break;
                        case -1:
                            strAlign = "Alignment Command is not supported.";
                            break;
                    }

                    throw new PrinterCommandException(111, strAlign);
                }
                return new byte[0];
            }

            ByteArray objCommand = new ByteArray();
            // Center and right always, and left only when a non-left alignment is in effect, may
            // need a CR first. The CR is sent when the cursor is mid-line or no text has appeared
            // yet, and only on stations that allow CR.
            if (iAlignment == -2
                || iAlignment == -3
                || m_iAlignment != -1)
            {
                if (m_iCursorPosition != 0 || !m_bFirstData)
                {
                    // The CR flag is read with the raw station, while the capability check above
                    // used the slip-adjusted one.
                    if (m_abCanCR[m_objPrinterSetting.GetStation()])
                    {
                        objCommand.Append("\r");
                    }
                }
            }

            objCommand.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));
            // Recorded even when the creator returns no bytes, so later checks see the requested
            // alignment.
            m_iAlignment = iAlignment;

            return objCommand.GetBytes();
        }

        /// <summary>
        /// nolmalで統一するコマンド
        /// </summary>
        /// <returns>コマンド：配列</returns>
        protected virtual byte[] CreateNormalCommand()
        {
            ByteArray objCommand = new ByteArray();
            int iStation = m_objPrinterSetting.GetStation();
            if(iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            // Ends a centered or right-aligned line with a CR when text is pending, and resets the
            // cursor. The final left-alignment call below then sees column 0 and adds no second
            // CR.
            if (m_iAlignment != -1 && m_iCursorPosition != 0
                    && m_abCanCR[m_objPrinterSetting.GetStation()])
            {
                objCommand.Append("\r");
                m_iCursorPosition = 0;
            }

            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            // The default font command is sent only when typeface 0 is active; for other typefaces
            // it is skipped.
            if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                objCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStation));
            }

            try
            {
                // Each attribute is undone only if its field shows it is set, and the helpers
                // update the fields as they go.
                if (m_bBold)
                {
                    objCommand.Append(CreateBoldCommand(false, false));
                }

                if (m_iUnderLineThickness != 0)
                {
                    objCommand.Append(CreateUnderlineCommand(true, 0, false));
                }

                if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                {
                    objCommand.Append(CreateFontSizeCommand(1, 1, false));
                }

                if (m_bItalic)
                {
                    objCommand.Append(CreateItalicCommand(false, false));
                }

                // The RGB helper is called every time with color 0; in this class it returns no
                // bytes.
                objCommand.Append(CreateRGBColorCommand(true, 0, false));

                if (m_iColor != 1)
                {
                    objCommand.Append(CreateColorCommand(true, 1, false));
                }

                if (m_bReverseVideo)
                {
                    objCommand.Append(CreateReverseVideoCommand(false, false));
                }

                // Left alignment and a zero left margin are always sent, even when nothing else
                // was changed.
                objCommand.Append(CreateAlignmentCommand(-1, false));

                objCommand.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
            }
            catch (PrinterCommandException)
            {
            }

            return objCommand.GetBytes();
        }

        /// <summary>
        /// ペーパーカット印字コマンド作成
        /// </summary>
        /// <param name="bNumFlag">カット率設定ならtrue/通常のカットならfalse</param>
        /// <param name="iNumber">カット率</param>
        /// <param name="bThrowException">例外を投げるならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreatePaperCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            // A cutter type of 0 means no cutter. Otherwise its bits 16, 32 and 64 say whether cut
            // values 100, 90 and 70 are allowed.
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStation);
            // キャラクタ･セットにCutのサポートがあるかをチェック
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                           "Cut is not supported.");
                }
                return new byte[0];
            }

            // A cut without a number is a cut with value 100.
            if (!bNumFlag)
            {
                iNumber = 100;
                bNumFlag = true;
            }
            if (bNumFlag)
            {
                // カット比率がサポートされる値かどうかをチェック
                if (bThrowException)
                {
                    bool blnCheckStatusSupport = false;
                    // Validation accepts 0 always, accepts 100, 90 and 70 only when their bit is
                    // set, and rejects any other value with error 106. "ESC|90P" with bit 32 clear
                    // therefore throws.
                    switch (iNumber)
                    {
                        case 100:
                            if ((iCutterType & 16) == 0)
                            {
                               blnCheckStatusSupport = true;
                            }
                            break;
                        case 90:
                            if ((iCutterType & 32) == 0)
                            {
                                blnCheckStatusSupport = true;
                            }
                            break;
                        case 70:
                            if ((iCutterType & 64) == 0)
                            {
                               blnCheckStatusSupport = true;
                            }
                            break;
                        case 0:
                            break;
                        default:
                            blnCheckStatusSupport = true;
                            break;
                    }
                    
                    if (blnCheckStatusSupport)
                    {
                        throw new PrinterCommandException(106,
                           "Percentage of cut is not supported.");
                    }
                }
            }

            // カットの値が規定外の場合はFULLCUTで処理する
            if (!bNumFlag || iNumber > 100)
            {
                // Values above 100 are sent as 100 when printing.
                iNumber = 100;
            }

            // 印刷位置が１ドットもない場合はカットしない
            ByteArray objCutterCommand = new ByteArray(m_objCommandCreator.GetCommandCutter(iNumber));
            // A cut after pending text first ends the line, with CR on stations that allow it and
            // LF otherwise. It is then counted as a feed, so the caller will not mark the string
            // as needing a feed.
            if (m_iCursorPosition != 0 && objCutterCommand.Length() != 0)
            {
                if (m_abCanCR[m_objPrinterSetting.GetStation()])
                {
                    objCutterCommand.Insert(0, "\r");
                    m_iCursorPosition = 0;
                }
                else
                {
                    objCutterCommand.Insert(0, "\n");
                    m_iCursorPosition = 0;
                }

                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }

            return objCutterCommand.GetBytes();
        }

        /// <summary>
        /// フィードカットコマンドを作成します。
        /// </summary>
        /// <param name="bNumFlag">カット率設定の有無</param>
        /// <param name="iNumber">カット率</param>
        /// <param name="bThrowException">例外を投げるかどうか</param>
        /// <returns>コマンド名</returns>
        protected virtual byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray objCommand = new ByteArray();
            // The cut is built first, so its validation errors come before the feed is built.
            objCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));
            ByteArray objCommandResult = new ByteArray();
            int iStation = m_objPrinterSetting.GetStation();

            // The feed distance is looked up with the raw station, unlike the cut's slip-adjusted
            // one.
            int iDistanceHeadToCutter = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStation);
            objCommandResult.Append(m_objCommandCreator.GetCommandUnitFeed(iDistanceHeadToCutter));
            // The head-to-cutter feed is placed in front of the cut bytes.
            objCommandResult.Append(objCommand.GetBytes());

            // After a feed and cut the cursor is at column 0, even if both parts came out empty.
            m_iCursorPosition = 0;
            if (objCommandResult.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return objCommandResult.GetBytes();
        }

        /// <summary>
        /// スタンプ印字カットコマンド作成
        /// </summary>
        /// <param name="bNumFlag">true:エスケープシーケンスに
        /// 引数が付いていて指定できた場合
        /// false:引数が付いていなかった場合</param>
        /// <param name="iNumber">エスケープシーケンスに取り込
        /// んだ引数</param>
        /// <param name="bThrowException">エラーを返すか返さな
        /// いかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateStampCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray objCommand = new ByteArray();
            ByteArray objCmpCommand = new ByteArray();

            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStation);
            bool isRecStampSupported = m_objPrinterCommonProperties.GetCapRecStamp();
            // Both a cutter and receipt stamp support are needed; the cutter is checked first.
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Cut is not supported.");
                }
                return new byte[0];
            }
            if (!isRecStampSupported)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                       "Stamp is not supported.");
                }
                return new byte[0];
            }

            objCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));

            // The stamp station comes from the SetDevicePrintersetting object, so it can differ
            // from the cutter's station.
            objCmpCommand.Append(CreateStampCommand(bThrowException));

            // The method fails with error -1 when the stamp produced nothing, or when a non-zero
            // numbered cut produced nothing.
            if (((bNumFlag) && (iNumber != 0) && (objCommand.Length() == 0)) || (objCmpCommand.Length() == 0))
            {
                if (bThrowException)
                {
                    // スタンプ・カットコマンド生成に失敗
                    throw new PrinterCommandException(-1, "createStampCutCommand");
                }
                return new byte[0];
            }

            ByteArray objCommandResult = new ByteArray();

            int iDistanceStampToCutter = m_objDeviceCapabilityStruct.GetDistanceStampToCutter(iStation);
            // Order on the wire: stamp, feed from stamp to cutter, then cut.
            objCommandResult.Append(objCmpCommand.GetBytes());
            objCommandResult.Append(m_objCommandCreator.GetCommandUnitFeed(iDistanceStampToCutter));
            objCommandResult.Append(objCommand.GetBytes());

            m_iCursorPosition = 0;
            return objCommandResult.GetBytes();
        }

        /// <summary>
        /// バーコードオプションのパースをおこなう。
        /// </summary>
        /// <param name="strData">取得データ場所</param>
        /// <param name="strParseStart">指定の開始場所</param>
        /// <param name="strParseEnd">指定の終了場所</param>
        /// <param name="iOffset">パース終了開始場所のインデックス</param>
        /// <returns>int:パースの結果
        ///            エラーの場合は、-1を返す</returns>
        protected virtual int ParseBarCodeAttribute(string strData,
            string strParseStart, string strParseEnd, ref int iOffset)
        {
            // 強制終了
            if (iOffset < 0)
            {
                // A negative offset means an earlier call already failed, so every later call
                // returns -1 at once.
                return -1;
            }

            // 開始位置と現在位置が同じでない場合は、パース対象外であるから終了。
            if (strData.IndexOf(strParseStart, iOffset) != iOffset)
            {
                // パース対象はなし。
                iOffset = -1;
                return -1;
            }

            // 値取得
            int iStart = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
            int iEnd = strData.IndexOf(strParseEnd, iOffset);
            // そもそも、おかしな文字縦連なり引数が設定された場合
            // "RsshwwadtRdeRd"
            if (iStart < 0 || iEnd < iStart)
            {
                iOffset = -1;
                return -1;
            }
            // For "s3h50w2a0t2d1234e" the successive values are 3, 50, 2, 0 and 2, and the offset
            // ends on 'd' at index 11.
            string n = strData.Substring(iStart + 1, iEnd - iStart - 1);
            int num1;
            try
            {
                // Empty or non-numeric text, such as in "sh", fails to parse and yields -1. A
                // written "-1" gives the same result as an error.
                num1 = Int32.Parse(n);
                
                // インデックス位置更新
                iOffset = iEnd;

                return num1;
            }
            catch
            {
                // エラーハンドル
                iOffset = -1;
                return -1;
            }
        }


        /// <summary>
        /// バーコードビットマップ印刷コマンド作成
        /// </summary>
        /// <param name="iNumber">取得データ</param>
        /// <param name="strAttribute">取得属性データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // キャラクタ･セットにBarCodeのサポートがあるかをチェック
            bool blnCapBarCode = m_objPrinterCommonProperties.GetCapStnBarCode(iStation);
            if (!blnCapBarCode)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Barcode print is not supported.");
                }
                return new byte[0];
            }

            // 属性パース
            int iIndex = 0;
            ////////////////////////////////////
            // Start:開始場所。
            // Height:高さ指定。
            // Width:横幅指定。
            // Angle:角度指定。
            // PrintHRI: HRI指定。
            // Data:バーコードデータ。
            ////////////////////////////////////
            if (!(strAttribute.StartsWith("s") && strAttribute.EndsWith("e")))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }


            int iStart = ParseBarCodeAttribute(strAttribute, "s", "h", ref iIndex);
            int iHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iIndex);
            int iWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iIndex);
            int iAngle = ParseBarCodeAttribute(strAttribute, "a", "t", ref iIndex);
            // HRIプリント出力型式
            // 0:Normal Size、印刷なし
            // 1:Normal Size、印刷上部
            // 2:Normal Size、印刷下部
            // 3:Normal Size、印刷上部・下部
            // 4:Small Size、印刷なし
            // 5:Small Size、印刷上部
            // 6:Small Size、印刷下部
            // 7:Small Size、印刷上部・下部
            int iPrintHRI = ParseBarCodeAttribute(strAttribute, "t", "d", ref iIndex);
            // After the last parse this holds the index of 'd', or -1 if any field failed.
            int iIdPosition = iIndex;
            int iIdEnd = strAttribute.Length - 1;

            // エラーハンドル
            if (iStart < 0
                || iHeight <= 0
                || iWidth <= 0
                || iIdPosition < 0
                || iIdEnd < 0
                || iIdPosition > iIdEnd)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                    "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            // The barcode data is everything between 'd' and the final 'e'. In the example above
            // that is "1234".
            string strBarcodeData = strAttribute.Substring(iIdPosition + 1, iIdEnd - iIdPosition - 1);

            // バーコードの回転モードがサポートされているかどうかをチェックし、
            // サポートされていない設定であった時は、エラーを返す
            int iRotationMode = m_objPrinterSetting.GetRotationMode();
            int[] iaRotation = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);
            // Modes 257 and 258 pass only if the station's barcode rotation list contains the
            // current mode; otherwise error -1 is raised in validation.
            if (iRotationMode == 258 || iRotationMode == 257)
            {
                bool blnSupport = false;
                for (int i = 0; i < iaRotation.Length; i += 1)
                {
                    if (iaRotation[i] == iRotationMode)
                    {
                        blnSupport = true;
                        break;
                    }
                }
                if (!blnSupport)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(
                          -1,
                          "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90"
                    );
                    }
                    return new byte[0];
                }
            }
            // Mode 259 needs its own entry in the rotation list.
            if (iRotationMode == 259)
            {
                bool blnSupport = false;
                for (int i = 0; i < iaRotation.Length; i += 1)
                {
                    if (iaRotation[i] == iRotationMode)
                    {
                        blnSupport = true;
                        break;
                    }
                }
                if (!blnSupport)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(
                          -1,
                          "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180"
                    );
                    }
                    return new byte[0];
                }
            }

            // カスタマディスプレイならはじく
            if (iStation == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Barcode print is not supported.");
                }
                return new byte[0];
            }

            ByteArray objCommand = new ByteArray();
            // A barcode after pending text starts on a new line.
            if (m_iCursorPosition != 0)
            {
                objCommand.Append("\n");
            }

            // 印字位置補正
            bool blnArrangePosition = false;
            // Position correction is requested for every rotation mode other than 1.
            if (iRotationMode != 1)
            {
                blnArrangePosition = true;
            }

            byte[] bCommand = new byte[0];
            BaseBarCodeCommandCreator objBarCodeCreator = null;
            BarCodeCommandStruct objBarCodeCommand = null;
            // The service calls must happen in this order: the symbology is set before the creator
            // is built and before the data is converted with the same start value.
            try
            {
                // バーコードシンボル体系をセットする
                m_objCommonPrinterService.SetBarCodeSymbology(iStart);
                objBarCodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iHeight, iWidth, iAngle, iPrintHRI, iRotationMode);
                byte[] bData = m_objCommonPrinterService.ConvertBarCodeData(strBarcodeData, iStart);
                objBarCodeCommand = objBarCodeCreator.CreateBarCodeCommand(iStart, bData, blnArrangePosition);
                bCommand = objBarCodeCommand.GetCommand();
            }
            catch (IllegalParameterException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, 
                        "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand"
                    );
                }
                return new byte[0];
            }

            // 統計情報（印字ドットに使用した縦横の文字数）
            m_objPrintStruct.SetCharPrintedCount(
                    objBarCodeCommand.GetHeight(),
                    objBarCodeCommand.GetWidth(),
                    m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                    m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                    m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);
            
            if (bCommand.Length == 0)
            {
                return new byte[0];
            }

            // For mode 259 the barcode is placed between GetCommandUpsideDown(false) and
            // GetCommandUpsideDown(true).
            if (iRotationMode == 259)
            {
                objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            // 左寄せ以外で且つ対応していない機種の場合は、左寄せのコマンドを送信する
            if (m_iAlignment != -1 && !m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
            {
            	objCommand.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
            }
            
            objCommand.Append(bCommand);

            if (iRotationMode == 259)
            {
                objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            if (iStation == 4)
            {
                return new byte[0];
            }

            // After the barcode the cursor is at column 0.
            m_iCursorPosition = 0;
            return objCommand.GetBytes();
        }

        /// <summary>
        /// ビットマップ印刷コマンド作成
        /// </summary>
        /// <param name="iNumber">取得データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // キャラクタ･セットにBitmapのサポートがあるかをチェック
            bool blnCapBitmap = m_objPrinterCommonProperties.GetCapStnBitmap(iStation);
            if (!blnCapBitmap)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Bitmap print is not supported.");
                }
                return new byte[0];
            }

            // Only bitmap numbers 1 to 20 are accepted; a missing number arrives as 0 and is
            // refused.
            if (iNumber < 1 ||
                iNumber > 20)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Bitmap number is not supported.");
                }
                return new byte[0];
            }

            // 回転モードがサポートされているかどうかをチェックし、サポート
            // されていない設定であった時は、エラーを返す
            int iRotationMode = m_objPrinterSetting.GetRotationMode();
            int[] iaRotation = m_objPrinterCommonProperties.GetStnBitmapRotationList(iStation);
            if (iRotationMode == 258 || iRotationMode == 257)
            {
                bool blnSupport = false;
                for (int i = 0; i < iaRotation.Length; i += 1)
                {
                    if (iaRotation[i] == iRotationMode)
                    {
                        blnSupport = true;
                        break;
                    }
                }
                if (!blnSupport)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(
                          -1,
                          "CommonAnalyzeESCSequence.createBitmapCommand.Rotate90"
                      );
                    }
                }
                return new byte[0];
            }
            // Modes other than 259 ask for the image with rotation mode 1.
            int iNewRotationMode = 1;
            if (iRotationMode == 259)
            {
                bool blnSupport = false;
                for (int i = 0; i < iaRotation.Length; i += 1)
                {
                    if (iaRotation[i] == iRotationMode)
                    {
                        blnSupport = true;
                        break;
                    }
                }
                if (!blnSupport)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(
                            -1,
                              "CommonAnalyzeESCSequence.createBitmapCommand.Rotate180"
                          );
                    }
                    return new byte[0];
                }
                iNewRotationMode = 259;
            }

            // カスタマディスプレイならはじく
            if (iStation == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Bitmap print is not supported.");
                }
                return new byte[0];
            }

            ByteArray objCommand = new ByteArray();
            // A bitmap after pending text starts on a new line. This LF is dropped if no image
            // bytes come back.
            if (m_iCursorPosition != 0)
            {
                objCommand.Append("\n");
            }

            byte[] bCmp = new byte[0];
            try
            {
                // A failure to produce the image is swallowed and treated as an empty image.
                bCmp = m_objSetBitmap.GetPrintingCommand(iNumber, iNewRotationMode);
            }
            catch (Exception)
            {	
                // ビットマップの初期化に失敗
            }

            if (bCmp.Length == 0)
            {
                return new byte[0];
            }

            bool printing = true;
            if (iRotationMode == 259)
            {
                try
                {
                    SidewayPrintImageStruct objImageCommand = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                    if (objImageCommand != null)
                    {
                        int commandType = objImageCommand.GetCommandType();
                        // When the image data for mode 258 reports command type bit 256, the
                        // upside-down commands around the image are left out.
                        if ((commandType & 256) == 256
                            || (commandType & 768)
                            == 768)
                        {
                            printing = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            if (iRotationMode == 259)
            {
                if (printing)
                {
                    objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(false));
                }
            }
            
            // 左寄せ以外で且つ対応していない機種の場合は、左寄せのコマンドを送信する
            if (m_iAlignment != -1 && !m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
            {
            	// When a non-left alignment is in effect but the device has no alignment support,
            	// left alignment is sent before the image.
            	objCommand.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
            }

            objCommand.Append(bCmp);

            if (iRotationMode == 259) 
            {
            	if (printing) 
            	{
            		objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            	}
            }
            
            // The current alignment is sent again after the image. This runs before the cursor is
            // reset, so a centered or right-aligned mid-line state can add a CR here as well.
            objCommand.Append(this.CreateAlignmentCommand(m_iAlignment, false));
            
            m_iCursorPosition = 0;
            SidewayPrintImageStruct objImageStruct = null;
            try
            {
                SetBitmapStruct objSetBitmapStruct = m_objSetBitmap.GetSetImageStruct(iNumber);

                objImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(
                                                    iNumber, 258);

                if (iRotationMode == 258 
                    || iRotationMode == 257)
                {
                    m_objPrintStruct.SetCharPrintedCount(
                        objImageStruct.GetDotHeight(),  
                        objImageStruct.GetDotHeight(),
                        objImageStruct.GetDotWidth(),
                        m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                        m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                        m_objPrinterSetting.GetLineSpacing()
                    );
                }
                else
                {
                    // 符号化された値を取得
                    int widthScale = objSetBitmapStruct.GetImageCommandStruct().GetWidthScale();
                    // 符号化された値を取得
                    int heightScale = objSetBitmapStruct.GetImageCommandStruct().GetHeightScale();

                    // Statistics get the image width and height multiplied by their scale values,
                    // along with the default character size and line spacing.
                    m_objPrintStruct.SetCharPrintedCount(
                        objSetBitmapStruct.GetImageWidth() * widthScale, 
                        objSetBitmapStruct.GetImageWidth() * widthScale,
                        objSetBitmapStruct.GetImageHeight() * heightScale, 
                        m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                        m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                        m_objPrinterSetting.GetLineSpacing()
                    );
                }
            }
            catch (PrinterImageException)
            {
                // 画像ステータスが取得できない
            }
            catch (IllegalParameterException)
            {
                // 画像ステータスが取得できない
            }
            
            bCmp = objCommand.GetBytes();

            iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            if (iStation == 4)
            {
                return new byte[0];
            }

            return bCmp;
        }

        /// <summary>
        /// 印刷コマンド作成（改行）
        /// </summary>
        /// <param name="bNumFlag">改行設定の有無</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">例外を投げるのならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray objCommand = new ByteArray();
            int iErrorCode = 0;

            // サイズ取得フラグチェック
            if (!bNumFlag)
            {
                // With no number, one line is fed.
                iNumber = 1;
            }

            // Counts of 10000 or more are sent as 9999. Validation then reports error 106 after
            // the command has been built.
            if (iNumber >= 10000)
            {
                iNumber = 9999;    // 10000未満はそのまま
                iErrorCode = 106;        // 警告
            }

            objCommand.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));

            if (bThrowException)
            {
                // An empty feed command means feeding is unsupported. It is checked before the
                // range warning, so error 111 takes priority over 106.
                if (objCommand.Length() == 0)
                {
                    // 改行ができない場合
                    throw new PrinterCommandException(111,
                        "Feed is not supported.");
                }
                if (iErrorCode != 0)
                {
                    throw new PrinterCommandException(iErrorCode,
                         "Feed value is not supported.");
                }
            }

            // The cursor returns to 0 even when the command is empty.
            m_iCursorPosition = 0;
            if (objCommand.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return objCommand.GetBytes();
        }

        /// <summary>
        /// 印刷コマンド作成（ドットフィード）
        /// </summary>
        /// <param name="bNumFlag">改行設定の有無</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">例外を投げるのならtrue</param>
        /// <returns>コマンド名</returns>
        protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray objCommand = new ByteArray();
            int iErrorCode = 0;

            // サイズ取得フラグチェック
            if (!bNumFlag)
            {
                iNumber = 1;
            }

            if (iNumber >= 10000)
            {
                iNumber = 9999;    // 10000未満はそのまま
                iErrorCode = 106;        // 警告
            }

            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // The count is in the properties' map mode. It is converted to dots using the
            // station's vertical DPI before the unit-feed command is built.
            int iPrintDpiY = m_objDeviceCapabilityStruct.GetPrintDpiY(iStation);
            int iMapMode = m_objPrinterCommonProperties.GetMapMode();

            objCommand.Append(m_objCommandCreator.GetCommandUnitFeed(
                UnitConversion.ConvertMapToDot(iNumber, iMapMode, iPrintDpiY)));

            if (bThrowException)
            {
                if (objCommand.Length() == 0)
                {
                    // フィードができない場合
                    throw new PrinterCommandException(111,
                        "Feed is not supported.");
                }

                if (iErrorCode != 0)
                {
                    throw new PrinterCommandException(iErrorCode,
                         "Feed value is not supported.");
                }
            }

            m_iCursorPosition = 0;
            if (objCommand.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return objCommand.GetBytes();
        }

        /// <summary>
        /// 印刷コマンド作成（逆改行)
        /// </summary>
        /// <param name="bNumFlag">改行設定の有無</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">例外を投げるのならtrue</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateFeedReverseCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            int iReverseFeedMax = m_objDeviceCapabilityStruct.GetReverseFeedMax(iStation);
            // A maximum of 0 or less means reverse feed is unsupported.
            bool blnEntryReverseFeed = iReverseFeedMax > 0;

            // ReverseFeedMaxがサポートされていない場合にエラーになる
            if (!blnEntryReverseFeed)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                            "Feed reverse is not supported.");
                }
                return new byte[0];
            }

            // サイズ取得フラグチェック
            if (!bNumFlag)
            {
                iNumber = 1;
            }

            // A count above the maximum throws error 106 in validation and is reduced to the
            // maximum when printing.
            if (iNumber > iReverseFeedMax)
            {
                // 印刷禁止エラーを発生させるかどうか
                if (bThrowException)
                {
                    // 対応していない数値です。
                    throw new PrinterCommandException(106,
                        "Feed value is not supported.");
                }
                else
                {
                    // サポートしている最大の値に修正します
                    iNumber = iReverseFeedMax;
                }
            }

            ByteArray objCommand = new ByteArray();
            objCommand.Append(m_objCommandCreator.GetCommandReverseFeed(iNumber));

            m_iCursorPosition = 0;
            if (objCommand.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return objCommand.GetBytes();
        }

        /// <summary>
        /// フォントコマンド作成
        /// </summary>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            string[] fontList = m_objPrinterCommonProperties.GetFontTypefaceList();

            // A null list, or a list holding just one empty name, means typefaces are unsupported.
            if (fontList == null || (fontList.Length == 1 && fontList[0].Equals("")))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Font set is not supported.");
                }
                return new byte[0];
            }

            // Typeface 0 is the default font, and n from 1 up selects fontList[n - 1]. Anything
            // outside 0 to the list length is refused.
            if (iNumber < 0 || iNumber > fontList.Length)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Font set is not supported.");
                }
                return new byte[0];
            }

            ByteArray objCommand = new ByteArray();
            // Extra commands are needed when switching away from or to OCR-B. Other changes only
            // update the setting and produce no bytes.
            if (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B") ||
                (iNumber >= 1 && fontList[iNumber - 1].Equals("OCR-B")))
            {
                int iLetterQuality = 0;
                // LQ-510,TH/TU-950,TU-TA-810,H6000IVのみサポート
                if (m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
                {
                    iLetterQuality = 1;
                }

                // The typeface is stored first, so the helpers called below no longer see OCR-B
                // once the new value is 0.
                m_objPrinterSetting.SetFontTypeface(iNumber);
                if (iNumber == 0)
                {
                    // Returning to typeface 0 re-sends the font and quality, then reapplies bold,
                    // underline, size and reverse video from the fields, since OCR-B had blocked
                    // them.
                    int iFontIndex = m_objPrinterSetting.GetFontIndex();
                    m_objPrinterSetting.SetFontTypefaceName("");
                    objCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex,
                            m_bBold, m_iUnderLineThickness,
                            m_aiFontSize[1], m_aiFontSize[0],
                            iStation));
                    objCommand.Append(m_objCommandCreator.GetCommandQuality(iLetterQuality, iStation));
                    objCommand.Append(CreateBoldCommand(m_bBold, false));
                    objCommand.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, false));
                    objCommand.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], false));
                    objCommand.Append(CreateReverseVideoCommand(m_bReverseVideo, false));
                }
                else
                {
                    // Switching to OCR-B records its name and sends font type 1 with quality 1.
                    m_objPrinterSetting.SetFontTypefaceName(fontList[iNumber - 1]);
                    objCommand.Append(m_objCommandCreator.GetCommandFontType(
                        1,
                        iStation));
                    objCommand.Append(m_objCommandCreator.GetCommandQuality(1,
                        iStation));
                }
                return objCommand.GetBytes();
            }

            m_objPrinterSetting.SetFontTypeface(iNumber);
            if (iNumber >= 1)
            {
                m_objPrinterSetting.SetFontTypefaceName(fontList[iNumber - 1]);
            }
            else
            {
                m_objPrinterSetting.SetFontTypefaceName("");
            }
            return new byte[0];
        }

        /// <summary>
        /// アンダーラインコマンド
        /// </summary>
        /// <param name="bNumFlag">何かしら指定あり（true）　指定なし（false）</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, 
            int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            int iUnderLineThicknessMax = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);
            bool blnEntryUnderLine = iUnderLineThicknessMax > 0;
           
            //アンダーラインがサポートできないならエラーとする
            if (!blnEntryUnderLine)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Underline is not supported.");
                }
                return new byte[0];
            }

            // Without a number the thickness is 1. An explicit 0 removes the underline, which is
            // how CreateNormalCommand clears it.
            if (!bNumFlag)
            {
                iNumber = 1;
            }

            // A thickness above the device maximum throws error 106 in validation and is reduced
            // to the maximum when printing.
            if (iNumber > iUnderLineThicknessMax)
            {
                // 印刷禁止エラーを発生させるかどうか
                if (bThrowException)
                {
                    //アンダーラインの最大値エラーはここ
                    throw new PrinterCommandException(106,
                        "Underline thickness value is not supported.");
                }
                else
                {
                    // サポートしている最大の値に修正します
                    iNumber = iUnderLineThicknessMax;
                }
            }

            // While OCR-B is selected, a non-zero underline gives no bytes and is not recorded.
            if (m_objPrinterSetting.GetFontTypeface() != 0 &&
                m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B") &&
                iNumber != 0)
            {
                return new byte[0];
            }

            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            ByteArray objCommand = new ByteArray();
            
            objCommand.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber,
                m_aiFontSize[1], m_aiFontSize[0], iStation));
            m_iUnderLineThickness = iNumber;

            return objCommand.GetBytes();
        }

        /// <summary>
        /// 色コマンド
        /// </summary>
        /// <param name="bNumFlag">何かしら指定あり（true）　指定なし（false）</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            // Without a number the color is 2.
            if (!bNumFlag)
            {
                iNumber = 2;
            }

            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // Validation needs a non-zero number with exactly one bit set among its low eight
            // bits, and that bit must be present in the station's color mask. With mask 5, color 4
            // passes and color 3 throws 106. When printing, no check is made.
            if (bThrowException)
            {
                int capStColor = m_objPrinterCommonProperties.GetCapStnColor(iStation);

                //数わりだし
                int iOneCount = 0;
                int iTakeOut = iNumber;
                for (int i = 0; i < 8; i++)
                {
                    if ((iTakeOut >> i & 1) == 1)
                    {
                        iOneCount++;
                    }
                }

                // サポートされていない、または色が1色ではない ＆ サポートされているものであるか
                if (((iNumber == 0) || (iOneCount > 1)) || ((capStColor & iNumber) == 0))
                {
                    throw new PrinterCommandException(106,
                        "This color is not supported.");
                }
            }

            // While OCR-B is selected, any color other than 1 gives no bytes and is not recorded.
            if (m_objPrinterSetting.GetFontTypeface() != 0 &&
                m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B") &&
                iNumber != 1)
            {
                return new byte[0];
            }

            ByteArray objCommand = new ByteArray();
            
            objCommand.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
            m_iColor = iNumber;

            return objCommand.GetBytes();
        }

        /// <summary>
        /// 階調コマンド
        /// </summary>
        /// <param name="bNumFlag">何かしら指定あり（true）　指定なし（false）</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            // Shading never produces bytes here; the method only reports missing support during
            // validation.
            bool blnCapShading = m_objDeviceCapabilityStruct.GetCapShading(iStation);

            // キャラクタ･セットに階調のサポートがあるかをチェック
            if (!blnCapShading)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Shading is not supported.");
                }
                return new byte[0];
            }
            return new byte[0];
        }

        /// <summary>
        /// 文字サイズコマンド
        /// </summary>
        /// <param name="iHeight">データ（高さ）</param>
        /// <param name="iWidth">データ（幅）</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // フォント拡大率チェック
            if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation) ||
                  iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                        "Font size is not supported.");
                }

                if (iHeight < 1)
                {
                    iHeight = 1;
                }
                else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
                {
                    iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
                }

                if (iWidth < 1)
                {
                    iWidth = 1;
                }
                else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
                {
                    iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
                }
            }

            // OCR-BはDHサポートなし
            if (m_objPrinterSetting.GetFontTypeface() != 0 &&
                    m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (iHeight != 1 || iWidth != 1)
                {
                    return new byte[0];
                }
            }

            ByteArray objCommand = new ByteArray();
           
            objCommand.Append(m_objCommandCreator.GetCommandFontSize(m_objPrinterSetting.GetFontIndex(),
                    m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));
            // Width goes into element 0 and height into element 1, the order that hC and vC read
            // them back in.
            m_aiFontSize[0] = iWidth;
            m_aiFontSize[1] = iHeight;

            return objCommand.GetBytes();
        }

        /// <summary>
        /// RGB色コマンド
        /// </summary>
        /// <param name="bNumFlag">何かしら指定あり（true）　指定なし（false）</param>
        /// <param name="iNumber">データ</param>
        /// <param name="bThrowException">エラーを返すか返さないかを示すフラグでtrueならば、エラーを返す</param>
        /// <returns>コマンド</returns>
        protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            int capStColor = m_objPrinterCommonProperties.GetCapStnColor(iStation);

            // サポートされているかをチェック
            if ((capStColor & int.MinValue) == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111,
                        "Full color is not supported.");
                }
                return new byte[0];
            }
            return new byte[0];
        }
    }
}
