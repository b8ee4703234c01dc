using System.Linq;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The DM-D30 line display of part 046 (core v1_12_0001), hanging on the TM-m30II_MltFont stand-in's port, and the
    /// service objects of core v1_12_0001.
    /// </summary>
    public class Core12DisplayJobsTests
    {
        [Fact]
        public void PosExplorerListsTheServiceObjectsOfCoreV1_12_0001AndItsParts()
        {
            using (new DeviceRig())
            {
                // With the UPOS version: those of core v1_12_0001 are UPOS 1.12.
                var listed = new PosExplorer().GetDevices().Cast<DeviceInfo>().Select(d => d.Type + " " + d.ServiceObjectName + " " + d.UposVersion).ToArray();
                foreach (string name in new[] { "LineDisplay DM-D30(v1_12_0001)", "Micr TM-H6000III", "PosPrinter TM-T90", "PosPrinter TM-U220B",
                    "PosPrinter TM-T88III", "PosPrinter TM-m30" })
                {
                    Assert.Contains(name + " 1.12", listed);
                }
            }
        }

        [Fact]
        public void DmD30ShowsTwoTextsAndClears()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.LineDisplay, "DM-D30(v1_12_0001)", "DM-D30", "DM-D30",
                "ConfigurationFile", "mivolix/xml/DM-D30_v1_12_0001.xml",
                "ConnectionType", "1", "PhysicalPrinterName", "TM-m30II_MltFont",
                "PrinterConfigurationFile", "mivolix/xml/TM-m30II_MltFont.xml"))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, "DM-D30");

                display.DisplayText("HELLO");
                display.DisplayTextAt(1, 0, "WORLD");
                int hello = rig.Find(0, "HELLO");
                int world = rig.Find(0, "WORLD");
                Assert.True(hello >= 0 && world > hello, "both texts, in order");
                int select = rig.Find(0, 0x1B, 0x3D, 0x02);
                Assert.True(select >= 0 && select < hello, "ESC = 2 (display selected) first");

                display.ClearText();
                Assert.True(rig.Find(world, 0x1F, 0x24, 0x01, 0x01, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F) > world, "blank cells after the texts");
            }
        }
    }
}
