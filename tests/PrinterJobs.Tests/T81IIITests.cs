using System.Linq;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-T81III (022, T81IIIService on the TM-T81II service): two lines with an escape sequence, then a cut,
    /// from PosExplorer.CreateInstance through Open, Claim and DeviceEnabled; PosExplorer lists the part's services.
    /// </summary>
    public class T81IIITests
    {
        [Fact]
        public void PrintsTwoLinesAndCuts()
        {
            using (var rig = new PrinterRig("TM-T81III"))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        [Fact]
        public void PosExplorerListsTheTMT81IIIServiceObjects()
        {
            using (new DeviceRig())
            {
                string[] names = new PosExplorer().GetDevices().Cast<DeviceInfo>().Select(d => d.ServiceObjectName).ToArray();
                Assert.Contains("TM-T81III", names);
                Assert.Contains("TM-T81II-42C", names);
            }
        }
    }
}
