using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using Xunit;

namespace HookJobs.Tests
{
    /// <summary>
    /// The keyboard-wedge devices of the unversioned core (014): the MSRs DM-MX123 and DM-MX112 and the keylock DM-KX060
    /// read what the device types through the keyboard hook (its stand-in reads the keystrokes from a named pipe).
    /// </summary>
    public class HookJobsTests
    {
        // The hook reads one pipe for the whole process, named by its setting before the first Open.
        private static readonly string Pipe = Path.Combine(Path.GetTempPath(), "kbdhook-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".pipe");

        static HookJobsTests()
        {
            Environment.SetEnvironmentVariable("KBDHOOK_PIPE", Pipe);
        }

        private static void Type(string keystrokes)
        {
            File.WriteAllText(Pipe, keystrokes);
        }

        [Fact]
        public void PosExplorerListsTheServiceObjectsOfTheUnversionedCore()
        {
            using (new DeviceRig())
            {
                var listed = new PosExplorer().GetDevices().Cast<DeviceInfo>()
                    .Where(d => d.ManufacturerName == "IXVOMEX MIVOLIX").Select(d => d.Type + " " + d.ServiceObjectName).ToList();
                foreach (string name in new[] { "Msr DM-MX112", "Msr DM-MX123", "Keylock DM-KX060", "Scanner ZE-84RMSMV",
                    "Micr TM-H5000II", "Micr TM-H5200", "Micr TM-H6000", "Micr TM-U675", "Micr TM-U950",
                    "PosPrinter TM-U210A", "PosPrinter TM-U210B", "PosPrinter TM-U210D",
                    "PosPrinter TM-J7000", "PosPrinter TM-J7100", "PosPrinter TM-J7500", "PosPrinter TM-J7600", "PosPrinter TM-T81", "PosPrinter TM-P60", "PosPrinter TM-U675" })
                {
                    Assert.Contains(name, listed);
                }
            }
        }

        [Theory]
        [InlineData("DM-MX123")]
        [InlineData("DM-MX112")]
        public void ASwipeGivesItsTracksAndTheParsedAccountAndExpiryAndABadTrackGivesAnErrorEvent(string device)
        {
            using (DeviceRig rig = new DeviceRig().MsrEntry(device))
            {
                Msr msr = rig.Enabled<Msr>("Msr", device);
                var events = new BlockingCollection<string>();
                msr.DataEvent += (s, e) => events.Add(Encoding.ASCII.GetString(msr.Track1Data) + "|" + Encoding.ASCII.GetString(msr.Track2Data)
                    + "|" + msr.AccountNumber + "|" + msr.ExpirationDate + "|" + msr.Surname);
                msr.ErrorEvent += (s, e) => events.Add("error " + e.ErrorCode + " " + e.ErrorCodeExtended);
                msr.DataEventEnabled = true;

                string track1 = "B4111111111111111^DOE/JOHN^25121010000000000000", track2 = "4111111111111111=25121010000000000";
                Type("%" + track1 + "?;" + track2 + "?\n");
                string delivered;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                Assert.Equal(track1 + "|" + track2 + "|4111111111111111|2512|DOE", delivered);

                // Track 2 without its end sentinel: the hook driver reports the track as started and not ended.
                msr.DataEventEnabled = true;
                Type("%" + track1 + "?;" + track2 + "\n");
                Assert.True(events.TryTake(out delivered, 10000), "ErrorEvent");
                Assert.Equal("error " + ErrorCode.Extended + " 202", delivered);
            }
        }

        [Theory]
        [InlineData("DM-MX123")]
        [InlineData("DM-MX112")]
        public void ASwipeGivesTheFirstNameAndAfterA59AccountsCountryCodeTheExpiry(string device)
        {
            using (DeviceRig rig = new DeviceRig().MsrEntry(device))
            {
                Msr msr = rig.Enabled<Msr>("Msr", device);
                var events = new BlockingCollection<string>();
                msr.DataEvent += (s, e) => events.Add(msr.AccountNumber + "|" + msr.ExpirationDate + "|" + msr.ServiceCode
                    + "|" + msr.Surname + "|" + msr.FirstName + "|" + msr.Title);
                msr.ErrorEvent += (s, e) => events.Add("error " + e.ErrorCode + " " + e.ErrorCodeExtended);
                msr.DataEventEnabled = true;

                // An account starting with 59 carries a three-digit country code (392): on track 1 before the name, on track 2
                // before the expiry.
                Type("%B5912345678901234^392DOE/JOHN^2512101000000000000?;5912345678901234=3922512101000000000?\n");
                string delivered;
                Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
                Assert.Equal("5912345678901234|2512|101|DOE|JOHN|", delivered);
            }
        }

        [Fact]
        public void AnMsrEntryWithoutHookThreadStopTimeoutOpensWithTheDevicesDefault()
        {
            using (DeviceRig rig = new DeviceRig().Entry("Msr", "DM-MX123", "DM-MX123", "DM-MX123",
                "CharIntervalTimeout", "100", "GeneralFooter", "", "KeyboardType", "101",
                "Track1StartSentinel", "%", "Track1EndSentinel", "?", "Track2StartSentinel", ";", "Track2EndSentinel", "?",
                "Track3StartSentinel", "+", "Track3EndSentinel", "?", "Track4StartSentinel", "", "Track4EndSentinel", ""))
            {
                Msr msr = rig.Enabled<Msr>("Msr", "DM-MX123");
                Assert.True(msr.DeviceEnabled);
            }
        }

        private static DeviceRig KeylockRig()
        {
            return new DeviceRig().Entry("Keylock", "DM-KX060", "DM-KX060", "DM-KX060",
                "ScanCode", "0x4C,0x4E,0x53,0x58", "KeyPositionMap", "1,2,3,4", "DeviceKeyPosition", "1,2,3,4", "DeviceKeyPositionMap", "1,2,3,4");
        }

        [Fact]
        public void TurningTheKeyGivesAStatusUpdateEventAndTheNewPositionAndEndsAWait()
        {
            using (DeviceRig rig = KeylockRig())
            {
                Keylock keylock = rig.Create<Keylock>("Keylock", "DM-KX060");
                var events = new BlockingCollection<int>();
                keylock.StatusUpdateEvent += (s, e) => events.Add(e.Status);
                keylock.Open();
                // The hook knows the key's position once the key has been turned to it.
                Type("N");
                Thread.Sleep(500);
                keylock.DeviceEnabled = true;
                Assert.Equal(2, keylock.KeyPosition);

                // Enabling reports the position the key stands at, then each turn reports the new one.
                int status;
                Assert.True(events.TryTake(out status, 10000), "StatusUpdateEvent at enable");
                Assert.Equal(2, status);
                Type("S");
                Assert.True(events.TryTake(out status, 10000), "StatusUpdateEvent");
                Assert.Equal(3, status);
                Assert.Equal(3, keylock.KeyPosition);

                var turn = new Thread(() => { Thread.Sleep(1000); Type("L"); });
                turn.Start();
                keylock.WaitForKeylockChange(0, 10000);
                Assert.Equal(1, keylock.KeyPosition);
                turn.Join();
            }
        }
    }
}
