/*
 * Turns one or two planes of raster rows into one printer byte stream. It cuts the image into
 * bands of at most the command height and writes each band in turn: a header filled from a byte
 * template, that band's rows, a second header and rows when a second plane is given, and then a
 * print command. Bit 0x100 of the function type picks which template is used and shifts every
 * header field offset. Sideways printing adds a feed command between bands and stores the sizes,
 * the last feed and the finished bytes in the passed struct. An invalid argument or any exception
 * during the build returns null.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	using System;
	using System.IO;

	public class GraphRasterImage : RasterImage, BaseImageCommand10
	{
		/// <summary>
		/// 印刷コマンド取得
		/// </summary>
		/// <param name="abyPrimaryColor">最初に印刷するラスターイメージデータ</param>
		/// <param name="abyCustomColor">最後に印刷するラスターイメージデータ</param>
		/// <param name="commandStruct">コマンド作成用情報</param>
		/// <param name="sidewayPrintImageStruct">横印時に動的に作成するフィールドを保持する構造体（横印時のみ必要）</param>
		/// <returns>ラスターイメージ印刷コマンド</returns>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			// Each element is one row of the image. The first row's length in bytes sets the width
			// of every row, so an empty first row is treated as no image.
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}
			// The second plane is optional, but when it is present it must have the same row count
			// and the same first-row length as the primary plane.
			if (abyCustomColor != null)
			{
				//主・下色の判定
				if (abyCustomColor.Length != abyPrimaryColor.Length || abyCustomColor[0].Length != abyPrimaryColor[0].Length)
				{
					return null;
				}
			}
			if (commandStruct == null)
			{
				return null;
			}
			// Stays 0 for the 17-byte template. With the 15-byte template it is 2, so every fixed
			// field index below is reduced by 2; for example, the width scale goes to byte 8
			// instead of 10.
			int iCommandLengthAdjust = 0;
			//機能区分（リポジトリ保存）
			int iFunctionType = commandStruct.GetFunctionType();
			if ((iFunctionType & 0x100) != 0)
			{
				iCommandLengthAdjust = 2;
			}
			System.IO.MemoryStream msResult = new System.IO.MemoryStream();
			byte[] abyDefaltData = null;
			byte[] abyPrintCommand = null;
			if (iCommandLengthAdjust == 2)
			{
				abyDefaltData = new byte[] // 呼出し印刷
				{
					0x1D, 0x28, 0x4C, 0x00, 0x00, 0x30, 0x70, 0x30, 0x00, 0x00,
					0x00, 0x00, 0x00, 0x00, 0x00
				};
				abyPrintCommand = new byte[] {0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x02};
			}
			else
			{
				// 書式・コマンド
				abyDefaltData = new byte[] // 作成印刷
				{
					0x1D, 0x38, 0x4C, 0x00, 0x00, 0x00, 0x00, 0x30, 0x70, 0x30,
					0x00, 0x00, 0x31, 0x00, 0x00, 0x00, 0x00
				};
				// 印刷コマンド（ヘッダ）
				abyPrintCommand = new byte[]
				{
					0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x32
				};
			}
			byte[] abyCmdAdvanceLine = new byte[] {0x1B, 0x4A, 0x00};
			//機能区分（用紙送り量）
			int iFeedLine = commandStruct.GetMaxCommandHeight();
			bool bSidewayPrint = false; //横印フラグ
			//横印時最大送り量の補正
			if (sidewayPrintImageStruct != null)
			{
				bSidewayPrint = true;
			}
			if (bSidewayPrint)
			{
				// The feed amount is later written into one byte of the advance command, so
				// sideways bands are capped at 254 rows before scaling.
				if (iFeedLine > 254)
				{
					iFeedLine = 254;
				}
			}
			int iLoopCount = abyPrimaryColor.Length;
			// Both scales are cast to a byte here and checked against 1..16 afterwards.
			abyDefaltData[10 - iCommandLengthAdjust] = unchecked((byte) commandStruct.GetWidthScale());
			//横倍
			abyDefaltData[11 - iCommandLengthAdjust] = unchecked((byte) commandStruct.GetHeightScale());
			//縦倍
			if (abyDefaltData[10 - iCommandLengthAdjust] < 1 || abyDefaltData[10 - iCommandLengthAdjust] > 16)
			{
				return null;
			}
			if (abyDefaltData[11 - iCommandLengthAdjust] < 1 || abyDefaltData[11 - iCommandLengthAdjust] > 16)
			{
				return null;
			}
			if (abyDefaltData[11 - iCommandLengthAdjust] != 1)
			{
				// The band is shrunk so that its rows, multiplied by the height scale, still fit
				// in the maximum height. For example, a maximum of 240 with a scale of 2 gives
				// bands of 120 rows.
				iFeedLine /= abyDefaltData[11 - iCommandLengthAdjust];
			}
			// The width in dots (bytes per row times 8) is written as a 16-bit field, so anything
			// wider than 65535 dots is refused.
			if (abyPrimaryColor[0].Length * 8 > 65535)
			{
				return null;
			}
			//横印印刷用用紙送り量
			int iLastAdvanceCount = 0;
			//最終送り量
			int iLastLoopFeedLine = 0;
			//最終印刷時の送り量
			bool bLastTransferEquallyPrintColor = false;
			//主色のみで最終送り量を送るかどうか。用紙送り量が同じならtrue
			if (bSidewayPrint)
			{
				// The dots fed after each full band. This is at most 254, because the band was
				// capped at 254 rows and then divided by the same scale it is multiplied by here.
				iLastAdvanceCount = iFeedLine * abyDefaltData[11 - iCommandLengthAdjust];
				abyCmdAdvanceLine[2] = unchecked((byte) iLastAdvanceCount);
				//最終送り量の設定
				int iLastTrans = iLoopCount % iFeedLine;
				if (iLastTrans != 0)
				{
					iLastLoopFeedLine = iLastTrans * abyDefaltData[11 - iCommandLengthAdjust];
				}
				else
				{
					iLastLoopFeedLine = iFeedLine * abyDefaltData[11 - iCommandLengthAdjust];
				}
					// This is true when the whole image fits in one band: no full band, or exactly
					// one full band with no remainder. In that case the reported feed is the last
					// band's height instead of the full advance.
					if ((iLoopCount / iFeedLine) == 0)
					{
						bLastTransferEquallyPrintColor = true;
					}
					else if ((iLoopCount / iFeedLine) == 1)
					{
						if (iLastTrans == 0)
						{
							bLastTransferEquallyPrintColor = true;
						}
					}
			}
			// The size field is the band's row bytes plus 10. The 15-byte template stores it in 2
			// little-endian bytes and the 17-byte template in 4.
			int iNextSizeForCommand = (abyPrimaryColor[0].Length * iFeedLine) + 10;
			if (iCommandLengthAdjust == 2)
			{
				abyDefaltData[3] = unchecked((byte)(iNextSizeForCommand & 0xFF));
				abyDefaltData[4] = unchecked((byte)((iNextSizeForCommand & 0xFF00) >> 8));
			}
			else
			{
				abyDefaltData[3] = unchecked((byte)(iNextSizeForCommand & 0xFF));
				abyDefaltData[4] = unchecked((byte)((iNextSizeForCommand & 0xFF00) >> 8));
				abyDefaltData[5] = unchecked((byte)((iNextSizeForCommand & 0xFF0000) >> 16));
				abyDefaltData[6] = unchecked((byte)((iNextSizeForCommand & 0xFF000000) >> 24));
			}
			// The width in dots and the band height are both stored as little-endian 16-bit values
			// at fixed template offsets.
			abyDefaltData[13 - iCommandLengthAdjust] = unchecked((byte)((abyPrimaryColor[0].Length * 8) & 0xFF));
			abyDefaltData[14 - iCommandLengthAdjust] = unchecked((byte)(((abyPrimaryColor[0].Length * 8) & 0xFF00) >> 8));
			abyDefaltData[15 - iCommandLengthAdjust] = unchecked((byte)(iFeedLine & 0xFF));
			abyDefaltData[16 - iCommandLengthAdjust] = unchecked((byte)((iFeedLine & 0xFF00) >> 8));

			try
			{
				int iPrintedDot = 0;
				// The number of bands, rounded up. For example, 300 rows in bands of 120 gives 3.
				int iRepositoryCount = (iLoopCount + (iFeedLine - 1)) / iFeedLine;
				int iPrintedLine = 0;
				for (int iLoop = 0; iLoop < iLoopCount; )
				{
					iPrintedDot += iFeedLine;
					iPrintedLine++;
					// This fires only on a short last band. The running total goes 120, 240, 360 >
					// 300, so the band height becomes 300 % 120 = 60, and the size and height
					// fields are rewritten for it. When the rows divide evenly it never fires.
					if (iPrintedDot > iLoopCount)
					{
						iFeedLine = iLoopCount % iFeedLine;
						iNextSizeForCommand = (abyPrimaryColor[0].Length * iFeedLine) + 10;
						if (iCommandLengthAdjust == 2)
						{
							abyDefaltData[3] = unchecked((byte)(iNextSizeForCommand & 0xFF));
							abyDefaltData[4] = unchecked((byte)((iNextSizeForCommand & 0xFF00) >> 8));
						}
						else
						{
							abyDefaltData[3] = unchecked((byte)(iNextSizeForCommand & 0xFF));
							abyDefaltData[4] = unchecked((byte)((iNextSizeForCommand & 0xFF00) >> 8));
							abyDefaltData[5] = unchecked((byte)((iNextSizeForCommand & 0xFF0000) >> 16));
							abyDefaltData[6] = unchecked((byte)((iNextSizeForCommand & 0xFF000000) >> 24));
						}
						abyDefaltData[15 - iCommandLengthAdjust] = unchecked((byte)(iFeedLine & 0xFF));
						abyDefaltData[16 - iCommandLengthAdjust] = unchecked((byte)((iFeedLine & 0xFF00) >> 8));
					}
					// 主色作成
					abyDefaltData[12 - iCommandLengthAdjust] = 0x31;
					if (m_bAlignment)
					{
						msResult.Write(GetPositionCommand(m_iHorizontalPosition), 0, (GetPositionCommand(m_iHorizontalPosition)).Length);
					}
					// This is the template array itself, not a copy. MemoryStream.Write copies the
					// bytes immediately, so the later edits for the second plane or the last band
					// do not alter what is already in the stream.
					byte[] abyCommand = abyDefaltData;

					msResult.Write(abyCommand, 0, abyCommand.Length);
					// Passes the band's start row and its height, both of which advance together
					// with iLoop.
					byte[] abyData = GetData(abyPrimaryColor, iLoop, iFeedLine);
					msResult.Write(abyData, 0, abyData.Length);
					if (abyCustomColor != null)
					{
						// 下色作成
						abyDefaltData[12 - iCommandLengthAdjust] = 0x32;
						if (m_bAlignment)
						{
							msResult.Write(GetPositionCommand(m_iHorizontalPosition), 0, (GetPositionCommand(m_iHorizontalPosition)).Length);
						}
						byte[] abyCommand2 = abyDefaltData;
						msResult.Write(abyCommand2, 0, abyCommand2.Length);
						byte[] abyData2 = GetData(abyCustomColor, iLoop, iFeedLine);
						msResult.Write(abyData2, 0, abyData2.Length);
					}
					// The print command follows each band's data, after both planes.
					byte[] abyCommand3 = abyPrintCommand;
					msResult.Write(abyCommand3, 0, abyCommand3.Length);

					// 横印時の用紙送り
					if (bSidewayPrint)
					{
						// The feed after the second-to-last band is set to the last band's height.
						// The last band gets no feed here; its feed is reported through
						// SetLineFeedDots instead. With 3 bands the feeds are 120·s, then 60·s,
						// then none. This write changes abyCmdAdvanceLine for the rest of the
						// call.
						if (iPrintedLine == iRepositoryCount - 1)
						{
							abyCmdAdvanceLine[2] = unchecked((byte) iLastLoopFeedLine);
							byte[] abyCommand4 = abyCmdAdvanceLine;
							msResult.Write(abyCommand4, 0, abyCommand4.Length);
						}
						else if (iPrintedLine < iRepositoryCount)
						{
							byte[] abyCommand5 = abyCmdAdvanceLine;
							msResult.Write(abyCommand5, 0, abyCommand5.Length);
						}
					}
					// After a shortened last band, iFeedLine is the remainder, so iLoop lands
					// exactly on iLoopCount and the loop ends.
					iLoop += iFeedLine;
				}
			}
			catch (Exception e)
			{
				// Any failure while building the stream discards it and returns null, never a
				// partial command.
				return null;
			}
			// The sideways struct gets the scaled dot size of the image, the feed that follows the
			// image, and the same bytes that are returned.
			if (bSidewayPrint)
			{
				sidewayPrintImageStruct.SetCommandType(34); //コマンド区分はテープ送り
				sidewayPrintImageStruct.SetDotWidth(commandStruct.GetImageWidth() * commandStruct.GetWidthScale());
				sidewayPrintImageStruct.SetDotHeight(commandStruct.GetImageHeight() * commandStruct.GetHeightScale());
				if (bLastTransferEquallyPrintColor)
				{
					// A single-band image reports its own height, for example 100 rows times s.
					// Otherwise it reports the full-band advance.
					sidewayPrintImageStruct.SetLineFeedDots(iLastLoopFeedLine);
				}
				else
				{
					sidewayPrintImageStruct.SetLineFeedDots(iLastAdvanceCount);
				}
				sidewayPrintImageStruct.SetPrintingCommand(msResult.ToArray()); //印刷コマンド
			}
			return msResult.ToArray();
		}
	}

}
