using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The scanner on the printer (034 scan/) reading labels: the stand-in's scanner reads one, the printer's
    /// peripheral status says data waits, and the service object's scan thread fetches it (FS ( P 50) and hands
    /// it to the application as a DataEvent.
    /// </summary>
    public class ScannerDataJobsTests
    {
        [Fact]
        public void ALabelReadAtThePrinterArrivesAsADataEventOnceDataEventEnabledIsSet()
        {
            using (DeviceRig rig = ScannerRig())
            {
                Scanner scanner = rig.EnabledScanner("Scanner1");
                var events = new BlockingCollection<string>();
                scanner.DataEvent += (s, e) => events.Add(Encoding.ASCII.GetString(scanner.ScanData) + "|"
                    + scanner.ScanDataLabel.Length + "|" + scanner.ScanDataType);

                Assert.StartsWith("OK", rig.Command("scan 4901234567894"));
                Assert.True(rig.Find(0, 0x1C, 0x28, 0x50, 0x04, 0x00, 0x32) >= 0, "the scan thread fetched the data");
                string delivered;
                Assert.False(events.TryTake(out delivered, 1000), "no DataEvent while DataEventEnabled is false");

                scanner.DataEventEnabled = true;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                // The printer's scanner sends the label as read: no label is decoded, the type is unknown.
                Assert.Equal("4901234567894|0|" + BarCodeSymbology.Unknown, delivered);
            }
        }

        [Fact]
        public void AReadWithoutDataIsAnInputError()
        {
            using (DeviceRig rig = ScannerRig())
            {
                Scanner scanner = rig.EnabledScanner("Scanner1");
                var errors = new BlockingCollection<DeviceErrorEventArgs>();
                scanner.ErrorEvent += (s, e) => errors.Add(e);
                scanner.DataEventEnabled = true;

                Assert.StartsWith("OK", rig.Command("scan"));
                DeviceErrorEventArgs error;
                Assert.True(errors.TryTake(out error, 10000), "ErrorEvent");
                Assert.Equal(ErrorLocus.Input, error.ErrorLocus);
                Assert.Equal(6002, error.ErrorCodeExtended);
            }
        }

        [Fact]
        public void AnInputErrorWhileScansAreQueuedKeepsTheScansAfterIt()
        {
            using (DeviceRig rig = ScannerRig())
            {
                Scanner scanner = rig.EnabledScanner("Scanner1");
                var events = new BlockingCollection<string>();
                scanner.DataEvent += (s, e) => events.Add(Encoding.ASCII.GetString(scanner.ScanData));
                scanner.ErrorEvent += (s, e) => events.Add("error " + e.ErrorLocus + " " + e.ErrorCodeExtended);

                // A label, a read without data and a second label, all queued while DataEventEnabled is false.
                foreach (string command in new[] { "scan 4901234567894", "scan", "scan 4912345678904" })
                {
                    Assert.StartsWith("OK", rig.Command(command));
                    Thread.Sleep(1000);
                }
                Assert.Equal(2, scanner.DataCount);

                string delivered;
                foreach (string expected in new[] { "4901234567894", "error " + ErrorLocus.InputData + " 6003", "4912345678904" })
                {
                    scanner.DataEventEnabled = true;
                    Assert.True(events.TryTake(out delivered, 10000), expected);
                    Assert.Equal(expected, delivered);
                }
            }
        }

        /// <summary>The stand-in with a Scanner1 entry for StandardScanner on the printer, plus the given properties.</summary>
        internal static DeviceRig ScannerRig(params string[] properties)
        {
            return new DeviceRig().Entry(DeviceType.Scanner, "StandardScanner", "Scanner1", "StandardScanner", new[] {
                "PhysicalPrinterName", "TM-m30II_MltFont", "SupportStatistics", "false",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0" }.Concat(properties).ToArray());
        }
    }
}
