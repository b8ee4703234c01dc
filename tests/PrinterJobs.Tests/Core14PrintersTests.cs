using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// A receipt on the printers of the device parts on core v1_14_0001 (TM-T20III 050, TM-T82III 039, TM-T20-42C 032):
    /// two lines, one with a UPOS escape sequence, then a cut, from PosExplorer.CreateInstance through Open, Claim
    /// and DeviceEnabled, against the printer stand-in.
    /// </summary>
    public class Core14PrintersTests
    {
        [Theory]
        [InlineData("TM-T20III")]
        [InlineData("TM-T82III")]
        // The TM-H6000VI reads its slip functions and colour from the entry, as SetupPOS writes them.
        [InlineData("TM-H6000VI", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0", "TwoColor=0")]
        // The T20 services read the printer's colour setting from the entry (TwoColor, as SetupPOS writes it).
        [InlineData("TM-T20-42C", "TwoColor=0")]
        [InlineData("TM-T20III-42C", "TwoColor=0")]
        [InlineData("TM-T20IIIL", "TwoColor=0")]
        [InlineData("TM-T20X-42C", "TwoColor=0")]
        [InlineData("TM-T82III-42C", "TwoColor=0")]
        [InlineData("TM-T82IIIL")]
        public void PrintsTwoLinesWithAnEscapeSequenceAndCuts(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                rig.PrintsTwoLinesAndCuts();
            }
        }

        /// <summary>The column modes: the TM-T20 family prints 48 columns of font A on 80 mm paper, 42 in its
        /// 42 column mode (a wider font A); font B gives the second width of the list.</summary>
        [Theory]
        [InlineData("TM-T20III", 48, 64)]
        [InlineData("TM-T20-42C", 42, 60, "TwoColor=0")]
        public void ReceiptColumnsFollowTheColumnMode(string device, int fontA, int fontB, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties))
            {
                PosPrinter printer = rig.Enabled();
                Assert.Equal(fontA, printer.RecLineChars);
                Assert.Equal(new[] { fontA, fontB }, printer.RecLineCharsList);
                printer.RecLineChars = fontB;
                Assert.Equal(fontB, printer.RecLineChars);
            }
        }
    }
}
