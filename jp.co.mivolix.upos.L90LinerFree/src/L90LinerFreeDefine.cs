using jp.co.mivolix.upos.L90LinerFree.pntr.init;

namespace jp.co.mivolix.upos.L90LinerFree.pntr
{
    // The constant sets L90LinerFreeService names stand nowhere in the tree; they are written here from its callers, with
    // only the members it uses. Unless a member says otherwise, its value is the number in its name, or the literal the
    // service itself passes at the same setting.

    public static class PrinterSetting
    {
        public const int TRUE = 1;
        public const int COMMA_100 = 100;
        // font indexes of the station setting (0 Font A, 1 Font B, as the TM-T88V service reads them)
        public const int CHARACTOR_FONT_A = 0, CHARACTOR_FONT_B = 1;
        // device language types (setting ID 2): the numbers core v1_14_0001T1's CommonPrinterService switches on
        // (2 Japanese, 4 and 16 traditional/simplified Chinese) and the TM-T20III names its files by; 8 Korean
        public const int TWO_BYTE_JP_MODE = 2, TWO_BYTE_TC_MODE = 4, TWO_BYTE_KR_MODE = 8, TWO_BYTE_SC_MODE = 16;
        // character set list kinds: the same numbers, ANK 1 (its case 3 rules out core's 0..3 language-type numbering)
        public const int TYPE_TWO_BYTE_CHARACTER_ANK = 1, TYPE_TWO_BYTE_CHARACTER_JP = 2, TYPE_TWO_BYTE_CHARACTER_TC = 4,
            TYPE_TWO_BYTE_CHARACTER_KR = 8, TYPE_TWO_BYTE_CHARACTER_SC = 16;
        public const int PAPER_WIDTH_80 = 80, PAPER_WIDTH_58 = 58, PAPER_WIDTH_40 = 40;
        // column modes: L90LinerFreeInitializeConst's PTR_COLUMUNMODE_* (2 default ... 6)
        public const int COLUMN_MODE_2 = 2, COLUMN_MODE_3 = 3, COLUMN_MODE_4 = 4, COLUMN_MODE_5 = 5, COLUMN_MODE_6 = 6;
        public const int T88_COMPATIBLE_MODE_2COLUMN = 2, T88_COMPATIBLE_MODE_3COLUMN = 3, T88_COMPATIBLE_MODE_4COLUMN = 4,
            T88_COMPATIBLE_MODE_5COLUMN = 5, T88_COMPATIBLE_MODE_6COLUMN = 6;
        // no number in its name: 1, the one T88Compatible value below the column modes (rests on its name only)
        public const int T88_COMPATIBLE_MODE_FREE = 1;
        public const int CHARACTERS_PER_LINE_31 = 31, CHARACTERS_PER_LINE_40 = 40, CHARACTERS_PER_LINE_42 = 42,
            CHARACTERS_PER_LINE_44 = 44, CHARACTERS_PER_LINE_46 = 46, CHARACTERS_PER_LINE_48 = 48,
            CHARACTERS_PER_LINE_55 = 55, CHARACTERS_PER_LINE_57 = 57, CHARACTERS_PER_LINE_60 = 60,
            CHARACTERS_PER_LINE_61 = 61, CHARACTERS_PER_LINE_64 = 64;
        // line widths in dots of 48 and 46 columns: the widths the service sets with those columns (576, 552)
        public const int WIDTH_DOTS_48 = 576, WIDTH_DOTS_46 = 552;
        // the page-mode area height the service sets at every column mode
        public const int PAGE_MODE_HEIGHT = 1476, PAGE_MODE_HEIGHT_3COLUMN = 1476;
        // the receipt line spacing the service sets (InitializeReceiptProperties, 40 mm two-column mode)
        public const int LINESPACIG_RECEIPT_TMT20 = 30, LINESPACIG_RECEIPT_TMT20_3COLUMN = 30;
    }

    public static class PrinterStatus
    {
        public const int LOCATION_RECEIPT = 0;
        // device setting IDs: language (core's PTR_SET_ID_LANGUAGE), receipt paper size (width x 100), column mode
        public const int DSTYPE_2BYTE_SETTING = 2;
        public const int DSTYPE_DIPSW = 3;
        public const int DSTYPE_8COLUMN_MODE = L90LinerFreeInitializeConst.PTR_SET_ID_COLUMUNMODE;
    }

    public static class CommandInformationStore
    {
        // font information indexes (0 Font A, 1 Font B, as the TM-T88V service sets them)
        public const int ANKSTRUCT_FONT_A = 0, ANKSTRUCT_FONT_B = 1;
    }

    public static class TrueTypeFontControl
    {
        // the alignment its siblings (TM-T81II, TM-H2000, TM-P20) set at the same place
        public const int HORIZONTAL_FORMAT_NOT_SUPPORTED = -1;
    }

    public static class PageModeDescriptorMode
    {
        // the four bits of core v1_14_0001T1's PageModeDescriptorBits, in order (set all together)
        public const int PTR_PM_LEFT_MODE = 1, PTR_PM_RIGHT_MODE = 2, PTR_PM_UP_MODE = 4, PTR_PM_DOWN_MODE = 8;
    }
}
