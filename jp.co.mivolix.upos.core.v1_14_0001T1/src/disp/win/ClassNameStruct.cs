namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	using System;
	using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;

	/// <summary> Managing display module information structure class for Windows
	/// </summary>

	public class ClassNameStruct:CommonStruct
	{
		//Display module class name. (You need the complete name containing a namespace.)
		private System.String m_strTextDisplayData = ""; //Text data display module class name 
		/// <summary>
		/// Each display role pairs a class name here with an assembly file name further down. The
		/// two are kept as separate strings with no link between them, so a caller has to set both
		/// for the same role.
		/// </summary>
		private System.String m_strGraphicDisplayData = ""; //Graphic data display module class name 
		private System.String m_strAnalyzeTextData = ""; //AnalyzeText module class name 
		private System.String m_strTextMarquee = ""; //Text data max-quee module class name 
		private System.String m_strGraphicMarquee = ""; //Graphic data max-quee module class name 
		private System.String m_strTextTeletype = ""; //Text data teletype module class name
		private System.String m_strGraphicTeletype = ""; //Graphic data teletype module class name
		/// <summary>
		/// Every name starts as an empty string rather than null. A getter therefore returns an
		/// empty string for a role that has never been set.
		/// </summary>
		private System.String m_strDisplayImage = ""; //Image object class name 

		//Assembly file name(AssemblyFileName)
		private System.String m_strTextDisplayDataAssem = ""; //Text data display module assembly file name 
		/// <summary>
		/// The assembly fields line up one-to-one, in the same order, with the class name fields
		/// above.
		/// </summary>
		private System.String m_strGraphicDisplayDataAssem = ""; //Graphic data display module assembly file name 
		private System.String m_strAnalyzeTextDataAssem = ""; //AnalyzeText module assembly file name 
		private System.String m_strTextMarqueeAssem = ""; //Text data max-quee module assembly file name 
		private System.String m_strGraphicMarqueeAssem = ""; //Graphic data max-quee module assembly file name 
		private System.String m_strTextTeletypeAssem = ""; //Text data teletype module assembly file name
		private System.String m_strGraphicTeletypeAssem = ""; //Graphic data teletype module assembly file name
		private System.String m_strDisplayImageAssem = ""; //Image object assembly file name 

		/// <summary> Return text data display module class name. </summary>
		public virtual System.String GetTextDisplayData()
		{
			// This returns the stored string itself. The setters take any value, including null or
			// an empty string, and do no checking.
			return m_strTextDisplayData;
		}

		/// <summary> Set text data display module class name. </summary>
		public virtual void SetTextDisplayData(System.String strClassName)
		{
			// The value is stored as given, with no check for null, an empty string or a name
			// without a namespace.
			m_strTextDisplayData = strClassName;
		}


		/// <summary> Return graphic data display module class name. </summary>
		public virtual System.String GetGraphicDisplayData()
		{
			return m_strGraphicDisplayData;
		}

		/// <summary> Set graphic data display module class name. </summary>
		public virtual void SetGraphicDisplayData(System.String strClassName)
		{
			// The value is stored unchecked, like the other setters in this class.
			m_strGraphicDisplayData = strClassName;
		}


		/// <summary> Return AnalyzeText module class name.</summary>
		public virtual System.String GetAnalyzeTextData()
		{
			return m_strAnalyzeTextData;
		}

		/// <summary> Set AnalyzeText module class name. </summary>
		public virtual void SetAnalyzeTextData(System.String strClassName)
		{
			m_strAnalyzeTextData = strClassName;
		}


		/// <summary> Return text data max-quee display module class name. </summary>
		public virtual System.String GetTextMarquee()
		{
			return m_strTextMarquee;
		}

		/// <summary> Set text data max-quee module class name. </summary>
		public virtual void SetTextMarquee(System.String strClassName)
		{
			m_strTextMarquee = strClassName;
		}


		/// <summary> Return graphic data max-quee display module class name.</summary>
		public virtual System.String GetGraphicMarquee()
		{
			return m_strGraphicMarquee;
		}

		/// <summary> Set graphic data max-quee module class name.</summary>
		public virtual void SetGraphicMarquee(System.String strClassName)
		{
			m_strGraphicMarquee = strClassName;
		}


		/// <summary> Return text data teletype module class name. </summary>
		public virtual System.String GetTextTeletype()
		{
			return m_strTextTeletype;
		}

		/// <summary> Set text data teletype module class name. </summary>
		public virtual void SetTextTeletype(System.String strClassName)
		{
			m_strTextTeletype = strClassName;
		}


		/// <summary> Return graphic data teletype module class name.</summary>
		public virtual System.String GetGraphicTeletype()
		{
			return m_strGraphicTeletype;
		}

		/// <summary> Set graphic data teletype module class name. </summary>
		public virtual void SetGraphicTeletype(System.String strClassName)
		{
			m_strGraphicTeletype = strClassName;
		}


		/// <summary> Return Image object class name.</summary>
		public virtual System.String GetDisplayImage()
		{
			return m_strDisplayImage;
		}

		/// <summary> Set Image object class name.</summary>
		public virtual void SetDisplayImage(System.String strClassName)
		{
			// A later call replaces the earlier value. Nothing here remembers or combines previous
			// values.
			m_strDisplayImage = strClassName;
		}



		/// <summary> Return text data display module assembly. </summary>
		public virtual System.String GetTextDisplayDataAssem()
		{
			return m_strTextDisplayDataAssem;
		}

		/// <summary> Set text data display module assembly. </summary>
		public virtual void SetTextDisplayDataAssem(System.String strAssemblyName)
		{
			// Only the assembly file name is stored here. The matching class name is set through
			// SetTextDisplayData.
			m_strTextDisplayDataAssem = strAssemblyName;
		}


		/// <summary> Return graphic data display module assembly. </summary>
		public virtual System.String GetGraphicDisplayDataAssem()
		{
			return m_strGraphicDisplayDataAssem;
		}

		/// <summary> Set graphic data display module assembly. </summary>
		public virtual void SetGraphicDisplayDataAssem(System.String strAssemblyName)
		{
			m_strGraphicDisplayDataAssem = strAssemblyName;
		}


		/// <summary> Return AnalyzeText module assembly file name.</summary>
		public virtual System.String GetAnalyzeTextDataAssem()
		{
			return m_strAnalyzeTextDataAssem;
		}

		/// <summary> Set AnalyzeText module assembly file name. </summary>
		public virtual void SetAnalyzeTextDataAssem(System.String strAssemblyName)
		{
			m_strAnalyzeTextDataAssem = strAssemblyName;
		}


		/// <summary> Return text data max-quee display module assembly. </summary>
		public virtual System.String GetTextMarqueeAssem()
		{
			return m_strTextMarqueeAssem;
		}

		/// <summary> Set text data max-quee module assembly. </summary>
		public virtual void SetTextMarqueeAssem(System.String strAssemblyName)
		{
			m_strTextMarqueeAssem = strAssemblyName;
		}


		/// <summary> Return graphic data max-quee display module assembly.</summary>
		public virtual System.String GetGraphicMarqueeAssem()
		{
			return m_strGraphicMarqueeAssem;
		}

		/// <summary> Set graphic data max-quee module assembly.</summary>
		public virtual void SetGraphicMarqueeAssem(System.String strAssemblyName)
		{
			m_strGraphicMarqueeAssem = strAssemblyName;
		}


		/// <summary> Return text data teletype module assembly.</summary>
		public virtual System.String GetTextTeletypeAssem()
		{
			return m_strTextTeletypeAssem;
		}

		/// <summary> Set text data teletype module assembly.</summary>
		public virtual void SetTextTeletypeAssem(System.String strAssemblyName)
		{
			m_strTextTeletypeAssem = strAssemblyName;
		}


		/// <summary> Return graphic data teletype module assembly.</summary>
		public virtual System.String GetGraphicTeletypeAssem()
		{
			return m_strGraphicTeletypeAssem;
		}

		/// <summary> Set graphic data teletype module assembly.</summary>
		public virtual void SetGraphicTeletypeAssem(System.String strAssemblyName)
		{
			m_strGraphicTeletypeAssem = strAssemblyName;
		}

		/// <summary> Return Image object assembly.</summary>
		public virtual System.String GetDisplayImageAssem()
		{
			return m_strDisplayImageAssem;
		}

		/// <summary> Set Image object assembly.</summary>
		public virtual void SetDisplayImageAssem(System.String strAssemblyName)
		{
			// Setting the assembly does not touch the matching class name field.
			m_strDisplayImageAssem = strAssemblyName;
		}
	}
}
