// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the enumerations the project's
// code uses, with the numeric values of the UPOS specification (the code casts between these and ints).
// Upper-case and other alternative names the code uses are aliases sharing the value.
using System;

namespace Microsoft.PointOfService
{
    public enum ErrorCode
    {
        Success = 0,
        Closed = 101,
        Claimed = 102,
        NotClaimed = 103,
        NoService = 104,
        Disabled = 105,
        Illegal = 106,
        NoHardware = 107,
        Offline = 108,
        NoExist = 109,
        Exists = 110,
        Failure = 111,
        Timeout = 112,
        Busy = 113,
        Extended = 114,
        Deprecated = 115,
    }

    public enum StatisticCategories
    {
        All = 0,
        Upos = 1,
        Manufacturer = 2,
        UPOS = Upos,
        Usage = Upos,
        User = Upos,
    }

    public enum ControlState
    {
        Closed = 1,
        Idle = 2,
        Busy = 3,
        Error = 4,
    }

    public enum HealthCheckLevel
    {
        Internal = 1,
        External = 2,
        Interactive = 3,
    }

    public enum PowerReporting
    {
        None = 0,
        Standard = 1,
        Advanced = 2,
        Full = Advanced,
    }

    public enum PowerNotification
    {
        Disabled = 0,
        Enabled = 1,
        DISABLED = Disabled,
    }

    public enum PowerState
    {
        Unknown = 2000,
        Online = 2001,
        Off = 2002,
        Offline = 2003,
        OffOffline = 2004,
    }

    public enum CompareFirmwareResult
    {
        Older = 1,
        Same = 2,
        Newer = 3,
        Different = 4,
        Unknown = 5,
    }

    public enum ErrorLocus
    {
        Output = 1,
        Input = 2,
        InputData = 3,
    }

    public enum ErrorResponse
    {
        Retry = 11,
        Clear = 12,
        ContinueInput = 13,
    }

    [Flags]
    public enum PrinterStation
    {
        None = 0,
        Journal = 1,
        Receipt = 2,
        Slip = 4,
        JournalReceipt = Journal | Receipt,
        JournalSlip = Journal | Slip,
        ReceiptSlip = Receipt | Slip,
        TwoReceiptJournal = 0x8000 + JournalReceipt,
        TwoSlipJournal = 0x8000 + JournalSlip,
        TwoSlipReceipt = 0x8000 + ReceiptSlip,
    }

    [Flags]
    public enum PrintRotation
    {
        Normal = 0x0001,
        Right90 = 0x0101,
        Left90 = 0x0102,
        Rotate180 = 0x0103,
        Barcode = 0x1000,
        Bitmap = 0x2000,
    }

    [Flags]
    public enum Rotation
    {
        Normal = 0x0001,
        Right90 = 0x0101,
        Left90 = 0x0102,
        Rotate180 = 0x0103,
        NORMAL = Normal,
        RIGHT_90 = Right90,
        LEFT_90 = Left90,
        ROTATE_180 = Rotate180,
    }

    [Flags]
    public enum PrinterColors
    {
        None = 0,
        Primary = 0x00000001,
        Custom1 = 0x00000002,
        Custom2 = 0x00000004,
        Custom3 = 0x00000008,
        Custom4 = 0x00000010,
        Custom5 = 0x00000020,
        Custom6 = 0x00000040,
        Cyan = 0x00000100,
        Magenta = 0x00000200,
        Yellow = 0x00000400,
        Full = unchecked((int)0x80000000),
    }

    public enum BarCodeSymbology
    {
        Unknown = 0,
        Upca = 101,
        Upce = 102,
        EanJan8 = 103,
        EanJan13 = 104,
        TF = 105,
        Itf = 106,
        Codabar = 107,
        Code39 = 108,
        Code93 = 109,
        Code128 = 110,
        UpcaS = 111,
        UpceS = 112,
        Upcd1 = 113,
        Upcd2 = 114,
        Upcd3 = 115,
        Upcd4 = 116,
        Upcd5 = 117,
        Ean8S = 118,
        Ean13S = 119,
        Ean128 = 120,
        Ocra = 121,
        Ocrb = 122,
        Code128Parsed = 123,
        Gs1DataBar = 131,
        Gs1DataBarExpanded = 132,
        Gs1DataBarStackedOmnidirectional = 133,
        Gs1DataBarExpandedStacked = 134,
        Pdf417 = 201,
        MaxiCode = 202,
        DataMatrix = 203,
        QRCode = 204,
        UQRCode = 205,
        Aztec = 206,
        UPdf417 = 207,
        Other = 501,
        Qrcode = QRCode,
        CODE128 = Code128,
        GS1_128 = Ean128,
        PDF417 = Pdf417,
        MAXICODE = MaxiCode,
        DATAMATRIX = DataMatrix,
        QRCODE = QRCode,
        AZTEC = Aztec,
        // Group number in the upper 16 bits of the composite symbologies (core 034 compares
        // symbology >> 16 with it, and elsewhere with 201).
        GS1_CC_GROUP = 201,
    }

    public enum BarCodeTextPosition
    {
        None = -11,
        Above = -12,
        Below = -13,
    }

    public enum MapMode
    {
        Dots = 1,
        Twips = 2,
        English = 3,
        Metric = 4,
        MODE_DOTS = Dots,
        PTR_MM_DOTS = Dots,
    }

    [Flags]
    public enum PrinterCartridgeSensors
    {
        None = 0,
        Removed = 1,
        Empty = 2,
        HeadCleaning = 4,
        NearEnd = 8,
    }

