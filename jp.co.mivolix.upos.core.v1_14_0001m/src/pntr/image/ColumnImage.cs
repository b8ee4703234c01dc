/*
 * Turns band-organised dot data into a stream of ESC * column-image commands. Each outer array
 * entry is one row of column bytes, and GetImageCommand takes one, three or six consecutive rows
 * per command depending on the function type. GetData interleaves those rows column by column, and
 * an ESC J feed follows each band. SetHorizontalPosition and SetAlignmentEnable set state that
 * makes every band start with an ESC $ position command. When a sideway struct is given, the final
 * feed is left out and the struct receives the command bytes and their dot size.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	/// <summary>
	/// ColumnImageクラス
	/// 縦印刷コマンドを生成する
	/// </summary>
	public class ColumnImage : BaseImageCommand10
	{
		/// <summary> ESC/POS control codes of the image commands. </summary>
		protected const byte GS = 0x1D;
		protected const byte ESC = 0x1B;

		/// <summary>
		/// 表示開始位置
		/// </summary>
		protected int m_iHorizontalPosition;

		/// <summary>
		/// イメージの左詰を行うかどうか
		/// </summary>
		protected bool m_bAlignment;

		/// <summary>
		/// 縦印刷コマンドを生成する
		/// </summary>
		/// <param name="abyPrimaryColor">プライマリカラーの2次元描画データ</param>
		/// <param name="abyCustomColor">カスタムカラーの2次元描画データ</param>
		/// <param name="commandStruct">プリンタ毎のコマンドデータ</param>
		/// <param name="sidewayPrintImageStruct">横印刷イメージデータ</param>
		/// <returns>生成した縦印刷コマンド</returns>
		public virtual byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor,
			ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			// Empty data or a missing command struct yields null instead of an exception.
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}

			if (commandStruct == null)
			{
				return null;
			}

			MemoryStream stream = new MemoryStream();
			// ESC * m nL nH
			byte[] abyColumnCommand = new byte[] {
				0x1b, (byte)'*', 0x00, 0x00, 0x00
			};

            byte[] abyLineFeedCommand = new byte[] { 0x1b, (byte)'J', 0x00 };

			// 行方向間隔を取得
			int iLineFeed = commandStruct.GetLineFeedDots();
			bool bSideway = false;
			if (sidewayPrintImageStruct != null)
			{
				bSideway = true;
			}

			// ドットデータの変換
			int iType = commandStruct.GetFunctionType();
			// The column count goes into nL nH as a 16-bit little-endian value, so more than 65535
			// columns cannot be encoded.
			if (abyPrimaryColor[0].Length > 65535)
			{
				return null;
			}

			int iImagePacketHeight = 0;

			// Rows per band by function type: 1 for types 0 and 1, 3 for 32 and 33, 6 for 80 and
			// 81; any other type yields null.
			switch (iType)
			{
				case 0://ESC * m(8bit)
				case 1:
					iImagePacketHeight = 1;
					break;
				case 32://ESC * m(24bit)
				case 33:
					iImagePacketHeight = 3;
					break;
				case 80://ESC * m(24bit double-speed)
				case 81:
					iImagePacketHeight = 6;
					break;
				default:
					return null;
			}

			// 命令を生成
			abyLineFeedCommand[2] = (byte)iLineFeed;

			abyColumnCommand[2] = (byte)iType;
			// The header is built once and reused for every band, since every band has the same
			// column count.
			abyColumnCommand[3] = (byte)((abyPrimaryColor[0].Length & 0x00ff) >> 0);
			abyColumnCommand[4] = (byte)((abyPrimaryColor[0].Length & 0xff00) >> 8);

			// Steps by the band height, and GetData pads a last partial band with zero rows; any
			// exception while writing makes the whole call return null.
			for (Int32 iCount = 0; iCount < abyPrimaryColor.Length; )
			{
				try
				{
					// 命令を出力
					if (m_bAlignment)
					{
						byte[] abyPositionCommand = GetPositionCommand(m_iHorizontalPosition);
                        stream.Write(abyPositionCommand, 0, abyPositionCommand.Length);
					}

                    stream.Write(abyColumnCommand, 0, abyColumnCommand.Length);

					byte[] abyData = GetData(abyPrimaryColor, iCount, iImagePacketHeight);
                    stream.Write(abyData, 0, abyData.Length);

					// For sideway output the feed after the last band is left out; for example, 7
					// rows with band height 3 give three bands but only two feeds.
					if (bSideway && (iCount + iImagePacketHeight) >= abyPrimaryColor.Length)
					{
						break;
					}

					byte[] abyLineFeed = abyLineFeedCommand;
                    stream.Write(abyLineFeed, 0, abyLineFeed.Length);
				}
				catch (Exception)
				{
					return null;
				}

				iCount += iImagePacketHeight;
			}

			if (bSideway)
			{
				sidewayPrintImageStruct.SetCommandType(1);
				sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * commandStruct.GetWidthScale());
				// The height counts whole bands: 7 rows, band height 3 and iLineFeed 24 give (7 +
				// 2) / 3 = 3 bands and 72 dots.
				sidewayPrintImageStruct.SetDotHeight(iLineFeed * ((abyPrimaryColor.Length + (iImagePacketHeight - 1)) / iImagePacketHeight));
				sidewayPrintImageStruct.SetLineFeedDots(iLineFeed);
				sidewayPrintImageStruct.SetPrintingCommand(stream.ToArray());
			}

			return stream.ToArray();
		}

		/// <summary>
		/// 縦印刷コマンドを出力するデータを作成する。
		/// </summary>
		/// <param name="abyData">イメージデータ</param>
		/// <param name="iOffset">1データの1列目になるabyDataの列数</param>
		/// <param name="iLength">1データの長さ</param>
		/// <returns>縦印刷コマンドを出力するデータ</returns>
		protected virtual byte[] GetData(byte[][] abyData, Int32 iOffset, Int32 iLength)
		{
			// Output holds iLength bytes per column, taken from rows iOffset to iOffset + iLength
			// - 1 in turn, and rows past the end become 0x00. Example: with 4 rows, offset 3 and
			// length 3, each column gives row 3's byte and then two zeros. Every row must be at
			// least as long as row 0.
			byte[] abyDataOut = new byte[abyData[0].Length * iLength];

			Int32 iDataLength = abyData.Length;
			Int32 iDataOutIndex = 0;

			for (Int32 iColumn = 0; iColumn < abyData[0].Length; iColumn++)
			{
				for (Int32 iRow = iOffset; iRow < (iOffset + iLength); iRow++)
				{
					if (iRow < iDataLength)
					{
						abyDataOut[iDataOutIndex++] = abyData[iRow][iColumn];
					}
					else
					{
						abyDataOut[iDataOutIndex++] = 0x00;
					}
				}
			}

			return abyDataOut;
		}

		/// <summary>
		/// 表示開始位置を設定する。
		/// </summary>
		/// <param name="iPosition">表示開始位置</param>
		public virtual void SetHorizontalPosition(Int32 iPosition)
		{
			m_iHorizontalPosition = iPosition;
		}

		/// <summary>
		/// イメージの左詰を行うかどうかを設定する。
		/// </summary>
		/// <param name="bAlignment">イメージの左詰を行うかどうか</param>
		public virtual void SetAlignmentEnable(Boolean bAlignment)
		{
			m_bAlignment = bAlignment;
		}

		/// <summary>
		/// 左詰位置コマンドを作成する
		/// </summary>
		/// <param name="iPosition">左詰位置</param>
		/// <returns>左詰位置コマンド</returns>
		protected virtual byte[] GetPositionCommand(Int32 iPosition)
		{
			// A position of 0 needs no move, so an empty array is returned and nothing is written;
			// otherwise the low 16 bits follow ESC $ in little-endian order, so 300 gives 0x2C
			// 0x01.
			if (iPosition == 0)
			{
				return new byte[] { }; ;
			}
			else
			{
				return new byte[]{
                0x1b, (byte)'$', (byte)((iPosition & 0x00ff) >> 0), (byte)((iPosition & 0xff00) >> 8)
                };
			}
		}
	}
}
