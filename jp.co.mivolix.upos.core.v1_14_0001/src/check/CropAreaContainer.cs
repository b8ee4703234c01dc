using System;
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;

namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// CropAreaContainer
	/// </summary>
	public class CropAreaContainer
	{
		/// <summary>
		/// This is a default constructor to create a new instance.
		/// </summary>
		public CropAreaContainer()
		{
		}

		/// <summary>
		/// Initialize the instance.
		/// </summary>
		/// <param name="iMaxCount">Max count.</param>
		public virtual void InitializeInstance(int iMaxCount)
		{
			// Slots are indexed by crop area ID minus one, so IDs run from 1 to iMaxCount. Every
			// slot starts as Rectangle.Empty, which marks it as undefined.
			m_aobjDefineAreas = new Rectangle[iMaxCount];
		}

		/// <summary>
		/// Delete the instance.
		/// </summary>
		public virtual void DeleteInstance()
		{
			m_aobjDefineAreas = null;
		}

		/// <summary>
		/// Get the defined crop count.
		/// </summary>
		/// <returns>Defined crop count.</returns>
		public virtual int GetDefineCropCount()
		{
			lock(this)
			{
				int iDefineCropCount = 0;
				// Throws if called before InitializeInstance or after DeleteInstance, because the
				// array is null then.
				int iRectCount = m_aobjDefineAreas.Length;
				for(int i = 0; i < iRectCount; i++)
				{
					// A slot counts as defined only when it is not Rectangle.Empty. Every accepted
					// define has a width and height of at least 1, so a stored rectangle never
					// equals Empty.
					if(m_aobjDefineAreas[i] != Rectangle.Empty)
					{
						iDefineCropCount++;
					}
				}
				return iDefineCropCount;
			}
		}
		
		/// <summary>
		/// Define crop area.
		/// </summary>
		/// <param name="iCropAreaID">Crop area ID.</param>
		/// <param name="iX">X.</param>
		/// <param name="iY">Y.</param>
		/// <param name="iCX">Width.</param>
		/// <param name="iCY">Height.</param>
		public virtual void DefineCropArea( int iCropAreaID, int iX, int iY, int iCX, int iCY)
		{
			lock(this)
			{
				int iAdjustCX = iCX;
				int iAdjustCY = iCY;
				int iCropAreaIndex = GetCropAreaIndex(iCropAreaID);
				if(!(CheckCropAreaIndex(iCropAreaIndex)))
				{
					throw new PosControlException("The 1st parameter is illegal.",ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
				}

				if(iX < 0)
				{
					throw new PosControlException("The 2nd parameter is illegal.",ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
				}

				if(iY < 0)
				{
					throw new PosControlException("The 3rd parameter is illegal.",ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
				}

				// A size of -1 means "to the edge of the image". It is stored so that the far edge
				// is Int32.MaxValue and clipped later in GetCropArea. Zero and other negative sizes
				// are rejected.
				if(iCX <= 0)
				{
					if(iCX != -1)
					{
						throw new PosControlException("The 4th parameter is illegal.",ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
					}
					else
					{
						iAdjustCX = Int32.MaxValue - iX;
					}
				}

				if(iCY <= 0)
				{
					if(iCY != -1)
					{
						throw new PosControlException("The 5th parameter is illegal.",ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
					}
					else
					{
						iAdjustCY = Int32.MaxValue - iY;
					}
				}

				// Redefining an ID overwrites its slot, so duplicate IDs never add a second area.
				m_aobjDefineAreas[iCropAreaIndex] = new Rectangle(iX, iY, iAdjustCX, iAdjustCY);
			}
		}

		/// <summary>
		/// Get the crop area.
		/// </summary>
		/// <param name="iCropAreaID">Crop area ID.</param>
		/// <param name="iWidth">Width.</param>
		/// <param name="iHeight">Height.</param>
		/// <returns>Crop area.</returns>
		public virtual Rectangle GetCropArea(int iCropAreaID, int iWidth, int iHeight)
		{
			lock(this)
			{
				int iCropAreaIndex = GetCropAreaIndex(iCropAreaID);
				if(!(CheckCropAreaIndex(iCropAreaIndex)))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,(int)H6000IIErrorCode.IllegalParameter);
				}
				if(m_aobjDefineAreas[iCropAreaIndex] == Rectangle.Empty)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
				}

				Rectangle objImageArea = new Rectangle(0, 0,iWidth, iHeight);
				Rectangle objRect = Rectangle.Empty;
				// Clips the defined area to the actual image size. For example, area
				// (10,10,MaxValue-10,50) on a 100x40 image gives (10,10,90,30).
				if(m_aobjDefineAreas[iCropAreaIndex].IntersectsWith(objImageArea))
				{
					objRect = Rectangle.Intersect(m_aobjDefineAreas[iCropAreaIndex], objImageArea);
				}
				else
				{
					// When the area lies wholly outside the image, the origin is pulled back to
					// the last pixel. The result is a strip from there to the image edge, at least
					// one pixel wide or high.
					int iX = m_aobjDefineAreas[iCropAreaIndex].X;
					int iY = m_aobjDefineAreas[iCropAreaIndex].Y;
					if(iX >= iWidth)
					{
						iX = iWidth -1;
					}
					if(iY >= iHeight)
					{
						iY = iHeight - 1;
					}
					objRect = new Rectangle(iX, iY, iWidth - iX, iHeight - iY);
				}
				return objRect;
			}
		}
		
		/// <summary>
		/// Remove all of the defined crop areas.
		/// </summary>
		public virtual void RemoveAll()
		{
			lock(this)
			{
				int iSize = m_aobjDefineAreas.Length;
				for(int i = 0; i < iSize; i++)
				{
					m_aobjDefineAreas[i] = Rectangle.Empty;
				}
			}
		}

		/// <summary>
		/// Remove the defined crop area.
		/// </summary>
		/// <param name="iCropAreaID">Crop area ID.</param>
		public virtual void RemoveAt(int iCropAreaID)
		{
			lock(this)
			{
				int iCropAreaIndex = GetCropAreaIndex(iCropAreaID);
				if(!(CheckCropAreaIndex(iCropAreaIndex)))
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, (int)H6000IIErrorCode.IllegalParameter);
				}
				m_aobjDefineAreas[iCropAreaIndex] = Rectangle.Empty;
			}
		}

		/// <summary>
		/// Check crop area index.
		/// </summary>
		/// <param name="iCropAreaIndex">Number of crop area index.</param>
		/// <returns>true : Legal value.
		/// false : Illegal value.</returns>
		protected virtual bool CheckCropAreaIndex(int iCropAreaIndex)
		{
			if(0 <= iCropAreaIndex &&
				iCropAreaIndex < m_aobjDefineAreas.Length)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get the defined crop index.
		/// </summary>
		/// <param name="iCropAreaID">Crop area ID.</param>
		/// <returns>Defined crop index.</returns>
		protected virtual int GetCropAreaIndex(int iCropAreaID)
		{
			// IDs are 1-based. ID 0 maps to -1 and fails CheckCropAreaIndex.
			return (iCropAreaID - 1);
		}


		/// <summary>
		/// Array of defined areas.
		/// </summary>
		protected Rectangle[] m_aobjDefineAreas;

	}
}
