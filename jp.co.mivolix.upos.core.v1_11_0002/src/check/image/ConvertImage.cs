/*
 * Converts a scanned check image in up to three optional steps, always in this order: thresholding
 * to monochrome, trimming, then rotation. A configuration object set through SetImageConfig
 * supplies the trim flag, a default rectangle, the threshold and the rotation code. Each step
 * replaces the working bitmap and overwrites the width, height or color in the source image's data
 * struct. If any step ran, a new ImageData is built with a codec from the factory; otherwise the
 * input object itself is returned.
 */
using System.Drawing;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.check.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary> 
	/// 画像処理の画像変換処理（2値変換、カラー変換、トリミング、回転）を実施するクラス
	/// </summary>
	public class ConvertImage:CommonComponent, BaseConvertImage
	{
		protected ImageConfigStruct m_objConfig;
		/// <summary> 
		/// 変換処理設定情報を設定する
		/// </summary>
		/// <param name="objConfig">変換処理設定情報</param>
		public virtual void  SetImageConfig(ImageConfigStruct objConfig)
		{
			if (objConfig != null)
			{
				m_objConfig = (ImageConfigStruct) objConfig.Clone();
			}
			else
			{
				m_objConfig = new ImageConfigStruct();
			}
		}
		public ConvertImage(ImageComponentFactory objFactory):base(objFactory)
		{
			m_objConfig = new ImageConfigStruct();
		}
		
		/// <summary> 
		/// 2値変換、カラー変換、トリミング、回転の実行
		/// </summary>
		/// <param name="objImage">変換実行対象画像</param>
		/// <param name="iColor">変換後カラー区分</param>
		public virtual ImageData ExecuteConvert(ImageData objImage, int iColor)
		{
			if (objImage == null)
			{
				return null;
			}
			
			// 処理後の画像データ
			ImageData objWork = objImage;
			// 画像
			System.Drawing.Bitmap objBitmap = objImage.GetImage();
			// 画像データ構造体
			ImageDataStruct objImageData = objImage.GetImageDataStruct();
			
			// 2値変換の実施
			if ((objImage.GetColor() != iColor) && (iColor == CheckScannerConst.SCN_COLOR_MONOCHROME))
			{
				// 指定カラーに変更
				objBitmap = CreateMonoImage(objBitmap, objImage);
				
				// トリミング領域を不正とする
				objImage.SetImageArea(System.Drawing.Rectangle.Empty);
				
				// 変換後のビットマップ情報を上書き
				objImageData.SetWidth(objBitmap.Width);
				objImageData.SetHeight(objBitmap.Height);
				objImageData.SetColor(iColor);
				
				// 変換を行った場合、画像が変化するので、NULLにしておく
				objWork = null;
			}
			
			// Trimming runs when the trim flag is on and the image carries a crop area, or when
			// the flag is off and a default rectangle is configured. Monochrome conversion has
			// just emptied the source's area, so with the flag on this branch is skipped;
			// CreateMonoImage has already cropped to that area.
			if ((m_objConfig.GetTrim() && objImage.GetImageArea() != Rectangle.Empty) || ( !m_objConfig.GetTrim() && m_objConfig.GetDefaultRect() != Rectangle.Empty))
			{
				// トリミング
				System.Drawing.Rectangle objRect = objImage.GetImageArea();
				// With no crop area, the default rectangle is anchored to the right edge: X
				// becomes the image width minus the rectangle width plus its X, and Y is kept.
				// Example: width 1000 and default (10, 20, 300, 200) give (710, 20, 300, 200).
				if (objRect.IsEmpty == true)
				{
					// 原寸法取得
					objRect = m_objConfig.GetDefaultRect();
					int iX = objImageData.GetWidth() - objRect.Width;
					int iY = 0;
					iX += objRect.X;
					iY += objRect.Y;
					// The rectangle is then clipped to the image bounds. With width 1000, (900, 0,
					// 300, 200) keeps only (900, 0, 100, 200), so the clip stays inside the
					// bitmap.
					objRect = new System.Drawing.Rectangle(iX, iY, objRect.Width, objRect.Height);
				}
				
				// 領域補正
				objRect.Intersect(new System.Drawing.Rectangle(0, 0, objImageData.GetWidth(), objImageData.GetHeight()));
				
				// トリミング
				objBitmap = ImageHelper.ClipImage(objBitmap, objRect);
				
				// 変換後のビットマップ情報を上書き
				objImageData.SetWidth(objBitmap.Width);
				objImageData.SetHeight(objBitmap.Height);
				
				// 変換を行った場合、画像が変化するので、NULLにしておく
				objWork = null;
			}
			
			if (m_objConfig.GetRotate() != 0)
			{
				// 回転
				System.Drawing.RotateFlipType objFlip = System.Drawing.RotateFlipType.Rotate90FlipNone;
				
				// Codes 1, 2 and 3 turn the image 90, 180 and 270 degrees clockwise; any other
				// nonzero code keeps the 90 degree default set above.
				switch (m_objConfig.GetRotate())
				{
					
					case 1: 
						objFlip = System.Drawing.RotateFlipType.Rotate90FlipNone;
						break;
					
					case 2: 
						objFlip = System.Drawing.RotateFlipType.Rotate180FlipNone;
						break;
					
					case 3: 
						objFlip = System.Drawing.RotateFlipType.Rotate270FlipNone;
						break;
				}
				
				// 回転
				objBitmap.RotateFlip(objFlip);
				
				// 変換後のビットマップ情報を上書き
				objImageData.SetWidth(objBitmap.Width);
				objImageData.SetHeight(objBitmap.Height);
				
				// 変換を行った場合、画像が変化するので、NULLにしておく
				objWork = null;
			}
			
			if (objWork == null)
			{
				// The stored raster describes the image before conversion, so it is dropped and
				// the converted bitmap is passed to the new ImageData instead.
				objImageData.SetData(null);
				objWork = new ImageData(m_objFactory.CreateImageCodec(), objImageData, objBitmap);
			}
			
			return objWork;
		}


        /// <summary>
        /// 画像から2値画像を作成する。
        /// </summary>
        /// <param name="objImage">処理対象の画像</param>
        /// <param name="objSource">変換前のイメージデータ</param>
        /// <returns>2値化済み画像</returns>
        protected virtual Bitmap CreateMonoImage(Bitmap objImage, ImageData objSource)
        {
			byte[] abyData = null;
			int iHeight = objImage.Height;
			int iWidth = objImage.Width;
            // When trimming is on and a crop area exists, only that area is read, so thresholding
            // and cropping happen in one pass and the output takes the area's size.
            if (m_objConfig.GetTrim() && objSource.GetImageArea() != Rectangle.Empty)
            {
                abyData = ImageHelper.GetRasterData(objImage, objSource.GetImageArea());
                System.Drawing.Rectangle objTempRect = objSource.GetImageArea();
                iHeight = objTempRect.Height;
                iWidth = objSource.GetImageArea().Width;

            }
			else
			{
				// Otherwise the whole bitmap is read; below, the raster is indexed at one byte per
				// pixel, row after row, with no padding.
				abyData = ImageHelper.GetRasterData(objImage, new Rectangle(Point.Empty, objImage.Size));
			}

            int iThreshold = m_objConfig.GetThreshold();
            // Output rows pack eight pixels per byte, with the first pixel in the high bit.
            // Example: width 10 gives 2 bytes per row, and column 9 lands in byte 1 under mask
            // 0x40.
            int iRowLength = (iWidth + 7) / 8;
            byte[] abyRaster32Data = new byte[iRowLength * iHeight];
            byte[] abyZeroData = { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
            for (int iRow = 0; iRow < iHeight; ++ iRow)
            {
                for (int iCol = 0; iCol < iWidth; ++ iCol)
                {
                    // 閾値より暗い色である場合（黒は０）
                    if ((abyData[iRow * iWidth + iCol] & 0xFF) < iThreshold)
                    {
                        abyRaster32Data[iRow * iRowLength + iCol / 8] |= 
                            abyZeroData[iCol & 0x07];
                    }
                }
            }

            // The packed bits are wrapped with monochrome color, format 0 and the source
            // resolution, then decoded back into a bitmap through the source image's codec.
            ImageDataStruct objDstData = new ImageDataStruct();
            objDstData.SetData(abyRaster32Data);
            objDstData.SetColor(CheckScannerConst.SCN_COLOR_MONOCHROME);
            objDstData.SetFormat(0);
            objDstData.SetHeight(iHeight);
            objDstData.SetWidth(iWidth);
            objDstData.SetXResolution(objSource.GetXResolution());
            objDstData.SetYResolution(objSource.GetYResolution());

            
            // デコードの実施
            return objSource.GetImageCodec().CreateImageDecoder(0).Decode(objDstData);
        }
	}
}
