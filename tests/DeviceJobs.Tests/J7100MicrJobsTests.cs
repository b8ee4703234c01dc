using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The MICRs of the unversioned core (014) on core v1_14_0001m's MICR bases: BeginInsertion has the stand-in's check
    /// unit wait for a check, EndInsertion has the reader take it in (the TM-J7000 family, on AbstractSequentialDevice,
    /// with GS ( G 60; the others, on AbstractSimpleDevice, with FS a 0) and the line it answers is decoded into the
    /// DataEvent's fields; BeginRemoval ejects it and waits until it is taken.
    /// </summary>
    public class J7100MicrJobsTests
    {
        [Theory]
        // The TM-J7000 family keeps memory switch 1-8 (manual feed) off on a network port.
        [InlineData("TM-J7100", "TM-J7100", "00000000", true, "check none")]
        [InlineData("TM-J7000", "TM-J7000", "00000000", true, "check none")]
        [InlineData("TM-H6000", "TM-H6000", "00000001", false, "check none")]
        // The TM-H5000II's start-up (the TM-U675's too) names no ejection or wait-removal status bit: its removal ends
        // once the check is out of the path.
        [InlineData("TM-H5000II", "TM-H5000II", "00000001", false, "check ejected")]
        [InlineData("TM-H5200", "TM-H5000II", "00000001", false, "check ejected")]
        [InlineData("TM-U675", "TM-U675", "00000001", false, "check ejected")]
        [InlineData("TM-U950", "TM-U950_MICR", "00000001", false, "check ejected")]
        public void ACheckIsReadIntoTheDataEventFieldsAndRemoved(string device, string file, string memorySwitch1, bool sequential, string removed)
        {
            using (DeviceRig rig = MicrJobsTests.MicrRig(device, "ConfigurationFile", "mivolix/xml/" + file + ".xml"))
            {
                rig.ReadsACheck(rig.EnabledMicr(memorySwitch1), removed, sequential
                    ? new byte[] { 0x1D, 0x28, 0x47, 0x04, 0x00, 0x3C } : new byte[] { 0x1C, 0x61, 0x30 });
            }
        }
    }
}
