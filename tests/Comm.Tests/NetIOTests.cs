using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using jp.co.mivolix.pos.comm.v4_0001;
using Xunit;

namespace Comm.Tests
{
    // The comm layer's network IO (comm v4_0001 NetIO), created the way the service objects create it:
    // PortControlFactory with a NetInitStruct naming the IO class and assembly, the address from the setting.
    public class NetIOTests
    {
        // A loopback device: TCP data echoed back, and the UDP control frames answered.
        class LoopbackDevice : IDisposable
        {
            public readonly TcpListener Tcp = new TcpListener(IPAddress.Loopback, 0);
            public readonly UdpClient Udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            public volatile bool Offline;
            public volatile int LostOwnerReplies;   // owner IP requests left unanswered
            public volatile bool LoseSpaceReplies;  // free buffer space requests left unanswered
            public readonly List<byte> ControlCommands = new List<byte>();
            volatile bool m_bStop;

            public LoopbackDevice()
            {
                Tcp.Start();
                new Thread(Echo) { IsBackground = true }.Start();
                new Thread(Answer) { IsBackground = true }.Start();
            }

            public int TcpPort { get { return ((IPEndPoint)Tcp.LocalEndpoint).Port; } }
            public int UdpPort { get { return ((IPEndPoint)Udp.Client.LocalEndPoint).Port; } }

            void Echo()
            {
                try
                {
                    using (TcpClient c = Tcp.AcceptTcpClient())
                    {
                        NetworkStream s = c.GetStream();
                        byte[] buf = new byte[1024];
                        int n;
                        while (!m_bStop && (n = s.Read(buf, 0, buf.Length)) > 0)
                            s.Write(buf, 0, n);
                    }
                }
                catch (Exception) { }
            }

            void Answer()
            {
                try
                {
                    while (!m_bStop)
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] q = Udp.Receive(ref from);
                        lock (ControlCommands) ControlCommands.Add(q[9]);
                        if (q[9] == 0x17 && LostOwnerReplies > 0) { LostOwnerReplies--; continue; }
                        if (q[9] == 0x14 && LoseSpaceReplies) continue;
                        byte[] r = new byte[22];
                        Array.Copy(q, r, 10);            // the request's tag and command come back
                        if (q[9] == 0x10 && Offline) r[14] = 0x10;
                        if (q[9] == 0x17) { r[14] = 127; r[15] = 0; r[16] = 0; r[17] = 1; }
                        Udp.Send(r, r.Length, from);
                    }
                }
                catch (Exception) { }
            }

