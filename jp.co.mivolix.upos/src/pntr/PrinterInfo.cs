namespace jp.co.mivolix.upos.pntr
{
    // Constants that the TM-J7000 family's and the TM-T81's printer services name and that stand nowhere, written from
    // their callers. The TM-J7000 family runs on core v1_12_0002's CommonPrinterService: a station is the index of that
    // core's station arrays (ConstPrinter.STATIONINT_*: receipt 0, slip 1, slip reverse 4). The TM-T81 runs on 019's
    // T88IVService (core v1_14_0001T1): its values are the literals that its base and the TM-T81II's service (022) pass
    // at the same calls.

    /// <summary>Station indexes (J7000Service names them bare, as its base's, and through CommonConst).</summary>
    public class CommonConst
    {
        public const int PRN_STATION_RECEIPT = 0;
        public const int PRN_STATION_SLIP = 1;
        public const int PRN_STATION_SLIP_REVERSE = 4;
    }

    public class PrinterInfo
    {
        public const int RECEIPT = CommonConst.PRN_STATION_RECEIPT;
        public const int SLIP = CommonConst.PRN_STATION_SLIP;
        public const int SLIP_REV = CommonConst.PRN_STATION_SLIP_REVERSE;
        // the image colour J7000Service sets where its subclasses set COLOR_NONE
        public const int COLOR_NONE = 0;
        // the other-function bit of the OCR-B font (the start-up classes' PrinterInitializeConst.PTR_FUNC_OCRB)
        public const int MASK_OTR_FUN_OCR_SOLID = 0x1000000;
        // the head type (the TM-T81II's, thermal), the unit of a font's sizes (dots), the print position's directions
        public const int HEAD_DOT = 3;
        public const int STRING_TYPE_TOP = 0;
        public const int DIRECTION_LATERAL = 0;
        public const int DIRECTION_VERTICAL = 1;
    }

    public class CutType { public const int FULL_CUT = 32; }

    public class FontType { public const int TYPE_A = 0, TYPE_B = 1; }

    /// <summary>The index of a font in the device capabilities.</summary>
    public enum FontTypes { LEFT = 0, RIGHT = 1 }

    /// <summary>Code pages: the number in the name; the capability the TM-T81II's service sets (997) where none is named.</summary>
    public enum CODE_PAGE
    {
        CP437 = 437, CP850 = 850, CP852 = 852, CP858 = 858, CP860 = 860, CP863 = 863, CP865 = 865, CP866 = 866,
        CP999 = 999, CP1252 = 1252, UNDEFINED_CODEPAGE = 997,
    }

    /// <summary>Values of the entry's settings.</summary>
    public class XmlData
    {
        // PageModeExt: 0 (the value when the entry names none) is off.
        public enum PageMode { DISABLE = 0 }

        // RecPaperSize: the width in mm, as J7000Service's switches read it.
        public enum PaperSize { SIZE_58 = 58, SIZE_70 = 70, SIZE_76 = 76, SIZE_82 = 82 }
    }
}
