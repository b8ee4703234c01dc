/*
 * Integer constants for the extension-font code: font type codes, station types, a character-set
 * wildcard and selectors for font information fields.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    public class ExtentionFontConst
    {
        public const int FONT_TYPE_EXTENTION_BLANK254 = 64;
        public const int FONT_TYPE_EXTENTION_BLANK255 = 65;
        public const int FONT_TYPE_EXTENTION_FONTA = 1;
        public const int FONT_TYPE_EXTENTION_FONTB = 2;
        public const int FONT_TYPE_EXTENTION_FONTC = 3;
        public const int FONT_TYPE_EXTENTION_FLEX1 = 128;
        public const int FONT_TYPE_EXTENTION_FLEX2 = 129;
        public const int FONT_TYPE_NORMAL = 0;

        /// <summary>
        /// Each station value is a separate bit, so stations can be combined with bitwise OR; 0
        /// means no station is selected.
        /// </summary>
        public const int STATION_TYPE_JRN = 1;
        public const int STATION_TYPE_REC = 2;
        public const int STATION_TYPE_SLP = 4;
        public const int STATION_TYPE_VALI = 8;
        public const int STATION_TYPE_NOSELECT = 0;

        public const int CHARACTERSET_ALL = - 1;

        public const int FONT_INFO_WIDTH = 1;
        public const int FONT_INFO_HEIGHT = 2;
        public const int FONT_INFO_BASELINE = 3;
        public const int FONT_INFO_LINEFEED = 4;
        public const int FONT_INFO_REGISTERD = 5;
        public const int FONT_INFO_CODEPAGE = 6;
    }
}
