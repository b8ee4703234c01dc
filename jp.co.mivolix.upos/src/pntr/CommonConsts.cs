namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// Code pages and UnifiedPOS printer values that the printer services set (written from their callers:
    /// code page numbers, the UPOS values of the properties they go to).
    /// </summary>
    public enum CommonConsts
    {
        CP_437 = 437,
        CP_850 = 850,
        CP_858 = 858,
        CP_860 = 860,
        CP_863 = 863,
        CP_865 = 865,
        CP_932 = 932,
        CP_936 = 936,
        CP_950 = 950,
        PTR_CCS_ASCII = 998,
        PN_DISABLED = 0,
        CN_DISABLED = 0,
        PTR_EL_NONE = 1,
        PTR_MM_DOTS = 1,
        PTR_RP_NORMAL = 1,
        PTR_CART_UNKNOWN = 0x10000000
    }

    /// <summary>
    /// ESC/POS commands that the printer services hand to their command setters (written from their callers).
    /// </summary>
    public static class ESCAPE_COMMAND
    {
        /// <summary>The clear-error command: NUL, the one command besides none that the command setters'
        /// SetCommandClearError takes (and sends back from GetCommandClearError).</summary>
        public const string CMDCLEARERROR = "\u0000";
    }

    /// <summary>
    /// The TM-P60's buffer-clear and clear-error commands: none, as the TM-P20's service (025) passes at the same calls.
    /// </summary>
    public static class COMMAND
    {
        public const string COMMAND_CLEAR_DATA = "";
        public const string COMMAND_CLEAR_ERROR = "";
    }
}
