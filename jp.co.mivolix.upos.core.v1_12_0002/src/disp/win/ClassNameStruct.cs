/*
 * Holds sixteen string settings in eight pairs: one plain value and one matching Assem value for
 * each of text display data, graphic display data, analyze text data, text and graphic marquee,
 * text and graphic teletype, and display image. Each value starts as the empty string and changes
 * only through its own setter, and each getter returns the stored string as is. The setters accept
 * any string, including null, with no check and no locking, so callers that share an instance
 * across threads must coordinate access themselves.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_12_0002.disp;
using jp.co.mivolix.upos.core.v1_12_0002.disp.image;
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary>
	/// Derives from CommonStruct and adds only the string fields and their accessors.
	/// </summary>
	public class ClassNameStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
	{
		/// <summary>
		/// Each field starts as the empty string, so a getter called before its setter returns ""
		/// rather than null.
		/// </summary>
		private System.String m_strTextDisplayData = "";
		private System.String m_strGraphicDisplayData = "";
		private System.String m_strAnalyzeTextData = "";
		private System.String m_strTextMarquee = "";
		private System.String m_strGraphicMarquee = "";
		private System.String m_strTextTeletype = "";
		private System.String m_strGraphicTeletype = "";
		private System.String m_strDisplayImage = "";
		/// <summary>
		/// The Assem fields mirror the eight fields above one to one. A setter never touches its
		/// partner field, so a caller must set both halves of a pair separately.
		/// </summary>
		private System.String m_strTextDisplayDataAssem = "";
		private System.String m_strGraphicDisplayDataAssem = "";
		private System.String m_strAnalyzeTextDataAssem = "";
		private System.String m_strTextMarqueeAssem = "";
		private System.String m_strGraphicMarqueeAssem = "";
		private System.String m_strTextTeletypeAssem = "";
		private System.String m_strGraphicTeletypeAssem = "";
		private System.String m_strDisplayImageAssem = "";
		/// <summary>
		/// The constructor does no work; all defaults come from the field initializers.
		/// </summary>
		public ClassNameStruct()
		{
		}
		
		public virtual System.String GetTextDisplayData()
		{
			return m_strTextDisplayData;
		}
		
		/// <summary>
		/// Stores the value without any check. Passing null replaces the empty default, and later
		/// calls to the matching getter then return null.
		/// </summary>
		public virtual void SetTextDisplayData(System.String strClassName)
		{
			m_strTextDisplayData = strClassName;
		}
		
		public virtual System.String GetGraphicDisplayData()
		{
			return m_strGraphicDisplayData;
		}
		
		public virtual void SetGraphicDisplayData(System.String strClassName)
		{
			m_strGraphicDisplayData = strClassName;
		}
		
		public virtual System.String GetAnalyzeTextData()
		{
			return m_strAnalyzeTextData;
		}
		
		public virtual void SetAnalyzeTextData(System.String strClassName)
		{
			m_strAnalyzeTextData = strClassName;
		}
		
		public virtual System.String GetTextMarquee()
		{
			return m_strTextMarquee;
		}
		
		public virtual void SetTextMarquee(System.String strClassName)
		{
			m_strTextMarquee = strClassName;
		}
		
		public virtual System.String GetGraphicMarquee()
		{
			return m_strGraphicMarquee;
		}
		
		public virtual void SetGraphicMarquee(System.String strClassName)
		{
			m_strGraphicMarquee = strClassName;
		}
		
		public virtual System.String GetTextTeletype()
		{
			return m_strTextTeletype;
		}
		
		public virtual void SetTextTeletype(System.String strClassName)
		{
			m_strTextTeletype = strClassName;
		}
		
		public virtual System.String GetGraphicTeletype()
		{
			return m_strGraphicTeletype;
		}
		
		public virtual void SetGraphicTeletype(System.String strClassName)
		{
			m_strGraphicTeletype = strClassName;
		}
		
		public virtual System.String GetDisplayImage()
		{
			return m_strDisplayImage;
		}
		
		public virtual void SetDisplayImage(System.String strClassName)
		{
			m_strDisplayImage = strClassName;
		}
		
		/// <summary>
		/// The Assem getters and setters follow the same unchecked pattern as the ones above, each
		/// reading or writing only the field of the same name.
		/// </summary>
		public virtual System.String GetTextDisplayDataAssem()
		{
			return m_strTextDisplayDataAssem;
		}
		
		public virtual void SetTextDisplayDataAssem(System.String strAssemblyName)
		{
			m_strTextDisplayDataAssem = strAssemblyName;
		}
		
		public virtual System.String GetGraphicDisplayDataAssem()
		{
			return m_strGraphicDisplayDataAssem;
		}
		
		public virtual void SetGraphicDisplayDataAssem(System.String strAssemblyName)
		{
			m_strGraphicDisplayDataAssem = strAssemblyName;
		}
		
		public virtual System.String GetAnalyzeTextDataAssem()
		{
			return m_strAnalyzeTextDataAssem;
		}
		
		public virtual void SetAnalyzeTextDataAssem(System.String strAssemblyName)
		{
			m_strAnalyzeTextDataAssem = strAssemblyName;
		}
		
		public virtual System.String GetTextMarqueeAssem()
		{
			return m_strTextMarqueeAssem;
		}
		
		public virtual void SetTextMarqueeAssem(System.String strAssemblyName)
		{
			m_strTextMarqueeAssem = strAssemblyName;
		}
		
		public virtual System.String GetGraphicMarqueeAssem()
		{
			return m_strGraphicMarqueeAssem;
		}
		
		public virtual void SetGraphicMarqueeAssem(System.String strAssemblyName)
		{
			m_strGraphicMarqueeAssem = strAssemblyName;
		}
		
		public virtual System.String GetTextTeletypeAssem()
		{
			return m_strTextTeletypeAssem;
		}
		
		public virtual void SetTextTeletypeAssem(System.String strAssemblyName)
		{
			m_strTextTeletypeAssem = strAssemblyName;
		}
		
		public virtual System.String GetGraphicTeletypeAssem()
		{
			return m_strGraphicTeletypeAssem;
		}
		
		public virtual void SetGraphicTeletypeAssem(System.String strAssemblyName)
		{
			m_strGraphicTeletypeAssem = strAssemblyName;
		}
		
		public virtual System.String GetDisplayImageAssem()
		{
			return m_strDisplayImageAssem;
		}
		
		/// <summary>
		/// Like every other setter here, this one leaves the other fifteen fields unchanged.
		/// </summary>
		public virtual void SetDisplayImageAssem(System.String strAssemblyName)
		{
			m_strDisplayImageAssem = strAssemblyName;
		}
	}
}
