using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Microsoft.PointOfService;
using Xunit;

namespace PrinterJobs.Tests
{
    /// <summary>
    /// The printer jobs on the TM-m30II_MltFont service object (033 on core v1_14_0001T1), each from
    /// PosExplorer.CreateInstance through Open, Claim and DeviceEnabled, against the printer stand-in.
    /// </summary>
    public class M30IIJobsTests
    {
        private const string Device = "TM-m30II_MltFont";
        private const int BarCodeCenter = -2; // UPOS PTR_BC_CENTER

        private static bool Contains(byte[] record, params byte[] bytes)
        {
            return PrinterRig.IndexOf(record, bytes) >= 0;
        }

        private static bool Contains(byte[] record, string text)
        {
            return PrinterRig.IndexOf(record, Encoding.ASCII.GetBytes(text)) >= 0;
        }

        [Fact]
        public void PrintNormalTurnsUposEscapeSequencesIntoPrinterCommands()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintNormal(PrinterStation.Receipt, "\x1b|bCBold text\x1b|N\n\x1b|uCUnderlined\n");
                byte[] record = rig.Record();
                Assert.True(Contains(record, "Bold text"));
                Assert.True(Contains(record, 0x1B, 0x45, 0x01), "ESC E 1 (bold) before the text");
                Assert.True(Contains(record, 0x1B, 0x2D, 0x01), "ESC - 1 (underline)");
            }
        }

        [Fact]
        public void CutPaperSendsTheCutCommand()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                printer.CutPaper(100);
                Assert.True(Contains(rig.Record(), 0x1D, 0x56), "GS V");
            }
        }

        [Fact]
        public void PrintBarCodePrintsAOneDimensionalCode()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintBarCode(PrinterStation.Receipt, "4901234567894", BarCodeSymbology.EanJan13, 80, 2,
                    BarCodeCenter, BarCodeTextPosition.Below);
                byte[] record = rig.Record();
                Assert.True(Contains(record, 0x1D, 0x68, 80), "GS h 80 (height)");
                Assert.True(Contains(record, 0x1D, 0x6B), "GS k");
                Assert.True(Contains(record, "490123456789"));
            }
        }

        [Fact]
        public void PrintBarCodePrintsAQrCode()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                printer.PrintBarCode(PrinterStation.Receipt, "https://example.org/q", BarCodeSymbology.Qrcode, 200, 200,
                    BarCodeCenter, BarCodeTextPosition.None);
                byte[] record = rig.Record();
                Assert.True(Contains(record, 0x1D, 0x28, 0x6B), "GS ( k");
                Assert.True(Contains(record, "https://example.org/q"));
            }
        }

        // A two-dimensional code may be as tall as the page (the 255-dot limit is the one-dimensional codes').
        [Fact]
        public void PrintBarCodePrintsAMaxiCodeTallerThan255Dots()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                // Mode 2: postal code, country and service class, then the message.
                printer.PrintBarCode(PrinterStation.Receipt, "123456789\u001d840\u001d001\u001dMAXICODE ON THE RECEIPT", BarCodeSymbology.MaxiCode,
                    300, 300, BarCodeCenter, BarCodeTextPosition.None);
                Assert.True(Contains(rig.Record(), "MAXICODE ON THE RECEIPT"));
            }
        }

        [Fact]
        public void PrintBitmapSendsARasterImage()
        {
            using (var rig = new PrinterRig(Device))
            {
                string file = Path.Combine(Path.GetTempPath(), "printerjobs-" + Guid.NewGuid().ToString("N") + ".bmp");
                using (var bitmap = new Bitmap(64, 16))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.FillRectangle(Brushes.Black, 0, 0, 32, 16);
                    bitmap.Save(file, ImageFormat.Bmp);
                }
                try
                {
                    PosPrinter printer = rig.Enabled();
                    printer.PrintBitmap(PrinterStation.Receipt, file, PosPrinter.PrinterBitmapAsIs, PosPrinter.PrinterBitmapCenter);
                }
                finally
                {
                    File.Delete(file);
                }
                byte[] record = rig.Record();
                Assert.True(Contains(record, 0x1D, 0x38, 0x4C) || Contains(record, 0x1D, 0x76, 0x30) || Contains(record, 0x1B, 0x2A),
                    "an image command (GS 8 L, GS v 0 or ESC *)");
            }
        }

        [Fact]
        public void PageModePrintsTheAreaAtPrintSave()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                printer.PageModeStation = PrinterStation.Receipt;
                printer.PageModePrint(PageModePrintControl.PageMode);
                printer.PageModePrintArea = new Rectangle(0, 0, 400, 200);
                printer.PrintNormal(PrinterStation.Receipt, "In the page\n");
                printer.PageModePrint(PageModePrintControl.PrintSave);
                byte[] record = rig.Record();
                int start = PrinterRig.IndexOf(record, 0x1B, 0x4C);
                Assert.True(start >= 0, "ESC L (page mode)");
                Assert.True(PrinterRig.IndexOf(record, 0x1B, 0x57) > start, "ESC W (print area)");
                Assert.True(Contains(record, "In the page"));
            }
        }

        [Fact]
        public void CheckHealthInternalReportsSuccess()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                string result = printer.CheckHealth(HealthCheckLevel.Internal);
                Assert.Contains("Successful", result);
                Assert.Equal(result, printer.CheckHealthText);
            }
        }

        [Fact]
        public void DirectIOSendsTheCommandBytes()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                printer.DirectIO(100, 0, Encoding.ASCII.GetBytes("Sent by DirectIO\n"));
                Assert.True(rig.Received("Sent by DirectIO"));
            }
        }

        [Fact]
        public void EnablingAPrinterThatIsOffFails()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Create();
                printer.Open();
                printer.Claim(10000);
                rig.Command("power off");
                var error = Assert.Throws<PosControlException>(() => printer.DeviceEnabled = true);
                Assert.Equal(ErrorCode.NoHardware, error.ErrorCode);
                Assert.False(printer.DeviceEnabled);
            }
        }

        [Fact]
        public void PrintingWithTheCoverOpenReportsCoverOpen()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                rig.Command("cover open");
                var error = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Receipt, "Lost\n"));
                Assert.Equal(ErrorCode.Extended, error.ErrorCode);
                Assert.Equal(201, error.ErrorCodeExtended);
            }
        }

        [Fact]
        public void PrintingWithThePaperOutReportsEmpty()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                rig.Command("paper out");
                var error = Assert.Throws<PosControlException>(() => printer.PrintNormal(PrinterStation.Receipt, "Lost\n"));
                Assert.Equal(ErrorCode.Extended, error.ErrorCode);
                Assert.Equal(203, error.ErrorCodeExtended);
            }
        }

        [Fact]
        public void ASecondInstanceCannotClaimAClaimedPrinter()
        {
            using (var rig = new PrinterRig(Device))
            {
                rig.Enabled();
                PosPrinter second = rig.Create();
                second.Open();
                var error = Assert.Throws<PosControlException>(() => second.Claim(0));
                Assert.Equal(ErrorCode.Timeout, error.ErrorCode);
            }
        }

        [Fact]
        public void PrintBarCodeRejectsAHeightOfZero()
        {
            using (var rig = new PrinterRig(Device))
            {
                PosPrinter printer = rig.Enabled();
                var error = Assert.Throws<PosControlException>(() => printer.PrintBarCode(PrinterStation.Receipt, "4901234567894",
                    BarCodeSymbology.EanJan13, 0, 2, BarCodeCenter, BarCodeTextPosition.Below));
                Assert.Equal(ErrorCode.Illegal, error.ErrorCode);
            }
        }
    }
}
