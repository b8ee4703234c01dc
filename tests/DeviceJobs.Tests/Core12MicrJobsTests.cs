using System.Collections.Concurrent;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-H6000III MICR of core v1_12_0001 (010) reading a check in the stand-in's check unit: BeginInsertion sees
    /// the check, EndInsertion has the reader take it in and the line is decoded into the DataEvent's fields.
    /// </summary>
    public class Core12MicrJobsTests
    {
        [Fact]
        public void H6000IIIReadsACheck()
        {
            using (DeviceRig rig = new DeviceRig("--check-time", "200").Entry(DeviceType.Micr, "TM-H6000III", "Micr1", "TM-H6000III",
                "ConfigurationFile", "mivolix/xml/TM-H6000III_v1_12_0001.xml",
                "PhysicalPrinterName", "TM-H6000III", "SupportStatistics", "false", "MICRType", "0",
                "VerifyCheckDigit", "1", "ResponseTime", "10000",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0",
                "preMICRFunction", "1", "preValidationFunction", "0", "preEndorseFunction", "0"))
            {
                // Memory switch 1-8 already on, as the TM-H6000 family sets it (else the first enable resets the printer).
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                Micr micr = rig.Enabled<Micr>(DeviceType.Micr, "Micr1");
                var events = new BlockingCollection<string>();
                micr.DataEvent += (s, e) => events.Add(string.Join("|", micr.RawData, micr.TransitNumber,
                    micr.AccountNumber, micr.SerialNumber));
                micr.DataEventEnabled = true;

                Assert.StartsWith("OK", rig.Command("check insert t123456780t 1234567890o 0123"));
                micr.BeginInsertion(5000);
                micr.EndInsertion();
                Assert.True(rig.Find(0, 0x1C, 0x61, 0x30) >= 0, "the MICR read");
                string delivered;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                Assert.Equal("t123456780t 1234567890o 0123|123456780|1234567890|0123", delivered);

                micr.BeginRemoval(5000);
                micr.EndRemoval();
            }
        }
    }
}
