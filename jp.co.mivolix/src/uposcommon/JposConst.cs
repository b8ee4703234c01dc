using jp.co.mivolix.upos;

namespace jp.co.mivolix.uposcommon
{
    /// <summary>
    /// The JavaPOS names of the error and power constants, each with the value of the UPOSConst
    /// constant of the same meaning, and of the line display layout modes.
    /// </summary>
    public abstract class JposConst
    {
        // The JavaPOS names of the states core v1_12_0002's CommonPrinterService sets.
        public const int JPOS_S_IDLE = UPOSConst.UPOS_S_IDLE;
        public const int JPOS_S_BUSY = UPOSConst.UPOS_S_BUSY;

        public const int JPOS_E_ILLEGAL = UPOSConst.UPOS_E_ILLEGAL;
        public const int JPOS_PR_NONE = UPOSConst.UPOS_PR_NONE;
        public const int JPOS_PR_STANDARD = UPOSConst.UPOS_PR_STANDARD;
        public const int JPOS_PR_ADVANCED = UPOSConst.UPOS_PR_ADVANCED;
        public const int JPOS_PS_UNKNOWN = UPOSConst.UPOS_PS_UNKNOWN;
        public const int JPOS_PS_ONLINE = UPOSConst.UPOS_PS_ONLINE;
        public const int JPOS_PS_OFF = UPOSConst.UPOS_PS_OFF;
        public const int JPOS_PS_OFFLINE = UPOSConst.UPOS_PS_OFFLINE;
        public const int JPOS_PS_OFF_OFFLINE = UPOSConst.UPOS_PS_OFF_OFFLINE;
        /// <summary>
        /// Layout modes of the line display windows: 0 is the base mode (LayoutMode 0 of the
        /// device entry), a standard mode is any other value.
        /// </summary>
        public const int JPOS_SM_BASE = 0;
        public const int JPOS_SM_SINGLE = 1;
        /// <summary>
        /// The barcode alignments core v1_11_0002's UnitedBarCodeImage names here (UPOS numbers).
        /// </summary>
        public const int PTR_BC_LEFT = -1;
        public const int PTR_BC_CENTER = -2;
        public const int PTR_BC_RIGHT = -3;
        /// <summary>
        /// The rotations and page mode direction core v1_12_0001's TM-T90 names here (UPOS PTR_RP and PTR_PD numbers).
        /// </summary>
        public const int JPOS_RP_RP_NORMAL = 0x0001;
        public const int JPOS_RP_RP_RIGHT90 = 0x0101;
        public const int JPOS_RP_RP_LEFT90 = 0x0102;
        public const int JPOS_RP_RP_ROTATE180 = 0x0103;
        public const int JPOS_RP_PD_LEFT_TO_RIGHT = 1;
    }
}
