using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The VelleLio.Printer example (002): a ticket with text (a line underlined), a logo and a QR
    /// image on the TM-m30II_MltFont stand-in, then the drawer of the printer's logical name + "_CD".
    /// </summary>
    public class VelleLioJobsTests
    {
        private static string Image(string folder, string name, Action<Graphics> draw)
        {
            string file = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(120, 60))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                draw(graphics);
                bitmap.Save(file, ImageFormat.Png);
            }
            return new Uri(file).AbsoluteUri;
        }

        [Fact]
        public void ImprimirPrintsTheTicketWithItsImagesAndOpensTheDrawer()
        {
            using (var rig = new DeviceRig()
                .Entry(DeviceType.PosPrinter, "TM-m30II_MltFont", "Receipt1", "TM-m30II_MltFont",
                    "PhysicalPrinterName", "TM-m30II_MltFont")
                .Entry(DeviceType.CashDrawer, "Standard(v1_14_0001T1)", "Receipt1_CD", "Standard",
                    "PhysicalPrinterName", "TM-m30II_MltFont", "PinNumber", "0", "OpenWaitTimeout", "5000",
                    "MemorySwitch", "0", "PulseStep", "100", "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000"))
            {
                string logo = Image(rig.Folder, "logo.png", g => g.FillRectangle(Brushes.Black, 10, 10, 100, 40));
                string qr = Image(rig.Folder, "qr.png", g => g.FillRectangle(Brushes.Black, 0, 0, 60, 60));
                var example = new VelleLio.Printer.Mivolix();

                bool printed = example.Imprimir("Receipt1",
                    "<Documento><Linea size=\"2\" align=\"center\">EMPRESA</Linea><Linea underline=\"1\">Ticket: 1</Linea>" +
                    "<Linea imagen=\"qr\"></Linea><Linea>Gracias</Linea></Documento>", logo, qr);

                Assert.True(printed, example.Mensaje);
                int company = rig.Find(0, "EMPRESA");
                int thanks = rig.Find(0, "Gracias");
                Assert.True(company >= 0 && thanks > company, "the ticket's lines in order");
                // The underlined line: the printer's underline command (ESC - 1) comes before its text.
                int ticket = rig.Find(company, "Ticket: 1");
                int underline = rig.Find(company, 0x1B, 0x2D, 0x01);
                Assert.True(underline > company && underline < ticket, "the underline before the underlined line");
                // Each image is downloaded (GS *) and printed (GS /): the logo before the first line,
                // the QR code between the lines before and after its place in the document.
                int logoImage = rig.Find(0, 0x1D, 0x2A);
                int logoPrint = rig.Find(logoImage, 0x1D, 0x2F);
                Assert.True(logoImage >= 0 && logoPrint > logoImage && logoPrint < company, "the logo before the ticket");
                int codeImage = rig.Find(company, 0x1D, 0x2A);
                int codePrint = rig.Find(codeImage, 0x1D, 0x2F);
                Assert.True(codeImage > company && codePrint > codeImage && codePrint < thanks, "the QR code between its lines");
                Assert.True(rig.Find(0, 0x1D, 0x56) > thanks, "the cut after the ticket");
                Assert.True(rig.Find(thanks, 0x10, 0x14, 0x01, 0x00) > thanks, "the drawer kick after the ticket");
            }
        }

        [Fact]
        public void ImprimirPrintsATicketThatStartsWithItsQrCode()
        {
            using (var rig = new DeviceRig()
                .Entry(DeviceType.PosPrinter, "TM-m30II_MltFont", "Receipt1", "TM-m30II_MltFont",
                    "PhysicalPrinterName", "TM-m30II_MltFont"))
            {
                string qr = Image(rig.Folder, "qr.png", g => g.FillRectangle(Brushes.Black, 0, 0, 60, 60));
                var example = new VelleLio.Printer.Mivolix();

                bool printed = example.Imprimir("Receipt1",
                    "<Documento><Linea imagen=\"qr\"></Linea><Linea>Gracias</Linea></Documento>", "", qr);

                Assert.True(printed, example.Mensaje);
                int codePrint = rig.Find(rig.Find(0, 0x1D, 0x2A), 0x1D, 0x2F);
                int thanks = rig.Find(0, "Gracias");
                Assert.True(codePrint >= 0 && thanks > codePrint, "the QR code before the line after its place");
                // The printer was released: the next ticket prints.
                Assert.True(example.Imprimir("Receipt1", "<Documento><Linea>Ticket: 2</Linea></Documento>"), example.Mensaje);
                Assert.True(rig.Find(thanks, "Ticket: 2") > thanks, "the second ticket");
            }
        }

        [Fact]
        public void ImprimirPrintsNoQrCodeWhenTheTicketGivesNone()
        {
            using (var rig = new DeviceRig()
                .Entry(DeviceType.PosPrinter, "TM-m30II_MltFont", "Receipt1", "TM-m30II_MltFont",
                    "PhysicalPrinterName", "TM-m30II_MltFont"))
            {
                string qr = Image(rig.Folder, "qr.png", g => g.FillRectangle(Brushes.Black, 0, 0, 60, 60));
                var example = new VelleLio.Printer.Mivolix();
                string ticket = "<Documento><Linea>Ticket</Linea><Linea imagen=\"qr\"></Linea><Linea>Gracias</Linea></Documento>";
                Assert.True(example.Imprimir("Receipt1", ticket, "", qr), example.Mensaje);
                int first = rig.Find(0, "Gracias");

                // The same ticket without a QR address: the earlier ticket's QR code is not printed again.
                Assert.True(example.Imprimir("Receipt1", ticket), example.Mensaje);

                int second = rig.Find(first + 1, "Ticket");
                Assert.True(second > first, "the second ticket");
                Assert.True(rig.Find(second, 0x1D, 0x2F) < 0, "no image in the second ticket");
            }
        }
    }
}
