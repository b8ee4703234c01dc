/*
 * Static helpers for indexed bitmaps built on System.Drawing: palettes, resizing, clipping, and
 * reading or writing raw pixel rows. A static constructor fills shared gray and mono colour arrays
 * plus reverse tables from colour to index, which the palette methods and ResizeImage use. Pixel
 * data moves between methods as packed byte arrays whose rows are GetRasterRowLength bytes long
 * with no stride padding. GetRasterData produces such an array from a region, DrawImage writes one
 * back, and ClipImage copies the output of GetRasterData into a new bitmap.
 */
using System;
using Bitmap = System.Drawing.Bitmap;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Marshal = System.Runtime.InteropServices.Marshal;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Convert = System.Convert;
using Hashtable = System.Collections.Hashtable;
using ColorPalette = System.Drawing.Imaging.ColorPalette;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using ImageLockMode = System.Drawing.Imaging.ImageLockMode;
using BitmapData = System.Drawing.Imaging.BitmapData;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	public class ImageHelper
	{
		protected static Color[] m_aobjGrayColors;
		protected static Color[] m_aobjMonoColors;
		/// <summary>
		/// Keys are exact ARGB colours, so a lookup succeeds only for fully opaque colours whose
		/// red, green and blue are equal, each giving its gray level as the value.
		/// </summary>
		protected static Hashtable m_tblGrayColors;
		protected static Hashtable m_tblMonoColors;

		static ImageHelper()
        {
        	m_aobjGrayColors = new Color[256];
        	m_tblGrayColors = new Hashtable();
        	for (int x = 0; x < 256; x++) {
        		m_aobjGrayColors[x] = Color.FromArgb(x, x, x);
        		m_tblGrayColors.Add(m_aobjGrayColors[x], x);
        	}
        	// Index 0 is white and index 1 is black, so in 1bpp data a set bit means black.
        	m_aobjMonoColors = new Color[2];
        	m_aobjMonoColors[0] = Color.FromArgb(255, Color.White);
        	m_aobjMonoColors[1] = Color.FromArgb(255, Color.Black);
        	m_tblMonoColors = new Hashtable();
        	m_tblMonoColors.Add(m_aobjMonoColors[0], 0);
        	m_tblMonoColors.Add(m_aobjMonoColors[1], 1);
        }

        protected ImageHelper()
        {
        }

        /// <summary>
        /// Writes into the palette's Entries array, so the change reaches a bitmap only when the
        /// palette is assigned back to its Palette property, as ClipImage does.
        /// </summary>
        public static void GetGrayscalePalette(ColorPalette objPalette)
        {
			CopyPalette(m_aobjGrayColors, objPalette.Entries);
        }

        public static void GetMonoPalette(ColorPalette objPalette)
        {
			CopyPalette(m_aobjMonoColors, objPalette.Entries);
        }

        /// <summary>
        /// Copies as many entries as the shorter array holds, forcing full alpha; extra destination
        /// entries are left unchanged. For example, the 256 grays into a 2-entry palette copy only
        /// gray levels 0 and 1.
        /// </summary>
        protected static void CopyPalette(Color[] aobjSourse, Color[] abojDest)
        {
        	int iCount = aobjSourse.Length;
        	if (abojDest.Length < iCount) {
        		iCount = abojDest.Length;
        	}
        	for (int i = 0; i < iCount; i++) {
        		abojDest[i] = Color.FromArgb(255, aobjSourse[i]);
        	}
        }

        public static Bitmap ResizeImage(Bitmap objImage, int iWidth, int iHeight)
        {
        	// GDI+ does the scaling into a scratch bitmap; this constructor yields 32bpp ARGB,
        	// which is why the loop below reads 4 bytes per pixel in B, G, R, A order.
        	Bitmap objScratch = new Bitmap(objImage, iWidth, iHeight);

            Bitmap objDest = new Bitmap(iWidth, iHeight, objImage.PixelFormat);
            ColorPalette objPalette = objImage.Palette;
            objDest.Palette = objPalette;

			// The output buffer uses the unpadded row length of the original pixel format.
			int iRowLength = GetRasterRowLength(iWidth, objImage.PixelFormat);
        	byte[] abyData = new byte[iRowLength * iHeight];
			int x;
			int y = 0;
        	byte byPos = 0;
			int iIndex = 0;
			int iDataIndex = 0;
			Color objColor = Color.Empty;

        	BitmapData objCopySrc = objScratch.LockBits(new Rectangle(Point.Empty, objScratch.Size), ImageLockMode.ReadOnly, objScratch.PixelFormat);
			byte[] abyCopySrc = new byte[objCopySrc.Stride * iHeight];
			Marshal.Copy(objCopySrc.Scan0, abyCopySrc, 0, abyCopySrc.Length);
        	
			int iStride = objCopySrc.Stride;
        	for (y = 0; y < iHeight; y++) {
				// Moves the pixels of a partial last byte of the previous row to its high bits.
				if (byPos > 0) {
					abyData[iDataIndex] = Convert.ToByte(abyData[iDataIndex] << (8 - byPos));
				}
        		byPos = 0;
				// Each row restarts at its own offset. For example, width 10 in 1bpp gives a
				// 2-byte row: the first byte holds pixels 0 to 7, and the second holds pixels 8
				// and 9 in its high bits after the shift above.
				iDataIndex = y * iRowLength;
        		// x walks the scratch stride 4 bytes at a time; for 32bpp the stride is width
        		// times 4, so each step is one pixel and iIndex runs on contiguously across rows.
        		for (x = 0; x < iStride; x += 4) {
        			objColor = Color.FromArgb(abyCopySrc[iIndex+3], abyCopySrc[iIndex+2], abyCopySrc[iIndex+1], abyCopySrc[iIndex]);
        			if(objImage.PixelFormat == PixelFormat.Format1bppIndexed) {
        				// Looks up the exact colour in the mono table; a colour that is neither
        				// pure white nor pure black has no entry and the lookup gives null. The
        				// bit is shifted in at the low bit, so the first pixel of each byte ends in the
        				// high bit.
        				abyData[iDataIndex] = Convert.ToByte((abyData[iDataIndex] << 1) | Convert.ToByte(m_tblMonoColors[objColor]));
        				// byPos counts the bits filled in the current byte; after 8, writing moves
        				// on to the next byte.
        				byPos++;
        				if(byPos >= 8) {
        					byPos = 0;
        					iDataIndex++;
        				}
        			} else {
        				// Any format other than 1bpp is handled as one gray byte per pixel; a
        				// colour that is not an exact gray gives null, which Convert.ToByte turns
        				// into 0.
        				abyData[iDataIndex] = Convert.ToByte(m_tblGrayColors[objColor]);
        				iDataIndex++;
        			}
        			iIndex += 4;
        		}
        	}
        	// Aligns the last row's partial byte, which the start-of-row step inside the loop
        	// never reaches.
        	if (byPos > 0) {
        		abyData[iDataIndex] = Convert.ToByte(abyData[iDataIndex] << (8 - byPos));
        	}
        	objScratch.UnlockBits(objCopySrc);

        	// Rows are copied one at a time because the destination stride can be wider than the
        	// unpadded row.
        	BitmapData objCopyDest = objDest.LockBits(new Rectangle(Point.Empty, objDest.Size), ImageLockMode.WriteOnly, objDest.PixelFormat);
        	IntPtr objPtr = new IntPtr(objCopyDest.Scan0.ToInt64());
        	y = 0;
        	iIndex = 0;
        	while (y < iHeight) {
        		Marshal.Copy(abyData, iIndex, objPtr, iRowLength);
        		objPtr = new IntPtr(objPtr.ToInt64() + objCopyDest.Stride);
        		y++;
        		iIndex += iRowLength;
        	}
        	objDest.UnlockBits(objCopyDest);

        	return objDest;
        }

        /// <summary>
        /// Builds a bitmap the size of the rectangle in the source's pixel format, copies the
        /// palette when there is one, and fills it with the source region's packed rows.
        /// </summary>
        public static Bitmap ClipImage(Bitmap objImage, Rectangle objRect)
        {
        	Bitmap rCanvas = new Bitmap(objRect.Width, objRect.Height, objImage.PixelFormat);
			// Formats without a palette report zero entries; otherwise the canvas palette is
			// filled and then assigned back so the change reaches the bitmap.
			if (objImage.Palette.Entries.Length != 0)
			{
				ColorPalette objPalette = rCanvas.Palette;
				CopyPalette(objImage.Palette.Entries, objPalette.Entries);
				rCanvas.Palette = objPalette;
			}
			
			byte[] abyData = GetRasterData(objImage, objRect);

			BitmapData objCopyDest = rCanvas.LockBits(new Rectangle(Point.Empty, rCanvas.Size), ImageLockMode.WriteOnly, rCanvas.PixelFormat);
			int iRowLength = GetRasterRowLength(objRect.Width, rCanvas.PixelFormat);
			IntPtr objPtr = new IntPtr(objCopyDest.Scan0.ToInt64());
			{
				int y = 0;
				{
					int iIndex = 0;
					// The locked height equals objRect.Height, so exactly one packed row of
					// abyData is consumed per bitmap row.
					while (y < objCopyDest.Height) {
						Marshal.Copy(abyData, iIndex, objPtr, iRowLength);
						objPtr = new IntPtr(objPtr.ToInt64() + objCopyDest.Stride);
						y++;
						iIndex += iRowLength;
					}
					rCanvas.UnlockBits(objCopyDest);

					// Carries over the source's horizontal and vertical resolution.
					rCanvas.SetResolution(objImage.HorizontalResolution, objImage.VerticalResolution);

					return rCanvas;
				}
			}
        }

        /// <summary>
        /// The inverse of GetRasterData. abyData must hold at least iRowLength times objRect.Height
        /// bytes.
        /// </summary>
        public static void DrawImage(Bitmap objImage, Rectangle objRect, byte[] abyData)
        {
        	BitmapData objCopyDest = objImage.LockBits(objRect, ImageLockMode.WriteOnly, objImage.PixelFormat);
        	int iRowLength = GetRasterRowLength(objRect.Width, objImage.PixelFormat);
        	int iRasterLength = iRowLength * objRect.Height;

			// Width is in pixels and stride is in bytes, so they match only for one-byte-per-pixel
			// formats whose rows carry no padding, such as 8bpp with width 400. In that case one
			// block copy is enough; otherwise rows are copied one by one.
			if (objRect.Width != objCopyDest.Stride) {
				IntPtr objPtr = new IntPtr(objCopyDest.Scan0.ToInt64());
				{
					int y = 0;
					{
						int iIndex = 0;
						while (y < objCopyDest.Height) {
							if (y >= objRect.Height) {
								break;
							}
							Marshal.Copy(abyData, iIndex, objPtr, iRowLength);
							objPtr = new IntPtr(objPtr.ToInt64() + objCopyDest.Stride);
							y++;
							iIndex += iRowLength;
						}
					}

				}
			} else {
				Marshal.Copy(abyData, 0, objCopyDest.Scan0, iRasterLength);
			}

			objImage.UnlockBits(objCopyDest);
        }

		/// <summary>
		/// Drops stride padding from the region. For example, an 8bpp region 10 wide and 3 tall
		/// locks with a 12-byte stride and returns 30 bytes.
		/// </summary>
		public static byte[] GetRasterData(Bitmap objImage, Rectangle objRect)
		{
			BitmapData objCopySrc = objImage.LockBits(objRect, ImageLockMode.ReadOnly, objImage.PixelFormat);
			int iRowLength = GetRasterRowLength(objRect.Width, objImage.PixelFormat);
			byte[] abyData = new byte[iRowLength * objRect.Height];
			if (objRect.Width != objCopySrc.Stride) {
				IntPtr objPtr = new IntPtr(objCopySrc.Scan0.ToInt64());
				{
					int y = 0;
					{
						int iIndex = 0;
						while (y < objCopySrc.Height) {
							// The locked height already equals objRect.Height, so this is a second
							// guard on the row count.
							if (y >= objRect.Height) {
								break;
							}
							Marshal.Copy(objPtr, abyData, iIndex, iRowLength);
							objPtr = new IntPtr(objPtr.ToInt64() + objCopySrc.Stride);
							y++;
							iIndex += iRowLength;
						}
					}
				}
			} else {
				Marshal.Copy(objCopySrc.Scan0, abyData, 0, abyData.Length);
			}
			objImage.UnlockBits(objCopySrc);
			return abyData;
		}

		/// <summary>
		/// One byte per pixel, or for 1bpp eight pixels per byte rounded up, so width 10 gives 2;
		/// every other format is counted at one byte per pixel.
		/// </summary>
		public static int GetRasterRowLength(int iWidth, PixelFormat objPixelFormat)
		{
			int iRowLength = iWidth;
			if (objPixelFormat == PixelFormat.Format1bppIndexed) {
				iRowLength = (iRowLength + 7) / 8;
			}
			return iRowLength;
		}
    }
}
