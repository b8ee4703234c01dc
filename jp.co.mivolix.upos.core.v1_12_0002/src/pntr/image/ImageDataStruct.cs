using System;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	
	/// <summary> <B>画像情報管理構造体</B>
	/// <P>印刷する画像情報を保持する構造体</P>
	/// </summary>
	
	public class ImageDataStruct:CommonStruct
	{
		// Added for core v1_12_0002's CommonPrinterService: the colour black (0, as core v1_14_0001T1 passes at the same place).
		public const int BLACK = 0;

		/// <summary> <P>画像情報構造体を初期化する</P>
		/// </summary>
		public ImageDataStruct(int iMaxPaperWidth):this(iMaxPaperWidth, - 1, false)
		{
		}
		
		/// <summary> <P>画像情報構造体を初期化する</P>
		/// </summary>
		public ImageDataStruct(int iMaxPaperWidth, int iMaxPaperHeight):this(iMaxPaperWidth, iMaxPaperHeight, false)
		{
		}
		
		/// <summary> <P>画像情報構造体を初期化する</P>
		/// </summary>
		public ImageDataStruct(int iMaxPaperWidth, int iMaxPaperHeight, bool bAdjustingWithDMA)
		{
			// Paper height -1 is the value used when no height is given.
			m_iMaxPaperWidth = iMaxPaperWidth;
			m_iMaxPaperHeight = iMaxPaperHeight;
			m_bAdjustingWithDMA = bAdjustingWithDMA;
			m_fDPIRatio = 1.0f;
			m_iImageWidth = 0;
			m_iImageHeight = 0;
		}
		
		/// <summary> Gets the AdjustingWithDMA value
		/// </summary>
		public virtual bool GetAdjustingWithDMA()
		{
			return m_bAdjustingWithDMA;
		}
		
		/// <summary> Sets the AdjustingWithDMA value
		/// </summary>
		public virtual void  SetAdjustingWithDMA(bool bAdjustingWithDMA)
		{
			m_bAdjustingWithDMA = bAdjustingWithDMA;
		}
		
		/// <summary> Gets the ImageWidth value
		/// </summary>
		public virtual int GetImageWidth()
		{
			return m_iImageWidth;
		}
		
		/// <summary> Sets the ImageWidth value
		/// </summary>
		public virtual void  SetImageWidth(int iImageWidth)
		{
			m_iImageWidth = iImageWidth;
		}
		
		/// <summary> Gets the ImageHeight value
		/// </summary>
		public virtual int GetImageHeight()
		{
			return m_iImageHeight;
		}
		
		/// <summary> Sets the ImageHeight value
		/// </summary>
		public virtual void  SetImageHeight(int iImageHeight)
		{
			m_iImageHeight = iImageHeight;
		}
		
		/// <summary> Gets the OrgImageWidth value
		/// </summary>
		public virtual int GetOrgImageWidth()
		{
			return m_iOrgImageWidth;
		}
		
		/// <summary> Sets the OrgImageWidth value
		/// </summary>
		public virtual void  SetOrgImageWidth(int iImageWidth)
		{
			m_iOrgImageWidth = iImageWidth;
		}
		
		/// <summary> Gets the OrgImageHeight value
		/// </summary>
		public virtual int GetOrgImageHeight()
		{
			return m_iOrgImageHeight;
		}
		
		/// <summary> Sets the OrgImageHeight value
		/// </summary>
		public virtual void  SetOrgImageHeight(int iImageHeight)
		{
			m_iOrgImageHeight = iImageHeight;
		}
		
		/// <summary> Gets the DPIRatio value
		/// </summary>
		public virtual float GetDPIRatio()
		{
			return m_fDPIRatio;
		}
		
		/// <summary> Sets the DPIRatio value
		/// </summary>
		public virtual void  SetDPIRatio(float fDPIRatio)
		{
			m_fDPIRatio = fDPIRatio;
		}
		
		/// <summary> Gets the Color value
		/// </summary>
		public virtual int[] GetColor()
		{
			return m_aiColor;
		}
		
		/// <summary> Sets the Color value
		/// </summary>
		public virtual void  SetColor(int[] aiColor)
		{
			m_aiColor = aiColor;
		}
		
		/// <summary> Gets the MaxPaperWidth value
		/// </summary>
		public virtual int GetMaxPaperWidth()
		{
			return m_iMaxPaperWidth;
		}
		
		/// <summary> Sets the MaxPaperWidth value
		/// </summary>
		public virtual void  SetMaxPaperWidth(int iMaxPaperWidth)
		{
			m_iMaxPaperWidth = iMaxPaperWidth;
		}
		
		/// <summary> Gets the MaxPaperHeight value
		/// </summary>
		public virtual int GetMaxPaperHeight()
		{
			return m_iMaxPaperHeight;
		}
		
		/// <summary> Sets the MaxPaperHeight value
		/// </summary>
		public virtual void  SetMaxPaperHeight(int iMaxPaperHeight)
		{
			m_iMaxPaperHeight = iMaxPaperHeight;
		}
		
		
		/// <summary> Gets the ReduceMode value
		/// </summary>
		public virtual int GetReduceMode()
		{
			return m_iReduceMode;
		}
		
		/// <summary> Sets the ReduceMode value
		/// </summary>
		public virtual void  SetReduceMode(int iReduceMode)
		{
			m_iReduceMode = iReduceMode;
		}

		/// <summary>
		/// The colour array is copied so the clone does not share it with this object; if that copy
		/// fails, the clone gets a null colour array.
		/// </summary>
		public override object Clone()
		{
			ImageDataStruct	objResult;
			int[]			aiTemp = null;
			
			objResult = new ImageDataStruct(m_iMaxPaperWidth, m_iMaxPaperHeight, m_bAdjustingWithDMA);
			objResult.SetDPIRatio(m_fDPIRatio);
			objResult.SetImageHeight(m_iImageHeight);
			objResult.SetImageWidth(m_iImageWidth);
			objResult.SetOrgImageHeight(m_iOrgImageHeight);
			objResult.SetOrgImageWidth(m_iOrgImageWidth);
			objResult.SetReduceMode(m_iReduceMode);
			
			//個々のオブジェクトのクローン作成
			try
			{
				
				// m_aiColor may be set to null through SetColor, and this line then throws and is
				// caught below.
				aiTemp = new int[m_aiColor.Length];
				Array.Copy(m_aiColor, 0, aiTemp, 0, aiTemp.Length);
			}
			catch (Exception)
			{
			}
			objResult.SetColor(aiTemp);
			
			return objResult;
		}

		//-------------------------------------------------------------------------
		// DMAに合わせて調整するかどうか
		//-------------------------------------------------------------------------
		private bool m_bAdjustingWithDMA;
		//-------------------------------------------------------------------------
		// プリントする紙の画像の横サイズ
		//-------------------------------------------------------------------------
		private int m_iImageWidth;
		//-------------------------------------------------------------------------
		// プリントする紙の画像の縦サイズ
		//-------------------------------------------------------------------------
		private int m_iImageHeight;
		//-------------------------------------------------------------------------
		// 元画像の横サイズ
		//-------------------------------------------------------------------------
		private int m_iOrgImageWidth;
		//-------------------------------------------------------------------------
		// 元画像の縦サイズ
		//-------------------------------------------------------------------------
		private int m_iOrgImageHeight;
		//-------------------------------------------------------------------------
		// この画像が印刷された時に縮小する比率
		//-------------------------------------------------------------------------
		private float m_fDPIRatio = 1.0f;
		//-------------------------------------------------------------------------
		// 画像のカラー種別
		//-------------------------------------------------------------------------
		private int[] m_aiColor = new int[1];
		//-------------------------------------------------------------------------
		// 印刷紙の横サイズ
		//-------------------------------------------------------------------------
		private int m_iMaxPaperWidth;
		//-------------------------------------------------------------------------
		// 印刷紙の縦サイズ
		//-------------------------------------------------------------------------
		private int m_iMaxPaperHeight;
		//-------------------------------------------------------------------------
		// リデュースモード
		//-------------------------------------------------------------------------
		private int m_iReduceMode;
	}
}
