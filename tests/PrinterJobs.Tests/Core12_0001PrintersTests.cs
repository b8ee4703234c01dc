using System;
using System.IO;
using System.Linq;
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

        [Fact]
        public void U220BKeepsItsNVImageRegistrationsOnASecondStartTheSameDay()
        {
            // NV image control level 3 clears the saved registrations on the first start of a day only: the
            // information file (under the working folder the rig sets) is the one an earlier start today left.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NVImage", "mivolix_nv.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<NVImage UpdateTime=\"" + DateTime.Now.Ticks / 10000 + "\"><LogicalName Name=\"TM-U220B\"><Item>" +
                "<Data Name=\"FileName\" Value=\"logo.bmp\"/>" + string.Concat(new[] { "FileSize", "TimeStamp", "ImageWidth",
                "ImageHeight", "PrintingDPI", "UsedColor", "ReducingColorType", "Alignment", "CheckSum", "KeyCode" }
                .Select(name => "<Data Name=\"" + name + "\" Value=\"1\"/>")) + "</Item></LogicalName></NVImage>");
            using (var rig = new PrinterRig("TM-U220B", "ConfigurationFile=mivolix/xml/TM-U220B_v1_12_0001.xml", "RecPaperType=0",
                "UsedNVRAM=true", "NVRAMControlLevel=3", "LogicalName=TM-U220B"))
            {
                rig.Enabled();
                Assert.Contains("logo.bmp", File.ReadAllText(file));
            }
        }
    }
}
