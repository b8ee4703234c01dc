using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The line display DM-D110 of core v1_14_0001 (026), hanging on the TM-m30II_MltFont stand-in's port.
    /// </summary>
    public class CoreV1_14_0001DisplayTests
    {
        [Fact]
        public void DisplaysTwoTextsAndClears()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.LineDisplay, "DM-D110(v1_14_0001)", "DM-D110_v1_14_0001", "DM-D110",
                "ConnectionType", "1", "PhysicalPrinterName", "TM-m30II_MltFont",
                "PrinterConfigurationFile", "mivolix/xml/TM-m30II_MltFont.xml"))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, "DM-D110_v1_14_0001");

                display.DisplayText("FIRST");
                int first = rig.Find(0, "FIRST");
                Assert.True(first >= 0, "the first text");
                display.DisplayTextAt(1, 0, "SECOND");
                int second = rig.Find(first, "SECOND");
                Assert.True(second > first, "the second text after the first");

                // The window is redrawn from the cursor's home (US $ 1 1) with empty cells (0x7F).
                display.ClearText();
                Assert.True(rig.Find(second, 0x1F, 0x24, 0x01, 0x01, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F) > second, "blank cells after the texts");
            }
        }
    }
}
