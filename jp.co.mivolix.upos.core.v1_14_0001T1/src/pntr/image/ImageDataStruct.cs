/*
 * Carries the per-call image parameters and results between a caller and
 * PrintBitmap.GetImageCommandExtended. Paper limits, the DMA adjustment flag, the DPI ratio, the
 * colour table and the reduce mode go in, and the original and converted image sizes come back
 * out. Every field is a plain get and set pair, and Clone makes a copy with its own colour array.
 */
using System;

using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	public class ImageDataStruct : CommonStruct
	{
		/// <summary>
		/// The one-argument form passes -1 for height, which PrintBitmap treats as no height limit,
		/// and turns DMA adjustment off.
		/// </summary>
		public ImageDataStruct(int iMaxPaperWidth) : this(iMaxPaperWidth, -1, false)
		{
		}

		public ImageDataStruct(int iMaxPaperWidth, int iMaxPaperHeight) : this(iMaxPaperWidth, iMaxPaperHeight, false)
		{
		}

		/// <summary>
		/// Image sizes start at zero and the DPI ratio at 1.0, the value for which PrintBitmap
		/// applies no extra width division on 90-degree rotations.
		/// </summary>
		public ImageDataStruct(int iMaxPaperWidth, int iMaxPaperHeight, bool bAdjustingWithDMA)
		{
			m_iMaxPaperWidth = iMaxPaperWidth;
			m_iMaxPaperHeight = iMaxPaperHeight;
			m_bAdjustingWithDMA = bAdjustingWithDMA;

			// 初期値
			m_fDPIRatio = 1.0f;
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
		
		/// <summary>
		/// PrintBitmap stores the printed size in dots here after conversion, not the source pixel
		/// size.
		/// </summary>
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

		/// <summary>
		/// PrintBitmap stores the size the image checker reports before ConvImageToPixels runs.
		/// </summary>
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

		/// <summary>
		/// The array is stored and returned by reference, so the caller and this object share it;
		/// only Clone copies it.
		/// </summary>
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
		/// Objectのクローンです
		/// </summary>
		public override Object Clone()
		{
			// The constructor arguments carry paper limits and the DMA flag, and the setters copy
			// the remaining fields one by one.
			ImageDataStruct imageData = new ImageDataStruct(this.m_iMaxPaperWidth, this.m_iMaxPaperHeight,
				this.m_bAdjustingWithDMA);
			imageData.SetDPIRatio(this.m_fDPIRatio);
			imageData.SetImageHeight(this.m_iImageHeight);
			imageData.SetImageWidth(this.m_iImageWidth);
			imageData.SetOrgImageHeight(this.m_iOrgImageHeight);
			imageData.SetOrgImageWidth(this.m_iOrgImageWidth);
			imageData.SetReduceMode(this.m_iReduceMode);
			int[] infos = null;
			try
			{
				// 参照型をわけなくてはならないので、Arrayをもつ
				// 改めて初期化してコピー
				infos = new int[this.m_aiColor.Length];
				System.Array.Copy(this.m_aiColor, 0, infos, 0, infos.Length);
			}
			catch (System.Exception e)
			{
			}
			imageData.SetColor(infos);
			return imageData;
		}

		// メンバ変数です
		private float m_fDPIRatio = 1.0f;
		/// <summary>
		/// Starts as one element, so GetColor returns a non-null array until SetColor replaces it.
		/// </summary>
		private int[] m_aiColor = new int[1];
		private bool m_bAdjustingWithDMA;
		private int m_iImageWidth;
		private int m_iImageHeight;
		private int m_iOrgImageWidth;
		private int m_iOrgImageHeight;
		private int m_iMaxPaperWidth;
		private int m_iMaxPaperHeight;
		private int m_iReduceMode;
	}
}
