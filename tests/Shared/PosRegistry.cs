using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Shared.Tests
{
    /// <summary>
    /// Points the POS for .NET registry values (both views, as install.sh writes them) at a test's
    /// ControlAssemblies folder and configuration file, and puts the old values back on Dispose.
    /// </summary>
    sealed class PosRegistry : IDisposable
    {
        private static readonly string[] Keys =
        {
            @"SOFTWARE\POSfor.NET", @"SOFTWARE\POSfor.NET\ControlAssemblies",
            @"SOFTWARE\Wow6432Node\POSfor.NET", @"SOFTWARE\Wow6432Node\POSfor.NET\ControlAssemblies",
        };
        private readonly Dictionary<string, Dictionary<string, object>> m_saved = new Dictionary<string, Dictionary<string, object>>();
        private readonly string m_controlAssembliesValue;

        /// <param name="controlAssembliesValue">name of the ControlAssemblies value</param>
        /// <param name="controlAssemblies">the folder it names</param>
        /// <param name="configuration">the configuration file</param>
        public PosRegistry(string controlAssembliesValue, string controlAssemblies, string configuration)
        {
            m_controlAssembliesValue = controlAssembliesValue;
            foreach (string name in Keys)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                {
                    m_saved[name] = key.GetValueNames().ToDictionary(v => v, v => key.GetValue(v));
                    Replace(key, name.EndsWith("ControlAssemblies")
                        ? new Dictionary<string, object> { { controlAssembliesValue, controlAssemblies } }
                        : new Dictionary<string, object> { { "Configuration", configuration } });
                }
            }
        }

        /// <summary>Points the ControlAssemblies value (both views) at another folder.</summary>
        public void ControlAssemblies(string folder)
        {
            foreach (string name in Keys.Where(k => k.EndsWith("ControlAssemblies")))
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                {
                    key.SetValue(m_controlAssembliesValue, folder);
                }
            }
        }

        public void Dispose()
        {
            foreach (string name in Keys)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                {
                    Replace(key, m_saved[name]);
                }
            }
        }

        private static void Replace(RegistryKey key, Dictionary<string, object> values)
        {
            foreach (string value in key.GetValueNames())
            {
                key.DeleteValue(value);
            }
            foreach (KeyValuePair<string, object> value in values)
            {
                key.SetValue(value.Key, value.Value);
            }
        }
    }
}
