using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.PointOfService;
using Xunit;

namespace DeviceJobs.Tests
{
    /// <summary>
    /// The TM-H6000III and TM-H6000II check scanners of core v1_14_0001 (026) on core v1_14_0001m's
    /// CommonCheckScannerService scanning a check in the stand-in's check unit: the check put in the slot with an image,
    /// BeginInsertion sees it, EndInsertion has the unit take it in and send the image (grayscale, as a BMP file),
    /// RetrieveImage gives it back.
    /// </summary>
    public class CheckScannerJobsTests
    {
        [Theory]
        [InlineData("TM-H6000III")]
        [InlineData("TM-H6000II")]
        public void TheScannedImageIsTheOneTheCheckCarries(string model)
        {
            using (DeviceRig rig = ScannerRig(model))
            {
                // 64 x 16: white paper with a black block (x 8-23, y 4-11), as a check is light on the scanner's
                // dark background, which the service's trimming looks for.
                string image = Path.Combine(rig.Folder, "check.png");
                using (var check = new Bitmap(64, 16))
                {
                    for (int y = 0; y < 16; y++)
                    {
                        for (int x = 0; x < 64; x++)
                        {
                            check.SetPixel(x, y, x >= 8 && x < 24 && y >= 4 && y < 12 ? Color.Black : Color.White);
                        }
                    }
                    check.Save(image, ImageFormat.Png);
                }
                Assert.StartsWith("OK", rig.Command("check image " + image));
                Assert.StartsWith("OK", rig.Command("check insert"));

                CheckScanner scanner = Enabled(rig);
                scanner.Color = CheckColors.Grayscale;
                scanner.ImageFormat = CheckImageFormats.Bmp;
                scanner.BeginInsertion(5000);
                scanner.EndInsertion();
                // The image comes with the DataEvent that RetrieveImage queues.
                var images = new BlockingCollection<Bitmap>();
                scanner.DataEvent += (s, e) => images.Add(scanner.ImageData);
                scanner.DataEventEnabled = true;
                scanner.RetrieveImage(-1);  // the entire image
                Bitmap scanned;
                Assert.True(images.TryTake(out scanned, 10000), "DataEvent");
                Assert.Equal(new Size(64, 16), scanned.Size);
                Assert.Equal(Color.Black.ToArgb(), scanned.GetPixel(10, 8).ToArgb());
                Assert.Equal(Color.White.ToArgb(), scanned.GetPixel(40, 8).ToArgb());
                // Created past the rig (which closes only what it creates): closed here, so that the printer state
                // it shares by device does not outlive it.
                scanner.Close();
            }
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

        private static DeviceRig ScannerRig(string model)
        {
            DeviceRig rig = new DeviceRig("--check-time", "200");
            return rig.Entry(DeviceType.CheckScanner, model, "Check1", model,
                "PhysicalPrinterName", model, "SupportStatistics", "false",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0",
                "preMICRFunction", "1", "preValidationFunction", "0", "preEndorseFunction", "0",
                "SharpnessWith", "0", "RotateImage", "false", "DeviceStorageMode", "0", "PreScan", "false",
                "TrimMargin", "0", "ReadBinary", "0", "ReadTimeout", "10000", "RetryCount", "0",
                "StorageDirectory", rig.Folder, "JPEGCompressGrayScale", "0", "JPEGCompressMono", "0",
                "Threshold", "128", "BlackThreshold", "0", "WhiteThreshold", "255",
                "SharpnessGrayScaleCenterWeight", "1", "SharpnessGrayScaleEdgesWeight", "0", "SharpnessGrayScaleTableSize", "3",
                "SharpnessMonoCenterWeight", "1", "SharpnessMonoEdgesWeight", "0", "SharpnessMonoTableSize", "3",
                "CropingThreshold", "128");
        }
    }
}
