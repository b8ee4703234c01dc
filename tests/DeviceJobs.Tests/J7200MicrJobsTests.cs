using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-J7200 MICR (021) on core v1_14_0001m's AbstractSequentialDevice, with the part's TM-J7200 slip state:
    /// BeginInsertion has the stand-in's check unit wait for a check (GS ( G 81), EndInsertion has the reader take
    /// it in (GS ( G 60) and the line it answers is decoded into the DataEvent's fields; BeginRemoval ejects it
    /// (GS ( G 85) and waits until it is taken.
    /// </summary>
    public class J7200MicrJobsTests
    {
        [Fact]
        public void ACheckIsReadIntoTheDataEventFieldsAndRemoved()
        {
            using (DeviceRig rig = MicrJobsTests.MicrRig("TM-J7200"))
            {
                rig.ReadsACheck(0x1D, 0x28, 0x47, 0x04, 0x00, 0x3C);
            }
        }
    }
}
