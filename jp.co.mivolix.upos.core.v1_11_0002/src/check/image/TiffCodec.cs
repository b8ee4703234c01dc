using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Diagnostics;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
public class TiffCodec : CommonCodec
{
	public TiffCodec() : base()
	{
		m_strFormatString = "image/tiff";
		m_iFormat = 2;
	}
	
	/**
	 * Encode this part.
	 * 
	 * @param objRendered A region where it renders is displayed.
	 * 
	 * @return Dimensional array dimensions cache data to convert there are no errors.
	 * 
	 */
	protected override byte[] EncodeImage(ImageData objImage, Bitmap objRendered, EncoderParameters objEncode)
	{
		MemoryStream baos = new MemoryStream();
		Bitmap image;

		ImageCodecInfo encodeInfo = null;
		ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
		foreach (ImageCodecInfo encoder in encoders)
		{
			if (encoder.MimeType.Equals(m_strFormatString))
			{
				encodeInfo = encoder;
				break;
			}
		}
							
		// 4th grade gray scale.
		if (objImage.GetColor() == 1)
		{
			// Save it once without encoder parameters.
			try
			{
				objRendered.Save(baos, encodeInfo, null);
			}
			catch (Exception ex)
			{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
			}

			byte[] abyFirstImage = baos.ToArray();
			bool bLittleEndian = false;

			if (abyFirstImage[0] == 0x49 && abyFirstImage[1] == 0x49)
			{
				bLittleEndian = true;
			}

			// An offset pointer of IFD data is acquired.
			int iOffset = 0;
			iOffset = GetInteger(abyFirstImage, 4, 4, bLittleEndian) + 2;
						
			// 0x106 Tags acquires the offset of belonging IFD data of the PhotometricInterpretation tags.
			int iTagID = -1;
			int iTagType = -1;
			int iOffsetCount = 0;
			int iTagValue = 0;

			for(int i = iOffset; i < abyFirstImage.Length; i++)
			{
				if (i + 7 >= abyFirstImage.Length)
				{
					break;
				}

				iTagID = GetInteger(abyFirstImage, i, 2, bLittleEndian);
				iTagType = GetInteger(abyFirstImage, i + 2, 2, bLittleEndian);
				iOffsetCount = GetInteger(abyFirstImage, i + 4, 4, bLittleEndian);
	
				// Minute data
				if (iTagID != 0x106)
				{
					if (iTagType == 2 || iTagID == 0x111 || iTagID == 0x117)
					{
						iOffsetCount = 1;
					}

					i += 7 + iOffsetCount * 4;
				}
				else
				{
					iTagValue = GetInteger(abyFirstImage, i + 8, 4, bLittleEndian);
					
					// White=1
					if (iTagValue != 1)
					{
						break;
					}

					if (bLittleEndian)
					{
						abyFirstImage[i + 8] = 0x00;
					}
					else
					{
						abyFirstImage[i + 11] = 0x00;
					}

					break;
				}
			}

			MemoryStream bis = new MemoryStream(abyFirstImage);
			image = new Bitmap(bis);
			image.SetResolution(objRendered.HorizontalResolution, objRendered.VerticalResolution);
			baos = new MemoryStream();

			try
			{
				image.Save(baos, encodeInfo, objEncode);
			}
			catch (Exception ex)
			{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
				throw;
			}
		}
		else
		{
			try
			{
				objRendered.Save(baos, encodeInfo, objEncode);
			}
			catch (Exception ex)
			{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
				throw;
			}
		}

		return baos.ToArray();
	}
	
