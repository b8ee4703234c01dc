using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the printers of the device parts of core v1_14_0001m (TM-T70II 028): two lines,
    /// one with a UPOS escape sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim and
    /// DeviceEnabled, against the printer stand-in; and a checked mistake.
    /// </summary>
    public class Core14mPrintersTests
    {
        [Theory]
        [InlineData("TM-T70II")]
        public void PrintsTwoLinesWithAnEscapeSequenceAndCuts(string device)
        {
            using (var rig = new PrinterRig(device))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintNormal(PrinterStation.Receipt, "\x1b|bCFirst line on " + device + "\x1b|N\nSecond line\n");
                printer.CutPaper(100);
                Assert.True(rig.Received("First line on " + device));
                Assert.True(rig.Received("Second line"));
                Assert.True(rig.Received(0x1B, 0x45, 0x01), "ESC E 1 (bold)");
                Assert.True(rig.Received(0x1D, 0x56), "GS V");
            }
        }

        // The service checks the percentage before anything reaches the printer.
        [Fact]
        public void CutPaperOverAHundredPercentIsIllegal()
        {
            using (var rig = new PrinterRig("TM-T70II"))
            {
                PosPrinter printer = rig.Enabled();
                var e = Assert.Throws<PosControlException>(() => printer.CutPaper(101));
                Assert.Equal(ErrorCode.Illegal, e.ErrorCode);
                Assert.Equal(1004, e.ErrorCodeExtended);
                Assert.False(rig.Received(0x1D, 0x56), "no GS V");
            }
        }
    }
}
