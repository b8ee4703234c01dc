// Stand-in for the printer hardware, not the real product: answers the UDP control frames that the
// comm layer's NetIO sends (basic info, status, forced send, reset, flush, buffer size, flow type,
// connection-timer clear, connection IP). A reply repeats the request's first 12 bytes (the tag in
// bytes 0-4 and the command in byte 9) with result 0 in bytes 10-11, the data length in bytes 12-13
// and the data from byte 14 on.
using System;
using System.Net;
using System.Net.Sockets;

namespace PrinterDevice
{
	public class ControlFrameServer
	{
		/// <summary>Receive buffer size reported by the buffer-size frame.</summary>
		private const int BUFFER_SIZE = 65536;

		private readonly UdpClient m_objUdp;
		private readonly PrinterState m_objState;
		private readonly Action<byte[]> m_objForcedSend;
		private readonly Action<string> m_objLog;

		public ControlFrameServer(IPEndPoint objEndPoint, PrinterState objState, Action<byte[]> objForcedSend, Action<string> objLog)
		{
			m_objUdp = new UdpClient(objEndPoint);
			m_objState = objState;
			m_objForcedSend = objForcedSend;
			m_objLog = objLog;
		}

		public void Run()
		{
			while (true)
			{
				IPEndPoint objSender = new IPEndPoint(IPAddress.Any, 0);
				byte[] abyRequest;
				try
				{
					abyRequest = m_objUdp.Receive(ref objSender);
				}
				catch (SocketException)
				{
					continue;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				// A printer that is off answers nothing.
				if (abyRequest.Length < 14 || !m_objState.PowerOn)
				{
					continue;
				}
				byte[] abyReply = CreateReply(abyRequest, objSender);
				try
				{
					m_objUdp.Send(abyReply, abyReply.Length, objSender);
				}
				catch (SocketException)
				{
				}
			}
		}

		private byte[] CreateReply(byte[] abyRequest, IPEndPoint objSender)
		{
			byte[] abyData;
			int iError = 0;
			switch (abyRequest[9])
			{
				case 0x00:
					// Basic info; byte 15 (interface) 0 = no DTR/DSR flow control.
					m_objLog("control frame: basic info");
					abyData = new byte[] { 0x00, 0x00 };
					break;
				case 0x10:
				{
					// Status and connection IP are polled all the time: not logged.
					bool bOffline = m_objState.Offline;
					abyData = new byte[] { (byte)(bOffline ? 0x10 : 0x00), (byte)(bOffline ? 0x08 : 0x00), 0x00, 0x00 };
					break;
				}
				case 0x11:
				{
					// Forced send: bytes 15-16 give the length of the data that follows from byte 17.
					m_objLog("control frame: forced send");
					int iLength = abyRequest.Length >= 17 ? (abyRequest[15] << 8) | abyRequest[16] : 0;
					iLength = Math.Max(0, Math.Min(iLength, abyRequest.Length - 17));
					byte[] abyPayload = new byte[iLength];
					Array.Copy(abyRequest, 17, abyPayload, 0, iLength);
					m_objForcedSend(abyPayload);
					abyData = new byte[] { 0x00 };
					break;
				}
				case 0x12:
				case 0x13:
				case 0x16:
					m_objLog("control frame: " + (abyRequest[9] == 0x12 ? "reset" : (abyRequest[9] == 0x13 ? "flush" : "timer clear")));
					abyData = new byte[] { 0x00 };
					break;
				case 0x14:
					// Buffer size: bytes in transit (always 0 here), then the buffer size.
					m_objLog("control frame: buffer size");
					abyData = new byte[] { 0, 0, 0, 0, (BUFFER_SIZE >> 24) & 0xFF, (BUFFER_SIZE >> 16) & 0xFF, (BUFFER_SIZE >> 8) & 0xFF, BUFFER_SIZE & 0xFF };
					break;
				case 0x15:
					// Flow type: the setting asked for is the setting made.
					m_objLog("control frame: flow type");
					abyData = new byte[] { abyRequest.Length > 14 ? abyRequest[14] : (byte)0x00 };
					break;
				case 0x17:
					// Connection IP: the host talking to the printer, i.e. the sender of this frame.
					abyData = objSender.Address.MapToIPv4().GetAddressBytes();
					break;
				default:
					m_objLog("control frame: unknown command " + abyRequest[9]);
					abyData = new byte[0];
					iError = 1;
					break;
			}
			byte[] abyReply = new byte[14 + abyData.Length];
			Array.Copy(abyRequest, 0, abyReply, 0, 12);
			abyReply[10] = (byte)(iError >> 8);
			abyReply[11] = (byte)iError;
			abyReply[12] = (byte)(abyData.Length >> 8);
			abyReply[13] = (byte)abyData.Length;
			Array.Copy(abyData, 0, abyReply, 14, abyData.Length);
			return abyReply;
		}

		public void Close()
		{
			try { m_objUdp.Close(); } catch { }
		}
	}
}
