using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The devices of the device parts on core v1_14_0001 beside their printers, each from PosExplorer.CreateInstance
    /// through Open, Claim and DeviceEnabled, against the printer stand-in.
    /// </summary>
    public class Core14DeviceJobsTests
    {
        [Fact]
        public void T20CashDrawerOpensAndReportsDrawerOpened()
        {
            using (DeviceRig rig = new DeviceRig("--drawer-time", "0").Entry(DeviceType.CashDrawer, "Standard(TM-T20)",
                "T20Drawer", "Standard", "ConfigurationFile", "mivolix/xml/TM-T20-42C.xml", "PhysicalPrinterName", "TM-T20-42C",
                "PinNumber", "0", "OpenWaitTimeout", "5000", "MemorySwitch", "0", "PulseStep", "100",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000"))
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, "T20Drawer");
                Assert.False(drawer.DrawerOpened);
                drawer.OpenDrawer();
                Assert.True(rig.Find(0, 0x10, 0x14, 0x01, 0x00) >= 0, "DLE DC4 1 (real-time drawer kick) on pin 2");
                Assert.True(drawer.DrawerOpened);
            }
        }

        /// <summary>The TM-H6000VI MICR (015 on core v1_14_0001m) reads a check from the stand-in's check unit into the
        /// DataEvent's fields, on a printer whose memory switch 1-8 is on as the TM-H6000 family sets it.</summary>
        [Fact]
        public void H6000VIMicrReadsACheckIntoTheDataEventFields()
        {
            using (DeviceRig rig = MicrJobsTests.MicrRig("TM-H6000VI", "ConfigurationFile", "mivolix/xml/TM-H6000VI-MICR.xml"))
            {
                rig.ReadsACheck(0x1C, 0x61, 0x30);
            }
        }
    }
}
