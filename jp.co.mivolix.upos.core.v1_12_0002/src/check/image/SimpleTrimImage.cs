// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/SimpleTrimImage.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	using System;
	using System.Drawing;

	/// <summary>
	/// トリミングシンプルクラス
	/// </summary>
	public class SimpleTrimImage : CommonComponent, BaseTrimImage
	{
		/// <summary>画像トリミング設定構造体</summary>
		protected TrimConfigStruct m_objConfig;

		/// <summary>画像トリミング上端座標</summary>
		protected int m_iTopLimit;

		/// <summary>画像トリミング下端幅</summary>
		protected int m_iBottomLimit = 40;

		/// <summary>画像トリミング右端座標</summary>
		protected int m_iRightLimit;

		/// <summary>画像トリミング左端幅</summary>
		protected int m_iLeftLimit = 60;

		/// <summary>マスク値リスト</summary>
		protected byte[] m_abyMaskBits;

		/// <summary>中間調の場合の閾値</summary>
		protected int m_iThreshold = 80;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="objFactory">拡張コンポーネントファクトリ</param>
		public SimpleTrimImage(ImageComponentFactory objFactory)
			: base(objFactory)
		{
			m_objConfig = new TrimConfigStruct();
		}

		//--------------------------------------[public] -------------------

		#region BaseTrimImage メンバ

		/// <summary>
		/// 画像トリミング設定構造体を設定します。
		/// </summary>
		/// <param name="objConfig">画像トリミング設定</param>
		/// <see>BaseTrimImage.SetTrimConfig</see>
		public virtual void SetTrimConfig(TrimConfigStruct objConfig)
		{
			// A null config falls back to the defaults. A non-null one is cloned, so changes the
			// caller makes to its object afterwards do not reach this trimmer.
			if (objConfig != null)
			{
				m_objConfig = (TrimConfigStruct)objConfig.Clone();
			}
			else
			{
				m_objConfig = new TrimConfigStruct();
			}
			// The threshold is forced into 1..254 so the grayscale spread test can both fire and
			// miss. For example, 0 becomes 1 and 300 becomes 254.
			m_iThreshold = m_objConfig.GetThreshold();
			if (m_iThreshold < 1)
			{
				m_iThreshold = 1;
			}
			else if (m_iThreshold > 254)
			{
				m_iThreshold = 254;
			}
		}

		/// <summary>
		/// 処理対象の画像の表示範囲のトリミングを実行します。
		/// </summary>
		/// <param name="objImage">トリミング対象画像データオブジェクト</param>
		/// <see>BaseTrimImage.ExecuteTrim</see>
		public virtual void ExecuteTrim(ImageData objImage)
		{
			Rectangle objRectangle = Rectangle.Empty;
			int iVMargin = 0;
			int iHMargin = 0;

			// 画像トリミング設定構造体の設定
			if (m_objConfig != null)
			{
				// The limits are reset from each image's own size, so values from an earlier image
				// never carry over. A config value replaces a default only when it passes the test
				// below.
				m_iTopLimit = 0;
				m_iBottomLimit = objImage.GetHeight();
				m_iLeftLimit = 0;
				m_iRightLimit = objImage.GetWidth();
				if (m_objConfig.GetMaxTop() > 0)
				{
					// トリミング領域上部最大値
					m_iTopLimit = m_objConfig.GetMaxTop();
				}
				// The bottom limit is measured from the bottom edge. For example, a height of 1000
				// with MaxBottom 40 gives 960. If MaxBottom is not below the height, the limit
				// stays at the full height.
				if (m_objConfig.GetMaxBottom() < objImage.GetHeight())
				{
					// トリミング領域下部最大値
					m_iBottomLimit = objImage.GetHeight() - m_objConfig.GetMaxBottom();
				}
				if (m_objConfig.GetMaxLeft() > 0)
				{
					// トリミング領域左側最大値
					m_iLeftLimit = m_objConfig.GetMaxLeft();
				}
				// The right limit is derived the same way from the width. For example, width 1600
				// with MaxRight 0 gives 1600.
				if (m_objConfig.GetMaxRight() < objImage.GetWidth())
				{
					// トリミング領域右側最大値
					m_iRightLimit = objImage.GetWidth() - m_objConfig.GetMaxRight();
				}
				// トリミング時領域周りの余白
				iVMargin = m_objConfig.GetVMargin();
				iHMargin = m_objConfig.GetHMargin();
			}

			// 色種別ごとのトリミング処理
			switch (objImage.GetColor())
			{
				// Color 1 is 1 bit per pixel and color 2 is 8 bits per pixel. Any other color
				// keeps the whole image as its area.
				case 1:
					objRectangle = TrimImageForMono(objImage);
					break;
				case 2:
					objRectangle = TrimImageForGrayScale(objImage);
					break;
				default:
					objRectangle = new Rectangle(0, 0, objImage.GetWidth(), objImage.GetHeight());
					break;
			}

			// 余白の設定
			if (iVMargin >= objRectangle.Height / 2)
			{
				iVMargin = Convert.ToInt32((objRectangle.Height / 2) - 1);
			}
			if (iHMargin >= objRectangle.Width / 2)
			{
				iHMargin = Convert.ToInt32((objRectangle.Width / 2) - 1);
			}
			// Negative values shrink the rectangle by the margin on every side.
			objRectangle.Inflate(-iHMargin, -iVMargin);

			// 画像トリミングクラスの設定
			objImage.SetImageArea(objRectangle);
		}

		#endregion

		//--------------------------------------[protected] -------------------

		/// <summary>
		/// 白黒画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="objImage">トリミング対象画像データ</param>
		/// <returns>トリミング後の領域</returns>
		protected virtual Rectangle TrimImageForMono(ImageData objImage)
		{
			byte[] abyImage = objImage.GetRawData().GetData();
			int iTrimSide = m_objConfig.GetTrimSide();
			int iWidth = objImage.GetWidth();
			int iHeight = objImage.GetHeight();
			int iLeft = 0;
			int iTop = 0;
			int iRight = iWidth;
			int iBottom = iHeight;

			// マスクビット設定
			m_abyMaskBits = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x8, 0x4, 0x2, 0x1 };

			// 天側処理
			if ((iTrimSide & 1) != 0)
			{
				iTop = TrimTopForMono(abyImage, iWidth, iHeight, iLeft, iRight);
			}

			// 地側処理
			if ((iTrimSide & 2) != 0)
			{
				iBottom = TrimBottomForMono(abyImage, iWidth, iHeight, iLeft, iRight);
			}

			// 左側処理
			if ((iTrimSide & 4) != 0)
			{
				// Left and right run after top and bottom, so they scan only the rows already
				// kept. Reordering would let border noise outside that band move the side edges.
				iLeft = TrimLeftForMono(abyImage, iWidth, iHeight, iTop, iBottom);
			}

			// 右側処理
			if ((iTrimSide & 8) != 0)
			{
				iRight = TrimRightForMono(abyImage, iWidth, iHeight, iTop, iBottom);
			}

			// The mask table is only valid during this call and is cleared again before returning.
			m_abyMaskBits = null;

			return new Rectangle(iLeft, iTop, iRight - iLeft, iBottom - iTop);
		}

		/// <summary>
		/// 画像の上側での白黒画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iX">トリミング開始X座標</param>
		/// <param name="iCX">トリミング終了X座標</param>
		/// <returns>トリミング後の領域のY座標</returns>
		protected virtual int TrimTopForMono(
			 byte[] abyData,
			int iWidth,
			int iHeight,
			int iX,
			int iCX)
		{
			int y = 0;
			int x = 0;
			int iTop = 0;
			// Mono rows are padded to whole bytes. For example, a width of 100 gives 13 bytes per
			// row, so the row offset is y * 13.
			int iImageWidth = (iWidth + 7) / 8;
			bool bFind = false;
			for (y = 0; ((y < iHeight) && (bFind == false)); y++)
			{
				for (x = iX; ((x < iCX) && (bFind == false)); x++)
				{
					// A 0 bit counts as a content pixel. The first row holding one ends the scan.
					if ((abyData[(y * iImageWidth) + (x / 8)] &
						m_abyMaskBits[(x % 8)]) == 0x00)
					{
						bFind = true;
						iTop = y;
					}
				}
			}
			// The top edge is never placed below the limit row. If no content pixel is found, the
			// result stays 0.
			if ((bFind == true) && (iTop > m_iTopLimit))
			{
				iTop = m_iTopLimit;
			}
			return iTop;
		}

		/// <summary>
		/// 画像の下側での白黒画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iX">トリミング開始X座標</param>
		/// <param name="iCX">トリミング終了X座標</param>
		/// <returns>トリミング後の領域のY座標</returns>
		protected virtual int TrimBottomForMono(
			byte[] abyData,
			int iWidth,
			int iHeight,
			int iX,
			int iCX)
		{
			int y = 0;
			int x = 0;
			int iBottom = iHeight - 1;
			int iImageWidth = (iWidth + 7) / 8;
			bool bFind = false;
			// This scans upward from the last row, so the first hit is the lowest content row.
			for (y = (iHeight - 1); ((y >= 0) && (bFind == false)); y--)
			{
				for (x = iX; ((x < iCX) && (bFind == false)); x++)
				{
					if ((abyData[(y * iImageWidth) + (x / 8)] &
						m_abyMaskBits[x % 8]) == 0x00)
					{
						bFind = true;
						iBottom = y;
					}
				}
			}
			if ((bFind == true) && (iBottom < m_iBottomLimit))
			{
				iBottom = m_iBottomLimit;
			}
			return iBottom;
		}

		/// <summary>
		/// 画像の左側での白黒画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iY">トリミング開始Y座標</param>
		/// <param name="iCY">トリミング終了Y座標</param>
		/// <returns>トリミング後の領域のX座標</returns>
		protected virtual int TrimLeftForMono(
			 byte[] abyData,
			int iWidth,
			int iHeight,
			int iY,
			int iCY)
		{
			int y = 0;
			int x = 0;
			int iLeft = 0;
			int iImageWidth = (iWidth + 7) / 8;
			bool bFind = false;
			// This scans columns from the left, but only across the rows between iY and iCY.
			for (x = 0; ((x < iWidth) && (bFind == false)); x++)
			{
				for (y = iY; ((y < iCY) && (bFind == false)); y++)
				{
					if ((abyData[(y * iImageWidth) + (x / 8)] &
						m_abyMaskBits[x % 8]) == 0x00)
					{
						bFind = true;
						iLeft = x;
					}
				}
			}
			if ((bFind == true) && (iLeft > m_iLeftLimit))
			{
				iLeft = m_iLeftLimit;
			}
			return iLeft;
		}

		/// <summary>
		/// 画像の右側での白黒画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iY">トリミング開始Y座標</param>
		/// <param name="iCY">トリミング終了Y座標</param>
		/// <returns>トリミング後の領域のX座標</returns>
		protected virtual int TrimRightForMono(
			 byte[] abyData,
			int iWidth,
			int iHeight,
			int iY,
			int iCY)
		{
			int y = 0;
			int x = 0;
			int iRight = iWidth - 1;
			int iImageWidth = (iWidth + 7) / 8;
			bool bFind = false;
			// This scans columns from the right edge inward across the rows that were kept.
			for (x = iWidth - 1; ((x >= 0) && (bFind == false)); x--)
			{
				for (y = iY; ((y < iCY) && (bFind == false)); y++)
				{
					if ((abyData[(y * iImageWidth) + (x / 8)] &
						m_abyMaskBits[x % 8]) == 0x00)
					{
						bFind = true;
						iRight = x;
					}
				}
			}
			if ((bFind == true) && (iRight < m_iRightLimit))
			{
				iRight = m_iRightLimit;
			}
			return iRight;
		}

		/// <summary>
		/// グレースケール画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="objImage">トリミング対象画像データ</param>
		/// <returns>トリミング後の領域</returns>
		protected virtual Rectangle TrimImageForGrayScale(ImageData objImage)
		{
			byte[] abyData = objImage.GetRawData().GetData();
			int iTrimSide = m_objConfig.GetTrimSide();
			int iWidth = objImage.GetWidth();
			int iHeight = objImage.GetHeight();
			int iLeft = 0;
			int iTop = 0;
			int iRight = iWidth;
			int iBottom = iHeight;

			// 天側処理
			if ((iTrimSide & 1) != 0)
			{
				iTop = TrimTopForGrayScale(abyData, iWidth, iHeight, iLeft, iRight);
			}

			// 地側処理
			if ((iTrimSide & 2) != 0)
			{
				iBottom = TrimBottomForGrayScale(abyData, iWidth, iHeight, iLeft, iRight);
			}

			// 左側処理
			if ((iTrimSide & 4) != 0)
			{
				iLeft = TrimLeftForGrayScale(abyData, iWidth, iHeight, iTop, iBottom);
			}

			// 右側処理
			if ((iTrimSide & 8) != 0)
			{
				iRight = TrimRightForGrayScale(abyData, iWidth, iHeight, iTop, iBottom);
			}

			return new Rectangle(iLeft, iTop, iRight - iLeft, iBottom - iTop);
		}

		/// <summary>
		/// 画像の上側でのグレースケール画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iX">トリミング開始X座標</param>
		/// <param name="iCX">トリミング終了X座標</param>
		/// <returns>トリミング後の領域のY座標</returns>
		protected virtual int TrimTopForGrayScale(
			byte[] abyData,
			int iWidth,
			int iHeight,
			int iX,
			int iCX)
		{
			int y = 0;
			int x = 0;
			int iTop = 0;
			int iCur = 0;
			int iMax = -1;
			int iMin = 256;
			bool bFind = false;
			for (y = 0; ((y < iHeight) && (bFind == false)); y++)
			{
				for (x = iX; ((x < iCX) && (bFind == false)); x++)
				{
					// Grayscale data is one byte per pixel with a row stride of exactly iWidth and
					// no padding.
					iCur = abyData[(y * iWidth) + x] & 0xFF;
					if (iMax < iCur)
					{
						iMax = iCur;
					}
					if (iMin > iCur)
					{
						iMin = iCur;
					}
					// Min and max carry over across the whole scan and are not reset per row.
					// Content is found once the brightest and darkest pixels seen so far differ by
					// more than the threshold; with a threshold of 80, values 200 and 110 trigger
					// it.
					if ((iMax - iMin) > m_iThreshold)
					{
						bFind = true;
						iTop = y;
					}
				}
			}
			if ((bFind == true) && (iTop > m_iTopLimit))
			{
				iTop = m_iTopLimit;
			}
			return iTop;
		}

		/// <summary>
		/// 画像の下側でのグレースケール画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iX">トリミング開始X座標</param>
		/// <param name="iCX">トリミング終了X座標</param>
		/// <returns>トリミング後の領域のY座標</returns>
		protected virtual int TrimBottomForGrayScale(
			byte[] abyData,
			int iWidth,
			int iHeight,
			int iX,
			int iCX)
		{
			int y = 0;
			int x = 0;
			int iBottom = iHeight -1;
			int iCur = 0;
			int iMax = -1;
			int iMin = 256;
			bool bFind = false;
			for (y = (iHeight - 1); ((y >= 0) && (bFind == false)); y--)
			{
				for (x = iX; ((x < iCX) && (bFind == false)); x++)
				{
					iCur = abyData[(y * iWidth) + x] & 0xFF;
					if (iMax < iCur)
					{
						iMax = iCur;
					}
					if (iMin > iCur)
					{
						iMin = iCur;
					}
					if ((iMax - iMin) > m_iThreshold)
					{
						bFind = true;
						iBottom = y;
					}
				}
			}
			if ((bFind == true) && (iBottom < m_iBottomLimit))
			{
				iBottom = m_iBottomLimit;
			}
			return iBottom;
		}

		/// <summary>
		/// 画像の左側でのグレースケール画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iY">トリミング開始Y座標</param>
		/// <param name="iCY">トリミング終了Y座標</param>
		/// <returns>トリミング後の領域のX座標</returns>
		protected virtual int TrimLeftForGrayScale(
			 byte[] abyData,
			int iWidth,
			int iHeight,
			int iY,
			int iCY)
		{
			int y = 0;
			int x = 0;
			int iLeft = 0;
			int iCur = 0;
			int iMax = -1;
			int iMin = 256;
			bool bFind = false;
			for (x = 0; ((x < iWidth) && (bFind == false)); x++)
			{
				for (y = iY; ((y < iCY) && (bFind == false)); y++)
				{
					iCur = abyData[(y * iWidth) + x] & 0xFF;
					if (iMax < iCur)
					{
						iMax = iCur;
					}
					if (iMin > iCur)
					{
						iMin = iCur;
					}
					if ((iMax - iMin) > m_iThreshold)
					{
						bFind = true;
						iLeft = x;
					}
				}
			}
			if ((bFind == true) && (iLeft > m_iLeftLimit))
			{
				iLeft = m_iLeftLimit;
			}
			return iLeft;
		}

		/// <summary>
		/// 画像の右側でのグレースケール画像データのトリミング処理を行います。
		/// </summary>
		/// <param name="abyData">トリミング対象画像データ</param>
		/// <param name="iWidth">トリミング対象画像の幅</param>
		/// <param name="iHeight">トリミング対象画像の高さ</param>
		/// <param name="iY">トリミング開始Y座標</param>
		/// <param name="iCY">トリミング終了Y座標</param>
		/// <returns>トリミング後の領域のX座標</returns>
		protected virtual int TrimRightForGrayScale(
			 byte[] abyData,
			int iWidth,
			int iHeight,
			int iY,
			int iCY)
		{
			int y = 0;
			int x = 0;
			int iRight = iWidth -1;
			int iCur = 0;
			int iMax = -1;
			int iMin = 256;
			bool bFind = false;
			for (x = iWidth - 1; ((x >= 0) && (bFind == false)); x--)
			{
				for (y = iY; ((y < iCY) && (bFind == false)); y++)
				{
					iCur = abyData[(y * iWidth) + x] & 0xFF;
					if (iMax < iCur)
					{
						iMax = iCur;
					}
					if (iMin > iCur)
					{
						iMin = iCur;
					}
					if ((iMax - iMin) > m_iThreshold)
					{
						bFind = true;
						iRight = x;
					}
				}
			}
			if ((bFind == true) && (iRight < m_iRightLimit))
			{
				iRight = m_iRightLimit;
			}
			return iRight;
		}
	}
}
