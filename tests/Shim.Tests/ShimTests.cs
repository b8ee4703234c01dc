using System;
using System.Collections.Generic;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using Xunit;

namespace Shim.Tests
{
    /// <summary>What a test device hands the vendor hooks of its shim, and its statistics capabilities.</summary>
    interface IRecordingDevice
    {
        List<string> Calls { get; }
        bool Statistics { set; }
        bool Update { set; }
    }

    /// <summary>A cash drawer service object on the shim; the shim only needs it enabled for statistics.</summary>
    sealed class TestDrawer : CashDrawerShimBasic, IRecordingDevice
    {
        public List<string> Calls { get; } = new List<string>();
        public bool Statistics { get; set; }
        public bool Update { get; set; }

        public override bool CapStatisticsReporting { get { return Statistics; } }
        public override bool CapUpdateStatistics { get { return Update; } }
        public override bool CapStatus { get { return false; } }
        public override bool CapStatusMultiDrawerDetect { get { return false; } }
        public override bool DrawerOpened { get { return false; } }
        public override void OpenDrawer() { }
        public override void WaitForDrawerClose(int beepTimeout, int beepFrequency, int beepDuration, int beepDelay) { }
        public override string CheckHealth(HealthCheckLevel level) { return "OK"; }

        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            data = command + data;
            obj = "reply";
        }

