using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The Standard(TM-T81_203) cash drawer (006 on core v1_11_0002) on the printer stand-in, reached through
    /// comm v2_0002's port factory and comm v3_0001's NetIO.
    /// </summary>
    public class T81DrawerJobsTests
    {
        private const string Name = "TM-T81_203_CD";

        /// <summary>The drawer entry of the seed configuration.</summary>
        private static DeviceRig Drawer(params string[] deviceOptions)
        {
            return new DeviceRig(deviceOptions).Entry(DeviceType.CashDrawer, "Standard(TM-T81_203)", Name, "TM-T81_203",
                "PhysicalPrinterName", "TM-T81_203", "PinNumber", "0", "OpenWaitTimeout", "5000",
                "MemorySwitch", "0", "PulseStep", "100", "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000");
        }

        [Fact]
        public void OpenDrawerReportsItOpenUntilTheDrawerIsShut()
        {
            using (DeviceRig rig = Drawer("--drawer-time", "0"))
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, Name);

                drawer.OpenDrawer();
                Assert.True(rig.Find(0, 0x10, 0x14, 0x01, 0x00) >= 0, "DLE DC4 1 (real-time drawer kick) on pin 2");
                Assert.True(drawer.DrawerOpened);
                rig.Command("drawer close");
                drawer.WaitForDrawerClose(5000, 1000, 100, 100);
                Assert.False(drawer.DrawerOpened);
            }
        }

        [Fact]
        public void ASecondInstanceCannotClaimTheDrawer()
        {
            using (DeviceRig rig = Drawer())
            {
                CashDrawer first = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, Name);
                CashDrawer second = rig.Create<CashDrawer>(DeviceType.CashDrawer, Name);
                second.Open();

                PosControlException e = Assert.Throws<PosControlException>(() => second.Claim(500));
                Assert.Equal(ErrorCode.Timeout, e.ErrorCode);
                Assert.True(first.Claimed);
            }
        }

        /// <summary>Clicks the button of the shown check-health dialog that carries the text.</summary>
        private static void Click(string text)
        {
            Form dialog = null;
            for (int i = 0; i < 200 && dialog == null; i++)
            {
                Thread.Sleep(50);
                dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
            }
            Assert.NotNull(dialog);
            dialog.Invoke((MethodInvoker)(() => dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick()));
        }

        [Fact]
        public void InteractiveCheckHealthOpensTheDialogAndItsResultReachesCheckHealthText()
        {
            using (DeviceRig rig = Drawer("--drawer-time", "500"))
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, Name);
                int start = rig.Record().Length;
                var user = new Thread(() =>
                {
                    Click("Open Drawer");
                    rig.Find(start, 0x10, 0x14, 0x01, 0x00);
                    Click("Close");
                });
                user.Start();

                string result = drawer.CheckHealth(HealthCheckLevel.Interactive);
                user.Join();

                Assert.True(rig.Find(start, 0x10, 0x14, 0x01, 0x00) >= 0, "the dialog's Open Drawer kicks the drawer");
                Assert.Equal("Interactive HCheck: Complete", result);
                Assert.Equal(result, drawer.CheckHealthText);
            }
        }
    }
}
