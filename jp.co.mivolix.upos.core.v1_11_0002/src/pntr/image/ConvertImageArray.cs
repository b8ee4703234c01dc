/*
 * Converts printer bit images stored as rows of packed bits (eight pixels per byte, leftmost pixel
 * in the most significant bit) into other layouts. The layouts are column bands of eight vertical
 * pixels, rows shifted right by a margin of a few bits, and shifted rows turned 180 degrees,
 * optionally scaled by whole-number horizontal and vertical rates. Each static method builds a new
 * jagged array unless an early return hands back null or the input itself. The scaling overloads
 * defer to the unscaled ones when both rates are 1. The margin and rotation methods take every
 * row's byte count from the first row.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
    /// <summary>
    /// 画像配列の変換を行うメソッドの定義します。
    /// </summary>
    public class ConvertImageArray
    {
        /// <summary>
        /// 配列の並びを行から列（マルチ色印刷用）に変換します。
        /// </summary>
        /// <param name="abyOrgData">変換を行うビットイメージの二次元配列。</param>
        /// <param name="iWidth">変換を行うビットイメージの横幅。</param>
        /// <param name="iHeight">変換を行うビットイメージの縦幅。</param>
        /// <returns>配列の並びを列に変換した場合は新しい二次元配列、変換しない場合は元の二次元配列。</returns>
        /// <example>呼び出し操作の例を示します。
        ///     <code>
        ///         変更後配列 = ConvertImageArray.ConvRasterToColumn(元配列, 横幅, 縦幅);
        ///     </code>
        /// </example>
        public static byte[][] ConvRasterToColumn(byte[][] abyOrgData, int iWidth, int iHeight)
        {
            if (null == abyOrgData)
            {
                return null;
            }

            // Each output row is a band of eight source rows, rounded up. A height of 10 gives 2
            // bands; the second reads only rows 8 and 9, so its lower six bits stay zero.
            int iNewHeight = (iHeight + 7) / 8;
            byte[][] abyNewData = new byte[iNewHeight][];

            for (int i = 0; i < iNewHeight; i++)
            {
                // A band holds one byte per pixel column, so its length is the pixel width, not
                // the packed byte count.
                abyNewData[i] = new byte[iWidth];
            }

            int iTmp = 0;
            // Masks indexed by position, most significant first. They pick pixel j out of its
            // source byte and place source row k in the output byte.
            int[] iChangeBit = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };

            for (int i = 0; i < iNewHeight; i++)
            {
                for (int j = 0; j < iWidth; j++)
                {
                    // Pixel j sits in source byte j/8 under mask iChangeBit[j%8]; for j = 10 that
                    // is byte 1, mask 0x20.
                    int x = j / 8;
                    int ib = j % 8;
                    ib = iChangeBit[ib];
                    int iRate = 0;

                    // The second bound stops at the last real row of a partial final band.
                    for (int k = 0; k < 8 && k < (iHeight - (i * 8)); k++)
                    {
                        iTmp = abyOrgData[(i * 8) + k][x];
                        iTmp &= ib;

                        if (0 != iTmp)
                        {
                            // The band's top row lands in the most significant bit.
                            iRate |= iChangeBit[k];
                        }

                    }

                    abyNewData[i][j] = (byte)iRate;
                }
            }

            return abyNewData;
        }

        /// <summary>
        /// ビットイメージの有効範囲を調整します(連続印刷用)。
        /// </summary>
        /// <param name="abyOrgData">Argument1=変換を行うビットイメージの二次元配列。</param>
        /// <param name="iWidth">Argument2=変換を行うビットイメージの横幅。</param>
        /// <param name="iMargin">調整するマージン。</param>
        /// <returns>変更したビットイメージ。変更しない場合は元のビットイメージ。</returns>
        /// <example>呼び出し操作の例を示します。
        ///		<code>
        ///			変更後配列 = ConvertImageArray.ConvRasterWithinMargin(元配列,横幅, マージン);
        ///		</code>
        /// </example>
        public static byte[][] ConvRasterWithinMargin(byte[][] abyOrgData, int iWidth, int iMargin)
        {
            if (null == abyOrgData)
            {
                return null;
            }

            // Only margins 1 to 7 shift the image; any other value returns the same array object,
            // not a copy.
            if (8 <= iMargin || 0 >= iMargin)
            {
                return abyOrgData;
            }

            int iMarginWidth = iWidth + iMargin;
            byte[][] abyNewData = new byte[abyOrgData.Length][];

            for (int i = 0; i < abyNewData.Length; i++)
            {
                // Rows widen to the pixel width plus the margin, rounded up to whole bytes.
                abyNewData[i] = new byte[(iMarginWidth + 7) / 8];
            }

            int iTmp = 0;

            for (int i = 0; i < abyNewData.Length; i++)
            {
                iTmp = (abyOrgData[i][0] & 0xff);
                // The first byte leaves iMargin zero bits at the left edge.
                abyNewData[i][0] = (byte)((iTmp >> iMargin) & 0xff);

                for (int j = 1; j < abyOrgData[0].Length; j++)
                {
                    // Joins the previous and current source bytes into 16 bits and shifts right,
                    // so the previous byte's low bits fill the top. With margin 3 and source bytes
                    // A, B, output byte 1 is A's low 3 bits then B's top 5.
                    iTmp = ((abyOrgData[i][j - 1] & 0xff) << 8) | (abyOrgData[i][j] & 0xff);
                    abyNewData[i][j] = (byte)((iTmp >> iMargin) & 0xff);
                }

                // When the row gained a byte, the last byte receives the bits pushed out of the
                // last source byte. Width 16 and margin 3 give 3 bytes from 2, the last holding
                // the second source byte's low 3 bits in its top.
                if (abyOrgData[0].Length != abyNewData[0].Length)
                {
                    iTmp = ((abyOrgData[i][abyOrgData[0].Length - 1] & 0xff) << 8);
                    abyNewData[i][abyNewData[0].Length - 1] = (byte)((iTmp >> iMargin) & 0xff);
                }
            }

            return abyNewData;
        }

        /// <summary>
        /// ビットイメージの有効範囲を調整し、さらに印刷結果を180度回転後のイメージに変更します(連続印刷用)。
        /// </summary>
        /// <param name="abyOrgData">変換を行うビットイメージの二次元配列。</param>
        /// <param name="iWidth">変換を行うビットイメージの横幅。</param>
        /// <param name="iMargin">調整するマージン。</param>
        /// <returns>変更したビットイメージ。</returns>
        public static byte[][] ConvRotate180WithinMargin(byte[][] abyOrgData, int iWidth, int iMargin)
        {
            if (null == abyOrgData)
            {
                return null;
            }

            // Margins of 8 or more count as zero.
            if (8 <= iMargin)
            {//マージン指定不正
                iMargin = 0;
            }

            int iMarginWidth = iWidth + iMargin;
            byte[][] abyNewData = new byte[abyOrgData.Length][];

            for (int i = 0; i < abyNewData.Length; i++)
            {
                abyNewData[i] = new byte[(iMarginWidth + 7) / 8];
            }

            byte bTmp = 0;
            byte bTmp2 = 0;
            int iTmp = 0;
            int iJ = 0;
            // How far the running bit window is shifted before each byte is taken. With 2 source
            // bytes, width 12 and margin 0 it is 4, dropping the four padding bits so the rotated
            // row starts at bit 7 of its first byte.
            int iRemain = abyOrgData[0].Length * 8 - iWidth - iMargin;

            if (0 > iRemain)
            {
                // A negative value means the margin pushes the row past the source bytes, and
                // adding 8 wraps it. Width 16 and margin 2 give 6. The loop writes p1,p0 in the
                // last byte's top and p9..p2 in the middle byte; the step below writes two zero
                // bits then p15..p10 first.
                iRemain = 8 + iRemain;
            }

            for (int i = 0; i < abyNewData.Length; i++)
            {
                iTmp = 0;
                iJ = 0;

                for (; iJ < abyOrgData[0].Length; iJ++)
                {
                    // Keeps earlier source bytes above the new one so the shifted byte can take
                    // bits across a byte boundary.
                    iTmp = ((iTmp << 8) | (abyOrgData[i][iJ] & 0xff));
                    bTmp = (byte)((iTmp >> iRemain) & 0xff);
                    bTmp2 = 0;

                    // Reverses the bit order inside the byte, mirroring pixels left to right.
                    for (int k = 0; k < 8; k++)
                    {
                        bTmp2 |= (byte)(((bTmp >> k) & 0x1) << (7 - k));
                    }

                    // Row i goes to the mirror row from the bottom and byte iJ to the mirror byte
                    // from the right; with the bit reversal this turns the image 180 degrees.
                    abyNewData[abyNewData.Length - 1 - i][abyNewData[0].Length - 1 - iJ] =
                        bTmp2;
                }

                // Runs when the output row is one byte longer than the source row; shifting in a
                // zero byte flushes the bits still held in iTmp into the leftmost byte.
                if (iJ < abyNewData[0].Length)
                {
                    iTmp <<= 8;
                    bTmp = (byte)((iTmp >> iRemain) & 0xff);
                    bTmp2 = 0;

                    for (int k = 0; k < 8; k++)
                    {
                        bTmp2 |= (byte)(((bTmp >> k) & 0x1) << (7 - k));
                    }

                    abyNewData[abyNewData.Length - 1 - i][abyNewData[0].Length - 1 - iJ] =
                        bTmp2;
                }
            }

            return abyNewData;
        }

        /// <summary>
        /// ビットイメージの有効範囲を調整し、さらに印刷結果を180度回転後のイメージに変更します(連続印刷用)。
        /// また、拡大率を指定して拡大を行います。
        /// </summary>
        /// <param name="abyOrgData">変換を行うビットイメージの二次元配列。</param>
        /// <param name="iWidth">変換を行うビットイメージの横幅。</param>
        /// <param name="iMargin">調整するマージン。</param>
        /// <param name="iVRate">垂直方向の拡大率。</param>
        /// <param name="iHRate">水平方向の拡大率。</param>
        /// <returns>変更したビットイメージ。</returns>
        public static byte[][] ConvRotate180WithinMargin(byte[][] abyOrgData, int iWidth,
                                                         int iMargin, int iVRate, int iHRate)
        {
            if (null == abyOrgData)
            {
                return null;
            }

            // Negative rates return null; rates of 1 and 1 go to the unscaled overload.
            if (0 > iVRate || 0 > iHRate)
            {
                return null;
            }

            if (1 == iVRate && 1 == iHRate)
            {
                return ConvRotate180WithinMargin(abyOrgData, iWidth, iMargin);
            }

            if (8 <= iMargin)
            {//マージン指定不正
                iMargin = 0;
            }

            // Only the width is scaled before adding the margin; height grows by repeating each
            // source row iVRate times.
            int iMarginWidth = (iWidth * iHRate + iMargin);
            int iNewMaxHeight = abyOrgData.Length * iVRate;
            int iCountH = 0;
            int iCountW = 0;
            byte[][] abyNewData = new byte[iNewMaxHeight][];

            for (int i = 0; i < iNewMaxHeight; i++)
            {
                abyNewData[i] = new byte[(iMarginWidth + 7) / 8];
            }

            byte[] biBeltSelect = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
            // Pixel iC of a byte goes to bit 24+iC, so the top byte of iBelt4Pixel holds the eight
            // pixels in reverse order, mirroring them.
            int[] biBelt4Pixel = { 0x01000000, 0x02000000, 0x04000000, 0x08000000,
                                   0x10000000, 0x20000000, 0x40000000, unchecked((int)0x80000000)};
            int iBelt4Pixel = 0;

            int iW = 0;
            int iCBit = 0;
            // As the row length is rounded up, this is the number of spare bits in the output row,
            // 0 to 7 for a non-negative margin.
            int iRemain = abyNewData[0].Length * 8 - iMarginWidth;

            if (0 > iRemain)
            {
                iRemain = 8 + iRemain;
            }

            // Output rows fill from the bottom up, and each row's bytes from the right end
            // leftwards.
            iCountH = abyNewData.Length - 1;

            for (int iH = 0; iH < abyOrgData.Length; iH++)
            {//配列の行方向のカウント
                iBelt4Pixel = 0;
                iCountW = (abyNewData[iCountH].Length - 1);

                for (int iTmpW = 0; iTmpW < abyOrgData[0].Length; iTmpW++)
                {//配列の幅方向のカウント
                    iCBit = 0;

                    // Each source byte yields iHRate output bytes; the iCountW check stops at the
                    // row's left end.
                    for (int iRate = 0; (iRate < iHRate && (0 <= iCountW)); iRate++)
                    {
                        // The previous byte moves to bits 16 to 23. The written byte is the
                        // current mirrored byte shifted left by iRemain with the previous byte's
                        // top bits carried in below.
                        iBelt4Pixel = (iBelt4Pixel >> 8) & 0xffffff;
                        for (int iC = 0; iC < 8; iC++)
                        {//データ参照
                            // Output pixel iCBit+iC copies source pixel (iCBit+iC)/iHRate. With
                            // iHRate 2, the first output byte reads pixels 0,0,1,1,2,2,3,3 and the
                            // second reads 4 to 7 likewise.
                            if (0 != (abyOrgData[iH][iTmpW] & biBeltSelect[(iCBit + iC) / iHRate]))
                            {//拡大率を考慮したデータ取得
                                iBelt4Pixel |= biBelt4Pixel[iC];
                            }
                        }

                        //マージンの反映と書き込む位置を決定して判定する
                        abyNewData[iCountH][iCountW] = (byte)((iBelt4Pixel << iRemain) >> 24);
                        iCountW--;

                        iCBit += 8;
                    }
                }

                // If the row has room left, the bits held back by the iRemain shift are flushed
                // into one more byte.
                if ((0 <= iCountW))
                {
                    iBelt4Pixel = (iBelt4Pixel >> 8) & 0xffffff;
                    abyNewData[iCountH][iCountW] = (byte)((iBelt4Pixel << iRemain) >> 24);
                }

                for (int iTmp = 1; iTmp < iVRate; iTmp++)
                {
                    // Repeated rows reference the same byte array rather than copies, so a write
                    // to any of them changes all.
                    abyNewData[(iCountH - iTmp)] = abyNewData[iCountH];
                }
                iCountH -= iVRate;

            }

            return abyNewData;
        }

        /// <summary>
        /// ビットイメージの有効範囲を調整し、さらに印刷結果を180度回転後のイメージに変更します(連続印刷用)。
        /// また、拡大率を指定して拡大を行います。
        /// </summary>
        /// <param name="abyOrgData">変換を行うビットイメージの二次元配列。</param>
        /// <param name="iWidth">変換を行うビットイメージの横幅。</param>
        /// <param name="iMargin">調整するマージン。</param>
        /// <param name="iVRate">垂直方向の拡大率。</param>
        /// <param name="iHRate">水平方向の拡大率。</param>
        /// <returns>変更したビットイメージ。</returns>
        public static byte[][] ConvRasterWithinMargin(byte[][] abyOrgData, int iWidth, int iMargin,
                                                      int iVRate, int iHRate)
        {
            if (null == abyOrgData)
            {
                return null;
            }

            if (0 > iVRate || 0 > iHRate)
            {
                return null;
            }

            if (1 == iVRate && 1 == iHRate)
            {
                return ConvRasterWithinMargin(abyOrgData, iWidth, iMargin);
            }

            // Here a margin outside 0 to 7 is reset to 0.
            if (8 <= iMargin || 0 > iMargin)
            {//マージン指定不正
                iMargin = 0;
            }

            int iMarginWidth = (iWidth * iHRate + iMargin);
            int iNewMaxHeight = abyOrgData.Length * iVRate;
            int iCountH = 0;
            int iCountW = 0;
            byte[][] abyNewData = new byte[iNewMaxHeight][];

            for (int i = 0; i < iNewMaxHeight; i++)
            {
                abyNewData[i] = new byte[(iMarginWidth + 7) / 8];
            }

            byte[] biBeltSelect = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
            int iT = 0;
            int iC = 0;

            for (int iH = 0; iH < abyOrgData.Length; iH++)
            {//配列の行方向のカウント
                iT = 0;
                iCountW = 0;

                for (int iTmpW = 0; iTmpW < abyOrgData[0].Length; iTmpW++)
                {//配列の幅方向のカウント
                    iC = 0;

                    for (int iRate = 0; (iRate < iHRate) && (iCountW < abyNewData[0].Length); iRate++)
                    {
                        // The earlier byte moves up 8 bits so the margin shift pulls its low bits
                        // into the top of the new byte.
                        iT <<= 8;
                        for (int iC2 = 0; iC2 < 8; iC2++)
                        {//データ参照
                            // Same pixel mapping as the rotated overload but in normal order. With
                            // iHRate 2 and source byte 0xA0, the first output byte is 0xCC, or
                            // 0x19 after a margin of 3.
                            if (0 != (abyOrgData[iH][iTmpW] & biBeltSelect[(iC + iC2) / iHRate]))
                            {//拡大率を考慮したデータ取得
                                iT |= (biBeltSelect[iC2] & 0xff);
                            }
                        }

                        //マージンの反映と書き込む位置を決定して判定する
                        abyNewData[iCountH][iCountW] = (byte)((iT >> iMargin) & 0xff);
                        iCountW++;

                        iC += 8;
                    }
                }

                // Bits left over from the margin shift go into one extra byte when the row still
                // has space.
                if (iCountW < abyNewData[0].Length)
                {
                    iT <<= 8;
                    abyNewData[iCountH][iCountW] = (byte)((iT >> iMargin) & 0xff);
                }

                for (int iTmp = 1; iTmp < iVRate; iTmp++)
                {
                    // Rows fill top down, and the repeats share one array as in the rotated
                    // overload.
                    abyNewData[(iCountH + iTmp)] = abyNewData[iCountH];
                }
                iCountH += iVRate;
            }

            return abyNewData;
        }
    }
}
