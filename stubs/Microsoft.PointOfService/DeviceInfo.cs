// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: what PosExplorer
// tells about one device (a service object, with its configured hardware path and logical names).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.PointOfService
{
    /// <summary>Which interfaces a service object offers: legacy OPOS, POS for .NET, or both.</summary>
    [Flags]
    public enum DeviceCompatibilities
    {
        Opos = 1,
        CompatibilityLevel1 = 2,
        OposAndCompatibilityLevel1 = 3,
    }

    public sealed class DeviceInfo
    {
        internal DeviceInfo(Type serviceObjectClass, ServiceObjectAttribute serviceObject, string manufacturerName,
            Configuration.Device device)
        {
            ServiceObjectClass = serviceObjectClass;
            Type = serviceObject.Type;
            ServiceObjectName = serviceObject.Name;
            Description = serviceObject.Description;
            UposVersion = new Version(serviceObject.UposVersionMajor, serviceObject.UposVersionMinor);
            ServiceObjectVersion = serviceObjectClass.Assembly.GetName().Version;
            ManufacturerName = manufacturerName;
            // Service objects found as .NET classes are POS for .NET ones (no legacy OPOS control).
            Compatibility = DeviceCompatibilities.CompatibilityLevel1;
            HardwareDescription = "";
            if (device == null)
            {
                // A service object with no configured device is still listed, without names.
                HardwarePath = "";
                HardwareId = "";
                LogicalNames = new string[0];
                Properties = new Dictionary<string, string>();
            }
            else
            {
                HardwarePath = device.HardwarePath ?? "";
                HardwareId = device.HardwareId ?? "";
                IsDefault = device.Default == "yes";
                LogicalNames = device.LogicalNames.ToArray();
                Properties = device.Properties;
            }
        }

        public string Type { get; }
        public string ServiceObjectName { get; }
        public string Description { get; }
        public Version UposVersion { get; }
        public Version ServiceObjectVersion { get; }
        public string ManufacturerName { get; }
        public DeviceCompatibilities Compatibility { get; }
        public string HardwareDescription { get; }
        public string HardwareId { get; }
        public string HardwarePath { get; }
        public bool IsDefault { get; }
        public string[] LogicalNames { get; }

        internal Type ServiceObjectClass { get; }
        internal IDictionary<string, string> Properties { get; }
    }

    public sealed class DeviceCollection : ReadOnlyCollectionBase
    {
        internal DeviceCollection(IEnumerable<DeviceInfo> devices)
        {
            foreach (DeviceInfo device in devices)
            {
                InnerList.Add(device);
            }
        }

        public DeviceInfo this[int index]
        {
            get { return (DeviceInfo)InnerList[index]; }
        }
    }
}
