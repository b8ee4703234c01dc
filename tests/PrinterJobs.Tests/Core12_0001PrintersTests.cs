using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-H6000III and TM-U220B printers of core v1_12_0001 (010, on core v1_12_0002's CommonPrinterService; their
    /// receipt job runs in CoreV1_14_0001PrintersTests' theory): the checked mistakes their own services add.
    /// </summary>
    public class Core12_0001PrintersTests
    {
        [Fact]
        public void H6000IIIRefusesATransactionUnderRotation()
        {
            using (var rig = new PrinterRig("TM-H6000III", "ConfigurationFile=mivolix/xml/TM-H6000III_Printer_v1_12_0001.xml"))
            {
                PosPrinter printer = rig.Enabled();
                printer.RotatePrint(PrinterStation.Receipt, PrintRotation.Left90);
                var error = Assert.Throws<PosControlException>(() =>
                    printer.TransactionPrint(PrinterStation.Receipt, PrinterTransactionControl.Transaction));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
                Assert.Equal(1005, error.ErrorCodeExtended);
            }
        }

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
