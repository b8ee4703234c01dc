// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/SharpnessImage.cs).
using System;
using System.Drawing;
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image {
	
	
	/// <summary> シャープネス処理を行うクラス。</summary>
	public class SharpnessImage:CommonComponent, BaseSharpnessImage {
		
		/// <summary> 画像変換設定情報</summary>
		protected SharpnessConfigStruct m_objConfig;
		/// <summary> ゼロ埋め込み用配列</summary>
		protected byte[] m_abyZeroArray;
		/// <summary> 上下左右空白拡張無視配列</summary>
		protected byte[] m_abyOrgImage;
		/// <summary> 上下左右空白拡張配列</summary>
		protected static byte[][] m_abyBaseImage;
		/// <summary> ソルトペッパー用配列</summary>
		protected byte[][] m_abySaltPapper;
		/// <summary> 処理用2次元配列</summary>
		protected byte[][] m_abyNewImage;
		/// <summary> 元画像の幅</summary>
		protected int m_iOrgImageWidth;
		/// <summary> 元画像の高さ</summary>
		protected int m_iOrgImageHeight;
		/// <summary> ベース画像の幅</summary>
		protected int m_iBaseImageWidth;
		/// <summary> ベース画像の高さ</summary>
		protected int m_iBaseImageHeight;
		/// <summary> 切り取り開始箇所（X方向）</summary>
		protected int m_iCropStartOffsetX;
		/// <summary> 切り取り開始箇所（Y方向）</summary>
		protected int m_iCropStartOffsetY;
		/// <summary> 切り取り画像の長さ</summary>
		protected int m_iCropLengthX;
		/// <summary> シャープネス実行画像の高さ</summary>
		protected int m_iCropLengthY;
		
		/// <summary>
		/// The padded work buffer is static, so every SharpnessImage instance shares it. 1848 is
		/// 1840 plus 4 rows and columns of padding on each side.
		/// </summary>
		static SharpnessImage()
		{
			int iArrayLength = 1848;
			m_abyBaseImage = new byte[iArrayLength][];
			for (int i = 0; i < iArrayLength; i++)
			{
				m_abyBaseImage[i] = new byte[iArrayLength];
			}
		}
		/// <summary> 黒閾値</summary>
		protected int m_iBlackThreshold = 30;
		/// <summary> 白閾値</summary>
		protected int m_iWhiteThreshold = 180;
		/// <summary> 白黒閾値</summary>
		protected int m_iThreshold = 15;
		/// <summary> 変換用マトリックスサイズ</summary>
		protected int m_iMatrixSize = 9;
		/// <summary> 変換用マトリックスサイズの半分(m_iMatrixSize / 2)</summary>
		protected int m_iHalfMatrix = 4;
		/// <summary> 中心の重み付け</summary>
		protected float m_fCenter = 3.0f;
		/// <summary> 枠線の重み付け</summary>
		protected float m_fBorder = - 0.5f;
		
		/// <summary> コンストラクタ(SharpnessImage)
		/// 
		/// コンストラクタ
		/// </summary>
		public SharpnessImage(ImageComponentFactory objFactory):base(objFactory)
		{
			// This limits the cropped width and height to 1840. Larger areas go past these rows.
			m_abyNewImage = new byte[1840][];
			for (int i = 0; i < 1840; i++)
			{
				m_abyNewImage[i] = new byte[1840];
			}
			m_objConfig = new SharpnessConfigStruct();
		}
		
		/// <summary> シャープネスを実行する。
		/// 
		/// </summary>
		/// <param name="objImage">シャープネスを実行する画像</param>
		/// <param name="iColor">画像の色</param>
		/// <returns>シャープネスを実行した画像</returns>
		public virtual ImageData ExecuteShapness(ImageData objImage, int iColor)
		{
			
			// 引数チェック
			if (objImage == null)
			{
				return null;
			}
			// シャープネスは白黒２階調の場合は実施しない。
			if (objImage.GetColor() != 2)
			{
				return objImage;
			}
			
			// コンストラクタで初期化ができないため、ここで設定を反映させる。
			m_iMatrixSize = m_objConfig.GetMatrixSize();
			// The half size must keep the crop plus 2 × half within 1848 so the padded image fits
			// the static buffer.
			m_iHalfMatrix = m_iMatrixSize / 2;
			m_fCenter = m_objConfig.GetCenterWeight();
			m_fBorder = m_objConfig.GetBorderWeight();
			m_iBlackThreshold = m_objConfig.GetBlackThreshold();
			m_iWhiteThreshold = m_objConfig.GetWhiteThreshold();
			m_iThreshold = m_objConfig.GetBiTonalThreshold();
			
			// 実施判定
			ImageData objTmp = null;
			// iColor is the target colour: 1 thresholds the result to a 1bpp packed image, 2 keeps
			// 8-bit grayscale. Any other value returns the input.
			switch (iColor)
			{
				
				case 1: 
					objTmp = SharpnessMono(objImage);
					break;
				
				case 2: 
					objTmp = SharpnessGrayScale(objImage);
					break;
				
				default: 
					objTmp = objImage;
					break;
				
			}
			return objTmp;
		}
		
		/// <summary> グレースケールの画像をシャープネス処理する。
		/// 
		/// </summary>
		/// <param name="objImage">画像データ</param>
		/// <returns>シャープネス後の画像データ</returns>
		protected virtual ImageData SharpnessGrayScale(ImageData objImage)
		{
			
			InitImageInfo(objImage);
			
			CreateBaseImageArray();
			
			byte[] abyNewImage = CreateSharpImageGrayscale();
			
			ImageDataStruct objRawImageData = objImage.GetImageDataStruct();
			objRawImageData.SetData(abyNewImage);
			// Format 0 marks the result as raw pixel data rather than an encoded file. Width and
			// height become the cropped size.
			objRawImageData.SetFormat(0);
			objRawImageData.SetColor(2);
			objRawImageData.SetWidth(m_iCropLengthX);
			objRawImageData.SetHeight(m_iCropLengthY);
			
			return new ImageData(objImage.GetImageCodec(), objRawImageData);
		}
		
		/// <summary> モノクロの画像をシャープネス処理する。
		/// 
		/// </summary>
		/// <param name="objImage">画像データ</param>
		/// <returns>シャープネス後の画像データ</returns>
		protected virtual ImageData SharpnessMono(ImageData objImage)
		{
			
			InitImageInfo(objImage);
			
			CreateBaseImageArray();
			
			byte[] abyNewImage = CreateSharpImageMono();
			
			ImageDataStruct objRawImageData = objImage.GetImageDataStruct();
			objRawImageData.SetData(abyNewImage);
			objRawImageData.SetFormat(0);
			objRawImageData.SetColor(1);
			objRawImageData.SetWidth(m_iCropLengthX);
			objRawImageData.SetHeight(m_iCropLengthY);
			
			return new ImageData(objImage.GetImageCodec(), objRawImageData);
		}
		
		/// <summary> 処理に関する情報を初期化する。
		/// 
		/// </summary>
		/// <param name="objImage"></param>
		protected virtual void  InitImageInfo(ImageData objImage)
		{
			
			Rectangle objImageArea = objImage.GetImageArea();
			ImageDataStruct objRawData = objImage.GetRawData();
			
			m_iOrgImageWidth = objRawData.GetWidth();
			m_iOrgImageHeight = objRawData.GetHeight();
			
			// An empty area means the whole image starting at (0,0).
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
			
			// One byte per pixel is assumed, row stride equal to the original width.
			m_abyOrgImage = objRawData.GetData();
		}
		
		/// <summary> シャープネス処理のためにベース画像を生成する。
		/// 
		/// </summary>
		protected virtual void  CreateBaseImageArray()
		{
			
			// ベースとなる配列を生成
			m_iBaseImageWidth = (m_iCropLengthX + m_iHalfMatrix * 2);
			m_iBaseImageHeight = (m_iCropLengthY + m_iHalfMatrix * 2);
			
			if (m_abyZeroArray == null)
			{
				m_abyZeroArray = new byte[1848];
			}
			
			// Lengthの半分移動
			for (int iTmp = 0; iTmp < m_iBaseImageHeight; iTmp++)
			{
				Array.Copy(m_abyZeroArray, 0, m_abyBaseImage[iTmp], 0, m_iBaseImageWidth);
			}
			
			// The original is copied so that the crop's top-left lands at (half, half). Example:
			// half 1 and offset 0 give destination 1, source 0. Offset 10 gives destination 0,
			// source 9, so real neighbour pixels fill the border instead of zeros.
			int iDstX = m_iHalfMatrix - m_iCropStartOffsetX;
			int iDstY = m_iHalfMatrix - m_iCropStartOffsetY;
			int iSrcX = 0;
			int iSrcY = 0;
			if (m_iCropStartOffsetX > m_iHalfMatrix)
			{
				iDstX = 0;
			}
			if (m_iCropStartOffsetY > m_iHalfMatrix)
			{
				iDstY = 0;
			}
			if (m_iCropStartOffsetX > m_iHalfMatrix)
			{
				iSrcX = m_iCropStartOffsetX - m_iHalfMatrix;
			}
			if (m_iCropStartOffsetY > m_iHalfMatrix)
			{
				iSrcY = m_iCropStartOffsetY - m_iHalfMatrix;
			}
			
			// The row copy is capped at the padded width, so pixels beyond the crop plus its
			// border are not copied.
			int iWidth = m_iOrgImageWidth - iSrcX;
			int iHeight = m_iOrgImageHeight - iSrcY;
			if (iWidth > m_iBaseImageWidth)
			{
				iWidth = m_iBaseImageWidth;
			}
			if (iHeight > m_iBaseImageHeight)
			{
				iHeight = m_iBaseImageHeight;
			}
			
			// The loop copies iHeight rows, within the padded height, with source rows advancing
			// one per destination row.
			for (int iTmp = iDstY; (iTmp < iDstY + iHeight) && (iTmp < m_iBaseImageHeight); iTmp++)
			{
				Array.Copy(m_abyOrgImage, iSrcY * m_iOrgImageWidth + iSrcX, m_abyBaseImage[iTmp], iDstX, iWidth);
				iSrcY++;
			}
			
			// The reference is dropped so the input array is not kept alive by this component.
			m_abyOrgImage = null;
		}
		
		/// <summary> モノクロの画像に対してシャープネスを実行する。</summary>
		/// <returns> モノクロのbyte配列。</returns>
		protected virtual byte[] CreateSharpImageMono()
		{
			
			// 新しい配列を生成
			if (m_abySaltPapper == null)
			{
				m_abySaltPapper = new byte[3][];
				for (int i = 0; i < 3; i++)
				{
					m_abySaltPapper[i] = new byte[1840];
				}
			}
			// 画像用の変数
			int iNewImageX = 0;
			int iNewImageY = 0;
			
			// 作成中の画像
			byte byNowImg = 0;
			
			// byte配列サイズ
			int iWidthLen = (m_iCropLengthX + 7) / 8;
			int iBaseImgParseX = 0;
			
			// シャープネス処理を行い、処理した部分を元のbyte配列に変更する
			for (int iBaseImgParseY = m_iHalfMatrix; iBaseImgParseY < (m_iBaseImageHeight - m_iHalfMatrix); iBaseImgParseY++)
			{
				iNewImageX = 0;
				// Each output row is cleared before use because bits are only ORed in. The
				// previous row is completed afterwards by SaltPepperCrossAt.
				Array.Copy(m_abyZeroArray, 0, m_abyNewImage[iNewImageY], 0, m_abyNewImage[iNewImageY].Length);
				for (int iBaseImgParseX2 = m_iHalfMatrix; iBaseImgParseX2 < (m_iBaseImageWidth - m_iHalfMatrix); iBaseImgParseX2++)
				{
					// A result at or above the threshold becomes bit 0, anything below becomes 1.
					// A set bit therefore marks a dark pixel.
					if (SharpnessPixel(m_abyBaseImage, iBaseImgParseX2, iBaseImgParseY, true) >= m_iThreshold)
					{
						byNowImg = 0;
					}
					else
					{
						byNowImg = 1;
					}
					SaltPepperCrossAt(byNowImg, iNewImageX, iNewImageY, m_abyNewImage, m_abySaltPapper);
					iNewImageX++;
				}
				// ソルトペッパー値を変換する
				Array.Copy(m_abySaltPapper[1], 0, m_abySaltPapper[0], 0, m_iCropLengthX);
				Array.Copy(m_abySaltPapper[2], 0, m_abySaltPapper[1], 0, m_iCropLengthX);
				iNewImageY++;
			}
			
			// 新しい配列を1次元配列に変更する
			iBaseImgParseX = 0;
			byte[] abyNewImage = new byte[m_iCropLengthY * iWidthLen];
			for (int iTmp = 0; iTmp < m_iCropLengthY; iTmp++)
			{
				Array.Copy(m_abyNewImage[iTmp], 0, abyNewImage, iBaseImgParseX, iWidthLen);
				iBaseImgParseX += iWidthLen;
			}
			
			return abyNewImage;
		}
		
		/// <summary> グレースケールの画像に対してシャープネスを実行する。
		/// 
		/// </summary>
		/// <returns> グレースケールのbyte配列。</returns>
		protected virtual byte[] CreateSharpImageGrayscale()
		{
			
			// 画像用の変数
			int iNewImageX = 0;
			int iNewImageY = 0;
			int iWidthLen = m_iCropLengthX;
			
			// シャープネス処理を行い、処理した部分を元のbyte配列に変更する
			for (int iBaseImgParseY = m_iHalfMatrix; iBaseImgParseY < (m_iBaseImageHeight - m_iHalfMatrix); iBaseImgParseY++)
			{
				iNewImageX = 0;
				Array.Copy(m_abyZeroArray, 0, m_abyNewImage[iNewImageY], 0, m_abyNewImage[iNewImageY].Length);
				
				for (int iBaseImgParseX2 = m_iHalfMatrix; iBaseImgParseX2 < (m_iBaseImageWidth - m_iHalfMatrix); iBaseImgParseX2++)
				{
					// SharpnessPixel has already clamped the value to 0..255, so ToByte cannot
					// overflow here.
					m_abyNewImage[iNewImageY][iNewImageX] = System.Convert.ToByte(SharpnessPixel(m_abyBaseImage, iBaseImgParseX2, iBaseImgParseY, false));
					iNewImageX++;
				}
				iNewImageY++;
			}
			
			// 新しい配列を1次元配列に変更する
			int iBaseImgParseX = 0;
			byte[] abyNewImage = new byte[m_iCropLengthY * iWidthLen];
			for (int iTmp = 0; iTmp < m_iCropLengthY; iTmp++)
			{
				Array.Copy(m_abyNewImage[iTmp], 0, abyNewImage, iBaseImgParseX, iWidthLen);
				iBaseImgParseX += iWidthLen;
			}
			
			return abyNewImage;
		}
		
		/// <summary> シャープネスを実行する。
		/// 
		/// </summary>
		/// <param name="abyData">シャープネス前の画像データのbyte配列</param>
		/// <param name="iX">現在の処理位置（x座標）</param>
		/// <param name="iY">現在の処理位置（y座標）</param>
		/// <param name="bUseThreshoold">白黒閾値判定を行うかどうか</param>
		/// <returns> int </returns>
		protected virtual int SharpnessPixel(byte[][] abyData, int iX, int iY, bool bUseThreshoold)
		{
			
			int iColor = 0;
			int iTarget = abyData[iY][iX] & 0xFF;
			// The black and white thresholds apply only when thresholding for mono. Pixels outside
			// them go straight to 0 or 255 without filtering.
			if ((iTarget < m_iBlackThreshold) & bUseThreshoold)
			{
				iColor = 0;
			}
			else if ((iTarget > m_iWhiteThreshold) & bUseThreshoold)
			{
				iColor = 255;
			}
			else
			{
				// マトリックスサイズを、中心の重みと境界線の重みで計算する
				iColor = (abyData[iY - m_iHalfMatrix][iX] & 0xFF) + (abyData[iY + m_iHalfMatrix][iX] & 0xFF) + (abyData[iY][iX - m_iHalfMatrix] & 0xFF) + (abyData[iY][iX + m_iHalfMatrix] & 0xFF);
				// Convert.ToInt32 rounds to the nearest even number on .5 ties.
				iColor = Convert.ToInt32(iColor * m_fBorder + iTarget * m_fCenter);
				// 色の妥当性チェック
				if (iColor > 255)
				{
					iColor = 255;
				}
				else if (iColor < 0)
				{
					iColor = 0;
				}
			}
			
			return iColor;
		}
		
		/// <summary> シャープネス設定値を設定する。 </summary>
		/// <param name="objConfig"></param>
		public virtual void  SetSharpnessConfig(SharpnessConfigStruct objConfig)
		{
			if (objConfig != null)
			{
				// A clone is kept, so later changes to the caller's object have no effect until
				// this is called again.
				m_objConfig = (SharpnessConfigStruct) objConfig.Clone();
			}
			else
			{
				m_objConfig = new SharpnessConfigStruct();
			}
		}
		
		/// <summary> ソルトペッパー配列に指定された情報を格納する。
		/// 
		/// </summary>
		/// <param name="byColor">画像の色。</param>
		/// <param name="iNewImageX">画像のx座標。</param>
		/// <param name="iNewImageY">画像のy座標。</param>
		/// <param name="abyNewImage">新画像のbyte配列。</param>
		/// <param name="abySaltPapper">ソルトペッパーのbyte配列。</param>
		protected virtual void  SaltPepperCrossAt(byte byColor, int iNewImageX, int iNewImageY, byte[][] abyNewImage, byte[][] abySaltPapper)
		{
			
			// 初期化
			int iVal = 0;
			int iUpperPos = 0;
			int iPos = 0;
			int iTmp = iNewImageX / 8;
			// Pixels are packed most significant bit first. For x = 10, the target is byte 1 with
			// mask 0x20.
			int iBit = (1 << (7 - (iNewImageX & 7)));
			// 表現させる場合は、bitを立てる
			if (byColor == 1)
			{
				iPos = iBit;
			}
			// 最新行にソルト値を格納する
			abySaltPapper[2][iNewImageX] = byColor;
			// 範囲外はそのまま変更しない。
			if (iNewImageY == 0 || iNewImageX == 0 || iNewImageX == (m_iCropLengthX - 1))
			{
				abyNewImage[iNewImageY][iTmp] |= (byte) iPos;
				return ;
			}
			else if (iNewImageY == (m_iCropLengthY - 1))
			{
				if (iNewImageY != 1)
				{
					iVal = 0;
					iUpperPos = 0;
					if (abySaltPapper[0][iNewImageX] == 1)
						iVal++;
					if (abySaltPapper[1][iNewImageX - 1] == 1)
						iVal++;
					if (abySaltPapper[1][iNewImageX + 1] == 1)
						iVal++;
					if (abySaltPapper[2][iNewImageX] == 1)
						iVal++;
					
					// The decision is for the pixel one row up. It is dark if at least 3 of its 4
					// cross neighbours are dark, or if 2 are and it was dark itself. An isolated
					// dark pixel is dropped and a pixel in a hole is filled.
					if (iVal >= 3)
					{
						iUpperPos = iBit;
					}
					else if (iVal > 1 && abySaltPapper[1][iNewImageX] == 1)
					{
						iUpperPos = iBit;
					}
					abyNewImage[iNewImageY - 1][iTmp] |= (byte) iUpperPos;
				}
				abyNewImage[iNewImageY][iTmp] |= (byte) iPos;
				return ;
			}
			else if (iNewImageY != 1)
			{
				iVal = 0;
				iUpperPos = 0;
				if (abySaltPapper[0][iNewImageX] == 1)
					iVal++;
				if (abySaltPapper[1][iNewImageX - 1] == 1)
					iVal++;
				if (abySaltPapper[1][iNewImageX + 1] == 1)
					iVal++;
				if (abySaltPapper[2][iNewImageX] == 1)
					iVal++;
				
				if (iVal >= 3)
				{
					iUpperPos = iBit;
				}
				else if (iVal > 1 && abySaltPapper[1][iNewImageX] == 1)
				{
					iUpperPos = iBit;
				}
				abyNewImage[iNewImageY - 1][iTmp] |= (byte) iUpperPos;
			}
		}
	}
}
