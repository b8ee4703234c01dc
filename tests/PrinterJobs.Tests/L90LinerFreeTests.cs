using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-L90LinerFree (042, on core v1_14_0001T1): two lines with an escape sequence, then a cut, from
    /// PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class L90LinerFreeTests
    {
        [Fact]
        public void PrintsTwoLinesAndCuts()
        {
            // The service reads its auto-scaling and T88-compatible column settings from the entry, and its
            // pre-initialization the paper and options: receipt paper, cutter, no peeler.
            using (var rig = new PrinterRig("TM-L90LinerFree", "AutoScaling=0", "T88Compatible=2", "RecPaperType=0",
                "preCutterFunction=1", "preORCBFunction=0", "Peeler=0"))
            {
                // Its initialization sets memory switch 1 bit 8 unless the printer has it, then waits for the
                // printer's reset, which the stand-in does not play: the stand-in's switch is set as the service wants.
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                rig.PrintsTwoLinesAndCuts();
            }
        }
    }
}
