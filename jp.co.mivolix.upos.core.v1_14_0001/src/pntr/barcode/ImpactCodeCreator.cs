using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// I have the process to 1D Of impact printer.
	/// </summary>
	//----------------------------------------------------------------------------
	public class ImpactCodeCreator : Normal1DCodeCreator
	{
		// Character check sum and the change value
		// 0, 
		// 1...6.is used character number 6 
		// Emulation values are displayed.
		private int[] ITF_PROP_CONST_DOT = {
			0, 9, 17, 26, 34, 43, 52
		};

		// Character width and the change value
		// 0, 
		// 1...6.is used character number 6 
		// Emulation value is shown
		private int[] ITF_PROP_WIDTH_DOT = {
			0, 9,16, 25, 32, 41, 50
		};

		// Codabar check the character width and the Wide
		// 0, 
		// 1...6.is used character number 6 
		// Emulation value is shown
		private int[] CODABAR_PROP_MWIDE_DOT = {
			0, 14, 25, 39, 50, 64, 78
		};

		// Codabar check the character width and the Narrow
		// 0, 
		// 1...6.is used character number 6 
		// Emulation value is shown
		private int[] CODABAR_PROP_NWIDE_DOT = {
			0, 12, 22, 34, 44, 56, 68
		};

		// Code39 character check sum and a change value
		// 0, 
		// 1...6.is used character number 6 
		// Emulation value is shown
		private int[] CODE39_PROP_DOT = {
			0, 16, 29, 45, 58, 74, 90
		};

		//----------------------------------------------------------------------------
		/// <summary>
		/// constructor
		/// </summary>
		//----------------------------------------------------------------------------
		public ImpactCodeCreator()
		{
			// The 7-entry tables give a maximum width of 6 for ITF, Codabar and Code39, matching
			// the UPC/EAN maximum set below.
			m_aiITF_PROP_CONST = ITF_PROP_CONST_DOT;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_DOT;
            m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_DOT;
            m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_DOT;
            m_aiCODE39_PROP = CODE39_PROP_DOT;

			//   set initial values
			m_iFontHeight_FONTA = 9;	// A font height units: dot
			m_iFontHeight_FONTB = 9;	// B font height units: dot
			m_iFontHeight_FONTC = 0;	// C font height units: dot
			// ImpactNoAdjustmentCodeCreator sets this value back to 0, which is its only
			// difference from this class.
			m_iAdjustor = 17;			// Adjustment amount units: dot

			m_iMin_UPC_EAN_Code93_Code128 = 2;	// UPC_EAN_Code93_Code128 minimum width
			m_iMin_ITF = 2;						// ITF minimum width
			m_iMin_Codabar = 2;					// Codabar minimum width
			m_iMin_Code39 = 2;					// Code39 minimum width

			m_iMax_UPC_EAN_Code93_Code128 = 6;	// UPC_EAN_Code93_Code128 maximum width
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1; // ITF maximum module size
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1; // Codabar maximum module size
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1; // Code39 maximum module size
		}
		//----------------------------------------------------------------------------
		/// <summary>
		/// I set the property [GetMinimumModuleSize] to ITF, Codabar, and Code39 only.
		/// </summary>
		//----------------------------------------------------------------------------
		public override void SetMinimumModuleSize(int iSize)
		{
			// Check the value. if this value was -1, it do not change.
			if (iSize > 0)
			{
				// Only the ITF, Codabar and Code39 minimums change; zero or negative input,
				// including -1, keeps the current values.
				m_iMin_ITF = iSize;
				m_iMin_Codabar = iSize;
				m_iMin_Code39 = iSize;
			}
		}
	}
}