	/**
	* Make EncoderParameters used as parameter of EncodeImage().
	* @param objImage Image data specifying the color class.
	*
	* @return EncoderParameters made in this processing.
	*/
	protected override EncoderParameters CreateEncodeParam(ImageData objImage)
	{
		EncoderParameters objEncodeParam = new EncoderParameters(1);
		
		if (objImage.GetColor() == 1)
		{
			try
			{
				objEncodeParam.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionCCITT4);
			}
			catch (Exception ex)
			{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
			}
		}
		else
		{
			try
			{
				objEncodeParam.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionNone);
			}
			catch (Exception ex)
			{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
			}
		}

		return objEncodeParam;
	}

	protected override Bitmap DecodeImage(ImageDataStruct objImage)
	{
		Bitmap image = null;

		if (objImage.GetColor() == 1)
		{
			byte[] abyData = objImage.GetData();
			bool bLittleEndian = false;
			bool bPhotomertricInterpretation = false;

			if (abyData[0] == 0x49 && abyData[1] == 0x49)
			{
				bLittleEndian = true;
			}

			// An offset pointer of IFD data is acquired.
			int iOffset = 0;
			iOffset = GetInteger(abyData, 4, 4, bLittleEndian) + 2;
			
			// 0x106 Tags acquires the offset of belonging IFD data of the PhotometricInterpretation tags.
			int iTagID = -1;
			int iTagType = -1;
			int iOffsetCount = 0;
			int iTagValue = 0;

			for(int i = iOffset; i < abyData.Length; i++)
			{
				if (i + 7 >= abyData.Length)
				{
					break;
				}

				iTagID = GetInteger(abyData, i, 2, bLittleEndian);
				iTagType = GetInteger(abyData, i + 2, 2, bLittleEndian);
				iOffsetCount = GetInteger(abyData, i + 4, 4, bLittleEndian);
				
				// Minute data
				if (iTagID != 0x106)
				{
					if (iTagType == 2 || iTagID == 0x111 || iTagID == 0x117)
					{
						iOffsetCount = 1;
					}

					i += 7 + iOffsetCount * 4;
				}
				else
				{
					iTagValue = GetInteger(abyData, i + 8, 4, bLittleEndian);

					if (iTagValue == 0)
					{
						bPhotomertricInterpretation = true;
					}

					break;
				}
			}
			
			if (bPhotomertricInterpretation)
			{
				MemoryStream firstIn = new MemoryStream(abyData);
				image = new Bitmap(firstIn);
				MemoryStream baos = new MemoryStream();

				EncoderParameters param = new EncoderParameters(1);
				param.Param[0] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionNone);

				ImageCodecInfo encodeInfo = null;
				ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
				foreach (ImageCodecInfo encoder in encoders)
				{
					if (encoder.MimeType.Equals(m_strFormatString))
					{
						encodeInfo = encoder;
						break;
					}
				}

				image.Save(baos, encodeInfo, param);

				byte[] abyImages = baos.ToArray();
				bLittleEndian = false;

				if (abyImages[0] == 0x49 && abyImages[1] == 0x49)
				{
					bLittleEndian = true;
				}

				iOffset = GetInteger(abyImages, 4, 4, bLittleEndian);

				int iStripOffsetCount = GetInteger(abyImages, iOffset, 2, bLittleEndian);
				int iStripOffsetLoopCnt = 0;

				int[] aiStripOffsets = null;
				int[] aiStripByteCounts = null;

				for(int i = iOffset + 2; i < abyImages.Length; i++)
				{
					if( iStripOffsetLoopCnt >= iStripOffsetCount || i + 7 >= abyImages.Length)
					{
						break;
					}

					iTagID = GetInteger(abyImages, i, 2, bLittleEndian);
					iTagType = GetInteger(abyImages, i + 2, 2, bLittleEndian);
					iOffsetCount = GetInteger(abyImages, i + 4, 4, bLittleEndian);

					if (iTagType == 2)
					{
						iOffsetCount = 1;
					}

					if (iTagID == 0x111)
					{
						iOffset = GetInteger(abyImages, i + 8, 4, bLittleEndian);
						
						aiStripOffsets = new int[iOffsetCount];

						if (iOffsetCount == 1)
						{
							aiStripOffsets[0] = iOffset;
						}
						else
						{
							for (int j = 0; j < iOffsetCount; j++)
							{
								aiStripOffsets[j] = GetInteger(abyImages, iOffset, 4, bLittleEndian);
								iOffset += 4;
							}
						}

						iOffsetCount = 1;
					}

					if (iTagID == 0x117)
					{
						iOffset = GetInteger(abyImages, i + 8, 4, bLittleEndian);
						
						aiStripByteCounts = new int[iOffsetCount];
						
						if (iOffsetCount == 1)
						{
							aiStripByteCounts[0] = iOffset;
						}
						else
						{
							for (int j = 0; j < iOffsetCount; j++)
							{
								aiStripByteCounts[j] = GetInteger(abyImages, iOffset, 4, bLittleEndian);
								iOffset += 4;
							}
						}

						iOffsetCount = 1;
					}

					if (iTagID == 0x106)
					{
						// In the case of little edian, data of the PhotometricInterpretation tags is changed from 0 to 1.
						if (bLittleEndian)
						{
							abyImages[i + 8] = 0x01;
						}
						else
						{
							abyImages[i + 11] = 0x01;
						}
					}

					i += 7 + iOffsetCount * 4;

					iStripOffsetLoopCnt++;
				}

				int iValue = 0;
				int iCount = 0;

				for(int i = 0; i < aiStripOffsets.Length; i++)
				{
					iCount = aiStripOffsets[i];

					for (int j = 0; j < aiStripByteCounts[i]; j++)
					{
						iValue = Convert.ToInt32(~abyImages[iCount + j]);
						abyImages[iCount + j] = Convert.ToByte(iValue & 0xff);
					}
				}

				objImage.SetData(abyImages);				
			}
		}

		image = base.DecodeImage(objImage);

		// When image is 4th grade gray scale
		if (objImage.GetColor() == 1)
		{
			ColorPalette palette = image.Palette;
			palette.Entries[0] = Color.FromArgb(255, 255, 255);
			palette.Entries[1] = Color.FromArgb(0, 0, 0);
			image.Palette = palette;
		}	

		return image;
	}

	/**
	 * Acquires the data recorded on integer type from data.
	 * @param abyData Data byte row.
	 * @param iOffset Start position in data array.
	 * @param iLength Number of bytes.
	 * @param bLittleEndian Byte order.
	 *
	 * @return The integer type value that read it
	 */
	protected virtual int GetInteger(byte[] abyData, int iOffset, int iLength, bool bLittleEndian)
	{
		int iResult = 0;

		for(int i = 0; i < iLength; i++)
		{
			if (bLittleEndian)
			{
				iResult |= (abyData[iOffset + i] & 0xff) << i * 8;
			}
			else
			{
				iResult <<= 8;
				iResult |= abyData[iOffset + i] & 0xff;
			}
		}

		return iResult;
	}
	}
}
