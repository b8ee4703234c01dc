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
