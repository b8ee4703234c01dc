namespace jp.co.mivolix.upos.H6000VI.pntr
{
    // The constant sets H6000VI_MltFontService names stand nowhere in the tree; they are written here from its callers,
    // with only the members it uses. The values are the literals its base H6000VIService passes at the same places (the
    // station indexes of the command setters, the device setting IDs of the language type and the paper width, the
    // common property values), the UPOS numbers for the rest.

    public static class DeviceCommandImpl
    {
        public const int FONT_INDEX_A = 0;
        public const int STATION_RECEIPT = 0;
        public const int STATION_SLIP = 1;
        // the indexes of the two command setters H6000VIService creates (receipt 0, slip 1)
        public const int PORTTYPE_USE_SERIAL = 0;
        public const int PORTTYPE_USE_USB = 1;
    }

    public static class PrinterInit
    {
        public enum INIT_KEY
        {
            DEFAULT_MODE = 2,
            CPI = 3
        }
    }

    public static class POS_CDevice
    {
        public const int POS_PN_DISABLED = 0;
    }

    public static class POS_CPtr
    {
        public const int PTR_CN_DISABLED = 0;
        public const int PTR_MM_DOTS = 1;
        public const int PTR_RP_NORMAL = 1;
    }

    public static class JposConst
    {
        public const int JPOS_EL_NONE = 1;
    }

    public static class CommonEscSequence
    {
        public const int Normal = 0;
    }
}
