namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// <para>
	/// This class converts an image to print.
	/// </para>
	/// <para lang="ja">
	/// 印刷するための画像の変換を行うクラスです。
	/// </para>
	/// </summary>
	public class ConvertImageArray
	{
		/// <summary>
		/// <para>Converts Raster format to Column format.</para>
		/// <para lang="ja">ラスター形式をコラム形式へ変換します。</para>
		/// </summary>
		/// <param name="abyOrgData">
		/// <para>Image data</para>
		/// <para lang="ja">画像データ</para>
		/// </param>
		/// <param name="iWidth">
		/// <para>Width</para>
		/// <para lang="ja">幅</para>
		/// </param>
		/// <param name="iHeight">
		/// <para>Height</para>
		/// <para lang="ja">高さ</para>
		/// </param>
		/// <returns>
		/// <para>Converted image data.</para>
		/// <para lang="ja">変換された画像データ</para>
		/// </returns>
		public static byte[][] ConvRasterToColumn(byte[][] abyOrgData, int iWidth, int iHeight)
		{
			if (abyOrgData == null)
			{
				return null;
			}
			// Each output row packs eight input rows into one byte per column, so 20 input rows
			// give (20+7)/8 = 3 output rows.
			int iLineNum = (iHeight + 7) / 8;
			byte[][] byConvData = new byte[iLineNum][];
			int[] iSet = null;
			for (int iOut = 0; iOut < iLineNum; ++iOut)
			{
				byConvData[iOut] = new byte[iWidth];
			}
			iSet = new int[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };

			//iLineNumは出力行数
			for (int iRow = 0; iRow < iLineNum; ++iRow)
			{
				for (int iCol = 0; iCol < iWidth; ++iCol)
				{
					int iW = iCol / 8;	//バイト単位の幅
					int iB = iCol % 8;	//バイト内Bit
					iB = iSet[iB];

					int iD = 0;
					// The bound stops at the last input row, so the final output row of a height
					// that is not a multiple of eight leaves its low bits zero.
					for (int iL = 0; iL < 8 && iL < iHeight - (iRow * 8); ++iL)
					{
						// Input rows are MSB-first bytes: column 10 is read from byte 1 under mask
						// 0x20.
						if ((abyOrgData[iRow * 8 + iL][iW] & iB) != 0)
						{
							// Input row iL of the group lands in bit 7-iL, so the top row of each
							// group becomes the most significant bit.
							iD |= iSet[iL];
						}
					}

					byConvData[iRow][iCol] = (byte)iD;
				}
			}
			return byConvData;
		}
		/// <summary>
		/// <para>Converts the image margin for Raster format.</para>
		/// <para lang="ja">ラスター形式の画像の余白を変換します。</para>
		/// </summary>
		/// <param name="abyOrgData">
		/// <para>Image data</para>
		/// <para lang="ja">画像データ</para>
		/// </param>
		/// <param name="iWidth">
		/// <para>Width</para>
		/// <para lang="ja">幅</para>
		/// </param>
		/// <param name="iMargin">
		/// <para>Margin</para>
		/// <para lang="ja">余白</para>
		/// </param>
		/// <returns>
		/// <para>Converted image data.</para>
		/// <para lang="ja">変換された画像データ</para>
		/// </returns>
		public static byte[][] ConvRasterWithinMargin(byte[][] abyOrgData, int iWidth, int iMargin)
		{
			if (abyOrgData == null)
			{
				return null;
			}
			// Only shifts of 1 to 7 bits are done; any other margin returns the input array
			// itself, not a copy.
			if (iMargin >= 8 || iMargin <= 0)
			{
				return abyOrgData;
			}
			int iWidthMargin = iWidth + iMargin;
			byte[][] byConvData = new byte[abyOrgData.Length][];
			for (int r = 0; r < abyOrgData.Length; ++r)
			{
				// Adding the margin can need one more byte per row: width 16 with margin 3 needs
				// (19+7)/8 = 3 bytes against 2.
				byConvData[r] = new byte[(iWidthMargin + 7) / 8];
			}
			int iTmp = 0;
			for (int r = 0; r < byConvData.Length; ++r)
			{
				{
					iTmp = abyOrgData[r][0] & 0xff;
					byConvData[r][0] = (byte)((iTmp >> iMargin) & 0xff);
				}
				// Each output byte takes the low bits of the previous input byte and the high bits
				// of the current one, so bits move right across byte boundaries.
				for (int c = 1; c < abyOrgData[0].Length; ++c)
				{
					iTmp = ((abyOrgData[r][c - 1] & 0xff) << 8) | (abyOrgData[r][c] & 0xff);
					byConvData[r][c] = (byte)((iTmp >> iMargin) & 0xff);
				}
				// When the widened row gained a byte, the bits pushed out of the last input byte
				// are written into that extra byte.
				if (abyOrgData[0].Length != byConvData[0].Length)
				{
					iTmp = (abyOrgData[r][abyOrgData[0].Length - 1] & 0xff) << 8;
					byConvData[r][byConvData[0].Length - 1] = (byte)((iTmp >> iMargin) & 0xff);
				}
			}
			return byConvData;
		}
		/// <summary>
		/// <para>Converts the image margin and reverses it 180 degrees for Raster format.</para>
		/// <para lang="ja">ラスター形式の画像の余白を反転・反転・180度回転させて変換します。</para>
		/// </summary>
		/// <param name="abyOrgData">
		/// <para>Image data</para>
		/// <para lang="ja">画像データ</para>
		/// </param>
		/// <param name="iWidth">
		/// <para>Width</para>
		/// <para lang="ja">幅</para>
		/// </param>
		/// <param name="iMargin">
		/// <para>Margin</para>
		/// <para lang="ja">余白</para>
		/// </param>
		/// <returns>
		/// <para>Converted image data.</para>
		/// <para lang="ja">変換された画像データ</para>
		/// </returns>
		public static byte[][] ConvRotate180WithinMargin(byte[][] abyOrgData, int iWidth, int iMargin)
		{
			if (abyOrgData == null)
			{
				return null;
			}
			// A margin of 8 or more is dropped to zero here instead of returning early, so
			// rotation still happens.
			if (iMargin >= 8)
			{
				//ここではエラーにせず、回転、反転のみ行う。
				iMargin = 0;
			}
			int iWidthMargin = iWidth + iMargin;
			byte[][] byConvData = new byte[abyOrgData.Length][];
			for (int r = 0; r < abyOrgData.Length; ++r)
			{
				byConvData[r] = new byte[(iWidthMargin + 7) / 8];
			}
			byte byTmp1 = 0;
			byte byTmp2 = 0;
			int iTmp1 = 0;
			int cR = 0;
			// cC is the count of padding bits at the right end of the input row, minus the margin;
			// shifting by it right-aligns the image before mirroring. Example: 2 bytes, width 13,
			// margin 0 gives cC = 3.
			int cC = abyOrgData[0].Length * 8 - iWidth - iMargin;
			if (cC < 0)
			{
				cC += 8;
			}
			//Row
			for (int r = 0; r < byConvData.Length; ++r)
			{
				iTmp1 = 0;
				//Coloum
				for (cR = 0; cR < abyOrgData[0].Length; ++cR)
				{
					// iTmp1 accumulates bytes so a shifted window can span two input bytes.
					iTmp1 = (iTmp1 << 8) | (abyOrgData[r][cR] & 0xff);
					byTmp1 = (byte)((iTmp1 >> cC) & 0xff);
					byTmp2 = 0;
					for (int bit = 0; bit < 8; ++bit)
					{
						// Reverses bit order inside the byte; together with the reversed row and
						// column indexes this turns the image 180 degrees.
						byTmp2 |= (byte)(((byTmp1 >> bit) & 0x01) << (7 - bit));
					}
					byConvData[byConvData.Length - 1 - r][byConvData[0].Length - 1 - cR] = byTmp2;
				}
				// Writes the leftover bits into the extra leading byte when the margin made the
				// output row one byte wider.
				if (cR < byConvData[0].Length)
				{
					iTmp1 = (iTmp1 << 8);
					byTmp1 = (byte)((iTmp1 >> cC) & 0xff);
					byTmp2 = 0;
					for (int bit = 0; bit < 8; ++bit)
					{
						byTmp2 |= (byte)(((byTmp1 >> bit) & 0x01) << (7 - bit));
					}
					byConvData[byConvData.Length - 1 - r][byConvData[0].Length - 1 - cR] = byTmp2;
				}
			}
			return byConvData;
		}
		/// <summary>
		/// <para> Converts the image margin for raster format and magnifies it. </para>
		/// <para lang="ja"> ラスター形式の画像の余白、拡大・拡大を変換します。 </para>
		/// </summary>
		/// <param name="abyOrgData">
		/// <para> Image data </para>
		/// <para lang="ja"> 画像データ </para>
		/// </param>
		/// <param name="iWidth">
		/// <para> Width </para>
		/// <para lang="ja"> 幅 </para>
		/// </param>
		/// <param name="iMargin">
		/// <para> Margin </para>
		/// <para lang="ja"> 余白 </para>
		/// </param>
		/// <param name="iVRate">
		/// <para> Vertical magnification </para>
		/// <para lang="ja"> 垂直拡大率 </para>
		/// </param>
		/// <param name="iHRate">
		/// <para> Horizontal magnification </para>
		/// <para lang="ja"> 水平拡大率 </para>
		/// </param>
		/// <returns>
		/// <para> Converted image data. </para> <para lang="ja"> 変換された画像データ </para>
		/// </returns>
		public static byte[][] ConvRasterWithinMargin(byte[][] abyOrgData, int iWidth, int iMargin, int iVRate, int iHRate)
		{
			if (abyOrgData == null)
			{
				return null;
			}
			// Negative rates return null; a rate of zero is not rejected and leads to division by
			// zero in the bit mapping.
			if (iVRate < 0 || iHRate < 0)
			{
				return null;
			}

			// Rate 1 by 1 uses the plain margin shift, which keeps its own margin rules (0 or at
			// least 8 returns the input unchanged).
			if (iVRate == 1 && iHRate == 1)
			{
				return ConvRasterWithinMargin(abyOrgData, iWidth, iMargin);
			}

			if (iMargin >= 8 || iMargin < 0)
			{
				iMargin = 0;
			}

			// Output width counts the enlarged image plus margin bits: width 10, rate 2, margin 3
			// gives 23 bits, so 3 bytes per row.
			int iWidthMargin = iWidth * iHRate + iMargin;

			int iConvHeight = abyOrgData.Length * iVRate;
			int c_Rrow = 0;
			int c_Rcol = 0;

			byte[][] byConvData = new byte[iConvHeight][];
			for (int r = 0; r < iConvHeight; ++r)
			{
				byConvData[r] = new byte[(iWidthMargin + 7) / 8];
			}
			byte[] TbyShiftData = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };

			int iTmp1 = 0;
			int cR = 0;
			int cB = 0;

			for (int r = 0; r < abyOrgData.Length; ++r)
			{
				iTmp1 = 0;
				c_Rcol = 0;
				for (int c = 0; c < abyOrgData[0].Length; ++c)
				{
					cR = 0;
					// Each input byte yields iHRate output bytes; the column bound stops writing
					// once the output row is full.
					for (int h = 0; h < iHRate && c_Rcol < byConvData[0].Length; ++h)
					{
						iTmp1 <<= 8;
						for (int b = 0; b < 8; ++b)
						{
							// Output bit (cR+b) takes its value from input bit (cR+b)/iHRate, so
							// each source bit is repeated iHRate times.
							if ((abyOrgData[r][c] & TbyShiftData[(cR + b) / iHRate]) != 0)
							{
								iTmp1 |= (TbyShiftData[b] & 0xff);
							}
						}
						// Shifting the running value right by the margin carries the low bits of
						// the previous output byte into the next one.
						byConvData[c_Rrow][c_Rcol] = (byte)((iTmp1 >> iMargin) & 0xff);
						++c_Rcol;
						cR += 8;
					}
				}
				if (c_Rcol < byConvData[0].Length)
				{
					iTmp1 <<= 8;
					byConvData[c_Rrow][c_Rcol] = (byte)((iTmp1 >> iMargin) & 0xff);
				}
				for (cB = 1; cB < iVRate; ++cB)
				{
					// The vertical copies share the same row array rather than duplicating it, so
					// changing one row changes all its copies.
					byConvData[c_Rrow + cB] = byConvData[c_Rrow];
				}
				c_Rrow += iVRate;
			}
			return byConvData;
		}
		/// <summary>
		/// <para> Converts the image margin for raster format and invert and rotate it 180 degrees and magnify it. </para>
		/// <para lang="ja"> ラスター形式の画像の余白、反転・反転・180度回転、拡大・拡大を変換します。 </para>
		/// </summary>
		/// <param name="abyOrgData">
		/// <para> Image data </para>
		/// <para lang="ja"> 画像データ </para>
		/// </param>
		/// <param name="iWidth">
		/// <para> Width </para>
		/// <para lang="ja"> 幅 </para>
		/// </param>
		/// <param name="iMargin">
		/// <para> Margin </para>
		/// <para lang="ja"> 余白 </para>
		/// </param>
		/// <param name="iVRate">
		/// <para> Vertical magnification </para>
		/// <para lang="ja"> 垂直拡大 </para>
		/// </param>
		/// <param name="iHRate">
		/// <para> Horizontal magnification </para>
		/// <para lang="ja"> 水平拡大 </para>
		/// </param>
		/// <returns>
		/// <para> Converted image data. </para> <para lang="ja"> 変換された画像データ </para>
		/// </returns>
		public static byte[][] ConvRotate180WithinMargin(byte[][] abyOrgData, int iWidth, int iMargin, int iVRate, int iHRate)
		{
			if (abyOrgData == null)
			{
				return null;
			}
			if (iVRate < 0 || iHRate < 0)
			{
				return null;
			}

			if (iVRate == 1 && iHRate == 1)
			{
				return ConvRotate180WithinMargin(abyOrgData, iWidth, iMargin);
			}

			if (iMargin >= 8)
			{
				//ここではエラーにせず、回転、反転のみ行う。
				iMargin = 0;
			}

			int iWidthMargin = iWidth * iHRate + iMargin;

			int iConvHeight = abyOrgData.Length * iVRate;
			int c_Rrow = 0;
			int c_Rcol = 0;

			byte[][] byConvData = new byte[iConvHeight][];
			for (int r = 0; r < iConvHeight; ++r)
			{
				byConvData[r] = new byte[(iWidthMargin + 7) / 8];
			}
			byte[] TbyShiftData = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
			// These masks place a mirrored bit at the top byte of the int; iTmp1 is shifted right
			// per byte, so bits move toward the low end the way the output is filled from the
			// right.
			int[] TiShiftData = new int[] { 0x1000000, 0x2000000, 0x4000000, 0x8000000,
                                            0x10000000, 0x20000000, 0x40000000, unchecked((int)0x80000000) };

			int iTmp1 = 0;
			int iTmp2 = 0;
			int cR = 0;
			// cC is the unused bit count at the left of the output row; shifting left by it moves
			// the mirrored bits against that padding.
			int cC = byConvData[0].Length * 8 - iWidthMargin;
			if (cC < 0)
			{
				cC += 8;
			}

			// Rows and columns are filled from the end so the result is rotated 180 degrees.
			c_Rrow = byConvData.Length - 1;
			for (int r = 0; r < abyOrgData.Length; ++r)
			{
				iTmp1 = 0;
				c_Rcol = byConvData[c_Rrow].Length - 1;
				for (int c = 0; c < abyOrgData[0].Length; ++c)
				{
					cR = 0;
					for (int h = 0; h < iHRate && 0 <= c_Rcol; ++h)
					{
						iTmp1 = (iTmp1 >> 8) & 0x00ffffff;
						for (int b = 0; b < 8; ++b)
						{
							if ((abyOrgData[r][c] & TbyShiftData[(cR + b) / iHRate]) != 0)
							{
								iTmp1 |= TiShiftData[b];
							}
						}
						// The top byte after the shift by cC is the output byte for this position.
						byConvData[c_Rrow][c_Rcol] = (byte)((iTmp1 << cC >> 24) & 0xff);
						--c_Rcol;
						cR += 8;
					}
				}
				if (0 <= c_Rcol)
				{
					iTmp1 = (iTmp1 >> 8) & 0x00ffffff;
					byConvData[c_Rrow][c_Rcol] = (byte)((iTmp1 << cC >> 24) & 0xff);
				}
				for (iTmp2 = 1; iTmp2 < iVRate; ++iTmp2)
				{
					// As with the unrotated form, the repeated rows are the same array instance.
					byConvData[c_Rrow - iTmp2] = byConvData[c_Rrow];
				}
				c_Rrow -= iVRate;
			}
			return byConvData;
		}
	}
}
