/*
 * Turns a raster bitmap into GS 8 L graphics commands, or the short GS ( L form when bit 256 of
 * the function type is set. Each command holds a band of rows and is followed by a command that
 * prints it. The band height comes from GetMaxCommandHeight, may be capped and divided by the
 * height scale, and the last band shrinks to the leftover rows. With a SidewayPrintImageStruct,
 * ESC J feeds go between bands, and the struct receives the image size, the feed amount and a copy
 * of the output.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
    using System;

    public class GraphRasterImage : RasterImage, BaseImageCommand10
    {
		/// <summary> ESC/POS control codes of the image commands. </summary>
		protected const byte GS = 0x1D;
		protected const byte ESC = 0x1B;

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

            // offset moves every header index down by two for the short form, whose length field
            // has two bytes: the scales go to bytes 8 and 9, the plane marker to 10, the width to
            // 11 and 12, and the height to 13 and 14.
            int offset = 0;

            if ((commandStruct.GetFunctionType() & 256) != 0)
            {
                offset = 2;
            }

            System.IO.MemoryStream os = new System.IO.MemoryStream();

            byte[] abyBuffer = null;
            byte[] abyPrintColumnRasterLogoCmd = null;

            if (offset == 2)
            {
                abyBuffer = new byte[] {GS, (byte)'(', (byte)'L', 0, 0, 48, 112, 48, 0, 0, 0, 0, 0, 0, 0};
                abyPrintColumnRasterLogoCmd = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 2};
            }
            else
            {
                abyBuffer = new byte[] {GS, (byte)'8', (byte)'L', 0, 0, 0, 0, 48, 112, 48, 0, 0, 49, 0, 0, 0, 0};
                abyPrintColumnRasterLogoCmd = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 50};
            }

            byte[] lineFeed = new byte[] {ESC, (byte)'J', 0};

            int yCommandHeight = commandStruct.GetMaxCommandHeight();

            // 簡易高速印刷命令を作成するかどうか。
            bool bMakeSidewayPrintingImage = false;
            if (sidewayPrintImageStruct != null)
            {
                bMakeSidewayPrintingImage = true;
            }

            // Applies only with sideways output and a nonzero line feed. Capping at 254 before
            // dividing by the scale keeps height = yCommandHeight × scale within the single ESC J
            // byte: 400 is capped to 254, which at scale 2 gives 127 rows and a 254-dot feed.
            if (bMakeSidewayPrintingImage && commandStruct.GetLineFeedDots() != 0 && yCommandHeight > 254)
            {
                yCommandHeight = 254;
            }

            int imgColCount = abyPrimaryColor.Length;

            abyBuffer[10 - offset] = (byte) commandStruct.GetWidthScale();
            abyBuffer[11 - offset] = (byte) commandStruct.GetHeightScale();

            // 幅倍角、高さ倍角のチェック
            if (abyBuffer[10 - offset] < 1 || abyBuffer[10 - offset] > 16)
            {
                return null;
            }

            if (abyBuffer[11 - offset] < 1 || abyBuffer[11 - offset] > 16)
            {
                return null;
            }

            // Integer division: 254 at scale 3 gives 84 rows, a 252-dot band.
            if (abyBuffer[11 - offset] != 1)
            {
                yCommandHeight = yCommandHeight / abyBuffer[11 - offset];
            }

            // Width is written in dots, 8 per byte of a row, so a row may be at most 8191 bytes
            // long.
            if (abyPrimaryColor[0].Length * 8 > 65535)
            {
                return null;
            }

            int height = 0;
            int rheight = 0;
            bool onlyLastData = false;

            if (bMakeSidewayPrintingImage)
            {
                // rheight is the leftover rows × scale: 300 rows at 127 per band leave 46, giving
                // rheight 92 against height 254.
                height = (yCommandHeight * abyBuffer[11 - offset]);
                lineFeed[2] = (byte) height;

                int count = imgColCount % yCommandHeight;
                if (count != 0)
                {
                    rheight = count * abyBuffer[11 - offset];
                }
                else
                {
                    rheight = (yCommandHeight * abyBuffer[11 - offset]);
                }

                // onlyLastData marks an image of at most one band; such an image reports rheight
                // as its feed.
                if (imgColCount / yCommandHeight == 0)
                {
                    onlyLastData = true;
                }
                else if (imgColCount / yCommandHeight == 1 && count == 0)
                {
                    onlyLastData = true;
                }
            }

            // Counts yCommandHeight rows of data plus the 10 header bytes after the length field;
            // the short form writes only bytes 3 and 4.
            int yCommandbyte = abyPrimaryColor[0].Length * yCommandHeight + 10;
            if (offset == 2)
            {
                abyBuffer[3] = (byte)(yCommandbyte & 0xFF);
                abyBuffer[4] = (byte)((yCommandbyte & 0xFF00) >> 8);
            }
            else
            {
                abyBuffer[3] = (byte)(yCommandbyte & 0xFF);
                abyBuffer[4] = (byte)((yCommandbyte & 0xFF00) >> 8);
                abyBuffer[5] = (byte)((yCommandbyte & 0xFF0000) >> 16);
                abyBuffer[6] = (byte)((yCommandbyte & 0xFF000000) >> 24);
            }
            abyBuffer[13 - offset] = (byte)((abyPrimaryColor[0].Length * 8) & 0xFF);
            abyBuffer[14 - offset] = (byte)(((abyPrimaryColor[0].Length * 8) & 0xFF00) >> 8);
            abyBuffer[15 - offset] = (byte)(yCommandHeight & 0xFF);
            abyBuffer[16 - offset] = (byte)((yCommandHeight & 0xFF00) >> 8);

            try
            {
                int imgHeightCount = 0;

                // Band count, rounded up: 300 rows at 127 per band give 3.
                int vertPrintCmdIssuCount = (imgColCount + (yCommandHeight - 1)) / yCommandHeight;

                int loopCnt = 0;
                for (int i = 0; i < imgColCount; i += yCommandHeight)
                {
                    imgHeightCount += yCommandHeight;

                    loopCnt++;

                    // Only the last band can overshoot. Shrinking yCommandHeight to the remainder
                    // makes i land exactly on imgColCount, which ends the loop: the third band of
                    // 300 rows gets 300 % 127 = 46 rows. An exact multiple never enters this
                    // branch.
                    if (imgHeightCount > imgColCount)
                    {
                        yCommandHeight = imgColCount % yCommandHeight;

                        yCommandbyte = abyPrimaryColor[0].Length * yCommandHeight + 10;
                        if (offset == 2)
                        {
                            abyBuffer[3] = (byte)(yCommandbyte & 0xFF);
                            abyBuffer[4] = (byte)((yCommandbyte & 0xFF00) >> 8);
                        }
                        else
                        {
                            abyBuffer[3] = (byte)(yCommandbyte & 0xFF);
                            abyBuffer[4] = (byte)((yCommandbyte & 0xFF00) >> 8);
                            abyBuffer[5] = (byte)((yCommandbyte & 0xFF0000) >> 16);
                            abyBuffer[6] = (byte)((yCommandbyte & 0xFF000000) >> 24);
                        }
                        abyBuffer[15 - offset] = (byte)(yCommandHeight & 0xFF);
                        abyBuffer[16 - offset] = (byte)((yCommandHeight & 0xFF00) >> 8);
                    }

                    // Reset each band because the custom pass leaves 0x32 in the plane-marker
                    // byte; with the inherited alignment flag set, a position command comes before
                    // each header.
                    abyBuffer[12 - offset] = 0x31;
                    if (m_bAlignment)
                    {
                        os.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
                    }
                    byte[] aby = abyBuffer;
                    os.Write(aby, 0, aby.Length);
                    byte[] abyData = GetData(abyPrimaryColor, i, yCommandHeight);
                    os.Write(abyData, 0, abyData.Length);

                    if (abyCustomColor != null)
                    {
                        abyBuffer[12 - offset] = 0x32;
                        if (m_bAlignment)
                        {
                            os.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
                        }
                        byte[] aby2 = abyBuffer;
                        os.Write(aby2, 0, aby2.Length);
                        byte[] abyCustomData = GetData(abyCustomColor, i, yCommandHeight);
                        os.Write(abyCustomData, 0, abyCustomData.Length);
                    }

                    byte[] aby3 = abyPrintColumnRasterLogoCmd;
                    os.Write(aby3, 0, aby3.Length);

                    // 簡易高速印刷命令の場合は改行量変更コマンドをする
                    if (bMakeSidewayPrintingImage)
                    {
                        // As in GraphColumnImage, the next-to-last band is followed by rheight,
                        // earlier bands by height, and the last band by no feed; here each feed is
                        // one ESC J, not split.
                        if (loopCnt == vertPrintCmdIssuCount - 1)
                        {
                            lineFeed[2] = (byte) rheight;
                            byte[] aby4 = lineFeed;
                            os.Write(aby4, 0, aby4.Length);
                        }
                        else if (loopCnt < vertPrintCmdIssuCount)
                        {
                            byte[] aby5 = lineFeed;
                            os.Write(aby5, 0, aby5.Length);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                return null;
            }

            if (bMakeSidewayPrintingImage)
            {
                // 34 is the type for which ImageCommandFactory creates this class; unlike
                // GraphColumnImage, no double-wide halving applies.
                sidewayPrintImageStruct.SetCommandType(34);
                sidewayPrintImageStruct.SetDotWidth(commandStruct.GetImageWidth() * commandStruct.GetWidthScale());
                sidewayPrintImageStruct.SetDotHeight(commandStruct.GetImageHeight() * commandStruct.GetHeightScale());

                if (onlyLastData)
                {
                    sidewayPrintImageStruct.SetLineFeedDots(rheight);
                }
                else
                {
                    sidewayPrintImageStruct.SetLineFeedDots(height);
                }
                sidewayPrintImageStruct.SetPrintingCommand(os.ToArray());
            }

            return os.ToArray();
        }
    }
}
