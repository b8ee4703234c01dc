using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;

namespace jp.co.mivolix.upos.T81II.pntr
{
    // The constant sets T81IIIService names stand nowhere in the tree; they are written here from its callers, with
    // only the members it uses (T81IIIService takes them in with a using static). Unless a member says otherwise, its
    // value is the literal T81IIService (or the TM-T88V service it derives from) passes at the same place.
    public static class T81IIIDefine
    {
        // the receipt paper width in the DIP setting (setting ID 3): width in mm times 100 in the low word
        public const int DeviceWidthMask = 0xFFFF;
        public const int DeviceWidthMagnifyingPower = 100;

        public static class DeviceWidth
        {
            public const int W58mm = 58;
        }

        // device setting IDs read through GetDeviceSetting
        public static class SettingIndex
        {
            public const int SerialReceiveErrorStatus = 1;
            public const int CharacterSet = 2;
            public const int DIP = 3;
        }

        public static class StationConnection
        {
            // the two-colour bit of setting ID 1
            public const int Red = 2;
        }

        public static class DefaultFont
        {
            public const int Font12Cpi = 0;
            public const int Font10Cpi = 1;
        }

        public static class Color
        {
            public const int black = PrinterConst.PTR_COLOR_PRIMARY;
            public const int red = 2;
            public const int all = black | red;
        }

        public static class PrinterSettingItem
        {
            public const long ALL_ITEM = 1280;
        }

        public static class FontTypeface
        {
            public const int Hiragino = 0;
        }

        public static class POS_IG
        {
            public const int PTR_ES_NONE = 0;
            public const int PTR_BC_ROTATE_NORMAL = PrinterConst.PTR_RP_NORMAL;
            public const int PTR_BC_ROTATE_RIGHT90 = PrinterConst.PTR_RP_RIGHT90;
            public const int PTR_BC_ROTATE_LEFT90 = PrinterConst.PTR_RP_LEFT90;
            public const int PTR_BC_ROTATE_180 = PrinterConst.PTR_RP_ROTATE180;
            public const int PTR_BM_ROTATE_NORMAL = PrinterConst.PTR_RP_NORMAL;
            public const int PTR_BM_ROTATE_RIGHT90 = PrinterConst.PTR_RP_RIGHT90;
            public const int PTR_BM_ROTATE_LEFT90 = PrinterConst.PTR_RP_LEFT90;
            public const int PTR_BM_ROTATE_180 = PrinterConst.PTR_RP_ROTATE180;
        }

        public static class posPrinterCartridgeSensors
        {
            public const int posPrinterCartridgeOk = 268435456;
        }

        public static class posPrinterCartridge
        {
            public const int posPrinterCartridgeThermal = 1;
        }

        public static class posPrinterStation
        {
            public const int posPrinterStationReceipt = 0;
            public const int posPrinterStationSlip = 1;
        }

        public static class PosPrinterErrorCode
        {
            public const int posPrinterIllegalParameter = 1004;
        }

        // the page-mode descriptor bits: all four together are the 15 T81IIService sets (Horizontal in the place of
        // the up bit, as 042's PageModeDescriptorMode orders them)
        public static class PageModeDescriptor
        {
            public const int Left = 1, Right = 2, Horizontal = 4, Down = 8;
        }

        public static class PageModeDirection
        {
            public const int Horizontal = PrinterConst.PTR_PD_LEFT_TO_RIGHT;
        }

        public static class posAlignment
        {
            public const int Left = -1;
        }

        public static class posRotationMode
        {
            public const int Normal = PrinterConst.PTR_RM_NORMAL;
        }

        // device capability values
        public static class Cutter
        {
            public const int FullCutter = 32;
        }

        public static class FixedKanjiFont
        {
            public const int UnFixed = 0;
        }

        public static class HeadType
        {
            public const int ThermalFinished = 3;
        }

        public static class posStaffFontList
        {
            public const int Font1 = 1;
        }

        public static class ARPSetting
        {
            public const int Installed = 1;
        }

        // font types of the character information, and the kanji types of setting ID 2 (T81IIService names its
        // files "_sa" for 32, "_sc" otherwise); SINGLE_BYTE is overwritten before it is read (its value rests on
        // nothing)
        public static class posCharacterTypeValues
        {
            public const int PS_FONTTYPE_A = 0;
            public const int PS_FONTTYPE_B = 1;
            public const int SINGLE_BYTE = 0;
            public const int KANJI_SHIFTJIS = 16;
            public const int KANJI_JIS = 32;
        }

        // the TwoByteCharacter entry values: 5 is the one T81IIService maps to kanji type 32; SHIFT_JIS is 4, the
        // one the TM-T88V service maps to kanji type 16
        public static class CharSetID
        {
            public const int SHIFT_JIS = 4;
            public const int JIS = 5;
        }

        public static class Command
        {
            public const string PS_XO = PrinterDefineEsc.CMD_TM_CLEAR_DATA;
            public const string PS_H_ = PrinterDefineEsc.CMD_TM_CLEAR_ERROR;
        }
    }

    // "Command information": T81IIIService declares one and never uses it.
    public class CommandStruct
    {
    }
}

namespace jp.co.mivolix.uposcommon
{
    // The station index T81IIIService names (written from its callers, as T81IIIDefine).
    public static class PrinterStation
    {
        public const int posPrinterStationReceipt = 0;
    }
}
