using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// Statistics on a device of each type with SupportStatistics=1, on the printer stand-in: RetrieveStatistics gives
    /// the device's statistics (the definitions core v1_14_0001T1 ships under its PhysicalDevice), a count its service
    /// keeps follows one use, and an unknown statistic is refused.
    /// </summary>
    public class StatisticsJobsTests
    {
        // Each device's seed entry: service object, PhysicalDevice, then the properties its service reads.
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
        public void ReportsItsStatisticsAndCountsAUse(string type, string device, string count)
        {
            string[] entry = Entries[device];
            using (DeviceRig rig = new DeviceRig().Entry(type, entry[0], device, entry[1],
                entry.Skip(2).Concat(new[] { "SupportStatistics", "1" }).ToArray()))
            {
                PosCommon common = rig.Enabled<PosCommon>(type, device);
                Assert.Contains("<Name>" + count + "</Name>", common.RetrieveStatistics());
                int before = Value(common, count);

                Use(rig, common);
                Assert.Equal(before + 1, Value(common, count));
                Assert.Equal(ErrorCode.Illegal,
                    Assert.Throws<PosControlException>(() => common.RetrieveStatistic("NoSuchCount")).ErrorCode);
            }
        }

        /// <summary>One use of the device, which its service counts once (the stand-in's part, if any, through the rig).</summary>
        private static void Use(DeviceRig rig, PosCommon device)
        {
            switch (device)
            {
                case PosPrinter printer:
                    printer.PrintNormal(PrinterStation.Receipt, "One line\n");
                    break;
                case LineDisplay display:
                    display.DisplayText("ONE TEXT");
                    break;
                case CashDrawer drawer:
                    drawer.OpenDrawer();
                    break;
            }
        }

        private static int Value(PosCommon device, string count)
        {
            return int.Parse(Regex.Match(device.RetrieveStatistic(count), "<Value>(\\d+)</Value>").Groups[1].Value);
        }
    }
}
