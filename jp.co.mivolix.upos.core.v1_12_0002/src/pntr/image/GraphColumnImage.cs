/*
 * Builds a printer command stream from a two-dimensional color plane by walking the outer array in
 * bands of 8 entries, or 16 when the function type's sign bit is set. Each band writes a header,
 * the band data from GetData, the same pair for an optional custom plane, then a column-print
 * command. When a sideway struct is passed, feed commands are written between bands and the struct
 * receives dot sizes, feed dots and the finished command.
 */
using System;
using System.IO;

using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.check.image;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	public class GraphColumnImage : ColumnImage,BaseImageCommand10
	{
		/// <summary>
		/// Returns null if the primary plane is empty, the custom plane's size differs,
		/// commandStruct is null, a scale is outside 1..16, an inner row exceeds 65535 entries, or
		/// any write throws.
		/// </summary>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			byte[]	returnData;
			int		width;
			int		heigth;

			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}

			if (abyCustomColor != null)
			{
				if (abyCustomColor.Length != abyPrimaryColor.Length || 
					abyCustomColor[0].Length != abyPrimaryColor[0].Length)
				{
					return null;
				}
			}

			if (commandStruct == null)
			{
				return null;
			}

			MemoryStream memStream = new MemoryStream();

			byte[] graphData = 
			{
				//	0     1     2     3     4     5     6     7     8	  9     10    11    12    13    14    15    16
				0x1D, 0x38, 0x4C, 0x00, 0x00, 0x00, 0x00, 0x30, 0x71, 0x30, 0x00, 0x00, 0x31, 0x00, 0x00, 0x00, 0x00
			};
			byte[] columnPrinting = 
			{
				//	0     1     2     3     4     5     6
				0x1D, 0x28, 0x4C, 0x02, 0x00, 0x30, 0x32
			};
			byte[] columnErase = 
			{
				//	0     1     2     3     4     5     6     7     8
				0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x31, 0x33, 0x33
			};
			byte[] animalData;
			bool moreThan8dot = false;
			bool sidewayPrint;
			int ScaleDivide;
			int Heigth;
			int PageDot;
			int PageHeigth;
			int FooterFlag;
			int PageWidth;
			int FooterDot;
			byte[] feedUnit = 
			{
				0x1B,(byte)'J', 0x00
			};

			// The sign bit selects bands of 16 outer entries and 128-dot pages instead of 8 and
			// 64.
			if ((commandStruct.GetFunctionType() & int.MinValue) == int.MinValue)
			{
				moreThan8dot = true;
			}

			PageDot = 64;
			ScaleDivide = 8;
			if (moreThan8dot)
			{
				PageDot = 128;
				ScaleDivide = 16;
			}

			heigth = commandStruct.GetImageHeight();

			width = abyPrimaryColor.Length;

			graphData[10] = (byte)commandStruct.GetWidthScale();
			graphData[11] = (byte)commandStruct.GetHeightScale();
		
			if (graphData[10] < 1 || graphData[10] > 16)
			{
				return null;
			}
			if (graphData[11] < 1 || graphData[11] > 16)
			{
				return null;
			}
			if (abyPrimaryColor[0].Length > 65535)
			{
				return null;
			}
			
			sidewayPrint = false;
			
			if (sidewayPrintImageStruct != null)
			{
				sidewayPrint = true;
			}
		
			FooterDot = 0;
			PageHeigth = 0;
			FooterFlag = 0;
			if (sidewayPrint)
			{
				// Example with height 150, 64-dot pages and height scale 2: FooterDot is 128, the
				// remainder 22 gives PageHeigth 44, and FooterFlag stays 0 because the height
				// spans more than one page.
				FooterDot = PageDot * graphData[11];
				Heigth = heigth % PageDot;
				if (Heigth != 0)
				{
					PageHeigth = Heigth * graphData[11];
				}
				else 
				{
					PageHeigth = PageDot * graphData[11];
				}
				if (heigth / PageDot == 0)
				{
					FooterFlag = 1;
				}
				else if (heigth / PageDot == 1 && Heigth == 0)
				{
					FooterFlag = 1;
				}
			
				if (moreThan8dot)
				{
					FooterDot /= 2;
					PageHeigth /= 2;
				}
			
				// Feeds larger than 255 dots are written as several feed commands.
				feedUnit[2] = (byte)FooterDot;
			}

			// PageWidth goes into bytes 3 to 6, low byte first: 100 inner entries × 8 + 10 = 810
			// gives 0x2A, 0x03, 0, 0.
			PageWidth = abyPrimaryColor[0].Length * ScaleDivide + 10;
			graphData[3]  = (byte)(PageWidth & 0xFF);
			graphData[4]  = (byte)((PageWidth & 0xFF00 ) >> 8);
			graphData[5]  = (byte)((PageWidth & 0xFF0000) >> 16);
			graphData[6]  = (byte)((PageWidth & 0xFF000000) >> 24);
			graphData[13] = (byte)((abyPrimaryColor[0].Length) & 0xFF);
			graphData[14] = (byte)(((abyPrimaryColor[0].Length) & 0xFF00) >> 8);
			graphData[15] = (byte)((PageDot) & 0xFF);
			graphData[16] = (byte)(((PageDot) & 0xFF00) >> 8);

			try
			{
				if (moreThan8dot) 
				{					
					animalData = columnErase;
					memStream.Write(animalData, 0, animalData.Length);
				}
				
				int cnt = 0;
				// LastPageDot is the band count, so a width of 20 in 8-entry bands gives 3 passes.
				int LastPageDot = (width + ScaleDivide - 1) / ScaleDivide;
				int LastPageTime = 0;
				int LastPageWidth = ScaleDivide;
				
				for (int index = 0; index < width; index += ScaleDivide)
				{
					cnt += ScaleDivide;
					LastPageTime++;
		
					// On the final band with a height that is not a multiple of PageDot, the
					// header is rewritten for a partial band: with width 20 the band holds 4
					// entries and the page dots become the height remainder.
					if (cnt >= width)
					{
						if (heigth % PageDot != 0)
						{
							PageDot = heigth % PageDot;
							LastPageWidth = width % ScaleDivide;
							if (LastPageWidth == 0)
							{
								LastPageWidth = ScaleDivide;
							}
							PageWidth = abyPrimaryColor[0].Length * LastPageWidth + 10;
							graphData[3]  = (byte)(PageWidth & 0xFF);
							graphData[4]  = (byte)((PageWidth & 0xFF00 ) >> 8);
							graphData[5]  = (byte)((PageWidth & 0xFF0000) >> 16);
							graphData[6]  = (byte)((PageWidth & 0xFF000000) >> 24);
							graphData[15] = (byte)((PageDot) & 0xFF);
							graphData[16] = (byte)(((PageDot) & 0xFF00) >> 8);
						}
					}
					
					// Byte 12 marks the primary plane; it is set again on every band because the
					// custom branch leaves it at '2'.
					graphData[12] = (byte)('1');
					// Designate horizontal absolute print position.
					if (m_bAlignment)
					{
						animalData = GetPositionCommand(base.m_iHorizontalPosition);
						memStream.Write(animalData, 0, animalData.Length);
					}

					animalData = graphData;
					memStream.Write(animalData, 0, animalData.Length);
						
					animalData = GetData(abyPrimaryColor, index, LastPageWidth);
					memStream.Write(animalData, 0, animalData.Length);

					if (abyCustomColor != null)
					{
						graphData[12] = (byte)('2');

						// Designate horizontal absolute print position.
						if (m_bAlignment)
						{
							animalData = GetPositionCommand(base.m_iHorizontalPosition);
							memStream.Write(animalData, 0, animalData.Length);
						}

						animalData = graphData;
						memStream.Write(animalData, 0, animalData.Length);
						
						animalData = GetData(abyCustomColor, index, LastPageWidth);
						memStream.Write(animalData, 0, animalData.Length);
					}
					
					animalData = columnPrinting;
					memStream.Write(animalData, 0, animalData.Length);

					if (sidewayPrint)
					{
						// With 3 bands, the first is followed by a FooterDot feed, the second by
						// the PageHeigth feed and the last by none.
						if (LastPageTime == (LastPageDot - 1))
						{
							WriteFeed(memStream, feedUnit, PageHeigth);
						}
						else if (LastPageTime < LastPageDot)
						{
							WriteFeed(memStream, feedUnit, FooterDot);
						}
					}
				}

				if (moreThan8dot)
				{
					columnErase[7] = (byte)('2');
					columnErase[8] = (byte)('2');
					animalData = columnErase;
					memStream.Write(animalData, 0, animalData.Length);
				}
			}
			catch (Exception)
			{
				// A failure part way through discards the partial stream.
				return null;
			}

			if (sidewayPrint)
			{
				sidewayPrintImageStruct.SetCommandType(33);
				// Uses the struct's image size times the scales, not the array dimensions, halved
				// in 16-entry mode.
				sidewayPrintImageStruct.SetDotWidth(commandStruct.GetImageWidth() * commandStruct.GetWidthScale());
				sidewayPrintImageStruct.SetDotHeight(commandStruct.GetImageHeight() * commandStruct.GetHeightScale());
				
				if (moreThan8dot)
				{
					sidewayPrintImageStruct.SetDotWidth(sidewayPrintImageStruct.GetDotWidth() / 2);
					sidewayPrintImageStruct.SetDotHeight(sidewayPrintImageStruct.GetDotHeight() / 2);
				}
				
				if (FooterFlag == 1)
				{
					sidewayPrintImageStruct.SetLineFeedDots(PageHeigth);
				}
				else 
				{
					sidewayPrintImageStruct.SetLineFeedDots(FooterDot);
				}
				sidewayPrintImageStruct.SetPrintingCommand(memStream.ToArray());
			}
			returnData = memStream.ToArray();
			return returnData;
		}

		/// <summary>
		/// Writes 300 dots as feeds of 255 and 45; the do-while writes one command even for 0, and
		/// it overwrites byte 2 of the caller's feedUnit.
		/// </summary>
		private static void WriteFeed(MemoryStream memStream, byte[] feedUnit, int dots)
		{
			do
			{
				int step = Math.Min(dots, 255);
				feedUnit[2] = (byte)step;
				memStream.Write(feedUnit, 0, feedUnit.Length);
				dots -= step;
			} while (dots > 0);
		}
	}
}
