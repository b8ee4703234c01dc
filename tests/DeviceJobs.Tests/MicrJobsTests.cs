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
                ReadsACheck(rig, 0x1C, 0x61, 0x30);
            }
        }

        /// <summary>A MICR job on a rig whose entry is Micr1: the check put in the slot, BeginInsertion and
        /// EndInsertion, the reader's command (<paramref name="read"/>) seen by the stand-in, the line's fields in the
        /// DataEvent, then BeginRemoval and EndRemoval until the check is taken.</summary>
        internal static void ReadsACheck(DeviceRig rig, params byte[] read)
        {
            ReadsACheck(rig, "00000001", read);
        }

        /// <summary>The same on a printer whose memory switch 1 is <paramref name="memorySwitch1"/>, as the
        /// model's start-up class sets it (else the first enable writes it and waits out the reset).</summary>
        internal static void ReadsACheck(DeviceRig rig, string memorySwitch1, params byte[] read)
        {
            ReadsACheck(rig, memorySwitch1, "check none", read);
        }

        /// <summary>The same, the check unit in <paramref name="removed"/> after EndRemoval: taken ("check none") where
        /// the model's removal waits until the check is taken, else ejected ("check ejected").</summary>
        internal static void ReadsACheck(DeviceRig rig, string memorySwitch1, string removed, byte[] read)
        {
            Micr micr = Enabled(rig, memorySwitch1);
            var events = new BlockingCollection<string>();
            micr.DataEvent += (s, e) => events.Add(string.Join("|", micr.RawData, micr.TransitNumber,
                micr.AccountNumber, micr.SerialNumber, micr.Amount));
            micr.DataEventEnabled = true;

            Assert.StartsWith("OK", rig.Command("check insert t123456780t 1234567890o 0123"));
            micr.BeginInsertion(5000);
            micr.EndInsertion();
            Assert.True(rig.Find(0, read) >= 0, "the MICR read");
            string delivered;
            Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
            Assert.Equal("t123456780t 1234567890o 0123|123456780|1234567890|0123|", delivered);

            micr.BeginRemoval(5000);
            micr.EndRemoval();
            Assert.EndsWith(removed, rig.Command("status"));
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
        private static Micr Enabled(DeviceRig rig, string memorySwitch1 = "00000001")
        {
            Assert.StartsWith("OK", rig.Command("memsw 1 " + memorySwitch1));
            return rig.Enabled<Micr>(DeviceType.Micr, "Micr1");
        }

        /// <summary>The stand-in playing the device named (the TM-H6000IV by default) with a Micr1 entry for its service
        /// object, holding the MICR settings the core's service reads, plus the given properties.</summary>
        internal static DeviceRig MicrRig(string device = "TM-H6000IV", params string[] properties)
        {
            var values = new System.Collections.Generic.List<string> {
                "PhysicalPrinterName", device, "SupportStatistics", "false", "MICRType", "0",
                "VerifyCheckDigit", "1", "ResponseTime", "10000",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0",
                "preMICRFunction", "1", "preValidationFunction", "0", "preEndorseFunction", "0" };
            values.AddRange(properties);
            return new DeviceRig("--check-time", "200", "--model", device).Entry(DeviceType.Micr, device, "Micr1", device, values.ToArray());
        }
    }
}
