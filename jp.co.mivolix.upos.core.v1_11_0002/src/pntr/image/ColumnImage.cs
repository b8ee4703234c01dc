/*
 * Turns image rows of equal length into one printer byte command: GetImageCommand walks the rows
 * in bands of stepsize rows and, for each band, writes an optional position command, a 5-byte
 * header holding the function type and width, the band's bytes from GetData arranged column by
 * column, and a 3-byte line-feed command. SetHorizontalPosition and SetAlignmentEnable store state
 * that is read once per band, so they must be called before GetImageCommand.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// キャラクタ出力制御のプリマリカラーイメージ作成用Base
	/// </summary>
	public class ColumnImage:BaseImageCommand10
	{
		/// <summary>
		/// 水平開始位置（単位： dot）
		/// </summary>
		protected int m_iHorizontalPosition;

		/// <summary>
		/// 水平開始位置有効フラグ
		/// </summary>
		protected bool m_bAlignment = false;

		/// <summary>
		/// イメージのデータを作成する。
		/// </summary>
		/// <param name="abyPrimaryColor">印刷データをセットしたバイト配列</param>
		/// <param name="abyCustomColor">印刷対象外の為使用しない</param>
		/// <param name="commandStruct">印刷するコマンド情報</param>
		/// <param name="sidewayPrintImageStruct">横に出力の時に使う、印刷情報をまとめたオブジェクト</param>
		/// <returns>nullの場合はエラー（データ数オーバーなど）</returns>
		public virtual byte[] GetImageCommand(
			byte[][] abyPrimaryColor,
			byte[][] abyCustomColor,
			ImageCommandStruct commandStruct,
			SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			// 印刷データオブジェクトがnullまたは、長さ0、サイズが0の場合は終了
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 ||
				abyPrimaryColor[0].Length == 0)
			{
				// A null return is the only failure signal; the length of row 0 is taken as the
				// column count for every row.
				return null;
			}

			if (commandStruct == null)
			{
				return null;
			}

			MemoryStream imageBuffer = new MemoryStream();
			byte[] teachAbsolutePos, lineFeed;
			
			int line = 0;
			bool sideway = false;
			int type, stepsize = 0;
			byte[] aryFunction;
			byte[] aryTail;
			byte[] functionArray;
			byte[] imageCommandByte;
			
			aryFunction = new byte[5];
			aryFunction[0] = 0x1B;
			aryFunction[1] = 0x2A;
			teachAbsolutePos = aryFunction;
			
			aryTail = new byte[3];
			aryTail[0] = 0x1B;
			aryTail[1] = 0x4A;
			lineFeed = aryTail;

			line = commandStruct.GetLineFeedDots();
			
			sideway = false;
			if (sidewayPrintImageStruct != null)
			{
				sideway = true;
			}

			type = commandStruct.GetFunctionType();

			// 表示データが65,535dotを超えた場合はnullを返す
			if (abyPrimaryColor[0].Length > 0xFFFF)
			{
				// The width must fit the two header bytes written below: 65535 columns pass, while
				// 65536 returns null.
				return null;
			}
			
			stepsize = 0;
			// stepsize is the number of rows packed into each band, and it is chosen by function
			// type; any other type returns null.
			switch (type)
			{
				case 0:
				case 1:
					stepsize = 1;
					break;
				case 32:
				case 33:
					stepsize = 3;
					break;
				case 80:
				case 81:
					stepsize = 6;
					break;
				default:
					return null;
			}
			
			lineFeed[2] = (byte)line;
			teachAbsolutePos[2] = (byte)type;
			// Width is stored low byte first, so 300 columns (0x012C) gives 0x2C and then 0x01.
			teachAbsolutePos[3] = (byte)(( abyPrimaryColor[0].Length & 0x00FF));
			teachAbsolutePos[4] = (byte)(((abyPrimaryColor[0].Length & 0xFF00) >> 8));

			for (int i=0; i<abyPrimaryColor.Length; i+=stepsize)
			{
				try
				{
					if (this.m_bAlignment)
					{
						byte[] aryPositionCommand = this.GetPositionCommand(this.m_iHorizontalPosition);
						imageBuffer.Write(aryPositionCommand, 0, aryPositionCommand.Length);
					}

					imageBuffer.Write(teachAbsolutePos, 0, teachAbsolutePos.Length);
					functionArray = GetData(abyPrimaryColor, i, stepsize);
					imageBuffer.Write(functionArray, 0, functionArray.Length);
					
					// In sideways mode the last band gets no line feed, so the loop stops here.
					if ((sideway == true) &&
						((i + stepsize) >= abyPrimaryColor.Length))
					{
						break;
					}
					imageCommandByte = lineFeed;
					imageBuffer.Write(imageCommandByte, 0, imageCommandByte.Length);
				}
				catch (Exception)
				{
					// A failure while writing or indexing drops the whole command, including a row
					// shorter than row 0 that GetData indexes past its end.
					return null;
				}
			}

			if (sideway == true)
			{
				sidewayPrintImageStruct.SetCommandType(1);
				sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * commandStruct.GetWidthScale());
				sidewayPrintImageStruct.SetDotHeight(
					line * ((abyPrimaryColor.Length + (stepsize - 1)) / stepsize));
				sidewayPrintImageStruct.SetLineFeedDots(line);
				sidewayPrintImageStruct.SetPrintingCommand(imageBuffer.ToArray());
			}
			return imageBuffer.ToArray();
		}

		/// <summary>
		/// 印刷データを入れたバイト配列を返す。
		/// </summary>
		/// <param name="abyData">印刷データ配列</param>
		/// <param name="iOffset">開始位置</param>
		/// <param name="iLength">長さ</param>
		/// <returns>順を入れ替えたバイト配列</returns>
		protected virtual byte[] GetData(byte[][] abyData, int iOffset, int iLength)
		{
			// Output is column-major: for each column it takes one byte from each row in the band
			// and pads rows past the end with 0x00. With 2 rows and iLength 3, a column yields
			// row0, row1, 0.
			byte[] aryData = new byte[abyData[0].Length * iLength];
			
			int lenData = abyData.Length;
			int count = 0;
			
			for (int i=0; i<abyData[0].Length; i++)
			{
				for (int j=iOffset; j<(iOffset+iLength); j++)
				{
					if (j < lenData)
					{
						aryData[count++] = abyData[j][i];
					}
					else
					{
						aryData[count++] = 0x00;
					}
				}
			}
			return aryData;
		}

		/// <summary>
		/// 水平開始位置
		/// </summary>
		/// <param name="iPosition">印刷開始位置[dot]</param>
		public virtual void SetHorizontalPosition(int iPosition)
		{
			this.m_iHorizontalPosition = iPosition;
		}

		/// <summary>
		/// 水平開始位置を有効にするか
		/// </summary>
		/// <param name="bAlignment">true:有効</param>
		public virtual void SetAlignmentEnable(bool bAlignment)
		{
			this.m_bAlignment = bAlignment;
		}

		/// <summary>
		/// 水平開始位置を設定するコマンド文字列を返す。
		/// </summary>
		/// <param name="iPosition">印刷開始位置[dot]</param>
		/// <returns>nullではいけない</returns>
		protected virtual byte[] GetPositionCommand(int iPosition)
		{
			// An empty array makes the caller write nothing; otherwise the position follows two
			// fixed bytes, low byte first.
			if (iPosition == 0)
			{
				return new byte[] { };
			}

			byte[] positionCommand;
			var aryFunction = new byte[]
			                  {
			                      0x1B, 0x24, (byte) (iPosition & 0x00FF),
			                      (byte) ((iPosition & 0xFF00) >> 8)
			                  };
			positionCommand = aryFunction;
			return positionCommand;
		}
	}
}
