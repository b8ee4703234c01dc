using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the TM-P60II (part 041, on core v1_14_0001T1's printer service): two lines, one with a UPOS escape
    /// sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim and DeviceEnabled, against the printer
    /// stand-in; and a checked mistake.
    /// </summary>
    public class P60IITests
    {
        // Its start-up, like the TM-P20's, sets memory switch 8 bit 8 unless the printer has it, then waits for the
        // printer's reset, which the stand-in does not play: the stand-in's switch is set as the service wants it.
        [Fact]
        public void TMP60IIPrintsTwoLinesWithAnEscapeSequenceAndCuts()
        {
            using (var rig = new PrinterRig("TM-P60II"))
            {
                Assert.StartsWith("OK", rig.Command("memsw 8 00000001"));
                rig.PrintsTwoLinesAndCuts();
            }
        }

        // Printing is refused before the device is claimed.
        [Fact]
        public void TMP60IIPrintNormalBeforeClaimIsNotClaimed()
        {
            using (var rig = new PrinterRig("TM-P60II"))
            {
                PosPrinter printer = rig.Create();
                printer.Open();
                var e = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Receipt, "x\n"));
                Assert.Equal(ErrorCode.NotClaimed, e.ErrorCode);
                printer.Close();
            }
        }
    }
}
