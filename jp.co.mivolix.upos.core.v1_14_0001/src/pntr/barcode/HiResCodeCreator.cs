using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// I have the process to 1D The high-resolution printer.
	/// </summary>
	//----------------------------------------------------------------------------
	public class HiResCodeCreator : Normal1DCodeCreator
	{
		// Character check sum and the change value
		// 0, 0, 0, 0, 
		// 1...4.is used character number 4 
		// Emulation value is shown
		private int[] ITF_PROP_CONST_360DPI = {
			0, 0, 0, 0,	34, 43, 52, 60, 
			69, 77, 86, 95, 103
		};

		// Character width and the change value
		// 0, 0, 0, 0, 
		// 1...4.is used character number 4 
		// Emulation value is shown
		private int[] ITF_PROP_WIDTH_360DPI = {
			0, 0, 0, 0,	32, 41, 50, 57,
			66, 73,	82, 91, 98
		};

		// Codabar check the character width and the Wide
		// 0, 0, 0, 0, 
		// 1...4.is used character number 4 
		// Emulation value is shown
		private int[] CODABAR_PROP_MWIDE_360DPI = {
			0, 0, 0, 0,	50, 64, 78, 89,
			103, 114, 128, 142, 153
		};

		// Codabar check the character width and the Narrow
		// 0, 0, 0, 0, 
		// 1...4.is used character number 4 
		// Emulation value is shown
		private int[] CODABAR_PROP_NWIDE_360DPI = {
			0, 0, 0, 0,	44, 56, 68, 78,
			90, 100, 112, 124, 134
		};

		// Code39 character check sum and a change value
		// 0, 0, 0, 0, 
		// 1...4.is used character number 4 
		// Emulation value is shown
		private int[] CODE39_PROP_360DPI = {
			0, 0, 0, 0,	58, 74, 90, 103, 
			119, 132, 148, 164, 177
		};

		//----------------------------------------------------------------------------
		/// <summary>
		/// constructor
		/// </summary>
		//----------------------------------------------------------------------------
		public HiResCodeCreator()
		{
			// The tables replace the base-class tables by reference, so every width limit below
			// follows from their lengths.
			m_aiITF_PROP_CONST = ITF_PROP_CONST_360DPI;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_360DPI;
            m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_360DPI;
            m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_360DPI;
            m_aiCODE39_PROP = CODE39_PROP_360DPI;

			//   set initial values
			m_iFontHeight_FONTA = 24;	// A font height with 360dpi
			m_iFontHeight_FONTB = 17;	// B font height with 360dpi
			m_iFontHeight_FONTC = 16;	// C font height with 360dpi
			m_iAdjustor = 0;			// Adjuster with 360dpi

			m_iMin_UPC_EAN_Code93_Code128 = 4;	// UPC_EAN_Code93_Code128 minimum width
			m_iMin_ITF = 4;						// ITF minimum width
			m_iMin_Codabar = 4;					// Codabar minimum width
			m_iMin_Code39 = 4;					// Code39 minimum width

			m_iMax_UPC_EAN_Code93_Code128 = 12;	// UPC_EAN_Code93_Code128 maximum width
			// The maximum width is the last table index: 13 entries give 12, matching the fixed
			// UPC/EAN/Code93/Code128 maximum.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1; // ITF maximum width
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1; // Codabar maximum width
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1; // Code39 maximum width
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I generate and I return data for the setting of the specified module width.
		/// </summary>
		/// <param name="iWidth">module width</param>
		//----------------------------------------------------------------------------
		protected override byte GetByWidth(int iWidth)
		{
			// The width plus 64 is used as the "GS w n" setting value.
			return (byte)(iWidth + 64);
		}
	}
}
