/*
 * Merges a barcode bitmap into a raster image and keeps the merged bitmap, its width, its height
 * and its left offset in fields that the getters return. Call UniteImageWithBarcode before the
 * getters, which otherwise return null or 0. Rows are packed eight pixels to a byte with the
 * leftmost pixel in the high bit. The method places the image and the barcode horizontally on the
 * page, aligns both vertically by the barcode's vertical position, and starts from a zero-filled
 * canvas onto which it copies the image. It then either ORs the barcode in, or first clears a
 * quiet zone around the barcode with AND masks and then copies the barcode in.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	
	/// <summary>
	/// バーコードとイメージの合成データを作成するためのクラス
	/// </summary>
	public class UnitedBarCodeImage
	{
        /// <summary>合成後のビットマップデータ</summary>
		protected byte[][] m_abyUnitedImage;
        /// <summary>合成後のビットマップ幅</summary>
		protected int m_iUnitedImageWidth;
        /// <summary>合成後のビットマップ高さ</summary>
		protected int m_iUnitedImageHeight;
        /// <summary>合成後のビットマップアライメント</summary>
		protected int m_iUnitedImageAlignment;
        ///<summary> バーコードの横方向の位置。合成後のイメージの左端からの相対位置</summary>
		protected int m_iBarCodeX;
        ///<summary> バーコードの縦方向の位置。合成後のイメージの上端からの相対位置</summary>
		protected int m_iBarCodeY;
        ///<summary> 合成前のイメージの横方向の位置。合成後のイメージの左端からの相対位置</summary>
		protected int m_iImageX;
        ///<summary> 合成前のイメージの縦方向の位置。合成後のイメージの上端からの相対位置</summary>
		protected int m_iImageY;

        ///<summary>QuietZoneの横方向の位置。合成後のイメージの左端からの相対位置</summary>
		protected int m_iQuietZoneX;
        ///<summary>QuietZoneの縦方向の位置。合成後のイメージの上端からの相対位置</summary>
		protected int m_iQuietZoneY;
        ///<summary>QuietZoneの横幅</summary>
		protected int m_iQuietZoneWidth;
        ///<summary>QuietZoneの高さ</summary>
		protected int m_iQuietZoneHeight;
		
        public UnitedBarCodeImage()
        {
            // 何もせず終了
		}
		
		/// <summary>
		/// 合成の結果作成されたイメージ配列をbyte配列で返します。
		/// 
		/// </summary>
		/// <returns>合成後イメージ配列を返す</returns>
		virtual public byte[][] GetUnitedImageData()
		{
			return m_abyUnitedImage;
		}
		
		/// <summary>
		/// 合成の結果作成されたイメージのアライメント位置を返します。
		/// 
		/// </summary>
		/// <returns>アライメント位置</returns>
		virtual public int GetUnitedImageAlignment()
		{
			return m_iUnitedImageAlignment;
		}
		
		/// <summary>
		/// 合成の結果作成されたイメージの横幅を返します。
		/// 
		/// </summary>
		/// <returns>横幅</returns>
		virtual public int GetUnitedImageWidth()
		{
			return m_iUnitedImageWidth;
		}
		
		/// <summary>
		/// 合成の結果作成されたイメージの縦幅を返します。
		/// 
		/// </summary>
		/// <returns>高さ</returns>
		virtual public int GetUnitedImageHeight()
		{
			return m_iUnitedImageHeight;
		}
		
		/// <summary>
		/// バーコードと、イメージを合成するメソッドです
		/// 
		/// </summary>
		/// <param name="objBarCodeImageStruct">合成するバーコード。</param>
		/// <param name="abyImageData">合成するイメージ。</param>
		/// <param name="iImageAlignment">合成対象イメージのプリントエリア左端からのアライメント。</param>
		/// <param name="iImageWidth">合成対象イメージの横幅。</param>
		/// <param name="iPageWidth">印刷エリアの横幅。</param>
		/// <exception cref="IllegalParameterException">引数が不正の場合はスローする</exception>
		virtual public void  UniteImageWithBarcode(BarCodeImageStruct objBarCodeImageStruct, byte[][] abyImageData, int iImageAlignment, int iImageWidth, int iPageWidth)
		{
			// イメージの高さがバーコードの高さより小さい場合の判定フラグ
			bool bDifferent = false;
			
			// イメージの高さ
			int iimgHeight = abyImageData.Length;
			
			// バーコードの高さ
			int iotherHeight = objBarCodeImageStruct.GetHeight();
			
			// バーコードの幅
			int iOtherWidth = objBarCodeImageStruct.GetWidth();
			
			// バーコードのアライメント
			int iOtherAlignment = objBarCodeImageStruct.GetAlignment();
			
			// バーコードの垂直方向のアライメント
			int iOtherVAlignment = objBarCodeImageStruct.GetVerticalPosition();
			
			// バーコードの周りの余白
			int iOtherLeftMargin = objBarCodeImageStruct.GetQuietZone();
			// All four margins start at the quiet-zone width and are then trimmed to the space
			// that is actually available.
			int iOtherRightMargin = objBarCodeImageStruct.GetQuietZone();
			int iOtherUpMargin = objBarCodeImageStruct.GetQuietZone();
			int iOtherDownMargin = objBarCodeImageStruct.GetQuietZone();
			
			// バーコードの元データ
			byte[][] otherImageData = objBarCodeImageStruct.GetImageData();
			
			// バーコードの透過設定
			bool bIsSeeThrough = false;
			// The flag is true when GetTransparent() is false; only in that case is a quiet zone
			// built and cleared around the barcode.
			if (!objBarCodeImageStruct.GetTransparent())
			{
				bIsSeeThrough = true;
			}
			
			if (iimgHeight < iotherHeight)
			{
				bDifferent = true;
			}
			
			int iLeft = 0;
			int iRight = 0;
			int iLeftImagePos = HorizontalAlignmenttoPosition(iPageWidth, iImageAlignment, iImageWidth);
			int iLeftOtherPos = HorizontalAlignmenttoPosition(iPageWidth, iOtherAlignment, iOtherWidth);

			if (bIsSeeThrough)
			{
				if (bDifferent == false)
				{
					// バーコードのマージンと、イメージが重なる合計のサイズ
					int iQuietZoneDif = iimgHeight - iotherHeight;
					
					// 垂直アライメント毎にバーコードの上下マージンを制限する
					switch (iOtherVAlignment)
					{
						
						case 1:  // ABOVE
								// バーコードの上マージン
								iOtherUpMargin = 0;
								if (iOtherDownMargin > iQuietZoneDif)
								{
									// バーコードの下マージン
									iOtherDownMargin = iQuietZoneDif;
								}
							
								break;
							
						case 2:  // CENTER
								iQuietZoneDif = (iQuietZoneDif/2);
								
								if (iOtherUpMargin > iQuietZoneDif)
								{
									iOtherUpMargin = iQuietZoneDif;
								}
								
								if (iOtherDownMargin > iQuietZoneDif)
								{
									iOtherDownMargin = iQuietZoneDif;
								}
							
								break;
							
						// Any other value is treated as below; VerticalAlignmenttoPosition later
						// rejects every value except 1, 2 and 4.
						default: 
								if (iOtherUpMargin > iQuietZoneDif)
								{
									iOtherUpMargin = iQuietZoneDif;
								}
								iOtherDownMargin = 0;
								break;
						
					}
				}
				else
				{
					// When the image is shorter than the barcode, the barcode sets the height and
					// there is no vertical margin.
					iOtherUpMargin = 0;
					iOtherDownMargin = 0;
				}
				
				// The left margin is limited to the gap between the image's left edge and the
				// barcode, so the quiet zone never starts left of the merged area. The right
				// margin is limited to the space left before the page edge.
				int iLeftSpace = iLeftOtherPos - iLeftImagePos;
				int iRightSpace = iPageWidth - (iLeftOtherPos + iOtherWidth);
				
				if (iLeftSpace > 0)
				{
					if (iOtherLeftMargin > iLeftSpace)
					{
						iOtherLeftMargin = iLeftSpace;
					}
				}
				else
				{
					iOtherLeftMargin = 0;
				}
				if (iRightSpace < iOtherRightMargin)
				{
					iOtherRightMargin = iRightSpace;
				}
			}
			else
			{
				iOtherUpMargin = 0;
				iOtherDownMargin = 0;
				iOtherLeftMargin = 0;
				iOtherRightMargin = 0;
			}
			
			iLeft = System.Math.Min(iLeftImagePos, iLeftOtherPos);
			// The left margin needs no term here, because the clamping above keeps the quiet
			// zone's left edge at or right of iLeft.
			iRight = System.Math.Max(iLeftImagePos + iImageWidth, iLeftOtherPos + iOtherWidth + iOtherRightMargin);
			m_iUnitedImageWidth = iRight - iLeft;
			// No vertical margin is added, because the margins were clamped to the height
			// difference or set to 0.
			m_iUnitedImageHeight = System.Math.Max(iimgHeight, iotherHeight);
			m_iUnitedImageAlignment = iLeft;
			m_iImageX = iLeftImagePos - m_iUnitedImageAlignment;
			// The image is placed with the barcode's vertical alignment; when the image is the
			// taller of the two, this always gives 0.
			m_iImageY = VerticalAlignmenttoPosition(m_iUnitedImageHeight, iOtherVAlignment, iimgHeight);
			m_iBarCodeX = iLeftOtherPos - m_iUnitedImageAlignment;
			m_iBarCodeY = VerticalAlignmenttoPosition(m_iUnitedImageHeight, iOtherVAlignment, iotherHeight);
			
			if (bIsSeeThrough)
			{
				m_iQuietZoneX = m_iBarCodeX - iOtherLeftMargin;
				
				if (m_iBarCodeY == 0)
				{
					m_iQuietZoneY = 0;
				}
				else
				{
					m_iQuietZoneY = m_iBarCodeY - iOtherUpMargin;
				}
			}
			else
			{
				m_iQuietZoneX = m_iBarCodeX;
				m_iQuietZoneY = m_iBarCodeY;
			}
			// The quiet zone spans the barcode plus its clamped margins, starting at the offsets
			// computed just above.
			m_iQuietZoneWidth = iOtherLeftMargin + iOtherWidth + iOtherRightMargin;
			m_iQuietZoneHeight = iOtherUpMargin + iotherHeight + iOtherDownMargin;

			// Rows are (width + 7) / 8 bytes and start as all zeros, so the canvas begins white.
			// Example: width 201 gives 26 bytes per row.
			m_abyUnitedImage = CreateWhiteSpace(m_iUnitedImageWidth, m_iUnitedImageHeight);
			
			// OverlapImages copies whole bytes starting at byte X / 8, so the remaining bit offset
			// is handed to the conversion.
			int iBitoffset = m_iImageX % 8; // for alignment
			byte[][] abyForeground = ConvertImageArray.ConvRasterWithinMargin(abyImageData, iImageWidth, iBitoffset);
			m_abyUnitedImage = OverlapImages(m_abyUnitedImage, abyForeground, m_iImageX, m_iImageY);
			
			if (!(bIsSeeThrough))
			{
				// 透過設定の場合はバーコードを重ね合わせる
				m_abyUnitedImage = OverlapTransparentImages(m_abyUnitedImage, otherImageData, iOtherWidth, iotherHeight);
			}
			else
			{
				// QuietZoneを合成し、BarCodeを合成する
				byte[][]abyQuietZone = CreateWhiteSpace(m_iQuietZoneWidth, m_iQuietZoneHeight);
				iBitoffset = m_iQuietZoneX % 8;
				
				// for QuietZone
				abyQuietZone = ConvertImageArray.ConvRasterWithinMargin(abyQuietZone, m_iQuietZoneWidth, iBitoffset);
				// The leading bits before the quiet zone are set to 1 so that the AND in
				// CombineImages keeps the image pixels sharing the first byte. Example: offset 3
				// gives the mask 0xE0.
				if (iBitoffset != 0)
				{
					byte mask = 0x00;
					for (int i = 0; i < iBitoffset; i++)
					{
						mask |= (byte)(1 << (7 - i));
					}
					
					for (int j = 0; j < abyQuietZone.Length; j++)
					{
						abyQuietZone[j][0] = mask;
					}
				}
				
				// The trailing bits past the quiet zone's end are set to 1 in the same way. For
				// example, width 18 with offset 3 ends at bit 21 of 24, which gives 3 bits.
				iBitoffset = (8 - (iBitoffset + m_iQuietZoneWidth) % 8) % 8;
				if (iBitoffset != 0)
				{
					byte mask = 0x00;
					for (int i = 0; i < iBitoffset; i++)
					{
						mask |= (byte) (1 << i);
					}
					
					for (int j = 0; j < abyQuietZone.Length; j++)
					{
						abyQuietZone[j][abyQuietZone[j].Length - 1] |= mask;
					}
				}
				
				// The AND clears every image pixel under the zero bits of the quiet zone and keeps
				// the pixels under the bits masked to 1.
				m_abyUnitedImage = CombineImages(m_abyUnitedImage, abyQuietZone, m_iQuietZoneX, m_iQuietZoneY);
				
				// Rows are copied one by one so the conversion and the edge merges below work on
				// separate arrays rather than the struct's own.
				byte[][] bgRasterBarData = new byte[otherImageData.Length][];
				for(int i = 0; i < otherImageData.Length; i++)
				{
					bgRasterBarData[i] = new byte[otherImageData[i].Length];
					Array.Copy(otherImageData[i], bgRasterBarData[i], otherImageData[i].Length);
				}
				
				iBitoffset = m_iBarCodeX % 8;
				byte[][] abyBarCode = ConvertImageArray.ConvRasterWithinMargin(bgRasterBarData, iOtherWidth, iBitoffset);
				
				int iLength0 = abyBarCode[0].Length;
				int iLineWidth = m_iBarCodeX / 8;
				int iLineWidth2 = (m_iBarCodeX / 8) + (iLength0 - 1);
				for (int i = 0; i < abyBarCode.Length; i++)
				{
					// OverlapImages replaces whole bytes, so the canvas's current first and last
					// bytes are ORed into the barcode's edge bytes first; this keeps the
					// neighbouring pixels that share those bytes.
					abyBarCode[i][0] |= m_abyUnitedImage[m_iBarCodeY + i][iLineWidth];
					abyBarCode[i][iLength0 - 1] |= m_abyUnitedImage[m_iBarCodeY + i][iLineWidth2];
				}
				m_abyUnitedImage = OverlapImages(m_abyUnitedImage, abyBarCode, m_iBarCodeX, m_iBarCodeY);
			}
		}
		
		
		/// <summary>
		/// 印刷エリアに対する位置を確認し、配置するイメージのオフセットを返します。
		/// 
		/// </summary>
		/// <param name="iMaxWidth">確認する印刷エリアの横幅。</param>
		/// <param name="iHorizontalAlignment">確認するObjectのアライメント位置。-1 左寄せ、-2 中央、-3 右寄せ</param>
		/// <param name="iImageWidth">確認するObjectの横幅。</param>
		/// <returns>印刷エリアに対するObjectの位置を返す</returns>
		/// <exception cref="IllegalParameterException">引数が不正の場合はスローする</exception>
		protected virtual int HorizontalAlignmenttoPosition(int iMaxWidth, int iHorizontalAlignment, int iImageWidth)
		{
			// Negative codes are mapped to an offset, and zero or positive values are used as the
			// offset itself. Example: area 576 with object 200 gives 188 for centre and 376 for
			// right.
			int iResult = iHorizontalAlignment;
			if (iMaxWidth < iImageWidth)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "ImageWidth is greater than Print Area Width");
			}
			if ((iHorizontalAlignment < 0) && ((iHorizontalAlignment != -1) && (iHorizontalAlignment != -2) && (iHorizontalAlignment != -3)))
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "Invalid Alignment");
			}
			switch (iHorizontalAlignment)
			{
				
				case -1:  // Left
						iResult = 0;
						break;

				case -2:  // Center
						iResult = (iMaxWidth - iImageWidth) / 2;
						break;

				case -3:  // Right
						iResult = iMaxWidth - iImageWidth;
						break;

				default:
						// If Alignment > 0 --> Left Position
						iResult = iHorizontalAlignment;
						break;

			}
			return iResult;
		}
		
		/// <summary>
		/// 印刷エリアに対する位置を確認し、配置するイメージのオフセットを返します。
		/// 
		/// </summary>
		/// <param name="iMaxHeight">確認する印刷エリアの縦幅。</param>
		/// <param name="iVerticalAlignment">確認するObjectのアライメント位置。</param>
		/// <param name="iImageHeight">確認するObjectの縦幅。</param>
		/// <returns>印刷エリアに対するObjectの位置を返す</returns>
		/// <exception cref="IllegalParameterException">引数が不正の場合はスローする</exception>
		protected virtual int VerticalAlignmenttoPosition(int iMaxHeight, int iVerticalAlignment, int iImageHeight)
		{
			// Only 1 (above), 2 (centre) and 4 (below) are accepted. Example: area 100 with object
			// 60 gives 0, 20 and 40.
			int iResult = 0;
			
			if (iMaxHeight < iImageHeight)
			{
				// Object height is greater than Print Area Height
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "ImageHeight is greater than Print Area Height");
			}
			
			if ((iVerticalAlignment != 1) && (iVerticalAlignment != 2) && (iVerticalAlignment != 4))
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "Invalid Alignment");
			}
			
			if (iVerticalAlignment == 1)
			{
				// ABOVE
				iResult = 0;
			}
			else if (iVerticalAlignment == 2)
			{
				// CENTER
				iResult = (iMaxHeight - iImageHeight) / 2;
			}
			else
			{
				// BELOW
				iResult = iMaxHeight - iImageHeight;
			}
			return iResult;
		}
		
		/// <summary>
		/// 白紙データを作成します。
		/// 
		/// </summary>
		/// <param name="iWidth">白紙データの横幅</param>
		/// <param name="iHeight">白紙データの高さ</param>
		/// <returns>byte配列に変換済みの白紙を返します。</returns>
		protected virtual byte[][] CreateWhiteSpace(int iWidth, int iHeight)
		{
			// New byte arrays are already zero, so every row is white.
			byte[][] abyData = new byte[iHeight][];
			int iLength = (iWidth + 7) / 8;
			for (int i = 0; i < iHeight; i++)
			{
				abyData[i] = new byte[iLength];
				abyData[i].Initialize();
			}
			return abyData;
		}
		
		/// <summary>
		/// バックグラウンド用のビットマップにフォアグラウンド用のビットマップを上書します
		/// ここで行なわれる上書きは、受けとったデータをそのまま書くだけの作業です
		/// 
		/// </summary>
		/// <param name="abyBackground">バックグラウンド用のビットマップ</param>
		/// <param name="abyForeground">フォアグラウンド用のビットマップ</param>
		/// <param name="iXPosition">バックグラウンド用のビットマップに配置する横方向アライメント。</param>
		/// <param name="iYPosition">バックグラウンド用のビットマップに配置する縦方向アライメント。</param>
		/// <returns>上書された用のbyte配列型データを返す。</returns>
		/// <exception cref="IllegalParameterException">引数が不正の場合はスローする</exception>
		protected virtual byte[][] OverlapImages(byte[][] abyBackground, byte[][] abyForeground, int iXPosition, int iYPosition)
		{
			if (abyBackground == null)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM,"BackgroundImage");
			}
			
			if (abyForeground == null)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM,"ForegroundImage");
			}
			
			// Only the row count and the first row's length are compared; the position is not
			// checked here, so a placement out of range fails inside the copy and the exception is
			// rethrown.
			if (abyBackground.Length < abyForeground.Length || abyBackground[0].Length < abyForeground[0].Length)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM,"Background is smaller than Foreground");
			}
			try
			{
				int iWidth = (iXPosition/8);
				for (int i = 0; i < abyForeground.Length; i++)
				{
	                // Each foreground row overwrites whole bytes of background row i + Y, starting
	                // at byte X / 8.
	                System.Buffer.BlockCopy(abyForeground[i], 0, abyBackground[i + iYPosition], iWidth, abyForeground[i].Length);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			return abyBackground;
		}
		
		/// <summary>
		/// バックグラウンド用のビットマップにフォアグラウンド用のビットマップを2次元配列の行列単位で、
		/// 合成（ AND 演算を行う。）して重ねます。
		/// 
		/// </summary>
		/// <param name="abyBackground">バックグラウンド用のビットマップ。</param>
		/// <param name="abyForeground">フォアグラウンド用のビットマップ。</param>
		/// <param name="iXPosition">バックグラウンド用のビットマップに配置する横方向アライメント。</param>
		/// <param name="iYPosition">バックグラウンド用のビットマップに配置する縦方向アライメント。</param>
		/// <returns>2次元配列の行列単位で合成した結果が返る。</returns>
		/// <exception cref="IllegalParameterException">引数が不正の場合はスローする</exception>
		protected virtual byte[][] CombineImages(byte[][] abyBackground, byte[][] abyForeground, int iXPosition, int iYPosition)
		{
			if (abyBackground == null)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "BackgroundImage");
			}
			if (abyForeground == null)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "ForegroundImage");
			}
			if (abyBackground.Length < abyForeground.Length || abyBackground[0].Length < abyForeground[0].Length)
			{
				throw new IllegalParameterException(IllegalParameterException.CODE_PARAM_1004_ILLEGALPARAM, "Background is smaller than Foreground");
			}
			try
			{
				int iWidth = (iXPosition / 8);
				for (int i = 0; i < abyForeground.Length; i++)
				{
					for (int j = 0; j < abyForeground[i].Length; j++)
					{
						// The AND lets zero bits in the foreground clear the background, while
						// bits set to 1 leave it as it was.
						abyBackground[i + iYPosition][iWidth + j] &= abyForeground[i][j];
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			return abyBackground;
		}
		
		/// <summary>
		/// イメージ上にバーコードを反映します。
		/// 
		/// </summary>
		/// <param name="abyBackground">バックグラウンド用のビットマップ。</param>
		/// <param name="abyBarCode">バーコード。</param>
		/// <param name="iBarCodeWidth">バーコードの横幅。</param>
		/// <param name="iBarCodeHeight">バーコードの高さ。</param>
		/// <returns>透過処理を進めた結果のイメージ用byte配列型データを返す。</returns>
		protected virtual byte[][] OverlapTransparentImages(byte[][] abyBackground, byte[][] abyBarCode, int iBarCodeWidth, int iBarCodeHeight)
		{
			// スライスの分だけずらす
			int iBitoffset = m_iBarCodeX % 8;
			// The barcode is shifted by its sub-byte offset, then ORed in byte by byte, so the
			// image pixels stay and the barcode's set pixels are added. Example: X 10 and width 20
			// cover bytes 1 to 3.
			byte[][] abyMergin_BarData = ConvertImageArray.ConvRasterWithinMargin(abyBarCode, iBarCodeWidth, iBitoffset);
			
			// 左端と右端のバイト位置の計算
			int iFirst = (m_iBarCodeX / 8);
			// This is the end byte index of the barcode span, used as an exclusive bound; the
			// last partial byte is included.
			int iLast = ((m_iBarCodeX + iBarCodeWidth + 7) / 8);
			
			int m = m_iBarCodeY + iBarCodeHeight;
			for (int j = m_iBarCodeY; j < m; j++)
			{
				for (int i = iFirst; i < iLast; i++)
				{
					abyBackground[j][i] |= abyMergin_BarData[j - m_iBarCodeY][i - iFirst];
				}
			}
			
			return abyBackground;
		}
	}
}
