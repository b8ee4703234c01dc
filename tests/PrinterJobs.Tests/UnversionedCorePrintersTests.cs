using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The printers of the unversioned core (014): two lines with an escape sequence, from PosExplorer.CreateInstance
    /// through Open, Claim and DeviceEnabled.
    /// </summary>
    public class UnversionedCorePrintersTests
    {
        [Theory]
        [InlineData("TM-T88IIIX", "TwoColor=0")]
        // The TM-U230 reads its paper and options as the TM-U220IIB initialization does.
        [InlineData("TM-U230", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        [InlineData("TM-U210A", "RecPaperType=0", "preCutterFunction=0", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        [InlineData("TM-U210B", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        [InlineData("TM-U210D", "RecPaperType=0", "preCutterFunction=0", "preORCBFunction=0", "Peeler=0", "TwoColor=0")]
        [InlineData("TM-P60")]
        [InlineData("TM-T81", "TwoColor=0")]
        [InlineData("TM-U675", "ConfigurationFile=mivolix/xml/TM-U675_Printer.xml")]
        [InlineData("TM-J7000", "ConfigurationFile=mivolix/xml/TM-J7000_Printer.xml")]
        [InlineData("TM-J7100", "ConfigurationFile=mivolix/xml/TM-J7000_Printer.xml")]
        [InlineData("TM-J7500", "ConfigurationFile=mivolix/xml/TM-J7000_Printer.xml")]
        [InlineData("TM-J7600", "ConfigurationFile=mivolix/xml/TM-J7000_Printer.xml")]
        public void PrintsTwoLines(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                PosPrinter printer = rig.Enabled();
                // ESC|bC: bold, which the service turns into ESC E 1.
                printer.PrintNormal(PrinterStation.Receipt, "\u001b|bCFirst line on " + device + "\nSecond line\n");
                Assert.True(rig.Received("First line on " + device));
                Assert.True(rig.Received("Second line"));
                Assert.True(rig.Received(0x1B, 0x45, 0x01), "ESC E 1");
            }
        }

        [Fact]
        public void TheU230CutCommandTakesAFeedOfOneByte()
        {
            using (var rig = new PrinterRig("TM-U230", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0", "TwoColor=0"))
            {
                PosPrinter printer = rig.Enabled();
                // DirectIO 500: GS V b n, the cut after a feed of n (0 to 255).
                var error = Assert.Throws<PosControlException>(() => printer.DirectIO(500, 256, ""));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
                Assert.Equal(1004, error.ErrorCodeExtended);
                printer.DirectIO(500, 66, "");
                Assert.True(rig.Received(0x1D, 0x56, 0x62, 66), "GS V b 66");
            }
        }

        [Fact]
        public void ALineWithoutAlignmentAfterACentredLineIsLeftAligned()
        {
            // Core v1_12_0002's CommonAnalyzeESCSequence: a line with no alignment sequence gets ESC a 0 at its start.
            using (var rig = new PrinterRig("TM-U675", "ConfigurationFile=mivolix/xml/TM-U675_Printer.xml"))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintNormal(PrinterStation.Receipt, "\u001b|cACentred title\nLeft body\n");
                int body = rig.Find(0, "Left body");
                int title = rig.Find(0, "Centred title");
                Assert.True(title >= 0 && body > title);
                int left = rig.Find(title, 0x1B, 0x61, 0x00);
                Assert.True(left > title && left < body, "ESC a 0 between the centred line and the next");
            }
        }

        [Fact]
        public void AnAsynchronousPrintGoesOutAfterAFailedPrintImmediate()
        {
            // Core v1_12_0002's PrintImmediate holds the asynchronous thread while it prints and lets it go again.
            using (var rig = new PrinterRig("TM-U675", "ConfigurationFile=mivolix/xml/TM-U675_Printer.xml"))
            {
                PosPrinter printer = rig.Enabled();
                rig.Command("cover open");
                Assert.Throws<PosControlException>(() => printer.PrintImmediate(PrinterStation.Receipt, "Lost\n"));
                rig.Command("cover close");
                printer.AsyncMode = true;
                printer.PrintNormal(PrinterStation.Receipt, "After the failed immediate print\n");
                Assert.True(rig.Received("After the failed immediate print"));
            }
        }
    }
}
