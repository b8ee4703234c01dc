using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The TM-H2000 (023, on core v1_12_0002's printer service): its own slip insertion check turns an illegal
    /// timeout away (its print job runs in CoreV1_14_0001PrintersTests).
    /// </summary>
    public class H2000Tests
    {
        // The slip functions its start-up reads from the entry (as SetupPOS writes them): no validation, endorsement or MICR.
        private static readonly string[] Entry = { "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0" };

        [Fact]
        public void BeginInsertionWithANegativeTimeoutOtherThanForeverIsIllegal()
        {
            using (var rig = new PrinterRig("TM-H2000", Entry))
            {
                PosPrinter printer = rig.Enabled();
                var error = Assert.Throws<PosControlException>(() => printer.BeginInsertion(-2));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
                Assert.Equal(1004, error.ErrorCodeExtended);
            }
        }
    }
}
