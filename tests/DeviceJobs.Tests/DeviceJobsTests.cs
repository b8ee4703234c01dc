using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The cash drawer of core v1_14_0001T1 on the TM-m30II_MltFont stand-in: each job from
    /// PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class CashDrawerJobsTests
    {
        private const string Name = "CashDrawer1";

        /// <summary>The drawer entry of the seed configuration (drawer on pin 2 of the printer's port).</summary>
        private static DeviceRig Drawer(params string[] deviceOptions)
        {
            return new DeviceRig(deviceOptions).Entry(DeviceType.CashDrawer, "Standard(v1_14_0001T1)", Name, "Standard",
                "PhysicalPrinterName", "TM-m30II_MltFont", "PinNumber", "0", "OpenWaitTimeout", "5000",
                "MemorySwitch", "0", "PulseStep", "100", "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000");
        }

        [Fact]
        public void OpenDrawerKicksTheDrawerAndWaitForDrawerCloseReturnsOnceItIsShut()
        {
            using (DeviceRig rig = Drawer("--drawer-time", "1000"))
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, Name);

                drawer.OpenDrawer();

                Assert.True(rig.Find(0, 0x10, 0x14, 0x01, 0x00) >= 0, "DLE DC4 1 (real-time drawer kick) on pin 2");
                Assert.True(drawer.DrawerOpened);
                drawer.WaitForDrawerClose(5000, 1000, 100, 100);
                Assert.False(drawer.DrawerOpened);
            }
        }

        [Fact]
        public void WaitForDrawerCloseBeepsPastItsTimeoutUntilTheDrawerIsShut()
        {
            using (DeviceRig rig = Drawer("--drawer-time", "0"))
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, Name);
                drawer.OpenDrawer();
                Assert.True(drawer.DrawerOpened);

                var timer = Stopwatch.StartNew();
                var closer = new Thread(() => { Thread.Sleep(1500); rig.Command("drawer close"); });
                closer.Start();
                // 200 ms without a beep, then beeps of 100 ms every 100 ms until the drawer reports shut.
                try
                {
                    drawer.WaitForDrawerClose(200, 1000, 100, 100);
                }
                finally
                {
                    closer.Join();
                }

                Assert.True(timer.ElapsedMilliseconds >= 1500, timer.ElapsedMilliseconds + " ms");
                Assert.False(drawer.DrawerOpened);
            }
        }

        [Fact]
        public void WaitForDrawerCloseReturnsAtOnceForAShutDrawer()
        {
            using (DeviceRig rig = Drawer())
            {
                CashDrawer drawer = rig.Enabled<CashDrawer>(DeviceType.CashDrawer, Name);
                var timer = Stopwatch.StartNew();
                drawer.WaitForDrawerClose(3000, 1000, 100, 100);
                Assert.True(timer.ElapsedMilliseconds < 3000, timer.ElapsedMilliseconds + " ms");
            }
        }

        [Fact]
        public void OpenDrawerOnADisabledDrawerIsRefused()
        {
            using (DeviceRig rig = Drawer())
            {
                CashDrawer drawer = rig.Create<CashDrawer>(DeviceType.CashDrawer, Name);
                drawer.Open();
                drawer.Claim(10000);

                PosControlException e = Assert.Throws<PosControlException>(() => drawer.OpenDrawer());
                Assert.Equal(ErrorCode.Disabled, e.ErrorCode);
                Assert.Equal(-1, rig.Find(0, 0x10, 0x14, 0x01));
            }
        }
    }

    /// <summary>
    /// The line displays of core v1_14_0001T1, and those of core v1_14_0001 and the TM-T20 part (032) on its classes,
    /// hanging on the TM-m30II_MltFont stand-in's port (core v1_14_0001's on the TM-H6000VI's, the printer SetupPOS
    /// gives that core's DM-D30).
    /// </summary>
    public class LineDisplayJobsTests
    {
        private static DeviceRig Display(string device, string part = "v1_14_0001T1")
        {
            string printer = part == "v1_14_0001" ? "TM-H6000VI" : "TM-m30II_MltFont";
            var rig = new DeviceRig().Entry(DeviceType.LineDisplay, device + "(" + part + ")", device, device,
                "ConnectionType", "1", "PhysicalPrinterName", printer,
                "PrinterConfigurationFile", "mivolix/xml/" + printer + ".xml");
            // The TM-H6000VI's start-up sets memory switch 1-8 unless the printer has it, then waits out a reset.
            if (printer == "TM-H6000VI")
            {
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
            }
            return rig;
        }

        [Theory]
        [InlineData("DM-D30")]
        [InlineData("DM-D110")]
        [InlineData("DM-D120")]
        [InlineData("DM-D210")]
        [InlineData("DM-D500")]
        [InlineData("DM-D70")]
        [InlineData("DM-D70SA")]
        [InlineData("DM-D30", "v1_14_0001")]
        [InlineData("DM-D120", "v1_14_0001")]
        [InlineData("DM-D210", "v1_14_0001")]
        [InlineData("DM-D110", "TM-T20")]
        [InlineData("DM-D120", "TM-T20")]
        [InlineData("DM-D210", "TM-T20")]
        [InlineData("DM-D500", "TM-T20")]
        public void DisplayTextAndClearTextReachTheDisplayThroughThePrinter(string device, string part = "v1_14_0001T1")
        {
            using (DeviceRig rig = Display(device, part))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, device);

                display.DisplayText("HELLO");
                int text = rig.Find(0, "HELLO");
                Assert.True(text >= 0, "the text");
                int select = rig.Find(0, 0x1B, 0x3D, 0x02);
                Assert.True(select >= 0 && select < text, "ESC = 2 (display selected) first");

                // The window is redrawn from the cursor's home (US $ 1 1) with empty cells (0x7F); the DM-D500 and
                // DM-D70 select their fonts and character table again between the two.
                display.ClearText();
                int home = rig.Find(text, 0x1F, 0x24, 0x01, 0x01);
                Assert.True(home > text, "cursor home after the text");
                Assert.True(rig.Find(home, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F) > home, "blank cells after it");
            }
        }

        [Fact]
        public void CreateWindowDefinesAWindowAndDestroyWindowDropsIt()
        {
            using (DeviceRig rig = Display("DM-D30"))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, "DM-D30");

                display.CreateWindow(0, 0, 1, 10, 1, 10);
                Assert.Equal(1, display.CurrentWindow);
                display.DisplayText("WIN");
                int text = rig.Find(0, "WIN");
                // ESC W 1 1: window 1 from column 1, row 1 to column 10, row 1.
                int window = rig.Find(0, 0x1B, 0x57, 0x01, 0x01, 0x01, 0x01, 0x0A, 0x01);
                Assert.True(window >= 0 && text > window, "ESC W before the window's text");

                display.DestroyWindow();
                Assert.Equal(0, display.CurrentWindow);
                PosControlException e = Assert.Throws<PosControlException>(() => display.DestroyWindow());
                Assert.Equal(ErrorCode.Illegal, e.ErrorCode);
            }
        }

        // With the Korean two-byte character option (TwoByteCharacter 4) core v1_14_0001's DM-D30 takes code page 949.
        [Fact]
        public void CoreV1_14_0001DMD30TakesTheKoreanCodePageForTheKoreanOption()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.LineDisplay, "DM-D30(v1_14_0001)", "DM-D30", "DM-D30",
                "ConnectionType", "1", "PhysicalPrinterName", "TM-H6000VI",
                "PrinterConfigurationFile", "mivolix/xml/TM-H6000VI.xml", "TwoByteCharacter", "4"))
            {
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, "DM-D30");

                Assert.Equal(949, display.CharacterSet);
                Assert.Contains(949, display.CharacterSetList);
            }
        }

        [Fact]
        public void DisplayTextOnADisabledDisplayIsRefused()
        {
            using (DeviceRig rig = Display("DM-D30"))
            {
                LineDisplay display = rig.Create<LineDisplay>(DeviceType.LineDisplay, "DM-D30");
                display.Open();
                display.Claim(10000);

                PosControlException e = Assert.Throws<PosControlException>(() => display.DisplayText("HELLO"));
                Assert.Equal(ErrorCode.Disabled, e.ErrorCode);
                Assert.Equal(-1, rig.Find(0, "HELLO"));
            }
        }
    }

    /// <summary>
    /// The scanner of core v1_14_0001T1, hanging on the TM-m30II_MltFont stand-in's port.
    /// </summary>
    public class ScannerJobsTests
    {
        [Fact]
        public void EnablingTheScannerSwitchesThePrintersScannerInput()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.Scanner, "StandardScanner", "Scanner1", "StandardScanner",
                "PhysicalPrinterName", "TM-m30II_MltFont", "SupportStatistics", "false",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0"))
            {
                Scanner scanner = rig.Enabled<Scanner>(DeviceType.Scanner, "Scanner1");

                // FS ( P: the peripheral buffer is cleared, then its input enabled.
                int clear = rig.Find(0, 0x1C, 0x28, 0x50, 0x03, 0x00, 0x31);
                Assert.True(clear >= 0, "FS ( P 1 (buffer clear)");
                Assert.True(rig.Find(clear, 0x1C, 0x28, 0x50, 0x03, 0x00, 0x30) > clear, "FS ( P 0 (enable) after it");
                Assert.True(scanner.DeviceEnabled);
            }
        }
    }
}
