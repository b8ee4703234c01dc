using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.PointOfService;
using Xunit;

namespace Trace.Tests
{
    /// <summary>
    /// The trace wrappers (016) with tracing switched on as SetupPOS switches it (the ControlAssemblies value names
    /// the trace folder): PosExplorer creates the wrapper, the wrapper loads the real service object from the folder
    /// above its own, hands each call on and logs it to the trace file that the device's mivolix.* properties name.
    /// </summary>
    public class TraceJobsTests
    {
        private const string DisplayName = "DM-D30";

        [Fact]
        public void TheDisplayWrapperShowsTwoTextsThroughTheRealServiceObjectAndLogsEachCall()
        {
            using (DeviceRig rig = Traced(r => Display(r, "true")))
            {
                Assert.Contains(new PosExplorer().GetDevices().Cast<DeviceInfo>(), d => d.LogicalNames.Contains(DisplayName));
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, DisplayName);
                Assert.Equal("jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp.DMD30TraceService", display.GetType().FullName);

                display.DisplayText("HELLO");
                display.DisplayText("WORLD");
                int columns = display.Columns;
                display.Close();

                Assert.True(rig.Find(0, "HELLO") >= 0, "the first text");
                Assert.True(rig.Find(0, "WORLD") >= 0, "the second text");
                string trace = File.ReadAllText(TraceFile(rig));
                // The header: each DLL of the service objects' folder, its Lib folders and the trace folder.
                Assert.Contains("FileName:\tMivolix.opos.tm.service.v1_14_0001T1.dll\r\n", trace);
                Assert.Contains("FileName:\tMivolix.opos.tm.service.trace.dll\r\n", trace);
                Assert.True(trace.IndexOf("v1_14_0001T1.dll") < trace.IndexOf("CallMethod["), "the header comes first");
                Logged(trace, "CallMethod", @"Open\(  \)", "CallEnd", "Open");
                Logged(trace, "CallMethod", @"Claim\( 10000 \)", "CallEnd", "Claim");
                Logged(trace, "SetProperty", "DeviceEnabled True", "CallEnd", "DeviceEnabled");
                Logged(trace, "CallMethod", @"DisplayText\( ""HELLO"" \)", "CallEnd", "DisplayText");
                Logged(trace, "CallMethod", @"DisplayText\( ""WORLD"" \)", "CallEnd", "DisplayText");
                Logged(trace, "GetProperty", "Columns", "CallEnd", "Columns Return: " + columns);
                Logged(trace, "CallMethod", @"Close\(  \)", "CallEnd", "Close");
            }
        }

        [Fact]
        public void ACallTheServiceObjectRefusesIsLoggedWithItsErrorAndReachesTheCaller()
        {
            using (DeviceRig rig = Traced(r => Display(r, "true")))
            {
                LineDisplay display = rig.Create<LineDisplay>(DeviceType.LineDisplay, DisplayName);
                display.Open();

                PosControlException e = Assert.Throws<PosControlException>(() => display.DisplayText("HELLO"));
                display.Close();

                Assert.Equal(ErrorCode.NotClaimed, e.ErrorCode);
                string trace = File.ReadAllText(TraceFile(rig));
                Assert.Contains("at jp.co.mivolix.upos.core.v1_14_0001T1.disp.CommonDisplayService.DisplayText", trace);
                Logged(trace, "CallMethod", @"DisplayText\( ""HELLO"" \)", "Error",
                    Regex.Escape(e.Message) + "\r\n" + Regex.Escape(typeof(PosControlException).FullName) + "\r\n  ErrorCode : NotClaimed \\(103\\)");
                Assert.Equal(-1, rig.Find(0, "HELLO"));
            }
        }

        [Fact]
        public void TheScannerWrapperHandsOnALabelsDataEvent()
        {
            using (DeviceRig rig = Traced(r => r.Entry(DeviceType.Scanner, "StandardScanner", "Scanner1", "StandardScanner",
                TraceProperties(r, "true", "1000", "PhysicalPrinterName", "TM-m30II_MltFont", "SupportStatistics", "false",
                    "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0"))))
            {
                Scanner scanner = rig.EnabledScanner("Scanner1");
                Assert.Equal("jp.co.mivolix.upos.trace.core.v1_14_0001T1.scan.StandardScannerTraceService", scanner.GetType().FullName);
                var events = new BlockingCollection<string>();
                scanner.DataEvent += (s, e) => events.Add(Encoding.ASCII.GetString(scanner.ScanData));
                scanner.DataEventEnabled = true;

                Assert.StartsWith("OK", rig.Command("scan 4901234567894"));

                string label;
                Assert.True(events.TryTake(out label, 10000), "DataEvent");
                Assert.Equal("4901234567894", label);
                scanner.Close();
                Assert.Matches(@"FireEvent\[(\d+)\] - DataEvent\(Status = \d+\)(.|\n)*EndEvent\[\1\] - DataEvent", File.ReadAllText(TraceFile(rig)));
            }
        }

