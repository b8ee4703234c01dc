// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/ImageDataStruct.cs).
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.pntr.image
{
	/// <summary>
	/// Holds image and paper dimensions for image conversion; -1 means no paper height limit.
	/// </summary>
	public class ImageDataStruct : CommonStruct
	{
		private bool	m_bAdjustingWithDMA = false;
		private int		m_iImageWidth = -1;
		private int		m_iImageHeight = -1;
		private int		m_iOrgImageWidth = 0;
		private int		m_iOrgImageHeight = 0;
		private int		m_iMaxPaperWidth = -1;
		private int		m_iMaxPaperHeight = -1;

		private float	m_fDPIRatio = 1.0f;
		private int		m_iReduceMode = 0;

		private int[]	m_aiColor = new int[1];

		public ImageDataStruct(int iMaxPaperWidth) : this(iMaxPaperWidth, -1, false)
		{
		}

		public ImageDataStruct(int iMaxPaperWidth, int iMaxPaperHeight) : this(iMaxPaperWidth, iMaxPaperHeight, false)
		{
		}

		public ImageDataStruct(int iMaxPaperWidth, int iMaxPaperHeight, bool bAdjustingWithDMA) : base()
		{
			m_iMaxPaperWidth = iMaxPaperWidth;
			m_iMaxPaperHeight = iMaxPaperHeight;
			m_bAdjustingWithDMA = bAdjustingWithDMA;
			m_fDPIRatio = 1.0f;

			// Image size starts at 0 here, not at the -1 given in the field defaults.
			m_iImageWidth = 0;
			m_iImageHeight = 0;
		}

		public virtual bool GetAdjustingWithDMA()
		{
			return m_bAdjustingWithDMA;
		}

		public virtual void SetAdjustingWithDMA(bool bAdjustingWithDMA)
		{
			m_bAdjustingWithDMA = bAdjustingWithDMA;
		}
		
		public virtual int GetImageWidth()
		{
			return m_iImageWidth;
		}
		
		public virtual void SetImageWidth(int iImageWidth)
		{
			m_iImageWidth = iImageWidth;
		}
		
		public virtual int GetImageHeight()
		{
			return m_iImageHeight;
		}
		
		public virtual void SetImageHeight(int iImageHeight)
		{
			m_iImageHeight = iImageHeight;
		}

		public virtual int GetOrgImageWidth()
		{
			return m_iOrgImageWidth;
		}

		public virtual void SetOrgImageWidth(int iImageWidth)
		{
			m_iOrgImageWidth = iImageWidth;
		}

		public virtual int GetOrgImageHeight()
		{
			return m_iOrgImageHeight;
		}
		
		public virtual void SetOrgImageHeight(int iImageHeight)
		{
			m_iOrgImageHeight = iImageHeight;
		}
		
		public virtual float GetDPIRatio()
		{
			return m_fDPIRatio;
		}
		
		public virtual void SetDPIRatio(float fDPIRatio)
		{
			m_fDPIRatio = fDPIRatio;
		}
		
		public virtual int[] GetColor()
		{
			return m_aiColor;
		}
		
		public virtual void SetColor(int[] aiColor)
		{
			m_aiColor = aiColor;
		}
		
		public virtual int GetMaxPaperWidth()
		{
			return m_iMaxPaperWidth;
		}
		
		public virtual void SetMaxPaperWidth(int iMaxPaperWidth)
		{
			m_iMaxPaperWidth = iMaxPaperWidth;
		}

		public virtual int GetMaxPaperHeight()
		{
			return m_iMaxPaperHeight;
		}
		
		public virtual void SetMaxPaperHeight(int iMaxPaperHeight)
		{
			m_iMaxPaperHeight = iMaxPaperHeight;
		}

		public virtual int GetReduceMode()
		{
			return m_iReduceMode;
		}

		public virtual void SetReduceMode(int iReduceMode)
		{
			m_iReduceMode = iReduceMode;
		}

		/// <summary>
		/// Makes a copy that does not share the color array; if the array is null, the copy gets a
		/// null color array too.
		/// </summary>
		public override System.Object Clone()
		{
			ImageDataStruct rStruct = new ImageDataStruct(m_iMaxPaperWidth, m_iMaxPaperHeight, m_bAdjustingWithDMA);
			rStruct.SetDPIRatio(m_fDPIRatio);
			rStruct.SetImageHeight(m_iImageHeight);
			rStruct.SetImageWidth(m_iImageWidth);
			rStruct.SetOrgImageHeight(m_iOrgImageHeight);
			rStruct.SetOrgImageWidth(m_iOrgImageWidth);
			rStruct.SetReduceMode(m_iReduceMode);

			int[]	iColorArray = null;
			try
			{
				iColorArray = new int[m_aiColor.Length];
				Array.Copy(m_aiColor, 0, iColorArray, 0, iColorArray.Length);
			}
			catch (System.Exception)
			{
			}
			rStruct.SetColor(iColorArray);

			return rStruct;
		}
	}
}