    [Flags]
    public enum PrinterCartridgeStates
    {
        OK = 0x00000000,
        Unknown = 0x10000000,
        Removed = 0x20000000,
        Empty = 0x40000000,
        NearEnd = 0x08000000,
        Cleaning = 0x04000000,
    }

    public enum PrinterCartridgeNotify
    {
        Disabled = 0,
        Enabled = 1,
    }

    public enum CartridgeNotification
    {
        Disabled = 0,
        Enabled = 1,
        DISABLED = Disabled,
        PTR_CN_DISABLED = Disabled,
    }

    [Flags]
    public enum PrinterMarkFeeds
    {
        None = 0,
        ToTakeUp = 1,
        ToCutter = 2,
        ToCurrentTopOfForm = 4,
        ToNextTopOfForm = 8,
        ToTakeup = ToTakeUp,
        ToCurrentTop = ToCurrentTopOfForm,
        ToNextTop = ToNextTopOfForm,
    }

    public enum PrinterSide
    {
        Unknown = 0,
        Side1 = 1,
        Side2 = 2,
        Opposite = 3,
    }

    public enum PageModePrintDirection
    {
        None = 0,
        LeftToRight = 1,
        BottomToTop = 2,
        RightToLeft = 3,
        TopToBottom = 4,
        PTR_PD_LEFT_TO_RIGHT = LeftToRight,
        PTR_PD_BOTTOM_TO_TOP = BottomToTop,
        PTR_PD_TOP_TO_BOTTOM = TopToBottom,
    }

    public enum PageModePrintControl
    {
        PageMode = 1,
        PrintSave = 2,
        Normal = 3,
        Cancel = 4,
    }

    [Flags]
    public enum PageModeDescriptors
    {
        None = 0,
        Bitmap = 1,
        Barcode = 2,
        BitImage = 4,
        Rectangle = 8,
        Rotate = 16,
    }

    public enum PrinterTransactionControl
    {
        Transaction = 11,
        Normal = 12,
    }

    public enum PrinterLogoLocation
    {
        Top = 1,
        Bottom = 2,
    }

    public enum PrinterErrorLevel
    {
        None = 1,
        Recoverable = 2,
        Fatal = 3,
        PTR_EL_NONE = None,
    }

    public enum CharacterSetCapability
    {
        Numeric = 0,
        Alpha = 1,
        Ascii = 998,
        Kana = 10,
        Kanji = 11,
        Unicode = 997,
    }

    [Flags]
    public enum LineDirection
    {
        Horizontal = 1,
        Vertical = 2,
    }

    public enum LineStyle
    {
        SingleSolid = 1,
        DoubleSolid = 2,
        Broken = 3,
        Chain = 4,
    }

    [Flags]
    public enum ElectronicJournalStations
    {
        None = 0,
        Journal = 1,
        Receipt = 2,
        Slip = 4,
    }

    public enum MarkerType
    {
        SessionBeginning = 1,
        SessionEnd = 2,
        Document = 3,
        Head = 4,
        Tail = 5,
    }

    [Flags]
    public enum MsrTracks
    {
        None = 0,
        Track1 = 1,
        Track2 = 2,
        Track3 = 4,
        Track4 = 8,
    }

    public enum MsrErrorReporting
    {
        Card = 0,
        Track = 1,
    }

    [Flags]
    public enum CheckColors
    {
        Monochrome = 1,
        Grayscale = 2,
        Color16 = 4,
        Color256 = 8,
        Full = 16,
    }

    [Flags]
    public enum CheckImageFormats
    {
        Native = 1,
        Tiff = 2,
        Bmp = 4,
        Jpeg = 8,
        Gif = 16,
    }

    public enum CheckImageClear
    {
        All = 1,
        FileId = 2,
        FileIndex = 3,
        ImageTagData = 4,
    }

    public enum CheckImageLocate
    {
        FileId = 1,
        FileIndex = 2,
        ImageTagData = 3,
    }

    public enum ImageMemoryStatus
    {
        Empty = 1,
        Ok = 2,
        Full = 3,
    }

    public enum CheckCountryCode
    {
        None = 0,
        Usa = 1,
        Canada = 2,
        Mexico = 3,
        Unknown = 99,
    }

    public enum CheckType
    {
        Personal = 1,
        Business = 2,
        Unknown = 99,
    }

    [Flags]
    public enum DisplayCursors
    {
        None = 0,
        Fixed = 1,
        Block = 2,
        HalfBlock = 3,
        Underline = 4,
        Reverse = 0x10,
        Other = 0x20,
        Blink = 0x10000000,
    }

    public enum DisplayBlink
    {
        None = 0,
        Each = 1,
        All = 2,
    }

    public enum DisplayMarqueeFormat
    {
        Walk = 0,
        Place = 1,
    }

    public enum DisplayMarqueeType
    {
        None = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
        Init = 5,
    }

    public enum DisplayReadBack
    {
        None = 0,
        Bit = 1,
    }

    public enum DisplayReverse
    {
        None = 0,
        Each = 1,
        All = 2,
    }

    public enum DisplayTextMode
    {
        Normal = 0,
        Blink = 1,
        Reverse = 2,
        BlinkReverse = 3,
    }

    public enum DisplayScrollText
    {
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
    }

    public enum DisplaySetDescriptor
    {
        Off = 0,
        On = 1,
        Blink = 2,
    }

    public enum BinaryConversion
    {
        None = 0,
        Nibble = 1,
        Decimal = 2,
        NIBBLE = Nibble,
        HEX3 = Decimal,
    }

    public enum KeylockType
    {
        Standard = 1,
        Electronic = 2,
    }

    public enum CashCountType
    {
        Coin = 0,
        Bill = 1,
    }
}
