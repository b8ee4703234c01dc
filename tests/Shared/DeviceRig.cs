// Compiled into each test assembly that drives the printer stand-in (DeviceJobs, PrinterJobs): ../Shared/*.cs.
global using Shared.Tests;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;
using Microsoft.Win32;
using Xunit;

// The jobs share the POS for .NET registry values and the service objects' static port tables: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shared.Tests
{
    /// <summary>
    /// One device job's surroundings: the printer stand-in started on free ports, a configuration file
    /// holding the entries of the devices that hang on it (the entries install.sh's seed holds, pointed at
    /// these ports), the POS for .NET registry values (both views) pointed at that file and at this folder
    /// as the ControlAssemblies folder, and the working folder set to the one holding mivolix/. Dispose
    /// closes what the test left open, stops the stand-in and puts the old registry values back.
    /// </summary>
    class DeviceRig : IDisposable
    {
        private static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

        // The ControlAssemblies value name the service objects read: SetupPOS's constant.
        private static readonly string ControlAssembliesValue = (string)System.Reflection.Assembly
            .ReflectionOnlyLoadFrom(Path.Combine(Here, "..", "SetupPOS", "Mivolix.opos.tm.setpos.exe"))
            .GetType("com.mivolix.pos.SetupPOS.util.Constants")
            .GetField("REGISTRY_VALUE", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .GetRawConstantValue();

        private readonly PosRegistry m_registry;
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), typeof(DeviceRig).Assembly.GetName().Name.Replace(".Tests", "-").ToLowerInvariant() + Guid.NewGuid().ToString("N"));
        private readonly string m_record;
        private readonly Process m_device;
        private readonly List<PosCommon> m_opened = new List<PosCommon>();
        private readonly StringBuilder m_entries = new StringBuilder();
        private readonly int m_tcpPort = FreePort(ProtocolType.Tcp), m_udpPort = FreePort(ProtocolType.Udp);

        public readonly string Folder;

        /// <summary>The stand-in's data port.</summary>
        public int TcpPort
        {
            get { return m_tcpPort; }
        }

        /// <param name="deviceOptions">options of the stand-in, e.g. "--drawer-time 0"</param>
        public DeviceRig(params string[] deviceOptions)
        {
            Directory.CreateDirectory(m_folder);
            Folder = m_folder;
            m_record = Path.Combine(m_folder, "record.bin");
            m_registry = new PosRegistry(ControlAssembliesValue, Here, Path.Combine(m_folder, "Configuration.xml"));
            Environment.CurrentDirectory = Here;

            m_device = StartStandIn("PrinterDevice", "--control-port 0 --time-limit 300" +
                " --tcp-port " + m_tcpPort + " --udp-port " + m_udpPort + " --record \"" + m_record + "\" " + string.Join(" ", deviceOptions));
        }

        /// <summary>Starts the stand-in program out/stubs/&lt;name&gt;.exe (stdin and stdout redirected) and
        /// waits for its "&lt;name&gt; listening" line.</summary>
        public static Process StartStandIn(string name, string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Here, "..", "stubs", name + ".exe") + "\" " + arguments)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            start.EnvironmentVariables.Remove("MONO_ENV_OPTIONS");
            Process process = Process.Start(start);
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith(name + " listening"))
            {
                throw new InvalidOperationException("the stand-in " + name + " did not start: " + line);
            }
            return process;
        }

        /// <summary>Tracing on or off as SetupPOS's service settings switch it: the ControlAssemblies value names
        /// this folder's trace folder (the trace wrappers, which load the service objects from this folder), or this
        /// folder again.</summary>
        public void Tracing(bool on)
        {
            m_registry.ControlAssemblies(on ? Here + @"\trace" : Here);
        }

        /// <summary>Adds a device entry on the stand-in's ports: PhysicalDevice and ConfigurationFile
        /// mivolix/xml/&lt;device&gt;.xml, as SetupPOS writes them, plus the given properties.</summary>
        public DeviceRig Entry(string type, string serviceObject, string logicalName, string device, params string[] properties)
        {
            m_entries.Append(" <ServiceObject Type=\"" + type + "\" Name=\"" + serviceObject + "\">\n" +
                "  <Device HardwarePath=\"" + device + "\">\n" +
                "   <LogicalName Name=\"" + logicalName + "\" />\n");
            var values = new List<string> {
                "ConfigurationFile", "mivolix/xml/" + device + ".xml", "DeviceDesc", device + " " + type,
                "PhysicalDevice", device, "PortType", "3", "PortInterfaceName", "Ethernet", "PortName", "127.0.0.1",
                "TcpPort", m_tcpPort.ToString(), "UdpPort", m_udpPort.ToString() };
            values.AddRange(properties);
            for (int i = 0; i + 1 < values.Count; i += 2)
            {
                m_entries.Append("   <Property Name=\"" + values[i] + "\" Value=\"" + values[i + 1] + "\" />\n");
            }
            m_entries.Append("  </Device>\n </ServiceObject>\n");
            File.WriteAllText(Path.Combine(m_folder, "Configuration.xml"),
                "<PointOfServiceConfig Version=\"1.0\">\n" + m_entries + "</PointOfServiceConfig>\n");
            return this;
        }

        public static int FreePort(ProtocolType protocol)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork,
                protocol == ProtocolType.Tcp ? SocketType.Stream : SocketType.Dgram, protocol))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        /// <summary>The service object, created as an application does: PosExplorer, then CreateInstance.</summary>
        public T Create<T>(string type, string logicalName) where T : PosCommon
        {
            var explorer = new PosExplorer();
            var device = (T)explorer.CreateInstance(explorer.GetDevice(type, logicalName));
            m_opened.Add(device);
            return device;
        }

        /// <summary>Open, Claim and DeviceEnabled = true.</summary>
        public T Enabled<T>(string type, string logicalName) where T : PosCommon
        {
            T device = Create<T>(type, logicalName);
            device.Open();
            device.Claim(10000);
            device.DeviceEnabled = true;
            return device;
        }

        /// <summary>A line command to the stand-in ("drawer close", ...); its reply.</summary>
        public string Command(string command)
        {
            lock (m_device)
            {
                m_device.StandardInput.WriteLine(command);
                m_device.StandardInput.Flush();
                string line;
                while ((line = m_device.StandardOutput.ReadLine()) != null && !line.StartsWith("OK") && !line.StartsWith("ERR"))
                {
                }
                return line;
            }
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

        /// <summary>The scanner enabled, and its scan thread through its start (mode out, buffer clear, mode out):
        /// a label read before that is cleared with the buffer.</summary>
        public Scanner EnabledScanner(string logicalName)
        {
            Scanner scanner = Enabled<Scanner>(DeviceType.Scanner, logicalName);
            int clear = Find(0, 0x1B, 0x3D, 0x01, 0x1C, 0x28, 0x50, 0x03, 0x00, 0x31);
            Assert.True(clear >= 0, "the scan thread cleared the scanner buffer");
            Assert.True(Find(clear, 0x10, 0x14, 0x06, 0x01, 0x01) > clear, "and ended the mode");
            Thread.Sleep(500);
            return scanner;
        }

        /// <summary>Adds a Micr entry, logical name Micr1, for the device's service object, holding the MICR settings
        /// the cores' services read, plus the given properties.</summary>
        public DeviceRig MicrEntry(string device, params string[] properties)
        {
            return Entry(DeviceType.Micr, device, "Micr1", device, new[] {
                "PhysicalPrinterName", device, "SupportStatistics", "false", "MICRType", "0",
                "VerifyCheckDigit", "1", "ResponseTime", "10000",
                "InitializeResponseTimeout", "1000", "InitializeThreadTime", "1000", "MemorySwitch", "0",
                "preMICRFunction", "1", "preValidationFunction", "0", "preEndorseFunction", "0" }.Concat(properties).ToArray());
        }

        /// <summary>Adds an Msr entry for the keyboard-wedge MSR's service object, under its own name, holding the
        /// settings the service reads, plus the given properties.</summary>
        public DeviceRig MsrEntry(string device, params string[] properties)
        {
            return Entry("Msr", device, device, device, new[] {
                "CharIntervalTimeout", "100", "GeneralFooter", "", "HookThreadStopTimeout", "5000", "KeyboardType", "101",
                "Track1StartSentinel", "%", "Track1EndSentinel", "?", "Track2StartSentinel", ";", "Track2EndSentinel", "?",
                "Track3StartSentinel", "+", "Track3EndSentinel", "?", "Track4StartSentinel", "", "Track4EndSentinel", "" }.Concat(properties).ToArray());
        }

        /// <summary>The MICR Micr1 enabled on a printer whose memory switch 1-8 is already on as the TM-H6000 family
        /// sets it (or as <paramref name="memorySwitch1"/> gives it): else the first enable writes it and waits out the
        /// printer's reset (82 s).</summary>
        public Micr EnabledMicr(string memorySwitch1 = "00000001")
        {
            Assert.StartsWith("OK", Command("memsw 1 " + memorySwitch1));
            return Enabled<Micr>(DeviceType.Micr, "Micr1");
        }

        /// <summary>A MICR job on Micr1: the check put in the slot, BeginInsertion and EndInsertion, the reader's
        /// command (<paramref name="read"/>) seen by the stand-in, the line's fields in the DataEvent, then
        /// BeginRemoval and EndRemoval until the check is taken.</summary>
        public void ReadsACheck(params byte[] read)
        {
            ReadsACheck(EnabledMicr(), "check none", read);
        }

        /// <summary>The same on the MICR enabled (<see cref="EnabledMicr"/> with the memory switch its model's start-up
        /// class sets), the check unit in <paramref name="removed"/> after EndRemoval: taken ("check none") where the
        /// model's removal waits until the check is taken, else ejected ("check ejected").</summary>
        public void ReadsACheck(Micr micr, string removed, byte[] read)
        {
            var events = new BlockingCollection<string>();
            micr.DataEvent += (s, e) => events.Add(string.Join("|", micr.RawData, micr.TransitNumber,
                micr.AccountNumber, micr.SerialNumber, micr.Amount));
            micr.DataEventEnabled = true;

            Assert.StartsWith("OK", Command("check insert t123456780t 1234567890o 0123"));
            micr.BeginInsertion(5000);
            micr.EndInsertion();
            Assert.True(Find(0, read) >= 0, "the MICR read");
            string delivered;
            Assert.True(events.TryTake(out delivered, 10000), "DataEvent");
            Assert.Equal("t123456780t 1234567890o 0123|123456780|1234567890|0123|", delivered);

            micr.BeginRemoval(5000);
            micr.EndRemoval();
            Assert.EndsWith(removed, Command("status"));
        }

        /// <summary>Index of the bytes in the record after position <paramref name="from"/>, waiting up to
        /// 5 s for them (output that doesn't wait for the printer's reply may still be on its way); -1 when
        /// they don't come.</summary>
        public int Find(int from, params byte[] bytes)
        {
            for (int i = 0; i < 50; i++)
            {
                int at = IndexOf(Record().Skip(from).ToArray(), bytes);
                if (at >= 0)
                {
                    return Math.Max(from, 0) + at;
                }
                Thread.Sleep(100);
            }
            return -1;
        }

        public int Find(int from, string text)
        {
            return Find(from, Encoding.ASCII.GetBytes(text));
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

        public void Dispose()
        {
            foreach (PosCommon device in Enumerable.Reverse(m_opened))
            {
                try
                {
                    if (device.State != ControlState.Closed)
                    {
                        device.Close();
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("CLOSE FAILED: " + e);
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
            m_registry.Dispose();
            Directory.Delete(m_folder, true);
        }
    }
}
