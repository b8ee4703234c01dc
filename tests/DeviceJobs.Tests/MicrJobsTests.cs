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
                rig.ReadsACheck(0x1C, 0x61, 0x30);
            }
        }

        [Fact]
        public void AnUnreadableCharacterGivesTheDecodersError()
        {
            using (DeviceRig rig = MicrRig())
            {
                Micr micr = rig.EnabledMicr();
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

        /// <summary>The stand-in playing the device named (the TM-H6000IV by default) with a Micr1 entry for its service
        /// object, holding the MICR settings the core's service reads, plus the given properties.</summary>
        internal static DeviceRig MicrRig(string device = "TM-H6000IV", params string[] properties)
        {
            return new DeviceRig("--check-time", "200", "--model", device).MicrEntry(device, properties);
        }
    }
}
