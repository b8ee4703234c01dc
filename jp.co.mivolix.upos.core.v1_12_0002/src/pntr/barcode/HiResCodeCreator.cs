namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary>Treatment for HiResolution barcode.</summary>
	public class HiResCodeCreator:Normal1DCodeCreator
	{
		/// <summary> This array is the array that show the judgments of ITF2 bar code width.The relation between the judgment value and the actual output is shown.
		/// <list>
		/// <item>0 - 0: not output; 1 - 1: minimum width; 2 - 2: 2 * minimum  width</item>
		/// </list>
		/// Output with 0 output,1 output,2 output are corresponding to each character value  of the  barcode.
		/// </summary>
		private int[] ITF_PROP_CONST_360DPI = new int[]{0, 0, 0, 0, 34, 43, 52, 60, 69, 77, 86, 95, 103};
		
		/// <summary> This array is the array that shows the judgment of width of ITF2 bar code. </summary>
		private int[] ITF_PROP_WIDTH_360DPI = new int[]{0, 0, 0, 0, 32, 41, 50, 57, 66, 73, 82, 91, 98};
		
		/// <summary> This array is the array that shows the judgment of Codabar bar code.  </summary>
		private int[] CODABAR_PROP_MWIDE_360DPI = new int[]{0, 0, 0, 0, 50, 64, 78, 89, 103, 114, 128, 142, 153};
		
		/// <summary> This array is the array that shows the judgment of Codabar bar code. </summary>
		private int[] CODABAR_PROP_NWIDE_360DPI = new int[]{0, 0, 0, 0, 44, 56, 68, 78, 90, 100, 112, 124, 134};
		
		/// <summary> This array is the array that shows the judgment of Code39 barcode. </summary>
		private int[] CODE39_PROP_360DPI = new int[]{0, 0, 0, 0, 58, 74, 90, 103, 119, 132, 148, 164, 177};
		
		/// <summary> A constructor. </summary>
		public HiResCodeCreator()
		{
			// The tables are indexed by module width; indices 0 to 3 are zero because widths below
			// 4 are rejected by the minimums below.
			m_aiITF_PROP_CONST = ITF_PROP_CONST_360DPI;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_360DPI;
			m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_360DPI;
			m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_360DPI;
			m_aiCODE39_PROP = CODE39_PROP_360DPI;
			
			m_iFontHeight_FONTA = 24;
			m_iFontHeight_FONTB = 17;
			m_iFontHeight_FONTC = 16;
			
			m_iAdjustor = 0;
			
			// Set Min Value.
			m_iMin_UPC_EAN_Code93_Code128 = 4;
			m_iMin_ITF = 4;
			m_iMin_Codabar = 4;
			m_iMin_Code39 = 4;
			
			// Set Max Value.
			m_iMax_UPC_EAN_Code93_Code128 = 12;
			// Maximum widths follow the table lengths, 13 entries giving 12; lengthening a table
			// raises the limit.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;
		}
		
		/// <summary> To get  charcode value from the width.</summary>
		/// <param name="iWidth">A width
		/// </param>
		/// <returns> charcode value
		/// </returns>
		protected override byte GetByWidth(int iWidth)
		{
			// Width is sent as a character offset from 0x40, so width 4 becomes 0x44.
			return (byte) (iWidth + 0x40);
		}
	}
}
