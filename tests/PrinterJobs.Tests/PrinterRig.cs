using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.PointOfService;
using Microsoft.Win32;
using Xunit;

// The jobs share the POS for .NET registry values and the service objects' static port tables: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinterJobs.Tests
{
    /// <summary>
    /// One printer job's surroundings: the printer stand-in started on free ports, the POS for .NET
    /// registry values (both views, as install.sh writes them) pointed at a configuration file with the
    /// device's entry and at this folder as the ControlAssemblies folder, and the working folder set to
    /// the one holding mivolix/. Dispose stops the stand-in and puts the old registry values back.
    /// </summary>
    sealed class PrinterRig : IDisposable
    {
        private static readonly string[] Keys =
        {
            @"SOFTWARE\POSfor.NET", @"SOFTWARE\POSfor.NET\ControlAssemblies",
            @"SOFTWARE\Wow6432Node\POSfor.NET", @"SOFTWARE\Wow6432Node\POSfor.NET\ControlAssemblies",
        };
        private static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

        private readonly Dictionary<string, Dictionary<string, object>> m_saved = new Dictionary<string, Dictionary<string, object>>();
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "printerjobs-" + Guid.NewGuid().ToString("N"));
        private readonly string m_record;
        private readonly Process m_device;
        private readonly List<PosCommon> m_opened = new List<PosCommon>();

        public readonly string LogicalName;

        /// <param name="device">PhysicalDevice: the service object name, its device XML mivolix/xml/&lt;device&gt;.xml</param>
        /// <param name="properties">more configuration properties of the device, "Name=Value"</param>
        public PrinterRig(string device, params string[] properties)
        {
            LogicalName = device;
            Directory.CreateDirectory(m_folder);
            m_record = Path.Combine(m_folder, "record.bin");
            int tcpPort = FreePort(ProtocolType.Tcp), udpPort = FreePort(ProtocolType.Udp);

            string configuration = Path.Combine(m_folder, "Configuration.xml");
            File.WriteAllText(configuration,
                "<PointOfServiceConfig Version=\"1.0\">\n" +
                " <ServiceObject Type=\"PosPrinter\" Name=\"" + device + "\">\n" +
                "  <Device HardwarePath=\"" + device + "\">\n" +
                "   <LogicalName Name=\"" + device + "\" />\n" +
                Property("ConfigurationFile", "mivolix/xml/" + device + ".xml") +
                Property("DeviceDesc", device + " PosPrinter") +
                Property("PhysicalDevice", device) +
                Property("PhysicalPrinterName", device) +
                Property("PortType", "3") +
                Property("PortInterfaceName", "Ethernet") +
                Property("PortName", "127.0.0.1") +
                Property("RecPaperSize", "80") +
                Property("TcpPort", tcpPort.ToString()) +
                Property("UdpPort", udpPort.ToString()) +
                string.Concat(properties.Select(p => Property(p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1)))) +
                "  </Device>\n" +
                " </ServiceObject>\n" +
                "</PointOfServiceConfig>\n");
            foreach (string name in Keys)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                {
                    m_saved[name] = key.GetValueNames().ToDictionary(v => v, v => key.GetValue(v));
                    foreach (string value in key.GetValueNames())
                    {
                        key.DeleteValue(value);
                    }
                    key.SetValue(name.EndsWith("ControlAssemblies") ? ControlAssembliesValue : "Configuration",
                        name.EndsWith("ControlAssemblies") ? Here : configuration);
                }
            }
            Environment.CurrentDirectory = Here;

            var start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(Here, "..", "stubs", "PrinterDevice.exe") + "\" --control-port 0 --time-limit 300" +
                " --tcp-port " + tcpPort + " --udp-port " + udpPort + " --record \"" + m_record + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            start.EnvironmentVariables.Remove("MONO_ENV_OPTIONS");
            m_device = Process.Start(start);
            string line = m_device.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("PrinterDevice listening"))
            {
                throw new InvalidOperationException("the printer stand-in did not start: " + line);
            }
        }

        // The ControlAssemblies value name the service objects read: SetupPOS's constant.
        private static readonly string ControlAssembliesValue = (string)System.Reflection.Assembly
            .ReflectionOnlyLoadFrom(Path.Combine(Here, "..", "SetupPOS", "Mivolix.opos.tm.setpos.exe"))
            .GetType("com.mivolix.pos.SetupPOS.util.Constants")
            .GetField("REGISTRY_VALUE", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .GetRawConstantValue();

        private static string Property(string name, string value)
        {
            return "   <Property Name=\"" + name + "\" Value=\"" + value + "\" />\n";
        }

        private static int FreePort(ProtocolType protocol)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork,
                protocol == ProtocolType.Tcp ? SocketType.Stream : SocketType.Dgram, protocol))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        /// <summary>The service object, created as an application does: PosExplorer, then CreateInstance.</summary>
        public PosPrinter Create()
        {
            var explorer = new PosExplorer();
            DeviceInfo info = explorer.GetDevice(DeviceType.PosPrinter, LogicalName);
            var printer = (PosPrinter)explorer.CreateInstance(info);
            m_opened.Add(printer);
            return printer;
        }

        /// <summary>Open, Claim and DeviceEnabled = true.</summary>
        public PosPrinter Enabled()
        {
            PosPrinter printer = Create();
            printer.Open();
            printer.Claim(10000);
            printer.DeviceEnabled = true;
            return printer;
        }

        /// <summary>A line command to the stand-in ("cover open", "paper out", ...); its reply.</summary>
        public string Command(string command)
        {
            m_device.StandardInput.WriteLine(command);
            m_device.StandardInput.Flush();
            string line;
            while ((line = m_device.StandardOutput.ReadLine()) != null && !line.StartsWith("OK") && !line.StartsWith("ERR"))
            {
            }
            return line;
        }

        /// <summary>Every byte the stand-in has received so far.</summary>
        public byte[] Record()
        {
            using (var stream = new FileStream(m_record, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
            {
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }

        public void Dispose()
        {
            foreach (PosCommon device in m_opened)
            {
                try
                {
                    if (device.State != ControlState.Closed)
                    {
                        device.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
            try
            {
                m_device.StandardInput.WriteLine("quit");
                m_device.StandardInput.Close();
                if (!m_device.WaitForExit(5000))
                {
                    m_device.Kill();
                }
            }
            catch (Exception)
            {
            }
            foreach (string name in Keys)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(name))
                {
                    foreach (string value in key.GetValueNames())
                    {
                        key.DeleteValue(value);
                    }
                    foreach (KeyValuePair<string, object> value in m_saved[name])
                    {
                        key.SetValue(value.Key, value.Value);
                    }
                }
            }
            Directory.Delete(m_folder, true);
        }

        /// <summary>Whether the stand-in has received the bytes, waiting up to 5 s for them: output
        /// that doesn't wait for the printer's reply may still be on its way.</summary>
        public bool Received(params byte[] bytes)
        {
            for (int i = 0; i < 50; i++)
            {
                if (IndexOf(Record(), bytes) >= 0)
                {
                    return true;
                }
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        public bool Received(string text)
        {
            return Received(System.Text.Encoding.ASCII.GetBytes(text));
        }

        /// <summary>Index of a byte sequence in the record, -1 when absent.</summary>
        public static int IndexOf(byte[] haystack, params byte[] needle)
        {
            for (int i = 0; i + needle.Length <= haystack.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && haystack[i + j] == needle[j])
                {
                    j++;
                }
                if (j == needle.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