        /// <summary>The TM-T20III (050) and core v1_12_0001's printers (010, on core v1_12_0002's printer service).</summary>
        [Theory]
        [InlineData("TM-T20III", "TM-T20III", "T20III.pntr.T20IIITraceService")]
        [InlineData("TM-T88III", "TM-T88III_v1_12_0001", "core.v1_12_0001.pntr.T88IIITraceService")]
        [InlineData("TM-T90", "TM-T90_v1_12_0001", "core.v1_12_0001.pntr.T90TraceService")]
        [InlineData("TM-U220B", "TM-U220B_v1_12_0001", "core.v1_12_0001.pntr.U220BTraceService")]
        public void ThePrinterWrapperPrintsTwoLinesThroughTheRealServiceObject(string device, string xml, string wrapper)
        {
            using (DeviceRig rig = Traced(r => r.Entry(DeviceType.PosPrinter, device, device, device, TraceProperties(r, "true",
                "1000", "PhysicalPrinterName", device, "RecPaperSize", "80", "ConfigurationFile", "mivolix/xml/" + xml + ".xml"))))
            {
                PosPrinter printer = rig.Enabled<PosPrinter>(DeviceType.PosPrinter, device);
                Assert.Equal("jp.co.mivolix.upos.trace." + wrapper, printer.GetType().FullName);

                printer.PrintNormal(PrinterStation.Receipt, "First line\nSecond line\n");

                Assert.True(rig.Find(0, "First line") >= 0, "the first line");
                Assert.True(rig.Find(0, "Second line") >= 0, "the second line");
                printer.Close();
                Logged(File.ReadAllText(TraceFile(rig)), "CallMethod", @"PrintNormal\( Receipt,""First line\nSecond line\n"" \)", "CallEnd", "PrintNormal");
            }
        }

        [Fact]
        public void TheMicrWrapperHandsOnACheckReadThroughTheRealServiceObject()
        {
            using (DeviceRig rig = new DeviceRig("--check-time", "200", "--model", "TM-H6000III"))
            {
                rig.Tracing(true);
                rig.MicrEntry("TM-H6000III", TraceProperties(rig, "true", "1000",
                    "ConfigurationFile", "mivolix/xml/TM-H6000III_v1_12_0001.xml"));
                rig.ReadsACheck(0x1C, 0x61, 0x30);

                // Only the wrapper writes the trace.
                Logged(File.ReadAllText(TraceFile(rig)), "CallMethod", @"EndInsertion\(  \)", "CallEnd", "EndInsertion");
            }
        }

        /// <summary>Tracing switched off again (the real service object is listed), or the wrapper listed with
        /// mivolix.tracing false: the text is shown and no trace is written.</summary>
        [Theory]
        [InlineData(false, "true", "jp.co.mivolix.upos.core.v1_14_0001T1.disp.DMD30Service")]
        [InlineData(true, "false", "jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp.DMD30TraceService")]
        public void WithTracingOffTheDisplayShowsItsTextAndNoTraceIsWritten(bool wrappers, string tracing, string serviceObject)
        {
            using (DeviceRig rig = Traced(r => Display(r, tracing)))
            {
                rig.Tracing(wrappers);

                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, DisplayName);
                Assert.Equal(serviceObject, display.GetType().FullName);
                display.DisplayText("HELLO");

                Assert.True(rig.Find(0, "HELLO") >= 0, "the text");
                Assert.False(File.Exists(TraceFile(rig)));
            }
        }

        [Fact]
        public void ATraceFilePastItsMaximumSizeMovesToOldAndTheNewFileStartsWithTheHeader()
        {
            // mivolix.trace.max.size is in KB: 1 KB, less than the header alone.
            using (DeviceRig rig = Traced(r => Display(r, "true", "1")))
            {
                LineDisplay display = rig.Enabled<LineDisplay>(DeviceType.LineDisplay, DisplayName);
                display.DisplayText("HELLO");
                display.Close();

                // Each entry finds the file past 1 KB: the file moves to old_trace.log (replacing the one before),
                // and a new one starts with the header and takes the entry.
                string old = File.ReadAllText(Path.Combine(rig.Folder, "old_trace.log"));
                string trace = File.ReadAllText(TraceFile(rig));
                Assert.StartsWith(old.Substring(0, old.IndexOf('\n')), trace);
                Assert.Matches(@"CallMethod\[\d+\] - Close\(  \)\r?\n$", old);
                Assert.Matches(@"\| [^|]*CallEnd\[\d+\] - Close\r?\n$", trace);
            }
        }

        /// <summary>A rig with tracing switched on and the entry that <paramref name="entry"/> adds.</summary>
        private static DeviceRig Traced(Func<DeviceRig, DeviceRig> entry)
        {
            var rig = new DeviceRig();
            rig.Tracing(true);
            return entry(rig);
        }

        private static DeviceRig Display(DeviceRig rig, string tracing, string maxSize = "1000")
        {
            return rig.Entry(DeviceType.LineDisplay, DisplayName + "(v1_14_0001T1)", DisplayName, DisplayName,
                TraceProperties(rig, tracing, maxSize, "ConnectionType", "1", "PhysicalPrinterName", "TM-m30II_MltFont",
                    "PrinterConfigurationFile", "mivolix/xml/TM-m30II_MltFont.xml"));
        }

        /// <summary>The trace settings SetupPOS gives each device (the file here in the rig's folder), then the others.</summary>
        private static string[] TraceProperties(DeviceRig rig, string tracing, string maxSize, params string[] properties)
        {
            return new[] { "mivolix.tracing", tracing, "mivolix.trace.file", TraceFile(rig), "mivolix.trace.max.size", maxSize }
                .Concat(properties).ToArray();
        }

        private static string TraceFile(DeviceRig rig)
        {
            return Path.Combine(rig.Folder, "trace.log");
        }

        /// <summary>A call's entry and, under the same call index, its end.</summary>
        private static void Logged(string trace, string kind, string call, string endKind, string end)
        {
            Match entry = Regex.Match(trace, "\\| [^|\r\n]*:" + kind + @"\[(\d+)\] - " + call);
            Assert.True(entry.Success, kind + " " + call);
            Assert.Matches(endKind + @"\[" + entry.Groups[1].Value + @"\] - " + end, trace.Substring(entry.Index));
        }
    }
}
