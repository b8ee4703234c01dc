using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using Xunit;

namespace HookJobs.Tests
{
    /// <summary>
    /// The scanner ZE-84RMSMV of the unversioned core (014) reading labels from its own port: the printer stand-in's
    /// connection to it, which never switches the printer's scanner input on, gets the label raw, closed by CR.
    /// </summary>
    public class ScannerLabelJobsTests
    {
        [Fact]
        public void ALabelReadArrivesAsADataEventWithTheLabelAsScanData()
        {
            using (DeviceRig rig = ScannerRig())
            {
                Scanner scanner = rig.Enabled<Scanner>(DeviceType.Scanner, "ZE-84RMSMV");
                BlockingCollection<string> events = Events(scanner);
                scanner.DataEventEnabled = true;

                Scan(rig, "4901234567894");
                string delivered;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                // DecodeData is false: the label is left empty, the type unknown.
                Assert.Equal("4901234567894||" + BarCodeSymbology.Unknown, delivered);
            }
        }

        [Fact]
        public void WithDecodeDataTheSymbologyIdGivesTheTypeAndTheLabelItsCheckDigit()
        {
            using (DeviceRig rig = ScannerRig())
            {
                Scanner scanner = rig.Enabled<Scanner>(DeviceType.Scanner, "ZE-84RMSMV");
                BlockingCollection<string> events = Events(scanner);
                scanner.DecodeData = true;
                scanner.DataEventEnabled = true;

                // "F" is EAN-13's id by default ("FF" EAN-8's, the longer id tried first); 12 digits get the 13th.
                Scan(rig, "F490123456789");
                string delivered;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                Assert.Equal("F490123456789|4901234567894|" + BarCodeSymbology.EanJan13, delivered);

                scanner.DataEventEnabled = true;
                Scan(rig, "FF1234567");
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                Assert.Equal("FF1234567|12345670|" + BarCodeSymbology.EanJan8, delivered);
            }
        }

        private static DeviceRig ScannerRig()
        {
            return new DeviceRig().Entry(DeviceType.Scanner, "ZE-84RMSMV", "ZE-84RMSMV", "ZE-84RMSMV");
        }

        private static BlockingCollection<string> Events(Scanner scanner)
        {
            var events = new BlockingCollection<string>();
            scanner.DataEvent += (s, e) => events.Add(Encoding.ASCII.GetString(scanner.ScanData) + "|"
                + Encoding.ASCII.GetString(scanner.ScanDataLabel) + "|" + scanner.ScanDataType);
            return events;
        }

        // The service sends nothing on its port: the stand-in may take a moment to accept the connection.
        private static void Scan(DeviceRig rig, string label)
        {
            string reply = rig.Command("scan " + label);
            for (int i = 0; i < 50 && reply.StartsWith("ERR"); i++)
            {
                Thread.Sleep(100);
                reply = rig.Command("scan " + label);
            }
            Assert.StartsWith("OK", reply);
        }
    }
}
