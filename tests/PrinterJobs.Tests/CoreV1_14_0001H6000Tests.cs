using System;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-H6000III printer of core v1_14_0001 (026, UPOS 1.14, on core v1_12_0001's H6000Service), picked beside
    /// core v1_12_0001's service object of the same name by its UPOS version, on the same seed device XML.
    /// </summary>
    public class CoreV1_14_0001H6000Tests
    {
        [Fact]
        public void H6000IIIPrintsTwoLinesAndCuts()
        {
            using (var rig = new PrinterRig("TM-H6000III", "ConfigurationFile=mivolix/xml/TM-H6000III_Printer_v1_12_0001.xml"))
            {
                rig.UposVersion = new Version(1, 14);
                rig.PrintsTwoLinesAndCuts();
            }
        }
    }
}
