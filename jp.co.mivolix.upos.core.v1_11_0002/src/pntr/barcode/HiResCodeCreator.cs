namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary> Class that generates data for 360 dpi resolution.
	/// designateが360dpi以上のとき
	/// </summary>
    public class HiResCodeCreator:Normal1DCodeCreator
    {
        /*************************************************************************
         * ITF PROPERTY DATA
         *************************************************************************/
        /// <summary> (360dpi)
        /// ITF 下駄幅(スペース) 単位:印字可能ドット. ※m_aiProp_In()の添え字で使用する。
        /// ITFバーコードの場合は、Bar幅, SP幅の順でイメージデータが作成される。
        /// </summary>
        private int[] ITF_PROP_CONST_360DPI = new int[]{0, 0, 0, 0, 34, 43, 52, 60, 69, 77, 86, 95, 103};

        /// <summary> (360dpi)
        /// ITF データ群 ※m_aiProp_In()の添え字で使用する。
        /// </summary>
        private int[] ITF_PROP_WIDTH_360DPI = new int[]{0, 0, 0, 0, 32, 41, 50, 57, 66, 73, 82, 91, 98};

        /*************************************************************************
         * Codabar PROPERTY DATA  
         *************************************************************************/
        /// <summary> (360dpi)
        /// Codabar Wide Bar
        /// </summary>
        private int[] CODABAR_PROP_MWIDE_360DPI = new int[]{0, 0, 0, 0, 50, 64, 78, 89, 103, 114, 128, 142, 153};

        /// <summary> (360dpi)
        /// Codabar Narrow Bar
        /// </summary>
        private int[] CODABAR_PROP_NWIDE_360DPI = new int[]{0, 0, 0, 0, 44, 56, 68, 78, 90, 100, 112, 124, 134};

        /*************************************************************************
         * Code39 PROPERTY DATA
         *************************************************************************/
        /// <summary> (360dpi)
        /// Code39
        /// </summary>
        private int[] CODE39_PROP_360DPI = new int[]{0, 0, 0, 0, 58, 74, 90, 103, 119, 132, 148, 164, 177};

        /// <summary> constructor </summary>
        public HiResCodeCreator()
        {

            // バーコード種毎のプロパティテーブルの割り当て
            m_aiITF_PROP_CONST = ITF_PROP_CONST_360DPI;
            // The width tables share one index, so all must stay the same length as
            // ITF_PROP_CONST_360DPI; the maximums below are taken from their lengths.
            m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_360DPI;
            m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_360DPI;
            m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_360DPI;
            // Indexes 0 to 3 hold zero in every table, which is why each minimum below is 4.
            m_aiCODE39_PROP = CODE39_PROP_360DPI;

            // フォントの高さ
            m_iFontHeight_FONTA = 24;
            m_iFontHeight_FONTB = 17;
            m_iFontHeight_FONTC = 16;

            // No adjustment is applied at this resolution.
            m_iAdjustor = 0;

            m_iMin_UPC_EAN_Code93_Code128	= 4;
            m_iMin_ITF						= 4;
            m_iMin_Codabar					= 4;
            m_iMin_Code39					= 4;

            m_iMax_UPC_EAN_Code93_Code128	= 12;
            // Maximum index is the last table slot, 12 with the 13-entry tables here; adding an
            // entry raises the limit automatically.
            m_iMax_ITF						= m_aiITF_PROP_CONST.Length - 1;
            m_iMax_Codabar					= m_aiCODABAR_PROP_MWIDE.Length - 1;
            m_iMax_Code39					= m_aiCODE39_PROP.Length - 1;
        }

        /// <summary> 幅情報を取得
        /// 幅情報を取得し、バーコードイメージの作成に有効な値(64〜127)になるよう修正してから返す
        /// </summary>
        /// <param name="iWidth">呼出し元ファンクションで生成したイメージ生成用定数値</param>
        ///
        protected override byte GetByWidth(int iWidth)
        {
            // Offsets the width into the 64 to 127 range; for example 34 becomes 98. Widths of 64
            // or more would leave that range and the byte cast would wrap above 255.
            return (byte)(iWidth + 64);
        }
    }
}
