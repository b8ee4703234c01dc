using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// Statistics of a device of each type, as core v1_14_0001T1's CommonStatistics keeps them from its statistics.xml
    /// and the device's &lt;PhysicalDevice&gt;.xml: with SupportStatistics 1 in the entry, RetrieveStatistic gives a count
    /// the service keeps, one use of the device raises it, and a name the definitions do not hold is refused.
    /// </summary>
    public class StatisticsJobsTests
    {
        private static readonly string[] Statistics = { "SupportStatistics", "1" };

        // The printer's, display's and drawer's seed entries: service object, PhysicalDevice, then the properties
        // their services read.
        private static readonly Dictionary<string, string[]> Entries = new Dictionary<string, string[]>
        {
            // 023, on core v1_12_0002's printer service.
            { "TM-H2000", new[] { "TM-H2000", "TM-H2000", "PhysicalPrinterName", "TM-H2000", "RecPaperSize", "80",
                "preValidationFunction", "0", "preEndorseFunction", "0", "preMICRFunction", "0" } },
            // Core v1_12_0002's own display service.
            { "DM-D500_v1_12_0002", new[] { "DM-D500(v1_12_0002)", "DM-D500",
                "ConfigurationFile", "mivolix/xml/DM-D500_v1_12_0002.xml", "ConnectionType", "0" } },
            // 006, on core v1_11_0002's drawer service and statistics.
            { "TM-T81_203_CD", new[] { "Standard(TM-T81_203)", "TM-T81_203", "PhysicalPrinterName", "TM-T81_203",
                "PinNumber", "0", "OpenWaitTimeout", "5000", "MemorySwitch", "0", "PulseStep", "100",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000" } },
        };

        [Theory]
        [InlineData(DeviceType.PosPrinter, "TM-H2000", "ReceiptLinePrintedCount")]
        [InlineData(DeviceType.LineDisplay, "DM-D500_v1_12_0002", "OnlineTransitionCount")]
        [InlineData(DeviceType.CashDrawer, "TM-T81_203_CD", "DrawerGoodOpenCount")]
        [InlineData(DeviceType.Micr, "TM-H6000IV", "GoodReadCount")]
        [InlineData(DeviceType.Scanner, "StandardScanner", "GoodScanCount")]
        [InlineData(DeviceType.CheckScanner, "TM-H6000III", "ChecksScannedCount")]
        [InlineData(DeviceType.ElectronicJournal, "TM-T88VI", "EraseCount")]
        [InlineData(DeviceType.Msr, "DM-MX123", "GoodReadCount")]
        public void ReportsItsStatisticsAndCountsAUse(string type, string device, string count)
        {
            using (DeviceRig rig = Rig(type, device))
            {
                PosCommon enabled = Enabled(rig, type, device);
                int before = Count(enabled, count);
                Use(rig, type, enabled);
                // The scanner and the MSR count the read on their own threads.
                int after = Count(enabled, count);
                for (int i = 0; i < 100 && after == before; i++)
                {
                    Thread.Sleep(100);
                    after = Count(enabled, count);
                }
                Assert.True(after > before, count + " after one use");
                var refused = Assert.Throws<PosControlException>(() => enabled.RetrieveStatistic("NoSuchCount"));
                Assert.Equal(ErrorCode.Illegal, refused.ErrorCode);
            }
        }

        private static int Count(PosCommon device, string name)
        {
            Match value = Regex.Match(device.RetrieveStatistic(name), "<Name>" + name + "</Name>\\s*<Value>(\\d+)</Value>");
            Assert.True(value.Success, name + " in the statistics");
            return int.Parse(value.Groups[1].Value);
        }

        private static DeviceRig Rig(string type, string device)
        {
            switch (type)
            {
                case DeviceType.Micr:
                    return MicrJobsTests.MicrRig(device, Statistics);
                case DeviceType.Scanner:
                    return ScannerDataJobsTests.ScannerRig(Statistics);
                case DeviceType.CheckScanner:
                    return CheckScannerJobsTests.ScannerRig(device, Statistics);
                case DeviceType.Msr:
                    return new DeviceRig().MsrEntry(device, Statistics);
                case DeviceType.ElectronicJournal:
                    return new DeviceRig();
                default:
                    string[] entry = Entries[device];
                    return new DeviceRig().Entry(type, entry[0], device, entry[1], entry.Skip(2).Concat(Statistics).ToArray());
            }
        }

        private static PosCommon Enabled(DeviceRig rig, string type, string device)
        {
            switch (type)
            {
                case DeviceType.Micr:
                    return rig.EnabledMicr();
                case DeviceType.Scanner:
                    return rig.EnabledScanner("Scanner1");
                case DeviceType.CheckScanner:
                    Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                    return rig.Enabled<CheckScanner>(type, "Check1");
                case DeviceType.ElectronicJournal:
                    // The journal reports statistics whatever its entry says. Its printer is enabled first, so the
                    // journal knows the printer's serial from the start.
                    ElectronicJournalJobsTests.Entries(rig, device);
                    rig.Enabled<PosPrinter>(DeviceType.PosPrinter, "Printer1");
                    return rig.Enabled<ElectronicJournal>(type, "EJ1");
                default:
                    return rig.Enabled<PosCommon>(type, device);
            }
        }

        /// <summary>One use: a line printed, a text displayed, the drawer opened, a check read, a label scanned, a check
        /// scanned, the journal erased, a card swiped.</summary>
        private static void Use(DeviceRig rig, string type, PosCommon device)
        {
            switch (type)
            {
                case DeviceType.PosPrinter:
                    ((PosPrinter)device).PrintNormal(PrinterStation.Receipt, "One line\n");
                    break;
                case DeviceType.LineDisplay:
                    ((LineDisplay)device).DisplayText("ONE TEXT");
                    break;
                case DeviceType.CashDrawer:
                    ((CashDrawer)device).OpenDrawer();
                    break;
                case DeviceType.Micr:
                    rig.ReadsACheck((Micr)device, "check none", new byte[] { 0x1C, 0x61, 0x30 });
                    break;
                case DeviceType.Scanner:
                    Assert.StartsWith("OK", rig.Command("scan 4901234567894"));
                    break;
                case DeviceType.CheckScanner:
                    var scanner = (CheckScanner)device;
                    Assert.StartsWith("OK", rig.Command("check insert"));
                    scanner.BeginInsertion(5000);
                    scanner.EndInsertion();
                    scanner.BeginRemoval(5000);
                    scanner.EndRemoval();
                    break;
                case DeviceType.ElectronicJournal:
                    ElectronicJournalJobsTests.WhenInitialized(((ElectronicJournal)device).EraseMedium);
                    break;
                case DeviceType.Msr:
                    // The keyboard hook's stand-in reads kbdhook.pipe in the working folder (no KBDHOOK_PIPE set here).
                    File.WriteAllText("kbdhook.pipe", "%B4111111111111111^DOE/JOHN^25121010000000000000?;4111111111111111=25121010000000000?\n");
                    break;
            }
        }
    }
}
