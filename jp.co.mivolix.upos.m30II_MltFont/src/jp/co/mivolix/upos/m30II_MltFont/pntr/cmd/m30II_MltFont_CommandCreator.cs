/*
 * Subclasses the core UTF-8 command creator and rotate printer to build printer bytes for this
 * model. The command creator puts three zero bytes on each side of the base cutter command. It
 * builds a kanji font command only when the stored command string equals one fixed value, and then
 * appends one parameter byte. The rotate printer turns the buffered rotate entries into a single
 * page-mode job. Byte arrays hold text and RotateLineFeedInfo records hold line feeds; the page is
 * framed by margin feeds, the printable area, page begin and a vertical position, with bold
 * optionally wrapped around the page print.
 */
using System;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.m30II_MltFont.pntr.cmd
{
    /// <summary>
    /// コマンド生成クラス
    /// </summary>
    public class m30II_MltFont_CommandCreator : UnicodeCommandCreator_UTF8
    {
        /// <summary>
		/// カットコマンドを作成する
		/// </summary>
		/// <param name="iPercentage">実行率</param>
		/// <returns>カットコマンド</returns>
		public override byte[] GetCommandCutter(int iPercentage)
        {
            // The base cutter bytes are kept as they are and wrapped, so a base command of n bytes
            // yields n + 6 bytes.
            ByteArray abyResult = new ByteArray(base.GetCommandCutter(iPercentage));
            abyResult.Insert(0, new byte[] { 0x00, 0x00, 0x00 });
            abyResult.Append(new byte[] { 0x00, 0x00, 0x00 });
            return abyResult.GetBytes();
        }

        #region コマンド作成

        /// <summary>
        /// 漢字フォントコマンドの取得
        /// </summary>
        /// <param name="iKanjiFontIndex">フォント番号(0 = 24*24, 1 = 16*16, 2 = 16*32)</param>
        /// <param name="iCharacterSet">文字セット</param>
        /// <returns>変更コマンド</returns>
        protected override byte[] GetCommandKanjiFont(int iKanjiFontIndex, int iCharacterSet)
        {
            // The empty array is the "no command" result, returned when the stored kanji font
            // command differs from the fixed string or the index is out of range.
            byte[] ret = new byte[] { };
            ByteArray paramCommands = new ByteArray();
            // The whole stored string must match; any other configured command falls straight
            // through to the empty result.
            if (m_strKanjiFontCommand.Equals("\x1C\x28\x41\x02\x00\x30"))
            {
                byte iParams = 0x00;
                switch (iKanjiFontIndex)
                {
                    // Indexes 1 and 2 both map to parameter 0x01, so only index 0 yields 0x00.
                    case 0:	// 24*24
                        iParams = 0x00;
                        break;
                    case 1:	// 16*16
                        iParams = 0x01;
                        break;
                    case 2:	// 16*32
                        iParams = 0x01;
                        break;
                    default:
                        // Any index other than 0, 1 or 2, negatives included, returns the empty
                        // array before anything is appended.
                        return ret;
                }
                // The result is the stored command string followed by one parameter byte; for
                // example, index 2 gives that string plus 0x01.
                paramCommands.Append(m_strKanjiFontCommand);
                paramCommands.Append(iParams);
                ret = paramCommands.GetBytes();
            }
            return ret;
        }

        #endregion
    }

    /// <summary>
    /// 回転印刷クラス(M30II_MltFont専用)
    /// 
    /// 日本語,外字の回転を行うと正常に印字されない問題で実装されたクラス
    /// </summary>
    public class m30II_MltFontM42CRotatePrint : UnicodeRotatePrint_UTF8
    {
        /// <summary>
        /// 回転印刷時回転印刷データ(データ + 改行)を取得する
        /// </summary>
        /// <returns>回転印刷データ(データ + 改行)</returns>
        public override byte[] GetRotateData()
        {
            // With nothing buffered, no page-mode commands are produced at all, not even margin
            // feeds.
            if (m_listRotateData.Count == 0)
            {
                return new byte[0];
            }

            ByteArray baRes = new ByteArray();

            // baLine collects the bytes of the current text line until a line-feed record with a
            // non-zero width cursor flushes it into baRes.
            ByteArray baLine = new ByteArray();
            // iLineFeedDots carries the vertical feed owed before the next flushed line: the gap
            // left below the previous line plus any text-less line feeds in between.
            int iLineFeedDots = 0;
            bool blFirst = true;
            // The station number is used as the font index when looking up the device base line
            // below.
            int iFont = m_objCurrentPrinterSetting.GetStation();

            this.SaveRotateData();

            // 印刷データの後に改行が無いと最終行が印字されない
            this.CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

            // Margins are in dots. The left one is fed before page mode starts and the right one
            // after the page is printed, each only when non-zero.
            int iLeftMargin = m_iBarCodeLeftMarginDots;
            int iRightMarign = m_iBarCodeRightMarginDots;

            // 左90度回転の場合は左右のマージンを入れ替える
            if (this.GetModeDirection() == 258)
            {
                iLeftMargin = m_iBarCodeRightMarginDots;
                iRightMarign = m_iBarCodeLeftMarginDots;
            }

            if (iLeftMargin != 0)
            {
                baRes.Append(m_objCommandCreator.GetCommandUnitFeed(iLeftMargin));
            }

            // ページモード印刷可能領域の設定
            baRes.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, 0, 1));

            // ページモード開始
            baRes.Append(m_objCommandCreator.GetCommandPageBegin(this.GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));

            // 縦方向絶対位置の設定
            baRes.Append("\x1D\x24\x14\x00");

            // 回転印刷処理
            for (int iCount = 0; iCount < m_listRotateData.Count; iCount++)
            {
                //回転印刷バッファのオブジェクトがByteArrayの場合はコマンド
                //それ以外は改行コード情報
                object obj = m_listRotateData[iCount];

                // Entries are handled in list order; a byte-array entry only extends the current
                // line and never emits output by itself.
                if (obj is ByteArray)
                {
                    //ここでコマンドを作成していく
                    ByteArray _ba = (ByteArray)obj;
                    baLine.Append(_ba.GetBytes());

                    // Unicode entries also record their character table, international charset and
                    // kanji mode in the current printer setting, so the last one seen wins.
                    if (obj is UnicodeByteArray)
                    {
                        // 文字コード設定を記憶
                        m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)_ba).GetCharacterTable());
                        // 国際文字セット設定を記憶
                        m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)_ba).GetInternationalCharset());
                        // 漢字モードを記録
                        m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)_ba).GetKanjiMode());
                    }
                }
                else if (obj is RotateLineFeedInfo)
                {
                    //改行情報
                    RotateLineFeedInfo objInfo = (RotateLineFeedInfo)obj;

                    //「重なり文字」対応
                    if (objInfo.GetWidthCursor() == 0)
                    {
                        // A zero width cursor means a line feed with no text, so its feed is added
                        // to the pending distance instead of flushing a line.
                        iLineFeedDots += objInfo.GetLineFeedDots();
                    }
                    else
                    {
                        //初回の改行に於いてはベースラインの距離を計算
                        if (blFirst)
                        {
                            // Example: with 30 dots above the base line and a device base line of
                            // 24, the first line is preceded by a 6-dot feed. A line no taller
                            // than the device base line gets a 0-dot feed.
                            if (objInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iFont))
                            {
                                iLineFeedDots = objInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iFont);
                            }
                            else
                            {
                                iLineFeedDots = 0;
                            }
                        }
                        else
                        {
                            //初回以外は行間距離を加算する
                            iLineFeedDots += objInfo.GetAboveBaseLineDots();
                        }
                        // 文字上端までスキップする
                        baRes.Append(m_objCommandCreator.GetCommandUnitFeed(iLineFeedDots));

                        // Buffered text goes out after the feed, and then the buffer is replaced
                        // so the next line starts empty.
                        baRes.Append(baLine.GetBytes());
                        //1行印刷が終わったので、文字バッファはクリア
                        baLine = new ByteArray();


                        // 縦倍角を適用する可能性があるので文字の下幅分だけ印刷位置は移動してしまうため
                        // １行目ではそのスキップ破棄を差し引く必要がある
                        iLineFeedDots = 0;
                        // This computes the gap below this line to carry into the next one.
                        // Example: max char height 48, line feed 40 and 30 dots above the base
                        // line give 48 - 30 = 18. If height and above-base-line were equal, the
                        // gap would be 40 minus the current char height.
                        if (objInfo.GetMaxCharHeightDots() > objInfo.GetLineFeedDots())
                        {
                            if (objInfo.GetMaxCharHeightDots() != objInfo.GetAboveBaseLineDots())
                            {
                                iLineFeedDots = objInfo.GetMaxCharHeightDots() - objInfo.GetAboveBaseLineDots();
                            }
                            else
                            {
                                iLineFeedDots = objInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
                            }
                        }
                        else
                        {
                            // Example: a line feed of 40 with 30 dots above the base line leaves
                            // 10 dots. A negative result becomes the initial base line dots, and
                            // the added below-base-line dots are then added in every case.
                            iLineFeedDots = objInfo.GetLineFeedDots() - objInfo.GetAboveBaseLineDots();
                        }
                        //念のため負数を回避（行間を文字高さより小さくした場合に発生しうる）
                        if (iLineFeedDots < 0)
                            iLineFeedDots = objInfo.GetInitialBaseLineDots();
                        //最後の位置を調整
                        iLineFeedDots = iLineFeedDots + objInfo.GetAddedBelowBaseLineDots();

                        //ここまで到達している段階で２行目以降の改行動作となる
                        blFirst = false;
                    }
                }
            }

            // 残りの印刷データを書く
            if (baLine.GetBytes().Length != 0)
            {
                // Text after the last flushing line feed is emitted without a preceding feed.
                baRes.Append(baLine.GetBytes());
            }

            // ボールド設定済みであれば、終了前にボールド設定
            if (this.GetSlipEmphasis())
            {
                // When slip emphasis is on, bold is switched on just before the page print and off
                // just after it, both using the current font index and station.
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                baRes.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iFont));
            }

            // ページモード印刷実施
            baRes.Append(m_objCommandCreator.GetCommandPagePrint());

            if (this.GetSlipEmphasis())
            {
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                // 最後に解除しておかないと、次のフォントを指定しても解除されていない事がある
                baRes.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, iFont));
            }

            if (iRightMarign != 0)
            {
                baRes.Append(m_objCommandCreator.GetCommandUnitFeed(iRightMarign));
            }
            // Output order is: left margin feed, printable area, page begin, vertical position,
            // lines, bold on, page print, bold off, right margin feed.
            return baRes.GetBytes();
        }
    }
}
