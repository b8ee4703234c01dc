/*
 * Static helpers that move pixel data between GDI+ bitmaps and plain byte arrays: reading a
 * rectangle's raster into a tightly packed array, writing one back, clipping, resizing and filling
 * palettes. Row lengths come from GetRasterRowLength, which counts one byte per pixel except for
 * 1-bit images. Copies step through each locked bitmap by its stride, so the arrays carry no row
 * padding. A static constructor builds gray and black-and-white color tables once, and ResizeImage
 * looks pixels up in them to turn colors back into palette indexes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
    /// <summary>
    /// イメージ処理に関するユーティリティメソッドを実装する
    /// </summary>
    public class ImageHelper
    {
        #region メンバ変数

        /// <summary>
        /// グレースケール色配列
        /// </summary>
        protected static Color[] m_aobjGrayColors;
        /// <summary>
        /// 白黒色配列
        /// </summary>
        protected static Color[] m_aobjMonoColors;
        /// <summary>
        /// グレースケール色テーブル
        /// </summary>
        protected static Hashtable m_tblGrayColors;
        /// <summary>
        /// 白黒色テーブル
        /// </summary>
        protected static Hashtable m_tblMonoColors;

        #endregion
        #region モジュールコンストラクタ

        /// <summary>
        /// モジュールコンストラクタ
        /// </summary>
        static ImageHelper()
        {
            // Grayscale
            m_aobjGrayColors = new Color[256];
            // Maps each gray color back to its level, 0 to 255; this is the reverse of the array
            // filled alongside it.
            m_tblGrayColors = new Hashtable();
            for (int i = 0; i < 256; ++ i)
            {
                m_aobjGrayColors[i] = Color.FromArgb(i, i, i);
                m_tblGrayColors.Add(m_aobjGrayColors[i], i);
            }

            // Mono
            m_aobjMonoColors = new Color[2];
            // Index 0 is white and index 1 is black, so a set bit in a 1-bit image means black.
            m_aobjMonoColors[0] = Color.FromArgb(255, Color.White);
            m_aobjMonoColors[1] = Color.FromArgb(255, Color.Black);
            m_tblMonoColors = new Hashtable();
            m_tblMonoColors.Add(m_aobjMonoColors[0], 0);
            m_tblMonoColors.Add(m_aobjMonoColors[1], 1);
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected ImageHelper()
        {
        }
        #endregion
		
        #region 静的メソッド

        /// <summary>
        /// グレイスケールのカラーパレットを取得する
        /// </summary>
        /// <param name="objPalette">カラーパレット</param>
        public static void GetGrayscalePalette(ColorPalette objPalette)
        {
            // The palette's entries are filled in place. A palette read from a bitmap must be
            // assigned back to it before the colors take effect, as ClipImage does.
            CopyPalette(m_aobjGrayColors, objPalette.Entries);
        }


        /// <summary>
        /// 白黒のカラーパレットを取得する
        /// </summary>
        /// <param name="objPalette">カラーパレット</param>
        public static void GetMonoPalette(ColorPalette objPalette)
        {
            CopyPalette(m_aobjMonoColors, objPalette.Entries);
        }

        /// <summary>
        /// カラーパレットをコピーする
        /// </summary>
        /// <param name="aobjSourse">コピー元</param>
        /// <param name="abojDest">コピー先</param>
        protected static void CopyPalette(Color[] aobjSourse, Color[] abojDest)
        {
            // Copies only as many entries as both arrays hold, and forces every copied color to be
            // opaque.
            int cnt = aobjSourse.Length;
            if (abojDest.Length < cnt)
                cnt = abojDest.Length;

            for (int i = 0; i < cnt; ++ i)
            {
				abojDest[i] = Color.FromArgb( 255, aobjSourse[i] );
            }
        }

        /// <summary>
        /// 画像をリサイズする
        /// </summary>
        /// <param name="objImage">リサイズするイメージへのポインタ</param>
        /// <param name="iWidth">新しい幅ピクセル数</param>
        /// <param name="iHeight">新しい高さ(ピクセル数)</param>
        /// <returns>原寸に比例した大きさの新規イメージ</returns>
        public static Bitmap ResizeImage(Bitmap objImage, int iWidth, int iHeight)
        {
            // The scaled copy made by this Bitmap constructor has 32 bits per pixel, which is why
            // the loop below reads four bytes per pixel in the order blue, green, red, alpha.
            Bitmap objTemp = new Bitmap(objImage, iWidth, iHeight);
            Bitmap objResult = new Bitmap(iWidth, iHeight, objImage.PixelFormat);
            ColorPalette pl = objImage.Palette;
            objResult.Palette = pl;

            int dstRowLen = GetRasterRowLength(iWidth, objImage.PixelFormat);
            byte[] pDstImg = new byte[dstRowLen * iHeight];
            int col = 0;
            int row = 0;
            byte workBits = 0;
            int offsetDst = 0;
            int offsetSrc = 0;
            Color c = Color.Empty;
        
            BitmapData srcImageData = objTemp.LockBits(new Rectangle(Point.Empty, objTemp.Size), 
            	ImageLockMode.ReadOnly, objTemp.PixelFormat);
            byte[] pSrcImg = new byte[srcImageData.Stride * iHeight];
            Marshal.Copy(srcImageData.Scan0, pSrcImg, 0, pSrcImg.Length);
            // For 32-bit pixels the stride is the width times four, so stepping col by 4 up to the
            // stride visits each pixel of a row once.
            int srcWidth = srcImageData.Stride;

            for (row = 0; row < iHeight; ++ row)
            {
                // A partly filled byte left over from the previous row is shifted up so that its
                // pixels start at the high bit. Example: width 10 leaves 2 bits, which are shifted
                // left by 6.
                if (workBits > 0)                              // 下位ビットが整理できているか
                {
                    pDstImg[offsetDst] = Convert.ToByte((pDstImg[offsetDst] << (8 - workBits)));   // 下位ビットを整理するための暫定処理
                }
                workBits = 0;
                offsetDst = (row * dstRowLen);

                for (col = 0; col < srcWidth; col += 4)
                {
                    c = Color.FromArgb(pSrcImg[offsetSrc + 3], pSrcImg[offsetSrc + 2],
                        pSrcImg[offsetSrc + 1], pSrcImg[offsetSrc]);
                    // Colors are turned back into palette indexes through the tables. A color
                    // missing from a table gives null, which Convert.ToByte turns into 0: white
                    // for 1-bit images and black for gray.
                    if (objImage.PixelFormat == PixelFormat.Format1bppIndexed)
                    {
                        // Mono bits are shifted in at the low bit, so the first pixel of each byte ends in the high bit.
                        pDstImg[offsetDst] = Convert.ToByte((pDstImg[offsetDst] << 1) | Convert.ToByte(m_tblMonoColors[c]));
                        ++ workBits;

                        if (workBits >= 8)                  // もし、下位ビットに１バイト分データを設定し終えていたら
                        {
                            workBits = 0;
                            ++ offsetDst;
                        }
                    }
                    else
                    {
                        // Any other format is written as one gray-level byte per pixel.
                        pDstImg[offsetDst] = Convert.ToByte(m_tblGrayColors[c]);
                        ++ offsetDst;
                    }
                
                    offsetSrc += 4;
                }
            } // end for height
            // The last row's partial byte is aligned here, because no later row start will do it.
            if (workBits > 0)
            {
                pDstImg[offsetDst] = Convert.ToByte((pDstImg[offsetDst] << (8 - workBits)));
            }

            objTemp.UnlockBits(srcImageData);

         

            BitmapData dstImageData = objResult.LockBits(new Rectangle(Point.Empty, 
            	objResult.Size), ImageLockMode.WriteOnly, objResult.PixelFormat);
            IntPtr pDstRaster32 = new IntPtr(dstImageData.Scan0.ToInt64());
            // The packed array holds dstRowLen bytes per row while bitmap rows lie a stride apart,
            // so rows are copied one at a time.
            for (row = 0, offsetDst = 0; row < iHeight; ++ row)
            {
                Marshal.Copy(pDstImg, offsetDst, pDstRaster32, dstRowLen);
                pDstRaster32 = new IntPtr(pDstRaster32.ToInt64() + dstImageData.Stride);
                offsetDst += dstRowLen;
            }

            objResult.UnlockBits(dstImageData);
            return objResult;
        }

        /// <summary>
        /// 画像をクリッピングする
        /// </summary>
        /// <param name="objImage">クリッピングするイメージへのポインタ</param>
        /// <param name="objRect">クリッピングする矩形領域</param>
        /// <returns>クリッピング後の画像</returns>
        public static Bitmap ClipImage(Bitmap objImage, Rectangle objRect)
        {
            Bitmap objResult = new Bitmap(objRect.Width, objRect.Height, objImage.PixelFormat);

            // カラーパレットをコピー
            if (objImage.Palette.Entries.Length > 0)
            {
                ColorPalette objPalette = objResult.Palette;
                CopyPalette(objImage.Palette.Entries, objPalette.Entries);
                objResult.Palette = objPalette;
            }

            // The rectangle must lie inside the source, because exactly that area is locked;
            // ConvertImage clips it to the image bounds first.
            byte[] abyData = GetRasterData(objImage, objRect);

            BitmapData objSrc = objResult.LockBits(new Rectangle(Point.Empty, 
            	objResult.Size), ImageLockMode.WriteOnly, objResult.PixelFormat);
            int iLength = GetRasterRowLength(objRect.Width, objResult.PixelFormat);
            IntPtr ptr = new IntPtr(objSrc.Scan0.ToInt64());
            for (int row = 0, offset = 0; row < objSrc.Height; ++ row)
            {
                Marshal.Copy(abyData, offset, ptr, iLength);
                ptr = new IntPtr(ptr.ToInt64() + objSrc.Stride);
                offset += iLength;
            }

            objResult.UnlockBits(objSrc);
            // The source resolution is carried over, so the clipped image keeps its dots per inch.
            objResult.SetResolution(objImage.HorizontalResolution, objImage.VerticalResolution);
            return objResult;
        }

        /// <summary>
        /// 画像に指定されたデータを書き込む
        /// </summary>
        /// <param name="objImage">書き込む画像へのポインタ</param>
        /// <param name="objRect">書き込む矩形領域</param>
        /// <param name="abyData">書き込むデータ</param>
        public static void DrawImage(Bitmap objImage, Rectangle objRect, byte[] abyData)
        {
            // Get image data
            BitmapData objSrc = objImage.LockBits(objRect, ImageLockMode.WriteOnly, objImage.PixelFormat);

            int l1 = GetRasterRowLength(objRect.Width, objImage.PixelFormat);
            int l2 = l1 * objRect.Height;

            // When the rectangle width equals the stride, rows are contiguous in both places and
            // one copy writes them all. Otherwise each row of l1 packed bytes goes to the next
            // stride step.
            if (objRect.Width != objSrc.Stride)
            {
                IntPtr ptr32 = new IntPtr(objSrc.Scan0.ToInt64());

                int l3 = 0; 
                int l4 = 0; 
                while (l3 < objSrc.Height) 
                { 
                    // Stops after the rectangle's rows even if the locked area reports more.
                    if (l3 >= objRect.Height) 
                    { 
                        break; 
                    } 
                    Marshal.Copy(abyData, l4, ptr32, l1); 
                    ptr32 = new IntPtr(ptr32.ToInt64() + objSrc.Stride); 
                    ++ l3; 
                    l4 += l1; 
                }
            }
            else
            {
                Marshal.Copy(abyData, 0, objSrc.Scan0, l2);
            }

            objImage.UnlockBits(objSrc);
        }


        /// <summary>
        /// 画像から、指定された矩形のラスターデータを取得する
        /// </summary>
        /// <param name="objImage">ラスターデータを取得する画像へのポインタ</param>
        /// <param name="objRect">取得するラスターデータの矩形領域</param>
        /// <returns>取得したラスターデータ</returns>
        public static byte[] GetRasterData(Bitmap objImage, Rectangle objRect)
        {
            // Get image data
            BitmapData objSrc = objImage.LockBits(objRect, ImageLockMode.ReadOnly, objImage.PixelFormat);

            int iLength = GetRasterRowLength(objRect.Width, objImage.PixelFormat);
            // The result holds exactly iLength bytes per row, with no stride padding. Example: an
            // 8-bit rectangle 10 pixels wide has stride 12 but is returned with 10 bytes per row.
            byte[] abyData = new byte[iLength * objRect.Height];
            if (objRect.Width != objSrc.Stride)
            {
                IntPtr ptr = new IntPtr(objSrc.Scan0.ToInt64());
                for (int row = 0, offset = 0; row < objSrc.Height; ++ row)
                {
                    if (row >= objRect.Height)
                        break;

                    Marshal.Copy(ptr, abyData, offset, iLength);
                    ptr = new IntPtr(ptr.ToInt64() + objSrc.Stride);
                    offset += iLength;
                }
            }
            else
            {
                Marshal.Copy(objSrc.Scan0, abyData, 0, abyData.Length);
            }

            objImage.UnlockBits(objSrc);
            return abyData;
        }

        /// <summary>
        /// イメージの各ラスター行のバイト数を取得する
        /// </summary>
        /// <param name="iWidth">イメージラスターの幅（ピクセル）</param>
        /// <param name="objPixelFormat">ピクセルフォーマット</param>
        /// <returns>バイト数</returns>
        public static int GetRasterRowLength(int iWidth, PixelFormat objPixelFormat)
        {
            // Every format other than 1-bit is counted as one byte per pixel. Example: width 10
            // gives 10 bytes for 8-bit and 2 bytes for 1-bit.
            int iLength = iWidth;
            if (objPixelFormat == PixelFormat.Format1bppIndexed)
            {
                // 8ビットの境界線を揃える
                iLength = (iLength + 7) / 8;
            }

            return iLength;
        }
        #endregion
    }
}
