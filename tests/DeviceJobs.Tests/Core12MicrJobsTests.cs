using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-H6000III MICR of core v1_12_0001 (010) reading a check in the stand-in's check unit: BeginInsertion sees
    /// the check, EndInsertion has the reader take it in and the line is decoded into the DataEvent's fields; the check
    /// is ejected and taken.
    /// </summary>
    public class Core12MicrJobsTests
    {
        [Fact]
        public void H6000IIIReadsACheck()
        {
            using (DeviceRig rig = MicrJobsTests.MicrRig("TM-H6000III", "ConfigurationFile", "mivolix/xml/TM-H6000III_v1_12_0001.xml"))
            {
                rig.ReadsACheck(0x1C, 0x61, 0x30);
            }
        }
    }
}
