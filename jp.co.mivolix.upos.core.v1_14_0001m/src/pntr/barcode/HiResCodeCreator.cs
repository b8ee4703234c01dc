/*
 * Configures the inherited one-dimensional barcode generator with its own proportional width
 * tables, HRI font heights and module size limits, all assigned in the constructor for the base
 * class to read later. The only behaviour it changes is GetByWidth. Each table is indexed by
 * module size, and indices 0 to 3 hold 0, below the minimum of 4.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class HiResCodeCreator : Normal1DCodeCreator
	{
		private int[] ITF_PROP_CONST_360DPI = new int[] {0,0,0,0,34,43,52,60,69,77,86,95,103};
		private int[] ITF_PROP_WIDTH_360DPI = new int[] {0,0,0,0,32,41,50,57,66,73,82,91,98};
		private int[] CODABAR_PROP_MWIDE_360DPI = new int[] {0,0,0,0,50,64,78,89,103,114,128,142,153};
		private int[] CODABAR_PROP_NWIDE_360DPI = new int[] {0,0,0,0,44,56,68,78,90,100,112,124,134};
		private int[] CODE39_PROP_360DPI = new int[] {0,0,0,0,58,74,90,103,119,132,148,164,177};
		public HiResCodeCreator()
		{
			m_aiITF_PROP_CONST = ITF_PROP_CONST_360DPI;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_360DPI;
			m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_360DPI;
			m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_360DPI;
			m_aiCODE39_PROP        = CODE39_PROP_360DPI;
			m_iFontHeight_FONTA = 24;
			m_iFontHeight_FONTB = 17;
			m_iFontHeight_FONTC = 16;
			m_iAdjustor = 0;
			m_iMin_UPC_EAN_Code93_Code128 = 4;
			m_iMin_ITF = 4;
			m_iMin_Codabar = 4;
			m_iMin_Code39 = 4;
			m_iMax_UPC_EAN_Code93_Code128 = 12;
			// The maximum follows the table length, 13 entries here, which gives 12; lengthening a
			// table raises the limit.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;
		}

		/// <summary>
		/// バーの幅を数値からHRINに変換するメソッド
		/// </summary>
		/// <parameter name="iWidth">変換したい数値</parameter>
		/// <returns>変換したHRIN</returns>
		protected override byte GetByWidth(int iWidth)
		{
			// Encodes a width by adding 0x40, so a width of 5 gives 0x45; widths above 191 wrap in
			// the byte cast.
			return (byte)(iWidth + 0x40);
		}
	}
}