            public void Dispose()
            {
                m_bStop = true;
                Tcp.Stop();
                Udp.Close();
            }
        }

        static BasePortControl CreatePort(int iTcpPort, int iUdpPort)
        {
            NetInitStruct nis = new NetInitStruct();
            nis.SetPortName("127.0.0.1");
            nis.SetIoClassName("jp.co.mivolix.pos.comm.v4_0001.NetIO");
            nis.SetAssemblyName("Mivolix.opos.tm.comm");
            nis.SetTcpPort(iTcpPort);
            nis.SetUdpPort(iUdpPort);
            return PortControlFactory.CreateInstance(nis);
        }

        // Comm v3_0001's NetIO, created the same way.
        static jp.co.mivolix.pos.comm.v3_0001.BasePortControl CreateV3Port(int iTcpPort, int iUdpPort)
        {
            var nis = new jp.co.mivolix.pos.comm.v3_0001.NetInitStruct();
            nis.SetPortName("127.0.0.1");
            nis.SetIoClassName("jp.co.mivolix.pos.comm.v3_0001.NetIO");
            nis.SetAssemblyName("Mivolix.opos.tm.comm");
            nis.SetTcpPort(iTcpPort);
            nis.SetUdpPort(iUdpPort);
            return jp.co.mivolix.pos.comm.v3_0001.PortControlFactory.CreateInstance(nis);
        }

        [Fact]
        public void OpenWriteAndReadBack()
        {
            using (LoopbackDevice dev = new LoopbackDevice())
            {
                BasePortControl port = CreatePort(dev.TcpPort, dev.UdpPort);
                port.OpenPort();
                try
                {
                    port.SetAsyncMode(false);   // the synchronous path the printer initialisation uses
                    byte[] data = { 0x1B, 0x40, 0x41, 0x42, 0x0A };
                    Assert.Equal(data.Length, port.WritePortSync(data, 0, data.Length, FlowControl.COMM_FLOW_AUTO, 5000, this));
                    byte[] back = new byte[data.Length];
                    int iRead = 0;
                    for (int i = 0; i < 20 && iRead < back.Length; i++)
                    {
                        byte[] buf = new byte[back.Length - iRead];
                        int n = port.ReadPortSync(buf, buf.Length, 500, this);
                        Array.Copy(buf, 0, back, iRead, n);
                        iRead += n;
                    }
                    Assert.Equal(data, back);
                    lock (dev.ControlCommands) Assert.Contains((byte)0x00, dev.ControlCommands);   // basic info asked for at open
                }
                finally { port.ClosePort(); }
            }
        }

        [Fact]
        public void PowerStatusComesFromTheControlFrames()
        {
            using (LoopbackDevice dev = new LoopbackDevice())
            {
                BasePortControl port = CreatePort(dev.TcpPort, dev.UdpPort);
                port.OpenPort();
                try
                {
                    Assert.Equal(CommControlConst.PORT_POWER_ONLINE, port.GetPowerStatus());
                    dev.Offline = true;
                    Assert.Equal(CommControlConst.PORT_POWER_OFFLINE, port.GetPowerStatus());
                    lock (dev.ControlCommands)
                    {
                        Assert.Contains((byte)0x17, dev.ControlCommands);   // the owner IP is checked
                        Assert.Contains((byte)0x10, dev.ControlCommands);   // then the status
                    }
                }
                finally { port.ClosePort(); }
            }
        }

        [Fact]
        public void PowerStatusAsksAgainWhenTheOwnerReplyIsLost()
        {
            using (LoopbackDevice dev = new LoopbackDevice())
            {
                BasePortControl port = CreatePort(dev.TcpPort, dev.UdpPort);
                port.OpenPort();
                try
                {
                    dev.LostOwnerReplies = 1;
                    Assert.Equal(CommControlConst.PORT_POWER_ONLINE, port.GetPowerStatus());
                }
                finally { port.ClosePort(); }
            }
        }

        // Comm v3_0001's NetIO on the same device.
        [Fact]
        public void CommV3PowerStatusAsksAgainWhenTheOwnerReplyIsLost()
        {
            using (LoopbackDevice dev = new LoopbackDevice())
            {
                var port = CreateV3Port(dev.TcpPort, dev.UdpPort);
                port.OpenPort();
                try
                {
                    dev.LostOwnerReplies = 1;
                    Assert.Equal(jp.co.mivolix.pos.comm.v3_0001.CommControlConst.PORT_POWER_ONLINE, port.GetPowerStatus());
                }
                finally { port.ClosePort(); }
            }
        }

        // Under flow control each write asks for the free buffer space first; a lost reply counts as none.
        [Fact]
        public void FlowControlledWriteSendsNothingWhenTheSpaceReplyIsLost()
        {
            using (LoopbackDevice dev = new LoopbackDevice())
            {
                dev.LoseSpaceReplies = true;
                BasePortControl port = CreatePort(dev.TcpPort, dev.UdpPort);
                port.OpenPort();
                try
                {
                    port.SetAsyncMode(false);
                    Assert.Equal(0, port.WritePortSync(new byte[] { 0x41 }, 0, 1, FlowControl.COMM_FLOW_HARD_RSCTS, 5000, this));
                }
                finally { port.ClosePort(); }
            }
            using (LoopbackDevice dev = new LoopbackDevice())   // comm v3_0001
            {
                dev.LoseSpaceReplies = true;
                var port3 = CreateV3Port(dev.TcpPort, dev.UdpPort);
                port3.OpenPort();
                try
                {
                    port3.SetAsyncMode(false);
                    Assert.Equal(0, port3.WritePortSync(new byte[] { 0x41 }, 0, 1, jp.co.mivolix.pos.comm.v3_0001.CommControlConst.PORT_FLOW_RTS_CTS, 5000, this));
                }
                finally { port3.ClosePort(); }
            }
        }

        [Fact]
        public void RefusedConnectionFailsTheOpen()
        {
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int iPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            BasePortControl port = CreatePort(iPort, 9);
            CommControlException ex = Assert.Throws<CommControlException>(() => port.OpenPort());
            Assert.Equal(Epos2Exception.ERR_CONNECT, ex.GetErrorCode());
        }
    }
}
