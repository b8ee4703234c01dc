using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	
	/// <summary> Print barcode command creation process (impact printer).
	/// </summary>
    public class ImpactCodeCreator:Normal1DCodeCreator 
    {
		
		/// <summary> Setting value of const-width for ITF [dot]
		/// 
		/// The next value will be set when the value which is set in {@link}ITF_PROP_CONST is used. (In short, the value is set by {@link}ITF_PROP_WIDE.)
		/// -----------------
		/// Index : Value 
		/// ITF_PROP_CONST[0] : Undefined 
		/// ITF_PROP_CONST[1] : Default standard 
		/// ITF_PROP_CONST[2] : 1.0 [mm] 
		/// ITF_PROP_CONST[3] : 1.2 [mm] 
		/// ITF_PROP_CONST[4] : 1.3 [mm] 
		/// ITF_PROP_CONST[5] : 1.4 [mm] 
		/// ITF_PROP_CONST[6] : 1.5 [mm] 
		/// -----------------
		/// </summary>
		private int[] ITF_PROP_CONST_DOT = new int[] {0, 9, 17, 26, 34, 43, 52};
		
		/// <summary> Setting value of const-width for ITF [dot]
		/// 
		/// The next value is a width of wide-bar and a width of Encoded blank of {@link} ITF . (In short, the value is set by ({@link}ITF_PROP_CONST)
		/// -----------------
		/// Index : Value
		/// ITF_PROP_WIDTH[0] : Undefined
		/// ITF_PROP_WIDTH[1] : Default standard
		/// ITF_PROP_WIDTH[2] : 0.3 [mm]
		/// ITF_PROP_WIDTH[3] : 0.4 [mm]
		/// ITF_PROP_WIDTH[4] : 0.6 [mm]
		/// ITF_PROP_WIDTH[5] : 0.7 [mm]
		/// ITF_PROP_WIDTH[6] : 0.9 [mm]
		/// -----------------
		/// </summary>
		private int[] ITF_PROP_WIDTH_DOT = new int[] {0, 9, 16, 25, 32, 41, 50};
        /// <summary> Setting value of const-width for CODABAR [dot]
		/// 
		/// The next value is a width of wide bar. (In short, the value is set by ({@link}CODABAR_PROP)
		/// -----------------
		/// Index : Value
		/// CODABAR_PROP[0] : Undefined
		/// CODABAR_PROP[1] : Default standard
		/// CODABAR_PROP[2] : 1.2 [mm]
		/// CODABAR_PROP[3] : 1.5 [mm]
		/// CODABAR_PROP[4] : 1.9 [mm]
		/// CODABAR_PROP[5] : 2.5 [mm]
		/// CODABAR_PROP[6] : 3.0 [mm]
		/// -----------------
		/// </summary>
		private int[] CODABAR_PROP_MWIDE_DOT = new int[] {0, 14, 25, 39, 50, 64, 78};

        /// <summary> Setting value of const-width for CODABAR [dot]
		/// 
		/// The widths of bar for CODABAR The next value is selected when wide-bar width ({@link}CODABAR_PROP_MWIDE) is selected is a width of narrow. (In short, the value is set by ({@link}CODABAR_PROP_MWIDE))
		/// -----------------
		/// Index : Value
		/// CODABAR_PROP_MWIDE[0] : Undefined
		/// CODABAR_PROP_MWIDE[1] : Default standard
		/// CODABAR_PROP_MWIDE[2] : 1.0 [mm]
		/// CODABAR_PROP_MWIDE[3] : 1.2 [mm]
		/// CODABAR_PROP_MWIDE[4] : 1.5 [mm]
		/// CODABAR_PROP_MWIDE[5] : 2.0 [mm]
		/// CODABAR_PROP_MWIDE[6] : 2.4 [mm]
		/// -----------------
		/// </summary>
		private int[] CODABAR_PROP_NWIDE_DOT = new int[] {0, 12, 22, 34, 44, 56, 68};

        /// <summary> Setting value of const-width for CODE39
		/// 
		/// The next value is a width of narrow bar of Code39. (In short, the value is set by ({@link}CODE39_PROP))
		/// -----------------
		/// Index : Value
		/// CODE39_PROP[0] : Undefined
		/// CODE39_PROP[1] : Default standard
		/// CODE39_PROP[2] : 1.0 [mm]
		/// CODE39_PROP[3] : 1.2 [mm]
		/// CODE39_PROP[4] : 1.5 [mm]
		/// CODE39_PROP[5] : 2.0 [mm]
		/// CODE39_PROP[6] : 2.5 [mm]
		/// -----------------
		/// </summary>
		private int[] CODE39_PROP_DOT = new int[] {0, 16, 29, 45, 58, 74, 90};
		
		
		/// <summary> Standard constructor of ImpactCodeCreator </summary>
        public ImpactCodeCreator()
            : base()
        {
            ///////////////////////////////
            // Default unit [dot]
            ///////////////////////////////

            m_aiITF_PROP_CONST = ITF_PROP_CONST_DOT;

            // The five tables are shared by reference, not copied, so each index has to mean the
            // same setting in every table the base class reads together.
            m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_DOT;

            m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_DOT;

            m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_DOT;

            // The ITF, Codabar and Code39 maximum indexes below come from these table lengths, so
            // adding or removing a table entry moves the allowed range with it.
            m_aiCODE39_PROP = CODE39_PROP_DOT;


            ///////////////////////////////
            // For values in dot
            ///////////////////////////////

            // Font height of User (replaced with FONT_A)
            // Usually SetBarcode can be used with FONT_A or FONT_B
            m_iFontHeight_FONTA = 9; // [dot] font height for font type A (0.3 inch font = 9 dot)
            // Font A and font B are both 9 dots here, so the HRI height is the same whichever of
            // them is chosen.
            m_iFontHeight_FONTB = 9; // [dot] font height for font type B (0.3 inch font = 9 dot)
            // FONT_C isn't available on Impact.
            m_iFontHeight_FONTC = 0; // [dot] font height for font type C, Not Support

            // adjustment value
            m_iAdjustor = 17;

            ///////////////////////////////
            // Module size indexes
            ///////////////////////////////

            // min module index
            m_iMin_UPC_EAN_Code93_Code128 = 2;
            // Index 0 is undefined and index 1 is the default standard, so allowing 2 and up
            // selects only the explicit sizes from 2 to 6.
            m_iMin_ITF = 2;
            m_iMin_Codabar = 2;
            m_iMin_Code39 = 2;

            // max module index

            // UPC-A/E EAN13/8 CODE93 CODE128
            m_iMax_UPC_EAN_Code93_Code128 = 6;

            // Maximum value for ITF
            m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;

            // Maximum value for CODABAR
            m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;

            // Maximum value for CODE39
            m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;

        }

        /// <summary> Set the minimum module size for ITF, CODABAR and CODE39. </summary>
        public override void SetMinimumModuleSize(int iSize)
        {
            // Zero or a negative size is ignored and the earlier minimums stay in force; the range
            // for UPC, EAN, Code93 and Code128 is never changed here.
            if (iSize > 0)
            {
                // No upper check is made, so a size above the table maximum (6 with these tables)
                // leaves a minimum greater than the maximum.
                m_iMin_ITF = iSize;
                m_iMin_Codabar = iSize;
                m_iMin_Code39 = iSize;
            }
        }
    }
}
