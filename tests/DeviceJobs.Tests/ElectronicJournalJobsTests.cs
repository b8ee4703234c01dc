using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The electronic journal of the TM-T88VI (020 on core v1_14_0001T1) with its printer on the printer stand-in:
    /// the job from PosExplorer.CreateInstance through Open, Claim (which builds the printer's commands through the
    /// T88VI printer service) and DeviceEnabled; what the printer then prints on its receipt goes into the journal,
    /// and PrintContent prints it again.
    /// </summary>
    public class ElectronicJournalJobsTests
    {
        [Theory]
        [InlineData("TM-T88VI")]
        // The TM-H6000VI (015 on core v1_14_0001) reads its slip functions and colour from the printer's entry.
        [InlineData("TM-H6000VI", "preValidationFunction", "0", "preEndorseFunction", "0", "preMICRFunction", "0", "TwoColor", "0")]
        public void PrintContentPrintsAgainWhatThePrinterStoredInTheJournal(string device, params string[] printerProperties)
        {
            using (DeviceRig rig = new DeviceRig())
            {
                ElectronicJournal journal = JournalAndPrinter(rig, out PosPrinter printer, device, printerProperties);

                WhenInitialized(() => journal.AddMarker("START"));
                WhenInitialized(() => printer.PrintNormal(PrinterStation.Receipt, "JOURNAL LINE\n"));
                int from = rig.Find(0, "JOURNAL LINE") + 1;
                Assert.True(from > 0, "the receipt reached the printer");
                Assert.True(Stored(rig.Folder, "JOURNAL LINE"), "the journal stored the receipt");
                journal.PrintContent("START", "");

                Assert.True(rig.Find(from, "JOURNAL LINE") >= 0, "the journal printed the stored receipt again");
            }
        }

        [Fact]
        public void QueryContentWritesTheMarkedRangeToANameRelativeToTheWorkingFolderAndPrintContentFilePrintsIt()
        {
            using (DeviceRig rig = new DeviceRig())
            {
                ElectronicJournal journal = JournalAndPrinter(rig, out PosPrinter printer);

                WhenInitialized(() => printer.PrintNormal(PrinterStation.Receipt, "BEFORE MARKS\n"));
                Assert.True(Stored(rig.Folder, "BEFORE MARKS"));
                WhenInitialized(() => journal.AddMarker("FROM"));
                WhenInitialized(() => printer.PrintNormal(PrinterStation.Receipt, "MARKED LINE\n"));
                Assert.True(Stored(rig.Folder, "MARKED LINE"));
                WhenInitialized(() => journal.AddMarker("TO"));

                string sub = "ejquery" + Guid.NewGuid().ToString("N");
                try
                {
                    foreach (string name in new[] { sub + ".txt", sub + "\\query.txt" })
                    {
                        journal.QueryContent(name, "FROM", "TO");
                        string written = File.ReadAllText(Path.Combine(Environment.CurrentDirectory, name.Replace('\\', Path.DirectorySeparatorChar)), Encoding.ASCII);
                        Assert.Contains("MARKED LINE", written);
                        Assert.DoesNotContain("BEFORE MARKS", written);
                    }

                    int from = rig.Record().Length;
                    journal.PrintContentFile(sub + ".txt");
                    Assert.True(rig.Find(from, "MARKED LINE") >= 0, "the query file was printed again");

                    var illegal = Assert.Throws<PosControlException>(() => journal.QueryContent(sub + "*.txt", "FROM", "TO"));
                    Assert.Equal(ErrorCode.Illegal, illegal.ErrorCode);
                }
                finally
                {
                    File.Delete(sub + ".txt");
                    if (Directory.Exists(sub)) Directory.Delete(sub, true);
                }
            }
        }

        /// <summary>The journal of the device (TM-T88VI unless named; storing, EJDirectory under the rig's folder) and its
        /// printer, both enabled.</summary>
        internal static ElectronicJournal JournalAndPrinter(DeviceRig rig, out PosPrinter printer, string device = "TM-T88VI",
            params string[] printerProperties)
        {
            Entries(rig, device, printerProperties);
            ElectronicJournal journal = rig.Enabled<ElectronicJournal>(DeviceType.ElectronicJournal, "EJ1");
            journal.StorageEnabled = true;
            printer = rig.Enabled<PosPrinter>(DeviceType.PosPrinter, "Printer1");
            return journal;
        }

        /// <summary>The entries of the journal EJ1 and the printer Printer1 of the device.</summary>
        internal static void Entries(DeviceRig rig, string device, params string[] printerProperties)
        {
            rig.Entry(DeviceType.ElectronicJournal, device, "EJ1", device,
                    "EJDirectory", Path.Combine(rig.Folder, "ej"), "InitializeResponseTimeout", "1000",
                    "InitializeThreadTime", "1000", "PhysicalPrinterName", device)
                .Entry(DeviceType.PosPrinter, device, "Printer1", device,
                    new[] { "PhysicalPrinterName", device }.Concat(printerProperties).ToArray());
        }

        /// <summary>Runs the call, again while the service object refuses it as not yet initialized (ErrorCode.Failure),
        /// up to 20 s: DeviceEnabled returns while the shared initialization goes on (on its own thread when the printer
        /// answered late), and the service objects send no event when it ends.</summary>
        internal static void WhenInitialized(Action call)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    call();
                    return;
                }
                catch (PosControlException e) when (e.ErrorCode == ErrorCode.Failure && i < 200)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Whether the journal's log file (EJDirectory/*.ejl) holds the text, waiting up to 20 s for the
        /// journal's write thread to store it.</summary>
        private static bool Stored(string folder, string text)
        {
            for (int i = 0; i < 200; i++)
            {
                foreach (string file in Directory.GetFiles(Path.Combine(folder, "ej"), "*.ejl"))
                {
                    using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (var reader = new StreamReader(stream, Encoding.ASCII))
                    {
                        if (reader.ReadToEnd().Contains(text))
                        {
                            return true;
                        }
                    }
                }
                Thread.Sleep(100);
            }
            return false;
        }
    }
}
