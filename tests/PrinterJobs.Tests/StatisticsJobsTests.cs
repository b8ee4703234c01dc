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
