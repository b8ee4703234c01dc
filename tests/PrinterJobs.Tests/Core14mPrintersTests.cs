using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the printers of the device parts of core v1_14_0001m (TM-T70II 028, TM-P80-42C 029, TM-P20 025): two lines,
    /// one with a UPOS escape sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim and
    /// DeviceEnabled, against the printer stand-in; and a checked mistake.
    /// </summary>
    public class Core14mPrintersTests
    {
        [Theory]
        [InlineData("TM-T70II")]
        // The TM-P80's cutter is an option its entry names, as are the 42 columns the 42C service sizes the line by;
        // without them (empty) it sizes the line by its font.
        [InlineData("TM-P80-42C", "Cutter=true", "RecCharactersPerLine=42")]
        [InlineData("TM-P80-42C", "Cutter=true")]
        public void PrintsTwoLinesWithAnEscapeSequenceAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        // In Japanese mode the listed 54 columns take the 54-column font (ESC M 1), not the 42-column one.
        [Fact]
        public void TMP80_42CJapanese54ColumnsTakeTheirFont()
        {
            using (var rig = new PrinterRig("TM-P80-42C", "Cutter=true", "TwoByteCharacter=1", "RecCharactersPerLine=54"))
            {
                rig.Enabled().PrintNormal(PrinterStation.Receipt, "abc\n");
                Assert.True(rig.Received(0x1B, 0x4D, 0x01), "ESC M 1");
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

        // The TM-P20 has no cutter: two lines, and CutPaper is refused as a function the printer lacks. Its
        // start-up sets memory switch 8 bit 8 unless the printer has it already, then waits for the printer's reset,
        // which the stand-in does not play: the stand-in's switch is set as the service wants it.
        [Fact]
        public void TMP20PrintsTwoLinesAndHasNoCutter()
        {
            using (var rig = new PrinterRig("TM-P20"))
            {
                Assert.StartsWith("OK", rig.Command("memsw 8 00000001"));
                PosPrinter printer = rig.Enabled();
                printer.PrintNormal(PrinterStation.Receipt, "\x1b|bCFirst line on TM-P20\x1b|N\nSecond line\n");
                Assert.True(rig.Received("First line on TM-P20"));
                Assert.True(rig.Received("Second line"));
                Assert.True(rig.Received(0x1B, 0x45, 0x01), "ESC E 1 (bold)");
                var e = Assert.Throws<PosControlException>(() => printer.CutPaper(100));
                Assert.Equal(ErrorCode.Illegal, e.ErrorCode);
                Assert.Equal(1003, e.ErrorCodeExtended);
            }
        }
    }
}
