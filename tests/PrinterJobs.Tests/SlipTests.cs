using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The slip station of the printers that have one, each on a printer service and state holding the slip path
    /// (core v1_12_0002's CommonPrinterService and printer state; the TM-J7700's and TM-H6000VI's services on core
    /// v1_14_0001m's printer state) with its own slip state: a form put in the stand-in's slot, BeginInsertion sees it, EndInsertion
    /// has the printer take it in, two lines printed on it after the slip's selection (ESC c 0 4), BeginRemoval
    /// pushes it out and EndRemoval ends once it is taken.
    /// </summary>
    public class SlipTests
    {
        [Theory]
        [InlineData("TM-U950", "POSPrinterSlpClampTime=1000")]
        [InlineData("TM-U675", "POSPrinterSlpClampTime=1000", "ConfigurationFile=mivolix/xml/TM-U675_Printer.xml")]
        [InlineData("TM-J7100", "POSPrinterSlpClampTime=1000", "ConfigurationFile=mivolix/xml/TM-J7000_Printer.xml")]
        [InlineData("TM-H6000III", "ConfigurationFile=mivolix/xml/TM-H6000III_Printer_v1_12_0001.xml")]
        [InlineData("TM-H6000II", "ConfigurationFile=mivolix/xml/TM-H6000II_Printer_v1_12_0001.xml")]
        [InlineData("TM-H2000", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0")]
        [InlineData("TM-J7700")]
        [InlineData("TM-H6000VI", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0", "TwoColor=0")]
        public void PrintsTwoLinesBetweenInsertionAndRemoval(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                // The TM-H6000 family's start-up (the TM-J7700's) sets memory switch 1-8 unless the printer has it, then
                // waits for the printer's reset, which the stand-in does not play: the switch is set as it wants.
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                PosPrinter printer = rig.Enabled();
                Assert.StartsWith("OK", rig.Command("check insert"));
                printer.BeginInsertion(10000);
                printer.EndInsertion();
                printer.PrintNormal(PrinterStation.Slip, "First slip line on " + device + "\nSecond slip line\n");
                int selected = rig.Find(0, 0x1B, 0x63, 0x30, 0x04);
                Assert.True(selected >= 0, "ESC c 0 4");
                Assert.True(rig.Find(selected, "First slip line on " + device) > selected);
                Assert.True(rig.Find(selected, "Second slip line") > selected);
                printer.BeginRemoval(10000);
                printer.EndRemoval();
                Assert.Contains("check none", rig.Command("status"));
            }
        }

        [Fact]
        public void PrintNormalOnTheSlipBeforeInsertionIsRefused()
        {
            using (var rig = new PrinterRig("TM-H6000III", "ConfigurationFile=mivolix/xml/TM-H6000III_Printer_v1_12_0001.xml"))
            {
                PosPrinter printer = rig.Enabled();
                // No form taken in: the slip state refuses the print as an illegal state.
                var error = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Slip, "No form\n"));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
                Assert.Equal(1005, error.ErrorCodeExtended);
                Assert.False(rig.Received("No form"));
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
