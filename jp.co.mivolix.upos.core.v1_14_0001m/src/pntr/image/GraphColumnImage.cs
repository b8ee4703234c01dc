/*
 * Turns a column-format bitmap into a series of GS 8 L graphics commands, each holding one band of
 * array rows and followed by a command that prints that band. GetImageCommand checks its input and
 * sizes the bands from the function type: header height 64 with 8 rows per band, or 128 and 16 in
 * double-wide mode. It shrinks the last band to the leftover height and, in double-wide mode,
 * wraps the output in extra commands. When a SidewayPrintImageStruct is passed, ESC J feeds are
 * written between bands through WriteFeed. The struct then receives the image size, the feed
 * amount and a copy of the finished bytes.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
    using System;

    public class GraphColumnImage : ColumnImage, BaseImageCommand10
    {
        /// <summary>
        /// Escapion命令生成。
        /// </summary>
        /// <param name="abyPrimaryColor">原色のビットマップデータ</param>
        /// <param name="abyCustomColor">カスタムカラーのビットマップデータ</param>
        /// <param name="commandStruct">命令生成情報</param>
        /// <param name="sidewayPrintImageStruct">横方向印刷命令生成時使用画像の情報</param>
        ///
        /// <returns>Escapion用命令を返します。</returns>
        public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
        {

            if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
            {
                return null;
            }

            // カスタムカラー有りの場合は原色と同じデータ数でないといけない
            if (abyCustomColor != null)
            {
                if (abyCustomColor.Length != abyPrimaryColor.Length || abyCustomColor[0].Length != abyPrimaryColor[0].Length)
                {
                    return null;
                }
            }

            if (commandStruct == null)
            {
                return null;
            }

            System.IO.MemoryStream os = new System.IO.MemoryStream();

            // GS 8 'L' を使用する印字命令
            byte[] abyBuffer = new byte[] {GS, (byte)'8', (byte)'L', 0, 0, 0, 0, 48, 113, 48, 0, 0, 49, 0, 0, 0, 0};

            // 2回目以降に印刷命令を発行するときに使用する命令
            byte[] abyPrintColumnRastImageCmd = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 50};

            // NV画像データ印刷命令
            byte[] abyPrintNVImageAddress = new byte[] {GS, (byte)'(', (byte)'L', 4, 0, 48, 49, 51, 51};

            // ESC J 紙送り命令
            byte[] lineFeed = new byte[] {ESC, (byte)'J', 0};

            // 縦倍角かどうか
            bool isVerticalDoubleWide = false;
            // Only the top bit of the function type is tested; besides doubling the band
            // constants, it halves the feeds and the reported size.
            if ((commandStruct.GetFunctionType() & int.MinValue) == int.MinValue)
            {
                isVerticalDoubleWide = true;
            }

            // 縦倍角指定時の高さチェックは定数を2倍にする
            int HEIGHT_CONST = 64;
            int COLUMN_WIDTH_CONST = 8;
            if (isVerticalDoubleWide)
            {
                HEIGHT_CONST = 128;
                COLUMN_WIDTH_CONST = 16;
            }

            // 画像の高さ
            int imgHeight = commandStruct.GetImageHeight();

            int imgWidthCount = abyPrimaryColor.Length;

            // Bytes 10 and 11 hold the width and height scales; they are range-checked after being
            // cast to bytes.
            abyBuffer[10] = (byte) commandStruct.GetWidthScale();
            abyBuffer[11] = (byte) commandStruct.GetHeightScale();

            // 幅と高さのチェック
            if (abyBuffer[10] < 1 || abyBuffer[10] > 16)
            {
                return null;
            }

            if (abyBuffer[11] < 1 || abyBuffer[11] > 16)
            {
                return null;
            }

            // Row length fills the two-byte width field at bytes 13 and 14.
            if (abyPrimaryColor[0].Length > 65535)
            {
                return null;
            }

            // 簡易高速印刷命令を作成するかどうか。
            bool bMakeSidewayPrintingImage = false;
            if (sidewayPrintImageStruct != null)
            {
                bMakeSidewayPrintingImage = true;
            }

            // 軸方向の印刷行数。
            int height = 0;

            // 余りがある時の軸方向の印刷行数。
            int rheight = 0;

            bool onlyLastData = false;

            if (bMakeSidewayPrintingImage)
            {
                // The feed per full band is band height × height scale, and rheight is the feed
                // for the leftover part: imgHeight 150 at ymul 2 gives height 128 and rheight (150
                // % 64)×2 = 44, both halved in double-wide mode.
                height = (HEIGHT_CONST * abyBuffer[11]);

                int count = imgHeight % HEIGHT_CONST;
                if (count != 0)
                {
                    rheight = count * abyBuffer[11];
                }
                else
                {
                    rheight = (HEIGHT_CONST * abyBuffer[11]);
                }

                // onlyLastData marks an image of at most one band (imgHeight below HEIGHT_CONST,
                // or exactly equal to it); such an image reports rheight instead of height as its
                // line feed.
                if (imgHeight / HEIGHT_CONST == 0)
                {
                    onlyLastData = true;
                }
                else if (imgHeight / HEIGHT_CONST == 1 && count == 0)
                {
                    onlyLastData = true;
                }

                // 縦倍角の場合は半分の紙送りを行う
                if (isVerticalDoubleWide)
                {
                    height = height / 2;
                    rheight = rheight / 2;
                }

                // The feed amount is one byte, so heights above 255 are written as several feeds.
                lineFeed[2] = (byte) height;
            }

            // Counts COLUMN_WIDTH_CONST rows of data plus the 10 header bytes after the length
            // field; this header serves every full band.
            int loopcount = abyPrimaryColor[0].Length * COLUMN_WIDTH_CONST + 10;
            abyBuffer[3] = (byte)(loopcount & 0xFF);
            abyBuffer[4] = (byte)((loopcount & 0xFF00) >> 8);
            abyBuffer[5] = (byte)((loopcount & 0xFF0000) >> 16);
            abyBuffer[6] = (byte)((loopcount & 0xFF000000) >> 24);
            abyBuffer[13] = (byte)(abyPrimaryColor[0].Length & 0xFF);
            abyBuffer[14] = (byte)((abyPrimaryColor[0].Length & 0xFF00) >> 8);
            abyBuffer[15] = (byte)(HEIGHT_CONST & 0xFF);
            abyBuffer[16] = (byte)((HEIGHT_CONST & 0xFF00) >> 8);

            try
            {
                if (isVerticalDoubleWide)
                {
                    byte[] aby = abyPrintNVImageAddress;
                    os.Write(aby, 0, aby.Length);
                }

                // 軸方向のデータ数
                int imgHeightCount = 0;

                // 縦方向の印刷命令発行回数
                int vertPrintCmdIssuCount = (imgWidthCount + (COLUMN_WIDTH_CONST - 1)) / COLUMN_WIDTH_CONST;

                // 印刷命令発行回数
                int printCmdIssuCount = 0;

                // 印刷データ数
                int heightCount = COLUMN_WIDTH_CONST;

                // i moves through the array rows one band at a time; for each plane, heightCount
                // rows are taken starting at i.
                for (int i = 0; i < imgWidthCount; i += COLUMN_WIDTH_CONST)
                {
                    imgHeightCount += COLUMN_WIDTH_CONST;

                    printCmdIssuCount++;

                    // Runs at most once, on the final band, because imgHeightCount ≥ imgWidthCount
                    // ends the loop. The header then gets the leftover height and row count:
                    // imgHeight 150 with 19 rows gives height 22 and 3 rows. If imgHeight is a
                    // multiple of the band height, the full header stays.
                    if (imgHeightCount >= imgWidthCount && imgHeight % HEIGHT_CONST != 0)
                    {
                        HEIGHT_CONST = imgHeight % HEIGHT_CONST;
                        heightCount = imgWidthCount % COLUMN_WIDTH_CONST;
                        if (heightCount == 0)
                        {
                            heightCount = COLUMN_WIDTH_CONST;
                        }

                        loopcount = abyPrimaryColor[0].Length * heightCount + 10;
                        abyBuffer[3] = (byte)(loopcount & 0xFF);
                        abyBuffer[4] = (byte)((loopcount & 0xFF00) >> 8);
                        abyBuffer[5] = (byte)((loopcount & 0xFF0000) >> 16);
                        abyBuffer[6] = (byte)((loopcount & 0xFF000000) >> 24);
                        abyBuffer[15] = (byte)(HEIGHT_CONST & 0xFF);
                        abyBuffer[16] = (byte)((HEIGHT_CONST & 0xFF00) >> 8);
                    }

                    // ジェネリック印刷
                    abyBuffer[12] = 0x31;
                    // Byte 12 was reset to 0x31 just above because the custom pass leaves 0x32
                    // there. When the inherited alignment flag is set, a position command for
                    // m_iHorizontalPosition comes before each header.
                    if (m_bAlignment)
                    {
                        byte[] aby = GetPositionCommand(m_iHorizontalPosition);
                        os.Write(aby, 0, aby.Length);
                    }
                    byte[] aby2 = abyBuffer;
                    os.Write(aby2, 0, aby2.Length);
                    byte[] abyData = GetData(abyPrimaryColor, i, heightCount);
                    os.Write(abyData, 0, abyData.Length);

                    if (abyCustomColor != null)
                    {
                        abyBuffer[12] = 0x32;
                        if (m_bAlignment)
                        {
                            byte[] aby3 = GetPositionCommand(m_iHorizontalPosition);
                            os.Write(aby3, 0, aby3.Length);
                        }
                        byte[] aby4 = abyBuffer;
                        os.Write(aby4, 0, aby4.Length);
                        byte[] abyCustomData = GetData(abyCustomColor, i, heightCount);
                        os.Write(abyCustomData, 0, abyCustomData.Length);
                    }

                    // Every band, primary and custom alike, is followed by this print command
                    // before the next band begins.
                    byte[] aby5 = abyPrintColumnRastImageCmd;
                    os.Write(aby5, 0, aby5.Length);

                    // 簡易高速印刷命令の場合は改行量変更コマンドをする
                    if (bMakeSidewayPrintingImage)
                    {
                        // Every band except the last is followed by a feed. The feed after the
                        // next-to-last band uses rheight and earlier ones use height, so 3 bands
                        // with height 128 and rheight 44 feed 128 and then 44.
                        if (printCmdIssuCount == (vertPrintCmdIssuCount - 1))
                        {
                            lineFeed[2] = (byte) rheight;
                            byte[] aby6 = lineFeed;
                            WriteFeed(os, aby6, rheight);
                        }
                        else if (printCmdIssuCount < vertPrintCmdIssuCount)
                        {
                            byte[] aby7 = lineFeed;
                            WriteFeed(os, aby7, height);
                        }
                    }
                }

                // The 48 49 51 51 command written at the start is sent again with its last two
                // bytes set to 50.
                if (isVerticalDoubleWide)
                {
                    abyPrintNVImageAddress[7] = (int)('2');
                    abyPrintNVImageAddress[8] = (int)('2');
                    byte[] aby8 = abyPrintNVImageAddress;
                    os.Write(aby8, 0, aby8.Length);
                }
            }
            catch (System.Exception)
            {
                return null;
            }

            if (bMakeSidewayPrintingImage)
            {
                // 33 is the type for which ImageCommandFactory creates this class.
                sidewayPrintImageStruct.SetCommandType(33);
                sidewayPrintImageStruct.SetDotWidth(commandStruct.GetImageWidth() * commandStruct.GetWidthScale());
                sidewayPrintImageStruct.SetDotHeight(commandStruct.GetImageHeight() * commandStruct.GetHeightScale());
                if (isVerticalDoubleWide)
                {
                    sidewayPrintImageStruct.SetDotWidth(sidewayPrintImageStruct.GetDotWidth() / 2);
                    sidewayPrintImageStruct.SetDotHeight(sidewayPrintImageStruct.GetDotHeight() / 2);
                }

                if (onlyLastData)
                {
                    sidewayPrintImageStruct.SetLineFeedDots(rheight);
                }
                else
                {
                    sidewayPrintImageStruct.SetLineFeedDots(height);
                }
                // ToArray copies the stream, so the struct and the caller each get their own
                // array.
                sidewayPrintImageStruct.SetPrintingCommand(os.ToArray());
            }

            return os.ToArray();
        }

        /// <summary>
        /// Writes the feed command, split into parts of at most 255 dots.
        /// </summary>
        private static void WriteFeed(System.IO.MemoryStream os, byte[] lineFeed, int dots)
        {
            // The do-while writes at least one ESC J, so 0 dots still gives one zero feed; 300
            // dots give 255 and then 45.
            do
            {
                lineFeed[2] = (byte) Math.Min(dots, 255);
                os.Write(lineFeed, 0, lineFeed.Length);
                dots -= lineFeed[2];
            } while (dots > 0);
        }
    }
}
