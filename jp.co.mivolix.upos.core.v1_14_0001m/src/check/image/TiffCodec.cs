/*
 * Encodes and decodes TIFF images through System.Drawing, patching the raw file bytes for 1-bit
 * images. For color 1, encoding saves a default TIFF and finds the tag 262 entry in its first
 * directory. If that entry's value is 1, it is rewritten to 0 before the bytes are reloaded and
 * saved with the CCITT4 parameter from CreateEncodeParam. Decoding reverses this: when the value
 * is 0, it re-saves the file uncompressed, sets the value to 1, inverts every bit in the ranges
 * given by tags 273 and 279, and stores the bytes back before the base decoder runs. After
 * decoding, RGB results are turned into 1-bit or 8-bit indexed bitmaps with fixed palettes.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	using Encoder = System.Drawing.Imaging.Encoder;
	using EncoderParameter = System.Drawing.Imaging.EncoderParameter;
	using EncoderParameters = System.Drawing.Imaging.EncoderParameters;
	using ImageCodecInfo = System.Drawing.Imaging.ImageCodecInfo;
	using System;
	using System.IO;
	using System.Drawing;
	using System.Drawing.Imaging;

	/// <summary>
	/// 画像コーデック(TIFF用)クラス
	/// </summary>
	public class TiffCodec : CommonCodec
	{
		/// <summary>
		/// コンストラクタ。
		/// コーデック形式の設定を行います。
		/// </summary>
		public TiffCodec()
		{
			// EncodeImage and DecodeImage compare this string with ImageCodecInfo.MimeType to pick
			// the encoder.
			m_strFormatString = "image/tiff";
			m_iFormat = 2;
		}

		//--------------------------------------[protected] -------------------

		/// <summary>
		/// 画像変換(Bitmap→byte[])。
		/// </summary>
		/// <param name="objImage">変換対象画像データオブジェクト</param>
		/// <param name="objRendered">内部形式画像データ</param>
		/// <param name="objEncode">エンコードパラメータ</param>
		/// <returns>変換後データ</returns>
		/// <see>CommonCodec.EncodeImage</see>
		protected override byte[] EncodeImage(
			ImageData objImage,
			Bitmap objRendered,
			EncoderParameters objEncode)
		{
			MemoryStream stMemoryStream = new MemoryStream();
			ImageCodecInfo imageEncoder = null;
			// If no installed encoder has this MIME type, imageEncoder stays null and is passed to
			// Save as it is.
			foreach (ImageCodecInfo imageCodec in ImageCodecInfo.GetImageEncoders())
			{
				if (imageCodec.MimeType.Equals(m_strFormatString))
				{
					imageEncoder = imageCodec;
					break;
				}
			}

			if (objImage.GetColor() == 1)
			{
				//デフォルトのTIFF白黒画像データを抽出
				try
				{
					// This first save passes no parameters, so the bytes scanned below have the
					// platform's default TIFF layout.
					objRendered.Save(stMemoryStream, imageEncoder, null);
				}
				catch (System.Exception )
				{
					// Mono's System.Drawing writes no 1-bit TIFF: the image is written as an RGB one.
					stMemoryStream = new MemoryStream();
					// The RGB copy is returned at once, skipping both the tag patching and the
					// compression parameters.
					new Bitmap(objRendered).Save(stMemoryStream, imageEncoder, null);
					return stMemoryStream.ToArray();
				}

				//デフォルトのTIFF画像の中の白黒画像データ領域開始場所を取得
				byte[] abyMonoImage = stMemoryStream.ToArray();
				bool useLittleEndian = false;
				// Bytes 0x49 0x49 at the start select little-endian reads; anything else is read
				// big-endian.
				if ((abyMonoImage[0] == 0x49) && (abyMonoImage[1] == 0x49))
				{			// II(LittleEndian)
					useLittleEndian = true;
				}
				// The 4-byte value at offset 4 locates the directory. Adding 2 skips the 2-byte
				// entry count that DecodeImage reads there, so the loop starts at the first
				// 12-byte entry.
				int iMonoImageTop = GetInteger(abyMonoImage, 4, 4, useLittleEndian) + 2;
				int iTifftag = -1;
				int iTiffType = -1;
				int iTiffLength = 0;
				for (int iMonoImagePos = iMonoImageTop; iMonoImagePos < abyMonoImage.Length; iMonoImagePos++)
				{
					// The scan stops without patching once fewer than 8 bytes remain from the
					// current position.
					if ((iMonoImagePos + 7) >= abyMonoImage.Length)
					{
						break;
					}

					iTifftag = GetInteger(abyMonoImage, iMonoImagePos, 2, useLittleEndian);

					iTiffType = GetInteger(abyMonoImage, iMonoImagePos + 2, 2, useLittleEndian);

					iTiffLength = GetInteger(abyMonoImage, iMonoImagePos + 4, 4, useLittleEndian);

					if (iTifftag != 262)
					{
						if ((iTiffType == 2)
							|| (iTifftag == 273)
							|| (iTifftag == 279))
						{
							iTiffLength = 1;
						}
						// Together with the loop's own increment, this advances 8 + 4×count bytes.
						// The count is forced to 1 for type 2 and for tags 273 and 279, so those
						// entries move exactly 12 bytes. For example, a count of 3 on any other
						// tag moves 20.
						iMonoImagePos = iMonoImagePos + 7 + iTiffLength * 4;
					}
					else
					{
						// Only a value of 1 is rewritten; any other value leaves the default bytes
						// unchanged.
						if (GetInteger(abyMonoImage, iMonoImagePos + 8, 4, useLittleEndian) != 1)
						{
							//デフォルトのTIFF画像異常
							break;
						}
						// The low-order byte comes first in little-endian order and last in
						// big-endian order; zeroing it turns the value 1 into 0.
						if (useLittleEndian == true)
						{
							abyMonoImage[iMonoImagePos + 8] = 0x00;
						}
						else
						{
							abyMonoImage[iMonoImagePos + 11] = 0x00;
						}
						break;
					}
				}

				//デフォルトのTIFF画像と白黒画像データを組み合わせて新しいTIFF画像を作成
				Bitmap objBmp = new Bitmap(new MemoryStream(abyMonoImage));
				// The rendered bitmap's resolution is copied so the saved file carries it, rather
				// than whatever the reloaded bytes report.
				objBmp.SetResolution(objRendered.HorizontalResolution, objRendered.VerticalResolution);
				stMemoryStream = new MemoryStream();
				try
				{
					objBmp.Save(stMemoryStream, imageEncoder, objEncode);
				}
				catch (System.Exception )
				{
					throw;
				}
			}
			else
			{
				try
				{
					// Images that are not 1-bit are saved directly, with the parameters from
					// CreateEncodeParam.
					objRendered.Save(stMemoryStream, imageEncoder, objEncode);
				}
				catch (System.Exception )
				{
					// Nor an 8-bit indexed (grayscale) TIFF: the image is written as an RGB one.
					stMemoryStream = new MemoryStream();
					new Bitmap(objRendered).Save(stMemoryStream, imageEncoder, objEncode);
				}
			}
			return stMemoryStream.ToArray();
		}

		/// <summary>
		/// 画像変換(byte[],Bitmap)のパラメータの設定
		/// </summary>
		/// <param name="objImage">変換対象画像データ</param>
		/// <returns>エンコードパラメータ</returns>
		protected override EncoderParameters
		CreateEncodeParam(ImageData objImage)
		{
			EncoderParameters objEncode = new EncoderParameters(1);
			// Color 1 requests CCITT4 compression and every other color none. If building the
			// parameter throws, the slot is left unset and the save uses it that way.
			if (objImage.GetColor() == 1)
			{
				try
				{
					objEncode.Param[0] = new EncoderParameter(
						Encoder.Compression,
						(Int32)EncoderValue.CompressionCCITT4);
				}
				catch (System.Exception )
				{
				}
			}
			else
			{
				try
				{
					objEncode.Param[0] = new EncoderParameter(
						Encoder.Compression,
						(Int32)EncoderValue.CompressionNone);
				}
				catch (System.Exception )
				{
				}
			}
			return objEncode;
		}

		/// <summary>
		/// 画像変換(byte[]→Bitmap)。
		/// </summary>
		/// <param name="objImage">変換対象画像データオブジェクト</param>
		/// <returns>Bitmapオブジェクト</returns>
		/// <see>CommonCodec.DecodeImage</see>
		protected override Bitmap DecodeImage(ImageDataStruct objImage)
		{
			Bitmap objRendered = null;
			// Only 1-bit data gets byte patching; other colors go straight to the base decoder.
			if (objImage.GetColor() == 1)
			{
				byte[] abyImageData = objImage.GetData();
				bool useLittleEndian = false;
				bool bIsMonoFile = false;

				if ((abyImageData[0] == 0x49) && (abyImageData[1] == 0x49))
				{	// II(LittleEndian)
					useLittleEndian = true;
				}

				//IFD位置取得
				int iIfdPosition = 0;
				// This is the same directory scan as in EncodeImage, but it only reads the value
				// of the tag 262 entry.
				iIfdPosition = GetInteger(abyImageData, 4, 4, useLittleEndian) + 2;

				//TIFF情報抽出
				int iTifftag = -1;
				int iTiffType = -1;
				int iTiffLength = 0;
				int iTiffData = 0;
				for (int i = iIfdPosition; i < abyImageData.Length; i++)
				{
					if ((i + 7) >= abyImageData.Length)
					{
						break;
					}

					iTifftag = GetInteger(abyImageData, i, 2, useLittleEndian);

					iTiffType = GetInteger(abyImageData, i + 2, 2, useLittleEndian);

					iTiffLength = GetInteger(abyImageData, i + 4, 4, useLittleEndian);

					if (iTifftag != 262)
					{
						if ((iTiffType == 2)
							|| (iTifftag == 273)
							|| (iTifftag == 279))
						{
							iTiffLength = 1;
						}
						i = i + 7 + iTiffLength * 4;
					}
					else
					{
						iTiffData = GetInteger(abyImageData, i + 8, 4, useLittleEndian);
						// Any nonzero value leaves the data unchanged; only 0 triggers the rewrite
						// below.
						if (iTiffData != 0x0000)
						{
							break;
						}
						bIsMonoFile = true;
						break;
					}
				}
				if (bIsMonoFile == true)
				{
					MemoryStream objMemStream = new MemoryStream(abyImageData);
					objRendered = new Bitmap(objMemStream);
					// The file is loaded and re-saved without compression so the strip bytes can
					// be flipped in place.
					objMemStream = new MemoryStream();
					EncoderParameters objEncode = new EncoderParameters(1);
					objEncode.Param[0] = new EncoderParameter(
						Encoder.Compression,
						(Int32)EncoderValue.CompressionNone);

					ImageCodecInfo imageEncoder = null;
					foreach (ImageCodecInfo imageCodec in ImageCodecInfo.GetImageEncoders())
					{
						if (imageCodec.MimeType.Equals(m_strFormatString))
						{
							imageEncoder = imageCodec;
							break;
						}
					}
					objRendered.Save(objMemStream, imageEncoder, objEncode);
					byte[] abyMonoImage = objMemStream.ToArray();

					//IFD位置取得
					useLittleEndian = false;
					if ((abyMonoImage[0] == 0x49) && (abyMonoImage[1] == 0x49))
					{	// II(LittleEndian)
						useLittleEndian = true;
					}
					// Here the offset is used as it is: the entry count is read there, entries
					// start 2 bytes later, and the loop stops after that many entries.
					iIfdPosition = GetInteger(abyMonoImage, 4, 4, useLittleEndian);

					int iIfdCount = -1;
					iIfdCount = GetInteger(abyMonoImage, iIfdPosition, 2, useLittleEndian);

					int iIfdIndex = 0;
					int[] aiStripOffsetData = null;
					int[] aiStripByteData = null;

					for (int i = iIfdPosition + 2; i < abyMonoImage.Length; i++)
					{
						if ((iIfdIndex >= iIfdCount) || ((i + 7) >= abyMonoImage.Length))
						{
							break;
						}

						iTifftag = GetInteger(abyMonoImage, i, 2, useLittleEndian);

						iTiffType = GetInteger(abyMonoImage, i + 2, 2, useLittleEndian);

						iTiffLength = GetInteger(abyMonoImage, i + 4, 4, useLittleEndian);
						if (iTiffType == 2)
						{
							iTiffLength = 1;
						}

						if (iTifftag == 273)
						{
							iTiffData = GetInteger(abyMonoImage, i + 8, 4, useLittleEndian);

							// With a count of 1 the value sits in the entry itself; with more, the
							// entry holds the offset of a list of 4-byte values, read here.
							// Resetting the count to 1 makes the step below skip only the 12-byte
							// entry.
							aiStripOffsetData = new int[iTiffLength];
							if (iTiffLength == 1)
							{
								aiStripOffsetData[0] = iTiffData;
							}
							else
							{
								for (int iTiffIndex = 0; iTiffIndex < iTiffLength; iTiffIndex++)
								{
									aiStripOffsetData[iTiffIndex] = GetInteger(abyMonoImage, iTiffData, 4, useLittleEndian);
									iTiffData = iTiffData + 4;
								}
							}
							iTiffLength = 1;
						}

						if (iTifftag == 279)
						{
							iTiffData = GetInteger(abyMonoImage, i + 8, 4, useLittleEndian);

							aiStripByteData = new int[iTiffLength];
							if (iTiffLength == 1)
							{
								aiStripByteData[0] = iTiffData;
							}
							else
							{
								for (int iTiffIndex = 0; iTiffIndex < iTiffLength; iTiffIndex++)
								{
									aiStripByteData[iTiffIndex] = GetInteger(abyMonoImage, iTiffData, 4, useLittleEndian);
									iTiffData = iTiffData + 4;
								}
							}
							iTiffLength = 1;
						}

						if (iTifftag == 262)
						{
							if (useLittleEndian == true)
							{
								// Sets the low-order byte of the tag 262 value to 1, the reverse
								// of the change made in EncodeImage.
								abyMonoImage[i + 8] = 0x01;
							}
							else
							{
								abyMonoImage[i + 11] = 0x01;
							}
						}
						i = i + 7 + iTiffLength * 4;
						iIfdIndex++;
					}
					int iHighByte = 0x00;
					int iLowByte = 0x00;
					// Flips every bit in each range, so 0x0F becomes 0xF0. Range i starts at
					// aiStripOffsetData[i] and runs for aiStripByteData[i] bytes. Both tags must
					// have been seen for this loop to run.
					for (int i = 0; i < aiStripOffsetData.Length; i++)
					{
						iLowByte = aiStripOffsetData[i];
						for (int j = 0; j < ((int)aiStripByteData.GetValue(i)); j++)
						{
							iHighByte = Convert.ToInt32(~(abyMonoImage[iLowByte + j]));
							abyMonoImage[iLowByte + j] = Convert.ToByte(iHighByte & 0xFF);
						}
					}
					// The patched bytes replace the input so base.DecodeImage reads them; the
					// bitmap loaded above is not used further.
					objImage.SetData(abyMonoImage);
				}
			}

			objRendered = base.DecodeImage(objImage);

			if (objImage.GetColor() == 1)
			{
				// Mono's System.Drawing decodes every TIFF to RGB: its dark pixels are the set bits of a 1-bit image.
				if (objRendered.PixelFormat != PixelFormat.Format1bppIndexed)
				{
					objRendered = ToIndexed(objRendered, PixelFormat.Format1bppIndexed);
				}
				ColorPalette objPallet = objRendered.Palette;
				// Index 0 is white and index 1 black, so the bits ToIndexed sets for dark pixels
				// draw black.
				objPallet.Entries[0] = Color.FromArgb(255, 255, 255);
				objPallet.Entries[1] = Color.FromArgb(0, 0, 0);
				// Palette returns a copy, so the edited palette must be assigned back.
				objRendered.Palette = objPallet;
			}
			else if ((objImage.GetColor() == 2) && (objRendered.PixelFormat != PixelFormat.Format8bppIndexed))
			{
				// And a grayscale one: its gray levels are the indexes of an 8-bit image with a gray palette.
				objRendered = ToIndexed(objRendered, PixelFormat.Format8bppIndexed);
				ColorPalette objGray = objRendered.Palette;
				ImageHelper.GetGrayscalePalette(objGray);
				objRendered.Palette = objGray;
			}
			return objRendered;
		}

		/// <summary>
		/// A 1-bit or 8-bit image of an RGB one (24 or 32 bits a pixel): in 1 bit a pixel darker than half is a set
		/// bit, in 8 a pixel's byte is its gray level.
		/// </summary>
		protected virtual Bitmap ToIndexed(Bitmap objColor, PixelFormat objFormat)
		{
			// iPixel is the source's bytes per pixel: 3 for 24-bit, 4 for 32-bit. Only the first
			// three bytes of each pixel are averaged, so channel order does not affect the level.
			int iRow = ImageHelper.GetRasterRowLength(objColor.Width, objFormat);
			int iPixel = Image.GetPixelFormatSize(objColor.PixelFormat) / 8;
			byte[] abyRows = new byte[iRow * objColor.Height];
			BitmapData objData = objColor.LockBits(new Rectangle(Point.Empty, objColor.Size), ImageLockMode.ReadOnly, objColor.PixelFormat);
			// The locked pixels are copied out and unlocked before the loop; the stride kept in
			// objData is still used for indexing.
			byte[] abyColor = new byte[objData.Stride * objColor.Height];
			System.Runtime.InteropServices.Marshal.Copy(objData.Scan0, abyColor, 0, abyColor.Length);
			objColor.UnlockBits(objData);
			for (int y = 0; y < objColor.Height; y++)
			{
				for (int x = 0; x < objColor.Width; x++)
				{
					int i = y * objData.Stride + x * iPixel;
					// For example, bytes 30, 60 and 90 give level 60. In 8 bits that is the stored
					// byte; in 1 bit it is below 128, so it sets a bit.
					int iLevel = (abyColor[i] + abyColor[i + 1] + abyColor[i + 2]) / 3;
					if (objFormat == PixelFormat.Format8bppIndexed)
					{
						abyRows[y * iRow + x] = (byte)iLevel;
					}
					else if (iLevel < 128)
					{
						// Bit 0x80 is the leftmost pixel of each byte; for example, x = 10 sets
						// 0x20 in byte 1 of the row. The buffer starts zeroed, so light pixels
						// stay 0.
						abyRows[y * iRow + x / 8] |= (byte)(0x80 >> (x % 8));
					}
				}
			}
			Bitmap objIndexed = new Bitmap(objColor.Width, objColor.Height, objFormat);
			ImageHelper.DrawImage(objIndexed, new Rectangle(Point.Empty, objIndexed.Size), abyRows);
			objIndexed.SetResolution(objColor.HorizontalResolution, objColor.VerticalResolution);
			return objIndexed;
		}

		/// <summary>
		/// バイナリから値を取得
		/// </summary>
		/// <param name="abyData">元のデータ</param>
		/// <param name="iOffset">データのオフセット位置</param>
		/// <param name="iLength">データのバイト数</param>
		/// <param name="bLittleEndian">エンディアン</param>
		/// <returns>取得した値</returns>
		protected virtual int GetInteger(byte[] abyData, int iOffset, int iLength, bool bLittleEndian)
		{
			int iResult = 0;
			for (int i = 0; i < iLength; i++)
			{
				// Little-endian places byte i at bits 8i, while big-endian shifts earlier bytes
				// up. For example, bytes 0x2A 0x00 read as 42 little-endian and 10752 big-endian.
				if (bLittleEndian == true)
				{
					iResult = iResult | ((abyData[iOffset + i] & 0xFF) << (i * 8));
				}
				else
				{
					iResult = iResult << 8;
					iResult = iResult | (byte)(abyData[iOffset + i] & 0xFF);
				}
			}
			return iResult;
		}
	}
}
