using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-J7100 MICR of the unversioned core (014) on core v1_14_0001m's AbstractSequentialDevice, with 014's
    /// TM-J7100 start-up class: BeginInsertion has the stand-in's check unit wait for a check, EndInsertion has the
    /// reader take it in (GS ( G 60) and the line it answers is decoded into the DataEvent's fields; BeginRemoval
    /// ejects it and waits until it is taken.
    /// </summary>
    public class J7100MicrJobsTests
    {
        [Fact]
        public void ACheckIsReadIntoTheDataEventFieldsAndRemoved()
        {
            using (DeviceRig rig = MicrJobsTests.MicrRig("TM-J7100"))
            {
                // The TM-J7000 family keeps memory switch 1-8 (manual feed) off on a network port.
                MicrJobsTests.ReadsACheck(rig, "00000000", 0x1D, 0x28, 0x47, 0x04, 0x00, 0x3C);
            }
        }
    }
}
