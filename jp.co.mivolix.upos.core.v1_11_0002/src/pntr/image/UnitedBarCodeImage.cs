/*
 * Merges a raster image and a barcode raster into one bitmap, eight dots per byte, placed on a
 * print line of a given width. UniteImageWithBarcode turns each alignment into a dot position and
 * takes the bounding box of both as the united bitmap, keeping its left offset as the alignment.
 * It draws the image into a zeroed raster, then either ORs the barcode in directly or ANDs a
 * quiet-zone mask around it before copying the barcode over. The getters only return what the last
 * UniteImageWithBarcode call stored.
 */
using System;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	public class UnitedBarCodeImage
	{
		//--------------------------------------------------
		//		  Instance Variable
		//--------------------------------------------------
		protected byte[][] m_abyUnitedImage;
		/// <summary>
		/// Results of UniteImageWithBarcode; every X and Y here is relative to the united bitmap's
		/// top-left corner, not to the print line.
		/// </summary>
		protected int m_iUnitedImageWidth;
		protected int m_iUnitedImageHeight;
		protected int m_iUnitedImageAlignment;
		protected int m_iBarCodeX;
		protected int m_iBarCodeY;
		protected int m_iImageX;
		protected int m_iImageY;
		protected int m_iQuietZoneX;
		protected int m_iQuietZoneY;
		protected int m_iQuietZoneWidth;
		protected int m_iQuietZoneHeight;

		//--------------------------------------------------
		//		Public Function
		//--------------------------------------------------
		public virtual byte[][] GetUnitedImageData()
		{
			return m_abyUnitedImage;
		}

		public virtual int GetUnitedImageAlignment()
		{
			return m_iUnitedImageAlignment;
		}

		public virtual int GetUnitedImageWidth()
		{
			return m_iUnitedImageWidth;
		}

		public virtual int GetUnitedImageHeight()
		{
			return m_iUnitedImageHeight;
		}

		/// <summary>
		/// Throws IllegalParameterException from the helpers when the image or barcode is wider
		/// than iPageWidth or an alignment code is not accepted.
		/// </summary>
		public virtual void UniteImageWithBarcode(BarCodeImageStruct objBarCodeImageStruct, byte[][] abyImageData, int iImageAlignment, int iImageWidth, int iPageWidth)
		{
			bool bVacant = false;
			int iImageHeight = abyImageData.Length;
			int iBarCodeHeight = objBarCodeImageStruct.GetHeight();
			int iBarCodeWidth = objBarCodeImageStruct.GetWidth();
			int iBarCodeAlignment = objBarCodeImageStruct.GetAlignment();
			int iBarCodePosition = objBarCodeImageStruct.GetVerticalPosition();
			int iBarCodeLeftMargin = objBarCodeImageStruct.GetQuietZone();
			int iBarCodeRightMargin = objBarCodeImageStruct.GetQuietZone();
			int iBarCodeUpMargin = objBarCodeImageStruct.GetQuietZone();
			int iBarCodeDownMargin = objBarCodeImageStruct.GetQuietZone();
			byte[][] abyBarCodeData = objBarCodeImageStruct.GetImageData();
			bool bTransparent = false;
			
			// bTransparent is set when the struct reports GetTransparent() false. Only then are
			// quiet-zone margins kept and cleared around the barcode; otherwise all four margins
			// are zeroed and the barcode is ORed over the image.
			if(!objBarCodeImageStruct.GetTransparent())
			{
				bTransparent = true;
			}

			//---Set Check Flag of unit image height---
			if(iImageHeight < iBarCodeHeight)
			{
				bVacant = true;
			}

			int iImageXPosition, iBarCodeXPosition;
			int iLeftWhiteSpace, iRightWhiteSpace;

			//---Calculate x coordinate of IsPrint Area Width---
			iImageXPosition = HorizontalAlignmenttoPosition(iPageWidth, iImageAlignment, iImageWidth);
			iBarCodeXPosition = HorizontalAlignmenttoPosition(iPageWidth, iBarCodeAlignment, iBarCodeWidth);

			//---Adjust MaginWidth---
			if(bTransparent)
			{
				int iVacantWidth;
				int iVacantHeight;
				int iFreeMargin;
				//---Adjust Height Margin---
				if(!bVacant)
				{
					// A taller image leaves a height difference that limits the vertical margins:
					// image 100, barcode 60, quiet zone 30 and CENTER give 20 per side, so both
					// margins become 20. UPPER keeps no top margin; any other position keeps no
					// bottom margin.
					iVacantHeight = iImageHeight - iBarCodeHeight;
					switch(iBarCodePosition)
					{
						case (int)EN_CHAR_POSITION.UPPER:
							iBarCodeUpMargin = 0;
							if(iBarCodeDownMargin > iVacantHeight)
							{
								iBarCodeDownMargin = iVacantHeight;
							}
							break;
						case (int)EN_CHAR_POSITION.CENTER:
							iVacantHeight = iVacantHeight / 2;
							if(iBarCodeUpMargin > iVacantHeight)
							{
								iBarCodeUpMargin = iVacantHeight;
							}
							if(iBarCodeDownMargin > iVacantHeight)
							{
								iBarCodeDownMargin = iVacantHeight;
							}
							break;
						default:
							if(iBarCodeUpMargin > iVacantHeight)
							{
								iBarCodeUpMargin = iVacantHeight;
							}
							iBarCodeDownMargin  = 0;
							break;
					}
				}
				else
				{
					iBarCodeUpMargin = 0;
					iBarCodeDownMargin = 0;
				}
				//---Adjust Width Margin---
				iVacantWidth = iBarCodeXPosition - iImageXPosition;
				// The left margin may only use the gap between the image's start and the barcode's
				// start, so the zone never starts left of the united bitmap: image at 0, barcode
				// at 40, zone 60 is cut to 40. The right margin is cut to the dots left before
				// iPageWidth.
				iFreeMargin = iPageWidth - (iBarCodeXPosition + iBarCodeWidth);
				if(iVacantWidth > 0)
				{
					//---barcode position is  greater than  image position---
					if(iBarCodeLeftMargin > iVacantWidth)
					{
						iBarCodeLeftMargin = iVacantWidth;
					}
				}
				else
				{
					iBarCodeLeftMargin = 0;
				}

				if(iFreeMargin < iBarCodeRightMargin)
				{
					iBarCodeRightMargin = iFreeMargin;
				}
			}
			else
			{
				iBarCodeUpMargin = 0;
				iBarCodeDownMargin = 0;
				iBarCodeLeftMargin = 0;
				iBarCodeRightMargin = 0;
			}

			//---Calculate  white space---
			iLeftWhiteSpace = Math.Min(iImageXPosition, iBarCodeXPosition);
			// The right edge includes the right margin: image 0–200 and barcode 300–360 with right
			// margin 16 give width 376 at alignment 0.
			iRightWhiteSpace = Math.Max(iImageXPosition + iImageWidth, (iBarCodeXPosition + iBarCodeWidth + iBarCodeRightMargin));

			//---Calculate width---
			m_iUnitedImageWidth = iRightWhiteSpace - iLeftWhiteSpace;
			//---Calculate height---
			m_iUnitedImageHeight = Math.Max(iImageHeight, iBarCodeHeight);
			//---Save Alignment---
			m_iUnitedImageAlignment = iLeftWhiteSpace;
			//---Calculate written image position---
			m_iImageX = iImageXPosition - m_iUnitedImageAlignment;
			// The image is placed vertically with the barcode's position code, so both share top,
			// centre or bottom alignment within the united height.
			m_iImageY = VerticalAlignmenttoPosition(m_iUnitedImageHeight, iBarCodePosition, iImageHeight);
			//---Calculate written barcode position---
			m_iBarCodeX = iBarCodeXPosition - m_iUnitedImageAlignment;
			m_iBarCodeY = VerticalAlignmenttoPosition(m_iUnitedImageHeight, iBarCodePosition, iBarCodeHeight);
			//---Calculate switching position of colord and free margin ---
			if (bTransparent)
			{
				// The quiet zone begins margin dots left of and above the barcode; m_iQuietZoneY
				// is only assigned when the barcode does not start at row 0.
				m_iQuietZoneX = m_iBarCodeX - iBarCodeLeftMargin;
				if (m_iBarCodeY != 0)
				{
					m_iQuietZoneY = m_iBarCodeY - iBarCodeUpMargin;
				}
			}
			else
			{
				m_iQuietZoneX = m_iBarCodeX;
				m_iQuietZoneY = m_iBarCodeY;
			}

			//---Calculate size of colord zone and free-margin zone---
			m_iQuietZoneWidth = iBarCodeLeftMargin + iBarCodeWidth + iBarCodeRightMargin;
			m_iQuietZoneHeight = iBarCodeUpMargin + iBarCodeHeight + iBarCodeDownMargin;

			//---Create BasePaper Image---
			m_abyUnitedImage = CreateWhiteSpace(m_iUnitedImageWidth, m_iUnitedImageHeight);

			//---Overlap Image---
			int iAlignment;
			byte[][] abyResiduum;
			// The image lands at byte m_iImageX / 8; the leftover bit offset m_iImageX % 8 is
			// passed to ConvRasterWithinMargin before the byte-wise copy.
			iAlignment = m_iImageX % 8;
			abyResiduum = ConvertImageArray.ConvRasterWithinMargin(abyImageData, iImageWidth, iAlignment);
			m_abyUnitedImage = OverlapImages(m_abyUnitedImage, abyResiduum, m_iImageX, m_iImageY);

			if(!bTransparent)
			{
				//---Create mask image with barcode image---
				m_abyUnitedImage = OverlapTransparentImages(m_abyUnitedImage, abyBarCodeData, iBarCodeWidth, iBarCodeHeight);
				// Without margins the barcode is ORed in, so image dots under it stay set.
				return;
			}

			//---Create colored  zone and free-margin zone ---
			byte[][] abyQuietZone;
			abyQuietZone = CreateWhiteSpace(m_iQuietZoneWidth, m_iQuietZoneHeight);
			iAlignment = m_iQuietZoneX % 8;
			abyResiduum = ConvertImageArray.ConvRasterWithinMargin(abyQuietZone, m_iQuietZoneWidth, iAlignment);

			byte bySetBit;
			if (iAlignment != 0)
			{
				//---create bitmask of clearning bit---
				bySetBit = 0;
				// For a nonzero bit offset, the first byte of each mask row is overwritten with
				// the top offset bits set: offset 3 gives 0xE0, so under the AND those three dots
				// left of the zone keep their value.
				for (int i = 0; i < iAlignment; i++)
				{
					bySetBit = (byte)(bySetBit | (byte)(1 << (7 - i)));
				}

				//---clearning top bit---
				for (int j = 0; j < abyResiduum.Length; j++)
				{
					abyResiduum[j][0] = bySetBit;
				}
			}

			// Unused low bits in the last byte of a mask row: offset 3 and zone width 20 end at
			// bit 23, so (8 - 23 % 8) % 8 = 1 and 0x01 is ORed in to keep that dot.
			iAlignment = (8 - (iAlignment + m_iQuietZoneWidth) % 8) % 8;
			if (iAlignment != 0)
			{
				//---create bitmask of clearning bit---
				bySetBit = 0;
				for (int i = 0; i < iAlignment; i++)
				{
					bySetBit = (byte)(bySetBit | (byte)(1 << i));
				}

				//---clearning tail bit---
				for (int j = 0; j < abyResiduum.Length; j++)
				{
					abyResiduum[j][abyResiduum[j].Length - 1] = (byte)(abyResiduum[j][abyResiduum[j].Length - 1] | bySetBit);
				}
			}

			// CombineImages ANDs the mask in, so 0 bits clear dots inside the zone and 1 bits
			// leave the dots around it.
			m_abyUnitedImage = CombineImages(m_abyUnitedImage, abyResiduum, m_iQuietZoneX, m_iQuietZoneY);

			//---create barcode mask image---
			byte[][] abyCopyBarCodeData = new byte[abyBarCodeData.Length][];
			for (int i = 0; i < abyBarCodeData.Length; i++)
			{
				abyCopyBarCodeData[i] = new byte[abyBarCodeData[i].Length];
				Array.Copy(abyBarCodeData[i], abyCopyBarCodeData[i], abyBarCodeData[i].Length);
			}

			//---resize barcode mask image---
			iAlignment = m_iBarCodeX % 8;
			byte[][] abyleftResiduum;
			abyleftResiduum = ConvertImageArray.ConvRasterWithinMargin(abyCopyBarCodeData, iBarCodeWidth, iAlignment);

			//---clearning south tail of resized barcode---
		    int iBarCodeUnitWidth = abyleftResiduum[0].Length;
		    int iLeftWhite = m_iBarCodeX / 8;
		    int iRightWhite = (m_iBarCodeX / 8) + (iBarCodeUnitWidth - 1);
			for (int i = 0; i < abyleftResiduum.Length; i++)
			{
			    // OverlapImages overwrites whole bytes, so the united bitmap's bytes at the
			    // barcode's first and last columns are ORed into its edge bytes first; otherwise
			    // dots sharing those bytes would be lost.
			    abyleftResiduum[i][0] = (byte)(abyleftResiduum[i][0] | m_abyUnitedImage[m_iBarCodeY + i][iLeftWhite]);
			    abyleftResiduum[i][iBarCodeUnitWidth - 1] = (byte)(abyleftResiduum[i][iBarCodeUnitWidth - 1] | m_abyUnitedImage[m_iBarCodeY + i][iRightWhite]);
			}
		    m_abyUnitedImage = OverlapImages(m_abyUnitedImage, abyleftResiduum, m_iBarCodeX, m_iBarCodeY);
		}

		//--------------------------------------------------
		//		Protected Function
		//--------------------------------------------------
		protected virtual int HorizontalAlignmenttoPosition(int iMaxWidth, int iHorizontalAlignment, int iImageWidth)
		{
			// Returns a dot offset on a line iMaxWidth wide. Negative values must be one of the
			// three PTR_BC codes, and other values are used as the offset: width 576 and image 200
			// give 188 for PTR_BC_CENTER and 376 for PTR_BC_RIGHT.
			int iReturnValue = iHorizontalAlignment;

			if(iMaxWidth < iImageWidth)
			{
				throw new IllegalParameterException(1004, "ImageWidth is greater than Print Area Width");
			}

			if(iHorizontalAlignment < 0)
			{
				if((iHorizontalAlignment != JposConst.PTR_BC_LEFT) &&
					(iHorizontalAlignment != JposConst.PTR_BC_CENTER) &&
					(iHorizontalAlignment != JposConst.PTR_BC_RIGHT))
				{
					throw new IllegalParameterException(1004, "Invalid Alignment");
				}
			}

			switch(iHorizontalAlignment)
			{
				case JposConst.PTR_BC_LEFT:
					iReturnValue = 0;
					break;
				case JposConst.PTR_BC_CENTER:
					iReturnValue = (iMaxWidth - iImageWidth) / 2;
					break;
				case JposConst.PTR_BC_RIGHT:
					iReturnValue = iMaxWidth - iImageWidth;
					break;
				default:
					iReturnValue = iHorizontalAlignment;
					break;
			}
			return iReturnValue;
		}

		/// <summary>
		/// Accepts only UPPER, CENTER and LOWER: height 100, item 60 and CENTER give row 20, LOWER
		/// gives 40.
		/// </summary>
		protected virtual int VerticalAlignmenttoPosition(int iMaxHeight, int iVerticalAlignment, int iImageHeight)
		{
			int iReturnValue = 0;

			if(iMaxHeight < iImageHeight)
			{
				throw new IllegalParameterException(1004, "ImageHeight is greater than Print Area Height");
			}
			if((iVerticalAlignment != (int)EN_CHAR_POSITION.UPPER) &&
				(iVerticalAlignment != (int)EN_CHAR_POSITION.CENTER) &&
				(iVerticalAlignment != (int)EN_CHAR_POSITION.LOWER))
			{
				throw new IllegalParameterException(1004, "Invalid Alignment");
			}
			if(iVerticalAlignment == (int)EN_CHAR_POSITION.UPPER)
			{
				iReturnValue = 0;
			}
			else if(iVerticalAlignment == (int)EN_CHAR_POSITION.CENTER)
			{
				iReturnValue = (iMaxHeight - iImageHeight) / 2;
			}
			else
			{
				iReturnValue = iMaxHeight - iImageHeight;
			}
			return iReturnValue;
		}

		/// <summary>
		/// Rows are (width + 7) / 8 bytes, so 20 dots take 3 bytes; new byte arrays start with
		/// every byte 0.
		/// </summary>
		protected virtual byte[][] CreateWhiteSpace(int iWidth, int iHeight)
		{
			byte[][] abyReturnImage = new byte[iHeight][];
			int iChunk = (iWidth + 7) / 8;
			for(int i = 0; i < iHeight; i++)
			{
				abyReturnImage[i] = new byte[iChunk];
				abyReturnImage[i].Initialize();
			}
			return abyReturnImage;
		}

		/// <summary>
		/// Copies each foreground row byte for byte into the background from row iYPosition and
		/// byte iXPosition / 8, overwriting what was there, and returns the changed background.
		/// Only row 0 is compared for width.
		/// </summary>
		protected virtual byte[][] OverlapImages(byte[][] abyBackground, byte[][] abyForeground, int iXPosition, int iYPosition)
		{
			if(abyBackground == null)
			{
				throw new IllegalParameterException(1004, "BackgroundImage");
			}
			if(abyForeground == null)
			{
				throw new IllegalParameterException(1004, "ForegroundImage");
			}
			if((abyBackground.Length < abyForeground.Length) || (abyBackground[0].Length < abyForeground[0].Length))
			{
				throw new IllegalParameterException(1004, "Background is smaller than Foreground");
			}

			try
			{
				int iChunk = iXPosition / 8;
				for(int i = 0; i < abyForeground.Length; i++)
				{
					Buffer.BlockCopy(abyForeground[i], 0, abyBackground[i + iYPosition], iChunk, abyForeground[i].Length);
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return abyBackground;
		}

		/// <summary>
		/// Same placement as OverlapImages, but ANDs each byte in, so only dots set in both
		/// survive.
		/// </summary>
		protected virtual byte[][] CombineImages(byte[][] abyBackground, byte[][] abyForeground, int iXPosition, int iYPosition)
		{
			if(abyBackground == null)
			{
				throw new IllegalParameterException(1004, "BackgroundImage");
			}
			if(abyForeground == null)
			{
				throw new IllegalParameterException(1004, "ForegroundImage");
			}
			if((abyBackground.Length < abyForeground.Length) || (abyBackground[0].Length < abyForeground[0].Length))
			{
				throw new IllegalParameterException(1004, "Background is smaller than Foreground");
			}

			try
			{
				int iChunk = iXPosition / 8;
				for(int i = 0; i < abyForeground.Length; i++)
				{
					for(int j = 0; j < abyForeground[i].Length; j++)
					{
						abyBackground[i + iYPosition][(iChunk + j)] = (byte)(abyBackground[i + iYPosition][(iChunk + j)] & abyForeground[i][j]);
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return abyBackground;
		}

	    /// <summary>
	    /// ORs the barcode in over its rows from m_iBarCodeY and bytes from m_iBarCodeX / 8, so
	    /// both fields must already be set: x 13, width 20 covers bytes 1 to 4.
	    /// </summary>
	    protected virtual byte[][] OverlapTransparentImages(byte[][] abyBackground, byte[][] abyBarCode, int iBarCodeWidth, int iBarCodeHeight)
	    {
            int iBitCurl = m_iBarCodeX % 8;

            byte[][] abyResiduum = ConvertImageArray.ConvRasterWithinMargin(abyBarCode, iBarCodeWidth, iBitCurl);
            int iXChunksMin = m_iBarCodeX / 8;
            // The +7 rounding matches CreateWhiteSpace, so the last partial byte is included.
            int iXChunksMax = (m_iBarCodeX + iBarCodeWidth + 7) / 8;

            int iBarCodeUpCord = m_iBarCodeY;
            int iBarCodeDnCord = m_iBarCodeY + iBarCodeHeight;

            for( int i = iBarCodeUpCord; i < iBarCodeDnCord; i++ )
            {
                for( int j = iXChunksMin; j < iXChunksMax; j++ )
                {
                    abyBackground[i][j] = (byte)(abyBackground[i][j] | abyResiduum[i - m_iBarCodeY][j - iXChunksMin]);
                }
            }
            return abyBackground;
	    }
	}
}
