// Taken over from the P20 copy (jp.co.mivolix.upos.P20/src/jp/co/mivolix/upos/P20/pntr/cmd/PaperLayoutStruct.cs), which the L100 service uses the same way.
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.L100.pntr.cmd
{
	/// <summary>This class is for managing the layout of the paper that can be specified for the L100 printer.</summary>
	//==========================
	/// <remarks> These fields correspond to the label position parameters Sa to Sf, the paper type and the print width.</remarks>
	//=================================================================
	public class PaperLayoutStruct:CommonStruct
	{
		#region Variable
		/// <summary>
		/// Label offsets default to 0, and Sf to 800 in the same 0.2 mm units. For example, Sf 800
		/// is 160 mm.
		/// </summary>
		private int m_iPaperType = 0x30 /* roll paper */;			// Paper type
		private int m_iLabelSa = 0;				// Paper feed amount (a=0.2mm)
		private int m_iLabelSb = 0;				// Paper feed amount (b+c+d=0.2mm)
		private int m_iLabelSc = 0;				// Paper feed amount (e=0.2mm)
		private int m_iLabelSd = 0;				// Paper feed amount (e=0.2mm)
		private int m_iLabelSe = 0;				// Paper feed amount (b+c+d+e=0.2mm)
		private int m_iLabelSf = 800;				// Paper feed amount
		/// <summary>
		/// The default print width is 576. No range check is made by any setter here.
		/// </summary>
		private int m_iLineWidth = 576;			// Print width
		#endregion
		
		/// <summary>This method acquires the paper type.</summary>
		/// <returns>Paper type</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetPaperType()
		{
			return m_iPaperType;
		}

		/// <summary>This method sets the paper type.</summary>
		/// <param name="iPaperType">Paper type (specify by remarks.)</param>
		//========================================================================
		/// <remarks>iPaperType must be specify by this value.<BR>
		/// <c>PAPER_TYPE_ROLL = 0x30</c>: roll paper<BR>
		/// <c>PAPER_TYPE_LABEL = 0x31</c>: label paper<BR>
		/// <c>PAPER_TYPE_BM_LABEL = 0x32</c>: black-mark label paper rool(roll type1)<BR>
		/// <c>PAPER_TYPE_BM_ROLL = 0x33</c>: black-mark paper rool(roll type 2:with markinformation)<BR></remarks>
		//========================================================================
		public virtual void SetPaperType(int iPaperType)
		{
			// The value is stored as given. Values outside the paper type set (0x30 roll, 0x31 label, 0x32 black-mark label, 0x33 black-mark roll) are not
			// rejected.
			m_iPaperType = iPaperType;
		}

		/// <summary>This method acquires Sa (Paper feed amount (a=0.2mm)).</summary>
		/// <returns>Sa Sa(Paper feed amount (a=0.2mm))</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLabelSa()
		{
			return m_iLabelSa;
		}

		/// <summary>This method sets the Sa (Paper feed amount (a=0.2mm)).</summary>
		/// <param name="iLabelSa">Sa (Paper feed amount (a=0.2mm))</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLabelSa(int iLabelSa)
		{
			m_iLabelSa = iLabelSa;
		}

		/// <summary>This method acquires the Sb (Paper feed amount (b+c+d=0.2mm))</summary>
		/// <returns>Sb (Paper feed amount (b+c+d=0.2mm))</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLabelSb()
		{
			return m_iLabelSb;
		}

		/// <summary>This method sets the Sb (Paper feed amount (b+c+d=0.2mm)).</summary>
		/// <param name="iLabelSb">Sb (Paper feed amount (b+c+d=0.2mm))</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLabelSb(int iLabelSb)
		{
			m_iLabelSb = iLabelSb;
		}

		/// <summary>This method acquires the Sc (Paper feed amount (e=0.2mm))</summary>
		/// <returns>Sc (Paper feed amount (e=0.2mm))</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLabelSc()
		{
			return m_iLabelSc;
		}

		/// <summary>This method sets the Sc (Paper feed amount (e=0.2mm)).</summary>
		/// <param name="iLabelSc">Sc (Paper feed amount (e=0.2mm))</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLabelSc(int iLabelSc)
		{
			m_iLabelSc = iLabelSc;
		}

		/// <summary>This method acquires the Sd (Paper feed amount (e=0.2mm))</summary>
		/// <returns>Sd (Paper feed amount (e=0.2mm))</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLabelSd()
		{
			return m_iLabelSd;
		}

		/// <summary>This method sets the Sd (Paper feed amount (e=0.2mm)).</summary>
		/// <param name="iLabelSd">Sd (Paper feed amount (e=0.2mm))</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLabelSd(int iLabelSd)
		{
			m_iLabelSd = iLabelSd;
		}

		/// <summary>This method acquires the Se (Paper feed amount (b+c+d+e=0.2mm))</summary>
		/// <returns>Se (Paper feed amount (b+c+d+e=0.2mm))</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLabelSe()
		{
			return m_iLabelSe;
		}

		/// <summary>This method sets the Se (Paper feed amount (b+c+d+e=0.2mm)).</summary>
		/// <param name="iLabelSe">Se (Paper feed amount (b+c+d+e=0.2mm))</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLabelSe(int iLabelSe)
		{
			m_iLabelSe = iLabelSe;
		}

		/// <summary>This method acquires SF (ambient conveyance).</summary>
		/// <returns>SF (ambient conveyance)</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLabelSf()
		{
			return m_iLabelSf;
		}

		/// <summary>The method sets SF (ambient conveyance).</summary>
		/// <param name="iLabelSf">iLableSf (ambient conveyance)</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLabelSf(int iLabelSf)
		{
			m_iLabelSf = iLabelSf;
		}

		/// <summary>This method acquires the print area width.</summary>
		/// <returns>Print area width</returns>
		//========================================================================
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual int GetLineWidth()
		{
			return m_iLineWidth;
		}

		/// <summary>This method sets the print area width.</summary>
		/// <param name="iLineWidth">Print area width</param>
		/// <remarks>Executed when SetCommand.</remarks>
		//========================================================================
		public virtual void SetLineWidth(int iLineWidth)
		{
			m_iLineWidth = iLineWidth;
		}
	}
}
