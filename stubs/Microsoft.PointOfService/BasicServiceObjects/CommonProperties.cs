// Stand-in for POS for .NET (Microsoft.PointOfService.BasicServiceObjects), not the real product: the common
// properties a *Basic service object keeps and its subclass fills in.
using System;

namespace Microsoft.PointOfService.BasicServiceObjects
{
    public class CommonProperties
    {
        public CommonProperties()
        {
            State = ControlState.Closed;
            PowerState = PowerState.Unknown;
            PowerNotify = PowerNotification.Disabled;
            CapPowerReporting = PowerReporting.None;
            CheckHealthText = "";
            DeviceName = "";
            DeviceDescription = "";
            ServiceObjectDescription = "";
            ServiceObjectVersion = new Version();
        }

        public string DeviceName { get; set; }

        public string DeviceDescription { get; set; }

        public string ServiceObjectDescription { get; set; }

        public Version ServiceObjectVersion { get; set; }

        public ControlState State { get; set; }

        public bool Claimed { get; set; }

        public bool DeviceEnabled { get; set; }

        public bool FreezeEvents { get; set; }

        public string CheckHealthText { get; set; }

        public PowerReporting CapPowerReporting { get; set; }

        public PowerNotification PowerNotify { get; set; }

        public PowerState PowerState { get; set; }

        public bool CapStatisticsReporting { get; set; }

        public bool CapUpdateStatistics { get; set; }

        public bool CapCompareFirmwareVersion { get; set; }

        public bool CapUpdateFirmware { get; set; }
    }
}
