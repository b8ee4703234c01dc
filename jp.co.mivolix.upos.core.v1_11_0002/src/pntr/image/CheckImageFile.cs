/*
 * Turns a bitmap image from a local path, a URL or a caller's Bitmap into printer bit planes: one
 * packed byte array per image row, eight pixels per byte, with the leftmost pixel in the highest
 * bit, plus an optional second plane for one custom colour. CheckFile or SetBitmapData stores the
 * image in both m_OrgImage and m_Image. ConvImageToPixels then rescales m_Image, records the
 * palette that GetRGB requires and builds bitmapMonoData. ReduceColor must come after it; it fills
 * m_abyPrimaryImage and m_abyCustom1Image by exact colour matching, a fixed brightness test, or
 * matrix dithering with optional error diffusion. Callers read the planes through copying getters,
 * ResetImageInfo returns to the unscaled image, and Clear disposes both images and resets the rest
 * of the state apart from bitmapMonoData.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using Opos.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	public class CheckImageFile:BaseCheckImageFile
	{
		protected int m_iImageType = 0;
		
		protected bool m_bUsedJAI = false;
		
		protected int m_iImageWidth = 0;
		protected int m_iImageHeight = 0;
		
		/// <summary>
		/// Primary plane: one byte array per image row, each (width + margin + 7) / 8 bytes long,
		/// with bit 7 holding the first pixel of each group of eight; built by ReduceColor and null
		/// before that or after Clear.
		/// </summary>
		protected byte[][] m_abyPrimaryImage = null;
		/// <summary>
		/// Custom-colour plane with the same layout, allocated only when ReduceColor receives two
		/// colours, and set to null by reduce type 0.
		/// </summary>
		protected byte[][] m_abyCustom1Image = null;
		
		/// <summary>
		/// m_OrgImage keeps the image as loaded so ResetImageInfo can undo scaling; m_Image is the
		/// working image that ConvImageToPixels may replace with a resized bitmap, and both start
		/// as the same object.
		/// </summary>
		protected object m_OrgImage = null;
		protected object m_Image = null;

	    /// <summary>
	    /// Palette entries of the working image; GetRGB refuses to run while this is null, so it
	    /// also marks that ConvImageToPixels has completed.
	    /// </summary>
	    protected object m_Pixces = null;

		/// <summary>
		/// Set by ReduceColor: 0 packs bitmapMonoData, 1 matches exact colours, 3 dithers with
		/// error diffusion, 4 uses the plain threshold-matrix overload, and any other value uses
		/// the diffusion overload with no matrices.
		/// </summary>
		protected int m_iReduceType = 0;
		
		/// <summary>
		/// Second colour as a 24-bit RGB value; 0 means the dithering modes produce no custom
		/// plane.
		/// </summary>
		protected int m_rgbCustomColor = 0;
		
		/// <summary>
		/// 8x8 threshold matrix with values 0 to 252000 in steps of 4000, on the same scale as the
		/// weighted brightness 299R+587G+114B (0 to 255000); indexed by row modulo 8 and bit
		/// position within the output byte.
		/// </summary>
		protected int[][] m_aiMask = new int[][]{new int[]{0, 128000, 32000, 160000, 8000, 136000, 40000, 168000}, new int[]{192000, 64000, 224000, 96000, 200000, 72000, 232000, 104000}, new int[]{48000, 176000, 16000, 144000, 56000, 184000, 24000, 152000}, new int[]{240000, 112000, 208000, 80000, 248000, 120000, 216000, 88000}, new int[]{12000, 140000, 44000, 172000, 4000, 132000, 36000, 164000}, new int[]{204000, 76000, 236000, 108000, 196000, 68000, 228000, 100000}, new int[]{60000, 188000, 28000, 156000, 52000, 180000, 20000, 148000}, new int[]{252000, 124000, 220000, 92000, 244000, 116000, 212000, 84000}};
		/// <summary>
		/// One byte per pixel, 1 for dark and 0 for light, rows top to bottom and columns left to
		/// right; filled by SetBitmapRawData and read by reduce type 0.
		/// </summary>
		protected byte[][] bitmapMonoData;
		
		
		/// <summary>
		/// set image information.
		/// </summary>
		/// <param name="image">image</param>
		/// <exception cref='PrinterImageException'>width or hight is invalid.</exception>
		protected virtual void  SetImageInformation(object image)
		{
			// A null or non-Bitmap argument makes the cast throw, which leaves both sizes at 0 so
			// the check below reports it as an invalid size.
			try
			{
				m_iImageWidth = ((Bitmap) image).Width;
				m_iImageHeight = ((Bitmap) image).Height;
			}
			catch (System.Exception)
			{
				m_iImageWidth = 0;
				m_iImageHeight = 0;
			}
			if ((m_iImageWidth <= 0) || (m_iImageHeight <= 0))
			{
				throw new PrinterImageException(114, 207, "The image size value is 0 or negative numeral.");
			}
		}
		
		
		/// <summary>
		/// this API return a copy of the prime colour image data.
		/// </summary>
		/// <returns>copied data</returns>
		public virtual byte[][] GetPrimaryColorData()
		{
			if (m_abyPrimaryImage == null)
			{
				return null;
			}
			// Every row of the copy is sized from row 0, which matches because ReduceColor
			// allocates all rows with the same length.
			byte[][] abyCopiedData = new byte[m_abyPrimaryImage.Length][];
			for (int i = 0; i < m_abyPrimaryImage.Length; i++)
			{
				abyCopiedData[i] = new byte[m_abyPrimaryImage[0].Length];
			}
			for (int h = 0; h < m_abyPrimaryImage.Length; h++)
			{
				Array.Copy (m_abyPrimaryImage[h], 0, abyCopiedData[h], 0, m_abyPrimaryImage[h].Length);
			}
			return abyCopiedData;
		}
		
		/// <summary>
		/// Same deep copy as GetPrimaryColorData but for the custom-colour plane, so callers cannot
		/// alter the stored plane; returns null when there is no custom plane.
		/// </summary>
		public virtual byte[][] GetCostom1ColorData()
		{
			if (m_abyCustom1Image == null)
			{
				return null;
			}
			byte[][] abyCopiedData = new byte[m_abyCustom1Image.Length][];
			for (int i = 0; i < m_abyCustom1Image.Length; i++)
			{
				abyCopiedData[i] = new byte[m_abyCustom1Image[0].Length];
			}
			for (int h = 0; h < m_abyCustom1Image.Length; h++)
			{
				Array.Copy (m_abyCustom1Image[h], 0, abyCopiedData[h], 0, m_abyCustom1Image[h].Length);
			}
			return abyCopiedData;
		}
		
		public virtual int GetWidth()
		{
			return m_iImageWidth;
		}
		
		public virtual int GetHeight()
		{
			return m_iImageHeight;
		}
		
		public virtual void  Clear()
		{
			m_iImageType = 0;
			m_bUsedJAI = false;
			
			m_iImageWidth = 0;
			m_iImageHeight = 0;
			
			m_abyPrimaryImage = null;
			m_abyCustom1Image = null;
			
			// The type test also excludes null, and disposal errors are ignored so the reset
			// carries on.
			if ((m_Image != null) && (m_Image is Image))
			{
				try
				{
					((Image) m_Image).Dispose();
				}
				catch
				{
				}
			}
			m_Image = null;

			if ((m_OrgImage != null) && (m_OrgImage is Image))
			{
				try
				{
					((Image) m_OrgImage).Dispose();
				}
				catch
				{
				}
			}
			m_OrgImage = null;

			m_Pixces = null;
			
			m_iReduceType = 0;
			m_rgbCustomColor = 0;
		}
		
		public virtual void  CheckFile(System.String strFileName)
		{
			if (strFileName == null || strFileName.Equals(""))
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strFileName");
			}
			
			// The extension test is case-insensitive through a lower-case copy, while the original
			// string is still used for reading: PHOTO.JPG passes and is opened as PHOTO.JPG.
			System.String strFileNameLC = strFileName.ToLower();

            if (!(strFileNameLC.EndsWith(".bmp") || strFileNameLC.EndsWith(".jpg") || strFileNameLC.EndsWith(".jpeg") || strFileNameLC.EndsWith(".jpe") || strFileNameLC.EndsWith(".gif")))
            {
                throw new PrinterImageException(114, 207, "The file type is different.");
            }
			
			// The fields are replaced only after loading and size validation succeed, so a failed
			// load leaves the previous image in place.
			Object image = ReadImageFile(strFileName);
			SetImageInformation(image);
			// Both references share one Bitmap until ConvImageToPixels creates a scaled one.
			m_Image = image;
			m_OrgImage = image;
		}
		
		
		/// <summary>
		/// Stores the caller's Bitmap itself, so a later Clear disposes the caller's object; any
		/// PrintBitmapType other than Bmp, Gif or Jpeg throws.
		/// </summary>
		public virtual void  SetBitmapData(Bitmap image, Opos.PointOfService.PrintBitmapType type)
		{
			switch (type)
			{
				case Opos.PointOfService.PrintBitmapType.Bmp: 
                case Opos.PointOfService.PrintBitmapType.Gif:
                case Opos.PointOfService.PrintBitmapType.Jpeg: 
					SetImageInformation(image);
					m_Image = image;
					m_OrgImage = image;
					break;
				
				default: 
					throw new PrinterImageException(114, 207, "The file type is different.");
			}
		}
		
		public virtual void  ResetImageInfo()
		{
			// Restores the unscaled image and its size; m_Pixces, bitmapMonoData and the planes
			// keep their old values until ConvImageToPixels and ReduceColor run again.
			SetImageInformation(m_OrgImage);
			m_Image = m_OrgImage;
		}
		
		protected virtual Object ReadImageFile(System.String strFileName)
		{
			// Converts a file name to lower case.
			System.String strFileNameLC = strFileName.ToLower();
			// Only local paths get forward slashes turned into backslashes; URLs keep theirs.
			if (!(strFileNameLC.StartsWith("http://") || strFileNameLC.StartsWith("ftp://") || strFileNameLC.StartsWith("file://")))
			{
				// to cope with the file which is unable to access
				strFileName = strFileName.Replace('/', '\\');
			}
			
			Uri url = null;
			try
			{
				// This test uses the lower-case copy taken before the slash replacement, and any
				// failure to parse the Uri becomes error 109 in the handler below.
				if (strFileNameLC.StartsWith("http:") || strFileNameLC.StartsWith("ftp:") || strFileNameLC.StartsWith("file:"))
				{
					url = new Uri(strFileName);
				}
				else
				{
					// Checks the existence of a file.
					System.IO.FileInfo file = new FileInfo(strFileName);
					// The path is accepted if it names either an existing file or a directory; a
					// directory then fails in ReadImageFromFile with the same error code.
					if (File.Exists(file.FullName) == false && Directory.Exists(file.FullName) == false)
					{
						throw new PrinterImageException(109, "The file was not found.");
					}
				}
			}
			catch (PrinterImageException pie)
			{
				// Rethrown on its own so that the not-found message is not replaced by the generic
				// URL message of the next handler.
				throw pie;
			}
			catch (System.Exception)
			{
				throw new PrinterImageException(109, "Could not access to the URL");
			}

            Object image = null;
			if (url == null)
			{
				image = ReadImageFromFile(strFileName);
			}
			else
			{
				image = ReadImageFromURL(url);
			}
			url = null;
			
			if (image == null)
			{
				throw new PrinterImageException(109, "Could not create an image object.");
			}
			
			return image;
		}
		
		protected virtual Object ReadImageFromURL(Uri url)
		{
			Bitmap image = null;
			Stream input = null;
			try
			{
				// Use a FTP request generation instance.

				if (url.Scheme == Uri.UriSchemeFtp)
				{
					// The creator is registered for the ftp prefix and also used directly; the
					// request is then cast to the library's FtpWebRequest type to turn on passive
					// mode.
					FtpRequestCreator factory = new FtpRequestCreator();
					WebRequest.RegisterPrefix(url.Scheme, factory);
					WebRequest webRequest = factory.Create(url);
					webRequest.Method = "get";
					
					if ("" != url.UserInfo)
					{
						// Supports the user name and the password.
						System.String[] auth = url.UserInfo.Split(':');
						if (auth == null || auth.Length < 2)
						{
							auth = new System.String[] { url.UserInfo, "" };
						}
						webRequest.Credentials = new NetworkCredential(auth[0], auth[1]);
						auth = null;
					}
					
					jp.co.mivolix.uposcommon.util.FtpWebRequest ftpReq = (jp.co.mivolix.uposcommon.util.FtpWebRequest)(object)webRequest;
					ftpReq.Passive = true;
					WebResponse webResponse = webRequest.GetResponse();
					input = webResponse.GetResponseStream();
				}
				else
				{
					// Other schemes, including http and file, are downloaded whole into memory,
					// and the stream is rewound to 0 before decoding.
					WebClient webClient = new WebClient();
					System.String url2 = url.AbsoluteUri;
					byte[] result = webClient.DownloadData(url2);
					
					MemoryStream ms = new MemoryStream(result.Length);
					ms.Write(result, 0, result.Length);
					ms.Position = 0;
					input = ms;
				}
				
				// Decoding into a temporary and copying it yields a Bitmap that no longer depends
				// on the stream, so the stream can be closed afterwards.
				using (Bitmap loaded = new Bitmap(input))
				{
					image = new Bitmap(loaded);
				}
				
				input.Close();
				input = null;
			}
			catch (System.Exception e)
			{
				// Any network, authentication or decoding error is wrapped as error 109 with the
				// cause attached.
				throw new PrinterImageException(109, "Could not create an image object.", e);
			}
			return image;
        }
		
		protected virtual Object ReadImageFromFile(System.String strFileName)
		{
			Bitmap image = null;
            try
            {
                // The second argument enables colour correction while decoding; decode errors are
                // wrapped as error 109.
                image = new Bitmap(strFileName, true);
            }
            catch (System.Exception e)
            {
                throw new PrinterImageException(109, "Could not create an image object.", e);

            }
			return image;
		}

		/// <summary>
		/// Resizes the working image for printing and builds bitmapMonoData; must run before
		/// ReduceColor and before any GetRGB call.
		/// </summary>
		public virtual void  ConvImageToPixels(int iWidth, float fHDPI)
		{
			if (m_Image == null)
			{
				throw new PrinterImageException(-1, "Did not create an Image instance.");
			}
			
			int iOpeWidth = 0;
			int iOpeHeight = 0;
			
			m_Pixces = null;
			
			// -11 keeps the current width; any other width that is not positive is rejected.
			if (iWidth == -11)
			{
				iOpeWidth = m_iImageWidth;
			}
			else if (iWidth > 0)
			{
				iOpeWidth = iWidth;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iWidth");
			}

            if (fHDPI <= 0)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "fHDPI");
            }

			// Resampling happens only when the width changes or fHDPI is not 1; otherwise m_Image
			// is used unchanged.
			if (iOpeWidth != m_iImageWidth || fHDPI != 1.0f )
			{
                // Scales respond for fractions.
				float fWidthPersent = iOpeWidth / (float) m_iImageWidth;
				float fScale = fWidthPersent * fHDPI;
				float fHeight = m_iImageHeight * fScale;
				if (fHeight < 1)
				{
					iOpeHeight = 1;
				}
				else
				{
					iOpeHeight = (int) fHeight;
				}
				// m_OrgImage still references the unscaled image, which ResetImageInfo relies on.
				m_Image = new Bitmap((Bitmap)m_Image, iOpeWidth, iOpeHeight);
			}
			
			try
			{
				m_iImageWidth = ((Bitmap) m_Image).Width;
				m_iImageHeight = ((Bitmap) m_Image).Height;
				
                System.Drawing.Imaging.ColorPalette drawingPixces = ((Bitmap)m_Image).Palette;
                m_Pixces = drawingPixces.Entries;
                drawingPixces = null;
			}
			catch (System.Exception e)
			{
				throw new PrinterImageException(-1, "InterruptedException", e);
			}
		
			if ((m_iImageWidth <= 0) || (m_iImageHeight <= 0))
			{
				throw new PrinterImageException(106, "The image size value is 0 or negative numeral.");
			}

            // The Bitmap(Image, int, int) constructor yields 32 bits per pixel, matching the
            // four-byte step that SetBitmapRawData reads.
            Bitmap newBitmap = new Bitmap((Bitmap)m_Image, iOpeWidth, ((Image)m_Image).Height);
            SetBitmapRawData(newBitmap);
		}
		
		
		protected virtual int GetRGB(int x, int y)
		{
			if (m_Pixces == null)
			{
				throw new PrinterImageException(-1, "Did not create an Image instance.");
			}
			
			int argb = 0;
			try
			{
                // Reads one pixel through GetPixel on every call; coordinates outside the image
                // are reported as error 106.
                argb = ((Bitmap)m_Image).GetPixel(x, y).ToArgb();
            }
			catch (System.Exception e)
			{
				throw new PrinterImageException(106, "The pixel data could not acquire.", e);
			}
			// Drops the alpha byte, leaving red in bits 16-23, green in 8-15 and blue in 0-7, as
			// ToArgb lays them out.
			return (argb & 0xffffff);
		}
		
		
		/// <summary>
		/// reduce color data.
		/// </summary>
		/// <param name="aiColors">color</param>
		/// <param name="iMode">reduce mode</param>
		public virtual void  ReduceColor(int[] aiColors, int iMode)
		{
			ReduceColor(aiColors, iMode, 0);
		}
		
		
		/// <summary>
		/// reduce color data.
		/// </summary>
		/// <param name="aiColors">color</param>
		/// <param name="iMode">reduce mode</param>
		/// <param name="iMargin">dot margin</param>
		public virtual void  ReduceColor(int[] aiColors, int iMode, int iMargin)
		{
			// Exactly one or two colours are accepted: reduce type 1 matches aiColors[0], and
			// aiColors[1] is the custom colour.
			if (aiColors == null || (aiColors.Length != 1 && aiColors.Length != 2))
			{
				throw new PrinterImageException(-1, "Color setting is invalid.");
			}
			
			m_iReduceType = iMode;
			// Margins outside 0..7 are treated as 0.
			if (iMargin >= 8 || iMargin < 0)
			{
				iMargin = 0;
			}
			// Margin pixels pad the start of each row: width 10 with margin 3 gives (10 + 3 + 7) /
			// 8 = 2 bytes.
			int iWidthByteLength = (m_iImageWidth + iMargin + 7) / 8;
			int iHeight = m_iImageHeight;
			
			m_abyPrimaryImage = new byte[iHeight][];
			for (int h = 0; h < iHeight; h++)
			{
				m_abyPrimaryImage[h] = new byte[iWidthByteLength];
			}
			
			if (aiColors.Length > 1)
				m_rgbCustomColor = aiColors[1];
			else
				m_rgbCustomColor = 0;
			
			if (aiColors.Length > 1)
			{
				m_abyCustom1Image = new byte[iHeight][];
				for (int h = 0; h < iHeight; h++)
				{
					m_abyCustom1Image[h] = new byte[iWidthByteLength];
				}
				m_rgbCustomColor = aiColors[1];
			}
			
			// Starting at minus the margin leaves the first byte's top margin bits empty: with
			// margin 3, bits 7-5 stay 0, pixels 0-4 fill bits 4-0, and the next byte begins at
			// pixel 5.
			int iStartPixel = iMargin * - 1;
			// Maps each position within a byte to its bit, so the leftmost pixel lands in bit 7.
			int[] aiBitMask = new int[]{7, 6, 5, 4, 3, 2, 1, 0};
			int iValue = 0;
			int iXValid = 0;
			
			// dither method need not to get monochrome image information in advance.
			if (m_iReduceType == 0)
			{
				// This mode never produces a custom plane, even when two colours were passed.
				m_abyCustom1Image = null;
				
				// Get a monochrome image.
				iValue = 0;
				iXValid = 0;
				// Uses the dark/light bytes from ConvImageToPixels, built with the same brightness
				// rule as CheckMono at the scaled size that m_iImageWidth and m_iImageHeight now
				// hold.
				byte[][] by1ImageMono = GetBitmapMonoRawData();
				
				// Starts a monochrome image.
				for (int iY = 0; iY < iHeight; iY++)
				{
					iXValid = iMargin;
					iStartPixel = iMargin * - 1;
					
					for (int j = 0; j < iWidthByteLength; j++)
					{
						iValue = 0;
						// Stops at the end of the row, so bits past the last pixel in the final
						// byte stay 0.
						while (iXValid < 8 && iXValid + iStartPixel < m_iImageWidth)
						{
							iValue |= by1ImageMono[iY][iXValid + iStartPixel] << aiBitMask[iXValid];
							++iXValid;
						}
						m_abyPrimaryImage[iY][j] = (byte) iValue;
						iXValid = 0;
						iStartPixel += 8;
					}
				}
			}
			else if (m_iReduceType == 1)
			{
				iValue = 0;
				int iValueCustom = 0;
				iXValid = 0;
				
				for (int iY = 0; iY < iHeight; iY++)
				{
					iXValid = iMargin;
					iStartPixel = iMargin * - 1;
					
					for (int j = 0; j < iWidthByteLength; j++)
					{
						iValue = 0;
						iValueCustom = 0;
						while (iXValid < 8 && iXValid + iStartPixel < m_iImageWidth)
						{
							// Only exact 24-bit matches set a bit; a pixel one step away from
							// aiColors[0] sets none. GetRGB is read twice per pixel.
							iValue |= (GetRGB(iXValid + iStartPixel, iY) == (aiColors[0])?1:0) << aiBitMask[iXValid];
							iValueCustom |= (GetRGB(iXValid + iStartPixel, iY) == (m_rgbCustomColor)?1:0) << aiBitMask[iXValid];
							++iXValid;
						}
						m_abyPrimaryImage[iY][j] = (byte) iValue;
						//check Has CustomeColor
						if (m_rgbCustomColor != 0)
						{
							// Skipped when the custom colour is 0, so a plane allocated for a
							// second colour of 0 stays all zero.
							m_abyCustom1Image[iY][j] = (byte) iValueCustom;
						}
						iXValid = 0;
						iStartPixel += 8;
                    }
				}
			}
			else
			{
				//diffusion matrix
				int[][] diffusionMatrx = null;
				int[][] diffusionMatrxCustom1 = null;

				// Only reduce type 3 allocates diffusion matrices, one int per pixel, and the
				// custom one only when a custom colour is set; other types pass null, so no error
				// is carried between pixels.
				if (m_iReduceType == 3)
				{
					//for error diffusion
					diffusionMatrx = new int[m_iImageHeight][];
					for (int i = 0; i < m_iImageHeight; i++)
					{
						diffusionMatrx[i] = new int[m_iImageWidth];
					}
					if (m_rgbCustomColor != 0)
					{
						diffusionMatrxCustom1 = new int[m_iImageHeight][];
						for (int i = 0; i < m_iImageHeight; i++)
						{
							diffusionMatrxCustom1[i] = new int[m_iImageWidth];
						}
					}
				}
				
				int sx = 0;
				int sxCstm = 0;
				iXValid = 0;
				int[] by1Details = new int[1];
				// A two-slot result asks the dither routines for a custom bit too; it is chosen
				// only for a non-zero custom colour, which also guarantees that m_abyCustom1Image
				// was allocated.
				if (m_rgbCustomColor != 0)
				{
					by1Details = new int[2];
				}
				
				for (int i = 0; i < iHeight; i++)
				{
					iXValid = iMargin;
					iStartPixel = iMargin * - 1;
					for (int j = 0; j < iWidthByteLength; j++)
					{
						sx = 0;
						sxCstm = 0;
						while (iXValid < 8 && iXValid + iStartPixel < m_iImageWidth)
						{
							if (m_iReduceType != 4)
							{
								// The threshold column is the bit position in the byte, which
								// equals x modulo 8 only when the margin is 0.
								ConvRGBToCustomColorByDither(GetRGB(iXValid + iStartPixel, i), by1Details, m_aiMask[i % 8][iXValid], diffusionMatrx, diffusionMatrxCustom1, iXValid + iStartPixel, i);
							}
							else
							{
								ConvRGBToCustomColorByDither(GetRGB(iXValid + iStartPixel, i), by1Details, m_aiMask[i % 8][iXValid]);
							}
							sx |= by1Details[0] << aiBitMask[iXValid];
							if (by1Details.Length == 2)
							{
								sxCstm |= by1Details[1] << aiBitMask[iXValid];
							}
							++iXValid;
						}
						
						m_abyPrimaryImage[i][j] = (byte) sx;
						if (by1Details.Length == 2)
						{
							m_abyCustom1Image[i][j] = (byte) sxCstm;
						}
						
						iXValid = 0;
						iStartPixel += 8;
					}
				}
			}
			return ;
		}
		
		
		/// <summary>
		/// return 1 when the color is dark enough to be printed as black.
		/// </summary>
		/// <param name="rgbColor">color data of BMP</param>
		/// <returns>0:white 1:black</returns>
		protected virtual int CheckMono(int rgbColor)
		{
			// Weights of 1, 6 and 3 for blue, green and red add up to 10, so the test means
			// average brightness below 128: grey 127 gives 1270 and prints dark, grey 128 gives
			// 1280 and stays light.
			int bBlue = (rgbColor & 0xff);
			int bGreen = (rgbColor & 0xff00) >> 8;
			int bRed = (rgbColor & 0xff0000) >> 16;
			

			if( (bBlue + 6*bGreen + 3*bRed) < 16*80 )
			{
				return 1;
			}
			return 0;
		}
		
		
		/// <summary>
		/// calculates color values by arithmetic operation with a threshold matrix.
		/// Mask matrix: row index is y, column index is x. aiMask[0][0]=0, aiMask[0][1]=128000, ...
		/// </summary>
		/// <param name="rgbColor">color to be calculated</param>
		/// <param name="aiBits">calculated color value</param>
		/// <param name="iMask">threshold value</param>
		protected virtual void  ConvRGBToCustomColorByDither(int rgbColor, int[] aiBits, int iMask)
		{
			for (int ii = 0; ii < aiBits.Length; ii++)
			{
				aiBits[ii] = 0;
			}

			int blue = (rgbColor & 0xff);
			int green = (rgbColor & 0x00ff00) >> 8;
			int red = (rgbColor & 0xff0000) >> 16;

			// Weighted brightness from 0 to 255000; the channels are scaled by 1000 so they
			// compare on the same scale as the mask values.
			int mono = 299 * red + 587 * green + 114 * blue;
			red *= 1000;
			blue *= 1000;
			green *= 1000;

			int iFixedThreshold = iMask;
			if (aiBits.Length == 2)
			{
				// With a custom colour the black threshold drops by 75000: brightness 100000
				// against mask 128000 turns black in one-colour mode but not in two-colour mode,
				// where the threshold is 53000.
				iFixedThreshold -= 75000;
			}

			if (mono < iFixedThreshold)
			{
				aiBits[0] = 1;
			}
			else
			{
				aiBits[0] = 0;
			}
			
			//if else aiColors custom prime colors
			if (aiBits.Length == 2)
			{
				int detlaMono = 0, deltaPri = 0, deltaSec = 0;
				// detlaMono is the channel the custom colour occupies in the GetRGB layout (blue
				// for 0x0000ff, green for 0x00ff00, red for any other value); the other two are
				// tested against the mask.
				switch (m_rgbCustomColor)
				{
					case 0x0000ff: 
						//RED
						detlaMono = blue;
						deltaPri = red;
						deltaSec = green;
						break;
					
					case 0x00ff00: 
						//GREEN
						detlaMono = green;
						deltaPri = red;
						deltaSec = blue;
						break;
					
					default: 
						//BLUE
						detlaMono = red;
						deltaPri = blue;
						deltaSec = green;
						break;
				}
				int iMask2 = iMask;
				// The custom bit is set, and black cleared, only when both other channels are
				// below the mask and the selected one is above it; a full 0xff channel gives
				// 255000, above every mask value.
				if ((deltaPri < iMask2) && (deltaSec < iMask2))
				{
					if (detlaMono <= iMask2)
					{
						aiBits[1] = 0;
					}
					else
					{
						aiBits[1] = 1;
						aiBits[0] = 0;
					}
				}
				else
				{
					aiBits[1] = 0;
				}
				
				// Any channel at or above the lowered threshold cancels black, so in this overload
				// a saturated colour is not printed as black.
				if (blue >= iFixedThreshold || green >= iFixedThreshold || red >= iFixedThreshold)
				{
					aiBits[0] = 0;
				}
			}
		}
		
		
		/// <summary>
		/// calculates color values by arithmetic operation with a threshold matrix and error diffusion.
		/// Mask matrix: row index is y, column index is x. aiMask[0][0]=0, aiMask[0][1]=128000, ...
		/// </summary>
		/// <param name="rgbColor">color to be calculated</param>
		/// <param name="aiBits">calculated color value</param>
		/// <param name="iMask">threshold value</param>
		/// <param name="aiPrimaryDiffusion">error diffusion color data of prime color</param>
		/// <param name="aiCustom1Diffusion">error diffusion color data of custom color</param>
		/// <param name="iX">X value in color table</param>
		/// <param name="iY">Y value in color table</param>
		protected virtual void  ConvRGBToCustomColorByDither(int rgbColor, int[] aiBits, int iMask, int[][] aiPrimaryDiffusion, int[][] aiCustom1Diffusion, int iX, int iY)
		{
			for (int ii = 0; ii < aiBits.Length; ii++)
			{
				aiBits[ii] = 0;
			}
			
			int blue = (rgbColor & 0xff);
			int green = (rgbColor & 0x00ff00) >> 8;
			int red = (rgbColor & 0xff0000) >> 16;
			
			int ib_blue = blue;
			int ib_green = green;
			int ib_red = red;
			int mono = 299 * red + 587 * green + 114 * blue;
			
			red *= 1000;
			blue *= 1000;
			green *= 1000;
			
			int iFixedThreshold = iMask; // fixed reduce threshold
			int iDiffusion = 0;
			int iDiffusionCstm1 = 0;

			// Reads the error already pushed to this pixel; with two colours but no custom matrix,
			// the primary error is ignored as well.
			if (aiPrimaryDiffusion != null && 0 != aiPrimaryDiffusion.Length)
			{
				iDiffusion = aiPrimaryDiffusion[iY][iX];
				if (aiBits.Length == 2)
				{
					if (aiCustom1Diffusion != null && 0 != aiCustom1Diffusion.Length)
					{
						iDiffusionCstm1 = aiCustom1Diffusion[iY][iX];
					}
					else
					{
						iDiffusion = 0;
					}
				}
			}
            bool isDither = false;
            // Accumulated error shifts the threshold: a stored value of -4900 raises a mask of
            // 128000 to 132900.
            iFixedThreshold -= iDiffusion;
            if (mono < iFixedThreshold)
            {
				aiBits[0] = 1;
                isDither = true;
			}
			else
			{
				aiBits[0] = 0;
			}
            // Half the distance between brightness and the adjusted threshold becomes the error to
            // pass on: 100000 against 128000 gives -14000. It is computed even without a matrix
            // but only stored when one exists.
            iDiffusion = (mono - iFixedThreshold) / 2;

			//for 2 color support 

			if (aiBits.Length == 2)
            {
                int iTemp = 0;
                int mono2 = 0;
                int threshold = 0;
                int threshold2 = 0;

				// Splits brightness into the weighted channel the custom colour selects (iTemp)
				// and the weighted other two (mono2), each with its share of the mask lowered by
				// the custom error divided by 1000; 0x0000ff selects the low byte, 0x00ff00 the
				// middle byte, and any other value the high byte.
				switch (m_rgbCustomColor)
				{
					case 0x0000ff: 
						//RED
                        iTemp = ib_blue * 114;
                        mono2 = ib_red * 299 + ib_green * 587;

                        // iMask is divided by 1000 before weighting, with truncation: a mask of
                        // 128000 gives 128 x 114 = 14592 for the selected channel and 128 x 886 =
                        // 113408 for the other two.
                        threshold = iMask / 1000 * 114;
                        threshold2 = iMask / 1000 * (299 + 587);
                        threshold -= (iDiffusionCstm1 / 1000) * 114;
                        threshold2 -= (iDiffusionCstm1 / 1000) * (299 + 587);

						break;
					
					case 0x00ff00: 
						//GREEN

                        iTemp = ib_green * 587;
                        mono2 = ib_red * 299 + ib_blue * 114;

                        threshold = iMask / 1000 * 587;
                        threshold2 = iMask / 1000 * (299 + 114);
                        threshold -= (iDiffusionCstm1 / 1000) * 587;
                        threshold2 -= (iDiffusionCstm1 / 1000) * (299 + 114);
						break;
					
					case 0xff0000: 
						//BLUE

                        iTemp = ib_red * 299;
                        mono2 = (ib_blue * 587) + (ib_green * 114);

                        threshold = iMask / 1000 * 299;
                        threshold2 = iMask / 1000 * (587 + 114);
                        threshold -= (iDiffusionCstm1 / 1000) * 299;
                        threshold2 -= (iDiffusionCstm1 / 1000) * (587 + 114);

						break;
                    default:
                        iTemp = ib_red * 299;
                        mono2 = (ib_blue * 587) + (ib_green * 114);

                        threshold = iMask / 1000 * 299;
                        threshold2 = iMask / 1000 * (587 + 114);
                        threshold -= (iDiffusionCstm1 / 1000) * 299;
                        threshold2 -= (iDiffusionCstm1 / 1000) * (587 + 114);
                        break;
				}


                // This channel test uses the error-adjusted threshold and runs before the
                // two-colour decision below, which can set black again.
                int iMask2 = iFixedThreshold; // fixed reduce threshold

                if (red >= iMask2 || blue >= iMask2 || green >= iMask2)
                {
                    aiBits[0] = 0;
                }

                // When the other two channels are dark enough, or the pixel already passed the
                // black test, the selected channel decides: at or below its share gives black,
                // above it gives the custom colour.
                if (mono2 < threshold2 || isDither)
                {
                    if (iTemp <= threshold)
                    {
                        aiBits[0] = 1;
                        aiBits[1] = 0;
                    }
                    else
                    {
                        aiBits[1] = 1;
                        aiBits[0] = 0;
                    }
                }
                else
                {
                    aiBits[1] = 0;
                }
				
				//dither color
				iDiffusionCstm1 = (mono2 + iTemp - (threshold + threshold2)) / 2;
				
			}
			
			// A matrix is updated only for non-zero error; the custom error is half the combined
			// distance of both parts from their thresholds.
			if(null != aiPrimaryDiffusion)
			{
				if (iDiffusion != 0)
				{
					UpdateErrorDiffusion(aiPrimaryDiffusion, iDiffusion, iX, iY);
				}
			}
			
			if(null != aiCustom1Diffusion)
			{
				if (iDiffusionCstm1 != 0)
				{
					UpdateErrorDiffusion(aiCustom1Diffusion, iDiffusionCstm1, iX, iY);
				}
			}
		}
		
		
		/// <summary>
		/// update diffusion data in diffusion matrix.
		/// </summary>
		/// <param name="aiDiffusion">diffusion matrix</param>
		/// <param name="iBaseDiffusion">diffusion data</param>
		/// <param name="iX">X value in diffusion matrix</param>
		/// <param name="iY">Y value in diffusion matrix</param>
		protected virtual void  UpdateErrorDiffusion(int[][] aiDiffusion, int iBaseDiffusion, int iX, int iY)
		{
			// control of spread changes depending on diffusion value. 
			if (iBaseDiffusion > 90000 || iBaseDiffusion < - 90000)
			{
				// If it is more than 90,000 reduce to 50%
				iBaseDiffusion /= 2;
			}
			else if (iBaseDiffusion > 30000 || iBaseDiffusion < - 30000)
			{
				// If it is more than 30,000 reduce to 66%
				iBaseDiffusion = iBaseDiffusion * 2 / 3;
			}
			else
			{
				// Otherwise reduce to 80%
				iBaseDiffusion = iBaseDiffusion * 4 / 5;
			}
			
			// After damping (halved above 90000 in magnitude, two thirds above 30000, four fifths
			// otherwise), the error goes 7/16 right, 3/16 below-left, 5/16 below and 1/16
			// below-right: 60000 becomes 40000 and adds 17500, 7500, 12500 and 2500.
			int i1EnDiffusion = iBaseDiffusion * 7 / 16;
			int i1SwDiffusion = iBaseDiffusion * 3 / 16;
			int i1SEDiffusion = iBaseDiffusion * 5 / 16;
			int i1SDiffusion = iBaseDiffusion / 16;

			try
			{
				// Neighbours outside the matrix are skipped; the width comes from row 0 because
				// every row has the image width. Integer division truncates toward zero, so very
				// small errors vanish.
				if (iX < (aiDiffusion[0].Length - 1))
				{
					aiDiffusion[iY][iX + 1] += i1EnDiffusion;
				}
				if ((iX != 0) && (iY < (aiDiffusion.Length - 1)))
				{
					aiDiffusion[iY + 1][iX - 1] += i1SwDiffusion;
				}
				if (iY < (aiDiffusion.Length - 1))
				{
					aiDiffusion[iY + 1][iX] += i1SEDiffusion;
				}
				if ((iX < (aiDiffusion[0].Length - 1)) && (iY < (aiDiffusion.Length - 1)))
				{
					aiDiffusion[iY + 1][iX + 1] += i1SDiffusion;
				}
			}
			catch (System.Exception)
			{
			}
		}
		
		/// <summary>
		/// Builds bitmapMonoData from a bitmap by saving it as BMP in memory and reading the pixel
		/// bytes back.
		/// </summary>
		public void  SetBitmapRawData(System.Drawing.Bitmap bitmapdata)
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			
			bitmapdata.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
			
			byte[] binary = stream.GetBuffer();
			// Pixels start after the 54-byte file and info headers, four bytes each in blue,
			// green, red order, tested with the same 1:6:3 brightness rule as CheckMono; rows need
			// no padding at four bytes per pixel.
			int dataheader = 54;
			int x = bitmapdata.Width;
			int y = bitmapdata.Height;
			byte[] tmpdata = new byte[x * y];
			// BMP stores rows bottom-up, so filling tmpdata from its end reverses both rows and
			// columns, and the loop below flips the columns back: in a 2x1 image, pixel 0 goes to
			// tmpdata[1] and is read back as bitmapMonoData[0][0].
			int i = y * x - 1;
			for (int j = dataheader; j < dataheader + x * y * 4 - 1; j = j + 4)
			{
				if ((binary[j] + 6 * binary[j + 1] + 3 * binary[j + 2]) < 1280)
				{
					tmpdata[i] = 1;
				}
				else
				{
					tmpdata[i] = 0;
				}
				i--;
			}
			
			bitmapMonoData = new byte[y][];
			for (int i1 = 0; i1 < y; i1++)
			{
				bitmapMonoData[i1] = new byte[x];
				for (int j1 = 0; j1 < x; j1++)
				{
				    bitmapMonoData[i1][j1] = tmpdata[i1 * x + (x-j1-1)];
				}
			}
		}
		
		/// <summary>
		/// Returns the stored array itself rather than a copy; it is null until SetBitmapRawData
		/// has run, normally from ConvImageToPixels.
		/// </summary>
		public byte[][] GetBitmapMonoRawData()
		{
			return bitmapMonoData;
		}
		public CheckImageFile(){}
	}
}
