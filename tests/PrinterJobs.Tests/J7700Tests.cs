using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-J7700 printer (021, on the TM-J7200 printer service written on core v1_14_0001T1's): two receipt lines
    /// with an escape sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class J7700Tests
    {
        [Fact]
        public void PrintsTwoLinesAndCuts()
        {
            using (var rig = new PrinterRig("TM-J7700"))
            {
                // Its start-up (the TM-H6000 family's) sets memory switch 1-8 unless the printer has it, then waits
                // for the printer's reset, which the stand-in does not play: the switch is set as the service wants.
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                rig.PrintsTwoLinesAndCuts();
            }
        }
    }
}
