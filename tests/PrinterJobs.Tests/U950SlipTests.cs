using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The slip printers of the unversioned core (014) on core v1_12_0002's CommonPrinterService (TM-U950, TM-U675,
    /// the TM-J7000 family): a form put in the stand-in's slot, BeginInsertion sees it, EndInsertion has the printer
    /// take it in (ESC c 0 4) after the entry's clamp time (ESC f 0 n), and a line is printed on the slip station.
    /// </summary>
    public class U950SlipTests
    {
        [Theory]
        [InlineData("TM-U950", "POSPrinterSlpClampTime=1000")]
        [InlineData("TM-U675", "POSPrinterSlpClampTime=1000", "ConfigurationFile=mivolix/xml/TM-U675_Printer.xml")]
        [InlineData("TM-J7100", "POSPrinterSlpClampTime=1000", "ConfigurationFile=mivolix/xml/TM-J7000_Printer.xml")]
        public void PrintsOnTheSlipAfterInsertion(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                PosPrinter printer = rig.Enabled();
                Assert.StartsWith("OK", rig.Command("check insert"));
                printer.BeginInsertion(10000);
                printer.EndInsertion();
                printer.PrintNormal(PrinterStation.Slip, "Slip line on " + device + "\n");
                Assert.True(rig.Received(0x1B, 0x63, 0x30, 0x04), "ESC c 0 4");
                Assert.True(rig.Received("Slip line on " + device));
            }
        }

        [Fact]
        public void BeginInsertionTimesOutWithoutAForm()
        {
            using (var rig = new PrinterRig("TM-U950", "POSPrinterSlpClampTime=1000"))
            {
                PosPrinter printer = rig.Enabled();
                // No form at the top sensor: the slip state never reaches the wait-insertion mode.
                var error = Assert.Throws<PosControlException>(() => printer.BeginInsertion(500));
                Assert.Equal(ErrorCode.Timeout, error.ErrorCode);
            }
        }
    }
}
