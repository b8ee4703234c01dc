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
    }
}
