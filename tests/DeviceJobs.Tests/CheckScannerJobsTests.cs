using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-H6000III and TM-H6000II check scanners of core v1_14_0001 (026) on core v1_14_0001m's
    /// CommonCheckScannerService scanning checks in the stand-in's check unit: the check put in the slot with an image,
    /// BeginInsertion sees it, EndInsertion has the unit take it in and send the image, RetrieveImage gives it back,
    /// BeginRemoval and EndRemoval see it ejected and taken; then the next checks, before Close.
    /// </summary>
    public class CheckScannerJobsTests
    {
        [Theory]
        [InlineData("TM-H6000III")]
        [InlineData("TM-H6000II")]
        public void ScansChecksWithTheirImages(string model)
        {
            using (DeviceRig rig = ScannerRig(model))
            {
                // White paper with a black block (x 40-119, y 20-59) and a mid-gray one (x 200-279): a check is light
                // on the scanner's dark background, which the service's trimming cuts off, down to the check's last row.
                string image = Path.Combine(rig.Folder, "check.png");
                using (var check = new Bitmap(400, 100))
                {
                    for (int y = 0; y < check.Height; y++)
                    {
                        for (int x = 0; x < check.Width; x++)
                        {
                            check.SetPixel(x, y, y < 20 || y >= 60 ? Color.White : x >= 40 && x < 120 ? Color.Black
                                : x >= 200 && x < 280 ? Color.FromArgb(128, 128, 128) : Color.White);
                        }
                    }
                    check.Save(image, ImageFormat.Png);
                }
                Assert.StartsWith("OK", rig.Command("check image " + image));

                CheckScanner scanner = Enabled(rig);
                // The image comes with the DataEvent that RetrieveImage queues.
                var images = new BlockingCollection<Bitmap>();
                scanner.DataEvent += (s, e) => images.Add(scanner.ImageData);
                // The default settings (monochrome TIFF), then grayscale BMP and TIFF.
                bool gray = false;
                foreach (CheckImageFormats format in new[] { CheckImageFormats.Tiff, CheckImageFormats.Bmp, CheckImageFormats.Tiff })
                {
                    Assert.StartsWith("OK", rig.Command("check insert"));
                    if (gray)
                    {
                        scanner.Color = CheckColors.Grayscale;
                        scanner.ImageFormat = format;
                    }
                    scanner.BeginInsertion(5000);
                    scanner.EndInsertion();
                    scanner.DataEventEnabled = true;
                    scanner.RetrieveImage(-1);  // the entire image
                    Bitmap scanned;
                    Assert.True(images.TryTake(out scanned, 10000), "DataEvent");
                    Assert.Equal(new Size(400, 100), scanned.Size);
                    Assert.Equal(Color.Black.ToArgb(), scanned.GetPixel(40, 59).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), scanned.GetPixel(120, 40).ToArgb());
                    // Mid-gray is white in monochrome, its level kept in grayscale.
                    Assert.Equal((gray ? Color.FromArgb(128, 128, 128) : Color.White).ToArgb(), scanned.GetPixel(279, 59).ToArgb());
                    scanner.BeginRemoval(5000);
                    scanner.EndRemoval();
                    gray = true;
                }
                // Created past the rig (which closes only what it creates): closed here, so that the printer state
                // it shares by device does not outlive it.
                scanner.Close();
            }
        }

        [Fact]
        public void ACropAreaToTheRightEdgeKeepsItsHeight()
        {
            using (DeviceRig rig = ScannerRig("TM-H6000III"))
            {
                // In dots: from x 40, y 20 to the right edge (width -1), 40 rows high.
                Bitmap cropped = ScanOne(rig, new Rectangle(40, 20, 80, 40), scanner =>
                {
                    scanner.MapMode = MapMode.Dots;
                    scanner.DefineCropArea(1, 40, 20, -1, 40);
                }, 1);
                Assert.Equal(new Size(360, 40), cropped.Size);
            }
        }

        [Fact]
        public void TrimmingCutsTheDarkBackgroundLeftOfAWideCheck()
        {
            using (DeviceRig rig = ScannerRig("TM-H6000III"))
            {
                // The check (white) from x 150 on, the scanner's dark background left of it: wider than high, with no
                // check in the first 100 columns.
                Bitmap scanned = ScanOne(rig, new Rectangle(0, 0, 150, 100), scanner => { }, -1);
                Assert.Equal(new Size(250, 100), scanned.Size);
            }
        }

        /// <summary>One white 400 x 100 check with a black block, taken in, retrieved by the crop area after the given
        /// settings, and taken out, before Close.</summary>
        private static Bitmap ScanOne(DeviceRig rig, Rectangle block, System.Action<CheckScanner> settings, int cropArea)
        {
            string image = Path.Combine(rig.Folder, "check.png");
            using (var check = new Bitmap(400, 100))
            {
                using (Graphics g = Graphics.FromImage(check))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, block);
                }
                check.Save(image, ImageFormat.Png);
            }
            Assert.StartsWith("OK", rig.Command("check image " + image));

            CheckScanner scanner = Enabled(rig);
            var images = new BlockingCollection<Bitmap>();
            scanner.DataEvent += (s, e) => images.Add(scanner.ImageData);
            Assert.StartsWith("OK", rig.Command("check insert"));
            scanner.BeginInsertion(5000);
            scanner.EndInsertion();
            settings(scanner);
            scanner.DataEventEnabled = true;
            scanner.RetrieveImage(cropArea);
            Bitmap scanned;
            Assert.True(images.TryTake(out scanned, 10000), "DataEvent");
            scanner.BeginRemoval(5000);
            scanner.EndRemoval();
            scanner.Close();
            return scanned;
        }

        private static CheckScanner Enabled(DeviceRig rig)
        {
            Assert.StartsWith("OK", rig.Command("memsw 1 00000001"));
            var explorer = new PosExplorer();
            var scanner = (CheckScanner)explorer.CreateInstance(explorer.GetDevice(DeviceType.CheckScanner, "Check1"));
            scanner.Open();
            scanner.Claim(10000);
            scanner.DeviceEnabled = true;
            return scanner;
        }

        /// <summary>The stand-in with a Check1 entry for the model's check scanner, holding the settings the core's
        /// service reads, plus the given properties.</summary>
        internal static DeviceRig ScannerRig(string model, params string[] properties)
        {
            DeviceRig rig = new DeviceRig("--check-time", "200");
            return rig.Entry(DeviceType.CheckScanner, model, "Check1", model, new[] {
                "PhysicalPrinterName", model, "SupportStatistics", "false",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0",
                "preMICRFunction", "1", "preValidationFunction", "0", "preEndorseFunction", "0",
                "SharpnessWith", "0", "RotateImage", "false", "DeviceStorageMode", "0", "PreScan", "false",
                "TrimMargin", "0", "ReadBinary", "0", "ReadTimeout", "10000", "RetryCount", "0",
                "StorageDirectory", rig.Folder, "JPEGCompressGrayScale", "0", "JPEGCompressMono", "0",
                "Threshold", "128", "BlackThreshold", "0", "WhiteThreshold", "255",
                "SharpnessGrayScaleCenterWeight", "1", "SharpnessGrayScaleEdgesWeight", "0", "SharpnessGrayScaleTableSize", "3",
                "SharpnessMonoCenterWeight", "1", "SharpnessMonoEdgesWeight", "0", "SharpnessMonoTableSize", "3",
                "CropingThreshold", "128" }.Concat(properties).ToArray());
        }
    }
}
