namespace jp.co.mivolix.upos.pntr
{
    // Constants that the TM-J7000 family's printer services name and that stand nowhere, written from their callers.
    // They run on core v1_12_0002's CommonPrinterService: a station is the index of that core's station arrays
    // (ConstPrinter.STATIONINT_*: receipt 0, slip 1, slip reverse 4).

    /// <summary>Station indexes (J7000Service names them bare, as its base's, and through CommonConst).</summary>
    public class CommonConst
    {
        public const int PRN_STATION_RECEIPT = 0;
        public const int PRN_STATION_SLIP = 1;
        public const int PRN_STATION_SLIP_REVERSE = 4;
    }

    public enum PrinterInfo
    {
        RECEIPT = CommonConst.PRN_STATION_RECEIPT,
        SLIP = CommonConst.PRN_STATION_SLIP,
        SLIP_REV = CommonConst.PRN_STATION_SLIP_REVERSE,
        // the image colour J7000Service sets where its subclasses set COLOR_NONE
        COLOR_NONE = 0,
        // the other-function bit of the OCR-B font (the start-up classes' PrinterInitializeConst.PTR_FUNC_OCRB)
        MASK_OTR_FUN_OCR_SOLID = 0x1000000,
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
