using System.Linq;
using System.Drawing;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The printers on core v1_14_0001 (026) and its device parts, and the TM-T88III, TM-T90 and TM-U220B of core
    /// v1_12_0001 (010, on core v1_12_0002's CommonPrinterService): two lines with an escape sequence, then a cut, a barcode and a checked
    /// mistake, from PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class CoreV1_14_0001PrintersTests
    {
        // The TM-T88V reads its two-colour setting from the entry.
        private const string T88V = "TwoColor=0";
        private const string T88III = "ConfigurationFile=mivolix/xml/TM-T88III_v1_12_0001.xml";
        private const string T90 = "ConfigurationFile=mivolix/xml/TM-T90_v1_12_0001.xml";
        private const string H6000II = "ConfigurationFile=mivolix/xml/TM-H6000II_Printer_v1_12_0001.xml";
        private const string H6000III = "ConfigurationFile=mivolix/xml/TM-H6000III_Printer_v1_12_0001.xml";
        private const string U220B = "ConfigurationFile=mivolix/xml/TM-U220B_v1_12_0001.xml";

        [Theory]
        [InlineData("TM-T88V", "TwoColor=0")]
        [InlineData("TM-T81II")]
        [InlineData("TM-T88III", T88III)]
        // The Mobile1 TM-m30 (005) of core v1_12_0001, on the same printer service as the TM-T88III.
        [InlineData("TM-m30")]
        [InlineData("TM-T90", T90)]
        [InlineData("TM-H6000II", H6000II)]
        [InlineData("TM-H6000III", H6000III)]
        [InlineData("TM-U220B", U220B)]
        [InlineData("TM-T70", "TwoColor=0")]
        // The TM-U220IIB reads its paper and options from the entry: receipt paper, cutter, no peeler, one colour.
        [InlineData("TM-U220IIB", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        [InlineData("TM-T81III")]
        // The TM-H2000 and the TM-H6000VI multi-font read their slip functions from the entry (as SetupPOS writes
        // them): no validation, endorsement or MICR; the TM-H6000VI multi-font its colour as well.
        [InlineData("TM-H2000", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0")]
        [InlineData("TM-H6000VI_MltFont", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0", "TwoColor=0")]
        [InlineData("TM-T81II-42C", "TwoColor=0")]
        [InlineData("TM-T88VI_MltIF")]
        [InlineData("TM-U220IIA", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        [InlineData("TM-U220IID", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        public void PrintsTwoLinesAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        // The end-print output class is looked up in its own assembly, not in the transmit output's (core v1_14_0001m's).
        [Fact]
        public void T88VPrintsWithItsTransmitOutputInAnotherCore()
        {
            string file = System.IO.Path.GetTempPath() + "t88v-transmit.xml";
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "/mivolix/xml/TM-T88V.xml")
                .Replace("T1.pntr.io.CommonOutputToPrinter<", "m.pntr.io.CommonOutputToPrinter<").Replace("T1</TransmitOutputAssem>", "m</TransmitOutputAssem>"));
            using (var rig = new PrinterRig("TM-T88V", T88V, "ConfigurationFile=" + file))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        [Theory]
        [InlineData("TM-T88V", T88V)]
        [InlineData("TM-T88III", T88III)]
        public void PrintsABarCode(string device, string property)
        {
            using (var rig = new PrinterRig(device, property))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintBarCode(PrinterStation.Receipt, "4901234567894", BarCodeSymbology.EanJan13, 100, 2,
                    -2 /* UPOS PTR_BC_CENTER */, BarCodeTextPosition.Below);
                // GS k: the barcode command, with the data.
                Assert.True(rig.Received(0x1D, 0x6B));
                Assert.True(rig.Received("490123456789"));
            }
        }

        // The escape-sequence reset before the first line after enabling (core v1_14_0001T1's and v1_12_0002's
        // command creators) selects black with the other defaults: size 1 (GS ! 0), then GS ( N 2 0 48 49.
        [Theory]
        [InlineData("TM-T88V", T88V)]
        [InlineData("TM-H2000", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0")]
        public void ResetSelectsBlack(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                rig.Enabled().PrintNormal(PrinterStation.Receipt, "Line\n");
                Assert.True(rig.Received(0x1D, 0x21, 0x00, 0x1D, 0x28, 0x4E, 0x02, 0x00, 0x30, 0x31));
            }
        }

        [Theory]
        [InlineData("TM-T88V", T88V)]
        [InlineData("TM-T88III", T88III)]
        [InlineData("TM-T90", T90)]
        public void PrintNormalOnTheSlipTheModelLacksIsIllegal(string device, string property)
        {
            using (var rig = new PrinterRig(device, property))
            {
                PosPrinter printer = rig.Enabled();
                var error = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Slip, "Slip\n"));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
            }
        }

        [Fact]
        public void T90SendsCentredTextAroundATabOnce()
        {
            using (var rig = new PrinterRig("TM-T90", T90))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintNormal(PrinterStation.Receipt, "\x1b|cAOne\tTwo\n");
                int at = rig.Find(0, "Two");
                Assert.True(at >= 0);
                // The text after the tab is sent once, not also before the tab.
                Assert.True(rig.Find(0, "One") < at && rig.Find(at + 3, "Two") < 0);
            }
        }

        [Fact]
        public void T90RefusesPageModeTextTallerThanTheArea()
        {
            using (var rig = new PrinterRig("TM-T90", T90))
            {
                PosPrinter printer = rig.Enabled();
                printer.PageModeStation = PrinterStation.Receipt;
                printer.PageModePrint(PageModePrintControl.PageMode);
                printer.PageModePrintArea = new Rectangle(0, 0, 400, 60);
                var error = Assert.Throws<PosControlException>(() =>
                    printer.PrintNormal(PrinterStation.Receipt, "One\nTwo\nThree\nFour\nFive\n"));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
            }
        }

        [Fact]
        public void H6000IIIRefusesATransactionUnderRotation()
        {
            using (var rig = new PrinterRig("TM-H6000III", H6000III))
            {
                PosPrinter printer = rig.Enabled();
                printer.RotatePrint(PrinterStation.Receipt, PrintRotation.Left90);
                var error = Assert.Throws<PosControlException>(() =>
                    printer.TransactionPrint(PrinterStation.Receipt, PrinterTransactionControl.Transaction));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
                Assert.Equal(1005, error.ErrorCodeExtended);
            }
        }

        // The stand-in's TM-T81II has no kanji (its start-up reads type 32): its character set is 437, one of that type's list.
        [Fact]
        public void T81IIWithoutKanjiHasACharacterSetOfItsList()
        {
            using (var rig = new PrinterRig("TM-T81II"))
            {
                PosPrinter printer = rig.Enabled();
                Assert.Equal(437, printer.CharacterSet);
                Assert.Contains(437, printer.CharacterSetList);
            }
        }

        // Claimed and not yet enabled, the properties come from the entry: two-colour printing leaves the two-way
        // kanji printing off, so the line keeps its 33 and 40 characters.
        [Fact]
        public void U220IIBWithTwoColoursKeepsItsLineCharsWhenClaimed()
        {
            using (var rig = new PrinterRig("TM-U220IIB", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=1"))
            {
                PosPrinter printer = rig.Create();
                printer.Open();
                printer.Claim(10000);
                Assert.Equal(new[] { 33, 40 }, printer.RecLineCharsList);
            }
        }

        [Fact]
        public void T70SendsANormalBitmapOverEthernetWithDmaIn256RowCommands()
        {
            using (var rig = new PrinterRig("TM-T70", "TwoColor=0"))
            {
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t70-" + System.Guid.NewGuid().ToString("N") + ".bmp");
                using (var bitmap = new Bitmap(64, 1000))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.Black);
                    bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                try
                {
                    rig.Enabled().PrintBitmap(PrinterStation.Receipt, file, PosPrinter.PrinterBitmapAsIs, PosPrinter.PrinterBitmapLeft);
                }
                finally
                {
                    System.IO.File.Delete(file);
                }
                // GS 8 L ... 30 70 30 bx by c xL xH yL yH: with DMA the scale is spread into the data (bx = by = 1)
                // and each command carries at most 256 rows.
                Assert.True(rig.Received(0x1D, 0x38, 0x4C), "GS 8 L");
                byte[] record = rig.Record();
                foreach (int at in Enumerable.Range(0, record.Length - 16).Where(i => record[i] == 0x1D && record[i + 1] == 0x38 && record[i + 2] == 0x4C))
                {
                    Assert.Equal(new byte[] { 1, 1 }, record.Skip(at + 10).Take(2).ToArray());
                    Assert.True(record[at + 15] + 256 * record[at + 16] <= 256);
                }
            }
        }

        [Fact]
        public void PosExplorerListsTheServiceObjectsOfCoreV1_14_0001AndItsPrinters()
        {
            using (new DeviceRig())
            {
                string[] names = new PosExplorer().GetDevices().Cast<DeviceInfo>().Select(d => d.ServiceObjectName).ToArray();
                foreach (string name in new[] { "TM-T88V", "TM-T81II", "TM-U220IIA", "TM-U220IIB", "TM-U220IID", "DM-D110(v1_14_0001)", "DM-D120(v1_14_0001)",
                    "DM-D210(v1_14_0001)", "DM-D30(v1_14_0001)", "TM-H2000", "TM-T81III", "TM-T81II-42C", "TM-J7700", "TM-H6000VI_MltFont" })
                {
                    Assert.Contains(name, names);
                }
                // Core v1_12_0001 declares these names too: one service object of each is built, core v1_14_0001's.
                DeviceInfo[] devices = new PosExplorer().GetDevices().Cast<DeviceInfo>().ToArray();
                foreach (string name in new[] { "PosPrinter TM-T70", "PosPrinter TM-H6000II", "PosPrinter TM-H6000III",
                    "CheckScanner TM-H6000II", "CheckScanner TM-H6000III" })
                {
                    Assert.Equal(new System.Version(1, 14), Assert.Single(devices, d => d.Type + " " + d.ServiceObjectName == name).UposVersion);
                }
            }
        }
    }
}
