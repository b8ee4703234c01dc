using System.Linq;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-H6000VI multi-font printer (015's H6000VI_MltFontService, on the TM-H6000VI printer service): two lines
    /// with an escape sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim and DeviceEnabled.
    /// </summary>
    public class H6000VIMltFontTests
    {
        [Fact]
        public void PrintsTwoLinesAndCuts()
        {
            // It reads its slip functions and colour from the entry, as the TM-H6000VI does.
            using (var rig = new PrinterRig("TM-H6000VI_MltFont", "preValidationFunction=0", "preEndorseFunction=0",
                "preMICRFunction=0", "TwoColor=0"))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        [Fact]
        public void PosExplorerListsTheTMH6000VIMltFont()
        {
            using (new DeviceRig())
            {
                Assert.Contains("TM-H6000VI_MltFont", new PosExplorer().GetDevices().Cast<DeviceInfo>().Select(d => d.ServiceObjectName));
            }
        }
    }
}
