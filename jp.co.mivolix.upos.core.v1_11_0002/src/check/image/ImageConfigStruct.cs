/*
 * Holds the settings for image handling: rotation, trimming, sharpness, contrast, threshold,
 * quality, a comment string and a default rectangle. The setters store values without range
 * checks, so callers must pass valid values. The field initializers and the constructor supply the
 * defaults.
 */
using System;
using System.Drawing;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	public class ImageConfigStruct:CommonStruct
	{
		public ImageConfigStruct()
		{
			// Rotation starts at the printer's normal-rotation constant rather than at the int
			// default of 0.
			m_iRotate = jp.co.mivolix.upos.core.v1_11_0002.pntr.PosPrinterConst.PTR_RP_NORMAL;
			return ;
		}
		
		public virtual int GetRotate()
		{
			return m_iRotate;
		}
		
		public virtual void  SetRotate(int iRotate)
		{
			m_iRotate = iRotate;
			return ;
		}
		
		public virtual bool GetTrim()
		{
			return m_bTrim;
		}
		
		public virtual void  SetTrim(bool bTrim)
		{
			m_bTrim = bTrim;
			return ;
		}
		
		public virtual bool GetSharpness()
		{
			return m_bSharpness;
		}
		
		public virtual void  SetSharpness(bool bSharpness)
		{
			m_bSharpness = bSharpness;
			return ;
		}
		
		public virtual string GetComment()
		{
			return m_strComment;
		}
		
		public virtual void  SetComment(string strComment)
		{
			m_strComment = strComment;
			return ;
		}
		
		public virtual int GetThreshold()
		{
			return m_iThreshold;
		}
		
		public virtual void  SetThreshold(int iThreshold)
		{
			m_iThreshold = iThreshold;
			return ;
		}
		
		public virtual int GetQuality()
		{
			return m_iQuality;
		}
		
		public virtual void  SetQuality(int iQuality)
		{
			m_iQuality = iQuality;
			return ;
		}
		
		/// <summary>
		/// Stored as given, so a caller may overwrite the Empty default with any rectangle,
		/// including one of zero size.
		/// </summary>
		public virtual void  SetDefaultRect(System.Drawing.Rectangle objRect)
		{
			m_objDefaultRect = objRect;
			return ;
		}
		
		public virtual System.Drawing.Rectangle GetDefaultRect()
		{
			return m_objDefaultRect;
		}
		
		public  void  SetContrast(int iContrast){m_iContrast = iContrast;}
		public  int GetContrast(){return m_iContrast;}
		
		private int m_iRotate;
		/// <summary>
		/// Trimming is on by default, while sharpness stays off (false) until it is set.
		/// </summary>
		private bool m_bTrim = true;
		private bool m_bSharpness;
		/// <summary>
		/// Defaults used until a caller overrides them: contrast 50, threshold 128 and quality 75.
		/// </summary>
		private int	m_iContrast=50;
		private System.String m_strComment = "";
		private int m_iThreshold = 128;
		private int m_iQuality = 75;
		/// <summary>
		/// Rectangle.Empty is the unset value, with location and size all zero.
		/// </summary>
		private System.Drawing.Rectangle m_objDefaultRect = System.Drawing.Rectangle.Empty;
	}
}
