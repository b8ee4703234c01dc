using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-T88III of core v1_12_0001 (010) on core v1_12_0002's CommonPrinterService: two lines with an escape
    /// sequence and a cut, a barcode, and a checked mistake, from PosExplorer.CreateInstance on.
    /// </summary>
    public class Core12PrintersTests
    {
        private static readonly string[] T88III = { "ConfigurationFile=mivolix/xml/TM-T88III_v1_12_0001.xml" };

        [Fact]
        public void T88IIIPrintsTwoLinesAndCuts()
        {
            using (var rig = new PrinterRig("TM-T88III", T88III))
            {
                PosPrinter printer = rig.Enabled();
                // ESC|bC: bold, which the service turns into ESC E 1.
                printer.PrintNormal(PrinterStation.Receipt, "\u001b|bCFirst line on TM-T88III\nSecond line\n");
                printer.CutPaper(100);
                Assert.True(rig.Received("First line on TM-T88III"));
                Assert.True(rig.Received("Second line"));
                Assert.True(rig.Received(0x1B, 0x45, 0x01), "ESC E 1");
                Assert.True(rig.Received(0x1D, 0x56), "GS V");
            }
        }

        [Fact]
        public void T88IIIPrintsABarCode()
        {
            using (var rig = new PrinterRig("TM-T88III", T88III))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintBarCode(PrinterStation.Receipt, "4901234567894", BarCodeSymbology.EanJan13, 100, 2,
                    -2 /* UPOS PTR_BC_CENTER */, BarCodeTextPosition.Below);
                // GS k: the barcode command, with the data.
                Assert.True(rig.Received(0x1D, 0x6B));
                Assert.True(rig.Received("490123456789"));
            }
        }

        [Fact]
        public void PrintNormalOnTheSlipTheT88IIILacksIsIllegal()
        {
            using (var rig = new PrinterRig("TM-T88III", T88III))
            {
                PosPrinter printer = rig.Enabled();
                var error = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Slip, "Slip\n"));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
            }
        }
    }
}
