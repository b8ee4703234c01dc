using System;
using System.Collections.Concurrent;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-H6000IV MICR (027) on core v1_14_0001m's CommonMICRService reading a check in the stand-in's check
    /// unit: the check put in the slot, BeginInsertion sees it, EndInsertion has the reader take it in (FS a 0) and
    /// the line it answers is decoded into the DataEvent's fields; BeginRemoval ejects it (form feed) and waits
    /// until it is taken.
    /// </summary>
    public class MicrJobsTests
    {
        [Fact]
        public void ACheckIsReadIntoTheDataEventFieldsAndRemoved()
        {
            using (DeviceRig rig = MicrRig())
            {
                Micr micr = Enabled(rig);
                var events = new BlockingCollection<string>();
                micr.DataEvent += (s, e) => events.Add(string.Join("|", micr.RawData, micr.TransitNumber,
                    micr.AccountNumber, micr.SerialNumber, micr.Amount));
                micr.DataEventEnabled = true;

                Assert.StartsWith("OK", rig.Command("check insert t123456780t 1234567890o 0123"));
                micr.BeginInsertion(5000);
                micr.EndInsertion();
                Assert.True(rig.Find(0, 0x1C, 0x61, 0x30) >= 0, "the MICR read");
                string delivered;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                Assert.Equal("t123456780t 1234567890o 0123|123456780|1234567890|0123|", delivered);

                micr.BeginRemoval(5000);
                micr.EndRemoval();
                Assert.EndsWith("check none", rig.Command("status"));
            }
        }

        [Fact]
        public void AnUnreadableCharacterGivesTheDecodersError()
        {
            using (DeviceRig rig = MicrRig())
            {
                Micr micr = Enabled(rig);
                var errors = new BlockingCollection<DeviceErrorEventArgs>();
                micr.ErrorEvent += (s, e) => errors.Add(e);
                micr.DataEventEnabled = true;

                Assert.StartsWith("OK", rig.Command("check insert t1234?6780t 1234567890o"));
                micr.BeginInsertion(5000);
                micr.EndInsertion();
                DeviceErrorEventArgs error;
                Assert.True(errors.TryTake(out error, 10000), "ErrorEvent");
                Assert.Equal(ErrorCode.Extended, error.ErrorCode);
                // 203: unrecognized characters, the decoder's error for a '?' in the line.
                Assert.Equal(203, error.ErrorCodeExtended);
                Assert.Equal(ErrorLocus.Input, error.ErrorLocus);
            }
        }

        // Enabled on a printer whose memory switch 1-8 is already on as the TM-H6000 family sets it: else the
        // first enable writes it and waits out the printer's reset (82 s).
        private static Micr Enabled(DeviceRig rig)
        {
            Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
            return rig.Enabled<Micr>(DeviceType.Micr, "Micr1");
        }

        private static DeviceRig MicrRig()
        {
            return new DeviceRig("--check-time", "200").Entry(DeviceType.Micr, "TM-H6000IV", "Micr1", "TM-H6000IV",
                "PhysicalPrinterName", "TM-H6000IV", "SupportStatistics", "false", "MICRType", "0",
                "VerifyCheckDigit", "1", "ResponseTime", "10000",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0",
                "preMICRFunction", "1", "preValidationFunction", "0", "preEndorseFunction", "0");
        }
    }
}
