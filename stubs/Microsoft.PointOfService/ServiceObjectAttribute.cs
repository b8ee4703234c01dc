// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the attribute that
// marks a class as a service object, and the assembly attribute that names its manufacturer.
// PosExplorer reads both when it looks for service objects.
using System;

namespace Microsoft.PointOfService
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServiceObjectAttribute : Attribute
    {
        public ServiceObjectAttribute(string deviceType, string name, string description, int uposVersionMajor, int uposVersionMinor)
        {
            Type = deviceType;
            Name = name;
            Description = description;
            UposVersionMajor = uposVersionMajor;
            UposVersionMinor = uposVersionMinor;
        }

        public string Type { get; }
        public string Name { get; }
        public string Description { get; }
        public int UposVersionMajor { get; }
        public int UposVersionMinor { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class PosAssemblyAttribute : Attribute
    {
        public PosAssemblyAttribute(string manufacturer)
        {
            Manufacturer = manufacturer;
        }

        public string Manufacturer { get; }
    }
}
