using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The print system the samples print through: the printer stand-in (with its control port) and the
    /// print server stand-in in front of it, which the samples' PrintDocument reaches through CUPS_SERVER
    /// and their status API through STATUSAPI_PRINTER. One for the class: libcups keeps the server it
    /// first read.
    /// </summary>
    public sealed class PrintSystem : IDisposable
    {
        public const string PRINTER = "MIVOLIX TM-T88V Receipt";

        internal readonly DeviceRig Printer;
        private readonly Process m_server;
        private readonly List<string> m_log = new List<string>();

        public PrintSystem()
        {
            int control = DeviceRig.FreePort(ProtocolType.Tcp), ipp = DeviceRig.FreePort(ProtocolType.Tcp);
            Printer = new DeviceRig("--control-port " + control);
            m_server = DeviceRig.StartStandIn("PrintServer", "--time-limit 300 --port " + ipp +
                " --device 127.0.0.1:" + Printer.TcpPort + " --control 127.0.0.1:" + control);
            new Thread(() =>
            {
                string line;
                while ((line = m_server.StandardOutput.ReadLine()) != null)
                {
                    lock (m_log)
                    {
                        m_log.Add(line);
                    }
                }
            }) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("CUPS_SERVER", "127.0.0.1:" + ipp);
            Environment.SetEnvironmentVariable("STATUSAPI_PRINTER", "127.0.0.1:" + control);
        }

        /// <summary>The print server's lines about jobs ("job 1 printed, ... bytes") so far.</summary>
        public string[] Log()
        {
            lock (m_log)
            {
                return m_log.ToArray();
            }
        }

        public void Dispose()
        {
            m_server.StandardInput.Close();
            if (!m_server.WaitForExit(5000))
            {
                m_server.Kill();
            }
            Printer.Dispose();
        }
    }

    public class SamplesTests : IClassFixture<PrintSystem>, IDisposable
    {
        private readonly PrintSystem m_print;
        private readonly int m_logStart, m_recordStart;

        public SamplesTests(PrintSystem print)
        {
            m_print = print;
            m_logStart = print.Log().Length;
            m_recordStart = print.Printer.Record().Length;
        }

        public void Dispose()
        {
            m_print.Printer.Command("cover close");
            m_print.Printer.Command("paper ok");
            m_print.Printer.Command("power on");
        }

        private string[] NewLog()
        {
            return m_print.Log().Skip(m_logStart).ToArray();
        }

        private string NewRecord()
        {
            return Encoding.ASCII.GetString(m_print.Printer.Record().Skip(m_recordStart).ToArray());
        }

        private static object Call(object form, string handler)
        {
            return form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static T Member<T>(object form, string name)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            PropertyInfo property = form.GetType().GetProperty(name, flags);
            return (T)(property != null ? property.GetValue(form) : form.GetType().GetField(name, flags).GetValue(form));
        }

        /// <summary>Runs the action while every message box it opens is read and closed; their texts.</summary>
        private static List<string> Messages(Action action)
        {
            var shown = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            return shown;
        }

        /// <summary>Pumps the form's messages (its timer) until the condition holds or 10 s pass.</summary>
        private static bool Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>Another process holding the printer's lock: flock(1) on the status API's lock file, until
        /// its stdin is closed.</summary>
        private static Process HoldLock()
        {
            var holder = Process.Start(new ProcessStartInfo("flock",
                "\"" + Path.Combine(Path.GetTempPath(), "com.mivolix.pos.driver." +
                Environment.GetEnvironmentVariable("STATUSAPI_PRINTER").Replace(':', '-') + ".lock") + "\" sh -c 'echo locked; exec cat'")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            });
            Assert.Equal("locked", holder.StandardOutput.ReadLine());
            return holder;
        }

        [Fact]
        public void Program09PrintsTheReceiptShowsSuccessAndCloses()
        {
            var form = new Program09.Form1();
            form.Show();
            List<string> shown = Messages(() => Call(form, "cmdPrint_Click"));
            Assert.Equal(new[] { "印字が終了しました。" }, shown);
            Assert.Contains(NewLog(), l => l.StartsWith("job ") && l.Contains(" printed"));
            Assert.True(Until(() => NewRecord().StartsWith("%!PS")));
            Call(form, "cmdClose_Click");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Program09ShowsCoverOpenAndCancelsTheHeldJob()
        {
            m_print.Printer.Command("cover open");
            using (var form = new Program09.Form1())
            {
                form.Show();
                Assert.Equal(new[] { "カバーが開いています。" }, Messages(() => Call(form, "cmdPrint_Click")));
                // CancelError cancelled the job that the open cover held in the print system.
                Assert.True(Until(() => NewLog().Any(l => l.EndsWith(" canceled"))));
                Assert.DoesNotContain(NewLog(), l => l.Contains(" printed"));
            }
        }

        [Theory]
        [InlineData("paper out", "ロール紙がなくなりました。")]
        [InlineData("power off", "プリンタの応答がありません。")]
        public void Program09ShowsThePrinterError(string state, string message)
        {
            m_print.Printer.Command(state);
            using (var form = new Program09.Form1())
            {
                form.Show();
                Assert.Equal(new[] { message }, Messages(() => Call(form, "cmdPrint_Click")));
            }
        }

        [Fact]
        public void Program14LocksPrintsHelloUnlocksAndCloses()
        {
            using (var form = new Program14.Form1())
            {
                form.Show();
                Call(form, "cmdPrint_Click");
                Assert.True(Until(() => NewLog().Any(l => l.Contains(" printed"))));
                // The text as the PostScript shows it: the strings of its TJ arrays. The server's log line comes
                // once it has sent the job; the printer may still be taking it in.
                Assert.True(Until(() => string.Concat(Regex.Matches(NewRecord(), @"\(([^)]*)\)").Cast<Match>()
                    .Select(m => m.Groups[1].Value)).Contains("Hello APD!")));
                var api = Member<com.mivolix.pos.driver.StatusAPI>(form, "m_objAPI");
                Assert.False(api.IsValid);
                var other = new com.mivolix.pos.driver.StatusAPI();
                other.OpenMonPrinter(com.mivolix.pos.driver.OpenType.Printer, PrintSystem.PRINTER);
                Assert.Equal(com.mivolix.pos.driver.ErrorCode.Success, other.LockPrinter(0));
                other.CloseMonPrinter();
            }
        }

        [Fact]
        public void Program14WaitsWhileAnotherProcessHoldsTheLockAndCancelStopsIt()
        {
            using (Process holder = HoldLock())
            using (var form = new Program14.Form1())
            {
                try
                {
                    form.Show();
                    Call(form, "cmdPrint_Click");
                    Assert.True(Until(() => Member<Label>(form, "lblMessage").Visible));
                    Assert.Equal(new[] { "Print job cancelled." }, Messages(() => Call(form, "cmdCancel_Click")));
                    Assert.False(Member<System.Windows.Forms.Timer>(form, "tmrTimer").Enabled);
                    Assert.False(Member<Label>(form, "lblMessage").Visible);
                    Assert.Empty(NewLog());
                }
                finally
                {
                    holder.StandardInput.Close();
                }
            }
        }

        [Fact]
        public void Program14PrintsOnceTheOtherProcessReleasesTheLock()
        {
            using (Process holder = HoldLock())
            using (var form = new Program14.Form1())
            {
                form.Show();
                Call(form, "cmdPrint_Click");
                Assert.True(Until(() => Member<Label>(form, "lblMessage").Visible));
                holder.StandardInput.Close();
                Assert.True(Until(() => NewLog().Any(l => l.Contains(" printed"))));
                Assert.False(Member<Label>(form, "lblMessage").Visible);
            }
        }
    }
}
