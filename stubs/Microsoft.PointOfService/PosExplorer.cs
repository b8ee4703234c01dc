// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: finds the service
// objects ([ServiceObject] classes in the assemblies of the ControlAssemblies folders), joins them
// with the devices of the configuration file, and creates a device's service object with its
// hardware path and configuration properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Microsoft.PointOfService
{
    public class PosExplorer
    {
        public PosExplorer()
        {
        }

        /// <summary>Every device: one per configured device of a service object, or the service
        /// object alone (no logical names) when none is configured for it.</summary>
        public DeviceCollection GetDevices()
        {
            return new DeviceCollection(FindDevices());
        }

        /// <summary>The device of the given type with the given logical name, or null.</summary>
        public DeviceInfo GetDevice(string type, string logicalName)
        {
            foreach (DeviceInfo device in FindDevices())
            {
                if (device.Type == type && Array.IndexOf(device.LogicalNames, logicalName) >= 0)
                {
                    return device;
                }
            }
            return null;
        }

        public PosCommon CreateInstance(DeviceInfo device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            // Every service object constructed meanwhile on this thread takes the device (PosCommon's constructor):
            // the one created and any that it creates itself, as the trace wrappers create the real one.
            t_creating = device;
            try
            {
                return (PosCommon)Activator.CreateInstance(device.ServiceObjectClass);
            }
            finally
            {
                t_creating = null;
            }
        }

        [ThreadStatic]
        private static DeviceInfo t_creating;

        /// <summary>The device whose service object CreateInstance is creating on this thread, else null.</summary>
        internal static DeviceInfo Creating
        {
            get { return t_creating; }
        }

        private static List<DeviceInfo> FindDevices()
        {
            List<Configuration.Device> configured = Configuration.Devices();
            List<DeviceInfo> devices = new List<DeviceInfo>();
            foreach (string folder in Configuration.ControlAssemblyFolders())
            {
                if (!Directory.Exists(folder))
                {
                    continue;
                }
                string[] files = Directory.GetFiles(folder, "*.dll");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    Assembly assembly;
                    try
                    {
                        assembly = Assembly.LoadFrom(file);
                    }
                    catch (BadImageFormatException)
                    {
                        // A native DLL beside the service objects.
                        continue;
                    }
                    PosAssemblyAttribute posAssembly =
                        (PosAssemblyAttribute)Attribute.GetCustomAttribute(assembly, typeof(PosAssemblyAttribute));
                    string manufacturer = posAssembly == null ? "" : posAssembly.Manufacturer;
                    foreach (Type type in TypesOf(assembly))
                    {
                        ServiceObjectAttribute serviceObject = type == null || type.IsAbstract ? null :
                            (ServiceObjectAttribute)Attribute.GetCustomAttribute(type, typeof(ServiceObjectAttribute), false);
                        if (serviceObject == null)
                        {
                            continue;
                        }
                        bool found = false;
                        foreach (Configuration.Device device in configured)
                        {
                            if (device.ServiceObjectType == serviceObject.Type && device.ServiceObjectName == serviceObject.Name)
                            {
                                found = true;
                                // A device set Enabled="no" is hidden from applications.
                                if (device.Enabled != "no")
                                {
                                    devices.Add(new DeviceInfo(type, serviceObject, manufacturer, device));
                                }
                            }
                        }
                        if (!found)
                        {
                            devices.Add(new DeviceInfo(type, serviceObject, manufacturer, null));
                        }
                    }
                }
            }
            return devices;
        }

        // The types that load; an assembly whose dependencies are missing still offers the rest.
        private static Type[] TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types;
            }
        }
    }
}
