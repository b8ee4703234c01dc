// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/GraphColumnImage.cs: ImageCommandFactory (copied from the same core) names it and core v1_11_0002 holds no copy of it.
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    /// <summary>
    ///Graph Column イメージ印刷指示情報処理・取得クラス
    /// </summary>
    public class GraphColumnImage : ColumnImage
    {
        /// <summary>
        /// Graph Column 指定印刷命令 取得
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

            MemoryStream msPrintingCommand = new MemoryStream();
            //Graph命令
            byte[] abyGraphColumnStart = { 0x1d, 0x38, 0x4c, 0x00, 0x00, 0x00, 0x00, 0x30, 0x71, 0x30,
                                                 0x00, 0x00, 0x31, 0x00, 0x00, 0x00, 0x00 };

            //印刷命令
            byte[] abyGraphColumnEnd = { 0x1d, 0x28, 0x4c, 0x02, 0x00, 0x30, 0x32 };
            byte[] abyReverse = { 0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x31, 0x33, 0x33 };

            // This feed command sends an amount of dots given by its third byte. It is written
            // between strips in sideways mode only.
            byte[] gsBeforeColumnImage = { 0x1B, 0x4A, 0x00 };

            // High resolution doubles the rows per strip (16 instead of 8) and the dot height of
            // each block (128 instead of 64).
            bool bHighResolution = false;
            int iPitch = 8;
            int iMinPitch = 64;
            if ((commandStruct.GetFunctionType() & ImageConst.GRAPH_CLM_HIRESOLUTION) == ImageConst.GRAPH_CLM_HIRESOLUTION)
            {
                bHighResolution = true;
                iPitch = 16;
                iMinPitch = 128;
            }

            int iImagetHeight = commandStruct.GetImageHeight();
            //一行0.125mmの指定
            int iRowDataHeight = abyPrimaryColor.Length;

            //横拡大
            abyGraphColumnStart[10] = (byte)commandStruct.GetWidthScale();
            //縦拡大
            abyGraphColumnStart[11] = (byte)commandStruct.GetHeightScale();
            //横倍角、縦倍角が認められていなければエラーを返す
            if ((abyGraphColumnStart[10] < 1)
                    || (abyGraphColumnStart[10] > 16))
            {
                return null;
            }
            if ((abyGraphColumnStart[11] < 1)
                    || (abyGraphColumnStart[11] > 16))
            {
                return null;
            }
            //１行バイナリデータ(８行分)
            if (abyPrimaryColor[0].Length > 0xFFFF)
            {
                return null;
            }

            //横印刷拡張 開始
            bool bSidewayMode = false;
            if (sidewayPrintImageStruct != null)
            {
                bSidewayMode = true;
            }

            int iSidewayMaxLineFeed = 0;
            int iSidewayLastLineFeed = 0;
            bool bSidewayOneData = false;
            if (bSidewayMode)
            {
                // In sideways mode, each full strip feeds iMinPitch × height scale dots. The last
                // strip feeds only its remainder. For example, a height of 150 at scale 2 gives a
                // full feed of 128 and a last feed of 22 × 2 = 44.
                iSidewayMaxLineFeed = iMinPitch * abyGraphColumnStart[11];
                int iSidewayMod = iImagetHeight % iMinPitch;
                if (iSidewayMod != 0)
                {
                    iSidewayLastLineFeed = iSidewayMod * abyGraphColumnStart[11];
                }
                else
                {
                    iSidewayLastLineFeed = iMinPitch * abyGraphColumnStart[11];
                }

                // When the height fits within one block, only one strip is printed, and its feed
                // is the last-strip value.
                if ((iImagetHeight / iMinPitch) == 0)
                {
                    bSidewayOneData = true;
                }
                else if (((iImagetHeight / iMinPitch) == 1) && (iSidewayMod == 0))
                {
                    bSidewayOneData = true;
                }

                if (bHighResolution)
                {
                    // In high resolution the feed values are halved, because each block is twice
                    // as tall in dots. For example, 128 × 1 becomes 64.
                    iSidewayMaxLineFeed /= 2;
                    iSidewayLastLineFeed /= 2;
                }
                // The feed byte keeps only the low 8 bits, so a feed above 255 is written as several feeds.
                gsBeforeColumnImage[2] = (byte)iSidewayMaxLineFeed;
            }
            //横印刷拡張 終了

            //イメージコマンド（１）
            int iParam = (abyPrimaryColor[0].Length * iPitch) + 10;
            abyGraphColumnStart[3] = (byte)(iParam & 0x00FF);
            abyGraphColumnStart[4] = (byte)((iParam & 0xFF00) >> 8);
            abyGraphColumnStart[5] = (byte)((iParam & 0xFF0000) >> 16);
            abyGraphColumnStart[6] = (byte)((iParam & unchecked((int)0xFF000000)) >> 24);

            abyGraphColumnStart[13] = unchecked((byte)(abyPrimaryColor[0].Length & 0x00FF)); //横幅
            abyGraphColumnStart[14] = (byte)((abyPrimaryColor[0].Length & 0xFF00) >> 8); //横幅
            abyGraphColumnStart[15] = unchecked((byte)(iMinPitch & 0x00FF)); //縦高
            abyGraphColumnStart[16] = (byte)((iMinPitch & 0xFF00) >> 8); //縦高

            try
            {
                // In high resolution, the strips are wrapped between two setting commands. The
                // closing one rewrites bytes 7 and 8 of the same array.
                if (bHighResolution)
                {
                    byte[] cLog = abyReverse;
                    msPrintingCommand.Write(cLog, 0, cLog.Length);
                }

                int iLine = 0;
                // This is the number of strips, rounded up. For example, 20 rows at a pitch of 8
                // gives 3 strips.
                int iLogo1 = (iRowDataHeight + (iPitch - 1)) / iPitch;
                int iLoop2 = 0;
                int iPlus1 = iPitch;

                for (int i = 0; i < iRowDataHeight; i += iPitch)
                {
                    iLine = iLine + iPitch;

                    iLoop2++;

                    // The last strip shrinks its block height and data length to the remainder.
                    // iMinPitch is overwritten here, so it must not be read as the full block
                    // height after this point.
                    if ((iLine >= iRowDataHeight) && ((iImagetHeight % iMinPitch) != 0))
                    {
                        iMinPitch = (iImagetHeight % iMinPitch);
                        iPlus1 = (iRowDataHeight % iPitch);
                        if (iPlus1 == 0)
                        {
                            iPlus1 = iPitch;
                        }
                        iParam = (abyPrimaryColor[0].Length * iPlus1) + 10;
                        abyGraphColumnStart[3] = (byte)(iParam & 0x00FF);
                        abyGraphColumnStart[4] = (byte)((iParam & 0xFF00) >> 8);
                        abyGraphColumnStart[5] = (byte)((iParam & 0xFF0000) >> 16);
                        abyGraphColumnStart[6] = (byte)((iParam & unchecked((int)0xFF000000)) >> 24);

                        abyGraphColumnStart[15] = (byte)(iMinPitch & 0x00FF); //縦高
                        abyGraphColumnStart[16] = (byte)((iMinPitch & 0xFF00) >> 8); //縦高
                    }

                    //イメージ命令作成
                    abyGraphColumnStart[12] = 0x31;
                    byte[] abyCommand;
                    // The position command goes before every header, including the second-colour
                    // header, so each plane starts at the same horizontal position.
                    if (m_bAlignment)
                    {
                        byte[] abyGraphColumnPosition = GetPositionCommand(m_iHorizontalPosition);
                        msPrintingCommand.Write(abyGraphColumnPosition, 0, abyGraphColumnPosition.Length);
                    }

                    abyCommand = abyGraphColumnStart;
                    msPrintingCommand.Write(abyCommand, 0, abyCommand.Length);

                    byte[] abyData1 = GetData(abyPrimaryColor, i, iPlus1);
                    msPrintingCommand.Write(abyData1, 0, abyData1.Length);

                    //第２色が指定されている場合
                    if (abyCustomColor != null)
                    {
                        abyGraphColumnStart[12] = 0x32;
                        if (m_bAlignment)
                        {
                            byte[] abyGraphColumnPosition = GetPositionCommand(m_iHorizontalPosition);
                            msPrintingCommand.Write(abyGraphColumnPosition, 0, abyGraphColumnPosition.Length);
                        }
                        byte[] abyCommand2 = abyGraphColumnStart;
                        msPrintingCommand.Write(abyCommand2, 0, abyCommand2.Length);

                        byte[] abyData2 = GetData(abyCustomColor, i, iPlus1);
                        msPrintingCommand.Write(abyData2, 0, abyData2.Length);
                    }

                    byte[] abyCommand3 = abyGraphColumnEnd;
                    msPrintingCommand.Write(abyCommand3, 0, abyCommand3.Length);

                    //横印刷
                    if (bSidewayMode)
                    {
                        // The shorter last-strip feed is written after the second-to-last strip.
                        // No feed is written after the final strip.
                        if (iLoop2 == iLogo1 - 1)
                        {
                            gsBeforeColumnImage[2] = (byte)iSidewayLastLineFeed;
                            byte[] b03 = gsBeforeColumnImage;
                            WriteFeed(msPrintingCommand, b03, iSidewayLastLineFeed);
                        }
                        else if (iLoop2 < iLogo1)
                        {
                            byte[] b04 = gsBeforeColumnImage;
                            WriteFeed(msPrintingCommand, b04, iSidewayMaxLineFeed);
                        }
                    }
                }

                //ダウンロードグラフ命令終了
                if (bHighResolution)
                {
                    abyReverse[7] = 0x32;
                    abyReverse[8] = 0x32;
                    byte[] cLog2 = abyReverse;
                    msPrintingCommand.Write(cLog2, 0, cLog2.Length);
                }
            }
            catch (Exception)
            {
                return null;
            }

            //横印刷
            if (bSidewayMode)
            {
                sidewayPrintImageStruct.SetCommandType(ImageConst.IMG_CMD_GRAPH_CLM);
                sidewayPrintImageStruct.SetDotWidth(commandStruct.GetImageWidth() * commandStruct.GetWidthScale());
                sidewayPrintImageStruct.SetDotHeight(commandStruct.GetImageHeight() * commandStruct.GetHeightScale());

                if (bHighResolution)
                {
                    // In high resolution the sideways size is halved in both axes, to match the
                    // doubled dot density.
                    sidewayPrintImageStruct.SetDotWidth(sidewayPrintImageStruct.GetDotWidth() / 2);
                    sidewayPrintImageStruct.SetDotHeight(sidewayPrintImageStruct.GetDotHeight() / 2);
                }

                if (bSidewayOneData)
                {
                    sidewayPrintImageStruct.SetLineFeedDots(iSidewayLastLineFeed);
                }
                else
                {
                    sidewayPrintImageStruct.SetLineFeedDots(iSidewayMaxLineFeed);
                }

                // The full command is also stored in the sideways struct, as well as being
                // returned.
                sidewayPrintImageStruct.SetPrintingCommand(msPrintingCommand.ToArray());
            }

            return msPrintingCommand.ToArray();
        }

        /// <summary>
        /// Writes the feed command, split into parts of at most 255 dots.
        /// </summary>
        private static void WriteFeed(MemoryStream msCommand, byte[] abyFeed, int iDots)
        {
            do
            {
                abyFeed[2] = (byte)Math.Min(iDots, 255);
                msCommand.Write(abyFeed, 0, abyFeed.Length);
                iDots -= abyFeed[2];
            } while (iDots > 0);
        }
    }
}
