using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.PointOfService;
using Microsoft.Win32;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// The printer jobs of core v1_14_0001T1: print data with UPOS escape sequences becomes printer
    /// commands, barcodes become GS k / GS ( k commands, bitmaps become raster rows, and bad data is
    /// refused with the UPOS error code.
    /// </summary>
    public class PrinterCommandTests
    {
        /// <summary>The escape sequence analyzer of the receipt station, wired as the service wires it
        /// for an ESC/POS printer that can align text.</summary>
        private static CommonAnalyzeESCSequence Analyzer()
        {
            return Analyzer(new CommonAnalyzeESCSequence());
        }

        private static CommonAnalyzeESCSequence Analyzer(CommonAnalyzeESCSequence analyzer)
        {
            var capability = new DeviceCapabilityStruct();
            capability.SetStationPresent(true, 0);
            capability.SetCapAlignment(true, 0);
            var creator = new CommonCommandCreator();
            creator.SetDeviceCapability(capability);
            creator.SetCommandAlignment("\x1b" + "a");
            analyzer.SetDeviceCapability(capability);
            analyzer.SetCommandCreator(creator);
            return analyzer;
        }

        private static CommonPrinterSetting ReceiptSetting()
        {
            var setting = new CommonPrinterSetting(ConstPrinter.PTR_TP_RECEIPT);
            setting.SetStation(0);
            return setting;
        }

        private static int IndexOf(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
            {
                if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                {
                    return i;
                }
            }
            return -1;
        }

        [Fact]
        public void AlignmentEscapeSequencesBecomeEscACommandsBeforeTheirText()
        {
            byte[] command = Analyzer().CreatePrintCommand("\x1b|cAmid\n\x1b|rAend\n", new PrinterCommonProperties(), ReceiptSetting());

            int center = IndexOf(command, new byte[] { 0x1b, 0x61, 0x01, (byte)'m', (byte)'i', (byte)'d' });
            int right = IndexOf(command, new byte[] { 0x1b, 0x61, 0x02, (byte)'e', (byte)'n', (byte)'d' });
            Assert.True(center >= 0 && right > center, BitConverter.ToString(command));
        }

        [Fact]
        public void ALineWithoutAlignmentAfterACenteredLineIsLeftAligned()
        {
            byte[] command = Analyzer().CreatePrintCommand("\x1b|cAmid\nleft\n", new PrinterCommonProperties(), ReceiptSetting());

            int center = IndexOf(command, new byte[] { 0x1b, 0x61, 0x01, (byte)'m', (byte)'i', (byte)'d' });
            int left = IndexOf(command, new byte[] { (byte)'\n', 0x1b, 0x61, 0x00, (byte)'l', (byte)'e', (byte)'f', (byte)'t' });
            Assert.True(center >= 0 && left > center, BitConverter.ToString(command));
        }

        [Fact]
        public void TwoCenteredOrRightAlignedLinesInARowAreValidData()
        {
            var analyzer = Analyzer(new CommonAnalyzeESCSequence_thermal());

            analyzer.ValidateData("\x1b|cAfirst\n\x1b|cAsecond\n", new PrinterCommonProperties(), ReceiptSetting());
            analyzer.ValidateData("\x1b|rAfirst\n\x1b|rAsecond\n", new PrinterCommonProperties(), ReceiptSetting());
        }

        [Fact]
        public void TextAfterARuledLineWithTheOptionalMarkerIsKept()
        {
            var analyzer = Analyzer(new CommonAnalyzeESCSequence_thermal());
            var capability = new DeviceCapabilityStruct();
            capability.SetStationPresent(true, 0);
            var font = new CharacterInformationStruct();
            font.SetWidth(12);
            font.SetHeight(24);
            capability.SetFontInfo(font, 0, 0);
            analyzer.SetDeviceCapability(capability);
            var setting = ReceiptSetting();
            setting.SetFontIndex(0);

            // "2dL" takes the two characters "AB" as ruled-line data; the text after them stays.
            byte[] command = analyzer.CreatePrintCommand("\x1b|*2dLABtext\n", new PrinterCommonProperties(), setting);

            Assert.True(IndexOf(command, Encoding.ASCII.GetBytes("text\n")) >= 0, BitConverter.ToString(command));
        }

        [Fact]
        public void BadEscapeSequencesAreRefusedWithTheirUposErrorCode()
        {
            var analyzer = Analyzer();

            PrinterCommandException malformed = Assert.Throws<PrinterCommandException>(
                () => analyzer.ValidateData("\x1b|zz", new PrinterCommonProperties(), ReceiptSetting()));
            Assert.Equal(106, malformed.GetErrorCode());

            // The printer of this setting has no cutter command, so a cut cannot be made.
            PrinterCommandException unsupported = Assert.Throws<PrinterCommandException>(
                () => analyzer.ValidateData("\x1b|100P", new PrinterCommonProperties(), ReceiptSetting()));
            Assert.Equal(111, unsupported.GetErrorCode());
        }

        [Fact]
        public void Code39BecomesItsBarSettingsAndGsK()
        {
            var names = new BarCodeNameStruct();
            names.SetCommandFactoryClassName(typeof(CodeFactory).FullName);
            names.SetCommandFactoryClassAssemName(typeof(CodeFactory).Assembly.GetName().Name);
            var creator = new BarCodeCommandCreator(names);
            creator.SetMaxHeight(1000);
            creator.SetMaxWidth(576);
            creator.SetHeight(162);
            creator.SetWidth(2);
            creator.SetText(PntrConst.PTR_BC_TEXT_BELOW);

            byte[] command = creator.CreateBarCodeCommand(PntrConst.PTR_BCS_Code39, Encoding.ASCII.GetBytes("AB12"), false).GetCommand();

            Assert.Equal(new byte[] {
                0x1d, 0x68, 162,                 // GS h: height
                0x1d, 0x77, 2,                   // GS w: module width
                0x1d, 0x66, 0,                   // GS f: HRI font A
                0x1d, 0x48, 2,                   // GS H: HRI below
                0x1d, 0x6b, 0x45, 4,             // GS k: Code39, 4 bytes
                (byte)'A', (byte)'B', (byte)'1', (byte)'2' }, command);
        }

        [Fact]
        public void QrCodeGetsTheLargestModuleThatFitsTheWidth()
        {
            var creator = new QR2Creator();
            creator.SetMaxWidth(576);
            creator.SetMaxHeight(1000);
            creator.SetWidth(200);
            creator.SetHeight(200);

            byte[] command = creator.CreateBarCodeCommand(Encoding.ASCII.GetBytes("HELLO"));

            // Version 1 (21 modules): 9 dots per module is the largest that stays within 200 dots.
            Assert.Equal(new byte[] {
                0x1d, 0x28, 0x6b, 4, 0, 0x31, 0x41, 0x32, 0,    // model 2
                0x1d, 0x28, 0x6b, 3, 0, 0x31, 0x43, 9,          // module size
                0x1d, 0x28, 0x6b, 3, 0, 0x31, 0x45, 0x30,       // error correction L
                0x1d, 0x28, 0x6b, 8, 0, 0x31, 0x50, 0x30,       // store the data
                (byte)'H', (byte)'E', (byte)'L', (byte)'L', (byte)'O',
                0x1d, 0x28, 0x6b, 3, 0, 0x31, 0x51, 0x30 }, command);   // print
        }

        [Fact]
        public void BitmapBecomesRasterRowsWithOneBitPerBlackDot()
        {
            var bitmap = new Bitmap(10, 2);
            for (int y = 0; y < 2; y++)
            {
                for (int x = 0; x < 10; x++)
                {
                    bitmap.SetPixel(x, y, (x < 3 || (y == 1 && x == 9)) ? Color.Black : Color.White);
                }
            }
            var image = new CheckImageFile();
            image.SetBitmapData(bitmap, Opos.PointOfService.PrintBitmapType.Bmp);
            image.ConvImageToPixels(PrinterConst.PTR_BM_ASIS, 1);
            image.ReduceColor(new[] { 0 }, 0);

            byte[][] rows = image.GetPrimaryColorData();

            Assert.Equal(new byte[] { 0xe0, 0x00 }, rows[0]);
            Assert.Equal(new byte[] { 0xe0, 0x40 }, rows[1]);
        }

        [Fact]
        public void PageModeTextBeforeATabPastTheRightEdgeStaysOnItsLine()
        {
            var capability = new DeviceCapabilityStruct();
            capability.SetStationPresent(true, 0);
            var font = new CharacterInformationStruct();
            font.SetWidth(12);
            font.SetHeight(24);
            capability.SetFontInfo(font, 0, 0);
            capability.SetDefaultCharWidth(12, 0);
            capability.SetDefaultCharHeight(24, 0);
            capability.SetBaseLineDots(20, 0);
            var creator = new CommonCommandCreator();
            creator.SetDeviceCapability(capability);
            var area = new CommonPageModeArea();
            area.InitializePageMode(0, new Size(120, 200), 0);
            area.SetCommandCreator(creator);
            area.SetDeviceCapability(capability);
            var setting = ReceiptSetting();
            setting.SetFontIndex(0);
            setting.SetLineSpacing(30);
            area.SetStartSetting(setting);
            area.SetPageModeArea(new Rectangle(0, 0, 120, 200));
            area.SetPrintDirection(1);

            // Eight 12-dot characters fill 96 of the 120 dots, so the tab's next stop (192) lies
            // past the right edge and the tab breaks the line.
            area.AppendPrintData("ABCDEFGH\tX\n", setting, new PrinterCommonProperties());
            byte[] data = area.GetPageModeData();

            int first = IndexOf(data, Encoding.ASCII.GetBytes("ABCDEFGH"));
            Assert.True(first >= 0, BitConverter.ToString(data));
            Assert.Equal(-1, IndexOf(data, Encoding.ASCII.GetBytes("H\tX")));
            Assert.True(IndexOf(data.Skip(first + 8).ToArray(), new byte[] { (byte)'X' }) >= 0, BitConverter.ToString(data));
        }
    }

    public class DiscoveryTests
    {
        [Fact]
        public void PosExplorerListsTheServiceObjectsOfTheCoreAndItsDeviceParts()
        {
            string[] keys = { @"SOFTWARE\POSfor.NET\ControlAssemblies", @"SOFTWARE\Wow6432Node\POSfor.NET\ControlAssemblies" };
            // The ControlAssemblies folder is out/, where the service object assemblies are built.
            string folder = Path.GetDirectoryName(Path.GetDirectoryName(typeof(DiscoveryTests).Assembly.Location));
            var saved = new Dictionary<string, Dictionary<string, object>>();
            foreach (string name in keys)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                {
                    saved[name] = key.GetValueNames().ToDictionary(v => v, v => key.GetValue(v));
                    foreach (string value in key.GetValueNames())
                    {
                        key.DeleteValue(value);
                    }
                    key.SetValue("Tests", folder);
                }
            }
            try
            {
                List<string> names = new PosExplorer().GetDevices().Cast<DeviceInfo>()
                    .Where(d => d.ManufacturerName == "IXVOMEX MIVOLIX").Select(d => d.ServiceObjectName).ToList();

                Assert.Contains("TM-m30II_MltFont", names);
                Assert.Contains("TM-m50", names);
                Assert.Contains("TM-L100", names);
                Assert.Contains("TM-T88VI", names);
                Assert.Contains("DM-D30(v1_14_0001T1)", names);
                Assert.Contains("TM-m30III", names);
                // The device parts on core v1_14_0001: TM-T20 (032), TM-T82III (039), TM-T20III (050), TM-H6000VI printer,
                // electronic journal and MICR (015), TM-J7200 MICR (021).
                foreach (string name in new[] { "TM-T20-42C", "TM-T20X-42C", "TM-T20IIIL", "DM-D110(TM-T20)", "DM-D120(TM-T20)",
                    "DM-D210(TM-T20)", "DM-D500(TM-T20)", "Standard(TM-T20)", "TM-T82III", "TM-T82IIIL", "TM-T82III-42C",
                    "TM-T20III", "TM-T20III-42C", "TM-H6000VI", "TM-J7200" })
                {
                    Assert.Contains(name, names);
                }
            }
            finally
            {
                foreach (string name in keys)
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                    {
                        foreach (string value in key.GetValueNames())
                        {
                            key.DeleteValue(value);
                        }
                        foreach (KeyValuePair<string, object> value in saved[name])
                        {
                            key.SetValue(value.Key, value.Value);
                        }
                    }
                }
            }
        }
    }
}
