using System;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-H6000II/III printers of core v1_14_0001 (026, UPOS 1.14, on core v1_12_0001's H6000Service), on the seed
    /// devices' XML, and its TM-T70 on its own, picked beside core v1_12_0001's service objects of the same names by
    /// their UPOS version.
    /// </summary>
    public class CoreV1_14_0001H6000Tests
    {
        [Theory]
        [InlineData("TM-H6000II", "ConfigurationFile=mivolix/xml/TM-H6000II_Printer_v1_12_0001.xml")]
        [InlineData("TM-H6000III", "ConfigurationFile=mivolix/xml/TM-H6000III_Printer_v1_12_0001.xml")]
        [InlineData("TM-T70", "ConfigurationFile=mivolix/xml/TM-T70.xml", "TwoColor=0")]
        public void PrintsTwoLinesAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                rig.UposVersion = new Version(1, 14);
                rig.PrintsTwoLinesAndCuts();
            }
        }
    }
}
