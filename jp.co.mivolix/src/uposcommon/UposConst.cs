using System;

namespace jp.co.mivolix.uposcommon
{
    /// <summary>
    /// Map modes of the printer (the UPOS PTR_MM_* values) and the units per inch of each.
    /// </summary>
    public class UposConst
    {
        // The names core v1_12_0002's page mode and rotate print name here (UPOS numbers).
        public const int JPOS_E_ILLEGAL = 106;
        public const int JPOS_E_FAILURE = 111;
        public const int PTR_BC_LEFT = -1;
        public const int PTR_BC_CENTER = -2;
        public const int PTR_BC_RIGHT = -3;

        // Named by core v1_14_0001m's check/scan/ScanningControl.cs: the scan types are the station flags its check
        // scanner service gives (check 1, card 2) and the memory type (3); the sheet positions are the cases of
        // ScanningControl.SelectActiveSheet (0 to 2, beside its literal 3 and 4), the slip sides those of the front
        // and back.
        public const int PTR_SS_SLIP = 1;
        public const int PTR_SS_DOCUMENT = 2;
        public const int PTR_SS_CONTENT = 3;
        public const int PTR_S_UNKNOWN = 0;
        public const int PTR_S_SLIPONE = 1;
        public const int PTR_S_SLIPTWO = 2;
        public const int PTR_SS_SLIP_FACEUP = 1;
        public const int PTR_SS_SLIP_FACEDOWN = 2;
        public const int JPOS_MM_DOTS = 1;
        public const int JPOS_MM_TWIPS = 2;
        public const int JPOS_MM_ENGLISH = 3;
        public const int JPOS_MM_METRIC = 4;
        public const int JPOS_TWIPS_DPI = 1440;
        public const int JPOS_ENGLISH_DPI = 1000;
        public const int JPOS_METRIC_DPI = 2540;
    }
}
