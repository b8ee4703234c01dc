// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: reads where POS for
// .NET is set up (the registry values under HKLM\SOFTWARE\POSfor.NET) and the configuration file
// they name, in the format SetupPOS reads and writes:
// <PointOfServiceConfig Version="1.0">
//   <ServiceObject Type="PosPrinter" Name="...">
//     <Device HardwarePath="..." HardwareId="..." Default="yes|no" PnP="yes|no" Enabled="yes|no">
//       <LogicalName Name="..." />
//       <Property Name="..." Value="..." />
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace Microsoft.PointOfService
{
    internal static class Configuration
    {
        internal sealed class Device
        {
            public string ServiceObjectType;
            public string ServiceObjectName;
            public string HardwarePath;
            public string HardwareId;
            public string Default;
            public string PnP;
            public string Enabled;
            public List<string> LogicalNames = new List<string>();
            public IDictionary<string, string> Properties = new Dictionary<string, string>();
        }

        // A 32-bit POS for .NET on a 64-bit system reads the Wow6432Node view, as SetupPOS does.
        private static string RootKey
        {
            get
            {
                return Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\POSfor.NET" : @"SOFTWARE\POSfor.NET";
            }
        }

        /// <summary>The folders named by the values under ...\POSfor.NET\ControlAssemblies.</summary>
        internal static List<string> ControlAssemblyFolders()
        {
            List<string> folders = new List<string>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RootKey + @"\ControlAssemblies"))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        string folder = key.GetValue(name) as string;
                        if (!string.IsNullOrEmpty(folder))
                        {
                            folders.Add(NormalisePath(folder));
                        }
                    }
                }
            }
            return folders;
        }

        /// <summary>The devices of the file named by value Configuration, none if it is not there.</summary>
        internal static List<Device> Devices()
        {
            List<Device> devices = new List<Device>();
            string file;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RootKey))
            {
                file = key == null ? null : key.GetValue("Configuration") as string;
            }
            if (string.IsNullOrEmpty(file) || !File.Exists(NormalisePath(file)))
            {
                return devices;
            }

            XmlDocument document = new XmlDocument();
            document.Load(NormalisePath(file));
            foreach (XmlElement serviceObject in document.SelectNodes("/PointOfServiceConfig/ServiceObject"))
            {
                foreach (XmlElement element in serviceObject.SelectNodes("Device"))
                {
                    Device device = new Device();
                    device.ServiceObjectType = serviceObject.GetAttribute("Type");
                    device.ServiceObjectName = serviceObject.GetAttribute("Name");
                    device.HardwarePath = element.GetAttribute("HardwarePath");
                    device.HardwareId = element.GetAttribute("HardwareId");
                    device.Default = element.GetAttribute("Default");
                    device.PnP = element.GetAttribute("PnP");
                    device.Enabled = element.GetAttribute("Enabled");
                    foreach (XmlElement name in element.SelectNodes("LogicalName"))
                    {
                        device.LogicalNames.Add(name.GetAttribute("Name"));
                    }
                    foreach (XmlElement property in element.SelectNodes("Property"))
                    {
                        device.Properties[property.GetAttribute("Name")] = property.GetAttribute("Value");
                    }
                    devices.Add(device);
                }
            }
            return devices;
        }

        // Values written for Windows use backslashes (e.g. the ControlAssemblies folder ending in \trace).
        private static string NormalisePath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
