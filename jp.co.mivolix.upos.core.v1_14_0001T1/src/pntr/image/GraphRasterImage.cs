/*
 * Turns one or two bitmap planes into graph-mode raster commands. The rows are split into bands
 * whose maximum row count comes from the struct, reduced by the height scale. Each band gets an
 * optional position command, a header and data for each plane, and then a print command;
 * REDUCE_FILTER1 picks a shorter header with a two-byte length field and a different print
 * command. With a sideways struct, a feed command follows every band except the last, and the
 * struct receives the scaled size, the feed amount and a copy of the output. The header array is
 * shared across bands and planes and patched in place before each write.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
    /// <summary>
    ///グラフ用Rasterイメージ印刷指示情報処理・取得クラス
    /// </summary>
    public class GraphRasterImage : RasterImage
    {
        /// <summary>
        /// 绘图Raster 指定印刷命令 取得
        /// </summary>
        /// <param name="abyPrimaryColor">
        /// バイナリイメージデータ 第一色目 が 格納 されている
        /// 2次元 配列
        /// </param>
        /// <param name="abyCustomColor">
        /// バイナリイメージデータ 第二色目 が 格納 されている
        /// 2次元 配列、第一色目 と 同一 なら
        /// null 指定可能
        /// </param>
        /// <param name="commandStruct">
        /// イメージ印刷指示 構造体
        /// </param>
        /// <param name="sidewayPrintImageStruct">
        /// 横印刷 印刷情報構造体
        /// </param>
        /// <returns>
        /// 印刷命令 の 字节型阵列
        /// 异常时为null
        /// </returns>
        public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor,
            ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
        {
            //データチェック
            if ((abyPrimaryColor == null) || (abyPrimaryColor.Length == 0) || (abyPrimaryColor[0].Length == 0))
            {
                return null;
            }

            //第２色が指定されている場合
            if (abyCustomColor != null)
            {
                if ((abyCustomColor.Length != abyPrimaryColor.Length) ||
                    (abyCustomColor[0].Length != abyPrimaryColor[0].Length))
                {
                    return null;
                }
            }

            if (commandStruct == null)
            {
                return null;
            }

            int iIndex = 0;
            // iIndex 2 shifts every field after the length down by two, matching the short
            // header's missing upper length bytes.
            if ((commandStruct.GetFunctionType() & ImageConst.REDUCE_FILTER1) != 0)
            {
                iIndex = 2;
            }

            MemoryStream msPrintingCommand = new MemoryStream();
            //Graph_Rasterイメージコマンド（１）
            byte[] abyGraphRasterStart = null;

            //印刷命令
            byte[] abyGraphRasterEnd = null;

            if (iIndex == 2)
            {
                // The short form is 15 bytes with the length at indices 3 and 4. The long form
                // below is 17 bytes with the length at indices 3 to 6.
                abyGraphRasterStart = new byte[] { 0x1D, 0x28, 0x4C, 0x00, 0x00, 0x30, 0x70, 0x30, 0x00,
                                                            0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                abyGraphRasterEnd = new byte[] { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x02 };
            }
            else
            {
                abyGraphRasterStart = new byte[] { 0x1D, 0x38, 0x4C, 0x00, 0x00, 0x00, 0x00, 0x30, 0x70, 0x30,
                                                            0x00, 0x00, 0x31, 0x00, 0x00, 0x00, 0x00 };
                abyGraphRasterEnd = new byte[] { 0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x32 };
            }

            byte[] gsBeforeRasterImage = { 0x1B, 0x4A, 0x00 };

            int iImageMaxHeight = commandStruct.GetMaxCommandHeight(); //印刷最大行数
            bool bSidewayMode = false;

            if (sidewayPrintImageStruct != null)
            {
                bSidewayMode = true;
            }

            if (bSidewayMode)
            {
                // Capping the band at 254 rows keeps the feed after each band at or below 254.
                // That feed is the band rows times the height scale, and it must fit the feed
                // command's single byte.
                if ((commandStruct.GetLineFeedDots() != 0) && (iImageMaxHeight > 254))
                {
                    iImageMaxHeight = 254;
                }
            }
            //イメージの高さ
            int iRowDataHeight = abyPrimaryColor.Length;

            //横拡大
            abyGraphRasterStart[10 - iIndex] = (byte)commandStruct.GetWidthScale();
            //縦拡大
            abyGraphRasterStart[11 - iIndex] = (byte)commandStruct.GetHeightScale();
            //横倍角、縦倍角が認められていなければエラーを返す
            if ((abyGraphRasterStart[10 - iIndex] < 1)
                || (abyGraphRasterStart[10 - iIndex] > 16))
            {
                return null;
            }
            if ((abyGraphRasterStart[11 - iIndex] < 1)
                || (abyGraphRasterStart[11 - iIndex] > 16))
            {
                return null;
            }
            //グラフコマンドの場合、下げ幅が延長されているので1dotで割る(最大行数も変更)
            if (abyGraphRasterStart[11 - iIndex] != 1)
            {
                // Dividing by the scale keeps the scaled band within the limit: 254 rows at height
                // scale 2 become 127 rows, printed as 254 dots. Integer division drops the
                // remainder, so 254 at scale 3 becomes 84.
                iImageMaxHeight = iImageMaxHeight / abyGraphRasterStart[11 - iIndex];
            }

            //１行バイナリデータ(１行分)
            if ((abyPrimaryColor[0].Length * 8) > 0xFFFF)
            {
                return null;
            }

            //横印刷
            int iSidewayMaxLineFeed = 0;
            int iSidewayLastLineFeed = 0;
            bool bSidewayOneData = false;
            if (bSidewayMode)
            {
                // The feed after a full band is its row count times the height scale. With 300
                // rows, 128 rows per band and scale 1, the full feed is 128 and the last feed is
                // 300 % 128 = 44.
                iSidewayMaxLineFeed = iImageMaxHeight * abyGraphRasterStart[11 - iIndex];
                gsBeforeRasterImage[2] = (byte)iSidewayMaxLineFeed;

                int iSidewayMod = iRowDataHeight % iImageMaxHeight;
                if (iSidewayMod != 0)
                {
                    iSidewayLastLineFeed = iSidewayMod * abyGraphRasterStart[11 - iIndex];
                }
                else
                {
                    iSidewayLastLineFeed = iImageMaxHeight * abyGraphRasterStart[11 - iIndex];
                }
                // A single band is used when the rows fit in one band, whether fewer than the band
                // size or exactly equal to it. The struct then reports the last feed.
                if ((iRowDataHeight / iImageMaxHeight) == 0)
                {
                    bSidewayOneData = true;
                }
                else if (((iRowDataHeight / iImageMaxHeight) == 1) && (iSidewayMod == 0))
                {
                    bSidewayOneData = true;
                }
            }

            //イメージコマンド（１）
            int iParam = (abyPrimaryColor[0].Length * iImageMaxHeight) + 10;
            if (iIndex == 2)
            {
                abyGraphRasterStart[3] = (byte)(iParam & 0x00FF);
                abyGraphRasterStart[4] = (byte)((iParam & 0xFF00) >> 8);
            }
            else
            {
                abyGraphRasterStart[3] = (byte)(iParam & 0x00FF);
                abyGraphRasterStart[4] = (byte)((iParam & 0xFF00) >> 8);
                abyGraphRasterStart[5] = (byte)((iParam & 0xFF0000) >> 16);
                abyGraphRasterStart[6] = (byte)((iParam & unchecked((int)0xFF000000)) >> 24);
            }

            //横幅
            abyGraphRasterStart[13 - iIndex] = unchecked((byte)((abyPrimaryColor[0].Length * 8) & 0x00FF)); //横幅
            abyGraphRasterStart[14 - iIndex] = (byte)(((abyPrimaryColor[0].Length * 8) & 0xFF00) >> 8); //横幅
            //縦高
            abyGraphRasterStart[15 - iIndex] = unchecked((byte)(iImageMaxHeight & 0x00FF)); //縦高
            abyGraphRasterStart[16 - iIndex] = (byte)((iImageMaxHeight & 0xFF00) >> 8); //縦高

            try
            {
                int iLine = 0;
                // This is the band count, rounded up: 300 rows at 128 per band gives 3.
                int iLogo1 = (iRowDataHeight + (iImageMaxHeight - 1)) / iImageMaxHeight;
                int iLoop2 = 0;

                for (int i = 0; i < iRowDataHeight; i = i + iImageMaxHeight)
                {
                    iLine = iLine + iImageMaxHeight;
                    iLoop2++;
                    // The last band is shortened when it would run past the end. With 300 rows the
                    // third pass has iLine 384, so the band becomes 44 rows and the length becomes
                    // 72 × 44 + 10. The loop then adds 44 to i, reaching 300 and ending. An exact
                    // fit never enters this branch, because the test is strictly greater.
                    if (iLine > iRowDataHeight)
                    {
                        iImageMaxHeight = iRowDataHeight % iImageMaxHeight;

                        iParam = (abyPrimaryColor[0].Length * iImageMaxHeight) + 10;

                        if (iIndex == 2)
                        {
                            abyGraphRasterStart[3] = (byte)(iParam & 0x00FF);
                            abyGraphRasterStart[4] = (byte)((iParam & 0xFF00) >> 8);
                        }
                        else
                        {
                            abyGraphRasterStart[3] = (byte)(iParam & 0x00FF);
                            abyGraphRasterStart[4] = (byte)((iParam & 0xFF00) >> 8);
                            abyGraphRasterStart[5] = (byte)((iParam & 0xFF0000) >> 16);
                            abyGraphRasterStart[6] = (byte)((iParam & unchecked((int)0xFF000000)) >> 24);

                        }

                        //縦高
                        abyGraphRasterStart[15 - iIndex] = unchecked((byte)(iImageMaxHeight & 0x00FF)); //縦高
                        abyGraphRasterStart[16 - iIndex] = (byte)((iImageMaxHeight & 0xFF00) >> 8); //縦高
                    }

                    //イメージ命令作成
                    abyGraphRasterStart[12 - iIndex] = 0x31;
                    if (m_bAlignment)
                    {
                        msPrintingCommand.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
                    }

                    byte[] abyCommand1 = abyGraphRasterStart;
                    msPrintingCommand.Write(abyCommand1, 0, abyCommand1.Length);

                    // GetData reads iImageMaxHeight rows starting at row i, so in the shortened
                    // band it reads only the remaining rows.
                    byte[] abyData1 = GetData(abyPrimaryColor, i, iImageMaxHeight);
                    msPrintingCommand.Write(abyData1, 0, abyData1.Length);

                    //第２色が指定されている場合
                    if (abyCustomColor != null)
                    {
                        abyGraphRasterStart[12 - iIndex] = 0x32;
                        if (m_bAlignment)
                        {
                            msPrintingCommand.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
                        }

                        byte[] abyCommand2 = abyGraphRasterStart;
                        msPrintingCommand.Write(abyCommand2, 0, abyCommand2.Length);

                        byte[] abyData2 = GetData(abyCustomColor, i, iImageMaxHeight);
                        msPrintingCommand.Write(abyData2, 0, abyData2.Length);
                    }

                    byte[] abyCommand3 = abyGraphRasterEnd;
                    msPrintingCommand.Write(abyCommand3, 0, abyCommand3.Length);

                    if (bSidewayMode)
                    {
                        // After band n−1 the feed byte is replaced by the last feed and is not
                        // restored. Earlier bands use the full feed and the final band gets none,
                        // giving band, 128, band, 44, band in the example.
                        if (iLoop2 == iLogo1 - 1)
                        {
                            gsBeforeRasterImage[2] = (byte)iSidewayLastLineFeed;
                            byte[] b03 = gsBeforeRasterImage;
                            msPrintingCommand.Write(b03, 0, b03.Length);
                        }
                        else if (iLoop2 < iLogo1)
                        {
                            byte[] b04 = gsBeforeRasterImage;
                            msPrintingCommand.Write(b04, 0, b04.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            //横印刷
            if (bSidewayMode)
            {
                // The reported type is IMG_CMD_GRAPH_RST whichever header form was used. The size
                // is the struct's width and height times their scales, not the array sizes.
                sidewayPrintImageStruct.SetCommandType(ImageConst.IMG_CMD_GRAPH_RST);
                sidewayPrintImageStruct.SetDotWidth(commandStruct.GetImageWidth() * commandStruct.GetWidthScale());
                sidewayPrintImageStruct.SetDotHeight(commandStruct.GetImageHeight() * commandStruct.GetHeightScale());

                if (bSidewayOneData)
                {
                    sidewayPrintImageStruct.SetLineFeedDots(iSidewayLastLineFeed);
                }
                else
                {
                    sidewayPrintImageStruct.SetLineFeedDots(iSidewayMaxLineFeed);
                }

                // The struct and the return value each receive their own copy from ToArray.
                sidewayPrintImageStruct.SetPrintingCommand(msPrintingCommand.ToArray());
            }

            return msPrintingCommand.ToArray();
        }
    }
}
