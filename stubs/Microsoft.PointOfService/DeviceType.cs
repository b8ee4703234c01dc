// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the names of the
// UPOS device categories, as used in [ServiceObject] attributes, the configuration file and
// PosExplorer.GetDevice.
namespace Microsoft.PointOfService
{
    public static class DeviceType
    {
        public const string Belt = "Belt";
        public const string BillAcceptor = "BillAcceptor";
        public const string BillDispenser = "BillDispenser";
        public const string Biometrics = "Biometrics";
        public const string BumpBar = "BumpBar";
        public const string CashChanger = "CashChanger";
        public const string CashDrawer = "CashDrawer";
        public const string Cat = "Cat";
        public const string CheckScanner = "CheckScanner";
        public const string CoinAcceptor = "CoinAcceptor";
        public const string CoinDispenser = "CoinDispenser";
        public const string ElectronicJournal = "ElectronicJournal";
        public const string ElectronicValueRW = "ElectronicValueRW";
        public const string FiscalPrinter = "FiscalPrinter";
        public const string Gate = "Gate";
        public const string HardTotals = "HardTotals";
        public const string ImageScanner = "ImageScanner";
        public const string ItemDispenser = "ItemDispenser";
        public const string Keylock = "Keylock";
        public const string Lights = "Lights";
        public const string LineDisplay = "LineDisplay";
        public const string Micr = "Micr";
        public const string MotionSensor = "MotionSensor";
        public const string Msr = "Msr";
        public const string PinPad = "PinPad";
        public const string PointCardRW = "PointCardRW";
        public const string PosKeyboard = "PosKeyboard";
        public const string PosPower = "PosPower";
        public const string PosPrinter = "PosPrinter";
        public const string RemoteOrderDisplay = "RemoteOrderDisplay";
        public const string RFIDScanner = "RFIDScanner";
        public const string Scale = "Scale";
        public const string Scanner = "Scanner";
        public const string SignatureCapture = "SignatureCapture";
        public const string SmartCardRW = "SmartCardRW";
        public const string ToneIndicator = "ToneIndicator";
    }
}
