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

        public const int JPOS_MM_DOTS = 1;
        public const int JPOS_MM_TWIPS = 2;
        public const int JPOS_MM_ENGLISH = 3;
        public const int JPOS_MM_METRIC = 4;
        public const int JPOS_TWIPS_DPI = 1440;
        public const int JPOS_ENGLISH_DPI = 1000;
        public const int JPOS_METRIC_DPI = 2540;
    }
}
