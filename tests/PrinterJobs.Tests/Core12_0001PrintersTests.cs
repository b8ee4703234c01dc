using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-U220B printer of core v1_12_0001 (010, on core v1_12_0002's CommonPrinterService; its receipt job runs in
    /// CoreV1_14_0001PrintersTests' theory): the checked mistake its own service adds.
    /// </summary>
    public class Core12_0001PrintersTests
    {
        [Fact]
        public void U220BRefusesAMarkFeedOnPlainPaper()
        {
            // Only twill paper (RecPaperType 2) gives the TM-U220 its mark feed to the cutter.
            using (var rig = new PrinterRig("TM-U220B", "ConfigurationFile=mivolix/xml/TM-U220B_v1_12_0001.xml", "RecPaperType=0"))
            {
                PosPrinter printer = rig.Enabled();
                var error = Assert.Throws<PosControlException>(() => printer.MarkFeed(PrinterMarkFeeds.ToCutter));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
                Assert.Equal(1003, error.ErrorCodeExtended);
            }
        }
    }
}
