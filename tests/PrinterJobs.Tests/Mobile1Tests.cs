using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The Mobile1 TM-m30 (005) sets its receipt from the paper width the printer reports.
    /// </summary>
    public class Mobile1Tests
    {
        [Fact]
        public void A58MillimetreRollNarrowsTheLineAndTakesFontB()
        {
            // The entry says 80 mm; the printer reports 58 mm (GS I 112): the 420-dot line, font B's 42 columns.
            using (var rig = new DeviceRig("--paper-width", "58"))
            {
                rig.Entry(DeviceType.PosPrinter, "TM-m30", "TM-m30", "TM-m30", "PhysicalPrinterName", "TM-m30", "RecPaperSize", "80");
                PosPrinter printer = rig.Enabled<PosPrinter>(DeviceType.PosPrinter, "TM-m30");
                Assert.Equal(420, printer.RecLineWidth);
                Assert.Equal(new[] { 35, 42, 46 }, printer.RecLineCharsList);
                Assert.Equal(42, printer.RecLineChars);
            }
        }
    }
}
