using System.Linq;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The line display DM-D500 and the Standard cash drawer of core v1_12_0002 (012), hanging on the TM-m30II_MltFont
    /// stand-in's port.
    /// </summary>
    public class Core12_0002JobsTests
    {
        [Fact]
        public void PosExplorerListsTheServiceObjectsOfCoreV1_12_0002()
        {
            using (new DeviceRig())
            {
                var listed = new PosExplorer().GetDevices().Cast<DeviceInfo>().Select(d => d.Type + " " + d.ServiceObjectName).ToArray();
                Assert.Contains("LineDisplay DM-D500(v1_12_0002)", listed);
                Assert.Contains("CashDrawer Standard(v1_12_0002)", listed);
            }
        }

        [Fact]
        public void DmD500ShowsTwoTextsAndClears()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.LineDisplay, "DM-D500(v1_12_0002)", "DM-D500_v1_12_0002",
                "DM-D500", "ConfigurationFile", "mivolix/xml/DM-D500_v1_12_0002.xml", "ConnectionType", "0"))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, "DM-D500_v1_12_0002");

                display.DisplayText("FIRST");
                int first = rig.Find(0, "FIRST");
                Assert.True(first >= 0, "the first text");
                display.DisplayTextAt(1, 0, "SECOND");
                int second = rig.Find(first, "SECOND");
                Assert.True(second > first, "the second text after the first");

                // The window is redrawn from the cursor's home (US $ 1 1): this core selects the fonts and the character
                // table again, then writes the empty cells (0x7F) of both lines.
                display.ClearText();
                int home = rig.Find(second, 0x1F, 0x24, 0x01, 0x01);
                Assert.True(home > second, "cursor home after the texts");
                Assert.True(rig.Find(home, 0x1B, 0x52, 0x00, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F) > home, "blank cells after it");
            }
        }

        [Fact]
        public void DmD500DirectIOReportsTheTextModeAndRefusesAnUnknownGraphicFont()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.LineDisplay, "DM-D500(v1_12_0002)", "DM-D500_v1_12_0002",
                "DM-D500", "ConfigurationFile", "mivolix/xml/DM-D500_v1_12_0002.xml", "ConnectionType", "0"))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, "DM-D500_v1_12_0002");

                // 104: the current window's mode, 0 for a text window.
                Assert.Equal(0, display.DirectIO(104, 5, "").Data);
                // 103: the graphic font, A (0) or B (1) only.
                display.DirectIO(103, 1, "");
                PosControlException bad = Assert.Throws<PosControlException>(() => display.DirectIO(103, 2, ""));
                Assert.Equal(ErrorCode.Illegal, bad.ErrorCode);
            }
        }

        [Fact]
        public void StandardDrawerOpensAndReportsDrawerOpenedThenClosed()
        {
            using (DeviceRig rig = new DeviceRig("--drawer-time", "1000").Entry(DeviceType.CashDrawer, "Standard(v1_12_0002)",
                "Drawer_v1_12_0002", "Standard", "ConfigurationFile", "mivolix/xml/Standard_v1_12_0002.xml",
                "PhysicalPrinterName", "TM-m30II_MltFont", "PinNumber", "0", "OpenWaitTimeout", "5000",
                "MemorySwitch", "0", "PulseStep", "100", "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000"))
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, "Drawer_v1_12_0002");
                Assert.False(drawer.DrawerOpened);

                drawer.OpenDrawer();
                Assert.True(rig.Find(0, 0x10, 0x14, 0x01, 0x00) >= 0, "DLE DC4 1 (real-time drawer kick) on pin 2");
                Assert.True(drawer.DrawerOpened);
                drawer.WaitForDrawerClose(5000, 1000, 100, 100);
                Assert.False(drawer.DrawerOpened);
            }
        }
    }
}
