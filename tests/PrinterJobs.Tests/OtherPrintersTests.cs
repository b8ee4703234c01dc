using System.Text;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the other printers of core v1_14_0001T1: two lines, one with a UPOS escape sequence, then a
    /// cut, from PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class OtherPrintersTests
    {
        [Theory]
        [InlineData("TM-m50")]
        // The L100 reads its paper and options from the entry: receipt paper, cutter, no peeler.
        [InlineData("TM-L100", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0")]
        // A generic model (part 017): genericService with its model table TM-m30III.txt.
        [InlineData("TM-m30III")]
        // The other generic models, each with its model table; the TM-P80II reads its paper and options from the
        // entry as the TM-L100 does. The TM-m50_MltFont is part 018's, on the TM-m50's classes.
        [InlineData("TM-P20II")]
        [InlineData("TM-P20II_MltFont")]
        [InlineData("TM-P80II", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0")]
        [InlineData("TM-P80II_MltFont", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0")]
        [InlineData("TM-T20IV")]
        [InlineData("TM-T20IV-L")]
        [InlineData("TM-T20X-II")]
        [InlineData("TM-T82IV")]
        [InlineData("TM-T82IV-L")]
        [InlineData("TM-T82X-II")]
        [InlineData("TM-T83IV")]
        [InlineData("TM-m50II")]
        [InlineData("TM-m50II_MltFont")]
        [InlineData("TM-m55")]
        [InlineData("TM-m55_MltFont")]
        [InlineData("TM-m30III_MltFont")]
        [InlineData("TM-m30III_NoScanner")]
        [InlineData("TM-m30III_NoScanner_MltFont")]
        [InlineData("SB-m30")]
        [InlineData("TM-m50_MltFont")]
        public void PrintsAReceiptAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        // The SB-m30 on 80 mm paper in column-36 emulation (its model table's "80(36,54,60)") has that emulation's columns.
        [Fact]
        public void SBm30On80mmColumn36EmulationHasItsColumns()
        {
            using (var rig = new PrinterRig("SB-m30", "RecPaperSize=80(36,54,60)"))
            {
                Assert.Equal(new[] { 36, 54, 60 }, rig.Enabled().RecLineCharsList);
            }
        }

        // In column emulation the entry's characters per line picks the font: 68, past font B's 54, takes font C (ESC M 2).
        [Fact]
        public void TMP80IIColumnEmulationFontFollowsTheCharactersPerLine()
        {
            using (var rig = new PrinterRig("TM-P80II", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0",
                "RecPaperSize=80(42,54,68)", "RecCharactersPerLine=68"))
            {
                rig.Enabled().PrintNormal(PrinterStation.Receipt, "abc\n");
                Assert.True(rig.Received(0x1B, 0x4D, 0x02), "ESC M 2");
            }
        }

        // The TM-P80II takes its cutter from the cutter function: the entry's preCutterFunction until its start-up
        // has asked the printer, then the printer's type ID (the stand-in's has an autocutter). On receipt paper (no
        // label, no black mark) MarkFeed is a function it lacks.
        [Fact]
        public void TMP80IICutterFollowsTheEntryThenThePrinter_NoMarkFeedOnReceiptPaper()
        {
            using (var rig = new PrinterRig("TM-P80II", "RecPaperType=0", "preCutterFunction=0", "preORCBFunction=0", "Peeler=0"))
            {
                PosPrinter printer = rig.Create();
                printer.Open();
                printer.Claim(10000);
                Assert.False(printer.CapRecPaperCut);
                printer.DeviceEnabled = true;
                Assert.True(printer.CapRecPaperCut);
                var e = Assert.Throws<PosControlException>(() => printer.MarkFeed(PrinterMarkFeeds.ToCutter));
                Assert.Equal(ErrorCode.Illegal, e.ErrorCode);
                Assert.Equal(1003, e.ErrorCodeExtended);
            }
        }
    }
}
