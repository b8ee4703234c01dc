// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the common base of every device class,
// with the abstract members the project overrides (the 016 trace wrappers override all of them).
using System;
using System.Collections.Generic;

namespace Microsoft.PointOfService
{
    /// <summary>
    /// Contract with PosExplorer (written in PosExplorer.cs): a service object constructed while PosExplorer.CreateInstance
    /// creates a device's service object gets that device's DevicePath and a ConfigurationProperties copy of its
    /// &lt;Property&gt; values from the POS configuration;
    /// GetConfigurationProperty answers from that dictionary (null when the name is absent or nothing was set).
    /// </summary>
    public abstract class PosCommon
    {
        protected PosCommon()
        {
            DeviceInfo device = PosExplorer.Creating;
            if (device != null)
            {
                DevicePath = device.HardwarePath;
                ConfigurationProperties = new Dictionary<string, string>(device.Properties);
            }
        }

        public string DevicePath { get; set; }

        internal IDictionary<string, string> ConfigurationProperties { get; set; }

        protected string GetConfigurationProperty(string name)
        {
            string value;
            if (ConfigurationProperties == null || name == null || !ConfigurationProperties.TryGetValue(name, out value))
            {
                return null;
            }
            return value;
        }

        public abstract bool CapCompareFirmwareVersion { get; }
        public abstract PowerReporting CapPowerReporting { get; }
        public abstract bool CapStatisticsReporting { get; }
        public abstract bool CapUpdateFirmware { get; }
        public abstract bool CapUpdateStatistics { get; }
        public abstract string CheckHealthText { get; }
        public abstract bool Claimed { get; }
        public abstract string DeviceDescription { get; }
        public abstract bool DeviceEnabled { get; set; }
        public abstract string DeviceName { get; }
        public abstract bool FreezeEvents { get; set; }
        public abstract PowerNotification PowerNotify { get; set; }
        public abstract PowerState PowerState { get; }
        public abstract string ServiceObjectDescription { get; }
        public abstract Version ServiceObjectVersion { get; }
        public abstract ControlState State { get; }
        public abstract string CheckHealth(HealthCheckLevel level);
        public abstract void Claim(int timeout);
        public abstract void Close();
        public abstract CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName);
        public abstract DirectIOData DirectIO(int command, int data, object obj);
        public abstract void Open();
        public abstract void Release();
        public abstract void ResetStatistic(string statistic);
        public abstract void ResetStatistics();
        public abstract void ResetStatistics(string[] statistics);
        public abstract void ResetStatistics(StatisticCategories statistics);
        public abstract string RetrieveStatistic(string statistic);
        public abstract string RetrieveStatistics();
        public abstract string RetrieveStatistics(string[] statistics);
        public abstract string RetrieveStatistics(StatisticCategories statistics);
        public abstract void UpdateFirmware(string firmwareFileName);
        public abstract void UpdateStatistic(string name, object value);
        public abstract void UpdateStatistics(Statistic[] statistics);
        public abstract void UpdateStatistics(StatisticCategories statistics, object value);
        public abstract event DirectIOEventHandler DirectIOEvent;
        public abstract event StatusUpdateEventHandler StatusUpdateEvent;
    }
}
