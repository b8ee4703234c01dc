using System;
using System.IO;
using System.Net;
using opos.process;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// <para>This class generates the image print command that supports multiple gradation printing.</para>
	/// <para lang="ja">多階調印刷に対応した印刷用画像コマンドを生成するクラスです。</para>
	/// </summary>
	public class PrintBitmapGradation : PrintBitmap, BaseBitmapGradation
	{
		/// <summary>
		/// <para> A flag that identifies the tone of printing the image. 	 </para>
		/// <para lang="ja"> 画像を印刷する記録の階調を表すフラグです。 	 </para>
		/// <para> Gradation = Black 		 </para>
		/// <para> Monotone = Gradation Black 		 </para>
		/// <para> Multi-gradation = Multi-gradation Black (4 gradations) 		 </para>
		/// </summary>
		protected int m_iGradationType;

		/// <summary>
		/// Sets the tone of printing the image.
		/// </summary>
		/// <remarks>
		/// <para>Sets the tone of printing the image.</para>
		/// <para>Gradation = Black</para>
		/// <para>Monotone = Gradation Black</para>
		/// <para>Multi tone = Multi gradation Black (4 tones)</para>
		/// </remarks>
		/// <param name="iGradationType">
		/// <para> The tone of printing the image. </para>
		/// <para lang="ja"> 画像を印刷する記録の階調。 </para>
		/// </param>
		public void SetGradationType(int iGradationType)
		{
			m_iGradationType = iGradationType;
		}

		/// <summary>
		/// Gets the tone of printing the image.
		/// </summary>
		/// <remarks>
		/// <para>Gets the tone of printing the image.</para>
		/// <para>Gradation = Black</para>
		/// <para>Monotone = Gradation Black</para>
		/// <para>Multi gradation = Multi gradation Black (4 gradations)</para>
		/// </remarks>
		/// <returns>
		/// <para>The tone of printing the image.</para>
		/// <para lang="ja">画像を印刷する記録の階調。</para>
		/// </returns>
		public int GetGradationType()
		{
			return m_iGradationType;
		}

		/// <summary>
		/// <para>Create a print command of the bitmap data and return it.</para>
		/// <para lang="ja">ビットマップデータの印刷コマンドを作成しデータを返却します。</para>
		/// </summary>
		/// <param name="strFileName">
		/// <para>Image file path name</para>
		/// <para lang="ja">読み込む画像ファイルパス名</para>
		/// </param>
		/// <param name="iWidth">
		/// <para>Image print width</para>
		/// <para lang="ja">イメージの印刷時の幅</para>
		/// </param>
		/// <param name="iAlignment">
		/// <para>Alignment method</para>
		/// <para lang="ja">配置方法</para>
		/// </param>
		/// <param name="iRotateMode">
		/// <para>Printer direction (rotation method)</para>
		/// <para lang="ja">プリンターの向き(回転方法)</para>
		/// </param>
		/// <param name="imageDataStruct">
		/// <para>Various image read information</para>
		/// <para lang="ja">各種イメージ読み込み情報</para>
		/// </param>
		/// <param name="imageCommandStruct">
		/// <para>Print command structure</para>
		/// <para lang="ja">印刷コマンド構造体</para>
		/// </param>
		/// <returns>
		/// <para>Print command (raster format only)</para>
		/// <para lang="ja">印刷用コマンド(ラスター形式のみ)</para>
		/// </returns>
		public override byte[] GetImageCommand(string strFileName, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct,
			ImageCommandStruct imageCommandStruct)
		{
			// Only gradation type 1 takes this path; every other value uses the base class
			// command.
			if (m_iGradationType != 1)
			{
				return base.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
			}
			imageCommandStruct.SetWidthScale(1);
			imageCommandStruct.SetHeightScale(1);

			// Check parameters
			if (imageDataStruct == null)
			{
				throw new IllegalParameterException(1004, "imageDataStruct");
			}
			if (imageCommandStruct == null)
			{
				throw new IllegalParameterException(1004, "imageCommandStruct");
			}
			// The command structure is cloned so the scale changes below do not reach the caller's
			// object.
			ImageCommandStruct commandStruct = (ImageCommandStruct)imageCommandStruct.Clone();

			if (strFileName == null || strFileName.Length == 0)
			{
				throw new IllegalParameterException(1004, "strFileName");
			}
			try
			{
				// BMP file check
				if (strFileName.ToLower().EndsWith(".bmp"))
				{
					byte[] bmpHeader = new byte[30];
					if (strFileName.StartsWith("http:") || strFileName.StartsWith("ftp:") || strFileName.StartsWith("file:"))
					{
						WebClient wc = new WebClient();
						Stream infile = wc.OpenRead(strFileName);
						infile.Read(bmpHeader, 0, bmpHeader.Length);
						infile.Close();
						wc.Dispose();
					}
					else
					{
						FileStream infile = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
						infile.Read(bmpHeader, 0, bmpHeader.Length);
						infile.Close();
					}
					// Only BMP files whose bit count byte at offset 28 is not 24 are refused; a
					// file without a "BM" signature passes this check.
					if (bmpHeader[0] == 'B' && bmpHeader[1] == 'M' && bmpHeader[28] != 24)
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
			catch (WebException)
			{
				throw new PrinterImageException(109, "Could not access to the URL");
			}

			// Check the initialization
			if (m_CheckImageFile == null || m_ImageCommandFactory == null)
			{
				throw new PrinterImageException(-1, "Was not initialized.");
			}
			int iWidthTmp = iWidth;
			// -11 means the print width is taken from the image itself.
			if (iWidthTmp != -11)
			{
				if (iWidthTmp <= 0)
				{
					throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
				}
				if (iWidthTmp > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
				}
			}
			// Non-negative alignment values are allowed along with the three negative codes -1, -2
			// and -3.
			if (iAlignment < 0 && iAlignment != -1 && iAlignment != -2 && iAlignment != -3)
			{
				throw new PrinterImageException(
					106,
					1004,
					"\"alignment\" parameter is illegal.");
			}

			// Get the image information
			m_CheckImageFile.Clear();
			m_CheckImageFile.CheckFile(strFileName);

			// Set the actual print size when the width is not specified ( - 11 )
			if (iWidthTmp == -11)
			{
				iWidthTmp = m_CheckImageFile.GetWidth();
				// With the natural width, the width plus alignment offset must also fit on the
				// paper.
				if (iWidthTmp > imageDataStruct.GetMaxPaperWidth() || iWidthTmp + iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(114, 206, "This image is too big.");
				}
			}

			// Get the image size as it is
			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

			// Double width / width of image print command
			if (iWidthTmp > commandStruct.GetWidthScale())
			{
				iWidthTmp /= commandStruct.GetWidthScale();
			}

			// Command type bits 0x21 together with the top function bit mark double-density
			// output; the width is doubled here and the dot size halved below to match.
			if (((commandStruct.GetCommandType() & 0x0021) == 0x0021) && ((commandStruct.GetFunctionType() & unchecked((int)0x80000000)) != 0))
			{
				iWidthTmp *= 2;
			}

			// Rate of converting from physical size[mm] to the number of dots
			float fRatio = imageDataStruct.GetDPIRatio();

			//The check that 90 degree rotation print and inverted rotation print cannot do with the standard specifications.
			if ((fRatio != 1 && iRotateMode == 258) || iRotateMode == 257)
			{
				throw new PrinterImageException(106, 1003, "There is no function.");
			}

			// Convert horizontal ratio from image pixel to printing dot
			fRatio *= commandStruct.GetWidthScale() / (float)commandStruct.GetHeightScale();

			// Convert the image from dots to pixels
			m_CheckImageFile.ConvImageToPixels(iWidthTmp, fRatio);
			m_iPixelWidth = m_CheckImageFile.GetWidth();
			m_iPixelHeight = m_CheckImageFile.GetHeight();
			m_iDotWidth = m_iPixelWidth * commandStruct.GetWidthScale();
			m_iDotHeight = m_iPixelHeight * commandStruct.GetHeightScale();

			if (((commandStruct.GetCommandType() & 0x0021) == 0x0021) && ((commandStruct.GetFunctionType() & unchecked((int)0x80000000)) != 0))
			{
				m_iDotWidth /= 2;
				m_iDotHeight /= 2;
			}


			// Inappropriate size
			if (m_iDotWidth > imageDataStruct.GetMaxPaperWidth() || (imageDataStruct.GetMaxPaperHeight() != -1 && m_iDotHeight > imageDataStruct.GetMaxPaperHeight()))
			{
				if (iWidth == -11)
				{
					throw new PrinterImageException(114, 206, "This image is too big.");
				}
				else
				{
					throw new PrinterImageException(
						106,
						1004,
						"\"width\" parameter is illegal.");
				}
			}

			// Color reduction to 16 colors
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), 16);
			byte[][] byDatas = m_CheckImageFile.GetPrimaryColorData();


			//Sets the size of the command
			commandStruct.SetImageWidth(m_iPixelWidth);
			commandStruct.SetImageHeight(m_iPixelHeight);
			byte[] byBmpData = null;

			int iBmpLength = 54;
			// BMP rows are padded to four bytes. This always adds 1 to 4 bytes, so a row already
			// on a boundary still gets 4 extra: width 4 gives 12 + 4 = 16 bytes.
			int iDataCols = m_iPixelWidth * 3 % 4;
			iDataCols = 4 - iDataCols;

			//It is the BMP Header size 54 + 4 bytes 24-format one pixel color data structure + Alignment for 4 bytes per line
			iBmpLength += (m_iPixelWidth * 3 + iDataCols) * m_iPixelHeight;
			byBmpData = new byte[iBmpLength];

			/////////////////////////
			// Bitmap header
			//Fixed value
			byBmpData[0] = 0x42; //B
			byBmpData[1] = 0x4d; //M

			//File size
			byBmpData[2] = (byte)(iBmpLength & 0xff);
			byBmpData[3] = (byte)((iBmpLength & 0xff00) >> 8);
			byBmpData[4] = (byte)((iBmpLength & 0xff0000) >> 16);
			// The header fields are written little-endian, as the BMP format requires.
			byBmpData[5] = (byte)((iBmpLength & 0xff000000) >> 24);

			//Fixed value
			byBmpData[10] = 0x36; //Required for three types of color data from 54
			byBmpData[14] = 0x28; //Header size

			//Width of an image
			byBmpData[18] = (byte)(m_iPixelWidth & 0xff);
			byBmpData[19] = (byte)((m_iPixelWidth & 0xff00) >> 8);
			byBmpData[20] = (byte)((m_iPixelWidth & 0xff0000) >> 16);
			byBmpData[21] = (byte)((m_iPixelWidth & 0xff000000) >> 24);

			//Height of the image
			byBmpData[22] = (byte)(m_iPixelHeight & 0xff);
			byBmpData[23] = (byte)((m_iPixelHeight & 0xff00) >> 8);
			byBmpData[24] = (byte)((m_iPixelHeight & 0xff0000) >> 16);
			byBmpData[25] = (byte)((m_iPixelHeight & 0xff000000) >> 24);

			//Fixed value
			byBmpData[26] = 0x01;

			//Number of bits of the image
			byBmpData[28] = 0x18;

			int iData = 54;

			//Rotation method = 90 degrees
			if (iRotateMode == 1)
			{
				for (int r = byDatas.Length - 1; r >= 0; --r)
				{
					for (int c = 0; c < byDatas[r].Length; ++c)
					{
						byBmpData[iData++] = byDatas[r][c];
					}
				}
			}
			//A rotation method of 0 degrees
			else
			{
				for (int r = 0; r < byDatas.Length; ++r)
				{
					int iLims = byDatas[r].Length / 3;
					int iDataOffset = byDatas[r].Length - (iLims * 3);
					// Pixels are copied from the right end of each row; the trailing bytes that do
					// not form a full 3-byte pixel are written as zeros after them.
					for (int c = byDatas[r].Length - (3 + iDataOffset); c >= 0; c -= 3)
					{
						byBmpData[iData++] = byDatas[r][c];
						byBmpData[iData++] = byDatas[r][c + 1];
						byBmpData[iData++] = byDatas[r][c + 2];
					}
					for (int lims = 0; lims < iDataOffset; ++lims)
					{
						byBmpData[iData++] = 0x00;
					}
				}
			}

			int[] iParam = new int[4];
			iParam[0] = 0x70;
			iParam[1] = 1;
			iParam[2] = 1;
			iParam[3] = 0;
			int iOption = 0;

			// The native encoder gets the BMP with a scale of 16 and fixed parameters; any nonzero
			// result is thrown as an exception.
			byte[] byDatasTmp = PrintBitmapGradationInfo.EncodeBitmap(byBmpData, 16, iParam, iOption);

			MemoryStream memStream = new MemoryStream();
			try
			{
				//Printing alignment command (header)
				byte[] byCmdAlignment = SetAlignmentCommand(iAlignment);
				memStream.Write(byCmdAlignment, 0, byCmdAlignment.Length);

				//Image print command and image data
				memStream.Write(byDatasTmp, 0, byDatasTmp.Length);

				//Printing alignment command (foot)
				byte[] byCmdReset = ResetAlignmentCommand(iAlignment);
				memStream.Write(byCmdReset, 0, byCmdReset.Length);
			}
			catch
			{
				// On a write failure the partly written stream is still returned.
				memStream.Flush();
			}
			return memStream.ToArray();
		}
	}
}
