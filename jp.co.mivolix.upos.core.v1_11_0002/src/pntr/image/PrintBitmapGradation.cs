/*
 * Adds a gradation type to PrintBitmap; only type 1 changes behavior, and only through the
 * file-name GetImageCommand. On that path it checks a .bmp header and validates and resizes the
 * image as the base class does. It then color-reduces with a fixed 16 instead of the configured
 * reduce mode, rebuilds the pixels as a 24-bit BMP in memory, encodes it through
 * PrintBitmapGradationInfo.EncodeBitmap, and wraps the result in the inherited alignment commands.
 * Bitmap-object input goes straight to the base GetImageCommandExtended, so it never takes this
 * path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using jp.co.mivolix.uposcommon;


namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// Create image command.
	/// </summary>
	internal class PrintBitmapGradation : PrintBitmap, BaseBitmapGradation
	{
		/// <summary>
		/// Read only by GetImageCommand; 1 selects the gradation encoding and any other value uses
		/// the base behavior.
		/// </summary>
		protected int		m_iGradationType;

		public void SetGradationType(int iGradationType)
		{
			m_iGradationType = iGradationType;
		}

		public int GetGradationType()
		{
			return m_iGradationType;
		}

		public override byte[] GetImageCommand(string strFileName, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			if (m_iGradationType != 1)
			{
				return base.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
			}

			// The scales are forced to 1 on the caller's own struct, not on a copy, so the width
			// division and dot scaling below have no effect and the change stays visible to the
			// caller.
			imageCommandStruct.SetWidthScale(1);
			imageCommandStruct.SetHeightScale(1);

			//-------------------------------------------------------------
			// Error processing
			//-------------------------------------------------------------
			if (imageDataStruct == null)
			{
				throw new IllegalParameterException(1004, "imageDataStruct");
			}
			if (imageCommandStruct == null)
			{
				throw new IllegalParameterException(1004, "imageCommandStruct");
			}

			ImageCommandStruct ImageCmdStructWork = (ImageCommandStruct)imageCommandStruct.Clone();
			if (strFileName == null || strFileName.Length == 0)
			{
				throw new IllegalParameterException(1004, "strFileName");
			}

			// For a .bmp name, the first 30 bytes are read, over WebClient for http, ftp and file
			// prefixes and from the local file otherwise. Names with other extensions skip this
			// check.
			byte[] wkChk = null; 
			try
			{
				if (strFileName.ToLower().EndsWith(".bmp"))
				{
					wkChk = new byte[30]; 
					if (strFileName.StartsWith("http:") || strFileName.StartsWith("ftp:") || strFileName.StartsWith("file:"))
					{
						WebClient webclient = new WebClient();
						Stream st = webclient.OpenRead(strFileName);
						st.Read(wkChk, 0, wkChk.Length);
						st.Close();
						st = null;
						webclient.Dispose();
						webclient = null;
					}
					else
					{
						FileStream fsname = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
						fsname.Read(wkChk, 0, wkChk.Length);
						fsname.Close();
						fsname = null;
					}

					// A file with the BMP signature must have 24 in its bit-count byte at offset
					// 28; a file without the signature passes on to CheckFile.
					if (0x42 == wkChk[0] &&
						0x4d == wkChk[1] &&
						0x18 != wkChk[28])
					{
						throw new PrinterImageException(114, 207, "The file type is different.");
					}
				}
			}
			catch (FileNotFoundException)
			{
				throw new IllegalParameterException(109, "The file was not found.");
			}
			catch (PrinterImageException e)
			{
				throw e;
			}
			catch (WebException )
			{
				throw new PrinterImageException(109, "Could not access to the URL");
			}

			if (m_CheckImageFile == null || m_ImageCommandFactory == null)
			{
				throw new PrinterImageException(-1, "Was not initialized.");
			}
		
			int iWidthTemp;
			iWidthTemp = iWidth;
			if (iWidthTemp != -11 && iWidthTemp <= 0)
			{
				throw new PrinterImageException(106, 1004,
									"\"width\" parameter is illegal.");
			}
			else if (iWidthTemp > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(106, 1004,
									"\"width\" parameter is illegal.");
			}
			
			if (iAlignment < 0 &&
					(iAlignment != CommonPrinterService.Align.PTR_TP_LEFT &&
					iAlignment != CommonPrinterService.Align.PTR_TP_CENTER &&
					iAlignment != CommonPrinterService.Align.PTR_TP_RIGHT))
			{
				throw new PrinterImageException(106, 1004,
									"\"alignment\" parameter is illegal.");
			}
			
			// Clear work area.
			m_CheckImageFile.Clear();
		
			// Check extention and read file.
			m_CheckImageFile.CheckFile(strFileName);

			if (iWidthTemp == -11)
			{
				iWidthTemp = m_CheckImageFile.GetWidth();
				if (iWidthTemp > imageDataStruct.GetMaxPaperWidth() ||
					(iWidthTemp + iAlignment) > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(114, 206,
									"This image is too big.");
				}
			}
		
			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());
		
			if (iWidthTemp > ImageCmdStructWork.GetWidthScale())
			{
				iWidthTemp /= ImageCmdStructWork.GetWidthScale();
			}
		
			if ((ImageCmdStructWork.GetCommandType() & 33) == 33 &&
				(ImageCmdStructWork.GetFunctionType() & int.MinValue) != 0)
			{
				iWidthTemp = iWidthTemp * 2;
			}
		
			float fDpiRatio = imageDataStruct.GetDPIRatio();
			// The turned modes are rejected here, where the base class would divide the width.
			if (fDpiRatio != 1f &&
				iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_COUNTERCLOCKWISE ||
				iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_CLOCKWISE)
			{
				throw new PrinterImageException(106, 1003,
										"There is no function.");
			}
		
			fDpiRatio = fDpiRatio * ImageCmdStructWork.GetWidthScale() / ImageCmdStructWork.GetHeightScale();
		
			// Resizing the image.
			m_CheckImageFile.ConvImageToPixels(iWidthTemp, fDpiRatio);
		
			m_iPixelWidth = m_CheckImageFile.GetWidth();
			m_iPixelHeight = m_CheckImageFile.GetHeight();
			m_iDotWidth = m_iPixelWidth * ImageCmdStructWork.GetWidthScale();
			m_iDotHeight = m_iPixelHeight * ImageCmdStructWork.GetHeightScale();
		
			if ((ImageCmdStructWork.GetCommandType() & 33) == 33 &&
				(ImageCmdStructWork.GetFunctionType() & int.MinValue) != 0)
			{
				m_iDotWidth = m_iDotWidth / 2;
				m_iDotHeight = m_iDotHeight / 2;
			}

			if (m_iDotWidth > imageDataStruct.GetMaxPaperWidth() ||
				!(imageDataStruct.GetMaxPaperHeight() == -1) &&
				m_iDotHeight > imageDataStruct.GetMaxPaperHeight())
			{
				if (iWidth == -11)
				{
					throw new PrinterImageException(114, 206,
									"This image is too big.");
				}
				else
				{
					throw new PrinterImageException(106, 1004,
									"\"width\" parameter is illegal.");
				}
			}
		
			// Reduction of the color
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), 16);

			// Pixels two-dimensional array is acquired in the receipt it by three dimensions.
			byte[][] abyPrimaryColor = m_CheckImageFile.GetPrimaryColorData();
		
			ImageCmdStructWork.SetImageWidth(m_iPixelWidth);
			ImageCmdStructWork.SetImageHeight(m_iPixelHeight);

			// Convert image data to bitmap data.

			byte[] bmBitmapData = null;

			const int HD_SIZE     = 14;
			const int INFO_HD_SIZE= 40;
			const int PIXEL_BYTES = 3;

			const byte ASCII_B      = 0x42;			// 'B'
			const byte ASCII_M      = 0x4D;			// 'M'
			const byte NORMAL_ORDER = 1;			// Normal Order

			// Pads each 3-byte-per-pixel row to a multiple of 4. For example, width 10 gives 30 %
			// 4 = 2, so 2 pad bytes and 32 bytes per row.
			int iLinePadBytes  = PIXEL_BYTES * m_iPixelWidth % 4;
			iLinePadBytes  = 4 - iLinePadBytes;
			// File size is the 14-byte file header plus the 40-byte info header plus the padded
			// rows; with 32-byte rows and height 5 this is 214.
			int iImagefileSize = HD_SIZE + INFO_HD_SIZE + (PIXEL_BYTES * m_iPixelWidth + iLinePadBytes) * m_iPixelHeight;
			bmBitmapData = new byte[iImagefileSize];

			// Bitmap File Header
			bmBitmapData[0]  = ASCII_B;								// BitmapHeader.file.bfType.higher
			bmBitmapData[1]  = ASCII_M;								// BitmapHeader.file.bfType.lower
			bmBitmapData[2]  = (byte)( iImagefileSize & 0x000000ff);// BitmapHeader.file.bfSize.lower
			bmBitmapData[3]  = (byte)((iImagefileSize & 0x0000ff00) >> 8);
			bmBitmapData[4]  = (byte)((iImagefileSize & 0x00ff0000) >> 16);
			bmBitmapData[5]  = (byte)((iImagefileSize & 0xff000000) >> 24);  // BitmapHeader.file.bfSize.higher
			bmBitmapData[10] = HD_SIZE + INFO_HD_SIZE;		// bOffBits(File header size)

			// Bitmap Information Header
			bmBitmapData[14] = INFO_HD_SIZE;				// BitmapHeader.info.biSize.lower
			bmBitmapData[18] = (byte)( m_iPixelWidth          & 0x000000ff);// BitmapHeader.info.width.lower
			bmBitmapData[19] = (byte)((m_iPixelWidth          & 0x0000ff00) >> 8);
			bmBitmapData[20] = (byte)((m_iPixelWidth          & 0x00ff0000) >> 16);
			bmBitmapData[21] = (byte)((m_iPixelWidth          & 0xff000000) >> 24); // BitmapHeader.info.width.higher
			bmBitmapData[22] = (byte)( m_iPixelHeight         & 0x000000ff);// BitmapHeader.info.height.lower
			bmBitmapData[23] = (byte)((m_iPixelHeight         & 0x0000ff00) >> 8);
			bmBitmapData[24] = (byte)((m_iPixelHeight         & 0x00ff0000) >> 16);
			bmBitmapData[25] = (byte)((m_iPixelHeight         & 0xff000000) >> 24); // BitmapHeader.info.height.higher
			bmBitmapData[26] =       NORMAL_ORDER;					// BitmapHeader.info.planes.lower
			bmBitmapData[28] = PIXEL_BYTES * 8;				// BitmapHeader.info.bitCount.lower

			// Image data
			int iBitImageOffset = HD_SIZE + INFO_HD_SIZE;
			// BMP rows are stored bottom-up, so normal mode writes the last row first and copies
			// each row unchanged.
			if (CommonPrinterService.PrintDataAttribute.PTR_PM_NORMAL == iRotateMode)
			{
				for (int row = (abyPrimaryColor.Length-1) ; row >= 0 ; row--)
				{
					for (int col = 0 ; col < abyPrimaryColor[row].Length ; col++)
					{
						bmBitmapData[iBitImageOffset++] = abyPrimaryColor[row][col];
					}
				}
			}
			else
			{
				// Other modes write rows top-down and walk the pixel triples from right to left,
				// which flips the image both ways. For an 11-byte row, the triples at 6, 3 and 0
				// are written, followed by 2 zero bytes.
				for (int row = 0 ; row < abyPrimaryColor.Length ; row++)
				{
					int widthSet        = abyPrimaryColor[row].Length / PIXEL_BYTES;
					int lastPixelBytes  = abyPrimaryColor[row].Length - (widthSet * PIXEL_BYTES);
					for (int col = abyPrimaryColor[row].Length - (PIXEL_BYTES + lastPixelBytes) ; col >= 0 ; col -= PIXEL_BYTES)
					{
						bmBitmapData[iBitImageOffset++] = abyPrimaryColor[row][col];						// Blue
						bmBitmapData[iBitImageOffset++] = abyPrimaryColor[row][col+1];						// Green
						bmBitmapData[iBitImageOffset++] = abyPrimaryColor[row][col+2];						// Red
					}
					for (int yy = 0 ; yy < lastPixelBytes ; yy++)
					{	// Transmit surplus with 0.
						bmBitmapData[iBitImageOffset++] = 0;
					}
				}
			}

			// Parameter List to specify Decoding Configuration
			int[] decConfig = new int[4];
			decConfig[0] = 0x70;		// GRAD parameter start
			decConfig[1] = 0x01;		// DIB Compression Type
			decConfig[2] = 0x01;		// reserve area
			decConfig[3] = 0x00;		// reserve area

			int AlignType = 0;

			// The built BMP, the fixed value 16, decConfig and alignment type 0 are passed through
			// unchanged; the returned bytes are sent as the image command.
			byte[] gradObject = Service.jp.co.mivolix.upos.core.v1_11_0002.pntr.image.PrintBitmapGradationInfo.EncodeBitmap(bmBitmapData, 16, decConfig, AlignType);

			MemoryStream ms = new MemoryStream();

			// The alignment commands use the caller's iAlignment unchanged, with no mirroring or
			// page-mode offset as in CreateCommand.
			try
			{
				byte[] byetAlignCmd = SetAlignmentCommand(iAlignment);
				ms.Write(byetAlignCmd, 0, byetAlignCmd.Length);
				ms.Write(gradObject, 0, gradObject.Length);
				byte[] byteResetAlignCmd = ResetAlignmentCommand(iAlignment);
				ms.Write(byteResetAlignCmd, 0, byteResetAlignCmd.Length);
			}
			catch
			{
				ms.Flush();
			}

			return ms.ToArray();
		}
	}
}
