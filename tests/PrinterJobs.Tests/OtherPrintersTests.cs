using System.Text;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the other printers of core v1_14_0001T1: text, then a cut, from
    /// PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class OtherPrintersTests
    {
        [Theory]
        [InlineData("TM-m50")]
        // The L100 reads its paper and options from the entry: receipt paper, cutter, no peeler.
        [InlineData("TM-L100", "RecPaperType=0", "preCutterFunction=1", "preORCBFunction=0", "Peeler=0")]
        // A generic model (part 017): genericService with its model table TM-m30III.txt.
        [InlineData("TM-m30III")]
        public void PrintsAReceiptAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintNormal(PrinterStation.Receipt, "Receipt on " + device + "\n");
                printer.CutPaper(100);
                Assert.True(rig.Received("Receipt on " + device));
                Assert.True(rig.Received(0x1D, 0x56), "GS V");
            }
        }
    }
}
