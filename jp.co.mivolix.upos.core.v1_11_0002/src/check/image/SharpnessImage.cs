/*
 * Sharpens a grayscale check image and returns it either as grayscale or as a denoised 1-bit
 * image. The crop area, or the whole raw raster, is copied into a zero-padded buffer with a border
 * of half the matrix size, so neighbours at that distance can be read without bounds checks. Each
 * pixel is weighed against four such neighbours; for monochrome output it is then thresholded and
 * passed through a cross-shaped salt-and-pepper filter. The padded buffer is static and shared by
 * every instance. InitImageInfo, CreateBaseImageArray and a Create method must run in that order.
 */
using System;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.check.image;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary> 
	/// Sharpens scanned images
	/// </summary>
	public class SharpnessImage:CommonComponent, BaseSharpnessImage
	{
		/// <summary>
		/// In monochrome mode, values below the black threshold or above the white threshold skip
		/// the filter; m_iThreshold splits sharpened values into dark and light. Each
		/// ExecuteShapness call overwrites these tuning fields from the configuration.
		/// </summary>
		protected int m_iBlackThreshold = 30;
		protected int m_iWhiteThreshold = 180;
		protected int m_iThreshold = 15;
		
		protected int m_iMatrixSize = 9;
		protected int m_iHalfMatrix = 4;
		
		/// <summary>
		/// With these weights a flat area keeps its value: four neighbours of v give 4v times -0.5
		/// plus 3v, which is v.
		/// </summary>
		protected float m_fCenter = 3.0f;
		protected float m_fBorder =   - 0.5f;
		
		protected SharpnessConfigStruct m_objConfig;
		protected byte[] m_abyZeroArray;
		protected byte[] m_abyOrgImage;
		/// <summary>
		/// Fixed at 1848 by 1848 and shared by every instance, so the crop plus twice the half
		/// matrix must fit within 1848 on each axis.
		/// </summary>
		protected static byte[][] m_abyBaseImage;
		/// <summary>
		/// Three rows of 0/1 pixel decisions: row 2 is the current output row, row 1 the row above
		/// it, and row 0 the row above that.
		/// </summary>
		protected byte[][] m_abySaltPapper;
		/// <summary>
		/// Output rows, 1840 by 1840, so the crop height, and the grayscale crop width, must be at
		/// most 1840.
		/// </summary>
		protected byte[][] m_abyNewImage;
		
		protected int m_iOrgImageWidth;
		protected int m_iOrgImageHeight;
		
		protected int m_iBaseImageWidth;
		protected int m_iBaseImageHeight;
		
		protected int m_iCropStartOffsetX;
		protected int m_iCropStartOffsetY;
		protected int m_iCropLengthX;
		protected int m_iCropLengthY;
		
		static SharpnessImage()
		{
			int iMaxImageSize = 1848;
			m_abyBaseImage = new byte[iMaxImageSize][];
			for (int iCount = 0; iCount < iMaxImageSize; iCount++)
				m_abyBaseImage[iCount] = new byte[iMaxImageSize];
		}
		
		public SharpnessImage(ImageComponentFactory objFactory):base(objFactory)
		{
			m_abyNewImage = new byte[1840][];
			for (int iCount = 0; iCount < 1840; iCount++)
				m_abyNewImage[iCount] = new byte[1840];
			
			m_objConfig = new SharpnessConfigStruct();
		}
		
		/// <summary> 
		/// Sharpens the image
		/// </summary>
		/// <param name="objImage">Image to sharpen</param>
		/// <param name="iColor">Color of the result</param>
		public virtual ImageData ExecuteShapness(ImageData objImage, int iColor)
		{
			if (objImage == null)
			{
				return null;
			}

			// Only grayscale input is processed. Any other input color is returned unchanged, and
			// so is a request for a color other than monochrome or grayscale.
			if (objImage.GetColor() != CheckScannerConst.SCN_COLOR_GRAYSCALE)
			{
				return objImage;
			}
			
			m_iMatrixSize = m_objConfig.GetMatrixSize();
			// Integer half: a size of 9 gives 4, which is both the padding width and the distance
			// to the four pixels weighed against each one.
			m_iHalfMatrix = m_iMatrixSize / 2;
			
			m_fCenter = m_objConfig.GetCenterWeight();
			m_fBorder = m_objConfig.GetBorderWeight();
			m_iBlackThreshold = m_objConfig.GetBlackThreshold();
			m_iWhiteThreshold = m_objConfig.GetWhiteThreshold();
			m_iThreshold = m_objConfig.GetBiTonalThreshold();
			
			ImageData ReturnImageData = null;
			switch (iColor)
			{
				case CheckScannerConst.SCN_COLOR_MONOCHROME: 
					ReturnImageData = SharpnessMono(objImage);
					break;
				
				case CheckScannerConst.SCN_COLOR_GRAYSCALE: 
					ReturnImageData = SharpnessGrayScale(objImage);
					break;
				
				default: 
					ReturnImageData = objImage;
					break;
			}
			
			return ReturnImageData;

		}
		
		/// <summary> 
		/// Sharpens the image into a grayscale image
		/// </summary>
		/// <param name="objImage">Image to sharpen</param>
		protected virtual ImageData SharpnessGrayScale(ImageData objImage)
		{
			InitImageInfo(objImage);
			CreateBaseImageArray();
			byte[] byImageData = CreateSharpImageGrayscale();
			ImageDataStruct objImageData = objImage.GetImageDataStruct();
			objImageData.SetData(byImageData);
			objImageData.SetFormat(0);
			objImageData.SetColor(CheckScannerConst.SCN_COLOR_GRAYSCALE);
			objImageData.SetWidth(m_iCropLengthX);
			objImageData.SetHeight(m_iCropLengthY);
			ImageData NewImage = new ImageData(objImage.GetImageCodec(), objImageData);
			return NewImage;
		}
		
		/// <summary> 
		/// Sharpens the image into a monochrome image
		/// </summary>
		/// <param name="objImage">Image to sharpen</param>
		protected virtual ImageData SharpnessMono(ImageData objImage)
		{
			
			InitImageInfo(objImage);
			CreateBaseImageArray();
			
			byte[] byImageData = CreateSharpImageMono();
			ImageDataStruct objImageData = objImage.GetImageDataStruct();
			objImageData.SetData(byImageData);
			objImageData.SetFormat(0);
			objImageData.SetColor(CheckScannerConst.SCN_COLOR_MONOCHROME);
			objImageData.SetWidth(m_iCropLengthX);
			objImageData.SetHeight(m_iCropLengthY);
			ImageData NewImage = new ImageData(objImage.GetImageCodec(), objImageData);
			return NewImage;
		}
		
		/// <summary> 
		/// Initializes the image information needed for sharpening
		/// </summary>
		/// <param name="objImage">Image to sharpen</param>
		protected virtual void  InitImageInfo(ImageData objImage)
		{
			System.Drawing.Rectangle objImageArea = objImage.GetImageArea();
			ImageDataStruct objRawData = objImage.GetRawData();
			
			m_iOrgImageWidth = objRawData.GetWidth();
			m_iOrgImageHeight = objRawData.GetHeight();
			
			// A non-empty image area selects a crop; otherwise the whole raw image is used. The
			// raw data is read as one byte per pixel, with width bytes per row.
			if (objImageArea != Rectangle.Empty)
			{
				m_iCropStartOffsetX = objImageArea.X;
				m_iCropStartOffsetY = objImageArea.Y;
				m_iCropLengthX = objImageArea.Width;
				m_iCropLengthY = objImageArea.Height;
			}
			else
			{
				m_iCropStartOffsetX = 0;
				m_iCropStartOffsetY = 0;
				m_iCropLengthX = m_iOrgImageWidth;
				m_iCropLengthY = m_iOrgImageHeight;
			}
			m_abyOrgImage = objRawData.GetData();
		}
		
		/// <summary> 
		/// Creates the padded base image used for sharpening
		/// </summary>
		protected virtual void  CreateBaseImageArray()
		{
			// Example with half 4 and a 100 by 50 crop: the padded buffer uses 108 by 58 and is
			// cleared to zero before the copy.
			m_iBaseImageWidth = m_iCropLengthX + m_iHalfMatrix * 2;
			m_iBaseImageHeight = m_iCropLengthY + m_iHalfMatrix * 2;
			
			if (m_abyZeroArray == null)
				m_abyZeroArray = new byte[1848];
			int iCount;
			for (iCount = 0; iCount < m_iBaseImageHeight; iCount++)
				System.Array.Copy(m_abyZeroArray, 0, m_abyBaseImage[iCount], 0, m_iBaseImageWidth);
			
			// The copy starts half a matrix before the crop, so real pixels fill the border where
			// they exist. Crop X of 10 copies source column 6 to base column 0; crop X of 2 copies
			// source column 0 to base column 2 and leaves base columns 0 and 1 zero. Either way
			// the crop's first column lands at base column 4.
			int iStartNewX = m_iHalfMatrix - m_iCropStartOffsetX;
			int iStartNewY = m_iHalfMatrix - m_iCropStartOffsetY;
			
			int iStartOrgX = 0;
			int iStartOrgY = 0;
			
			if (m_iCropStartOffsetX > m_iHalfMatrix)
			{
				iStartNewX = 0;
			}
			
			if (m_iCropStartOffsetY > m_iHalfMatrix)
			{
				iStartNewY = 0;
			}
			
			if (m_iCropStartOffsetX > m_iHalfMatrix)
			{
				iStartOrgX = m_iCropStartOffsetX - m_iHalfMatrix;
			}
			
			if (m_iCropStartOffsetY > m_iHalfMatrix)
			{
				iStartOrgY = m_iCropStartOffsetY - m_iHalfMatrix;
			}
			
			// The copy runs to the raw image's right and bottom edges, capped at the padded size.
			int iCopyWidth = m_iOrgImageWidth - iStartOrgX;
			int iCopyHeight = m_iOrgImageHeight - iStartOrgY;
			
			if (iCopyWidth > m_iBaseImageWidth)
			{
				iCopyWidth = m_iBaseImageWidth;
			}
			if (iCopyHeight > m_iBaseImageHeight)
			{
				iCopyHeight = m_iBaseImageHeight;
			}
			
			for (int iCount2 = iStartNewY; (iCount2 < iStartNewY + iCopyHeight) && (iCount2 < m_iBaseImageHeight); iCount2++)
			{
				System.Array.Copy(m_abyOrgImage, iStartOrgY * m_iOrgImageWidth + iStartOrgX, m_abyBaseImage[iCount2], iStartNewX, iCopyWidth);
				iStartOrgY++;
			}
			// The raw data reference is dropped once copied, so InitImageInfo must run again
			// before another CreateBaseImageArray.
			m_abyOrgImage = null;
			
		}
		
		
		/// <summary>
		/// Sharpening (monochrome image)
		/// </summary>
		protected virtual byte[] CreateSharpImageMono()
		{
			int iTemp;
			if (m_abySaltPapper == null)
			{
				m_abySaltPapper = new byte[3][];
				for (iTemp = 0; iTemp < 3; iTemp++)
					m_abySaltPapper[iTemp] = new Byte[1840];
			}
			
			byte byData = 0;
			
			int iNewImageX = 0;
			int iNewImageY = 0;
			
			int iNewImageWidth = 0;
			
			iNewImageWidth = (m_iCropLengthX + 7) / 8;
			
			for (int iOrgY = m_iHalfMatrix; iOrgY < m_iBaseImageHeight - m_iHalfMatrix; iOrgY++)
			{
				iNewImageX = 0;
				// The row is cleared before bits are ORed into it. m_abyZeroArray is created by
				// CreateBaseImageArray, which must run first.
				System.Array.Copy(m_abyZeroArray, 0, m_abyNewImage[iNewImageY], 0, m_abyNewImage[iNewImageY].Length);
				
				for (int iOrgX = m_iHalfMatrix; iOrgX < m_iBaseImageWidth - m_iHalfMatrix; iOrgX++)
				{
					// A sharpened value at or above the threshold becomes 0, light; a value below
					// it becomes 1, dark.
					if (SharpnessPixel(m_abyBaseImage, iOrgX, iOrgY, true) >= m_iThreshold)
					{
						byData = 0;
					}
					else
					{
						byData = 1;
					}
					
					SaltPepperCrossAt(byData, iNewImageX, iNewImageY, m_abyNewImage, m_abySaltPapper);
					
					iNewImageX++;
				}
				// Shifting the decision rows up by one frees row 2 for the next row; only the crop
				// width is copied.
				System.Array.Copy(m_abySaltPapper[1], 0, m_abySaltPapper[0], 0, m_iCropLengthX);
				System.Array.Copy(m_abySaltPapper[2], 0, m_abySaltPapper[1], 0, m_iCropLengthX);
				
				iNewImageY++;
			}
			
			int iTempY = 0;
			byte[] abyTemp = new byte[m_iCropLengthY * iNewImageWidth];
			for (int iCount = 0; iCount < m_iCropLengthY; iCount++)
			{
				System.Array.Copy(m_abyNewImage[iCount], 0, abyTemp, iTempY, iNewImageWidth);
				iTempY += iNewImageWidth;
			}
			
			return abyTemp;
		}
		
		
		/// <summary>
		/// Sharpening (grayscale image)
		/// </summary>
		protected virtual byte[] CreateSharpImageGrayscale()
		{
			int iNewImageX = 0, m_iNewImageLasetRowNo = 0;
			int iNewImageWidth = m_iCropLengthX;
			
			for (int iOrgY = m_iHalfMatrix; iOrgY < m_iBaseImageHeight - m_iHalfMatrix; iOrgY++)
			{
				iNewImageX = 0;
				
				System.Array.Copy(m_abyZeroArray, 0, m_abyNewImage[m_iNewImageLasetRowNo], 0, m_abyNewImage[m_iNewImageLasetRowNo].Length);
				for (int iOrgX = m_iHalfMatrix; iOrgX < m_iBaseImageWidth - m_iHalfMatrix; iOrgX++)
				{
					m_abyNewImage[m_iNewImageLasetRowNo][iNewImageX] = System.Convert.ToByte(SharpnessPixel(m_abyBaseImage, iOrgX, iOrgY, false));
					
					iNewImageX++;
				}
				
				m_iNewImageLasetRowNo++;
				
			}
			
			int iTempY = 0;
			byte[] abyTemp = new byte[m_iCropLengthY * iNewImageWidth];
			int iCount;
			for (iCount = 0; iCount < m_iCropLengthY; iCount++)
			{
				System.Array.Copy(m_abyNewImage[iCount], 0, abyTemp, iTempY, iNewImageWidth);
				iTempY += iNewImageWidth;
			}
			
			return abyTemp;
		}
		
		/// <summary> 
		/// Sharpens one pixel
		/// </summary>
		/// <param name="abyData">Image data</param><param name="iX">Horizontal coordinate</param><param name="iY">Vertical coordinate</param><param name="bUseThreshoold">Whether to apply the black and white thresholds</param>
		/// <returns>Sharpened value of the pixel (0 to 255)
		/// </returns>
		protected virtual int SharpnessPixel(byte[][] abyData, int iX, int iY, bool bUseThreshoold)
		{
			int iReturn = 0;
			int iOriginal = abyData[iY][iX] & 0xFF;
			
			if (    (iOriginal < m_iBlackThreshold) && (bUseThreshoold != false))
			{
				iReturn = 0;
			}
			else if ((iOriginal > m_iWhiteThreshold) && (bUseThreshoold != false))
			{
				iReturn = 255;
			}
			else
			{
				// The four pixels read here lie m_iHalfMatrix away, not next to the pixel, and the
				// padding keeps these reads inside the buffer. Example with the defaults: original
				// 100 and four neighbours of 120 give 480 times -0.5 plus 300, which is 60.
				// Results are clamped to 0 through 255.
				iReturn = (abyData[iY - m_iHalfMatrix][iX] & 0xFF) + (abyData[iY + m_iHalfMatrix][iX] & 0xFF) + (abyData[iY][iX - m_iHalfMatrix] & 0xFF) + (abyData[iY][iX + m_iHalfMatrix] & 0xFF);
				iReturn = System.Convert.ToInt32(iReturn * m_fBorder + iOriginal * m_fCenter);
				
				if (iReturn > 255)
				{
					iReturn = 255;
				}
				else if (iReturn < 0)
				{
					iReturn = 0;
				}
				
			}
			return iReturn;
		}
		
		/// <summary>
		/// Sets the sharpening configuration
		/// </summary>
		/// <param name="objConfig">Sharpening configuration</param>
		public virtual void SetSharpnessConfig(SharpnessConfigStruct objConfig)
		{
			
			if (objConfig != null)
			{
				m_objConfig = (SharpnessConfigStruct) objConfig.Clone();
			}
			else
			{
				m_objConfig = new SharpnessConfigStruct();
			}
			
		}
		
		/// <summary>
		/// Removes salt and pepper noise.
		/// </summary>
		/// <param name="byColor">Pixel value (0/1)</param>
		/// <param name="iNewImageX">Horizontal coordinate in the result image</param>
		/// <param name="iNewImageY">Vertical coordinate in the result image</param>
		/// <param name="abyNewImage">Result image</param>
		/// <param name="abySaltPapper">Rows used for noise removal</param>
		protected virtual void SaltPepperCrossAt(byte byColor, int iNewImageX, int iNewImageY, byte[][] abyNewImage, byte[][] abySaltPapper)
		{
			int iCount = 0;
			int iCount2 = 0;
			int iTemp = 0;
			// Pixel x goes to byte x / 8 under mask 0x80 >> (x mod 8); x = 10 gives byte 1 and
			// mask 0x20.
			int iByteOffset = iNewImageX / 8;
			int iBitOffset = 0x80 >> (iNewImageX & 7);
			
			if (byColor == 1)
			{
				iTemp = iBitOffset;
			}
			
			abySaltPapper[2][iNewImageX] = byColor;
			
			// The first row and the first and last columns are written straight from the current
			// pixel, without filtering.
			if ((iNewImageY == 0) || (iNewImageX == 0) || (iNewImageX == m_iCropLengthX - 1))
			{
				abyNewImage[iNewImageY][iByteOffset] |= (byte) iTemp;
			}
			else if (iNewImageY == m_iCropLengthY - 1)
			{
				// On the last row the row above it is decided too, and then the last row itself is
				// written unfiltered, since no row below it exists.
				if (iNewImageY != 1)
				{
					iCount = 0;
					iCount2 = 0;
					if (abySaltPapper[0][iNewImageX] == 1)
						iCount++;
					if (abySaltPapper[1][iNewImageX - 1] == 1)
						iCount++;
					if (abySaltPapper[1][iNewImageX + 1] == 1)
						iCount++;
					if (abySaltPapper[2][iNewImageX] == 1)
						iCount++;
					if (iCount >= 3)
					{
						iCount2 = iBitOffset;
					}
					else if ((iCount > 1) && (abySaltPapper[1][iNewImageX] == 1))
					{
						iCount2 = iBitOffset;
					}
					abyNewImage[iNewImageY - 1][iByteOffset] |= (byte) iCount2;
				}
				abyNewImage[iNewImageY][iByteOffset] |= (byte) iTemp;
				
			}
			else
			{
				// Row 1 cannot decide row 0, which was written directly, so row 1's interior
				// pixels wait until row 2 decides them.
				if (iNewImageY == 1)
					return ;
				
				// Neighbours come from the decision rows: above from row 0, left and right from
				// row 1, below from row 2. The result goes to output row iNewImageY - 1.
				iCount = 0;
				iCount2 = 0;
				if (abySaltPapper[0][iNewImageX] == 1)
					iCount++;
				if (abySaltPapper[1][iNewImageX - 1] == 1)
					iCount++;
				if (abySaltPapper[1][iNewImageX + 1] == 1)
					iCount++;
				if (abySaltPapper[2][iNewImageX] == 1)
					iCount++;
				
				// The pixel is marked dark when at least three of its four neighbours are dark, or
				// when two are and the pixel itself is dark. So a lone dark pixel with at most one
				// dark neighbour is dropped, and a light pixel with three dark neighbours is
				// filled.
				if (iCount >= 3)
				{
					iCount2 = iBitOffset;
				}
				else if ((iCount > 1) && (abySaltPapper[1][iNewImageX] == 1))
				{
					iCount2 = iBitOffset;
				}
				
				abyNewImage[iNewImageY - 1][iByteOffset] |= (byte) (iCount2);
			}
		}
	}
}
