using System.Linq;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// One printer job's surroundings: the shared device rig (../Shared/DeviceRig.cs) with one PosPrinter
    /// entry, the device's name as its service object, logical name and PhysicalDevice.
    /// </summary>
    sealed class PrinterRig : DeviceRig
    {
        public readonly string LogicalName;

        /// <param name="device">PhysicalDevice: the service object name, its device XML mivolix/xml/&lt;device&gt;.xml</param>
        /// <param name="properties">more configuration properties of the device, "Name=Value"</param>
        public PrinterRig(string device, params string[] properties)
        {
            LogicalName = device;
            Entry(DeviceType.PosPrinter, device, device, device, new[] { "PhysicalPrinterName", device, "RecPaperSize", "80" }
                .Concat(properties.SelectMany(p => new[] { p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1) }))
                .ToArray());
        }

        /// <summary>The service object, created as an application does: PosExplorer, then CreateInstance.</summary>
        public PosPrinter Create()
        {
            return Create<PosPrinter>(DeviceType.PosPrinter, LogicalName);
        }

        /// <summary>Open, Claim and DeviceEnabled = true.</summary>
        public PosPrinter Enabled()
        {
            return Enabled<PosPrinter>(DeviceType.PosPrinter, LogicalName);
        }

        /// <summary>Whether the stand-in has received the bytes, waiting up to 5 s for them: output
        /// that doesn't wait for the printer's reply may still be on its way.</summary>
        public bool Received(params byte[] bytes)
        {
            return Find(0, bytes) >= 0;
        }

        public bool Received(string text)
        {
            return Find(0, text) >= 0;
        }

        /// <summary>The receipt job: Open, Claim, DeviceEnabled, two lines, the first in bold (ESC|bC, which the
        /// services send as ESC E 1), then a cut; the stand-in has received the text, the bold and the cut (GS V).</summary>
        public void PrintsTwoLinesAndCuts()
        {
            PosPrinter printer = Enabled();
            printer.PrintNormal(PrinterStation.Receipt, "\x1b|bCFirst line on " + LogicalName + "\x1b|N\nSecond line\n");
            printer.CutPaper(100);
            Assert.True(Received("First line on " + LogicalName));
            Assert.True(Received("Second line"));
            Assert.True(Received(0x1B, 0x45, 0x01), "ESC E 1 (bold)");
            Assert.True(Received(0x1D, 0x56), "GS V");
        }
    }
}
