using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the printers of the device parts of core v1_14_0001m (TM-T70II 028, TM-P80-42C 029): two lines,
    /// one with a UPOS escape sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim and
    /// DeviceEnabled, against the printer stand-in; and a checked mistake.
    /// </summary>
    public class Core14mPrintersTests
    {
        [Theory]
        [InlineData("TM-T70II")]
        // The TM-P80's cutter is an option its entry names, as are the 42 columns the 42C service sizes the line by.
        [InlineData("TM-P80-42C", "Cutter=true", "RecCharactersPerLine=42")]
        public void PrintsTwoLinesWithAnEscapeSequenceAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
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
        // The TM-P20 opens, but a print before Claim is refused (its start-up does not complete against the
        // stand-in: see the README).
        [Fact]
        public void PrintNormalBeforeClaimIsNotClaimed()
        {
            using (var rig = new PrinterRig("TM-P20"))
            {
                PosPrinter printer = rig.Create();
                printer.Open();
                try
                {
                    var e = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Receipt, "Before Claim\n"));
                    Assert.Equal(ErrorCode.NotClaimed, e.ErrorCode);
                }
                finally
                {
                    printer.Close();
                }
            }
        }
    }
}
