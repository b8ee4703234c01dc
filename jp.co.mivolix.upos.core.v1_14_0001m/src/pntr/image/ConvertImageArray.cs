/*
 * Static bit-level reshaping of 1-bit dot images stored as rows of bytes, with the leftmost dot in
 * the most significant bit. ConvRasterToColumn regroups raster rows into bands of 8 rows, in which
 * each byte holds one vertical column of 8 dots. The ConvRasterWithinMargin pair shifts every row
 * right by a margin of 1 to 7 bits, and the ConvRotate180WithinMargin pair does the same while
 * also turning the image by 180 degrees. Their five-argument forms also repeat each dot iHRate
 * times across and each row iVRate times down, and they pass the 1 by 1 case to the three-argument
 * forms.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	/// <summary>
	/// イメージアレイ変換
	/// </summary>
	public class ConvertImageArray
	{
		/// <summary>
		/// プライマリカラーの描画データをラスター印刷用から縦印刷用に変換する。
		/// </summary>
		/// <param name="abyOrgData">変換前描画データ</param>
		/// <param name="iWidth">変換前描画データの行数</param>
		/// <param name="iHeight">変換前描画データの列数</param>
		/// <returns>変換後データ</returns>
		public static byte[][] ConvRasterToColumn(byte[][] abyOrgData, Int32 iWidth, Int32 iHeight)
		{
			unchecked
			{
				if (abyOrgData == null)
				{
					return null;
				}

				// There is one output band per 8 source rows, rounded up, and each band has one
				// byte per dot column. iWidth is therefore used as the dot count, and each source
				// row needs at least ceil(iWidth / 8) bytes.
				Int32 iHCount = (iHeight + 7) / 8;

				byte[][] abyNewData = new byte[iHCount][];

				for (Int32 iIndex = 0; iIndex < iHCount; iIndex++)
				{
					abyNewData[iIndex] = new byte[iWidth];
				}

				Int32[] aHexA = new Int32[8] { 0x80, 0x40, 0x20, 0x10, 0x8, 0x4, 0x2, 0x1 };
				for (Int32 iRow = 0; iRow < iHCount; iRow++)
				{
					for (Int32 iCol = 0; iCol < iWidth; iCol++)
					{
						Int32 iOrgRow = iCol / 8;
						Int32 iOrgCol = iCol % 8;
						iOrgCol = aHexA[iOrgCol];
						Int32 iNewData = 0;
						// Bit iMove of the output byte (0x80 is the top) comes from source row
						// iRow * 8 + iMove under the dot's mask. The loop bound stops at iHeight,
						// so with iHeight 10 the second band reads only rows 8 and 9 and its low
						// six bits stay 0.
						for (Int32 iMove = 0; iMove < 8 && (iMove < (iHeight - iRow * 8)); iMove++)
						{
							if ((abyOrgData[iRow * 8 + iMove][iOrgRow] & iOrgCol) != 0)
							{
								iNewData |= aHexA[iMove];
							}
						}

						abyNewData[iRow][iCol] = (byte)iNewData;
					}
				}

				return abyNewData;
			}
		}

		/// <summary>
		/// ドット余白分イメージアレイを右にずらす変換(ラスター印刷用)
		/// </summary>
		/// <param name="abyOrgData">2次元ドットデータ</param>
		/// <param name="iWidth">データのY方向のサイズ</param>
		/// <param name="iMargin">ドットの余白</param>
		/// <returns>ドットの余白を増やしたデータ</returns>
		public static byte[][] ConvRasterWithinMargin(byte[][] abyOrgData, Int32 iWidth, Int32 iMargin)
		{
			unchecked
			{
				if (abyOrgData == null)
				{
					return null;
				}
				// A margin outside 1 to 7 returns the input array itself, not a copy.
				if ((iMargin >= 8) || (iMargin <= 0))
				{
					return abyOrgData;
				}

				Int32 iNewWidth = iWidth + iMargin;

				byte[][] abyNewData = new byte[abyOrgData.Length][];

				for (Int32 iIndex = 0; iIndex < abyOrgData.Length; iIndex++)
				{
					abyNewData[iIndex] = new byte[(iNewWidth + 7) / 8];
				}
				Int32 iData;
				for (Int32 iRow = 0; iRow < abyNewData.Length; iRow++)
				{
					// 1回目のドット余白
					iData = (abyOrgData[iRow][0] & 0x00ff);
					abyNewData[iRow][0] = (byte)((iData >> iMargin) & 0x00ff);

					// 1桁目以下のドット余白処理
					for (Int32 iCol = 1; iCol < abyOrgData[0].Length; iCol++)
					{
						// Each output byte joins the previous and current source bytes into 16
						// bits and then shifts by the margin, so bits carry across byte edges.
						// Example with margin 3 and source 0xFF 0x80: byte 0 is 0x1F and byte 1 is
						// (0xFF80 >> 3) & 0xFF = 0xF0. Source rows must not be longer than the new
						// rows.
						iData = ((abyOrgData[iRow][iCol - 1] & 0x00ff) << 8) | (abyOrgData[iRow][iCol] & 0x00ff);
						abyNewData[iRow][iCol] = (byte)((iData >> iMargin) & 0x00ff);
					}

					// データを増やした場合に増えた分も処理
					if (abyOrgData[0].Length != abyNewData[0].Length)
					{
						iData = (abyOrgData[iRow][abyOrgData[0].Length - 1] & 0x00ff) << 8;
						abyNewData[iRow][abyNewData[0].Length - 1] = (byte)((iData >> iMargin) & 0x00ff);
					}
				}

				return abyNewData;
			}

		}

		/// <summary>
		/// ドット余白分イメージアレイを変換（ラスター印刷用）
		/// </summary>
		/// <param name="abyOrgData">2次元ドットデータ</param>
		/// <param name="iWidth">データのY方向のサイズ</param>
		/// <param name="iMargin">ドットの余白</param>
		/// <returns>符号の余白を増やしたデータ</returns>
		public static byte[][] ConvRotate180WithinMargin(byte[][] abyOrgData, Int32 iWidth, Int32 iMargin)
		{
			unchecked
			{
				if (abyOrgData == null)
				{
					return null;
				}

				if (iMargin >= 8)
				{
					iMargin = 0;
				}

				Int32 iNewWidth = iWidth + iMargin;
				byte[][] abyNewData = new byte[abyOrgData.Length][];

				for (Int32 iIndex = 0; iIndex < abyOrgData.Length; iIndex++)
				{
					abyNewData[iIndex] = new byte[(iNewWidth + 7) / 8];
				}

				byte byBuff = 0;
				byte byData = 0;
				Int32 iData = 0;
				// The unused bits at the right end of a source row, less the margin, are shifted
				// out, so that after mirroring the image starts iMargin bits from the left.
				// Example: 2-byte rows, iWidth 10 and margin 2 give a shift of 4, and each row
				// then reads 2 zero bits, dots 9 down to 0, and 4 zero bits. A negative value
				// means the row grows by one byte; adding 8 pairs with the extra step below.
				Int32 iMoveSize = (abyOrgData[0].Length * 8 - iWidth - iMargin);

				if (iMoveSize < 0)
				{
					iMoveSize = 8 + iMoveSize;
				}

				for (Int32 iRow = 0; iRow < abyNewData.Length; iRow++)
				{
					iData = 0;
					int col = 0;

					for (; col < abyOrgData[0].Length; col++)
					{
						iData = (iData << 8) | (abyOrgData[iRow][col] & 0x00ff);
						byBuff = (byte)((iData >> iMoveSize) & 0x00ff);
						byData = 0;
						// bit位置変更
						for (Int32 iBit = 0; iBit < 8; iBit++)
						{
							byData |= (byte)(((byBuff >> iBit) & 1) << (7 - iBit));
						}

						// The row order and the byte order are both reversed, and the bits inside
						// each byte are flipped; together these turn the image by 180 degrees.
						abyNewData[abyNewData.Length - 1 - iRow][abyNewData[0].Length - 1 - col] = byData;
					}
					// Emits the remaining shifted bits when the new row is one byte longer than
					// the source row.
					if (col < abyNewData[0].Length)
					{
						iData <<= 8;
						byBuff = (byte)((iData >> iMoveSize) & 0x00ff);
						byData = 0;
						// bit位置変更
						for (Int32 iBit = 0; iBit < 8; iBit++)
						{
							byData |= (byte)(((byBuff >> iBit) & 1) << (7 - iBit));
						}
						abyNewData[abyNewData.Length - 1 - iRow][abyNewData[0].Length - 1 - col] = byData;
					}
				}

				return abyNewData;
			}
		}
		/// <summary>
		/// ドット余白分イメージアレイを右にずらす変換(ラスター印刷用の倍率変換)
		/// ただし、イメージアレイの水平および垂直方向の倍率の調整はここで行う。
		/// </summary>
		/// <param name="abyOrgData">2次元ドットデータ</param>
		/// <param name="iWidth">データのY方向のサイズ</param>
		/// <param name="iMargin">ドットの余白</param>
		/// <param name="iVRate">垂直方向の倍数</param>
		/// <param name="iHRate">水平方向の倍数</param>
		/// <returns>ドットの余白を増やしたデータ</returns>
		public static byte[][] ConvRasterWithinMargin(byte[][] abyOrgData, Int32 iWidth, Int32 iMargin, Int32 iVRate, Int32 iHRate)
		{
			unchecked
			{
				if (abyOrgData == null)
				{
					return null;
				}
				// Negative rates give null, and when both rates are 1 the call is delegated, so
				// that form's margin rule applies. Otherwise a margin outside 0 to 7 is treated as
				// 0.
				if ((iVRate < 0) || (iHRate < 0))
				{
					return null;
				}
				if (iVRate == 1 && iHRate == 1)
				{
					return ConvRasterWithinMargin(abyOrgData, iWidth, iMargin);
				}

				if ((iMargin >= 8) || (iMargin < 0))
				{
					iMargin = 0;
				}

				Int32 iNewWidth = (iWidth * iHRate) + iMargin;
				Int32 iNewHeight = (abyOrgData.Length * iVRate);
				Int32 curRow = 0;
				Int32 curCol = 0;
				byte[][] abyNewData = new byte[iNewHeight][];

				for (Int32 iIndex = 0; iIndex < iNewHeight; iIndex++)
				{
					abyNewData[iIndex] = new byte[(iNewWidth + 7) / 8];
				}

				Int32[] aHexA = new Int32[8] { 0x80, 0x40, 0x20, 0x10, 0x8, 0x4, 0x2, 0x1 };
				Int32 tmp = 0;
				Int32 iRemind = 0;
				for (Int32 iRow = 0; iRow < abyOrgData.Length; iRow++)
				{
					tmp = 0;
					curCol = 0;
					// 右詰データ作成
					for (Int32 iCol = 0; iCol < abyOrgData[0].Length; iCol++)
					{

						iRemind = 0;
						for (Int32 hrate = 0; (hrate < iHRate) && (curCol < abyNewData[0].Length); hrate++)
						{
							tmp = (tmp << 8);
							for (Int32 i = 0; i < 8; i++)
							{
								// Output bit i of the hrate-th byte copies source dot (iRemind +
								// i) / iHRate, which repeats each dot iHRate times. Example with
								// iHRate 2, margin 0 and source 0xA0: the first byte takes dots
								// 0,0,1,1,2,2,3,3 and is 0xCC, and the second takes dots 4 to 7
								// and is 0x00.
								if ((abyOrgData[iRow][iCol] & aHexA[(iRemind + i) / iHRate]) != 0)
								{
									tmp |= aHexA[i] & 0xff;
								}
							}

							// tmp keeps the earlier bytes of the row, so the margin shift pulls
							// their low bits into this byte; bytes stop once the row is full.
							abyNewData[curRow][curCol] = (byte)((tmp >> iMargin) & 0xff);
							curCol++;
							iRemind += 8;
						}
					}

					// 右端の処理
					if (curCol < abyNewData[0].Length)
					{
						tmp = (tmp << 8);
						abyNewData[curRow][curCol] = (byte)((tmp >> iMargin) & 0xff);
					}

					for (Int32 i = 1; i < iVRate; i++)
					{
						// Vertical scaling reuses the same row array for the extra rows, so a
						// later change to one of them shows in all of them.
						abyNewData[curRow + i] = abyNewData[curRow];
					}

					curRow += iVRate;
				}
				return abyNewData;
			}
		}

		/// <summary>
		/// ドット余白分イメージアレイを変換（ラスター印刷用の倍率変換
		/// ただし、イメージアレイの水平および垂直方向の倍率の調整はここで行う。
		/// </summary>
		/// <param name="abyOrgData">2次元ドットデータ</param>
		/// <param name="iWidth">データのY方向のサイズ</param>
		/// <param name="iMargin">ドットの余白</param>
		/// <param name="iVRate">垂直方向の倍数</param>
		/// <param name="iHRate">水平方向の倍数</param>
		/// <returns>符号の余白を増やしたデータ</returns>
		public static byte[][] ConvRotate180WithinMargin(byte[][] abyOrgData, Int32 iWidth, Int32 iMargin, Int32 iVRate, Int32 iHRate)
		{
			unchecked
			{
				if (abyOrgData == null)
				{
					return null;
				}
				if ((iVRate < 0) || (iHRate < 0))
				{
					return null;
				}
				if (iVRate == 1 && iHRate == 1)
				{
					return ConvRotate180WithinMargin(abyOrgData, iWidth, iMargin);
				}

				if (iMargin >= 8)
				{
					iMargin = 0;
				}

				Int32 iNewWidth = (iWidth * iHRate) + iMargin;
				Int32 iNewHeight = (abyOrgData.Length * iVRate);

				Int32 curRow = 0;
				Int32 curCol = 0;

				byte[][] abyNewData = new byte[iNewHeight][];

				for (Int32 iIndex = 0; iIndex < iNewHeight; iIndex++)
				{
					abyNewData[iIndex] = new byte[(iNewWidth + 7) / 8];
				}

				Int32[] aHexA = new Int32[8] { 0x80, 0x40, 0x20, 0x10, 0x8, 0x4, 0x2, 0x1 };
				Int32[] aShiftHexSame = new Int32[8] { 0x01000000, 0x02000000, 0x04000000, 0x08000000, 0x10000000, 0x20000000, 0x40000000, unchecked((Int32)0x80000000) };
				Int32 tmp = 0;
				Int32 iRemind = 0;
				Int32 iHexMove = (abyNewData[0].Length * 8 - iNewWidth);
				if (iHexMove < 0)
				{
					iHexMove = 8 + iHexMove;
				}

				// Rows are filled from the bottom, and bytes from the right end, so the scaled
				// image comes out turned by 180 degrees.
				curRow = abyNewData.Length - 1;
				for (Int32 iRow = 0; iRow < abyOrgData.Length; iRow++)
				{
					tmp = 0;
					curCol = abyNewData[curRow].Length - 1;

					for (Int32 iCol = 0; iCol < abyOrgData[0].Length; iCol++)
					{
						iRemind = 0;
						for (Int32 hrate = 0; (hrate < iHRate) && (0 <= curCol); hrate++)
						{
							// The mask clears the bits copied in from the sign during the shift,
							// since aShiftHexSame can set the top bit of tmp.
							tmp = (tmp >> 8) & 0x00ffffff;

							for (Int32 iBit = 0; iBit < 8; iBit++)
							{
								if ((abyOrgData[iRow][iCol] & aHexA[(iRemind + iBit) / iHRate]) != 0)
								{
									// The byte is built mirrored: dot iBit goes to bit 24 + iBit,
									// so the leftmost dot ends up in the lowest bit of the top
									// byte.
									tmp |= aShiftHexSame[iBit];
								}
							}

							// Shifting left by the row's unused bit count before taking the top
							// byte pulls in bits from the byte written just before, which sits to
							// the right, so the mirrored data lines up across byte edges.
							abyNewData[curRow][curCol] = (byte)((tmp << iHexMove >> 24) & 0xff);
							curCol--;
							iRemind += 8;
						}
					}
					// ずれた分を右にずらす。
					if (0 <= curCol)
					{
						tmp = (tmp >> 8) & 0x00ffffff;
						abyNewData[curRow][curCol] = (byte)((tmp << iHexMove >> 24) & 0xff);
					}

					for (Int32 i = 1; i < iVRate; i++)
					{
						// As in the raster form, the extra rows share the same array; here they
						// are filled upwards from the bottom.
						abyNewData[curRow - i] = abyNewData[curRow];
					}

					curRow -= iVRate;
				}

				return abyNewData;
			}
		}
	}
}
