using System;
using System.Drawing;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	/// <summary> クロップ領域を保持するクラス </summary>
	public class CropAreaContainer
	{
		/// <summary> クロップ領域の配列。 </summary>
		protected Rectangle[] m_aobjDefineAreas;
		
		/// <summary>
		/// Holds nothing until InitializeInstance runs; every other member reads the array and
		/// throws NullReferenceException before that.
		/// </summary>
		public CropAreaContainer()
		{
		}
		
		/// <summary> 設定領域を初期化を行います。 </summary>
		/// <param name="iMaxCount"> クロップ領域の最大数。
		/// </param>
		public virtual void  InitializeInstance(int iMaxCount)
		{
			// Slots start as Rectangle.Empty, which this class treats as "not defined"; a count of
			// 3 gives IDs 1 to 3.
			m_aobjDefineAreas = new Rectangle[iMaxCount];
		}
		
		/// <summary> 設定領域を破棄を行います。 </summary>
		public virtual void  DeleteInstance()
		{
			m_aobjDefineAreas = null;
		}
		
		/// <summary> 設定済みのクロップ領域の数を取得します。 </summary>
		/// <returns> 設定済みのクロップ領域の数。
		/// </returns>
		public virtual int GetDefineCropCount()
		{
			lock (this)
			{
				int iCropCount = 0;
				
				// Counts slots that differ from Rectangle.Empty, so RemoveAt and RemoveAll lower
				// this count by resetting a slot.
				for (int iIndex = 0, iLen = m_aobjDefineAreas.Length; iIndex < iLen; iIndex++)
				{
					if (m_aobjDefineAreas[iIndex] != Rectangle.Empty)
					{
						iCropCount++;
					}
				}
				
				return iCropCount;
			}
		}
		
		/// <summary> クロップ領域を設定を行います。 </summary>
		/// <param name="iCropAreaID">クロップ領域ID。
		/// </param>
		/// <param name="iX">クロップ領域のX座標。
		/// </param>
		/// <param name="iY">クロップ領域のY座標。
		/// </param>
		/// <param name="iCX">クロップ領域の横幅。
		/// </param>
		/// <param name="iCY">クロップ領域の縦幅。
		/// </param>
		public virtual void DefineCropArea(int iCropAreaID, int iX, int iY, int iCX, int iCY)
		{
			lock (this)
			{
				int iCXout = iCX;
				int iCYout = iCY;
				int iCropAreaIndex = GetCropAreaIndex(iCropAreaID);
				
				if (!CheckCropAreaIndex(iCropAreaIndex))
				{
					throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if (iX < 0)
				{
					throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if (iY < 0)
				{
					throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if (iCX <= 0)
				{
					// A size of -1 means "to the edge of the image"; zero and other negatives are
					// rejected.
					if (iCX != - 1)    //トリミング領域のX方向の指定値    横幅が指定されなかった場合。
					{
						throw new PosControlException("The 4th parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					else
					{
						// A right edge at Int32.MaxValue lets Intersect in GetCropArea clip the area
						// to the image width, whatever it is.
						iCXout = System.Int32.MaxValue - iX;
					}
				}
				if (iCY <= 0)
				{
					if (iCY != - 1)   //トリミング領域のY方向の指定値    縦幅が指定されなかった場合。
					{
						throw new PosControlException("The 5th parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					else
					{
						iCYout = System.Int32.MaxValue - iY;
					}
				}
				
				// Redefining an ID replaces the old area.
				m_aobjDefineAreas[iCropAreaIndex] = new Rectangle(iX, iY, iCXout, iCYout);
			}
		}
		
		/// <summary> クロップ領域を取得し、新しいクロップ領域を生成します。
		/// </summary>
		/// <remarks> 期待していた引数が入力されなかったらエラー。 </remarks>
		/// <param name="iCropAreaID"> クロップ領域ID。
		/// </param>
		/// <param name="iWidth"> 画像幅。
		/// </param>
		/// <param name="iHeight">画像高さ。
		/// </param>
		/// <returns> クロップ領域。
		/// </returns>
		public virtual Rectangle GetCropArea(int iCropAreaID, int iWidth, int iHeight)
		{
			lock (this)
			{
				int iCropAreaIndex = GetCropAreaIndex(iCropAreaID);
				
				if (!CheckCropAreaIndex(iCropAreaIndex))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				// An ID in range but never defined, or already removed, is treated as an illegal
				// parameter.
				if (m_aobjDefineAreas[iCropAreaIndex] == Rectangle.Empty)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				
				Rectangle rcImg = new Rectangle(0, 0, iWidth, iHeight);
				Rectangle rcCrop = Rectangle.Empty;
				
				// For an image of 100x50 and an area (10,10,-1,-1), the result is (10,10,90,40).
				if (m_aobjDefineAreas[iCropAreaIndex].IntersectsWith(rcImg))
				{
					rcCrop = Rectangle.Intersect(m_aobjDefineAreas[iCropAreaIndex], rcImg);
				}
				else
				{
					// When the area lies fully outside the image, its origin is pulled in to the
					// last pixel, giving at least a 1x1 strip at the right or bottom edge; an
					// origin inside the image keeps its position.
					int x = m_aobjDefineAreas[iCropAreaIndex].X;
					int y = m_aobjDefineAreas[iCropAreaIndex].Y;
					if (x >= iWidth)
					{
						x = iWidth - 1;
					}
					if (y >= iHeight)
					{
						y = iHeight - 1;
					}
					// With width 100 and X 150, x becomes 99 and the width 1.
					rcCrop = new Rectangle(x, y, (iWidth - x), (iHeight - y));
				}
				
				return rcCrop;
			}
		}
		
		/// <summary> 設定済のクロップ領域をすべて削除を行います。 </summary>
		public virtual void  RemoveAll()
		{
			lock (this)
			{
				int iCropAreaCount = m_aobjDefineAreas.Length;
				
				for (int iIndex = 0; iIndex < iCropAreaCount; iIndex++)
				{
					m_aobjDefineAreas[iIndex] = Rectangle.Empty;
				}
			}
		}
		
		/// <summary> 指定したIDのクロップ領域の削除を行います。 </summary>
		/// <param name="iCropAreaID"> クロップ領域ID。
		/// </param>
		public virtual void  RemoveAt(int iCropAreaID)
		{
			lock (this)
			{
				int iCropAreaIndex = GetCropAreaIndex(iCropAreaID);
				if (!CheckCropAreaIndex(iCropAreaIndex))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				m_aobjDefineAreas[iCropAreaIndex] = Rectangle.Empty;
			}
		}
		
		/// <summary> クロップ領域の配列の有効性を検査を行います。
		/// </summary>
		/// <param name="iCropAreaIndex"> クロップ領域の配列のインデックス
		/// </param>
		protected virtual bool CheckCropAreaIndex(int iCropAreaIndex)
		{
			bool bInRange = false;
			if ((0 <= iCropAreaIndex) && (iCropAreaIndex < m_aobjDefineAreas.Length))
			{
				bInRange = true;
			}
			return bInRange;
		}
		
		/// <summary> 指定したIDのクロップ領域の配列のインデックスを取得します。
		/// </summary>
		/// <param name="iCropAreaID">クロップ領域ID。
		/// </param>
		/// <returns> クロップ領域の配列のインデックス。
		/// </returns>
		protected virtual int GetCropAreaIndex(int iCropAreaID)
		{
			// Crop area IDs are 1-based while the array is 0-based; ID 0 maps to -1 and fails the
			// range check.
			return iCropAreaID - 1;
		}
	}
}
