using System.Drawing;
using System.IO;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The check scanner TM-H6000III of core v1_14_0001 (026), on the printer stand-in's check unit.
    /// </summary>
    public class CoreV1_14_0001CheckScannerTests
    {
        // The check scanner settings its entry holds (as the seed's TM-H6000III entry).
        private static readonly string[] Settings = {
            "PhysicalPrinterName", "TM-H6000III", "SupportStatistics", "False", "SharpnessWith", "0", "RotateImage", "False", "DeviceStorageMode", "0",
            "PreScan", "False", "TrimMargin", "0", "ReadBinary", "0", "ReadTimeout", "5000", "RetryCount", "0",
            "StorageDirectory", "/tmp", "JPEGCompressGrayScale", "25", "JPEGCompressMono", "25",
            "Threshold", "128", "BlackThreshold", "0", "WhiteThreshold", "255",
            "SharpnessGrayScaleCenterWeight", "1.0", "SharpnessGrayScaleEdgesWeight", "0.0", "SharpnessGrayScaleTableSize", "3",
            "SharpnessMonoCenterWeight", "1.0", "SharpnessMonoEdgesWeight", "0.0", "SharpnessMonoTableSize", "3",
            "CropingThreshold", "128", "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0" };

        [Fact]
        public void ScansAndRetrievesTheGivenImage()
        {
            using (DeviceRig rig = new DeviceRig().Entry(DeviceType.CheckScanner, "TM-H6000III", "TM-H6000III", "TM-H6000III", Settings))
            {
                // The check's image: white with a black block at the left top.
                string image = Path.Combine(rig.Folder, "check.png");
                using (Bitmap check = new Bitmap(400, 160))
                using (Graphics graphics = Graphics.FromImage(check))
                {
                    graphics.Clear(Color.White);
                    graphics.FillRectangle(Brushes.Black, 0, 0, 80, 40);
                    check.Save(image, System.Drawing.Imaging.ImageFormat.Png);
                }
                Assert.StartsWith("OK", rig.Command("check image " + image));

                // Memory switch 1 as the TM-H6000III initialization wants it (else it rewrites it and waits for a reset).
                Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
                CheckScanner scanner = rig.Enabled<CheckScanner>(DeviceType.CheckScanner, "TM-H6000III");
                // Grayscale: Mono's System.Drawing loads a monochrome (bilevel) TIFF as colour, which the service's
                // monochrome path cannot take (README, Core v1_14_0001).
                scanner.Color = CheckColors.Grayscale;
                Assert.StartsWith("OK", rig.Command("check insert"));
                scanner.BeginInsertion(5000);
                scanner.EndInsertion();  // the check is scanned as its insertion ends
                // The image comes with the DataEvent that RetrieveImage queues.
                var retrieved = new System.Threading.ManualResetEvent(false);
                scanner.DataEvent += (sender, e) => retrieved.Set();
                scanner.DataEventEnabled = true;
                scanner.RetrieveImage(-1);  // the entire image
                Assert.True(retrieved.WaitOne(10000), "the DataEvent");

                Bitmap scanned = scanner.ImageData;
                Assert.Equal(400, scanned.Width);
                Assert.True(scanned.GetPixel(10, 10).GetBrightness() < 0.5f, "the black block");
                Assert.True(scanned.GetPixel(200, 100).GetBrightness() > 0.5f, "the white rest");
            }
        }
    }
}
