namespace jp.co.mivolix.upos.P20.pntr.cmd
{
    /// <summary>This class is for managing the type of paper that can be specified for the P20 printer.</summary>
    //==========================
    /// <remarks>These fields are used in the SetParameters parameters2 (paper type specification).</remarks>
    ////==========================
    public class P20PaperTypeConst
    {
        /// <summary>Roll Paper</summary>
        public const int PAPER_TYPE_ROLL = 0x30;

        /// <summary>Label Paper</summary>
        public const int PAPER_TYPE_LABEL = 0x31;

        /// <summary>Black Mark Label Paper Roll(1 Roll type)</summary>
        public const int PAPER_TYPE_BM_LABEL = 0x32;

        /// <summary>Black Mark Paper Roll(2 volume type with mark sensor)</summary>
        public const int PAPER_TYPE_BM_ROLL = 0x33;
    }
}
