/*
 * Adjusts contrast by passing raw pixel bytes through a 256-entry lookup table. ExecuteContrast
 * inverts the requested value (100 minus it) and picks a table builder by the configured type. The
 * builders are a line through 127 whose slope is a tangent, a power curve that uses that tangent
 * as gamma, and plain scaling by it. Each builder uses the configured ratio, or one detected from
 * the histogram when the ratio is -1. It applies its table to the image area, or to every pixel,
 * and wraps the bytes in a new ImageData that keeps the source's codec and area.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//--***--
	//	コントラストイメージクラスの定義
	//--***--
	public class ContrastImage : CommonComponent, BaseContrastImage
	{
		//--***--
		//	メンバ変数定義
		//--***--
		internal protected ContrastConfigStruct m_objConfig;

		//--***--
		//	コンストラクタ
		//--***--
		public ContrastImage(ImageComponentFactory objFactory) : base(objFactory)
		{
			m_objConfig = new ContrastConfigStruct();
		}

		//--***--
		//	プロパティメソッド
		//--***--
		public virtual void SetContrastConfig(ContrastConfigStruct value)
		{
			// The struct is stored by reference, so later edits to it by the caller affect
			// following conversions.
			m_objConfig = value;
		}

		//----
		//	コントラスト変換実行関数
		//----
		public virtual ImageData ExecuteContrast(ImageData objImage, int iContrast)
		{
			ImageData objData;
			int iConfigType = m_objConfig.GetType();
			// A request of 30 is passed on as 70, and higher values here give a steeper curve.
			int iConfigContrast = 100 - iContrast;

			switch (iConfigType) {
				case ImageConst.IMAGE_CONTRAST_GAMMA:
					objData = GammaImage(objImage, iConfigContrast);
					break;

				case ImageConst.IMAGE_CONTRAST_INTENSITY:
					objData = IntensityImage(objImage, iConfigContrast);
					break;

				case ImageConst.IMAGE_CONTRAST_CONSTART:
				default:
					objData = ContrastImageFn(objImage, iConfigContrast);
					break;
			}

			return objData;
		}

		//----
		//	変換関数
		//----
		internal protected virtual ImageData ContrastImageFn(ImageData objImage, int iContrast)
		{
			//	画像データ考慮しＣＴ算出
			byte[] abyImageData = GetImageData(objImage);

			int iConfigRatio = m_objConfig.GetRatio();
			int iImageWidth = objImage.GetWidth();
			int iImageHeight = objImage.GetHeight();
			System.Drawing.Rectangle objRect = objImage.GetImageArea();

			if (iConfigRatio == ImageConst.IMAGE_PROP_EMPTY_VALUE) {
				iConfigRatio = GetDetectedRatio(abyImageData, objImage, iContrast);
			}

			// The angle value always lies between 128 - ratio and 127 + ratio, centred on 127.5.
			// With ratio 50, contrast 0 gives 78, 50 gives 49.5 + 78 = 127.5, and 100 gives 177.
			double fTmpCt = 255 - (128 - iConfigRatio) - (128 - iConfigRatio);
			fTmpCt = iContrast * fTmpCt / 100 + (128 - iConfigRatio);

			// Maps the value onto 0..π/2, so 127.5 gives a slope of about 1 (no change), 177 about
			// 1.9 and 78 about 0.52.
			double fTmpTan = System.Math.Tan(fTmpCt / 256 * 3.141592 / 2);

			int iTmp = 0;
			int[] aiTmpConvertValue = new int[256];

			// 変換テーブル作成
			for (int i = 0; i < 256; i++) {
				// A line through (127, 127) with that slope, clamped to 0..255. For example, slope
				// 2 sends 100 to 73 and 200 to 273, which is clamped to 255.
				iTmp = (int)(fTmpTan * i - (fTmpTan * 127 - 127));
				if (iTmp < 0) {
					iTmp = 0;
				}
				else if (iTmp > 255) {
					iTmp = 255;
				}
				aiTmpConvertValue[i] = iTmp;
			}

			int iTmpHeightMulWidth = 0;
			int iStartX = 0;
			int iStartY = 0;
			int iEndX = iImageWidth;
			int iEndY = iImageHeight;

			// The area is clipped to the image bounds, and an empty area covers every pixel. The
			// indexing assumes one byte per pixel, with each row exactly width bytes long.
			if (!objRect.IsEmpty) {
				iStartX = objRect.X;
				iStartY = objRect.Y;
				iEndX = iStartX + objRect.Width;
				iEndY = iStartY + objRect.Height;
				if (iEndX > iImageWidth) {
					iEndX = iImageWidth;
				}
				if (iEndY > iImageHeight) {
					iEndY = iImageHeight;
				}
				if (iStartY < 0) {
					iStartY = 0;
				}
				if (iStartX < 0) {
					iStartX = 0;
				}
			}

			// イメージデータを変換テーブルに従い変換
			for (int i = iStartY; i < iEndY; i++) {
				iTmpHeightMulWidth = i * iImageWidth;
				for (int j = iStartX; j < iEndX; j++) {
					abyImageData[iTmpHeightMulWidth + j] = (byte)aiTmpConvertValue[abyImageData[iTmpHeightMulWidth + j]];
				}
			}

			return SetImageData(objImage, abyImageData);
		}

		//----
		//	γ変換を行う
		//----
		internal protected virtual ImageData GammaImage(ImageData objImage, int iContrast)
		{
			// 画像のコントラスト比率を算出してコントラストをかえる
			byte[] abyImageData = GetImageData(objImage);

			int iConfigRatio = m_objConfig.GetRatio();
			if (iConfigRatio == ImageConst.IMAGE_PROP_EMPTY_VALUE) {
				iConfigRatio = GetDetectedRatio(abyImageData, objImage, iContrast);
			}

			double fTmpGamma = System.Math.Tan(((double)(255 - (128 - iConfigRatio) - (128 - iConfigRatio)) * iContrast / 100 + (128 - iConfigRatio)) / 256 * 3.141592 / 2);

			int iConvertValue = 0;
			byte[] abyGammaValue = new byte[256];
			for (int i = 0; i < 256; i++) {
				// Output is 255 * (i/255)^(1/g). A g above 1 lifts mid-tones, so g = 2 maps 64 to
				// 127, and a g below 1 darkens them.
				iConvertValue = (int)(255 * System.Math.Pow((double)i / 255, 1 / fTmpGamma));
				if (iConvertValue < 0) {
					iConvertValue = 0;
				}
				if (255 < iConvertValue) {
					iConvertValue = 255;
				}

				abyGammaValue[i] = (byte)(iConvertValue & 0xFF);
			}

			return ChangeImageData(objImage, abyGammaValue, abyImageData);
		}

		//----
		//	明度のフィルタを作って変換する
		//----
		internal protected virtual ImageData IntensityImage(ImageData objImage, int iContrast)
		{
			// 画像のコントラスト比率を算出してコントラストをかえる
			byte[] abyImageData = GetImageData(objImage);

			int iConfigRatio = m_objConfig.GetRatio();
			if (iConfigRatio == ImageConst.IMAGE_PROP_EMPTY_VALUE) {
				iConfigRatio = GetDetectedRatio(abyImageData, objImage, iContrast);
			}

			double fTmpGamma = System.Math.Tan(((double)(255 - (128 - iConfigRatio) - (128 - iConfigRatio)) * iContrast / 100 + (128 - iConfigRatio)) / 256 * 3.141592 / 2);

			byte[] abyConvertValue = new byte[256];
			int iConvertValue = 0;
			for (int i = 0; i < 256; i++) {
				// Multiplies by the tangent and clamps at 255. For example, factor 1.9 turns 100
				// into 190 and every level from 135 up into 255.
				iConvertValue = (int)(fTmpGamma * i);
				if (iConvertValue < 0) {
					iConvertValue = 0;
				}
				if (255 < iConvertValue) {
					iConvertValue = 255;
				}

				abyConvertValue[i] = (byte)(iConvertValue & 0xFF);
			}

			return ChangeImageData(objImage, abyConvertValue, abyImageData);
		}

		//----
		//	関数
		//----
		internal protected virtual byte[] GetImageData(ImageData objImage)
		{
			// Always reads the RAW-format copy, so the tables act on raw pixel bytes whatever
			// format is stored.
			return objImage.GetRawData().GetData();
		}

		/// <summary>
		/// Builds a histogram from every second row and column of the area. iContrast is the
		/// already inverted value. Above 50, it walks dark levels upward and returns 128 minus the
		/// first level whose cumulative count exceeds (128 - level)/128 of the dark total.
		/// Otherwise it walks bright levels downward and returns that level minus 127. Results lie
		/// in 1..127, and with no samples both branches return 1.
		/// </summary>
		internal protected virtual int GetDetectedRatio(byte[] abyImageData, ImageData objImage, int iContrast)
		{
			int i, j;
			int pos;
			int iWork = 0;
			int iTmpData;

			int iWidth = objImage.GetWidth();
			int iHeight = objImage.GetHeight();

			System.Drawing.Rectangle objRect = objImage.GetImageArea();

			int iRatio = 0;

			int iAllCnt = 0;
			int[] aiLevelCnt = new int[256];
			int[] iTbl = new int[2];

			int StartX = 0;
			int StartY = 0;
			int EndX = iWidth;
			int EndY = iHeight;

			if (!objRect.IsEmpty) {
				StartX = objRect.X;
				StartY = objRect.Y;
				EndX = StartX + objRect.Width;
				EndY = StartY + objRect.Height;
				if (EndX > iWidth) {
					EndX = iWidth;
				}
				if (EndY > iHeight) {
					EndY = iHeight;
				}
				if (StartY < 0) {
					StartY = 0;
				}
				if (StartX < 0) {
					StartX = 0;
				}
			}

			// ヒストグラム作成
			for (i = StartY; i < EndY; i += 2) {
				pos = i * iWidth;
				for (j = StartX; j < EndX; j += 2) {
					iAllCnt++;
					iTmpData = abyImageData[pos + j] & 0xFF;
					aiLevelCnt[iTmpData]++;
				}
			}

			for (i = 0; i <= 127; i++) {
				iTbl[0] += aiLevelCnt[i];
				iTbl[1] += aiLevelCnt[i + 128];
			}

			if (iContrast > 50) {
				// 明るいほうの閾値を作る
				iRatio = 127;
				for (i = 0; i <= 127; i++) {
					// The product and division run in integer arithmetic. Example: 4 samples all
					// at level 0 give, at level 1, a bound of 127*4/128 = 3; the count of 4
					// exceeds it, so 127 is returned.
					double dWork = (128 - i) * iTbl[0] / 128;
					iWork += aiLevelCnt[i];
					if (dWork < iWork) {
						iRatio = i;
						break;
					}
				}

				iRatio = 128 - iRatio;
			}
			else {
				// 暗いほうの閾値を作る
				iRatio = 128;
				for (i = 255; i >= 128; i--) {
					// Mirror case: 4 samples all at 255 stop at level 254, where the bound is 3,
					// and 127 is returned.
					double dWork = (i - 127) * iTbl[1] / 128;
					iWork += aiLevelCnt[i];
					if (dWork < iWork) {
						iRatio = i;
						break;
					}
				}

				iRatio = iRatio - 127;
			}

			return iRatio;
		}

		internal protected virtual ImageData ChangeImageData(ImageData objImage, byte[] abyColorTable, byte[] abyImageData)
		{
			System.Drawing.Rectangle objRect = objImage.GetImageArea();

			int iTmpHeightMulWidth = 0;
			int i, j;
			int iWidth = objImage.GetWidth();
			int iHeight = objImage.GetHeight();
			int iStartX = 0;
			int iStartY = 0;
			int iEndX = iWidth;
			int iEndY = iHeight;

			if (!objRect.IsEmpty) {
				iStartX = objRect.X;
				iStartY = objRect.Y;
				iEndX = iStartX + objRect.Width;
				iEndY = iStartY + objRect.Height;
				if (iEndX > iWidth) {
					iEndX = iWidth;
				}
				if (iEndY > iHeight) {
					iEndY = iHeight;
				}
				if (iStartY < 0) {
					iStartY = 0;
				}
				if (iStartX < 0) {
					iStartX = 0;
				}
			}

			// イメージデータを色テーブルに従い変換
			for (i = iStartY; i < iEndY; i++) {
				iTmpHeightMulWidth = i * iWidth;
				for (j = iStartX; j < iEndX; j++) {
					// The table needs 256 entries because every byte value indexes it.
					abyImageData[iTmpHeightMulWidth + j] = abyColorTable[abyImageData[iTmpHeightMulWidth + j]];
				}
			}

			return SetImageData(objImage, abyImageData);
		}

		internal protected virtual ImageData SetImageData(ImageData objImage, byte[] abyImage)
		{
			// The raw structure supplies size, color and resolution. Its data is replaced by the
			// converted bytes, and the area is copied so later steps keep the same region.
			ImageDataStruct objImageData = objImage.GetRawData();
			objImageData.SetData(abyImage);

			ImageData objData = new ImageData(objImage.GetImageCodec(), objImageData);
			objData.SetImageArea(objImage.GetImageArea());

			return objData;
		}
	}
}