        protected override void ResetStatistics(string statistics) { Calls.Add("reset " + statistics); }
        protected override void RetrieveStatistics(ref string statistics) { Calls.Add("retrieve " + statistics); statistics = "<" + statistics + ">"; }
        protected override void UpdateStatistics(string statistics) { Calls.Add("update " + statistics); }
    }

    /// <summary>A scanner service object on the shim; the shim needs it claimed and enabled for statistics.</summary>
    sealed class TestScanner : ScannerShimBasic, IRecordingDevice
    {
        public List<string> Calls { get; } = new List<string>();
        public bool Statistics { get; set; }
        public bool Update { get; set; }

        public override bool CapStatisticsReporting { get { return Statistics; } }
        public override bool CapUpdateStatistics { get { return Update; } }
        public override bool DecodeData { get; set; }
        public override byte[] ScanData { get { return new byte[0]; } }
        public override byte[] ScanDataLabel { get { return new byte[0]; } }
        public override BarCodeSymbology ScanDataType { get { return BarCodeSymbology.Unknown; } }
        public override void ClearInputProperties() { }
        public override string CheckHealth(HealthCheckLevel level) { return "OK"; }

        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            data = command + data;
            obj = "reply";
        }

        protected override void ResetStatistics(string statistics) { Calls.Add("reset " + statistics); }
        protected override void RetrieveStatistics(ref string statistics) { Calls.Add("retrieve " + statistics); statistics = "<" + statistics + ">"; }
        protected override void UpdateStatistics(string statistics) { Calls.Add("update " + statistics); }
    }

    public class ShimTests
    {
        public static IEnumerable<object[]> Devices()
        {
            yield return new object[] { "drawer" };
            yield return new object[] { "scanner" };
        }

        static PosCommon Ready(string kind)
        {
            PosCommon device = kind == "drawer" ? new TestDrawer() : new TestScanner();
            ((IRecordingDevice)device).Statistics = true;
            ((IRecordingDevice)device).Update = true;
            device.Open();
            device.Claim(0);
            device.DeviceEnabled = true;
            return device;
        }

        static PosControlException Fails(Action call)
        {
            return Assert.Throws<PosControlException>(call);
        }

        [Fact]
        public void ResetStatisticChecksStateThenCapabilityThenArgument()
        {
            TestDrawer drawer = new TestDrawer();
            TestScanner scanner = new TestScanner();
            Assert.Equal(ErrorCode.Closed, Fails(() => drawer.ResetStatistic(null)).ErrorCode);
            drawer.Open();
            scanner.Open();
            try
            {
                // Open but neither claimed nor enabled: the drawer shim asks only for enabled, the
                // scanner shim for claimed first.
                Assert.Equal(ErrorCode.Disabled, Fails(() => drawer.ResetStatistic(null)).ErrorCode);
                Assert.Equal(ErrorCode.NotClaimed, Fails(() => scanner.ResetStatistic(null)).ErrorCode);

                drawer.Claim(0);
                drawer.DeviceEnabled = true;
                Assert.Contains("does not support statistics", Fails(() => drawer.ResetStatistic(null)).Message);
                drawer.Statistics = true;
                Assert.Contains("does not support updating", Fails(() => drawer.ResetStatistic(null)).Message);
                drawer.Update = true;
                PosControlException argument = Fails(() => drawer.ResetStatistic(null));
                Assert.Equal(ErrorCode.Illegal, argument.ErrorCode);
                Assert.Contains("invalid parameter", argument.Message);
                Assert.Empty(drawer.Calls);
            }
            finally
            {
                drawer.Close();
                scanner.Close();
            }
        }

        [Theory]
        [MemberData(nameof(Devices))]
        public void ResetAndUpdateRequestsReachTheVendorAsStrings(string kind)
        {
            PosCommon device = Ready(kind);
            try
            {
                device.ResetStatistics();
                device.ResetStatistics(StatisticCategories.Upos);
                device.ResetStatistics(StatisticCategories.Manufacturer);
                device.ResetStatistics(new[] { "a", "b" });
                device.ResetStatistic("a");
                device.UpdateStatistic("a", 5);
                device.UpdateStatistics(new[] { new Statistic("a", 1), new Statistic("b", 2) });
                device.UpdateStatistics(StatisticCategories.Manufacturer, 4);
                device.UpdateStatistics(StatisticCategories.Upos, 4);
                device.UpdateStatistics(StatisticCategories.All, 4);
                Assert.Equal(new[] { "reset ", "reset U_", "reset M_", "reset a,b", "reset a",
                    "update a=5", "update a=1,b=2", "update M_=4", "update U_=4", "update =4" },
                    ((IRecordingDevice)device).Calls);
            }
            finally
            {
                device.Close();
            }
        }

        [Theory]
        [MemberData(nameof(Devices))]
        public void RetrieveReturnsWhatTheVendorWrites(string kind)
        {
            PosCommon device = Ready(kind);
            try
            {
                ((IRecordingDevice)device).Update = false;
                Assert.Equal("<>", device.RetrieveStatistics());
                Assert.Equal("<M_>", device.RetrieveStatistics(StatisticCategories.Manufacturer));
                Assert.Equal("<a,b>", device.RetrieveStatistics(new[] { "a", "b" }));
                Assert.Equal("<a>", device.RetrieveStatistic("a"));
            }
            finally
            {
                device.Close();
            }
        }

        [Theory]
        [MemberData(nameof(Devices))]
        public void BadArgumentsNeverReachTheVendor(string kind)
        {
            PosCommon device = Ready(kind);
            try
            {
                Fails(() => device.ResetStatistics(new string[0]));
                Fails(() => device.ResetStatistics(new[] { "a", null }));
                Fails(() => device.RetrieveStatistics((StatisticCategories)99));
                Fails(() => device.UpdateStatistic("a", null));
                Fails(() => device.UpdateStatistics(new[] { new Statistic("a", 1), new Statistic("b", null) }));
                Fails(() => device.UpdateStatistics((StatisticCategories)99, 1));
                Assert.Empty(((IRecordingDevice)device).Calls);
            }
            finally
            {
                device.Close();
            }
        }

        [Theory]
        [MemberData(nameof(Devices))]
        public void DirectIOReturnsTheValuesTheVendorLeft(string kind)
        {
            PosCommon device = Ready(kind);
            try
            {
                DirectIOData result = device.DirectIO(1, 2, "request");
                Assert.Equal(3, result.Data);
                Assert.Equal("reply", result.Object);
            }
            finally
            {
                device.Close();
            }
        }
    }
}
