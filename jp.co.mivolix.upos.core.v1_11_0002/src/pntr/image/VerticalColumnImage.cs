/*
 * Turns column bit data into image commands, one per band of up to iMaxCommandHeight rows of
 * abyPrimaryColor. When alignment is on, each band is preceded by a position command. The header
 * carries the function type, column length and band height, and GetData supplies each band's
 * bytes. With a SidewayPrintImageStruct, feed commands go between bands and the struct receives
 * the command type, dot sizes, feed and finished bytes. Invalid input or any write exception
 * returns null.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// MSを実装したプリンタの縦ベクタ型のカラムフォーマットを組み立てるクラス
	/// </summary>
	public class VerticalColumnImage : ColumnImage, BaseImageCommand10
	{
		/// <summary>
		/// Standard印字の印刷コマンド群を取得する。
		/// </summary>
		/// <param name="abyPrimaryColor">プライマリの1列のビットデータ</param>
		/// <param name="abyCustomColor">カスタムカラーの1列のビットデータ</param>
		/// <param name="commandStruct">印字コマンドの情報を格納したクラス</param>
		/// <param name="sidewayPrintImageStruct">横印字の情報を格納したクラス</param>
		/// <returns>印刷コマンド群</returns>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 ||
				abyPrimaryColor[0].Length == 0)
			{
				return null;
			}

			if (commandStruct == null)
			{
				return null;
			}

			System.IO.MemoryStream os = new System.IO.MemoryStream();

			byte[] abyCommand = { 0x1d, 0x51, 0x30, 0x00, 0x00, 0x00, 0x00, 0x00 };

			byte[] abyFeedStandardCommand = {0x1b, 0x4a, 0x00};

			int iFunctionType = commandStruct.GetFunctionType();

			int iMaxCommandHeight = commandStruct.GetMaxCommandHeight();

			int iBitDataSize = abyPrimaryColor.Length;

			int iFeedPerValue = 0;
			// Function types 0 and 48 use one feed unit per dot, 3 and 51 use two; any other type
			// returns null.
			switch (iFunctionType)
			{
				case 0:
				case 48:
					iFeedPerValue = 1;
					break;
				case 3:
				case 51:
					iFeedPerValue = 2;
					break;
				default:
					// never.
					return null;
			}
			// The column length must fit in the two header bytes filled below.
			if (abyPrimaryColor[0].Length > 65535)
			{
				return null;
			}

			bool bSidewayPrint = false;

			if (sidewayPrintImageStruct != null)
			{
				bSidewayPrint = true;
			}

			int iFeedHeight = 0;
			int iLastFeedHeight = 0;
			bool bNoFeed = false;

			if (bSidewayPrint)
			{
				// Example: band height 3, factor 1 and 7 rows give a full-band feed of 24 and,
				// from remainder 1, a last feed of 8. Exactly 3 rows give remainder 0, so the last
				// feed is also 24.
				iFeedHeight = iMaxCommandHeight * 8 * iFeedPerValue;

				int iOddValue = iBitDataSize % iMaxCommandHeight;
				if (iOddValue != 0)
				{
					iLastFeedHeight = iOddValue * 8 * iFeedPerValue;
				}
				else
				{
					iLastFeedHeight = iFeedHeight;
				}

				// bNoFeed marks data that fits in a single band; it makes the last-band feed the
				// reported line feed.
				if (iBitDataSize / iMaxCommandHeight == 0)
				{
					bNoFeed = true;
				}
				else if ((iBitDataSize / iMaxCommandHeight == 1) && (iOddValue == 0))
				{
					bNoFeed = true;
				}

				// The feed is stored in a single byte, so only its low 8 bits are kept.
				abyFeedStandardCommand[2] = (byte)iFeedHeight;
			}

			abyCommand[3] = (byte)iFunctionType;
			abyCommand[4] = (byte)(abyPrimaryColor[0].Length & 0xff);
			abyCommand[5] = (byte)((abyPrimaryColor[0].Length & 0xff00)>>8);
			abyCommand[6] = (byte)(iMaxCommandHeight & 0xff);
			abyCommand[7] = (byte)((iMaxCommandHeight & 0xff00) >> 8);

			try
			{
				int iLength = 0;
				int iDivisionCounter = (iBitDataSize + (iMaxCommandHeight - 1)) / iMaxCommandHeight;
				int iCounter = 0;
				for (int i = 0; i < iBitDataSize; i += iMaxCommandHeight)
				{
					iLength += iMaxCommandHeight;
					iCounter++;

					// The final partial band uses the remainder as its header height; 7 rows with
					// bands of 3 give bands of 3, 3 and 1.
					if (iLength > iBitDataSize)
					{
						iMaxCommandHeight = iBitDataSize % iMaxCommandHeight;

						abyCommand[6] = (byte)(iMaxCommandHeight & 0xff);
						abyCommand[7] = (byte)((iMaxCommandHeight & 0xff00) >> 8);
					}

					if (m_bAlignment)
					{
						os.Write(GetPositionCommand(m_iHorizontalPosition), 0,
							GetPositionCommand(m_iHorizontalPosition).Length);
					}
					
					byte[] abyTemp = abyCommand;
					os.Write(abyTemp, 0, abyTemp.Length);

					byte[] abyTemp1 = GetData(abyPrimaryColor, i, iMaxCommandHeight);
					os.Write(abyTemp1, 0, abyTemp1.Length);
					if (bSidewayPrint)
					{
						// Every band except the last is followed by a feed: the second-to-last
						// gets the last-band feed and earlier bands get the full feed.
						if (iCounter == iDivisionCounter - 1)
						{
							abyFeedStandardCommand[2] = (byte)iLastFeedHeight;
							byte[] abyTemp2 = abyFeedStandardCommand;
							os.Write(abyTemp2, 0, abyTemp2.Length);

						}
						else if (iCounter < iDivisionCounter)
						{
							byte[] abyTemp2 = abyFeedStandardCommand;
							os.Write(abyTemp2, 0, abyTemp2.Length);
						}
					}
				}
			}
			catch (Exception)
			{
				return null;
			}			

			if (bSidewayPrint)
			{
				sidewayPrintImageStruct.SetCommandType(33);
				sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * iFeedPerValue);
				sidewayPrintImageStruct.SetDotHeight(abyPrimaryColor.Length * 8 * iFeedPerValue);
				if (bNoFeed)
				{
					sidewayPrintImageStruct.SetLineFeedDots(iLastFeedHeight);
				}
				else
				{
					sidewayPrintImageStruct.SetLineFeedDots(iFeedHeight);
				}
				sidewayPrintImageStruct.SetPrintingCommand( os.ToArray() );
			}

			return os.ToArray();
		}
	}
}
