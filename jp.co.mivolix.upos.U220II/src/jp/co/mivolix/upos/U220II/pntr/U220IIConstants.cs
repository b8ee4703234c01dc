// Constants the TM-U220II service names but no file declares. Values: the numbers their names carry (characters per
// line, dot sizes, code pages), the UPOS numbers (ErrorLevel, MapMode), the code page of GB18030, and the device
// setting ID of the language type (AbstractPrinterInitialization.GetDeviceSetting(2), which the TM-T88VI service
// reads as its kanji mode).

namespace jp.co.mivolix.upos.U220II.pntr
{
    public class DEF
    {
        public const int CPID_WPC437 = 437;
        public const int SPC_COMMON_CP997 = 997;
        public const int SPC_COMMON_CP936 = 936;
        public const int SPC_COMMON_GB18030 = 54936;
        public const int FSP_30LINECHAR = 30;
        public const int FSP_33LINECHAR = 33;
        public const int FSP_36LINECHAR = 36;
        public const int FSP_40LINECHAR = 40;
        public const int H_9DOTFONT = 9;
        public const int H_16DOTFONT = 16;
        public const int W_6DOTFONT = 6;
        public const int W_8DOTFONT = 8;
        public const int OPOS_EL_NONE = 1;
        public const int OPOS_MM_DOTS = 1;
    }

    public class UNIFIEDPOS_CONSTANTS
    {
        public const int PIDX_FontKind = 2;
    }
}
