/*
 * Holds a fixed-size table of crop rectangles keyed by 1-based IDs, and clips a chosen rectangle
 * to an image's size. InitializeInstance sizes the array and must run before the other methods,
 * since they read its Length or slots; DeleteInstance drops it. A slot holding Rectangle.Empty
 * counts as undefined: DefineCropArea fills a slot, RemoveAt and RemoveAll reset slots, and
 * GetDefineCropCount counts the slots that are not empty. The public methods that read or change
 * slots lock on the instance, and GetCropAreaIndex plus CheckCropAreaIndex turn an ID into a
 * checked array index.
 */
using System;
using Microsoft.PointOfService;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.check;

namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	public class CropAreaContainer
	{
		/// <summary>
		/// Slot index is the crop ID minus 1, and a Rectangle.Empty slot means no area is defined
		/// for that ID.
		/// </summary>
		protected System.Drawing.Rectangle[] m_aobjDefineAreas;

		public CropAreaContainer()
		{
		}

		public virtual void  InitializeInstance(int iMaxCount)
		{
			// New slots start as Rectangle.Empty, so a fresh table has no defined areas; for
			// example, iMaxCount 4 accepts IDs 1 to 4.
			m_aobjDefineAreas = new Rectangle[iMaxCount];
		}
		
		public virtual void  DeleteInstance()
		{
			m_aobjDefineAreas = null;
		}


		public virtual int GetDefineCropCount()
		{
			lock (this)
			{
				int iCount = 0;
				int iMax = m_aobjDefineAreas.Length;
				for (int iIndex = 0; iIndex < iMax; iIndex++)
				{
					if (m_aobjDefineAreas[iIndex] != Rectangle.Empty)
					{
						iCount++;
					}
				}
				return iCount;
			}
		}

		public virtual void DefineCropArea(int iCropAreaID, int iX, int iY, int iCX, int iCY)
		{
			lock (this)
			{
				int iArea_W = iCX;
				int iArea_H = iCY;
				int iIndex = GetCropAreaIndex(iCropAreaID);
				if (!CheckCropAreaIndex(iIndex))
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
				// Width and height must be positive or exactly -1, and X and Y are at least 0, so
				// a stored area can never equal Rectangle.Empty and the emptiness tests elsewhere
				// stay reliable.
				if (iCX <= 0)
				{
					if (iCX != (-1))
					{
						throw new PosControlException("The 4th parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					// A value of -1 means "to the edge of the image". A right edge at Int32.MaxValue
					// lets the later intersection clip the area to the image size.
					iArea_W = Int32.MaxValue - iX;
				}
				if (iCY <= 0)
				{
					if (iCY != (-1))
					{
						throw new PosControlException("The 5th parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					iArea_H = Int32.MaxValue - iY;
				}

				m_aobjDefineAreas[iIndex] = new Rectangle(iX, iY, iArea_W, iArea_H);
			}
		}

		public virtual Rectangle GetCropArea(int iCropAreaID, int iWidth, int iHeight)
		{
			lock (this)
			{
				int dynamicindex;
				dynamicindex = GetCropAreaIndex(iCropAreaID);
				if (!CheckCropAreaIndex(dynamicindex))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				// An ID whose slot was never defined, or was removed, throws here rather than
				// returning an empty area.
				if (m_aobjDefineAreas[dynamicindex] == Rectangle.Empty)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				Rectangle oImageArea = new Rectangle(0, 0, iWidth, iHeight);
				Rectangle oRtn = Rectangle.Empty;

				if (m_aobjDefineAreas[dynamicindex].IntersectsWith(oImageArea))
				{
					oRtn = Rectangle.Intersect(m_aobjDefineAreas[dynamicindex], oImageArea);
				}
				else
				{
					// The establishment region is 1 pixel of the wide one in a cutting figure size 
					int x = m_aobjDefineAreas[dynamicindex].X;
					int y = m_aobjDefineAreas[dynamicindex].Y;
					// With a positive image size, this branch is reached only when the area starts
					// at or beyond the right or bottom edge; e.g. image 100x50 and area at
					// (120,10): x becomes 99, y stays 10, giving (99,10,1,40), a 1-pixel-wide
					// strip along the right edge.
					if (x >= iWidth)
					{
						x = iWidth - 1;
					}
					if (y >= iHeight)
					{
						y = iHeight - 1;
					}

					oRtn = new Rectangle(x, y, iWidth - x, iHeight - y);
				}

				return oRtn;
			}
		}


		public virtual void RemoveAll()
		{
			lock (this)
			{
				int iMax = m_aobjDefineAreas.Length;
				for (int iIndex = 0; iIndex < iMax; iIndex++)
				{
					m_aobjDefineAreas[iIndex] = Rectangle.Empty;
				}
			}
		}


		public virtual void RemoveAt(int iCropAreaID)
		{
			lock (this)
			{
				int iIndex = GetCropAreaIndex(iCropAreaID);
				if (!CheckCropAreaIndex(iIndex))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}

				m_aobjDefineAreas[iIndex] = Rectangle.Empty;
			}
		}
		

		protected virtual bool CheckCropAreaIndex(int iCropAreaIndex)
		{
			bool bIsCorrectIndex = false;
			if ((0 <= iCropAreaIndex) && (iCropAreaIndex < m_aobjDefineAreas.Length))
			{
				bIsCorrectIndex = true;
			}

			return bIsCorrectIndex;
		}
		

		/// <summary>
		/// IDs are 1-based: ID 1 maps to slot 0, and ID 0 maps to -1, which CheckCropAreaIndex
		/// rejects.
		/// </summary>
		protected virtual int GetCropAreaIndex(int iCropAreaID)
		{
			return iCropAreaID - 1;
		}
	}
}
