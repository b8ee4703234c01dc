using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The statistics job on the TM-m30II_MltFont service object (033 on core v1_14_0001T1) with SupportStatistics
    /// set, against the printer stand-in: the definitions embedded in the core (stat/xml) name the statistics, the
    /// service keeps the counts in its save file and answers the UPOSStat XML.
    /// </summary>
    public class StatisticsJobsTests
    {
        private const string Device = "TM-m30II_MltFont";

        [Fact]
        public void StatisticsAreRetrievedUpdatedKeptAndReset()
        {
            using (var rig = new PrinterRig(Device, "SupportStatistics=1"))
            {
                PosPrinter printer = rig.Enabled();
                string all = printer.RetrieveStatistics();
                Assert.Contains("<ModelName>TM-m30II_MltFont</ModelName>", all);
                Assert.Contains("<Name>HoursPoweredCount</Name>", all);
                Assert.Contains("<Name>PaperCutCount</Name>", printer.RetrieveStatistics(StatisticCategories.Upos));

                printer.UpdateStatistic("PaperCutCount", 7);
                printer.Close();
                printer = rig.Enabled();
                Assert.Contains("<Value>7</Value>", printer.RetrieveStatistic("PaperCutCount"));

                printer.ResetStatistic("PaperCutCount");
                string cut = printer.RetrieveStatistic("PaperCutCount");
                Assert.Contains("<Value>0</Value>", cut);
                Assert.DoesNotContain("HoursPoweredCount", cut);
            }
        }

        /// <summary>A printed text counts each character once and a space not, through the Unicode print analyzers: core
        /// v1_14_0001T1's, its UTF-8 one (the TM-m30II_MltFont's) and core v1_12_0002's (the TM-H2000's).</summary>
        [Theory]
        [InlineData("TM-T88VI")]
        [InlineData(Device)]
        [InlineData("TM-H2000", "preValidationFunction=0", "preEndorseFunction=0", "preMICRFunction=0")]
        public void PrintedCharactersAreCountedOnce(string device, params string[] properties)
        {
            using (var rig = new PrinterRig(device, properties.Concat(new[] { "SupportStatistics=1" }).ToArray()))
            {
                PosPrinter printer = rig.Enabled();
                int before = Characters(printer);
                printer.PrintNormal(PrinterStation.Receipt, "A B\n");
                Assert.Equal(before + 2, Characters(printer));
            }
        }

        private static int Characters(PosPrinter printer)
        {
            return int.Parse(Regex.Match(printer.RetrieveStatistic("ReceiptCharacterPrintedCount"), "<Value>(\\d+)</Value>").Groups[1].Value);
        }

        [Fact]
        public void UnknownOrFixedStatisticsAreRefused()
        {
            using (var rig = new PrinterRig(Device, "SupportStatistics=1"))
            {
                PosPrinter printer = rig.Enabled();
                Assert.Equal(ErrorCode.Illegal,
                    Assert.Throws<PosControlException>(() => printer.RetrieveStatistic("NoSuchCount")).ErrorCode);
                Assert.Equal(ErrorCode.Extended,
                    Assert.Throws<PosControlException>(() => printer.ResetStatistic("ModelName")).ErrorCode);
            }
        }
    }
}
