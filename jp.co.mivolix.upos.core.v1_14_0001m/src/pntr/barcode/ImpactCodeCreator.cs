/*
 * Configures the inherited one-dimensional generator with seven-entry width tables, module sizes 2
 * to 6, an adjustor of 17 and font heights of 9, 9 and 0. Derived classes change single values
 * after this constructor runs.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class ImpactCodeCreator : Normal1DCodeCreator
	{
		private int[] ITF_PROP_CONST_DOT = new int[]	{0,9,17,26,34,43,52};
		private int[] ITF_PROP_WIDTH_DOT = new int[]	{0,9,16,25,32,41,50};
		private int[] CODABAR_PROP_MWIDE_DOT = new int[]{0,14,25,39,50,64,78};
		private int[] CODABAR_PROP_NWIDE_DOT = new int[]{0,12,22,34,44,56,68};
		private int[] CODE39_PROP_DOT = new int[]	{0,16,29,45,58,74,90};
		public ImpactCodeCreator()
		{
			m_aiITF_PROP_CONST = ITF_PROP_CONST_DOT;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_DOT;
			m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_DOT;
			m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_DOT;
			m_aiCODE39_PROP        = CODE39_PROP_DOT;
			m_iFontHeight_FONTA = 9;
			m_iFontHeight_FONTB = 9;
			m_iFontHeight_FONTC = 0;
			m_iAdjustor = 17;
			m_iMin_UPC_EAN_Code93_Code128 = 2;
			m_iMin_ITF = 2;
			m_iMin_Codabar = 2;
			m_iMin_Code39 = 2;
			m_iMax_UPC_EAN_Code93_Code128 = 6;
			// Yields 6 from the seven-entry tables; index 1 is filled but lies below the minimum
			// of 2.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;			
		}
		/// <summary>
		/// バーコードのモジュールサイズの最小値を設定するメソッド
		/// </summary>
		/// <parameter name="iSize">モジュールサイズの最小値</parameter>
		public override void SetMinimumModuleSize(int iSize)
		{
			// モジュールサイズの最小値が0以下の時は何もしない。
			if (iSize > 0)
			{
				// Only these three minimums change, and the UPC, EAN, Code93 and Code128 minimum
				// stays at 2; for example, 3 raises the ITF, Codabar and Code39 minimums to 3.
				m_iMin_ITF = iSize;
				m_iMin_Codabar = iSize;
				m_iMin_Code39 = iSize;
			}
			return;
		}
	}
}
