/*
 * Builds the column-image print command stream for a bitmap. The rows are split into chunks of at
 * most cMaxCommandHeight, and each chunk is written as an 8-byte header carrying the function
 * type, the row length and the chunk height, followed by that chunk's data. For sideway printing,
 * a 3-byte feed command whose last byte holds a dot count is placed between chunks, and the sizes
 * are recorded in the SidewayPrintImageStruct. Empty or unsupported input gives null instead of an
 * exception.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	
	public class VerticalColumnImage:ColumnImage, BaseImageCommand10
	{
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			
			if ((abyPrimaryColor == null) || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}
			
			if (commandStruct == null)
			{
				return null;
			}
			
			MemoryStream msPrintCommandOutput = new MemoryStream();
			byte[] SET_COMMAND = new byte[]{0x1d, 0x51, 0x30, 0, 0, 0, 0, 0};
			
			byte[] CUT_COMMAND = new byte[]{0x1b, (byte) ('J'), 0x00};
			
			int functionType = commandStruct.GetFunctionType();
			int cMaxCommandHeight = commandStruct.GetMaxCommandHeight();
			int height = abyPrimaryColor.Length;
			int bitNum = 0;
			// Function type 0 or 0x30 uses 1 as the multiplier and 3 or 0x33 uses 2; any other
			// type returns null.
			if (functionType == 0 || functionType == 0x30)
			{
				// NORMAL
				bitNum = 1;
			}
			else if (functionType == 3 || functionType == 0x33)
			{
				// High resolution
				bitNum = 2;
			}
			else
			{
				return null;
			}
			
			
			// The row length must fit the header's two-byte field.
			if (abyPrimaryColor[0].Length > 65535)
			{
				return null; // UShort以上の場合は処理を終了
			}
			
			
			bool blnSideWayPrintImageTrue = false;
			if (sidewayPrintImageStruct != null)
			{
				blnSideWayPrintImageTrue = true;
			}
			
			
			int iBitImageHeight = 0;
			int iBitImageLastHeight = 0;
			bool isFirstImage = false;
			if (blnSideWayPrintImageTrue)
			{
				// calculate dot height of all images.
				iBitImageHeight = cMaxCommandHeight * 8 * bitNum;
				int mod = height % cMaxCommandHeight;

				// calculate dot height of last image.
				if (mod != 0)
				{
					iBitImageLastHeight = mod * 8 * bitNum;
				}
				else
				{
					iBitImageLastHeight = iBitImageHeight;
				}
				
				// A single chunk, meaning fewer rows than the chunk height or exactly one full
				// chunk, is marked so that its line feed uses the last chunk's height.
				if ((height / cMaxCommandHeight) == 0)
				{
					isFirstImage=true;
				}
				else if((height / cMaxCommandHeight) == 1 && mod == 0)
				{
					isFirstImage=true;
				}

				// The byte cast keeps only the low eight bits of the dot count.
				CUT_COMMAND[2] = (byte) (iBitImageHeight);
			}
			
			
			SET_COMMAND[3] = (byte) (functionType);
			SET_COMMAND[4] = (byte) ((abyPrimaryColor[0].Length & 0xff));
			SET_COMMAND[5] = (byte) (((abyPrimaryColor[0].Length & 0xffff) >> 8));
			SET_COMMAND[6] = (byte) ((cMaxCommandHeight & 0xff));
			SET_COMMAND[7] = (byte) (((cMaxCommandHeight & 0xffff) >> 8));

			try
			{
				int dotY = 0;
				
				// This is the number of chunks rounded up. Example: 10 rows in chunks of 3 give 4.
				int maxY = (height + (cMaxCommandHeight - 1)) / cMaxCommandHeight;
				int Y = 0;
				for (int yPosn = 0; yPosn < height;)
				{
					// コマンドで使用される高さが割り切れないときは、'残り'を計算しなおす。
					dotY += cMaxCommandHeight;
					Y++;
					
					// Once the chunks run past the end, the last chunk's height becomes the
					// remainder, and the header is rewritten for it. Example: 10 % 3 gives 1.
					if (dotY > height)
					{
						cMaxCommandHeight = height % cMaxCommandHeight;
						SET_COMMAND[6] = (byte) (cMaxCommandHeight & 0xff);
						SET_COMMAND[7] = (byte) (((cMaxCommandHeight & 0xffff) >> 8));
					}
					
					if (m_bAlignment)
					{
						msPrintCommandOutput.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
					}
					
					msPrintCommandOutput.Write(SET_COMMAND, 0, SET_COMMAND.Length);
					byte[] tempWork = GetData(abyPrimaryColor, yPosn, cMaxCommandHeight);
					msPrintCommandOutput.Write(tempWork, 0, tempWork.Length);

					if (blnSideWayPrintImageTrue)
					{
						// With 4 chunks, chunks 1 and 2 are followed by a full feed, chunk 3 by
						// the feed with the last chunk's height, and chunk 4 by none.
						if (Y == maxY - 1)
						{
							CUT_COMMAND[2] = (byte) (iBitImageLastHeight);
							msPrintCommandOutput.Write(CUT_COMMAND, 0, CUT_COMMAND.Length);
						}
						else if (Y < maxY)
						{
							msPrintCommandOutput.Write(CUT_COMMAND, 0, CUT_COMMAND.Length);
						}
					}
					
					yPosn += cMaxCommandHeight;

				}
			}
			catch (Exception)
			{
				return null;
			}
			
			if (blnSideWayPrintImageTrue)
			{
				sidewayPrintImageStruct.SetCommandType(33); // 0x21 固定
				sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * bitNum);
				// The recorded sizes are in dots: bytes per row times the multiplier for width,
				// and rows times 8 times the multiplier for height.
				sidewayPrintImageStruct.SetDotHeight(abyPrimaryColor.Length * 8 * bitNum);
				if (isFirstImage)
				{
					sidewayPrintImageStruct.SetLineFeedDots(iBitImageLastHeight);
				}
				else
				{
					sidewayPrintImageStruct.SetLineFeedDots(iBitImageHeight);
				}
				sidewayPrintImageStruct.SetPrintingCommand(msPrintCommandOutput.ToArray());
			}
			
			return msPrintCommandOutput.ToArray();
		}
    public VerticalColumnImage()
    {
    }
}
}
