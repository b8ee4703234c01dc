/*
 * Applies the configured conversions in a fixed order: threshold to monochrome, then clipping,
 * then rotation. It edits the source's own bitmap and ImageDataStruct, so size and color changes
 * show in the source object too. If any step runs, the encoded data is cleared and a new ImageData
 * around the edited bitmap is returned; otherwise the input itself comes back.
 */
using System.Drawing;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//--***--
	//	コンバートイメージクラスの定義
	//--***--
	public class ConvertImage : CommonComponent, BaseConvertImage
	{
		//--***--
		//	メンバ変数定義
		//--***--
		protected ImageConfigStruct m_objConfig;

		//--***--
		//	コンストラクタ
		//--***--
		public ConvertImage(ImageComponentFactory objFactory) : base(objFactory)
		{
			m_objConfig = new ImageConfigStruct();
		}

		//--***--
		//	プロパティメソッド
		//--***--
		public virtual void SetImageConfig(ImageConfigStruct objConfig)
		{
			if (objConfig != null) {
				// A clone is kept so the caller's later edits do not apply, and null restores the
				// defaults.
				m_objConfig = (ImageConfigStruct)(objConfig.Clone());
			}
			else {
				m_objConfig = new ImageConfigStruct();
			}
		}

		//--***--
		//	変換実行関数
		//--***--
		public virtual ImageData ExecuteConvert(ImageData objImage, int iColor)
		{
			if (objImage == null) {
				return null;
			}

			ImageData objData = objImage;
			Bitmap objBitmap = objImage.GetImage();
			ImageDataStruct objTempImageInfo = objImage.GetImageDataStruct();

			if (objImage.GetColor() != iColor && iColor == ImageConst.IMAGE_COLOR_MONO) {
				// モノクロに変換
				objBitmap = CreateMonoImage(objBitmap, objImage);
				// Mono conversion has already clipped to the area when trimming is on, so the area
				// is cleared to stop the next step from clipping again.
				objImage.SetImageArea(Rectangle.Empty);
				objTempImageInfo.SetWidth(objBitmap.Width);
				objTempImageInfo.SetHeight(objBitmap.Height);
				objTempImageInfo.SetColor(iColor);
				objData = null;
			}

			Rectangle objRect;
			// Clips when trimming is on and an area is set, or when trimming is off and a default
			// rectangle is set; in the second case an area that is set still wins.
			if ((m_objConfig.GetTrim() == true && objImage.GetImageArea() != Rectangle.Empty) || (m_objConfig.GetTrim() == false && m_objConfig.GetDefaultRect() != Rectangle.Empty)) {
				// トリミング指定ありの場合
				objRect = objImage.GetImageArea();
				if (objRect.IsEmpty == true) {
					objRect = m_objConfig.GetDefaultRect();
					// The default rectangle's X counts from the right edge. For example, width
					// 1000 with a default of (10, 20, 300, 100) clips to (710, 20, 300, 100).
					int x = objTempImageInfo.GetWidth() - objRect.Width;
					int y = 0;
					x += objRect.X;
					y += objRect.Y;
					objRect = new Rectangle(x, y, objRect.Width, objRect.Height);
				}
				objRect.Intersect(new Rectangle(0, 0, objTempImageInfo.GetWidth(), objTempImageInfo.GetHeight()));
				objBitmap = ImageHelper.ClipImage(objBitmap, objRect);
				objTempImageInfo.SetWidth(objBitmap.Width);
				objTempImageInfo.SetHeight(objBitmap.Height);
				objData = null;
			}

			RotateFlipType robationType;
			if (m_objConfig.GetRotate() != ImageConst.IMAGE_ROTATE_NONE) {
				// 回転の指定ありの場合
				robationType = RotateFlipType.Rotate90FlipNone;
				switch (m_objConfig.GetRotate()) {
					case ImageConst.IMAGE_ROTATE_90:
						robationType = RotateFlipType.Rotate90FlipNone;
						break;
					case ImageConst.IMAGE_ROTATE_180:
						robationType = RotateFlipType.Rotate180FlipNone;
						break;
					case ImageConst.IMAGE_ROTATE_270:
						robationType = RotateFlipType.Rotate270FlipNone;
						break;
				}
				// RotateFlip works in place, and 90 and 270 swap width and height, hence the size
				// refresh.
				objBitmap.RotateFlip(robationType);
				objTempImageInfo.SetWidth(objBitmap.Width);
				objTempImageInfo.SetHeight(objBitmap.Height);
				objData = null;
			}

			if (objData == null) {
				// With the data cleared, GetImageDataStruct re-encodes from the bitmap when it is
				// first asked.
				objTempImageInfo.SetData(null);
				objData = new ImageData(m_objFactory.CreateImageCodec(), objTempImageInfo, objBitmap);
			}

			return objData;
		}
		
		//--***--
		//	メンバメソッド
		//--***--
		virtual protected Bitmap CreateMonoImage(Bitmap objImage, ImageData objSource)
		{
			byte[] abyImageArray = null;
			int iImageHeight, iImageWidth;

			iImageHeight = objImage.Height;
			iImageWidth = objImage.Width;
			if (m_objConfig.GetTrim() == true && objSource.GetImageArea() != Rectangle.Empty) {
				abyImageArray = ImageHelper.GetRasterData(objImage, objSource.GetImageArea());
				iImageHeight = objSource.GetImageArea().Height;
				iImageWidth = objSource.GetImageArea().Width;
			}
			else {
				abyImageArray = ImageHelper.GetRasterData(objImage, new Rectangle(Point.Empty, objImage.Size));
			}

			// モノクロに変換
			int iThreshold = m_objConfig.GetThreshold();
			// Rows are packed 8 pixels to a byte, most significant bit first, and padded to whole
			// bytes. Width 10 needs 2 bytes per row, and pixel 9 sets mask 0x40 in the second
			// byte.
			int iQuaternionBitWidth = (iImageWidth + 7) / 8;
			byte[] abyRasterData = new byte[iQuaternionBitWidth * iImageHeight];

			byte[] abyCheckBit = new byte[8] {0x80, 0x40, 0x20, 0x10, 0x8, 0x4, 0x2, 0x1};

			for (int i = 0; i < iImageHeight; ++i) {
				for (int j = 0; j < iImageWidth; ++j) {
					// Source bytes below the threshold become set bits; the source is read as one
					// byte per pixel.
					if (abyImageArray[i * iImageWidth + j] < iThreshold) {
						abyRasterData[i * iQuaternionBitWidth + j / 8] |= (abyCheckBit[j % 8]);
					}
				}
			}

			ImageDataStruct objData = new ImageDataStruct();
			objData.SetData(abyRasterData);
			objData.SetColor(ImageConst.IMAGE_COLOR_MONO);
			objData.SetFormat(ImageConst.IMAGE_FORMAT_RAW);
			objData.SetHeight(iImageHeight);
			objData.SetWidth(iImageWidth);
			objData.SetXResolution(objSource.GetXResolution());
			objData.SetYResolution(objSource.GetYResolution());

			// The packed bytes go through the RAW decoder to give the returned bitmap.
			return objSource.GetImageCodec().CreateImageDecoder(ImageConst.IMAGE_FORMAT_RAW).Decode(objData);
		}
	}
}
